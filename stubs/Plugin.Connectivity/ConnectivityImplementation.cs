// Stand-in for the Plugin.Connectivity package (not served by any registry here): connected when
// any of the machine's network interfaces is up. The loopback interface counts, because the API
// stand-in the app talks to runs on 127.0.0.1 here; Linux reports loopback's state as Unknown,
// so an Unknown loopback counts as up too. Each read asks the system afresh.
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    internal class ConnectivityImplementation : IConnectivity
    {
        public bool IsConnected
        {
            get
            {
                foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (item.OperationalStatus == OperationalStatus.Up)
                    {
                        return true;
                    }
                    if (item.NetworkInterfaceType == NetworkInterfaceType.Loopback
                        && item.OperationalStatus == OperationalStatus.Unknown)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
