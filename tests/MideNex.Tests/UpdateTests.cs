/*
 * Round-trips data through FileEncryptor for both files and text, and drives FileDownloader
 * against a one-request HttpListener on a loopback port. Download waits for the worker's
 * completion event and returns its arguments. An optional progress callback lets the cancel test
 * stop the download while the server holds back the second half of the body.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class UpdateTests : IDisposable
{
    /// <summary>
    /// One directory per test instance, removed in Dispose.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public UpdateTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void EncryptedInstallerDecryptsToTheSameHash()
    {
        string plain = Path.Combine(dir, "setup.exe"), encrypted = Path.Combine(dir, "setup.bin"), decrypted = Path.Combine(dir, "out.exe");
        byte[] data = new byte[5000];
        // Seed 1 makes the same 5000 bytes on every run.
        new Random(1).NextBytes(data);
        File.WriteAllBytes(plain, data);
        using (FileEncryptor encryptor = new FileEncryptor("password", "SHA1"))
        {
            // Decryption is given the same password, hash name and third argument as encryption.
            encryptor.EncryptFile(plain, encrypted, "target path");
            // Assert.NotEqual on arrays compares contents, so the ciphertext must differ from the
            // plain bytes.
            Assert.NotEqual(data, File.ReadAllBytes(encrypted));
            encryptor.DecryptFile(encrypted, decrypted, "target path");
            Assert.Equal(encryptor.ComputeFileHash(plain), encryptor.ComputeFileHash(decrypted));
        }
        // Checked after disposal too, byte by byte, beyond the hash comparison.
        Assert.Equal(data, File.ReadAllBytes(decrypted));
    }

    [Fact]
    public void EncryptedUpdateTextDecrypts()
    {
        using (FileEncryptor encryptor = new FileEncryptor("password", "SHA1"))
        {
            string cipher = encryptor.EncryptText("<update><version>1.2.3</version></update>", "iv");
            // The same second argument is used for both calls.
            Assert.Equal("<update><version>1.2.3</version></update>", encryptor.DecryptText(cipher, "iv"));
        }
    }

    [Fact]
    public void DownloadsFileOverHttp()
    {
        byte[] data = new byte[100000];
        new Random(2).NextBytes(data);
        string path = Path.Combine(dir, "download.bin");
        RunWorkerCompletedEventArgs result = Download(path, data.Length, response => response.OutputStream.Write(data, 0, data.Length), null);
        Assert.Null(result.Error);
        Assert.False(result.Cancelled);
        Assert.Equal(data, File.ReadAllBytes(path));
    }

    [Fact]
    public void CancelledDownloadCompletesAsCancelled()
    {
        // The server sends 1000 of the 2000 announced bytes, then waits on this event (up to 10
        // s). The progress handler cancels and then sets it, so cancellation happens before the
        // body is complete.
        ManualResetEventSlim cancelled = new ManualResetEventSlim();
        RunWorkerCompletedEventArgs result = Download(Path.Combine(dir, "download.bin"), 2000, response =>
        {
            response.OutputStream.Write(new byte[1000], 0, 1000);
            response.OutputStream.Flush();
            cancelled.Wait(10000);
            response.OutputStream.Write(new byte[1000], 0, 1000);
        }, downloader =>
        {
            downloader.CancelDownload();
            cancelled.Set();
        });
        Assert.True(result.Cancelled);
    }

    // Serves one GET of the given length on a loopback port and runs a FileDownloader against it.
    private static RunWorkerCompletedEventArgs Download(string path, long length, Action<HttpListenerResponse> serve, Action<FileDownloader> onProgress)
    {
        // Binding to port 0 lets the system pick a free port. The probe is stopped so that
        // HttpListener can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (HttpListener listener = new HttpListener())
        {
            // HttpListener prefixes must end with a slash.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task server = Task.Run(() =>
            {
                // GetContext blocks until the downloader's single request arrives.
                HttpListenerResponse response = listener.GetContext().Response;
                response.ContentLength64 = length;
                // ContentLength64 is set before any body is written, because the headers go out
                // with the first write.
                serve(response);
                response.Close();
            });
            RunWorkerCompletedEventArgs result = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            FileDownloader downloader = new FileDownloader(null);
            if (onProgress != null)
            {
                downloader.AddProgressChanged((sender, e) => onProgress(downloader));
            }
            // The completion arguments are stored before the event is set, so result is filled
            // once Wait returns.
            downloader.AddRunWorkerCompleted((sender, e) => { result = e; done.Set(); });
            downloader.StartDownload("http://127.0.0.1:" + port + "/setup.bin", path);
            // Fails the test if the download does not complete within 20 s.
            Assert.True(done.Wait(20000));
            // Lets the server task end before the listener is disposed.
            server.Wait(20000);
            return result;
        }
    }
}
