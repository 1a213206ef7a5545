// Stand-in for the connectivity plugin: reports whether this machine has a network interface up.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }

        event EventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new MachineConnectivity();

        class MachineConnectivity : IConnectivity
        {
            public MachineConnectivity()
            {
                NetworkChange.NetworkAvailabilityChanged += (s, e) => ConnectivityChanged?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// Any interface that is up counts here, unlike the plugin, which asks the platform's
            /// network service.
            /// </summary>
            public bool IsConnected => NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up);

            public event EventHandler ConnectivityChanged;
        }
    }
}
