// Stand-in for the Xamarin.Essentials connectivity events: raised when this machine's network availability changes.
using System;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
    }

    public static class Connectivity
    {
        static Connectivity()
        {
            NetworkChange.NetworkAvailabilityChanged += (s, e) => ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs());
        }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
