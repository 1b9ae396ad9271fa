// Stand-in for Xamarin.Essentials.Connectivity: the app's backend is reached on this machine, so the
// network access is Internet, unless BILL_NETWORK_ACCESS names another NetworkAccess (None, Local ...: the
// device has lost its connection; the host's "network" command sets it); the connection profiles are read off this machine's network
// interfaces that are up.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public enum ConnectionProfile
    {
        Unknown = 0,
        Ethernet = 2,
        WiFi = 3,
        Cellular = 4
    }

    public static class Connectivity
    {
        public const string NetworkAccessSetting = "BILL_NETWORK_ACCESS";

        public static NetworkAccess NetworkAccess =>
            System.Enum.TryParse<NetworkAccess>(System.Environment.GetEnvironmentVariable(NetworkAccessSetting), true, out var access) ? access : NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up
                                           && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(networkInterface => ToProfile(networkInterface.NetworkInterfaceType))
                .Distinct()
                .ToList();

        static ConnectionProfile ToProfile(NetworkInterfaceType type)
        {
            switch (type)
            {
                case NetworkInterfaceType.Wireless80211:
                    return ConnectionProfile.WiFi;
                case NetworkInterfaceType.Ppp:
                case NetworkInterfaceType.Wwanpp:
                case NetworkInterfaceType.Wwanpp2:
                    return ConnectionProfile.Cellular;
                case NetworkInterfaceType.Ethernet:
                case NetworkInterfaceType.Ethernet3Megabit:
                case NetworkInterfaceType.FastEthernetFx:
                case NetworkInterfaceType.FastEthernetT:
                case NetworkInterfaceType.GigabitEthernet:
                    return ConnectionProfile.Ethernet;
                default:
                    return ConnectionProfile.Unknown;
            }
        }
    }
}
