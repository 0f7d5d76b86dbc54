// Stand-in for Plugin.Connectivity, which no registry serves for this build: connected while any
// network interface of this machine is up, loopback included (the tracker replacement runs here).
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public class Connectivity
    {
        public virtual bool IsConnected
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
            }
        }
    }

    public static class CrossConnectivity
    {
        /// <summary>
        /// Settable so that a device going offline can be played.
        /// </summary>
        public static Connectivity Current { get; set; } = new Connectivity();
    }
}
