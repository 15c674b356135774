/*
 * Shows one row of baud rate, data bit, parity and stop bit per COM port, with a Set button for
 * each row. The port count comes from the module's slot count. Each row is read from the converter
 * on load, which is skipped offline unless an offline command list exists, and again after every
 * Set. Set writes only the fields that have a selection, then reads the port back. RunMonitor does
 * no polling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Window of a 752x serial converter, opened by I752N: the settings of its COM
    /// ports (I752NPort), read and written with I752NProtocol.
    /// </summary>
    public class frm752N : Form
    {
        public CIO gIO;
        public bool updateFinished = true;
        public bool canShutdown;
        public bool gotFocus;
        private bool OfflineFlag;
        private int updateCount;
        private FormUICtrl uiCtrl;
        private I752NPort[] ports;
        private ComboBox[] cboBaud, cboDataBit, cboParity, cboStopBit;
        private Button[] btnSet;
        private StatusBar statusBar;
        private static readonly object[] bauds = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        public frm752N(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            // Port 1 and port 2 are on the unit's own address, each further port on the next one.
            int count = Math.Max((int)gIO.module.slotCount, 1) + 1;
            ports = new I752NPort[count];
            InitializeComponent();
            uiCtrl = new FormUICtrl(gIO, this);
        }

        /// <summary>
        /// This builds all four combo columns. Row i is placed at y = 40 + 30*i, so row 2 sits at
        /// 100, level with its Set button.
        /// </summary>
        private ComboBox Combo(string name, int i, int x, int w, object[] items)
        {
            ComboBox c = new ComboBox();
            c.Name = name + i;
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            c.Location = new Point(x, 40 + i * 30);
            c.Size = new Size(w, 23);
            Controls.Add(c);
            return c;
        }

        /// <summary>
        /// This must run after ports is allocated, since every array size and the window height
        /// come from ports.Length. For 4 ports, the client height is 80 + 4*30 = 200.
        /// </summary>
        private void InitializeComponent()
        {
            int n = ports.Length;
            cboBaud = new ComboBox[n]; cboDataBit = new ComboBox[n]; cboParity = new ComboBox[n]; cboStopBit = new ComboBox[n];
            btnSet = new Button[n];
            string[] heads = { "Port", "Baud Rate", "Data Bit", "Parity", "Stop Bit" };
            for (int k = 0; k < heads.Length; k++)
                Controls.Add(new Label { Text = heads[k], Location = new Point(10 + k * 110, 12), Size = new Size(100, 20) });
            for (int i = 0; i < n; i++)
            {
                ports[i] = new I752NPort();
                Controls.Add(new Label { Text = "COM" + (i + 1), Location = new Point(10, 43 + i * 30), Size = new Size(100, 20) });
                cboBaud[i] = Combo("cboBaud", i, 120, 100, bauds);
                cboDataBit[i] = Combo("cboDataBit", i, 230, 100, new object[] { 7, 8 });
                cboParity[i] = Combo("cboParity", i, 340, 100, new object[] { "None", "Even", "Odd" });
                cboStopBit[i] = Combo("cboStopBit", i, 450, 100, new object[] { 1, 2 });
                btnSet[i] = new Button { Name = "btnSet" + i, Text = "Set", Tag = i, Location = new Point(560, 40 + i * 30), Size = new Size(80, 24) };
                btnSet[i].Click += new EventHandler(btnSet_Click);
                Controls.Add(btnSet[i]);
            }
            statusBar = new StatusBar();
            Controls.Add(statusBar);
            ClientSize = new Size(660, 80 + n * 30);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "frm752N";
            Load += new EventHandler(frm752N_Load);
            Closing += new System.ComponentModel.CancelEventHandler(frm752N_Closing);
        }

        private void LoadPort(int i)
        {
            I752NPort s = ports[i];
            // Ports are numbered from 1, while rows and arrays start at 0.
            int port = i + 1;
            CmdDebug cmd = new CmdDebug("COM" + port);
            byte d = 0, p = 0, o = 0;
            // A failed baud read leaves the whole row as it was. Each later field that fails keeps
            // its old value in the I752NPort.
            if (I752NProtocol.GetCOMBaud(gIO, ref cmd, port, ref s.baud) != 0) return;
            if (I752NProtocol.GetCOMDataBit(gIO, ref cmd, port, ref d) == 0) s.dataBit = d;
            if (I752NProtocol.GetCOMParity(gIO, ref cmd, port, ref p) == 0) s.parity = p;
            if (I752NProtocol.GetCOMStopBit(gIO, ref cmd, port, ref o) == 0) s.stopBit = o;
            cboBaud[i].SelectedItem = s.baud;
            cboDataBit[i].SelectedItem = s.dataBit;
            // Parity is chosen by list position. A code of 3 or more clears the selection instead
            // of throwing.
            cboParity[i].SelectedIndex = s.parity < cboParity[i].Items.Count ? s.parity : -1;
            cboStopBit[i].SelectedItem = s.stopBit;
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            int i = (int)((Control)sender).Tag;
            int port = i + 1;
            CmdDebug cmd = new CmdDebug("SetCOM" + port);
            short rc = 0;
            // Unselected fields are not written. Return codes are OR-ed, so any nonzero result
            // marks the whole Set as failed, though the remaining writes are still sent.
            if (cboBaud[i].SelectedItem != null) rc |= I752NProtocol.SetCOMBaud(gIO, ref cmd, port, (int)cboBaud[i].SelectedItem);
            if (cboDataBit[i].SelectedItem != null) rc |= I752NProtocol.SetCOMDataBit(gIO, ref cmd, port, Convert.ToByte(cboDataBit[i].SelectedItem));
            // Parity is written as the list index, the same code LoadPort reads back.
            if (cboParity[i].SelectedIndex >= 0) rc |= I752NProtocol.SetCOMParity(gIO, ref cmd, port, (byte)cboParity[i].SelectedIndex);
            if (cboStopBit[i].SelectedItem != null) rc |= I752NProtocol.SetCOMStopBit(gIO, ref cmd, port, Convert.ToByte(cboStopBit[i].SelectedItem));
            statusBar.Text = "COM" + port + (rc == 0 ? " set" : " setting failed");
            // Reloading shows what the converter now holds, so a rejected value is reverted on
            // screen.
            LoadPort(i);
        }

        public void UIRefresh()
        {
            for (int i = 0; i < ports.Length; i++) LoadPort(i);
        }

        public uint RunMonitor()
        {
            // The pass is reported as done without touching the module; settings change only
            // through UIRefresh and Set.
            gIO.updateFinished = true;
            return 0;
        }

        public void UI_Activated()
        {
            if (WindowState != FormWindowState.Normal)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
            Activate();
            Focus();
            updateCount++;
            // gotFocus turns true from the third call on.
            if (updateCount >= 3) gotFocus = true;
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            statusBar.Text = exceptionSource + "==>" + msg;
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            statusBar.Text = title + "==>" + message;
        }

        public void OnUpdateMessage(string msg)
        {
        }

        private void frm752N_Load(object sender, EventArgs e)
        {
            Text = gIO.module.ID + " Firmware[" + gIO.module.Firmware + "]";
            if (!OfflineFlag || gIO.hasOfflineCmdList) UIRefresh();
            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
        }

        private void frm752N_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flags are set at once on closing, since RunMonitor never leaves a pass running.
            gIO.quit = true;
            updateFinished = true;
            canShutdown = true;
        }
    }
}
