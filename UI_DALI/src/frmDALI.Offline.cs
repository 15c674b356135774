using System.Collections.Generic;

namespace LANNOTRA
{
    /// <summary>The members LC_305 calls that no frmDALI file holds, as the other module windows have them.</summary>
    public partial class frmDALI
    {
        /// <summary>Writes the module's offline commands to its search-result INI (DCON only).</summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                Log iniLog = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
                iniLog.OpenOverwrite("[SYSTEM]");
                List<string> deviceSection = new List<string>();
                deviceSection.Add("[COMMENTS]");
                deviceSection.AddRange(OffLineIO.INIComment);
                deviceSection.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                for (int index = 0; index < gIO.offlineCmdList.Count; index++)
                    deviceSection.Add(string.Format("{0}={1}", gIO.offlineTitleList[index], gIO.offlineCmdList[index]));
                iniLog.Overwrite(deviceSection);
            }
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
    }
}
