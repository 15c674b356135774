/*
 * Builds the Linear Mapping page in code and keeps it in step with the module through AIProtocol
 * calls. The constructor lays out one row of four boxes for each map, then calls UpdateLinearMap
 * and updateRefresh, so the labels and fields show the module's state as soon as the page exists.
 * btnSet_Click writes the checkbox, every row and both limits, then calls updateRefresh so the
 * boxes show what the module now holds. The type codes in useTypeCode are shared by the row labels
 * and the Set path, so they need an entry for every row Set writes.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Linear Mapping page of the strain gauge window: linear mode
    /// on/off (AIProtocol.Get/SetLinearModeStatus), the source low/high to target low/high map
    /// (Get/SetLinearMapConfig; one map for the 7016/7014, one a channel for the 87016) and the
    /// alarm limits in mapped units (SetLinearAI_AlarmLimit, read back with GetSimpleAI_AlarmLimit).
    /// Read when the page is made and after Set; UpdateLinearMap shows the type codes in use,
    /// which Set passes as the range code of each map.
    /// </summary>
    public class LinearCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        private CIO gIO;
        private bool OfflineFlag;
        private byte[] supportTypeCode;
        private byte[] useTypeCode;
        private bool multiTypeCode;
        private GroupBox grp = new GroupBox();
        private CheckBox chkEnable = new CheckBox();
        private Label[] lbType;
        private TextBox[,] txtMap;
        private TextBox txtLoLimit = new TextBox();
        private TextBox txtHiLimit = new TextBox();
        private Button btnSet = new Button();

        public LinearCtrl(CIO io, bool offline, byte[] supportAITypeCode)
        {
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            gIO = io;
            OfflineFlag = offline;
            supportTypeCode = supportAITypeCode;
            useTypeCode = io.useAITypeCode;
            // Only the 87016 gets one map per channel; every other module ID gets a single row.
            multiTypeCode = io.module.ID == "87016";
            grp.Text = "Linear Mapping";
            grp.Dock = DockStyle.Fill;
            this.Controls.Add(grp);
            chkEnable.Text = "Enable Linear Mapping";
            chkEnable.AutoSize = true;
            chkEnable.Location = new Point(10, 22);
            grp.Controls.Add(chkEnable);
            string[] heads = { "Source Low", "Source High", "Target Low", "Target High" };
            for (int j = 0; j < 4; j++) AddLabel(heads[j], 110 + 90 * j, 52);
            // Row count: aiCh rows on the 87016, and at least one even if aiCh is 0. For example,
            // aiCh 8 gives 8 rows, and any other module gives 1.
            int n = multiTypeCode ? Math.Max((int)gIO.module.aiCh, 1) : 1;
            lbType = new Label[n];
            txtMap = new TextBox[n, 4];
            for (int i = 0; i < n; i++)
            {
                // On single-map modules the label starts empty and UpdateLinearMap fills it with
                // the type code.
                lbType[i] = AddLabel(multiTypeCode ? "CH" + i : "", 10, 78 + 26 * i);
                for (int j = 0; j < 4; j++)
                {
                    txtMap[i, j] = new TextBox();
                    txtMap[i, j].Size = new Size(80, 20);
                    // Boxes sit 90 px apart from x 110, under the headings placed with the same
                    // step, and rows are 26 px apart from y 75.
                    txtMap[i, j].Location = new Point(110 + 90 * j, 75 + 26 * i);
                    grp.Controls.Add(txtMap[i, j]);
                }
            }
            // The limits row goes below the last map row; for example, n = 8 gives top = 293, and
            // the control height is derived from it.
            int top = 85 + 26 * n;
            AddLabel("Low Alarm Limit", 10, top + 3);
            txtLoLimit.Size = new Size(80, 20);
            txtLoLimit.Location = new Point(110, top);
            grp.Controls.Add(txtLoLimit);
            AddLabel("High Alarm Limit", 200, top + 3);
            txtHiLimit.Size = new Size(80, 20);
            txtHiLimit.Location = new Point(320, top);
            grp.Controls.Add(txtHiLimit);
            btnSet.Text = "Set";
            btnSet.Location = new Point(410, top - 1);
            btnSet.Click += new EventHandler(btnSet_Click);
            grp.Controls.Add(btnSet);
            this.Size = new Size(500, top + 40);
            // Labels are filled before the first read, so the codes shown are the ones Set will
            // pass as range codes.
            UpdateLinearMap(useTypeCode);
            updateRefresh();
        }

        private Label AddLabel(string text, int left, int top)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(left, top);
            grp.Controls.Add(lb);
            return lb;
        }

        /// <summary>Shows the type code each map uses (the module's, or each channel's on the 87016).</summary>
        public void UpdateLinearMap(byte[] useAITypeCode)
        {
            useTypeCode = useAITypeCode;
            // Stops at the shorter of the label rows and the codes; a null array leaves every
            // label as it was.
            for (int i = 0; i < lbType.Length && useTypeCode != null && i < useTypeCode.Length; i++)
            {
                string text = (multiTypeCode ? "CH" + i + " " : "") + "[" + Utility.Hex(useTypeCode[i], 2) + "]";
                if (lbType[i].Text != text) lbType[i].Text = text;
            }
        }

        /// <summary>Reads the linear mode, each map and the alarm limits.</summary>
        public void updateRefresh()
        {
            short mode = 0;
            CmdDebug cmd = new CmdDebug("GetLinearModeStatus");
            // Each reading is applied only when its call returns 0; otherwise the box keeps its
            // earlier text. gIO.enableLinear mirrors the mode for other code sharing gIO.
            if (AIProtocol.GetLinearModeStatus(gIO, ref cmd, ref mode) == 0)
            {
                chkEnable.Checked = mode != 0;
                gIO.enableLinear = mode != 0;
            }
            for (int i = 0; i < lbType.Length; i++)
            {
                float sLow = 0, sHigh = 0, tLow = 0, tHigh = 0;
                cmd = new CmdDebug("GetLinearMapConfig");
                // The row index is passed as the channel, so single-map modules only ever read map
                // 0.
                if (AIProtocol.GetLinearMapConfig(gIO, ref cmd, (short)i, ref sLow, ref sHigh, ref tLow, ref tHigh) == 0)
                {
                    txtMap[i, 0].Text = sLow.ToString();
                    txtMap[i, 1].Text = sHigh.ToString();
                    txtMap[i, 2].Text = tLow.ToString();
                    txtMap[i, 3].Text = tHigh.ToString();
                }
            }
            // One variable serves both reads; a failed read leaves its box unchanged even if the
            // other read succeeds.
            float limit = 0;
            cmd = new CmdDebug("GetLowAlarmLimit");
            if (AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref cmd, -1, 0, ref limit) == 0) txtLoLimit.Text = limit.ToString();
            cmd = new CmdDebug("GetHighAlarmLimit");
            if (AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref cmd, -1, 1, ref limit) == 0) txtHiLimit.Text = limit.ToString();
        }

        /// <summary>Writes the linear mode, each map (with its type code as range code) and the alarm limits, and reads them back.</summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            // Var.waitFlag stays raised for the whole write and is cleared at the end, also after
            // an exception, because the catch does not rethrow.
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    CmdDebug cmd = new CmdDebug("SetLinearModeStatus");
                    // Outcomes of the writes are shown through the read-back in updateRefresh, not
                    // from each call's return value.
                    AIProtocol.SetLinearModeStatus(gIO, ref cmd, (byte)(chkEnable.Checked ? 1 : 0));
                    for (int i = 0; i < lbType.Length; i++)
                    {
                        cmd = new CmdDebug("SetLinearMapConfig");
                        // Range code is the row's own code on the 87016 and useTypeCode[0]
                        // otherwise; box text is parsed with Utility.Str2Float.
                        AIProtocol.SetLinearMapConfig(gIO, ref cmd, useTypeCode[multiTypeCode ? i : 0], (short)i,
                            Utility.Str2Float(txtMap[i, 0].Text), Utility.Str2Float(txtMap[i, 1].Text),
                            Utility.Str2Float(txtMap[i, 2].Text), Utility.Str2Float(txtMap[i, 3].Text));
                    }
                    cmd = new CmdDebug("SetLinearLowAlarmLimit");
                    // Selector 0 writes the low limit and 1 the high, both in mapped units.
                    AIProtocol.SetLinearAI_AlarmLimit(gIO, ref cmd, 0, Utility.Str2Float(txtLoLimit.Text));
                    cmd = new CmdDebug("SetLinearHighAlarmLimit");
                    AIProtocol.SetLinearAI_AlarmLimit(gIO, ref cmd, 1, Utility.Str2Float(txtHiLimit.Text));
                    updateRefresh();
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SetLinearMapConfig");
            }
            Var.waitFlag = false;
        }
    }
}
