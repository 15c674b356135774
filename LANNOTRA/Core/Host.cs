/*
 * Resolves the local host name through DNS and stores one resolved address in static fields.
 * tcpServer starts listening only when HostIP is set, so GetHostInfo must run first.
 */
using System;
using System.Net;


  
namespace LANNOTRA
{
    public static class Host
    {
        public static string IP = string.Empty;
        public static string HostName = string.Empty;
        public static IPAddress HostIP = null;

        public static void GetHostInfo()
        {
            string hostName = Dns.GetHostName();
            IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(hostName);
            for (int i = 0; i <ipEntry.AddressList.Length; i++)
            {
                // A dot marks the dotted IPv4 text form; later matches overwrite earlier ones, so
                // the last match wins.
                if (ipEntry.AddressList[i].ToString().IndexOf(".") >= 0)
                {
                    HostIP = ipEntry.AddressList[i];
                    IP = HostIP.ToString();
                }
            }

        }
    }

}
