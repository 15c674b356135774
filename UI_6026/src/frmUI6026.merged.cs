/*
 * Reads the type and slew rate of one analog output channel from the module and sets that
 * channel's row of controls to match. A type of 0x0f switches the row to its clear button and sets
 * DIEnBit. Any other type fills and selects the slew list and records the type in useChAOTypeCode.
 * In both cases the type list is then set to the matching item.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
  /// <summary>GetAOTypeSlew, which only frmUI6026.cs (left out for the fuller frmUI6026.AnalogOutput.cs) held.</summary>
  public partial class frmUI6026
  {
    private void GetAOTypeSlew(short chIndex)
    {
      short sRet = 0;
      byte channelType = 0;
      byte slewType = 0;
      bool isVlailed = false;

      // The four arrays hold channels 0 to 15 in order, so chIndex must be in that range; any
      // other value throws and lands in the catch.
      ComboBox[] types = { cboAOT0,cboAOT1,cboAOT2,cboAOT3,cboAOT4,cboAOT5,cboAOT6,cboAOT7,cboAOT8,cboAOT9,cboAOT10,cboAOT11,cboAOT12,cboAOT13,cboAOT14,cboAOT15 };
      ComboBox[] slews = { cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15 };
      Button[] btns = { bAO0,bAO1,bAO2,bAO3,bAO4,bAO5,bAO6,bAO7,bAO8,bAO9,bAO10,bAO11,bAO12,bAO13,bAO14,bAO15 };
      Button[] bClrs = { bClr0,bClr1,bClr2,bClr3,bClr4,bClr5,bClr6,bClr7,bClr8,bClr9,bClr10,bClr11,bClr12,bClr13,bClr14,bClr15 };
      string moduleId = gIO.module.ID;
      try
      {
        // actived is false while the controls change and is set back to true only if no exception
        // is thrown.
        actived = false;
        CmdDebug cmd = new CmdDebug("GetChTypeSlew_" + chIndex.ToString());
        sRet = AOProtocol.GetAOTypeSlew(gIO, ref cmd, chIndex, ref channelType, ref slewType);
        if (sRet == 0)
        {
          int index = 0;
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
            // A remainder below 2 takes the current names: 0x30 gives 0 and 0x01 gives 1, while
            // 0x32 gives 2 and takes the voltage names.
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
            slews[chIndex].SelectedIndex = slewType;
          }

          for (int j = 0; j < types[chIndex].Items.Count; j++)
          {
            string value = (string)types[chIndex].Items[j];
            // Characters 1 and 2 of each item are read as hex, so an item starting "[32]" matches
            // type 0x32; the loop does not break, so the last match wins.
            if (Convert.ToByte(value.Substring(1, 2), 16) == channelType)//Find which value is equal to getting value
            {
              types[chIndex].SelectedIndex = j;//Set ComboBox to equal getting value
              isVlailed = true;
            }
          }

          if(!isVlailed)
            MessageBox.Show(gIO.module.ID + "has not channel type " + string.Format("{0:X2}h", channelType), "Error");
        }
        actived = true;
      }
      catch (Exception ex)
      {
        EventCenter.Raise(ex.Message, "Exception at GetChTypeSlew");
      }
    }
  }
}
