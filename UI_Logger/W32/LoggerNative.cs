using System.IO;

namespace LANNOTRA
{
    /// <summary>
    /// FilePattern结构体
    /// </summary>
    public struct FilePattern
    {
        /// <summary>
        /// 文件保存方式　0:不保存 1:顺序保存 2:特定周期内保存
        /// </summary>
        public short saveMode;
        /// <summary>
        /// 保存周期　0:每天的　1:每周7的　2:每个月的
        /// </summary>
        public short saveInterval;
        /// <summary>
        /// 是否采用默认的文件名　1:默认　0:用户设定
        /// </summary>
        public bool ifDefaultName;
        /// <summary>
        /// 文件名称
        /// </summary>
        public string fileName;
        /// <summary>
        /// Writer for the log file; fOpened tells whether it is open.
        /// </summary>
        public StreamWriter useLog;
        /// <summary>
        /// 文件是否已经被打开
        /// </summary>
        public bool fOpened;
        public string fileStamp;
    }

    /// <summary>
    /// State of one repeated logged command: tick times, the expected reply and its compare mode,
    /// and counts of sends, timeouts and errors.
    /// </summary>
    public struct LogPattern{
        public CIO io;
        public double preTicks;
        public double nextCmdTicks;
        public double cmdTicks;
        public string comparedStr;
        public short compareMode;
        public CmdDebug cmdPtn;
        public uint sendLoopCnt;
        public short errType;// 0:timeout 1:checksum error 2:other error
        public uint timeoutCnt;
        public uint errorCnt;
        public bool finished;
    }
}
