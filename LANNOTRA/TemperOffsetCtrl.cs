using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The per-channel temperature offset panel of the temperature windows, placed right of the
    /// AI control. A window creates it, tells it which channels hold a
    /// temperature type code (UpdateCHTemperEnable) and refreshes it (updateRefresh). The offset
    /// commands themselves are not in the library yet, so it shows the channels only.
    /// </summary>
    public class TemperOffsetCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        private CIO gIO;
        private bool OfflineFlag;
        private GroupBox grp = new GroupBox();
        private Label[] chLabels;

        public TemperOffsetCtrl(CIO io, bool ifOffline)
        {
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            gIO = io;
            OfflineFlag = ifOffline;
            grp.Text = "Temperature Offset";
            grp.Dock = DockStyle.Fill;
            this.Controls.Add(grp);
            int n = Math.Max((int)gIO.module.aiCh, 0);
            chLabels = new Label[n];
            for (int i = 0; i < n; i++)
            {
                chLabels[i] = new Label();
                chLabels[i].AutoSize = true;
                chLabels[i].Location = new Point(10, 20 + 20 * i);
                chLabels[i].Text = "CH" + i;
                grp.Controls.Add(chLabels[i]);
            }
            this.Size = new Size(160, 30 + 20 * n);
        }

        /// <summary>
        /// Shows each channel's type code (one per channel when multiTypeCode, else the module's
        /// in entry 0).
        /// </summary>
        public void UpdateCHTemperEnable(bool multiTypeCode, byte[] typeCode)
        {
            for (int i = 0; i < chLabels.Length; i++)
            {
                int k = multiTypeCode ? i : 0;
                chLabels[i].Text = (typeCode != null && k < typeCode.Length)
                    ? "CH" + i + " [" + Utility.Hex(typeCode[k], 2) + "]" : "CH" + i;
            }
        }

        public void updateRefresh()
        {
            this.Refresh();
        }
    }
}
