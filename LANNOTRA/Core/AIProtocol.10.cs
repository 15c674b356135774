/*
 * Reads and writes analog-input module settings (temperature display unit, sample rate, the A/B/C
 * values of a user-defined type code, and a buzzer interval) over either DCON-style ASCII commands
 * or Modbus frames, chosen by io.useProtocol. Each method records its command name, type, sent
 * text, reply and response time in the caller's CmdDebug. When the module has an offline command
 * list and is not remote8K, a getter first builds a reply from the stored entry, and a setter
 * stores its command there. A live exchange then runs only when io.isOffline is false and replaces
 * that result. After a good reply a getter rewrites the stored entry and its description, and
 * before the first update has finished some getters call their matching setter so the stored SET
 * entry reflects the value read. On the Modbus side ModbusTable.GetModbus resolves addresses; when
 * it fails, a raw frame is built here and sent through doModbusCmd.
 */
using System;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.IO.Ports;
using System.Runtime.CompilerServices;

namespace LANNOTRA
{
public static partial class AIProtocol
{
    #region "AI Protocol"
    /// <summary>
    /// Returns the displayed temperature unit in CF as a raw code whose meaning depends on the
    /// path: in the ASCII path it is the hex digit after the address in a '!' reply, and in the
    /// Modbus path it is a coil byte. The return value is a RETURN_CODE, WARNING_CODE or
    /// IO_SET_CODE value cast to short.
    /// </summary>
    public static short GetDisplayFormat(CIO io, ref CmdDebug p, ref short CF)
    {
        short ret = 0;
        short pNRSErrCode = 0;
        short pErrCode = 0;

        int line = -1;
        string pResData = string.Empty;
        pResData = string.Empty;
        string cmd2 = string.Empty;
        p.cmdType = (int)CmdType.GET;

        p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";
        string getCmd;
        string replyCmd;
        string hexValue;
        string hexValueSub;
        ushort addr;
        byte[] bData;
        ushort addr1;
        CmdDebug cmddebug;
        // Protocol values below MODBUS_03 take the ASCII path; every other value takes the Modbus
        // path below, so there is no unsupported-format result here.
        if (io.useProtocol < (short)USING_PROTOCOL.MODBUS_03)
        {
            getCmd = string.Empty;
            replyCmd = string.Empty;

            // A query is built only for moduleType -1; for any other type getCmd stays empty and
            // is still passed to doDCONCmd when the module is online.
            if (io.module.moduleType == -1)//tcp server
            {
                getCmd = string.Format("~{0:X2}D", io.netAddress);
            }

            p.cmd = getCmd;
            // Builds a reply from the stored entry. Trace with "7EDC21F": the character at index 3
            // is 'C', so the digit becomes "0", and characters 4–5 "21" parse to byte 0x21 and
            // become '!', so address 1 gives "!010". Any letter other than C gives "1".
            if (io.hasOfflineCmdList && !io.module.remote8K)
            {
                line = -1;
                pResData = io.GetCmd("TEMPERATURE_FORMAT", ref line);
                if (pResData == string.Empty || line < 0)
                    ret = (short)WARNING_CODE.GET_MODULE_CONF_FAIL;
                else
                {
                    hexValue = Convert.ToChar(Convert.ToByte(pResData.Substring(pResData.Length - 3, 2), 16)).ToString();
                    hexValueSub = string.Empty;
                    if (pResData.Substring(3, 1) == "C")
                        hexValueSub = "0";
                    else
                        hexValueSub = "1";
                    replyCmd = string.Format("{0}{1:X2}{2}", hexValue, io.netAddress, hexValueSub);
                    ret = (short)RETURN_CODE.NORMAL;
                }
            }
            // The live exchange overwrites both ret and replyCmd, so the stored entry is the
            // answer only while isOffline is true.
            if (io.isOffline == false)
                ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);
            if (ret == (short)RETURN_CODE.NORMAL)
            {
                // pNRSErrCode comes back from doDCONCmd and is recorded as the response time.
                p.responseTime = pNRSErrCode;
                p.rec = replyCmd;
                if (replyCmd[0] == '!')
                {
                    // Takes the single hex digit after '!' and the two address characters, so
                    // "!010" gives CF = 0.
                    CF = Convert.ToInt16(replyCmd.Substring(3, 1), 16);
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        line = -1;
                        pResData = io.GetCmd("TEMPERATURE_FORMAT", ref line);
                        // Only a remainder of exactly "0" is stored as Celsius; "1" or any longer
                        // tail is stored as Fahrenheit. Each of the two fixed strings parses back
                        // through the block above to "0" or "1".
                        var ss = replyCmd.Substring(3);
                        if (ss == "0")
                        {
                            pResData = "7EDC21F";
                            io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Celsius");
                        }
                        else
                        {
                            pResData = "7EDF21F";
                            io.UpdateDescr(ref io, "TEMPERATURE_FORMAT", "Fahrenheit");
                        }
                        io.UpdateCmd(ref line, "TEMPERATURE_FORMAT", pResData);
                    }
                    ret = (short)RETURN_CODE.NORMAL;
                }
                else
                {
                    ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                }
            }
        }
        else
        {
            // The default coil address is 266 and addr1 is 1; GetModbus receives both by ref and
            // may replace them from its table.
            addr = 266;
            bData = new byte[1];
            addr1 = 0x0001;
            cmd2 = string.Empty;
            if (ModbusTable.GetModbus(io, ref p, ref addr1, ref addr) == false)
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                // With addr1 still 1, the standard Modbus layout reads this frame as function 01
                // (read coils), start address 0x010A, which is the default 266, and quantity 1.
                p.cmd = string.Format("{0:X2} {1:X2} 01 0A 00 01", io.netAddress, addr1);
                byte[] header = Protocol.ModbusStrToByte(p.cmd);
                byte[] buffer = new byte[1024];
                ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer, ref pNRSErrCode);
                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    // In a Modbus reply, index 3 is the first data byte after the address,
                    // function code and byte count, so CF takes that whole byte.
                    CF = (short)buffer[3];
                    p.responseTime = pNRSErrCode;
                    p.rec = Protocol.ModbusByteToStr(buffer, pErrCode);
                    ret = (short)RETURN_CODE.NORMAL;
                }
                else
                {
                    // On failure the response time and raw bytes are still recorded, and CF keeps
                    // the caller's value.
                    p.responseTime = pNRSErrCode;
                    p.rec = Protocol.ModbusByteToStr(buffer, pErrCode);
                }
            }
            else
            {
                // On a table hit, one coil is read at the resolved addresses; CF changes only when
                // the read succeeds.
                ret = (short)ModFun.modReadCoils(io, ref p, addr1, addr, 1, 1, bData);
                if (ret == (short)RETURN_CODE.NORMAL)
                    CF = (short)bData[0];
            }

            // The polarity differs by module: for tTH8 a 0 means Fahrenheit, and for every other
            // ID a 1 does. Any other value is Celsius. This mapping and the mirror below run
            // whether or not the read succeeded.
            hexValueSub = string.Empty;
            //-----fixed 4/16-----
            if (io.module.ID == "tTH8")
            {
                if (CF == 0)
                {
                    hexValueSub = "F";
                    io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                }
                else
                {
                    hexValueSub = "C";
                    io.UpdateDescr(ref io, p.cmdName, "Celsius");
                }
            }
            else
            {
                if (CF == 1)
                {
                    hexValueSub = "F";
                    io.UpdateDescr(ref io, p.cmdName, "Fahrenheit");
                }
                else
                {
                    hexValueSub = "C";
                    io.UpdateDescr(ref io, p.cmdName, "Celsius");
                }
            }
             
            // Before the first update finishes, the letter "F" or "C" is handed to
            // SetDisplayFormat with a separate CmdDebug, so p still holds this GET.
            // p.needUpdateSetCmd is true only while that call runs.
            if (io.hasFinishFirstUpdate == false)
            {
                p.needUpdateSetCmd = true;
                cmddebug = new CmdDebug("SET");
                SetDisplayFormat(io, ref cmddebug, hexValueSub);
                p.needUpdateSetCmd = false;
            }
        }
        return ret;
    }

    /// <summary>
    /// Sends the same "~AAD" query as GetDisplayFormat but reads two hex digits after the address:
    /// hz becomes 1 when they equal 0x10, otherwise 0. Unlike GetDisplayFormat, the query is built
    /// for every module type and there is no Modbus branch.
    /// </summary>
    public static short GetSampleConfig_AI(CIO io, ref CmdDebug p, ref byte hz)
    {
        short ret = 0;
        short pNRSErrCode = 0;
        short pErrCode = 0;

        int line = -1;
        string pResData = string.Empty;
        string cmd = string.Empty;
        string getCmd = string.Empty;
        string replyCmd = string.Empty;
        p.cmdType = (int)CmdType.GET;

        p.cmdName = "MODULE_SAMPLERATE";
        getCmd = string.Format("~{0:X2}D", io.netAddress);
        p.cmd = getCmd;

        string hexValue;
        string hexValueSub;
        string type;
        CmdDebug cmddebug;
        // Builds a reply from the stored entry by copying characters 3–4 as the value. For
        // example, "7ED1021F" gives "10", and "21" gives '!', so address 1 yields "!0110".
        if (io.hasOfflineCmdList && !io.module.remote8K)
        {
            line = -1;
            pResData = io.GetCmd("MODULE_SAMPLERATE", ref line);
            if (pResData == string.Empty || line < 0)
                ret = (short)WARNING_CODE.GET_MODULE_CONF_FAIL;
            else
            {
                hexValue = Convert.ToChar(Convert.ToByte(pResData.Substring(pResData.Length - 3, 2), 16)).ToString();
                hexValueSub = pResData.Substring(3, 2);
                replyCmd = string.Format("{0}{1:X2}{2}", hexValue, io.netAddress, hexValueSub);
                ret = (short)RETURN_CODE.NORMAL;
            }
        }
        // The live exchange replaces the offline result whenever the module is online.
        if (io.isOffline == false)
            ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);
        
        if (ret == (short)RETURN_CODE.NORMAL)
        {
            p.responseTime = pNRSErrCode;
            p.rec = replyCmd;
            if (replyCmd.Substring(0, 1) == "!")
            {
                // "!0110" gives "10", which is 16, so hz = 1; "!0100" or any other pair gives hz =
                // 0.
                int ret1 = Convert.ToInt32(replyCmd.Substring(3, 2), 16);
                if (ret1 == 16)
                {
                    hz = (byte)1;
                }
                else
                {
                    hz = (byte)0;
                }
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    line = -1;
                    pResData = io.GetCmd("MODULE_SAMPLERATE", ref line);
                    type = replyCmd.Substring(3);
                    // The entry is rebuilt so the block above can read it back. "!0110" stores
                    // "7ED1021F", whose characters 3–4 are again "10". The description becomes
                    // "1Hz" or "0Hz".
                    pResData = "7ED" + type + "21F";
                    io.UpdateCmd(ref line, "MODULE_SAMPLERATE", pResData);
                    string outhz = hz.ToString() + "Hz";
                    io.UpdateDescr(ref io, "MODULE_SAMPLERATE", outhz);
                }

                // This mirror runs only after a '!' reply and passes the decoded 0 or 1, not the
                // raw pair.
                if (io.hasFinishFirstUpdate == false)
                {
                    p.needUpdateSetCmd = true;
                    cmddebug = new CmdDebug("SET");
                    SetSampleConfig_AI(io, ref cmddebug, hz);
                    p.needUpdateSetCmd = false;
                }
                return (short)RETURN_CODE.NORMAL;
            }
            // A reply that does not start with '!' becomes RESPOSE_ERROR; a failed ret from either
            // path is returned unchanged.
            return (short)IO_SET_CODE.RESPOSE_ERROR;
        }

        return ret;
    }

    /// <summary>
    /// Writes the rate as the inverse of GetSampleConfig_AI's decoding: hz 1 sends 0x10 and any
    /// other value sends 0x00. A command is built only for moduleType -1; otherwise cmd stays
    /// empty.
    /// </summary>
    public static short SetSampleConfig_AI(CIO io, ref CmdDebug p, byte hz)
    {
        short ret = 0;
        short pNRSErrCode = 0;
        short pErrCode = 0;

        string cmd = string.Empty;
        string replyCmd = string.Empty;
        p.cmdType = (int)CmdType.SET;
        p.cmdName = "MODULE_SAMPLERATE";

        if (io.module.moduleType == -1)//tcp server
        {
            if (hz == 1)
            {
                // For address 1 this yields "~01D10"; the other branch yields "~01D00".
                cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x10);
            }
            else
            {
                cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x00);
            }
        }
        p.cmd = cmd;
        // The length test skips storing when cmd is empty. The stored prefix is the two-digit hex
        // code of the command's first character, and the value is the text after the address, e.g.
        // "D10".
        if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
        {
            int line = (int)-1;
            var hexValue = cmd.Substring(3);
            io.SetCmd(ref line, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "MODULE_SAMPLERATE", hexValue, ref replyCmd);
            if (line < 0)
                ret = (short)IO_SET_CODE.OFFLINE_LIST_SET_ERROR;
            else
                ret = (short)RETURN_CODE.NORMAL;
        }
        // The live exchange replaces the offline store result when the module is online.
        if (io.isOffline == false)
            ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);

        if (ret == (short)RETURN_CODE.NORMAL)
        {
            p.responseTime = pNRSErrCode;
            p.rec = replyCmd;
            // The length is checked first, so an empty reply becomes RESPOSE_ERROR instead of
            // failing on Substring.
            if (replyCmd.Length == 0 || replyCmd.Substring(0, 1) != "!")
                ret = (short)IO_SET_CODE.RESPOSE_ERROR;
        }
        return ret;
    }

    public static short SetUserDefineTypeCode(CIO io, ref CmdDebug p, byte tt, string hexA, string hexB, string hexC)
    {
        short ret = 0;
        short pNRSErrCode = 0;
        short pErrCode = 0;

        p.cmdType = (int)CmdType.SET;

        switch (io.useProtocol)
        {
            case (int)USING_PROTOCOL.NONE://none
            case (int)USING_PROTOCOL.ASCII:   //ASCII
                string cmd = string.Empty;
                string replyCmd = string.Empty;
                p.cmdName = "USER_DEFINE_TYPE_A";

                if (io.module.moduleType == -1)//tcp server
                {
                    // For address 1, tt 0x72 and hexA "0000ABCD", this gives "@01SAT72C0000ABCD".
                    // Only moduleType -1 builds a command.
                    cmd = string.Format("@{0:X2}SAT{1:X2}C{2}", io.netAddress, tt, hexA);
                }

                p.cmd = cmd;
                // The value is stored under "T72_USER_DEFINE_VALUE_A" for tt 0x72, with the text
                // after the address ("SAT72C…") as its value. GetUserDefineTypeCode reads this
                // same key and layout.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int line = (int)-1;
                    var hexValue = cmd.Substring(3);
                    var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                    io.SetCmd(ref line, string.Format("{0:X2}", Convert.ToByte(cmd[0])), type, hexValue, ref replyCmd);
                    if (line < 0)
                        ret = (short)IO_SET_CODE.OFFLINE_LIST_SET_ERROR;
                    else
                        ret = (short)RETURN_CODE.NORMAL;
                }
                if (io.isOffline == false)
                    ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);

                // The B and C writes run whatever this step returned; the first failure is kept as the result.
                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    p.responseTime = pNRSErrCode;
                    p.rec = replyCmd;
                    if (replyCmd[0] != '!')
                        ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                }

                short firstRet = ret;
                if (io.module.moduleType == -1)//tcp server
                {
                    // B repeats the A sequence with "SBT" and its own key; p.cmdName switches to
                    // the B name after p.cmd is set.
                    cmd = string.Format("@{0:X2}SBT{1:X2}C{2}", io.netAddress, tt, hexB);
                }

                p.cmd = cmd;
                p.cmdName = "USER_DEFINE_TYPE_B";
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int line = (int)-1;
                    var hexValue = cmd.Substring(3);
                    var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                    io.SetCmd(ref line, string.Format("{0:X2}", Convert.ToByte(cmd[0])), type, hexValue, ref replyCmd);
                    if (line < 0)
                        ret = (short)IO_SET_CODE.OFFLINE_LIST_SET_ERROR;
                    else
                        ret = (short)RETURN_CODE.NORMAL;
                }
                if (io.isOffline == false)
                    ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);

                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    p.responseTime = pNRSErrCode;
                    p.rec = replyCmd;
                    if (replyCmd[0] != '!')
                        ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                }

                if (firstRet == (short)RETURN_CODE.NORMAL)
                    firstRet = ret;
                // C repeats the sequence with "SCT" and the C key.
                p.cmdName = "USER_DEFINE_TYPE_C";
                if (io.module.moduleType == -1)//tcp server
                {
                    cmd = string.Format("@{0:X2}SCT{1:X2}C{2}", io.netAddress, tt, hexC);
                }

                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int line = (int)-1;
                    string hexValue = cmd.Substring(3);
                    string type = string.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                    io.SetCmd(ref line, string.Format("{0:X2}", Convert.ToByte(cmd[0])), type, hexValue, ref replyCmd);
                    if (line < 0)
                        ret = (short)IO_SET_CODE.OFFLINE_LIST_SET_ERROR;
                    else
                        ret = (short)RETURN_CODE.NORMAL;
                }
                if (io.isOffline == false)
                    ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);

                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    p.responseTime = pNRSErrCode;
                    p.rec = replyCmd;
                    if (replyCmd[0] != '!')
                        ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                }
                if (firstRet != (short)RETURN_CODE.NORMAL)
                    ret = firstRet;
                break;

            // In all three Modbus modes each value is written as two registers; the mode itself
            // does not change the frames built here.
            case (int)USING_PROTOCOL.MODBUS_03:  //Modbus_03
            case (int)USING_PROTOCOL.MODBUS_04:  //Modbus_04
            case (int)USING_PROTOCOL.MODBUS_01:  //Modbus_01
                uint Value = 0x00;
                ushort wData1 = 0x0000;
                ushort wData2 = 0x0000;
                byte bYH = 0x00;
                byte bYL = 0x00;
                byte bAH = 0x00;
                byte bAL = 0x00;
                p.cmdType = (int)CmdType.SET;

                p.cmdName = "USER_DEFINED_TYPE_A";
                ushort addr = 0;
                ushort addr1 = 0;
                string buffer = string.Empty;

                Value = 0x00;
                // The "0x" prefix is added here, so hexA must hold bare hex digits, at most eight
                // of them to fit a uint.
                Value = Convert.ToUInt32("0x" + hexA, 16);
                wData2 = 0x0000;
                wData1 = 0x0000;
                // The value is split into bytes. For 0x12345678: wData2 = 0x5678, bYL = 0x56, bYH
                // = 0x78, wData1 = 0x1234, bAL = 0x12, bAH = 0x34. The names are kept as they are,
                // with bYL holding the high byte of the low word.
                wData2 = (ushort)(Value % 65536);
                bYL = (byte)(wData2 / 256 & 255);
                bYH = (byte)(wData2 % 256 & 255);
                wData1 = (ushort)(Value / 65536);
                bAL = (byte)(wData1 / 256 & 255);
                bAH = (byte)(wData1 % 256 & 255);

                // On a table miss, addr1 is set to 0x10, which gives function 16 (write multiple
                // registers) at register 0x03:(tt-0x70)*2, quantity 2 and byte count 4. For tt
                // 0x72 the register is 0x0304. Other modules send the data as 12 34 56 78, while
                // tTH8 sends the low word first as 56 78 12 34.
                if (ModbusTable.GetModbus(io, ref p, ref addr1, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    //-----fixed 4/16-----
                    addr1 = 0x10;
                    if (io.module.ID == "tTH8")
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, addr1, (tt - 0x70) * 2,bYL,bYH,bAL,bAH);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, addr1, (tt - 0x70) * 2,bAL,bAH, bYL, bYH);
                    }

                    byte[] header = Protocol.ModbusStrToByte(p.cmd);
                    byte[] buffer1 = new byte[1024];
                    ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer1, ref pNRSErrCode);
                    if (ret == (short)RETURN_CODE.NORMAL)
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer1, pErrCode);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                    else
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer1, pErrCode);
                    }  
                }
                else if (io.module.ID == "7005")
                    ret = (short)ModFun.modWriteLong(io, ref p, (ushort)((int)addr + ((tt - 0x70) * 2)), (uint)Value, true);
                else
                    ret = (short)ModFun.modWriteLong(io, ref p, (ushort)((int)addr + ((tt - 0x70) * 2)), (uint)Value, false);

                p.cmdType = (int)CmdType.SET;
                // B repeats the split. Its fallback register adds 0x20, so tt 0x72 gives 0x0324.
                // addr1 is not reset here and keeps what the A step or this lookup left.
                p.cmdName = "USER_DEFINED_TYPE_B";

                Value = 0x00;
                Value = Convert.ToUInt32("0x" + hexB, 16);
                wData2 = 0x0000;
                wData1 = 0x0000;
                wData2 = (ushort)(Value % 65536);
                bYL = (byte)(wData2 / 256 & 255);
                bYH = (byte)(wData2 % 256 & 255);
                wData1 = (ushort)(Value / 65536);
                bAL = (byte)(wData1 / 256 & 255);
                bAH = (byte)(wData1 % 256 & 255);

                if (ModbusTable.GetModbus(io, ref p, ref addr1, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    //-----fixed 4/16-----
                    if (io.module.ID == "tTH8")
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, addr1, 0x20 + (tt - 0x70) * 2, bYL, bYH, bAL, bAH);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, addr1, 0x20 + (tt - 0x70) * 2, bAL, bAH, bYL, bYH);
                    }

                    byte[] header = Protocol.ModbusStrToByte(p.cmd);
                    byte[] buffer2 = new byte[1024];
                    ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer2, ref pNRSErrCode);
                    if (ret == (short)RETURN_CODE.NORMAL)
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer2, pErrCode);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                    else
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer2, pErrCode);
                    } 
                }
                else if (io.module.ID == "7005")
                    ret = (short)ModFun.modWriteLong(io, ref p, (ushort)((int)addr + ((tt - 0x70) * 2)), (uint)Value, true);
                else
                    ret = (short)ModFun.modWriteLong(io, ref p, (ushort)((int)addr + ((tt - 0x70) * 2)), (uint)Value, false);

                p.cmdType = (int)CmdType.SET;
                // C uses an offset of 0x40 (0x0344 for tt 0x72). For tt 0x70–0x7F the offsets
                // 0x00–0x1E stay below 0x20, so the A, B and C blocks do not overlap.
                p.cmdName = "USER_DEFINED_TYPE_C";
                    
                Value = 0x00;
                Value = Convert.ToUInt32("0x" + hexC, 16);
                wData2 = 0x0000;
                wData1 = 0x0000;
                wData2 = (ushort)(Value % 65536);
                bYL = (byte)(wData2 / 256 & 255);
                bYH = (byte)(wData2 % 256 & 255);
                wData1 = (ushort)(Value / 65536);
                bAL = (byte)(wData1 / 256 & 255);
                bAH = (byte)(wData1 % 256 & 255);

                if (ModbusTable.GetModbus(io, ref p, ref addr1, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    //-----fixed 4/16-----
                    if (io.module.ID == "tTH8")
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, addr1, 0x40 + (tt - 0x70) * 2, bYL, bYH, bAL, bAH);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, addr1, 0x40 + (tt - 0x70) * 2, bAL, bAH, bYL, bYH);
                    }

                    byte[] header = Protocol.ModbusStrToByte(p.cmd);
                    byte[] buffer3 = new byte[1024];
                    ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer3, ref pNRSErrCode);
                    if (ret == (short)RETURN_CODE.NORMAL)
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer3, pErrCode);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                    else
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer3, pErrCode);
                    }  
                }
                else if (io.module.ID == "7005")
                    ret = (short)ModFun.modWriteLong(io, ref p, (ushort)((int)addr + ((tt - 0x70) * 2)), (uint)Value, true);
                else
                    ret = (short)ModFun.modWriteLong(io, ref p, (ushort)((int)addr + ((tt - 0x70) * 2)), (uint)Value, false);
               
                // Each Modbus step overwrites ret, so this branch returns only the C write's
                // status.
                break;
            // Any other protocol value returns MODULE_NOT_SUPPORT_FORMAT without sending anything.
            default:
                ret = (short)IO_SET_CODE.MODULE_NOT_SUPPORT_FORMAT;
                break;
        }

        return ret;
    }

    /// <summary>
    /// Reads A, B and C for type code tt into the ref strings. Each string changes only when its
    /// own read succeeds, and the return value is the status of the C step, because every step
    /// overwrites ret.
    /// </summary>
    public static short GetUserDefineTypeCode(CIO io, ref CmdDebug p, byte tt, ref string hexA, ref string hexB, ref string hexC)
    {
        short ret = 0;
        short pNRSErrCode = 0;
        short pErrCode = 0;
        int line = -1;
        string pResData = string.Empty;
        p.cmdType = (int)CmdType.GET;
        
        switch (io.useProtocol)
        {
            case (int)USING_PROTOCOL.NONE://none
            case (int)USING_PROTOCOL.ASCII:   //ASCII
                string cmd = string.Empty;
                string replyCmd = string.Empty;
                p.cmdName = "USER_DEFINE_TYPE_A";

                if (io.module.moduleType == -1)//tcp server
                {
                    cmd = string.Format("@{0:X2}GAT{1:X2}", io.netAddress, tt);
                }

                p.cmd = cmd;
                // The stored layout is "40SAT" + tt + "C" + value + "21F", so the value starts at
                // index 8. For example, "40SAT72C0000ABCD21F" yields "0000ABCD" and '!' (from
                // "21"), giving "!010000ABCD" for address 1.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    line = -1;
                    var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                    pResData = io.GetCmd(type, ref line);
                    if (pResData == string.Empty || line < 0)
                        ret = (short)WARNING_CODE.GET_MODULE_CONF_FAIL;
                    else
                    {
                        var hexValue = Convert.ToChar(Convert.ToByte(pResData.Substring(pResData.Length - 3, 2), 16)).ToString();
                        var hexValueSub = pResData.Substring(8, 8);
                        replyCmd = string.Format("{0}{1:X2}{2}", hexValue, io.netAddress, hexValueSub);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                }
                // The live exchange replaces the stored reply whenever the module is online.
                if (io.isOffline == false)
                    ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);
                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    p.responseTime = pNRSErrCode;
                    p.rec = replyCmd;
                    if (replyCmd[0] != '!')
                        ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                    else
                    {
                        // Takes the eight hex digits after '!' and the two-character address.
                        hexA = replyCmd.Substring(3, 8);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            line = -1;
                            var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                            pResData = io.GetCmd(type, ref line);
                            var hexValue = replyCmd.Substring(3);
                            // Rewrites the entry in the layout read above. The description for tt
                            // 0x72 and "0000ABCD" becomes "[72h]0000ABCDh".
                            pResData = "40SAT" + string.Format("{0:X2}", tt) + "C" + hexValue + "21F";
                            io.UpdateCmd(ref line, type, pResData);
                            io.UpdateDescr(ref io, type, "[" + tt.ToString("X2") + "h]" + hexA + "h");
                        }
                    }
                }

                // B reuses ret, so a failed A result is replaced by whatever B produces.
                p.cmdName = "USER_DEFINE_TYPE_B";

                if (io.module.moduleType == -1)//tcp server
                {
                    cmd = string.Format("@{0:X2}GBT{1:X2}", io.netAddress, tt);
                }

                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    line = -1;
                    var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                    pResData = io.GetCmd(type, ref line);
                    if (pResData == string.Empty || line < 0)
                        ret = (short)WARNING_CODE.GET_MODULE_CONF_FAIL;
                    else
                    {
                        var hexValue = Convert.ToChar(Convert.ToByte(pResData.Substring(pResData.Length - 3, 2), 16)).ToString();
                        var hexValueSub = pResData.Substring(8, 8);
                        replyCmd = string.Format("{0}{1:X2}{2}", hexValue, io.netAddress, hexValueSub);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                }
                if (io.isOffline == false)
                    ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);
                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    p.responseTime = pNRSErrCode;
                    p.rec = replyCmd;
                    if (replyCmd[0] != '!')
                        ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                    else
                    {
                        hexB = replyCmd.Substring(3, 8);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            line = -1;
                            var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                            pResData = io.GetCmd(type, ref line);
                            var hexValue = replyCmd.Substring(3);
                            pResData = "40SBT" + string.Format("{0:X2}", tt) + "C" + hexValue + "21F";
                            io.UpdateCmd(ref line, type, pResData);
                            io.UpdateDescr(ref io, type, "[" + tt.ToString("X2") + "h]" + hexB + "h");
                        }
                    }
                }

                // C repeats the same read, parse and rewrite with "GCT" and the C key.
                p.cmdName = "USER_DEFINE_TYPE_C";

                if (io.module.moduleType == -1)//tcp server
                {
                    cmd = string.Format("@{0:X2}GCT{1:X2}", io.netAddress, tt);
                }

                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    line = -1;
                    var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                    pResData = io.GetCmd(type, ref line);
                    if (pResData == string.Empty || line < 0)
                        ret = (short)WARNING_CODE.GET_MODULE_CONF_FAIL;
                    else
                    {
                        var hexValue = Convert.ToChar(Convert.ToByte(pResData.Substring(pResData.Length - 3, 2), 16)).ToString();
                        var hexValueSub = pResData.Substring(8, 8);
                        replyCmd = string.Format("{0}{1:X2}{2}", hexValue, io.netAddress, hexValueSub);

                        ret = (short)RETURN_CODE.NORMAL;
                    }
                }
                if (io.isOffline == false)
                    ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);
                if (ret == (short)RETURN_CODE.NORMAL)
                {
                    p.responseTime = pNRSErrCode;
                    p.rec = replyCmd;
                    if (replyCmd[0] != '!')
                        ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                    else
                    {
                        hexC = replyCmd.Substring(3, 8);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            line = -1;
                            var type = string.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                            pResData = io.GetCmd(type, ref line);
                            var hexValue = replyCmd.Substring(3);
                            pResData = "40SCT" + string.Format("{0:X2}", tt) + "C" + hexValue + "21F";
                            io.UpdateCmd(ref line, type, pResData);
                            io.UpdateDescr(ref io, type, "[" + tt.ToString("X2") + "h]" + hexC + "h");
                        }
                    }
                }

                break;

            case (int)USING_PROTOCOL.MODBUS_03:  //Modbus_03
            case (int)USING_PROTOCOL.MODBUS_04:  //Modbus_04
            case (int)USING_PROTOCOL.MODBUS_01:  //Modbus_01
                p.cmdType = (int)CmdType.GET;
                
                uint ret1 = 0;
                ushort addr = 0;
                // addr starts as 0x03 and addr1 as the offset (tt-0x70)*2; the lookup may replace
                // both. Here they are passed as (addr, addr1), which is the reverse of the
                // setter's order.
                ushort addr1 = (ushort)((tt - 0x70) * 2);
                string buffer = string.Empty;

                p.cmdName = "USER_DEFINED_TYPE_A";

                ret1 = 0;
                addr = 0x03;
                addr1 = (ushort)((tt - 0x70) * 2);

                if (ModbusTable.GetModbus(io, ref p, ref addr, ref addr1) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    addr = 0x03;
                    // The fallback frame "AA 03 03 off 00 02" is function 03 (read holding
                    // registers) at register 0x0300 plus the offset, quantity 2.
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02",
                    io.netAddress, addr, (tt - 0x70) * 2);
                    //-----fixed 4/16-----

                    byte[] header = Protocol.ModbusStrToByte(p.cmd);
                    byte[] buffer1 = new byte[1024];
                    ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer1, ref pNRSErrCode);
                    if (ret == (short)RETURN_CODE.NORMAL)
                    {

                        // Bytes 3–6 are the four data bytes after the address, function code and
                        // byte count. For tTH8 the second register comes first, which matches the
                        // low-word-first order the setter writes; for example, bytes 56 78 12 34
                        // give "12345678".
                        if (io.module.ID == "tTH8")
                        {
                            hexA = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", buffer1[5], buffer1[6], buffer1[3], buffer1[4]);
                        }
                        else
                        {
                            hexA = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", buffer1[3], buffer1[4], buffer1[5], buffer1[6]);
                        }
                             
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer1, pErrCode);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                    else
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer1, pErrCode);
                    }  
                }
                else
                {
                    // On a table hit, the read uses addr1 plus the offset. The bool is false only
                    // for tTH8, and on success ret1 is printed as eight uppercase hex digits, so
                    // 0xABCD gives "0000ABCD".
                    if (io.module.ID == "tTH8")
                    {
                        ret = (short)ModFun.modReadLong(io, ref p, addr, (ushort)((int)addr1 + ((tt - 0x70) * 2)), ref ret1, false);
                    }
                    else
                    {
                        ret = (short)ModFun.modReadLong(io, ref p, addr, (ushort)((int)addr1 + ((tt - 0x70) * 2)), ref ret1, true);
                    }
                    if (ret == (short)RETURN_CODE.NORMAL)
                        hexA = string.Format("{0:X8}", ret1);
                }
                
                // The description is updated even when the read failed, using hexA as it stands.
                io.UpdateDescr(ref io, p.cmdName, "[" + tt.ToString("X2") + "h]" + hexA + "h");

                p.cmdType = (int)CmdType.GET;
                p.cmdName = "USER_DEFINED_TYPE_B";

                // Only addr is reset to 0x03 for B; addr1 keeps whatever the A lookup left. The
                // fallback register adds 0x20.
                addr = 0x03;

                if (ModbusTable.GetModbus(io, ref p, ref addr, ref addr1) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02",
                    io.netAddress, addr, 0x20 + (tt - 0x70) * 2);
                    //-----fixed 4/16-----

                    byte[] header = Protocol.ModbusStrToByte(p.cmd);
                    byte[] buffer2 = new byte[1024];
                    ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer2, ref pNRSErrCode);
                    if (ret == (short)RETURN_CODE.NORMAL)
                    {
                        if (io.module.ID == "tTH8")
                        {
                            hexB = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", buffer2[5], buffer2[6], buffer2[3], buffer2[4]);
                        }
                        else
                        {
                            hexB = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", buffer2[3], buffer2[4], buffer2[5], buffer2[6]);
                        }

                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer2, pErrCode);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                    else
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer2, pErrCode);
                    }   
                }
                else
                {
                    if (io.module.ID == "tTH8")
                    {
                        ret = (short)ModFun.modReadLong(io, ref p, addr, (ushort)((int)addr1 + ((tt - 0x70) * 2)), ref ret1, false);
                    }
                    else
                    {
                        ret = (short)ModFun.modReadLong(io, ref p, addr, (ushort)((int)addr1 + ((tt - 0x70) * 2)), ref ret1, true);
                    }
                        
                    if (ret == (short)RETURN_CODE.NORMAL)
                        hexB = string.Format("{0:X8}", ret1);
                }
                
                io.UpdateDescr(ref io, p.cmdName, "[" + tt.ToString("X2") + "h]" + hexB + "h");

                p.cmdType = (int)CmdType.GET;
                p.cmdName = "USER_DEFINED_TYPE_C";

                addr = 0x03;

                // Unlike A and B, the C frame is formatted before the lookup, using 0x40 plus the
                // offset.
                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 02",
                io.netAddress, addr, 0x40 + (tt - 0x70) * 2);

                if (ModbusTable.GetModbus(io, ref p, ref addr, ref addr1) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    //-----fixed 4/16-----

                    byte[] header = Protocol.ModbusStrToByte(p.cmd);
                    byte[] buffer3 = new byte[1024];
                    ret = (short)io.doModbusCmd(p, (short)header.Length, header, ref pErrCode, buffer3, ref pNRSErrCode);
                    if (ret == (short)RETURN_CODE.NORMAL)
                    {
                        if (io.module.ID == "tTH8")
                        {
                            hexC = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", buffer3[5], buffer3[6], buffer3[3], buffer3[4]);
                        }
                        else
                        {
                            hexC = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", buffer3[3], buffer3[4], buffer3[5], buffer3[6]);
                        }

                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer3, pErrCode);
                        ret = (short)RETURN_CODE.NORMAL;
                    }
                    else
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = Protocol.ModbusByteToStr(buffer3, pErrCode);
                    }  
                }
                else
                {
                    if (io.module.ID == "tTH8")
                    {
                        ret = (short)ModFun.modReadLong(io, ref p, addr, (ushort)((int)addr1 + ((tt - 0x70) * 2)), ref ret1, false);
                    }
                    else
                    {
                        ret = (short)ModFun.modReadLong(io, ref p, addr, (ushort)((int)addr1 + ((tt - 0x70) * 2)), ref ret1, true);
                    }
                        
                    if (ret == (short)RETURN_CODE.NORMAL)
                        hexC = string.Format("{0:X8}", ret1);
                }
                
                io.UpdateDescr(ref io, p.cmdName, "[" + tt.ToString("X2") + "h]" + hexC + "h");

                // Only the Modbus branch mirrors the three values into SetUserDefineTypeCode
                // before the first update finishes, using a separate CmdDebug.
                if (io.hasFinishFirstUpdate == false)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug cmddebug = new CmdDebug("SET");
                    SetUserDefineTypeCode(io, ref cmddebug, tt, hexA, hexB, hexC);
                    p.needUpdateSetCmd = false;
                }

                break;

            default:
                ret = (short)IO_SET_CODE.MODULE_NOT_SUPPORT_FORMAT;
                break;
        }

        return ret;

    }

    #region "dl3xx ONLY"
    public static short SetDL30xBuzzer(CIO io, ref CmdDebug p, short Interval)
    {
        short ret = 0;
        short pNRSErrCode = 0;
        short pErrCode = 0;

        p.cmdType = (int)CmdType.SET;

        p.cmdName = "BUZZER_INTERVAL";

        switch (io.useProtocol)
        {
            case (int)USING_PROTOCOL.NONE://none
            case (int)USING_PROTOCOL.ASCII:   //ASCII
                if (io.module.moduleType == -1)//tcp server
                {
                    string cmd = string.Empty;
                    string replyCmd = string.Empty;

                    if (io.module.moduleType == -1)//tcp server
                    {
                        cmd = string.Format("@{0:X2}BA{1:X2}", io.netAddress, Interval);
                    }

                    p.cmd = cmd;
                    // Stored under "BUZZER_INTERVAL" with the text after the address, e.g. "BA05",
                    // as its value.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int line = (int)-1;
                        string hexValue = string.Empty;
                        hexValue = cmd.Substring(3);
                        var type = "BUZZER_INTERVAL";
                        io.SetCmd(ref line, string.Format("{0:X2}", Convert.ToByte(cmd[0])), type, hexValue, ref replyCmd);
                        if (line < 0)
                            ret = (short)IO_SET_CODE.OFFLINE_LIST_SET_ERROR;
                        else
                            ret = (short)RETURN_CODE.NORMAL;
                    }
                    // The live exchange replaces the store result when the module is online.
                    if (io.isOffline == false)
                        ret = (short)io.doDCONCmd(p, ref pErrCode, p.cmd, ref replyCmd, ref pNRSErrCode);

                    if (ret == (short)RETURN_CODE.NORMAL)
                    {
                        p.responseTime = pNRSErrCode;
                        p.rec = replyCmd;
                        if (replyCmd[0] != '!')
                            ret = (short)IO_SET_CODE.RESPOSE_ERROR;
                    }
                }
                break;

            case (int)USING_PROTOCOL.MODBUS_03:  //Modbus_03
            case (int)USING_PROTOCOL.MODBUS_04:  //Modbus_04
            case (int)USING_PROTOCOL.MODBUS_01:  //Modbus_01
                ushort addr1 = 0x0000;
                ushort addr = 0x03;
                string buffer = string.Empty;

                // The lookup may supply the register through addr1; on a miss the register falls
                // back to 0x01F0. Only addr1 is passed to modWriteInt.
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref addr1) == false)
                {
                    addr1 = 0x01f0;
                }

                ret = (short)ModFun.modWriteInt(io, ref p, addr1, Interval);
                if (ret == (short)RETURN_CODE.NORMAL)
                    ret = (short)RETURN_CODE.NORMAL;

                break;
            // Any other protocol value returns MODULE_NOT_SUPPORT_FORMAT without sending anything.
            default:
                ret = (short)IO_SET_CODE.MODULE_NOT_SUPPORT_FORMAT;
                break;

        }

        return ret;

    }
    #endregion

    #endregion

}
}
