/*
 * Shows a popup that lists a customer's labels with checkboxes and sends the checked label ids
 * back to the server. The constructor builds a fetch URL from the stored API key, user id and
 * customer id, and the fetched items fill the list. The checkbox handler keeps `labels` in step
 * with what is ticked. The add button joins those ids into a comma-separated string for the update
 * URL. On the expected reply, the update opens the customer detail page and closes the popups.
 */
using System;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using Fendelor.Helper;
using Syvidor.Model;
using Newtonsoft.Json;
using Plugin.Calendars.Abstractions;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddLabelList : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Customer id passed to the constructor, used in both URLs and in the detail page
        /// navigation.
        /// </summary>
        string CusId;
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Copies of the items whose checkbox is currently checked, in the order they were ticked;
        /// the update ids are read from here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<LeadCustomerLabelList> labels = new System.Collections.ObjectModel.ObservableCollection<LeadCustomerLabelList>();
        /// <summary>
        /// Items fetched from the server, used as the list's ItemsSource.
        /// </summary>
        public System.Collections.Generic.List<LeadCustomerLabelList> listsLabel = new System.Collections.Generic.List<LeadCustomerLabelList>();
        /// <summary>
        /// Field-level, so ids appended by one click stay in it for later clicks on this page
        /// instance.
        /// </summary>
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        public AddLabelList(string customerID)
        {
            InitializeComponent();
            CusId = customerID;
            ConnectAndFetch();
        }

        /// <summary>
        /// When offline, only a toast is shown and the list stays empty.
        /// </summary>
        private void ConnectAndFetch()
        {
            UrlRepository restClient = new UrlRepository();
            string lableFinalurl = restClient.labelListDisplay(SaveSettings.API_KEY, SaveSettings.USER_ID, CusId);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetLeadList(lableFinalurl);
            }
            else
            {
                Acr.UserDialogs.UserDialogs.Instance.Toast("Please check internet connection",null);
            }
        }
        /// <summary>
        /// The loading dialog is disposed when the using block ends, on both success and error.
        /// </summary>
        private async void GetLeadList(string finalUrl)
        {
            using ((Acr.UserDialogs.UserDialogs.Instance.Loading("Please wait ...", null, null, true, null)))
            {
                try
                {
                    var content = await _clientHttp.GetStringAsync(finalUrl);
                    LabelListModel CallList = new LabelListModel();
                    CallList = JsonConvert.DeserializeObject<LabelListModel>(content);

                    // Appends to whatever the list already holds, then binds it to the view.
                    listsLabel.AddRange(CallList.lead_customer_label_list_checked);
                    labelListsDetails.ItemsSource = listsLabel;
                }
                catch (Exception)
                {
                    // Network errors, bad JSON and a missing checked-label list all end here as a
                    // toast.
                    Acr.UserDialogs.UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                }
            }
        }

        /// <summary>
        /// Closes every popup on the stack, not only this one.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync();
        }

        private async void AddLabels_Clicked(object sender, EventArgs e)
        {
            // Every id is followed by a comma, so labels 3 and 7 give "3,7," with a trailing
            // comma.
            foreach (LeadCustomerLabelList customerLabelList in labels)
            {
                string id = customerLabelList.labelid.ToString();
                builder.Append(id);
                builder.Append(",");
            }
            System.Console.WriteLine(" Values ", builder);
            String pref = builder.ToString();
            if (builder != null)
            {
                // Empties the displayed source list before the update request is sent.
                listsLabel.Clear();
                UrlRepository restClient = new UrlRepository();
                string finalUrl = restClient.updateCustomerLabel(SaveSettings.API_KEY, pref, CusId);
                UpdatedLabel(finalUrl);
            }
        }
        private async void UpdatedLabel(string finalUrlUpdate)
        {
            using ((Acr.UserDialogs.UserDialogs.Instance.Loading("Please wait ...", null, null, true, null)))
            {
                try
                {
                    var content = await _clientHttp.GetStringAsync(finalUrlUpdate);
                    LabelListUpdateResponse label = new LabelListUpdateResponse();
                    var customerData = JsonConvert.DeserializeObject<LabelListUpdateResponse>(content);
                    // Success is judged only by this exact message text; any other reply leaves
                    // the popup open with no message.
                    if (customerData.message.Equals("Lead Customer Label Updated"))
                    {
                        // The detail page is pushed first, then the popups are closed, then the
                        // alert is shown.
                        await Navigation.PushAsync(new CusromerDetailPage(CusId));
                        await PopupNavigation.Instance.PopAllAsync();
                        await DisplayAlert("Fendelor", "Labels has been updated successfully", "Ok");
                    }
                }
                catch (Exception)
                {
                    Acr.UserDialogs.UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                }
            }
        }
        /// <summary>
        /// The bound item is never stored itself: checking adds a copy of its fields, and
        /// unchecking removes the first stored copy with the same label id.
        /// </summary>
        void labelsCheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            if (checkBox.IsChecked == true)
            {
                var config = (checkBox.BindingContext as LeadCustomerLabelList);
                if (config != null)
                {
                    LeadCustomerLabelList labelList = new LeadCustomerLabelList();
                    labelList.labelid = config.labelid;
                    labelList.labelname = config.labelname;
                    labelList.colorcode = config.colorcode;
                    labelList.selectedstatus = config.selectedstatus;
                    labels.Add(labelList);
                }
            }
            else if (checkBox.IsChecked == false)
            {
                var slectedLabels = checkBox.BindingContext as LeadCustomerLabelList;
                if (slectedLabels != null)
                {
                    LeadCustomerLabelList updatedList = new LeadCustomerLabelList();
                    updatedList.labelid = slectedLabels.labelid;
                    updatedList.labelname = slectedLabels.labelname;
                    updatedList.colorcode = slectedLabels.colorcode;
                    updatedList.selectedstatus = slectedLabels.selectedstatus;
                    // Matched by labelid because `labels` holds copies, so comparing by reference
                    // with the bound item would never match.
                    var item = labels.Where(x => x.labelid == slectedLabels.labelid).FirstOrDefault();
                    if (item != null)
                    {
                        System.Console.WriteLine(" id ", item);
                        labels.Remove(item);
                    }
                    System.Console.WriteLine(" size", labels.Count());
                }
            }
        }
    }
}
