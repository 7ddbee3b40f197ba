namespace Fendelor.Repository.Database
{
    /// <summary>
    /// The key-value cache that LocalDatabase keeps; nothing calls through the interface, so it
    /// names no members.
    /// </summary>
    public interface ILocalDatabase
    {
    }
}
