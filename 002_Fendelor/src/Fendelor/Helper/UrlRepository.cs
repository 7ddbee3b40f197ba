/*
 * Builds the request URLs the app sends to the Buyer API. Each public method takes the ids and
 * field values for one endpoint and returns a path with a query string, and sends no request
 * itself. Methods that start from a literal "Buyer/..." string return a relative path with no
 * host. Of these, only BuyerLogin, SendResetPasswordMail, AddActivity, AddNewBuyer,
 * UpdateClaimedLead and UploadActivity encode their values; the rest append them as passed.
 * Methods built on ApiUrl return an absolute URL and pass each argument through Escape. The class
 * keeps no state, so its methods can be called in any order on any instance.
 */
using System;

namespace Fendelor.Helper
{
    public class UrlRepository
    {
        public string BuyerLogin(string Email, string Password)
        {
            return "Buyer/Account/Login?Email=" + Uri.EscapeDataString(Email ?? string.Empty) + "&Password=" + Uri.EscapeDataString(Password ?? string.Empty);
        }

        /// <summary>
        /// Uses the same inline encoding as BuyerLogin, so a null email yields a path ending in
        /// "Email=".
        /// </summary>
        public string SendResetPasswordMail(string Email)
        {
            return "Buyer/Account/SendResetMailUrl?Email=" + Uri.EscapeDataString(Email ?? string.Empty);
        }


        /// <summary>
        /// Appends apikey and Userid exactly as given. C# concatenation turns a null into an empty
        /// string, so two nulls give "apikey=&amp;userId=".
        /// </summary>
        public string GetAllCustomerList(string apikey,string Userid)
        {
            return "Buyer/USER/GetUserBuyers?apikey=" + apikey + "&userId=" + Userid;
        }

        /// <summary>
        /// Takes trackID before Userid, but the query puts userId last. DeleteCustomer,
        /// UpdateCustomer and logdetail take Userid before trackID, so the argument order differs
        /// between these otherwise similar builders.
        /// </summary>
        public string GetCustomerDetail(string apikey, string trackID, string Userid)
        {
            return "Buyer/USER/GetBuyerDetailsApi?apikey=" + apikey + "&trackId=" + trackID + "&userId=" + Userid; ;
        }


        public string DeleteCustomer(string apikey, string Userid, string trackID)
        {
            return "Buyer/USER/DeleteBuyer?apikey=" + apikey + "&userId=" + Userid + "&trackId=" + trackID;
        }

        public string UpdateCustomer(string apikey, string Userid, string trackID)
        {
            return "Buyer/USER/UpdateBuyer?apikey=" + apikey + "&userId=" + Userid + "&trackId=" + trackID;
        }

        public string logdetail(string apikey, string Userid, string trackID)
        {
            return "Buyer/USER/ViewLog?apikey=" + apikey + "&userId=" + Userid + "&trackId=" + trackID;
        }

        /// <summary>
        /// The two dates are inserted as the text the caller supplies. No date formatting or
        /// encoding happens here.
        /// </summary>
        public string ReleaseList(string apikey, string Userid, string fromdate, string todate)
        {
            return "Buyer/USER/ViewReleaseList?apikey=" + apikey + "&userId=" + Userid + "&fromDate="+ fromdate + "&toDate="+ todate;
        }
        /// <summary>
        /// EditUrl, UpdateBuyerUrl and UpdateCustomer build the same three-key query. They differ
        /// only in the endpoint: EditBuyerDetailsApi, UpdateBuyerDetailsApi and UpdateBuyer.
        /// </summary>
        public string EditUrl(string apikey,string userid, string trackid)
        {
           return "Buyer/USER/EditBuyerDetailsApi?apikey=" + apikey + "&userId=" + userid + "&trackId=" + trackid;
        }

        public string UpdateBuyerUrl(string apikey, string userid, string trackid)
        {
            return "Buyer/USER/UpdateBuyerDetailsApi?apikey=" + apikey + "&userId=" + userid + "&trackId=" + trackid;
        }

        public string AddBuyer(string apikey, string Userid)
        {
            return "Buyer/USER/AddNewBuyer?apikey=" + apikey + "&userId=" + Userid;
        }
       
        public string AddProfileUrl(string apikey,string Userid)
        {
            return "Buyer/USER/UpdateProfilePicture?apikey=" + apikey + "&userId=" + Userid;

        }

        /// <summary>
        /// Returns an absolute URL for GetLogs with period fixed to All. The literal "All" skips
        /// Escape because it has no reserved characters. filteractivitycategory targets the same
        /// endpoint by a relative path and narrows it by dates and LogCatId instead of a period.
        /// </summary>
        public string GetActivityFeedList(string apikey, string Userid)
        {

            return ApiUrl("GetLogs") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(Userid) + "&period=" + "All";

        }

        /// <summary>
        /// Lists the log categories. GetActivityTypeClaim and GetActivityTypeUnClaim below send the
        /// same query to the claimed and unclaimed upload variants of this endpoint.
        /// </summary>
        public string GetActivityType(string apikey, string Userid)
        {

            return "Buyer/USER/GetLogCategories?apikey=" + apikey + "&userId=" + Userid;

        }


        public string GetActivityTypeClaim(string apikey, string Userid)
        {

            return "Buyer/USER/GetLogCategoriesForUploadClaimed?apikey=" + apikey + "&userId=" + Userid;

        }


        public string GetActivityTypeUnClaim(string apikey, string Userid)
        {

            return "Buyer/USER/GetLogCategoriesForUploadUnClaimed?apikey=" + apikey + "&userId=" + Userid;

        }


        /// <summary>
        /// Encodes every value. A comment such as "Call back &amp; confirm" therefore reaches the
        /// server as Call%20back%20%26%20confirm, instead of being cut off at the ampersand into a
        /// stray parameter.
        /// </summary>
        public string AddActivity(string apikey, string Userid, string TrackId, string categoryid, string comment)
        {
            return "Buyer/USER/AddLog?apikey=" + Escape(apikey) + "&userId=" + Escape(Userid) + "&trackId=" + Escape(TrackId) + "&LogCatId=" + Escape(categoryid) + "&Comments=" + Escape(comment);
        }
        
        /// <summary>
        /// Returns exactly the same string as GetActivityType for the same arguments.
        /// </summary>
        public string filteractivity(string apikey, string Userid)
        {
            
            return "Buyer/USER/GetLogCategories?apikey=" + apikey + "&userId=" + Userid;
        }


        /// <summary>
        /// Values go in unencoded. The query keys follow the argument order: apikey, userId,
        /// fromDate, toDate, LogCatId.
        /// </summary>
        public string filteractivitycategory(string apikey ,string userId,string fromDate,string toDate,string LogCatId)
        {

            return "Buyer/USER/GetLogs?apikey="+apikey+ "&userId="+userId+ "&fromDate="+fromDate+"&toDate="+toDate+ "&LogCatId="+LogCatId;
        }

        /// <summary>
        /// Arguments run apikey, customerId, userId, while the query lists userId before
        /// customerId. ActivityFeedListIndivdualCustomer passes the customer id second and the user
        /// id third, which matches this signature.
        /// </summary>
        public string GetActivityFeedListIndividual(string apikey, string customerId, string userId)
        {
            return ApiUrl("GetCustomerLogs") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId) + "&period=" + "All";
        }

        /// <summary>
        /// Same GetCustomerLogs endpoint as GetActivityFeedListIndividual, filtered by dates and
        /// category instead of a period. It is relative and unencoded, with customerId appended
        /// last.
        /// </summary>
        public string filteractivitycategoryIndivdual(string apikey, string userId,string customerId, string fromDate, string toDate, string LogCatId)
        {

            return "Buyer/USER/GetCustomerLogs?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromDate + "&toDate=" + toDate + "&LogCatId=" + LogCatId+ "&customerId=" + customerId;
        }



        /// <summary>
        /// Each field is encoded, so names and addresses with spaces, commas or ampersands stay
        /// inside their own parameter. The longitde argument is sent under the key longitude.
        /// Coordinates are strings, so their number format is whatever text the caller supplies.
        /// </summary>
        public string AddNewBuyer(string apikey, string Userid,string firstName,string lastname,string phno,string email,string address,string latitude,string longitde)
        {
            return "Buyer/USER/AddNewBuyerApi?apikey=" + Escape(apikey) + "&userId=" + Escape(Userid)+
                "&firstName="+ Escape(firstName)+
                "&lastName="+ Escape(lastname)+
                "&phoneNum="+ Escape(phno)+
                "&emailAdd="+Escape(email)+
                "&address="+Escape(address)+
                "&latitude="+Escape(latitude)+
                "&longitude="+Escape(longitde);
        }



        public string UploadList(string apikey,string userId,string period)
        {
            return "Buyer/USER/GetUploadList?apikey="+apikey+"&userId="+userId+"&period="+period;
        }

        /// <summary>
        /// Same GetUploadList endpoint as UploadList, but it selects by fromDate and toDate rather
        /// than by period.
        /// </summary>
        public string FilterUploadListUrl(string apikey, string userId, string fromdate, string todate)
        {
            return "Buyer/USER/GetUploadList?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromdate + "&toDate="+ todate;
        }



        /// <summary>
        /// Fetches one claimed lead by trackId from ViewClaimedLead. GetClaimList reads the plural
        /// ViewClaimedLeads endpoint for the whole list.
        /// </summary>
        public string GetClaimDetail(string apikey, string Userid, string trackID)
        {
            return "Buyer/USER/ViewClaimedLead?apikey=" + apikey + "&userId=" + Userid + "&trackId=" + trackID;
        }

        /// <summary>
        /// Uses the same field keys and encoding as AddNewBuyer, but goes to UpdateClaimedLead and
        /// adds trackId to address an existing lead.
        /// </summary>
        public string UpdateClaimedLead(string apikey, string userid, string trackid, string fname, string lname, string phnum, string email, string address, string latitude, string longitude)
        {
            return "Buyer/USER/UpdateClaimedLead?apikey=" + Escape(apikey) + "&userId=" + Escape(userid) + "&trackId=" + Escape(trackid)
                + "&firstName="+ Escape(fname)+
                "&lastName="+Escape(lname)+
                "&phoneNum="+ Escape(phnum)+
                "&emailAdd="+Escape(email)+
                "&address="+Escape(address)+
                "&latitude="+Escape(latitude)+
                "&longitude="+Escape(longitude);
        }




        public string GetClaimList(string apikey,string Userid)
        {
            return "Buyer/USER/ViewClaimedLeads?apikey=" + apikey + "&userId=" + Userid;
        }

        /// <summary>
        /// Filters GetCustomerLogsForClaimed by trackId. GetActivityClaimFeedListIndividual calls
        /// the same endpoint keyed by customerId, so the two builders identify the customer under
        /// different query names.
        /// </summary>
        public string filteractivitycategoryIndivdual_UploadClaimed(string apikey, string userId, string trackId, string fromDate, string toDate, string LogCatId)
        {

            return "Buyer/USER/GetCustomerLogsForClaimed?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromDate + "&toDate=" + toDate + "&LogCatId=" + LogCatId + "&trackId=" + trackId;
        }

        /// <summary>
        /// The unclaimed counterpart of the method above. It is keyed by trackId, while
        /// GetActivityUnClaimFeedListIndividual sends customerId to the same endpoint.
        /// </summary>
        public string filteractivitycategoryIndivdual_UploadUnClaimed(string apikey, string userId, string trackId, string fromDate, string toDate, string LogCatId)
        {

            return "Buyer/USER/GetCustomerLogsForUploadUnClaimed?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromDate + "&toDate=" + toDate + "&LogCatId=" + LogCatId + "&trackId=" + trackId;
        }


        /// <summary>
        /// Encodes all seven values. A time string such as 10:30 AM is sent as 10%3A30%20AM. Its
        /// keys logCatId and comments start lowercase, unlike the LogCatId and Comments keys that
        /// AddActivity sends.
        /// </summary>
        public string UploadActivity(string apikey, string userId, string trackId, string logCatId, string comments, string startTime, string endTime)
        {
            return "Buyer/USER/UploadNewLog?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&trackId=" + Escape(trackId) + "&logCatId=" + Escape(logCatId) + "&comments=" + Escape(comments) + "&startTime=" + Escape(startTime) + "&endTime=" + Escape(endTime);
        }


        public string GetActivityClaimFeedListIndividual(string apikey, string customerId, string userId)
        {
            return "Buyer/USER/GetCustomerLogsForClaimed?apikey=" + apikey + "&userId=" + userId + "&customerId=" + customerId + "&period=" + "All";
        }


        public string GetActivityUnClaimFeedListIndividual(string apikey, string customerId, string userId)
        {
            return "Buyer/USER/GetCustomerLogsForUploadUnClaimed?apikey=" + apikey + "&userId=" + userId + "&customerId=" + customerId + "&period=" + "All";
        }


        public string uploadCustomer(string apikey,string userId,string trackId)
        {
            return "Buyer/USER/ConvertClaimedFeedBackUrl?apikey=" + apikey + "&userId=" + userId + "&trackId=" + trackId;
        }

        /// <summary>
        /// archiveCustomer, unarchive and uploadCustomer take the same three arguments and differ
        /// only in the endpoint name.
        /// </summary>
        public string archiveCustomer(string apikey, string userId, string trackId)
        {
            return "Buyer/USER/ArchiveUploadedFeedBackUrl?apikey=" + apikey + "&userId=" + userId + "&trackId=" + trackId;
        }

        public string unarchive(string apikey, string userId, string trackId)
        {
            return "Buyer/USER/UnarchiveUploadedFeedBackUrl?apikey=" + apikey + "&userId=" + userId + "&trackId=" + trackId;
        }

        /// <summary>
        /// Appends a fixed page path directly to url with no separator. A base ending in a slash,
        /// such as X/, gives X/QuickStart_Page12/27145878/MobileApp/BuyerIndex.html; without the
        /// slash the two parts run together.
        /// </summary>
        public string GetFeatures(string url)
        {
            return url + "QuickStart_Page12/27145878/MobileApp/BuyerIndex.html";
        }
    
        /// <summary>
        /// The calls of this app go to the Fendelor API named by Constants.CONNECT_URL.
        /// </summary>
        private static string ApiUrl(string method)
        {
            // Creates a new Constants on each call to read CONNECT_URL, then appends Buyer/USER/
            // and the method name without adding a separator. CONNECT_URL therefore has to end in
            // a slash. Every caller in this class passes a string literal as the method name,
            // which is inserted unencoded.
            return new Constants().CONNECT_URL + "Buyer/USER/" + method;
        }

        /// <summary>
        /// A null becomes an empty value instead of reaching Uri.EscapeDataString. Anything outside
        /// the unreserved characters is percent-encoded as UTF-8, so "a b&amp;c" becomes a%20b%26c
        /// and "é" becomes %C3%A9.
        /// </summary>
        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        /// <summary>
        /// The only ApiUrl-based builder that adds no query string.
        /// </summary>
        public string ValidationUrl()
        {
            return ApiUrl("ValidationUrl");
        }

        /// <summary>
        /// Any colon in the token is turned into %3A by Escape, so the whole token stays one query
        /// value.
        /// </summary>
        public string fcmIDStored(string apikey, string userId, string fcmToken)
        {
            return ApiUrl("fcmIDStored") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&fcmToken=" + Escape(fcmToken);
        }

        public string GetDashboard(string apikey, string userId)
        {
            return ApiUrl("GetDashboard") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string moreDetails(string apikey, string userId)
        {
            return ApiUrl("moreDetails") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string feedbackSubmit(string apikey, string userId, string feedback)
        {
            return ApiUrl("feedbackSubmit") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&feedback=" + Escape(feedback);
        }

        public string GetLeadsList(string apikey, string userId)
        {
            return ApiUrl("GetLeadsList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string agentList(string apikey, string userId)
        {
            return ApiUrl("agentList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string leads_details(string apikey, string userId, string customerId)
        {
            return ApiUrl("leads_details") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId);
        }

        /// <summary>
        /// Unlike its neighbours, this query carries no userId; the lead is addressed by customerId
        /// alone. updatedOn is sent as the caller formats it.
        /// </summary>
        public string StatusUpdated(string apikey, string customerId, string statusId, string updatedOn)
        {
            return ApiUrl("StatusUpdated") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId) + "&statusId=" + Escape(statusId) + "&updatedOn=" + Escape(updatedOn);
        }

        public string attemptCallDetailsupdated(string apikey, string userId, string customerId)
        {
            return ApiUrl("attemptCallDetailsupdated") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId);
        }

        /// <summary>
        /// userId comes last in both the argument list and the query. The message is encoded, so a
        /// line break in it travels as %0A.
        /// </summary>
        public string SMSsent(string apikey, string customerId, string mobileNo, string message, string userId)
        {
            return ApiUrl("SMSsent") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId) + "&mobileNo=" + Escape(mobileNo) + "&message=" + Escape(message) + "&userId=" + Escape(userId);
        }

        public string leadsDetailsUpdate(string apikey, string customerId, string firstName, string lastName, string phoneNo, string emailId)
        {
            return ApiUrl("leadsDetailsUpdate") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId) + "&firstName=" + Escape(firstName) + "&lastName=" + Escape(lastName) + "&phoneNo=" + Escape(phoneNo) + "&emailId=" + Escape(emailId);
        }

        public string labelListDisplay(string apikey, string userId, string customerId)
        {
            return ApiUrl("labelListDisplay") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId);
        }

        /// <summary>
        /// labelIds is a single string, so several ids travel in whatever joined form the caller
        /// builds. A comma separator, for example, arrives as %2C.
        /// </summary>
        public string updateCustomerLabel(string apikey, string labelIds, string customerId)
        {
            return ApiUrl("updateCustomerLabel") + "?apikey=" + Escape(apikey) + "&labelIds=" + Escape(labelIds) + "&customerId=" + Escape(customerId);
        }

        /// <summary>
        /// brokerIds follows the same single-string rule as labelIds above.
        /// </summary>
        public string reAssignLeads(string apikey, string customerId, string brokerIds)
        {
            return ApiUrl("reAssignLeads") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId) + "&brokerIds=" + Escape(brokerIds);
        }

        public string addNotedata(string apikey, string userId, string customerId, string notes, string noteDate, string noteTime, string noteCategory, string brokerIds)
        {
            return ApiUrl("addNotedata") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId) + "&notes=" + Escape(notes) + "&noteDate=" + Escape(noteDate) + "&noteTime=" + Escape(noteTime) + "&noteCategory=" + Escape(noteCategory) + "&brokerIds=" + Escape(brokerIds);
        }

        /// <summary>
        /// Builds the same query as addNotedata plus customerNoteId, which identifies the note to
        /// change.
        /// </summary>
        public string addNotedataUpdate(string apikey, string userId, string customerId, string notes, string noteDate, string noteTime, string noteCategory, string brokerIds, string customerNoteId)
        {
            return ApiUrl("addNotedataUpdate") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId) + "&notes=" + Escape(notes) + "&noteDate=" + Escape(noteDate) + "&noteTime=" + Escape(noteTime) + "&noteCategory=" + Escape(noteCategory) + "&brokerIds=" + Escape(brokerIds) + "&customerNoteId=" + Escape(customerNoteId);
        }

        public string LeadIndivdualDetails(string apikey, string customerNoteId)
        {
            return ApiUrl("LeadIndivdualDetails") + "?apikey=" + Escape(apikey) + "&customerNoteId=" + Escape(customerNoteId);
        }

        /// <summary>
        /// All ten values, including the flag setAnytime and the interval, are strings. The caller
        /// decides their text form; this method only encodes them.
        /// </summary>
        public string addRemainderData(string apikey, string customerId, string userId, string remType, string remTypeName, string remDetails, string remDateTime, string agentId, string setAnytime, string interval)
        {
            return ApiUrl("addRemainderData") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId) + "&userId=" + Escape(userId) + "&remType=" + Escape(remType) + "&remTypeName=" + Escape(remTypeName) + "&remDetails=" + Escape(remDetails) + "&remDateTime=" + Escape(remDateTime) + "&agentId=" + Escape(agentId) + "&setAnytime=" + Escape(setAnytime) + "&interval=" + Escape(interval);
        }

        public string deleteRemiderDetails(string apikey, string reminderId)
        {
            return ApiUrl("deleteRemiderDetails") + "?apikey=" + Escape(apikey) + "&reminderId=" + Escape(reminderId);
        }

        public string agentReminderList(string apikey, string userId)
        {
            return ApiUrl("agentReminderList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string reminderListAgent(string apikey, string userId, string date)
        {
            return ApiUrl("reminderListAgent") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&date=" + Escape(date);
        }

        public string eventStored(string apikey, string customerId, string userId, string name, string location, string description, string startDate, string endDate)
        {
            return ApiUrl("eventStored") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId) + "&userId=" + Escape(userId) + "&name=" + Escape(name) + "&location=" + Escape(location) + "&description=" + Escape(description) + "&startDate=" + Escape(startDate) + "&endDate=" + Escape(endDate);
        }

        public string newFilteroptionDetails(string apikey, string leadType, string userId)
        {
            return ApiUrl("newFilteroptionDetails") + "?apikey=" + Escape(apikey) + "&leadType=" + Escape(leadType) + "&userId=" + Escape(userId);
        }

        public string domainList(string apikey, string userId)
        {
            return ApiUrl("domainList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        /// <summary>
        /// Differs from domainList only by letter case, in both the method name and the endpoint,
        /// and adds a domain filter. C# treats the two names as separate methods.
        /// </summary>
        public string DomainList(string apikey, string userId, string domain)
        {
            return ApiUrl("DomainList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&domain=" + Escape(domain);
        }

        public string LeadsListDisplay(string apikey, string labelId, string userId)
        {
            return ApiUrl("LeadsListDisplay") + "?apikey=" + Escape(apikey) + "&labelId=" + Escape(labelId) + "&userId=" + Escape(userId);
        }

        public string onlineuserList(string apikey, string userId)
        {
            return ApiUrl("onlineuserList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string monthlywiseGraphData(string apikey, string userId)
        {
            return ApiUrl("monthlywiseGraphData") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string leadWiseGraphData(string apikey, string userId, string fromDate, string toDate)
        {
            return ApiUrl("leadWiseGraphData") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&fromDate=" + Escape(fromDate) + "&toDate=" + Escape(toDate);
        }

        /// <summary>
        /// savedPropertiesList and viewPropertityList take the same arguments and are keyed by
        /// customerId, with no userId.
        /// </summary>
        public string savedPropertiesList(string apikey, string customerId)
        {
            return ApiUrl("savedPropertiesList") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId);
        }

        public string viewPropertityList(string apikey, string customerId)
        {
            return ApiUrl("viewPropertityList") + "?apikey=" + Escape(apikey) + "&customerId=" + Escape(customerId);
        }

        public string inboxList(string apikey, string userId)
        {
            return ApiUrl("inboxList") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        public string inboxDetails(string apikey, string userId, string uid)
        {
            return ApiUrl("inboxDetails") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&uid=" + Escape(uid);
        }

        public string emailPassword(string apikey, string userId)
        {
            return ApiUrl("emailPassword") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId);
        }

        /// <summary>
        /// Adds customerId to tie the mail to a lead. emailUnknownCustomerNew and composeMail take
        /// the same arguments without it and differ only in the endpoint.
        /// </summary>
        public string emailSentNew(string apikey, string userId, string customerId, string to, string subject, string message)
        {
            return ApiUrl("emailSentNew") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&customerId=" + Escape(customerId) + "&to=" + Escape(to) + "&subject=" + Escape(subject) + "&message=" + Escape(message);
        }

        public string emailUnknownCustomerNew(string apikey, string userId, string to, string subject, string message)
        {
            return ApiUrl("emailUnknownCustomerNew") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&to=" + Escape(to) + "&subject=" + Escape(subject) + "&message=" + Escape(message);
        }

        public string composeMail(string apikey, string userId, string to, string subject, string message)
        {
            return ApiUrl("composeMail") + "?apikey=" + Escape(apikey) + "&userId=" + Escape(userId) + "&to=" + Escape(to) + "&subject=" + Escape(subject) + "&message=" + Escape(message);
        }
    }
}
