/*
 * Presents 16 universal channels, each switchable between DI and DO with a combo box. A channel
 * shows either a DO check box or a DI status label in the same spot, depending on its
 * configuration bit. The configuration is read on load and after every change, while RunMonitor
 * reads the inputs and reads back the outputs once per call. The activated flag is lowered
 * whenever the code itself sets control values, so the handlers do not send those changes back to
 * the module. Closing hands shutdown to a timer that waits for the current monitor pass to finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Window of a universal DI/DO module (8050) in a remote unit's slot, opened by DCON_8KUIO
    /// and laid out as part 076's frm8050W: each channel is DI or DO by its bit of the UIO config.
    /// </summary>
    public class frmRemote_8KUIO : Form
    {
        public CIO gIO;
        public bool updateFinished = true;
        public bool canShutdown;
        public bool gotFocus;
        private double startLoopTime;
        /// <summary>
        /// This guards the event handlers: it is false while controls are being filled from module
        /// data and during closing.
        /// </summary>
        private bool activated;
        private bool runFlag;
        private bool OfflineFlag;
        private int updateCount;
        private FormUICtrl uiCtrl;
        private ComboBox[] uConfig = new ComboBox[16];
        private CheckBox[] uDO = new CheckBox[16];
        private Label[] uDI = new Label[16];
        /// <summary>
        /// These hold one byte per channel, 0 or 1. The protocol reads fill them, and Var.BitToLong
        /// packs them into a word for writes.
        /// </summary>
        private byte[] DOBits = new byte[16];
        private byte[] DIBits = new byte[16];
        private byte[] uioBit = new byte[16];
        private StatusBar statusBar;
        private Timer timer1;

        public frmRemote_8KUIO(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            InitializeComponent();
            uiCtrl = new FormUICtrl(gIO, this);
        }

        /// <summary>
        /// Channels 0 to 7 go in the left column and 8 to 15 in the right. For channel 11, x = 10 +
        /// 1*330 = 340 and y = 10 + 3*30 = 100. The DO box and the DI label share one position, and
        /// only one of them is visible at a time.
        /// </summary>
        private void InitializeComponent()
        {
            for (int i = 0; i < 16; i++)
            {
                int x = 10 + (i / 8) * 330, y = 10 + (i % 8) * 30;
                Label ch = new Label();
                ch.Text = "CH" + i;
                ch.Location = new Point(x, y + 3);
                ch.Size = new Size(50, 20);
                uConfig[i] = new ComboBox();
                uConfig[i].Name = "cboMode" + i;
                uConfig[i].Tag = i;
                uConfig[i].DropDownStyle = ComboBoxStyle.DropDownList;
                uConfig[i].Items.AddRange(new object[] { "DI", "DO" });
                uConfig[i].Location = new Point(x + 60, y);
                uConfig[i].Size = new Size(70, 23);
                uConfig[i].SelectedIndexChanged += new EventHandler(SetUIOConfig);
                uDO[i] = new CheckBox();
                uDO[i].Name = "ckDO" + i;
                uDO[i].Tag = i;
                uDO[i].Text = "DO" + i;
                uDO[i].Location = new Point(x + 150, y);
                uDO[i].Size = new Size(80, 23);
                uDO[i].Click += new EventHandler(Write_DOBit);
                uDI[i] = new Label();
                uDI[i].Name = "lbDI" + i;
                uDI[i].Location = new Point(x + 150, y);
                uDI[i].Size = new Size(80, 23);
                uDI[i].TextAlign = ContentAlignment.MiddleCenter;
                Controls.AddRange(new Control[] { ch, uConfig[i], uDO[i], uDI[i] });
            }
            statusBar = new StatusBar();
            timer1 = new Timer();
            timer1.Tick += new EventHandler(timer1_Tick);
            Controls.Add(statusBar);
            ClientSize = new Size(680, 290);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "frmRemote_8KUIO";
            Load += new EventHandler(frmRemote_8KUIO_Load);
            Activated += new EventHandler(frmRemote_8KUIO_Activated);
            Closing += new System.ComponentModel.CancelEventHandler(frmRemote_8KUIO_Closing);
        }

        private void SetUIOConfig(object sender, EventArgs e)
        {
            if (!activated) return;
            int index = (int)((Control)sender).Tag;
            // Index 0 is DI and 1 is DO, matching the item order, so the index is stored directly
            // as the channel's bit.
            uioBit[index] = (byte)((ComboBox)sender).SelectedIndex;
            CmdDebug cmd = new CmdDebug("SetUIOConfig");
            // The whole 16-bit configuration is written at once, built from every stored bit, not
            // just the changed channel.
            DIOProtocol.SetUIOConfig(gIO, ref cmd, (ushort)Var.BitToLong(uioBit, 16));
            // Reading back redraws all channels from what the module now holds, so a rejected
            // change is undone on screen.
            GetUIOConfig();
        }

        private void GetUIOConfig()
        {
            ushort uiocfg = 0;
            CmdDebug cmd = new CmdDebug("GetUIOConfig");
            // Setting SelectedIndex below raises SelectedIndexChanged. With activated false,
            // SetUIOConfig returns at once instead of writing again.
            activated = false;
            // On a failed read, the controls keep their state, but activated is still set back to
            // true.
            if (DIOProtocol.GetUIOConfig(gIO, ref cmd, ref uiocfg, uioBit) == 0)
            {
                for (int i = 0; i < 16; i++)
                {
                    uConfig[i].SelectedIndex = uioBit[i];
                    uDO[i].Visible = uioBit[i] == 1;
                    uDI[i].Visible = uioBit[i] != 1;
                }
            }
            activated = true;
        }

        private void Write_DOBit(object sender, EventArgs e)
        {
            if (!activated) return;
            int index = (int)((Control)sender).Tag;
            // The write sends all 16 bits of DOBits, so the other channels' values come from the
            // last readback or click.
            DOBits[index] = (byte)(((CheckBox)sender).Checked ? 1 : 0);
            CmdDebug cmd = new CmdDebug("WriteDO");
            DIOProtocol.WriteDO(gIO, ref cmd, Var.BitToLong(DOBits, 16));
        }

        private void DOReadBack()
        {
            uint value = 0;
            CmdDebug cmd = new CmdDebug("ReadDO");
            if (DIOProtocol.ReadDO(gIO, ref cmd, ref value, DOBits) != 0) return;
            // activated is lowered while the boxes are set from the module's values, as in
            // GetUIOConfig.
            activated = false;
            for (int i = 0; i < 16; i++) uDO[i].Checked = DOBits[i] == 1;
            activated = true;
        }

        private void ReadDI()
        {
            uint value = 0;
            CmdDebug cmd = new CmdDebug("ReadDI");
            if (DIOProtocol.ReadDI(gIO, ref cmd, ref value, DIBits) != 0) return;
            for (int i = 0; i < 16; i++)
            {
                uDI[i].Text = DIBits[i] == 1 ? "ON" : "OFF";
                uDI[i].BackColor = DIBits[i] == 1 ? Color.Red : Color.Gray;
            }
        }

        public void UIRefresh()
        {
            GetUIOConfig();
        }

        public uint RunMonitor()
        {
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;
            // Module I/O happens only after the first activation has set runFlag, and never
            // offline. The timing fields are updated either way.
            if (runFlag && !OfflineFlag)
            {
                try
                {
                    ReadDI();
                    DOReadBack();
                }
                catch (Exception ex)
                {
                    // An exception is shown here and does not skip the timing bookkeeping below.
                    statusBar.Text = "RunMonitor Exception " + ex.Message;
                }
            }
            gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            gIO.updateFinished = true;
            // This is measured again after oneLoopTime, so it can be slightly larger.
            return (uint)(gIO.GetTicks() - startLoopTime);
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
            if (updateCount >= 3) gotFocus = true;
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // No message box appears while activated is false, such as during closing or a
            // configuration read.
            if (activated) MessageBox.Show(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            statusBar.Text = title + "==>" + message;
        }

        private void frmRemote_8KUIO_Load(object sender, EventArgs e)
        {
            Text = gIO.module.ID + " Firmware[" + gIO.module.Firmware + "]";
            GetUIOConfig();
            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
        }

        private void frmRemote_8KUIO_Activated(object sender, EventArgs e)
        {
            // Only the first activation starts monitoring; later activations return here.
            if (runFlag) return;
            runFlag = true;
            RunMonitor();
        }

        private void frmRemote_8KUIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            activated = false;
            // Closing does not shut down directly. It starts a 1 ms timer, and timer1_Tick sets
            // the shutdown flags once no pass is running.
            timer1.Interval = 1;
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // While a monitor pass is still running, the tick returns and the timer tries again on
            // the next tick.
            if (!gIO.updateFinished) return;
            gIO.quit = true;
            runFlag = false;
            updateFinished = true;
            canShutdown = true;
            timer1.Enabled = false;
        }
    }
}
