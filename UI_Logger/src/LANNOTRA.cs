/*
 * Plain data holders for a logger: FilePattern keeps one file's save settings and open writer,
 * while LogPattern keeps a channel's command timing, expected-reply comparison and error counters.
 */
using System;
using System.IO;

namespace LANNOTRA
{
    /// <summary>
    /// Being a struct, copies share one useLog writer but each keeps its own fOpened flag.
    /// </summary>
    public struct FilePattern
    {
        public Int16 saveMode;      //0:not save, 1:only string, 2:with time & prefix, 3:full
        public Int16 saveInterval;
        public bool ifDefaultName;
        public string fileName;
        public StreamWriter useLog;
        public string fileStamp;
        public bool fOpened;
    }
    public struct LogPattern
    {
        public CIO io;
        public double preTicks;
        public double nextCmdTicks;
        public string comparedStr;
        public Int16 compareMode;       //0: not compare , 1: "==", 2: "StartWith."
        public CmdDebug cmdPtn;
        public UInt32 sendLoopCnt;
        public Int16 errType;
        public UInt32 timeoutCnt;
        public UInt32 errorCnt;
        public bool finished;
    }
}
