/*
 * Network helpers: GetIPInterfaces builds a list of addresses, and GetIDFromNetInterfaceIP turns
 * an IPv4 address into a number.
 */
using System.Collections.Generic;
using System.Net;

namespace ProgDvbEngine
{
    public class NetFunctions
    {
        public static List<IPAddress> GetIPInterfaces()
        {
            List<IPAddress> list = new List<IPAddress>();
            list.Add(IPAddress.Any);
            return list;
        }

        public static uint GetIDFromNetInterfaceIP(IPAddress ip)
        {
            // Packs the four bytes most significant first, so bytes 1, 2, 3, 4 give 0x01020304;
            // any address that is not 4 bytes long, such as IPv6, gives 0.
            byte[] bytes = ip.GetAddressBytes();
            if (bytes != null && bytes.Length == 4)
                return ((((uint)bytes[0] << 8 | bytes[1]) << 8 | bytes[2]) << 8) | bytes[3];
            return 0;
        }
    }
}
