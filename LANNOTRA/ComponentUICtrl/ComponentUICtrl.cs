/*
 * Relabels the controls of a hosted container from the name/value lists held in the shared CIO,
 * and collects the container's current control text back into it. LoadUIText loads system
 * parameters and UI text through Document, sets a font on each top-level control from the Var
 * settings, and then walks top-level controls, panels, tab pages and one further level of nested
 * panels or tab pages. For each control whose trimmed Text equals an entry of gIO.uiName, it puts
 * in the uiValue entry at the same position. GetUIText walks a similar tree and hands each
 * control's Name and trimmed Text to Document.AddUITextToIO. Both methods report any exception
 * through EventCenter.Raise instead of throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
	public class ComponentUICtrl
	{
		/// <summary>
		/// Shared with Document: LoadUIText fills and reads it, GetUIText writes into it, and the
		/// read-only properties below read its module.
		/// </summary>
		private CIO gIO;
		/// <summary>
		/// The container whose Controls tree both walks start from.
		/// </summary>
		private ContainerControl userCtrl;

		public ComponentUICtrl(CIO io, ContainerControl ctrl)
		{
			this.gIO = io;
			this.userCtrl = ctrl;
		}

		/// <summary>
		/// Passes the module's Firmware value through Utility.ToFirmware; the other properties
		/// return module fields unchanged.
		/// </summary>
		public int Firmware
		{
			get
			{
				return Utility.ToFirmware(this.gIO.module.Firmware);
			}
		}

		public string ID
		{
			get
			{
				return this.gIO.module.ID;
			}
		}

		public short DOCh
		{
			get
			{
				return this.gIO.module.doCh;
			}
		}

		public short DICh
		{
			get
			{
				return this.gIO.module.diCh;
			}
		}

		public short AICh
		{
			get
			{
				return this.gIO.module.aiCh;
			}
		}

		public short AOCh
		{
			get
			{
				return this.gIO.module.aoCh;
			}
		}

		public short CFCh
		{
			get
			{
				return this.gIO.module.cfCh;
			}
		}

		public short PWMCh
		{
			get
			{
				return this.gIO.module.pwmCh;
			}
		}

		public void LoadUIText()
		{
			// Runs before the walk, which reads font type, style and size from Var.
			Document.LoadSystemPara();

			FontStyle fontStype = 0;
			float     fontSize  = 10;
			int       index     = 0;

			// gIO is passed by ref, so this call may replace the instance; every lookup below
			// reads the field after it returns.
			Document.LoadUIText(ref this.gIO);

			try
			{
				foreach (Control c in this.userCtrl.Controls)
				{
					// A fontStype of 0 gives Regular and any other value gives Bold; likewise a
					// fontType of 0 picks Arial and any other value picks Tahoma. A new Font is
					// built for each top-level control.
					if (Var.fontStype == 0)
						fontStype = FontStyle.Regular;
					else
						fontStype = FontStyle.Bold;
					
					fontSize = Var.fontSize;

					if (Var.fontType == 0)
						c.Font = new Font("Arial", fontSize, fontStype);
					else
						c.Font = new Font("Tahoma", fontSize, fontStype);

					// ComboBoxes still get the font above, but their text is never looked up.
					if (!(c is ComboBox))
					{
						if (c is Panel)
						{
							Panel p = (Panel)c;
						
							// Only direct children of a top-level panel are matched; a panel
							// inside it is treated as a plain control, and its children are not
							// visited.
							foreach (Control t in p.Controls)
							{
								// index counts the position in uiName and must restart for every
								// control, because uiValue[index] is read as the entry parallel to
								// the matched name.
								index = 0;
							
								if ((!(t is ComboBox)) && (!(t is TextBox)) && (!(t is NumericUpDown)) && (!(t is ListBox)))
								{
									foreach (string name in this.gIO.uiName)
									{
									
										// For example, with uiName {"OK", "Cancel"} a control
										// whose Text is " Cancel " trims to "Cancel", matches at
										// index 1 and takes uiValue[1]. The break means that only
										// the first of any duplicate names is used.
										if (t.Text.Trim() == name)
										{
											t.Text = this.gIO.uiValue[index];
											if (t is Label) 
												t.Height = 20;
											else if (t is Button) 
												t.Height = 26;
											else if (t is CheckBox) 
												t.Height = 25;
											break;
										}

										index ++;
									}
								}
							}
						}
						else if (c is TabControl)
						{
							TabControl tabControl = (TabControl)c;

							// Each tab page's caption is looked up first, then the controls on
							// that page.
							for (int i=0; i<tabControl.TabPages.Count; i++)
							{
								index = 0;

								foreach (string name in this.gIO.uiName)
								{
									if ((tabControl.TabPages[i]).Text.Trim() == name)
									{
										(tabControl.TabPages[i]).Text = this.gIO.uiValue[index];
										break;
									}

									index ++;
								}

								foreach (Control c1 in (tabControl.TabPages[i]).Controls)
								{
									if ((!(c1 is ComboBox)) && (!(c1 is TextBox)) && 
										(!(c1 is NumericUpDown)) && (!(c1 is ListBox)))
									{
										if (c1 is Panel)
										{
											Panel p = (Panel)c1;
					
											foreach (Control t in p.Controls)
											{
												if ((!(t is ComboBox)) && (!(t is TextBox)) && 
													(!(t is NumericUpDown)) && (!(t is ListBox)))
												{
													// A panel inside a panel on a tab page is opened one
													// more level; anything nested deeper keeps its text.
													if (t is Panel)
													{
														Panel pp = (Panel)t;
						
														foreach (Control tt in pp.Controls)
														{
															if ((!(tt is ComboBox)) && (!(tt is TextBox)) && 
																(!(tt is NumericUpDown)) && (!(tt is ListBox)))
															{
																index = 0;
							
																foreach (string name in this.gIO.uiName)
																{
									
																	if (tt.Text.Trim() == name)
																	{
																		tt.Text = this.gIO.uiValue[index];
																		if (tt is Label) 
																			tt.Height = 20;
																		else if (tt is Button) 
																			tt.Height = 26;
																		else if (tt is CheckBox) 
																			tt.Height = 25;
																		break;
																	}

																	index ++;
																}
															}
														}
													}
													else
													{
														index = 0;
						
														foreach (string name in this.gIO.uiName)
														{
									
															if (t.Text.Trim() == name)
															{
																t.Text = this.gIO.uiValue[index];
																if (t is Label) 
																	t.Height = 20;
																else if (t is Button) 
																	t.Height = 26;
																else if (t is CheckBox) 
																	t.Height = 25;
																break;
															}

															index ++;
														}
													}
												}
											}
										}
										else if (c1 is TabControl)
										{
											// A tab control on a tab page is handled like the
											// outer one: it matches page captions, then the page
											// controls and the children of panels on them.
											TabControl subTabControl = (TabControl)c1;

											for (int k=0; k<subTabControl.TabPages.Count; k++)
											{
												index = 0;

												foreach (string name in this.gIO.uiName)
												{
													if ((subTabControl.TabPages[k]).Text.Trim() == name)
													{
														(subTabControl.TabPages[k]).Text = this.gIO.uiValue[index];
														break;
													}

													index ++;
												}

												foreach (Control c2 in (subTabControl.TabPages[k]).Controls)
												{
													if ((!(c2 is ComboBox)) && (!(c2 is TextBox)) && 
														(!(c2 is NumericUpDown)) && (!(c2 is ListBox)))
													{
														if (c2 is Panel)
														{
															Panel pp = (Panel)c2;
						
															foreach (Control tt in pp.Controls)
															{
																if ((!(tt is ComboBox)) && (!(tt is TextBox)) && 
																	(!(tt is NumericUpDown)) && (!(tt is ListBox)))
																{
																	index = 0;
							
																	foreach (string name in this.gIO.uiName)
																	{
									
																		if (tt.Text.Trim() == name)
																		{
																			tt.Text = this.gIO.uiValue[index];
																			if (tt is Label) 
																				tt.Height = 20;
																			else if (tt is Button) 
																				tt.Height = 26;
																			else if (tt is CheckBox) 
																				tt.Height = 26;
																			break;
																		}

																		index ++;
																	}
																}
															}
														}
														else
														{
															index = 0;
						
															foreach (string name in this.gIO.uiName)
															{
									
																if (c2.Text.Trim() == name)
																{
																	c2.Text = this.gIO.uiValue[index];
																	if (c2 is Label) 
																		c2.Height = 20;
																	else if (c2 is Button) 
																		c2.Height = 26;
																	else if (c2 is CheckBox) 
																		c2.Height = 25;
																	break;
																}

																index ++;
															}
														}
													}
												}
											}
										}
										else
										{
											// Any other control on a tab page, including Labels,
											// Buttons and CheckBoxes, is matched directly.
											index = 0;

											foreach (string name in this.gIO.uiName)
											{
												if (c1.Text.Trim() == name)
												{
													c1.Text = this.gIO.uiValue[index];
													if (c1 is Label) 
														c1.Height = 20;
													else if (c1 is Button) 
														c1.Height = 26;
													else if (c1 is CheckBox) 
														c1.Height = 25;
													break;
												}

												index ++;
											}
										}
									}
								}
							}
						}
						else if (!(c is ListBox))
						{
							index = 0;

							foreach (string name in this.gIO.uiName)
							{
								if (c.Text.Trim() == name)
								{
									c.Text = this.gIO.uiValue[index];
									if (c is Label) 
										c.Height = 20;
									else if (c is Button) 
										c.Height = 26;
									else if (c is CheckBox) 
										c.Height = 25;
									break;
								}

								index ++;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// One exception ends the whole walk; controls relabeled before it keep their new
				// text.
				EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
			}
		}

		/// <summary>
		/// Reports the current text keyed by control Name, whereas LoadUIText matches on the
		/// displayed Text.
		/// </summary>
		public void GetUIText()
		{
			string name = String.Empty;
			string value = String.Empty;
		
			try
			{
				// Top-level ComboBoxes and TextBoxes are skipped, and after the later check
				// ListBoxes are skipped too.
				foreach (Control c in this.userCtrl.Controls)
				{
					if ((!(c is ComboBox)) && (!(c is TextBox)))
					{
						if (c is Panel)
						{
							// Children of a top-level panel are not filtered by type; only those
							// with empty trimmed text are left out.
							foreach (Control t in c.Controls)
							{
								name = t.Name.Trim();
								value = t.Text.Trim();

								if (((value != "") && (value != null)))
									Document.AddUITextToIO(name, value, this.gIO);
							}	
						}
						else if (c is TabControl)
						{
							TabControl tabControl = (TabControl)c;

							for (int i=0; i<tabControl.TabPages.Count; i++)
							{
								name = tabControl.TabPages[i].Name.Trim();
								value = tabControl.TabPages[i].Text.Trim();

								// Tab page captions are added even when they are empty, unlike the
								// control text in the other branches.
								Document.AddUITextToIO(name, value, this.gIO);

							    foreach (Control c1 in (tabControl.TabPages[i]).Controls)
								{
									// Inside tab pages, ComboBoxes, TextBoxes, NumericUpDowns and
									// ListBoxes are excluded before panels or nested tab controls
									// are opened.
									if ((!(c1 is ComboBox)) && (!(c1 is TextBox)) && 
										(!(c1 is NumericUpDown)) && (!(c1 is ListBox)))
									{
										if (c1 is Panel)
										{
											foreach (Control t in c1.Controls)
											{
												name = t.Name.Trim();
												value = t.Text.Trim();

												if (((value != "") && (value != null)))
													Document.AddUITextToIO(name, value, this.gIO);
											}
										}
										else if (c1 is TabControl)
										{
											TabControl subTabControl = (TabControl)c1;

											for (int j=0; j<subTabControl.TabPages.Count; j++)
											{
												name = subTabControl.TabPages[j].Name.Trim();
												value = subTabControl.TabPages[j].Text.Trim();

												Document.AddUITextToIO(name, value, this.gIO);

												// Controls on nested tab pages go one level deeper:
												// a panel has its children reported, and any other
												// control is reported directly.
												foreach (Control c2 in subTabControl.TabPages[j].Controls)
												{
													if ((!(c2 is ComboBox)) && (!(c2 is TextBox)) && 
														(!(c2 is NumericUpDown)) && (!(c2 is ListBox)))
													{
														if (c2 is Panel)
														{
															foreach (Control t in c2.Controls)
															{
																name = t.Name.Trim();
																value = t.Text.Trim();

																if (((value != "") && (value != null)))
																	Document.AddUITextToIO(name, value, this.gIO);
															}
														}
														else
														{
															name = c2.Name.Trim();
															value = c2.Text.Trim();

															if (((value != "") && (value != null)))
																Document.AddUITextToIO(name, value, this.gIO);
														}
													}
												}
											}
										}
										else
										{
											name = c1.Name.Trim();
											value = c1.Text.Trim();

											if (((value != "") && (value != null)))
												Document.AddUITextToIO(name, value, this.gIO);
										}
									}
								}
							}
						}
						else if (!(c is ListBox))
						{
							name = c.Name.Trim();
							value = c.Text.Trim();

							if (((value != "") && (value != null)))
								Document.AddUITextToIO(name, value, this.gIO);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// As in LoadUIText, pairs added before a failure remain in gIO.
				EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
			}
		}
	}
}
