/*
 * Windows Forms user control that shows and changes a module's watchdog timer through DIOProtocol
 * calls on the shared CIO object it is given. The constructor picks which controls are visible
 * from gIO.useProtocol and the module ID, then loads the current settings with GetWDTConfig.
 * Button and checkbox handlers set Var.waitFlag, wait on Var.waitReady, send a command and then
 * reread the configuration so the controls match the module. UpdateWDT optionally sends Host OK,
 * then reads either a timeout count or a timeout status. The activated flag keeps the checkbox
 * handlers from firing while GetWDTConfig sets the checkboxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using LANNOTRA;
using System.Reflection;

namespace LANNOTRA
{
    public class WDTCtrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lbWDTSec;
        private System.Windows.Forms.Button btnResetWDT;
        private System.Windows.Forms.CheckBox ckHostOK;
        private System.Windows.Forms.CheckBox ckWDTEnable;
        private System.Windows.Forms.TextBox txtWDTTime;
        private System.Windows.Forms.Label lbWDT;
        private System.Windows.Forms.Button btnSetTimer;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared I/O context; this control writes the module's hasWDT, wdtTimeout, wdtEnable and
        /// wdtOverwrite, and gIO.wdtTimeout.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Last enable state read from the module; UpdateWDT sets it to 0 after handling a timeout,
        /// so the reread on timeout happens once until GetWDTConfig reads it as 1 again.
        /// </summary>
        private short wdtEnable;
        /// <summary>
        /// False while GetWDTConfig runs; the CheckStateChanged handlers test it so that setting
        /// Checked from read-back values does not send a new command and recurse.
        /// </summary>
        private bool activated;
        private bool OffLineFlag;

        private System.Windows.Forms.CheckBox ckEnOverwrite;
        /// <summary>
        /// Raw timeout value passed to SetWDTTimer; for most modules it is in tenths of a second,
        /// so typing 2.5 stores 25.
        /// </summary>
        private short wdtTimeout = 255;
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;
        private System.Windows.Forms.Label lbWDTCnt;
        private System.Windows.Forms.Label lbTimeoutCount;
        private ComponentUICtrl uiCtrl;
        private AutoConfigStruct offlineConfig = new AutoConfigStruct();

        public WDTCtrl(CIO io, bool ifOffline)
        {
            // The name and version come from the assembly holding this control.
            Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName thisAsm = thisExe.GetName();
            assemName = thisAsm.Name;
            assemVer = thisAsm.Version.ToString();

            InitializeComponent();
            gIO = io;

            gIO.module.hasWDT = true;
            
            OffLineFlag = ifOffline;

            string id = gIO.module.ID;
            // Protocol 1 layout shows only the timeout box and the timeout count; the enable, Host
            // OK, reset and overwrite controls are hidden.
            if (gIO.useProtocol == 1)
            {
                ckEnOverwrite.Visible = false;
                this.ckWDTEnable.Visible = false;
                this.ckHostOK.Visible = false;
                this.btnResetWDT.Visible = false;
                this.lbWDTSec.Text = "5 ~65535 sec";
                this.lbWDTCnt.Visible = true;
                this.lbTimeoutCount.Visible = true;
                GetWDTConfig();
            }
            else
            {
                // These module IDs get a wider range label than the designer default of 0.1 ~ 25.5
                // sec; the stored value is still in tenths of a second.
                if (id == "8KE4" || id == "8KE8" || id == "8430" || id == "8830" ||
                    id == "8431" || id == "8831" || id == "iP-8441" || id == "iP-8841" ||
                    id == "8410" || id == "8810" || id == "8411" || id == "8811" ||
                    id == "iP-8411" || id == "iP-8811")
                {
                    lbWDTSec.Text = "(0.1 sec ~ 409.5 sec)";
                }
                else if (id == "WDT03")
                {
                    lbWDTSec.Text = "*30ms";

                }
                GetWDTConfig();
                // With any protocol the overwrite checkbox replaces Host OK; without one, Host OK
                // moves into the overwrite checkbox's place and is hidden when the control was
                // built offline.
                if (gIO.useProtocol > (short)Protocol.None)
                {
                    ckEnOverwrite.Visible = true;
                    ckHostOK.Visible = false;
                }
                else
                {
                    ckHostOK.Location = ckEnOverwrite.Location;
                    if (OffLineFlag)
                    {
                        ckHostOK.Visible = false;
                    }
                }
            }
            
            // UI text is applied after the layout is set; if no language was saved yet, the
            // English text is saved first.
            uiCtrl = new ComponentUICtrl(gIO, this);
            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
        }

        
        /// <summary>
        /// Repeats the constructor's visibility choice, but only when gIO.isOffline is true; the
        /// inner hide still uses the OffLineFlag given to the constructor.
        /// </summary>
        public void ChangeWDTUI()
        {
            if (gIO.isOffline)
            {
                if (gIO.useProtocol > (short)Protocol.None)
                {
                    ckEnOverwrite.Visible = true;
                    ckHostOK.Visible = false;
                }
                else
                {
                    ckHostOK.Location = ckEnOverwrite.Location;
                    if (OffLineFlag)
                    {
                        ckHostOK.Visible = false;
                    }
                }
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbWDTSec = new System.Windows.Forms.Label();
            this.btnResetWDT = new System.Windows.Forms.Button();
            this.ckHostOK = new System.Windows.Forms.CheckBox();
            this.ckWDTEnable = new System.Windows.Forms.CheckBox();
            this.txtWDTTime = new System.Windows.Forms.TextBox();
            this.lbWDT = new System.Windows.Forms.Label();
            this.btnSetTimer = new System.Windows.Forms.Button();
            this.ckEnOverwrite = new System.Windows.Forms.CheckBox();
            this.lbWDTCnt = new System.Windows.Forms.Label();
            this.lbTimeoutCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lbWDTSec
            //
            this.lbWDTSec.Location = new System.Drawing.Point(162, 98);
            this.lbWDTSec.Name = "lbWDTSec";
            this.lbWDTSec.Size = new System.Drawing.Size(146, 20);
            this.lbWDTSec.Text = "(0.1 ~ 25.5 sec)";
            //
            // btnResetWDT
            //
            this.btnResetWDT.Location = new System.Drawing.Point(10, 134);
            this.btnResetWDT.Name = "btnResetWDT";
            this.btnResetWDT.Size = new System.Drawing.Size(176, 25);
            this.btnResetWDT.TabIndex = 145;
            this.btnResetWDT.Text = "Reset Watchdog Status";
            this.btnResetWDT.Click += new System.EventHandler(this.btnResetWDT_Click);
            //
            // ckHostOK
            //
            this.ckHostOK.Location = new System.Drawing.Point(10, 177);
            this.ckHostOK.Name = "ckHostOK";
            this.ckHostOK.Size = new System.Drawing.Size(195, 26);
            this.ckHostOK.TabIndex = 144;
            this.ckHostOK.Text = "Auto Send Host OK";
            //
            // ckWDTEnable
            //
            this.ckWDTEnable.Location = new System.Drawing.Point(10, 26);
            this.ckWDTEnable.Name = "ckWDTEnable";
            this.ckWDTEnable.Size = new System.Drawing.Size(111, 23);
            this.ckWDTEnable.TabIndex = 143;
            this.ckWDTEnable.Text = "Enable WDT";
            this.ckWDTEnable.CheckStateChanged += new System.EventHandler(this.ckWDTEnable_CheckStateChanged);
            //
            // txtWDTTime
            //
            this.txtWDTTime.Location = new System.Drawing.Point(162, 70);
            this.txtWDTTime.Name = "txtWDTTime";
            this.txtWDTTime.Size = new System.Drawing.Size(96, 23);
            this.txtWDTTime.TabIndex = 142;
            this.txtWDTTime.Text = "0";
            //
            // lbWDT
            //
            this.lbWDT.Location = new System.Drawing.Point(10, 73);
            this.lbWDT.Name = "lbWDT";
            this.lbWDT.Size = new System.Drawing.Size(134, 20);
            this.lbWDT.Text = "WDT Timeout";
            //
            // btnSetTimer
            //
            this.btnSetTimer.Location = new System.Drawing.Point(267, 70);
            this.btnSetTimer.Name = "btnSetTimer";
            this.btnSetTimer.Size = new System.Drawing.Size(110, 25);
            this.btnSetTimer.TabIndex = 150;
            this.btnSetTimer.Text = "Set Timer";
            this.btnSetTimer.Click += new System.EventHandler(this.btnSetTimer_Click);
            //
            // ckEnOverwrite
            //
            this.ckEnOverwrite.Location = new System.Drawing.Point(127, 26);
            this.ckEnOverwrite.Name = "ckEnOverwrite";
            this.ckEnOverwrite.Size = new System.Drawing.Size(269, 23);
            this.ckEnOverwrite.TabIndex = 154;
            this.ckEnOverwrite.Text = "Enable Output When WDT Timeout";
            this.ckEnOverwrite.Visible = false;
            this.ckEnOverwrite.CheckStateChanged += new System.EventHandler(this.ckEnOverwrite_CheckStateChanged);
            //
            // lbWDTCnt
            //
            this.lbWDTCnt.Location = new System.Drawing.Point(10, 27);
            this.lbWDTCnt.Name = "lbWDTCnt";
            this.lbWDTCnt.Size = new System.Drawing.Size(146, 20);
            this.lbWDTCnt.Text = "WDT Timeout Count";
            this.lbWDTCnt.Visible = false;
            //
            // lbTimeoutCount
            //
            this.lbTimeoutCount.Location = new System.Drawing.Point(151, 29);
            this.lbTimeoutCount.Name = "lbTimeoutCount";
            this.lbTimeoutCount.Size = new System.Drawing.Size(146, 20);
            this.lbTimeoutCount.Text = "WDT Timeout Count";
            this.lbTimeoutCount.Visible = false;
            //
            // WDTCtrl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbTimeoutCount);
            this.Controls.Add(this.lbWDTCnt);
            this.Controls.Add(this.ckEnOverwrite);
            this.Controls.Add(this.btnSetTimer);
            this.Controls.Add(this.lbWDTSec);
            this.Controls.Add(this.btnResetWDT);
            this.Controls.Add(this.ckHostOK);
            this.Controls.Add(this.ckWDTEnable);
            this.Controls.Add(this.txtWDTTime);
            this.Controls.Add(this.lbWDT);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "WDTCtrl";
            this.Size = new System.Drawing.Size(467, 283);
            this.ResumeLayout(false);

        }
        #endregion

        #region WDT

        private void btnSetWDT_Click(object sender, System.EventArgs e)
        {
            SetWDT((short)1);
        }

        /// <summary>
        /// en is the enable flag sent with the timeout. Protocol 1 sends the timeout with enable 0
        /// and no reset; otherwise the watchdog status is reset first, then the timeout and en are
        /// sent.
        /// </summary>
        private void SetWDT(short en)
        {
            CmdDebug cmdDbg = new CmdDebug("ResetWDT");
            if (gIO.useProtocol == 1)
            {
                CmdDebug cmdDbg2 = new CmdDebug("SetWDTTimeoutStatus");
                // Non-numeric text or values above 65535 are not sent. Values above
                // 32767 wrap to negative in the short, and GetWDTConfig shows them correctly again
                // by casting back to ushort.
                ushort mbTimeout;
                if (!ushort.TryParse(txtWDTTime.Text, out mbTimeout)) { GetWDTConfig(); return; }
                wdtTimeout = (short)mbTimeout;
                DIOProtocol.SetWDTTimer(gIO, ref cmdDbg2, wdtTimeout, (short)0);
            }
            else
            {
                DIOProtocol.ResetWDT(gIO, ref cmdDbg);
                if (gIO.module.ID == "WDT03")
                {
                    ushort wdtCount;
                    // WDT03 takes the typed value as a whole count; non-numeric text or a value
                    // above 65535 sends nothing and restores the box from the module.
                    if (!ushort.TryParse(txtWDTTime.Text, out wdtCount)) { GetWDTConfig(); return; }
                    wdtTimeout = (short)wdtCount;
                }
                else
                {
                    // Seconds become tenths: "2.5" gives 25.
                    wdtTimeout = (short)(Utility.Str2Float(txtWDTTime.Text) * 10);
                }
                CmdDebug cmdDbg2 = new CmdDebug("SetWDTTimeoutStatus");
                DIOProtocol.SetWDTTimer(gIO, ref cmdDbg2, wdtTimeout, en);
            }
            // Rereads the module so the box shows the value as the module stored it.
            GetWDTConfig();
        }

        public void GetWDTConfig()
        {
            int rtn = 0;
            short tOut = 0;
            short wdtEn = 0, ovCtrl = 0;
            string dest = String.Empty;
            // One CmdDebug is reused for both the timer read and the overwrite read.
            CmdDebug cmdDbg = new CmdDebug("GetWDTConfig");
            activated = false;
            // For protocol 1 the return code is not checked and the enable state is not read.
            rtn = DIOProtocol.GetWDTTimer(gIO, ref cmdDbg, ref tOut, ref wdtEn);
            if (gIO.useProtocol == 1)
            {
                // The ushort cast turns a stored -25536 back into 40000.
                txtWDTTime.Text = ((ushort)tOut).ToString();

            }
            else
            {
                if (rtn == 0)
                {
                    if (gIO.module.ID == "WDT03")
                    {
                        txtWDTTime.Text = ((ushort)tOut).ToString();
                    }
                    else
                    {
                        // 25 tenths is shown as 2.5.
                        txtWDTTime.Text = Utility.Float2Str((float)tOut / 10, 1, 2);
                    }
                    // The module record keeps the displayed value, in the same units as the text
                    // box.
                    gIO.module.wdtTimeout = Convert.ToSingle(txtWDTTime.Text);
                    wdtEnable = wdtEn;
                    if (wdtEn == 1)
                    {
                        ckWDTEnable.Checked = true;
                        gIO.module.wdtEnable = true;
                    }
                    else
                    {
                        ckWDTEnable.Checked = false;
                        gIO.module.wdtEnable = false;
                    }
                }

                // Only reached for protocols other than 1; the overwrite state is read only when
                // some protocol is in use.
                if (gIO.useProtocol > 0)
                {
                    rtn = DIOProtocol.GetWDTOverwrite(gIO, ref cmdDbg, ref ovCtrl);
                    if (rtn == 0)
                    {
                        if (ovCtrl == 1)
                        {
                            gIO.module.wdtOverwrite = true;
                            ckEnOverwrite.Checked = true;
                        }
                        else
                        {
                            ckEnOverwrite.Checked = false;
                            gIO.module.wdtOverwrite = false;
                        }
                    }

                }
            }
            // From here on checkbox changes by the user send commands again.
            activated = true;
        }

        /// <summary>
        /// Returns whether a timeout was reported; under protocol 1 it reads only the timeout count
        /// and always returns false.
        /// </summary>
        public bool UpdateWDT()
        {
            ushort cnt = 0;
            if (ckHostOK.Checked)
            {
                HostOK();
            }
            bool timeout = false;
            string dest = String.Empty;
            CmdDebug cmdDbg = new CmdDebug("GetWDTStatus");
            if (gIO.useProtocol == 1)
            {
                DIOProtocol.GetWDTCount(gIO, ref cmdDbg, ref cnt);
                lbTimeoutCount.Text = cnt.ToString();
            }
            else
            {
                DIOProtocol.GetWDTStatus(gIO, ref cmdDbg, ref timeout);
                if (timeout)
                {
                    // Rereads the configuration only on the first timeout seen while enabled, then
                    // clears the local flag.
                    if (wdtEnable == 1)
                    {
                        GetWDTConfig();
                        wdtEnable = 0;
                    }
                    // The warning event is raised on every call while the module reports a
                    // timeout.
                    EventCenter.OnIOConfigEvent(gIO, 1, "Warning,Host WDT Timeout!", "Module Enter Safe Value,Clear WDT Status Before Output");
                }
                gIO.wdtTimeout = timeout;
            }
            return timeout;
        }

        private void HostOK()
        {
            // Sets the wait flag, sends only if waitReady succeeds, and always clears the flag
            // afterwards; each handler below follows the same pattern.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                string dest = String.Empty;
                CmdDebug cmdDbg = new CmdDebug("HostOK");
                // Host OK is sent only when no protocol is in use; otherwise the call just takes
                // and releases the wait flag.
                if (gIO.useProtocol == (short)Protocol.None)
                {
                    DIOProtocol.HostOK(gIO, ref cmdDbg);
                }
            }
            Var.waitFlag = false;
        }

        private void btnResetWDT_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cmdDbg = new CmdDebug("ResetWDT");
                // Clears the watchdog status, then rereads so the enable checkbox and timeout
                // match the module.
                DIOProtocol.ResetWDT(gIO, ref cmdDbg);
                GetWDTConfig();
            }
            Var.waitFlag = false;
        }

        private void btnSetTimer_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The current enable checkbox state decides whether the timeout is sent as enabled
                // or disabled.
                if (ckWDTEnable.Checked)
                {
                    SetWDT((short)1);
                }
                else
                {
                    SetWDT((short)0);
                }
            }
            Var.waitFlag = false;
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                SetWDT((short)0);
            }
            Var.waitFlag = false;
        }
        #endregion

        private void ckWDTEnable_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Skipped while GetWDTConfig is setting the checkbox.
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (ckWDTEnable.Checked)
                    {
                        SetWDT((short)1);
                    }
                    else
                    {
                        SetWDT((short)0);
                    }
                }
                Var.waitFlag = false;
            }
        }

        private void ckEnOverwrite_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Same guard as the enable checkbox, so read-back values are not written back to the
            // module.
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (ckEnOverwrite.Checked)
                    {
                        SetWDTOverwrite((short)1);
                    }
                    else
                    {
                        SetWDTOverwrite((short)0);
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Sends the overwrite state, then rereads so the checkbox shows the module's actual
        /// setting.
        /// </summary>
        private void SetWDTOverwrite(short status)
        {
            CmdDebug cmdDbg = new CmdDebug("SetWDTOverwrite");
            DIOProtocol.SetWDTOverWrite(gIO, ref cmdDbg, status);
            GetWDTConfig();
        }
    }
}
