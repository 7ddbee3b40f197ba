/*
 * Shows a searchable list of leads fetched for the saved user. The constructor starts the fetch,
 * and it finishes later. GetLeadList fills lstLeads from the server reply and binds it to the list
 * view. Search text then narrows that same list by first name. Taps push a customer detail page or
 * the dashboard, and toolbar buttons open popups for domains, pipelines, labels and filters.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Syvidor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Fendelor.Views;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewLeadPage : ContentPage
    {
        bool isEmpty;

        Dictionary<string, string> statusValus;
        string toDay;
        public List<LeadsDetailss> lstLeads;
        public List<LabelList> labelLists;
        /// <summary>
        /// Setting this raises a change notification so bindings refresh. IsNotEmpty is recomputed
        /// from it on every read.
        /// </summary>
        public bool IsEmpty
        {
            get => isEmpty;
            set
            {
                isEmpty = value;
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        public bool IsNotEmpty => !IsEmpty;

        public int MyProperty { get; set; }
        readonly HttpClient _clientHttp = new HttpClient();
        string leadTypeIDs;
        string reg_date = "2019-09-09 06:22:37";
        public NewLeadPage()
        {
            InitializeComponent();
            // The fetch runs from the constructor without being awaited, so the page can appear
            // before any rows are bound.
            ConnectAndFetch();

            //get todat date and time for reg date
            string _regdate = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            // Builds a year-month-day stamp with 24-hour time, in the same shape as reg_date.
            toDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            TapGestureRecognizer BackDashboardGesture = new TapGestureRecognizer();
            BackDashboardGesture.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(BackDashboardGesture);
        }

        private void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
        }

        private void ConnectAndFetch()
        {
            UrlRepository urlRepository = new UrlRepository();
            // The leads URL is built from the saved API key and user id.
            string url = urlRepository.GetLeadsList(SaveSettings.API_KEY, SaveSettings.USER_ID);

            // With no connection, only a toast is shown. No request is made and the list stays
            // unbound.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetLeadList(url);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }


        /// <summary>
        /// Declared async void so it can start from the constructor. Because nothing awaits it,
        /// every failure is caught below rather than escaping.
        /// </summary>
        async void GetLeadList(string url)
        {
            try
            {
                var responseString = await _clientHttp.GetStringAsync(url);

                // The typed object supplies status, message and labels. The lead rows are read
                // from the raw JSON again on the next lines.
                var jsonObject = JsonConvert.DeserializeObject<LeadsDetails>(responseString);

                if (jsonObject != null)
                {
                    if (jsonObject.status)
                    {
                        // Each element of the "leadsDetailss" array passes through ToLeadRow and
                        // then ToLeadsDetails. Only those IsNewLead accepts are kept.
                        lstLeads = JObject.Parse(responseString)["leadsDetailss"].Select(ToLeadRow).Select(ToLeadsDetails).Where(IsNewLead).ToList();
                        labelLists = jsonObject.labelLists;
                        // If the server sends no labels, three default labels with ids 3, 2 and 4
                        // are added so label choices are never empty.
                        if(labelLists.Count() == 0)
                        {
                            labelLists.Add(new LabelList { labelId = "3", labelName = "Red Hand Raiser" });
                            labelLists.Add(new LabelList { labelId = "2", labelName = "In Conversation" });
                            labelLists.Add(new LabelList { labelId = "4", labelName = "Cold Lead"});

                        }
                        lstleads.ItemsSource = lstLeads;
                        // The empty-state view shows only when no lead survives the IsNewLead
                        // filter.
                        ZeroRecord.IsVisible = lstLeads.Count == 0;
                    
                    }
                    else
                    {
                        lstleads.ItemsSource = lstLeads;
                        UserDialogs.Instance.Alert(jsonObject.message.ToString());
                    }
                }
                else
                {
                    // An empty or null reply gives no message to show.
                    lstleads.ItemsSource = lstLeads;
                    UserDialogs.Instance.Alert(CommonConstants.SomethingWentWrong);
                }
            }
            catch (Exception)
            {
                // A network error or a reply that cannot be parsed ends here with the generic
                // alert. The list source is left as it was.
                UserDialogs.Instance.Alert(CommonConstants.SomethingWentWrong);
            }
        }

        async void domain_Clicked(System.Object sender, System.EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new DomainPopupPage(), true);
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
        }

        void Lstleads_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            LeadsDetailss s = e.Item as LeadsDetailss;
            // Opens the detail page for the tapped lead, keyed by its CustomerId.
            Navigation.PushAsync(new CusromerDetailPage(s.CustomerId));
        }

        void SearchBar_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Clearing the search box restores the full fetched list.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                lstleads.ItemsSource = lstLeads;
            }
            else
            {
                // Matching is a case-insensitive substring test on FirstName, so typing "an" keeps
                // "Anna". The result is a lazy query, evaluated each time the list reads it.
                lstleads.ItemsSource = lstLeads?.Where(x => x.FirstName.ToLower().Contains(e.NewTextValue.ToLower()));

            }
        }

        async void pipline_Clicked(System.Object sender,EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PiplineListPopupPage(), true);
        }

        async void Labels_Clicked(System.Object sender, System.EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new LabelPopupPages(), true);
        }

        async void Fillter_Clicked(System.Object sender, System.EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FilterPagePopup(), true);
        }

        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
        }
    }
}
