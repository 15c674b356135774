/*
 * Builds the PWM form's per-channel controls and sends channel settings to the device. InitUI
 * gathers the 32 designer controls of each kind into arrays indexed by channel, keeps most of them
 * in form fields, and places them in rows. ConfigID adds the configuration and watchdog controls
 * to their tabs. EnablePWM keeps a per-channel start bit and sends the whole start mask each time
 * one channel's box changes. The power-on and safe handlers copy their checkboxes into bit arrays,
 * send the packed value and then read it back, so the boxes end up showing what the device
 * returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class PwmConfigForm : Form
    {
        /// <summary>
        /// Groups each kind of per-channel control into an array whose index is the channel number,
        /// then sets every control's location. Each array has 32 entries, so uiCtrl.PWMCh must not
        /// exceed 32 or the loops index past the end.
        /// </summary>
        private void InitUI()
        {
            // The four local arrays below are only used for placing controls inside this method
            // and are not kept after it returns.
            int i;
            CheckBox[] powerOnBoxes;   //暫存CheckBox陣列
            CheckBox[] safeBoxes;  //暫存CheckBox陣列
            CheckBox[] ckEnablePWMStatus; //暫存CheckBox陣列
            Button[] applyButtons;     //暫存Button陣列

            // Array order defines the channel mapping: entry i must be the channel-i control,
            // because later code looks controls up by channel index.
            Label[] LBch = { //PWM CH0~31
                               lbPCh0, lbPCh1, lbPCh2, lbPCh3, lbPCh4, lbPCh5, lbPCh6, lbPCh7, 
                               lbPCh8, lbPCh9, lbPCh10, lbPCh11, lbPCh12, lbPCh13, lbPCh14, lbPCh15, 
                               lbPCh16, lbPCh17, lbPCh18, lbPCh19, lbPCh20, lbPCh21, lbPCh22, lbPCh23, 
                               lbPCh24, lbPCh25, lbPCh26, lbPCh27, lbPCh28, lbPCh29, lbPCh30, lbPCh31, 
                           };
            // Storing the array in a form field makes it usable by other methods. It must be
            // assigned before the layout loops, which read the fields rather than the locals.
            lbCh = LBch;

            TextBox[] TxtPeriod = { //PWM Period  CH0~31
                               txtPeriod0, txtPeriod1, txtPeriod2, txtPeriod3, txtPeriod4, txtPeriod5, txtPeriod6, txtPeriod7, 
                               txtPeriod8, txtPeriod9, txtPeriod10, txtPeriod11, txtPeriod12, txtPeriod13, txtPeriod14, txtPeriod15, 
                               txtPeriod16, txtPeriod17, txtPeriod18, txtPeriod19, txtPeriod20, txtPeriod21, txtPeriod22, txtPeriod23, 
                               txtPeriod24, txtPeriod25, txtPeriod26, txtPeriod27, txtPeriod28, txtPeriod29, txtPeriod30, txtPeriod31, 
                           };
            txtPWMPeriod = TxtPeriod;

            TextBox[] TxtDuty = { //PWM Duty  CH0~31
                               txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7, 
                               txtDuty8, txtDuty9, txtDuty10, txtDuty11, txtDuty12, txtDuty13, txtDuty14, txtDuty15, 
                               txtDuty16, txtDuty17, txtDuty18, txtDuty19, txtDuty20, txtDuty21, txtDuty22, txtDuty23, 
                               txtDuty24, txtDuty25, txtDuty26, txtDuty27, txtDuty28, txtDuty29, txtDuty30, txtDuty31, 
                           };
            txtPWMDuty = TxtDuty;

            TextBox[] TxtPulseCnt = { //PWM PulseCount  CH0~31
                               txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7, 
                               txtCnt8, txtCnt9, txtCnt10, txtCnt11, txtCnt12, txtCnt13, txtCnt14, txtCnt15, 
                               txtCnt16, txtCnt17, txtCnt18, txtCnt19, txtCnt20, txtCnt21, txtCnt22, txtCnt23, 
                               txtCnt24, txtCnt25, txtCnt26, txtCnt27, txtCnt28, txtCnt29, txtCnt30, txtCnt31, 
                           };
            txtPWMPulseCnt = TxtPulseCnt;

            Label[] LBPulseMode = { //PWM Pulse Mode  CH0~31
                               lbPulseMode0, lbPulseMode1, lbPulseMode2, lbPulseMode3, lbPulseMode4, lbPulseMode5, lbPulseMode6, lbPulseMode7, 
                               lbPulseMode8, lbPulseMode9, lbPulseMode10, lbPulseMode11, lbPulseMode12, lbPulseMode13, lbPulseMode14, lbPulseMode15, 
                               lbPulseMode16, lbPulseMode17, lbPulseMode18, lbPulseMode19, lbPulseMode20, lbPulseMode21, lbPulseMode22, lbPulseMode23, 
                               lbPulseMode24, lbPulseMode25, lbPulseMode26, lbPulseMode27, lbPulseMode28, lbPulseMode29, lbPulseMode30, lbPulseMode31, 
                           };
            lbPulseMode = LBPulseMode;

            CheckBox[] CkSyncStart = { //PWM syncStart  CH0~31
                               ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7, 
                               ckSync8, ckSync9, ckSync10, ckSync11, ckSync12, ckSync13, ckSync14, ckSync15, 
                               ckSync16, ckSync17, ckSync18, ckSync19, ckSync20, ckSync21, ckSync22, ckSync23, 
                               ckSync24, ckSync25, ckSync26, ckSync27, ckSync28, ckSync29, ckSync30, ckSync31, 
                           };
            ckSyncStart = CkSyncStart;

            CheckBox[] CkSyncStop = { //PWM syncStop  CH0~31
                               stopSyn0, stopSyn1, stopSyn2, stopSyn3, stopSyn4, stopSyn5, stopSyn6, stopSyn7, 
                               stopSyn8, stopSyn9, stopSyn10, stopSyn11, stopSyn12, stopSyn13, stopSyn14, stopSyn15, 
                               stopSyn16, stopSyn17, stopSyn18, stopSyn19, stopSyn20, stopSyn21, stopSyn22, stopSyn23, 
                               stopSyn24, stopSyn25, stopSyn26, stopSyn27, stopSyn28, stopSyn29, stopSyn30, stopSyn31, 
                           };
            ckSyncStop = CkSyncStop;

            Button[] BtPWM = {  //PWM Start/Stop  Button  CH0~31
                               btnPWM0, btnPWM1, btnPWM2, btnPWM3, btnPWM4, btnPWM5, btnPWM6, btnPWM7, 
                               btnPWM8, btnPWM9, btnPWM10, btnPWM11, btnPWM12, btnPWM13, btnPWM14, btnPWM15, 
                               btnPWM16, btnPWM17, btnPWM18, btnPWM19, btnPWM20, btnPWM21, btnPWM22, btnPWM23, 
                               btnPWM24, btnPWM25, btnPWM26, btnPWM27, btnPWM28, btnPWM29, btnPWM30, btnPWM31, 
                           };
            // The start/stop buttons are only positioned here and are not kept in a field.
            applyButtons = BtPWM;

            CheckBox[] ckPWMStartStatus = { //PWM Start status  CH0~31
                               ckEnPWM0, ckEnPWM1, ckEnPWM2, ckEnPWM3, ckEnPWM4, ckEnPWM5, ckEnPWM6, ckEnPWM7, 
                               ckEnPWM8, ckEnPWM9, ckEnPWM10, ckEnPWM11, ckEnPWM12, ckEnPWM13, ckEnPWM14, ckEnPWM15, 
                               ckEnPWM16, ckEnPWM17, ckEnPWM18, ckEnPWM19, ckEnPWM20, ckEnPWM21, ckEnPWM22, ckEnPWM23, 
                               ckEnPWM24, ckEnPWM25, ckEnPWM26, ckEnPWM27, ckEnPWM28, ckEnPWM29, ckEnPWM30, ckEnPWM31, 
                           };
            // The start-status checkboxes are likewise only positioned here.
            ckEnablePWMStatus = ckPWMStartStatus;

            Label[] LBpwmStatus = { //PWM status  CH0~31
                               pwm0, pwm1, pwm2, pwm3, pwm4, pwm5, pwm6, pwm7, 
                               pwm8, pwm9, pwm10, pwm11, pwm12, pwm13, pwm14, pwm15, 
                               pwm16, pwm17, pwm18, pwm19, pwm20, pwm21, pwm22, pwm23, 
                               pwm24, pwm25, pwm26, pwm27, pwm28, pwm29, pwm30, pwm31, 
                           };
            lbPWMStatus = LBpwmStatus;

            TextBox[] TxtPWMRemainCnt = { //PWM Remain count   CH0~31
                               txtRemainCnt0, txtRemainCnt1, txtRemainCnt2, txtRemainCnt3, txtRemainCnt4, txtRemainCnt5, txtRemainCnt6, txtRemainCnt7, 
                               txtRemainCnt8, txtRemainCnt9, txtRemainCnt10, txtRemainCnt11, txtRemainCnt12, txtRemainCnt13, txtRemainCnt14, txtRemainCnt15, 
                               txtRemainCnt16, txtRemainCnt17, txtRemainCnt18, txtRemainCnt19, txtRemainCnt20, txtRemainCnt21, txtRemainCnt22, txtRemainCnt23, 
                               txtRemainCnt24, txtRemainCnt25, txtRemainCnt26, txtRemainCnt27, txtRemainCnt28, txtRemainCnt29, txtRemainCnt30, txtRemainCnt31, 
                           };
            txtPWMRemainCnt = TxtPWMRemainCnt;

            CheckBox[] ck_StartupON = { //PWM Startup ON Value  CH0~31
                               ckPower0, ckPower1, ckPower2, ckPower3, ckPower4, ckPower5, ckPower6, ckPower7, 
                               ckPower8, ckPower9, ckPower10, ckPower11, ckPower12, ckPower13, ckPower14, ckPower15, 
                               ckPower16, ckPower17, ckPower18, ckPower19, ckPower20, ckPower21, ckPower22, ckPower23, 
                               ckPower24, ckPower25, ckPower26, ckPower27, ckPower28, ckPower29, ckPower30, ckPower31, 
                           };
            powerOnBoxes = ck_StartupON;

            CheckBox[] ck_Safebit = { //PWM Safe bit   CH0~31
                               ckSafe0, ckSafe1, ckSafe2, ckSafe3, ckSafe4, ckSafe5, ckSafe6, ckSafe7, 
                               ckSafe8, ckSafe9, ckSafe10, ckSafe11, ckSafe12, ckSafe13, ckSafe14, ckSafe15, 
                               ckSafe16, ckSafe17, ckSafe18, ckSafe19, ckSafe20, ckSafe21, ckSafe22, ckSafe23, 
                               ckSafe24, ckSafe25, ckSafe26, ckSafe27, ckSafe28, ckSafe29, ckSafe30, ckSafe31, 
                           };
            safeBoxes = ck_Safebit;

            // Row spacing in pixels. With the top offset of 32, row n sits at y = 32 + 26 * n.
            int yStep = 26;

            // First half of the channels, one row each from the top. With PWMCh = 32, channels 0
            // to 15 fill rows 0 to 15, and channel 15 lands at y = 32 + 15 * 26 = 422.
            for (i = 0; i < uiCtrl.PWMCh / 2; ++i)        //前半數通道的控制項位置
            {
                lbCh[i].Location = new Point(10, 32 + i * yStep);
                txtPWMPeriod[i].Location = new Point(60, 32 + i * yStep);
                txtPWMDuty[i].Location = new Point(162, 32 + i * yStep);
                txtPWMPulseCnt[i].Location = new Point(220, 32 + i * yStep);
                lbPulseMode[i].Location = new Point(300, 32 + i * yStep);
                ckSyncStart[i].Location = new Point(450, 32 + i * yStep);
                ckSyncStop[i].Location = new Point(508, 32 + i * yStep);
                applyButtons[i].Location = new Point(560, 32 + i * yStep);
                ckEnablePWMStatus[i].Location = new Point(675, 32 + i * yStep);
                lbPWMStatus[i].Location = new Point(760, 32 + i * yStep);
                txtPWMRemainCnt[i].Location = new Point(860, 32 + i * yStep);
            }
            // Second half: subtracting PWMCh / 2 makes the rows start again at 0, using the same x
            // columns. With PWMCh = 32, channel 16 gets y = 32 and channel 17 gets y = 58. If
            // PWMCh is odd, this loop takes the one extra channel.
            for (i = uiCtrl.PWMCh / 2; i < uiCtrl.PWMCh; ++i) //後半數通道的控制項位置
            {
                lbCh[i].Location = new Point(10, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                txtPWMPeriod[i].Location = new Point(60, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                txtPWMDuty[i].Location = new Point(162, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                txtPWMPulseCnt[i].Location = new Point(220, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                lbPulseMode[i].Location = new Point(300, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                ckSyncStart[i].Location = new Point(450, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                ckSyncStop[i].Location = new Point(508, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                applyButtons[i].Location = new Point(560, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                ckEnablePWMStatus[i].Location = new Point(675, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                lbPWMStatus[i].Location = new Point(760, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
                txtPWMRemainCnt[i].Location = new Point(860, 32 + (i - uiCtrl.PWMCh / 2) * yStep);
            }


            // Power-on and safe boxes go in a grid of eight per row, placed to the right of their
            // reference labels (lbPWCh0 and lbSACh0).
            for (i = 0; i < uiCtrl.PWMCh; ++i)
            {
                // Column is i % 8 (30 px apart) and row is i / 8 (40 px apart), starting 5 px
                // right of the label. For example, channel 10 goes to column 2, row 1: x = label
                // right edge + 5 + 60, y = label top + 40.
                powerOnBoxes[i].Location = new Point(lbPWCh0.Left + lbPWCh0.Width + 5 + (i % 8) * 30, lbPWCh0.Top + (i / 8) * 40);
                safeBoxes[i].Location = new Point(lbSACh0.Left + lbSACh0.Width + 5 + (i % 8) * 30, lbSACh0.Top + (i / 8) * 40);

            }
        }

        /// <summary>
        /// Creates the configuration and watchdog controls and adds each one to its tab page. Any
        /// exception is passed to EventCenter.Raise, so the form still opens without the failed
        /// control.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                {
                    supportParity = true;
                    supportDelay = true;
                    supportModbusEngineer = false;
                    supportModuleTypeCode = true;
                    // The support flags set just above are passed to the ConfigCtrl constructor,
                    // so they must be set before this line.
                    ioConfig = new ConfigCtrl(IoDevice, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                    // GetConfig can update IoDevice, useTT and useFF through ref. Because WDTCtrl
                    // is created afterwards, it receives the IoDevice value as it is after this
                    // call.
                    ioConfig.GetConfig(ref IoDevice, ref useTT, ref useFF);
                    // Tab page 0 holds the configuration control. The watchdog control goes on
                    // page 4, so the tab control must have at least five pages.
                    tabPWM.TabPages[0].Controls.Add(ioConfig);
                } //ConfigCtrl
                {
                    hasWDT = true;
                    // If an exception occurs anywhere in the configuration block above, this line
                    // is never reached and no watchdog control is added.
                    wdt = new WDTCtrl(IoDevice, OfflineFlag);
                    tabPWM.TabPages[4].Controls.Add(wdt);
                } //WDTCtrl

            }
            #region catch (Exception ex)
            catch (Exception ex)
            {
                // Only the exception message reaches EventCenter; the exception itself is not
                // rethrown.
                EventCenter.Raise(ex.Message, "ConfigID failed ");
            }
            #endregion
        }//CofigID()

        /// <summary>
        /// Handler for a channel's start checkbox. The channel number comes from the checkbox's
        /// Tag. It records that channel's bit in pwmStartBit, then sends one mask covering every
        /// channel, so the other channels are resent with their last recorded state.
        /// </summary>
        private void EnablePWM(Object sender, EventArgs e)
        {
            short ret = 0;
            short ch;
            CmdDebug cmdinfo;
            CheckBox startBox;
            uint APWMStartBit = 0;
            int i;

            // While activated is false, the handler does nothing: pwmStartBit is not changed and
            // no command is sent.
            if (activated)
            {
                // waitFlag is set before waitReady is called and cleared after the block whether
                // or not waitReady returned true.
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    // The Tag must hold a channel number that short.Parse accepts; a missing or
                    // non-numeric Tag throws here.
                    ch = short.Parse(((CheckBox)sender).Tag.ToString());
                    ret = 0;
                    startBox = (CheckBox)sender;
                    APWMStartBit = 0;

                    if (startBox.Checked)
                    {
                        // The checkbox's new Checked state decides both the stored bit and which
                        // command name is passed to CmdDebug.
                        pwmStartBit[ch] = 1;
                        cmdinfo = new CmdDebug("Start_PWM_" + ch);
                    }
                    else
                    {
                        pwmStartBit[ch] = 0;
                        cmdinfo = new CmdDebug("Stop_PWM_" + ch);
                    }

                    // Bit i of the mask is channel i. For example, with only channels 0 and 3
                    // started, the mask is 1 + 8 = 9.
                    for (i = 0; i < uiCtrl.PWMCh; ++i)     //紀錄每個channel 要Start or Stop
                         APWMStartBit += (uint)(pwmStartBit[i] << i);
                    // The return code is kept in ret but is not checked.
                    ret = DIOProtocol.SetPWMStart(IoDevice, ref cmdinfo, APWMStartBit);

                }
                // Runs even when waitReady returned false, so the flag is never left set by this
                // handler.
                Var.waitFlag = false;
            }
        }//EnablePWM

        /// <summary>
        /// Copies every power-on checkbox into pwmPowerOnBit, packs the bits, sends the packed
        /// value, and then reads it back from the device to refresh the boxes.
        /// </summary>
        private void btnPowerON_Click(object sender, EventArgs e)
        {
            // A local array is built here again instead of using a field, so it must list the same
            // controls in the same order as the power-on array in InitUI.
            CheckBox[] ck_power_ON = { //PWM Power_ON ck  CH0~31
                               ckPower0, ckPower1, ckPower2, ckPower3, ckPower4, ckPower5,  ckPower6, ckPower7, 
                               ckPower8, ckPower9, ckPower10, ckPower11, ckPower12, ckPower13, ckPower14, ckPower15, 
                               ckPower16, ckPower17, ckPower18, ckPower19, ckPower20, ckPower21, ckPower22, ckPower23, 
                               ckPower24, ckPower25, ckPower26, ckPower27, ckPower28, ckPower29, ckPower30, ckPower31, 
                           };
            int i;
            short ret = 0;
            uint powerValue = 0;
            CmdDebug Cmdinfo;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Every channel is rewritten from its checkbox, so pwmPowerOnBit matches the boxes
                // exactly before it is packed.
                for (i = 0; i < uiCtrl.PWMCh; ++i)
                {
                    if (ck_power_ON[i].Checked == true)
                        pwmPowerOnBit[i] = 1;
                    else
                        pwmPowerOnBit[i] = 0;
                }

                ret = 0;
                powerValue = 0;

                // Utility.BitToLong packs the first PWMCh entries of pwmPowerOnBit into the single
                // value that is sent.
                powerValue = Utility.BitToLong(pwmPowerOnBit, uiCtrl.PWMCh);
                Cmdinfo = new CmdDebug("SetPWMPowerOnValue");
                ret = DIOProtocol.SetPWMPowerOnValue(IoDevice, ref Cmdinfo, powerValue);
                // The read-back runs inside the same wait block, and it overwrites the checkboxes
                // and pwmPowerOnBit with whatever the device reports.
                this.GetPowerONStatus();
            }
            Var.waitFlag = false;       
        }

        /// <summary>
        /// Reads the power-on value from the device and sets each channel's checkbox and
        /// pwmPowerOnBit from the per-channel bytes returned in powerStatus. It does not set
        /// waitFlag itself; its caller in this file calls it inside its own wait block.
        /// </summary>
        private void GetPowerONStatus()
        {
            CheckBox[] ck_power_ON = { //PWM Power_ON ck  CH0~31
                               ckPower0, ckPower1, ckPower2, ckPower3, ckPower4, ckPower5,  ckPower6, ckPower7, 
                               ckPower8, ckPower9, ckPower10, ckPower11, ckPower12, ckPower13, ckPower14, ckPower15, 
                               ckPower16, ckPower17, ckPower18, ckPower19, ckPower20, ckPower21, ckPower22, ckPower23, 
                               ckPower24, ckPower25, ckPower26, ckPower27, ckPower28, ckPower29, ckPower30, ckPower31, 
                           };
            short ret = 0;
            uint powerValue = 0;
            // A new byte array starts at zero, so any entry the call does not fill reads as 0 and
            // its channel is shown unchecked.
            byte[] powerStatus = new byte[uiCtrl.PWMCh];

            CmdDebug Cmdinfo = new CmdDebug("GetPWMPowerOnValue");
            ret = DIOProtocol.GetPWMPowerOnValue(IoDevice, ref Cmdinfo, ref powerValue, powerStatus);

            for (int i = 0; i < uiCtrl.PWMCh; ++i)
            {
                // Only a byte equal to 1 counts as on; any other value unchecks the box and clears
                // the bit.
                if (powerStatus[i] == 1)
                {
                    ck_power_ON[i].Checked = true;
                    pwmPowerOnBit[i] = 1;
                }
                else
                {
                    ck_power_ON[i].Checked = false;
                    pwmPowerOnBit[i] = 0;
                }
            }
        }//GetPowerONStatus

        /// <summary>
        /// Safe-value counterpart of btnPowerON_Click. It copies the safe checkboxes into
        /// pwmSafeBit, packs and sends them with SetPWMSafeValue, then refreshes the boxes from the
        /// device through GetSafeStatus.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            CheckBox[] ck_safe = { //PWM Safe ck  CH0~31
                               ckSafe0, ckSafe1, ckSafe2, ckSafe3, ckSafe4, ckSafe5,  ckSafe6, ckSafe7, 
                               ckSafe8, ckSafe9, ckSafe10, ckSafe11, ckSafe12, ckSafe13, ckSafe14, ckSafe15, 
                               ckSafe16, ckSafe17, ckSafe18, ckSafe19, ckSafe20, ckSafe21, ckSafe22, ckSafe23, 
                               ckSafe24, ckSafe25, ckSafe26, ckSafe27, ckSafe28, ckSafe29, ckSafe30, ckSafe31, 
                           };
            int i;
            short ret = 0;
            uint safeValue = 0;
            CmdDebug Cmdinfo;
            // The same waitFlag bracket as the other handlers: set before waitReady and cleared
            // afterwards in every case.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.PWMCh; ++i)
                {
                    if (ck_safe[i].Checked == true)
                        pwmSafeBit[i] = 1;
                    else
                        pwmSafeBit[i] = 0;
                }

                safeValue = 0;

                // The bit at index i of pwmSafeBit is packed as channel i's safe bit.
                safeValue = Utility.BitToLong(pwmSafeBit, uiCtrl.PWMCh);
                Cmdinfo = new CmdDebug("SetPWMSafeValue");
                ret = DIOProtocol.SetPWMSafeValue(IoDevice, ref Cmdinfo, safeValue);
                // After the read-back, the checkboxes show the device's reported safe value rather
                // than what the user clicked.
                this.GetSafeStatus();
            }
            Var.waitFlag = false;
        }//PWMSafe

        /// <summary>
        /// Reads the safe value from the device and updates each channel's safe checkbox and
        /// pwmSafeBit from the per-channel bytes returned in gain.
        /// </summary>
        private void GetSafeStatus()
        {
            CheckBox[] ck_safe = { //PWM Safe ck  CH0~31
                               ckSafe0, ckSafe1, ckSafe2, ckSafe3, ckSafe4, ckSafe5,  ckSafe6, ckSafe7, 
                               ckSafe8, ckSafe9, ckSafe10, ckSafe11, ckSafe12, ckSafe13, ckSafe14, ckSafe15, 
                               ckSafe16, ckSafe17, ckSafe18, ckSafe19, ckSafe20, ckSafe21, ckSafe22, ckSafe23, 
                               ckSafe24, ckSafe25, ckSafe26, ckSafe27, ckSafe28, ckSafe29, ckSafe30, ckSafe31, 
                           };
            short ret = 0;
            uint safeValue = 0;
            // Zero-filled on creation, so any channel the call does not fill ends up unchecked.
            byte[] gain = new byte[uiCtrl.PWMCh];

            CmdDebug Cmdinfo = new CmdDebug("GetPWMSafeValue");
            ret = DIOProtocol.GetPWMSafeValue(IoDevice, ref Cmdinfo, ref safeValue, gain);

            for (int i = 0; i < uiCtrl.PWMCh; ++i)
            {
                // As in GetPowerONStatus, only a byte equal to 1 sets the box and the bit; every
                // other value clears them.
                if (gain[i] == 1)
                {
                    ck_safe[i].Checked = true;
                    pwmSafeBit[i] = 1;
                }
                else
                {
                    ck_safe[i].Checked = false;
                    pwmSafeBit[i] = 0;
                }
            }
        }//GetSafeStatus



    } //class PwmConfigForm
} //namespace LANNOTRA
