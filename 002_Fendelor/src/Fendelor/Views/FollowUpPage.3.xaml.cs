/*
 * Loads the signed-in agent's recent leads from the server, turns each into a list item, and shows
 * only those with status "2", switching between the lead list and the empty-records view. Loading
 * starts when OnAppearing_3 calls leadsLits. That method shows a loading dialog, requests the lead
 * URL only when a connection exists, parses the JSON and hides the dialog on every path. The
 * fields toDay and reg_date are both set from the response's CurrentDate before any duration text
 * is built. Two other methods send GET requests through RestAPIWrapper, passing this page: one for
 * a tag filter URL and one for any URL given, behind a loading dialog.
 */
using System;
using System.Collections.Generic;
using Fendelor.CellPages;
using Fendelor.Model;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using Acr.UserDialogs;

namespace Fendelor.Views
{
    public partial class FollowUpPage : ContentPage
    {
        /// <summary>
        /// Declared async void, so callers cannot await it or see its exceptions; the catch below
        /// hides the dialog on any failure, including JSON or date parsing.
        /// </summary>
        public async void leadsLits()
        {
          
            IProgressDialog progressDialog = UserDialogs.Instance.Loading();
            progressDialog.Show();
            // The user id appears twice, once directly after the base lead URL and once as the
            // agent_id query value, with GetCreduserLead's text between them.
            var url = Helpers.Constants.GetLeadUrl + Preferences.useridPref + Functions.GetCreduserLead() + "&agent_id=" + Preferences.useridPref;
            try
            {
                // With no connection nothing is requested and the dialog shown above is hidden.
                if (CrossConnectivity.Current.IsConnected)
                {
                    var convertRespnse = await Functions.GetResponse(url);
                    var Response = convertRespnse;

                    JObject jArr = JObject.Parse(Response);
                    var jarr = jArr["data"];
                    var k = jarr["recent_lead"];
                    toDay = jArr.Value<string>("CurrentDate");

                    // The check compares the serialized JSON text, so an empty recent_lead object
                    // means no leads and leads to the empty-records view.
                    if (k.ToString() != "{}")
                    {
                        var jCount = k.Children();
                        string id = jCount.Last().Path;
                        var xyz = jarr["recent_lead"][id];

                        // reg_date stands in for leads whose reg_datetime is the all-zero
                        // placeholder, which would fail to parse; such leads come out as 0 days, 0
                        // hours, 0 minutes ago.
                        reg_date = jArr.Value<string>("CurrentDate");

                        var item1 = jarr["recent_lead"].Select(x =>
                        {
                            string first = x["FirstName"].ToString();
                            string last = x["LastName"].ToString();
                            string customerID = x["CustomerId"].ToString();
                            string view_count = x["view_count"].ToString();
                            string address = x["Address"].ToString();
                            // LeadType "1", "2" and "3" pick a buyer, seller or combined icon, and
                            // any other value gives an empty string. The "File: " prefix is
                            // stripped from the image source's text to keep the plain path.
                            string leadtypeIcon = x["LeadType"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "")
                                : x["LeadType"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "")
                                : x["LeadType"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "")
                                : "";

                            string save_count = x["save_count"].ToString();
                            string favcount = x["favcount"].ToString();
                            string helpcount = x["helpcount"].ToString();
                            string Leadsourcename = x["Leadsourcename"].ToString();
                            string fld_price = x["fld_price"].ToString();
                            // The gap from toDay back to the registration time is rebuilt from its
                            // TotalDays, then split into whole parts. For example, a gap of 1.5
                            // days gives "1 days, 12 hours, 0 minutes ago". A future date gives
                            // negative parts.
                            string duration = string.Format(
                                   "{0} days, {1} hours, {2} minutes ago", 
                                   TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(((x["reg_datetime"].ToString() == "0000-00-00 00:00:00") ? reg_date : x["reg_datetime"]))).TotalDays).Days, 
                                   TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(((x["reg_datetime"].ToString() == "0000-00-00 00:00:00") ? reg_date : x["reg_datetime"]))).TotalDays).Hours, 
                                   TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(((x["reg_datetime"].ToString() == "0000-00-00 00:00:00") ? reg_date : x["reg_datetime"]))).TotalDays).Minutes);

                            // Online status becomes a colour value: "Offline" maps to a blue hex
                            // code, "Online" to Green, and anything else to an empty string.
                            string On_Off_message = x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "";

                            string StatusId = x["LeadStatusId"].ToString();
                            return new
                            {
                                FirstName = first,
                                LastName = last,
                                CustomerId = customerID,
                                view_count = view_count,
                                Address = address,
                                LeadType = leadtypeIcon,
                                save_count = save_count,
                                favcount = favcount,
                                helpcount = helpcount,
                                Leadsourcename = Leadsourcename,
                                fld_price = fld_price,
                                Duration = duration,
                                On_Off_message = On_Off_message,
                                LeadStatusId = StatusId,
                            };
                        });

                        // Both Select calls are deferred. Mapping and date parsing only run when
                        // the List below enumerates them, and that still happens inside the try.
                        var convertedToModel = item1.Select(x => new LeadsDetailss()
                        {
                            CustomerId = x.CustomerId,
                            FirstName = x.FirstName,
                            LastName = x.LastName,
                            view_count = x.view_count,
                            Address = x.Address,
                            LeadType = x.LeadType,
                            save_count = x.save_count,
                            favcount = x.favcount,
                            helpcount = x.helpcount,
                            Leadsourcename = x.Leadsourcename,
                            fld_price = x.fld_price,
                            Duration = x.Duration,
                            On_Off_message = x.On_Off_message,
                            LeadStatusId=x.LeadStatusId,
                        });

                        // Only leads with LeadStatusId "2" are kept. If none match, an empty list
                        // is still shown and ZeroRecord stays hidden.
                        lstleads.ItemsSource = new List<LeadsDetailss>(convertedToModel.Where(x=>x.LeadStatusId=="2"));
                        ZeroRecord.IsVisible = false;
                        lstleads.IsVisible = true;

                        progressDialog.Hide();
                    }
                    else
                    {
                        progressDialog.Hide();
                        // The list is hidden here and shown again by the branch above.
                        lstleads.IsVisible = false;
                        ZeroRecord.IsVisible = true;
                    }
                }
                else progressDialog.Hide();

            }
            catch (Exception e)
            {
                progressDialog.Hide();
            }
        }


        /// <summary>
        /// Offline, an alert is shown instead of a request. The request is not awaited, so this
        /// method returns before the response comes back.
        /// </summary>
        void FollowUpTagsList()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    var url = Helpers.Constants.TagLeadFilter + Preferences.IncludeOnlyUserServer + "&agent_id=" + Preferences.useridPref;
                    RestAPIWrapper.GetRequest(url, this);
                }
                else DisplayAlert("Alert", Helpers.ConstantString.CheckInternet, "Ok");
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Awaits the request so the dialog stays up until it finishes, and hides it whether the
        /// request succeeds or throws.
        /// </summary>
        private async void BuyerResponse(string url)
        {
            IProgressDialog progressDialog = UserDialogs.Instance.Loading();
            progressDialog.Show();

            try
            {
                await RestAPIWrapper.GetRequest(url, this);

                progressDialog.Hide();
            }
            catch (Exception e)
            {
                progressDialog.Hide();
            }
        }


        protected void OnAppearing_3()
        {
            base.OnAppearing();

            // leadsLits is async void and runs without being awaited, so this returns while the
            // leads are still loading.
            leadsLits();
        }

    }
}
