/*
 * Reads, shows and writes the analog output (AO) values of up to 16 channels on this form. There
 * are three views, chosen by radio buttons: current and last output, power-on value and safe
 * value. UpdateAO picks the view, enables or disables each channel's controls, and calls the
 * readers. Every reader passes its values to ShowData, which formats them by data format and
 * channel type code. Shared form state includes useDataFormat, the per-channel useChAOTypeCode,
 * the realAO/realAOHex cache used by the set buttons, DIEnBit and the actived flag, which blocks
 * type changes while GetAOTypeSlew fills the ComboBoxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using LANNOTRA;

namespace LANNOTRA
{
  public partial class frmUI6026 : System.Windows.Forms.Form
  {

    #region Read AO
    /// <summary>
    /// Update AO
    /// </summary>
    public void UpdateAO()
    {

      short sRet = 0;
      CmdDebug cmd = new CmdDebug("ReadAO");
      float aoFVal = 0;
      float powerOnFVal = 0;
      int aoHVal = 0;
      int powerOnLVal = 0;

      int type = 0;
      // Keeps only the low two bits of FF, so useDataFormat is 0 to 3. ShowData treats 2 as hex
      // and 1 as percent, and sends every other value down its engineering branch. For example, FF
      // = 0x06 gives 2, which means hex.
      useDataFormat = (byte)(gIO.FF & 3);
      // These arrays map a channel index to its controls. They hold 16 entries, so uiCtrl.AOCh
      // must not exceed 16 or the loops below index past the end.
      Button[] btns = { bAO0,bAO1,bAO2,bAO3,bAO4,bAO5,bAO6,bAO7,bAO8,bAO9,bAO10,bAO11,bAO12,bAO13,bAO14,bAO15 };
      ComboBox[] types = { cboAOT0,cboAOT1,cboAOT2,cboAOT3,cboAOT4,cboAOT5,cboAOT6,cboAOT7,cboAOT8,cboAOT9,cboAOT10,cboAOT11,cboAOT12,cboAOT13,cboAOT14,cboAOT15 };
      ComboBox[] slews = { cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15 };

      if (rdoAO.Checked)
      {
        type = 0;
        // When the module has the ru87K and autoConfig flags and is online, the power-on and
        // safe-value buttons are disabled in the AO view. In every other case they stay usable.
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
        lbLastAO.BackColor = Color.FromArgb(192, 192, 192);
        lbRealAO.Text = "Real AO";
        lbRealAO.BackColor = Color.FromArgb(192, 192, 192);
        // Channels whose type code is 0x0f are skipped and keep their controls as they are. For
        // the other channels, ReadAO fills the real-AO column. Unless the module is remote8K,
        // ReadLastAO then fills the last-AO column and refreshes the realAO cache.
        for (short i = 0; i < uiCtrl.AOCh; i++)
        {
          if (useChAOTypeCode[i] != 0x0f)
          {
            btns[i].Enabled = true;
            types[i].Enabled = true;
            slews[i].Enabled = true;
            ReadAO(i, ref aoFVal, ref aoHVal);
            if (!gIO.module.remote8K) ReadLastAO(i, ref aoFVal, ref aoHVal);
          }
        }       
      }
      // In the power-on and safe views, the per-channel controls are disabled. The stored values
      // are only displayed here and are not edited.
      if (rdoPO.Checked)
      {
        lbLastAO.Text = "Power On AO";
        lbRealAO.Text = "Power On AO";
        lbLastAO.BackColor = Color.Yellow;
        lbRealAO.BackColor = Color.Yellow;
        type = 1;
        btnSetPowerOn.Enabled = false;
        btnSetSafeValue.Enabled = false;

        for (short i = 0; i < uiCtrl.AOCh; i++)
        {
          if (useChAOTypeCode[i] != 0x0f)
          {
            btns[i].Enabled = false;
            types[i].Enabled = false;
            slews[i].Enabled = false;
          }
        }
        // ReadPowerON writes each channel's stored power-on value into both label columns, so both
        // columns show the same number.
        ReadPowerON();
      }
      else if (rdoSA.Checked)
      {
        lbLastAO.Text = "Safe AO";
        lbRealAO.Text = "Safe AO";
        lbLastAO.BackColor = Color.Yellow;
        lbRealAO.BackColor = Color.Yellow;
        type = 2;
        btnSetSafeValue.Enabled = false;
        btnSetPowerOn.Enabled = false;
        for (short i = 0; i < uiCtrl.AOCh; i++)
        {
          if (useChAOTypeCode[i] != 0x0f)
          {
            btns[i].Enabled = false;
            types[i].Enabled = false;
            slews[i].Enabled = false;
          }
        }
        ReadSafeValue();
      }
    }

    /// <summary>
    /// Returns the real output of one channel and shows it in the real-AO column (ShowData type 1).
    /// Offline, it takes the offlineAO/offlineAOHex caches that GetInitOutput fills, and sRet stays
    /// 0, so the value is always displayed. Online, any nonzero status from the protocol call skips
    /// the display and is returned to the caller.
    /// </summary>
    private short ReadAO(short chIndex, ref float aoFVal, ref int aoHVal)
    {
      short sRet = 0;
      byte tt = 0;
      tt = (byte)useChAOTypeCode[chIndex];
      CmdDebug cmd = new CmdDebug("ReadAO_" + chIndex.ToString());
      if (OfflineFlag)
      {
        aoFVal = offlineAO[chIndex];
        aoHVal = offlineAOHex[chIndex];
      }
      else
      {
        sRet = AOProtocol.Read_AO(gIO, ref cmd, chIndex, useDataFormat, ref aoFVal, ref aoHVal);
      }
      if (sRet == 0)
      {
        ShowData(chIndex, 1, tt, aoFVal, aoHVal);
      }
      return sRet;
    }

    /// <summary>
    /// Works like ReadAO but reads the last output and shows it in the last-AO column (ShowData
    /// type 0). Online, it also stores the float and the 16-bit raw value in realAO/realAOHex.
    /// SetPowerOnValue and SetSafeValue later send these cached values to the module.
    /// </summary>
    private short ReadLastAO(short chIndex, ref float aoFVal, ref int aoHVal)
    {
      short sRet = 0;
      CmdDebug cmd = new CmdDebug("ReadLastAO_" + chIndex.ToString());
      byte tt = 0;
      tt = (byte)useChAOTypeCode[chIndex];
      if (OfflineFlag)
      {
        aoFVal = offlineAO[chIndex];
        aoHVal = offlineAOHex[chIndex];
      }
      else
      {
        sRet = AOProtocol.Read_LastAO(gIO, ref cmd, chIndex, useDataFormat, ref aoFVal, ref aoHVal);
        realAO[chIndex] = aoFVal;
        // The raw value is cut to 16 bits when cached. For example, 0x1FFFF is stored as 0xFFFF,
        // which is -1 as a short.
        realAOHex[chIndex] = (short)aoHVal;
      }
      if (sRet == 0)
      {
        ShowData(chIndex, 0, tt, aoFVal, aoHVal);
      }
      return sRet;
    }

    /// <summary>
    /// Formats one channel's value into the last-AO label (type 0) or the real-AO label (type 1).
    /// The choice depends on useDataFormat, the engineering checkbox, gIO.useProtocol and the
    /// channel type code tt. Any other type value changes nothing.
    /// </summary>
    private void ShowData(short chIndex, int type, byte tt, float aoFVal, int aoHVal)
    {
      Label[] txtLAO = { lbLAO0, lbLAO1, lbLAO2, lbLAO3, lbLAO4, lbLAO5, lbLAO6, lbLAO7, 
                         lbLAO8, lbLAO9, lbLAO10, lbLAO11, lbLAO12, lbLAO13, lbLAO14, lbLAO15 };
      Label[] txtRAO = { lbRAO0, lbRAO1, lbRAO2, lbRAO3, lbRAO4, lbRAO5, lbRAO6, lbRAO7,
                         lbRAO8, lbRAO9, lbRAO10, lbRAO11, lbRAO12, lbRAO13, lbRAO14, lbRAO15 };
      byte channelType = 0;
      channelType = (byte)useChAOTypeCode[chIndex];

      if (type == 0)//Last AO
      {
        if (useDataFormat == 2)
        {
          // In hex format the float passed in is replaced by a value converted from the raw 16-bit
          // word, so only aoHVal affects what is shown.
          aoFVal = ToAOFloat(tt, (UInt16)aoHVal);
          if (ckAsEngineer.Checked)
            txtLAO[chIndex].Text = String.Format("{0}", Utility.Float2Str(aoFVal, 2, 3));
          else
            txtLAO[chIndex].Text = string.Format("{0:X4}",(aoHVal & 0x0000FFFF));
        }
        else if (useDataFormat == 1)
        {
          if (ckAsEngineer.Checked)
            txtLAO[chIndex].Text = Utility.Float2Str(PercentToAO(tt, aoFVal), 2, 3);
          else
            txtLAO[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
        }
        else
        {
          if (gIO.useProtocol < 1)
          {
            txtLAO[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
          }
          else {
            if (ckAsEngineer.Checked)
            {                            
                txtLAO[chIndex].Text = Utility.Float2Str(EngineeringToAOFloat(tt, aoFVal), 2, 3);
            }
            else
            {
              // tt % 48 folds codes 0x30 to 0x35 onto 0 to 5, because 0x30 is 48. For example,
              // 0x33 gives 3. A remainder above 5 reaches the default case and leaves the label
              // text unchanged.
              switch (tt % 48)
              {
                case 0://NT
                  txtLAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 1://THER 
                  txtLAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 2://User Define
                  txtLAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 3://-10~10V
                  // For these two type codes, values above 0x7fff are read as a signed 16-bit
                  // word. For example, 65535 - 0x10000 shows as -1, and 0x8000 shows as -32768.
                  if (aoFVal > 0x7fff)
                    txtLAO[chIndex].Text = String.Format("{0}", (short)(aoFVal - 0x10000));
                  else
                    txtLAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 4://0~10V
                  txtLAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 5://-10~10V
                  if (aoFVal > 0x7fff)
                    txtLAO[chIndex].Text = String.Format("{0}", (short)(aoFVal - 0x10000));
                  else
                    txtLAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;

                default:
                  break;
              }
            }
          }
        }
      }
      else if (type == 1)//Real AO
      {
        // Same rules as the last-AO branch above, written to the real-AO labels.
        if (useDataFormat == 2)
        {
          aoFVal = ToAOFloat(tt, (UInt16)aoHVal);
          if (ckAsEngineer.Checked)
            txtRAO[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
          else
            txtRAO[chIndex].Text = string.Format("{0:X4}", (aoHVal & 0x0000FFFF));
        }
        else if (useDataFormat == 1)
        {
          if (ckAsEngineer.Checked)
            txtRAO[chIndex].Text = Utility.Float2Str(PercentToAO(tt, aoFVal), 2, 3);
          else
            txtRAO[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
        }
        else 
        {
          if (gIO.useProtocol < 1)
          {
            txtRAO[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
          }
          else {
            if (ckAsEngineer.Checked)
              txtRAO[chIndex].Text = Utility.Float2Str(EngineeringToAOFloat(tt,aoFVal), 2, 3);
            else
            {
              // Same tt % 48 folding and signed 16-bit handling as in the last-AO branch.
              switch (tt % 48)
              {
                case 0://NT
                  txtRAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 1://THER 
                  txtRAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 2://User Define
                  txtRAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 3://-10~10V
                  if (aoFVal > 0x7fff)
                    txtRAO[chIndex].Text = String.Format("{0}", (short)(aoFVal - 0x10000));
                  else
                    txtRAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 4://0~10V
                  txtRAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                case 5://-10~10V
                  if (aoFVal > 0x7fff)
                    txtRAO[chIndex].Text = String.Format("{0}", (short)(aoFVal - 0x10000));
                  else
                    txtRAO[chIndex].Text = String.Format("{0}", aoFVal);
                  break;
                default:
                  break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills the txtAO input boxes with a starting value for each channel. action 0 reads the
    /// current output, 1 the power-on value and 2 the safe value. It loops up to gIO.module.aoCh
    /// rather than uiCtrl.AOCh.
    /// </summary>
    private void GetInitOutput(int action)
    {
      short sRet = -1;

      TextBox[] txtAOs = { txtAO0, txtAO1, txtAO2, txtAO3, 
                           txtAO4, txtAO5, txtAO6, txtAO7, 
                           txtAO8, txtAO9, 
                           txtAO10, txtAO11, txtAO12, txtAO13,
                           txtAO14, txtAO15};
      for (short i = 0; i < gIO.module.aoCh; ++i)
      {
        float powerFVal = 0; int powerLval = 0;
        byte tt = 0;
        tt = (byte)useChAOTypeCode[i];
        if (action == 0)//Normal
        {
          // When moduleType is -1, the last output is read instead of the real output. Both
          // readers also update the label columns through ShowData.
          if (gIO.module.moduleType == -1)//RU87PN
            sRet = ReadLastAO(i, ref powerFVal, ref powerLval);
          else
            sRet = ReadAO(i, ref powerFVal, ref powerLval);
        }
        else if (action == 1)//Power On
        {
          sRet = GetPowerOnValue(i, ref powerFVal, ref powerLval);
        }
        else if (action == 2)//Safe value
          sRet = GetSafeValue(i, ref powerFVal, ref powerLval);

        // The values are stored in the offline caches even when the read failed. Offline reads
        // later return these values. If action is not 0, 1 or 2, nothing is read and zeros are
        // stored.
        offlineAO[i] = powerFVal;
        offlineAOHex[i] = (short)powerLval;

        if (sRet == 0)
        {
          // Formatting follows ShowData, but the result goes to the text boxes instead of the
          // labels.
          switch (useDataFormat)
          {
            case 0://V/mA
              if (gIO.useProtocol < 1)
              {
                txtAOs[i].Text = Utility.Float2Str(powerFVal, 1, 3);
              }
              else {
                if (ckAsEngineer.Checked)
                  txtAOs[i].Text = Utility.Float2Str(EngineeringToAOFloat(tt,powerFVal), 1, 3);
                else
                {                  
                  switch (tt % 48)
                  {
                    case 0://NT
                      txtAOs[i].Text = String.Format("{0}", powerFVal);
                      break;
                    case 1://THER 
                      txtAOs[i].Text = String.Format("{0}", powerFVal);
                      break;
                    case 2://User Define
                      txtAOs[i].Text = String.Format("{0}", powerFVal);
                      break;
                    case 3://-10~10V
                      if (powerFVal > 0x7fff)
                        txtAOs[i].Text = String.Format("{0}", (short)(powerFVal - 0x10000));
                      else
                        txtAOs[i].Text = String.Format("{0}", powerFVal);
                      break;
                    case 4://0~10V
                      txtAOs[i].Text = String.Format("{0}", powerFVal);
                      break;
                    case 5://-10~10V
                      if (powerFVal > 0x7fff)
                        txtAOs[i].Text = String.Format("{0}", (short)(powerFVal - 0x10000));
                      else
                        txtAOs[i].Text = String.Format("{0}", powerFVal);
                      break;
                    default:
                      break;
                  }
                }
              }
              break;
            case 1://%
              if (ckAsEngineer.Checked)
                txtAOs[i].Text = Utility.Float2Str(PercentToAO(tt, powerFVal), 1, 3);
              else
                txtAOs[i].Text = Utility.Float2Str(powerFVal,1,3);
              break;
            case 2://Hex
              if (ckAsEngineer.Checked)
              {
                txtAOs[i].Text = Utility.Float2Str(ToAOFloat(tt, (Int16)powerLval), 1, 3);
              }
              else
                txtAOs[i].Text =string.Format("{0:X4}",(Int16)powerLval); 
              break;
          }
        }
      }//end for
    }

    /// <summary>
    /// Reads each used channel's power-on value and shows it in both label columns. An exception on
    /// one channel is passed to EventCenter, and the loop goes on with the next channel.
    /// </summary>
    private void ReadPowerON()
    {
      short sRet = 0;
      float powerOnFVal = 0;
      int powerOnLVal = 0;
      for (short i = 0; i < uiCtrl.AOCh; i++)
      {  
        try
        {
          if (useChAOTypeCode[i] != 0x0f)
          {
            sRet = GetPowerOnValue(i, ref powerOnFVal, ref powerOnLVal);
            byte tt = 0;
            tt = (byte)useChAOTypeCode[i];

            ShowData(i, (byte)0, tt, powerOnFVal, powerOnLVal);
            ShowData(i, (byte)1, tt, powerOnFVal, powerOnLVal);
          }
        }
        catch (Exception ex) { EventCenter.Raise(ex.Message, " Exception at Read Power ON Value"); }        
      }//end for
    }
    //For Safe Value
    void ReadSafeValue()
    {
      short sRet = 0;
      float safeFVal = 0;
      int safeLVal = 0;
      for (short i = 0; i < uiCtrl.AOCh; i++)
      {  
        // Type code 0x0f channels are skipped. A channel whose safe-value read returns nonzero is
        // also skipped, so its labels keep their earlier text.
        if (useChAOTypeCode[i] != 0x0f)
        {
          sRet = GetSafeValue(i, ref safeFVal, ref safeLVal);
          if (sRet != 0) continue;
          byte tt = 0;
          tt = (byte)useChAOTypeCode[i];
          ShowData(i, (byte)0, tt, safeFVal, safeLVal);
          ShowData(i, (byte)1, tt, safeFVal, safeLVal);
        }
      }//end for
    }
    #endregion

    #region Power On Setting and Reading
    /// <summary>
    /// Set Power On Value
    /// </summary>
    /// <param name="chIndex">Channel Index</param>
    /// <returns></returns>
    private short SetPowerOnValue(short chIndex)
    {
      // Sends the cached realAOHex/realAO values of a channel to the module as its power-on
      // output, in the current data format. The cache only holds real readings after ReadLastAO
      // has run online for that channel.
      short sRet = 0;

      CmdDebug cmd = new CmdDebug("SetAOPowerOnValue_" + chIndex.ToString());
      sRet = AOProtocol.SetPowerOn_AO(gIO, ref cmd, useDataFormat, chIndex, realAOHex[chIndex], realAO[chIndex]);

      return sRet;
    }
    private short GetPowerOnValue(short chIndex, ref float powerOnFVal, ref int powerOnLVal)
    {
      short sRet = 0;
      // powerOnLVal is cleared before the call, so the caller sees 0 for it if the protocol call
      // does not set it.
      powerOnLVal = 0;
      CmdDebug cmd = new CmdDebug("GetAOPowerOnValue_" + chIndex.ToString());
      try
      {
          sRet = AOProtocol.GetPowerOn_AO(gIO, ref cmd, useDataFormat, chIndex,
                                            ref powerOnFVal, ref powerOnLVal);        
      }
      catch (Exception)
      {
      }

      return sRet;
    }
    #endregion

    #region Safe Value Setting and Reading
    private void btnSetSafeValue_Click(object sender, EventArgs e)
    {
      // waitFlag is raised before waitReady is asked whether the writes may go ahead. It is
      // cleared again on both paths, whether or not the writes ran.
      Var.waitFlag = true;
      if (Var.waitReady())
      {
        for (short i = 0; i < 16; i++)
        {
          // Only channels with DIEnBit 0 are written. GetAOTypeSlew sets DIEnBit to 1 for type
          // code 0x0f and to 0 for every other code it reads. After the writes, ReadSafeValue
          // shows what the module now holds.
          if (DIEnBit[i] == 0)
          {
            SetSafeValue(i);
          }
        }
        ReadSafeValue();
      }
      Var.waitFlag = false;
    }
    private short SetSafeValue(short chIndex)
    {
      short sRet = 0;

      CmdDebug cmd = new CmdDebug("SetAOSafeValue_" + chIndex.ToString());
      // Writes the same realAO cache as SetPowerOnValue, but as the safe value, so it also depends
      // on an earlier online ReadLastAO.
      sRet = AOProtocol.SetSafeValue_AO(gIO, ref cmd, useDataFormat, chIndex, realAOHex[chIndex], realAO[chIndex]);
      return sRet;
    }
    private short GetSafeValue(short chIndex, ref float safeFVal, ref int safeLVal)
    {
      short sRet = 0;
      // safeLVal is cleared before the call, as in GetPowerOnValue.
      safeLVal = 0;

      CmdDebug cmd = new CmdDebug("GetAOSafeValue_" + chIndex.ToString());
      sRet = AOProtocol.GetSafeValue_AO(gIO, ref cmd, useDataFormat, chIndex,
                                      ref safeFVal, ref safeLVal);
      
      return sRet;
    }
    #endregion

    private void btnSetPowerOn_Click(object sender, EventArgs e)
    {
      Var.waitFlag = true;
      if (Var.waitReady())
      {
        // Same guarded sequence as btnSetSafeValue_Click: write the power-on value of every
        // channel with DIEnBit 0, then read the values back and display them.
        for (short i = 0; i < 16; i++)
        {
          if (DIEnBit[i] == 0)
          {
            SetPowerOnValue(i);
          }
        }
        ReadPowerON();
      }
      Var.waitFlag = false;
    }

    /// <summary>
    /// Runs when a type or slew ComboBox changes. It does nothing while actived is false, which is
    /// the case while GetAOTypeSlew is setting those ComboBoxes.
    /// </summary>
    private void ChangeOutputMode(object sender, EventArgs e)
    {
      ComboBox[] types = { cboAOT0,cboAOT1,cboAOT2,cboAOT3,cboAOT4,cboAOT5,cboAOT6,cboAOT7,cboAOT8,cboAOT9,cboAOT10,cboAOT11,cboAOT12,cboAOT13,cboAOT14,cboAOT15 };
      ComboBox[] slews = { cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15 };

      short sRet = 0;
      if (actived)
      {
        Var.waitFlag = true;
        if (Var.waitReady())
        {
          // The channel number comes from the Tag of the sending ComboBox, so each ComboBox's Tag
          // must hold a number that parses as a short.
          short ch = short.Parse(((System.Windows.Forms.ComboBox)sender).Tag.ToString());
          // When "set as channel 0" is checked and channel 0 changed, channel 0's type and slew
          // are written to every channel. A change on any other channel writes only that channel.
          if (cboSetAOAsCh0.Checked && ch == 0)
          {
            for (short i = 0; i < gIO.module.aoCh; ++i)
            {
              CmdDebug cmd = new CmdDebug("SetChTypeSlew_" + i.ToString());
              // Selected indexes 0 to 2 are sent as the type code itself, and any higher index
              // sends 0x0f. For example, index 1 sends type 1 and index 4 sends 0x0f.
              if (types[ch].SelectedIndex < 3)
                sRet = AOProtocol.SetAOTypeSlew(gIO, ref cmd, i, (byte)types[ch].SelectedIndex, (byte)slews[ch].SelectedIndex);
              else
                sRet = AOProtocol.SetAOTypeSlew(gIO, ref cmd, i, (byte)0x0f, (byte)slews[ch].SelectedIndex);
              // After each successful write the channel is read back, so the controls show what
              // the module actually accepted.
              if (sRet == 0) //Check the setting whether be success or not.
                GetAOTypeSlew(i);
            }
          }
          else
          {
            CmdDebug cmd = new CmdDebug("SetChTypeSlew_" + ch.ToString());
            if (types[ch].SelectedIndex < 3)
              sRet = AOProtocol.SetAOTypeSlew(gIO, ref cmd, ch, (byte)types[ch].SelectedIndex, (byte)slews[ch].SelectedIndex);
            else
              sRet = AOProtocol.SetAOTypeSlew(gIO, ref cmd, ch, (byte)0x0f, (byte)slews[ch].SelectedIndex);
            if (sRet == 0) //Check the setting whether be success or not.
              GetAOTypeSlew(ch);
          }
        }
        Var.waitFlag = false;
      }
    }

    /// <summary>
    /// Reads one channel's type code and slew rate and updates its controls, DIEnBit and
    /// useChAOTypeCode from them. actived is false while this runs.
    /// </summary>
    private void GetAOTypeSlew(short chIndex)
    {
      short sRet = 0;
      byte channelType = 0;
      byte slewType = 0;
      bool isVlailed = false;

      ComboBox[] types = { cboAOT0,cboAOT1,cboAOT2,cboAOT3,cboAOT4,cboAOT5,cboAOT6,cboAOT7,cboAOT8,cboAOT9,cboAOT10,cboAOT11,cboAOT12,cboAOT13,cboAOT14,cboAOT15 };
      ComboBox[] slews = { cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15 };
      Button[] btns = { bAO0,bAO1,bAO2,bAO3,bAO4,bAO5,bAO6,bAO7,bAO8,bAO9,bAO10,bAO11,bAO12,bAO13,bAO14,bAO15 };
      Button[] bClrs = { bClr0,bClr1,bClr2,bClr3,bClr4,bClr5,bClr6,bClr7,bClr8,bClr9,bClr10,bClr11,bClr12,bClr13,bClr14,bClr15 };
      string moduleId = gIO.module.ID;
      try
      {
        actived = false;
        CmdDebug cmd = new CmdDebug("GetChTypeSlew_" + chIndex.ToString());
        sRet = AOProtocol.GetAOTypeSlew(gIO, ref cmd, chIndex, ref channelType, ref slewType);
        if (sRet == 0)
        {
          int index = 0;
          // Type 0x0f disables the slew and AO buttons and enables the clear button. It also sets
          // DIEnBit to 1, which keeps the channel out of the power-on and safe-value writes.
          if (channelType == 0x0f)
          {
            slews[chIndex].Enabled = false;
            btns[chIndex].Enabled = false;
            bClrs[chIndex].Enabled = true;
            DIEnBit[chIndex] = 1;
          }
          else
          {
            types[chIndex].Enabled = true;
            slews[chIndex].Enabled = true;
            btns[chIndex].Enabled = true;
            bClrs[chIndex].Enabled = false;
            DIEnBit[chIndex] = 0;
            if (channelType < 5)
              index = channelType + 0x30;
            else
              index = channelType;

            slews[chIndex].Items.Clear();
            // The slew list is chosen by the type code modulo 0x30. Results of 0 or 1 load the
            // current slew rates, and anything higher loads the voltage slew rates. For example,
            // 0x31 gives 1 (current) and 0x33 gives 3 (voltage).
            if (channelType % 0x30 < 2)
            {
              for (int j = 0; j < 16; j++)
                slews[chIndex].Items.Add(Var.gsSlewRate_Current[j]);
            }
            else
            {
              for (int j = 0; j < 16; j++)
                slews[chIndex].Items.Add(Var.gsSlewRate_Voltage[j]);
            }

            useChAOTypeCode[chIndex] = channelType;
            // The slew index reported by the module must be below 16, the number of items just
            // added.
            slews[chIndex].SelectedIndex = slewType;
          }

          // Characters 1 and 2 of each item's text are read as a hex byte and compared with the
          // reported type. For example, an item whose second and third characters are "33" matches
          // type 0x33. Every item must have at least three characters.
          for (int j = 0; j < types[chIndex].Items.Count; j++)
          {
            string value = (string)types[chIndex].Items[j];
            if (Convert.ToByte(value.Substring(1, 2), 16) == channelType)//Find which value is equal to getting value
            {
              types[chIndex].SelectedIndex = j;//Set ComboBox to equal getting value
              isVlailed = true;
            }
          }

          // An error box is shown when no item in the type list matches the reported code.
          if(!isVlailed)
            MessageBox.Show(gIO.module.ID + "has not channel type " + string.Format("{0:X2}h", channelType), "Error");
        }
        // actived is only set back to true when no exception occurs. Until then, ChangeOutputMode
        // keeps ignoring ComboBox changes.
        actived = true;
      }
      catch (Exception ex)
      {
        EventCenter.Raise(ex.Message, "Exception at GetChTypeSlew");
      }
    }
  }//End of partial class frmUI6026
}//End of namespace LANNOTRA
