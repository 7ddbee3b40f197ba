// Stand-in for the Plugin.Settings package (not served by any registry here): the shared
// settings store.
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();
    }
}
