// Stands in for Xamarin.Forms.Platform.Android's AndroidPlatformServices, AndroidTicker,
// AndroidDeviceInfo, ResourcesProvider and Deserializer: what Forms.Init() hands to Xamarin.Forms
// (Device.PlatformServices, Device.Info, the system resources and the store of
// Application.Properties). Main-thread work and timers go to the MainLoop; files live in
// Forms.DataDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly MainLoop loop;

        public AndroidPlatformServices(MainLoop loop)
        {
            this.loop = loop;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>Device.OpenUri calls, for the screen to show.</summary>
        public event Action<Uri> UriOpened;

        /// <summary>Application.Quit() was called.</summary>
        public event Action QuitRequested;

        public void BeginInvokeOnMainThread(Action action)
        {
            loop.Post(_ => action(), null);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            loop.StartTimer(interval, callback);
        }

        public Ticker CreateTicker()
        {
            return new LoopTicker(loop);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)), 0, 8).ToLowerInvariant();
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        // The sizes of Android's text appearances, in dp, as XF's Android platform answers them.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 18;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new FolderStorage(Forms.DataDirectory);
        }

        public void OpenUriAction(Uri uri)
        {
            UriOpened?.Invoke(uri);
        }

        public void QuitApplication()
        {
            QuitRequested?.Invoke();
        }

        // No native views measure themselves here: a view asks for what its size requests say.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            double w = view.WidthRequest >= 0 ? view.WidthRequest : Math.Min(widthConstraint, 100);
            double h = view.HeightRequest >= 0 ? view.HeightRequest : 20;
            return new SizeRequest(new Size(w, h));
        }
    }

    /// <summary>Drives Xamarin.Forms animations: a 16 ms timer on the loop while any runs.</summary>
    class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        bool enabled;

        public LoopTicker(MainLoop loop)
        {
            this.loop = loop;
        }

        protected override void EnableTimer()
        {
            if (enabled)
            {
                return;
            }
            enabled = true;
            loop.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (enabled)
                {
                    SendSignals();
                }
                return enabled;
            });
        }

        protected override void DisableTimer()
        {
            enabled = false;
        }
    }

    /// <summary>A phone's screen: 360 x 640 dp at 3 pixels a dp, portrait.</summary>
    class PhoneDeviceInfo : DeviceInfo
    {
        public PhoneDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        static readonly ResourceDictionary resources = Build();

        public IResourceDictionary GetSystemResources()
        {
            return resources;
        }

        static ResourceDictionary Build()
        {
            var d = new ResourceDictionary();
            foreach (var key in new[] { Device.Styles.BodyStyleKey, Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey,
                Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
            {
                d[key] = new Style(typeof(Label));
            }
            return d;
        }
    }

    /// <summary>Keeps Application.Properties in DataDirectory/PropertyStore.forms, written with a
    /// DataContractSerializer as the Android platform does.</summary>
    class Deserializer : IDeserializer
    {
        const string FileName = "PropertyStore.forms";

        static string PathOf => Path.Combine(Forms.DataDirectory, FileName);

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> result = null;
            try
            {
                if (File.Exists(PathOf))
                {
                    using (var stream = File.OpenRead(PathOf))
                    {
                        var serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
                        result = (IDictionary<string, object>)serializer.ReadObject(stream);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning("Xamarin.Forms PropertyStore", $"Exception while reading Application properties: {e}");
            }
            return Task.FromResult(result);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Forms.DataDirectory);
            var temp = PathOf + ".tmp";
            using (var stream = File.Create(temp))
            {
                var serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
                serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            File.Move(temp, PathOf, true);
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's isolated storage: a folder.</summary>
    class FolderStorage : IIsolatedStorageFile
    {
        readonly string root;

        public FolderStorage(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
        }
    }
}
