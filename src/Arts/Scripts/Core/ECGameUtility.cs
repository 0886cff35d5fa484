using System.Net.NetworkInformation;
using System.Net.Sockets;

public static class ECGameUtility
{
    // the first IPv4 address of a working network interface other than loopback, else 127.0.0.1
    public static string GetIpAddress()
    {
        foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
            {
                continue;
            }
            foreach (UnicastIPAddressInformation addr in ni.GetIPProperties().UnicastAddresses)
            {
                if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return addr.Address.ToString();
                }
            }
        }
        return "127.0.0.1";
    }
}
