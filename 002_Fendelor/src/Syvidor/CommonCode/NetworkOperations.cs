using Plugin.Connectivity;

namespace Syvidor.CommonCode
{
    /// <summary>
    /// The device's network state, as Plugin.Connectivity reports it.
    /// </summary>
    public static class NetworkOperations
    {
        public static bool IsNetworkAvailable()
        {
            return CrossConnectivity.Current.IsConnected;
        }
    }
}
