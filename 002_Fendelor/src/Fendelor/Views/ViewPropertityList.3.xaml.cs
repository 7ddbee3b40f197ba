/*
 * A Xamarin.Forms page that shows either property listings for a city or the saved searches stored
 * for the email under the "HomeEmailAddress" setting. Which one it shows depends on the static
 * AppConstant.SavedSearchViewList flag, read in the constructor and again in the selection and
 * search handlers. Each load starts a WebClient.DownloadStringAsync call to a PHP endpoint on
 * AppConstant.ServerAPIName. Its completion handler parses a JSON array into model objects and
 * sets them as the ItemsSource of the matching list view. Tapping a property opens its details
 * page, and tapping a saved search opens a SearchDialogue popup.
 */
namespace Fendelor.Views
{
    using Acr.UserDialogs;
    using Syvidor.CommonCode;
    using Syvidor.Model;
    using FendeLor.AppConstant;
    using FendeLor.Views;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Plugin.Settings;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class ViewPropertityList : ContentPage
    {
        public static ViewPropertityList viewSelectedPropertity;

        public ViewPropertityList()
        {
            this.InitializeComponent();

            // Formats today as the full weekday name, two-digit day, abbreviated month name and
            // four-digit year, using the current culture's names.
            string currentTime = DateTime.Now.ToString("dddd, dd MMM yyyy");
            this.CurrentTime.Text = currentTime;

            // Writes the default city only when the key is absent, so a city already stored stays
            // in place. It also ensures the GetValueOrDefault call below finds a value instead of
            // null.
            if (!CrossSettings.Current.Contains("SavedCity"))
            {
                CrossSettings.Current.AddOrUpdateValue("SavedCity", "New York");
            }

            // Each row is almost a full screen tall; for example, a DeviceHeight of 800 gives rows
            // 700 high.
            this.propertyViewList.RowHeight = AppDimensions.DeviceHeight - 100;

            TapGestureRecognizer tapGestureRecognizerBack = new TapGestureRecognizer();
            // Pushes a new Dashboard onto the navigation stack rather than popping back to an
            // existing one.
            tapGestureRecognizerBack.Tapped += (s, e) =>
            {
                Navigation.PushAsync(new Dashboard());
            };

            this.BackDashboard.GestureRecognizers.Add(tapGestureRecognizerBack);

            // Exactly one of the two list views is made visible, and only that list's data is
            // requested.
            if (AppConstant.SavedSearchViewList == true)
            {
                this.propertyViewList.IsVisible = false;
                this.lstsavedSearch.IsVisible = true;
                LoadSavedSearchDetails();

            }
            else
            {
                this.lstsavedSearch.IsVisible = false;
                this.propertyViewList.IsVisible = true;
                this.Title = "Customer Dashboard";
                ListOfPropertity(CrossSettings.Current.GetValueOrDefault("SavedCity", null));
            }

            // Neither list view gets its rows through this binding context; the download handlers
            // assign ItemsSource directly.
            this.BindingContext = new BlanksPage();
        }

     

        /// <summary>
        /// The flag decides which model type SelectedItem is cast to, so the flag must not change
        /// while this page's lists are filled. A null item, raised whenever SelectedItem is reset
        /// to null elsewhere in this page, returns early.
        /// </summary>
        public async void OnListItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (AppConstant.SavedSearchViewList == true)
            {
                var recognized = (SavedSearchDetails)e.SelectedItem;

                if (recognized == null)
                    return;

                // The saved-search selection is not cleared here; OnAppearing clears it when the
                // page shows again after the popup.
                await Navigation.PushPopupAsync(new SearchDialogue(recognized));
            }
            else
            {
                var recognized = (ViewPropertityModels)e.SelectedItem;

                if (recognized == null)
                    return;

                // viewListingID arrives as a JSON string and is converted to the int the details
                // page constructor takes.
                int ListingIDSelected = Convert.ToInt32(recognized.viewListingID);
                string ListingName = recognized.viewPropertityName;

                // Clearing the selection before navigating lets the same row raise the event again
                // when tapped after returning. The null event this raises is ignored by the check
                // above.
                this.propertyViewList.SelectedItem = null;

                await Navigation.PushAsync(new ViewPropertityListDetails(ListingIDSelected, ListingName));
            }

        }

   

        /// <summary>
        /// Returns as soon as the request starts, and the rows are applied later in the completion
        /// handler. The catch covers only exceptions raised while building and starting the
        /// request, not those in the handler.
        /// </summary>
        public void ListOfPropertity(string city)
        {
            try
            {

                using (var webClient = new WebClient())
                {
                    webClient.DownloadStringCompleted += (s, e) =>
                    {
                        // On a cancelled or failed download the list keeps its previous rows and
                        // no message is shown.
                        if (e.Cancelled == false && e.Error == null)
                        {
                            JArray jsonResult = JArray.Parse(e.Result);
                            // Every JSON object must carry all six keys, including "Property City"
                            // and "Property Count" with their spaces. Indexing a JObject with a
                            // missing key yields null, and calling ToString on it throws.
                            var finalresult = jsonResult.Select(y => new
                            {
                                viewListingID = y["ListingID"].ToString(),
                                viewPropertityName = y["Name"].ToString(),
                                viewImagePropertity = y["Img"].ToString(),
                                viewPropertyListUrl = y["Url"].ToString(),
                                viewPropertyCity = y["Property City"].ToString(),
                                viewPropertityCount = y["Property Count"].ToString(),

                            }).Select(x => new ViewPropertityModels()
                            {
                                viewListingID = x.viewListingID,
                                viewPropertityName = x.viewPropertityName,
                                viewPropertyListUrl = x.viewPropertyListUrl,
                                viewPropertityCount = x.viewPropertityCount,
                                viewImagePropertity = x.viewImagePropertity,
                                viewPropertyCity = x.viewPropertyCity
                            });

                            // finalresult is a deferred LINQ query, so the per-item conversion
                            // runs when the list view enumerates it, not here.
                            this.propertyViewList.ItemsSource = finalresult;
                            this.propertyViewList.SelectedItem = null;
                        }
                    };
                    // A null city is sent as an empty value, and the name is escaped, so "New
                    // York" becomes "New%20York".
                    webClient.DownloadStringAsync(new Uri(AppConstant.ServerAPIName + "PropertyCity.php?ScreenName=ShowPropertities&City=" + Uri.EscapeDataString(city ?? string.Empty) + "&jsoncallback=callback"));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Fetches the full saved-search list for the stored email into lstsavedSearch. It uses the
        /// same request and mapping as LoadSavedSearchDetails, but without the main-thread dispatch
        /// or fade.
        /// </summary>
        public void downloadSavedPropertity()
        {
            try
            {

                // With no stored email the request still goes out, carrying an empty email_id.
                string email = CrossSettings.Current.GetValueOrDefault("HomeEmailAddress", string.Empty);

                using (var webClient = new WebClient())
                {
                    webClient.DownloadStringCompleted += (s, e) =>
                    {
                        if (e.Cancelled == false && e.Error == null)
                        {
                            JArray jsonResult = JArray.Parse(e.Result);
                            var finalresult = jsonResult.Select(y => new
                            {
                                SearchId = y["SearchId"].ToString(),
                                CustomerId = y["CustomerId"].ToString(),
                                P_City = y["P_City"].ToString(),
                                P_Type = y["P_Type"].ToString(),
                                P_Bed = y["P_Bed"].ToString(),
                                P_Bath = y["P_Bath"].ToString(),
                                P_MinPrice = y["P_MinPrice"].ToString(),
                                P_MaxPrice = y["P_MaxPrice"].ToString(),
                                Advance_Search = y["Advance_Search"].ToString(),
                                CreatedOn = y["CreatedOn"].ToString(),
                                Listing_Mail = y["Listing_Mail"].ToString(),

                            }).Select(x => new SavedSearchDetails()
                            {
                                SearchId = x.SearchId,
                                CustomerId = x.CustomerId,
                                P_City = x.P_City,
                                P_Bath = x.P_Bath,
                                P_Type = x.P_Type,
                                P_Bed = x.P_Bed,
                                P_MaxPrice = x.P_MaxPrice,
                                P_MinPrice = x.P_MinPrice,
                                Advance_Search = x.Advance_Search,
                                CreatedOn = x.CreatedOn,
                                Listing_Mail = x.Listing_Mail

                            });

                            this.lstsavedSearch.ItemsSource = finalresult;
                            this.lstsavedSearch.SelectedItem = null;
                        }
                    };

                    // The network is checked only after the handler is attached. Without a
                    // connection nothing is requested and the list is left unchanged, with no
                    // message.
                    if (NetworkOperations.IsNetworkAvailable())
                    {
                        webClient.DownloadStringAsync(new Uri(AppConstant.ServerAPIName + "ViewSavedSearch.php?email_id=" + Uri.EscapeDataString(email)));
                    }
                   
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs each time the page becomes visible, including after returning from the popup or
        /// details page.
        /// </summary>
        protected override void OnAppearing()
        {
            // Resetting the selection lets the same saved search be tapped again;
            // OnListItemSelected ignores the resulting null item.
            this.lstsavedSearch.SelectedItem = null;
            // Sets the shared static AppConstant.TimerEnabled flag to false each time this page
            // appears.
            AppConstant.TimerEnabled = false;
        }

        /// <summary>
        /// The search text means a saved-search name or a city name, depending on the same flag
        /// used in the constructor. Empty text only shows a two-second toast.
        /// </summary>
        private void searchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            try
            {
                SearchBar searchBar = (SearchBar)sender;

                if (AppConstant.SavedSearchViewList == true)
                {
                    if (string.IsNullOrEmpty(searchBar.Text))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            UserDialogs.Instance.Toast("Please enter your saved search name to proceed", TimeSpan.FromMilliseconds(2000));
                        });

                    }
                    else
                    {
                        // Both visibilities are set again here because the constructor's choice is
                        // only made once.
                        this.propertyViewList.IsVisible = false;
                        this.lstsavedSearch.IsVisible = true;



                            string email = CrossSettings.Current.GetValueOrDefault("HomeEmailAddress", string.Empty);

                            using (var webClient = new WebClient())
                            {
                                webClient.DownloadStringCompleted += (s, senderResult) =>
                                {
                                    if (senderResult.Cancelled == false && senderResult.Error == null)
                                    {
                                        // The response must be a JSON array of objects holding all
                                        // eleven saved-search keys, the same shape that
                                        // downloadSavedPropertity and LoadSavedSearchDetails
                                        // parse.
                                        JArray jsonResult = JArray.Parse(senderResult.Result);
                                        var finalresult = jsonResult.Select(y => new
                                        {

                                            SearchId = y["SearchId"].ToString(),
                                            CustomerId = y["CustomerId"].ToString(),
                                            P_City = y["P_City"].ToString(),
                                            P_Type = y["P_Type"].ToString(),
                                            P_Bed = y["P_Bed"].ToString(),
                                            P_Bath = y["P_Bath"].ToString(),
                                            P_MinPrice = y["P_MinPrice"].ToString(),
                                            P_MaxPrice = y["P_MaxPrice"].ToString(),
                                            Advance_Search = y["Advance_Search"].ToString(),
                                            CreatedOn = y["CreatedOn"].ToString(),
                                            Listing_Mail = y["Listing_Mail"].ToString(),



                                        }).Select(x => new SavedSearchDetails()
                                        {
                                            SearchId = x.SearchId,
                                            CustomerId = x.CustomerId,
                                            P_City = x.P_City,
                                            P_Type = x.P_Type,
                                            P_Bed = x.P_Bed,
                                            P_Bath = x.P_Bath,
                                            P_MinPrice = x.P_MinPrice,
                                            P_MaxPrice = x.P_MaxPrice,
                                            Advance_Search = x.Advance_Search,
                                            CreatedOn = x.CreatedOn,
                                            Listing_Mail = x.Listing_Mail

                                        });

                                        this.lstsavedSearch.ItemsSource = finalresult;
                                        this.lstsavedSearch.SelectedItem = null;
                                }
                                };


                            if (NetworkOperations.IsNetworkAvailable())
                            {
                                // Unlike the full list, this request adds SearchName as a filter.
                                var finalUrl = AppConstant.ServerAPIName + "ViewSavedSearch.php?email_id=" + Uri.EscapeDataString(email) + "&SearchName=" + Uri.EscapeDataString(searchBar.Text);
                                webClient.DownloadStringAsync(new Uri(finalUrl));
                            }
                               
                            }

                    }
                }
                else
                {
                    
                        if (string.IsNullOrEmpty(searchBar.Text))
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                UserDialogs.Instance.Toast("Please enter your city name to proceed", TimeSpan.FromMilliseconds(2000));
                            });
                        }
                        else
                        {
                            // The typed city is used for this request only and is not written to
                            // the "SavedCity" setting, so the constructor still loads the stored
                            // city next time.
                            this.lstsavedSearch.IsVisible = false;
                            this.propertyViewList.IsVisible = true;
                            ListOfPropertity(searchBar.Text);
                        }
                    }

            }
            catch (Exception ex)
            {
                // Rethrows with the original stack, so failures reach whatever raised
                // SearchButtonPressed.
                throw;
            }
        }

        /// <summary>
        /// The whole body is queued on the main thread, so this method returns before any of it
        /// runs. The surrounding catch sees only failures in queuing the work, not exceptions
        /// inside the lambda.
        /// </summary>
        public void LoadSavedSearchDetails()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {

                    // The email is read when the queued work runs, not when this method is called.
                    string email = CrossSettings.Current.GetValueOrDefault("HomeEmailAddress", string.Empty);


                    using (var webClient = new WebClient())
                    {
                        webClient.DownloadStringCompleted += (s, e) =>
                        {
                            if (e.Cancelled == false && e.Error == null)
                            {
                                JArray jsonResult = JArray.Parse(e.Result);
                            var finalresult = jsonResult.Select(y => new
                                {
                                    SearchId = y["SearchId"].ToString(),
                                    CustomerId = y["CustomerId"].ToString(),
                                    P_City = y["P_City"].ToString(),
                                    P_Type = y["P_Type"].ToString(),
                                    P_Bed = y["P_Bed"].ToString(),
                                    P_Bath = y["P_Bath"].ToString(),
                                    P_MinPrice = y["P_MinPrice"].ToString(),
                                    P_MaxPrice = y["P_MaxPrice"].ToString(),
                                    Advance_Search = y["Advance_Search"].ToString(),
                                    CreatedOn = y["CreatedOn"].ToString(),
                                    Listing_Mail = y["Listing_Mail"].ToString(),

                                }).Select(x => new SavedSearchDetails()
                                {
                                    SearchId = x.SearchId,
                                    CustomerId = x.CustomerId,
                                    P_City = x.P_City,
                                    P_Bath = x.P_Bath,
                                    P_Type = x.P_Type,
                                    P_Bed = x.P_Bed,
                                    P_MaxPrice = x.P_MaxPrice,
                                    P_MinPrice = x.P_MinPrice,
                                    Advance_Search = x.Advance_Search,
                                    CreatedOn = x.CreatedOn,
                                    Listing_Mail = x.Listing_Mail

                                });

                            this.lstsavedSearch.ItemsSource = finalresult;
                            this.lstsavedSearch.SelectedItem = null;
                        }
                        };

                    // Requests every saved search for the email, without the SearchName filter the
                    // search button adds.
                    var finalUrl = AppConstant.ServerAPIName + "ViewSavedSearch.php?email_id=" + Uri.EscapeDataString(email);
                    if (NetworkOperations.IsNetworkAvailable())
                    {
                        webClient.DownloadStringAsync(new Uri(finalUrl));
                    }
                       
                    }
                    // The 200 ms wait and the two-second fade to full opacity start as soon as the
                    // request is sent. They do not wait for the rows to arrive, so the fade can
                    // finish before or after the list fills.
                    await Task.Delay(200);
                    await this.lstsavedSearch.FadeTo(1, 2000);
                });
            }
            catch (Exception ex)
            {

            }

        }
    }
}
