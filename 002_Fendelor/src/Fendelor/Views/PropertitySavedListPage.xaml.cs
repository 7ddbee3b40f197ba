/*
 * Shows one customer's saved property listings, loaded from a JSON web API. The constructor starts
 * the fetch with the given customer id, keeps that id for later navigation, stamps the current
 * time and wires the back control. The fetch checks connectivity, builds the request URL and hands
 * it to an async loader. The loader parses the response's "resultset" array into models and binds
 * them to the list. Tapping a row opens that listing's URL in a web view page, and the back
 * control pushes the customer detail page, both with the stored id.
 */
using Acr.UserDialogs;
using Syvidor.Model;
using Syvidor.Views;
using Fendelor.Helper;
using Fendelor.Views.NavBar;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertitySavedListPage : ContentPage
    {
        /// <summary>
        /// Set from the constructor argument and passed to every page this one opens.
        /// </summary>
        private string CusId;
        readonly HttpClient _clientHttp = new HttpClient();
        public List<SavedPropertityModel> savedPropertities;

        public PropertitySavedListPage(string customerID)
        {
            InitializeComponent();
            // The loader is async void, so this call returns at its first await and the
            // constructor carries on; the list fills in later.
            ConnectTofetch(customerID);
            CusId = customerID;

            // Uses a 12-hour clock with an AM/PM designator and keeps the leading space of the
            // format string.
            string timeOfDay = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = timeOfDay;

            var Back = new TapGestureRecognizer();
            Back.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(Back);

        }

        //------------------------------------------------------------------------------
        // check device internet connectiontype                                          
        //------------------------------------------------------------------------------
        private void ConnectTofetch(string customerID)
        {
            UrlRepository repository = new UrlRepository();
            // The URL embeds the shared API key and the customer id.
            string finalUrl = repository.savedPropertiesList(SaveSettings.API_KEY,customerID);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetRSavedListDetails(finalUrl);
            }
            else
            {
                // When offline, no request is sent and the list stays unbound.
                UserDialogs.Instance.Toast("Please check internet connection");
            }

        }

        async void GetRSavedListDetails(string finalUrl)
        {
            // The dialog is disposed after the list is bound or the failure toast is shown.
            var progressDialog = UserDialogs.Instance.Loading("Loading", null, null, true, MaskType.Gradient);

            try
            {
                var reponse = await _clientHttp.GetStringAsync(finalUrl);


                JObject jObject = JObject.Parse(reponse);

                // If "resultset" is absent, jarray is null, so the Select below throws inside the
                // try and the error toast is shown.
                JArray jarray = (JArray)jObject["resultset"];


                // Select is lazy, so a missing key such as "Property Count" only throws when
                // ToList runs below, which is still inside the try.
                var savelist = jarray.Select(y => new
                {
                    saveListid = y["ListingID"].ToString(),
                    savePropertityName = y["Name"].ToString(),
                    saveImage = y["Img"].ToString(),
                    savePropertityUrl = y["Url"].ToString(),
                    savePropertityCount = y["Property Count"].ToString(),
                    savePropertityCity = y["Property City"].ToString()

                });


                savedPropertities = savelist.Select(x =>
                new SavedPropertityModel
                {
                    savedPropertityUrl = x.savePropertityUrl,
                    savedListingID = x.saveListid,
                    savedImage = x.saveImage,
                    savedPropertityName = x.savePropertityName,
                    savedPropertityCount = x.savePropertityCount,
                    savedPropertityCityt = x.savePropertityCity,

                }).ToList();

                // The public field and the ItemsSource refer to the same list instance.
                propertySavedList.ItemsSource = savedPropertities;
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
            }
            // Runs after both the success path and the catch.
            progressDialog.Dispose();

        }

        //------------------------------------------------------------------------------
        // Back button
        //------------------------------------------------------------------------------
        async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CusromerDetailPage(CusId));
        }


        async void propertySavedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item comes from the bound savedPropertities list.
            string savedPropertityUrl = (e.Item as SavedPropertityModel).savedPropertityUrl;
            await Navigation.PushAsync(new PropertityWebviewPage(savedPropertityUrl, CusId));
        }
    }
}
