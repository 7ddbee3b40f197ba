/*
 * View model for a screen that sets an alarm for one lead. Its constructor stores the customer id
 * and navigation and then fetches that lead's details at once. The fetch goes through a URL built
 * from the saved API key and user id. The reply is placed in a one-item collection bound to the
 * view. The date and time pickers write back through SelectedDate and SelectedTime, which keep
 * string copies of the chosen values. MDate and MaxDate bound the date picker.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Services;
using System.Collections.ObjectModel;
using Fendelor.Model;
using System.Net.Http;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Fendelor.Helper;
using Plugin.Connectivity;

namespace Fendelor.ViewModels
{
    public class AddAlaramViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Public fields, not properties, so the view cannot bind to them or be told of changes.
        /// </summary>
        public string customerID;
        public string leadName;
        public INavigation navigation;
        string dateAlaram;
        string timeAlaram;
        DateTime selectedAlaramDate;
        DateTime selectedTime;
        ObservableCollection<AlaramManagerDetails> alaramManagerDetails;
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Lowest date for the picker: the time the view model was created.
        /// </summary>
        DateTime _mDate = DateTime.Now.AddDays(0);
        /// <summary>
        /// Highest date for the picker: 364 days after creation, so a choice can be at most about
        /// one year ahead.
        /// </summary>
        DateTime _maxDate = DateTime.Now.AddDays(364);

        public AddAlaramViewModel(string customerID, INavigation navigation)
        {
            this.customerID = customerID;
            this.navigation = navigation;
            Console.WriteLine(" ID  ", customerID);
            // Starts the fetch from the constructor; the request runs in the background and the
            // view model is returned before data arrives.
            agentList(customerID);
        }

        void agentList(string customerID)
        {
            UrlRepository urlRepo = new UrlRepository();
            // The URL is built before the connectivity check, and offline the user only sees a
            // toast and no retry is made.
            string userlist = urlRepo.leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID,customerID);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetAgentList(userlist);

            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
            }
        }

        // alaram date
        public DateTime SelectedDate
        {
            get => selectedAlaramDate;
            set
            {
                selectedAlaramDate = value;
                OnPropertyChanged("SelectedDate");
                // Keeps a text copy of the date, formatted in the current culture's default
                // format.
                dateAlaram = SelectedDate.ToString();
                Console.WriteLine("ALARAM Date :  " + dateAlaram);
            }
        }

        //alaram time
        public DateTime SelectedTime
        {
            get => selectedTime;
            set
            {
                selectedTime = value;
                OnPropertyChanged("SelectedTime");
                // Keeps a text copy of the time in the same way as the date.
                timeAlaram = selectedTime.ToString();
                Console.WriteLine("ALARAM Time :  " + timeAlaram);
                Console.WriteLine(" hi  ", SelectedTime.ToString());
            }

        }


        public DateTime MDate
        {
            get { return _mDate; }
            set
            {
                _mDate = value;
                OnPropertyChanged("MDate");
            }
        }

        public DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                _maxDate = value;
                OnPropertyChanged("MaxDate");
            }
        }

        #region Agent List
        /// <summary>
        /// async void: an HTTP or JSON failure here cannot be awaited by the caller, so it is
        /// caught and told here.
        /// </summary>
        private async void GetAgentList(string finalUrl)
        {
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true, null))
            {
                try
                {
                    string jsonString = await _clientHttp.GetStringAsync(finalUrl);
                    AlaramManagerDetails data_aD = new AlaramManagerDetails();
                    data_aD = JsonConvert.DeserializeObject<AlaramManagerDetails>(jsonString);
                    // A new collection is assigned instead of adding to the old one, so the setter
                    // raises the change and bindings refresh; it always holds the single parsed
                    // reply.
                    Alaramsdetails = new ObservableCollection<AlaramManagerDetails>();
                    Alaramsdetails.Add(data_aD);
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }

        #endregion

        public ObservableCollection<AlaramManagerDetails> Alaramsdetails
        {
            get { return alaramManagerDetails; }
            set
            {
                alaramManagerDetails = value;
                OnPropertyChanged("Alaramsdetails");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
