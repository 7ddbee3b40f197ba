// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity, the base class of the app's
// MainActivity. Android would create the activity and call OnCreate; here the head does:
//     var activity = new MainActivity();
//     activity.Create();                     // calls OnCreate(null) on the main loop: there the
//                                            // activity calls Forms.Init and LoadApplication(new App())
//     activity.Run(Console.In, Console.Out); // the text screen and its commands
// LoadApplication(app) shows the app on a TextDevice (Application.SendStart, as OnStart does).
using System.IO;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity
    {
        /// <summary>The screen the application is shown on, once LoadApplication ran.</summary>
        public TextDevice TextDevice { get; private set; }

        /// <summary>What Android does to start the activity: OnCreate with no saved state.</summary>
        public void Create()
        {
            TextDevice = new TextDevice();
            MainLoop.Instance.Invoke(() => OnCreate(null));
        }

        /// <summary>Runs the text screen on the calling thread: see TextDevice.Run.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            TextDevice.Run(input, output);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected void LoadApplication(Application application)
        {
            TextDevice.Start(application);
        }
    }
}
