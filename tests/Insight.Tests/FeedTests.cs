/*
 * Tests the feed service against XML files that a local HTTP listener serves, plus two extension
 * rules that decide whether news is due and whether an update exists. A single FeedServer is
 * shared by every test in FeedTests as an xUnit class fixture. Each test first writes the files it
 * needs under the server's temporary root with Put. It then asks NewsFeedService for an
 * application's feed, which must be fetched from this listener's address for the asserts to hold.
 * Several tests write the same news path, but each writes it before reading, so no test depends on
 * another running first. FeedRuleTests calls the extension methods directly and needs no server.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using BELROFEN.Insight.Common;
using BELROFEN.Insight.Core.Services;
using Xunit;

namespace Insight.Tests
{
    /// <summary>Serves the test's feed files on 127.0.0.1, at the InsightFeedHost of App.config.</summary>
    public sealed class FeedServer : IDisposable
    {
        public const string Host = "http://127.0.0.1:18237";
        /// <summary>
        /// A fresh folder name for each server instance, so files from separate runs never mix. The
        /// folder is only created when Put first writes into it.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "insight-feeds-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener _listener = new HttpListener();

        public FeedServer()
        {
            _listener.Prefixes.Add(Host + "/");
            // Starts listening before the serving thread begins, so the loop's IsListening check
            // is already true when the thread enters it. As a background thread it cannot keep the
            // test process alive.
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Writes the content as a file under Root at the given relative path and creates any
        /// missing folders, Root included. A later Put to the same path replaces the file, which is
        /// how tests that share one server each set their own feed.
        /// </summary>
        public void Put(string path, string content)
        {
            var file = Path.Combine(Root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content);
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext blocks until a request arrives. Once Dispose closes the listener it
                // throws, and the thread ends here.
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                // Maps the request path, minus its leading slash, onto Root: a request for
                // /pulselabshop/latest/version.xml reads Root/pulselabshop/latest/version.xml.
                var file = Path.Combine(Root, context.Request.Url.AbsolutePath.TrimStart('/'));
                // A missing file gets 404 and an empty body. The ValidateUri test relies on that
                // status to tell the two pages apart.
                context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                if (File.Exists(file))
                {
                    var bytes = File.ReadAllBytes(file);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                // Closing the response tells the client the body is complete. Without it the
                // caller would wait for more data.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
            // Root may not exist if no test called Put, hence the check before the recursive
            // delete.
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so _feeds is fresh every time, while the
    /// FeedServer fixture is created once and shared.
    /// </summary>
    public class FeedTests : IClassFixture<FeedServer>
    {
        private readonly FeedServer _server;
        private readonly NewsFeedService _feeds = new NewsFeedService();

        public FeedTests(FeedServer server)
        {
            _server = server;
        }

        [Fact]
        public void UpdateFeedGivesTheLatestSoftwareOfEachApplication()
        {
            // Fills every element of the update feed. The service must map Name, Version, InfoURL,
            // DownloadUrl and DialogTitle onto the result's properties.
            _server.Put("pulselabshop/latest/version.xml",
                "<Updates>\n<Software Name=\"PULSE LabShop\">\n<Version>24.1.0.5</Version>\n<InfoURL>" + FeedServer.Host + "/notes.html</InfoURL>\n" +
                "<DownloadUrl>" + FeedServer.Host + "/setup.exe</DownloadUrl>\n<DialogTitle>Software Update</DialogTitle>\n</Software>\n</Updates>");
            // The version text is not checked as a number: the string Undefined comes back
            // unchanged.
            _server.Put("bkconnect/latest/version.xml", "<Updates>\n<Software Name=\"PRIROLOR Connect\">\n<Version>Undefined</Version>\n</Software>\n</Updates>");

            // Assert.Single also checks that one Software element yields exactly one update item.
            var labShop = Assert.Single(_feeds.GetLatestSoftwareUpdates(ApplicationName.PulseLabShop));
            Assert.Equal("PULSE LabShop", labShop.ApplicationName);
            Assert.Equal("24.1.0.5", labShop.ApplicationVersion);
            Assert.Equal(FeedServer.Host + "/notes.html", labShop.InformationUrl);
            Assert.Equal(FeedServer.Host + "/setup.exe", labShop.DownloadUrl);
            Assert.Equal("Software Update", labShop.DialogTitle);
            Assert.Equal("Undefined", Assert.Single(_feeds.GetLatestSoftwareUpdates(ApplicationName.BKConnect)).ApplicationVersion);
        }

        [Fact]
        public void NewsFeedGivesTheNewsItemOfEachApplication()
        {
            // DialogHeight holds the word wide on purpose, to show what a non-numeric size turns
            // into.
            _server.Put("pulselabshop/News/news.xml",
                "<News>\n<NewsItem ShowIn=\"LabShop\">\n<ID>news-7</ID>\n<MaxVersion>25.0</MaxVersion>\n<StartDate>2026-01-01</StartDate>\n" +
                "<EndDate>2026-12-31</EndDate>\n<DialogTitle>News</DialogTitle>\n<DialogWidth>800</DialogWidth>\n<DialogHeight>wide</DialogHeight>\n" +
                "<ShowCloseButton>Yes</ShowCloseButton>\n<InfoURL>" + FeedServer.Host + "/news.html</InfoURL>\n</NewsItem>\n</News>");
            _server.Put("BKConnect/News/news.xml", "<News>\n<NewsItem ShowIn=\"Connect\">\n<ID>connect-1</ID>\n<ShowCloseButton>No</ShowCloseButton>\n</NewsItem>\n</News>");

            var labShop = Assert.Single(_feeds.GetLatestNews(ApplicationName.PulseLabShop));
            Assert.Equal("LabShop", labShop.ShowIn);
            Assert.Equal("news-7", labShop.Identification);
            Assert.Equal("25.0", labShop.MaxVersion);
            Assert.Equal(new DateTime(2026, 1, 1), labShop.StartDate);
            Assert.Equal(new DateTime(2026, 12, 31), labShop.EndDate);
            Assert.Equal("News", labShop.DialogTitle);
            // The numeric width 800 is kept, while the unparsable height falls back to 700.
            Assert.Equal(800, labShop.WindowWidth);
            Assert.Equal(700, labShop.WindowHeight);
            // The text Yes maps to true here, and No maps to false for the second application.
            Assert.True(labShop.ShowCloseButton);
            Assert.Equal(FeedServer.Host + "/news.html", labShop.InformationUrl);

            var connect = Assert.Single(_feeds.GetLatestNews(ApplicationName.BKConnect));
            Assert.Equal("connect-1", connect.Identification);
            Assert.False(connect.ShowCloseButton);
        }

        [Fact]
        public void NewsFeedKeepsEachNewsItemWithItsOwnMinimumSize()
        {
            // Two NewsItem elements in one file. The second has a DialogMinWidth of none, and
            // neither its minimum sizes nor its other values may leak into the first item.
            _server.Put("pulselabshop/News/news.xml",
                "<News>\n<NewsItem ShowIn=\"LabShop\">\n<ID>news-8</ID>\n<DialogWidth>800</DialogWidth>\n<DialogMinHeight>300</DialogMinHeight>\n" +
                "<DialogMinWidth>400</DialogMinWidth>\n</NewsItem>\n<NewsItem ShowIn=\"Old\">\n<ID>news-7</ID>\n<DialogWidth>600</DialogWidth>\n" +
                "<DialogMinWidth>none</DialogMinWidth>\n</NewsItem>\n</News>");

            var items = _feeds.GetLatestNews(ApplicationName.PulseLabShop);
            // Items come back in the order they appear in the file, the LabShop item first.
            Assert.Equal(2, items.Count);
            Assert.Equal("LabShop", items[0].ShowIn);
            Assert.Equal("news-8", items[0].Identification);
            Assert.Equal(300, items[0].WindowMinHeight);
            Assert.Equal(400, items[0].WindowMinWidth);
            Assert.Equal(800, items[0].WindowWidth);
            Assert.Equal("Old", items[1].ShowIn);
            Assert.Equal("news-7", items[1].Identification);
            Assert.Equal(600, items[1].WindowWidth);
        }

        [Fact]
        public void NewsDateThatDoesNotParseClearsBothDates()
        {
            // Only EndDate is malformed, yet StartDate is cleared too: a date that fails to parse
            // resets both dates to DateTime.MinValue.
            _server.Put("pulselabshop/News/news.xml",
                "<News>\n<NewsItem>\n<StartDate>2026-01-01</StartDate>\n<EndDate>not a date</EndDate>\n</NewsItem>\n</News>");

            var item = Assert.Single(_feeds.GetLatestNews(ApplicationName.PulseLabShop));
            Assert.Equal(DateTime.MinValue, item.StartDate);
            Assert.Equal(DateTime.MinValue, item.EndDate);
        }

        [Fact]
        public void ApplicationWithoutFeedIsNotImplemented()
        {
            // An application with no feed throws NotImplementedException for both updates and
            // news, rather than returning an empty list.
            Assert.Throws<NotImplementedException>(() => _feeds.GetLatestSoftwareUpdates(ApplicationName.None));
            Assert.Throws<NotImplementedException>(() => _feeds.GetLatestNews(ApplicationName.None));
        }

        [Fact]
        public void ValidateUriAcceptsAServedPageAndRefusesAMissingOne()
        {
            _server.Put("notes.html", "<html>notes</html>");
            // ValidateUri is expected to give true for the page the server answers with 200, and
            // false for the one it answers with 404.
            var network = new NetworkService(new LoggerService(), null);

            Assert.True(network.ValidateUri(FeedServer.Host + "/notes.html"));
            Assert.False(network.ValidateUri(FeedServer.Host + "/missing.html"));
        }
    }
}

namespace Insight.Tests
{
    /// <summary>
    /// Checks the extension rules on fixed values, with no feed or server involved.
    /// </summary>
    public class FeedRuleTests
    {
        [Fact]
        public void NewsIsDueOnlyBetweenItsStartAndEndDates()
        {
            var now = new DateTime(2026, 6, 15);
            Assert.True(BELROFEN.Insight.Core.Extensions.StringExtensions.IsBetween(now, now.AddDays(-1), now.AddDays(1)));
            // The start bound counts as inside: now equal to the start date is still due. Dates a
            // day before the start or after the end are not.
            Assert.True(BELROFEN.Insight.Core.Extensions.StringExtensions.IsBetween(now, now, now.AddDays(1)));
            Assert.False(BELROFEN.Insight.Core.Extensions.StringExtensions.IsBetween(now, now.AddDays(1), now.AddDays(2)));
            Assert.False(BELROFEN.Insight.Core.Extensions.StringExtensions.IsBetween(now, now.AddDays(-2), now.AddDays(-1)));
        }

        [Fact]
        public void UpdateIsFoundOnlyWhenTheWebVersionIsNewerThanTheInstalledOne()
        {
            Assert.False(BELROFEN.Insight.Core.Extensions.StringExtensions.IsInstalledVersionGreaterThan("24.1", "24.1.0.5"));
            Assert.True(BELROFEN.Insight.Core.Extensions.StringExtensions.IsInstalledVersionGreaterThan("24.1.0.5", "24.1.0.5"));
            Assert.True(BELROFEN.Insight.Core.Extensions.StringExtensions.IsInstalledVersionGreaterThan("25.0", "24.1.0.5"));
        }
    }
}
