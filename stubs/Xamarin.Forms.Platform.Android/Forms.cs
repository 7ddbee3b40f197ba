// Stands in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android (Forms.Init(activity,
// bundle)): it makes the app's main loop (MainLoop.Instance; the thread that pumps it is the main
// thread) and gives Xamarin.Forms what a platform must: Device.PlatformServices
// (RuntimePlatform "Android", main-thread dispatch, timers, named font sizes), Device.Info (a
// 360 x 640 dp phone), Device.Idiom Phone, and in DependencyService the system resources.
// DataDirectory is the app's data folder, the one the plug-in stand-ins keep their files in.
using Plugin.Settings;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>The app's private files folder (made if missing): $FENDELOR_DATA_DIR (read on
        /// each use), else LocalApplicationData/Fendelor.</summary>
        public static string DataDirectory => DataFolder.Folder;

        /// <summary>As the Android head calls it: global::Xamarin.Forms.Forms.Init(this, bundle).</summary>
        public static void Init(object activity, global::Android.OS.Bundle bundle)
        {
            Init();
        }

        public static void Init()
        {
            var loop = MainLoop.Instance ?? (MainLoop.Instance = new MainLoop());
            if (IsInitialized)
            {
                return;
            }
            Device.PlatformServices = new AndroidPlatformServices(loop);
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            IsInitialized = true;
        }
    }
}
