/*
 * Converts analog output values among raw module counts, engineering units, percent of span and a
 * thousandths integer form. The span is picked from the type code's remainder mod 48, and the
 * count range from substrings of uiCtrl.ID. The buttons and the data-format combo read or rewrite
 * the module configuration while Var.waitFlag holds off tmrRefresh, whose ticks call RunMonitor
 * for one update pass over the selected tab. Shutdown is coordinated through gIO.updateFinished:
 * Closing finishes at once when no pass is running, otherwise timer1 polls until the pass ends and
 * then sets the quit and canShutdown flags.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class frmUI6026 : System.Windows.Forms.Form
	{
		#region Variable
		/// <summary>
		/// Static, so it is shared by every instance of the form; timer1 ticks and Closing calls
		/// both increment it.
		/// </summary>
		private static int waitTicks = 0;
		#endregion

		#region AO
		/// <summary>
		/// Turns a raw count into mA or V, with the remainder selecting the span and uiCtrl.ID the
		/// count range. Remainders outside 0..5 return 0, including the negative remainders a
		/// negative typeCode gives. Example: 0~20 mA on a 0..4095 module with rawData 2048 gives 20
		/// - 20 * (4095 - 2048) / 4095 ≈ 10.002.
		/// </summary>
		private float ToAOFloat(short typeCode, int rawData)
		{
			float result = 0;
			switch (typeCode % 48)
			{
				case 0: //0~20 mA
					{
                        // IDs containing 7024 but not 24C or 24U, and not exactly 97024, use
                        // 0..16383; any other ID not matched by the first test uses 0..65535. The
                        // same three-way test recurs in the cases below and in ToAOHex.
                        if (uiCtrl.ID.IndexOf("7021") >= 0 || uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID == "87028C")
							aoHexToFloat((ushort)rawData, 0, 4095, 0, 20, ref result);
                        else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoHexToFloat((ushort)rawData, 0, 16383, 0, 20, ref result);
                        else
                            aoHexToFloat((ushort)rawData, 0, 65535, 0, 20, ref result);
					}
                    break;

				case 1: //4~20 mA
					{
                        if (uiCtrl.ID.IndexOf("7021") >= 0 || uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID == "87028C")
							aoHexToFloat((ushort)rawData, 0, 4095, 4, 20, ref result);
                        else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoHexToFloat((ushort)rawData, 0, 16383, 4, 20, ref result);
                        else
                            aoHexToFloat((ushort)rawData, 0, 65535, 4, 20, ref result);
					}
					break;

				case 2: //0~10V 
					{
                        if (uiCtrl.ID.IndexOf("7021") >= 0 || uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID == "87028C")
							aoHexToFloat((ushort)rawData, 0, 4095, 0, 10, ref result);
                        else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
							aoHexToFloat((ushort)rawData, 0, 16383, 0, 10, ref result);
						else
                            aoHexToFloat((ushort)rawData, 0, 65535, 0, 10, ref result);
					}
					break;

				case 3: //-10~10V 
					{
                        // On bipolar spans the 16383-range module maps rawData as given over
                        // -16384..16383, with no wrap applied first.
                        if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
							aoHexToFloat(rawData, -16384, 16383, -10, 10, ref result);
                        else if (uiCtrl.ID == "87028C" || uiCtrl.ID == "7021A")
						{
							// Counts above 2047 are read as 12-bit two's complement: 4000 becomes
							// -(4096 - 4000) = -96, which maps to 10 - 20 * (2047 + 96) / 4095 ≈
							// -0.466 V.
							if (rawData > 2047)
								rawData = -1 * (4096 - rawData);

							aoHexToFloat(rawData, -2048, 2047, -10, 10, ref result);
						}
                        else
						{
							// The same wrap for a 16-bit count, so 65535 becomes -1.
							if (rawData > 32767)
								rawData = -1 * (65536 - rawData);
							aoHexToFloat(rawData, -32768, 32767, -10, 10, ref result);
						}
					}
					break;

				case 4: //0~5V
					{
						// Here the 4095 range goes to IDs containing 7022, or exactly 87028C or
						// 7021A, so other IDs containing 7021 fall through to the later tests.
						if (uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID == "87028C" || uiCtrl.ID == "7021A")
							aoHexToFloat((ushort)rawData, 0, 4095, 0, 5, ref result);
						else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoHexToFloat((ushort)rawData, 0, 16383, 0, 5, ref result);
                        else
							aoHexToFloat((ushort)rawData, 0, 65535, 0, 5, ref result);
					}
					break;

				case 5: //-5~5V 
					{
                        if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
							aoHexToFloat(rawData, -16384, 16383, -5, 5, ref result);
                        else if (uiCtrl.ID == "87028C" || uiCtrl.ID == "7021A")
						{
							if (rawData > 2047)
								rawData = -1 * (4096 - rawData);

							aoHexToFloat(rawData, -2048, 2047, -5, 5, ref result);
						}
                        else
						{
							if (rawData > 32767)
								rawData = -1 * (65536 - rawData);

							aoHexToFloat(rawData, -32768, 32767, -5, 5, ref result);
						}
					}
					break;
			}
            return result;
		}

		/// <summary>
		/// Linear interpolation: places rawData within refBegin..refEnd and returns the same
		/// fraction of targetBegin..targetEnd, measured back from the end points. Nothing is
		/// clamped, so counts outside the reference range give values outside the target span, and
		/// equal reference ends give a non-finite result.
		/// </summary>
		private void aoHexToFloat(int rawData, int refBegin, int refEnd, float targetBegin, float targetEnd, ref float ResultData)
		{
			ResultData = (targetEnd - (targetEnd - targetBegin) * ((float)(refEnd - rawData) / (float)(refEnd - refBegin)));
		}

		/// <summary>
		/// Inverse of ToAOFloat, using the same ID tests to choose the count range; remainders
		/// outside 0..5 return 0. Example: 10 mA on 0~20 mA and a 0..4095 module gives 4095 - 4095
		/// * (20 - 10) / 20 = 2047.5, stored as 2047.
		/// </summary>
		private int ToAOHex(short typeCode, float rawData)
		{
			int result = 0;
			switch (typeCode % 48)
			{
				case 0: //0~20 mA 
					{
                        if (uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID.IndexOf("7021") >= 0 || uiCtrl.ID == "87028C")
							aoFloatToHex(rawData, 0, 20, 0, 4095, ref result);
                        else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoFloatToHex(rawData, 0, 20, 0, 16383, ref result);
                        else
                            aoFloatToHex(rawData, 0, 20, 0, 65535, ref result);
					}
					break;

				case 1: //4~20 mA 
					{
                        if (uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID.IndexOf("7021") >= 0 || uiCtrl.ID == "87028C")
							aoFloatToHex(rawData, 4, 20, 0, 4095, ref result);
						else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoFloatToHex(rawData, 4, 20, 0, 16383, ref result);
                        else
							aoFloatToHex(rawData, 4, 20, 0, 65535, ref result);
					}
					break;

				case 2: //0~10V 
					{
                        if (uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID.IndexOf("7021") >= 0 || uiCtrl.ID == "87028C")
							aoFloatToHex(rawData, 0, 10, 0, 4095, ref result);
						else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoFloatToHex(rawData, 0, 10, 0, 16383, ref result);
                        else
							aoFloatToHex(rawData, 0, 10, 0, 65535, ref result);
					}
					break;

				case 3: //-10~10V 
					{
						if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
							aoFloatToHex(rawData, -10, 10, -16384, 16383, ref result);
						else if (uiCtrl.ID == "87028C" || uiCtrl.ID == "7021A")
						{
							// The signed count is folded back into a 12-bit unsigned one: -0.466 V
							// gives about -95.9, truncated to -95, then 4096 - 95 = 4001. Because
							// of the truncation, a round trip through ToAOFloat can differ by a
							// count.
							aoFloatToHex(rawData, -10, 10, -2048, 2047, ref result);
							if (result < 0)
								result = 4096 + result;
						}
						else
							aoFloatToHex(rawData, -10, 10, -32768, 32767, ref result);
					}
					break;

				case 4: //0~5V 
					{
						if (uiCtrl.ID.IndexOf("7022") >= 0 || uiCtrl.ID == "87028C" || uiCtrl.ID == "7021A")
							aoFloatToHex(rawData, 0, 5, 0, 4095, ref result);
						else if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoFloatToHex(rawData, 0, 5, 0, 16383, ref result); 
						else
                            aoFloatToHex(rawData, 0, 5, 0, 65535, ref result); 
					}
					break;

				case 5: //-5~5V 
					{
						if (uiCtrl.ID.IndexOf("7024") >= 0 && uiCtrl.ID.IndexOf("24C") < 0 && uiCtrl.ID.IndexOf("24U") < 0 && uiCtrl.ID != "97024")
                            aoFloatToHex(rawData, -5, 5, -16384, 16383, ref result);
						else if (uiCtrl.ID == "87028C" || uiCtrl.ID == "7021A")
						{
                            aoFloatToHex(rawData, -5, 5, -2048, 2047, ref result);
                            // The break leaves the switch with a non-negative count unchanged;
                            // negative counts get the same 4096 fold as the -10~10 V case.
                            if (result >= 0)
                                break;
                            else
                                result = 4096 + result;
						}
						else
							aoFloatToHex(rawData, -5, 5, -32768, 32767, ref result);
					}
					break;
			}
            return result;
		}

		/// <summary>
		/// The same interpolation as aoHexToFloat in the other direction; the short cast drops the
		/// fractional part toward zero.
		/// </summary>
		private void aoFloatToHex(float rawData, float refBegin, float refEnd, int targetBegin, int targetEnd, ref int ResultData)
		{
			ResultData = (short)(targetEnd - (targetEnd - targetBegin) * ((refEnd - rawData) / (refEnd - refBegin)));
		}

		/// <summary>
		/// Expresses a value as percent of the span's positive end, so on -10~10 V, -5 V gives -50.
		/// 4~20 mA subtracts the 4 mA offset first: 12 mA gives (12 - 4) / 16 * 100 = 50.
		/// Remainders outside 0..5 return 0.
		/// </summary>
		private float ToAOPercent(short typeCode, float rawData)
		{
			float result = 0;
			switch (typeCode % 48)
			{
				case 0: //0~20 mA
					{
						result = rawData / 20 * 100;
					}
					break;
				case 1: //4~20 mA
					{
						result = (rawData - 4) / 16 * 100;
					}
					break;
				case 2: //0~10V 
					{
						result = rawData / 10 * 100;
					}
					break;
				case 3: //-10~10V 
					{
						result = rawData / 10 * 100;
					}
					break;
				case 4: //0~5V
					{
						result = rawData / 5 * 100;
					}
					break;
				case 5: //-5~5V 
					{
						result = rawData / 5 * 100;
					}
					break;
			}
            return result;
		}

		/// <summary>
		/// Reverses ToAOPercent: 50 percent on 4~20 mA gives 50 / 100 * 16 + 4 = 12 mA. Remainder 6
		/// is also handled here, scaled over 20; remainders outside 0..6 return 0.
		/// </summary>
		private float PercentToAO(short typeCode, float rawData)
		{
			float result = 0;
			switch (typeCode % 48)
			{
				case 0: //0~20 mA
					{
						result = rawData / 100 * 20;
					}
					break;
				case 1: //4~20 mA
					{
						result = rawData / 100 * 16 + 4;
					}
					break;
				case 2: //0~10V 
					{
						result = rawData / 100 * 10;
					}
					break;
				case 3: //-10~10V 
					{
						result = rawData / 100 * 10;
					}
					break;
				case 4: //0~5V
					{
						result = rawData / 100 * 5;
					}
					break;
				case 5: //-5~5V 
					{
						result = rawData / 100 * 5;
					}
					break;
				case 6: //-20~20 mA
					{
						result = rawData / 100 * 20;
					}
					break;
			}
            return result;
		}

		/// <summary>
		/// Scales to thousandths and truncates to int. For the two bipolar spans a negative value
		/// is stored as its 16-bit two's complement: -2.5 V becomes -2500 + 65536 = 63036. Negative
		/// values under the other listed remainders stay negative, and unlisted remainders return
		/// 0.
		/// </summary>
		private int FloatToEngineering(short typeCode, float rawData)
		{
			float result = 0;

			switch (typeCode % 48)
			{
				case 0: //0~20 mA
				case 1: //4~20 mA
				case 2: //0~10V
				case 4: //0~5V
				case 6: //-20~20 mA
					{
						result = rawData * 1000;
					}
					break;
				case 3: //-10~10V
				case 5: //-5~5V
					{
                        if (rawData < 0)
                            result = rawData * 1000 + 65536;
                        else
							result = rawData * 1000;
					}
					break;
			}
            return (int)result;
		}

		/// <summary>
		/// Reverses FloatToEngineering by dividing by 1000. For the bipolar spans anything above
		/// 32767 is unwrapped first, so 63036 gives -(65536 - 63036) / 1000 = -2.5.
		/// </summary>
		private float EngineeringToAOFloat(short typeCode, float rawData)
		{
			float result = 0;
			switch (typeCode % 48)
			{
				case 0: //0~20 mA
				case 1: //4~20 mA
				case 2: //0~10V
				case 4: //0~5V
				case 6: //-20~20 mA
					{
						result = rawData / 1000;
					}
					break;
				case 3: //-10~10V
				case 5: //-5~5V
					{
                        if (rawData > 32767) 
                            result = -1 * (65536 - rawData) / 1000;
                        else
                            result = rawData / 1000;
					}
					break;
			}
            return result;

		}
		#endregion

		#region Button

		/// <summary>
		/// Re-reads the module configuration with an FF byte of 0 and refreshes the form from it.
		/// Var.waitFlag is raised first so tmrRefresh skips its pass, and it is cleared on both the
		/// normal and the exception path. The work runs only when Var.waitReady() returns false.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			byte newFF;
			short status;
			if (!Var.waitReady())
			{
				try
				{
					newFF = 0x00;
					status = 0;
					newFF = 0x00;
					status = ioConfig.UpdateModuleConfig(ref gIO, newFF);
					// A non-zero status stops the update loop and closes the form; the remote
					// check below still runs afterwards.
					if (status != 0)
					{
						Var.waitFlag = false;
						runFlag = false;
						this.Close();
					}
					else
					{
						LoadConfig(gIO);
					}
					if (gIO.isRemote == true)
						iniCtrl.ToRemote();
				}
				catch (Exception ex)
				{
					Var.waitFlag = false;
					// The error goes to EventCenter instead of being shown here, and the handler
					// returns without reloading.
					EventCenter.Raise(ex.Message, "Show type code error");
					return;
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Stores io as the current module and sets the data-format combo from the low two bits of
		/// FF. With a protocol of 1 or more the combo has the two-entry meaning that
		/// cboDataFormat_SelectedIndexChanged uses: bits 00 select index 1 and any other bits
		/// select index 0. Without a protocol the bits are the index itself.
		/// </summary>
		private void LoadConfig(CIO io)
		{
			gIO = io;			
			int useProtocol = 0;
			if (gIO.isRemote == true)
				useProtocol = gIO.wantSetProtocol;
			else
				useProtocol = gIO.useProtocol;

			if (useProtocol >= 1)
			{
				// Setting SelectedIndex to a different value raises SelectedIndexChanged; that
				// handler acts only while frmActivated and activated are both true.
				if((gIO.FF & 0x03) == 0x00)
					this.cboDataFormat.SelectedIndex = 1;
				else
					this.cboDataFormat.SelectedIndex = 0;
			}
			else
				this.cboDataFormat.SelectedIndex = gIO.FF & 0x03;

			// useDataFormat keeps the raw two bits even when the combo shows the two-entry form.
			useDataFormat = (short)(gIO.FF & 0x03);
			GetInitOutput(0);
		}

		/// <summary>
		/// Clearing runFlag first ends the RunModel loop and makes RunMonitor skip its update steps
		/// before Close starts the Closing handler.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
            runFlag = false;
            this.Close();
		}

		#endregion

		#region About
		/// <summary>
		/// Fills the About list with each library's name and version. The watchdog entry is added
		/// only when hasWDT is set, and the remote-control entry only for a remote module.
		/// </summary>
		private void LoadVer()
		{
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
			if (hasWDT)
			{
                lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
			}

            if (gIO.isRemote == true)
                lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemName);
		}
		#endregion

		#region EventHandle
		/// <summary>
		/// Shows nothing until the form is activated. exceptionSource is passed as the MessageBox
		/// text and msg as its caption.
		/// </summary>
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
		}

		/// <summary>
		/// Dispatches by grade, only while activated, and ignores unlisted grades. Grades 0 and 4
		/// update the status bar, and 0 also refreshes the summary and logs. Grades 1, 3, 5, 6 and
		/// 7 show a box and log. Grade 2 logs, shows a box, stops the update loop and closes the
		/// form.
		/// </summary>
		public void OnConfigEvent(int grade, string title, string message)
		{
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        {
                            if (grade == 0)
                            {
                                summary.UpdateSummarize();
                                evLog.OnMessage(title, message);
                            }
                            statusBar.Text = title + "==>" + message;
                            // Processes pending window messages so the new status text is painted
                            // before the handler returns.
                            Application.DoEvents();
                        }
                        break;

                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 2:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;

                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;

                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 6:
                        MessageBox.Show(Var.msg_ZTConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                }
		    }
            
		}
		#endregion

		/// <summary>
		/// Writes the chosen data format to the module; changes made while frmActivated or
		/// activated is false are ignored. With a protocol active the combo has two entries: index
		/// 0 means FF 0x02, index 1 means FF 0x00, and any other index leaves newFF at 0x00.
		/// Without a protocol the index is the FF value.
		/// </summary>
		private void cboDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			byte newFF;
			if (frmActivated && activated)
			{
				Var.waitFlag = true;
				if(!Var.waitReady())
				{
					newFF = 0x00;
					if (gIO.isRemote == true)
					{
						if (gIO.wantSetProtocol > 0)
						{
							switch (this.cboDataFormat.SelectedIndex)
							{
								case 0:
									newFF = 0x02;
									break;
								case 1:
									newFF = 0x00;
									break;
							}
							// For a remote module each AO channel gets the new format through
							// three writes. gIO.FF is assigned inside the loop, so with no AO
							// channels it keeps its old value.
							for (short i = 0; i < gIO.module.aoCh; i++)
							{
								CmdDebug cmd = new CmdDebug("AO " + i.ToString());
								AOProtocol.Write_AO(gIO, ref cmd, i, 2, newFF, 0);
                                AOProtocol.SetPowerOn_AO(gIO, ref cmd, 2, i, (short)newFF, 0);
                                AOProtocol.SetSafeValue_AO(gIO, ref cmd, 2, i, (short)newFF, 0);
								gIO.FF = newFF;
							}
						}
						else
						{
							newFF = (byte)this.cboDataFormat.SelectedIndex;
							gIO.FF = newFF;
						}
						// newFF's two low bits are copied into FF bits 0 and 1: 2 sets bit 0 to 0
						// and bit 1 to 1, and 3 sets both.
						switch (newFF)
						{
							case 0: //COMMFORMAT_ENGINEERING:
							case 1: //COMMFORMAT_PERCENT:
								ioConfig.SetFFBit(0, newFF);
								ioConfig.SetFFBit(1, 0x00);
								break;
							case 2: //COMMFORMAT_HEXADECIMAL
								ioConfig.SetFFBit(0, 0x00);
								ioConfig.SetFFBit(1, 0x01);
								break;
							case 3: //COMMFORMAT_2SCOMPLEMENT:
								ioConfig.SetFFBit(0, 0x01);
								ioConfig.SetFFBit(1, 0x01);
								break;
						}
					}
					else
					{
						if (gIO.useProtocol > 0)
						{
							switch (this.cboDataFormat.SelectedIndex)
							{
								case 0:
									newFF = 0x02;
									break;
								case 1:
									newFF = 0x00;
									break;
							}
						}
						else
							newFF = (byte)this.cboDataFormat.SelectedIndex;
						// The same bit mapping as the remote branch, but gIO.FF itself is not
						// assigned in this branch.
						switch (newFF)
						{
							case 0: //COMMFORMAT_ENGINEERING:
							case 1: //COMMFORMAT_PERCENT:
								ioConfig.SetFFBit(0, newFF);
								ioConfig.SetFFBit(1, 0x00);
								break;
							case 2: //COMMFORMAT_HEXADECIMAL
								ioConfig.SetFFBit(0, 0x00);
								ioConfig.SetFFBit(1, 0x01);
								break;
							case 3: //COMMFORMAT_2SCOMPLEMENT:
								ioConfig.SetFFBit(0, 0x01);
								ioConfig.SetFFBit(1, 0x01);
								break;
						}
					}
				}
				// Cleared whether or not waitReady allowed the change.
				Var.waitFlag = false;
			}
		}

		/// <summary>
		/// Repeats the RunMonitor steps until runFlag is cleared. i records the step reached, so an
		/// exception can be reported in the status bar, and the loop then goes on with the next
		/// pass.
		/// </summary>
		private void RunModel()
		{
            int i = 0;
            while(runFlag)
			{
				try
				{
					i = 0;
					// Only the tbAODI and tbAI pages trigger updates; on any other page only the
					// watchdog step runs.
					TabPage item = this.tabAO.TabPages[this.tabAO.SelectedIndex];
					if (item.Name == "tbAODI")
					{
						UpdateCnt();
						i = 1;
						UpdateDILatch();
						i = 2;
						UpdateDI();
						i = 4;
						UpdateAO();
					}
					else if (item.Name == "tbAI")
					{
						i = 3;
						UpdateAI();
					}

					i = 5;
                    wdt.UpdateWDT();
					// Only RunMonitor sets startLoopTime, so this interval counts from the start
					// of the last RunMonitor pass.
					gIO.oneLoopTime = (gIO.GetTicks() - startLoopTime);
					gIO.updateFinished = true;
					System.Threading.Thread.Sleep(5);
					// Processes the calling thread's pending window messages between passes.
					Application.DoEvents();
				}
				catch (Exception ex)
				{
					statusBar.Text = "RunMonitor Exception at step  " + i.ToString() + "  " + ex.Message;
				}
			}
		}
		#region UpdateDI

		/// <summary>
		/// One update pass over the selected tab, with the same steps and step numbers as RunModel.
		/// updateFinished is false while the pass runs and true at its end, or at once when runFlag
		/// is clear. If a step throws, it stays false until a later pass completes, and both timer1
		/// and Closing check it. With runFlag clear, startLoopTime is not reset, so the returned
		/// ticks count from the previous pass's start.
		/// </summary>
		public uint RunMonitor()
		{
			int i = 0;
			try
			{
				if (runFlag)
				{
					startLoopTime = gIO.GetTicks();
					gIO.updateFinished = false;
					i = 0;
					TabPage item = this.tabAO.TabPages[this.tabAO.SelectedIndex];
					if (item.Name == "tbAODI")
					{
						UpdateCnt();
						i = 1;
						UpdateDILatch();
						i = 2;
						UpdateDI();
						i = 4;
						UpdateAO();
					}
					else if (item.Name == "tbAI")
					{
						i = 3;
						UpdateAI();
					}

					i = 5;
                    wdt.UpdateWDT();
					gIO.oneLoopTime = (gIO.GetTicks() - startLoopTime);
					gIO.updateFinished = true;
					System.Threading.Thread.Sleep(5);
				}
				else
					gIO.updateFinished = true;
			}
			catch (Exception ex)
			{
				statusBar.Text = "RunMonitor Exception at step  " + i.ToString() + "  " + ex.Message;
			}
			// Set after every call, including failed and skipped passes.
			gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
		}
		#endregion

		#region CloseForm

		/// <summary>
		/// Closing enables this timer when a pass is still running. Each tick checks whether the
		/// pass has ended and, once it has, performs the shutdown steps and disables itself.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			waitTicks++;

			if (gIO.updateFinished == true)
			{
				gIO.quit = true;
				runFlag = false;
				// In debug mode the communication pool is saved: SaveModbusPool when a protocol is
				// in use, otherwise SaveDCONPool. hasModbusTable does not change the call made.
				if (Utility.Debug)
				{
						if (gIO.useProtocol >= 1)
						{
							if (!gIO.hasModbusTable)
							{
								gIO.SaveModbusPool(true, false);
							}
							else
							{
								gIO.SaveModbusPool(true, false);
							}
						}

						if (gIO.useProtocol < 1)
						{
							gIO.SaveDCONPool(true, false);
						}
				}
				activated = false;
				this.updateFinished = true;
				this.canShutdown = true;
				timer1.Enabled = false;
			}
		}

		/// <summary>
		/// Stops the update loop, then waits 100 ms so a pass in progress can end before
		/// updateFinished is checked. This handler does not set e.Cancel.
		/// </summary>
		private void frmUI6026_Closing(object sender, CancelEventArgs e)
		{
			runFlag = false;			
			gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
			waitTicks++;

            // If a pass is still running, timer1 sets the shutdown flags once it ends; the event
            // unsubscriptions are not done then.
            if (gIO.updateFinished == true)
            {
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
						if (gIO.useProtocol >= 1)
						{
							if (!gIO.hasModbusTable)
							{
								gIO.SaveModbusPool(true, false);
							}
							else
							{
								gIO.SaveModbusPool(true, false);
							}
						}

						if (gIO.useProtocol < 1)
						{
							gIO.SaveDCONPool(true, false);
						}
				}

                if (gIO.updateFinished == true)
                {
                    activated = false;
					this.updateFinished = true;
					this.canShutdown = true;
					// A new delegate built from the same method and target compares equal to the
					// subscribed one, so -= removes it.
					EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
					// The config and exception handlers are removed only when gIO.doModel is set.
					if (gIO.doModel)
					{
						EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
						EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
					}
				}
            }
            else
                timer1.Enabled = true;
		}

		#endregion

		#region frmActivign

		/// <summary>
		/// Brings the form forward, restoring it when it is minimized or maximized. gotFocus is set
		/// once this has been called five times, or earlier after a mouse move over the form or a
		/// tab change, which set keyPressed and Var.ui_activated.
		/// </summary>
		public void UI_Activated()
		{
			if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
            updateCount ++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
		}
		#endregion
        #region Form_Activated
        /// <summary>
        /// Acts only on the first activation, while frmActivated is false: it announces the module,
        /// sets the activation and run flags, and runs one update pass.
        /// </summary>
        private void frmUI6026_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }
        #endregion

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
			gIO.SaveIOSummary();
        }

        private void tbAODI_Click(object sender, EventArgs e)
        {

        }

        private void frmUI6026_MouseMove(object sender, MouseEventArgs e)
        {
            keyPressed = true;
        }

        private void tabAO_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.ui_activated = true;
        }

        private void tmrRefresh_Tick_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skips the pass while a button or combo handler holds Var.waitFlag, or while
        /// gIO.stopUpdate is set. After each pass the interval, in milliseconds, becomes the last
        /// loop time plus 100, so a 40 ms pass gives a 140 ms interval.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if (!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime = gIO.oneLoopTime + 100;
					tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
