/*
 * Builds Modbus requests for reading and writing coils and registers, sends them through a CIO
 * device and decodes the replies. Every method follows the same path. It formats the request as
 * spaced two-digit hex text in p.cmd, converts that text to bytes with Protocol.ModbusStrToByte
 * and passes them to io.doModbusCmd. It then records the response time and the received bytes as
 * text in p on success and failure alike. The write methods also store the written values in
 * io.rtuDO or io.rtuAO before sending, so those caches change even when the device rejects the
 * request. Callers treat a return of 0 as success and any other value as the device call's own
 * error code.
 */
using System;

namespace LANNOTRA
{
    //
    // Modbus function definitions
    //
    public static class ModFun
    {
        /// <summary>
        /// Standard Modbus function codes. The methods below hard-code the same numbers instead of
        /// using these constants. The X2 format turns 15 into "0F" and 16 into "10" on the wire.
        /// </summary>
        public const Int16 readDOCoils = 1;
        public const Int16 readDICoils = 2;
        public const Int16 readAORegisters = 3;
        public const Int16 readAIRegisters = 4;
        public const Int16 writeSingleDO = 5;
        public const Int16 writeSingleAO = 6;
        public const Int16 writeCoils = 15;
        public const Int16 writeRegisters = 16;

        /// <summary> Read coils or discrete inputs into a byte array</summary>
        public static Int16 modReadCoils(CIO io, ref CmdDebug p,
            UInt16 fnCode, UInt16 refAddr, Int16 bitCnt, Int16 byteCnt, Byte[] byteArr)
        {
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // The header is address, function, start address high/low, then quantity high/low. For
            // example, refAddr 300 with bitCnt 10 gives "01 2C 00 0A" after the address and
            // function bytes.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", 
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, (Byte)(bitCnt / 256) & 0xff, (Byte)(bitCnt % 256) & 0xff);
            // The command's byte length, taken from this array, is what doModbusCmd is told to
            // send.
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            // Fixed 1024-byte reply buffer. arrayLength, returned by reference, limits how much of
            // it is rendered into p.rec.
            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0)
            {
                // In a Modbus read reply, bytes 0 to 2 are the address, the function and the byte
                // count, so the packed coil bits start at index 3. The caller's byteCnt decides
                // how many bytes are copied, so byteArr must hold at least that many.
                Buffer.BlockCopy(modRes, 3, byteArr, 0, byteCnt);
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }

        public static Int16 modReadRegisters(CIO io, ref CmdDebug p,
            UInt16 fnCode, UInt16 refAddr, Int16 wordCnt, UInt16[] uIntArr)
        {
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // Same header layout as the coil read, but the quantity is counted in 16-bit registers
            // rather than bits.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}",
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, (Byte)(wordCnt / 256) & 0xff, (Byte)(wordCnt % 256) & 0xff);
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0)
            {
                // The copy is capped at the smallest of the reply's own byte count (modRes[2]),
                // the requested words and the destination capacity. For example, a reply count of
                // 8, wordCnt 3 and an array of 10 gives 6 bytes, which is 3 words.
                int byteLen = Math.Min(modRes[2], Math.Min(wordCnt * 2, uIntArr.Length * 2));
                for (int i = 0; i < byteLen; i += 2)
                {
                    // Registers arrive high byte first, so bytes 0x12 0x34 become 0x1234.
                    uIntArr[(Int16)(i / 2)] = (UInt16)((modRes[3 + i] << 8) + (modRes[(3 + i) + 1]));
                }

                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }

        public static Int16 modReadLong(CIO io, ref CmdDebug p,
            UInt16 fnCode, UInt16 refAddr, ref UInt32 longData, Boolean reversed)
        {
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // Always asks for exactly two registers, which make up one 32-bit value.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                if (reversed)
                {
                    // With reversed set, the first register is the high word. For example, reply
                    // bytes 12 34 56 78 give 0x12345678.
                    longData = ((UInt32)(modRes[3] << 24) + (UInt32)(modRes[4] << 16) + (UInt32)(modRes[5] << 8) + modRes[6]);
                }
                else
                {
                    // Without reversed, the first register is the low word. The same bytes 12 34
                    // 56 78 give 0x56781234.
                    longData = ((UInt32)(modRes[3] << 8) + modRes[4] + (UInt32)(modRes[5] << 24) + (UInt32)(modRes[6] << 16));
                }
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            } 
            return returnCode;
        }

        public static Int16 modReadInt(CIO io, ref CmdDebug p,
            UInt16 fnCode, UInt16 refAddr, ref UInt16 intData)
        {
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // Quantity is fixed at one register, and the value is read big-endian from bytes 3 and
            // 4.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                intData = (UInt16)((modRes[3] << 8) + modRes[4]);
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }

        public static Int16 modWriteSingleCoil(CIO io, ref CmdDebug p,
            UInt16 refAddr, Boolean bitStatus)
        {
            Int16 fnCode = 5;
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // Modbus single-coil writes use FF 00 for on and 00 00 for off. The local rtuDO copy
            // is updated before the request is sent.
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

            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            } 
            return returnCode;
        }

        public static Int16 modWriteCoils(CIO io, ref CmdDebug p,
            UInt16 refAddr, Int16 bitCnt, Int16 byteCnt, Byte[] byteArr)
        {
            Int16 fnCode = 15;
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            String dataStr = String.Empty;

            UInt32 intVal = 0;
            // Packs byteArr into one integer with byteArr[0] as the lowest byte. For example,
            // {0x05, 0x01} gives 0x0105. That integer is then expanded into bitCnt values by
            // Protocol.toBinary.
            for (int i = 0; i < byteCnt; i++)
            {
                intVal += (UInt32)byteArr[i] << (i * 8);
            } 
            Byte[] boolArr = new Byte[bitCnt];
            Protocol.toBinary(intVal, bitCnt, boolArr);
            // Copies the expanded bits into the local DO cache starting at refAddr, so rtuDO must
            // have room for refAddr + bitCnt entries.
            for (int i = 0; i < bitCnt; i++) io.rtuDO[refAddr + i] = boolArr[i];

            for (int i = 0; i < byteCnt; i++) dataStr += String.Format(" {0:X2}", byteArr[i]);
            // Multiple-coil request layout: address, 0F, start address, bit quantity, byte count,
            // then the data bytes. dataStr already has a leading space before each byte, which is
            // why {7} follows {6} with no separator.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}",
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, bitCnt / 256, bitCnt % 256, byteCnt, dataStr);
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }

        //********************************************************************************
        // Function:
        //     modWriteInt
        // Arguments:
        //     refAddr        : AO Memory address
        //     IntVal         : write value to memory
        // Operation:
        //     write a single Int16 register with Function Code = 6
        //********************************************************************************
        public static Int16 modWriteInt(CIO io, ref CmdDebug p,
            UInt16 refAddr, Int16 IntVal)
        {
            Int16 fnCode = 6;
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // The signed value is reinterpreted as 16 bits for the wire, so -1 is sent as "FF FF".
            // The cache keeps the signed value.
            UInt16 uintVal = (UInt16)IntVal;
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", 
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, uintVal / 256, uintVal % 256);
            io.rtuAO[refAddr] = IntVal;
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }

        public static Int16 modWriteLong(CIO io, ref CmdDebug p,
            UInt16 refAddr, UInt32 Int32Val, Boolean reverse)
        {
            Int16 fnCode = 16;
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;
            Int16 wordCnt = 2;

            UInt16 iHiVal = 0;
            Byte Int16HiHiVal = 0; Byte Int16HiLowVal = 0;
            Byte Int16LowHiVal = 0; Byte Int16LowLowVal = 0;

            // The low 16 bits are split into the Int16Hi* bytes and the high 16 bits into the
            // Int16Low* bytes, despite the names. For example, 0x12345678 gives Int16HiHiVal 0x56,
            // Int16HiLowVal 0x78, Int16LowHiVal 0x12 and Int16LowLowVal 0x34. rtuAO always holds
            // the low word at refAddr and the high word at refAddr + 1, whatever reverse says.
            iHiVal = (UInt16)(Int32Val % 65536);
            // Low word
            io.rtuAO[refAddr] = (Int16)iHiVal;
            Int16HiHiVal = (Byte)((iHiVal / 256) & 0xff);
            Int16HiLowVal = (Byte)((iHiVal % 256) & 0xff);
            // High word
            iHiVal = (UInt16)(Int32Val / 65536);
            io.rtuAO[refAddr + 1] = (Int16)iHiVal;
            Int16LowHiVal = (Byte)((iHiVal / 256) & 0xff);
            Int16LowLowVal = (Byte)((iHiVal % 256) & 0xff);

            // reverse sends the high word first: for 0x12345678 the data is "12 34 56 78".
            // Otherwise the low word goes first: "56 78 12 34". This matches the word order that
            // modReadLong decodes for the same flag.
            if (reverse)
            {
                // The byte count field is wordCnt * 2, which is 04 here, placed after the quantity
                // "00 02" as function 16 requires.
                p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2} {9:X2} {10:X2}",
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, wordCnt / 256, wordCnt % 256, (Byte)wordCnt * 2,
                Int16LowHiVal, Int16LowLowVal, Int16HiHiVal, Int16HiLowVal);
            }
            else
            {
                p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2} {9:X2} {10:X2}",
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, wordCnt / 256, wordCnt % 256, (Byte)wordCnt * 2,
                Int16HiHiVal, Int16HiLowVal, Int16LowHiVal, Int16LowLowVal);
            }


            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }

        public static Int16 modWriteRegisters(CIO io, ref CmdDebug p,
            UInt16 refAddr, Int32 wordCnt, UInt16[] IntArr)
        {
            Int16 fnCode = 16;
            Int16 returnCode = -1;
            Int16 arrayLength = 0;
            Int16 resTime = 0;

            // Each register is split high byte first into hexArr, and each is also stored in the
            // local AO cache. IntArr must hold at least wordCnt entries, and rtuAO must reach
            // refAddr + wordCnt - 1.
            Byte[] hexArr = new Byte[wordCnt * 2];
            String dataStr = String.Empty;

            for (int i = 0; i < wordCnt; i++)
            {
                io.rtuAO[refAddr + i] = (Int16)IntArr[i];
                hexArr[i * 2] = (Byte)(IntArr[i] >> 8);
                hexArr[i * 2 + 1] = (Byte)(IntArr[i] & 0xff);
            }

            for (int i = 0; i < (wordCnt * 2); i++) dataStr += String.Format(" {0:X2}", hexArr[i]);
            // Function 16 layout: address, 10, start address, register quantity, byte count
            // (wordCnt * 2), then the data. For example, one register 0x1234 adds "00 01 02 12 34"
            // after the start address.
            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}",
                io.netAddress, fnCode, refAddr / 256, refAddr % 256, wordCnt / 256, wordCnt % 256, wordCnt * 2, dataStr);
            Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);

            Byte[] modRes = new Byte[1024];
            // Only the outcome and timing are recorded for writes. The reply body is kept in p.rec
            // for display and not checked further here.
            returnCode = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref arrayLength, modRes, ref resTime);

            if (returnCode == 0) // OK
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
                returnCode = 0; // No error
            }
            else
            {
                p.responseTime = resTime;
                p.rec = Protocol.ModbusByteToStr(modRes, arrayLength);
            }
            return returnCode;
        }
    }
}
