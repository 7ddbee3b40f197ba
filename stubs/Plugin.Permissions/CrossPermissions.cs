// Stand-in for the Plugin.Permissions package (not served by any registry here): the shared
// permission service.
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();
    }
}
