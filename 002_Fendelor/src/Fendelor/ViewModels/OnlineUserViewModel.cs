/*
 * View model listing the leads that are online. The constructor fetches all leads from a URL built
 * from the saved API key and user id. It keeps only those whose On_Off_message is exactly "Online"
 * and sets isVisible when none remain. Choosing an item through onlineusersSelected opens the
 * customer detail page for that lead's CustomerId. The fetch and the navigation both run without
 * being awaited.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Fendelor.Model;
using Syvidor.Model;
using Newtonsoft.Json;
using System.ComponentModel;
using Acr.UserDialogs;
using Fendelor.Helper;
using Plugin.Connectivity;
using Syvidor.Views;

namespace Fendelor.ViewModels
{
    public class OnlineUserViewModel : INotifyPropertyChanged
    {
        readonly HttpClient _clientHttp = new HttpClient();
        bool isvisible;
        ObservableCollection<CusLeadsList> _onlineusers;
        /// <summary>
        /// Public backing field; writing it directly skips the navigation done by the property.
        /// </summary>
        public CusLeadsList _onlineusersSelected;



        public OnlineUserViewModel(INavigation navigation)
        {
            Navigation = navigation;
            connectAndFetch();
        }

        #region fetch url

        private void connectAndFetch()
        {

            UrlRepository countryUrl = new UrlRepository();
            string finalUrl = countryUrl.onlineuserList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            if (CrossConnectivity.Current.IsConnected)
            {
                getOnlinerUserList(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
            }
        }


        #endregion

        #region get List

        /// <summary>
        /// async void, so request or parse errors are not observable by the caller; a toast tells
        /// of them.
        /// </summary>
        private async void getOnlinerUserList(string url)
        {
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true, null))
            {
                try
                {
                    string jsonString = await _clientHttp.GetStringAsync(url);
                    OfflineonlineUsers data = new OfflineonlineUsers();
                    data = JsonConvert.DeserializeObject<OfflineonlineUsers>(jsonString);
                    // The match is case-sensitive and exact, so "online" or "Online " is left out;
                    // a missing cus_leads_list throws and goes to the catch.
                    onlineusers = new ObservableCollection<CusLeadsList>(data.cus_leads_list.Where(P => P.On_Off_message == "Online"));
                    isVisible = false;
                    // isVisible is true only for an empty filtered list, for example zero online
                    // leads out of ten; otherwise false.
                    if (onlineusers.Count <= 0)
                    {
                      isVisible = true;
                    }
                    else
                    {
                        isVisible = false;
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                }
            }

        }

        #endregion

        #region View Model

        public bool isVisible
        { get
            { return isvisible; }
            set

            {
                // Raises the change only when the value differs, so the repeated false assignments
                // above cause no redundant notifications.
                if (isvisible != value)
                {
                    isvisible = value;
                    OnPropertyChanged("isVisible");
                }
            }
        }

        public INavigation Navigation { get; set; }

        public ObservableCollection<CusLeadsList> onlineusers
        {
            get
            {
                return _onlineusers;
            }
            set
            {
                _onlineusers = value;
                OnPropertyChanged("onlineusers");
            }

        }

        /// <summary>
        /// The setter raises no property change, so the view is not told when the selection is
        /// reset in code.
        /// </summary>
        public CusLeadsList onlineusersSelected
        {
            get
            {
                return _onlineusersSelected;
            }
            set
            {
                // Picking the same item again is ignored, so navigation happens only when the
                // selection changes.
                if (_onlineusersSelected != value)
                {
                    _onlineusersSelected = value;
                    selectedOnliineUser(_onlineusersSelected);
                }
            }

        }

        void selectedOnliineUser(CusLeadsList onlineusersSelected)
        {
            // A null selection updates the field without navigating.
            if (onlineusersSelected != null)
            {
                var customerId = onlineusersSelected.CustomerId;
                // Pushes through the application's main page navigation instead of the stored
                // Navigation property, and the push is not awaited.
                Application.Current.MainPage.Navigation.PushAsync(new CusromerDetailPage(customerId));
            }


        }

        #endregion
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
