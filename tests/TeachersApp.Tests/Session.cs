/*
 * Builds a sandbox per test. It writes a copy of seed.json, edited by the optional callback, into
 * a unique temp folder, then starts the school server on a loopback port and publishes its URL. It
 * captures console output, resets the static fields of Constants and creates a Phone. Do and
 * Screen clear the buffer before running, so they return only the text from that call. Dispose
 * stops the server and deletes the folder. Parallel tests are turned off because the console, the
 * environment variable and Constants are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Host;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeachersApp.Tests
{
    public sealed class Session : IDisposable
    {
        readonly WebApplication server;
        readonly StringWriter output = new StringWriter();
        readonly string folder = Path.Combine(Path.GetTempPath(), "teachersapp-" + Guid.NewGuid().ToString("N"));

        public Session(Action<JsonObject> seed = null)
        {
            Directory.CreateDirectory(folder);
            var data = JsonNode.Parse(File.ReadAllText("seed.json")).AsObject();
            seed?.Invoke(data);
            var seedFile = Path.Combine(folder, "seed.json");
            File.WriteAllText(seedFile, data.ToJsonString());
            // With port 0 the OS picks a free port; Urls.First() then gives the address that was
            // actually bound.
            server = SchoolServer.Program.Build(seedFile, new[] { "--urls", "http://127.0.0.1:0" }, ServerLog);
            // Wait blocks the constructor until StartAsync has finished, so the server is up
            // before the Phone is created.
            Task.Run(() => server.StartAsync()).Wait();
            Environment.SetEnvironmentVariable("SCHOOL_SERVER_URL", server.Urls.First());
            Console.SetOut(output);
            // Writable static fields go back to their type defaults, and then the static
            // constructor runs again, so each session starts from the initial values of Constants.
            // Readonly fields are skipped.
            foreach (var field in typeof(Constants).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsInitOnly))
            {
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            typeof(Constants).TypeInitializer.Invoke(null, null);
            Phone = new Phone(Path.Combine(folder, "phone"), output);
        }

        public Phone Phone { get; private set; }

        public StringWriter ServerLog { get; } = new StringWriter();

        public string Screen
        {
            get
            {
                output.GetStringBuilder().Clear();
                Phone.Show();
                return output.ToString();
            }
        }

        public string Do(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (var command in commands)
            {
                Phone.Execute(command);
            }
            return output.ToString();
        }

        /// <summary>
        /// Branch 0 picks the first entry in the branch picker unless a caller gives another index.
        /// </summary>
        public string Login(string user, string password, int branch = 0) =>
            Do($"pick BranchPicker {branch}", $"type usernameEntry {user}", $"type passwordEntry {password}", "tap LoginButton");

        public void Restart()
        {
            Phone = new Phone(Path.Combine(folder, "phone"), output);
        }

        public void Dispose()
        {
            Task.Run(() => server.StopAsync()).Wait();
            Environment.SetEnvironmentVariable("SCHOOL_SERVER_URL", null);
            // An IOException while deleting is ignored, so cleanup cannot fail a test that passed.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
