/*
 * Popup page that takes a name and feedback text, builds a request URL from the stored API key,
 * user id and feedback, and sends it as an HTTP GET when the device is online. The click handler
 * checks the inputs and passes the URL to feedBacks, which parses the JSON reply and closes the
 * popup stack when the success message matches. Errors from the request or the parsing end in a
 * generic toast.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Net.Http;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;

using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Controls;

namespace Fendelor.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackSubmitPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Refilled from the entry fields on every click.
        /// </summary>
        string nameAgent;
        string feedbackAgent;

        readonly HttpClient _clientHttp = new HttpClient();

        public FeedbackSubmitPage()
        {
            InitializeComponent();
        }

        async void feedbackSubmit_Clicked(object sender, EventArgs e)
        {

            nameAgent = FeedBackAgent.Text;
            feedbackAgent = detailFeedBack.Text;

            // Only null counts as missing. The name is checked first, so if both fields are empty
            // only the name alert appears.
            if (nameAgent == null)
            {
                
                await DisplayAlert(" Syvidor", "Please enter name", "Ok");
            }

            else if (feedbackAgent != null)
            {
                // The loading dialog is disposed when this block ends.
                using (var dialogs = UserDialogs.Instance.Loading("Please Wait...", null, null, true, null))
                {
                    UrlRepository repository = new UrlRepository();
                    string feedbackSubmitURL = repository.feedbackSubmit(SaveSettings.API_KEY, SaveSettings.USER_ID, feedbackAgent);

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        feedBacks(feedbackSubmitURL);
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Please check internet connection", null);
                    }
                }
            }
            else
            {
              
                await DisplayAlert(" Syvidor", "Please enter feedback", "Ok");
            }
        }


        async void feedBacks(string feedBackSubmitURL)
        {
            try
            {
                string json = await _clientHttp.GetStringAsync(feedBackSubmitURL);

                var feedrootObject = JsonConvert.DeserializeObject<FeedbackSubmitResponse>(json);

                // Any other message leaves the popup open and shows nothing.
                if (feedrootObject.message.Equals("Feedback Sent Successfully"))
                {
                    await PopupNavigation.Instance.PopAllAsync(true);
                    UserDialogs.Instance.Toast("Feedback has been added sucessfully", TimeSpan.FromSeconds(3));
                }
            }
            catch (Exception)
            {
                // A reply with no message field also ends up here, because calling Equals on null
                // throws.
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
            }
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // Tapping closes every open popup, with animation.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
