using System;

namespace Fendelor.Helper
{
    public class UrlRepository
    {
        public string BuyerLogin(string Email, string Password)
        {
            return "Buyer/Account/Login?Email=" + Uri.EscapeDataString(Email ?? string.Empty) + "&Password=" + Uri.EscapeDataString(Password ?? string.Empty);
        }

        public string SendResetPasswordMail(string Email)
        {
            return "Buyer/Account/SendResetMailUrl?Email=" + Uri.EscapeDataString(Email ?? string.Empty);
        }


        public string GetAllCustomerList(string apikey,string Userid)
        {
            return "Buyer/USER/GetUserBuyers?apikey=" + apikey + "&userId=" + Userid;
        }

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

        public string ReleaseList(string apikey, string Userid, string fromdate, string todate)
        {
            return "Buyer/USER/ViewReleaseList?apikey=" + apikey + "&userId=" + Userid + "&fromDate="+ fromdate + "&toDate="+ todate;
        }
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

        public string GetActivityFeedList(string apikey, string Userid)
        {

            return "Buyer/USER/GetLogs?apikey=" + apikey + "&userId=" + Userid + "&period=" + "All";

        }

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


        public string AddActivity(string apikey, string Userid, string TrackId, string categoryid, string comment)
        {
            return "Buyer/USER/AddLog?apikey=" + apikey + "&userId=" + Userid + "&trackId=" + TrackId + "&LogCatId=" + categoryid + "&Comments=" + comment;
        }
        
        public string filteractivity(string apikey, string Userid)
        {
            
            return "Buyer/USER/GetLogCategories?apikey=" + apikey + "&userId=" + Userid;
        }


        public string filteractivitycategory(string apikey ,string userId,string fromDate,string toDate,string LogCatId)
        {

            return "Buyer/USER/GetLogs?apikey="+apikey+ "&userId="+userId+ "&fromDate="+fromDate+"&toDate="+toDate+ "&LogCatId="+LogCatId;
        }

        public string GetActivityFeedListIndividual(string apikey, string customerId, string userId)
        {
            return "Buyer/USER/GetCustomerLogs?apikey=" + apikey + "&userId=" + userId + "&customerId=" + customerId + "&period=" + "All";
        }

        public string filteractivitycategoryIndivdual(string apikey, string userId,string customerId, string fromDate, string toDate, string LogCatId)
        {

            return "Buyer/USER/GetCustomerLogs?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromDate + "&toDate=" + toDate + "&LogCatId=" + LogCatId+ "&customerId=" + customerId;
        }



        public string AddNewBuyer(string apikey, string Userid,string firstName,string lastname,string phno,string email,string address,string latitude,string longitde)
        {
            return "Buyer/USER/AddNewBuyerApi?apikey=" + apikey + "&userId=" + Userid+
                "&firstName="+ firstName+
                "&lastName="+ lastname+
                "&phoneNum="+ phno+
                "&emailAdd="+email+
                "&address="+address+
                "&latitude="+latitude+
                "&longitude="+longitde;
        }



        public string UploadList(string apikey,string userId,string period)
        {
            return "Buyer/USER/GetUploadList?apikey="+apikey+"&userId="+userId+"&period="+period;
        }

        public string FilterUploadListUrl(string apikey, string userId, string fromdate, string todate)
        {
            return "Buyer/USER/GetUploadList?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromdate + "&toDate="+ todate;
        }



        public string GetClaimDetail(string apikey, string Userid, string trackID)
        {
            return "Buyer/USER/ViewClaimedLead?apikey=" + apikey + "&userId=" + Userid + "&trackId=" + trackID;
        }

        public string UpdateClaimedLead(string apikey, string userid, string trackid, string fname, string lname, string phnum, string email, string address, string latitude, string longitude)
        {
            return "Buyer/USER/UpdateClaimedLead?apikey=" + apikey + "&userId=" + userid + "&trackId=" + trackid
                + "&firstName="+ fname+
                "&lastName="+lname+
                "&phoneNum="+ phnum+
                "&emailAdd="+email+
                "&address="+address+
                "&latitude="+latitude+
                "&longitude="+longitude;
        }




        public string GetClaimList(string apikey,string Userid)
        {
            return "Buyer/USER/ViewClaimedLeads?apikey=" + apikey + "&userId=" + Userid;
        }

        public string filteractivitycategoryIndivdual_UploadClaimed(string apikey, string userId, string trackId, string fromDate, string toDate, string LogCatId)
        {

            return "Buyer/USER/GetCustomerLogsForClaimed?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromDate + "&toDate=" + toDate + "&LogCatId=" + LogCatId + "&trackId=" + trackId;
        }

        public string filteractivitycategoryIndivdual_UploadUnClaimed(string apikey, string userId, string trackId, string fromDate, string toDate, string LogCatId)
        {

            return "Buyer/USER/GetCustomerLogsForUploadUnClaimed?apikey=" + apikey + "&userId=" + userId + "&fromDate=" + fromDate + "&toDate=" + toDate + "&LogCatId=" + LogCatId + "&trackId=" + trackId;
        }


        public string UploadActivity(string apikey, string userId, string trackId, string logCatId, string comments, string startTime, string endTime)
        {
            return "Buyer/USER/UploadNewLog?apikey=" + apikey + "&userId=" + userId + "&trackId=" + trackId + "&logCatId=" + logCatId + "&comments=" + comments + "&startTime=" + startTime + "&endTime=" + endTime;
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

        public string archiveCustomer(string apikey, string userId, string trackId)
        {
            return "Buyer/USER/ArchiveUploadedFeedBackUrl?apikey=" + apikey + "&userId=" + userId + "&trackId=" + trackId;
        }

        public string unarchive(string apikey, string userId, string trackId)
        {
            return "Buyer/USER/UnarchiveUploadedFeedBackUrl?apikey=" + apikey + "&userId=" + userId + "&trackId=" + trackId;
        }

        public string GetFeatures(string url)
        {
            return url + "QuickStart_Page12/27145878/MobileApp/BuyerIndex.html";
        }
    }
}
