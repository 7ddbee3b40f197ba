/*
 * Runs the login screen. Tapping the login area checks that email and password are both filled and
 * the device is online, then posts them as form fields to the URL from UrlRepository and reads the
 * JSON reply. A status of "1" stores the user's names, key and ids in SaveSettings and pushes
 * StartUp; any other status, or any exception, shows a toast instead. A loading dialog stays up
 * for the whole request.
 */
using Fendelor.Helper;
using Fendelor.Views;
using Syvidor.Model;
using Fendelor.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Connectivity;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// One client per page instance, reused by every login attempt on this page.
        /// </summary>
        private readonly HttpClient _client = new HttpClient();

        public LoginPage()
        {
            
            InitializeComponent();
            // The tap on LoginTab is the only way this page starts a login.
            TapGestureRecognizer tapLogin = new TapGestureRecognizer();
            tapLogin.Tapped += TapLogin_Tapped;
            LoginTab.GestureRecognizers.Add(tapLogin);           
        }

        public void TapLogin_Tapped(object sender, EventArgs e)
        {
            bool _emailid = string.IsNullOrEmpty(EmailID.Text);
            bool _password = string.IsNullOrEmpty(Password.Text);
           

            // If either field is empty, nothing happens and no message is shown.
            if (!(_emailid || _password))
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    userLogin();
                }
                else
                {
                    UserDialogs.Instance.Toast("Please check internet connection");
                }

            }

            
        }


        private void userLogin()
        {
            UrlRepository repository = new UrlRepository();
            string url = repository.ValidationUrl();
            
            GetValidation(url);
            
        }

        /// <summary>
        /// Being async void, callers can't await it, so every failure must be handled inside the
        /// try block.
        /// </summary>
        public async void GetValidation(string url)
        {
            using (UserDialogs.Instance.Loading("Please wait ..."))
            {
                try
                {
                    var login = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("email", EmailID.Text), new KeyValuePair<string, string>("password", Password.Text) });
                    // A non-2xx status throws here and goes straight to the generic error toast.
                    var response = await (await _client.PostAsync(url, login)).EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                    UserDetailsModel _UserDetailsModel = new UserDetailsModel();
                    _UserDetailsModel = JsonConvert.DeserializeObject<UserDetailsModel>(response);
                    // A body that deserializes to null, such as the literal "null", ends the
                    // attempt with no toast.
                    if (_UserDetailsModel != null)
                    {
                        if (_UserDetailsModel.status == "1")
                        {
                            SaveSettings.FirstName = _UserDetailsModel.firstName;
                            SaveSettings.LastName = _UserDetailsModel.lastName;
                            SaveSettings.API_KEY = _UserDetailsModel.api_key;
                            SaveSettings.USER_ID = _UserDetailsModel.userId;
                            SaveSettings.COMPANY_ID = _UserDetailsModel.companyId;
                            UserDialogs.Instance.Toast("Login successful.");

                            // This awaits inside the using block, so the loading dialog closes
                            // only after the push finishes.
                            await Navigation.PushAsync(new StartUp());
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Invalid Username OR Password, Please try again.");
                        }
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }
    }
}
