/*
 * Loads the leads attached to one label from the server and shows them in the page's list. It
 * first sets the list's row height from the Rridth and Ritem fields, then shows a progress dialog
 * and posts the label and user details as a form request. The JSON reply is parsed on a background
 * task into LeadsDetailss objects. List, count and empty-state changes are sent back to the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using Fendelor.Helper;
using Fendelor.Model;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

using Fendelor.Connection;

namespace Syvidor.Views
{
    public partial class LabelWiseLeadsList : ContentPage
    {
        /// <summary>
        /// Row height divides the list width by this value, but only when it is non-zero and Ritem
        /// is at least 3.
        /// </summary>
        double Rridth;
        int Ritem;
        
        public async void GetLabelsLeadsList(string labelid, string fillter = "0", string sorton = "0")
        {
            // The non-zero check keeps the division from giving infinity, which Convert.ToInt32
            // cannot hold. With fewer than three items, or no Rridth, the fixed 145 height is
            // used.
            if (Rridth != 0 && Ritem >= 3)
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    // Example: a width of 360 and an Rridth of 2 give 180, so the row height is
                    // 156 on iOS. On other platforms it is 160.
                    lstLabelleads.RowHeight = Convert.ToInt32(((lstLabelleads.Width / (Rridth)))) - 24;
                }
                else
                {
                    var Height = lstLabelleads.Width / Rridth;
                    lstLabelleads.RowHeight = Convert.ToInt32(Height) - 20;
                }
            }
            else
            {
                lstLabelleads.RowHeight = 145;

            }
            IProgressDialog progressDialog;
            var config = new ProgressDialogConfig()
            .SetTitle("Loading...").SetMaskType(MaskType.Black);
            progressDialog = UserDialogs.Instance.Progress(config);
            progressDialog.Show();
            var finalUrl = "";

            finalUrl = GlobalVariableLeads.BASE_URL_ANDROID + GlobalVariableLeads.getLabelWiseLeadsList;

            HttpClient client = new HttpClient(GlobalVariableLeads.GetClientHandler());
            try
            {
                // The fillter and sorton parameters are not sent. Only the label id, the user id
                // and the organisation id from Settings go into the form body.
                var response = await client.PostAsync(finalUrl, new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("Type", "get_page_details"), new KeyValuePair<string, string>("LeadTags", labelid), new KeyValuePair<string, string>("CreatedUserId", Settings.UserId), new KeyValuePair<string, string>("OrganisationId", Settings.OrganisationId)}));

                var content = await response.Content.ReadAsStringAsync();


                // Parsing runs off the UI thread. Any control change inside must go through
                // BeginInvokeOnMainThread.
                await Task.Run(() =>
                {
                    // A reply that is not a JSON array throws here. The exception passes through
                    // the awaited task into the catch below.
                    JArray items = JArray.Parse(content);
                    int company = 0;
                    List<LeadsDetailss> data = new List<LeadsDetailss>();
                    if (items != null)
                    {
                    
                        // LeadType "1", "2" and "3" become image file paths, with the "File: "
                        // prefix taken out of the ImageSource text, and any other value becomes an
                        // empty string. On_Off_message becomes a colour: "Offline" gives
                        // "#004b8d", "Online" gives "Green", and anything else gives empty. A
                        // field missing from a token makes ToString throw, which also ends in the
                        // catch.
                        data = ((IEnumerable<JToken>)items).Select(x => new p<string, string, string, string, string, string, string, string, string, string, string, string, string, string, string>(x["FirstName"].ToString(), x["LastName"].ToString()
                      , x["CustomerId"].ToString(), x["view_count"].ToString(), x["Address"].ToString(), x["LeadType"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "")
                      : x["LeadType"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "")
                      : x["LeadType"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "")
                      : "", x["save_count"].ToString(), x["favcount"].ToString(), x["helpcount"].ToString(), x["Leadsourcename"].ToString(), x["fld_price"].ToString(),
                       x["reg_datetime"].ToString(), "134 days 2 hours 4 minutes ago",
                      x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "", x["LeadStatusId"].ToString()))
                      .Select(x => new LeadsDetailss()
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
                          LeadStatusId = x.LeadStatusId
                      }).ToList();
                        // The empty-state label is found by name, and only the UI thread changes
                        // its visibility.
                        var download = this.Content.FindByName<Label>("ZeroRecord");
                        company = data.Count;
                        if (company > 0)
                        {
                            if (download.IsVisible != false)
                            {
                                Device.BeginInvokeOnMainThread(() => download.IsVisible = false);
                            }
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(() => download.IsVisible = true);
                        }

                    }

                    Device.BeginInvokeOnMainThread(() =>

                    {
                        // The filter button shows the count on a second line, for example
                        // "All\r\n5". It shows 0 when nothing was parsed.
                        Fillter.Text = "All\r\n" + company;
                        this.lstLabelleads.ItemsSource = data;
                    });

                    // The progress dialog is hidden once parsing succeeds; if the request or JSON
                    // parse throws, the catch below hides it.
                    progressDialog.Hide();
                });
            }
            catch (Exception)
            {
                // Hides the dialog when the request or the parse fails, then shows a generic
                // toast. The list keeps whatever it showed before.
                progressDialog.Hide();
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }

        }
    }
}
