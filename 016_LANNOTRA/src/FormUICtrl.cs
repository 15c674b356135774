using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// The counterpart of ComponentUICtrl for a plug-in window (a Form): pushes the selected font
	/// and translated captions from gIO onto the form's child controls, reads the current
	/// captions back into gIO, and gives the module's ID, firmware and channel counts.
	/// </summary>
	public class FormUICtrl
	{
		private CIO gIO;
		private Form form;

		/// <summary>
		/// Callers build it before InitializeComponent, so nothing is read from the form here.
		/// </summary>
		public FormUICtrl(CIO io, Form frm)
		{
			this.gIO = io;
			this.form = frm;
		}

		public int Firmware
		{
			get { return Utility.ToFirmware(this.gIO.module.Firmware); }
		}

		public string ID
		{
			get { return this.gIO.module.ID; }
		}

		/// <summary>
		/// Channel counts are read from gIO.module on each access and are never cached.
		/// </summary>
		public short DOCh
		{
			get { return this.gIO.module.doCh; }
		}

		public short DICh
		{
			get { return this.gIO.module.diCh; }
		}

		public short AICh
		{
			get { return this.gIO.module.aiCh; }
		}

		public short AOCh
		{
			get { return this.gIO.module.aoCh; }
		}

		public short PWMCh
		{
			get { return this.gIO.module.pwmCh; }
		}

		/// <summary>True for the input controls whose text the user enters; they are never translated.</summary>
		private static bool IsInput(Control c)
		{
			return (c is ComboBox) || (c is TextBox) || (c is NumericUpDown) || (c is ListBox);
		}

		/// <summary>
		/// Replaces c's text with its translation (exact, case-sensitive match on the trimmed
		/// text, first hit wins). A translated Label becomes 20 high, a Button 26, a CheckBox 25.
		/// </summary>
		private void Translate(Control c)
		{
			int index = 0;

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

		private void TranslatePage(TabPage page)
		{
			int index = 0;

			foreach (string name in this.gIO.uiName)
			{
				if (page.Text.Trim() == name)
				{
					page.Text = this.gIO.uiValue[index];
					break;
				}

				index ++;
			}
		}

		/// <summary>Translates the non-input children of a panel (one level).</summary>
		private void TranslatePanel(Control p)
		{
			foreach (Control t in p.Controls)
			{
				if (!IsInput(t))
					Translate(t);
			}
		}

		public void LoadUIText()
		{
			// System parameters must load first because the Var font settings read below depend on
			// them.
			Document.LoadSystemPara();

			FontStyle fontStype = 0;
			float     fontSize  = 10;

			// Fills gIO.uiValue with the current-language text for each gIO.uiName.
			Document.LoadUIText(ref this.gIO);

			try
			{
				foreach (Control c in this.form.Controls)
				{
					// 0 selects Regular and any other value selects Bold. For fontType, 0 selects
					// Arial and anything else selects Tahoma.
					if (Var.fontStype == 0)
						fontStype = FontStyle.Regular;
					else
						fontStype = FontStyle.Bold;

					fontSize = Var.fontSize;

					if (Var.fontType == 0)
						c.Font = new Font("Arial", fontSize, fontStype);
					else
						c.Font = new Font("Tahoma", fontSize, fontStype);

					if (c is ComboBox)
						continue;

					if (c is Panel)
					{
						TranslatePanel(c);
					}
					else if (c is TabControl)
					{
						foreach (TabPage page in ((TabControl)c).TabPages)
						{
							TranslatePage(page);

							foreach (Control c1 in page.Controls)
							{
								if (IsInput(c1))
									continue;

								if (c1 is Panel)
								{
									// Inside tab pages, panels are followed two levels deep.
									foreach (Control t in c1.Controls)
									{
										if (IsInput(t))
											continue;
										if (t is Panel)
											TranslatePanel(t);
										else
											Translate(t);
									}
								}
								else if (c1 is TabControl)
								{
									foreach (TabPage subPage in ((TabControl)c1).TabPages)
									{
										TranslatePage(subPage);

										foreach (Control c2 in subPage.Controls)
										{
											if (IsInput(c2))
												continue;
											if (c2 is Panel)
												TranslatePanel(c2);
											else
												Translate(c2);
										}
									}
								}
								else
								{
									Translate(c1);
								}
							}
						}
					}
					else if (!(c is ListBox))
					{
						Translate(c);
					}
				}
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
			}
		}

		/// <summary>Stores c's trimmed Text under its Name; empty text is skipped.</summary>
		private void AddText(Control c)
		{
			string value = c.Text.Trim();

			if (value != "")
				Document.AddUITextToIO(c.Name.Trim(), value, this.gIO);
		}

		/// <summary>
		/// Each caption is stored under the control's Name with its trimmed Text. Tab page
		/// captions are always added, even when empty.
		/// </summary>
		public void GetUIText()
		{
			try
			{
				foreach (Control c in this.form.Controls)
				{
					if ((c is ComboBox) || (c is TextBox))
						continue;

					if (c is Panel)
					{
						// Children of a top-level panel are collected without any type filter.
						foreach (Control t in c.Controls)
							AddText(t);
					}
					else if (c is TabControl)
					{
						foreach (TabPage page in ((TabControl)c).TabPages)
						{
							Document.AddUITextToIO(page.Name.Trim(), page.Text.Trim(), this.gIO);

							foreach (Control c1 in page.Controls)
							{
								if (IsInput(c1))
									continue;

								if (c1 is Panel)
								{
									foreach (Control t in c1.Controls)
										AddText(t);
								}
								else if (c1 is TabControl)
								{
									foreach (TabPage subPage in ((TabControl)c1).TabPages)
									{
										Document.AddUITextToIO(subPage.Name.Trim(), subPage.Text.Trim(), this.gIO);

										foreach (Control c2 in subPage.Controls)
										{
											if (IsInput(c2))
												continue;
											if (c2 is Panel)
											{
												foreach (Control t in c2.Controls)
													AddText(t);
											}
											else
											{
												AddText(c2);
											}
										}
									}
								}
								else
								{
									AddText(c1);
								}
							}
						}
					}
					else if (!(c is ListBox))
					{
						AddText(c);
					}
				}
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
			}
		}
	}
}
