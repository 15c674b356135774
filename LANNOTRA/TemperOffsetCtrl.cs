using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The per-channel temperature offset panel of the temperature windows, placed right of the
    /// AI control: one offset a channel (-12.8 to +12.7 degrees in tenths), read with
    /// AIProtocol.GetTemperatureOffset (updateRefresh) and written with SetTemperatureOffset (Set).
    /// UpdateCHTemperEnable enables only the channels whose type code is a thermocouple.
    /// </summary>
    public class TemperOffsetCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        private CIO gIO;
        private bool OfflineFlag;
        private GroupBox grp = new GroupBox();
        private Label[] chLabels;
        private NumericUpDown[] nudOffset;
        private Button btnSet = new Button();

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
            nudOffset = new NumericUpDown[n];
            for (int i = 0; i < n; i++)
            {
                chLabels[i] = new Label();
                chLabels[i].AutoSize = true;
                chLabels[i].Location = new Point(10, 22 + 24 * i);
                chLabels[i].Text = "CH" + i;
                grp.Controls.Add(chLabels[i]);
                nudOffset[i] = new NumericUpDown();
                nudOffset[i].DecimalPlaces = 1;
                nudOffset[i].Increment = 0.1M;
                nudOffset[i].Minimum = -12.8M;
                nudOffset[i].Maximum = 12.7M;
                nudOffset[i].Size = new Size(60, 20);
                nudOffset[i].Location = new Point(80, 20 + 24 * i);
                grp.Controls.Add(nudOffset[i]);
            }
            btnSet.Text = "Set";
            btnSet.Location = new Point(80, 22 + 24 * n);
            btnSet.Enabled = !OfflineFlag;
            btnSet.Click += new EventHandler(btnSet_Click);
            grp.Controls.Add(btnSet);
            this.Size = new Size(160, 56 + 24 * n);
        }

        /// <summary>
        /// Enables the channels whose type code (one per channel when multiTypeCode, else the
        /// module's in entry 0) is a thermocouple, types 14 to 25.
        /// </summary>
        public void UpdateCHTemperEnable(bool multiTypeCode, byte[] typeCode)
        {
            for (int i = 0; i < nudOffset.Length; i++)
            {
                int k = multiTypeCode ? i : 0;
                bool thermo = typeCode != null && k < typeCode.Length && typeCode[k] >= 14 && typeCode[k] <= 25;
                chLabels[i].Text = (typeCode != null && k < typeCode.Length)
                    ? "CH" + i + " [" + Utility.Hex(typeCode[k], 2) + "]" : "CH" + i;
                nudOffset[i].Enabled = thermo;
            }
        }

        /// <summary>Reads the offset of each enabled channel.</summary>
        public void updateRefresh()
        {
            for (int i = 0; i < nudOffset.Length && !OfflineFlag; i++)
            {
                if (!nudOffset[i].Enabled) continue;
                float offset = 0;
                CmdDebug cmd = new CmdDebug("GetTemperatureOffset");
                if (AIProtocol.GetTemperatureOffset(gIO, ref cmd, (short)i, ref offset) == 0)
                    nudOffset[i].Value = Math.Max(nudOffset[i].Minimum, Math.Min(nudOffset[i].Maximum, (decimal)offset));
            }
            this.Refresh();
        }

        /// <summary>Writes the offset of each enabled channel, in tenths, and reads them back.</summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    for (int i = 0; i < nudOffset.Length; i++)
                    {
                        if (!nudOffset[i].Enabled) continue;
                        CmdDebug cmd = new CmdDebug("SetTemperatureOffset");
                        AIProtocol.SetTemperatureOffset(gIO, ref cmd, (short)i, (short)Math.Round(nudOffset[i].Value * 10));
                    }
                    updateRefresh();
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SetTemperatureOffset");
            }
            Var.waitFlag = false;
        }
    }
}
