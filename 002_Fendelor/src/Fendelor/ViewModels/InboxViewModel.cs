using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Net.Http;
using System.Collections.ObjectModel;
using Fendelor.Model;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Fendelor.Helper;
using Plugin.Connectivity;

namespace Fendelor.ViewModels
{
    /// <summary>
    /// View model for the inbox list. The constructor builds the list URL from the saved API key
    /// and user id and downloads it only when the device reports a connection. The messages.result
    /// array from the reply fills msgList, which the view binds to. Offline the user sees a
    /// connection toast; any other failure shows a generic toast and leaves the list unchanged.
    /// </summary>
    public class InboxViewModel : INotifyPropertyChanged
    {
        ObservableCollection<Result> _inboxLists;
        readonly HttpClient _clientHttp = new HttpClient();


        public InboxViewModel(INavigation navigation)
        {
            Navigation = navigation;
            // The request starts here but is not awaited, so msgList is still null when the
            // constructor returns.
            conntectfetch();
            
        }

        #region fetch url

        private void conntectfetch()
        {

            UrlRepository countryUrl = new UrlRepository();
            string finalUrl = countryUrl.inboxList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            if (CrossConnectivity.Current.IsConnected)
            {
                getInboxList(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
            }
        }


        #endregion

        #region web services
        /// <summary>
        /// async void, so a failed request cannot be observed by the constructor; it shows a toast.
        /// </summary>
        private async void getInboxList(string url)
        {
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true, null))
            {
                try
                {
                    string jsonString = await _clientHttp.GetStringAsync(url);
                    InboxListDetails inboxListDetails = new InboxListDetails();
                    inboxListDetails = JsonConvert.DeserializeObject<InboxListDetails>(jsonString);
                    // Copies the result array into a new collection; if messages or result is
                    // missing the copy throws and the catch shows the toast.
                    msgList = new ObservableCollection<Result>(inboxListDetails.messages.result);
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }

        #endregion

        #region View Model


        public INavigation Navigation { get; set; }

        /// <summary>
        /// Assigning a new collection raises the change; items added to it later are reported by
        /// the collection itself.
        /// </summary>
        public ObservableCollection<Result> msgList
        {
            get
            {
                return _inboxLists;
            }
            set
            {
                _inboxLists = value;
                OnPropertyChanged("msgList");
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
