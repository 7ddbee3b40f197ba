// Stand-in for the Plugin.Connectivity package (not served by any registry here): the
// connectivity service the app asks before each request.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
