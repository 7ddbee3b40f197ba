namespace Fendelor.Helpers
{
    /// <summary>
    /// Addresses on the Fendelor API for the pages that build their own lead URLs.
    /// </summary>
    public static class Constants
    {
        public static string GetLeadUrl
        {
            get { return new Fendelor.Helper.Constants().CONNECT_URL + "Buyer/USER/GetLeadsList?userId="; }
        }

        public static string TagLeadFilter
        {
            get { return new Fendelor.Helper.Constants().CONNECT_URL + "Buyer/USER/LeadsListDisplay?labelId="; }
        }
    }
}
