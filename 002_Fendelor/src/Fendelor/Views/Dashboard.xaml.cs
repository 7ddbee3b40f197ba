/*
 * Sets up a dashboard page that shows local reminder counts and a server summary of the agent, and
 * opens other pages on tap. The constructor starts ConnectAndFetch before anything else. That
 * builds the request URL from the saved API key and user id, and when the device reports a
 * connection it starts GetDash. GetDash fills the name and count labels from the JSON it gets
 * back. It also reads appointmentCount, which the constructor sets from the SQLite reminders after
 * the fetch has started. GetDash only reads it after its awaited request resumes. The tap gestures
 * added in the constructor push new pages or a popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Syvidor.Model;
using System.Net.Http;
using Syvidor.Interface;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using Fendelor.Helper;

using Plugin.Connectivity;
using Fendelor.Controls;
using Newtonsoft.Json.Linq;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {
        /// <summary>
        /// Bindable badge text. Its change handler copies each new value straight into BadgeLabel,
        /// so setting Text updates the visible badge.
        /// </summary>
        public static BindableProperty TextProperty = BindableProperty.Create(
       propertyName: "Text",
       returnType: typeof(string),
       declaringType: typeof(Dashboard),
       defaultValue: "",
       propertyChanged: (bindable, oldValue, newValue) =>
       {
           var control = (Dashboard)bindable;

           control.BadgeLabel.Text = (string)newValue;
       });
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// Bindable badge colour, default OrangeRed. Its change handler sets the BadgeCircle
        /// background.
        /// </summary>
        public static BindableProperty BadgeColorProperty = BindableProperty.Create(
        propertyName: "BadgeColor",
        returnType: typeof(Color),
        declaringType: typeof(Dashboard),
        defaultValue: Color.OrangeRed,
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (Dashboard)bindable;

            control.BadgeCircle.BackgroundColor = (Color)newValue;
        });
        public Color BadgeColor
        {
            get { return (Color)GetValue(BadgeColorProperty); }
            set { SetValue(BadgeColorProperty, value); }
        }
        /// <summary>
        /// A single HttpClient held by the page and reused for every dashboard request that this
        /// instance makes.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        private int appointmentCount;

        /// <summary>
        /// Replaced in the constructor by the reminders that the ISQLite service returns. Its count
        /// becomes the appointment figure.
        /// </summary>
        List<DashboardReminder> dashboardReminders = new List<DashboardReminder> { };

        public Dashboard()
        {
            InitializeComponent();
            ConnectAndFetch();
            var c = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = c;
            dashboardReminders = DependencyService.Get<ISQLite>().GetDashboard();
            Console.WriteLine(" Count ", dashboardReminders.Count());

            // Saved in a field so GetDash can show it after the network call returns.
            appointmentCount = dashboardReminders.Count();
            // Change handlers run only when a value changes, so the current values (the defaults,
            // unless set) are copied to the badge here by hand. GetDash later overwrites the badge
            // text directly, without going through Text.
            BadgeLabel.Text = Text;
            BadgeCircle.BackgroundColor = BadgeColor;
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapNewLead_Tapped;
            NewLead.GestureRecognizers.Add(tapGestureRecognizer);

            var tapActivityFeed = new TapGestureRecognizer();
            tapActivityFeed.Tapped += TapActivityFeed_Tapped;
            this.ActivityFeed.GestureRecognizers.Add(tapActivityFeed);

            var tapPipeline = new TapGestureRecognizer();
            tapPipeline.Tapped += TapPipeline_Tapped;
            pipeline.GestureRecognizers.Add(tapPipeline);

            var tapFollowUp = new TapGestureRecognizer();
            tapFollowUp.Tapped += TapFollowUp_Tapped;
            FollowUp.GestureRecognizers.Add(tapFollowUp);
            

            var tapStats = new TapGestureRecognizer();
            tapStats.Tapped += statistics_Tapped;
            statistics.GestureRecognizers.Add(tapStats);
        }

      
        void ConnectAndFetch()
        {
            var urlProvider = new UrlRepository();
            String url = urlProvider.GetDashboard(SaveSettings.API_KEY, SaveSettings.USER_ID);
              // When there is no connection, only a toast is shown, and the labels that GetDash
              // fills keep their values from the XAML.
              if (CrossConnectivity.Current.IsConnected)
            {
                GetDash(url);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }
       
        /// <summary>
        /// Takes the first element of the array under firstKey and returns its secondKey field as a
        /// string. For example, {"agent_online_users_count_details":[{"OnlineCount":"3"}]} with
        /// those keys gives "3". A missing key or an empty array throws; inside GetDash that ends
        /// in the toast.
        /// </summary>
        public string GetCount(JObject jObj, string firstKey, string secondKey)
        {
            string v = jObj[firstKey][0][secondKey].ToObject<string>();
            return v;
        }

        /// <summary>
        /// async void: a failure of the request or the parsing is told by a toast, not returned to
        /// the caller. The awaited call resumes on the UI context, which is what allows the label
        /// writes after it.
        /// </summary>
        async void GetDash(string url)
        {
            try
            {
                var responseString = await _clientHttp.GetStringAsync(url);
                JObject json = JObject.Parse(responseString);
                // Joins the two name tokens with a space. A missing token adds nothing to the
                // text.
                agentName.Text = json["firstName"] + " " + json["lastName"];
                LblAppointments.Text = appointmentCount.ToString();
                LblRemainderCount.Text = GetCount(json, "agent_remainder_count_details", "RemainderCount");
                LblOnlineUsers.Text = GetCount(json, "agent_online_users_count_details", "OnlineCount");
                BadgeLabel.Text = GetCount(json, "agent_new_lead_count_details", "newlead");
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
            }
        }
        /// <summary>
        /// Each tap builds and pushes a new ActivityFeed page onto the navigation stack, so
        /// repeated taps stack separate instances.
        /// </summary>
        public async void TapActivityFeed_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ActivityFeed());
        }

        public async void TapNewLead_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Syvidor.Views.NewLeadPage());
        }


        public async void TapFollowUp_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FollowUpPage());
        }

        async void statistics_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Syvidor.Views.GraphWiseData());
        }

        /// <summary>
        /// Opens on the Rg popup stack instead of the page navigation stack, so it shows over the
        /// dashboard.
        /// </summary>
        async void TapPipeline_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new Syvidor.Views.PiplineListPopupPage());
        }

        /// <summary>
        /// This handler and the three after it are not attached in the constructor. Each one pushes
        /// a new page on the navigation stack.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Appointment());
        }

        async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Inbox());
        }



        async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Syvidor.Views.AgentReminderPage());
        }

        async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new OnlineUsers());
        }
    }
}
