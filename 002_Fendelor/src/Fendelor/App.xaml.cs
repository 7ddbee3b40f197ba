using Syvidor.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Fendelor.Helper;
using Akavache;
using Fendelor.Views;

using System.Net.Http;
using static Fendelor.Helper.Constants;

namespace Fendelor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Xamarin.Forms.Application
    {

        public App()
        {

            InitializeComponent();
           // The database connection is opened before choosing a start page, so the dashboard or
           // login page can use it as soon as it is built.
           DependencyService.Get<Syvidor.Interface.ISQLite>().dbConnection();
            if (CrossConnectivity.Current.IsConnected)
            {
                // All four saved values must be non-empty; if any one is missing the user goes to
                // the login page instead of getting a half-restored session.
                if (!string.IsNullOrEmpty(Fendelor.Helper.SaveSettings.FirstName)
                    && !string.IsNullOrEmpty(Fendelor.Helper.SaveSettings.LastName)
                    && !string.IsNullOrEmpty(Fendelor.Helper.SaveSettings.API_KEY)
                    && !string.IsNullOrEmpty(Fendelor.Helper.SaveSettings.USER_ID))
                {
         
                   // Copies the saved login into Constants so the rest of the app reads the
                   // session from there.
                   Fendelor.Helper.Constants.firstName = Fendelor.Helper.SaveSettings.FirstName;
                   Fendelor.Helper.Constants.lastName = Fendelor.Helper.SaveSettings.LastName;
                   Fendelor.Helper.Constants.api_key = Fendelor.Helper.SaveSettings.API_KEY;
                   Fendelor.Helper.Constants.userId = Fendelor.Helper.SaveSettings.USER_ID;
                   MainPage = new NavigationPage(new Dashboard());
                }
                else {
                    
                    MainPage = new NavigationPage(new LoginPage());
                }
                }
                else
            {
                // When the device is offline, the login page is shown even if a full login is
                // saved.
                MainPage = new NavigationPage(new LoginPage());
            }

        }

        /// <summary>
        /// The leads the lead list took from the lead cache, kept while the app runs.
        /// </summary>
        public static System.Collections.Generic.List<Fendelor.Api.DataModels.DataObjects.LeadModel> Leads { get; set; } = new System.Collections.Generic.List<Fendelor.Api.DataModels.DataObjects.LeadModel>();
        /// <summary>
        /// Whether the dashboard has loaded; the lead list piece sets it and nothing reads it.
        /// </summary>
        public static bool DashboardLoaded { get; set; }

        protected override void OnStart()
        {

        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        /// <summary>
        /// App-wide settings; Default.TimeDiffrence is the clock offset in minutes.
        /// </summary>
        public static AppSettings Settings { get; } = new AppSettings();

        /// <summary>
        /// What pages share while the app runs: the selected tab and the last property of the
        /// history.
        /// </summary>
        public static AppDetails Details { get; } = new AppDetails();
    }
}
