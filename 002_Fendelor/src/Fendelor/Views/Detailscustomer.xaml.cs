/*
 * Shows one lead's details page: the constructor stores the customer id and starts a request whose
 * JSON fills the labels, the pipeline image, a stage dictionary and four list counts. Taps then
 * open the notes, reminder, saved and viewed property pages for the same id, the inbox, the phone
 * dialer or a status action sheet. The sheet reads the stage names gathered by the load and turns
 * the chosen name into an id. That id is sent with the current time in a second request, whose
 * boolean reply decides whether a confirmation alert appears. Both requests share one HttpClient
 * and show a loading dialog while they run.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Microcharts.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Detailscustomer : ContentPage
    {
        /// <summary>
        /// Created with the page and used by both GetLeadListDetails and GetstatusUpdate.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();

        /// <summary>
        /// Set by the constructor before the load starts, then passed to every child page and to
        /// the status update URL.
        /// </summary>
        public string customerID;
        /// <summary>
        /// This and the three counts below hold the lengths of the reminder, notes, saved and
        /// viewed arrays once a load gets that far; until then they stay 0.
        /// </summary>
        public int listRmaindCount;

        public int listcounts;
        public int savedCounts;
        public int viewCounts;

        /// <summary>
        /// Maps each pipeline stateid to its stage name; null until a load reaches the pipeline,
        /// and its values are the choices in the status sheet.
        /// </summary>
        Dictionary<string, string> statusValus ;

        String phoneNo, leadStatusName, statusIDs;

        public Detailscustomer(string CusId)
        {
            InitializeComponent();
            customerID = CusId;
            // Not awaited: the page is shown while the request runs, so the labels, counts and
            // statusValus fill in later, and a tap before then sees the defaults.
            ConnectAndFetch(CusId);
            var themeSwitcher = new TapGestureRecognizer();
            // Tapping BackDashboard pushes a new Leads page onto the stack rather than popping
            // this one.
            themeSwitcher.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(themeSwitcher);

        }

        private void ConnectAndFetch(string cusId)
        {
            UrlRepository urls = new UrlRepository();
            // The URL carries the saved API key and user id together with the lead id.
            string finalUrl = urls.leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID, cusId);
            GetLeadListDetails(finalUrl);
        }

        /// <summary>
        /// async void: an exception from the request, parsing or a cast is not observed by the
        /// constructor; it ends the load with a toast and the fields already set left as they are.
        /// </summary>
        private async void GetLeadListDetails(string finalUrl)
        {
            using (UserDialogs.Instance.Loading("Please wait..."))
            {
                try
                {
                    // A network error, a non-success reply or malformed JSON throws here and goes
                    // straight to the toast, leaving every label unchanged.
                    var lpropertyList = JObject.Parse(await _clientHttp.GetStringAsync(finalUrl));
                    // A missing or JSON-null status gives null, and that or an empty string shows
                    // "New Lead"; if status_data or status is itself absent, indexing the null
                    // token throws instead.
                    var status = (string)lpropertyList["status_data"]["status"]["status"];
                    if (status == null || status == "")
                    {
                        statusLead.Text = "New Lead";
                    }
                    else
                    {
                        statusLead.Text = status;
                    }
                
                    // First and last name are joined with no separator, so first_name "A" and
                    // last_name "B" show as "AB".
                    txtCustomer.Text = (string)lpropertyList["status_data"]["info"]["first_name"] + (string)lpropertyList["status_data"]["info"]["last_name"];
                    customerAddress.Text = (string)lpropertyList["status_data"]["info"]["user_city"];
                    // An absent field, a JSON null, the literal text "null" or an empty string
                    // counts as no date; anything else goes through the DateTime cast, which
                    // throws on text it can't parse and ends the load with the toast.
                    if (lpropertyList["status_data"]["info"]["user_created_date"] == null || (string)lpropertyList["status_data"]["info"]["user_created_date"] == "null" || (string)lpropertyList["status_data"]["info"]["user_created_date"] == "")
                    {
                        reg_date.Text = "";
                    }
                    else
                    {
                        DateTime regDate = (DateTime)lpropertyList["status_data"]["info"]["user_created_date"];
                        reg_date.Text = regDate.ToShortDateString();
                    }
                    customerEmail.Text = (string)lpropertyList["status_data"]["info"]["user_email"];
                    customerPhoneNo.Text = (string)lpropertyList["status_data"]["info"]["user_mobile"];

                    if (lpropertyList["status_data"]["info"]["user_active_date"] == null || (string)lpropertyList["status_data"]["info"]["user_active_date"] == "null" || (string)lpropertyList["status_data"]["info"]["user_active_date"] == "")
                    {
                        lastTouchDateTime.Text = "";
                    }
                    else
                    {
                        DateTime lastTouchDate = (DateTime)lpropertyList["status_data"]["info"]["user_active_date"];
                        // Shown as abbreviated month, day and 12-hour time with AM/PM, formatted
                        // in the current culture.
                        lastTouchDateTime.Text = lastTouchDate.ToString("MMM dd h:mm tt");
                    }
                    websiteAddress.Text = (string)lpropertyList["status_data"]["user_website"];

                    var statusdata = (JArray)lpropertyList["status_data"]["pipeline"];
                    // Created fresh here, so the status sheet lists only stages from this
                    // response.
                    statusValus = new Dictionary<string, string>();
                    foreach (var items in statusdata)
                    {
                        var colval = new Pair();
                        colval.name = (string)items["name"];
                        colval.value = (string)items["stateid"];
                        // Dictionary.Add throws on a repeated stateid, which stops the loop, skips
                        // the counts below and shows the toast.
                        statusValus.Add((string)items["stateid"], (string)items["name"]);

                        // The pipeline entry whose stateid matches the lead's current state supplies
                        // the image; every stage goes into statusValus, so later stages are offered in
                        // the status sheet too.
                        if (colval.value == (string)lpropertyList["status_data"]["status"]["state"])
                        {
                            pipelineData.Source = (string)items["image_url"];
                        }
                        else if (!statusValus.ContainsKey((string)lpropertyList["status_data"]["status"]["state"]))
                        {
                            // Each entry before the current stage resets the image to the local
                            // fallback, so if no stateid matches, the image stays at that fallback.
                            pipelineData.Source = Device.RuntimePlatform == Device.Android ? $"new.png" : $"new.png";
                        }
                    }

                    // If any of these four arrays is absent, the cast yields null and Count
                    // throws, leaving that count and the later ones at their previous values.
                    var noteslistcount = (JArray)lpropertyList["status_data"]["notes"];
                    listcounts = noteslistcount.Count;
                    notesCounts.Text = listcounts.ToString();

                    var remainderListCount = (JArray)lpropertyList["status_data"]["reminder"];
                    listRmaindCount = remainderListCount.Count;
                    remainderCount.Text = listRmaindCount.ToString();

                    var savedpropertityCount = (JArray)lpropertyList["status_data"]["saved_properties"];
                    savedCounts = savedpropertityCount.Count;
                    savedPropertityCount.Text = savedCounts.ToString();

                    var viewpropertitycount = (JArray)lpropertyList["status_data"]["viewed_properties"];
                    viewCounts = viewpropertitycount.Count;
                    propertiesCount.Text = viewCounts.ToString();


                }
                catch (Exception)
                {
                    // Only a toast is shown; labels set before the failure keep their new values.
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }

        async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Leads());

        }

        async void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            var listsize = listcounts;
            
            // Each of these list pages is built from the lead id alone.
            await Navigation.PushAsync(new NotestDetailListPage(customerID));
        }

        async void TapGestureRecognizer_Tapped_Remainder(object sender, System.EventArgs e)
        {
            var listsize = listRmaindCount;
          
            await Navigation.PushAsync(new RemainderListDetailsPage(customerID));
        }

        async void TapGestureRecognizer_Tapped_saved_count(object sender, EventArgs e)
        {
            var listsize = savedCounts;
            
            await Navigation.PushAsync(new PropertitySavedListPage(customerID));
        }

        async void TapGestureRecognizer_Tapped_view_count(object sender, System.EventArgs e)
        {
            var listsize = viewCounts;

            await Navigation.PushAsync(new ViewPropertityList(customerID));
        }

        void TapGestureRecognizer_Tapped_Email_sent(object sender, System.EventArgs e)
        {
            // PushAsync is not awaited here, so the handler returns before the navigation
            // finishes.
            Navigation.PushAsync(new Inbox());
        }

        void TapGestureRecognizer_Tapped_Make_Call(object sender, System.EventArgs e)
        {
            try
            {
                // Dials whatever the phone label shows; every exception is caught and dropped, so
                // an empty number or a device without a dialer does nothing visible.
                PhoneDialer.Open(customerPhoneNo.Text);
            }
            catch (ArgumentNullException anEx)
            {
                // Number was null or white space
            }
            catch (FeatureNotSupportedException ex)
            {
                // Phone Dialer is not supported on this device.
            }
            catch (Exception ex)
            {
                // Other error has occurred.
            }
        }

        [Obsolete]
        private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            try
            {
                // The sheet lists the stage names from statusValus with no cancel or destructive
                // button; if no load has filled statusValus yet, the call throws and the catch
                // below only writes to the console.
                string action = await DisplayActionSheet("Lead Status", null, null, statusValus.Values.ToArray());

                // A null result means no stage was picked, so nothing changes.
                if (action == null)
                    return;
                if (action != null)
                {
                    // The label changes before the request is sent and stays changed even if the
                    // update fails.
                    statusLead.Text = action;
                    // Only these six names map to ids; any other pipeline name leaves statusIDs at
                    // its previous value, null on the first pick, and the request is still sent
                    // with it.
                    if (action.Equals("New Lead"))
                    {
                        statusIDs = "1";
                    }
                    else if (action.Equals("Attempted Contact"))
                    {
                        statusIDs = "2";
                    }
                    else if (action.Equals("Contacted"))
                    {
                        statusIDs = "3";
                    }
                    else if (action.Equals("Appt Set"))
                    {
                        statusIDs = "4";
                    }
                    else if (action.Equals("Showing"))
                    {
                        statusIDs = "5";
                    }
                    else if (action.Equals("Sold"))
                    {
                        statusIDs = "6";
                    }
                    statusIDUpdated();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("", ex);
            }
        }

        private void statusIDUpdated()
        {
            // Local time with a 24-hour clock, zero-padded, so 2:05:09 PM appears as "14:05:09"
            // after the date part.
            var tadyNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            UrlRepository urls = new UrlRepository();
            // The URL holds the API key, lead id, chosen status id and that timestamp; unlike the
            // load, it carries no user id.
            string finalUrls = urls.StatusUpdated(SaveSettings.API_KEY, customerID, statusIDs, tadyNow);
            GetstatusUpdate(finalUrls);
        }

        private async void GetstatusUpdate(string finalURLs)
        {
            using (UserDialogs.Instance.Loading("Please wait ..."))
            {
                try
                {
                    var lpropertyList = JObject.Parse(await _clientHttp.GetStringAsync(finalURLs));
                    // status_data must be a boolean here; false shows nothing, and any other token
                    // type throws into the toast.
                    var status = (bool)lpropertyList["status_data"];
                    if (status == true)
                    {
                        await DisplayAlert("Fendelor", "Status has been saved successfully", "Ok");
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }
    }
}
