/*
 * Runs a polling TCP listener on its own thread, accepting clients into a list and dropping
 * clients that have timed out or exited. Each accepted client gets a HandleClientSet, which reads
 * its stream on a further thread and marks itself timed out after a quiet period. The listener
 * binds to Host.HostIP, so Host.GetHostInfo must set it before construction or no listener starts.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LANNOTRA
{
    public class tcpServer
    {
        private System.Threading.Thread serverThread;
        /// <summary>
        /// Marked volatile so the loop thread sees the stop flag that Close sets from another
        /// thread.
        /// </summary>
        private volatile bool ExistThread = false;
        private TcpListener serverSocket;
        private int maxAcceptClient = 32;
        private List<HandleClientSet> TcpClientList = new List<HandleClientSet>();
        private ManualResetEvent tcpClientConnected = new ManualResetEvent(false);

        public tcpServer(int port, int maxClient)
        {
          // When HostIP is unset, nothing is started and serverSocket stays null.
          if (Host.HostIP != null && serverThread == null)
          {
              serverSocket = new TcpListener(Host.HostIP, port); 
              serverSocket.Start();
              serverThread = new Thread(new ThreadStart(DoServerLoop));
              serverThread.Start();
          }
        }

        private void DoServerLoop()
        {
            while (!ExistThread)
            {
                int i;
                // Pending is polled instead of blocking in AcceptTcpClient, so the loop can notice
                // the stop flag. While the count limit is exceeded, a waiting connection stays
                // queued.
                if (serverSocket.Pending())
                {
                    if (TcpClientList.Count <= maxAcceptClient)
                    {
                        TcpClient clientSocket = serverSocket.AcceptTcpClient();
                        HandleClientSet clientSet = new HandleClientSet();
                        // The index is the list size at accept time and is not renumbered when
                        // earlier clients are removed; the idle limit passed is 180000 ticks.
                        clientSet.startClient(clientSocket, TcpClientList.Count, (3 * 60 * 1000));
                        TcpClientList.Add(clientSet);
                    }
                }
                else
                {
                    i = 0;
                    bool deleteSocket = false;
                    // Only the first finished client is found and removed per pass; any others are
                    // removed on later passes when no connection is pending.
                    foreach (HandleClientSet clientSet in TcpClientList)
                    {
                        if (clientSet.hasTimeout || clientSet.hasExit)
                        {
                            deleteSocket = true;
                            break;
                        }
                        i++;
                    }
                    if (deleteSocket)
                        TcpClientList.RemoveAt(i);
                }
            }
        } 

        /// <summary>
        /// The loop flag is set and the server thread ends before clients are signalled and the
        /// listener stops. Each client thread closes its own socket.
        /// </summary>
        public void Close()
        {
            ExistThread = true;
            if (serverThread != null && serverThread != Thread.CurrentThread)
                serverThread.Join();
            foreach (HandleClientSet clientSet in TcpClientList)
            {
                clientSet.Close();
            }
            serverSocket.Stop();
            serverThread = null;
        }

    }

    public class HandleClientSet
    {
        double ticks = 0;
        TcpClient clientSocket = null;
        NetworkStream networkStream = null;
        HiPerfTimer ht = new HiPerfTimer();
        public int clientIndex;
        public bool hasExit = false;
        private bool runThread=false;
        public bool hasTimeout = false;
        /// <summary>
        /// Default idle limit, replaced by the liveTime passed to startClient.
        /// </summary>
        private double keepAliveTime = 2*60*1000; //2分钟
        public string IP=string.Empty;

        public void startClient(TcpClient inClientSocket, int clineNo, double liveTime)
        {
            clientSocket = inClientSocket;

            IP = ((IPEndPoint)inClientSocket.Client.RemoteEndPoint).Address.ToString();
            keepAliveTime = liveTime;
            this.clientIndex = clineNo;
            networkStream = inClientSocket.GetStream();
           
            runThread = true;
            Thread ctThread = new Thread(new ThreadStart(doClient));
            // The idle clock starts at accept time, before the read thread begins.
            ticks =ht.GetTicks();
            ctThread.Start();
        }

        public void Send(byte[] sendBuf, int sendLen)
        {
            networkStream.Write(sendBuf, 0, sendLen);
            networkStream.Flush();
        }

        public void Close()
        {
            hasExit = true;
            runThread = false;
        }

        void doClient()
        {
            byte[] bytesFrom = new byte[10025];
            byte[] recvBuf=null;
            // Close only clears runThread, so this loop finishes its current pass and the thread
            // then closes the stream and socket itself.
            while (runThread)
            {
                try
                {
                    if (networkStream != null)
                    {
                        int bytesRead2 = 0;
                        if (networkStream.CanRead)
                        {
                            if (networkStream.DataAvailable)
                            {
                                // Any incoming data resets the idle clock.
                                ticks = ht.GetTicks();
                                // Reads at most 10024 bytes, one less than the buffer size, then
                                // copies exactly the bytes received into recvBuf.
                                bytesRead2 = networkStream.Read(bytesFrom, 0, (bytesFrom.Length - 1));
                                recvBuf = new byte[bytesRead2];
                                Buffer.BlockCopy(bytesFrom, 0, recvBuf, 0, bytesRead2);
                            }
                            else
                            {
                                // After keepAliveTime with no data, the client flags itself as
                                // timed out and leaves the loop, so the server loop can remove it.
                                if ((ht.GetTicks() - ticks )>= keepAliveTime)
                                {
                                    hasTimeout = true;
                                    runThread = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine(" >> Client disconnect");
                    }
                }
                catch (Exception)
                {
                    // Any stream error marks the client as exited, so the server loop removes it
                    // from the list.
                    hasExit = true;
                    networkStream.Close();
                    clientSocket.Close();
                    break;
                }
            }
            networkStream.Close();
            clientSocket.Close();
        }
    }

  }
