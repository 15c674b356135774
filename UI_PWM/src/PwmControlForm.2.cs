/*
 * Gathers the numbered per-channel PWM controls into arrays and lays them out as rows, then adds a
 * module configuration panel and a watchdog panel to the form's tabs. The handlers read channel
 * checkboxes into bit arrays, pack those into one unsigned mask and send it to the module through
 * DIOProtocol. Each handler holds the shared Var.waitFlag and calls Var.waitReady before it talks
 * to the device, and clears the flag when done. The two Get methods read power-on and safe values
 * back from the module into both the checkboxes and the bit arrays, so the UI and the stored bits
 * agree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IOModule;
using Repository;


using ConfigCtrl = LANNOTRA.ConfigCtrl;
using WDTCtrl = LANNOTRA.WDTCtrl;
namespace LANNOTRA
{
    /// <summary>
    /// Summary description for PwmControlForm.
    /// </summary>
    public partial class PwmControlForm : System.Windows.Forms.Form
    {

        #region Groups
        /// <summary>
        /// Builds the channel arrays that other handlers index by channel number, then sets each
        /// control's position. Every array holds 32 controls and the loops run to PWMCh, so PWMCh
        /// must not exceed 32 or indexing throws.
        /// </summary>
        private void InitUI()
        {
         // group lbCh
            this.lbCh = new System.Windows.Forms.Label[32] {lbPCh0,lbPCh1,lbPCh2,lbPCh3,lbPCh4,lbPCh5,lbPCh6,lbPCh7,lbPCh8,lbPCh9,lbPCh10,lbPCh11,lbPCh12,lbPCh13,lbPCh14,lbPCh15,lbPCh16,lbPCh17,lbPCh18,lbPCh19,lbPCh20,lbPCh21,lbPCh22,lbPCh23,lbPCh24,lbPCh25,lbPCh26,lbPCh27,lbPCh28,lbPCh29,lbPCh30,lbPCh31};
            // group txtPWMPeriod
            this.txtPWMPeriod = new System.Windows.Forms.TextBox[32] {txtPeriod0,txtPeriod1,txtPeriod2,txtPeriod3,txtPeriod4,txtPeriod5,txtPeriod6,txtPeriod7,txtPeriod8,txtPeriod9,txtPeriod10,txtPeriod11,txtPeriod12,txtPeriod13,txtPeriod14,txtPeriod15,txtPeriod16,txtPeriod17,txtPeriod18,txtPeriod19,txtPeriod20,txtPeriod21,txtPeriod22,txtPeriod23,txtPeriod24,txtPeriod25,txtPeriod26,txtPeriod27,txtPeriod28,txtPeriod29,txtPeriod30,txtPeriod31};
            // group txtPWMDuty
            this.txtPWMDuty = new System.Windows.Forms.TextBox[32] {txtDuty0,txtDuty1,txtDuty2,txtDuty3,txtDuty4,txtDuty5,txtDuty6,txtDuty7,txtDuty8,txtDuty9,txtDuty10,txtDuty11,txtDuty12,txtDuty13,txtDuty14,txtDuty15,txtDuty16,txtDuty17,txtDuty18,txtDuty19,txtDuty20,txtDuty21,txtDuty22,txtDuty23,txtDuty24,txtDuty25,txtDuty26,txtDuty27,txtDuty28,txtDuty29,txtDuty30,txtDuty31};

            // group txtPWMPulseCnt
            this.txtPWMPulseCnt = new System.Windows.Forms.TextBox[32] {txtCnt0,txtCnt1,txtCnt2,txtCnt3,txtCnt4,txtCnt5,txtCnt6,txtCnt7,txtCnt8,txtCnt9,txtCnt10,txtCnt11,txtCnt12,txtCnt13,txtCnt14,txtCnt15,txtCnt16,txtCnt17,txtCnt18,txtCnt19,txtCnt20,txtCnt21,txtCnt22,txtCnt23,txtCnt24,txtCnt25,txtCnt26,txtCnt27,txtCnt28,txtCnt29,txtCnt30,txtCnt31};

            // group lbPulseMode
            this.lbPulseMode = new System.Windows.Forms.Label[32] { lbPulseMode0, lbPulseMode1,lbPulseMode2,lbPulseMode3,lbPulseMode4,lbPulseMode5,lbPulseMode6,lbPulseMode7,lbPulseMode8,lbPulseMode9,lbPulseMode10,lbPulseMode11,lbPulseMode12,lbPulseMode13,lbPulseMode14,lbPulseMode15,lbPulseMode16,lbPulseMode17,lbPulseMode18,lbPulseMode19,lbPulseMode20,lbPulseMode21,lbPulseMode22,lbPulseMode23,lbPulseMode24,lbPulseMode25,lbPulseMode26,lbPulseMode27,lbPulseMode28,lbPulseMode29,lbPulseMode30,lbPulseMode31 };

            // group ckSyncStart
            this.ckSyncStart = new System.Windows.Forms.CheckBox[32] {ckSync0,ckSync1,ckSync2,ckSync3,ckSync4,ckSync5,ckSync6,ckSync7,ckSync8,ckSync9,ckSync10,ckSync11,ckSync12,ckSync13,ckSync14,ckSync15,ckSync16,ckSync17,ckSync18,ckSync19,ckSync20,ckSync21,ckSync22,ckSync23,ckSync24,ckSync25,ckSync26,ckSync27,ckSync28,ckSync29,ckSync30,ckSync31};

            // group ckSyncStop
            this.ckSyncStop = new System.Windows.Forms.CheckBox[32] {stopSyn0,stopSyn1,stopSyn2,stopSyn3,stopSyn4,stopSyn5,stopSyn6,stopSyn7,stopSyn8,stopSyn9,stopSyn10,stopSyn11,stopSyn12,stopSyn13,stopSyn14,stopSyn15,stopSyn16,stopSyn17,stopSyn18,stopSyn19,stopSyn20,stopSyn21,stopSyn22,stopSyn23,stopSyn24,stopSyn25,stopSyn26,stopSyn27,stopSyn28,stopSyn29,stopSyn30,stopSyn31};

            // group btnPWM
            System.Windows.Forms.Button[] btnPWM = new System.Windows.Forms.Button[32] {btnPWM0,btnPWM1,btnPWM2,btnPWM3,btnPWM4,btnPWM5,btnPWM6,btnPWM7,btnPWM8,btnPWM9,btnPWM10,btnPWM11,btnPWM12,btnPWM13,btnPWM14,btnPWM15,btnPWM16,btnPWM17,btnPWM18,btnPWM19,btnPWM20,btnPWM21,btnPWM22,btnPWM23,btnPWM24,btnPWM25,btnPWM26,btnPWM27,btnPWM28,btnPWM29,btnPWM30,btnPWM31};

            // group ckEnPWM
            System.Windows.Forms.CheckBox[] ckEnPWM = new System.Windows.Forms.CheckBox[32] {ckEnPWM0,ckEnPWM1,ckEnPWM2,ckEnPWM3,ckEnPWM4,ckEnPWM5,ckEnPWM6,ckEnPWM7,ckEnPWM8,ckEnPWM9,ckEnPWM10,ckEnPWM11,ckEnPWM12,ckEnPWM13,ckEnPWM14,ckEnPWM15,ckEnPWM16,ckEnPWM17,ckEnPWM18,ckEnPWM19,ckEnPWM20,ckEnPWM21,ckEnPWM22,ckEnPWM23,ckEnPWM24,ckEnPWM25,ckEnPWM26,ckEnPWM27,ckEnPWM28,ckEnPWM29,ckEnPWM30,ckEnPWM31};

            // group lbPWMStatus
            this.lbPWMStatus = new System.Windows.Forms.Label[32] { pwm0, pwm1,pwm2,pwm3,pwm4,pwm5,pwm6,pwm7,pwm8,pwm9,pwm10,pwm11,pwm12,pwm13,pwm14,pwm15,pwm16,pwm17,pwm18,pwm19,pwm20,pwm21,pwm22,pwm23,pwm24,pwm25,pwm26,pwm27,pwm28,pwm29,pwm30,pwm31 };

            // group txtPWMRemainCnt
            this.txtPWMRemainCnt = new System.Windows.Forms.TextBox[32] { txtRemainCnt0, txtRemainCnt1,txtRemainCnt2,txtRemainCnt3,txtRemainCnt4,txtRemainCnt5,txtRemainCnt6,txtRemainCnt7,txtRemainCnt8,txtRemainCnt9,txtRemainCnt10,txtRemainCnt11,txtRemainCnt12,txtRemainCnt13,txtRemainCnt14,txtRemainCnt15,txtRemainCnt16,txtRemainCnt17,txtRemainCnt18,txtRemainCnt19,txtRemainCnt20,txtRemainCnt21,txtRemainCnt22,txtRemainCnt23,txtRemainCnt24,txtRemainCnt25,txtRemainCnt26,txtRemainCnt27,txtRemainCnt28,txtRemainCnt29,txtRemainCnt30,txtRemainCnt31 };


            // Row height in pixels; each channel row sits gap pixels below the one before it,
            // starting at y = 32.
            int gap = 26;
            // First half of the channels, rows 0 to PWMCh/2 - 1. With PWMCh = 32, channel 0 is at
            // y = 32 and channel 15 at y = 32 + 15 * 26 = 422.
            for (int i = 0; i < PWMCh / 2; ++i)
            {
                // The x values 10 to 780 are fixed column offsets, the same for every row, so each
                // column lines up down the form.
                this.lbCh[i].Location = new System.Drawing.Point(10, 32 + (i * gap));
                this.txtPWMPeriod[i].Location = new System.Drawing.Point(60, 32 + (i * gap));
                this.txtPWMDuty[i].Location = new System.Drawing.Point(162, 32 + (i * gap));
                this.txtPWMPulseCnt[i].Location = new System.Drawing.Point(220, 32 + (i * gap));
                this.lbPulseMode[i].Location = new System.Drawing.Point(286, 32 + (i * gap));
                this.ckSyncStart[i].Location = new System.Drawing.Point(400, 32 + (i * gap));
                this.ckSyncStop[i].Location = new System.Drawing.Point(458, 32 + (i * gap));
                btnPWM[i].Location = new System.Drawing.Point(510, 32 + (i * gap));
                ckEnPWM[i].Location = new System.Drawing.Point(615, 32 + (i * gap));
                this.lbPWMStatus[i].Location = new System.Drawing.Point(680, 32 + (i * gap));
                this.txtPWMRemainCnt[i].Location = new System.Drawing.Point(780, 32 + (i * gap));

            }
            // Second half of the channels uses the same columns, and the row index restarts at
            // zero by subtracting PWMCh/2. With PWMCh = 32, channel 16 gets y = 32 like channel 0,
            // and channel 31 gets y = 422. For an odd PWMCh the integer division puts the middle
            // channel in this loop.
            for (int i = PWMCh / 2; i < PWMCh; ++i)
            {
                // btnPWM and ckEnPWM are local arrays and are only used here for placement; the
                // other arrays are fields kept for later use.
                this.lbCh[i].Location = new System.Drawing.Point(10, 32 + ((i - PWMCh / 2) * gap));
                this.txtPWMPeriod[i].Location = new System.Drawing.Point(60, 32 + ((i - PWMCh / 2) * gap));
                this.txtPWMDuty[i].Location = new System.Drawing.Point(162, 32 + ((i - PWMCh / 2) * gap));
                this.txtPWMPulseCnt[i].Location = new System.Drawing.Point(220, 32 + ((i - PWMCh / 2) * gap));
                this.lbPulseMode[i].Location = new System.Drawing.Point(286, 32 + ((i - PWMCh / 2) * gap));
                this.ckSyncStart[i].Location = new System.Drawing.Point(400, 32 + ((i - PWMCh / 2) * gap));
                this.ckSyncStop[i].Location = new System.Drawing.Point(458, 32 + ((i - PWMCh / 2) * gap));
                btnPWM[i].Location = new System.Drawing.Point(510, 32 + ((i - PWMCh / 2) * gap));
                ckEnPWM[i].Location = new System.Drawing.Point(615, 32 + ((i - PWMCh / 2) * gap));
                this.lbPWMStatus[i].Location = new System.Drawing.Point(680, 32 + ((i - PWMCh / 2) * gap));
                this.txtPWMRemainCnt[i].Location = new System.Drawing.Point(780, 32 + ((i - PWMCh / 2) * gap));

            }
        }
        #endregion

        /// <summary>
        /// config module
        /// </summary>
        private void ConfigID()
        {
            int tabIndex = 10;
            try
            {
                string id = gIO.module.ID;
                supportParity = true;
                supportDelay = true;
                supportModbusEngineer = false;
                supportModuleTypeCode = true;
                // The four support flags are set just before this call and passed into the
                // configuration control, so they must be assigned first.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                // GetConfig fills gIO, useTT and useFF through ref parameters, so these fields
                // hold the module settings after this line.
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
                // Tab page 0 holds the configuration panel and tab page 4 the watchdog panel; the
                // tab control must already have at least five pages.
                tabPWM.TabPages[0].Controls.Add(ioConfig);
                hasWDT = true;
                wdt = new WDTCtrl(gIO, OfflineFlag);
                tabPWM.TabPages[4].Controls.Add(wdt);
            }
            catch (Exception ex)
            {
                // Any failure in the block, including a missing tab page, skips the remaining
                // steps and is only reported through EventCenter with the exception message.
                EventCenter.Raise(ex.Message, "ConfigID failed ");
            }
        }


        #region Global Variables

        /// <summary>
        /// set the pwm activation of a single pwm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnablePWM(object sender, System.EventArgs e)
        {
            // Ignores checkbox changes until the form is activated, so setting Checked from code
            // before then sends nothing to the module.
            if (this.activated != true)
                return;
            // The flag is raised before waitReady is checked; if the device is not ready it is
            // cleared again and no command is sent.
            Var.waitFlag = true;
            if (Var.waitReady() == false)
            {
                Var.waitFlag = false;
                return;
            }
            // The sender's Tag must hold the channel number as a numeric string; short.Parse
            // throws on anything else.
            short idx = short.Parse(((System.Windows.Forms.CheckBox)sender).Tag.ToString());
            short status = 0;
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
            uint pValue = 0;

            if (cb.Checked == true)
            {
                // Only this channel's bit changes; the other entries keep the start state recorded
                // from earlier clicks.
                pwmStartBit[idx] = 1;
                c_dbg = new CmdDebug("Start_PWM_" + idx.ToString());
            }
            else
            {
                pwmStartBit[idx] = 0;
                c_dbg = new CmdDebug("Stop_PWM_" + idx.ToString());
            }
            // Packs all start bits into one mask with channel i at bit i. With bits 0 and 3 set,
            // pValue = 1 + 8 = 9.
            for (int i = 0; i < PWMCh; ++i)
                pValue = pValue + ((uint)(pwmStartBit[i] << i));
            // The whole mask is sent, so every channel is started or stopped at once to match
            // pwmStartBit, not just the one clicked.
            status = DIOProtocol.SetPWMStart(gIO, ref c_dbg, pValue);

            Var.waitFlag = false;
        }

        /// <summary>
        /// set the pwm power value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPowerON_Click(object sender, System.EventArgs e)
        {
            // Power-on checkboxes gathered here in channel order so index i matches
            // pwmPowerOnBit[i].
            System.Windows.Forms.CheckBox[] ckPowerArray = new System.Windows.Forms.CheckBox[32] { ckPower0, ckPower1, ckPower2, ckPower3, ckPower4, ckPower5, ckPower6, ckPower7, ckPower8, ckPower9, ckPower10, ckPower11, ckPower12, ckPower13, ckPower14, ckPower15, ckPower16, ckPower17, ckPower18, ckPower19, ckPower20, ckPower21, ckPower22, ckPower23, ckPower24, ckPower25, ckPower26, ckPower27, ckPower28, ckPower29, ckPower30, ckPower31 };

            Var.waitFlag = true;

            // If the device is not ready, no bits change and nothing is sent, but the flag is
            // still cleared below.
            if (Var.waitReady() == true)
            {
                for (int i = 0; i < PWMCh; i++)
                {
                    if (ckPowerArray[i].Checked == true)
                        pwmPowerOnBit[i] = 1;
                    else
                        pwmPowerOnBit[i] = 0;
                }

                short status = 0;
                uint pValue = 0;
                // Utility.BitToLong turns the first PWMCh entries of the bit array into one value
                // that is sent as the power-on mask.
                pValue = (uint)(Utility.BitToLong(pwmPowerOnBit, PWMCh));
                c_dbg = new CmdDebug("SetPWMPowerOnValue");
                status = DIOProtocol.SetPWMPowerOnValue(gIO, ref c_dbg, pValue);

                // Reads the value back from the module so the checkboxes and pwmPowerOnBit show
                // what the device now holds.
                GetPowerONStatus();
            }
            // Runs on both paths, so the flag never stays set after this handler returns normally.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Does not raise Var.waitFlag itself; when called from btnPowerON_Click it runs inside
        /// that handler's guarded section.
        /// </summary>
        private void GetPowerONStatus()
        {
            System.Windows.Forms.CheckBox[] ckPowerArray = new System.Windows.Forms.CheckBox[32] { ckPower0, ckPower1, ckPower2, ckPower3, ckPower4, ckPower5, ckPower6, ckPower7, ckPower8, ckPower9, ckPower10, ckPower11, ckPower12, ckPower13, ckPower14, ckPower15, ckPower16, ckPower17, ckPower18, ckPower19, ckPower20, ckPower21, ckPower22, ckPower23, ckPower24, ckPower25, ckPower26, ckPower27, ckPower28, ckPower29, ckPower30, ckPower31 };

            short status = 0;
            uint pValue = 0;
            // One byte per channel that GetPWMPowerOnValue fills; pValue receives the packed form
            // of the same value.
            byte[] pb = new byte[PWMCh];
            c_dbg = new CmdDebug("GetPWMPowerOnValue");
            status = DIOProtocol.GetPWMPowerOnValue(gIO, ref c_dbg, ref pValue, pb);
            for (int i = 0; i < PWMCh; i++)
            {
                // Only a byte equal to 1 counts as on; 0 or any other value clears both the
                // checkbox and the stored bit.
                if (pb[i] == 1)
                {
                    ckPowerArray[i].Checked = true;
                    pwmPowerOnBit[i] = 1;
                }
                else
                {
                    ckPowerArray[i].Checked = false;
                    pwmPowerOnBit[i] = 0;
                }
            }
        }

        /// <summary>
        /// set the pwm safe value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSafe_Click(object sender, System.EventArgs e)
        {
            // Safe-value checkboxes in channel order so index i matches pwmSafeBit[i].
            System.Windows.Forms.CheckBox[] ckSafeArray = new System.Windows.Forms.CheckBox[32] { ckSafe0, ckSafe1, ckSafe2, ckSafe3, ckSafe4, ckSafe5, ckSafe6, ckSafe7, ckSafe8, ckSafe9, ckSafe10, ckSafe11, ckSafe12, ckSafe13, ckSafe14, ckSafe15, ckSafe16, ckSafe17, ckSafe18, ckSafe19, ckSafe20, ckSafe21, ckSafe22, ckSafe23, ckSafe24, ckSafe25, ckSafe26, ckSafe27, ckSafe28, ckSafe29, ckSafe30, ckSafe31 };

            Var.waitFlag = true;

            if (Var.waitReady() == true)
            {
                for (int i = 0; i < PWMCh; i++)
                {
                    if (ckSafeArray[i].Checked == true)
                        pwmSafeBit[i] = 1;
                    else
                        pwmSafeBit[i] = 0;
                }

                uint pValue = 0;
                // Packed the same way as the power-on mask; unlike the power-on handler, nothing
                // is read back after sending.
                pValue = (uint)Utility.BitToLong(pwmSafeBit, PWMCh);
                c_dbg = new CmdDebug("SetPWMSafeValue");
                short status = DIOProtocol.SetPWMSafeValue(gIO, ref c_dbg, pValue);
            }
            // Cleared whether or not the device was ready.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Refreshes the safe-value checkboxes and pwmSafeBit from the module; like
        /// GetPowerONStatus, it takes no wait flag itself.
        /// </summary>
        private void GetSafeStatus()
        {
            System.Windows.Forms.CheckBox[] ckSafeArray = new System.Windows.Forms.CheckBox[32] { ckSafe0, ckSafe1, ckSafe2, ckSafe3, ckSafe4, ckSafe5, ckSafe6, ckSafe7, ckSafe8, ckSafe9, ckSafe10, ckSafe11, ckSafe12, ckSafe13, ckSafe14, ckSafe15, ckSafe16, ckSafe17, ckSafe18, ckSafe19, ckSafe20, ckSafe21, ckSafe22, ckSafe23, ckSafe24, ckSafe25, ckSafe26, ckSafe27, ckSafe28, ckSafe29, ckSafe30, ckSafe31 };

            short status = 0;
            uint pValue = 0;
            byte[] pb = new byte[PWMCh];
            c_dbg = new CmdDebug("GetPWMSafeValue");
            // Fills pb with one byte per channel; PWMCh must not exceed 32 because the checkbox
            // array has 32 entries.
            status = DIOProtocol.GetPWMSafeValue(gIO, ref c_dbg, ref pValue, pb);
            for (int i = 0; i < PWMCh; i++)
            {
                // A byte of 1 marks the channel's safe value as set, and any other value clears
                // it.
                if (pb[i] == 1)
                {
                    ckSafeArray[i].Checked = true;
                    pwmSafeBit[i] = 1;
                }
                else
                {
                    ckSafeArray[i].Checked = false;
                    pwmSafeBit[i] = 0;
                }
            }
        }

        #endregion
    }
}
