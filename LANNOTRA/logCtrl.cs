/*
 * Shows a module's data logger settings in one group box and writes them back in one pass. The
 * constructor lays out the rows and then calls LoadSettings, so the controls start with the
 * module's values. btnSet_Click writes overwrite, sample mode, period, start and end in that
 * order, then rereads the settings and the status so the page shows what the module kept.
 * UpdateLogStatus stands alone so the host can poll only the status. Every read changes a control
 * only when its call returns 0, so a failed read leaves the previous value on screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The logger page of the AI and data logger windows: the logging status (AIProtocol.
    /// GetDLLogStatus, read by UpdateLogStatus on each monitor pass) and the logging settings -
    /// overwrite, sample mode, sample period, start and end time - read when the page is made and
    /// written by Set (Get/SetDLOverwrite, SampleMode, SamplePeriod, StartLog, EndLog).
    /// </summary>
    public class logCtrl : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;
        private GroupBox grp = new GroupBox();
        private Label lbStatus = new Label();
        private CheckBox chkOverwrite = new CheckBox();
        private ComboBox cboMode = new ComboBox();
        /// <summary>
        /// Hours, minutes and seconds of the sample period. The constructor caps index 0 at 23 and
        /// the others at 59, the same caps LoadSettings applies before assigning.
        /// </summary>
        private NumericUpDown[] nudPeriod = new NumericUpDown[3];
        private DateTimePicker dtStart = new DateTimePicker();
        private DateTimePicker dtEnd = new DateTimePicker();
        private Button btnSet = new Button();

        public logCtrl(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            grp.Text = "Data Logger";
            grp.Dock = DockStyle.Fill;
            this.Controls.Add(grp);
            AddRow("Status", 0, lbStatus);
            chkOverwrite.Text = "Overwrite when full";
            AddRow("Overwrite", 1, chkOverwrite);
            cboMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMode.Items.AddRange(new object[] { "0: stop", "1: run", "2: run in period" });
            AddRow("Sample mode", 2, cboMode);
            // Passing null places only the caption. The three period boxes are placed by hand
            // below at y 98, which is this row's 20 + 26 * 3.
            AddRow("Sample period", 3, null);
            for (int i = 0; i < 3; i++)
            {
                nudPeriod[i] = new NumericUpDown();
                nudPeriod[i].Maximum = i == 0 ? 23 : 59;
                nudPeriod[i].Size = new Size(45, 20);
                // x steps by 50 (110, 160, 210), so each 45-wide box leaves a 5-pixel gap to the
                // next.
                nudPeriod[i].Location = new Point(110 + 50 * i, 98);
                grp.Controls.Add(nudPeriod[i]);
            }
            dtStart.Format = dtEnd.Format = DateTimePickerFormat.Custom;
            dtStart.CustomFormat = dtEnd.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            AddRow("Start time", 4, dtStart);
            AddRow("End time", 5, dtEnd);
            btnSet.Text = "Set";
            btnSet.Location = new Point(110, 180);
            btnSet.Click += new EventHandler(btnSet_Click);
            grp.Controls.Add(btnSet);
            this.Size = new Size(400, 220);
            LoadSettings();
        }

        /// <summary>
        /// Captions go at 24 + 26 * row and controls at 20 + 26 * row, so each caption sits 4
        /// pixels lower to line up with its control's text. Labels get width 100 and other controls
        /// 160.
        /// </summary>
        private void AddRow(string text, int row, Control c)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(10, 24 + 26 * row);
            grp.Controls.Add(lb);
            if (c == null) return;
            c.Location = new Point(110, 20 + 26 * row);
            c.Width = c is Label ? 100 : 160;
            grp.Controls.Add(c);
        }

        /// <summary>Reads the logging status; the windows call it on each monitor pass.</summary>
        public void UpdateLogStatus()
        {
            short status = 0;
            CmdDebug cmd = new CmdDebug("GetDLLogStatus");
            if (AIProtocol.GetDLLogStatus(gIO, ref cmd, ref status) == 0)
                lbStatus.Text = status.ToString();
        }

        /// <summary>Reads the logging settings.</summary>
        private void LoadSettings()
        {
            // One set of shorts is reused by every read. h, mi and s first carry the period and
            // are then overwritten by the start time and again by the end time.
            short v = 0, y = 0, mo = 0, d = 0, h = 0, mi = 0, s = 0;
            CmdDebug cmd = new CmdDebug("GetDLOverwrite");
            if (AIProtocol.GetDLOverwrite(gIO, ref cmd, ref v) == 0) chkOverwrite.Checked = v != 0;
            cmd = new CmdDebug("GetDLSampleMode");
            // The range check keeps SelectedIndex from throwing when the module reports a mode
            // outside the three listed; in that case the list keeps its old choice.
            if (AIProtocol.GetDLSampleMode(gIO, ref cmd, ref v) == 0 && v >= 0 && v < cboMode.Items.Count) cboMode.SelectedIndex = v;
            cmd = new CmdDebug("GetDLSamplePeriod");
            if (AIProtocol.GetDLSamplePeriod(gIO, ref cmd, ref h, ref mi, ref s) == 0)
            {
                // NumericUpDown.Value throws above Maximum, so each part is capped at the
                // constructor's maximum; e.g. a period hour of 30 shows as 23.
                nudPeriod[0].Value = Math.Min(h, (short)23);
                nudPeriod[1].Value = Math.Min(mi, (short)59);
                nudPeriod[2].Value = Math.Min(s, (short)59);
            }
            cmd = new CmdDebug("GetDLStartLog");
            if (AIProtocol.GetDLStartLog(gIO, ref cmd, ref y, ref mo, ref d, ref h, ref mi, ref s) == 0) ShowTime(dtStart, y, mo, d, h, mi, s);
            cmd = new CmdDebug("GetDLEndLog");
            if (AIProtocol.GetDLEndLog(gIO, ref cmd, ref y, ref mo, ref d, ref h, ref mi, ref s) == 0) ShowTime(dtEnd, y, mo, d, h, mi, s);
        }

        private static void ShowTime(DateTimePicker dt, short y, short mo, short d, short h, short mi, short s)
        {
            // An impossible date, such as month 0, makes the DateTime constructor throw
            // ArgumentOutOfRangeException, which derives from ArgumentException. The picker then
            // keeps its previous value.
            try { dt.Value = new DateTime(y, mo, d, h, mi, s); }
            catch (ArgumentException) { }
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            // waitFlag holds off monitor passes while the writes run. It is cleared after the
            // catch, so it is released even when a write throws.
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    DateTime b = dtStart.Value, en = dtEnd.Value;
                    CmdDebug cmd = new CmdDebug("SetDLOverwrite");
                    // Write results are not checked, so every write is attempted. The reread below
                    // shows what the module actually holds.
                    AIProtocol.SetDLOverwrite(gIO, ref cmd, (short)(chkOverwrite.Checked ? 1 : 0));
                    cmd = new CmdDebug("SetDLSampleMode");
                    // With no selection SelectedIndex is -1, so mode 0 is sent.
                    AIProtocol.SetDLSampleMode(gIO, ref cmd, (short)Math.Max(cboMode.SelectedIndex, 0));
                    cmd = new CmdDebug("SetDLSamplePeriod");
                    AIProtocol.SetDLSamplePeriod(gIO, ref cmd, (short)nudPeriod[0].Value, (short)nudPeriod[1].Value, (short)nudPeriod[2].Value);
                    cmd = new CmdDebug("SetDLStartLog");
                    AIProtocol.SetDLStartLog(gIO, ref cmd, (short)b.Year, (short)b.Month, (short)b.Day, (short)b.Hour, (short)b.Minute, (short)b.Second);
                    cmd = new CmdDebug("SetDLEndLog");
                    AIProtocol.SetDLEndLog(gIO, ref cmd, (short)en.Year, (short)en.Month, (short)en.Day, (short)en.Hour, (short)en.Minute, (short)en.Second);
                    // Rereading after the writes puts the module's stored values back on the page,
                    // so a value the module did not keep shows its old setting again.
                    LoadSettings();
                    UpdateLogStatus();
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SetDLLog");
            }
            Var.waitFlag = false;
        }
    }
}
