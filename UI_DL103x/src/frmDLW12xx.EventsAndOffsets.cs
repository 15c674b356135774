/*
 * Runs a sensor module's configuration form: it lays out the form on load, starts monitoring on
 * first activation, refreshes on a timer and shuts down on close, and its button handlers read and
 * write sensor offsets, alarm latches, backlight, auto-baseline and digital-output states through
 * AIProtocol. Nearly every write handler follows one pattern: raise Var.waitFlag, continue only if
 * Var.waitReady() agrees, build a CmdDebug labelled with the command, send the request, and on a
 * zero error code read the value back into its text box. Offsets are stepped from the value
 * currently shown, so each text box is both the input and the output of a change. Digital-output
 * state is shared between the check boxes and the doBit, powerOnBit and safeBit arrays, which are
 * packed into masks with channel i at bit i. Closing depends on gIO.updateFinished; if it is not
 * yet set, timer1 is started and its tick finishes the shutdown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class frmDLW12xx : System.Windows.Forms.Form
	{
		/// <summary>
		/// Counts timer1 ticks and close attempts; being static, the count is shared by every
		/// instance of the form.
		/// </summary>
		private static int waitTicks = 0;

		/// <summary>
		/// In remote mode on a non-ru87K module, the write button moves out of the configuration
		/// tab onto the form beside Exit, followed by an iniComment control. In every other case
		/// the button stays in the tab, 30 pixels in from its right and bottom edges.
		/// </summary>
		private void frmDLW12xx_Load(object sender, System.EventArgs e)
		{
			// Removes the About tab and hides Refresh, handing its position to the command-config
			// button.
			tabAI.Controls.Remove(tbAbout);
			btnCmdConfig.Location = btnRefresh.Location;
			btnRefresh.Visible = false;

			// Both ru87K modules and non-remote modules keep the button inside the tab; only a
			// remote non-ru87K module takes the relocated layout.
			if (!gIO.module.ru87K)
			{
				if (gIO.isRemote)
				{
					tbConfiguration.Controls.Remove(btnSetting);
					this.Controls.Add(btnSetting);
					btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
					btnSetting.Text = "Write Configurations to I/O Module";
					// The comment control sits 10 pixels right of the button and is 10 pixels
					// taller; AdjustUI is given the button so it can match its layout.
					iniCtrl = new iniComment(gIO);
					this.Controls.Add(iniCtrl);
					iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
					iniCtrl.Height = btnSetting.Height + 10;
					iniCtrl.AdjustUI(btnSetting);
				}
				else
				{
					btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
				}
			}
			else
			{
				btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
			}
			btnSetting.Height = btnExit.Height;
			// The height fits Exit, the status bar and a 45-pixel margin, and the width runs to
			// the tab's right edge plus 35.
			this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
			this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

			uiCtrl.GetUIText();
			// LangSaved is set before saving, so the English UI text is written only while the
			// flag is still clear; LoadUIText and UIRefresh then apply the text.
			if (!gIO.LangSaved)
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			uiCtrl.LoadUIText();
			UIRefresh();

			string srIP = string.Empty;
			// With useProtocol 2, the title starts with the IP and the TCP port in brackets.
			if (gIO.useProtocol == 2)
			{
				srIP = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
			}

			// Remote takes precedence and still shows firmware. Offline shows only the ID. Online
			// shows the optional address prefix, the ID and the firmware as four uppercase hex
			// digits, so firmware 300 appears as "012C".
			if (gIO.isRemote)
			{
				this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
			}
			else if (gIO.isOffline && !gIO.isRemote)
			{
				this.Text = uiCtrl.ID + " [Offline Configuration]";
			}
			else
			{
				this.Text = srIP + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
			}

			// Sets the default step choices; rdo10 selects the 10-unit step in the CO, CO2 and
			// wind handlers.
			rdo10.Checked = true;
			rdo1th.Checked = true;

			// Under doModel, periodic refresh starts at 2 s, and tmrRefresh_Tick later retunes the
			// interval to the measured loop time.
			if(gIO.doModel)
			{
				tmrRefresh.Enabled = true;
				tmrRefresh.Interval = 2000;
			}
		}

		/// <summary>
		/// Reads the CO offset and shows it via Double2Str(value, 3, 0); on a nonzero error the box
		/// keeps its old text. CO2 uses the same format, while the other sensors pass 2 as the last
		/// argument.
		/// </summary>
		private void GetCOOffset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.CO);
			if (iError == 0)
			{
				txtCOOffset.Text = Utility.Double2Str(value, 3, 0);
			}
		}

		private void GetCO2Offset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.CO2);
			if (iError == 0)
			{
				txtCO2Offset.Text = Utility.Double2Str(value, 3, 0);
			}
		}

		private void GetNH3Offset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("GetNH3Offset");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.NH3);
			if (iError == 0)
			{
				txtNH3Offset.Text = Utility.Double2Str(value, 3, 2);
			}
		}

		/// <summary>
		/// Steps the humidity offset by 1 when rdo1 is checked and by 0.1 otherwise. For example,
		/// "2.5" with rdo1 unchecked sends 2.6. Text that does not parse clears the flag and sends
		/// nothing.
		/// </summary>
		private void btnHumidityUp_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtHumidityOffset.Text, out value))
				{
					Var.waitFlag = false;
					return;
				}
				if (rdo1.Checked)
					value = value + 1;
				else
					value = value + 0.1;

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
				iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.Humidity);
				// On success the box is refilled from the device, so it shows the stored offset
				// rather than the computed one.
				if (iError == 0)
				{
					GetHumidityOffset();
				}
			}
			Var.waitFlag = false;
		}

		private void GetHumidityOffset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.Humidity);
			if (iError == 0)
			{
				txtHumidityOffset.Text = Utility.Double2Str(value, 3, 2);
			}
		}

		/// <summary>
		/// Mirrors the up handler, subtracting 1 or 0.1.
		/// </summary>
		private void btnHumidityDown_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtHumidityOffset.Text, out value)) { Var.waitFlag = false; return; }
				if (rdo1.Checked)
					value = value - 1;
				else
					value = value - 0.1;

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
				iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.Humidity);
				if (iError == 0)
				{
					GetHumidityOffset();
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Steps the temperature offset by 1 or 0.1, as for humidity, then reads it back.
		/// </summary>
		private void btnTemperatureUp_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtTemperatureOffset.Text, out value)) { Var.waitFlag = false; return; }
				if (rdo1.Checked)
					value = value + 1;
				else
					value = value + 0.1;

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
				AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.Temperature);
				if (iError == 0)
				{
					GetTemperatureOffset();
				}
			}
			Var.waitFlag = false;
		}

		private void GetTemperatureOffset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("GetTemperatureOffset");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.Temperature);
			if (iError == 0)
			{
				txtTemperatureOffset.Text = Utility.Double2Str(value, 3, 2);
			}
		}

		/// <summary>
		/// Mirrors the temperature up handler, subtracting 1 or 0.1.
		/// </summary>
		private void btnTemperatureDown_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtTemperatureOffset.Text, out value)) { Var.waitFlag = false; return; }
				if (rdo1.Checked)
					value = value - 1;
				else
					value = value - 0.1;

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
				AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.Temperature);
				if (iError == 0)
				{
					GetTemperatureOffset();
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Restores a minimized or maximized window and brings it forward. gotFocus is set, and
		/// Var.ui_activated cleared, once updateCount reaches 5, a key has been pressed or
		/// Var.ui_activated is set.
		/// </summary>
		public void UI_Activated()
		{
			if (WindowState != FormWindowState.Normal)
			{
				this.Show();
				WindowState = FormWindowState.Normal;
			}
			// Keeps the specified form is in the forefront from other programs
			Activate();
			//Keeps the specified form is the current focused window, equivalent to Activate ()
			Focus();

			updateCount++;
			if (updateCount >= 5 || keyPressed || Var.ui_activated)
			{
				Var.ui_activated = false;
				gotFocus = true;
			}
		}

		/// <summary>
		/// Polls gIO.updateFinished. When set, it tells gIO to quit, saves the Modbus pool
		/// (useProtocol ≥ 1) or the DCON pool (&lt; 1) in debug mode, sets the shutdown flags and
		/// disables itself, so that work runs once.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			waitTicks++;
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
					if (gIO.useProtocol >= 1)//Modbus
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
					if (gIO.useProtocol < 1)//DCON
					{
						gIO.SaveDCONPool(true, false);
					}
				}
				activated = false;
				updateFinished = true;
				canShutdown = true;
				timer1.Enabled = false;
			}
		}

		/// <summary>
		/// Stops monitoring, clears the first-update flag and waits 100 ms for the loop to notice.
		/// If the update has finished, it does the same shutdown as timer1 and also unsubscribes
		/// from events; otherwise it starts timer1 to finish later. e.Cancel is not set, so the
		/// close proceeds either way.
		/// </summary>
		private void frmDLW12xx_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			runFlag = false;
			gIO.hasFinishFirstUpdate = false;
			System.Threading.Thread.Sleep(100);
			waitTicks++;
			if (gIO.updateFinished)
			{
				gIO.quit = true;
				runFlag = false;
				if (Utility.Debug)
				{
					if (gIO.useProtocol >= 1)//Modbus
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
					if (gIO.useProtocol < 1)//DCON
					{
						gIO.SaveDCONPool(true, false);
					}
				}

				if (gIO.updateFinished)
				{
					activated = false;
					updateFinished = true;
					canShutdown = true;

					// Removing a new delegate works because delegates compare equal by target and
					// method; the doModel events are removed only when doModel is set.
					EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(this.OnProtocolChanged);
					if (gIO.doModel)
					{
						EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);
						EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
					}
				}
			}
			else
				timer1.Enabled = true;
		}

		/// <summary>
		/// Activated fires on every focus change; frmActivated limits the activation event, the
		/// flags and the first RunMonitor to a single run.
		/// </summary>
		private void frmDLW12xx_Activated(object sender, System.EventArgs e)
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

		/// <summary>
		/// NH3 steps by 1 or 10 rather than 0.1, and the value is written only when the ID contains
		/// "DLW1243"; otherwise the computed value is dropped.
		/// </summary>
		private void btnNH3Up_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtNH3Offset.Text, out value)) { Var.waitFlag = false; return; }
				if (rdo1.Checked)
					value = value + 1;
				else
					value = value + 10;

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetNH3Offset");
				if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
				{
					iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.NH3);
					if (iError == 0)
					{
						GetNH3Offset();
					}
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Mirrors the NH3 up handler, subtracting 1 or 10 under the same ID check.
		/// </summary>
		private void btnNH3Down_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtNH3Offset.Text, out value)) { Var.waitFlag = false; return; }
				if (rdo1.Checked)
					value = value - 1;
				else
					value = value - 10;

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetNH3Offset");
				if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
				{
					iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.NH3);
					if (iError == 0)
					{
						GetNH3Offset();
					}
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Shared by the CO up and down buttons: Tag "0" adds and any other tag subtracts, by 10
		/// when rdo10 is checked and by 1 otherwise. For example, "5" with tag "1" and rdo10
		/// checked sends -5.
		/// </summary>
		private void SetCOOffset(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtCOOffset.Text, out value)) { Var.waitFlag = false; return; }

				string tag = ((Button)sender).Tag.ToString();
				if (tag == "0")
				{
					if (rdo10.Checked)
						value = value + 10;
					else
						value = value + 1;
				}
				else
				{
					if (rdo10.Checked)
						value = value - 10;
					else
						value = value - 1;
				}

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetCOOffset");
				iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.CO);
				if (iError == 0)
				{
					GetCOOffset();
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Same Tag and step rules as SetCOOffset, applied to CO2.
		/// </summary>
		private void SetCO2Offset(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtCO2Offset.Text, out value)) { Var.waitFlag = false; return; }

				string tag = ((Button)sender).Tag.ToString();
				if (tag == "0")
				{
					if (rdo10.Checked)
						value = value + 10;
					else
						value = value + 1;
				}
				else
				{
					if (rdo10.Checked)
						value = value - 10;
					else
						value = value - 1;
				}

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetCO2Offset");
				iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.CO2);
				if (iError == 0)
				{
					GetCO2Offset();
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Same Tag and step rules, applied to wind speed and read back with two decimals.
		/// </summary>
		private void SetWindSpeedOffset(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtWindSpOffset.Text, out value)) { Var.waitFlag = false; return; }

				string tag = ((Button)sender).Tag.ToString();
				if (tag == "0")
				{
					if (rdo10.Checked)
						value = value + 10;
					else
						value = value + 1;
				}
				else
				{
					if (rdo10.Checked)
						value = value - 10;
					else
						value = value - 1;
				}

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset");
				iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.WinSpeed);
				if (iError == 0)
				{
					GetWindSpeedOffset();
				}
			}
			Var.waitFlag = false;
		}

		private void GetWindSpeedOffset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("GetWindSpeedOffset");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.WinSpeed);
			if (iError == 0)
			{
				txtWindSpOffset.Text = Utility.Double2Str(value, 3, 2);
			}
		}

		/// <summary>
		/// Same Tag and step rules, applied to wind direction.
		/// </summary>
		private void SetWindDirectOffset(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				double value;
				if (!double.TryParse(txtWindDirOffset.Text, out value)) { Var.waitFlag = false; return; }

				string tag = ((Button)sender).Tag.ToString();
				if (tag == "0")
				{
					if (rdo10.Checked)
						value = value + 10;
					else
						value = value + 1;
				}
				else
				{
					if (rdo10.Checked)
						value = value - 10;
					else
						value = value - 1;
				}

				short iError = 0;
				CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset");
				iError = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, value, SensorType.WinDirect);
				if (iError == 0)
				{
					GetWindDirectOffset();
				}
			}
			Var.waitFlag = false;
		}

		private void GetWindDirectOffset()
		{
			short iError = 0;
			double value = 0f;

			CmdDebug cmdDebug = new CmdDebug("GetWindDirectOffset");
			iError = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.WinDirect);
			if (iError == 0)
			{
				txtWindDirOffset.Text = Utility.Double2Str(value, 3, 2);
			}
		}

		/// <summary>
		/// Reloads the system settings only when UpdateSystem reports that the last command
		/// succeeded.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				if (UpdateSystem())
				{
					LoadSystem();
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Auto-baseline is written for IDs containing neither "DL301" nor "CL201" (1 if checked, 0
		/// if not), and backlight for any ID containing "DL". The result reflects the last command
		/// sent; if neither applies, nothing is sent and true is returned.
		/// </summary>
		private bool UpdateSystem()
		{
			bool ret = false;

			short iError = 0;
			short value = 0;
			short value1 = 0;

			CmdDebug cmdDebug;
			if (uiCtrl.ID.IndexOf("DL301") < 0	&&	uiCtrl.ID.IndexOf("CL201") < 0)
			{
				cmdDebug = new CmdDebug("SetBaseLineStatus");
				if (ckBaseLine.Checked)
					value1 = 1;
				else
					value1 = 0;
				iError = AIProtocol.SetDL30xAutoBaseline(gIO, ref cmdDebug, value1);
			}

			if (uiCtrl.ID.IndexOf("DL") >= 0)
			{
				value = (short)trkBackLight.Value;
				cmdDebug = new CmdDebug("SetDL30xBackLight");
				iError = AIProtocol.SetDL30xBackLight(gIO, ref cmdDebug, value);
				if (iError == 0)
				{
					trkBackLight.Value = value;
				}
			}

			if (iError == 0)
			{
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// A device baseline status of 0 or 2 unchecks the box, and any other value checks it.
		/// </summary>
		private void LoadSystem()
		{
			short iError = 0;
			short value = 0;
			short value1 = 0;
			short value2 = 0;

			CmdDebug cmdDebug;
			if (uiCtrl.ID.IndexOf("DL301") < 0	&&	uiCtrl.ID.IndexOf("CL301") < 0)
			{
				cmdDebug = new CmdDebug("GetBaseLineStatus");
				iError = AIProtocol.GetDL30xAutoBaseline(gIO, ref cmdDebug, ref value);
				if (iError == 0)
				{
					if (value == 0 || value == 2)
					{
						ckBaseLine.Checked = false;
					}
					else
					{
						ckBaseLine.Checked = true;
					}
				}
			}
		
			if (uiCtrl.ID.IndexOf("DL") >= 0)
			{
				cmdDebug = new CmdDebug("GetDL30xBackLight");
				iError = AIProtocol.GetDL30xBackLight(gIO, ref cmdDebug, ref value1);
				if (iError == 0)
				{
					// TrackBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum;
					// setting it also fires ValueChanged, which updates txtBackLight.
					trkBackLight.Value = value1;
				}
			}
		}

		/// <summary>
		/// The sender's Tag is the channel index into cKDO and doBit. A write happens only when the
		/// form is activated, panelDO is enabled and rdo_DO is checked.
		/// </summary>
		private void WriteDOBit(object sender, System.EventArgs e)
		{
			CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
			if (activated)
			{
				Var.waitFlag = true;
				if (Var.waitReady())
				{
					if (panelDO.Enabled)
					{
						if (rdo_DO.Checked)
						{
							short doCh = System.Convert.ToInt16(((CheckBox)sender).Tag.ToString());
							short iError = 0;
							CmdDebug cmdDebug = new CmdDebug("");
							cmdDebug = new CmdDebug("AI_DOOutput");
							short iValue = 0;
							if (cKDO[doCh].Checked)
								doBit[doCh] = 1;
							else
								doBit[doCh] = 0;
							// Packs the first DOCh bits, channel i at bit i; for example, doBit
							// {1,0,1,0} gives 1 + 4 = 5.
							for (int i = 0; i < uiCtrl.DOCh; i++)
								iValue = (short)(iValue + (doBit[i] << i));

							// Modbus writes the one changed channel, while DCON passes -1 with the
							// whole mask; offline, the mask is kept in OffLineDO.
							if (gIO.useProtocol > 0)     //Modbus
								iError = AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, doCh, (short)doBit[doCh]);
							else
							{
								iError = AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, -1, iValue);
							}
							if (gIO.isOffline)
								OffLineDO = (UInt32)iValue;
						}
					}
				}
				Var.waitFlag = false;
			}
		}

		/// <summary>
		/// Copies the check states into doBit and powerOnBit, then writes both masks. safeBit keeps
		/// its earlier contents, so the safe value is resent unchanged.
		/// </summary>
		private void btnPowerOn_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				for (i = 0; i < uiCtrl.DOCh; i++)
				{
					if (cKDO[i].Checked)
					{
						doBit[i] = 1;
					}
					else
					{
						doBit[i] = 0;
					}
					powerOnBit[i] = doBit[i];
				}
				SetPowerOnSafeValue();
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Copies the check states into safeBit and resends them together with the existing
		/// powerOnBit mask.
		/// </summary>
		private void btnSafeValue_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

			Var.waitFlag = true;
			if (Var.waitReady())
			{
				for (i = 0; i < uiCtrl.DOCh; i++)
				{
					if (cKDO[i].Checked)
					{
						doBit[i] = 1;
					}
					else
					{
						doBit[i] = 0;
					}
					safeBit[i] = doBit[i];
				}
				SetPowerOnSafeValue();
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Packs both arrays into masks; for example, powerOnBit {0,1,1,0} gives 6. On success the
		/// fields are updated and the configuration is read back to refresh the check boxes.
		/// </summary>
		private short SetPowerOnSafeValue()
		{
			short iError = 0;
			CmdDebug cmdDebug = new CmdDebug("SetPower_Safe_AI");
			UInt16 powerONValue = 0;
			UInt16 safeValue = 0;
			for (int i = 0; i < uiCtrl.DOCh; i++)
				powerONValue = (UInt16)(powerONValue + (powerOnBit[i] << i));
			for (int i = 0; i < uiCtrl.DOCh; i++)
				safeValue = (UInt16)(safeValue + (safeBit[i] << i));

			iError = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDebug, powerONValue, safeValue);
			if (iError == 0)
			{
				this.powerONValue = powerONValue;
				this.safeValue = safeValue;
				GetPowerOnSafeConfig();
			}
			return iError;
		}

		/// <summary>
		/// On a read error it returns before touching any field. Each mask is passed to
		/// Protocol.toBinary with the module's doCh and the array that the loop below reads.
		/// </summary>
		private short GetPowerOnSafeConfig()
		{
			CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
			short iError = 0;
			UInt16 PowerOnValue = 0;
			UInt16 SafeValue = 0;

			CmdDebug cmdDebug = new CmdDebug("GetPower_Safe_AI");
			iError = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDebug, ref PowerOnValue, ref SafeValue);
			if (iError != 0)
				return iError;
			powerONValue = PowerOnValue;
			safeValue = SafeValue;
			Protocol.toBinary((UInt32)PowerOnValue, gIO.module.doCh, powerOnBit);
			Protocol.toBinary((UInt32)SafeValue, gIO.module.doCh, safeBit);
			// The boxes show power-on bits when rdo_PO is checked and safe bits when rdo_SA is
			// checked; with neither checked, they are left unchanged.
			for (int i = 0; i < uiCtrl.DOCh; i++)
			{
				if (rdo_PO.Checked)
				{
					if (powerOnBit[i] == 1)
						cKDO[i].Checked = true;
					else
						cKDO[i].Checked = false;
				}
				else if (rdo_SA.Checked)
				{
					if (safeBit[i] == 1)
						cKDO[i].Checked = true;
					else
						cKDO[i].Checked = false;
				}
			}
			return iError;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			runFlag = false;
			this.Close();
		}

		/// <summary>
		/// With useProtocol 2, only IDs containing "WF" update the WiFi configuration, and no
		/// reload follows. Otherwise the module configuration is written with command 0: failure
		/// closes the form, and success reloads it. Exceptions are reported through
		/// EventCenter.Raise.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				try
				{
					byte doCmd = 0;
					short iError = 0;
					if (gIO.useProtocol == 2)
					{
						if (uiCtrl.ID.IndexOf("WF") >= 0)
						{
							iError = wifiCtrl.UpdateWiFiConfig();
						}
					}
					else
					{
						iError = ioConfig.UpdateModuleConfig(ref gIO, doCmd);
						if (iError != 0)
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
				catch (Exception exc)
				{
					EventCenter.Raise(exc.Message, "Show type code error");
				}
			}
			Var.waitFlag = false;
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			summary.UpdateSummarize();
		}

		private void btnCmdConfig_Click(object sender, System.EventArgs e)
		{
			gIO.SaveIOSummary();
		}

		/// <summary>
		/// The button Tag selects the channel, and 1 marks the high latch; an unknown Tag sends
		/// nothing. Temperature and dew point have separate C and F channels.
		/// </summary>
		private void Clear_High_Latch(object sender, System.EventArgs e)
		{
			string tag = ((Button)sender).Tag.ToString();

			short iError = 0;
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				CmdDebug cmdDebug = new CmdDebug("");
				switch (tag)
				{
					case "SPeed":
						cmdDebug = new CmdDebug("Clear_WindSpeed_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChWindSpeed);
						break;

					case "Direct":
						cmdDebug = new CmdDebug("Clear_WindDirect_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChWindDirect);
						break;

					case "NH3":
						cmdDebug = new CmdDebug("Clear_NH3_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChNH3);
						break;

					case "CO":
						cmdDebug = new CmdDebug("Clear_CO_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChCO);
						break;

					case "CO2":
						cmdDebug = new CmdDebug("Clear_CO2_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChCO2);
						break;

					case "Humidity":
						cmdDebug = new CmdDebug("Clear_Humidity_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChHumid);
						break;

					case "TemperatureC":
						cmdDebug = new CmdDebug("Clear_Temperature_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChTempC);
						break;

					case "TemperatureF":
						cmdDebug = new CmdDebug("Clear_Temperature_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChTempF);
						break;

					case "DewC":
						cmdDebug = new CmdDebug("Clear_Dew_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChDewC);
						break;

					case "DewF":
						cmdDebug = new CmdDebug("Clear_Dew_High_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, ChDewF);
						break;

					default:
						break;
				}
			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Uses 0 for the low latch; there are no wind-speed or NH3 cases, so those tags fall to
		/// default and send nothing.
		/// </summary>
		private void Clear_Low_Latch(object sender, System.EventArgs e)
		{
			string tag = ((Button)sender).Tag.ToString();

			short iError = 0;
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				CmdDebug cmdDebug = new CmdDebug("");
				switch (tag)
				{
					case "Direct":
						cmdDebug = new CmdDebug("Clear_WindDirect_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChWindDirect);
						break;

					case "CO":
						cmdDebug = new CmdDebug("Clear_CO_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChCO);
						break;

					case "CO2":
						cmdDebug = new CmdDebug("Clear_CO2_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChCO2);
						break;

					case "Humidity":
						cmdDebug = new CmdDebug("Clear_Humidity_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChHumid);
						break;

					case "TemperatureC":
						cmdDebug = new CmdDebug("Clear_Temperature_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChTempC);
						break;

					case "TemperatureF":
						cmdDebug = new CmdDebug("Clear_Temperature_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChTempF);
						break;

					case "DewC":
						cmdDebug = new CmdDebug("Clear_Dew_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChDewC);
						break;

					case "DewF":
						cmdDebug = new CmdDebug("Clear_Dew_Low_Latch");
						iError = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, ChDewF);
						break;

					default:
						break;
				}
			}
			Var.waitFlag = false;
		}

		private void btnSetAlarm_Click(object sender, System.EventArgs e)
		{
			Var.waitFlag = true;
			if (Var.waitReady())
			{
				UpdateAlarmConfig();
			}
			Var.waitFlag = false;
		}

		private void trkBackLight_ValueChanged(object sender, System.EventArgs e)
		{
			txtBackLight.Text = trkBackLight.Value.ToString();
		}

		/// <summary>
		/// Moves the track bar only for a number within its range, so partial or out-of-range text
		/// leaves it where it is.
		/// </summary>
		private void txtBackLight_TextChanged(object sender, System.EventArgs e)
		{
			short backLight;
			if (short.TryParse(txtBackLight.Text, out backLight) && backLight >= trkBackLight.Minimum && backLight <= trkBackLight.Maximum)
				trkBackLight.Value = (int)backLight;
		}

		/// <summary>
		/// Skips the tick while a command holds Var.waitFlag. Otherwise it runs one monitor pass
		/// unless gIO.stopUpdate is set, then sets the interval to the loop time plus 100 ms, so
		/// 350 gives 450.
		/// </summary>
		private void tmrRefresh_Tick(object sender, System.EventArgs e)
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

		private void tabAI_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
