using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using System.Collections.ObjectModel;
using Fendelor.Model;
using Newtonsoft.Json;
using System.ComponentModel;
using Acr.UserDialogs;
using Fendelor.Helper;
using Plugin.Connectivity;

namespace Fendelor.ViewModels
{
    /// <summary>
    /// View model that loads one inbox message and shows it. The constructor takes a message id. It
    /// builds a details URL from the saved API key and user id and starts the download only when
    /// the device reports a connection. The parsed reply's result_inbox object becomes the only
    /// item of msgListdetails, which the view binds to. Any failure ends in a toast and leaves the
    /// collection unchanged.
    /// </summary>
    public class InboxDetailViewModel : INotifyPropertyChanged
    {
        readonly HttpClient _clientHttp = new HttpClient();
        ObservableCollection<ResultInbox> _inboxLists;

        public InboxDetailViewModel(INavigation navigation, string uid)
        {
            Navigation = navigation;
            // The fetch runs after the constructor returns, so msgListdetails is null until the
            // reply arrives.
            conntectfetch(uid);


        }

        #region fetch url

        private void conntectfetch(string uid)
        {

            UrlRepository countryUrl = new UrlRepository();
            string finalUrl = countryUrl.inboxDetails(SaveSettings.API_KEY, SaveSettings.USER_ID, uid);
            if (CrossConnectivity.Current.IsConnected)
            {
                findUrlinboxDetails(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
            }
        }


        #endregion

        #region web services
        /// <summary>
        /// async void, so a failed request or reply cannot be observed by the constructor; it
        /// shows a toast.
        /// </summary>
        private async void findUrlinboxDetails(string finalUrl)
        {
            // The loading dialog stays up across the await and closes when the using block ends,
            // on success or failure.
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true, null))
            {
                try
                {
                    string jsonString = await _clientHttp.GetStringAsync(finalUrl);
                    Inbox_View_list_details inbox_View_list_Details = new Inbox_View_list_details();
                    inbox_View_list_Details = JsonConvert.DeserializeObject<Inbox_View_list_details>(jsonString);
                    // Replacing the collection raises the change so bound lists redraw; a reply
                    // without result_inbox still adds one null item.
                    msgListdetails = new ObservableCollection<ResultInbox>();
                    msgListdetails.Add(inbox_View_list_Details.result_inbox);
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }



        #endregion

        #region List

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Holds at most one message; it is null before the first successful load.
        /// </summary>
        public ObservableCollection<ResultInbox> msgListdetails
        {
            get
            {
                return _inboxLists;
            }
            set
            {
                _inboxLists = value;
                OnPropertyChanged("msgListdetails");
            }
        }
        #endregion

        #region Prop
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion




    }
}
