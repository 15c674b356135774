/*
 * A WinForms user control that reads and changes the cold junction settings of an analog input
 * module through AIProtocol calls on a shared CIO object. It covers the enable state, the offset,
 * the CJC temperature and, for some module IDs, the moving average. The constructor loads the
 * module's values into the controls before it sets activated, so handlers send commands only after
 * construction. Each write handler sets Var.waitFlag and goes on only if Var.waitReady() returns
 * true. After a successful write it reads the value back, so the control shows what the module
 * reports.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Descript: Control the CJC(Cold junction compensation) function of
	///           AI module.
	/// </summary>
	public class mCJCCtrl : UserControl
	{
		/// <summary>
		/// assemName and assemVer are filled by the constructor from the executing assembly's name.
		/// </summary>
		public string assemName = "";
		public string assemVer = "";
		public string protoVer = "";
		#region *ON/OFF LINE  Varibleables*
        /// <summary>
        /// Shared I/O object passed to every AIProtocol call. InitUI and UpdateCJCTemper also read
        /// the module ID, autoConfig, isOffline and slotComportNumber from it.
        /// </summary>
        private CIO gIO = null;
		private bool activated;
		/// <summary>
		/// Constructor argument. It is checked together with gIO.isOffline, because the controls
		/// are locked only when autoConfig is set and neither flag marks the session offline.
		/// </summary>
		private bool OffLineFlag;
		private ComponentUICtrl uiCtrl = null;
        #endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lbModuleCJC;
		private System.Windows.Forms.CheckBox ckCJCEnable;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.TextBox mtxtCJC;
		private System.Windows.Forms.Label lbTemper;
		private System.Windows.Forms.TextBox txtCJCTemper;
		private System.Windows.Forms.Label lbAverage;
		private System.Windows.Forms.ComboBox cboAverage;
		private System.Windows.Forms.Button btnSave;

        /// <summary>
        /// gIO is assigned before updateRefresh and InitUI because both send protocol commands
        /// through it.
        /// </summary>
        public mCJCCtrl(CIO io, bool ifOffline)
		{
			// Show Version
			System.Reflection.Assembly myAssembly;
			myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName myAssemName = myAssembly.GetName();
			assemName = myAssemName.Name;
			assemVer = myAssemName.Version.ToString();
            // Global I/O setting
			gIO=io;
			OffLineFlag = ifOffline;
			//Windows Form Designer support
			InitializeComponent();
            // Initial Text on Controls
			updateRefresh();
			InitUI();
			// Stays false until here so that Checked and SelectedIndex set during
			// InitializeComponent, updateRefresh and InitUI do not fire the handlers and write
			// back to the module.
			activated = true;
			// UI language
			uiCtrl = new ComponentUICtrl(gIO, this);
			uiCtrl.GetUIText();
			// When no UI language has been saved yet, English is saved with gIO's names and values
			// before LoadUIText applies the text.
			if (!gIO.LangSaved)
			{
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();
		}

		/// <summary>
		/// Public, so the host can re-read the module. It reads the enable status first, then the
		/// offset for all channels.
		/// </summary>
		public void updateRefresh()
		{
			GetCJCStatus();
			GetModuleCJC();
		}
		/// <summary>
		/// Combo item i holds the text i+1, which is why the rest of the code maps SelectedIndex to
		/// the average by adding or subtracting 1.
		/// </summary>
		private void InitUI()
		{
			// Only module IDs containing "8018" or "9018" get the moving-average combo (values 1
			// to 128); other models hide the label, the combo and the Save button.
			if (gIO.module.ID.IndexOf("8018") >=0 || gIO.module.ID.IndexOf("9018") >=0)
			{
				cboAverage.Items.Clear();
				for (int i=0; i<128; i++)
				{cboAverage.Items.Add((i+1).ToString());}
				// The non-saved value is read first and the saved value second, so the combo ends
				// on the value returned by LoadMovingAverage.
				this.GetMovingAverage();
				this.LoadMovingAverage();
			}
			else
			{
				this.lbAverage.Visible = false;
				this.cboAverage.Visible = false;
                this.btnSave.Visible = false;
			}
			// if auto config, disable these button controls
			if (gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline)
			{
				ckCJCEnable.Enabled = false;
				btnDown.Enabled = false;
				btnUp.Enabled = false;
			}
		}
        #region *EventHandler*
		private void ckCJCEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (activated)
			{
                // waitFlag is cleared after the block whether or not waitReady succeeds.
                Var.waitFlag = true;
				if(Var.waitReady())
				{
					if(ckCJCEnable.Checked)
						SetCJCStatus(1);
					else
						SetCJCStatus(0);
				}
				Var.waitFlag = false;
			}
		}
		#endregion
		#region *CJC Enable and status*
		/// <summary>
		/// Sends 1 to enable and 0 to disable. A return code of 0 means success, and only then is
		/// the status read back.
		/// </summary>
		private short SetCJCStatus(short status)
		{
			short rc=0;
            CmdDebug cmdDebug = new CmdDebug("SetCJCStatus");
			rc=AIProtocol.SetCJCStatus(gIO, ref cmdDebug, status);
			if(rc ==0)
			{
                // Waits Global.cmdDelay before reading the status back, so the checkbox shows what
                // the module reports.
                System.Threading.Thread.Sleep(Global.cmdDelay);
				GetCJCStatus();
			}
			return rc;
		}

        /// <summary>
        /// Public entry point for refreshing the temperature. With hasCjc false it disables the
        /// checkbox and both step buttons and leaves the temperature text unchanged.
        /// </summary>
        public void UpdateCJCTemper(bool hasCjc)
        {
            if (hasCjc)
            {
                float[] cjcTemp = new float[1];
                //set enable checker
                if (gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline)
                {
                    ckCJCEnable.Enabled = false;
                    btnDown.Enabled = false;
                    btnUp.Enabled = false;
                }
                else
                {
                    this.ckCJCEnable.Enabled = true;
                    this.btnDown.Enabled = true;
                    this.btnUp.Enabled = true;
                }
                short rc = 0;
                CmdDebug cmdDebug = new CmdDebug("Read CJC Temperature");
                // The temperature is returned through a one-element array. Any nonzero rc replaces
                // the field text with "Error".
                rc = AIProtocol.GetCJCTemp(gIO, ref cmdDebug, cjcTemp);
                if (rc == 0)
                {
                    this.txtCJCTemper.Text = Utility.Float2Str(cjcTemp[0], 1, 3);
                }
                else
                {
                    this.txtCJCTemper.Text = "Error";
                }
            }
            else
            {
                this.ckCJCEnable.Enabled = false;
                this.btnDown.Enabled = false;
                this.btnUp.Enabled = false;
            }
        }

		/// <summary>
		/// On a nonzero rc the checkbox keeps its previous state. Exceptions are passed to
		/// EventCenter instead of propagating.
		/// </summary>
		private short GetCJCStatus()
		{
			short rc=0;
			short status=0;
            CmdDebug cmdDebug = new CmdDebug("GetCJCStatus");
			try
			{
				rc=AIProtocol.GetCJCStatus(gIO, ref cmdDebug, ref status);
				// if successed, check CJC
				if(rc ==0)
				{
					if (status==1)
						ckCJCEnable.Checked=true;
					else
						ckCJCEnable.Checked=false;
				}
			}
			catch(Exception ex)
			{
                EventCenter.Raise(ex.Message, "Exception at GetCJCStatus");
			}
			return rc;
		}
		#endregion
		#region *Get and Set CJC*
		/// <summary>
		/// The step starts from the text in mtxtCJC, not from a fresh read of the module. Typed
		/// text has no handler of its own and only takes effect through the + and - buttons.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
            float cjcValue = 0;
            float cjcCurValue=0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // With slotComportNumber above 0 the offset is sent in tenths, for example "1.2"
                // gives (1.2 + 0.1) * 10 = 13. Otherwise it is sent in hundredths with a step of
                // 0.05, for example "1.20" gives 120 + 5 = 125.
                if (gIO.slotComportNumber > 0)
                {
                    cjcCurValue = (float)Utility.Str2Float(mtxtCJC.Text);  // 當前CJC的值
                    cjcValue = (float)(cjcCurValue + 0.1) * 10f;           // 這次要增加0.1
                }
                else
                {
                    // A negative example: "-0.30" gives -30 + 5 = -25.
                    cjcValue = Utility.Str2Float(mtxtCJC.Text)*100;
                    cjcValue += 5f;
                }
                this.SetModuleCJC(cjcValue);
            }
			Var.waitFlag = false;
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			float cjcValue=0;
			float cjcCurValue=0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Same units as btnUp_Click. For example "1.2" gives (1.2 - 0.1) * 10 = 11, and
                // "1.20" gives 120 - 5 = 115.
                if (gIO.slotComportNumber > 0)
                {
                    cjcCurValue = (float)Utility.Str2Float(mtxtCJC.Text);  // 當前CJC的值
                    cjcValue = (float)(cjcCurValue - 0.1) * 10f;           // 這次要減少0.1
                }
                else
                {
                    cjcValue = Utility.Str2Float(mtxtCJC.Text)*100;
                    cjcValue -= 5f;
                }
                this.SetModuleCJC(cjcValue);
            }            
			Var.waitFlag = false;
		}

		/// <summary>
		/// The offset is always written for channel -1, and on success GetModuleCJC rewrites
		/// mtxtCJC with the module's value.
		/// </summary>
		private short SetModuleCJC(float cjcOffset)
		{
			short rc = 0;
            CmdDebug cmdDebug = new CmdDebug("SetModuleCJC");
			short sCJCValue = 0;
			// Positive values round to the nearest step, so a float product such as 12.9999 is
			// sent as 13. Values of zero or below round to the nearest step the same way.
			if(cjcOffset>0)
				sCJCValue = (short) (cjcOffset + 0.5);
			else 
				sCJCValue = (short) (cjcOffset - 0.5);
			// -1 addresses all channels, as in GetModuleCJC.
			rc = AIProtocol.SetCJCOffset(gIO, ref cmdDebug, -1, sCJCValue);
			if(rc == 0)
			{
				GetModuleCJC();
			}
			return rc;
		}

		/// <summary>
		/// Reads the all-channel offset into mtxtCJC. On a nonzero rc or an exception, the text
		/// keeps its previous value.
		/// </summary>
		private short GetModuleCJC() // -1:ALL Channel
		{
			short rc = 0;
			float cjcOffset = 0;
            CmdDebug cmdDebug = new CmdDebug("GetModuleCJC");
			try
			{	// 這裡的 value有包含小數兩位
				rc = AIProtocol.GetCJCOffset(gIO, ref cmdDebug, -1, ref cjcOffset);
				if(rc ==0)
				{
                    // The text written here is parsed again by btnUp_Click and btnDown_Click, so
                    // its precision sets the base of the next step.
                    if (gIO.slotComportNumber > 0)
                    {
                        //convert value
                        mtxtCJC.Text = Utility.Float2Str(cjcOffset, 2, 1);
                    }
                    else
                    {
                        mtxtCJC.Text = Utility.Float2Str(cjcOffset, 2, 2);
                    }
                       
				}
			}
			catch(Exception ex)
			{
                EventCenter.Raise(ex.Message, "Exception at GetModuleCJC");
			}
			return rc;
		}
		#endregion

		/// <summary>
		/// Sends SelectedIndex + 1, so items 0 to 127 become averages 1 to 128. With no selection,
		/// (short)(-1 + 1) sends 0.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			short rc=-1;
            Var.waitFlag = true;
			if(Var.waitReady())
			{
				CmdDebug cmdDebug = new CmdDebug("");
				// Save passes true, then reloads with the true form of GetMovingAverage. A plain
				// selection change passes false.
				rc = AIProtocol.SetMovingAverage(gIO,ref cmdDebug, (short)(cboAverage.SelectedIndex+1), true);
				if(rc ==0)
					this.LoadMovingAverage();
			}			
            Var.waitFlag = false;
		}

		private void cboAverage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			short rc=-1;
			CmdDebug cmdDebug = new CmdDebug("");
            Var.waitFlag = true;
            // Var.waitFlag is set and cleared even when activated is false, so selection changes
            // made during construction still go through the wait handshake but send nothing.
            if (Var.waitReady() && activated)
			{
				
				rc= AIProtocol.SetMovingAverage(gIO,ref cmdDebug, (short)(cboAverage.SelectedIndex+1), false);
				if(rc ==0)
					this.GetMovingAverage();
			}
            Var.waitFlag = false;
		}

		/// <summary>
		/// An average of N selects index N - 1, so a returned 1 selects the item "1".
		/// </summary>
		private void LoadMovingAverage()
		{
			// Cleared while SelectedIndex is set, so cboAverage_SelectedIndexChanged does not send
			// the value just read back to the module.
			activated = false;
			short rc=-1;
			short average = 0;
			CmdDebug cmdDebug = new CmdDebug("");
			rc = AIProtocol.GetMovingAverage(gIO,ref cmdDebug, ref average, true);
			if(rc==0)
				cboAverage.SelectedIndex = average-1;
			activated = true;
		}

		/// <summary>
		/// Unlike LoadMovingAverage, this leaves activated unchanged. If the selection changes
		/// while activated is true, cboAverage_SelectedIndexChanged runs and sends the value again.
		/// </summary>
		private void GetMovingAverage()
		{
			short rc=-1;
			short average=0;
			CmdDebug cmdDebug = new CmdDebug("");
			rc = AIProtocol.GetMovingAverage(gIO,ref cmdDebug, ref average, false);
			if(rc==0)
				cboAverage.SelectedIndex = average-1;
		}

        private void mCJCCtrl_Click(object sender, EventArgs e)
        {

        }

		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components and stays null in this control.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. The event subscriptions here are the only links from the checkbox, the
		/// buttons and the combo to their handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbModuleCJC = new System.Windows.Forms.Label();
			this.ckCJCEnable = new System.Windows.Forms.CheckBox();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.mtxtCJC = new System.Windows.Forms.TextBox();
			this.lbTemper = new System.Windows.Forms.Label();
			this.txtCJCTemper = new System.Windows.Forms.TextBox();
			this.lbAverage = new System.Windows.Forms.Label();
			this.cboAverage = new System.Windows.Forms.ComboBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbModuleCJC
			// 
			this.lbModuleCJC.Location = new System.Drawing.Point(377, 15);
			this.lbModuleCJC.Name = "lbModuleCJC";
			this.lbModuleCJC.Size = new System.Drawing.Size(134, 19);
			this.lbModuleCJC.Text = "Module CJC Offset";
			// 
			// ckCJCEnable
			// 
			this.ckCJCEnable.Location = new System.Drawing.Point(263, 13);
			this.ckCJCEnable.Name = "ckCJCEnable";
			this.ckCJCEnable.Size = new System.Drawing.Size(121, 20);
			this.ckCJCEnable.TabIndex = 93;
			this.ckCJCEnable.Text = "Enable CJC";
			this.ckCJCEnable.CheckStateChanged += new System.EventHandler(this.ckCJCEnable_CheckStateChanged);
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(564, 12);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(20, 20);
			this.btnUp.TabIndex = 94;
			this.btnUp.Text = "+";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Location = new System.Drawing.Point(585, 12);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(20, 20);
			this.btnDown.TabIndex = 95;
			this.btnDown.Text = "-";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// mtxtCJC
			// 
			this.mtxtCJC.Location = new System.Drawing.Point(517, 12);
			this.mtxtCJC.Name = "mtxtCJC";
			this.mtxtCJC.Size = new System.Drawing.Size(46, 23);
			this.mtxtCJC.TabIndex = 96;
			// 
			// lbTemper
			// 
			this.lbTemper.Location = new System.Drawing.Point(10, 11);
			this.lbTemper.Name = "lbTemper";
			this.lbTemper.Size = new System.Drawing.Size(128, 21);
			this.lbTemper.Text = "CJC Temperature";
			// 
			// txtCJCTemper
			// 
			this.txtCJCTemper.Location = new System.Drawing.Point(144, 10);
			this.txtCJCTemper.Name = "txtCJCTemper";
			this.txtCJCTemper.Size = new System.Drawing.Size(83, 23);
			this.txtCJCTemper.TabIndex = 98;
			this.txtCJCTemper.Text = "0.000";
			// 
			// lbAverage
			// 
			this.lbAverage.Location = new System.Drawing.Point(10, 49);
			this.lbAverage.Name = "lbAverage";
			this.lbAverage.Size = new System.Drawing.Size(109, 16);
			this.lbAverage.Text = "Moving Average";
			// 
			// cboAverage
			// 
			this.cboAverage.Location = new System.Drawing.Point(144, 44);
			this.cboAverage.Name = "cboAverage";
			this.cboAverage.Size = new System.Drawing.Size(83, 23);
			this.cboAverage.TabIndex = 102;
			this.cboAverage.SelectedIndexChanged += new System.EventHandler(this.cboAverage_SelectedIndexChanged);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(263, 44);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(163, 23);
			this.btnSave.TabIndex = 104;
			this.btnSave.Text = "Save Moving Average";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// mCJCCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lbAverage);
			this.Controls.Add(this.cboAverage);
			this.Controls.Add(this.txtCJCTemper);
			this.Controls.Add(this.lbTemper);
			this.Controls.Add(this.mtxtCJC);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.lbModuleCJC);
			this.Controls.Add(this.ckCJCEnable);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.Name = "mCJCCtrl";
			this.Size = new System.Drawing.Size(662, 79);
			this.Click += new System.EventHandler(this.mCJCCtrl_Click);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
