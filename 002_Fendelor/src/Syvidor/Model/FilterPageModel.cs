/*
 * Pairs a group name with a category ID and category name, all strings.
 */
namespace Syvidor.Model
{
    public class FilterPageModel
    {
        public string groupName { get; set; }
        public string CategoryID { get; set; }
        public string categoryName { get; set; }
    }
}
