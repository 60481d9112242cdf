using System.IO;
using System.Net;
using System.Net.Sockets;
using GARTEBEX.DataExchange.WebClient;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// The file-service devices (TCCDevice, ConnectDevice) read a file by starting an async download
    /// watched by FileDownloaderUploaderHelper and waiting on its event until the transfer ends or
    /// their Cancel cancels it through the helper.
    /// </summary>
    public class FileServiceTransferTests
    {
        [Fact]
        public void Cancel_ReleasesTheReaderWaitingOnARunningDownload()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                var service = new TCCWebService();
                var helper = new FileDownloaderUploaderHelper<string>(service, 10);
                var flag = helper.StartMonitoring();
                service.DownloadFileAsync(new QueryString($"http://127.0.0.1:{port}", "getFile"),
                    Path.Combine(Path.GetTempPath(), "t60a.zzz"), helper.DownloadUploadCompleted, false);
                server.GetContext(); // the request has arrived; no answer is sent

                helper.Cancel();
                Assert.True(flag.WaitOne(5000));
            }
        }
    }
}
