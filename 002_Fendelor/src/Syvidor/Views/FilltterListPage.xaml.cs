/*
 * A page that loads a filtered list of leads from a URL built from the saved API key, the user id
 * and the filter string passed to the constructor, and shows them in a list view. The constructor
 * calls conntectTofetch, which calls the async getFilterList only when the device is online.
 * getFilterList fills lstLeadsd, and the search bar then filters that list by first name. Tapping
 * a row opens the customer's detail page, and the toolbar handlers open popup pages.
 */
using System;
using Syvidor.Model;
using System.Net.Http;
using System.Collections.Generic;
using Fendelor.Helper;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Fendelor.Views;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\FilltterListPage.xaml")]
    public partial class FilltterListPage : ContentPage
    {
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Holds the full fetched list and stays null until a successful response arrives. The
        /// search bar goes back to it when its text is cleared.
        /// </summary>
        public List<FilterModelNew> lstLeadsd;
        bool isEmpty ;
        /// <summary>
        /// The setter raises a change only for IsEmpty. IsNotEmpty is worked out from it on each
        /// read.
        /// </summary>
        public bool IsEmpty
        {
            get => isEmpty;
            set
            {
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }
        public bool IsNotEmpty => !IsEmpty;
        public int MyProperty { get; set; }
        string reg_date = "2019-09-09 06:22:37";
        private string toDay;

        public FilltterListPage(string filterDetails)
        {
            InitializeComponent();
            // The load starts before toDay is set and before the back tap is wired; it reads
            // toDay only once its request has returned.
            conntectTofetch(filterDetails);

			toDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            var TapBackDashboard = new TapGestureRecognizer();
            TapBackDashboard.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(TapBackDashboard);

        }
         /// <summary>
         /// When there is no connection, only a toast is shown. IsEmpty and the list stay as they
         /// were.
         /// </summary>
         void conntectTofetch(string filterDetails)
        {
            UrlRepository url = new UrlRepository();

             var finalUrl = url.newFilteroptionDetails(SaveSettings.API_KEY, filterDetails, SaveSettings.USER_ID);
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                getFilterList(finalUrl);
            }
            else
            { UserDialogs.Instance.Toast("Please check internet connection", null); }
        }
        /// <summary>
        /// This is async void, so callers cannot await it. Any network or JSON failure is caught
        /// below and sets IsEmpty to true. An empty URL does nothing.
        /// </summary>
        async void getFilterList(string finalUrl)
        {
            var string1 = finalUrl;
            if (!string.IsNullOrEmpty(string1))
            {

                try
                {
                    var reply = await _clientHttp.GetStringAsync(string1);
                    FilterModelDetail data = JsonConvert.DeserializeObject<FilterModelDetail>(reply);
                    if (data.success == true)
                    {
                        IsEmpty = false;
                        lstLeadsd = data.data;
                        // Parses the raw reply again, maps each element of "data" through
                        // ParseLead, and copies LeadType, Duration and On_Off_message onto the
                        // deserialized item at the same index. Items are paired by position
                        // because both sequences come from the same array.
                        var rows = JObject.Parse(reply)["data"].Select(ParseLead).ToList();
                        for (int i = 0; i < rows.Count; i++)
                        {
                            lstLeadsd[i].LeadType = rows[i].LeadType;
                            lstLeadsd[i].Duration = rows[i].Duration;
                            lstLeadsd[i].On_Off_message = rows[i].On_Off_message;
                        }
                        lstFillterLstleads.ItemsSource = lstLeadsd;
                        // A successful reply with zero rows leaves IsEmpty false and shows the
                        // ZeroRecord view instead.
                        ZeroRecord.IsVisible = lstLeadsd.Count == 0;
                    }
                    else
                    {
                        IsEmpty = true;
                    }
                }
                catch { IsEmpty = true; }

            }
        }


        /// <summary>
        /// Pushes a new Leads page onto the stack rather than popping this one.
        /// </summary>
        public  async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
           
            await Navigation.PushAsync(new Leads());
        }

        /// <summary>
        /// Each toolbar handler opens its popup with animation turned on.
        /// </summary>
        private async void pipline_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PiplineListPopupPage(), true);
        }
        private async void domain_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new DomainPopupPage(), true);

        }
        /// <summary>
        /// Matches a case-insensitive substring of FirstName and skips leads whose FirstName is
        /// null. For example, "an" matches "Anna" and "Dan". Before the load finishes, lstLeadsd is
        /// null, so the list shows nothing.
        /// </summary>
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(e.NewTextValue))
            {

                lstFillterLstleads.ItemsSource = lstLeadsd;
            }
            else

            {
                lstFillterLstleads.ItemsSource = lstLeadsd?.Where(x => x.FirstName != null && x.FirstName.ToLower().Contains(e.NewTextValue.ToLower()));
            }

        }

        /// <summary>
        /// The push is not awaited, and it passes only the CustomerId of the tapped lead.
        /// </summary>
        private void lstFillterLstleads_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            FilterModelNew selectedRecords = e.Item as FilterModelNew;
            Navigation.PushAsync(new CusromerDetailPage(selectedRecords.CustomerId));
        }

        private async void Labels_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new LabelPopupPages(), true);
        }

        private async void Fillter_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FilterPagePopup(), true);
        }
    }
    
}
