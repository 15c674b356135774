// tcpServer: the members that only ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public partial class tcpServer
    {
        private Thread serverThread = null;

        private volatile bool ExistThread = false;

        private int maxAcceptClient = 32;


        private TcpListener serverSocket = null;

        private List<HandleClientSet> TcpClientList = new List<HandleClientSet>();

        private ManualResetEvent tcpClientConnected = new ManualResetEvent(false);

      
        //-------------------------------------
        public tcpServer(int port, int maxClient)
        {
            // The server starts only if Host.GetHostInfo found an IPv4 address; otherwise no
            // listener or thread is created and Close would fail on a null serverSocket.
            if (Host.HostIP != null) {  // if there has set the IP in the form ;
                if (serverThread == null) {
                    //---- create serverSocket ---
                    serverSocket = new TcpListener(Host.HostIP, port);
                    serverSocket.Start();
                    // --- create a new serverThread ---
                    serverThread = new Thread(DoServerLoop);
                    serverThread.Start();
                }
            }
        }

        /// <summary>
        /// Polls without sleeping, so one core stays busy. Only one finished client is removed per
        /// pass where no connection is pending.
        /// </summary>
        private void DoServerLoop()
        {
            while (!ExistThread) {
                //------------------爲了循環監聽 ClientSocket 是否有數據可用；
                //------------------------------------
                if (!serverSocket.Pending()) {
                    //------------------------ check each client life time
                    int index = 0;
                    bool bfound = false;
                    foreach (HandleClientSet item in TcpClientList) {
                        if (item.hasTimeout || item.hasExit) {
                            bfound = true;
                            break;
                        }
                        index++;
                    }
                    if (bfound) {
                        TcpClientList.RemoveAt(index);
                    }//------------------------ LifeTime check end
                }
                else {
                    // The check lets the count reach maxAcceptClient + 1. While the list is full,
                    // a pending connection is never accepted and stale clients aren't removed,
                    // since that only happens in the no-pending branch.
                    if (!(TcpClientList.Count > maxAcceptClient)) {
                        TcpClient TClient = serverSocket.AcceptTcpClient();
                        HandleClientSet newclient = new HandleClientSet();
                        // The list count is passed as the client index; later removals shift
                        // positions, so the index can stop matching.
                        newclient.startClient(TClient, TcpClientList.Count, 180 * 1000);
                        TcpClientList.Add(newclient);
                    }
                }
            }//end of while(!ExistThread)
        }

        /// <summary>
        /// The server thread is stopped and waited for before the clients are told to stop and
        /// the listener stops; the client threads close their own sockets.
        /// </summary>
        public void Close()
        {
            ExistThread = true;    // stop Server thread;
            if (serverThread != null && serverThread != Thread.CurrentThread)
                serverThread.Join();
            foreach (HandleClientSet item in TcpClientList) {
                item.Close();
            }
            serverSocket.Stop();
            serverThread = null;  // make GC run and free thread
        }

    }
}
