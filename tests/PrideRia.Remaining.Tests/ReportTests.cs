using PrideRia.Services;
using Xunit;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// The problem report's mail (Report in the exception dialog) goes through MAPI; with no MAPI
    /// mail client, as here, it is not sent and the report is kept locally instead.
    /// </summary>
    public class ReportTests
    {
        [Fact]
        public void WithNoMailClientTheReportMailIsNotSent()
        {
            var message = new MapiMailMessage("Problem report", "body");
            message.Recipients.Add("support@example.com");
            message.Files.Add(typeof(ReportTests).Assembly.Location);
            Assert.False(message.ShowDialog());
        }
    }
}
