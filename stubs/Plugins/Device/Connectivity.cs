// Stand-in for Plugin.Connectivity: this machine's network state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType
    {
        Cellular,
        WiFi,
        Desktop,
        Wimax,
        Other,
        Bluetooth
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }

        public IEnumerable<ConnectionType> ConnectionTypes { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public delegate void ConnectivityTypeChangedEventHandler(object sender, ConnectivityTypeChangedEventArgs e);

    public interface IConnectivity
    {
        bool IsConnected { get; }

        IEnumerable<ConnectionType> ConnectionTypes { get; }

        IEnumerable<ulong> Bandwidths { get; }

        event ConnectivityChangedEventHandler ConnectivityChanged;

        event ConnectivityTypeChangedEventHandler ConnectivityTypeChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static bool IsSupported => true;

        public static IConnectivity Current { get; } = new MachineConnectivity();

        private class MachineConnectivity : IConnectivity
        {
            public MachineConnectivity()
            {
                NetworkChange.NetworkAvailabilityChanged += (s, e) =>
                {
                    ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = e.IsAvailable });
                    ConnectivityTypeChanged?.Invoke(this, new ConnectivityTypeChangedEventArgs { IsConnected = e.IsAvailable, ConnectionTypes = ConnectionTypes });
                };
            }

            private static IEnumerable<NetworkInterface> Up => NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

            public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

            /// <summary>
            /// Only WiFi, Desktop and Other come out here, taken from this machine's network
            /// interfaces; on a phone the plugin also reports types such as Cellular.
            /// </summary>
            public IEnumerable<ConnectionType> ConnectionTypes => Up.Select(n =>
                n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionType.WiFi
                : n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionType.Desktop
                : ConnectionType.Other).ToList();

            public IEnumerable<ulong> Bandwidths => Up.Select(n => (ulong)Math.Max(0, n.Speed)).ToList();

            public event ConnectivityChangedEventHandler ConnectivityChanged;

            public event ConnectivityTypeChangedEventHandler ConnectivityTypeChanged;
        }
    }
}
