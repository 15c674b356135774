/*
 * Builds Modbus requests as space-separated hex text for reading and writing coils and registers
 * on one device, sends them through the device object and decodes the replies. Each method writes
 * the request into p.cmd and converts it to bytes with Protocol.ModbusStrToByte. It then passes
 * those bytes to io.doModbusCmd with a new 1024-byte receive buffer, and on success or failure
 * stores the response time and the reply's hex text back into p. Write methods update the device
 * object's rtuDO or rtuAO arrays before sending, so those arrays change even when the command
 * fails. Every result is compared with AutoConfig.CMDOK.
 */
using System;

namespace LANNOTRA
{

    public static class ModFun
    {
        /// <summary>
        /// Function codes 1–6, 15 and 16 follow the standard Modbus numbering; each method places
        /// its code as the second byte of the request.
        /// </summary>
        public const short readDOCoils = 1;
        public const short readDICoils = 2;
        public const short readAORegisters = 3;
        public const short readAIRegisters = 4;

        public const short writeSingleDO = 5;
        public const short writeSingleAO = 6;

        public const short writeCoils = 15;
        public const short writeRegisters = 16;

        public const short broadcast = 255;

        public static short //function code 01
            modReadCoils(CIO io, ref CmdDebug p, ushort fnCode, ushort refAddr, short bitCnt, short byteCnt, byte[] byteArr)
        {
            short err = -1;
            short recLen = 0;
            short resTime = 0;
            // The start address and bit count are each split into a high and a low byte, for
            // example refAddr 300 becomes 01 2C and bitCnt 16 becomes 00 10.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, (byte)(bitCnt / 256) & 0xFF, (byte)(bitCnt % 256) & 0xFF);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                // byteCnt comes from the caller, not from the reply's byte-count field, so byteArr
                // must hold at least byteCnt bytes and the caller must size it to match bitCnt.
                Buffer.BlockCopy(recMsg, 3, byteArr, 0, byteCnt);	//data exist from recMsg third byte
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short modReadRegisters(CIO io, ref CmdDebug p, ushort fnCode, ushort refAddr, short wordCnt, UInt16[] uIntArr)
        {	//function code 03, 04
            short ret = -1;
            short recLen = 0;
            short resTime = 0;
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, ((byte)(wordCnt / 256)) & 0xFF, (byte)(wordCnt % 256) & 0xFF);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            ret = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (ret == AutoConfig.CMDOK)
            {
                // Takes the smallest of the reply's byte count, the requested words and the array
                // capacity, so uIntArr is never overrun; reply count 6, wordCnt 4 and a 10-entry
                // array give 6 bytes, which is 3 words.
                int byteLen = Math.Min((int)recMsg[2], Math.Min((int)wordCnt, uIntArr.Length) * 2);
                for (int i = 0; i < byteLen; i += 2)
                {
                    // Each register arrives high byte first, so bytes 12 34 become 0x1234.
                    uIntArr[(short)(i / 2)] = (UInt16)((recMsg[3 + i] << 8) + recMsg[3 + 1 + i]);
                }
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                ret = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return ret;
        }

        public static short modReadLong(CIO io, ref CmdDebug p, ushort fnCode, ushort refAddr, ref UInt32 longData, bool reversed)
        {	//function code FC_ReadReadRegisters
            short err = -1;
            short recLen = 0;
            short resTime = 0;
            // Always requests exactly two registers to form one 32-bit value.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                // When reversed, the first register is the high word, so bytes 12 34 56 78 give
                // 0x12345678; otherwise the first register is the low word and bytes 56 78 12 34
                // give the same 0x12345678. This matches the order that modWriteLong sends for the
                // same flag.
                if (reversed)
                    longData = (UInt32)((recMsg[3] << 24) + (recMsg[4] << 16) + (recMsg[5] << 8) + recMsg[6]);
                else
                    longData = (UInt32)((recMsg[3] << 8) + recMsg[4] + (recMsg[5] << 24) + (recMsg[6] << 16));
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short modReadInt(CIO io, ref CmdDebug p, ushort fnCode, ushort refAddr, ref UInt16 intData)
        {	//function code FC_ReadReadRegisters
            short err = -1;
            short recLen = 0;
            short resTime = 0;
            // Requests a single register.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                // The high byte comes first, so bytes 01 F4 give 500.
                intData = (UInt16)((recMsg[3] << 8) + recMsg[4]);
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short modWriteSingleCoil(CIO io, ref CmdDebug p, ushort refAddr, bool bitStatus)
        {	// function code 05
            short fnCode = writeSingleDO;
            short err = -1;
            short recLen = 0;
            short resTime = 0;
            // Modbus encodes a single coil as FF 00 for on and 00 00 for off; the local rtuDO copy
            // is set before the request goes out.
            if (bitStatus)
            {
                io.rtuDO[refAddr] = 1;
                p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
            }
            else
            {
                io.rtuDO[refAddr] = 0;
                p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
            }
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short modWriteCoils(CIO io, ref CmdDebug p, ushort refAddr, short bitCnt, short byteCnt, byte[] byteArr)
        {
            short fnCode = writeCoils;
            short err = -1;
            short recLen = 0;
            short resTime = 0;
            string str = string.Empty;
            UInt32 wordvalue = 0;
            int i = 0;
            // Packs the first byteCnt bytes little-endian, with byteArr[0] in the lowest 8 bits,
            // so {0x05, 0x01} gives 0x0105.
            for (i = 0; i < byteCnt; i++)
                wordvalue += (UInt32)(byteArr[i]) << (i * 8);
            byte[] intArr = new byte[bitCnt];
            // Protocol.toBinary expands wordvalue into bitCnt entries, and these are copied into
            // rtuDO starting at refAddr, so rtuDO must have room up to refAddr + bitCnt - 1.
            Protocol.toBinary(wordvalue, bitCnt, intArr);
            for (i = 0; i < bitCnt; i++)
                io.rtuDO[refAddr + i] = intArr[i];
            for (i = 0; i < byteCnt; i++)
                str += String.Format(" {0:X2}", byteArr[i]);
            // The frame is address, function 15, start address, coil count, byte count and then
            // the data bytes in the caller's order; for example bitCnt 10 and byteCnt 2 give "...
            // 00 0A 02 xx yy".
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, bitCnt / 256, bitCnt % 256, byteCnt, str);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short					// function code 06
            modWriteInt(CIO io, ref CmdDebug p, ushort refAddr, short IntVal)
        {
            short fnCode = writeSingleAO;
            short err = -1;
            short recLen = 0;
            short resTime = 0;
            // The cast keeps the bit pattern, so a negative value such as -1 is sent as FF FF
            // while rtuAO keeps the signed -1.
            UInt16 data = (UInt16)IntVal;
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, data / 256, data % 256);
            io.rtuAO[refAddr] = IntVal;
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short modWriteLong(CIO io, ref CmdDebug p, ushort refAddr, UInt32 Int32Val, bool reverse)
        {
            short fnCode = writeRegisters; short err = -1; short recLen = 0;
            short resTime = 0; short refWordCnt = 2;
            UInt16 t = 0;
            byte byte4 = 0, byte3 = 0, byte2 = 0, byte1 = 0;
            // The low word (Int32Val % 65536) goes to rtuAO[refAddr] and the high word to
            // rtuAO[refAddr + 1], whatever the reverse flag says. For 0x12345678, the low word
            // 0x5678 gives byte4 = 0x56 and byte3 = 0x78, and the high word 0x1234 gives byte2 =
            // 0x12 and byte1 = 0x34.
            t = (UInt16)(Int32Val % 65536);
            io.rtuAO[refAddr] = (short)t;
            byte4 = (byte)(t / 256 & 0xFF);
            byte3 = (byte)(t % 256 & 0xFF);
            t = (UInt16)(Int32Val / 65536);
            io.rtuAO[refAddr + 1] = (short)t;
            byte2 = (byte)(t / 256 & 0xFF);
            byte1 = (byte)(t % 256 & 0xFF);
            // With reverse the data goes out high word first (12 34 56 78), otherwise low word
            // first (56 78 12 34). Either way the request declares 2 registers and 4 data bytes.
            if (reverse)
                p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2} {9:X2} {10:X2}",
                    io.netAddress, fnCode, refAddr / 256, refAddr % 256, refWordCnt / 256, refWordCnt % 256, refWordCnt * 2,
                    byte2, byte1, byte4, byte3);
            else
                p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2} {9:X2} {10:X2}",
                    io.netAddress, fnCode, refAddr / 256, refAddr % 256, refWordCnt / 256, refWordCnt % 256, refWordCnt * 2,
                    byte4, byte3, byte2, byte1);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }

        public static short modWriteRegisters(CIO io, ref CmdDebug p, ushort refAddr, int wordCnt, UInt16[] IntArr)
        {
            short fnCode = writeRegisters; short err = -1; short recLen = 0; short resTime = 0;
            // Each word becomes two bytes, high byte first, and is also stored in rtuAO at refAddr
            // + i. IntArr must hold at least wordCnt entries and rtuAO must have room up to
            // refAddr + wordCnt - 1.
            byte[] wordData = new byte[wordCnt * 2];
            string str = string.Empty;
            int i = 0;
            for (i = 0; i < wordCnt; i++)
            {
                io.rtuAO[refAddr + i] = (short)IntArr[i];
                wordData[i * 2] = (byte)(IntArr[i] >> 8);
                wordData[i * 2 + 1] = (byte)(IntArr[i] & 0xFF);
            }
            for (i = 0; i < wordCnt * 2; i++)
                str += String.Format(" {0:X2}", wordData[i]);
            // The byte-count field is wordCnt * 2, so 3 words give "00 03 06" followed by six data
            // bytes.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}",
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, wordCnt / 256, wordCnt % 256, wordCnt * 2, str);
            byte[] cmdByteArr = Protocol.ModbusStrToByte(p.cmd);
            byte[] recMsg = new byte[1024];
            err = io.doModbusCmd(p, (short)cmdByteArr.Length, cmdByteArr, ref recLen, recMsg, ref resTime);
            if (err == AutoConfig.CMDOK)
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
                err = AutoConfig.CMDOK;
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(recMsg, recLen);
            }
            return err;
        }
    }

    /// <summary>
    /// Shared status codes used by the Modbus helpers and slot handling. CMDOK and SLOTOK are both
    /// 0, so a zero result means success in both groups; codes are compared by value.
    /// </summary>
    public static class AutoConfig
    {
        /// <summary>
        /// The only mutable member here; it is a plain static field that any code can change.
        /// </summary>
        public static short BackPlaneComport = 0;
        public static readonly short SLOTOK = 0;
        public static readonly short SLOTEMPTY = 1;
        public static readonly short SLOTFIRM = 2;
        public static readonly short SLOTCMDERR = 3;			//[3]: command error
        public static readonly short SLOTCMDFORMATERR = 4;
        public static readonly short SLOTCMDFAIL = 5;
        public static readonly short SLOTLOSTIO = 6;
        public static readonly short SLOTWRONGID = 7;			//[7]: module id incorrect
        public static readonly short SLOTINITFAIL = 8;
        public static readonly short SLOTADDRESSERR = 9;		//[9]: address out of range
        public static readonly short SLOTCMDCNTERR = 10;

        /// <summary>
        /// These two values start at 128, above the 0–10 range of the slot codes, so they cannot be
        /// confused with them.
        /// </summary>
        public static readonly short AUTODISABLE = 128;
        public static readonly short AUTOINITFAIL = 129;

        public static readonly short CMDOK = 0;					//[$0]: command execute succeed
        public static readonly short CMDFAILED = 1;				//[$1]: not connect
        public static readonly short CMDNORESPONSE = 2;			//[$2]: command doesn't respone
        public static readonly short CMDNOEXECUTE = 3;			//[$3]: fail message
        public static readonly short CMDNOTSUPPORT = 4;			//[$4]: not support this command
        public static readonly short CMDCHECKSUMERROR = 5;		//[$5]: checksum error
    }

}
