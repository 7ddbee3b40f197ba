namespace Fendelor.Models
{
    /// <summary>
    /// Which domains a pipeline request covers.
    /// </summary>
    public enum DomainTypes
    {
        MultipleDomainstype
    }
}
