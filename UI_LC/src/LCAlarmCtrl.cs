/*
 * Stacks four I/O sub-controls that share one CIO, each placed 5 pixels below the one before, with
 * an analog-input label at the bottom. Each Update method forwards to the matching control, and
 * UpdateLCAI reads the analog inputs itself and writes them into that label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>The LC101/LC102 I/O page: DI, counter, latch and DO controls and the LC analog inputs.</summary>
    public class LCAlarmCtrl : UserControl
    {
        public string assemName = "LCAlarmCtrl";
        public string assemVer = string.Empty;
        private CIO gIO;
        private DICtrl di;
        private DICntCtrl diCnt;
        private DILatchCtrl diLatch;
        private DOCtrl doCtl;
        private Label lbAI = new Label();

        public LCAlarmCtrl(CIO io, bool ifOffline)
        {
            gIO = io;
            assemVer = GetType().Assembly.GetName().Version.ToString();
            di = new DICtrl(io, ifOffline);
            diCnt = new DICntCtrl(io, ifOffline, false);
            diLatch = new DILatchCtrl(io, ifOffline);
            doCtl = new DOCtrl(io, ifOffline);
            // Each Top is taken from the height of the control above at construction time, in the
            // chain di, diCnt, diLatch, doCtl, lbAI. A control inserted into the stack must be
            // linked into this chain.
            diCnt.Top = di.Bottom + 5;
            diLatch.Top = diCnt.Bottom + 5;
            doCtl.Top = diLatch.Bottom + 5;
            lbAI.Top = doCtl.Bottom + 5;
            lbAI.AutoSize = true;
            Controls.AddRange(new Control[] { di, diCnt, diLatch, doCtl, lbAI });
            // The width takes only di and doCtl into account, and the height ends 5 pixels below
            // the label.
            Size = new Size(Math.Max(di.Width, doCtl.Width), lbAI.Bottom + 5);
        }

        public void UpdateDI() { di.UpdateDI(); }
        public void UpdateDILatch() { diLatch.UpdateDILatch(); }
        public void UpdateCnt() { diCnt.UpdateCnt(); }
        public void UpdateDO() { doCtl.UpdateDO(); }

        public void UpdateLCAI()
        {
            CmdDebug dbg = new CmdDebug("");
            // The channel count is 1 when the module ID contains the single-channel model string
            // checked here, and 2 otherwise. val always has room for two values.
            short ch = (short)(gIO.module.ID.IndexOf("LC101") >= 0 ? 1 : 2);
            float[] val = new float[2];
            // On a nonzero result the label keeps its previous text. With two channels the text
            // reads like "AI: 1.5, 2.25".
            if (AIProtocol.ReadLCAI(gIO, ref dbg, ch, val) == 0)
                lbAI.Text = "AI: " + val[0] + (ch == 2 ? ", " + val[1] : "");
        }
    }
}
