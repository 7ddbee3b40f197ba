/*
 * Shows one customer's reminders. The constructor starts a lead-details request, maps the JSON
 * "ModuleInfo" array to ListRemainderDetails rows for lstRemainders, and takes the lead's name
 * from "data". CusId and leadName are kept in fields so the back tap and the add-reminder popup
 * can use them later. A delete tap asks for confirmation, calls a delete URL with the row's
 * LeadRemId, and on the expected reply pushes a fresh copy of this page to reload the list.
 * Request and parse failures end in a toast instead of an exception.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Syvidor.Views;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Views;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Plugin.Connectivity;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    
    public partial class RemainderListDetailsPage : ContentPage
    {
        /// <summary>
        /// One client per page instance, shared by the list fetch and the delete call.
        /// </summary>
        readonly HttpClient _clientHttp = new HttpClient();
        public string CusId;
        string leadName;
        private DateTime remindDate;
        public RemainderListDetailsPage(string customerID)
        {
            InitializeComponent();
            // Not awaited, so the constructor returns before data arrives: the list starts empty
            // and leadName stays null until the response is parsed.
            ConnectTofetch(customerID);
            CusId = customerID;
            // The pattern gives a leading space, a two-digit day, an abbreviated month name, a
            // four-digit year and 12-hour time with an AM/PM marker.
            var currentTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");

            CurrentTime.Text = currentTime;

            var TapBackDashboard = new TapGestureRecognizer();
            TapBackDashboard.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(TapBackDashboard);
        }
        bool permissionGranted;
        private async void ConnectTofetch(string customerID)
        {
            UrlRepository urlRepo = new UrlRepository();
            string finalUrl = urlRepo.leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID, customerID);
            // When offline, only the toast is shown; no request is made and the list stays empty.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetRemainderListDetails(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }
        async void GetRemainderListDetails(string finalUrl)
        {
            IProgressDialog progress = null;
            try
            {
                // The dialog is created inside the try so the catch can hide it; the
                // null-conditional there covers a failure before it exists.
                progress = UserDialogs.Instance.Loading("", null, "OK");
                var result = await _clientHttp.GetStringAsync(finalUrl);
                if (result != null)
                {
                    progress.Hide();
                    // The same string is parsed twice, once per key. A missing "ModuleInfo" makes
                    // the query below throw, and the catch turns that into the toast.
                    var RemDetails = JObject.Parse(result)["ModuleInfo"];
                    var lead = JObject.Parse(result)["data"];
                    // A missing name part casts to null and concatenates as empty, so "Ann" with
                    // no last name gives "Ann ".
                    leadName = (string)lead["FirstName"] + " " + (string)lead["LastName"];
                    var reminders = (from y in RemDetails
                             select new
                             {
                                 // Any element lacking one of these keys yields null here, and
                                 // ToString then throws into the catch, so one bad row hides the
                                 // whole list. The JSON key "RemTime" feeds RemTimeInterval.
                                 RemType = y["RemType"].ToString(),
                                 RemTypeName = y["RemTypeName"].ToString(),
                                 RemDetails = y["RemDetails"].ToString(),
                                 LeadRemId = y["LeadRemId"].ToString(),
                                 RemDateTime = y["RemDateTime"].ToString(),
                                 RemTimeInterval = y["RemTime"].ToString(),

                             }).Select(x => new ListRemainderDetails()
                             {
                                 RemTypeName = x.RemTypeName,
                                 RemType = x.RemType,
                                 RemDetails = x.RemDetails,
                                 LeadRemId = x.LeadRemId,
                                 RemDateTime = x.RemDateTime,
                                 RemTimeInterval = x.RemTimeInterval
                             }).ToList();
                    lstRemainders.ItemsSource = reminders;
                }
                else
                {
                    progress.Hide();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        UserDialogs.Instance.Toast("Please check internet connection");
                    });
                }
            }
            catch (Exception ex)
            {
                progress?.Hide();
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.Toast("Please check internet connection");
                });
            }
        }
        private async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new customer page instead of popping, so each back tap adds to the
            // navigation stack.
            await Navigation.PushAsync(new CusromerDetailPage(CusId));
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Console.WriteLine("CustomerIDS :" + CusId);
            // leadName is still null if this is tapped before the fetch has finished.
            await PopupNavigation.Instance.PushAsync(new AddRemainderPopupPage(CusId, leadName), true);
        }
        private async void TapGestureRecognizer_Tapped_delete_remider(object sender, EventArgs e)
        {
            var test = await DisplayAlert("Fendelor", "Do you want to delete this reminder?", "Yes", "No");
            if (test == true)
            {
                // The row's item is recovered from the tapped image's binding context.
                ListRemainderDetails selecteditem = (sender as Image).BindingContext as ListRemainderDetails;
                if (selecteditem != null)
                {
                    string remainderId = selecteditem.LeadRemId;
                    Console.WriteLine(" iD", remainderId);
                    UrlRepository urlRepo = new UrlRepository();
                    string finalUrl = urlRepo.deleteRemiderDetails(SaveSettings.API_KEY, remainderId);
                    try
                    {
                        var result = await _clientHttp.GetStringAsync(finalUrl);
                        var deleteRemainder = new DeleteReminderResponse();
                        // Exact, case-sensitive match. Any other message gives no toast and no
                        // reload; a reply without a Message throws and shows the connection toast.
                        if (JsonConvert.DeserializeObject<DeleteReminderResponse>(result).Message.Equals("Reminder details deleted"))
                        {
                            UserDialogs.Instance.Toast("Reminder has been deleted successfully", TimeSpan.FromSeconds(3));
                            // Reloads by pushing a new instance on top of this one, which
                            // refetches the list.
                            await Navigation.PushAsync(new RemainderListDetailsPage(CusId));
                        }
                    }
                    catch (Exception)
                    {
                        UserDialogs.Instance.Toast("Please check internet connection");
                    }
                }
            }
        }
    }
}
