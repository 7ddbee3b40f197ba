/*
 * Reminder row: text fields from the reply plus remindDate, a DateTime that stays
 * DateTime.MinValue when nothing sets it.
 */
using System;
using Fendelor.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fendelor.Model
{
    public class ListRemainderDetails
    {
        public string LeadRemId { get; set; }
        public string RemType { get; set; }
        public string RemDetails { get; set; }
        public string RemTypeName { get; set; }
        public string RemDateTime { get; set; }
        public DateTime remindDate { get; set; }
        public string RemTimeInterval { get; set; }
    }
}
