/*
 * Shows the leads that belong to one pipeline stage, given to the constructor as a stage ID. On
 * construction the page checks connectivity, downloads the user's lead list and parses the JSON
 * "leadsDetailss" array. It keeps all parsed leads in lstLeads and the stage's subset in
 * lstLeads1, which feeds the list view. The search bar narrows lstLeads1 by first name. Tapping a
 * row opens that customer's detail page, the back control pushes the Leads page, and four buttons
 * open popup pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Syvidor.Views;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PipelineFillterPage : ContentPage
    {
        /// <summary>
        /// The stage ID that HasSelectedStatus compares each lead's status against.
        /// </summary>
        private string statusID;
        private readonly HttpClient _clientHttp = new System.Net.Http.HttpClient();
        public List<LeadsDetailss> lstLeads;
        private bool isEmpty;
        private string reg_date = "2019-09-09 06:22:37";
        private string toDay;
        public List<LeadsDetailss> lstLeads1;

        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                // Raising the change notification lets XAML bindings to IsEmpty refresh after the
                // async load sets it.
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }
        public bool IsNotEmpty { get { return !IsEmpty; } }
        public int MyProperty { get; set; }

        public PipelineFillterPage(string iDPipeLine)
        {
            InitializeComponent();
            // GetLeadList is async void, so the constructor returns before any data arrives and
            // the list fills in when the request completes.
            ConnectAndFetch();

            statusID = iDPipeLine;

            DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(tap);


            // Uses a 24-hour, zero-padded "yyyy-MM-dd HH:mm:ss" timestamp taken when the page is
            // built.
            toDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Builds the lead-list URL from the saved API key and user ID. It sends the request only
        /// when the device reports a connection; otherwise lstLeads1 stays null and the search
        /// handler's null-conditional leaves the list with no items.
        /// </summary>
        private void ConnectAndFetch()
        {
            UrlRepository util = new UrlRepository();
            var finalUrl = util.GetLeadsList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            var current = Plugin.Connectivity.CrossConnectivity.Current;
            if (current.IsConnected)
            {
                GetLeadList(finalUrl);
            }
            else
            {
                Acr.UserDialogs.UserDialogs.Instance.Toast("Please check internet connection");
            }
        }

        private async void GetLeadList(string finalUrl)
        {
            var client = new HttpClient();
            // Any exception from the request, the JSON parsing or the row conversions is caught
            // here and shown as a generic toast, and the list source is left as it was.
            try
            {
                var httpResponse = await client.GetAsync(finalUrl);
                var jsonContent = await httpResponse.Content.ReadAsStringAsync();
                this.lstLeads = JObject.Parse(jsonContent)["leadsDetailss"].Select(ToLeadRow).Select(ToLeadsDetails).ToList();
                // Keeps leads whose LeadStatusId equals the stage ID given to the constructor. This is
                // exact string equality, so "3" and "03" do not match.
                lstLeads1 = lstLeads.Where(HasSelectedStatus).Select(x => x).ToList();

                lstleads.ItemsSource = lstLeads1;
                // IsEmpty counts all leads while ZeroRecord counts only this stage. With 5 leads
                // and none in the stage, IsEmpty is false but ZeroRecord is visible.
                IsEmpty = (lstLeads == null || lstLeads.Count == 0);
                ZeroRecord.IsVisible = lstLeads1.Count == 0;
            }
            catch (Exception)
            {
                Acr.UserDialogs.UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }

        }

        /// <summary>
        /// An empty or cleared search box shows the stage's leads (lstLeads1) again. Otherwise it keeps
        /// first names that contain the typed text in any case, so "an" matches "Ann" and "Diana".
        /// </summary>
        void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                lstleads.ItemsSource = lstLeads1;
            }
            else
            {
                // Each keystroke filters lstLeads1 again rather than the previous result, so
                // deleting characters widens the matches. Where is lazy and runs when the list
                // view enumerates it.
                lstleads.ItemsSource = lstLeads1?.Where(x => x.FirstName.ToLower().Contains(e.NewTextValue.ToLower()));
            }
        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new Leads page onto the navigation stack.
            await Navigation.PushAsync(new Leads());
        }
        void Lstleads_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var lstLeads = e.Item as LeadsDetailss;
            // Opens the detail page for the tapped lead's CustomerId.
            Navigation.PushAsync(new CusromerDetailPage(lstLeads.CustomerId));
        }

        async void domain_Clicked(object sender, EventArgs e)
        {
            // Each popup is pushed with animation and receives no data from this page.
            await PopupNavigation.Instance.PushAsync(new DomainPopupPage(), true);

        }

        async void pipline_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new Syvidor.Views.PiplineListPopupPage(), true);
        }

        async void Labels_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new Syvidor.Views.LabelPopupPages(), true);
        }

        private async void Fillter_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new Syvidor.Views.FilterPagePopup(), true);
        }
    }
}
