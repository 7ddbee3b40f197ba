/*
 * Holds a label's ID, name, color code and owning user ID, all strings.
 */
namespace Syvidor.Model
{
    public class LabelList
    {
        public string labelId { get; set; }
        public string labelName { get; set; }
        public string colorCode { get; set; }
        public string userId { get; set; }
    }
}
