// Stand-in for the Plugin.Settings package (not served by any registry here): string settings by
// key. The string overload is the only one, so GetValueOrDefault(key, null) resolves.
namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        /// <summary>Stores the value (null removes the key); true once it is stored.</summary>
        bool AddOrUpdateValue(string key, string value);

        bool Contains(string key);
    }
}
