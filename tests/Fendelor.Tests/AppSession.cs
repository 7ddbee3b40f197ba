using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Fendelor.Droid;
using Fendelor.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Fendelor.Tests
{
    /// <summary>
    /// A fresh phone for one test: its own data folder and its own API stand-in (seeded anew), the
    /// app started by MainActivity as the start command does, driven by the text screen's commands.
    /// Every screen a command or start gives is checked for "! " notices (an exception, a command
    /// the screen refused, a busy cap); the helpers below are the steps several tests share.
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
            var listening = Task.Run(() =>
            {
                string read;
                while ((read = api.StandardOutput.ReadLine()) != null && !read.Contains("listening on "))
                {
                }
                return read;
            });
            string line = listening.Wait(TimeSpan.FromSeconds(30)) ? listening.Result : null;
            if (line == null)
            {
                Dispose();
                throw new InvalidOperationException("The API stand-in did not start within 30 s: " + apiDll);
            }
            string apiUrl = line.Substring(line.IndexOf("http", StringComparison.Ordinal)).Split(',')[0].Trim() + "/";
            Environment.SetEnvironmentVariable("FENDELOR_API_URL", apiUrl);
            Environment.SetEnvironmentVariable("FENDELOR_MAIL_URL", apiUrl);
            Start();
        }

        public TextDevice Device { get; private set; }

        public string Screen => Device.Screen;

        /// <summary>Starts the app as the start command does (again, for a second start).</summary>
        public string Start()
        {
            var activity = new MainActivity();
            activity.Create();
            Device = activity.TextDevice;
            return Checked(Device.Screen);
        }

        public string Do(string command)
        {
            return Checked(Device.Do(command));
        }

        /// <summary>Fails on a "! " notice: an exception, a refused command or the busy cap.</summary>
        static string Checked(string screen)
        {
            var notice = Regex.Match(screen, @"^! .*$", RegexOptions.Multiline);
            Assert.False(notice.Success, notice.Value + " on\n" + screen);
            return screen;
        }

        /// <summary>Runs a command while the app's api key is a stale one, as for a reply that
        /// carries an error instead of the data asked for.</summary>
        public string WithStaleKey(string command)
        {
            string key = SaveSettings.API_KEY;
            SaveSettings.API_KEY = "stale-key";
            try
            {
                return Do(command);
            }
            finally
            {
                SaveSettings.API_KEY = key;
            }
        }

        /// <summary>Stops the API stand-in, as when the network drops: every later request fails.</summary>
        public void StopApi()
        {
            api.Kill();
            api.WaitForExit(5000);
        }

        /// <summary>Logs an agent in (the seeded Anna unless told) and opens the Dashboard.</summary>
        public string LogIn(string email = Email, string password = Password)
        {
            Do("type EmailID " + email);
            Do("type Password " + password);
            Do("tap LoginTab");
            return Do("tap DashaboardTab");
        }

        /// <summary>Logs in, opens the Leads tab and taps the row of the named lead.</summary>
        public string OpenLead(string name)
        {
            LogIn();
            string page = Do("row lstleads " + RowOf(Do("tap TapLeads"), name));
            Assert.StartsWith("== CusromerDetailPage", page);
            return page;
        }

        /// <summary>The index of the row of a list on the screen whose text holds text.</summary>
        public static string RowOf(string screen, string text)
        {
            var match = Regex.Match(screen, @"\[(\d+)\] [^\n]*" + Regex.Escape(text));
            Assert.True(match.Success, "no row with \"" + text + "\" on\n" + screen);
            return match.Groups[1].Value;
        }

        /// <summary>What a row's card shows besides its text: the lead type image and the online strip.</summary>
        public string Card(string list, int row)
        {
            var view = (ListView)Device.Items.First(i => i.Name == list).Element;
            var parts = Tree(((ViewCell)((ITemplatedItemsView<Cell>)view).TemplatedItems[row]).View).ToList();
            var image = parts.OfType<Image>().Select(i => i.Source).OfType<FileImageSource>().Select(f => f.File)
                .FirstOrDefault(f => f.StartsWith("drawable/"));
            var boxes = parts.OfType<BoxView>().Select(b => b.BackgroundColor).ToList();
            var strip = boxes.Contains(Color.Green) ? "online" : boxes.Contains(Color.FromHex("#004b8d")) ? "offline" : "none";
            return image + " " + strip;
        }

        static IEnumerable<Element> Tree(Element element)
        {
            return new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));
        }

        /// <summary>The device calendar stand-in's file in this phone's data folder.</summary>
        public string DeviceCalendar()
        {
            return File.ReadAllText(Path.Combine(folder, "calendars.json"));
        }

        public void Dispose()
        {
            // An alert left open would keep its handler pending into the next test's start.
            // Its last button is the one that dismisses it.
            for (int tries = 0; tries < 3; tries++)
            {
                var alert = Regex.Match(Device?.Screen ?? "", @"^-- alert .*\[([^\]]*)\]$", RegexOptions.Multiline);
                if (!alert.Success)
                {
                    break;
                }
                Device.Do("answer " + alert.Groups[1].Value);
            }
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
