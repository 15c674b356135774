/*
 * Shows a counter module's alarm status as a label and its digital outputs as read-only check
 * boxes, one per DO channel. GetAlarmStatus sends one query and copies the returned status and
 * output bits into the controls. It does nothing when the control is offline or after Release.
 * UpdateTT only stores the type code.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>The alarm status and outputs of a counter module, as frmRemote_8KCF uses them.</summary>
    public class i7080Alarm : UserControl
    {
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private CIO gIO;
        private bool offline;
        private bool released;
        private byte useTT;
        private Label lbStatus;
        private CheckBox[] chkDO;

        public i7080Alarm(CIO io, bool ifOffline)
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            assemName = name.Name;
            assemVer = name.Version.ToString();
            gIO = io;
            offline = ifOffline;
            Size = new Size(780, 330);
            lbStatus = new Label();
            lbStatus.Location = new Point(10, 10);
            lbStatus.Size = new Size(300, 20);
            Controls.Add(lbStatus);
            chkDO = new CheckBox[gIO.module.doCh];
            for (int i = 0; i < chkDO.Length; i++)
            {
                chkDO[i] = new CheckBox();
                chkDO[i].Text = "DO" + i;
                // The boxes are disabled, so they only mirror the module's outputs and the user
                // cannot toggle them.
                chkDO[i].Enabled = false;
                chkDO[i].Location = new Point(10 + i * 80, 40);
                chkDO[i].Size = new Size(70, 20);
                Controls.Add(chkDO[i]);
            }
        }

        public void UpdateTT(byte tt)
        {
            useTT = tt;
        }

        public void GetAlarmStatus()
        {
            // Nothing in this class clears released, so once Release is called no further queries
            // are made.
            if (released || offline) return;
            CmdDebug cmd = new CmdDebug("GetOutputAlarmState_CF");
            short status = 0;
            // At least 8 entries are allocated whatever doCh is. With doCh = 2, the array has 8
            // entries and only the first 2 are shown.
            byte[] bits = new byte[Math.Max(8, chkDO.Length)];
            // On a failed query, the label and boxes keep their previous values.
            if (CFProtocol.GetOutputAlarmState_CF(gIO, ref cmd, 0, ref status, bits) != 0) return;
            lbStatus.Text = "Alarm status: " + status;
            // Any nonzero bit counts as checked.
            for (int i = 0; i < chkDO.Length; i++) chkDO[i].Checked = bits[i] != 0;
        }

        public void Release()
        {
            released = true;
        }
    }
}
