namespace Fendelor.Model
{
    /// <summary>
    /// The lead itself, as the "data" part of the leads_details reply that CusromerDetailPage reads.
    /// </summary>
    public class AboutLeadResponse
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string Reg_date { get; set; }
        public string LastTouchDate { get; set; }
        public string Created { get; set; }
        public string Channel { get; set; }
        public string Count { get; set; }
    }
}
