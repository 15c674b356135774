/*
 * Reads a module's high and low digital-input latches into two byte buffers, paints them on two
 * banks of lamps, and clears them on request. The constructor fixes the channel count, sizes the
 * buffers and builds the lamps once. UpdateDILatch then refills the buffers from two reads, high
 * first, and hands them to ShowLamps. The clear button zeroes the same buffers after sending its
 * command and repaints. The lamp arrays and buffers are shared by all three paths and are indexed
 * by channel number. Since only ReadDILatch writes nonzero values into the buffers, an offline
 * panel keeps every buffer entry at zero.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The DI latch panel placed under DICtrl on the DI plug-in windows: a row of lamps for the
    /// high latch and one for the low latch (eight channels a row, as DICtrl), and a button that
    /// clears both. UpdateDILatch reads both latches from the module (DIOProtocol.ReadDILatch,
    /// HiLo 1 and 0); the clear button sends DIOProtocol.ClearDILatch. Offline, the lamps stay off
    /// and nothing is sent.
    /// </summary>
    public class DILatchCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        private readonly CIO gIO;
        private readonly bool OffLineFlag;
        private readonly int diCh;
        private ledPic[] ledHigh;
        private ledPic[] ledLow;
        private byte[] highBits;
        private byte[] lowBits;
        private Label lbHigh;
        private Label lbLow;
        private Button btnClear;

        public DILatchCtrl(CIO io, bool ifOffline)
        {
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();

            gIO = io;
            OffLineFlag = ifOffline;
            // A negative channel count is treated as 0, which leaves a panel with two labels and
            // the button but no lamps.
            diCh = Math.Max((int)io.module.diCh, 0);
            // Both buffers hold at least one element even with no channels. ShowLamps reads only
            // the first diCh entries, so the spare element is never shown.
            highBits = new byte[Math.Max(diCh, 1)];
            lowBits = new byte[Math.Max(diCh, 1)];
            InitUI();
        }

        private void InitUI()
        {
            this.SuspendLayout();
            const int left = 90;
            int rowH = Var.led_h + 4;
            // Rounds up to whole rows of eight: 12 channels give (12 + 7) / 8 = 2 rows, and 8
            // channels give exactly 1.
            int rows = (diCh + 7) / 8;
            int colW = 0;

            lbHigh = new Label();
            lbHigh.Text = "High Latch";
            lbHigh.AutoSize = true;
            lbHigh.Location = new Point(0, 2);
            this.Controls.Add(lbHigh);

            ledHigh = new ledPic[diCh];
            ledLow = new ledPic[diCh];
            for (int i = 0; i < diCh; i++)
            {
                ledHigh[i] = new ledPic(0, i, Var.led_w, Var.led_h, Var.led_s);
                // Lamp i goes to column i % 8 of row i / 8. For example, lamp 10 lands in column 2
                // of the second row, 90 + 2 * (width + 15) pixels from the left and rowH pixels
                // down.
                ledHigh[i].Location = new Point(left + (i % 8) * (ledHigh[i].Width + 15), (i / 8) * rowH);
                this.Controls.Add(ledHigh[i]);
                // colW ends as the rightmost lamp edge, and the control's width is taken from it
                // at the end of InitUI.
                colW = Math.Max(colW, ledHigh[i].Right);
            }
            // The low bank starts below every high row, with a 5-pixel gap, so the two banks never
            // overlap whatever the row count.
            int lowTop = rows * rowH + 5;
            lbLow = new Label();
            lbLow.Text = "Low Latch";
            lbLow.AutoSize = true;
            lbLow.Location = new Point(0, lowTop + 2);
            this.Controls.Add(lbLow);
            for (int i = 0; i < diCh; i++)
            {
                ledLow[i] = new ledPic(0, i, Var.led_w, Var.led_h, Var.led_s);
                // Each low lamp copies the X position of its high lamp, so the two banks line up
                // channel by channel.
                ledLow[i].Location = new Point(ledHigh[i].Left, lowTop + (i / 8) * rowH);
                this.Controls.Add(ledLow[i]);
            }

            btnClear = new Button();
            btnClear.Text = "Clear Latch";
            btnClear.Size = new Size(100, 25);
            btnClear.Location = new Point(0, lowTop + rows * rowH + 5);
            btnClear.Enabled = !OffLineFlag;
            btnClear.Click += new EventHandler(btnClear_Click);
            this.Controls.Add(btnClear);

            // Sized to the wider of the lamp rows and the button, plus a 4-pixel margin, and tall
            // enough to end just under the button.
            this.Size = new Size(Math.Max(colW, btnClear.Width) + 4, btnClear.Bottom + 4);
            this.ResumeLayout(false);
        }

        /// <summary>Reads the high and low latches and shows them on the lamps.</summary>
        public void UpdateDILatch()
        {
            // With no channels there are no lamps, so no read is sent.
            if (diCh == 0)
            {
                return;
            }
            if (!OffLineFlag)
            {
                uint value = 0;
                CmdDebug cmdHi = new CmdDebug("ReadDILatch");
                if (DIOProtocol.ReadDILatch(gIO, ref cmdHi, 1, ref value, highBits) != 0)
                {
                    // A failed high read blanks the high bank instead of leaving bits from an
                    // earlier read on show. The low read still runs afterwards.
                    Array.Clear(highBits, 0, highBits.Length);
                }
                CmdDebug cmdLo = new CmdDebug("ReadDILatch");
                if (DIOProtocol.ReadDILatch(gIO, ref cmdLo, 0, ref value, lowBits) != 0)
                {
                    Array.Clear(lowBits, 0, lowBits.Length);
                }
            }
            ShowLamps();
        }

        private void ShowLamps()
        {
            Color on = Color.FromArgb(Var.diOnColor._R, Var.diOnColor._G, Var.diOnColor._B);
            Color off = Color.FromArgb(Var.diOffColor._R, Var.diOffColor._G, Var.diOffColor._B);
            for (int i = 0; i < diCh; i++)
            {
                // Only a byte of exactly 1 lights a lamp. Any other value, including values above
                // 1, shows the off colour.
                ledHigh[i].SetColor(highBits[i] == 1 ? on : off);
                ledLow[i].SetColor(lowBits[i] == 1 ? on : off);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (OffLineFlag)
            {
                return;
            }
            // waitFlag is set for the whole operation and reset after the try/catch, so an
            // exception from the clear does not leave it set.
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    CmdDebug cmd = new CmdDebug("ClearDILatch");
                    // The return code of ClearDILatch is not examined. Both buffers are zeroed and
                    // repainted once the call returns without throwing.
                    DIOProtocol.ClearDILatch(gIO, ref cmd);
                    Array.Clear(highBits, 0, highBits.Length);
                    Array.Clear(lowBits, 0, lowBits.Length);
                    ShowLamps();
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are passed to EventCenter with a fixed title instead of escaping the
                // click handler.
                EventCenter.Raise(ex.Message, "Exception at ClearDILatch");
            }
            Var.waitFlag = false;
        }
    }
}
