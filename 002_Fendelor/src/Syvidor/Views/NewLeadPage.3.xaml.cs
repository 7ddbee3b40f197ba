/*
 * Turns JSON lead and label records into the models this page displays. ToLeadRow reads each lead
 * field from a JToken and converts three of them: the numeric lead type becomes an image file
 * path, the online flag becomes a color, and the registration time becomes an elapsed-time string
 * measured from the page's toDay value. ToLeadsDetails then copies that immutable LeadRow into a
 * LeadsDetailss model. Labels take the same two-step path through LabelRow to LabelList. IsNewLead
 * selects details whose status id is "1".
 */
using Newtonsoft.Json.Linq;
using System;
using Xamarin.Forms;

namespace Syvidor.Views
{
    public partial class NewLeadPage : ContentPage
    {
        /// <summary>
        /// Every field is read with an indexer and then ToString, so the record must contain each
        /// key. On a JObject a missing key yields null, and the ToString call then throws.
        /// </summary>
        private LeadRow ToLeadRow(JToken x)
        {
            string FirstName = x["FirstName"].ToString();
            string LastName = x["LastName"].ToString();
            string CustomerId = x["CustomerId"].ToString();
            string view_count = x["view_count"].ToString();
            string Address = x["Address"].ToString();

            // Codes "1", "2" and "3" choose the buyer, seller and buyer_seller images, and any
            // other code gives an empty string. The Replace strips the "File: " prefix from the
            // image source's text, leaving just the path.
            string LeadType =
                   x["LeadType"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "") :
                   x["LeadType"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "") :
                   x["LeadType"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "") : "";

            string save_count = x["save_count"].ToString();
            string favcount = x["favcount"].ToString();
            string helpcount = x["helpcount"].ToString();
            string Leadsourcename = x["Leadsourcename"].ToString();
            string fld_price = x["fld_price"].ToString();
            // The all-zero "0000-00-00 00:00:00" timestamp is swapped for reg_date before parsing.
            // The difference is computed once for each component. For example, toDay 10 Mar 12:00
            // minus 8 Mar 09:30 is 2.1458 days, which gives "2 days, 2 hours, 30 minutes ago". A
            // registration later than toDay produces negative numbers.
            string Duration =
                string.Format("{0} days, {1} hours, {2} minutes ago",
                (TimeSpan.FromDays((Convert.ToDateTime(toDay)).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ?
                reg_date
                : x["reg_datetime"])).TotalDays)).Days,
                (TimeSpan.FromDays((Convert.ToDateTime(toDay)).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).TotalDays)).Hours,
                (TimeSpan.FromDays((Convert.ToDateTime(toDay)).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"])).TotalDays)).Minutes);

            // Despite its name, this field holds a color: "Offline" maps to the hex blue, "Online"
            // to "Green", and anything else to an empty string.
            string On_Off_message = x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "";
            string LeadStatusId = x["LeadStatusId"].ToString();


            return new LeadRow(FirstName, LastName, CustomerId, view_count, Address, LeadType, save_count, favcount, helpcount, Leadsourcename, fld_price, Duration, On_Off_message, LeadStatusId);
        }

        /// <summary>
        /// Copies each value as is, with no conversion, so the formatting done in ToLeadRow carries
        /// through unchanged.
        /// </summary>
        private static Fendelor.Model.LeadsDetailss ToLeadsDetails(LeadRow x)
        {
            return new Fendelor.Model.LeadsDetailss()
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
                LeadStatusId = x.LeadStatusId,
            };
        }

        /// <summary>
        /// Reads the four label keys in the order the LabelRow constructor expects.
        /// </summary>
        private static LabelRow ToLabelRow(JToken m)
        {
            return new LabelRow(m["labelId"].ToString(), m["labelName"].ToString(), m["colorCode"].ToString(), m["userId"].ToString());
        }

        private static Syvidor.Model.LabelList ToLabelList(LabelRow m)
        {
            return new Syvidor.Model.LabelList()
            {
                labelId = m.labelId,
                labelName = m.labelName,
                colorCode = m.colorCode,
                userId = m.userId
            };
        }

        /// <summary>
        /// An exact string comparison, so a status of " 1" or "01" does not count as new.
        /// </summary>
        private static bool IsNewLead(Fendelor.Model.LeadsDetailss P)
        {
            return P.LeadStatusId == "1";
        }

        /// <summary>
        /// An immutable carrier between the JSON parsing and the model. Its property names mirror
        /// LeadsDetailss so the copy in ToLeadsDetails stays one-to-one.
        /// </summary>
        private sealed class LeadRow
        {
            /// <summary>
            /// All fourteen parameters are strings, so a swapped argument in ToLeadRow's call still
            /// compiles and silently fills the wrong column.
            /// </summary>
            public LeadRow(string firstName, string lastName, string customerId, string viewCount, string address, string leadType, string saveCount, string favCount, string helpCount, string leadSourceName, string price, string duration, string onOffMessage, string leadStatusId)
            {
                FirstName = firstName;
                LastName = lastName;
                CustomerId = customerId;
                view_count = viewCount;
                Address = address;
                LeadType = leadType;
                save_count = saveCount;
                favcount = favCount;
                helpcount = helpCount;
                Leadsourcename = leadSourceName;
                fld_price = price;
                Duration = duration;
                On_Off_message = onOffMessage;
                LeadStatusId = leadStatusId;
            }

            public string FirstName { get; }
            public string LastName { get; }
            public string CustomerId { get; }
            public string view_count { get; }
            public string Address { get; }
            public string LeadType { get; }
            public string save_count { get; }
            public string favcount { get; }
            public string helpcount { get; }
            public string Leadsourcename { get; }
            public string fld_price { get; }
            public string Duration { get; }
            public string On_Off_message { get; }
            public string LeadStatusId { get; }
        }

        /// <summary>
        /// The label counterpart of LeadRow, filled by ToLabelRow and read by ToLabelList.
        /// </summary>
        private sealed class LabelRow
        {
            public LabelRow(string labelId, string labelName, string colorCode, string userId)
            {
                this.labelId = labelId;
                this.labelName = labelName;
                this.colorCode = colorCode;
                this.userId = userId;
            }

            public string labelId { get; }
            public string labelName { get; }
            public string colorCode { get; }
            public string userId { get; }
        }
    }
}
