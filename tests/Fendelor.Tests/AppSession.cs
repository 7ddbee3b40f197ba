using System;
using System.Diagnostics;
using System.IO;
using Fendelor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Fendelor.Tests
{
    /// <summary>
    /// A fresh phone for one test: its own data folder and its own API stand-in (seeded anew), the
    /// app started by MainActivity as the start command does, driven by the text screen's commands.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        public const string Email = "anna.berg@fendelor.example";
        public const string Password = "Lakeside-2026";

        readonly Process api;
        readonly string folder;

        public AppSession()
        {
            folder = Path.Combine(Path.GetTempPath(), "fendelor-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("FENDELOR_DATA_DIR", folder);

            string testBin = AppContext.BaseDirectory;
            string root = testBin;
            while (!File.Exists(Path.Combine(root, "Fendelor.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            string configuration = testBin.Contains(Path.DirectorySeparatorChar + "Release" + Path.DirectorySeparatorChar) ? "Release" : "Debug";
            string apiDll = Path.Combine(root, "stubs", "FendelorApi", "bin", configuration, "net10.0", "FendelorApi.dll");
            api = Process.Start(new ProcessStartInfo("dotnet", "\"" + apiDll + "\" --urls http://127.0.0.1:0")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            string line;
            while ((line = api.StandardOutput.ReadLine()) != null && !line.Contains("listening on "))
            {
            }
            if (line == null)
            {
                throw new InvalidOperationException("The API stand-in did not start: " + apiDll);
            }
            ApiUrl = line.Substring(line.IndexOf("http", StringComparison.Ordinal)).Split(',')[0].Trim() + "/";
            Environment.SetEnvironmentVariable("FENDELOR_API_URL", ApiUrl);
            Environment.SetEnvironmentVariable("FENDELOR_MAIL_URL", ApiUrl);
            Start();
        }

        public string ApiUrl { get; }

        public TextDevice Device { get; private set; }

        public string Screen => Device.Screen;

        /// <summary>Starts the app as the start command does (again, for a second start).</summary>
        public string Start()
        {
            var activity = new MainActivity();
            activity.Create();
            Device = activity.TextDevice;
            return Device.Screen;
        }

        public string Do(string command)
        {
            return Device.Do(command);
        }

        /// <summary>Logs the seeded agent in and opens the Dashboard.</summary>
        public string LogIn()
        {
            Do("type EmailID " + Email);
            Do("type Password " + Password);
            Do("tap LoginTab");
            return Do("tap DashaboardTab");
        }

        public void Dispose()
        {
            try
            {
                api.Kill();
                api.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            Directory.Delete(folder, true);
        }
    }
}
