using System;
using System.Diagnostics;
using System.IO;

namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>The file that LogProtocol wrote to last (empty before the first call).</summary>
        public string ProtocolLogFile
        {
            get { return logFile; }
        }

        /// <summary>
        /// Opens a log or report file with the program the system associates with it (eventLog
        /// opens the protocol log after saving it). A missing file or no associated program is
        /// reported through EventCenter, not thrown.
        /// </summary>
        public void OpenFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    EventCenter.Raise("File not found: " + path, "OpenFile");
                    return;
                }
                Process.Start(path);
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at OpenFile");
            }
        }
    }
}
