/*
 * Displays one counter or frequency reading per channel of a counter module, with a mode caption
 * picked from the type code. LoadCntConfig resets every value to 0 and clears the released flag.
 * ReadCnt then refreshes each channel from the module on every call until Release is called. An
 * offline control never queries the module.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>The counter/frequency values of a counter module, as frmRemote_8KCF uses them.</summary>
    public class i7080Ctrl : UserControl
    {
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private CIO gIO;
        private bool offline;
        private bool released;
        private byte useTT;
        private Label lbMode;
        private Label[] lbValue;

        public i7080Ctrl(CIO io, bool ifOffline)
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            assemName = name.Name;
            assemVer = name.Version.ToString();
            gIO = io;
            offline = ifOffline;
            Size = new Size(780, 330);
            lbMode = new Label();
            lbMode.Location = new Point(10, 10);
            lbMode.Size = new Size(300, 20);
            Controls.Add(lbMode);
            // There is one value label per counter channel. ReadCnt walks this array, so channel i
            // is lbValue[i] and lbValue.Length bounds the reads.
            lbValue = new Label[gIO.module.cfCh];
            for (int i = 0; i < lbValue.Length; i++)
            {
                Label ch = new Label();
                ch.Location = new Point(10, 40 + i * 26);
                ch.Size = new Size(60, 20);
                ch.Text = "CH" + i;
                Controls.Add(ch);
                lbValue[i] = new Label();
                lbValue[i].Name = "lbValue" + i;
                lbValue[i].Location = new Point(80, 40 + i * 26);
                lbValue[i].Size = new Size(160, 20);
                lbValue[i].BorderStyle = BorderStyle.Fixed3D;
                Controls.Add(lbValue[i]);
            }
        }

        public void UpdateTT(byte tt)
        {
            useTT = tt;
            // Only type code 0x51 gives the frequency caption; every other code, including 0,
            // shows Counter.
            lbMode.Text = tt == 0x51 ? "Frequency (Hz)" : "Counter";
        }

        public void LoadCntConfig()
        {
            // This undoes Release, so the Release and LoadCntConfig pair decides whether ReadCnt
            // queries the module.
            released = false;
            foreach (Label l in lbValue) l.Text = "0";
        }

        public void ReadCnt()
        {
            if (released || offline) return;
            for (short i = 0; i < lbValue.Length; i++)
            {
                CmdDebug cmd = new CmdDebug("GetCounter_Freq_CF");
                int v = 0;
                // A nonzero return leaves the label's text unchanged. A failed read therefore
                // shows the last good value, or 0 after LoadCntConfig.
                if (CFProtocol.GetCounter_Freq_CF(gIO, ref cmd, i, 0, ref v) == 0)
                    lbValue[i].Text = v.ToString();
            }
        }

        public void Release()
        {
            released = true;
        }
    }
}
