// Stands in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android (Forms.Init(activity,
// bundle)): it makes the app's main loop (MainLoop.Instance; the thread that pumps it is the main
// thread) and gives Xamarin.Forms what a platform must: Device.PlatformServices
// (RuntimePlatform "Android", main-thread dispatch, timers, named font sizes), Device.Info (a
// 360 x 640 dp phone), Device.Idiom Phone, and in DependencyService the system resources and the
// store of Application.Properties (DataDirectory/PropertyStore.forms).
using System;
using System.IO;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static string dataDirectory;

        public static bool IsInitialized { get; private set; }

        /// <summary>The services handed to Device.PlatformServices.</summary>
        public static AndroidPlatformServices PlatformServices { get; private set; }

        /// <summary>The app's private files folder, as the plug-in stand-ins find it: when not set,
        /// $FENDELOR_DATA_DIR (read on each use), else LocalApplicationData/Fendelor.</summary>
        public static string DataDirectory
        {
            get
            {
                if (dataDirectory != null)
                {
                    return dataDirectory;
                }
                var fromEnvironment = Environment.GetEnvironmentVariable("FENDELOR_DATA_DIR");
                return !string.IsNullOrEmpty(fromEnvironment) ? fromEnvironment
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fendelor");
            }
            set { dataDirectory = value; }
        }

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
            PlatformServices = new AndroidPlatformServices(loop);
            Device.PlatformServices = PlatformServices;
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            if (Environment.GetEnvironmentVariable("FENDELOR_FORMS_LOG") == "1")
            {
                Log.Listeners.Add(new DelegateLogListener((category, message) => Console.Error.WriteLine($"[{category}] {message}")));
            }
            IsInitialized = true;
        }
    }
}
