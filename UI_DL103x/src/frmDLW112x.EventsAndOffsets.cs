/*
 * Implements the load, activation, close and button handlers of the form that configures sensor
 * offsets and digital outputs. Load places the Setting button, loads the UI text, fills every
 * field through UIRefresh and starts the refresh timer for DO models. Activation starts monitoring
 * once. Close and timer1_Tick stop it and detach the EventCenter handlers once gIO.updateFinished
 * is set. Each offset handler parses its text box, steps the value up or down, writes it through
 * AIProtocol, and on a zero result reads it back into the box. The DO handlers pack per-channel
 * bits from the checkboxes into masks for AIProtocol.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDLW112x : Form
    {

        /// <summary>
        /// Runs once when the form loads. It arranges the Setting button, sizes the form around the
        /// Exit button and the configuration tab, prepares the UI language, reads all values from
        /// the module and builds the title.
        /// </summary>
        private void frmDLW112x_Load(object sender, EventArgs e)
        {
            // about...
            this.tabAI.Controls.Remove(this.tbAbout);

            // The Setting button is only moved onto the form itself when the module is not ru87K
            // and the connection is remote. Every other case leaves it on the configuration tab at
            // the bottom-right corner.
            if (this.gIO.module.ru87K == false)
            {
                if (this.gIO.isRemote == true)
                {
                    // The button is taken out of the tab before it is added to the form, so it has
                    // only one parent. It is then placed 10 px to the right of Exit, on the same
                    // row.
                    this.tbConfiguration.Controls.Remove(this.btnSetting);
                    this.Controls.Add(this.btnSetting);
                    this.btnSetting.Location = new Point(this.btnExit.Left + this.btnExit.Width + 10, this.btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    // For remote use, an iniComment control is added 10 px to the right of the
                    // Setting button. It is made 10 px taller than the button, and AdjustUI is
                    // given the button to lay itself out against.
                    this.iniCtrl = new iniComment(this.gIO);
                    this.Controls.Add(this.iniCtrl);
                    this.iniCtrl.Location = new Point(this.btnSetting.Left + this.btnSetting.Width + 10, this.btnSetting.Top);
                    this.iniCtrl.Height = this.btnSetting.Height + 10;
                    this.iniCtrl.AdjustUI(this.btnSetting);
                }
                else
                {
                    // Keeps a 30 px margin from the right and bottom edges of the configuration
                    // tab.
                    this.btnSetting.Location = new Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
                }
            }
            else
            {
                this.btnSetting.Location = new Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
            }
            // Matches the Setting button's height to Exit in every layout branch, so all later
            // positioning that uses btnSetting.Height sees the same value.
            this.btnSetting.Height = this.btnExit.Height;

            // The form height reaches 45 px below the Exit button plus the status bar, and the
            // width reaches 35 px past the right edge of the configuration tab. Exit must already
            // be in its final place when this runs.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;
            // The UI text is fetched first. English is saved only on the first load, when
            // gIO.LangSaved is still false, and the flag is set before saving so this happens
            // once. LoadUIText then applies the text.
            uiCtrl.GetUIText();
            if (this.gIO.LangSaved == false)
            {
                this.gIO.LangSaved = true;
                Document.SaveUILanguage(this.gIO, "English", this.gIO.uiName, this.gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            // Reads every configuration value and offset from the module before the title is
            // built, so uiCtrl.ID and Firmware are already available.
            this.UIRefresh();

            String tip = String.Empty;
            if (gIO.useProtocol == 2)
                tip = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            if (this.gIO.isRemote == true)
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] " + "[Offline Configuration]";
            else if (this.gIO.isOffline == true && this.gIO.isRemote == false)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
                this.Text = tip + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
            // Sets the default step size for the offset buttons. rdo10 controls the CO, CO2 and
            // wind handlers, and rdo1 is left unchecked by this default.
            rdo10.Checked = true;
            rdo1th.Checked = true;
            // Only DO models poll the module periodically, through tmrRefresh every 2000 ms.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Brings the form back to the normal state and gives it focus. updateCount counts the
        /// calls, and gotFocus is set once five calls have been made, or earlier when a key was
        /// pressed or the global Var.ui_activated flag is set. That flag is cleared here so the
        /// next activation starts fresh.
        /// </summary>
        public void UI_Activated()
        {  
            if (this.WindowState != FormWindowState.Normal)
            {   
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
            }
        }

        /// <summary>
        /// Performs the teardown that was deferred from Closing. Nothing happens on a tick until
        /// gIO.updateFinished is true. waitTicks counts the ticks spent waiting.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (this.gIO.updateFinished == true)
            {
                // gIO.quit and runFlag tell the monitoring loop to end. In debug mode the current
                // data pool is then saved: the Modbus pool when useProtocol is 1 or higher, the
                // DCON pool when it is below 1.
                this.gIO.quit = true;
                runFlag = false;
                if (Utility.Debug == true)
                {
                    if (this.gIO.useProtocol >= 1)
                    {
                        if (this.gIO.hasModbusTable == false)
                            this.gIO.SaveModbusPool(true, false);
                        else
                            this.gIO.SaveModbusPool(true, false);
                    }
                    if (this.gIO.useProtocol < 1)
                    {
                        this.gIO.SaveDCONPool(true, false);
                    }
                }
                // Clearing activated makes WriteDOBit ignore further checkbox events. The handlers
                // are removed with newly created delegates, which works because .NET delegate
                // removal matches on target and method. The doModel check matches the condition
                // under which the config and exception handlers were attached.
                activated = false;
                this.updateFinished = true;
                this.canShutdown = true;
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                // Stops the timer after the teardown, so it runs only once.
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops the monitor and clears hasFinishFirstUpdate, then waits 100 ms before checking
        /// gIO.updateFinished. If the last update has finished, the teardown runs here. Otherwise
        /// timer1 is enabled so that timer1_Tick repeats the check and the teardown later.
        /// </summary>
        private void frmDLW112x_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            System.Threading.Thread.Sleep(100);
            waitTicks++;
            if (this.gIO.updateFinished == true)
            {
                this.gIO.quit = true;
                runFlag = false;
                if (Utility.Debug == true)
                {
                    if (this.gIO.useProtocol >= 1)
                    {
                        if (this.gIO.hasModbusTable == false)
                            this.gIO.SaveModbusPool(true, false);
                        else
                            this.gIO.SaveModbusPool(true, false);
                    }
                    if (this.gIO.useProtocol < 1)
                    {
                        this.gIO.SaveDCONPool(true, false);
                    }
                }
                if (this.gIO.updateFinished == true)
                {
                    activated = false;
                    this.updateFinished = true;
                    this.canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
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
        /// <summary>
        /// frmActivated makes this run only on the first activation. It raises the activate event
        /// for gIO, sets activated and runFlag, and starts RunMonitor. Later activations do not
        /// restart monitoring.
        /// </summary>
        private void frmDLW112x_Activated(object sender, System.EventArgs e)
        {
            if (frmActivated == false)
            {   
                EventCenter.OnActivateUIEvent(gIO);
                this.frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Raises the humidity offset by 1 when rdo1 is checked, and by 0.1 otherwise. For example,
        /// 2.5 becomes 2.6 with rdo1 unchecked. Var.waitFlag is raised first and waitReady must
        /// succeed; the flag is cleared on every exit path, including the early return when the
        /// text does not parse.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtHumidityOffset.Text, out value)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    value++;
                else
                    value = value + 0.1;
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                // A zero result means the write succeeded. The box is then refilled from the
                // module, so it shows the value the module holds and not the locally computed sum.
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.Humidity);
                if (result == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the humidity offset from the module. The text box is changed only when the result
        /// is zero, so a failed read leaves the previous text in place.
        /// </summary>
        private void GetHumidityOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.Humidity);
            if (result == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }
        /// <summary>
        /// Mirrors btnHumidityUp_Click: the value is lowered by 1 with rdo1 checked, otherwise by
        /// 0.1. The same wait-flag protocol applies, and the read-back only happens on success.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtHumidityOffset.Text, out value)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    value--;
                else
                    value = value - 0.1;
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.Humidity);
                if (result == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Raises the temperature offset by 1 with rdo1 checked, otherwise by 0.1, then writes it
        /// for SensorType.Temperature and refreshes the box through GetTemperatureOffset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtTemperatureOffset.Text, out value)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    value++;
                else
                    value = value + 0.1;
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.Temperature);
                if (result == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the temperature offset into txtTemperatureOffset when the call returns zero. On
        /// any other result the box is left as it was.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetTemperatureOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.Temperature);
            if (result == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }
        /// <summary>
        /// Lowers the temperature offset by 1 with rdo1 checked, otherwise by 0.1, and then follows
        /// the same write and refresh steps as the up button.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtTemperatureOffset.Text, out value)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    value--;
                else
                    value = value - 0.1;
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.Temperature);
                if (result == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Writes the sea-level pressure exactly as typed, with no step. Text that does not parse
        /// returns without sending anything. This handler does not use Var.waitFlag. On a zero
        /// result the box is refreshed from the module.
        /// </summary>
        private void btnSetSeaLevelPressure_Click(object sender, EventArgs e)
        {
            short result = 15;
            CmdDebug cmdDebug = new CmdDebug("");
            double  value;
            if (!double.TryParse(txtSeaLevelPressure.Text, out value)) return;
            result = AIProtocol.SetSeaLevelPressure(gIO, ref cmdDebug, value);
            if (result == 0) GetSeaLevelPressure();
        }
        /// <summary>
        /// Reads the sea-level pressure. The initial 15 is only a placeholder, since the call
        /// always assigns result. The box changes only on a zero result, using different Double2Str
        /// arguments from the offset fields.
        /// </summary>
        private void GetSeaLevelPressure()
        {
            short result = 15;
            CmdDebug cmdDebug = new CmdDebug("");
            double value = 0;
            result = AIProtocol.GetSeaLevelPressure(gIO, ref cmdDebug, ref value);
            if (result == 0)
                txtSeaLevelPressure.Text = Utility.Double2Str(value, 4, 2);
        }

        /// <summary>
        /// Asks the module to store the current sea-level pressure in its EEPROM. The pressure must
        /// be set first through btnSetSeaLevelPressure_Click for a new value to be saved.
        /// </summary>
        private void btnSaveSeaLevelEEP_Click(object sender, EventArgs e)
        {
            short result = 15;
            CmdDebug cmdDebug = new CmdDebug("");
            result = AIProtocol.SaveSeaLevelPressureToEEP(gIO, ref cmdDebug);
        }

        /// <summary>
        /// Serves both accumulated-rain buttons. A Tag of "0" means up, and any other tag means
        /// down. The step is 1 with rdo1 checked, otherwise 10; for example, 5 becomes -5 on the
        /// down button with rdo1 unchecked. The sender must be a Button with a non-null Tag, or the
        /// cast or ToString throws.
        /// </summary>
        private void Set_AccuRainOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtAccuRainOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked == true)
                        value++;
                    else
                        value = value + 10.0;
                }
                else
                {
                    if (rdo1.Checked == true)
                        value = value + ((-1.0) * 1.0);
                    else
                        value = value + ((-1.0) * 10.0);
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetAccuRainOffset");
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.RainAmount);
                if (result == 0)
                {
                    GetAccuRainOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the accumulated-rain offset into txtAccuRainOffset. The NH3 handlers also parse
        /// this same box.
        /// </summary>
        private void GetAccuRainOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetAccuRainOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.RainAmount);
            if (result == 0)
            {
                txtAccuRainOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }
        /// <summary>
        /// Serves both rain-intensity buttons with the same Tag and step rules as
        /// Set_AccuRainOffset. The value is written under SensorType.RainInsensity and read back on
        /// success. The box is shared with the CO2 handlers.
        /// </summary>
        private void Set_RainIntensityOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtRainOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked == true)
                        value++;
                    else
                        value = value + 10.0;
                }
                else
                {
                    if (rdo1.Checked == true)
                        value = value + ((-1.0) * 1.0);
                    else
                        value = value + ((-1.0) * 10.0);
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("RainInsensity");
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.RainInsensity);
                if (result == 0)
                {
                    GetRainIntensityOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the rain-intensity offset into txtRainOffset when the result is zero.
        /// </summary>
        private void GetRainIntensityOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.RainInsensity);
            if (result == 0)
            {
                txtRainOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }
        /// <summary>
        /// Serves both altitude buttons: Tag "0" raises the value and any other tag lowers it, by 1
        /// with rdo1 checked or by 10 otherwise. The written value is read back into txtAltiOffset
        /// on success.
        /// </summary>
        private void Set_AltitudeOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtAltiOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked == true)
                        value++;
                    else
                        value = value + 10.0;
                }
                else
                {
                    if (rdo1.Checked == true)
                        value = value + ((-1.0) * 1.0);
                    else
                        value = value + ((-1.0) * 10.0);
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetAltitudeOffset");
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.Altitude);
                if (result == 0)
                {
                    GetAltitudeOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the altitude offset into txtAltiOffset when the result is zero.
        /// </summary>
        private void GetAltitudeOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.Altitude);
            if (result == 0)
            {
                txtAltiOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }
        /// <summary>
        /// Serves both lux buttons with the same Tag and step rules: ±1 with rdo1 checked, ±10
        /// otherwise. A successful write is followed by GetLuxOffset.
        /// </summary>
        private void Set_LuxOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtLuxOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked == true)
                        value++;
                    else
                        value = value + 10.0 ;
                }
                else
                {
                    if (rdo1.Checked == true)
                        value = value + ((-1.0) * 1.0);
                    else
                        value = value + ((-1.0) * 10.0);
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.Lux);
                if (result == 0)
                {
                    GetLuxOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the lux offset into txtLuxOffset when the result is zero.
        /// </summary>
        private void GetLuxOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.Lux);
            if (result == 0)
            {
                txtLuxOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Serves both ATM buttons with the same Tag and ±1 or ±10 rules. The box is also used by
        /// the CO handlers, so whichever read ran last decides what it shows.
        /// </summary>
        private void SetATMOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtATMOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked == true)
                        value++;
                    else
                        value = value + 10.0;
                }
                else
                {
                    if (rdo1.Checked == true)
                        value = value + ((-1.0) * 1.0);
                    else
                        value = value + ((-1.0) * 10.0);
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.ATM);
                if (result == 0)
                {
                    GetATMOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the ATM offset into txtATMOffset when the result is zero.
        /// </summary>
        private void GetATMOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetATMOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.ATM);
            if (result == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Raises the NH3 offset by 1 with rdo1 checked, otherwise by 10, starting from the value
        /// in txtAccuRainOffset. Nothing is sent unless uiCtrl.ID contains "DLW1243". The wait flag
        /// is still cleared at the end in every case.
        /// </summary>
        private void btnNH3Up_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtAccuRainOffset.Text, out value)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    value++;
                else
                    value = value + 10.0;
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetNH3Offset"); ;
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.NH3);
                    if (result == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Lowers the NH3 offset by 1 or 10, starting from txtAccuRainOffset, and writes it only
        /// for DLW1243 modules. Success is followed by GetNH3Offset.
        /// </summary>
        private void btnNH3Down_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtAccuRainOffset.Text, out value)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    value--;
                else
                    value = value - 10.0;
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetNH3Offset"); ;
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.NH3);
                    if (result == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Steps the CO offset held in txtATMOffset. The step is chosen by rdo10, the reverse of
        /// the rdo1 handlers: 10 when rdo10 is checked, otherwise 1. With the default from Load,
        /// the step is 10. Tag "0" adds and any other tag subtracts.
        /// </summary>
        private void SetCOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtATMOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked == true)
                        value = value + 10.0;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked == true)
                        value = value - 10.0;
                    else
                        value--;
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetCOOffset"); ;
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.CO);
                if (result == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Steps the CO2 offset held in txtRainOffset with the rdo10 rule: ±10 when checked, ±1
        /// otherwise. The value is written under SensorType.CO2 and read back on success.
        /// </summary>
        private void SetCO2Offset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtRainOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked == true)
                        value = value + 10.0;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked == true)
                        value = value - 10.0;
                    else
                        value--;
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetCO2Offset"); ;
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.CO2);
                if (result == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Serves both wind-speed buttons: Tag "0" adds and other tags subtract, by 10 when rdo10
        /// is checked or by 1 otherwise. The value is written under SensorType.WinSpeed.
        /// </summary>
        private void SetWindSpeedOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtWindSpOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked == true)
                        value = value + 10.0;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked == true)
                        value = value - 10.0;
                    else
                        value--;
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset"); ;
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.WinSpeed);
                if (result == 0)
                {
                    GetWindSpeedOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the wind-speed offset into txtWindSpOffset when the result is zero.
        /// </summary>
        private void GetWindSpeedOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetWindSpeedOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.WinSpeed);
            if (result == 0)
            {
                txtWindSpOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Serves both wind-direction buttons with the rdo10 step rule. The value is written under
        /// SensorType.WinDirect and refreshed through GetWindDirectOffset on success.
        /// </summary>
        private void SetWindDirectOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double value;
                if (!double.TryParse(txtWindDirOffset.Text, out value)) { Var.waitFlag = false; return; }
                String tag = ((System.Windows.Forms.Button)sender).Tag.ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked == true)
                        value = value + 10.0;
                    else
                        value++;
                }
                else
                {
                    if (rdo10.Checked == true)
                        value = value - 10.0;
                    else
                        value--;
                }
                short result = 0;
                CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset"); ;
                result = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, (double)value, SensorType.WinDirect);
                if (result == 0)
                {
                    GetWindDirectOffset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the wind-direction offset into txtWindDirOffset when the result is zero.
        /// </summary>
        private void GetWindDirectOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetWindDirectOffset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.WinDirect);
            if (result == 0)
            {
                txtWindDirOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Reads the CO offset into the shared txtATMOffset box. It formats with a last Double2Str
        /// argument of 0, where the ATM read uses 2.
        /// </summary>
        private void GetCOOffset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.CO);
            if (result == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(value, 3, 0);
            }
        }

        /// <summary>
        /// Reads the CO2 offset into the shared txtRainOffset box, with the same Double2Str
        /// arguments as the CO read.
        /// </summary>
        private void GetCO2Offset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.CO2);
            if (result == 0)
            {
                txtRainOffset.Text = Utility.Double2Str(value, 3, 0);
            }
        }

        /// <summary>
        /// Reads the NH3 offset into the shared txtAccuRainOffset box when the result is zero.
        /// </summary>
        private void GetNH3Offset()
        {
            short result = 0;
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetNH3Offset");
            result = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref value, SensorType.NH3);
            if (result == 0)
            {
                txtAccuRainOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }


        /// <summary>
        /// Reloads everything the form shows from the module. It is called from Load and is public
        /// so it can be used again later. Each Get method fills its own controls only on success,
        /// so one failed read does not stop the others.
        /// </summary>
        public void UIRefresh()
        {
            // For remote use the title is rebuilt here as well, so a new firmware value shows up
            // after a refresh.
            if (this.gIO.isRemote == true)
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] " + "[Offline Configuration]";
            // GetConfig is skipped when useProtocol is 2, so LoadConfig then works from whatever
            // gIO, useTT and useFF already hold.
            if (this.gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref this.gIO, ref this.useTT, ref this.useFF);
            }
            // load configuration data
            LoadConfig(gIO);
            GetSeaLevelPressure();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetWindSpeedOffset();
            GetWindDirectOffset();
            // The ATM, rain, lux, altitude and PM offsets are read only when the model ID contains
            // "DLW1120". The other models keep whatever those boxes already show.
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                GetATMOffset();
                GetRainIntensityOffset();
                GetAccuRainOffset();
                GetLuxOffset();
                GetAltitudeOffset();
                GetPMOffset(SensorType.PM1);
                GetPMOffset(SensorType.PM25);
                GetPMOffset(SensorType.PM10);
            }
            // The power-on and safe values, the WDT settings and the alarm settings are read after
            // the offsets. The summary is then updated last, so it reflects all of them.
            GetPowerOnSafeConfig();
            wdt.GetWDTConfig();
            GetAlarmConfig();

            // update status
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Writes one DO channel when its checkbox changes. The write happens only after the first
        /// activation, while panelDO is enabled and the DO mode radio is selected. The checkbox Tag
        /// gives the channel index, which must be within the four checkboxes and doBit.
        /// </summary>
        private void WriteDOBit(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady() == true)
                {
                    CheckBox[] chkDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
                    if (panelDO.Enabled)
                    {
                        if (rdo_DO.Checked == true)
                        {
                            short doType = Convert.ToInt16(((CheckBox)sender).Tag.ToString());
                            short outErrCode = 0;
                            CmdDebug cmdDebug = new CmdDebug("");
                            cmdDebug = new CmdDebug("AI_DOOutput");
                            short outData = 0;
                            // First the clicked channel's bit is updated, then all uiCtrl.DOCh
                            // bits are packed into outData. For example, doBit {1,0,1,0} gives 1 +
                            // 4 = 5. uiCtrl.DOCh must not exceed the four checkboxes.
                            if (chkDO[doType].Checked)
                                doBit[doType] = 1;
                            else
                                doBit[doType] = 0;
                            for (int x = 0; x < uiCtrl.DOCh; x++)
                                outData += (short)(doBit[x] << x);
                            // With useProtocol above 0, only the clicked channel and its bit are
                            // sent. Otherwise the whole mask is sent with -1 as the channel. In
                            // offline mode the mask is also kept in OffLineDO.
                            if (gIO.useProtocol > 0)
                                outErrCode = AIProtocol.SetAI_DOOutput(this.gIO, ref cmdDebug, doType, (short)doBit[doType]);
                            else
                            {
                                outErrCode = AIProtocol.SetAI_DOOutput(this.gIO, ref cmdDebug, -1, outData);
                            }
                            if (this.gIO.isOffline)
                                OffLineDO = (uint)outData;
                        }
                    }
                }
                // The wait flag is cleared even when the panel or mode checks skipped the write.
                // It is only set and cleared while activated is true.
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Copies the checked state of the first uiCtrl.DOCh checkboxes into both doBit and
        /// powerOnBit. safeBit is left untouched, and both masks are then written together.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int x = 0;
            CheckBox[] chkDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                for (x = 0; x < uiCtrl.DOCh; x++)
                {
                    if (chkDO[x].Checked)
                    {
                        doBit[x] = 1;
                    }
                    else
                    {
                        doBit[x] = 0;
                    }
                    powerOnBit[x] = doBit[x];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Copies the checkbox states into doBit and safeBit, then writes both masks. The power-on
        /// bits keep their last values, so only the safe value changes.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int x = 0;
            CheckBox[] chkDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                for (x = 0; x < uiCtrl.DOCh; x++)
                {
                    if (chkDO[x].Checked)
                    {
                        doBit[x] = 1;
                    }
                    else
                    {
                        doBit[x] = 0;
                    }
                    safeBit[x] = doBit[x];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Packs powerOnBit and safeBit into 16-bit masks with bit x for channel x. For example,
        /// powerOnBit {1,1,0,0} gives 3. Both masks go to the module in one call. On a zero result
        /// they are cached and read back, which also redraws the checkboxes. The result code is
        /// returned in every case.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short result = 0;
            CmdDebug cmdDebug = new CmdDebug("SetPower_Safe_AI");
            UInt16 powerOnMask = 0, safeMask = 0;
            for (int x = 0; x < uiCtrl.DOCh; x++)
                powerOnMask += (UInt16)((int)powerOnBit[x] << x);
            for (int x = 0; x < uiCtrl.DOCh; x++)
                safeMask += (UInt16)((int)safeBit[x] << x);
            result = AIProtocol.SetPower_Safe_AI(this.gIO, ref cmdDebug, powerOnMask, safeMask);
            if (result == 0)
            {
                this.powerONValue = powerOnMask;
                this.safeValue = safeMask;
                GetPowerOnSafeConfig();
            }
            return result;
        }
        /// <summary>
        /// Reads the power-on and safe masks. A non-zero result returns at once and changes
        /// nothing.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            CheckBox[] chkDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            short result = 0;
            UInt16 powerOnValue = 0, safeValue1 = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPower_Safe_AI");
            result = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDebug, ref powerOnValue, ref safeValue1);
            if (result != 0)
                return result;
            // These fields and the bit arrays are assigned only when the read succeeded. The
            // checkboxes below are then redrawn from these values.
            this.powerONValue = powerOnValue;
            this.safeValue = safeValue1;
            // Unpacks each mask into its bit array over gIO.module.doCh channels. The redraw loop
            // below uses uiCtrl.DOCh instead.
            Protocol.toBinary(powerOnValue, this.gIO.module.doCh, powerOnBit);
            Protocol.toBinary(safeValue1, this.gIO.module.doCh, safeBit);
            // The checkboxes show the power-on bits when rdo_PO is selected and the safe bits when
            // rdo_SA is selected. With neither selected they are left unchanged.
            for (int x = 0; x < uiCtrl.DOCh; x++)
            {
                if (this.rdo_PO.Checked)
                {
                    if (this.powerOnBit[x] == 1)
                        chkDO[x].Checked = true;
                    else
                        chkDO[x].Checked = false;
                }
                else if (this.rdo_SA.Checked)
                {
                    if (this.safeBit[x] == 1)
                        chkDO[x].Checked = true;
                    else
                        chkDO[x].Checked = false;
                }
            }
            return result;
        }
    }
}
