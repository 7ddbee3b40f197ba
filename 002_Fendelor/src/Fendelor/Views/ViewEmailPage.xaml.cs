/*
 * Shows one inbox message by loading a server-rendered page for the given message id into a web
 * view. The constructor stamps the current time, hooks the back tap, then builds the message URL
 * from the saved API key and user id. Without a connection it only shows a toast. The progress bar
 * animates when the page appears and is shown or hidden around each web view navigation.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Akavache;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Views;
using Microcharts;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Media;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewEmailPage : ContentPage
    {
        string replyAddress;
        string uid;
        private readonly System.Net.Http.HttpClient _clientHttp = new System.Net.Http.HttpClient();
        List<ResultInbox> results = new List<ResultInbox>();

        public ViewEmailPage(string uid)
        {
            InitializeComponent();

            // Uses a 12-hour clock with an AM/PM designator, and the format string begins with a
            // space that ends up in the label.
            string date = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = date;

            var TapBackDashboard_gesture = new TapGestureRecognizer();
            TapBackDashboard_gesture.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(TapBackDashboard_gesture);

            conntectfetch(uid);
        }

        void conntectfetch(string uid)
        {
            UrlRepository repository = new UrlRepository();
            repository.inboxDetails(SaveSettings.API_KEY, SaveSettings.USER_ID, uid);

			if (CrossConnectivity.Current.IsConnected == true)
            {
                results.Clear();
                string str = new Constants().CONNECT_URL_MAIL + "mailbox_mobile_message?api_key=" + SaveSettings.API_KEY + "&userId=" + SaveSettings.USER_ID + "&type=INBOX&id=" + uid;

                Webview.Source = str;
            }
			 else
			{
				UserDialogs.Instance.Toast("Please check internet connection");

			}
		}
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Animates toward 0.9 over 900 milliseconds, so the bar stops short of full.
            await progress.ProgressTo(0.9, 900, Easing.SpringIn);
        }
        protected void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            progress.IsVisible = true;
        }
        protected void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            progress.IsVisible = false;
        }

			//backbutton taped
		public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a fresh Dashboard onto the navigation stack instead of popping back to an
            // earlier page.
            await Navigation.PushAsync(new Dashboard());
        }
	}
}
