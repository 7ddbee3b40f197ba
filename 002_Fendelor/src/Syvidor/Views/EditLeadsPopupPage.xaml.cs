/*
 * Shows a popup with a lead's first name, last name, phone and email filled in and lets the user
 * edit and save them. On save, the current field text and the stored customer id go into an update
 * URL built by UrlRepository with the saved API key. That URL is fetched with a GET request, and
 * the JSON reply decides what follows.
 */
using Syvidor.Views;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Fendelor.Helper;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Syvidor.Model;
using Rg.Plugins.Popup.Pages;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLeadsPopupPage : PopupPage
    {
        /// <summary>
        /// Set once by the constructor and never edited, so every update targets the same customer.
        /// </summary>
        string CusId;
        string fstNames, lastNamess, phoneNos, emailIDs;
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// The fields start from the constructor arguments, but updatesData_Clicked overwrites them
        /// with whatever is in the text boxes.
        /// </summary>
        public EditLeadsPopupPage(string customerID, string fstName, string lastNames, string phoneNoS, string emailID)
        {
            InitializeComponent();
            CusId = customerID;
            fstNames = fstName;
            lastNamess = lastNames;
            phoneNos = phoneNoS;
            emailIDs = emailID;
            firstName.Text = fstNames;
            lastName.Text = lastNamess;
            phone.Text = phoneNos;
            email.Text = emailIDs;
        }
        async void TapGestureRecognizer_Tapped_Closed(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync(true);
        }
        async void updatesData_Clicked(object sender, EventArgs e)
        {
            // Read at click time so the request carries the user's edits, not the values the popup
            // opened with.
            fstNames = firstName.Text;
            lastNamess = lastName.Text;
            phoneNos = phone.Text;
            emailIDs = email.Text;
            UrlRepository url = new UrlRepository();
            var finalUrl = url.leadsDetailsUpdate(SaveSettings.API_KEY, CusId, fstNames, lastNamess, phoneNos, emailIDs);
            // The URL is built even when offline; without a connection only a toast appears and no
            // request is sent.
            if(CrossConnectivity.Current.IsConnected)
            {
                updatedLeadDetails(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }
        /// <summary>
        /// async void, and nothing awaits this method: an exception from the request or from
        /// parsing the JSON ends in a toast and leaves the popup open.
        /// </summary>
        async void updatedLeadDetails(string finalUrl)
        {
            using (UserDialogs.Instance.Loading("Please wait ..."))
            {
                try
                {
                    var json = await _clientHttp.GetStringAsync(finalUrl);
                    UpdateUserDetails Lost = new UpdateUserDetails();
                    Lost = JsonConvert.DeserializeObject<UpdateUserDetails>(json);
                    // Any status other than 1 shows no message and keeps the popup open.
                    if (Lost.status == 1)
                    {
                        await DisplayAlert("Fendelor", "Leads details updated sucessfully", "Ok");
                        // The customer detail page is pushed before the popups are removed, so it
                        // is already in place when they close.
                        await Navigation.PushAsync(new CusromerDetailPage(CusId));
                        await PopupNavigation.Instance.PopAllAsync(true);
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
