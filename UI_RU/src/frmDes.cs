/*
 * Shows a dialog for viewing or writing a block of description text. The constructor copies the
 * caller's list, mode and path into static fields. On Load, the form first records its controls'
 * names and text into gIO, saves them once as English, then translates control text and applies
 * font settings. In load mode the text box is filled from the list; otherwise it starts with a
 * date-time template. OK leaves the box text in the static Description and Cancel leaves it empty,
 * so the result outlives the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace LANNOTRA
{
	public class frmDes : System.Windows.Forms.Form
	{
		/// <summary>
		/// Overwritten by every constructor call; it is shown only in the caption in load mode.
		/// </summary>
		public static string filePath = string.Empty;
		/// <summary>
		/// True fills the box from loadDesc; false starts a new "Date Time=... Description="
		/// template.
		/// </summary>
		public static bool loadMode = false;
		/// <summary>
		/// OK sets this to the box text and Cancel sets it to empty; closing any other way leaves
		/// whatever value an earlier use of the form stored.
		/// </summary>
		public static string Description = string.Empty;
		/// <summary>
		/// Replaced by the caller's list reference in the constructor; this form only reads it.
		/// </summary>
		public static List<string> loadDesc = new List<string>();
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtDes;		
		/// <summary>
		/// Its Tick empties the text box and disables the timer; Closing and Cancel also disable
		/// it.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Holds the parallel uiName/uiValue lists that GetUIText fills and LoadUIText reads,
		/// matched index for index.
		/// </summary>
		private CIO gIO;
		private ClientPort clientP;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}		
			
		/// <summary>
		/// Load and Closing are hooked here, so the constructor must run this before the form is
		/// shown. Only btnOK carries DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtDes = new System.Windows.Forms.TextBox();			
			this.timer1 = new System.Windows.Forms.Timer();

			this.SuspendLayout();
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(131, 234);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(116, 33);
			this.btnOK.TabIndex  = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(btnOK_Click);
			this.btnCancel.Location = new System.Drawing.Point(275, 234);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(116, 33);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(btnCancel_Click);

			this.txtDes.Location = new System.Drawing.Point(0, 0);
			this.txtDes.Multiline = true;
			this.txtDes.Name = "txtDes";
			this.txtDes.Size = new System.Drawing.Size(562, 228);
			this.txtDes.TabIndex = 0;	
			this.txtDes.GotFocus += new EventHandler(txtDes_GotFocus);	
			this.txtDes.KeyDown += new System.Windows.Forms.KeyEventHandler(txtDes_KeyDown);
			this.txtDes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtDes_KeyPress);			

			this.timer1.Tick += new System.EventHandler(timer1_Tick);

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(563, 270);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtDes);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.MaximizeBox =false;
			this.MinimizeBox =false;
			this.Name = "frmDes";
			this.Text = "frmDes";			
			this.Load += new EventHandler(frmDes_Load);
			this.Closing += new CancelEventHandler(frmDes_Closing);
			
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox picbox = new PictureBox();	

		/// <summary>
		/// Assigns the static fields before creating gIO and building the controls, so a second
		/// instance overwrites the values a first one still uses.
		/// </summary>
		public frmDes(ClientPort client, List<string> descList, bool mode, string fpath)		
		{
			this.clientP = client;
			filePath = fpath;
			loadDesc = descList;
			loadMode = mode;
			gIO = new CIO(clientP);
			// Set before frmDes_Load gathers or loads any UI text through gIO.
			gIO.module.ID = "RU_Des";
			InitializeComponent();
		}

		private void frmDes_Load(object sender, System.EventArgs e)
		{
			// Must run before LoadUIText, which may overwrite control text with translated values;
			// this call records the untranslated text first.
			GetUIText();
			// Marks gIO as saved before writing, so the collected names and values are saved as
			// English only while LangSaved is false.
			if (gIO.LangSaved == false)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			LoadUIText();
			if (loadMode) //Load into the buffer from file
			{
				this.Text = "Descriptions loaded  from " + filePath;		
				// Each line gets "\r\n" appended, including the last; for example, ["a","b"] gives
				// "a\r\nb\r\n". An empty list leaves the box unchanged.
				foreach (string desc in loadDesc)
				{
					txtDes.Text = txtDes.Text + desc + "\r\n";	
				}
			} 
			else //Create a description for the file
			{
				this.Text = "Add descriptions to file";
				// DateTime.ToString() uses the current culture's format, so the stamp's layout
				// varies by machine settings.
				string str = "Date Time=" + System.DateTime.Now.ToString() + "\r\n";
				str = str + "Description=";
				txtDes.Text = str;
			}
		}

		/// <summary>
		/// Applies the font settings from Var to each top-level control, then swaps in translated
		/// text. A control's text changes only when its trimmed Text equals an entry in gIO.uiName;
		/// it then gets the uiValue at the same index, and Labels, Buttons and CheckBoxes get fixed
		/// heights. It walks Panels, TabControl pages, panels up to two levels deep inside pages,
		/// and one nested TabControl level. At top level only ComboBox and ListBox are skipped;
		/// deeper down, TextBox and NumericUpDown are skipped too.
		/// </summary>
		private void LoadUIText()
		{
			Document.LoadSystemPara();
			FontStyle fontStyle = FontStyle.Regular;
			// The value is always replaced inside the loop by Var.fontSize.
			float latestFontSize = 10.0F; //initial value
			// Reused as the counter for every uiName search below.
			int i = 0;
			Document.LoadUIText(ref gIO);
			try
			{
				foreach (Control c in this.Controls)//find all the top UI
				{
					// 0 means regular; any other value means bold.
					if (Var.fontStype == 0)
						fontStyle = FontStyle.Regular;
					else
						fontStyle = FontStyle.Bold;                    
					latestFontSize = Var.fontSize;

					// 0 selects Arial; any other value selects Tahoma. Only top-level controls get
					// the font set directly here.
					if (Var.fontType == 0)
					{
						c.Font = new Font("Arial", latestFontSize, fontStyle);
					}
					else
					{
						c.Font = new Font("Tahoma", latestFontSize, fontStyle);
					}

					if (c is ComboBox)
					{						
					}
					else if (c is Panel)
					{
						Panel d = (Panel)c;
						foreach (Control x in d.Controls)
						{
							if (x is ComboBox)
							{
							}
							else if (x is TextBox)
							{
							}
							else if (x is NumericUpDown)
							{
							}
							else if (x is ListBox)
							{
							}
							else
							{
								// Linear search that stops at the first match, so if a name
								// appears twice, the earlier entry's value wins.
								for (i = 0; i < gIO.uiName.Count; i++)
								{
									if (x.Text.Trim() == gIO.uiName[i])
									{
										x.Text = gIO.uiValue[i];
										if (x is Label)
										{
											x.Height = 20;
										}
										else if (x is Button)
										{
											x.Height = 26;
										}
										else if (x is CheckBox)
										{
											x.Height = 25;
										}
										break;
									}
								}
							}
						}
					}
					else if (c is TabControl)
					{
						TabControl tabPages = (TabControl)c;
						// The page titles are translated as well as the controls on each page.
						for (int pageIndex = 0; pageIndex < tabPages.TabPages.Count; pageIndex++)
						{  //all the tabpages
							for (i = 0; i < gIO.uiName.Count; i++)
							{
								if (tabPages.TabPages[pageIndex].Text.Trim() == gIO.uiName[i])
								{
									tabPages.TabPages[pageIndex].Text = gIO.uiValue[i];
									break;
								}
							}
							foreach (Control x in tabPages.TabPages[pageIndex].Controls)
							{
								if (x is ComboBox)
								{
								}
								else if (x is TextBox)
								{
								}
								else if (x is NumericUpDown)
								{
								}
								else if (x is ListBox)
								{
								}
								else if (x is Panel)
								{
									Panel d = (Panel)x;
									foreach (Control y in d.Controls)
									{
										if (y is ComboBox)
										{
										}
										else if (y is TextBox)
										{
										}
										else if (y is NumericUpDown)
										{
										}
										else if (y is ListBox)
										{
										}
										else if (y is Panel)
										{
											Panel f = (Panel)y;
											// A Panel at this depth is not opened further; it is
											// only compared by its own Text in the else branch.
											foreach (Control z in f.Controls)
											{
												if (z is ComboBox)
												{
												}
												else if (z is TextBox)
												{
												}
												else if (z is NumericUpDown)
												{
												}
												else if (z is ListBox)
												{
												}
												else
												{
													for (i = 0; i < gIO.uiName.Count; i++)
													{
														if (z.Text.Trim() == gIO.uiName[i])
														{
															z.Text = gIO.uiValue[i];
															if (z is Label)
															{
																z.Height = 20;
															}
															else if (z is Button)
															{
																z.Height = 26;
															}
															else if (z is CheckBox)
															{
																z.Height = 25;
															}
															break;
														}
													}
												}
											}
										}
										else
										{
											for (i = 0; i < gIO.uiName.Count; i++)
											{
												if (y.Text.Trim() == gIO.uiName[i])
												{
													y.Text = gIO.uiValue[i];
													if (y is Label)
													{
														y.Height = 20;
													}
													else if (y is Button)
													{
														y.Height = 26;
													}
													else if (y is CheckBox)
													{
														y.Height = 25;
													}
													break;
												}
											}
										}
									}
								}
								else if (x is TabControl)
								{
									TabControl subPages = (TabControl)x;
									// The nested tab control's page titles and their controls are
									// handled the same way as the outer pages.
									for (int subIndex = 0; subIndex < subPages.TabPages.Count; subIndex++)
									{  //all the tabpages
										for (i = 0; i < gIO.uiName.Count; i++)
										{
											if (subPages.TabPages[subIndex].Text.Trim() == gIO.uiName[i])
											{
												subPages.TabPages[subIndex].Text = gIO.uiValue[i];
												break;
											}
										}
										foreach (Control y in subPages.TabPages[subIndex].Controls)
										{
											if (y is ComboBox)
											{
											}
											else if (y is TextBox)
											{
											}
											else if (y is NumericUpDown)
											{
											}
											else if (y is ListBox)
											{
											}
											else if (y is Panel)
											{
												Panel f = (Panel)y;
												foreach (Control z in f.Controls)
												{
													if (z is ComboBox)
													{
													}
													else if (z is TextBox)
													{
													}
													else if (z is NumericUpDown)
													{
													}
													else if (z is ListBox)
													{
													}
													else
													{
														for (i = 0; i < gIO.uiName.Count; i++)
														{
															if (z.Text.Trim() == gIO.uiName[i])
															{
																z.Text = gIO.uiValue[i];
																if (z is Label)
																{
																	z.Height = 20;
																}
																else if (z is Button)
																{
																	z.Height = 26;
																}
																else if (z is CheckBox)
																{
																	z.Height = 26;
																}
																break;
															}
														}
													}
												}
											}
											else
											{
												for (i = 0; i < gIO.uiName.Count; i++)
												{
													if (y.Text.Trim() == gIO.uiName[i])
													{
														y.Text = gIO.uiValue[i];
														if (y is Label)
														{
															y.Height = 20;
														}
														else if (y is Button)
														{
															y.Height = 26;
														}
														else if (y is CheckBox)
														{
															y.Height = 25;
														}
														break;
													}
												}
											}
										}
									}
								}
								else
								{
									for (i = 0; i < gIO.uiName.Count; i++)
									{
										if (x.Text.Trim() == gIO.uiName[i])
										{
											x.Text = gIO.uiValue[i];
											if (x is Label)
											{
												x.Height = 20;
											}
											else if (x is Button)
											{
												x.Height = 26;
											}
											else if (x is CheckBox)
											{
												x.Height = 25;
											}
											break;
										}
									}
								}
							}
						}
					}
					else if (c is ListBox)
					{
					}
					else
					{
						for (i = 0; i < gIO.uiName.Count; i++)
						{
							if (c.Text.Trim() == gIO.uiName[i])
							{
								c.Text = gIO.uiValue[i];
								if (c is Label)
								{
									c.Height = 20;
								}
								else if (c is Button)
								{
									c.Height = 26;
								}
								else if (c is CheckBox)
								{
									c.Height = 25;
								}
								break;
							}
						}
					}
				} //foreach on Controls
			}
			catch (Exception ex)
			{
				// The catch is outside the loop, so one exception stops translation for all
				// remaining controls.
				EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");		
			}
		}

		/// <summary>
		/// Collects (Name, trimmed Text) pairs into gIO through Document.AddUITextToIO. Controls
		/// with empty text are skipped, but tab page titles are always added. Panels are recorded
		/// only by their own text, not opened. On this form, the top-level controls are the two
		/// buttons and the text box. The text box is skipped, so only btnCancel/"Cancel" and
		/// btnOK/"OK" are added.
		/// </summary>
		private void GetUIText()
		{
			string str_Name = string.Empty;
			string str_Text = string.Empty;
			string msg = string.Empty;
			try
			{
				foreach (Control c in this.Controls) //find all the top UI
				{
					if (c is ComboBox)
					{
					}
					else if (c is TextBox)
					{
					}
					else if (c is TabControl)
					{
						TabControl tabPages = (TabControl)c;
						for (int i = 0; i < tabPages.TabPages.Count; i++)
						{  //all the tabpages
							str_Name = tabPages.TabPages[i].Name.Trim();	
							str_Text = tabPages.TabPages[i].Text.Trim();	
							// Page titles are added even when empty, unlike ordinary controls.
							Document.AddUITextToIO(str_Name, str_Text, gIO);

							foreach (Control x in tabPages.TabPages[i].Controls)
							{
								if (x is ComboBox)
								{						
								}
								else if (x is TextBox)
								{
								}
								else if (x is NumericUpDown)
								{
								}
								else if (x is ListBox)
								{
								}
								else if (x is TabControl)
								{
									TabControl tabPages1 = (TabControl)x;
									for (int j = 0; j < tabPages1.TabPages.Count; j++)
									{  //all the tabpages
										str_Name = tabPages1.TabPages[j].Name.Trim();	
										str_Text = tabPages1.TabPages[j].Text.Trim();	
										Document.AddUITextToIO(str_Name, str_Text, gIO);
										foreach (Control y in tabPages1.TabPages[j].Controls)
										{
											if (y is ComboBox)
											{						
											}
											else if (y is TextBox)
											{
											}
											else if (y is NumericUpDown)
											{
											}
											else if (y is ListBox)
											{
											}
											else
											{
												str_Name = y.Name.Trim();	
												str_Text = y.Text.Trim();	
												if ((str_Text != "") && (str_Text != null))
												{
													Document.AddUITextToIO(str_Name, str_Text, gIO);
												}
											}
										}
									}
								}
								else
								{
									str_Name = x.Name.Trim();	
									str_Text = x.Text.Trim();	
									if ((str_Text != "") && (str_Text != null))
									{
										Document.AddUITextToIO(str_Name, str_Text, gIO);
									}
								}
							}
						}
					}
					else if (c is ListBox)
					{						
					}
					else
					{
						str_Name = c.Name.Trim();	
						str_Text = c.Text.Trim();	
						if ((str_Text != "") && (str_Text != null))
						{
							Document.AddUITextToIO(str_Name, str_Text, gIO);
						}
					}
				} //foreach on Controls
			}
			catch (Exception ex)
			{
				// A failure ends collection for the remaining controls, and the message goes to
				// EventCenter.
				EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");					
			}
		}

		private void txtDes_GotFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only stops the timer; Description is left untouched.
		/// </summary>
		private void frmDes_Closing(object sender, CancelEventArgs e)
		{
			timer1.Enabled = false;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Stores the whole box text, including the "Date Time=" and "Description=" prefixes
			// when those were not edited.
			Description = this.txtDes.Text;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			timer1.Enabled = false;
			// After Cancel, Description is empty, the same as after OK with an empty box.
			Description = "";
			this.Close();
		}
		
		private void txtDes_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void txtDes_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Clears the box, then disables itself so it acts once per enable.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			txtDes.Text = "";
			timer1.Enabled = false;
		}
	}
}
