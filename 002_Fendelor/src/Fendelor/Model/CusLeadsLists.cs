/*
 * Full lead record from the leads list reply, one instance per customer. Nearly every field is
 * text, and identity, contact, agents, event flags and counts arrive as the server sends them. The
 * one computed member is reg_datetime, which turns the stored registration time into an
 * elapsed-time phrase when read. LeadType beside it maps the numbered keys of the lead type
 * object.
 */
using System;
using Newtonsoft.Json;
namespace Fendelor.Model
{
    public class CusLeadsLists


    {
        public string brokerageName { get; set; }

        public string brokerId { get; set; }

        public string CustomerId { get; set; }

        public string LeadtypeID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PhoneNo { get; set; }

        public string EmailID { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string LeadsourceMId { get; set; }

        public string AgentID { get; set; }

        public string PartnerID { get; set; }

        public string ListingAgentID { get; set; }

        public string LabelID { get; set; }

        /// <summary>
        /// Raw registration time text; reg_datetime's setter writes here and its getter parses it.
        /// </summary>
        public string _reg_datetime { get; set; }

        /// <summary>
        /// The getter converts _reg_datetime with Convert.ToDateTime under the current culture,
        /// subtracts it from DateTime.Now and formats the days, hours and minutes parts. For a time
        /// two days, three hours and five minutes ago it returns "2 days, 3 hours, 5 minutes ago".
        /// A null value converts to DateTime.MinValue and gives a very large day count, and text
        /// that does not parse throws FormatException.
        /// </summary>
        public string reg_datetime
        {
            get
            {
                string reg_date = string.Format("{0} days, {1} hours, {2} minutes ago",
          TimeSpan.FromDays(DateTime.Now.Subtract(Convert.ToDateTime(Convert.ToDateTime(this._reg_datetime))).TotalDays).Days,
          TimeSpan.FromDays(DateTime.Now.Subtract(Convert.ToDateTime(Convert.ToDateTime(this._reg_datetime))).TotalDays).Hours,
          TimeSpan.FromDays(DateTime.Now.Subtract(Convert.ToDateTime(Convert.ToDateTime(this._reg_datetime))).TotalDays).Minutes);
                return reg_date;
            }
            // Stores the text unchanged; reading the property back gives the phrase, not this
            // value, so serializing the object writes the phrase.
            set
            {
                _reg_datetime = value;
            }
        }

        public string web_site { get; set; }

        public string ImagePath { get; set; }

        public string Agent1 { get; set; }

        public string Agent2 { get; set; }

        public string Agent3 { get; set; }

        public string Delete { get; set; }

        public string Password { get; set; }

        public string ProfilePhoto { get; set; }

        public string EmailEvent { get; set; }

        public string TextEvent { get; set; }

        public string PropertyEvent { get; set; }

        public string FavoriteEvent { get; set; }

        public string Budget { get; set; }

        public string view_count { get; set; }

        public string save_count { get; set; }

        public string LeadStatusId { get; set; }

        public string leadStatusName { get; set; }

        public string answer { get; set; }


        /// <summary>
        /// Typed as object, so the price keeps whatever JSON type the server sends.
        /// </summary>
        public object fld_price { get; set; }

        public string domainName { get; set; }

        public string Notes { get; set; }

        public string LeadType { get; set; }

        public string favcount { get; set; }

        public string helpcount { get; set; }

        public string Leadsourcename { get; set; }

        public string tripcount { get; set; }

        /// <summary>
        /// Untyped, so any customer log shape is kept as it arrives.
        /// </summary>
        public object customerlog { get; set; }

        public string _On_Off_message { get; set; }

        public string On_Off_status { get; set; }

    }
    /// <summary>
    /// Maps the numbered keys of the lead_type object; LeadsLists.lead_type uses this shape.
    /// </summary>
    public class LeadType
    {
        /// <summary>
        /// The lead type names under the JSON keys "1", "2" and "3".
        /// </summary>
        [JsonProperty("1")]
        public string __invalid_name__1 { get; set; }

        [JsonProperty("2")]
        public string __invalid_name__2 { get; set; }

        [JsonProperty("3")]
        public string __invalid_name__3 { get; set; }
    }
}
