/*
 * Shows a popup for creating a reminder for one lead customer and sending it to the server. The
 * constructor starts loading the agent picker from a URL built by UrlRepository, and the event
 * handlers store the user's choices in fields: agent id, alert interval, time of day and the "any
 * time" flag. The save handler checks those fields, builds the add-reminder GET URL and hands it
 * to SaveReminderData. SaveReminderData calls the server and, on the expected reply, adds a
 * calendar event and opens the reminder list. The loading and saving calls are async void and are
 * not awaited, so each caller carries on as soon as they start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;

using Acr.UserDialogs;
using Fendelor.Controls;
using Fendelor.Helper;
using Fendelor.Model;
using Syvidor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using Plugin.Connectivity;
using Plugin.InputKit.Shared.Controls;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class AddRemainderPopupPage : PopupPage
	{
		public AddRemainderPopupPage(string cusID, string leadnames)
		{
			InitializeComponent();
            this.leadnames = leadnames;
            leadName.Text = leadnames;
            // Opens the time picker at the current time of day. Only the time part is later joined
            // to the chosen date.
            timePickerAlaram.Time = DateTime.Now.TimeOfDay;
            // Not awaited: the constructor returns while the permission check and the agent
            // request are still running, and customerID is only set once the first await in
            // agentList completes.
            agentList(cusID);
            userID=SaveSettings.USER_ID;
            alarmActivityName.Text = "";

		}

        /// <summary>
        /// Set after the permission prompt in agentList and set again by SaveReminderData's own
        /// check. It decides whether a calendar event is written.
        /// </summary>
        bool permissionGranted;
        /// <summary>
        /// A single client for this page, used for both the agent list request and the add-reminder
        /// request.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        List<AgentLists> lstAgent = new List<AgentLists>();
        List<DashboardReminder> dashboardReminders = new List<DashboardReminder>();
        /// <summary>
        /// agentID stays null until an agent is picked, and the save handler refuses to send until
        /// it is set.
        /// </summary>
        string agentID, alaramDate, alaramDatetime,customerID,userID;
        string leadnames;
        DateTime _triggerTime,_triggerDate;
        bool onCallchedked=true,onGeneral,onEmail;
        private DateTime _mDate = DateTime.Now.AddDays(0);
        bool anyTimeChecked;
        string intervalstatus;

        private DateTime _maxDate = DateTime.Now.AddDays(364); // maximum date allowed

        string alaramActivity;
        string alaramActivity1;
        /// <summary>
        /// A bindable lower date limit. The setter raises a property change so XAML bindings pick
        /// up a new value. Like MaxDate, its starting value is taken when the page is built.
        /// </summary>
        public DateTime MDate
        {
            get => _mDate;
            set
            {
                _mDate = value;
                OnPropertyChanged("MDate");
            }
        }

        public DateTime MaxDate
        {

            get => _maxDate;
            set
            {
                _maxDate = value;
                OnPropertyChanged("MaxDate");
            }

        }

        /// <summary>
        /// Both branches start the same agent list load. The only difference is that when calendar
        /// permission is not yet granted, the user is asked for it afterwards and the answer is
        /// kept in permissionGranted.
        /// </summary>
        async void agentList(String cusID)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Calendar);
            if (status != PermissionStatus.Granted)
            {
                UrlRepository helperUrl = new UrlRepository();

                customerID = cusID;

                string leadlistUrl = helperUrl.agentList(SaveSettings.API_KEY, SaveSettings.USER_ID);

                if (CrossConnectivity.Current.IsConnected)
                {
                    GetAgentList(leadlistUrl);
                }
                else
                    UserDialogs.Instance.Toast("Please check internet connection");


                // GetAgentList is not awaited, so this prompt can appear while the agent request
                // is still loading.
                var results1 = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Calendar });
                PermissionStatus permissionStatus = results1[Permission.Calendar];

                permissionGranted = true;

                if (permissionStatus != PermissionStatus.Granted)
                    permissionGranted = false;

            }
            else
            {
                UrlRepository helperUrl = new UrlRepository();

                customerID = cusID;

                string leadlistUrl = helperUrl.agentList(SaveSettings.API_KEY, SaveSettings.USER_ID);

                if (CrossConnectivity.Current.IsConnected)
                {
                    GetAgentList(leadlistUrl);
                }
                else
                    UserDialogs.Instance.Toast("Please check internet connection");

            }
        }

        /// <summary>
        /// Downloads a JSON array of agents and adds each one to lstAgent, which feeds the picker.
        /// Any network or parse failure only shows a toast.
        /// </summary>
        private async void GetAgentList(string finalUrl)
        {

            using (var dialog = UserDialogs.Instance.Loading("Please Wait...", null, null, true))
            {
                try
                {
                    var contentAgentDetails = await _clientHttp.GetStringAsync(finalUrl);

                    var agentList = JArray.Parse(contentAgentDetails);
                    // Every element needs brokerId, firstName and userId. If a key is missing, the
                    // indexer returns null, ToString throws, and the catch below shows a toast.
                    var TDAgenttList = agentList.Select(x => new AgentLists
                    {
                        brokerId = x["brokerId"].ToString(),
                        firstName = x["firstName"].ToString(),
                        userId = x["userId"].ToString()
                    }).ToList();

                    // Items are appended to the field list, so the picker lists agents in the
                    // order the server sent them.
                    foreach (var getAgentDetails in TDAgenttList)
                    {
                        lstAgent.Add(getAgentDetails);
                    }
                    listAgentPicker.ItemsSource = lstAgent;
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }



        [Obsolete]
        async void TapGestureRecognizer_Tapped_Closed(object sender, EventArgs e)
        {
            // Closes all the topmost Popup pages
            await PopupNavigation.Instance.PopAllAsync(true);
        }

        /// <summary>
        /// Replaces the name label with the prefix "Call_". The save handler later sends that
        /// label's text as the reminder type name.
        /// </summary>
        void OnCall_Clicked(object sender, EventArgs e)
        {
            alarmActivityName.Text = "";
            alaramActivity = null;
            alaramActivity = "Call_";

            if (alaramActivity.Equals("Call_"))
            {
               
                alarmActivityName.Text = "";
                alarmActivityName.Text = alaramActivity;
            }
            

        }

        void Email_Clicked(object sender, EventArgs e)
        {
            alarmActivityName.Text = "";
            alaramActivity = null;
            alaramActivity = "Email_";
            if (alaramActivity.Equals("Email_"))
            {
                alarmActivityName.Text = "";
                alarmActivityName.Text = alaramActivity;
            }
            
        }

       

        /// <summary>
        /// Unlike the other two handlers, this one does not clear the label first, but the label
        /// still ends up holding "General_".
        /// </summary>
        void Other_Clicked(object sender, EventArgs e)
        {
            alaramActivity = null;
            alaramActivity = "General_";
            if (alaramActivity.Equals("General_"))
            {
                alarmActivityName.Text = "";
                alarmActivityName.Text = alaramActivity;
            }
            
        }
       

        void anyTimecheckBox_CheckChanged(object sender, EventArgs e)
        {
            
                anyTimeChecked = anyTimecheckBox.IsChecked;
            
        }
        

        /// <summary>
        /// Turns the chosen label into a count of minutes before the event, sent as a string. "On
        /// Time" gives "0", "Never" gives "-1" and "1 hour early" gives "60". A label not listed
        /// here leaves the previous value in place, and if no choice has been made the value stays
        /// null.
        /// </summary>
        void listtimeIntervalPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            string value = listtimeIntervalPicker.SelectedItem.ToString();
            if(value.Equals("On Time"))
            {
                intervalstatus = "0";
            }else if(value.Equals("Never"))
            {
                intervalstatus = "-1";
            }
            else if (value.Equals("15 minutes early"))
            {
                intervalstatus = "15";
            }
            else if (value.Equals("30 minutes early"))
            {
                intervalstatus = "30";
            }
            else if (value.Equals("45 minutes early"))
            {
                intervalstatus = "45";
            }
            else if (value.Equals("1 hour early"))
            {
                intervalstatus = "60";
            }
            else if (value.Equals("2 hours early"))
            {
                intervalstatus = "120";
            }
           
        }

       

        void ListAgentPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            AgentLists cat = (AgentLists)listAgentPicker.SelectedItem;
            // The null test is on brokerId, but the value converted is userId. So for a userId of
            // "42", agentID becomes "42", and it becomes "0" when brokerId is null. A userId that
            // is not a number makes Convert.ToInt32 throw.
            int broker = cat.brokerId == null ? 0 : Convert.ToInt32(cat.userId);
            agentID = broker.ToString();
            Console.WriteLine(" Broker ID" + broker.ToString());

        }

        void alaramDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            _triggerDate = e.NewDate;
        }

        public void OnTimePickerPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Joins today's date with the picker time. Only the HH:mm:ss part is used when saving.
            // If this handler has never run, _triggerTime keeps its default value, which formats
            // as 00:00:00.
            _triggerTime = DateTime.Today + timePickerAlaram.Time;
            if (_triggerTime < DateTime.Now)
                _triggerTime += TimeSpan.FromDays(0);
        }

        async void remainderAlaramSaved_Clicked(object sender, EventArgs e)
        {
            
            // The date comes from the picker itself, not from the DateSelected handler.
            DateTime dateTime = alaramDatePicker.Date;
            String date = dateTime.ToString("yyyy-MM-dd");

            if (date.Equals("01-01-0001 00:00:00"))
            {
                dateTime_new = System.DateTime.Parse(date);
                dateTime_new= DateTime.Now;
                remdateTime = dateTime_new.ToString("yyyy-MM-dd") + "  " + _triggerTime.ToString("HH:mm:ss");
                dateTime_new1 = System.DateTime.Parse(remdateTime);
            }
            else if(date.Equals("0001-01-01"))
            {
                dateTime_new = System.DateTime.Parse(date);
                dateTime_new = DateTime.Now;
                remdateTime = dateTime_new.ToString("yyyy-MM-dd") + "  " + _triggerTime.ToString("HH:mm:ss");
                dateTime_new1 = System.DateTime.Parse(remdateTime);
                
            }else
            {
                dateTime_new = System.DateTime.Parse(date);
                
                // Builds the date as yyyy-MM-dd, then two spaces, then the time as HH:mm:ss, for
                // example "…  14:30:00". The string is sent to the server, and DateTime.Parse
                // turns it back into the calendar event's start.
                remdateTime = dateTime_new.ToString("yyyy-MM-dd") + "  " + _triggerTime.ToString("HH:mm:ss");
                dateTime_new1 = System.DateTime.Parse(remdateTime);

            }
           
            // The text of both fields can be null. The checks below test for null only, so an
            // empty string passes them.
            remDetails = notesDetails.Text;
            reminderTypeName= alarmActivityName.Text;
            

            String remType=null;
            String setAnytime = null;

            if (anyTimeChecked)
            {
                setAnytime ="1";
            }
            else
            {
                setAnytime ="0";
            }


            // The type is taken from the first checked box, in this order: call, email, then
            // general.
            if (OnCall.IsChecked)
            {
                remType = "Call";
            }
            else if (Email.IsChecked)
            {
                remType = "Email";
            }
            else if (Other.IsChecked)
            {
                remType = "General";
            }

           

            if (remType == null)
            {
                await DisplayAlert(" Syvidor", "Please Select Reminder Type", "Ok");
            }
            else if (reminderTypeName == null)
            {
                await DisplayAlert(" Syvidor", "Please enter reminder type name", "Ok");
            }
            else if (remDetails == null)
            {
                await DisplayAlert(" Syvidor", "Please enter reminder notes", "Ok");
            }
            else if (agentID == null)
            {
                await DisplayAlert(" Syvidor", "Please select agent name", "Ok");
            }
            else
            {
                using (var dialog = UserDialogs.Instance.Loading("Please Wait...", null, null, true))
                {
                    UrlRepository helperURL_add = new UrlRepository();

                    // With "any time" set, the interval sent is "0". Otherwise it is the picker's
                    // intervalstatus, which is null if no interval was chosen.
                    if (setAnytime.Equals("1"))
                    {
                        string reminderAddURL = helperURL_add.addRemainderData(SaveSettings.API_KEY, customerID, userID, remType, reminderTypeName, remDetails, remdateTime, agentID, setAnytime, "0");
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // SaveReminderData is not awaited. The using block ends, and the
                            // loading dialog is disposed, right after the request starts.
                            SaveReminderData(reminderAddURL);
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Please check internet connection");
                        }
                    }
                    else if (setAnytime.Equals("0"))
                    {
                        string reminderAddURL = helperURL_add.addRemainderData(SaveSettings.API_KEY, customerID, userID, remType, reminderTypeName, remDetails, remdateTime, agentID, setAnytime, intervalstatus);
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SaveReminderData(reminderAddURL);
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Please check internet connection");
                        }
                    }
                }
            }    
            
        }
        /// <summary>
        /// dateTime_new1 becomes the calendar event's start and end. remdateTime is the same moment
        /// in the text form sent to the server.
        /// </summary>
        DateTime dateTime_new,dateTime_new1;

        String remDetails, reminderTypeName,remdateTime;

        /// <summary>
        /// Sends the add request and only acts when the reply's message matches the success text
        /// exactly. Any other message does nothing and leaves the popup open. A reply with no
        /// message throws and ends up in the catch below.
        /// </summary>
        async void SaveReminderData(string reminderAddURL)
        {
            try
            {
                var contentAddUrlList = await _clientHttp.GetStringAsync(reminderAddURL);

                AddRemainderResponse jsonArrays = new AddRemainderResponse();
                jsonArrays = JsonConvert.DeserializeObject<AddRemainderResponse>(contentAddUrlList);

                if (jsonArrays.message.Equals("Lead Customer Reminder Added"))
                {
                    var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Calendar);

                    // A grant here also covers the case where permission was given before the page
                    // opened, when agentList never set the flag.
                    if (status == PermissionStatus.Granted)
                    {
                        permissionGranted = true;
                    }

                    if (!permissionGranted)
                    {
                        await DisplayAlert("Error", "Permission not granted to access Calendar", "OK");
                    }
                    else
                    {
                        var calendars = await CrossCalendars.Current.GetCalendarsAsync();
                        // The event goes into the first calendar the device returns, if it has one.
                        var calendar = calendars.FirstOrDefault();

                        // The event has no length, because start and end are the same moment, and
                        // it carries one reminder with default settings.
                        var newEvent = new CalendarEvent
                        {
                            Name = "Syvidor Reminder "+ reminderTypeName,
                            Start = dateTime_new1,
                            End = dateTime_new1,
                            Description = remDetails,
                            Reminders = new List<CalendarEventReminder>
                        {
                            new CalendarEventReminder()
                        }
                        };
                        // With no calendar on the device, the event is skipped, but the success
                        // toast and the navigation below still happen.
                        if (calendar != null)
                        {
                            await CrossCalendars.Current.AddOrUpdateEventAsync(calendar, newEvent);
                        }

                        UserDialogs.Instance.Toast("Reminder has been added sucessfully", TimeSpan.FromSeconds(3));
                        await Navigation.PushAsync(new RemainderListDetailsPage(customerID));
                    }

                    // Runs after both the missing-permission alert and a successful save, so the
                    // popup closes in either case.
                    await PopupNavigation.Instance.PopAllAsync(true);
                }
            }
            catch (Exception exp)
            {
                // A network, parse or calendar failure is told, and the popup closes.
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                await PopupNavigation.Instance.PopAllAsync(true);
            }

        }


    }
}
