// DIOProtocol: reading the DI counter edge mode (DICntCtrl); brought in from DIOProtocol.2.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Reads the counter edge setting as coils, packs the returned bytes into edge and records
        /// it as a hex description. While the first update is still running, it also pushes the
        /// value through Set_DICnt_Edge.
        /// </summary>
        public static short Get_DICnt_Edge(CIO io, ref CmdDebug p, ref uint edge)
        {
            p.cmdType = CmdDebug.CT_GET;
            string description = string.Empty;
            p.cmdName = "CNT_EDGE";
            ushort offset = 0x1; 
            ushort totalReq = 192;
            // The next two lines replace whatever GetModbus returns through offset and totalReq,
            // so the read always starts at 1 with 192.
            ModbusTable.GetModbus(io, ref p, ref offset,ref totalReq);
			offset = 1;
            totalReq = (ushort)(192); 
			
            short bytes = toByte(io.module.diCh);
            byte[] tempBytes = new byte[4];
			short result=ModFun.modReadCoils(io,ref p ,offset,totalReq, io.module.diCh, bytes, tempBytes);
            edge = 0;
            if (result == 0)
            {
                for (int i = 0; i < bytes; i++)
                {
                    // Bytes are packed least significant first. For example, tempBytes {0x0F,
                    // 0x01} with bytes 2 gives edge 0x010F and the description "010Fh".
                    edge += (uint)(tempBytes[i] << (i * 8));
                }

                int byteLen = bytes;
				// Each byte count sets the minimum hex width: two digits per byte, except that one
				// byte uses a minimum of one digit.
				switch (byteLen)
				{
						
					case 1:
                         description= "" + edge.ToString("X1") + "h";;
                break;
						
					case 2:
                         description = "" + edge.ToString("X4") + "h";;
                break;

					case 3:
                         description = "" + edge.ToString("X6") + "h";;
                break;

					case 4:
                        description = "" + edge.ToString("X8") + "h";;
                break;
						
				}
                io.UpdateDescr(ref io, p.cmdName, description);
                result = 0;
            }
            //Check Set Statement
            if (!io.hasFinishFirstUpdate)
            {
                // If the read failed, edge is still 0 here, and that value is what gets replayed.
                CmdDebug cmd1= new CmdDebug("SET");
                cmd1.needUpdateSetCmd = true;
                Set_DICnt_Edge(io, ref cmd1, edge);
                cmd1.needUpdateSetCmd = false;
            }
            return result;
            
		}
    }
}
