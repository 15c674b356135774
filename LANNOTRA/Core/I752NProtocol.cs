using System;
using System.Text;

namespace LANNOTRA
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>
    /// Ascii protocol of I752N namespace (define and declare).
    /// </summary>
    ///-------------------------------------------------------------------------------------------------

    public static class I752NProtocol
    {
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA[Cr]' Sets address (AA) of the I-752N module in EEPROM. 
        /// The new setting is enabled after the module is reset. 
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="aa">input, Attribute value is valid between [0x00, 0xFF]</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------
		public static short SetStartAA(CIO io, ref CmdDebug p, byte aa)
        {
            // This writes the new address to the module or the offline list. Once the write is
            // acknowledged, io switches to that address so later commands reach the module under
            // it.
            short scon = 0, rdl = 0, er = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "START_AA";
			if (io.module.moduleType == Def.moTypeI752N) //I-752N
			{
				cmdOff = string.Format("${0:X2}A{1:X2}", io.netAddress, aa);
			}
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    // remote8K modules never use the offline list, so for them only the live exchange sets
		    // er.
		    if (io.hasOfflineCmdList  && !io.module.remote8K)
		    {
				int  idx = -1;
				string cmd = "START_AA";
                // This requires the I-752N module type. For any other type cmdOff stays empty and
                // Substring(3) throws ArgumentOutOfRangeException. For example, netAddress 0x01
                // and aa 0x05 give "$01A05" and the value "A05".
                string value = cmdOff.Substring(3);
				// cmdOff[0] is always '$', so the header passed to SetCmd is its two-digit hex
				// code "24".
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			// A live exchange overwrites whatever the offline list produced, so the list's result
			// decides er only when isOffline is set. The list is still updated first, so it
			// records the requested setting even when the module is reached.
			if (!io.isOffline)
                er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
			if (er == (short)error.c_Error_OK)
            {
                // rdl comes from doDCONCmd and stays 0 when the result came from the offline list.
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				// io.netAddress changes only after a '!' acknowledgment, so a rejected or failed
				// command leaves the old address in use for later commands.
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else { io.netAddress = aa; EventCenter.UpdateAddress(io); }
            }
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'KX [Cr]' Set Disable/Enable checksum function of I-752N module.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="checksum">bit0 =1：Enable checksum, bit0=0: Disable checksum</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------		
        public static short SetChecksum(CIO io, ref CmdDebug p, byte checksum)
        {
            short scon = 0, rdl = 0, er = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "CHECKSUM";
			if (io.module.moduleType == Def.moTypeI752N) //I-752N
			{
				// {1:X} writes the checksum in hex without padding. For example, netAddress 0x01
				// and checksum 1 give "$01K1".
				cmdOff = string.Format("${0:X2}K{1:X}", io.netAddress, checksum);
			}
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList  && !io.module.remote8K)
		    {
				int  idx = -1;
				string cmd = "CHECKSUM";
                string value = cmdOff.Substring(3);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)			
                er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
            }
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AAK[Cr]' Returns the current checksum status (Enabled/Disabled) of the I-752N module. 
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="checksum">bit0 =1：checksum enable, bit0 = 0: checksum disable</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------			
        public static short GetChecksum(CIO io, ref CmdDebug p, ref byte checksum)
        {
            // This reads the checksum setting from the offline list when one is active and from
            // the module when online, then writes the result back into the list.
            short scon = 0, rdl = 0, er = 0;
            int idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "CHECKSUM";
			if (io.module.moduleType == Def.moTypeI752N) //I-752N
			{
				cmdOff = string.Format("${0:X2}K{1:X2}", io.netAddress, checksum);
			}
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {				
				cmd_check = "CHECKSUM";
				// GetCmd returns both the stored entry and its index. An empty entry or a negative
				// index means the command is not in the list.
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er = (short)error.c_Error_cmd_not_there;
				else
				{
				    // Only the single character after "24K" is taken as the value, so a stored
				    // checksum entry holds a one-digit setting. For example, with netAddress 0x01
				    // the entry "24K121F" rebuilds a reply whose Substring(3) is "1".
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
				    string strEndChar = val_check.Substring(3, 1);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strEndChar);
					er = (short)error.c_Error_OK;
				}				
			}
			#endregion			
			if (!io.isOffline)
                er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				// Substring(0, 1) requires a non-empty reply. p.rec is set first so the raw reply
				// stays in the trace even when it is rejected.
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
                else
                {
					// The text after the three-character header ('!' plus two address digits) is
					// parsed as a decimal number. A non-numeric tail makes Convert.ToByte throw
					// FormatException.
					checksum = Convert.ToByte(recOff.Substring(3));
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = "CHECKSUM";
						// GetCmd is called here only to locate idx. The entry text it returns is
						// replaced by the freshly read value.
						val_check = io.GetCmd(cmd_check, out idx);
						string v = recOff.Substring(3);
						val_check=string.Concat("24K" + v + "21F");
						// The stored entry is rewritten after every successful read, live or from
						// the list, so the list follows the module's last reported value.
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						// checksum indexes Var.checksumStr, so any value past the end of that
						// array throws after the entry has already been updated.
						io.UpdateDescr(ref io, cmd_check, Var.checksumStr[checksum]);//Update ctl tab
					}
					#endregion
				}
			}
            return er;
        }
        
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Returns the baudrate of COM1(Internal) of the I-752N module.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="baud">
        /// The selected COM  baud rate.<br/>
        /// 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200<br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------			
        public static short GetCOMBaud(CIO io, ref CmdDebug p, int port, ref int baud)
        {
            // Each COM read follows the same steps: build the query, optionally rebuild a reply
            // from the stored entry, query the module when online, parse the value, then refresh
            // the stored entry.
            short scon = 0, rdl = 0, er = 0, ch = 0;
            int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_BAUDRATE";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    // Port 2 maps to channel 0 on the module's own address, and port 1 maps to channel
			    // 1 on the same address. Any higher port n maps to channel 1 on address netAddress
			    // + n − 2. For example, netAddress 0x01 and port 3 give "$02B1".
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}B{1}", dev, ch);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check = string.Format("COM{0}_BAUDRATE",port);
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er= (short)error.c_Error_cmd_not_there;
				else
				{
				    // The two hex digits just before the last character are turned back into the
				    // reply's leading character. The acknowledgment check below passes only if
				    // that character is '!', so the stored trailer must encode it.
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					int nComIdxPos = 4;
					// Stored entries have the shape "24" + command letter + one filler character +
					// value + three trailing characters, so the value starts at index 4 and its
					// length is Length − 7. For example, "24Bp960021F" has length 11 and gives
					// Substring(4, 4) = "9600".
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    // The simulated reply is the leading character, the two-digit address and the
				    // value, so the later Substring(3) lands on the value exactly as it does for a
				    // live reply.
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
                else
                {
					// The baud digits after the header are decimal. For example, the reply
					// "!019600" gives 9600.
					baud = Convert.ToInt32(recOff.Substring(3));
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_BAUDRATE",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						// The stored entry keeps the literal 'p' as filler, not the port number.
						// The offline parser above skips four characters to account for it, so
						// this shape and nComIdxPos must change together.
						val_check=string.Concat("24Bp"+ value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						io.UpdateDescr(ref io, cmd_check, baud.ToString());//Update ctl tab
					}
					#endregion
				}
			}
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Sets baudrate of COM1(Internal) in the EEPROM of the I-752N module.
        /// The new setting is enabled after the module is reset.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2.</param>
        /// <param name="baud">
        ///The selected COM  baud rate.<br/>
        /// 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200<br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short SetCOMBaud(CIO io, ref CmdDebug p, int port, int baud)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0; int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_BAUDRATE";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    // The port-to-channel mapping must match GetCOMBaud, or a later read addresses a
			    // different channel than this write.
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			// The baud rate is written in decimal. For example, netAddress 0x01, port 1 and baud
			// 9600 give "$01B19600", and the offline value is "B19600".
			cmdOff = string.Format("${0:X2}B{1}{2}", dev, ch, baud);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList && !io.module.remote8K)
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd = string.Format("COM{0}_BAUDRATE",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
           }
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Returns the data bit setting of COM1(Internal) of the I-752N module.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="databit">
        /// input, Setting value of COM data bit.
        /// 5,6,7,8 <br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short GetCOMDataBit(CIO io, ref CmdDebug p, int port, ref Byte databit)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0;
			int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_DATABIT";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; 
				else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}D{1}", dev, ch);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check =string.Format("COM{0}_DATABIT",port);
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er= (short)error.c_Error_cmd_not_there;
				else
				{
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					int nComIdxPos = 4;
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}						
			}
			#endregion			
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else
				{
					databit = Convert.ToByte(recOff.Substring(3));
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_DATABIT",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						val_check=string.Concat("24Dp"+ value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						io.UpdateDescr(ref io, cmd_check, databit.ToString());//Update ctl tab
					}
					#endregion
				}
			}
            return er;
        }
        
		///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Sets the data bit setting of COM1(Internal) in the EEPROM of I-752N module. 
        /// The new setting is enabled after the module is reset.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>	
        /// <param name="port">input, 1 or 2</param>
        /// <param name="databit">
        /// input, Setting value of COM data bit.
        /// 5,6,7,8 <br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short SetCOMDataBit(CIO io, ref CmdDebug p, int port, byte databit)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0; int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_DATABIT";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}D{1}{2}", dev, ch, databit);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd =string.Format("COM{0}_DATABIT",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
			    p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }				
			}
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Returns the parity setting of COM1(Internal) of the I-752N module.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="parity">  
        /// 0: No Parity <br/>
        /// 1: Odd Parity <br/>
        /// 2: Event Parity <br/>
        /// 3: Mark Parity <br/>
        /// 4: Space Parity
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short GetCOMParity(CIO io, ref CmdDebug p, int port, ref byte parity)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0;
			int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_PARITY";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}P{1}", dev, ch);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check =string.Format("COM{0}_PARITY",port);
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er = (short)error.c_Error_cmd_not_there;
				else
				{
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					int nComIdxPos = 4;
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}
						
			}
			#endregion			
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else
				{
					parity = Convert.ToByte(recOff.Substring(3));
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_PARITY",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						val_check=string.Concat("24Pp"+ value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						io.UpdateDescr(ref io, cmd_check, parity.ToString());//Update ctl tab
					}
					#endregion
				}
			}
            return er;
        }
        
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Sets the parity setting of COM1(Internal) in the EEPROM of I-752N module. 
        /// The new setting is enabled after the module is reset.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="parity">  
        /// 0: No Parity <br/>
        /// 1: Odd Parity <br/>
        /// 2: Event Parity <br/>
        /// 3: Mark Parity <br/>
        /// 4: Space Parity
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------						
        public static short SetCOMParity(CIO io, ref CmdDebug p, int port, byte parity)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0; int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_PARITY";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}P{1}{2}", dev, ch, parity);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd =string.Format("COM{0}_PARITY",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }

			}
            return er;
        }      
		
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Returns the stop bit setting of COM1(Internal) of the I-752N module.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="stopbit">  
        /// 1: One Stop bit <br/>
        /// 2: Two Stop bits <br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short GetCOMStopBit(CIO io, ref CmdDebug p, int port, ref byte stopbit)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0;
			int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_STOPBIT";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}O{1}", dev, ch);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check = string.Format("COM{0}_STOPBIT",port);
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er = (short)error.c_Error_cmd_not_there;
				else
				{
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					int nComIdxPos = 4;
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}
			}
			#endregion								
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else
				{
					stopbit = Convert.ToByte(recOff.Substring(3));
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_STOPBIT",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						val_check=string.Concat("24Op"+ value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						io.UpdateDescr(ref io, cmd_check, stopbit.ToString());//Update ctl tab
					}
					#endregion
				}
			}
            return er;
        }
        
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Sets the stop bit setting of COM1(Internal) in the EEPROM of I-752N module.
        /// The new setting is enabled after the module is reset.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>		
        /// <param name="port">input, 1 or 2.</param>
        /// <param name="stopbit">  
        /// 1: One Stop bit <br/>
        /// 2: Two Stop bits <br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------						
        public static short SetCOMStopBit(CIO io, ref CmdDebug p, int port, byte stopbit)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0; int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_STOPBIT";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}O{1}{2}", dev, ch, stopbit);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd =string.Format("COM{0}_STOPBIT",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
            }
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Returns the transmit mode of COM1(Internal) of the I-752N module.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="endc">  
        /// 0: Delimiter + data + 0x0D (CR) <br/>
        /// 1: Delimiter + data + 0x0D+0x0A (CR + LF) <br/>
        /// 2: Delimiter + data + 0x0A (LF) <br/>
        /// 3: Delimiter + data + 0x0A+0x0D (LF + CR) <br/>
        /// 4: Delimiter + data + No end character. <br/>
        /// 5: Modbus ASCII<br/>
        /// 6: Modbus RTU<br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short GetCOMEndChar(CIO io, ref CmdDebug p, int port, ref byte endc)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0;
			int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			string[] transmitmode=new string[7]{"Delimiter + data + 0x0D (CR)", 
					"Delimiter + data + 0x0D+0x0A (CR+LF)", 
					"Delimiter + data + 0x0A (LF)", 
					"Delimiter + data + 0x0A+0x0D (LF+CR)", 
					"Delimiter + data + No end character", 
					"Modbus ASCII", 
					"Modbus RTU"};
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_TRANSMIT_MODE";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}T{1}", dev, ch);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check =string.Format("COM{0}_TRANSMIT_MODE",port);
				val_check = io.GetCmd(cmd_check, out idx);
 				if (val_check == string.Empty || idx < 0) er = (short)error.c_Error_cmd_not_there;
				else
				{
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					int nComIdxPos = 4;
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}				
			}
			#endregion			
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else
				{
					endc = Convert.ToByte(recOff.Substring(3));
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_TRANSMIT_MODE",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						val_check=string.Concat("24Tp"+ value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						// endc indexes transmitmode, so only 0–6 are valid here. A larger value
						// throws IndexOutOfRangeException after UpdateCmd has already stored it.
						io.UpdateDescr(ref io, cmd_check, transmitmode[endc]);//Update ctl tab
					}
					#endregion
				}
			}
            return er;
        }
        
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$BrX[Cr]' Sets the transmit mode of COM1(Internal) in the EEPROM of I-752N module.  
        /// The new setting is enabled after the module is reset.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="endc">  
        /// 0: Delimiter + data + 0x0D (CR) <br/>
        /// 1: Delimiter + data + 0x0D+0x0A (CR + LF) <br/>
        /// 2: Delimiter + data + 0x0A (LF) <br/>
        /// 3: Delimiter + data + 0x0A+0x0D (LF + CR) <br/>
        /// 4: Delimiter + data + No end character. <br/>
        /// 5: Modbus ASCII<br/>
        /// 6: Modbus RTU<br/>
        /// </param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------					
        public static short SetCOMEndChar(CIO io, ref CmdDebug p, int port, byte endc)
        {
            short scon = 0, rdl = 0, er = 0, ch = 0; int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_TRANSMIT_MODE";
			if(port==2)
			{
				ch = 0;
			    dev=io.netAddress;
			}	
			else
			{	
			    if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			    ch=1;
			}
			cmdOff = string.Format("${0:X2}T{1}{2}", dev, ch, endc);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd =string.Format("COM{0}_TRANSMIT_MODE",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;

				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
			}
            return er;
        }
        
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$N0[Cr]' Use to identify the COM port.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="id">Friendly name of this serial port, user defined.</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short GetCOMID(CIO io, ref CmdDebug p, int port, ref string id)
        {
            short scon = 0, rdl = 0, er = 0;
			int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_ALIAS";
			// Unlike the COM settings commands, no channel digit is sent here. Port 2 gives
			// netAddress + 0, the same address as port 1.
			if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			cmdOff = string.Format("${0:X2}7", dev);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check = string.Format("COM{0}_ALIAS",port);
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er = (short)error.c_Error_cmd_not_there;
				else
				{
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					// Alias entries carry no filler character ("246" + value + trailer), so the
					// value starts at index 3 rather than 4. For example, "246Pump21F" has length
					// 10 and gives Substring(3, 4) = "Pump".
					int nComIdxPos = 3;
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}
			}
			#endregion			
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else
				{
					id = recOff.Substring(3);
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_ALIAS",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						val_check=string.Concat("246"+ value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						io.UpdateDescr(ref io, cmd_check, id);//Update ctl tab
					}
					#endregion
				}				
			}
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$N1data[Cr]' Used to define the Friendly name of this serial port by user.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="id">Friendly name of this serial port, user defined.</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------				
        public static short SetCOMID(CIO io, ref CmdDebug p, int port, string id)
        {
            short scon = 0, rdl = 0, er = 0;
            int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_ALIAS";
			if(port==1)
			    dev=io.netAddress; 
			else 
			    dev=port-2+io.netAddress;
			// id is appended as-is after the command character. A null id formats as empty, which
			// sends the bare prefix.
			cmdOff = string.Format("${0:X2}6{1}", dev, id);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd =string.Format("COM{0}_ALIAS",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
			}
            return er;
        }
        
        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$DrX[Cr]' Used to identify the delimiter start character of the COM port.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="head">String, prefix string, the value(first character) range is 0x20 ~ 0x7D and 0x00 (None)</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------					
        public static short GetCOMDelimiter(CIO io, ref CmdDebug p, int port, ref string head)
        {
            short scon = 0, rdl = 0, er = 0;
			int dev=0, idx = -1;
            string cmdOff = string.Empty; string recOff = string.Empty; string cmd_check = string.Empty; string val_check = string.Empty;
			string value; 
			#region write command trace
			p.cmdType = Def.POLLING;
			p.cmdName = "COM"+port.ToString()+"_DELIMITER";
			// The same address rule as GetCOMID applies: port 1 and port 2 both address
			// netAddress, and no channel digit is sent.
			if(port==1) dev=io.netAddress; else dev=port-2+io.netAddress;
			cmdOff = string.Format("${0:X2}D", dev);
			p.cmd = cmdOff;
			#endregion
			#region Offline
            idx = -1;
		    if (io.hasOfflineCmdList && !io.module.remote8K) 
		    {
				cmd_check = string.Format("COM{0}_DELIMITER",port);
				val_check = io.GetCmd(cmd_check, out idx);
				if (val_check == string.Empty || idx < 0) er = (short)error.c_Error_cmd_not_there;
				else
				{
				    string strHeader = Convert.ToChar(Convert.ToByte(val_check.Substring(val_check.Length - 3, 2), 16)).ToString();
					// Delimiter entries are stored as "24C" + value + trailer with no filler,
					// which is why the start index is 3 here.
					int nComIdxPos = 3;
					int nComIdxLen = val_check.Length - (nComIdxPos + 3);
					string strComIdx = val_check.Substring(nComIdxPos, nComIdxLen);
				    recOff = string.Format("{0}{1:X2}{2}", strHeader, io.netAddress, strComIdx);
				    er = (short)error.c_Error_OK;
				}
			}
			#endregion			
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
				else
				{
					// head receives everything after the three-character header. It is empty if
					// the reply is exactly three characters long.
					head = recOff.Substring(3);
					#region Offline
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						cmd_check = string.Format("COM{0}_DELIMITER",port);
						val_check = io.GetCmd(cmd_check, out idx);
						value = recOff.Substring(3);
						val_check=string.Concat("24C" + value + "21F");
						io.UpdateCmd(ref idx, cmd_check, val_check);//Update cmd for dcon_ok.txt
						io.UpdateDescr(ref io, cmd_check, head);//Update ctl tab
					}
					#endregion
				}				
			}
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: 'AA$CrX[Cr]' Used to define the delimiter start character of the COM port.
        /// (The new setting is only enabled after the module power reset.)
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, 1 or 2</param>
        /// <param name="head">String, prefix string, the value(first character) range is 0x20 ~ 0x7D and 0x00 (None)</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------						
        public static short SetCOMDelimiter(CIO io, ref CmdDebug p, int port, string head)
        {
            short scon = 0, rdl = 0, er = 0;
            int dev = 0;
            string cmdOff = string.Empty; string recOff = string.Empty;
			#region write command trace
			p.cmdType = Def.UNPOLING;
			p.cmdName = "COM"+port.ToString()+"_DELIMITER";
			if(port==1)
			    dev=io.netAddress; 
			else 
			    dev=port-2+io.netAddress;
			// head is appended as-is, so its first character is the delimiter the module receives.
			cmdOff = string.Format("${0:X2}C{1}", dev, head);
			p.cmd = cmdOff;
			#endregion
			#region Offline
		    if (io.hasOfflineCmdList  && !io.module.remote8K)
		    {
				int  idx = -1;
				string value = cmdOff.Substring(3);
				string cmd =string.Format("COM{0}_DELIMITER",port);
				io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdOff[0])), cmd, value, out recOff);
				if (idx < 0) er = (short)error.c_Error_cmd_not_there;
				else er = (short)error.c_Error_OK;
			}
			#endregion			
			if (!io.isOffline)			
				er = io.doDCONCmd(p, out scon, p.cmd, out recOff, out rdl);
            if (er == (short)error.c_Error_OK)
            {
                p.responseTime = rdl;
				p.rec = recOff; //cmd receive string
				if (recOff.Substring(0, 1) != "!") { er = (short)error.c_Error_Receive; }
            }
            return er;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Command: '#AA[data][Cr]' Sends Data to the remote device.
        /// </summary>
        /// 
        /// <param name="io">input</param>
        /// <param name="p">input/output, optional</param>
        /// <param name="port">input, Reserved.</param>
        /// <param name="transmitMode">input, 0~6;Reserved.</param>
        /// <param name="data">input/output, String type command to module.</param>
        /// <param name="recvData">output, the received string.</param>
        /// <returns>The function returns the error code.</returns>
        ///-------------------------------------------------------------------------------------------------
        public static short SendByPass(CIO io, ref CmdDebug p, int port, short transmitMode, string data, ref string recvData)
        {
		    short scon = 0, rdl = 0, er = 0; 
			// In the Modbus modes cmdByte is replaced by the parsed frame. recBytes is the
			// 1024-byte reply buffer handed to doModbusCmd.
			byte[] cmdByte = new byte[128]; byte[] recBytes = new byte[1024];
		    string cmdOff = string.Empty; 
			string endChar=string.Empty;
			int dev=0; 
			#region write command trace
			p.cmdType = 21;
			p.cmdName = "COM"+port.ToString()+"_BYPASS";
			if(port==1) dev=io.netAddress; else dev=io.netAddress;
			cmdOff = data;
			p.cmd = cmdOff;
			#endregion
		    // Offline, nothing is sent: er stays 0 and recvData is left unchanged. A transmitMode
		    // outside 0–6 behaves the same way online.
		    if (!io.isOffline)			
			{
                switch (transmitMode)
                {
					// Modes 0–4 differ only in p.endChar, which must be set before the send.
					case 0: p.endChar = "CR"; er = io.doDCONCmd(p, out scon, p.cmd, out recvData, out rdl); break;
					case 1: p.endChar = "CRLF"; er = io.doDCONCmd(p, out scon, p.cmd, out recvData, out rdl);break;	
					case 2: p.endChar = "LF"; er = io.doDCONCmd(p, out scon, p.cmd, out recvData, out rdl);break;
					case 3: p.endChar = "LFCR"; er = io.doDCONCmd(p, out scon, p.cmd, out recvData, out rdl);break;
					case 4: p.endChar = ""; er = io.doDCONCmd(p, out scon, p.cmd, out recvData, out rdl);break;		
                    case 5: 
					        try
                            {
                                string strHex=string.Empty;
                                // useProtocol is set before parsing, so it already selects Modbus
                                // ASCII even if parsing fails.
                                io.useProtocol = (byte)Def.proModbusASCII;
								strHex = string.Empty;
								string hexstr = cmdOff.Substring(1);
								// The first character is dropped and the rest is split into
								// two-character groups, each followed by a space. For example,
								// ":0103" becomes "01 03 ". An odd trailing character is dropped
								// because the loop runs Length / 2 times.
								for (int i = 0; i < hexstr.Length / 2; i++)
								{
									strHex += hexstr.Substring(i * 2, 2) + " ";
								}
                                cmdByte = Modbus.ModbusStrToByte(strHex);
								p.cmd = cmdOff;
							}
                            catch (Exception ex)
                            {
                                // A format error is reported through EventCenter instead of being
                                // thrown to the caller. Nothing is sent and the address is kept.
                                EventCenter.Raise("Command String Format Error", ex.Message);
                                io.useProtocol = 0;
                                er = (short)error.c_Error_cmd_not_there;
                                break;
                            }
                            // The first frame byte becomes io.netAddress and stays there after
                            // this call. Later commands built from io.netAddress therefore use
                            // that value.
                            io.netAddress = cmdByte[0];
							er=io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, out scon, recBytes, out rdl); 
							// The Modbus reply is taken from p.rec, not from recBytes.
							recvData = p.rec;
							// useProtocol holds the Modbus selection only for this exchange and is
							// set back to 0 afterwards.
							io.useProtocol = 0; 
                       		break;
                    case 6:
					        try
                            {
                                string hexstr = string.Empty;
                                io.useProtocol = (byte)Def.proModbusRTU;
								hexstr = cmdOff;
                                // RTU mode passes the whole data string to ModbusStrToByte,
                                // without dropping a leading character or inserting spaces.
                                cmdByte = Modbus.ModbusStrToByte(hexstr);
								p.cmd = cmdOff;
							}
                            catch (Exception ex)
                            {
                                EventCenter.Raise("Command String Format Error", ex.Message);
                                io.useProtocol = 0;
                                er = (short)error.c_Error_cmd_not_there;
                                break;
                            }
							io.netAddress=cmdByte[0];
							er=io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, out scon, recBytes, out rdl); 
							recvData = p.rec;
							io.useProtocol = 0; 
							break;
                    default:
                        break;
                }
            }
		    return er;
        }
    }
}
