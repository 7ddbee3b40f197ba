/*
 * Describes one lead label with its name, color code and a user id.
 */
namespace Syvidor.Model
{
    public class LeadLabelList
    {
        public string labelId { get; set; }
        public string labelName { get; set; }
        public string colorCode { get; set; }
        public string userId { get; set; }
    }
}
