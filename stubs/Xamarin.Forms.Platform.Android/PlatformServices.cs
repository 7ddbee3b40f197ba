// Stands in for Xamarin.Forms.Platform.Android's AndroidPlatformServices, AndroidTicker,
// AndroidDeviceInfo and ResourcesProvider: what Forms.Init() hands to Xamarin.Forms
// (Device.PlatformServices, Device.Info and the system resources). Main-thread work and timers go
// to the MainLoop. The services that no job of the app reaches (streams, isolated storage, opening
// a URI, quitting, native sizes: nothing lays the pages out here) throw NotSupportedException.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class AndroidPlatformServices : IPlatformServices
    {
        readonly MainLoop loop;

        public AndroidPlatformServices(MainLoop loop)
        {
            this.loop = loop;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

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

        // The sizes of Android's text appearances, in dp, for the sizes the app names: Medium and
        // Default (as for every element without a size).
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            return size == NamedSize.Medium ? 18 : 14;
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException();
        }

        public void OpenUriAction(Uri uri)
        {
            throw new NotSupportedException();
        }

        public void QuitApplication()
        {
            throw new NotSupportedException();
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            throw new NotSupportedException();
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

    /// <summary>The system styles: none (the app's XAML names none of Device.Styles).</summary>
    class SystemResourcesProvider : ISystemResourcesProvider
    {
        static readonly ResourceDictionary resources = new ResourceDictionary();

        public IResourceDictionary GetSystemResources()
        {
            return resources;
        }
    }
}
