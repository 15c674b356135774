using System;
using System.Windows.Forms;
using System.Runtime.InteropServices; //DllImport 用
using System.IO; //StreamWriter 用

namespace LANNOTRA 
{
	/// <summary>
	/// As a struct, copies share one StreamWriter but keep separate fOpened flags.
	/// </summary>
	public struct FilePattern
	{
		public short	saveMode;			//以 log 存 或 檔 存	
		public short	saveInterval;		//以 Bytes 或 Minutes為單位來存取
		public bool		ifDefaultName;		//使用 Default File Name (Ticks.txt)
		public String 	fileName;			//FileName
		public StreamWriter useLog;			//saveMode 用
		public String	fileStamp;			//給檔名用之年月日小時分秒
		public bool		fOpened;			//file open flag
	}

	/// <summary>
	/// Counters changed on a copy of this struct leave the original unchanged.
	/// </summary>
	public struct LogPattern
	{
		public CIO		io;
		public double	preTicks;
		public double	nextCmdTicks;
		public double	cmdTicks;
		public string	comparedStr;
		public short 	compareMode;		//比對方式 
		public CmdDebug cmdPtn;    
		public uint		sendLoopCnt;
		public short	errType;			//Error Type. 0:no error ; 1: value error ; 2: timeout
		public uint		timeoutCnt;		//io timeout count
		public uint		errorCnt;			//value error count
		public bool		finished;
	}//end struct LogPattern
}
