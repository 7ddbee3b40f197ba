namespace Syvidor.Model
{
    /// <summary>
    /// The leadsDetailsUpdate reply; status 1 means the lead was updated.
    /// </summary>
    public class UpdateUserDetails
    {
        public int status { get; set; }
    }
}
