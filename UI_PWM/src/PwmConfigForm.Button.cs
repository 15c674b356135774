/*
 * Writes the PWM settings typed into the form to the device. One handler sends a single channel's
 * row, chosen by the clicked button's Tag. The other sends channel 0's row to every channel. Both
 * send period, duty, pulse count and sync-channel writes through DIOProtocol on IoDevice, each
 * labelled by a CmdDebug named after the command and channel. They then call GetPWMConfig so the
 * row shows what the device now holds, and they keep Var.waitFlag set for the whole exchange.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class PwmConfigForm : Form
    {
        /// <summary>
        /// Handler for a per-channel write button. The button's Tag must parse as a short from 0 to
        /// 31, because it indexes the 32-entry control arrays below; Tag "5" reads txtPeriod5,
        /// txtDuty5 and so on and labels the commands "SetPWMPeriod_5" and the like.
        /// </summary>
        private void ConfigPWMSettings(object sender, EventArgs e)
        {
            // These five arrays map a channel number to its row of controls, so index i must hold
            // the controls for device channel i.
            TextBox[] period = new TextBox[32] {
                txtPeriod0,
                txtPeriod1,
                txtPeriod2,
                txtPeriod3,
                txtPeriod4,
                txtPeriod5,
                txtPeriod6,
                txtPeriod7,
                txtPeriod8,
                txtPeriod9,
                txtPeriod10,
                txtPeriod11,
                txtPeriod12,
                txtPeriod13,
                txtPeriod14,
                txtPeriod15,
                txtPeriod16,
                txtPeriod17,
                txtPeriod18,
                txtPeriod19,
                txtPeriod20,
                txtPeriod21,
                txtPeriod22,
                txtPeriod23,
                txtPeriod24,
                txtPeriod25,
                txtPeriod26,
                txtPeriod27,
                txtPeriod28,
                txtPeriod29,
                txtPeriod30,
                txtPeriod31
            
            };
            TextBox[] duty= new TextBox[32]{
                txtDuty0,
                txtDuty1,
                txtDuty2,
                txtDuty3,
                txtDuty4,
                txtDuty5,
                txtDuty6,
                txtDuty7,
                txtDuty8,
                txtDuty9,
                txtDuty10,
                txtDuty11,
                txtDuty12,
                txtDuty13,
                txtDuty14,
                txtDuty15,
                txtDuty16,
                txtDuty17,
                txtDuty18,
                txtDuty19,
                txtDuty20,
                txtDuty21,
                txtDuty22,
                txtDuty23,
                txtDuty24,
                txtDuty25,
                txtDuty26,
                txtDuty27,
                txtDuty28,
                txtDuty29,
                txtDuty30,
                txtDuty31
            };
            TextBox[] cnt = new TextBox[32]{ 
                txtCnt0,
                txtCnt1,
                txtCnt2,
                txtCnt3,
                txtCnt4,
                txtCnt5,
                txtCnt6,
                txtCnt7,
                txtCnt8,
                txtCnt9,
                txtCnt10,
                txtCnt11,
                txtCnt12,
                txtCnt13,
                txtCnt14,
                txtCnt15,
                txtCnt16,
                txtCnt17,
                txtCnt18,
                txtCnt19,
                txtCnt20,
                txtCnt21,
                txtCnt22,
                txtCnt23,
                txtCnt24,
                txtCnt25,
                txtCnt26,
                txtCnt27,
                txtCnt28,
                txtCnt29,
                txtCnt30,
                txtCnt31
            };
            CheckBox[] syn= new CheckBox[32]{
                ckSync0,
                ckSync1,
                ckSync2,
                ckSync3,
                ckSync4,
                ckSync5,
                ckSync6,
                ckSync7,
                ckSync8,
                ckSync9,
                ckSync10,
                ckSync11,
                ckSync12,
                ckSync13,
                ckSync14,
                ckSync15,
                ckSync16,
                ckSync17,
                ckSync18,
                ckSync19,
                ckSync20,
                ckSync21,
                ckSync22,
                ckSync23,
                ckSync24,
                ckSync25,
                ckSync26,
                ckSync27,
                ckSync28,
                ckSync29,
                ckSync30,
                ckSync31
            };
            CheckBox []stopSync= new CheckBox[32]{
                stopSyn0,
                stopSyn1,
                stopSyn2,
                stopSyn3,
                stopSyn4,
                stopSyn5,
                stopSyn6,
                stopSyn7,
                stopSyn8,
                stopSyn9,
                stopSyn10,
                stopSyn11,
                stopSyn12,
                stopSyn13,
                stopSyn14,
                stopSyn15,
                stopSyn16,
                stopSyn17,
                stopSyn18,
                stopSyn19,
                stopSyn20,
                stopSyn21,
                stopSyn22,
                stopSyn23,
                stopSyn24,
                stopSyn25,
                stopSyn26,
                stopSyn27,
                stopSyn28,
                stopSyn29,
                stopSyn30,
                stopSyn31
            };
            // activated is false while the form itself is filling controls, so no write is sent
            // then.
            if (activated)
            {
                // The flag is set before waitReady is asked and cleared in the finally block
                // below, so it is cleared even when a parse throws or waitReady returns false.
                Var.waitFlag = true;
                try
                {
                // Nothing is sent unless waitReady returns true.
                if (Var.waitReady())
                {
                    short chIndex = 0;
                    // Throws if Tag is null or not a number; the exception leaves the handler
                    // after the finally block has run.
                    chIndex = short.Parse(((Button)sender).Tag.ToString());
                    short status = 0;
                    CmdDebug act = new CmdDebug("SetPWMPeriod_" + chIndex.ToString());
                    // Convert.ToSingle parses with the current culture and throws FormatException
                    // on text such as an empty box, before anything is sent for this channel.
                    status = DIOProtocol.SetPWMPeriod(IoDevice, ref act, chIndex, System.Convert.ToSingle(period[chIndex].Text));
                    // Only the period write's status gates the rest: if the device rejects the
                    // period, no other setting for this channel is sent and the row is not
                    // refreshed.
                    if (status == 0)
                    {
                        act = new CmdDebug("SetPWMDuty_" + chIndex.ToString());
                        status = DIOProtocol.SetPWMDuty(IoDevice, ref act, chIndex, Utility.Str2Float(duty[chIndex].Text));
                        act = new CmdDebug("SetPWMPulseCount_" + chIndex.ToString());
                        // status is overwritten by each later write, so the duty and pulse-count
                        // results do not stop the sync write that follows.
                        status = DIOProtocol.SetPWMPulseCount(IoDevice, ref act, chIndex, System.Convert.ToInt32(cnt[chIndex].Text));
                        short synChannel, syn2Stop;
                        synChannel = 0;
                        // Each checkbox becomes a 0/1 flag; sync checked with stop-sync unchecked
                        // sends synChannel 1 and syn2Stop 0.
                        if (syn[chIndex].Checked) synChannel = 1;
                        else synChannel = 0;
                        if (stopSync[chIndex].Checked) syn2Stop = 1;
                        else syn2Stop = 0;
                        act = new CmdDebug("SetPWMSynChannel_" + chIndex.ToString());
                        status = DIOProtocol.SetPWMSynChannel(IoDevice, ref act, chIndex, synChannel, syn2Stop);
                        // Reads the channel back so the boxes show the device's values in its own
                        // format; a period typed as 5.5 comes back as 005.50.
                        GetPWMConfig(chIndex);
                    }
                }
                }
                finally
                {
                    Var.waitFlag = false;
                }
            }
        }

        /// <summary>
        /// Copies channel 0's row to channels 0 through uiCtrl.PWMCh - 1, one channel at a time,
        /// using the same write sequence as ConfigPWMSettings.
        /// </summary>
        private void btnAsCh0_Click(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                try
                {
                if (Var.waitReady())
                {
                    for (short chIndex = 0; chIndex < uiCtrl.PWMCh; chIndex++)
                    {
                        short status = 0;
                        CmdDebug act = new CmdDebug("SetPWMPeriod_" + chIndex.ToString());
                        // The channel 0 controls are read again on each pass. Once channel 0 is
                        // written, GetPWMConfig(0) rewrites them with the values read back, so
                        // channels 1 and up receive channel 0's read-back text rather than the
                        // text as typed.
                        status = DIOProtocol.SetPWMPeriod(IoDevice, ref act, chIndex, System.Convert.ToSingle(txtPeriod0.Text));
                        // A channel whose period write fails is skipped, and the loop goes on to
                        // the next channel.
                        if (status == 0)
                        {
                            act = new CmdDebug("SetPWMDuty_" + chIndex.ToString());
                            status = DIOProtocol.SetPWMDuty(IoDevice, ref act, chIndex, Utility.Str2Float(txtDuty0.Text));
                            act = new CmdDebug("SetPWMPulseCount_" + chIndex.ToString());
                            status = DIOProtocol.SetPWMPulseCount(IoDevice, ref act, chIndex, System.Convert.ToInt32(txtCnt0.Text));
                            short synChannel, syn2Stop;
                            synChannel = 0;
                            if (ckSync0.Checked) synChannel = 1;
                            else synChannel = 0;
                            if (stopSyn0.Checked) syn2Stop = 1;
                            else syn2Stop = 0;
                            act = new CmdDebug("SetPWMSynChannel_" + chIndex.ToString());
                            status = DIOProtocol.SetPWMSynChannel(IoDevice, ref act, chIndex, synChannel, syn2Stop);
                            GetPWMConfig(chIndex);
                        }
                    }
                }
                }
                finally
                {
                    Var.waitFlag = false;
                }
            }
        }//end btnAsCh0_Click
    }
}//end namespace
