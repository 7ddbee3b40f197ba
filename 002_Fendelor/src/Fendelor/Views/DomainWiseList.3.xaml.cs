/*
 * Turns one JSON lead record into a named tuple of display-ready strings for this page. Most
 * fields are copied as text. The lead type code becomes an image file path, the registration time
 * becomes an elapsed-time phrase measured against the class fields toDay and reg_date, and the
 * online status becomes a colour string.
 */
using System;
using Xamarin.Forms;
using Fendelor.Common;
using Fendelor.Model;
using Syvidor.Model;
using Acr.UserDialogs;
using Fendelor.Controls;
using SQLite;
using System.IO;
using Akavache;
using System.Reactive.Linq;
using Newtonsoft.Json.Linq;

namespace Fendelor.Views
{
    public partial class DomainWiseList : ContentPage
    {
        /// <summary>
        /// Every field is read by key and then converted with ToString, so a record missing any of
        /// these keys yields a null token and throws instead of returning a partial tuple.
        /// </summary>
        private (string FirstName, string LastName, string CustomerId, string view_count, string Address, string LeadType, string save_count, string favcount, string helpcount, string Leadsourcename, string fld_price, string Duration, string On_Off_message, string LeadStatusId) aou(JToken x)
        {
            // LeadType "1", "2" and "3" map to the buyer, seller and buyer_seller images, and any
            // other code gives "". The "0000-00-00 00:00:00" registration value is replaced by
            // reg_date. For example, a record registered 10 days, 3 hours and 5 minutes before
            // toDay gives "10 days, 3 hours, 5 minutes ago": the cast truncates TotalDays, while
            // Hours and Minutes are only the leftover components. "Offline" maps to "#004b8d",
            // "Online" to "Green", and anything else to "".
            return (
                                FirstName: x["FirstName"].ToString(),
                                LastName: x["LastName"].ToString(),
                                CustomerId: x["CustomerId"].ToString(),
                                view_count: x["view_count"].ToString(),
                                Address: x["Address"].ToString(),

                                LeadType: x["LeadType"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "") :
                                x["LeadType"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "") :
                                x["LeadType"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "") : "",

                                save_count: x["save_count"].ToString(),
                                favcount: x["favcount"].ToString(),
                                helpcount: x["helpcount"].ToString(),
                                Leadsourcename: x["Leadsourcename"].ToString(),
                                fld_price: x["fld_price"].ToString(),
                                Duration: string.Format("{0} days, {1} hours, {2} minutes ago", (int)System.Convert.ToDateTime(toDay).Subtract(System.Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).TotalDays, System.Convert.ToDateTime(toDay).Subtract(System.Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).Hours, System.Convert.ToDateTime(toDay).Subtract(System.Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).Minutes),
                                On_Off_message: x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "",
                                LeadStatusId: x["LeadStatusId"].ToString()
                            );
        }
    }
}
