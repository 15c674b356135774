/*
 * Shows and changes a module's LED display mode and text through a small group box. The
 * constructor builds a mode spinner limited to 0–15, a text box and a Set button, then fills them
 * from the module with updateRefresh. Set sends the chosen mode together with the format kept from
 * the last mode read, and sends the text only when it is not empty. It then rereads both values so
 * that the controls show what the module now reports.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The LED display panel of the AI windows (module IDs with "D"): the display mode and the
    /// data shown, read when the panel is made (AIProtocol.GetLEDMode, GetLEDData) and written by
    /// Set (SetLEDMode, then SetLEDData when a data text is given).
    /// </summary>
    public class LEDCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        private CIO gIO;
        private bool OfflineFlag;
        /// <summary>
        /// Keeps the format returned by GetLEDMode. btnSet_Click sends it back unchanged with the
        /// new mode, so it stays 0 until a mode read succeeds.
        /// </summary>
        private short ledFormat = 0;
        private GroupBox grp = new GroupBox();
        private NumericUpDown nudMode = new NumericUpDown();
        private TextBox txtData = new TextBox();
        private Button btnSet = new Button();

        public LEDCtrl(CIO io, bool ifOffline)
        {
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            gIO = io;
            OfflineFlag = ifOffline;
            grp.Text = "LED Display";
            grp.Dock = DockStyle.Fill;
            this.Controls.Add(grp);
            AddLabel("Mode", 22);
            // Minimum stays at the NumericUpDown default of 0, which gives the same 0–15 range
            // that updateRefresh clamps to.
            nudMode.Maximum = 15;
            nudMode.Size = new Size(60, 20);
            nudMode.Location = new Point(60, 20);
            grp.Controls.Add(nudMode);
            AddLabel("Data", 48);
            txtData.Size = new Size(80, 20);
            txtData.Location = new Point(60, 46);
            grp.Controls.Add(txtData);
            btnSet.Text = "Set";
            btnSet.Location = new Point(150, 45);
            btnSet.Click += new EventHandler(btnSet_Click);
            grp.Controls.Add(btnSet);
            this.Size = new Size(240, 80);
            updateRefresh();
        }

        private void AddLabel(string text, int top)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(10, top);
            grp.Controls.Add(lb);
        }

        /// <summary>Reads the LED mode and, where the module answers it, the LED data.</summary>
        public void updateRefresh()
        {
            short mode = 0;
            CmdDebug cmd = new CmdDebug("GetLEDMode");
            if (AIProtocol.GetLEDMode(gIO, ref cmd, ref mode, ref ledFormat) == 0)
                nudMode.Value = Math.Max(0, Math.Min(15, (int)mode));
            // Seeding data with the current text means a failed read leaves the box unchanged.
            string data = txtData.Text;
            cmd = new CmdDebug("GetLEDData");
            if (AIProtocol.GetLEDData(gIO, ref cmd, ref data) == 0)
                txtData.Text = data;
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    CmdDebug cmd = new CmdDebug("SetLEDMode");
                    // The spinner's decimal value is cast to short. The mode call's result does
                    // not gate the data write that follows.
                    AIProtocol.SetLEDMode(gIO, ref cmd, (short)nudMode.Value, ledFormat);
                    if (txtData.Text != String.Empty)
                    {
                        cmd = new CmdDebug("SetLEDData");
                        AIProtocol.SetLEDData(gIO, ref cmd, txtData.Text);
                    }
                    // The reread replaces what the user typed with the module's own values, where
                    // the reads succeed.
                    updateRefresh();
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SetLEDMode");
            }
            Var.waitFlag = false;
        }
    }
}
