/*
 * Turns one JSON lead record into a tuple of display strings for the filtered list page. Most
 * fields are copied as text, while the lead type becomes an image path, the online status becomes
 * a colour, and the registration time becomes an elapsed-time phrase measured against the class's
 * toDay value.
 */
using Newtonsoft.Json.Linq;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    public partial class FilltterListPage : ContentPage
    {
        private (string FirstName, string LastName, string CustomerId, string view_count, string Address
      , string LeadType, string save_count, string favcount, string helpcount, string Leadsourcename, string fld_price, string Duration, string On_Off_message, string LeadStatusId) ParseLead(JToken x)
        {
            var FirstName = x["FirstName"].ToString();
            var LastName = x["LastName"].ToString();
            var CustomerId = x["CustomerId"].ToString();
            var view_count = x["view_count"].ToString();
            var Address = x["Address"].ToString();
            // LeadtypeID 1, 2 and 3 map to the buyer, seller and buyer_seller image paths, with
            // the "File: " prefix stripped from the ImageSource text; any other id yields an empty
            // string.
            var LeadType = x["LeadtypeID"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "") : x["LeadtypeID"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "") : x["LeadtypeID"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "") : "";
            var save_count = x["save_count"].ToString();
            var favcount = x["favcount"].ToString();
            var helpcount = x["helpcount"].ToString();
            var Leadsourcename = x["Leadsourcename"].ToString();
            var fld_price = x["fld_price"].ToString();
            string duration = "{0} days, {1} hours, {2} minutes ago";
            DateTime now = Convert.ToDateTime(toDay);
            // A zeroed reg_datetime cannot be converted to a DateTime, so the class's reg_date is
            // used in its place.
            TimeSpan span = now.Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"]));
            span = TimeSpan.FromDays(span.TotalDays);
            var Days = span.Days;
            now = Convert.ToDateTime(toDay);
            span = now.Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"]));
            span = TimeSpan.FromDays(span.TotalDays);
            var Hours = span.Hours;
            now = Convert.ToDateTime(toDay);
            span = now.Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? reg_date : x["reg_datetime"]));
            span = TimeSpan.FromDays(span.TotalDays);
            // The same span feeds all three parts, so a span of 2 days, 5 hours and 30 minutes
            // gives "2 days, 5 hours, 30 minutes ago".
            var Duration = string.Format(duration, Days, Hours, span.Minutes);
            // "Offline" maps to a blue hex colour and "Online" to Green; any other status maps to
            // an empty string.
            var On_Off_message = x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "";
            var LeadStatusId = x["LeadStatusId"].ToString();
            return (FirstName, LastName, CustomerId, view_count, Address, LeadType
                , save_count, favcount, helpcount, Leadsourcename, fld_price, Duration, On_Off_message, LeadStatusId);
        }
    }
}
