using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using SiProven.Server;
using Xunit;

// The app keeps one database and one device per process, and the web client's handler is a static
// setting: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("SiProven.Tests.Jobs.StepOrderer", "SiProven.Tests")]

namespace SiProven.Tests.Jobs
{
    /// <summary>
    /// The phone (the console of stubs/Device on the Android host stand-in) with the app launched on
    /// a fresh storage folder, against the server stand-in on 127.0.0.1, started once for all job tests.
    /// </summary>
    public sealed partial class PhoneFixture : IDisposable
    {
        private readonly WebApplication server;

        public string Folder { get; }

        public string Started { get; }

        /// <summary>The server stand-in's address (the phone's proxy).</summary>
        public string Url { get; }

        public PhoneFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "siproven-tests-" + Guid.NewGuid().ToString("N"));
            (server, Url) = ServerHost.StartAsync(Path.Combine(Folder, "server"), 0).GetAwaiter().GetResult();
            HttpClient.DefaultProxy = new WebProxy(Url);
            Started = Capture(() => Device.Program.Launch(Path.Combine(Folder, "phone")));
        }

        /// <summary>Runs console lines as a user types them; returns what the console printed.</summary>
        public string Do(params string[] lines)
        {
            return Capture(() =>
            {
                foreach (string line in lines)
                {
                    Device.Program.Step(line);
                }
            });
        }

        /// <summary>The class name of the screen on top.</summary>
        public string Screen => Android.StandIn.Phone.CurrentActivity?.GetType().Name;

        /// <summary>
        /// From the login screen: grants what is asked, types the user and password, taps the login
        /// button, and goes through the disclosure when it shows. Returns what the console printed.
        /// </summary>
        public string LogIn(string user, string password)
        {
            string text = Android.StandIn.Phone.PendingPermissions != null ? Do("grant") : "";
            text += Do("type txtusename " + user, "type txtpassword " + password, "tap loginButton");
            if (Screen == "DisclosureActivity")
            {
                text += Do("tap done", "grant", "grant");
            }
            return text;
        }

        private static string Capture(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter text = new StringWriter();
            Console.SetOut(text);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return text.ToString();
        }

        public void Dispose()
        {
            server.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<PhoneFixture>
    {
    }
}

namespace SiProven.Tests.Jobs
{
    /// <summary>
    /// The job tests share one phone, as a user goes from job to job: they run in the order of their
    /// method names, which start with the step of that walk (S01_, S02_ ...; see JobTests).
    /// </summary>
    public class StepOrderer : Xunit.Sdk.ITestCaseOrderer
    {
        public System.Collections.Generic.IEnumerable<TTestCase> OrderTestCases<TTestCase>(System.Collections.Generic.IEnumerable<TTestCase> testCases)
            where TTestCase : Xunit.Abstractions.ITestCase
        {
            return System.Linq.Enumerable.OrderBy(testCases, t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
