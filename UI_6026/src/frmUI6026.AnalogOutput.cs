/*
 * Handles a form's analog output channels: it writes the value typed in a channel's text box to
 * the device, reads back current and last outputs, shows and downloads power-on and safe values,
 * and changes each channel's type and slew. Values use one of three data formats taken from the
 * low two bits of gIO.FF. Format 1 is percent and format 2 is a raw hex code; ckAsEngineer
 * converts between engineering units and those forms. WriteAO keeps the offline arrays on every
 * call and realAO/realAOHex only on success. SetPowerOnValue and SetSafeValue send the real
 * arrays, not the text boxes. Handlers that talk to the device raise Var.waitFlag, proceed only if
 * Var.waitReady() is true, then clear the flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// main
    /// </summary>
    public partial class frmUI6026 : Form
    {
        #region write AO
        //-----------Write AO--------
        /// <summary>
        /// 寫入AO
        /// send :FF 01 08 06 02 01 00 00 12 34 56 78 7D       
        /// return:FF 04 08 06 02 01 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoWriteAO(object sender, EventArgs e)
        {

            float aoVal = 0F;
            Int16 aVal = 0;
            Int16 ch = 0;
            Int16 result = 0;

            Int16 TypeVal = 0;
            // Both arrays are indexed by channel number, which is the value stored in the clicked
            // button's Tag.
            TextBox[] AOtxt = new TextBox[16] { txtAO0, txtAO1, txtAO2, txtAO3, txtAO4, txtAO5, txtAO6, txtAO7, txtAO8, txtAO9, txtAO10, txtAO11, txtAO12, txtAO13, txtAO14, txtAO15 };
            ComboBox[] AOmode = new ComboBox[16] { cboAOT0, cboAOT1, cboAOT2, cboAOT3, cboAOT4, cboAOT5, cboAOT6, cboAOT7, cboAOT8, cboAOT9, cboAOT10, cboAOT11, cboAOT12, cboAOT13, cboAOT14, cboAOT15 };
            // The flag is set before waitReady and cleared afterwards whether or not the write
            // ran.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // A Tag that is not a decimal number throws here, before any device call.
                ch = short.Parse(((Button)sender).Tag.ToString());
                // The channel's type code drives the engineering-unit conversions below.
                TypeVal = useChAOTypeCode[ch];

                // Each format fills only one of the two outputs: aoVal for formats 0 and 1, aVal
                // for the hex format. The other is left at zero.
                if (useDataFormat == 0)
                {
                    // With useProtocol below 1, the typed number is sent as is, even when
                    // ckAsEngineer is checked.
                    if (gIO.useProtocol < 1)
                    {
                        aoVal = Utility.Str2Float(AOtxt[ch].Text);
                        aVal = 0x00;
                    }
                    else
                    {
                        if (ckAsEngineer.Checked == true)
                            aoVal = FloatToEngineering(TypeVal, Utility.Str2Float(AOtxt[ch].Text));
                        else
                            aoVal = Utility.Str2Float(AOtxt[ch].Text);
                        aVal = 0x00;
                    }
                }
                else if (useDataFormat == 1)
                {
                    if (ckAsEngineer.Checked == true)
                        aoVal = ToAOPercent(TypeVal, Utility.Str2Float(AOtxt[ch].Text));
                    else
                        aoVal = Utility.Str2Float(AOtxt[ch].Text);
                    aVal = 0x00;
                }
                else
                {
                    // Any format other than 0 or 1 lands here. Hex text is parsed as a 16-bit
                    // two's-complement value, so "7FFF" becomes 32767 and "FFFF" becomes -1.
                    if (ckAsEngineer.Checked == true)
                        aVal = (Int16)ToAOHex(TypeVal, Utility.Str2Float(AOtxt[ch].Text));
                    else
                        aVal = Convert.ToInt16(AOtxt[ch].Text, 16);
                    aoVal = 0x00;
                }
                // The device result is not used; WriteAO itself records what succeeded.
                result = WriteAO(ch, aoVal, aVal);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// 
        /// 寫入AO
        /// </summary>
        /// <param name="chIndex"></param>
        /// <param name="aoFVal"></param>
        /// <param name="aoHex"></param>
        /// <returns></returns>
        private Int16 WriteAO(Int16 chIndex, float aoFVal, Int16 aoHex)
        {
            Int16 result = 0;

            // The command label carries the channel number, for example "WriteAO_3".
            CmdDebug cmd = new CmdDebug("WriteAO_" + chIndex.ToString());
            // When gIO.isOffline is true no command is sent, result stays 0, and the value is
            // treated as written.
            if (gIO.isOffline == false)
                result = AOProtocol.Write_AO(gIO, ref cmd, chIndex, useDataFormat, aoFVal, (int)aoHex);
            // The offline copies always take the requested value, even if the device rejected it,
            // so offline reads echo the last request.
            offlineAO[chIndex] = aoFVal;
            offlineAOHex[chIndex] = aoHex;
            // Only a successful write updates the real arrays, which the power-on and safe-value
            // downloads later send.
            if (result == 0)
            {
                realAO[chIndex] = aoFVal;
                realAOHex[chIndex] = aoHex;
            }

            return result;
        }
        #endregion


        #region update AO
        /// <summary>
        /// Update AO
        /// </summary>
        public void UpdateAO()
        {
            #region  variable define
            Int16 result = 0;
            CmdDebug cmd = new CmdDebug("ReadAO");
            float fVal = 0F;
            float lVal = 0F;
            int hVal = 0;
            int strIndex = 0;
            // The format is re-read from gIO.FF on each refresh; the mask yields 0 to 3. Writes
            // and displays after this call use the new value.
            useDataFormat = (byte)(gIO.FF & 0x03);
            Button[] chBtn = new Button[16] { bAO0, bAO1, bAO2, bAO3, bAO4, bAO5, bAO6, bAO7, bAO8, bAO9, bAO10, bAO11, bAO12, bAO13, bAO14, bAO15 };

            ComboBox[] AOtyp = new ComboBox[16] { cboAOT0, cboAOT1, cboAOT2, cboAOT3, cboAOT4, cboAOT5, cboAOT6, cboAOT7, cboAOT8, cboAOT9, cboAOT10, cboAOT11, cboAOT12, cboAOT13, cboAOT14, cboAOT15 };
            ComboBox[] AOSlew = new ComboBox[16] { cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15 };
            #endregion
            // The AO check is a separate if, while the power-on and safe checks form an if/else-if
            // pair. Only one radio button is normally checked, so one branch runs.
            if (rdoAO.Checked == true)
            {
                strIndex = 0;
                // Downloading power-on or safe values is blocked for an online ru87K module with
                // autoConfig set; in every other case both buttons are enabled.
                if (gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline)
                {
                    btnSetPowerOn.Enabled = false;
                    btnSetSafeValue.Enabled = false;
                }
                else
                {
                    btnSetPowerOn.Enabled = true;
                    btnSetSafeValue.Enabled = true;
                }
                cmd = new CmdDebug("ReadAO");
                lbLastAO.Text = "Last AO";
                lbLastAO.BackColor = Color.FromArgb(192, 192, 192); ;
                lbRealAO.Text = "Real AO";
                lbRealAO.BackColor = Color.FromArgb(192, 192, 192);

                // Channels whose type code is 15 are skipped entirely. ChangeOutputMode sends that
                // code for selections with index 3 or more.
                for (Int16 ChIndex = 0; ChIndex < AOCh; ChIndex++)
                {
                    if (useChAOTypeCode[ChIndex] != 15)
                    {
                        chBtn[ChIndex].Enabled = true;
                        AOtyp[ChIndex].Enabled = true;
                        AOSlew[ChIndex].Enabled = true;
                        // ReadAO fills the real-value labels, then ReadLastAO fills the last-value
                        // labels, reusing fVal and hVal. Remote8K modules get no last-value read.
                        result = ReadAO(ChIndex, ref fVal, ref hVal);
                        if (!gIO.module.remote8K)
                            result = ReadLastAO(ChIndex, ref fVal, ref hVal);
                    }
                }
            }
            if (rdoPO.Checked == true)
            {

                lbLastAO.Text = "Power On AO";
                lbRealAO.Text = "Power On AO";
                lbLastAO.BackColor = Color.Yellow;
                lbRealAO.BackColor = Color.Yellow;
                strIndex = 1;
                btnSetPowerOn.Enabled = false;
                btnSetSafeValue.Enabled = false;
                // While stored power-on values are shown, each active channel's write button, type
                // and slew boxes are disabled. Only the AO branch above enables them again.
                for (Int16 ChIndex = 0; ChIndex < AOCh; ChIndex++)
                {
                    if (useChAOTypeCode[ChIndex] != 15)
                    {
                        chBtn[ChIndex].Enabled = false;
                        AOtyp[ChIndex].Enabled = false;
                        AOSlew[ChIndex].Enabled = false;
                    }
                }
                // ReadPowerON writes the same power-on value into both the last and real labels.
                ReadPowerON();
            }
            else if (rdoSA.Checked == true)
            {

                lbLastAO.Text = "Safe AO";
                lbRealAO.Text = "Safe AO";
                lbLastAO.BackColor = Color.Yellow;
                lbRealAO.BackColor = Color.Yellow;
                strIndex = 2;

                btnSetSafeValue.Enabled = false;
                btnSetPowerOn.Enabled = false;
                // Same locking as the power-on branch, applied to safe values.
                for (Int16 ChIndex = 0; ChIndex < AOCh; ChIndex++)
                {
                    if (useChAOTypeCode[ChIndex] != 15)
                    {
                        chBtn[ChIndex].Enabled = false;
                        AOtyp[ChIndex].Enabled = false;
                        AOSlew[ChIndex].Enabled = false;
                    }
                }
                ReadSafeValue();
            }
        }

        /// <summary>
        /// 讀取現在AO值
        /// command:FF 01 08 05 02 01  FEh
        /// return :  FF 03 08 05 02 01 00 12 34 56 78 7F
        /// </summary>
        private Int16 ReadAO(Int16 chIndex, ref float fVal, ref int lVal)
        {
            Int16 result = 0;

            byte TypeVal = 0;
            // tt in ShowData comes from this cast of the channel's type code.
            TypeVal = (byte)useChAOTypeCode[chIndex];
            
            CmdDebug cmd = new CmdDebug("ReadAO_" + chIndex.ToString());
            // OfflineFlag serves values from the offline arrays that WriteAO and GetInitOutput
            // keep, and result stays 0.
            if (OfflineFlag)
            {
                fVal = offlineAO[chIndex];
                lVal = offlineAOHex[chIndex];
            }
            else
            {
                result = AOProtocol.Read_AO(gIO, ref cmd, chIndex, useDataFormat, ref fVal, ref lVal);
            }
            if (result == 0)
            {
                // Type 1 targets the real-value label row.
                ShowData(chIndex, 1, TypeVal, fVal, lVal);
            }
            return result;
        }
        /// <summary>
        /// Read last channel AO
        /// </summary>
        /// <param name="chIndex"></param>
        /// <param name="fVal"></param>
        /// <param name="lVal"></param>
        /// <returns></returns>
        private Int16 ReadLastAO(Int16 chIndex, ref float fVal, ref int lVal)
        {
            Int16 result = 0;
            CmdDebug cmd = new CmdDebug("ReadLastAO_" + chIndex.ToString());
            byte TypeVal = 0;
            TypeVal = (byte)useChAOTypeCode[chIndex];
            if (OfflineFlag)
            {
                fVal = offlineAO[chIndex];
                lVal = offlineAOHex[chIndex];
            }
            else
            {
                // The real arrays take whatever the read left in fVal and lVal; this happens
                // before result is checked.
                result = AOProtocol.Read_LastAO(gIO, ref cmd, chIndex, useDataFormat, ref fVal, ref lVal);
                realAO[chIndex] = fVal;
                realAOHex[chIndex] = (short)lVal;
            }
            if (result == 0)
            {
                // Type 0 targets the last-value label row.
                ShowData(chIndex, 0, TypeVal, fVal, lVal);
            }
            return result;
        }
        /// <summary>
        /// Show AO value on the last or real label
        /// </summary>
        /// <param name="chIndex"></param>
        /// <param name="type"></param>
        /// <param name="tt"></param>
        /// <param name="fVal"></param>
        /// <param name="lVal"></param>
        private void ShowData(Int16 chIndex, int type, byte tt, float fVal, int lVal)
        {

            // LAO holds the last-value labels and RAO the real-value labels, both indexed by
            // channel.
            Label[] LAO = new Label[16] { lbLAO0, lbLAO1, lbLAO2, lbLAO3, lbLAO4, lbLAO5, lbLAO6, lbLAO7, lbLAO8, lbLAO9, lbLAO10, lbLAO11, lbLAO12, lbLAO13, lbLAO14, lbLAO15 };
            Label[] RAO = new Label[16] { lbRAO0, lbRAO1, lbRAO2, lbRAO3, lbRAO4, lbRAO5, lbRAO6, lbRAO7, lbRAO8, lbRAO9, lbRAO10, lbRAO11, lbRAO12, lbRAO13, lbRAO14, lbRAO15 };

            byte t = 0;
            t = (byte)useChAOTypeCode[chIndex];
            // The two halves below differ only in which label row they write.
            if (type == 0)//last
            {
                if (useDataFormat == 2)
                {
                    // In hex format the shown float is rebuilt from the raw code through
                    // ToAOFloat, so the fVal passed in is ignored.
                    fVal = ToAOFloat(tt, (UInt16)lVal);
                    if (ckAsEngineer.Checked == true)
                    {
                        LAO[chIndex].Text = string.Format("{0}", (Utility.Float2Str(fVal, 2, 3)));
                    }
                    else
                    {
                        // Masking with 0xFFFF turns a sign-extended code back into four hex
                        // digits, so -1 is shown as FFFF.
                        LAO[chIndex].Text = string.Format("{0:X4}", lVal & 0xFFFF);
                    }
                }
                else if (useDataFormat == 1)
                {
                    if (ckAsEngineer.Checked == true)
                    {
                        // Percent values are converted back to the channel's engineering units for
                        // display.
                        LAO[chIndex].Text = (Utility.Float2Str(PercentToAO(tt, fVal), 2, 3));
                    }
                    else
                    {
                        LAO[chIndex].Text = (Utility.Float2Str(fVal, 2, 3));
                    }
                }
                else
                {
                    // Below protocol 1 the float is shown unconverted with two-to-three digit
                    // formatting, matching DoWriteAO's unconverted send.
                    if (gIO.useProtocol < 1)
                        LAO[chIndex].Text = (Utility.Float2Str(fVal, 2, 3));
                    else if (ckAsEngineer.Checked == true)
                    {
                        LAO[chIndex].Text = (Utility.Float2Str(EngineeringToAOFloat(tt, fVal), 2, 3));
                    }
                    else
                    {
                        // The type code is reduced modulo 48. Codes 0 to 5 show the raw number,
                        // and any other remainder leaves the label unchanged.
                        switch (tt % 48)
                        {
                            case 0: LAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 1: LAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 2: LAO[chIndex].Text = string.Format("{0}", fVal); break;
                            // Codes 3 and 5 treat large values as 16-bit wrapped. For example,
                            // 65000 is shown as 65000 - 65536 = -536.
                            case 3: if (fVal > 36767) LAO[chIndex].Text = string.Format("{0}", (Int16)(fVal - 65536)); else LAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 4: LAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 5: if (fVal > 36767) LAO[chIndex].Text = string.Format("{0}", (Int16)(fVal - 65536)); else LAO[chIndex].Text = string.Format("{0}", fVal); break;
                            default: break;
                        }

                    }
                }
            }
            else
            {
                if (useDataFormat == 2)
                {
                    // Hex format on the real row: the float is likewise rebuilt from the raw code.
                    fVal = ToAOFloat(tt, (UInt16)lVal);
                    if (ckAsEngineer.Checked == true)
                        RAO[chIndex].Text = (Utility.Float2Str(fVal, 2, 3));
                    else
                    {
                        RAO[chIndex].Text = string.Format("{0:X4}", lVal & 0xFFFF);
                    }
                }
                else if (useDataFormat == 1)
                {
                    if (ckAsEngineer.Checked == true)
                        RAO[chIndex].Text = (Utility.Float2Str(PercentToAO(tt, fVal), 2, 3));
                    else
                        RAO[chIndex].Text = (Utility.Float2Str(fVal, 2, 3));
                }
                else
                {
                    if (gIO.useProtocol < 1)
                        RAO[chIndex].Text = (Utility.Float2Str(fVal, 2, 3));
                    else if (ckAsEngineer.Checked == true)
                        RAO[chIndex].Text = (Utility.Float2Str(EngineeringToAOFloat(tt, fVal), 2, 3));
                    else
                    {
                        // Same mod-48 type handling as the last-value row.
                        switch (tt % 48)
                        {
                            case 0: RAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 1: RAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 2: RAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 3: if (fVal > 36767) RAO[chIndex].Text = string.Format("{0}", (Int16)(fVal - 65536)); else RAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 4: RAO[chIndex].Text = string.Format("{0}", fVal); break;
                            case 5: if (fVal > 36767) RAO[chIndex].Text = string.Format("{0}", (Int16)(fVal - 65536)); else RAO[chIndex].Text = string.Format("{0}", fVal); break;
                            default: break;
                        }

                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Fills each channel's text box with its current value (action 0), power-on value (1) or
        /// safe value (2), and refreshes the offline caches. Any other action leaves result at -1,
        /// so the boxes are untouched but both caches are zeroed.
        /// </summary>
        private void GetInitOutput(int action)
        {
            Int16 result = -1;
            TextBox[] AOtxt = new TextBox[16] { txtAO0, txtAO1, txtAO2, txtAO3, txtAO4, txtAO5, txtAO6, txtAO7, txtAO8, txtAO9, txtAO10, txtAO11, txtAO12, txtAO13, txtAO14, txtAO15 };
            // The loop bound is gIO.module.aoCh, not the AOCh used elsewhere in this code.
            for (Int16 ch = 0; ch < gIO.module.aoCh; ch++)
            {
                float fAo = 0F;
                int iAo = 0;
                Byte TypeVal = 0;
                TypeVal = (byte)useChAOTypeCode[ch];
                if (action == 0)
                {
                    // XN modules fill the boxes from the last AO read; other modules use the
                    // current AO read.
                    if (gIO.module.moduleType == (short)Var.ModuleType.XN)
                        result = ReadLastAO(ch, ref fAo, ref iAo);
                    else
                        result = ReadAO(ch, ref fAo, ref iAo);
                }
                else if (action == 1)
                {
                    result = GetPowerOnValue(ch, ref fAo, ref iAo);
                }
                else if (action == 2)
                {
                    result = GetSafeValue(ch, ref fAo, ref iAo);
                }
                // The caches take the read values, or zeros, even when the read failed.
                offlineAO[ch] = fAo;
                offlineAOHex[ch] = (Int16)iAo;
                if (result == 0)
                {
                    switch (useDataFormat)
                    {
                        case 0:
                            // Text boxes use one-to-three digit formatting, unlike the labels'
                            // two-to-three.
                            if (gIO.useProtocol < 1)
                                AOtxt[ch].Text = Utility.Float2Str(fAo, 1, 3);
                            else if (ckAsEngineer.Checked == true)
                                AOtxt[ch].Text = Utility.Float2Str(EngineeringToAOFloat(TypeVal, fAo), 1, 3);
                            else
                            {
                                switch (TypeVal % 48)
                                {
                                    case 0: AOtxt[ch].Text = string.Format("{0}", fAo); break;
                                    case 1: AOtxt[ch].Text = string.Format("{0}", fAo); break;
                                    case 2: AOtxt[ch].Text = string.Format("{0}", fAo); break;
                                    // Same 16-bit wrap as the labels: 65535 shows as -1.
                                    case 3: if (fAo > 36767) AOtxt[ch].Text = string.Format("{0}", (Int16)(fAo - 65536)); else AOtxt[ch].Text = string.Format("{0}", fAo); break;
                                    case 4: AOtxt[ch].Text = string.Format("{0}", fAo); break;
                                    case 5: if (fAo > 36767) AOtxt[ch].Text = string.Format("{0}", (Int16)(fAo - 65536)); else AOtxt[ch].Text = string.Format("{0}", fAo); break;
                                    default: break;
                                }
                            }
                            break;
                        case 1:
                            if (ckAsEngineer.Checked == true)
                                AOtxt[ch].Text = Utility.Float2Str(PercentToAO(TypeVal, fAo), 1, 3);
                            else
                                AOtxt[ch].Text = Utility.Float2Str(fAo, 1, 3);
                            break;
                        case 2:
                            if (ckAsEngineer.Checked == true)
                            {
                                // The raw code is cast to Int16 before conversion, so codes above
                                // 7FFF reach ToAOFloat as negatives.
                                AOtxt[ch].Text = Utility.Float2Str(ToAOFloat(TypeVal, (Int16)iAo), 1, 3);
                            }
                            else
                            {
                                // Formatting an Int16 with X4 prints its 16-bit pattern, so -1
                                // appears as FFFF.
                                AOtxt[ch].Text = string.Format("{0:X4}", (Int16)iAo);

                            }
                            break;

                    }
                }

            }
        }

        /// <summary>
        /// read power on
        /// </summary>
        private void ReadPowerON()
        {
            Int16 result = 0;
            float powerOnFVal = 0;
            int powerOnLVal = 0;

            // Channels with type code 15 are skipped. An exception on one channel is raised
            // through EventCenter and the loop moves to the next channel.
            for (Int16 index = 0; index < AOCh; index++)
            {
                try
                {
                    if (useChAOTypeCode[index] != 15)
                    {
                        // Unlike ReadSafeValue, the read result is not checked before the value is
                        // displayed.
                        result = GetPowerOnValue(index, ref powerOnFVal, ref powerOnLVal);
                        byte TypeVal = 0;
                        TypeVal = (byte)useChAOTypeCode[index];
                        // The same power-on value fills both the last and real labels.
                        ShowData(index, 0, TypeVal, powerOnFVal, powerOnLVal);
                        ShowData(index, 1, TypeVal, powerOnFVal, powerOnLVal);
                    }
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, " Exception at Read Power ON Value");
                }
            }
        }

        /// <summary>
        /// read safe Value
        /// </summary>
        private void ReadSafeValue()
        {
            Int16 result = 0;
            float safeFVal = 0;
            int safeLVal = 0;

            for (Int16 index = 0; index < AOCh; index++)
            {
                if (useChAOTypeCode[index] != 15)
                {
                    result = GetSafeValue(index, ref safeFVal, ref safeLVal);
                    // Safe values are shown only when the read succeeded; otherwise the labels
                    // keep their old text.
                    if (result == 0)
                    {
                        byte TypeVal = 0;
                        TypeVal = (byte)useChAOTypeCode[index];
                        ShowData(index, 0, TypeVal, safeFVal, safeLVal);
                        ShowData(index, 1, TypeVal, safeFVal, safeLVal);
                    }
                }
            }
        }

        /// <summary>
        /// Download power on value
        /// </summary>
        /// <param name="chIndex"></param>
        private Int16 SetPowerOnValue(Int16 chIndex)
        {
            Int16 result = 0;

            CmdDebug cmd = new CmdDebug("SetAOPowerOnValue_" + chIndex.ToString());
            // What is downloaded is the channel's realAO/realAOHex pair, not the text box, so it
            // reflects the last successful write or last-AO read. The format argument comes before
            // the channel here.
            result = AOProtocol.SetPowerOn_AO(gIO, ref cmd, useDataFormat, chIndex, realAOHex[chIndex], realAO[chIndex]);
            return result;
        }


        /// <summary>
        /// Read power on value
        /// </summary>
        /// <param name="chIndex"></param>
        private Int16 GetPowerOnValue(Int16 chIndex, ref float powerOnFVal, ref int powerOnLVal)
        {
            Int16 result = 0;
            // The raw output is zeroed first; the float output keeps the caller's value until the
            // protocol call sets it.
            powerOnLVal = 0;
            CmdDebug cmd = new CmdDebug("GetAOPowerOnValue_" + chIndex.ToString());
            try
            {
                // An exception from this call is discarded, and result then keeps its initial 0.
                result = AOProtocol.GetPowerOn_AO(gIO, ref cmd, useDataFormat, chIndex, ref powerOnFVal, ref powerOnLVal);
            }
            catch (Exception)
            {
            }
            return result;
        }


        /// <summary>
        /// Download safeValue
        /// </summary>
        private void btnSetSafeValue_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // A fixed range of 16 channels is used. A channel is downloaded only when its
                // DIEnBit entry is 0, and each result is ignored.
                for (int ch = 0; ch < 16; ch++)
                {
                    if (DIEnBit[ch] == 0)
                    {
                        short res = SetSafeValue((short)ch);
                    }
                }
                // Re-reads the safe values so the labels show what the module now holds.
                ReadSafeValue();
            }
            Var.waitFlag = false;
        }

        private Int16 SetSafeValue(Int16 chIndex)
        {
            Int16 result = 0;

            CmdDebug cmd = new CmdDebug("SetAOSafeValue_" + chIndex.ToString());
            // As with power-on, the real arrays supply the value, with format before channel in
            // the argument list.
            result = AOProtocol.SetSafeValue_AO(gIO, ref cmd, useDataFormat, chIndex, realAOHex[chIndex], realAO[chIndex]);
            return result;
        }

        private Int16 GetSafeValue(Int16 chIndex, ref float safeFVal, ref int safeLVal)
        {
            Int16 result = 0;
            // Only the raw output is reset; the float output keeps its previous value if the call
            // does not set it.
            safeLVal = 0;
            CmdDebug cmd = new CmdDebug("GetAOSafeValue_" + chIndex.ToString());
            result = AOProtocol.GetSafeValue_AO(gIO, ref cmd, useDataFormat, chIndex, ref safeFVal, ref safeLVal);
            return result;
        }

        /// <summary>
        /// Download PowerOnValue
        /// </summary>
        private void btnSetPowerOn_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // Same channel filter as the safe-value download, followed by a power-on refresh.
                for (int ch = 0; ch < 16; ch++)
                {
                    if (DIEnBit[ch] == 0)
                    {
                        short res = SetPowerOnValue((short)ch);
                    }
                }
                ReadPowerON();
            }
            Var.waitFlag = false;
        }

        private void ChangeOutputMode(object sender, System.EventArgs e)
        {
            ComboBox[] AOtyp = new ComboBox[16] { cboAOT0, cboAOT1, cboAOT2, cboAOT3, cboAOT4, cboAOT5, cboAOT6, cboAOT7, cboAOT8, cboAOT9, cboAOT10, cboAOT11, cboAOT12, cboAOT13, cboAOT14, cboAOT15 };
            ComboBox[] AOSlew = new ComboBox[16] { cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15 };

            Int16 result = 0;
            Int16 ch = 0;
            // The combo box change is ignored entirely while actived is false.
            if (actived == true)
            {
                Var.waitFlag = true;
                if (Var.waitReady() == true)
                {
                    // The combo box's Tag holds its channel number; type and slew boxes of one
                    // channel trigger the same update.
                    ch = short.Parse(((ComboBox)sender).Tag.ToString());
                    // With cboSetAOAsCh0 checked, a change on channel 0 copies channel 0's type
                    // and slew to every channel up to gIO.module.aoCh.
                    if (cboSetAOAsCh0.Checked == true && ch == 0)
                    {
                        for (Int16 i = 0; i < gIO.module.aoCh; i++)
                        {
                            CmdDebug cmd = new CmdDebug("SetChTypeSlew_" + i.ToString());
                            // Selection indexes 0 to 2 are sent as the type code itself; any
                            // higher index sends 0x0F. That is the code 15 that the read loops
                            // skip.
                            if (AOtyp[ch].SelectedIndex < 3)
                                result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, i, (byte)AOtyp[ch].SelectedIndex, (byte)AOSlew[ch].SelectedIndex);
                            else
                                result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, i, (byte)0x0F, (byte)AOSlew[ch].SelectedIndex);
                            // After a successful set, the channel's type and slew are read back
                            // through GetAOTypeSlew.
                            if (result == 0)
                                GetAOTypeSlew(i);
                        }
                    }
                    else
                    {
                        CmdDebug cmd = new CmdDebug("SetChTypeSlew_" + ch.ToString());
                        if (AOtyp[ch].SelectedIndex < 3)
                            result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, ch, (byte)AOtyp[ch].SelectedIndex, (byte)AOSlew[ch].SelectedIndex);
                        else
                            result = AOProtocol.SetAOTypeSlew(gIO, ref cmd, ch, (byte)0x0F, (byte)AOSlew[ch].SelectedIndex);
                        if (result == 0)
                            GetAOTypeSlew(ch);
                    }
                }
                Var.waitFlag = false;
            }
        }
    }
}
