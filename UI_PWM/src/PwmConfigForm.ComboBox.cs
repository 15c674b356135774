/*
 * Sends the output-level choice in cboPWMLevel to the device as two inverse bits, then reads the
 * setting back into the combo box.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
	public partial class PwmConfigForm : Form
	{
        private void cboPWMLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    CmdDebug act = new CmdDebug("Set_PWM_Output_Level_Inverse");
                    byte reverse0, reverse1;
                    reverse0 = 0;
                    reverse1 = 0;
                    int selectedIdx = cboPWMLevel.SelectedIndex;
                    // The index packs both bits: index 2 gives reverse0 0 and reverse1 1, and
                    // index 3 sets both; GetInverseOption rebuilds the index the same way.
                    reverse0 = (byte) (selectedIdx & 0x1);
                    reverse1 = (byte)((selectedIdx>>1) & 0x1);
                    short status = DIOProtocol.SetPWMReverseOption(IoDevice, ref act, reverse0, reverse1);
                    if (status==0) GetInverseOption(); //Read action again.
                }
                Var.waitFlag = false;
            }
        }//end cboPWMLevel_SelectedIndexChanged
	}
}
