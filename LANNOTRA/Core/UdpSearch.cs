using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LANNOTRA.udpNet
{
    /// <summary>
    /// The UDP broadcast that finds Ethernet modules: a socket bound to the local address, a
    /// broadcast of the search text, and a poll for replies. A socket is known by the number
    /// CreateUDPSocket gives; results are byte counts, or -1 on failure.
    /// </summary>
    public static class UdpSearch
    {
        private static Dictionary<int, UdpClient> sockets = new Dictionary<int, UdpClient>();
        private static int nextSocket = 1;

        public static int CreateUDPSocket(string localIP, int localPort)
        {
            try
            {
                IPAddress address;
                if (!IPAddress.TryParse(localIP, out address))
                {
                    address = IPAddress.Any;
                }
                UdpClient client = new UdpClient(new IPEndPoint(address, localPort));
                client.EnableBroadcast = true;
                sockets[nextSocket] = client;
                return nextSocket++;
            }
            catch (SocketException)
            {
                return -1;
            }
        }

        public static int SendUdpBroadcast(int socket, string message, int length, int port)
        {
            UdpClient client;
            if (!sockets.TryGetValue(socket, out client))
            {
                return -1;
            }
            byte[] data = Encoding.ASCII.GetBytes(message.Substring(0, length));
            try
            {
                return client.Send(data, data.Length, new IPEndPoint(IPAddress.Broadcast, port));
            }
            catch (SocketException)
            {
                return -1;
            }
        }

        /// <summary>One waiting reply into buffer; 0 when none has come.</summary>
        public static int CheckUdpSearchReply(int socket, byte[] buffer)
        {
            UdpClient client;
            if (!sockets.TryGetValue(socket, out client) || client.Available == 0)
            {
                return 0;
            }
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] data = client.Receive(ref from);
            Array.Clear(buffer, 0, buffer.Length);
            int count = Math.Min(data.Length, buffer.Length);
            Array.Copy(data, buffer, count);
            return count;
        }

        public static void CloseUDPSocket(int socket)
        {
            UdpClient client;
            if (sockets.TryGetValue(socket, out client))
            {
                client.Close();
                sockets.Remove(socket);
            }
        }
    }
}
