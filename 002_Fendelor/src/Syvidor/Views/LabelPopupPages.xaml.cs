/*
 * Shows a popup listing the user's labels and opens the leads of whichever label is picked. The
 * constructor checks connectivity and, when online, starts a download of the label list that it
 * does not await, from a URL built from the saved API key and user ID. The JSON array under
 * labelList becomes LabelList items bound to the list view, or a no-data notice appears when it is
 * empty. Selecting a label opens LabelWiseLeadsList for its ID and closes all popups.
 */
using Newtonsoft.Json.Linq;

namespace Syvidor.Views
{
    using Acr.UserDialogs;
    using Fendelor.Helper;
    using Syvidor.Model;
    using Rg.Plugins.Popup.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelPopupPages : Rg.Plugins.Popup.Pages.PopupPage
    {
        public List<LabelList> labelLists;

        readonly HttpClient _clientHttp = new HttpClient();
        public LabelPopupPages()
        {
            InitializeComponent();
            // The fetch runs in the background, so the popup appears before its items arrive.
            ConnectAndFetch();


        }

        private void ConnectAndFetch()
        {
            UrlRepository userRepository = new UrlRepository();
            var url = userRepository.GetLeadsList(Fendelor.Helper.SaveSettings.API_KEY, Fendelor.Helper.SaveSettings.USER_ID);
            // Check internet connection
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                GetLeadList(url);
            }


            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }

        /// <summary>
        /// This is async void, so any failure must be caught here; nothing awaits it.
        /// </summary>
        private async void GetLeadList(string finalUrl)
        {
            IProgressDialog progressDialog = null;
            progressDialog = UserDialogs.Instance.Loading("Loading");
            try
            {
                string contentString = await _clientHttp.GetStringAsync(finalUrl);
                JObject response = JObject.Parse(contentString); //JSON Object        

                // If labelList is absent, or an entry lacks one of the four keys, the projection
                // below throws and the catch shows the failure toast.
                var targets = response["labelList"];

                var items = targets
                    .Select(m => new
                    {
                        labelId = m["labelId"].ToString(),
                        labelName = m["labelName"].ToString(),
                        colorCode = m["colorCode"].ToString(),
                        userId = m["userId"].ToString()
                    }).
                    Select(m =>
                        new LabelList()
                        {
                            labelId = m.labelId,
                            labelName = m.labelName,
                            colorCode = m.colorCode,
                            userId = m.userId
                        }).ToList();


                if (items != null && items.Count > 0)
                {
                    noDataLayout.IsVisible = false;
                    labelListsDetails.ItemsSource = items;
                }
                else
                {
                    // An empty labelList array gives zero items, so only the notice is shown.
                    noDataLayout.IsVisible = true;
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
            // The loading dialog is hidden only after the list, the notice or the failure toast is
            // shown.
            progressDialog.Hide();

        }

        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            // This closes every open popup, not only this one.
            await PopupNavigation.Instance.PopAllAsync();
        }

        async void labelListsDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var LabelId = (e.SelectedItem as LabelList).labelId;

            System.Console.WriteLine(" LabelID", LabelId);

            // The leads page is pushed first, then the popups are dismissed.
            await Navigation.PushAsync(new LabelWiseLeadsList(LabelId));
            await PopupNavigation.Instance.PopAllAsync();

        }



    }
}
