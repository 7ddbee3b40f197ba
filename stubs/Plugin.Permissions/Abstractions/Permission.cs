// Stand-in for the Plugin.Permissions package (not served by any registry here): the permissions
// the app asks for.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Calendar,
        Photos,
        MediaLibrary
    }
}
