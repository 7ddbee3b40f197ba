/*
 * Shows the saved user's first and last name and handles a tap on the dashboard tab. On iOS the
 * tap goes straight to Dashboard. On Android it first sends the token stored in app properties to
 * a URL built from the saved API key and user ID, and moves on only when the JSON reply has status
 * 1.
 */
using System;
using System.Net.Http;

using Acr.UserDialogs;

using Syvidor.Model;

using Newtonsoft.Json;

using Plugin.Connectivity;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartUp : ContentPage
    {
        private string userID;
        /// <summary>
        /// One client per page instance, reused by every addFCMKey request from this page.
        /// </summary>
        private HttpClient httpClient = new HttpClient();

        public StartUp()
        {
            InitializeComponent();
            TapGestureRecognizer tapGestureRecognizer1 = new TapGestureRecognizer();
            tapGestureRecognizer1.Tapped += TapDashaboard_Tapped;
            // This tap is the page's only route onward; the handler picks the path by platform.
            DashaboardTab.GestureRecognizers.Add(tapGestureRecognizer1);

            // Names are read once when the page is built, so later changes to saved settings show
            // only on a new instance.
            FirstName.Text = Helper.SaveSettings.FirstName;
            LastName.Text = Helper.SaveSettings.LastName;
            userID = Helper.SaveSettings.USER_ID;
        }

        public async void TapDashaboard_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Platforms other than iOS and Android do nothing on tap.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await Navigation.PushAsync(new Dashboard());
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    // Indexing Properties throws when the key is absent; the empty catch below
                    // absorbs that, so the tap has no visible effect.
                    string fcmTOKEN = App.Current.Properties["Fcmtocken"].ToString();
                    if (fcmTOKEN != null)
                    {
                        Console.WriteLine(" Hi", fcmTOKEN);
                        Helper.UrlRepository urlRepo = new Helper.UrlRepository();
                        string finalUrl = urlRepo.fcmIDStored(Helper.SaveSettings.API_KEY, Helper.SaveSettings.USER_ID, fcmTOKEN);
                        // When offline, no request is made; only a toast appears and the user
                        // stays here.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            addFCMKey(finalUrl);
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Please check internet connection");
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Called without await from the tap handler, so exceptions here bypass that handler's
        /// catch; a network or parse failure is told by a toast here.
        /// </summary>
        private async void addFCMKey(string finalUrl)
        {
            using (UserDialogs.Instance.Loading("Please wait ..."))
            {
                try
                {
                    var content = await httpClient.GetStringAsync(finalUrl);

                    var notificationObj = JsonConvert.DeserializeObject<FCMTokenIDModel>(content);

                    // Any other status leaves the user on this page with no message.
                    if (notificationObj.status == 1)
                    {
                        await Navigation.PushAsync(new Dashboard());
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(Helper.CommonConstants.SomethingWentWrong, null);
                }
            }
        }
    }
}
