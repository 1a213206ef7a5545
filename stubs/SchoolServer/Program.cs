// Stand-in for the school's backend: serves the paths the app's RestService calls from an in-memory store seeded from a JSON file.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging;

namespace SchoolServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: SchoolServer <seed.json> [--urls http://127.0.0.1:5080]");
                return;
            }
            Build(args[0], args, Console.Out).Run();
        }

        public static WebApplication Build(string seedFile, string[] args, TextWriter log)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args.Where(a => a != seedFile).ToArray(), ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            var app = builder.Build();
            Routes.Map(app, new Store(File.ReadAllText(seedFile)), log);
            return app;
        }
    }
}
