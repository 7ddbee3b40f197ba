/*
 * Shows the leads attached to one label. The constructor builds a request URL from the label id
 * and the saved API key and user id, then fetches JSON lead data over HTTP when a connection is
 * present. Each deserialized lead gets the lead type and message computed by Leads.LeadRows, plus
 * the term entries that match its comma-separated label ids, and the list view is then bound to
 * the results. A search bar filters the loaded leads by first-name prefix, tapping a lead opens
 * its customer page, and several buttons push popup pages.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelWiseLeadsList : ContentPage
    {
        private bool isEmpty;
        DateTime endTime;
        public List<LeadsDetailss> lstLeads;
        string leadTypeIDs;
        private readonly HttpClient _clientHttp = new HttpClient();

        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }
        public bool IsNotEmpty
        {
            get { return !IsEmpty; }
        }
        public int MyProperty { get; set; }
        DateTime startTime = DateTime.Now;
        /// <summary>
        /// GetLabelLeadList is async void, so it runs only until its first await here; construction
        /// continues and the back tap is wired before any results arrive.
        /// </summary>
        public LabelWiseLeadsList(string labelID)
        {
            InitializeComponent();
            ConnectTofetch(labelID);
            DateTime leadFromTime = DateTime.Now;
            leadFromTime.ToString(" dd MMM yyyy hh:mm tt");

            var tap = new TapGestureRecognizer();
            tap.Tapped += TapBackDashboard_Tapped; ;
            BackDashboard.GestureRecognizers.Add(tap);
        }

        void ConnectTofetch(string labelID)
        {
            UrlRepository urlRepository = new UrlRepository();
            var finalUrl = urlRepository.LeadsListDisplay(SaveSettings.API_KEY, labelID, SaveSettings.USER_ID);

            // Without a connection no request is made, and the list stays unbound apart from the
            // toast.
            if (CrossConnectivity.Current.IsConnected)
                 GetLabelLeadList(finalUrl);
            else
                UserDialogs.Instance.Toast("Please check internet connection");

        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Leads());
        }

        private async void GetLabelLeadList(string finalUrl)
        {
            var uri = new Uri(finalUrl);
            // This adds to the shared client's default headers, which then apply to every later
            // request made with this HttpClient.
            _clientHttp.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            try
            {
                HttpResponseMessage httpResponse = await _clientHttp.GetAsync(uri);

                var content = await httpResponse.Content.ReadAsStringAsync();

                labelleadcCount leadsCount = JsonConvert.DeserializeObject<labelleadcCount>(content);
                // totalRecord is compared as a string, so only the exact text "0" takes this
                // branch. A null deserialized object throws here and is handled by the catch.
                if (leadsCount.totalRecord == "0")
                {
                    ZeroRecord.IsVisible = true;
                    ZeroRecord.Text = "0 Record";
                    IsEmpty = false;
                    return;
                }
                lstLeads = leadsCount.results;
                // LeadRows output is paired with lstLeads by position, so the loop depends on both
                // following the order of the results array.
                var rows = Leads.LeadRows(JObject.Parse(content)["results"], DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                for (int i = 0; i < rows.Count; i++)
                {
                    lstLeads[i].LeadType = rows[i].LeadType;
                    lstLeads[i].On_Off_message = rows[i].On_Off_message;
                }

                foreach (var item in lstLeads)
                {
                        // For example, "12, 15" becomes "4464,12, 15", and the Regex.Replace below
                        // turns it into "4464,12,15". leadTypeIDs keeps the unfiltered value from
                        // the last lead.
                        item.LabelIds = 4464 + "," + item.LabelIds;
                        leadTypeIDs = item.LabelIds;
                  
                    item.LabelIds = Regex.Replace(item.LabelIds, @"[^0-9a-zA-Z,]+", "");

                    var cc = item.LabelIds.ToString();
                    string[] Array = cc.Split(',');
                    // Terms are chosen by an exact string match of their id against the split
                    // parts, and they keep the order of termListGetData rather than the order of
                    // the label ids.
                    IEnumerable<TermsListData2> selectedTerms = SaveSettings.termListGetData.Where(x => Array.Contains(x.id));

                    item.ListOfLabels = selectedTerms;
                    if (lstLeads != null)
                    {
                        lstLabelleads.ItemsSource = lstLeads;
                    }

                    {
                        lstLabelleads.ItemsSource = lstLeads;
                    }
                    IsEmpty = true;
                    ZeroRecord.IsVisible = false;
                    // This block runs once per lead; removing the handler before adding it keeps
                    // only a single ItemTapped subscription.
                    lstLabelleads.ItemTapped -= Lstleads_ItemTapped;
                    lstLabelleads.ItemTapped += Lstleads_ItemTapped;

                }


            }
            catch (Exception e)
            {
                // Any failure in the request, parsing or binding ends here and shows the
                // no-records message.
                UserDialogs.Instance.HideLoading();
                ZeroRecord.IsVisible = true;
                ZeroRecord.Text = "There is no Records";
                IsEmpty = false;
            }

            // The zero-record branch returns early, so it never reaches this assignment.
            endTime = DateTime.Now;
        }

        private async void pipline_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PiplineListPopupPage(), true);
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filtering always starts from the full lstLeads, so clearing the text restores every
            // lead. Matching is a case-insensitive prefix test on FirstName.
            if (string.IsNullOrEmpty(e.NewTextValue))
                lstLabelleads.ItemsSource = lstLeads;
            else
                lstLabelleads.ItemsSource = lstLeads?.Where(x => x.FirstName.ToLower().StartsWith(e.NewTextValue.ToLower()));

        }
        private void Lstleads_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            LeadsDetailss selectedItem = e.Item as LeadsDetailss;
            // The customer page is pushed without awaiting, using the tapped item's CustomerId.
            Navigation.PushAsync(new CusromerDetailPage(selectedItem.CustomerId));
        }

        private async void Labels_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new LabelPopupPages(), true);
        }

        private async void Fillter_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FilterPagePopup(), true);
        }

        private async void domain_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new DomainPopupPage(), true);
        }
    }
}
