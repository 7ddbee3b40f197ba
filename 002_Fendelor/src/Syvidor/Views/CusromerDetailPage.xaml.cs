/*
 * Shows one lead's details and offers actions on it. The constructor stores the lead id and, when
 * the device is online, starts an unawaited fetch of the lead-details URL. The JSON reply fills
 * the labels, counts and text fields, and copies name, phone, mobile and email into private
 * fields. Tap handlers pass the id, and in some cases those copied fields, to other pages and
 * popups, so a tap before the fetch finishes sends nulls. Making a call chains three steps: a
 * status update, then a call-attempt log, then a fresh detail page and the phone dialer.
 */
using System;
using System.Linq;
using System.Net.Http;
using Syvidor;
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Interface;
using Fendelor.Model;
using Fendelor.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CusromerDetailPage : ContentPage
    {
        /// <summary>
        /// One client instance serves every request this page makes: details, status update and
        /// call-attempt log.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// These are set only by GetLeadListDetails, from the "data" object and the shown status
        /// text; until that finishes they stay null.
        /// </summary>
        private string leadStatusName, customerMobileNo, fstName, lastNames, phoneNoS, emailID;
        private bool permissionGranted;
        public string customerID;
        /// <summary>
        /// listcounts is set from the "list" array length only when it is nonzero, listRmaindCount
        /// from the "LeadReminder" length, and savedCounts from "SavedPropertyCount".
        /// </summary>
        public int listRmaindCount, listcounts, savedCounts, viewCounts;
        private string loginStatusCount, statusIDs;
        /// <summary>
        /// Label entries bound to labelListsDetails; the fetch appends one entry per element of the
        /// reply's "labels" array.
        /// </summary>
        private System.Collections.Generic.List<LeadLabelCode> colorCode = new System.Collections.Generic.List<LeadLabelCode>();
        
        public CusromerDetailPage(string CusId)
        {
            InitializeComponent();
            // The template is in place before any items are bound, so labels render with it once
            // ItemsSource is assigned.
            labelListsDetails.ItemTemplate = CreateLabelItemTemplate();
            customerID = CusId;
            colorCode.Clear();
            // Not awaited, so the constructor returns and the page appears empty until the reply
            // has been applied.
            connectFetch(customerID);
        }

        private void connectFetch(string customerID)
        {
            var repository = new UrlRepository();
            // The URL combines the stored API key and user id with this lead's id.
            var finalUrl = repository.leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID, customerID);
            // When offline, only a toast is shown and nothing retries the fetch, so the fields
            // stay empty.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetLeadListDetails(finalUrl);
            }
            else
                UserDialogs.Instance.Toast("Please check internet connection");
        }

        /// <summary>
        /// Async void, so the caller cannot await it; any exception inside, including a missing
        /// JSON key or a failed cast, ends the fill with a toast and leaves the page partly filled.
        /// </summary>
        private async void GetLeadListDetails(string finalUrl)
        {
            try
            {
                
                    var results = await _clientHttp.GetAsync(finalUrl);
                    var finalVal = await results.Content.ReadAsStringAsync();
                    // An empty body leaves the page unfilled and shows no message.
                    if (finalVal == "" || finalVal == null)
                    {

                    }
                    else
                    {
                        JObject jsonLeadsContent = JObject.Parse(finalVal);
                        var constatus = jsonLeadsContent["status_data"];
                        var condata = jsonLeadsContent["data"];
                        // The cast throws if "status_data" is missing or is not a boolean, and the
                        // catch below tells the user, so the page stays blank.
                        if ((bool) constatus)
                        {
                            // The "data" object supplies the name, phone, address, dates, channel
                            // and login count.
                            var aboutjson = jsonLeadsContent["data"].ToString();
                            var myaboutobjresponse = JsonConvert.DeserializeObject<AboutLeadResponse>(aboutjson);
                            AboutLeadResponse myproperyLeads = JsonConvert.DeserializeObject<AboutLeadResponse>(aboutjson);

                            // "lable_code" must hold an object with an inner "data" member; if
                            // either is missing, the exception reaches the catch before any field
                            // is set.
                            var labelCodeJson = jsonLeadsContent["lable_code"].ToString();
                            JObject rss = JObject.Parse(labelCodeJson);
                            var abData = rss["data"].ToString();
                            var lableCode = JsonConvert.DeserializeObject<LeadLabelCode>(abData);
                            
                            txtCustomer.Text = myaboutobjresponse.FirstName + " " + myaboutobjresponse.LastName;
                            // Phone wins unless it is exactly the empty string, in which case
                            // Mobile is shown. A null Phone throws and ends the fill through the
                            // catch.
                            if (myaboutobjresponse.Phone.Equals(""))
                            {
                                customerPhoneNo.Text = myaboutobjresponse.Mobile;
                            }
                            else
                            {
                                customerPhoneNo.Text = myaboutobjresponse.Phone;
                            }

                            fstName = myaboutobjresponse.FirstName;
                            lastNames = myaboutobjresponse.LastName;
                            // Taken from the displayed text, so it holds Mobile when Phone was
                            // empty; the edit popup later receives this value.
                            phoneNoS = customerPhoneNo.Text;
                            customerMobileNo = myaboutobjresponse.Mobile;
                            emailID = myaboutobjresponse.Email;

                            // first Address Name,City
                            customerAddress.Text = myproperyLeads.Address1 + "  " + myproperyLeads.City;
                            reg_date_count.Text = myaboutobjresponse.Reg_date;
                            customerEmail.Text = myproperyLeads.Email;

                            var lastTouchDateTimes = myproperyLeads.LastTouchDate;
                            var channeldt = myproperyLeads.Created;
                            // The all-zero datetime text and the empty string both display as
                            // blank. Any other text is shown unchanged and is never parsed as a
                            // date.
                            if (lastTouchDateTimes.Equals("0000-00-00 00:00:00"))
                            {
                                lastTouchDateTime.Text = "";
                            }
                            else if (lastTouchDateTimes.Equals(""))
                            {
                                lastTouchDateTime.Text = "";
                            }
                            else
                            {
                                lastTouchDateTime.Text = lastTouchDateTimes;
                            }

                            // The same blanking rule applies to Created, shown in reg_date_create.
                            if (channeldt.Equals("0000-00-00 00:00:00"))
                            {
                                reg_date_create.Text = "";
                            }
                            else if (channeldt.Equals(""))
                            {
                                reg_date_create.Text = "";
                            }


                            else
                            {
                                reg_date_create.Text = channeldt;
                            }

                            var received_from = myproperyLeads.Channel;
                            leadsLogincount.Text = myaboutobjresponse.Count.ToString();
                            website.Text = received_from;

                            var listLead = jsonLeadsContent["leadStatusDetails"];

                            // A missing "last_call_status" key throws on ToString. An empty value
                            // shows "Not Set"; any other value is shown after the "Last Call
                            // Status :" prefix.
                            var jsonStatus = jsonLeadsContent["last_call_status"].ToString();
                            if (jsonStatus == null || jsonStatus.Equals(""))
                            {
                                statusLead.Text = "Not Set";
                            }
                            else
                            {
                                statusLead.Text = "Last Call Status :" + jsonStatus;
                            }

                            // Holds the label text including the prefix, not the raw status value.
                            leadStatusName = statusLead.Text;

                            // List Labels

                            var jsonLabelList = jsonLeadsContent["labels"];
                            // Count() gives the number of array elements; a missing "labels" key
                            // throws into the catch.
                            var arrayPropertyDetails = jsonLeadsContent["labels"].Count();

                            // With no labels, ItemsSource is never assigned and the list stays
                            // blank.
                            if (arrayPropertyDetails != 0)
                            {
                                for (var i = 0; i < (int) arrayPropertyDetails; i++)
                                {
                                    // Each element is turned back into JSON text and deserialized
                                    // into its own LeadLabelCode.
                                    var labelsLeads = jsonLabelList[i].ToString();
                                    var myLabelObj = JsonConvert.DeserializeObject<LeadLabelCode>(labelsLeads);
                                    colorCode.Add(myLabelObj);
                                }

                                // Binds the same list instance. Because it is a plain List, items
                                // added later would not appear without assigning it again.
                                labelListsDetails.ItemsSource = colorCode;
                            }


                            // List of Details
                            var jsonValueDetails = jsonLeadsContent["list"];
                            // For example, a three-element "list" sets txtViewCount to "3" and
                            // listcounts to 3.
                            var arrayCount = jsonValueDetails.Count();

                            //first array Count 
                            txtViewCount.Text = arrayCount.ToString();
                            var jsonNoteDetails = jsonLeadsContent["Thread"];
                            var arrayNoteListCount = jsonLeadsContent["Thread"].Count();
                            notesCounts.Text = arrayNoteListCount.ToString();
                            //first Array null to zero
                            var nulldata = Convert.ToInt32(txtViewCount.Text);
                            if (nulldata.Equals(0))
                            {
                                txtViewCount.Text = "0";
                                notesCounts.Text = arrayNoteListCount.ToString();
                            }
                            else
                            {
                                listcounts = Convert.ToInt32(arrayCount);
                            }

                            //remainder Counts
                            var adsRemainder = jsonLeadsContent["LeadReminder"];
                            // A missing "LeadReminder" key throws here, after the view and notes
                            // counts are already shown.
                            var listLeadRemainder = jsonLeadsContent["LeadReminder"].Count();

                            remainderCount.Text = listLeadRemainder.ToString();

                            listRmaindCount = Convert.ToInt32(listLeadRemainder);

                            //PropertitySaved count
                            savedCounts = Convert.ToInt32(jsonLeadsContent["SavedPropertyCount"].ToString());
                            savedPropertityCount.Text = savedCounts.ToString();
                        }

                    }
               
               

            }
            catch (Exception)
            {
                // Every failure produces the same toast, and the exception is dropped.
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }

        private async void TapGestureRecognizer_Tapped_APPSet_sent(object sender, EventArgs e)
        {
            // Calendar access is checked before creating an appointment event for this lead.
            var status_permissions =
                await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Calendar);
            if (status_permissions != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Calendar);
                var status = results[Permission.Calendar];
                // Records the outcome of the request: true only when the request returns Granted.
                permissionGranted = true;
                if (status != PermissionStatus.Granted)
                {
                    permissionGranted = false;
                }
            }

            // This tests the result of the first check, not the request. When the request itself
            // grants access, this tap stays on the page and a second tap navigates.
            if (status_permissions == PermissionStatus.Granted)
            {
                await Navigation.PushAsync(new AppCreateEventPage(customerID));
            }
        }

        private async void TapGestureRecognizer_Tapped_SMS_sent(object sender, EventArgs e)
        {
            // The popup receives the lead's mobile number.
            await PopupNavigation.Instance.PushAsync(new SMSPopup(customerID, customerMobileNo));
        }

        private async void TapGestureRecognizer_Tapped_Pipe_line(object sender, EventArgs e)
        {
            // The popup receives only the lead id.
            await PopupNavigation.Instance.PushAsync(new PiplineStatusPopupPage(customerID));
        }

        private async void TapGestureRecognizer_Tapped_Email_sent(object sender, EventArgs e)
        {
            // emailID is null until the details fetch has completed.
            await Navigation.PushAsync(new CustomerComposeMailPage(customerID, emailID));
        }

        private async void TapGestureRecognizer_Tapped_Assign_Agent(object sender, EventArgs e)
        {
            // Writes the lead id to the console before opening the assign popup.
            System.Console.WriteLine("CustomerIDS :" + customerID);
            await PopupNavigation.Instance.PushAsync(new AssignAgentPopup(customerID));
        }

        private async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new Leads page on top of this one rather than popping back to an earlier
            // page.
            await Navigation.PushAsync(new Leads());
        }

        /// <summary>
        /// Step one of a call: the status update must succeed before the call attempt is logged. A
        /// network or parse error here ends the call with a toast.
        /// </summary>
        private async void GetstatusUpdateUpdateCall(string finalURLs)
        {
            try
            {
                // GetStringAsync throws on a non-success HTTP status, so that case reaches the
                // catch as well.
                var statusCall = await _clientHttp.GetStringAsync(finalURLs);
                JObject jsonStatusContent = JObject.Parse(statusCall);
                var constatus = jsonStatusContent["status_data"];
                if ((bool) constatus)
                {
                    var repository = new UrlRepository();
                    // Runs only when "status_data" is true; false ends the call flow with no
                    // message.
                    var attemptCall = repository.attemptCallDetailsupdated(SaveSettings.API_KEY, SaveSettings.USER_ID,
                        customerID);

                    // Not awaited; errors in the logging step are handled by that method's own
                    // catch.
                    GetResponseDetails(attemptCall);
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }

        private async void GetResponseDetails(string attemptCallUrl)
        {
            try
            {
                    var jsonResult = await _clientHttp.GetStringAsync(attemptCallUrl);

                    var attempLog = new AttemptedCallresponse();
                    var myAttemptLogs = JsonConvert.DeserializeObject<AttemptedCallresponse>(jsonResult);
                    // Only this exact message continues the flow. Any other message does nothing,
                    // and a null Message throws into the catch.
                    if (myAttemptLogs.Message.Equals("Lead call attempted"))
                    {
                        // A new detail page for the same lead is pushed and fetches fresh data,
                        // while this page stays beneath it on the stack.
                        await Navigation.PushAsync(new CusromerDetailPage(customerID));
                        
                        // The dialer gets this page's displayed number, which is Phone, or Mobile
                        // when Phone was empty.
                        Xamarin.Essentials.PhoneDialer.Open(customerPhoneNo.Text);
                    }
                
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }

        /// <summary>
        /// The loading dialog stays up while the request runs and closes when the using block
        /// exits, including when the request or parse throws.
        /// </summary>
        private async void GetstatusUpdate(string finalURLs)
        {
            using (UserDialogs.Instance.Loading("Please wait ..."))
            {
                var finalVal = await _clientHttp.GetStringAsync(finalURLs);
                JObject jsonStatusContent = JObject.Parse(finalVal);
                var constatus = jsonStatusContent["status_data"];
                if ((bool) constatus)
                {
                    // Shown only when "status_data" is true; false closes the dialog silently.
                    await DisplayAlert("Fendelor", "Status has been saved successfully", "Ok");
                }
            }
        }

        private async void TapGestureRecognizer_Tapped_Label(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new AddLabelList(customerID));
        }

        private async void TapGestureRecognizer_Tapped_view_property(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ViewPropertityList(customerID));
        }

        private async void TapGestureRecognizer_Tapped_updateLeads(object sender, EventArgs e)
        {
            // The popup receives the values copied during the fetch, so it gets nulls if opened
            // before that completes.
            await PopupNavigation.Instance.PushAsync(new EditLeadsPopupPage(customerID, fstName, lastNames, phoneNoS,
                emailID));
        }

        private async void TapGestureRecognizer_Tapped_ActivityFeedList(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ActivityFeedListIndivdualCustomer(customerID));
        }

        private async void TapGestureRecognizer_Tapped_Remainder(object sender, EventArgs e)
        {
            var listReminder = listRmaindCount;
            await Navigation.PushAsync(new RemainderListDetailsPage(customerID));
        }

        private async void TapGestureRecognizer_Tapped_saved_count(object sender, EventArgs e)
        {
            var listSavedProperty = savedCounts;
            await Navigation.PushAsync(new PropertitySavedListPage(customerID));
        }


        /// <summary>
        /// Starts the call flow. No call is placed unless the status update and then the attempt
        /// log both report success.
        /// </summary>
        private void TapGestureRecognizer_Tapped_Make_Call(object sender, EventArgs e)
        {
            try
            {
                // Local time in 24-hour year-month-day form, sent along with the status update.
                var currentDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var repository = new UrlRepository();
                // Status code "2" goes with this update, unlike the other requests, which include
                // the user id.
                var uri = repository.StatusUpdated(SaveSettings.API_KEY, customerID, "2", currentDateTime);

                if (CrossConnectivity.Current.IsConnected)
                {
                    // Not awaited; this handler returns at once and the chain continues in the
                    // background.
                    GetstatusUpdateUpdateCall(uri);
                }
                else
                    UserDialogs.Instance.Toast("Please check internet connection");
            }
            catch (Exception)
            {
            }
        }

        //customerNotesDetails

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var list = listcounts;
            // Opens the notes list for this lead; only the lead id is passed.
            await Navigation.PushAsync(new NotestDetailListPage(customerID));
        }
    }
}
