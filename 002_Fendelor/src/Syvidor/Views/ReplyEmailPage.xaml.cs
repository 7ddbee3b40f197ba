/*
 * Lets the user write a reply email to a prefilled address, check the fields, send it through a
 * GET request to an API URL and report the outcome; it can also pick a photo from the device and
 * read it into Base64 text. When sending, sent_mail_tapped validates the fields, builds the
 * request URL with UrlRepository.composeMail from the stored API key and user id, and hands it to
 * ComposeMailID, which fetches and parses the JSON status. Both back taps push a new Dashboard
 * page.
 */
using Fendelor.Helper;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReplyEmailPage : ContentPage
	{
        PermissionStatus permissionStatus;
        /// <summary>
        /// Set by the attachment handler's permission step; false stops photo picking with an
        /// alert.
        /// </summary>
        bool permissionGranted;
        /// <summary>
        /// Holds the picked photo; the image source lambda reads and disposes it later.
        /// </summary>
        private MediaFile _mediaFile;
        /// <summary>
        /// One client per page, reused by every send from this page.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        public ReplyEmailPage(string replyAddress)
		{
			InitializeComponent ();
            // A null replyAddress makes ToString throw here, so callers must pass an address.
            ToEmailID.Text = replyAddress.ToString();
        }
        async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Fendelor.Views.Dashboard());
        }
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Fendelor.Views.Dashboard());
        }
        void sent_mail_tapped(object sender, EventArgs e)
        {
            var toMailAddress = ToEmailID.Text;
            var mailSubject = SubjectMail.Text;
            var mailDescription = Description.Text;
            // Only null is rejected here; an empty address is caught later by IsValidEmailAddress.
            if(toMailAddress == null)
            {
                DisplayAlert("Syvidor", "Email address cannot be empty", "Ok");
                return;
            }
            if(mailSubject == null)
            {
                DisplayAlert("Syvidor", " Subject  cannot be empty", "Ok");
                return;
            }
            if(mailDescription == null)
            {
                DisplayAlert("Syvidor", " Description  cannot be empty", "Ok");
                return;
            }
            if (!IsValidEmailAddress(toMailAddress))
            {
                DisplayAlert("Syvidor", "Email address is Invalid", "Ok");
                return;
            }
            var urlRepo = new UrlRepository();
            // All mail content travels inside the URL returned by composeMail, alongside the
            // stored API key and user id.
            string finalUrl = urlRepo.composeMail(SaveSettings.API_KEY, SaveSettings.USER_ID, toMailAddress, mailSubject, mailDescription);
            // Async void call: this handler returns at once and ComposeMailID shows the result.
            ComposeMailID(finalUrl);
        } 
        async void ComposeMailID(string finalUrl)
        {
            try
            {
                // Network errors, HTTP error codes and JSON parse failures all land in the catch,
                // which alerts without navigating.
                var jsonResult = await _clientHttp.GetStringAsync(finalUrl);
                var results = new Fendelor.Model.ComposeMailStatus();
                results = Newtonsoft.Json.JsonConvert.DeserializeObject<Fendelor.Model.ComposeMailStatus>(jsonResult);
                // A mail_status of 1 means sent; any other value shows failure, and both paths
                // push the Inbox page.
                if (results.mail_status == 1)
                {
                    await DisplayAlert("Sucesss", "Your mail has been sent sucessfully", "Ok");
                    await Navigation.PushAsync(new Fendelor.Views.Inbox());
                }
                else
                {
                    await DisplayAlert("Failed", "Your mail has been sent not sucessfully", "Ok");
                    await Navigation.PushAsync(new Fendelor.Views.Inbox());
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Failed", "Your mail has been sent not sucessfully", "Ok");
            }
        }
        public bool IsValidEmailAddress(string toMailAddress)
        {
            if (string.IsNullOrEmpty(toMailAddress))
                return false;
            Regex regex = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");

            return regex.IsMatch(toMailAddress) && !toMailAddress.EndsWith(".");
        }
        async void attachement_Mail_Tapped(object sender, EventArgs e)
        {
            try
            {
                await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (permissionStatus != PermissionStatus.Granted)
                {

                    // permissionGranted becomes true unless MediaLibrary comes back as anything
                    // other than Granted.
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.MediaLibrary });
                    permissionGranted = true;
                    if (results[Permission.MediaLibrary] != PermissionStatus.Granted)
                    {
                        permissionGranted = false;

                    }
                }
                else if (permissionStatus == PermissionStatus.Granted)
                {

                    permissionGranted = true;

                }
                if (!permissionGranted)
                {
                    await DisplayAlert("Error", "Seltaren needs permission to access your images", "OK");
                    return;
                }
                await CrossMedia.Current.Initialize();
                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    await DisplayAlert("No Upload", "Picking a photo is not supported.", "OK");
                    return;
                }
                _mediaFile = await CrossMedia.Current.PickPhotoAsync();
                if (_mediaFile == null)
                    return;
                Stream streamData = _mediaFile.GetStream();
                string photoFilePath = _mediaFile.Path;
                //This will give full path of selected photo

                string _fileName = photoFilePath.Substring(photoFilePath.LastIndexOf('/') + 1);

                // The lambda runs only when a stream is requested, then disposes the media file.
                var imageSource = ImageSource.FromStream(() =>
                {
                    var stream = _mediaFile.GetStream();
                    _mediaFile.Dispose();
                    return stream;
                });

                // The buffer size comes from the stream's Length, cast to int for ReadAsync.
                byte[] bytes = new byte[streamData.Length];
                await streamData.ReadAsync(bytes, 0, (int)streamData.Length);
                // The Base64 text stays local to this method.
                String base64 = Convert.ToBase64String(bytes);
            }

            catch (Exception) { }
        }
	}
}
