/*
 * Shows and edits a BLE module's Bluetooth settings through BLEProtocol calls on one shared CIO.
 * The constructor builds a fixed layout, then fills it with LoadConfig. Refresh Master and Set
 * each send commands and, where they go on, read every setting back so the page shows what the
 * module now holds. A shared CmdDebug carries the command name that error boxes use as their
 * caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Bluetooth settings page of the BLE modules' windows, on BLEProtocol: it shows the master and device MAC and the signal level, and writes the
    /// password (with its enable flag), the device and group numbers and the RF power, then asks
    /// the module to take the new settings (UpdateBLE_Config).
    /// </summary>
    public class bleCtrl : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;
        private TextBox txtMasterMAC, txtDeviceMAC, txtRSSI, txtPassword, txtDeviceNum, txtGroupNum;
        private CheckBox ckPassword;
        private ComboBox cboRFPower;
        private Button btnRefreshMaster, btnSetBLE;

        /// <summary>
        /// Every control must exist before LoadConfig runs at the end, because LoadConfig writes
        /// straight into them.
        /// </summary>
        public bleCtrl(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            this.Size = new Size(400, 250);
            txtMasterMAC = NewText("Master MAC", 0, true);
            txtDeviceMAC = NewText("Device MAC", 1, true);
            txtRSSI = NewText("RSSI", 2, true);
            ckPassword = new CheckBox();
            ckPassword.Text = "Password";
            ckPassword.SetBounds(10, 100, 120, 20);
            this.Controls.Add(ckPassword);
            txtPassword = NewText("", 3, false);
            txtDeviceNum = NewText("Device Number", 4, false);
            txtGroupNum = NewText("Group Number", 5, false);
            cboRFPower = new ComboBox();
            cboRFPower.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i <= 8; i++)
                cboRFPower.Items.Add(i.ToString());
            cboRFPower.SetBounds(140, 190, 160, 20);
            this.Controls.Add(cboRFPower);
            Label lbRFPower = new Label();
            lbRFPower.Text = "RF Power";
            lbRFPower.SetBounds(10, 190, 120, 20);
            this.Controls.Add(lbRFPower);
            btnRefreshMaster = NewButton("Refresh Master", 310, 10, new EventHandler(btnRefreshMaster_Click));
            btnSetBLE = NewButton("Set", 310, 190, new EventHandler(btnSetBLE_Click));
            LoadConfig();
        }

        /// <summary>
        /// Rows are 30 pixels apart from y=10, so row 3 lands at y=100, level with the password
        /// check box. That is why the password box is given an empty title and gets no label of its
        /// own.
        /// </summary>
        private TextBox NewText(string title, int row, bool readOnly)
        {
            Label lb = new Label();
            lb.Text = title;
            lb.SetBounds(10, 10 + row * 30, 120, 20);
            TextBox txt = new TextBox();
            txt.SetBounds(140, 10 + row * 30, 160, 20);
            txt.ReadOnly = readOnly;
            if (title != "")
                this.Controls.Add(lb);
            this.Controls.Add(txt);
            return txt;
        }

        /// <summary>
        /// All buttons share one 110 by 25 size and are placed by absolute position.
        /// </summary>
        private Button NewButton(string text, int x, int y, EventHandler click)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.SetBounds(x, y, 110, 25);
            btn.Click += click;
            this.Controls.Add(btn);
            return btn;
        }

        /// <summary>Reads the settings into the page; a setting that cannot be read stays empty.</summary>
        private void LoadConfig()
        {
            // The string and short buffers are reused from call to call. A read that fails leaves
            // its control unchanged, so on a reload it keeps the value shown before.
            string mac = string.Empty, pwd = string.Empty;
            short val = 0;
            CmdDebug cmd = new CmdDebug("BLE");
            if (BLEProtocol.GetBLE_Master_MAC(gIO, ref cmd, ref mac) == 0) txtMasterMAC.Text = mac;
            if (BLEProtocol.GetBLE_Device_MAC(gIO, ref cmd, ref mac) == 0) txtDeviceMAC.Text = mac;
            if (BLEProtocol.GetBLE_RSSI(gIO, ref cmd, ref val) == 0) txtRSSI.Text = val.ToString();
            if (BLEProtocol.GetBLE_EnableStatus(gIO, ref cmd, ref val) == 0) ckPassword.Checked = val != 0;
            if (BLEProtocol.GetBLE_Password(gIO, ref cmd, ref pwd) == 0) txtPassword.Text = pwd;
            if (BLEProtocol.GetBLE_Device_Num(gIO, ref cmd, ref val) == 0) txtDeviceNum.Text = val.ToString();
            if (BLEProtocol.GetBLE_Group_Num(gIO, ref cmd, ref val) == 0) txtGroupNum.Text = val.ToString();
            // The 0..8 check matches the nine RF power items, so an out-of-range reply leaves the
            // selection as it is rather than throwing on SelectedIndex.
            if (BLEProtocol.GetBLE_FR_Power(gIO, ref cmd, ref val) == 0 && val >= 0 && val <= 8) cboRFPower.SelectedIndex = val;
        }

        private void btnRefreshMaster_Click(object sender, EventArgs e)
        {
            CmdDebug cmd = new CmdDebug("BLE");
            // The page is only read back after the refresh command succeeds.
            if (Report(BLEProtocol.RefreshBLE_Master(gIO, ref cmd), cmd))
                LoadConfig();
        }

        /// <summary>Writes the settings in turn, stopping at the first that fails (its error code is shown), then reads them back.</summary>
        private void btnSetBLE_Click(object sender, EventArgs e)
        {
            // The whole block is skipped when waitReady does not return true, but waitFlag is
            // always cleared at the end.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                try
                {
                    CmdDebug cmd = new CmdDebug("BLE");
                    // The && chain stops at the first failing Report, so UpdateBLE_Config is only
                    // sent when all five writes return 0. Convert.ToInt16 throws on empty,
                    // non-numeric, or out-of-range text (outside -32768..32767), which skips to
                    // the catch. Math.Max turns a SelectedIndex of -1, meaning nothing is chosen,
                    // into power 0.
                    if (Report(BLEProtocol.SetBLE_EnableStatus(gIO, ref cmd, (short)(ckPassword.Checked ? 1 : 0)), cmd)
                        && Report(BLEProtocol.SetBLE_Device_Password(gIO, ref cmd, txtPassword.Text), cmd)
                        && Report(BLEProtocol.SetBLE_Device_Num(gIO, ref cmd, Convert.ToInt16(txtDeviceNum.Text)), cmd)
                        && Report(BLEProtocol.SetBLE_Group_Num(gIO, ref cmd, Convert.ToInt16(txtGroupNum.Text)), cmd)
                        && Report(BLEProtocol.SetBLE_FR_Power(gIO, ref cmd, (short)Math.Max(0, cboRFPower.SelectedIndex)), cmd))
                        Report(BLEProtocol.UpdateBLE_Config(gIO, ref cmd), cmd);
                    // The read-back runs even after a failed write, but not after an exception.
                    LoadConfig();
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Set BLE failed");
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Returns true only for code 0. Any other code is shown with its text from ErrorCodeStr,
        /// using the command name as the box title.
        /// </summary>
        private bool Report(short err, CmdDebug cmd)
        {
            if (err != 0)
                MessageBox.Show("Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")", cmd.cmdName);
            return err == 0;
        }
    }
}
