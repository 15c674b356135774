/*
 * Runs a small dialog that either assigns a free sensor index to a channel or removes the index
 * already assigned, depending on the operation string passed in. The constructor stores the shared
 * CIO, the SensorPort and the index. On Load the form first records each control's name and
 * caption into gIO, saves them once as English UI text, then reloads translated captions and fonts
 * before showing only the controls for "Add" or "Remove". The Set and Remove buttons raise
 * Var.waitFlag, wait on Var.waitReady, send the command through AIProtocol, and close with OK only
 * when it returns status 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Summary description for frmSensor.
	/// </summary>
	public class frmSensor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label			lbChIndex;
		private System.Windows.Forms.Label			lbCurrent;
		private System.Windows.Forms.Label			lbSerialNo;
		private System.Windows.Forms.Label			lbSn;
		private System.Windows.Forms.Label			lbNew;
		private System.Windows.Forms.ComboBox		cboSensor;
		private System.Windows.Forms.Button			btnAddNew;
		private System.Windows.Forms.StatusBar		statusBar;
		private System.ComponentModel.Container		components = null;
		private System.Windows.Forms.Button			btnRemove;
		private System.Windows.Forms.Button			btnCancel;
		private System.Windows.Forms.Label			lbLocation;
		private System.Windows.Forms.TextBox		txtLocation;

		/// <summary>
		/// gIO is the shared CIO used for the protocol calls and also holds the uiName/uiValue text
		/// tables; uIO is a form-local CIO tagged "Sensor" and used only for the language save in
		/// Load.
		/// </summary>
		private CIO			gIO;
		private CIO			uIO = new CIO ();
		/// <summary>
		/// Set by the first Activated event; OnExceptionMessage and OnConfigEvent drop their
		/// messages until then.
		/// </summary>
		private bool		activated = false;
		/// <summary>
		/// Channel port passed to both AIProtocol calls.
		/// </summary>
		private int			port; 
		
		public SensorPort	pSensor;
		public int			sensorIndex;
		/// <summary>
		/// "Remove" or "Add" selects the layout in Load; any other value leaves the designer
		/// visibility unchanged.
		/// </summary>
		public string		operation = "Add";

		/// <summary>
		/// The fields are set before InitializeComponent, and the Load handler reads them.
		/// </summary>
		public frmSensor(CIO io, SensorPort psor, int index, string oper)
		{
			uIO.module.ID = "Sensor";
			gIO = io;
			pSensor = psor;
			sensorIndex = index;
			operation = oper;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSensor));
			this.lbChIndex = new System.Windows.Forms.Label();
			this.lbCurrent = new System.Windows.Forms.Label();
			this.lbSerialNo = new System.Windows.Forms.Label();
			this.lbSn = new System.Windows.Forms.Label();
			this.lbNew = new System.Windows.Forms.Label();
			this.cboSensor = new System.Windows.Forms.ComboBox();
			this.btnAddNew = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbLocation = new System.Windows.Forms.Label();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lbChIndex
			// 
			this.lbChIndex.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbChIndex.Location = new System.Drawing.Point(3, 50);
			this.lbChIndex.Name = "lbChIndex";
			this.lbChIndex.Size = new System.Drawing.Size(110, 20);
			this.lbChIndex.Text = "Current Index";
			// 
			// lbCurrent
			// 
			this.lbCurrent.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbCurrent.Location = new System.Drawing.Point(151, 50);
			this.lbCurrent.Name = "lbCurrent";
			this.lbCurrent.Size = new System.Drawing.Size(96, 20);
			this.lbCurrent.Text = "Select CH:0";
			// 
			// lbSerialNo
			// 
			this.lbSerialNo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbSerialNo.Location = new System.Drawing.Point(151, 14);
			this.lbSerialNo.Name = "lbSerialNo";
			this.lbSerialNo.Size = new System.Drawing.Size(248, 20);
			this.lbSerialNo.Text = "Select CH:0";
			// 
			// lbSn
			// 
			this.lbSn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbSn.Location = new System.Drawing.Point(3, 14);
			this.lbSn.Name = "lbSn";
			this.lbSn.Size = new System.Drawing.Size(118, 20);
			this.lbSn.Text = "64-Bit Serial No.";
			// 
			// lbNew
			// 
			this.lbNew.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbNew.Location = new System.Drawing.Point(5, 92);
			this.lbNew.Name = "lbNew";
			this.lbNew.Size = new System.Drawing.Size(110, 20);
			this.lbNew.Text = "Available Index";
			// 
			// cboSensor
			// 
			this.cboSensor.Items.Add("0");
			this.cboSensor.Items.Add("1");
			this.cboSensor.Items.Add("2");
			this.cboSensor.Items.Add("3");
			this.cboSensor.Items.Add("4");
			this.cboSensor.Items.Add("5");
			this.cboSensor.Items.Add("6");
			this.cboSensor.Items.Add("7");
			this.cboSensor.Items.Add("8");
			this.cboSensor.Items.Add("9");
			this.cboSensor.Items.Add("10");
			this.cboSensor.Items.Add("11");
			this.cboSensor.Items.Add("12");
			this.cboSensor.Items.Add("13");
			this.cboSensor.Items.Add("14");
			this.cboSensor.Items.Add("15");
			this.cboSensor.Items.Add("16");
			this.cboSensor.Items.Add("17");
			this.cboSensor.Items.Add("18");
			this.cboSensor.Items.Add("19");
			this.cboSensor.Location = new System.Drawing.Point(151, 89);
			this.cboSensor.Name = "cboSensor";
			this.cboSensor.Size = new System.Drawing.Size(96, 23);
			this.cboSensor.TabIndex = 72;
			// 
			// btnAddNew
			// 
			this.btnAddNew.Location = new System.Drawing.Point(274, 89);
			this.btnAddNew.Name = "btnAddNew";
			this.btnAddNew.Size = new System.Drawing.Size(108, 23);
			this.btnAddNew.TabIndex = 73;
			this.btnAddNew.Text = "Set";
			this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 183);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(613, 24);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(274, 47);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(108, 23);
			this.btnRemove.TabIndex = 79;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(388, 47);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 23);
			this.btnCancel.TabIndex = 80;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbLocation
			// 
			this.lbLocation.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbLocation.Location = new System.Drawing.Point(5, 134);
			this.lbLocation.Name = "lbLocation";
			this.lbLocation.Size = new System.Drawing.Size(89, 20);
			this.lbLocation.Text = "Location";
			this.lbLocation.Visible = false;
			// 
			// txtLocation
			// 
			this.txtLocation.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
			this.txtLocation.Location = new System.Drawing.Point(151, 131);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(337, 23);
			this.txtLocation.TabIndex = 89;
			this.txtLocation.Text = " ";
			this.txtLocation.Visible = false;
			// 
			// frmSensor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(613, 207);
			this.Controls.Add(this.txtLocation);
			this.Controls.Add(this.lbLocation);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnAddNew);
			this.Controls.Add(this.cboSensor);
			this.Controls.Add(this.lbNew);
			this.Controls.Add(this.lbSerialNo);
			this.Controls.Add(this.lbSn);
			this.Controls.Add(this.lbCurrent);
			this.Controls.Add(this.lbChIndex);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSensor";
			this.Text = "Assign New Sensor Index";
			this.Load += new System.EventHandler(this.frmSensor_Load);
			this.Activated += new System.EventHandler(this.frmSensor_Activated);
			this.ResumeLayout(false);
		}

		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			short		status = 0;
			CmdDebug	mmd = new CmdDebug ("");

			// The wait flag is raised before waitReady and cleared on every path out, including
			// the success path before Close.
			Var.waitFlag = true;
			if (Var.waitReady ())
			{
				// The new index is the selected combo string converted to int, so selecting "7"
				// sends 7; Load disables this button when the list is empty.
				status = AIProtocol.AssignedCH_SensorIndex (gIO, 
					ref mmd, port, sensorIndex, Convert.ToInt32(cboSensor.SelectedItem));
				// A non-zero status leaves the dialog open so the user can retry or pick another
				// index.
				if (status == 0)
				{
					Var.waitFlag = false;
					this.DialogResult = DialogResult.OK;
					this.Close ();					
				}
			}
			Var.waitFlag = false;
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			short status = 0;

			// Same wait-flag handshake as btnAddNew_Click, but it removes the index currently held
			// by sensorIndex.
			Var.waitFlag = true;
			if (Var.waitReady ())
			{
				CmdDebug	mmd = new CmdDebug ("");
				status = AIProtocol.RemoveCH_SensorIndex (gIO, ref mmd, port, 
					sensorIndex);
				if (status == 0)
				{
					Var.waitFlag = false;
					this.DialogResult = DialogResult.OK;
					this.Close ();					
				}
			}
			Var.waitFlag = false;
		}

		public void OnExceptionMessage (string exceptionSource, string msg)
		{
			if (activated == false)
				return;
			// MessageBox.Show takes the text first, so exceptionSource is the body and msg is the
			// caption.
			MessageBox.Show (exceptionSource, msg);
		}

		public void OnConfigEvent (int grade, string title, string message)
		{
			if (activated == false)
				return;
			// For example, title "Sensor" and message "Done" show as "Sensor==>Done".
			statusBar.Text	= title + "==>" + message;
		}

		private void frmSensor_Activated(object sender, System.EventArgs e)
		{
			activated = true;
		}

		private void frmSensor_Load(object sender, System.EventArgs e)
		{
			// This must run before LoadUIText, while the controls still show their designer
			// captions, because those captions are the keys LoadUIText matches against gIO.uiName.
			GetUIText ();

			// The flag is set before the save, so the English text is written once for this uIO.
			if (uIO.LangSaved == false)
			{
				uIO.LangSaved = true;
				Document.SaveUILanguage (uIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			LoadUIText ();
			
			if (operation == "Remove")
			{
				// pSensor.definedSensor must have an entry at sensorIndex, or this indexing
				// throws.
				lbSerialNo.Text = pSensor.definedSensor[sensorIndex].SerialNo;
				lbCurrent.Text	= sensorIndex.ToString ();
				btnAddNew.Visible = false;
				lbNew.Visible	= false;
				cboSensor.Visible = false;
				btnCancel.Visible = true;
				btnRemove.Visible = true;
			}
			else if (operation == "Add")
			{
				lbCurrent.Visible = false;
				lbChIndex.Visible = false;
				btnAddNew.Visible = true;
				lbNew.Visible	= true;
				cboSensor.Visible = true;
				btnCancel.Visible = false;
				btnRemove.Visible = false;
				// The designer's fixed 0 to 19 items are replaced. Only indexes whose availIndex
				// entry equals 1 are listed. For example, availIndex[3]=1 and availIndex[5]=1 give
				// "3" and "5", with "3" preselected.
				cboSensor.Items.Clear ();
				for (int i = 0; i < 20; i ++)
				{
					if (pSensor.availIndex[i] == 1)
						cboSensor.Items.Add (i.ToString ());
				}
				// If no index is free, the list stays empty with nothing selected and there is
				// nothing to add.
				if (cboSensor.Items.Count > 0)
					cboSensor.SelectedIndex	= 0;
				else
					btnAddNew.Enabled = false;
			}
		}

		private void LoadUIText ()
		{
			Document.LoadSystemPara ();
			FontStyle	fontStyle = FontStyle.Regular;
			float		fontSize = 10;

			// The local style is always Regular here, so only Var.fontSize differing from 10
			// rescales the form. With Var.formHeight 12 and Var.formWidth 12, the height is
			// 183/10*12 = 219.6, which becomes 220, and the width is 735.6, which becomes 736.
			if (fontSize != Var.fontSize || fontStyle != FontStyle.Regular)
			{
				this.Height		= Convert.ToInt32 (183.0 / 10.0 * Var.formHeight);
				this.Width		= Convert.ToInt32 (613.0 / 10.0 * Var.formWidth);
			}

			int		i = 0;
			// This fills gIO.uiName and gIO.uiValue as parallel lists, which the matching loops
			// below index together.
			Document.LoadUIText (ref gIO);
			try
			{
				foreach (Control ctrl in this.Controls)
				{
					// A fontStype of 0 means regular and anything else means bold. Every top-level
					// control, combo boxes included, gets the new font before its caption is
					// considered.
					if (Var.fontStype == 0)
						fontStyle = FontStyle.Regular;
					else
						fontStyle = FontStyle.Bold;
					fontSize = Var.fontSize;
					ctrl.Font = new Font (Var.fontName, fontSize, fontStyle);
					if (ctrl is ComboBox)
						continue;
					else if (ctrl is Panel)
					{
						Panel			panel = (Panel)ctrl;
						foreach (Control subctrl in panel.Controls)
						{
							if (subctrl is ComboBox)
								continue;
							else if (subctrl is TextBox)
								continue;
							else if (subctrl is NumericUpDown)
								continue;
							else if (subctrl is ListBox)
								continue;

							// i counts the position in uiName so that uiValue[i] is the matching
							// translation. The first match wins, and the control height is then
							// reset by its type.
							i = 0;
							foreach (string str in gIO.uiName)
							{
								if (subctrl.Text.Trim () == str)
								{
									subctrl.Text = gIO.uiValue[i];
									if (subctrl is Label)
									{
										subctrl.Height = 20;
									}
									else if (subctrl is Button)
									{
										subctrl.Height = 26;
									}
									else if (subctrl is CheckBox)
									{
										subctrl.Height = 25;
									}
									break;
								}
								i ++;
							}
						}
					}
					else if (ctrl is TabControl)
					{
						// Tab page captions are translated as well, then their children are walked
						// down through two nested panels, skipping input controls.
						TabControl		tabControl;
						tabControl = (TabControl)ctrl;
						for (int j = 0; j < tabControl.TabPages.Count; j ++)
						{
							i = 0;
							foreach (string str in gIO.uiName)
							{
								if (tabControl.TabPages[j].Text.Trim () == str)
								{
									tabControl.TabPages[j].Text = gIO.uiValue[i];
									break;
								}
								i++;
							}
							foreach (Control ctrl1 in tabControl.TabPages[j].Controls)
							{
								if (ctrl1 is ComboBox)
									continue;
								else if (ctrl1 is TextBox)
									continue;
								else if (ctrl1 is NumericUpDown)
									continue;
								else if (ctrl1 is ListBox)
									continue;

								if (ctrl1 is Panel)
								{
									Panel			panel = (Panel)ctrl1;
									foreach (Control ctrl2 in panel.Controls)
									{
										if (ctrl2 is ComboBox)
											continue;
										else if (ctrl2 is TextBox)
											continue;
										else if (ctrl2 is NumericUpDown)
											continue;
										else if (ctrl2 is ListBox)
											continue;

										if (ctrl2 is Panel)
										{
											Panel			panel2 = (Panel)ctrl2;
											foreach (Control ctrl3 in panel2.Controls)
											{
												if (ctrl3 is ComboBox)
													continue;
												else if (ctrl3 is TextBox)
													continue;
												else if (ctrl3 is NumericUpDown)
													continue;
												else if (ctrl3 is ListBox)
													continue;

												i = 0;
												foreach (string str in gIO.uiName)
												{
													if (ctrl3.Text.Trim () == str)
													{
														ctrl3.Text = gIO.uiValue[i];
														if (ctrl3 is Label)
														{
															ctrl3.Height = 20;
														}
														else if (ctrl3 is Button)
														{
															ctrl3.Height = 26;
														}
														else if (ctrl3 is CheckBox)
														{
															ctrl3.Height = 25;
														}
														break;
													}
													i ++;
												}
											}
										}
										else
										{
											i = 0;
											foreach (string str in gIO.uiName)
											{
												if (ctrl2.Text.Trim () == str)
												{
													ctrl2.Text = gIO.uiValue[i];
													if (ctrl2 is Label)
													{
														ctrl2.Height = 20;
													}
													else if (ctrl2 is Button)
													{
														ctrl2.Height = 26;
													}
													else if (ctrl2 is CheckBox)
													{
														ctrl2.Height = 25;
													}
													break;
												}
												i ++;
											}
										}
									}
								}
								else
								{
									i = 0;
									foreach (string str in gIO.uiName)
									{
										if (ctrl1.Text.Trim () == str)
										{
											ctrl1.Text = gIO.uiValue[i];
											if (ctrl1 is Label)
											{
												ctrl1.Height = 20;
											}
											else if (ctrl1 is Button)
											{
												ctrl1.Height = 26;
											}
											else if (ctrl1 is CheckBox)
											{
												ctrl1.Height = 25;
											}
											break;
										}
										i ++;
									}
								}
							}
						}
					}
					else if (ctrl is ListBox)
					{
						continue;
					}
					else
					{
						// This form's own controls are all plain labels, buttons, a text box and a
						// status bar, so this branch handles them.
						i = 0;
						foreach (string str in gIO.uiName)
						{
							if (ctrl.Text.Trim () == str)
							{
								ctrl.Text = gIO.uiValue[i];
								if (ctrl is Label)
								{
									ctrl.Height = 20;
								}
								else if (ctrl is Button)
								{
									ctrl.Height = 26;
								}
								else if (ctrl is CheckBox)
								{
									ctrl.Height = 25;
								}
								break;
							}
							i ++;
						}
					}
				}
			}
			catch (Exception pExec)
			{
				// Any exception stops the remaining controls from being translated and is reported
				// through EventCenter.
				EventCenter.Raise (pExec.Message, "Exception at LoadUILanguage");
			}		
		}

		private void GetUIText ()
		{
			string	ctrlID = string.Empty;
			string	keyStr = string.Empty;
			string	className = string.Empty;

			try
			{
				foreach (Control ctrl in this.Controls)
				{
					if (ctrl is ComboBox)
						continue;
					else if (ctrl is TextBox)
						continue;
					else if (ctrl is TabControl)
					{
						TabControl			tabControl;
						tabControl = (TabControl)ctrl;
						for (int i = 0; i < tabControl.TabPages.Count; i ++)
						{
							// Tab pages are recorded even when their caption is empty, unlike the
							// other controls.
							ctrlID = tabControl.TabPages[i].Name.Trim ();
							keyStr = tabControl.TabPages[i].Text.Trim ();
							Document.AddUITextToIO (ctrlID, keyStr, gIO);
							foreach (Control ctrl1 in tabControl.TabPages[i].Controls)
							{
								if (ctrl1 is ComboBox)
									continue;
								else if (ctrl1 is TextBox)
									continue;
								else if (ctrl1 is NumericUpDown)
									continue;
								else if (ctrl1 is ListBox)
									continue;
								else if (ctrl1 is TabControl)
								{
									TabControl		subTabControl;
									subTabControl = (TabControl)ctrl1;
									for (int j = 0; j < subTabControl.TabPages.Count; j ++)
									{
										ctrlID = subTabControl.TabPages[j].Name.Trim ();
										keyStr = subTabControl.TabPages[j].Text.Trim ();
										Document.AddUITextToIO (ctrlID, keyStr, gIO);
										foreach (Control ctrl2 in subTabControl.TabPages[j].Controls)
										{
											if (ctrl2 is ComboBox)
												continue;
											else if (ctrl2 is TextBox)
												continue;
											else if (ctrl2 is NumericUpDown)
												continue;
											else if (ctrl2 is ListBox)
												continue;
											
											ctrlID = ctrl2.Name.Trim ();
											keyStr = ctrl2.Text.Trim ();
											// Controls with an empty caption are not recorded, so
											// the status bar and similar blank controls add no
											// entry.
											if (keyStr != "" && keyStr != null)
											{
												Document.AddUITextToIO (ctrlID, keyStr, gIO);
											}
										}
									}
								}
								else
								{
									ctrlID = ctrl1.Name.Trim ();
									keyStr = ctrl1.Text.Trim ();
									if (keyStr != "" && keyStr != null)
									{
										Document.AddUITextToIO (ctrlID, keyStr, gIO);
									}
								}
							}
						}
					}
					else if (ctrl is ListBox)
						continue;
					else
					{
						// A top-level Panel also lands here, so only its own caption is recorded,
						// not its children's.
						ctrlID = ctrl.Name.Trim ();
						keyStr = ctrl.Text.Trim ();
						if (keyStr != "" && keyStr != null)
						{
							Document.AddUITextToIO (ctrlID, keyStr, gIO);
						}
					}
				}
			}
			catch (Exception pExec)
			{
				// This reports under "SaveUILanguage", since these pairs feed the later language
				// save.
				EventCenter.Raise (pExec.Message, "Exception at SaveUILanguage");
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel is only made visible in Remove mode.
			this.DialogResult = DialogResult.Cancel;
			this.Close ();		
		}
	}
}
