// Host: the members that only ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public static partial class Host
    {
        public static string IP = string.Empty;

        public static string HostName = string.Empty;

        public static IPAddress HostIP = null;

        /// <summary>
        /// Keeps the last address containing '.', i.e. the last IPv4 entry when there are several.
        /// With none, HostIP and IP keep their earlier values.
        /// </summary>
        public static void GetHostInfo()
        {  // get local IP addr..
            string hostName = Dns.GetHostName();
            IPHostEntry localhost = Dns.GetHostEntry(hostName);

            for (int j = 0; j < localhost.AddressList.Length; j++) {
                if (localhost.AddressList[j].ToString().IndexOf(".") < 0)
                    continue;
                else {
                    HostIP = localhost.AddressList[j];
                    IP = HostIP.ToString();
                }
            } // end of for (int j ...

        } // end of GetHostInfo()

    }
}
