using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SiProven.Droid;
using SiProVen.Shared.Status;
using SiProVen.Shared.WebServices;
using SQLite;
using App = SiProven.Droid.SiProVen;

namespace SiProven.Tests.Jobs
{
    public sealed partial class PhoneFixture
    {
        /// <summary>The app's database.</summary>
        public SQLiteAsyncConnection SyncDb => SiProven.Droid.Database.Repository.Instance.Connection;

        /// <summary>
        /// The app's process starts anew on a copy of the phone's storage: the console runs as its own
        /// process with these lines. Returns the copy's folder and the requests the server logged meanwhile.
        /// </summary>
        public (string Folder, string Served) Restart(params string[] lines)
        {
            string source = Path.Combine(Folder, "phone"), copy = Path.Combine(Folder, "restart-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(copy, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (string argument in new[] { Path.Combine(AppContext.BaseDirectory, "Device.dll"), "--data", copy, "--proxy", Url })
            {
                start.ArgumentList.Add(argument);
            }
            string served = Capture(() =>
            {
                using (var device = System.Diagnostics.Process.Start(start))
                {
                    device.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
                    device.StandardInput.Close();
                    device.StandardOutput.ReadToEnd();
                    SyncCheck(device.WaitForExit(120000), "the restarted console did not quit");
                }
            });
            return (copy, served);
        }

        /// <summary>To Main as campo1 with a work day open.</summary>
        public void SyncReady()
        {
            for (int i = 0; i < 5 && Screen != "MainActivity" && Screen != "LoginActivity"; i++)
            {
                Do("back");
            }
            if (Screen == "LoginActivity")
            {
                LogIn("campo1", "campo123");
            }
            if (App.Current.IsDayInitialized() == null)
            {
                Do("tap imgLogo", "item recycler 0", "back");
            }
        }

        /// <summary>Runs one synchronisation as Main and Tools do and returns its status.</summary>
        public SynchronizationStatus SyncRun()
        {
            SyncIdle();
            var done = new TaskCompletionSource<SynchronizationStatus>();
            Android.StandIn.Phone.Run(() => SynchronizationService.Synchronize(App.Current, true, s => done.TrySetResult(s)));
            SyncCheck(done.Task.Wait(60000), "the sync did not end");
            SyncIdle();
            return done.Task.Result;
        }

        /// <summary>Waits until no sync runs and the phone has settled.</summary>
        public void SyncIdle()
        {
            for (int i = 0; i < 600 && SynchronizationService.IsSynchronizing; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Android.StandIn.Phone.WaitIdle();
        }

        /// <summary>What the server stand-in keeps of the uploads (state.json).</summary>
        public JObject SyncServerState()
        {
            string path = Path.Combine(Folder, "server", "state.json");
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        /// <summary>Runs an action with the app's web client pointed at a closed port (the server stopped).</summary>
        public T SyncWithServerStopped<T>(Func<T> action)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            HttpMessageHandler old = Cls_ServiceRequest.Handler;
            Cls_ServiceRequest.Handler = new SocketsHttpHandler { UseProxy = true, Proxy = new WebProxy("http://127.0.0.1:" + port) };
            try
            {
                return action();
            }
            finally
            {
                Cls_ServiceRequest.Handler = old;
            }
        }

        /// <summary>Runs an action with every request of the app's web client held back a while (a slow network).</summary>
        public T SyncWithSlowServer<T>(Func<T> action)
        {
            HttpMessageHandler old = Cls_ServiceRequest.Handler;
            Cls_ServiceRequest.Handler = new SlowHandler { InnerHandler = new SocketsHttpHandler { UseProxy = true } };
            try
            {
                return action();
            }
            finally
            {
                Cls_ServiceRequest.Handler = old;
            }
        }

        private sealed class SlowHandler : DelegatingHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken token)
            {
                await Task.Delay(300, token);
                return await base.SendAsync(request, token);
            }
        }

        private static void SyncCheck(bool condition, string message)
        {
            if (!condition)
            {
                throw new TimeoutException(message);
            }
        }
    }
}
