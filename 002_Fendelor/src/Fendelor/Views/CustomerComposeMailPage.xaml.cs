/*
 * Builds a page for writing an email to one customer: the recipient address comes from the
 * constructor, and subject and body are typed in. Construction prefills the recipient and starts
 * an asynchronous request for the stored mail password. Until that request finishes, passwordEmail
 * stays unset. Tapping send checks the fields and builds a URL from UrlRepository. It then posts
 * the password in the form body and shows the outcome from the response's mail_status. The
 * attachment handler asks for media permission, lets the user pick a photo and reads its bytes
 * into a Base64 string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;

using Syvidor.Views;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Views.NavBar;

using Newtonsoft.Json;

using Acr.UserDialogs;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerComposeMailPage : ContentPage
    {
        private PermissionStatus permissionStatus;
        private bool permissionGranted;
        /// <summary>
        /// Holds the most recently picked photo; the ImageSource delegate disposes it after opening
        /// its stream.
        /// </summary>
        private MediaFile _mediaFile;
        /// <summary>
        /// Filled by viewEmailPassword once its response arrives. It stays null if sending happens
        /// first or the request fails, and ComposeMailID posts whatever it holds then.
        /// </summary>
        private string passwordEmail;
        private string selectedStatus;
        string customerIds;
        string tosubject;
        string userID;
        string customerMailID;
        /// <summary>
        /// One client instance serves both the password GET and the send POST of this page.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// customerID is kept for building the send URL and for navigating to the detail page;
        /// mailID prefills the recipient field.
        /// </summary>
        public CustomerComposeMailPage(string customerID,string mailID)
        {
            InitializeComponent();

            TapGestureRecognizer emailTemplate = new TapGestureRecognizer();
            emailTemplate.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(emailTemplate);

            customerIds = customerID;
            customerMailID = mailID;
            userID = SaveSettings.USER_ID;

            ToEmailID.Text = customerMailID;
            // viewEmailPassword is async void, so the constructor returns before the password is
            // known.
            getEmailPassword();
        }
        void getEmailPassword()
        {

            UrlRepository repo = new UrlRepository();
            string uriGetMail = repo.emailPassword(SaveSettings.API_KEY, SaveSettings.USER_ID);
            viewEmailPassword(uriGetMail);
        }
        /// <summary>
        /// Exceptions from the GET or deserialization only show a toast and leave passwordEmail
        /// unchanged.
        /// </summary>
        private async void viewEmailPassword(string finalUrl)
        {
            try
            {
                var content = await this._clientHttp.GetStringAsync(finalUrl);
                EmailPassWordresponse recipeList = new EmailPassWordresponse();
                recipeList = JsonConvert.DeserializeObject<EmailPassWordresponse>(content);

                passwordEmail = recipeList.pid;
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }

        private async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new detail page onto the stack rather than popping this one.
            await this.Navigation.PushAsync(new CusromerDetailPage(customerIds));
        }

        private async void attachement_Mail_Tapped(object sender, EventArgs e)
        {
            try
            {
                await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (permissionStatus != PermissionStatus.Granted)
                {
                    // The permission flag below follows only the MediaLibrary entry of the
                    // returned dictionary.
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.MediaLibrary);
                    var status = results[Permission.MediaLibrary];
                    permissionGranted = true;
                    if (status != PermissionStatus.Granted)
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


                // A null result means the user cancelled the picker, so nothing further runs.
                _mediaFile = await CrossMedia.Current.PickPhotoAsync();
                if (_mediaFile == null)
                    return;
                var imagestream = _mediaFile.GetStream();
                var selectedImagePath = _mediaFile.Path;
                // Keeps the text after the last '/'. For example, "/storage/pics/a.jpg" gives
                // "a.jpg"; with no '/', LastIndexOf returns -1 and the whole path is kept.
                var imageName = selectedImagePath.Substring(selectedImagePath.LastIndexOf('/') + 1);
                // The delegate runs only when the image source is loaded, and each run opens a new
                // stream.
                var UploadImage = ImageSource.FromStream(() =>
                {
                    var stream = _mediaFile.GetStream();
                    _mediaFile.Dispose();
                    return stream;
                });


                byte[] bytes = new byte[imagestream.Length];
                // Reads the whole stream with a single call, with its length cast to int.
                await imagestream.ReadAsync(bytes, 0, (int)imagestream.Length);
                var base64 = Convert.ToBase64String(bytes);


            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Checks run in order: recipient, subject and description for null, then address format.
        /// Only the first failure is shown, and the alerts are not awaited. An empty subject or
        /// description is not null and passes.
        /// </summary>
        private void sent_mail_tapped(object sender, EventArgs e)
        {
            string toEmail = ToEmailID.Text;
            tosubject = SubjectMail.Text;
            string description = Description.Text;



            if (toEmail == null)
            {
                DisplayAlert("Syvidor", "Email address cannot be empty", "Ok");

            }
            else if (tosubject == null)
            {
                DisplayAlert("Syvidor", " Subject  cannot be empty", "Ok");

            }
            else if (description == null)
            {
                DisplayAlert("Syvidor", " Description  cannot be empty", "Ok");

            }
           
            else if (!IsValidEmailAddress(toEmail))
            {
                DisplayAlert("Syvidor", "Email address is Invalid", "Ok");

            }
            else
            {
                UrlRepository repo = new UrlRepository();
                // Recipient, subject and body travel in the URL; the password is sent separately
                // in the POST body.
                string uriComposeMail = repo.emailSentNew(SaveSettings.API_KEY, SaveSettings.USER_ID, customerIds, toEmail, tosubject, description);
                ComposeMailID(uriComposeMail);
            }
        }
        private async void ComposeMailID(string finalUrl)
        {
            try
            {
                // The null-conditional gives a null form value when no password has arrived.
                var password = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("password", passwordEmail?.Trim()) });
                // EnsureSuccessStatusCode throws on a non-success status, which lands in the catch
                // below and shows failure without navigating.
                var content = await (await this._clientHttp.PostAsync(finalUrl, password)).EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                ComposeMailStatus recipeList = new ComposeMailStatus();
                recipeList = JsonConvert.DeserializeObject<ComposeMailStatus>(content);
                // A mail_status of 1 counts as sent; any other value shows failure. Both branches
                // then open the customer detail page.
                if(recipeList.mail_status==1)
                {
                    await DisplayAlert("Sucesss", "Your mail has been sent sucessfully", "Ok");
                    await this.Navigation.PushAsync(new CusromerDetailPage(customerIds));
                }
                else
                {
                    await DisplayAlert("Failed", "Your mail has been sent not sucessfully", "Ok");
                    await this.Navigation.PushAsync(new CusromerDetailPage(customerIds));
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

            var regex = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            return regex.IsMatch(toMailAddress) && !toMailAddress.EndsWith(".");
        }

    }
}
