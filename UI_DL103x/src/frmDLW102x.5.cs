/*
 * Lays out and drives the main configuration form for a module reached through gIO, and keeps its
 * text boxes in step with offsets and digital-output settings stored on the device. Most offset
 * handlers follow one pattern: set Var.waitFlag, go on only if Var.waitReady() returns true, parse
 * the text box, add or subtract a step chosen by radio buttons, send it with
 * AIProtocol.SetSensorOffset, and on a return of 0 call the matching Get method, which rewrites
 * the box from the device. UIRefresh reads configuration and offsets in one pass. The
 * digital-output handlers pack checkbox states into masks where bit i is channel i. Load, the
 * first Activated event, timer1 and Closing share the runFlag, activated and shutdown flags.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace LANNOTRA
{
	public partial class frmDLW102x : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handles the form's Load event: places the settings button by connection mode, sizes the
		/// form, loads UI text, reads the device through UIRefresh, sets the title, default step
		/// choices and the refresh timer.
		/// </summary>
		private void frmDLW102x_Load(object sender, EventArgs e)
		{
            // Takes tbAbout out of tabAI's controls, so that tab is not shown.
            tabAI.Controls.Remove(tbAbout);
            
            
            // Three layouts. When not ru87K and remote, the settings button leaves the
            // configuration tab for the form, next to Exit, with an iniComment control to its
            // right. In every other case it stays in the tab, 30 pixels in from the bottom-right
            // corner. For example, a 600-pixel-wide tab and a 120-pixel-wide button give X = 450.
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    // Adding the button to the form's own Controls makes it visible whichever tab
                    // is selected.
                    Controls.Add(btnSetting);
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width+ 10 , btnExit.Top);                   
                    btnSetting.Text = "Write Configurations to I/O Module"; 
                    iniCtrl = new iniComment(gIO);
                    Controls.Add(iniCtrl);
                    // The iniComment control sits 10 pixels right of the button and is 10 pixels
                    // taller than it.
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10 , btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height+10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30,
                    tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30,
                    tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            
            btnSetting.Height = btnExit.Height;
            // Sizes the form so the Exit button, the status bar and a 45-pixel margin fit below
            // the tab, with 35 pixels spare to the right of the configuration tab.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height+45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width +35;
			
			// GetUIText runs before the one-time English save and LoadUIText runs after it.
			// Setting LangSaved first keeps the save to once for this gIO.
			uiCtrl.GetUIText();

			if (!(gIO.LangSaved))
			{
				gIO.LangSaved = true;
				Document.SaveUILanguage(gIO,"English",gIO.uiName,gIO.uiValue,false);
			}

			uiCtrl.LoadUIText();

		
			// UIRefresh reads configuration and offsets from the device before the title is built,
			// and its remote-mode title is replaced below.
			UIRefresh();
			string ss=string.Empty;
			// Only protocol 2 gets a prefix, made of the IP, the TCP port in brackets and a space.
			if(gIO.useProtocol==2)
				ss=gIO.IP+"["+gIO.tcpPort.ToString() +"] ";
			
			// Firmware is shown as four uppercase hex digits, so 261 appears as "0105". Offline
			// non-remote titles have no firmware field, and only online titles carry the
			// protocol-2 prefix.
			if (gIO.isRemote)
					this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
			else if (gIO.isOffline && !(gIO.isRemote))
					this.Text = uiCtrl.ID  + " [Offline Configuration]"; 
			else
					this.Text = ss+ uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]"; 
		
		

			// 初值
			rdo10.Checked = true;
			
			// These are the defaults until the user changes them. With rdo10 checked, the
			// rdo10-based offset handlers step by 10.
			rdo1th.Checked = true;

			// The refresh timer runs only for doModel modules, every 2000 ms.
			if (gIO.doModel)
			{
				tmrRefresh.Enabled = true;
				tmrRefresh.Interval = 2000;
			} 
		}

		/// <summary>
		/// Brings the form back from minimized or maximized to Normal and focuses it. Every call
		/// counts toward updateCount, and gotFocus becomes true from the fifth call on, or sooner
		/// when keyPressed or Var.ui_activated is set. Nothing here sets gotFocus back to false.
		/// </summary>
		public void UI_Activated()
		{
			// 判斷是否為最小化
			if (this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
            
			this.Activate();
			this.Focus();

            // For example, on the third call with no key pressed and ui_activated false, gotFocus
            // keeps its previous value.
            updateCount++;

            if ((updateCount >= 5) || keyPressed || Var.ui_activated)
            {
                // 重置按鍵偵測
                Var.ui_activated = false;
                // 所有通訊協定有效
                gotFocus = true;
            }
		}

        /// <summary>
        /// Counts ticks and does nothing else until gIO.updateFinished is true. It then tells gIO
        /// to quit, clears runFlag, writes debug pool files when Utility.Debug is set, raises the
        /// shutdown flags and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished==true)
            {
                gIO.quit = true;
                runFlag = false;

                // 輸出Debug檔案
                if (Utility.Debug)
                {
                    // Protocols 1 and above dump the Modbus pool and protocol 0 or below dumps the
                    // DCON pool, so exactly one dump runs per pass.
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
                updateFinished = true;
                canShutdown = true;
                // Turning the timer off after the flags are set means this shutdown block runs at
                // most once through the timer.
                timer1.Enabled = false;
               
            }
        }

		/// <summary>
		/// Handles the Closing event. e.Cancel is never set, so the form closes whether or not
		/// gIO.updateFinished is true. The flag and debug work that follows runs only if the update
		/// has finished.
		/// </summary>
		private void frmDLW102x_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
				runFlag = false;
                gIO.hasFinishFirstUpdate = false;
                // Blocks the UI thread for 100 ms between clearing runFlag and detaching the event
                // handlers.
                System.Threading.Thread.Sleep(100);

				// Removing a newly built delegate works because delegate equality compares target
				// and method, so this detaches the handler for this form instance.
				EventCenter.ProtocolChangedEvent -=new  EventCenter.ProtocolChangedHandler(OnProtocolChanged);
				// The config and exception handlers are detached only when doModel is set.
				if (gIO.doModel)
				{
					EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
					EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
				}

			// Uses the same sequence as timer1_Tick: quit, stop, optional debug dump, then
			// shutdown flags.
			waitTicks ++;
			if (gIO.updateFinished==true)
			{
                gIO.quit = true;
				runFlag = false;

                // 輸出Debug檔案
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

				// Event handlers are detached on every close above; removing them again here is
				// harmless.
				if (gIO.updateFinished==true )
				{
					activated = false;
					updateFinished = true;
					canShutdown = true;

					EventCenter.ProtocolChangedEvent -=new  EventCenter.ProtocolChangedHandler(OnProtocolChanged);

					if (gIO.doModel)
					{
						EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
						EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
					}
				}

			}
		}

		/// <summary>
		/// frmActivated limits this to the first activation. That first time, it raises the
		/// activate-UI event, sets activated (which WriteDOBit requires) and runFlag, then calls
		/// RunMonitor. Later activations do nothing here.
		/// </summary>
		private void frmDLW102x_Activated(object sender, System.EventArgs e)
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
		/// Raises the humidity offset by 1 when rdo1 is checked, otherwise by 0.1. For example,
		/// "2.50" with rdo1 unchecked sends 2.6.
		/// </summary>
		private void btnHumidityUp_Click(object sender, System.EventArgs e)
		{	
            // waitFlag is set before waitReady is checked and cleared at the end whether or not
            // the command was sent.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtHumidityOffset.Text);

                if (rdo1.Checked)
                    offset += 1;
                else
                    offset += 0.1;

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.HUMI);

                if (ret == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
		}

		/// <summary>
		/// Reads the humidity offset from the device. The text box changes only when ret is 0, so
		/// after a failed read it keeps its old value.
		/// </summary>
		private void GetHumidityOffset()
		{
			short ret = 0;
			double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.HUMI);

            if (ret == 0)
				txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
		
		}

		/// <summary>
		/// Mirror of btnHumidityUp_Click: subtracts 1 with rdo1 checked, otherwise 0.1, then
		/// re-reads the value on success.
		/// </summary>
		private void btnHumidityDown_Click(object sender, System.EventArgs e)
		{	
			Var.waitFlag = true;
				if(Var.waitReady() )
				{
					double offset = Convert.ToDouble(txtHumidityOffset.Text);

					if (rdo1.Checked)
						offset -= 1;
					else
						offset -= 0.1;

					short ret = 0;

                    CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");

                    ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.HUMI);

					if (ret == 0)
					{
						GetHumidityOffset();
					}
				}
			Var.waitFlag = false;
	
		}

		/// <summary>
		/// Temperature counterpart of the humidity up button, with the same step rule: 1 with rdo1,
		/// otherwise 0.1.
		/// </summary>
		private void btnTemperatureUp_Click(object sender, System.EventArgs e)
		{	
			Var.waitFlag = true;
			if(Var.waitReady() )
			{
				double offset = Convert.ToDouble(txtTemperatureOffset.Text);

				if (rdo1.Checked)
					offset += 1;
				else
					offset += 0.1;

				short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.TEMP);

				if (ret == 0)
				{
					GetTemperatureOffset();
				}
			}
			Var.waitFlag = false;
		
		}
		/// <summary>
		/// Reads the temperature offset and updates txtTemperatureOffset only when ret is 0.
		/// </summary>
		private void GetTemperatureOffset()
		{
			short ret = 0;
			double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetTemperatureOffset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.TEMP);

			if (ret == 0)
				txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
		}

		private void btnTemperatureDown_Click(object sender, System.EventArgs e)
		{	
			Var.waitFlag = true;
			if(Var.waitReady() )
			{
				double offset = Convert.ToDouble(txtTemperatureOffset.Text);

				if (rdo1.Checked)
					offset -= 1;
				else
					offset -= 0.1;

				short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");

                AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.TEMP);

				if (ret == 0)
				{
					GetTemperatureOffset();
				}
			}
			Var.waitFlag = false;
	
	
		}

        /// <summary>
        /// Sends the typed sea-level pressure. ret starts at 15 but the call's result replaces it,
        /// and only a result of 0 leads to a re-read.
        /// </summary>
        private void btnSetSeaLevelPressure_Click(object sender, System.EventArgs e)
        {
            short ret = 15;

            CmdDebug cmdDebug = new CmdDebug("");

            double data = Convert.ToDouble(txtSeaLevelPressure.Text);

            ret = AIProtocol.SetSeaLevelPressure(gIO, ref cmdDebug, data);

            if (ret == 0)
                GetSeaLevelPressure();
        }

        /// <summary>
        /// Shows the device's sea-level pressure, formatted with arguments 4 and 2, only on a
        /// return of 0.
        /// </summary>
        private void GetSeaLevelPressure()
        {
            short ret = 15;

            CmdDebug cmdDebug = new CmdDebug("");

            double offset = 0.0;

            ret = AIProtocol.GetSeaLevelPressure(gIO, ref cmdDebug, ref offset);

            if (ret == 0)
                txtSeaLevelPressure.Text = Utility.Double2Str(offset, 4, 2);
        }

        /// <summary>
        /// Asks the module to store the sea-level pressure in its EEPROM. The text box is not
        /// refreshed here.
        /// </summary>
        private void btnSaveSeaLevelEEP_Click(object sender, System.EventArgs e)
        {
            short ret = 15;

            CmdDebug cmdDebug = new CmdDebug("");

            ret = AIProtocol.SaveSeaLevelPressureToEEP(gIO, ref cmdDebug);
        }

        /// <summary>
        /// One handler serves both CO2 buttons. A Tag of "0" adds and any other Tag subtracts, by 1
        /// with rdo1 checked, otherwise by 10. For example, 400 with Tag "1" and rdo1 unchecked
        /// sends 390.
        /// </summary>
        private void Set_CO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtCO2Offset.Text);
                // sender must be a Button with a non-null Tag, or the cast or ToString throws.
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo1.Checked)
                        offset += 1;
                    else
                        offset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offset += -1;
                    else
                        offset += -10;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetAccuRainOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.CO2);

                if (ret == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Uses precision argument 0, unlike the 2 used for most other offsets.
        /// </summary>
        private void GetCO2Offset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.CO2);

            if (ret == 0)
                txtCO2Offset.Text = Utility.Double2Str(offset, 3, 0);
        }

        /// <summary>
        /// Same Tag and rdo1 rule as Set_CO2Offset, applied to the CO offset.
        /// </summary>
        private void Set_COOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtCOOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo1.Checked)
                        offset += 1;
                    else
                        offset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offset += -1;
                    else
                        offset += -10;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetCOOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.CO);

                if (ret == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetCOOffset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.CO);

            if (ret == 0)
                txtCOOffset.Text = Utility.Double2Str(offset, 3, 0);
        }

        /// <summary>
        /// Same Tag and rdo1 rule, applied to the altitude offset and re-read through
        /// GetAltitudeOffset.
        /// </summary>
        private void Set_AltitudeOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtAltiOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo1.Checked)
                        offset += 1;
                    else
                        offset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offset += -1;
                    else
                        offset += -10;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetAltitudeOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.ALTI);

                if (ret == 0)
                {
                    GetAltitudeOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetAltitudeOffset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.ALTI);

            if (ret == 0)
                txtAltiOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Same Tag and rdo1 rule, applied to the lux offset.
        /// </summary>
        private void Set_LuxOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtLuxOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo1.Checked)
                        offset += 1;
                    else
                        offset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offset += -1;
                    else
                        offset += -10;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.LUX);

                if (ret == 0)
                {
                    GetLuxOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetLuxOffset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.LUX);

            if (ret == 0)
                txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Same Tag and rdo1 rule, applied to the ATM offset.
        /// </summary>
        private void SetATMOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtATMOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo1.Checked)
                        offset += 1;
                    else
                        offset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offset += -1;
                    else
                        offset += -10;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetATMOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.ATM);

                if (ret == 0)
                {
                    GetATMOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetATMOffset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetATMOffset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.ATM);

            if (ret == 0)
                txtATMOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// The NH3 value comes from txtCO2Offset, the box GetNH3Offset writes to. The step is 1
        /// with rdo1, otherwise 10.
        /// </summary>
        private void btnNH3Up_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtCO2Offset.Text);

                if (rdo1.Checked)
                    offset += 1;
                else
                    offset += 10;

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetNH3Offset");

                // The command is sent only when the module ID contains "DLW1243". For other IDs
                // the handler parses the text and does nothing else.
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.NH3);

                    if (ret == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnNH3Up_Click that subtracts the step, with the same DLW1243 check.
        /// </summary>
        private void btnNH3Down_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtCO2Offset.Text);

                if (rdo1.Checked)
                    offset -= 1;
                else
                    offset -= 10;

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetNH3Offset");

                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.NH3);

                    if (ret == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// A second CO handler driven by rdo10 instead of rdo1: 10 when rdo10 is checked, otherwise
        /// 1. Load checks rdo10, so the default step is 10.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtCOOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetCOOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.CO);

                if (ret == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// CO2 version of the rdo10-based handler. A Tag of "0" adds and any other Tag subtracts.
        /// </summary>
        private void SetCO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtCO2Offset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetCO2Offset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.CO2);

                if (ret == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Uses the rdo10 step rule, applied to the wind speed offset.
        /// </summary>
        private void SetWindSpeedOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtWindSpOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.WINDS);

                if (ret == 0)
                {
                    GetWindSpeedOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetWindSpeedOffset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetWindSpeedOffset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.WINDS);

            if (ret == 0)
                txtWindSpOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Uses the rdo10 step rule, applied to the wind direction offset.
        /// </summary>
        private void SetWindDirectOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtWindDirOffset.Text);
                string tag = ((Button)sender).Tag.ToString();

                if (tag == "0")
                {
                    if (rdo10.Checked)
                        offset += 10;
                    else
                        offset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offset -= 10;
                    else
                        offset -= 1;
                }

                short ret = 0;

                CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset");

                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offset, SensorType.WINDD);

                if (ret == 0)
                {
                    GetWindDirectOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetWindDirectOffset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetWindDirectOffset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.WINDD);

            if (ret == 0)
                txtWindDirOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Shows the NH3 offset in txtCO2Offset only when ret is 0.
        /// </summary>
        private void GetNH3Offset()
        {
            short ret = 0;
            double offset = 0.0d;

            CmdDebug cmdDebug = new CmdDebug("GetNH3Offset");

            ret = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offset, SensorType.NH3);

            if (ret == 0)
                txtCO2Offset.Text = Utility.Double2Str(offset, 3, 2);

        }

		/// <summary>
		/// Re-reads everything shown on the form. Configuration is fetched through
		/// ioConfig.GetConfig except under protocol 2, and is then applied by LoadConfig. Offsets
		/// are read one by one, DLW1023 IDs add the gas, light, altitude and three PM offsets, and
		/// power-on/safe, watchdog and alarm settings follow. The summary update runs after all of
		/// these reads.
		/// </summary>
		public void UIRefresh()
		{	

			byte powermode = 0;
			byte state = 0;
			if (gIO.isRemote)
			{
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
			}
			
			if( gIO.useProtocol != 2 )
			{
				ioConfig.GetConfig( ref gIO, ref useTT, ref useFF );
			}
			
			LoadConfig(gIO);

            GetSeaLevelPressure();
            GetTemperatureOffset();
            GetHumidityOffset();

            GetWindSpeedOffset();
            GetWindDirectOffset();

            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
                GetATMOffset();
                GetLuxOffset();
                GetAltitudeOffset();

                GetPMOffset(SensorType.PM10);
                GetPMOffset(SensorType.PM2p5);
                GetPMOffset(SensorType.PM1);
            }

            GetPowerOnSafeConfig();
			wdt.GetWDTConfig();
			GetAlarmConfig();

            summary.UpdateSummarize();

		}

		private void WriteDOBit(object sender, System.EventArgs e)
		{	
            // Only four checkboxes exist, so both a Tag and uiCtrl.DOCh above 4 would index past
            // this array.
            CheckBox[] cDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

			// Ignored until the first Activated event sets activated, and it acts only when
			// panelDO is enabled and rdo_DO is checked.
			if (!activated )
				return;
			{	
				
				Var.waitFlag = true;

				if( Var.waitReady() )
				{
					
					if (panelDO.Enabled)
					{	
						if ( rdo_DO.Checked )
						{
							// The checkbox Tag holds the channel number used to index cDO and
							// doBit.
							short op = Convert.ToInt16(((CheckBox)sender).Tag.ToString());
							short ret=0;
							CmdDebug cmdDebug = new CmdDebug("");
                            cmdDebug = new CmdDebug("AI_DOOutput");
							ushort data = 0;

							if ( cDO[op].Checked)
								doBit[op] = 1;
							else
								doBit[op] = 0;
							
							// Packs channels into a mask with bit i for channel i. For example,
							// doBit {1,0,1,0} with 4 channels gives 1 + 4 = 5.
							for (int i=0;i<uiCtrl.DOCh;i++)
								data += (ushort) ( doBit[i] << i);

							// Protocols above 0 send only the changed channel. Otherwise the whole
							// mask is sent with channel -1.
							if (gIO.useProtocol>0)
                                ret = AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, op, doBit[op]);
							else
                                ret = AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, (short) -1, (short) data);

                            // In offline mode the mask is also kept in OffLineDO.
                            if (gIO.isOffline)
                                OffLineDO = data;
						}
					}
				}
				Var.waitFlag = false;
			}
		}

		/// <summary>
		/// Copies the checkbox states of the first DOCh channels into doBit and powerOnBit, then
		/// sends both masks. safeBit is left as it is, so the current safe pattern is sent again.
		/// </summary>
		private void btnPowerOn_Click(object sender, System.EventArgs e)
		{	
			int i=0;
            CheckBox[] cDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

			Var.waitFlag = true;

			if( Var.waitReady() )
			{	
				for (i=0;i<uiCtrl.DOCh;i++)
				{
					if ( cDO[i].Checked)
						doBit[i]=1;
					else
						doBit[i]=0;

					powerOnBit[i] = doBit[i];
				}

				SetPowerOnSafeValue();

			}
			Var.waitFlag = false;
		}

		/// <summary>
		/// Mirror of btnPowerOn_Click that stores the checkbox states in safeBit and leaves
		/// powerOnBit unchanged.
		/// </summary>
		private void btnSafeValue_Click(object sender, System.EventArgs e)
		{	
			int i=0;
            CheckBox[] cDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

			Var.waitFlag = true;

			if( Var.waitReady() )
			{	
				for (i=0;i<uiCtrl.DOCh;i++)
				{
					if ( cDO[i].Checked)
						doBit[i]=1;
					else
						doBit[i]=0;
						
					safeBit[i] = doBit[i];
				}

				SetPowerOnSafeValue();
			}	
			Var.waitFlag = false;
		}

        // 設定電源啟動/通訊失敗時狀態
		private short SetPowerOnSafeValue()
		{
            // Builds the power-on mask from powerOnBit and the safe mask from safeBit, with bit i
            // for channel i. For example, powerOnBit {0,1,1,0} gives 6. On success it caches both
            // masks and re-reads them from the device, and it returns the protocol result.
            short ret = 0;

			CmdDebug cmdDebug = new CmdDebug("SetPower_Safe_AI");

            //取得power on, safe value的內容
            ushort argu1 = 0;
			ushort argu2 = 0;

            for (int i = 0; i < uiCtrl.DOCh; i++)
                argu1 += (ushort)(powerOnBit[i] << i);

            //DO狀態
			for (int i=0;i<uiCtrl.DOCh;i++)
                argu2 += (ushort)(safeBit[i] << i);

            //發送下命令
            ret = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDebug, argu1, argu2);

            if (ret == 0)
            {
                powerONValue = argu1;
                safeValue = argu2;

                GetPowerOnSafeConfig();
            }
			
            return ret;
		}
       
        // 讀取電源啟動/通訊失敗時狀態
		private short GetPowerOnSafeConfig()
		{
            // Reads both masks from the device and splits them into powerOnBit and safeBit using
            // gIO.module.doCh. The cached powerONValue and safeValue are assigned whatever the
            // read left in the variables, whether or not ret is 0.
            CheckBox[] cDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

			short ret = 0;
			ushort powerValue=0;
			ushort safeVal=0;

			CmdDebug cmdDebug = new CmdDebug("GetPower_Safe_AI");


			ret = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDebug, ref powerValue, ref safeVal);

			powerONValue = powerValue;
			safeValue = safeVal;


            //把PowerONConfig值的16bit值存入DO(power on)
            Protocol.toBinary(powerValue, gIO.module.doCh, powerOnBit);
            //把safeConfig值的16bit值存入DO(safe value)
			Protocol.toBinary(safeVal, gIO.module.doCh, safeBit);
			

			//DO狀態識別
			for (int i=0;i<uiCtrl.DOCh;i++)
			{	
				// The checkboxes show the power-on pattern when rdo_PO is checked and the safe
				// pattern when rdo_SA is checked. With neither checked they are left unchanged.
				if ( rdo_PO.Checked )
				{
                    if (powerOnBit[i] == 1)
					{	
						cDO[i].Checked = true;
					}
					else
					{	
						cDO[i].Checked = false;
					}
				}
				else if (rdo_SA.Checked )
				{	
					if (safeBit[i] == 1)
					{	
						cDO[i].Checked = true;
					}
					else
					{	
						cDO[i].Checked = false;
					}
				}

			}

            return ret;
		}

	}
}
