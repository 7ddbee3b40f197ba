/*
 * Persists the signed-in user's first and last name, key, user id and company id in the platform
 * key-value settings store through Plugin.Settings, so they survive an app restart. Each property
 * reads with GetValueOrDefault under its own fixed key and writes with AddOrUpdateValue, and a key
 * never written reads back as an empty string. termListGetData is a plain static list held in
 * memory only, never written to the settings store.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;
using Fendelor.Model;

namespace Fendelor.Helper
{
    public static class SaveSettings
    {
        private static readonly string UNameDefault = string.Empty;
        /// <summary>
        /// Store keys; renaming one leaves values saved under the old key unreachable, so the
        /// property reads the empty default again.
        /// </summary>
        private const string UName = "uname";
        private static readonly string LNameDefault = string.Empty;
        private const string LName = "lname";

        private static readonly string SidD = string.Empty;

        private const string Sid = "sid";
        /// <summary>
        /// Default for USER_ID when the "userid" key is missing, not a stored user id.
        /// </summary>
        private static readonly string userId = string.Empty;

        private const string UserId = "userid";
        private const string CompanyId = "companyid";

        /// <summary>
        /// Expression-bodied, so each property access goes to CrossSettings.Current rather than a
        /// cached instance.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string FirstName
        {
            get { return AppSettings.GetValueOrDefault(UName, UNameDefault); }
            set { AppSettings.AddOrUpdateValue(UName, value); }
        }
        public static string LastName
        {
            get { return AppSettings.GetValueOrDefault(LName, LNameDefault); }
            set { AppSettings.AddOrUpdateValue(LName, value); }
        }
        public static string API_KEY
        {
            // The key is saved under "sid", not under a name matching the property.
            get { return AppSettings.GetValueOrDefault(Sid, SidD); }
            set { AppSettings.AddOrUpdateValue(Sid, value); }
        }

        public static string USER_ID
        {
            get { return AppSettings.GetValueOrDefault(UserId, userId); }
            set { AppSettings.AddOrUpdateValue(UserId, value); }
        }
    
        /// <summary>
        /// The agent's company, the key of the activity feed reply.
        /// </summary>
        public static string COMPANY_ID
        {
            get { return AppSettings.GetValueOrDefault(CompanyId, string.Empty); }
            set { AppSettings.AddOrUpdateValue(CompanyId, value); }
        }

        /// <summary>
        /// The label terms a lead's label ids are matched against; nothing fills it, so it stays
        /// empty.
        /// </summary>
        public static List<TermsListData2> termListGetData = new List<TermsListData2>();
    }
}
