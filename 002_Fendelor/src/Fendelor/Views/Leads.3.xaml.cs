/*
 * Turns the JSON body held in _getreq into the lead list and the label picker for the Leads page.
 * GetData reads the "getLeadSummary" array and maps each entry to a LeadsDetailss row, shown in
 * lstleads. It also opens a customer detail page when a row is tapped. CallLabelListData reads the
 * "getLabelList" array, keeps only some labels and shows them on a modal Labels page. Both methods
 * parse the same shared _getreq field.
 */
using Akavache;
using Fendelor.Controls;
using Fendelor.Model;
using Syvidor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    public partial class Leads : ContentPage
    {
        /// <summary>
        /// The body GetData and CallLabelListData parse; nothing sets it, so its json stays null.
        /// </summary>
        private RequestResult _getreq = new RequestResult();
        /// <summary>
        /// Dialog service behind the alerts shown from the row selection handler.
        /// </summary>
        private Acr.UserDialogs.IUserDialogs _dialog = Acr.UserDialogs.UserDialogs.Instance;

        public async Task GetData()
        {
            var result = JObject.Parse(_getreq.json);

            // Timestamp at minute precision; every Duration is measured from this string after
            // parsing it back.
            toDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            // Fallback registration time for leads whose reg_datetime is "0000-00-00 00:00:00". It
            // keeps seconds while toDay drops them, so at 10:15:40 the gap is -40 seconds, and
            // that shows as "0 days, 0 hours, 0 minutes ago".
            reg_date = Convert.ToString(DateTime.Now);

            // The query is deferred, so the field reads run at ToList inside the try below, where
            // the empty catch silently swallows any parse error.
            var objCustomer1 =
            from x in result["getLeadSummary"]
            select new
            {
                // LeadType codes 1, 2 and 3 map to image paths, with the "File: " prefix stripped
                // from the source's string form; any other code gives "". On_Off_message becomes a
                // colour: "#004b8d" for Offline, "Green" for Online. Duration is toDay minus
                // reg_datetime, so a 2.5-day gap reads "2 days, 12 hours, 0 minutes ago".
                FirstName = x["FirstName"].ToString(),
                LastName = x["LastName"].ToString(),
                CustomerId = x["CustomerId"].ToString(),
                view_count = x["view_count"].ToString(),
                Address = x["Address"].ToString(),
                LeadType = x["LeadType"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "") :
                    x["LeadType"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "") :
                    x["LeadType"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "") : "",
                save_count = x["save_count"].ToString(),
                favcount = x["favcount"].ToString(),
                helpcount = x["helpcount"].ToString(),
                Leadsourcename = x["Leadsourcename"].ToString(),
                fld_price = x["fld_price"].ToString(),
                Duration = String.Format("{0} days, {1} hours, {2} minutes ago",
                    TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).TotalDays).Days,
                    TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).TotalDays).Hours,
                    TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).TotalDays).Minutes),
                On_Off_message = x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "",
                LeadStatusId = x["LeadStatusId"].ToString()
            };
            try
            {
                // Lets each row size to its content.
                lstleads.HasUnevenRows = true;
                // ToList fixes the parsed records; Select then builds the bound LeadsDetailss
                // objects as the list enumerates them.
                lstleads.ItemsSource = objCustomer1.ToList().Select(x =>
                    new LeadsDetailss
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
                    });
                lstleads.ItemSelected += async (sender, e) =>
                {
                    try
                    {
                        // Clearing the selection below raises ItemSelected again with null, which
                        // this check ignores.
                        if (e.SelectedItem == null)
                        {
                            return;
                        }

                        // Deselecting lets the same row be tapped again.
                        Device.BeginInvokeOnMainThread(() => { lstleads.SelectedItem = null; });

                        // Navigation needs a connection, so it stops here when offline.
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            await _dialog.AlertAsync("Alert Message", "There is no internet connection.Please check your internet connection.", "OK");
                            return;
                        }


                        // A selected item that is not a LeadsDetailss yields null here.
                        var item = e.SelectedItem as LeadsDetailss;
                        // The detail page is keyed by the lead's CustomerId string.
                        await Navigation.PushAsync(new Syvidor.Views.CusromerDetailPage(item.CustomerId));
                    }
                    catch (Exception ex)
                    {
                        // Any failure while handling the tap shows this generic alert; the
                        // exception itself is not shown.
                        await _dialog.AlertAsync("Alert Message", "Something Went Wrong \nWe are solving the problem.", "OK");
                    }
                };


            }
            catch
            {

            }
        }

        /// <summary>
        /// Keeps labels owned by the saved USER_ID or shared with userId "0", and drops those named
        /// "No Status" or "Pending".
        /// </summary>
        private async void CallLabelListData(string url)
        {
            var labels = JObject.Parse(_getreq.json);
            var objLabel =
                    from c in labels["getLabelList"]
                    where ((string)c["userId"] == Fendelor.Helper.SaveSettings.USER_ID || (string)c["userId"] == "0")
                    && (string)c["labelName"] != "No Status" && (string)c["labelName"] != "Pending"
                    select new { labelId = c["labelId"].ToString(), labelName = c["labelName"].ToString(), colorCode = c["colorCode"].ToString(), userId = c["userId"].ToString() };

            // The modal push is not awaited, so the method returns before the Labels page appears.
            Navigation.PushModalAsync(new Labels(objLabel.ToList().Select(m =>
                new LabelList
                {
                    labelId = m.labelId,
                    labelName = m.labelName,
                    colorCode = m.colorCode,
                    userId = m.userId
                })));
        }
    }
}
