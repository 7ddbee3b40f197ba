namespace Fendelor.Models
{
    /// <summary>
    /// One property of the property lists, known by its id.
    /// </summary>
    public class PropertyModel
    {
        public string property_Id { get; set; }
    }
}
