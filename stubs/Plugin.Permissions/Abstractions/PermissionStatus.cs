// Stand-in for the Plugin.Permissions package (not served by any registry here): the answer to a
// permission check or request.
namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        Granted
    }
}
