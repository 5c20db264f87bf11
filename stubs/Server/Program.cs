// Stand-in for the app's web service: the command line start (dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--data DIR]).
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;

namespace SiProven.Server
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var (app, url) = await ServerHost.StartAsync(args);
            Console.WriteLine($"SiProven web-service stand-in on {url}/mobile/ (proxy for http://app.example/)");
            await app.WaitForShutdownAsync();
        }
    }
}
