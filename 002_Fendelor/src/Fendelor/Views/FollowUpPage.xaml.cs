/*
 * Shows the user's follow-up leads. On construction it checks connectivity, fetches the lead list
 * for the saved API key and user ID, keeps only the follow-up rows and binds them to the list
 * view. The search box filters that cached list by first name without fetching again. The
 * pipeline, label and filter buttons open popups, and tapping a row or the back control pushes a
 * new page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvidor.Views;
using Fendelor.Controls;
using Fendelor.Helper;
using Fendelor.Model;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Plugin.Connectivity;
using Acr.UserDialogs;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FollowUpPage : ContentPage
    {
        /// <summary>
        /// Cached result of the last successful fetch. It is null until then, and it is the list
        /// that search restores and filters.
        /// </summary>
        public List<LeadsDetailss> lstLeads = null;
        private readonly HttpClient _clientHttp = new HttpClient();
        private bool isEmpty;
        string toDay;
        string reg_date = "2019-09-09 06:22:37";
        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; OnPropertyChanged("IsEmpty"); }
        }

        public bool IsNotEmpty
        {
            get { return !IsEmpty; }
        }

        public int MyProperty { get; set; }
        string leadTypeIDs;

        public FollowUpPage()
        {
            InitializeComponent();

            // ConnectAndFetch starts before toDay is assigned. GetLeadList reads toDay only after
            // its HTTP await resumes, so the assignment below has to stay ahead of any synchronous
            // use.
            ConnectAndFetch();
            DateTime todayDate = System.DateTime.Now;
            string date;
            date = todayDate.ToString(" dd MMM yyyy hh:mm tt");
            toDay = todayDate.ToString("yyyy-MM-dd HH:mm:ss");

            var taps = new TapGestureRecognizer();
            taps.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(taps);
        }
        void ConnectAndFetch()
        {
            UrlRepository url = new UrlRepository();
            string generateUrl = url.GetLeadsList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            // When offline, nothing is requested and the list gets no items source; only a toast
            // is shown.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetLeadList(generateUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }
        /// <summary>
        /// Because this is async void, the constructor cannot await it. Any network, parse or cast
        /// exception is therefore caught here and shown as a toast, leaving lstLeads unchanged,
        /// which is null on the first load.
        /// </summary>
        private async  void GetLeadList(string url)
        {
            try
            {
                // A false "status" flag gives an empty list, so ZeroRecord becomes visible instead
                // of raising an error.
                var result = JObject.Parse(await _clientHttp.GetStringAsync(url));
                // Only the leads in status "2" (Attemped Contact) are follow-ups.
                lstLeads = (bool)result["status"] ? Leads.LeadRows(result["leadsDetailss"], toDay).Where(x => x.LeadStatusId == "2").ToList() : new List<LeadsDetailss>();
                lstleads.ItemsSource = lstLeads;
                ZeroRecord.IsVisible = lstLeads.Count == 0;
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }


        /// <summary>
        /// Pushes a fresh Dashboard rather than popping, so each tap adds another page to the
        /// navigation stack.
        /// </summary>
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
           
        }

        private void serachLeads_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty or cleared search box restores the full lead list. Otherwise both sides are
            // lowercased, so "ann" matches a first name of "Anna" anywhere in the name. Before the
            // leads have loaded, lstLeads is null and the list stays empty.
            if (string.IsNullOrEmpty(e.NewTextValue))
                lstleads.ItemsSource = lstLeads;
            else
                lstleads.ItemsSource = lstLeads?.Where(x => x.FirstName.ToLower().Contains(e.NewTextValue.ToLower()));

        }

        private async void pipline_Clicked(object sender, EventArgs e)
        {

            // These popups go through the Rg popup stack, which is separate from the page
            // Navigation stack used elsewhere here.
            await PopupNavigation.Instance.PushAsync(new PiplineListPopupPage());
        }

        private async void Labels_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new LabelPopupPages());
        }

        private async void Fillter_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FilterPagePopup());
         
        }

        private void lstleads_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped row's CustomerId selects the detail page to open, and the push is not
            // awaited.
            LeadsDetailss menuItem = e.Item as LeadsDetailss;

            Navigation.PushAsync(new CusromerDetailPage(menuItem.CustomerId));

          
        }
    }
}
