/*
 * Runs the app and the API server for the tests. AppRun sets the server address and the device
 * location in process-wide environment variables, then creates the app through
 * MainActivity.OnCreate and keeps the text of each render in Screen. Every command replaces Screen
 * with the next render. Number finds an element by text on that render, which Tap and Type use to
 * address it. ApiServer reserves a free loopback port, launches the server's build output with
 * dotnet, blocks until it reports "Now listening", and kills the whole process tree on Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Phone;
using TalvaVio.Droid;

namespace TalvaVio.Tests
{
    /// <summary>
    /// The app as the head starts it, on the stand-in phone; commands go in as a user types them.
    /// </summary>
    public sealed class AppRun
    {
        public const string Location = "43.6532,-79.3832";

        readonly PhoneScreen _screen;

        public AppRun(string apiUrl)
        {
            // Set before the app is created. Both are process-wide, so the most recent AppRun
            // decides them for the whole test process.
            Environment.SetEnvironmentVariable("TALVAVIO_API_URL", apiUrl);
            Environment.SetEnvironmentVariable("TALVAVIO_LOCATION", Location);
            _screen = MainActivity.OnCreate(TextWriter.Null);
            Screen = _screen.Start();
        }

        /// <summary>The last render: page header, numbered elements, notices and dialogs.</summary>
        public string Screen { get; private set; }

        /// <summary>
        /// Each command returns the new render, which becomes Screen.
        /// </summary>
        public string Do(string command) => Screen = _screen.Execute(command);

        /// <summary>The number of the first element whose line holds the text.</summary>
        public int Number(string text, int skip = 0)
        {
            // Element lines look like "  12. text". The number is taken from every line whose text
            // contains the given string; skip passes over earlier matches, so with matches 3 and
            // 7, skip 1 gives 7.
            var numbers = Screen.Split('\n')
                .Select(line => Regex.Match(line, @"^\s*(\d+)\. (.*)$"))
                .Where(m => m.Success && m.Groups[2].Value.Contains(text))
                .Select(m => int.Parse(m.Groups[1].Value))
                .Skip(skip).ToList();
            // A missing element throws, with the whole screen in the message.
            if (numbers.Count == 0)
                throw new InvalidOperationException($"'{text}' is not on the screen:\n{Screen}");
            return numbers[0];
        }

        public string Tap(string text, int skip = 0) => Do($"tap {Number(text, skip)}");

        public string Type(string text, string value, int skip = 0) => Do($"type {Number(text, skip)} {value}");

        public string Answer(string text) => Do($"answer {text}");
    }

    /// <summary>
    /// The stand-in API server, started from its build output on a free port of this machine.
    /// </summary>
    public sealed class ApiServer : IDisposable
    {
        readonly Process _process;

        public ApiServer() : this("")
        {
        }

        public ApiServer(string settings)
        {
            // Port 0 lets the system choose a free port. The listener is stopped straight away so
            // the server can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();

            // From an output folder such as …/bin/Debug/net10.0, the parent's name gives the
            // configuration, "Debug". The walk then goes up to the folder holding TalvaVio.sln. If
            // no parent holds it, root becomes null and Path.Combine throws.
            string output = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string configuration = Path.GetFileName(Path.GetDirectoryName(output));
            string root = output;
            while (!File.Exists(Path.Combine(root, "TalvaVio.sln")))
                root = Path.GetDirectoryName(root);
            string dll = Path.Combine(root, "stubs", "TalvaVioApi", "bin", configuration, "net10.0", "TalvaVioApi.dll");

            // Extra settings go after --urls as further command-line arguments, such as
            // "--Clock:CallMinutes=0".
            _process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url} {settings}")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            string line;
            // Blocks until the server prints "Now listening", or its output ends, which also ends
            // the loop.
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains("Now listening"))
            {
            }
            // The rest of the server's output is read and dropped, unawaited, so a full pipe
            // cannot stall the server.
            _process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
        }

        public string Url { get; }

        public void Dispose()
        {
            // Kill(true) also stops child processes of the dotnet host; WaitForExit returns once
            // the process has gone.
            _process.Kill(true);
            _process.WaitForExit();
        }
    }
}
