// Stand-in for the Plugin.Connectivity package (not served by any registry here): the shared
// connectivity service.
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }
}
