using System;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Fendelor.Droid
{
    /// <summary>
    /// The app's start: what the Android activity does, on the platform stand-in, whose text
    /// screen takes one command a line on standard input.
    /// </summary>
    public class MainActivity : FormsAppCompatActivity
    {
        public static void Main(string[] args)
        {
            var activity = new MainActivity();
            activity.Create();
            activity.Run(Console.In, Console.Out);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            DependencyService.Register<SQLite_Android>();
            var app = new App();
            // What the push service's registration hands the app on Android.
            app.Properties["Fcmtocken"] = PushService.Token;
            LoadApplication(app);
        }
    }
}
