/*
 * A Xamarin.Forms page for composing and sending an email. Construction starts a background fetch
 * of a password from a URL built by UrlRepository and stores it in passwordEmail. Sending
 * validates the recipient, subject and description, builds a send URL and posts that stored
 * password as form content; until the fetch completes, passwordEmail is still null. The JSON
 * reply's mail_status decides which alert appears before the Inbox page is pushed. Tapping
 * attachment asks for media access, lets the user pick a photo and reads its bytes into a Base64
 * string.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComposeMailPage : ContentPage
    {
        /// <summary>
        /// One client instance serves both the password GET and the send POST for the life of the
        /// page.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        PermissionStatus permissionStatus;
        bool permissionGranted;
        /// <summary>
        /// Kept in a field because the image-source factory below reads it after the tap handler
        /// has moved on.
        /// </summary>
        Plugin.Media.Abstractions.MediaFile _mediaFile;
        /// <summary>
        /// passwordEmail is written by viewEmailPassword and read by ComposeMailID.
        /// </summary>
        string passwordEmail, selectedStatus;
        public ComposeMailPage()
        {
            InitializeComponent();
            TapGestureRecognizer tapBackDashboard = new TapGestureRecognizer();
            tapBackDashboard.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(tapBackDashboard);
            // Not awaited, so the constructor returns before the password arrives.
            getEmailPassword();
        }
        void getEmailPassword()
        {
            UrlRepository urlRepository = new UrlRepository();
            var finalUrl = urlRepository.emailPassword(SaveSettings.API_KEY, SaveSettings.USER_ID);
            viewEmailPassword(finalUrl);
        }
        /// <summary>
        /// As async void, any failure in the GET or the deserialization ends in the toast, and
        /// passwordEmail keeps its previous value.
        /// </summary>
        private async void viewEmailPassword(String finalUrl)
        {
            try
            {
                var result = await _clientHttp.GetStringAsync(finalUrl);
                EmailPassWordresponse datagetemailPassword = new EmailPassWordresponse();
                datagetemailPassword = JsonConvert.DeserializeObject<EmailPassWordresponse>(result);
                // Only the pid member of the response is kept.
                passwordEmail = datagetemailPassword.pid;
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }
        /// <summary>
        /// Pushes a new Inbox page instead of popping this one off the stack.
        /// </summary>
        private async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Inbox());
        }
        async void attachement_Mail_Tapped(object sender, EventArgs e)
        {
            try
            {
                await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (permissionStatus != PermissionStatus.Granted)
                {
                    // MediaLibrary access is requested here, and the outcome depends only on its
                    // returned status.
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.MediaLibrary });
                    var requestedStatus = results[Permission.MediaLibrary];
                    // Assumed granted first, then cleared below unless the request came back
                    // Granted.
                    permissionGranted = true;

                    if (requestedStatus != PermissionStatus.Granted)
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
                // Null when the user cancels the picker, which ends the handler quietly.
                _mediaFile = await CrossMedia.Current.PickPhotoAsync();
                if (_mediaFile == null)
                    return;

                Stream stream = _mediaFile.GetStream();
                string path = _mediaFile.Path;
                // The text after the last '/', e.g. "/storage/pics/a.jpg" gives "a.jpg"; with no
                // '/' the index is -1 + 1, so the whole path is kept.
                string fileName = path.Substring(path.LastIndexOf('/') + 1);
                // Each time the factory runs it opens a fresh stream and then disposes the media
                // file.
                var imageee = ImageSource.FromStream(() =>
                {
                    var imageStream = _mediaFile.GetStream();
                    _mediaFile.Dispose();
                    return imageStream;
                });

                // The buffer is sized from the stream length, which is cast to int for ReadAsync.
                byte[] bytes = new byte[stream.Length];
                await stream.ReadAsync(bytes, 0, (int)stream.Length);
                string base64 = Convert.ToBase64String(bytes);

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The checks run in order and the first failure shows an alert and returns; the alerts are
        /// not awaited.
        /// </summary>
        void sent_mail_tapped(object sender, EventArgs e)
        {
            var toMailAddress = ToEmailID.Text;
            var subjectMail = SubjectMail.Text;
            var descriptionMail = Description.Text;
            // Only null is caught here; an empty recipient passes and is then rejected by
            // IsValidEmailAddress, while an empty subject or description is sent as is.
            if (toMailAddress == null)
            {
                DisplayAlert("Syvidor", "Email address cannot be empty", "Ok");
                return;
            }

            if (subjectMail == null)
            {
                DisplayAlert("Syvidor", " Subject  cannot be empty", "Ok");
                return;
            }

            if (descriptionMail == null)
            {
                DisplayAlert("Syvidor", " Description  cannot be empty", "Ok");
                return;
            }

            if (!IsValidEmailAddress(toMailAddress))
            {
                DisplayAlert("Syvidor", "Email address is Invalid", "Ok");
                return;
            }
            UrlRepository urlRepository = new UrlRepository();
            var finalUrl = urlRepository.emailUnknownCustomerNew(SaveSettings.API_KEY, SaveSettings.USER_ID, toMailAddress, subjectMail, descriptionMail);
            ComposeMailID(finalUrl);
        }
        private async void ComposeMailID(String finalUrl)
        {
            try
            {
                // The password travels in the body as the form field "password", trimmed when
                // present.
                var password = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("password", passwordEmail?.Trim()) });
                // A non-success status throws here, so the catch shows the failure alert and the
                // page does not navigate.
                var result = await (await _clientHttp.PostAsync(finalUrl, password)).EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                ComposeMailStatus datacomposemail = new ComposeMailStatus();
                datacomposemail = JsonConvert.DeserializeObject<ComposeMailStatus>(result);
                // Only 1 counts as success; any other value shows the failure alert but still
                // moves to Inbox.
                if (datacomposemail.mail_status == 1)
                {
                    await DisplayAlert("Sucesss", "Your mail has been sent sucessfully", "Ok");
                    await Navigation.PushAsync(new Inbox());
                }
                else
                {
                    await DisplayAlert("Failed", "Your mail has been sent not sucessfully", "Ok");
                    await Navigation.PushAsync(new Inbox());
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
    }
}
