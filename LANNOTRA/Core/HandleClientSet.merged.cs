// HandleClientSet: the members that only ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public partial class HandleClientSet
    {
        private TcpClient clientSocket;

        //======================================
        //--- 其他动作 ---
        public void startClient(TcpClient inClientSocket, int clineNo, double liveTime)
        {
            this.clientSocket = inClientSocket;
            IP = (((IPEndPoint)inClientSocket.Client.RemoteEndPoint).Address).ToString();
            keepAliveTime = liveTime;
            clientIndex = clineNo;
            //
            networkStream = inClientSocket.GetStream();
            runThread = true;
            //
            Thread ctThread = new Thread(doClient);
            ticks = ht.GetTicks();
            ctThread.Start();
        }

        public void Send(byte[] sendBuf, int sendLen)
        {
            networkStream.Write(sendBuf, 0, sendLen);
            networkStream.Flush();
        }

        /// <summary>
        /// Only sets the flags; doClient sees runThread false on its next pass and closes the
        /// stream and socket.
        /// </summary>
        public void Close()
        {
            this.hasExit = true;
            runThread = false;
        }

        //--- 与客户端相互通讯 ---
        private HiPerfTimer ht = new HiPerfTimer();

        private double ticks = 0;

        private double keepAliveTime = 120 * 1000;  // set alive time is 2 minutes

        public string IP = string.Empty;

        private NetworkStream networkStream = null;

        public int clientIndex = 0;    // 客户端在列表中的位置

        public bool hasExit = false;

        private bool runThread = false;

        public bool hasTimeout = false;

        //------------------------------
        private void doClient()
        {
            byte[] readBuf = new byte[10025];
            byte[] tmpBuf = null;// each time recived action bytes number;
            string dataStr = null;
            while (runThread) {  // the Section thread running flag;
                try {
                    if (networkStream != null) { // network strem not empty;
                        if (networkStream.CanRead) {
                            // need check client rececive first; otherwise wil send disconnection twice for the client ;
                            if (networkStream.DataAvailable) {
                                ticks = ht.GetTicks();  // this section life alive;
                                // A Read returning 0 (peer closed) is not handled as a disconnect;
                                // the client is only dropped later by timeout.
                                int readResult = networkStream.Read(readBuf, 0, readBuf.Length - 1);
                                tmpBuf = new byte[readResult];
                                Buffer.BlockCopy(readBuf, 0, tmpBuf, 0, readResult);
                            }
                            else {
                                if ((ht.GetTicks() - ticks) >= keepAliveTime) {
                                    hasTimeout = true;
                                    runThread = false;
                                }
                            }
                        }
                    }
                    else {
                        Console.WriteLine(" >> Client disconnect");
                    }
                }
                catch (Exception) {
                    // The stream and socket close here and again after the loop.
                    hasExit = true;
                    networkStream.Close();
                    clientSocket.Close();
                    break;
                }
            }//end of while ...
            networkStream.Close();
            clientSocket.Close();
        }

    }
}
