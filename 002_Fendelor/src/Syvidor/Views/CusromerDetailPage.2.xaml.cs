/*
 * Loads one customer's detail record from a web API and shows it on a Xamarin.Forms page.
 * OnAppearing2 takes the customer id from the current view model, fetches and parses the JSON
 * reply, and turns its arrays into model lists. It then installs a new view model holding those
 * lists. The Load helpers read that view model and copy single values into labels, so they depend
 * on BindingContext having been replaced first. The constructor gives labelListsDetails a cell
 * template of colour swatches, and any failure during loading hides the progress dialog and shows
 * a toast.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Helpers;
using Fendelor.Model;
using Fendelor.ViewModels;
using Syvidor.Model;
using Microcharts;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    public partial class CusromerDetailPage : ContentPage
    {
        public CusromerDetailPage()
        {
            InitializeComponent();
            // The template is assigned after InitializeComponent because labelListsDetails is only
            // set once the XAML has loaded.
            labelListsDetails.ItemTemplate = CreateLabelItemTemplate();
        }

        /// <summary>
        /// Each cell built by this template is a 35 by 35 square whose background colour is bound
        /// to the item's colorcode property; no Source is set on the image here, so only that
        /// background shows.
        /// </summary>
        DataTemplate CreateLabelItemTemplate()
        {
            // The factory runs for each cell the list creates, so every row gets its own controls
            // and binding.
            return new DataTemplate(() =>
            {
                var colorImage = new Image
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    Aspect = Aspect.AspectFill
                };
                colorImage.SetBinding(VisualElement.BackgroundColorProperty, "colorcode");

                // The negative top margin of 15 pulls the swatch upward inside its 35-high stack.
                var colorContent = new ContentView
                {
                    Margin = new Thickness(10, -15, 0, 0),
                    Content = colorImage
                };

                var layout = new StackLayout
                {
                    HeightRequest = 35,
                    WidthRequest = 35
                };
                layout.Children.Add(colorContent);
                return new ViewCell { View = layout };
            });
        }

        /// <summary>
        /// async void means callers cannot await this or observe its failures; every error ends in
        /// the catch, which hides the dialog and tells the user.
        /// </summary>
        protected async void OnAppearing2()
        {
            // The dialog is created before the try so that both the success path and the catch can
            // hide it.
            IProgressDialog progressDialog = Helper.CCProgress();
            try
            {
                AccessHausAPIs api = new AccessHausAPIs();
                string finalUrl = string.Empty;
                // The cast expects the current BindingContext to be a CusromerDetailViewModel
                // carrying the id; a null or different context throws into the catch.
                var ViewModel = (CusromerDetailViewModel)BindingContext;

                // The id is appended to the base URL with no separator added, so a base ending in
                // a slash and id 42 give that base followed directly by 42.
                finalUrl = AppConstants.CustomerDetailsUrl + ViewModel.CustomerId;
                var cusDetailResponse = await api.GetCustomerById(new CusDetailsArgs(), finalUrl);

                // JObject.Parse throws on a reply that is not a JSON object, which also ends in
                // the catch.
                var convertedResponse = JObject.Parse(cusDetailResponse);

                // TryGetValue leaves the token null when a key is absent; every later Select on
                // these tokens then throws, and the catch below reports it.
                convertedResponse.TryGetValue("customerRemainderList", out JToken remaindercount);
                convertedResponse.TryGetValue("CustomerLeadList", out JToken listCountList);
                convertedResponse.TryGetValue("customerStatus", out JToken customerstatusList);
                convertedResponse.TryGetValue("customerNoteList", out JToken notes);
                convertedResponse.TryGetValue("customerSearch", out JToken searchDetailedList);
                convertedResponse.TryGetValue("customerSavedLogin", out JToken loginCount);
                convertedResponse.TryGetValue("customerSavedSearchProp", out JToken propSearchList);

                // Keys are read with the JSON indexer, so a key missing from any element gives
                // null and its ToString throws; the second Select copies each object field by
                // field into a fresh PropertySavedSearchDetail.
                var customerProperty = propSearchList.Select(x => new PropertySavedSearchDetail
                {
                    SearchId = x["SearchId"].ToString(),
                    CustomerId = x["CustomerId"].ToString(),
                    P_City = x["P_City"].ToString(),
                    P_Type = x["P_Type"].ToString(),
                    P_Bed = x["P_Bed"].ToString(),
                    P_Bath = x["P_Bath"].ToString(),
                    P_MinPrice = x["P_MinPrice"].ToString(),
                    P_MaxPrice = x["P_MaxPrice"].ToString(),
                    Advance_Search = x["Advance_Search"].ToString(),
                    CreatedOn = x["CreatedOn"].ToString(),
                    Listing_Mail = x["Listing_Mail"].ToString()

                }).Select(u => new PropertySavedSearchDetail()
                {
                    SearchId = u.SearchId,
                    CustomerId = u.CustomerId,
                    P_City = u.P_City,
                    P_Type = u.P_Type,
                    P_Bath = u.P_Bath,
                    P_Bed = u.P_Bed,
                    P_MaxPrice = u.P_MaxPrice,
                    P_MinPrice = u.P_MinPrice,
                    Advance_Search = u.Advance_Search,
                    CreatedOn = u.CreatedOn,
                    Listing_Mail = u.Listing_Mail,
                }).ToList();

                // Only the first element's login_count is used below, so an empty
                // customerSavedLogin array makes index 0 throw into the catch.
                var loginStatus = loginCount.Select(k => new
                {
                    loginStatusCount = k["login_count"].ToString(),
                }).Select(x => new LeadsCountDetails()
                {

                    login_count = x.loginStatusCount,

                }).ToList();

                var loginCountText = loginStatus[0].login_count;
                if (loginCountText != null)
                {
                    leadsLogincount.Text = loginCountText;
                }
                else
                {
                    leadsLogincount.Text = "0";
                }

                // The JSON key RemTime is the one that fills RemTimeInterval; the other four
                // fields keep their JSON names.
                var remainderlist = remaindercount.Select(r => new
                {
                    RemType = r["RemType"].ToString(),
                    RemTypeName = r["RemTypeName"].ToString(),
                    RemDetails = r["RemDetails"].ToString(),
                    RemDateTime = r["RemDateTime"].ToString(),
                    RemTimeInterval = r["RemTime"].ToString(),

                }).Select(q => new ListRemainderDetails()
                {

                    RemTypeName = q.RemTypeName,
                    RemType = q.RemType,
                    RemDetails = q.RemDetails,
                    RemDateTime = q.RemDateTime,
                    RemTimeInterval = q.RemTimeInterval,

                }).ToList();


                // This list becomes ListNotes on the new view model, and LoadNotesCount displays
                // its count.
                var customernotesList = notes.Select(y => new
                {
                    Notes = y["Notes"].ToString(),
                    NoteDate = y["NoteDate"].ToString(),
                    NoteTime = y["NoteTime"].ToString(),
                    NoteCategory = y["NoteCategory"].ToString(),

                }).Select(p => new NotestListDetails()
                {
                    Notes = p.Notes,
                    NoteDate = p.NoteDate,
                    NoteTime = p.NoteTime,
                    NoteCategory = p.NoteCategory,



                }).ToList();

                // leadstatusId must be present because it is read, but only the status name
                // reaches CustomerStatusDetails; note the JSON key is leadStatusName with a
                // lower-case first letter.
                var customerstatus = customerstatusList.Select(y => new
                {
                    LeadStatusName = y["leadStatusName"].ToString(),
                    Id = y["leadstatusId"].ToString()

                }).Select(q => new CustomerStatusDetails()
                {
                    LeadStatusName = q.LeadStatusName,
                }).ToList();



                // Each search row keeps its four fld_ fields and becomes cSearchList on the new
                // view model.
                var customerSearch = searchDetailedList.Select(k => new
                {
                    fld_address_details = k["fld_address_details"].ToString(),
                    fld_building_type = k["fld_building_type"].ToString(),
                    fld_building_detail = k["fld_building_detail"].ToString(),
                    fld_price = k["fld_price"].ToString(),

                }).Select(n => new SearchListDetails()
                {
                    fld_address_details = n.fld_address_details,
                    fld_building_type = n.fld_building_type,
                    fld_building_detail = n.fld_building_detail,
                    fld_price = n.fld_price
                }).ToList();

                // The lead rows supply the contact fields; LoadDetails, LoadViewCount,
                // LoadCreateDate and the name label all read only the first row.
                var listCount = listCountList.Select(m => new
                {
                    FirstName = m["FirstName"].ToString(),
                    LastName = m["LastName"].ToString(),
                    CustomerId = m["CustomerId"].ToString(),
                    Address = m["Address"].ToString(),
                    PhoneNo = m["PhoneNo"].ToString(),
                    EmailID = m["EmailID"].ToString(),
                    view_count = m["view_count"].ToString(),
                    reg_date = m["reg_date"].ToString(),
                    reg_datetime = m["reg_datetime"].ToString(),
                    web_site = m["web_site"].ToString(),
                    Notes = m["Notes"].ToString()

                }).Select(n => new LeadListDetails()
                {
                    CustomerId = n.CustomerId,
                    FirstName = n.FirstName,
                    LastName = n.LastName,
                    view_count = n.view_count,
                    PhoneNo = n.PhoneNo,
                    EmailID = n.EmailID,
                    Address = n.Address,
                    reg_date = n.reg_date,
                    Notes = n.Notes,
                    reg_datetime = n.reg_datetime,
                    web_site = n.web_site

                }).ToList();



                // A new view model replaces the one read above, so the id is copied across
                // explicitly; properties not listed here take the new object's defaults rather
                // than the earlier view model's values.
                BindingContext = new CusromerDetailViewModel
                {
                    list = listCount,
                    CustomerId = ViewModel.CustomerId,
                    cusStatusList = customerstatus,
                    ListNotes = customernotesList,

                    cSearchList = customerSearch

                };
                // These calls must come after the BindingContext assignment because each one casts
                // BindingContext and reads the lists just stored there.
                LoadDetails();
                LoadStatus();
                LoadNotesCount();
                LoadReaminderCount();
                LoadViewCount();
                LoadCreateDate();
                // LoadTypeDetails returns a completed task, so this await continues immediately.
                await LoadTypeDetails();
                // Index 0 assumes the lead list is non-empty; an empty list throws into the catch
                // below.
                txtCustomer.Text = listCount[0].FirstName + " " + listCount[0].LastName;

                // The dialog is hidden only after every label has been filled, so the user does
                // not see a half-loaded page.
                progressDialog.Hide();
            }
            catch (Exception ex)
            {
                // The exception is not inspected; every failure gives the same generic toast.
                progressDialog.Hide();
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }

        /// <summary>
        /// Shows the phone, address, e-mail, registration date and website of the first lead row
        /// of the view model.
        /// </summary>
        private void LoadDetails()
        {
            // When called from OnAppearing2, an empty lead list makes index 0 throw and the
            // failure ends in that method's catch.
            var viewModel = (CusromerDetailViewModel)BindingContext;
            customerPhoneNo.Text = viewModel.list[0].PhoneNo;
            customerAddress.Text = viewModel.list[0].Address;
            customerEmail.Text = viewModel.list[0].EmailID;
            reg_date_count.Text = viewModel.list[0].reg_date;
            website.Text = viewModel.list[0].web_site;
        }

        private void LoadStatus()
        {
            var viewModel = (CusromerDetailViewModel)BindingContext;
            // Only the first status is shown; an empty status list throws at index 0 in the same
            // way.
            statusLead.Text = viewModel.cusStatusList[0].LeadStatusName;
        }

        private void LoadNotesCount()
        {
            var viewModel = (CusromerDetailViewModel)BindingContext;
            // Shows the number of notes, so three notes give "3" and none give "0".
            notesCounts.Text = viewModel.ListNotes.Count.ToString();
        }

        private void LoadReaminderCount()
        {
            // The displayed value comes from listRmaindCount and is converted with ToString,
            // rather than being read from the view model built in OnAppearing2.
            remainderCount.Text = listRmaindCount.ToString();
        }

        private void LoadViewCount()
        {
            var viewModel = (CusromerDetailViewModel)BindingContext;
            // view_count is already a string taken from the JSON, so it is shown without
            // formatting.
            txtViewCount.Text = viewModel.list[0].view_count;
        }

        private void LoadCreateDate()
        {
            var viewModel = (CusromerDetailViewModel)BindingContext;
            // This label uses reg_datetime, while LoadDetails shows reg_date from the same first
            // lead row.
            reg_date_create.Text = viewModel.list[0].reg_datetime;
        }

        /// <summary>
        /// This page has no element for the lead's type details, so there is nothing to show and
        /// the task completes at once.
        /// </summary>
        private System.Threading.Tasks.Task LoadTypeDetails()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
