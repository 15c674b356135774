/*
 * Reads and writes the per-channel counter settings of an I/O module (high-frequency mode,
 * low-pass filter enable and time, frequency timeout, battery backup, counter clear) and fills the
 * form's summary lists. Each setter packs its channel state into a bitmask or value, sends it
 * through CFProtocol, and on a zero result calls the matching getter so the controls show what the
 * device reports. The getters clear the shared activated flag while they set controls, so those
 * changes do not fire the setters again. Var.waitFlag is raised around each user-triggered device
 * exchange. frm84_Load lays out the form, loads UI text, reads every setting and then builds the
 * summary.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
	public partial class CounterConfigForm : System.Windows.Forms.Form
	{
		#region High Freq

		/// <summary>
		/// The sender's Tag holds the channel index and its SelectedIndex becomes that channel's
		/// bit. The loop packs bit i from HiFreqBit[i]; with values of 0 or 1 the sum equals a
		/// bitwise OR, so channels 0 and 2 set give 1 + 4 = 5.
		/// </summary>
		private void EnableHiFreq(object sender, System.EventArgs e)
		{
			// activated is false while GetHiFreqMode sets the combos, so those programmatic
			// changes do not send the mask back to the module.
			if(activated)
			{
				Var.waitFlag = true;
				if(Var.waitReady())
				{
					short cIndx = short.Parse(((Control)sender).Tag.ToString());
					ComboBox cVal = (ComboBox)sender;
					HiFreqBit[cIndx] = (byte)cVal.SelectedIndex;
					short wValue = 0;
					for(int i = 0; i < ChannelCount; i ++)
						wValue += (short)(HiFreqBit[i] << i);

					short res = 0;
					CmdDebug cmdDebug = new CmdDebug("SetHiSpeedFreq");
					res = CFProtocol.SetFreqMode_CF(gIO, ref cmdDebug, wValue);
					// Reading the mode back makes the combos show the device's state, not the
					// user's choice.
					if(res == 0) GetHiFreqMode(); //Update
				}
				Var.waitFlag = false;
			}
		}

		/// <summary>
		/// modeLst has eight entries, so ChannelCount must not exceed eight.
		/// </summary>
		private void GetHiFreqMode()
		{
			short res = 0;
			short wVal = 0;

			ComboBox[] modeLst = new ComboBox[8]{
				cboFreqMode0, cboFreqMode1, cboFreqMode2, cboFreqMode3,
				cboFreqMode4, cboFreqMode5, cboFreqMode6, cboFreqMode7};

			CmdDebug cmdDebug = new CmdDebug("GetHiSpeedFreq");
			res = CFProtocol.GetFreqMode_CF(gIO, ref cmdDebug, ref wVal);
			if(res == 0)
			{
				// Casting through ushort stops a negative short from sign-extending: 0x8000
				// arrives as -32768 and becomes 32768, not 0xFFFF8000.
				Protocol.toBinary((uint)(ushort)wVal, ChannelCount, HiFreqBit);
				
				activated = false;
				// HiFreqBit values are used directly as combo indices, so each must be a valid
				// index in its combo.
				for(int j = 0; j < ChannelCount; j ++) modeLst[j].SelectedIndex = HiFreqBit[j];
				activated = true;
			}
		}

		#endregion

		#region Low Pass Filter

		/// <summary>
		/// Same pattern as EnableHiFreq: a checked box sets the channel's LPFBit to 1, the mask is
		/// rebuilt from all channels, and the device state is read back.
		/// </summary>
		private void EnableLowPassFilter(object sender, System.EventArgs e)
		{
			if(activated)
			{
				Var.waitFlag = true;
				if(Var.waitReady())
				{
					short cIndx = short.Parse(((Control)sender).Tag.ToString());
					CheckBox cVal = (CheckBox)sender; 
					if(cVal.Checked) LPFBit[cIndx] = 1; else LPFBit[cIndx] = 0;

					short wValue = 0;
					for(int i = 0; i < ChannelCount; i ++)
						wValue += (short)(LPFBit[i] << i);

					short res = 0;
					CmdDebug cmdDebug = new CmdDebug("EnableLowPassFilter");
					res = CFProtocol.SetFilterStatus_CF(gIO, ref cmdDebug, wValue);
					if(res == 0) GetFilterEnStatus(); //Update
				}
				Var.waitFlag = false;
			}
		}

		/// <summary>
		/// The mask read back is split into LPFBit, one element per channel, and each check box
		/// follows its element; activated is cleared so EnableLowPassFilter does not fire.
		/// </summary>
		private void GetFilterEnStatus()
		{
			short res = 0;
			short wVal = 0;

			CheckBox[] ckLst = new CheckBox[8]{ckLPF0, ckLPF1, ckLPF2, ckLPF3, ckLPF4, ckLPF5, ckLPF6, ckLPF7};		

			CmdDebug cmdDebug = new CmdDebug("GetFilterEnableStatus");
			res = CFProtocol.GetFilterStatus_CF(gIO, ref cmdDebug, ref wVal);
			if(res == 0)
			{
				Protocol.toBinary((uint)(ushort)wVal, ChannelCount, LPFBit);
					
				activated = false;
				for(int j = 0; j < ChannelCount; j ++)
				{
					if(LPFBit[j] == 1) ckLst[j].Checked = true; else ckLst[j].Checked = false;
				}
				activated = true;
			}
		}

		private void SetFilterTime(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				TextBox[] tmLst = new TextBox[8]{txtLPF0, txtLPF1, txtLPF2, txtLPF3, txtLPF4, txtLPF5, txtLPF6, txtLPF7};			
				// The Tag index picks both the text box and the channel sent in the command, and
				// only that channel is read back afterwards.
				short cIndx = short.Parse(((Control)sender).Tag.ToString());
				short res = 0;
				CmdDebug cmdDebug = new CmdDebug("SetChFilterTime_" + cIndx.ToString());
				int period = 0;
				// Values above 65535 are capped to the 16-bit limit; text that is not a number
				// throws a FormatException out of the handler, and waitFlag is still cleared.
				if(Convert.ToInt32(tmLst[cIndx].Text) > 65535) period = 65535; else period = Convert.ToInt32(tmLst[cIndx].Text);
				res = CFProtocol.SetLowPassFilter_CF(gIO, ref cmdDebug, cIndx, period);
				if(res == 0) GetFilterTime(cIndx);
			}
			}
			finally
			{
				Var.waitFlag = false;
			}
		}

		private void GetFilterTime(short chIndex)
		{
			TextBox[] tmLst = new TextBox[8]{txtLPF0, txtLPF1, txtLPF2, txtLPF3, txtLPF4, txtLPF5, txtLPF6, txtLPF7};			
			short res = 0;
			CmdDebug cmdDebug = new CmdDebug("GetChFilterTime_" + chIndex.ToString());
			int period = 0;
			res = CFProtocol.GetLowPassFilter_CF(gIO, ref cmdDebug, chIndex, ref period);
			if(res == 0) tmLst[chIndex].Text = period.ToString();
		}

		#endregion

		#region Timeout Frequency

		/// <summary>
		/// A value such as 300 is sent as 255; the finally block clears waitFlag even when the text
		/// does not convert.
		/// </summary>
		private void SetFreqTimeout(object sender, System.EventArgs e)
		{
			short res = 0;
			Var.waitFlag = true;
			try
			{
			if(Var.waitReady())
			{
				CmdDebug cmdDebug = new CmdDebug("SetFreqTimeout");
				short timeout = 0;
				if(Convert.ToInt16(txtFreqTimeout.Text) > 255) timeout = 255; else timeout = Convert.ToInt16(txtFreqTimeout.Text);
				res = CFProtocol.SetFreqTimeout_CF(gIO, ref cmdDebug, timeout);
				if(res == 0) GetFreqTimeout();
			}
			}
			finally
			{
				Var.waitFlag = false;
			}
		}

		private void GetFreqTimeout()
		{
			short res = 0;
			CmdDebug cmdDebug = new CmdDebug("GetFreqTimeout");
			short timeout = 0;
			res = CFProtocol.GetFreqTimeout_CF(gIO, ref cmdDebug, ref timeout);
			if(res == 0) txtFreqTimeout.Text = timeout.ToString();
		}

		#endregion

		/// <summary>
		/// Only the channel in the sender's Tag is cleared, and nothing is sent while OfflineFlag
		/// is set; no state is read back afterwards.
		/// </summary>
		private void ClearCnt(object sender, System.EventArgs e)
		{
			short wRes = 0;
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				short cIndx = short.Parse(((Control)sender).Tag.ToString());				
				CmdDebug cmdDebug = new CmdDebug("ClearCnt");
				if(!OfflineFlag) wRes = CFProtocol.ClearCounter_CF(gIO, ref cmdDebug, cIndx);
			}
			Var.waitFlag = false;
		}

		#region I/O

		/// <summary>
		/// One call returns both the raw and the filtered input states as per-channel byte arrays;
		/// the labels change only on a zero result.
		/// </summary>
		private void ReadDI()
		{
			Label[] diLst = new Label[8] {
											 lbDI0, lbDI1, lbDI2, lbDI3,
											 lbDI4, lbDI5, lbDI6, lbDI7};
			Label[] diLPFLst = new Label[8] {lbDILPF0, lbDILPF1, lbDILPF2, lbDILPF3,
												lbDILPF4, lbDILPF5, lbDILPF6, lbDILPF7};
			uint diValue = 0, diLPFValue = 0;
			byte[] di = new byte[ChannelCount], diLPF = new byte[ChannelCount];

			short res = 0;
			CmdDebug cmdDebug = new CmdDebug("GetDI_XOR_LPF");
			res = CFProtocol.ReadDI_XOR_LPF(gIO, ref cmdDebug, ref diValue, ref diLPFValue, di, diLPF);
			if(res == 0)
			{
				for(int i = 0; i < ChannelCount; i ++)
				{
					diLst[i].Text = di[i].ToString();
					diLPFLst[i].Text = diLPF[i].ToString();
				}
			}			
		}

		#endregion

		#region IO Config

		/// <summary>
		/// A remote module hands the write to iniCtrl; otherwise the configuration is written in
		/// mode 0. A non-zero response clears runFlag and closes the form, and success reloads the
		/// data format through LoadConfig.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if(Var.waitReady())
			{
				try
				{
					byte mode = 0;
					short resp = 0;	
					if(gIO.isRemote) iniCtrl.ToRemote();
					else
					{
						//off line
						mode = (byte)(0);
						resp = ioConfig.UpdateModuleConfig(ref gIO, mode);
						if(resp != 0)
						{
							Var.waitFlag = false;
							runFlag = false;
							this.Close();
						}
						else
						{
							LoadConfig(gIO);
						}
					}
				}
				catch(Exception ex)
				{
					Var.waitFlag = false;
					// Exceptions from the write are reported through EventCenter rather than
					// thrown out of the click handler.
					EventCenter.Raise(ex.Message, "Show type code error");
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// The low two bits of gIO.FF choose the display. A value of 0 gives combo index 0 and
		/// useDataFormat 0. Any other value gives combo index 1 and useDataFormat 2, and a value of
		/// 3 first calls SetFFBit(0, 0) and SetFFBit(1, 1) and writes the configuration back. For
		/// example, FF &amp; 3 = 1 gives index 1 and no write.
		/// </summary>
		private void LoadConfig(CIO io)
		{
			short resp = 0;
			gIO = io;
			if((gIO.FF & 3) == 0) //Signed Integer
			{
				useDataFormat = 0;
				cboDataFormat.SelectedIndex = (gIO.FF & 3);
			}
			else
			{
				if((gIO.FF & 3) == 3)
				{
					//change data format
					ioConfig.SetFFBit(0, 0);
					ioConfig.SetFFBit(1, 1);
					resp = ioConfig.UpdateModuleConfig(ref gIO, 0);
				}
				//decide display format
				cboDataFormat.SelectedIndex = 1;
				useDataFormat = 2;
			}
		}

		#endregion

		#region Battery Backup

		/// <summary>
		/// Same pattern as EnableLowPassFilter, but over the BatteryBackup array and the battery
		/// backup command.
		/// </summary>
		private void EnableBatteryBackup(object sender, System.EventArgs e)
		{
			if(activated)
			{
				Var.waitFlag = true;
				if(Var.waitReady())
				{
					short cIndx = short.Parse(((Control)sender).Tag.ToString());
					CheckBox cVal = (CheckBox)sender; 
					if(cVal.Checked) BatteryBackup[cIndx] = 1; else BatteryBackup[cIndx] = 0;

					short wValue = 0;
					for(int i = 0; i < ChannelCount; i ++)
						wValue += (short)(BatteryBackup[i] << i);

					short res = 0;
					CmdDebug cmdDebug = new CmdDebug("EnableBatteryBackup");
					res = CFProtocol.EnableBatteryBackup_CF(gIO, ref cmdDebug, wValue);
					if(res == 0) GetBatteryBackup(); //Update
				}
				Var.waitFlag = false;
			}
		}

		private void GetBatteryBackup()
		{
			short res = 0;
			// wVal is an int here, and the cast through ushort keeps only its low 16 bits before
			// they are split into BatteryBackup.
			int wVal = 0;

			CheckBox[] bbLst = new CheckBox[8]{ckEnBBackup0, ckEnBBackup1, ckEnBBackup2, ckEnBBackup3, 
												  ckEnBBackup4, ckEnBBackup5, ckEnBBackup6, ckEnBBackup7};		

			CmdDebug cmdDebug = new CmdDebug("GetBatteryBackup");
			res = CFProtocol.GetBatteryBackup_CF(gIO, ref cmdDebug, ref wVal);
			if(res == 0)
			{
				Protocol.toBinary((uint)(ushort)wVal, ChannelCount, BatteryBackup);
					
				activated = false;
				for(int j = 0; j < ChannelCount; j ++)
				{
					if(BatteryBackup[j] == 1) bbLst[j].Checked = true; else bbLst[j].Checked = false;
				}
				activated = true;
			}
		}

		#endregion

		private void statusBar_ParentChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Relies on GetChannelConfig filling useChTypeCode for channel i just before the format
		/// choice. Type 'Q' with useDataFormat 0 turns hex display off (HexBytes is set to 4 only
		/// when useProtocol &gt; 0). Every other case shows four hex bytes.
		/// </summary>
		public void UIRefresh()
		{
			if(gIO.isRemote)
			{
				this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
			}

			ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
			LoadConfig(gIO);		
			for(int i = 0; i < ChannelCount; i ++)
			{
				GetChannelConfig((short)i);
				if(useChTypeCode[i] == 'Q' && useDataFormat == 0)
				{			
					gIO.module.piPattern[i].UseHexFormat = false;
					if(gIO.useProtocol > 0) gIO.module.piPattern[i].HexBytes = 4;
				}
				else
				{					
					gIO.module.piPattern[i].UseHexFormat = true;									
					gIO.module.piPattern[i].HexBytes = 4;						
				}
			}
		
			// After the per-channel pass, each group setting is read again and the summary is
			// rebuilt last, so the summary reflects the refreshed configuration.
			GetCntEnableStatus();
			GetXOR();
			GetFreqTimeout();
			GetHiFreqMode();
			GetStopOnOverflow();
			GetFilterEnStatus();
			GetBatteryBackup();

			UpdateSummarize();	
		}

		/// <summary>
		/// operateMode 0 lists the module's values; operateMode 1 lists the file's values beside
		/// the module's and marks rows that differ. Any other mode leaves both lists as they were.
		/// </summary>
		public void UpdateSummarize()
		{
			int cIndx = 0;
			string module = "VERSION = " + gIO.module.Firmware;
			string cmdFile = "VERSION = " + gIO.module.configFirmware;
			
			if(gIO.operateMode == 0)
			{
				if(!gIO.isOffline) lbLSTIO.Text = Var.msg_LoadConnectIO;
				else               lbLSTIO.Text = Var.msg_LoadOfflineIO;
				lstIO.Items.Clear();
				// useProtocol below 1 takes titles from offlineTitleList, otherwise from
				// modGETTitleList. In both cases cIndx is the title's position, which indexes
				// cmdDescList in parallel, and entries with an empty description are skipped.
				if(gIO.useProtocol < 1)
				{
					if(gIO.offlineTitleList.Count > 0)
					{
						foreach(string title in gIO.offlineTitleList)
						{
							string info = gIO.cmdDescList[cIndx];
							if(info.Length > 0)
							{
								lstIO.Items.Add(string.Format("{0} = {1}", title, gIO.cmdDescList[cIndx]));
							}
							cIndx ++;
						}
					}
				}
				else
				{
					if(gIO.modGETTitleList.Count > 0)
					{
						foreach(string title in gIO.modGETTitleList)
						{
							if(gIO.cmdDescList[cIndx] != "")
							{
								lstIO.Items.Add(string.Format("{0} = {1}", title, gIO.cmdDescList[cIndx]));
							}
							cIndx ++;
						}
					}
				}
			}
			else if(gIO.operateMode == 1)
			{
				cIndx = 0;
				lstFile.Items.Clear();
				lstFile.Items.Add(cmdFile);
				lstIO.Items.Clear();
				if(!gIO.isOffline)
				{
					lbLSTIO.Text = Var.msg_LoadConnectIO;
					lstIO.Items.Add(module);
				}
				else 
				{
					lbLSTIO.Text = Var.msg_LoadOfflineIO;
					lstIO.Items.Add(cmdFile);
				}

				if(gIO.useProtocol < 1)
				{
					int tIndx = 0;
					if(gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
					{
						foreach(string title in gIO.tempTitleList)
						{
							// GetCmd sets cIndx to the title's position in the module's command
							// list; -1 means it was not found and the row is skipped.
							cIndx = -1;
							string com = gIO.GetCmd(title, ref cIndx);
							if(cIndx != -1)
							{	
								// tIndx counts titles in tempTitleList to index tempDescList in
								// parallel, and it advances even for skipped titles so the two
								// lists stay aligned.
								if(tIndx < gIO.tempDescList.Count)
								{
									string fileLine = string.Format("{0} = {1}", title, gIO.tempDescList[tIndx]);

									if(gIO.isOffline)
									{
										if(gIO.offlineTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
										{		
											string moduleLine = string.Format("{0} = {1}", title, gIO.cmdDescList[cIndx]);

											if(moduleLine != fileLine) 
											{
												// Mismatched rows get ">> " in both lists, and each
												// pass adds to both at once, so a row in lstIO lines
												// up with the same row in lstFile.
												lstIO.Items.Add(">> " + moduleLine);
												lstFile.Items.Add(">> " + fileLine);
											}
											else
											{
												lstIO.Items.Add(moduleLine);
												lstFile.Items.Add(fileLine);
											}
										}
									}
									else
									{	
										if(gIO.offlineTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
										{
											string moduleLine = string.Format("{0} = {1}", title, gIO.cmdDescList[cIndx]);

											if(moduleLine != fileLine)
											{												
												lstIO.Items.Add(">> " + moduleLine);
												lstFile.Items.Add(">> " + fileLine);
											}
											else
											{
												lstIO.Items.Add(moduleLine);
												lstFile.Items.Add(fileLine);										
											}
										}
									}
								}
							}
							tIndx ++;
						}	
					}
				}
				else
				{
					if(gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
					{
						// Titles come from modGETTitleList, but cIndx indexes both tempDescList
						// and cmdDescList, so both need at least as many entries as that title
						// list. A row appears only when both descriptions are non-empty.
						foreach(string title in gIO.modGETTitleList)
						{
							string fileLine = string.Format("{0} = {1}", title, gIO.tempDescList[cIndx]);

							if(gIO.isOffline)
							{
								if(gIO.modGETTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
								{		
									string moduleLine = string.Format("{0} = {1}", title, gIO.cmdDescList[cIndx]);
									
									if(gIO.tempDescList[cIndx] != "" && gIO.cmdDescList[cIndx] != "")
									{
										if(moduleLine != fileLine) 
										{
											lstIO.Items.Add(">> " + moduleLine);
											lstFile.Items.Add(">> " + fileLine);
										}
										else
										{
											lstIO.Items.Add(moduleLine);
											lstFile.Items.Add(fileLine);
										}
									}
								}
							}
							else
							{	
								if(gIO.modGETTitleList.Count > 0 && gIO.cmdDescList.Count > 0)
								{
									string moduleLine = string.Format("{0} = {1}", title, gIO.cmdDescList[cIndx]);

									if(gIO.tempDescList[cIndx] != "" && gIO.cmdDescList[cIndx] != "")
									{
										if(moduleLine != fileLine)
										{												
											lstIO.Items.Add(">> " + moduleLine);
											lstFile.Items.Add(">> " + fileLine);
										}
										else
										{
											lstIO.Items.Add(moduleLine);
											lstFile.Items.Add(fileLine);										
										}
									}
								}
							}
							cIndx ++;
						}	
					}
				}
			}		
		}

		#region Form

		/// <summary>
		/// Removes the About tab and puts btnCmdConfig where the hidden Refresh button was. The
		/// layout of btnSetting and iniCtrl depends on ru87K and isRemote.
		/// </summary>
		private void frm84_Load(object sender, System.EventArgs e)
		{
			tab84.Controls.Remove(tbAbout);

			btnCmdConfig.Location = btnRefresh.Location;
			btnRefresh.Visible = false;

			#region Set UI
			try
			{
				tab84.SelectedIndex = 0;							
				if(!gIO.module.ru87K)
				{
					if(gIO.isRemote)
					{
						tbConfiguration.Controls.Remove(btnSetting);
						this.Controls.Add(btnSetting);
						btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
						btnSetting.Text = "Write Configurations to I/O Module";

						iniCtrl = new iniComment(gIO);
						this.Controls.Add(iniCtrl);
						iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
						iniCtrl.Height = btnSetting.Height + 10;
					}
					else
					{
						btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
						iniCtrl = new iniComment(gIO);
						this.Controls.Add(iniCtrl);
						iniCtrl.Location = new Point(btnExit.Left + btnExit.Width + 20, btnExit.Top);
						iniCtrl.btnSaveAs.Height = btnExit.Height;
						iniCtrl.Visible = false;
					}
					iniCtrl.AdjustUI(this.btnSetting);
				}
				else
				{
					btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
				}

				// Writing is disabled for an auto-configured module that is connected.
				if(gIO.module.autoConfig && !gIO.isOffline)
				{
					btnSetting.Enabled = false;
				}

				btnSetting.Height = btnExit.Height;

				this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 35;
				this.Width = tbConfiguration.Left + tbConfiguration.Width + 25;

			#endregion



				#region Language GetUIText A
				// With activated false, the change handlers do nothing until a later read, such as
				// GetHiFreqMode in LoadCntConfig or GetBatteryBackup, succeeds and sets it back to
				// true.
				activated = false;
				GetUIText();
				// The English UI text is saved only once per gIO; LangSaved marks that it has been
				// done.
				if(!gIO.LangSaved)
				{
					gIO.LangSaved = true;
					Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
				}
				LoadUIText();


				#endregion

				#region Window
				if(gIO.isRemote)
					this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
				else
				{
					if(gIO.isOffline && !gIO.isRemote) this.Text = ID + " [Offline Configuration]";
					else   
						this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
				}
				#endregion
									
				LoadVer();

				LoadConfig(gIO);
				LoadCntConfig();
				LoadFreqConfig();
				GetBatteryBackup();

				RunMonitor();
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message, "Exception at FormLoad");
			}
			// Runs outside the try, so the summary is built even when a setup step throws.
			UpdateSummarize();
		}

		/// <summary>
		/// For each channel this reads the counter mode, preset maximum and filter time, then reads
		/// the group bitmasks and the timeout.
		/// </summary>
		private void LoadCntConfig()
		{
			for(int i = 0; i < ChannelCount; i ++)
			{
				GetChannelConfig((short)i);
				GetChPresetMax((short)i);
				GetFilterTime((short)i);
			}
			GetCntEnableStatus();
			GetXOR();
			GetStopOnOverflow();
			GetFilterEnStatus();
			GetFreqTimeout();
			GetHiFreqMode();
		}
		
		private void LoadFreqConfig()
		{
		}



		#region Protocol Setting

		/// <summary>
		/// Maps type codes 'P', 'Q', 'T', 'U' and 'V' to combo indices 0 through 4. Any other code
		/// leaves the combo unchanged but is still stored in useChTypeCode, which UIRefresh uses to
		/// choose the hex format. ReArrangeUI runs in every case.
		/// </summary>
		private void GetChannelConfig(short chIndex)
		{
			byte tc = 0;
			short res = 0;
			ComboBox[] modeLst = new ComboBox[8]{cboChMode0, cboChMode1, cboChMode2, cboChMode3, 
													cboChMode4, cboChMode5, cboChMode6, cboChMode7};
			CmdDebug cmdDebug = new CmdDebug("GetChCounterMode");
			res = Protocol.GetChTypeCode(gIO, ref cmdDebug, chIndex, ref tc);
			useChTypeCode[chIndex] = tc;
			switch(tc)
			{
				case (byte)'P':
					modeLst[chIndex].SelectedIndex = 0;
					break;
				case (byte)'Q':
					modeLst[chIndex].SelectedIndex = 1;
					break;
				case (byte)'T':
					modeLst[chIndex].SelectedIndex = 2;
					break;
				case (byte)'U':
					modeLst[chIndex].SelectedIndex = 3;
					break;
				case (byte)'V':
					modeLst[chIndex].SelectedIndex = 4;
					break;
			}
			ReArrangeUI(chIndex);
		}
		#endregion	
		#endregion

		#region Protocol

		private void OnProtocolChanged(int protocol)
		{
			if(gIO.isRemote)
			{
			}
		}
		#endregion
	}
}
