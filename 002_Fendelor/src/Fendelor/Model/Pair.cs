namespace Fendelor.Model
{
    /// <summary>
    /// One pipeline stage as a name and its state id.
    /// </summary>
    public class Pair
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
