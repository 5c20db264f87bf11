using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SiProVen.Shared.Requests;
using SiProVen.Shared.WebServices;
using Xunit;

namespace SiProven.Tests.Shared
{
    /// <summary>Tests that swap Cls_ServiceRequest.Handler run alone.</summary>
    [CollectionDefinition("Cls_ServiceRequest.Handler", DisableParallelization = true)]
    public class ServiceHandlerCollection
    {
    }

    /// <summary>The web client against a local HttpListener on 127.0.0.1.</summary>
    [Collection("Cls_ServiceRequest.Handler")]
    public class ServiceRequestTests : IDisposable
    {
        /// <summary>Sends the client's requests for app.example to 127.0.0.1:port.</summary>
        private class Loopback : DelegatingHandler
        {
            private readonly int port;

            public Loopback(int port) : base(new SocketsHttpHandler { UseProxy = false })
            {
                this.port = port;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Only host and port change; path, method and body reach the listener as the
                // client built them.
                request.RequestUri = new UriBuilder(request.RequestUri) { Host = "127.0.0.1", Port = port }.Uri;
                return base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>
        /// Handler is static, so the one in place is kept here and put back in Dispose, and the
        /// collection keeps these tests from running in parallel.
        /// </summary>
        private readonly HttpMessageHandler previous = Cls_ServiceRequest.Handler;
        private readonly HttpListener listener = new HttpListener();
        private readonly int port = FreePort();
        private int status = 200;
        private byte[] reply = new byte[0];
        private string path;
        private JObject body;

        public ServiceRequestTests()
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
            Cls_ServiceRequest.Handler = new Loopback(port);
        }

        public void Dispose()
        {
            listener.Close();
            Cls_ServiceRequest.Handler = previous;
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose an unused port; it is released again so the listener or a
            // dead endpoint can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once Dispose closes the listener, which ends the loop.
                try { context = await listener.GetContextAsync(); } catch { return; }
                // path and body hold only the latest request; tests read them after awaiting the
                // call, when the reply has already been sent.
                path = context.Request.Url.AbsolutePath;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    var text = await reader.ReadToEndAsync();
                    // A body that is not a JSON object leaves body null.
                    body = text.StartsWith("{") ? JObject.Parse(text) : null;
                }
                // status and reply are read per request, so Reply must run before the call it
                // answers.
                context.Response.StatusCode = status;
                await context.Response.OutputStream.WriteAsync(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        private void Reply(string json, int code = 200)
        {
            status = code;
            reply = Encoding.UTF8.GetBytes(json);
        }

        [Theory]
        [InlineData("Ok", ResultStatus.ResultCode.Ok)]
        [InlineData("NoData", ResultStatus.ResultCode.NoData)]
        [InlineData("Data", ResultStatus.ResultCode.Data)]
        [InlineData("Error", ResultStatus.ResultCode.Error)]
        [InlineData("2", ResultStatus.ResultCode.Data)]
        public async Task EachStatusCodeComesBackWithItsResult(string code, ResultStatus.ResultCode expected)
        {
            // Besides names, the numeric code "2" is accepted and maps to Data.
            Reply("{\"Status\":{\"Code\":\"" + code + "\",\"Description\":\"d\"},\"Result\":{\"Estatus\":true}}");
            var response = await Cls_ServiceRequest.Instance.GetUserActive(7, "351", new CancellationTokenSource());

            Assert.Equal(expected, response.Status.Code);
            Assert.Equal("d", response.Status.Description);
            Assert.True(response.Result.Estatus);
            Assert.Equal("/mobile/GetUserActive", path);
            Assert.Equal(7, (int)body["user_id"]);
            Assert.Equal("351", (string)body["imei"]);
        }

        [Fact]
        public async Task EachCallPostsToItsOwnPath()
        {
            Reply("{\"Status\":{\"Code\":\"Data\"},\"Result\":{\"user_id\":4,\"is_supervisor\":1}}");
            var login = await Cls_ServiceRequest.Instance.Login(new Cls_LoginRequest { username = "ana" }, null);
            Assert.Equal(("/mobile/Login", "ana", 4, true), (path, (string)body["username"], login.Result.user_id, login.Result.IsSupervisor));

            Reply("{\"Status\":{\"Code\":\"Ok\"},\"Result\":{\"cadenas\":[{\"cadena_id\":3,\"nombre\":\"C\"}]}}");
            var catalogos = await Cls_ServiceRequest.Instance.Get<InfoCatalogos>(Cls_ServiceRequest.Information.Catalogos, 4, null);
            Assert.Equal(("/mobile/GetCatalogos", 3), (path, catalogos.Result.cadenas[0].cadena_id));

            await Cls_ServiceRequest.Instance.SetCheck(Cls_ServiceRequest.Check.CheckOut, new System.Collections.Generic.List<CheckInActividad> { new CheckInActividad { actividad_id = 8 } }, 4, null);
            Assert.Equal(("/mobile/SetCheckOut", 8), (path, (int)body["actividades"][0]["actividad_id"]));

            await Cls_ServiceRequest.Instance.SetFechaSync(4, Cls_ServiceRequest.Information.Procesos, null);
            Assert.Equal(("/mobile/SetFechaSync", "Procesos"), (path, (string)body["information"]));
        }

        [Fact]
        public async Task ReplyWithoutEnvelopeIsAnError()
        {
            // A reply that is not the Status/Result envelope turns into an Error result carrying
            // the HTTP code, not an exception.
            Reply("boom", 500);
            var response = await Cls_ServiceRequest.Instance.ForceSync(1, null);
            Assert.Equal(ResultStatus.ResultCode.Error, response.Status.Code);
            Assert.Contains("500", response.Status.Description);
            Assert.Null(response.Result);
        }

        [Fact]
        public async Task UnreachableOrCancelledGivesNull()
        {
            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            // A source that is already cancelled makes the call return null instead of throwing.
            Assert.Null(await Cls_ServiceRequest.Instance.SetError(new ErrorRequest(), cancelled));

            // A port just freed with nothing listening makes every request fail to connect.
            Cls_ServiceRequest.Handler = new Loopback(FreePort());
            Assert.Null(await Cls_ServiceRequest.Instance.SetError(new ErrorRequest(), null));
            Assert.Null(await Cls_ServiceRequest.Instance.Download("a.pdf", null));
        }

        [Fact]
        public async Task DownloadSavesTheFileAndReportsProgress()
        {
            Reply("PDF-CONTENT");
            double percent = 0;
            var progress = new SyncProgress(p => percent = p.PercentComplete);
            var local = await Cls_ServiceRequest.Instance.Download("manual.pdf", progress);

            Assert.Equal(("/mobile/Download", "manual.pdf"), (path, (string)body["filename"]));
            Assert.Equal("PDF-CONTENT", File.ReadAllText(local));
            // PercentComplete ends at 1, a fraction rather than 100.
            Assert.Equal(1d, percent);
            File.Delete(local);

            Reply("", 500);
            // Unlike an unreachable server, an error status makes Download throw.
            var error = await Assert.ThrowsAsync<HttpRequestException>(() => Cls_ServiceRequest.Instance.Download("x.pdf", null));
            Assert.Contains("500", error.Message);
        }

        /// <summary>
        /// Progress&lt;T&gt; would post reports to a captured context; this calls back at once, so
        /// percent is set when Download returns.
        /// </summary>
        private class SyncProgress : IProgress<DownloadBytesProgress>
        {
            private readonly Action<DownloadBytesProgress> report;

            public SyncProgress(Action<DownloadBytesProgress> report)
            {
                this.report = report;
            }

            public void Report(DownloadBytesProgress value) => report(value);
        }
    }
}
