namespace Fendelor.Models
{
    /// <summary>
    /// What the save-search popup is told: whether the search is to be kept as a favourite.
    /// </summary>
    public class IsSavePopUpObject
    {
        public bool isFav { get; set; }
    }
}
