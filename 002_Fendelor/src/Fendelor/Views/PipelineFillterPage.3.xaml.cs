/*
 * Turns lead records from JSON into display rows for this page: ToLeadRow reads each field as text
 * and derives an icon path, an elapsed-time label and a status colour, ToLeadsDetails copies a row
 * into the LeadsDetailss type, and HasSelectedStatus keeps leads whose status matches the page's
 * statusID field. The conversion reads the class fields toDay and reg_date, so these must hold
 * parseable date text first.
 */
using System;
using Fendelor.Model;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Fendelor.Views
{
    public partial class PipelineFillterPage : ContentPage
    {

        /// <summary>
        /// Every key must be present, because a missing one makes the JToken indexer return null
        /// and the ToString call throw. LeadType 1, 2 or 3 becomes a drawable path with the "File:
        /// " prefix of the ImageSource text removed, and any other value becomes empty.
        /// </summary>
        private LeadRow ToLeadRow(JToken x)
        {
            // Duration is toDay minus the registration time, with reg_date used when the record
            // holds the all-zero placeholder. For example, 2.55 days splits into "2 days, 13
            // hours, 12 minutes ago". On_Off_message becomes a colour: Offline is #004b8d, Online
            // is Green, and anything else is empty.
            return new LeadRow
            {
                FirstName = x["FirstName"].ToString(),
                LastName = x["LastName"].ToString(),
                CustomerId = x["CustomerId"].ToString(),
                view_count = x["view_count"].ToString(),
                Address = x["Address"].ToString(),
                LeadType = x["LeadType"].ToString() == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "") : x["LeadType"].ToString() == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "") : x["LeadType"].ToString() == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "") : "",
                save_count = x["save_count"].ToString(),
                favcount = x["favcount"].ToString(),
                helpcount = x["helpcount"].ToString(),
                Leadsourcename = x["Leadsourcename"].ToString(),
                fld_price = x["fld_price"].ToString(),
                reg_datetime = x["reg_datetime"].ToString(),
                Duration = string.Format("{0} days, {1} hours, {2} minutes ago",
                    TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? (JToken)reg_date : x["reg_datetime"])).TotalDays).Days,
                    TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? (JToken)reg_date : x["reg_datetime"])).TotalDays).Hours,
                    TimeSpan.FromDays(Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime(x["reg_datetime"].ToString() == "0000-00-00 00:00:00" ? (JToken)reg_date : x["reg_datetime"])).TotalDays).Minutes),
                On_Off_message = x["On_Off_message"].ToString() == "Offline" ? "#004b8d" : x["On_Off_message"].ToString() == "Online" ? "Green" : "",
                LeadStatusId = x["LeadStatusId"].ToString()
            };
        }

        /// <summary>
        /// Copies field for field but leaves out reg_datetime, so only the derived Duration carries
        /// the timing.
        /// </summary>
        private static LeadsDetailss ToLeadsDetails(LeadRow x)
        {
            return new LeadsDetailss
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
            };
        }

        /// <summary>
        /// Uses plain string equality, so an id that differs only in whitespace or case does not
        /// match.
        /// </summary>
        private bool HasSelectedStatus(LeadsDetailss lead)
        {
            return lead.LeadStatusId == statusID;
        }

        /// <summary>
        /// Holds one converted record, each value kept as the text read from the JSON.
        /// </summary>
        private sealed class LeadRow
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string CustomerId { get; set; }
            public string view_count { get; set; }
            public string Address { get; set; }
            public string LeadType { get; set; }
            public string save_count { get; set; }
            public string favcount { get; set; }
            public string helpcount { get; set; }
            public string Leadsourcename { get; set; }
            public string fld_price { get; set; }
            public string reg_datetime { get; set; }
            public string Duration { get; set; }
            public string On_Off_message { get; set; }
            public string LeadStatusId { get; set; }
        }

    }
}
