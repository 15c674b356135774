/*
 * Reads a device's analog channels into the form's text boxes and keeps the paired Celsius and
 * Fahrenheit alarm fields in step. ReadAI makes one AIProtocol.ReadAI call per channel through
 * gIO, reusing one CmdDebug whose unsignedData flag is set before each call. The gas channels it
 * reads depend on substrings of uiCtrl.ID. The alarm button runs UpdateAlarmConfig between setting
 * and clearing Var.waitFlag, while the mode combo boxes and the limit boxes copy each edit across
 * to their partner in the other unit.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class frmDL103x : System.Windows.Forms.Form
	{
		/// <summary>
		/// AIValue and AIFormatValue are shared by every call and overwritten by each read. A
		/// failed read puts "Error" in that channel's box only, and the method goes on to the next
		/// channel.
		/// </summary>
		private void ReadAI()
		{
			short err = -1;
			short inputType = 0x0;		// 4~20mA
			float AIValue = 0;
            short AIFormatValue = 0;

            CmdDebug cmdDebug = new CmdDebug("ReadAI");
            
            // CO and CO2 are read only when the ID contains "DL1038"; for other IDs those two
            // boxes keep whatever text they already had.
            if (uiCtrl.ID.IndexOf("DL1038") >= 0)
            {
                cmdDebug.unsignedData = true;
                err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChCO, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.1
                if (err == Var.MODBUS_OK) txtAICO.Text = AIValue.ToString();
                else txtAICO.Text = "Error";

                cmdDebug.unsignedData = true;
                err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChCO2, inputType, 0xe, ref AIValue, ref AIFormatValue);  //unit 0.1
                if (err == Var.MODBUS_OK) txtAICO2.Text = AIValue.ToString();
                else txtAICO2.Text = "Error";
            }

            // The two checks on "CL225" are opposites, so each call reads exactly one of TVOC and
            // NH3.
            if (uiCtrl.ID.IndexOf("CL225") < 0)
            {
                cmdDebug.unsignedData = true;
                err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChTVOC, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.1
                if (err == Var.MODBUS_OK) txtTVOC.Text = AIValue.ToString();
                else txtTVOC.Text = "Error";
            }

            if (uiCtrl.ID.IndexOf("CL225") >= 0)
            {
                cmdDebug.unsignedData = true;
                err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChNH3, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.1
                if (err == Var.MODBUS_OK) txtNH3.Text = AIValue.ToString();
                else txtNH3.Text = "Error";
            }

            // The PM and particle-count channels are read for every ID, all with unsignedData set
            // to true.
            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPM25, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.1
            if (err == Var.MODBUS_OK) txtAIPM25.Text = AIValue.ToString();
            else txtAIPM25.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPM1, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.1
            if (err == Var.MODBUS_OK) txtAIPM1.Text = AIValue.ToString();
            else txtAIPM1.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPM10, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.1
            if (err == Var.MODBUS_OK) txtAIPM10.Text = AIValue.ToString();
            else txtAIPM10.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPCnt0, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 1 - 0.3um
            if (err == Var.MODBUS_OK) txtpCnt0.Text = AIValue.ToString();
            else txtpCnt0.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPCnt1, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 1 - 0.5um
            if (err == Var.MODBUS_OK) txtpCnt1.Text = AIValue.ToString();
            else txtpCnt1.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPCnt2, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 1 - 1.0um
            if (err == Var.MODBUS_OK) txtpCnt2.Text = AIValue.ToString();
            else txtpCnt2.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPCnt3, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 1 - 2.5um
            if (err == Var.MODBUS_OK) txtpCnt3.Text = AIValue.ToString();
            else txtpCnt3.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPCnt4, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 1 - 5.0um
            if (err == Var.MODBUS_OK) txtpCnt4.Text = AIValue.ToString();
            else txtpCnt4.Text = "Error";

            cmdDebug.unsignedData = true;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChPCnt5, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 1 - 10um
            if (err == Var.MODBUS_OK) txtpCnt5.Text = AIValue.ToString();
            else txtpCnt5.Text = "Error";

            // The humidity, temperature and dew point channels are read with unsignedData false,
            // so values below zero can come back.
            cmdDebug.unsignedData = false;
            err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChHumid, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.01
			if(err ==  Var.MODBUS_OK)
			{
                // When gIO.useProtocol is above zero the raw reading is in hundredths and is
                // divided by 100, so 2345 becomes 23.45; otherwise the returned value is used
                // unchanged. Both paths format it with Utility.Float2Str(…, 3, 2).
                if (gIO.useProtocol > 0) txtAIHumid.Text = Utility.Float2Str(AIValue / 100, 3,2);
                else txtAIHumid.Text = Utility.Float2Str(AIValue, 3,2);
			}
			else
			{
				txtAIHumid.Text = "Error";
			}

            cmdDebug.unsignedData = false;
			err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChTempC, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.01
			if(err ==  Var.MODBUS_OK)
			{
                if (gIO.useProtocol > 0) txtAITempC.Text = Utility.Float2Str(AIValue / 100, 3,2);
                else txtAITempC.Text = Utility.Float2Str(AIValue, 3,2);
			}
			else
			{
				txtAITempC.Text = "Error";
			}

            cmdDebug.unsignedData = false;
			err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChDewC, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.01
			if(err ==  Var.MODBUS_OK)
			{
                if (gIO.useProtocol > 0) txtAIDewC.Text = Utility.Float2Str(AIValue / 100, 3,2);
                else txtAIDewC.Text = Utility.Float2Str(AIValue, 3,2);
			}
			else
			{
				txtAIDewC.Text = "Error";
			}

            cmdDebug.unsignedData = false;
			err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChTempF, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.01
			if(err ==  Var.MODBUS_OK)
			{
                if (gIO.useProtocol > 0) txtAITempF.Text = Utility.Float2Str(AIValue / 100, 3,2);
                else txtAITempF.Text = Utility.Float2Str(AIValue, 3,2);
			}
			else
			{
				txtAITempF.Text = "Error";
			}
            cmdDebug.unsignedData = false;
			err = AIProtocol.ReadAI(gIO, ref cmdDebug, ChDewF, inputType, 0xe, ref AIValue, ref AIFormatValue);	//unit 0.01
			if(err ==  Var.MODBUS_OK)
			{
                if (gIO.useProtocol > 0) txtAIDewF.Text = Utility.Float2Str(AIValue / 100, 3,2);
                else txtAIDewF.Text = Utility.Float2Str(AIValue, 3,2);
			}
			else
			{
				txtAIDewF.Text = "Error";
			}
		}

        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            // The flag is set before waitReady is checked and is cleared on both paths. When
            // waitReady returns false, UpdateAlarmConfig is skipped.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Copies the mode selection to the Fahrenheit box. That box's own handler then sets this
        /// index back to the same value. ComboBox raises SelectedIndexChanged only when the index
        /// actually changes, so the exchange ends after one round trip. The other three mode
        /// handlers work the same way.
        /// </summary>
        private void cboModeTempC_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeTempF.SelectedIndex = cboModeTempC.SelectedIndex;
        }

        private void cboModeTempF_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeTempC.SelectedIndex = cboModeTempF.SelectedIndex;
        }

        private void cboModeDewC_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeDewF.SelectedIndex = cboModeDewC.SelectedIndex;
        }

        private void cboModeDewF_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboModeDewC.SelectedIndex = cboModeDewF.SelectedIndex;
        }

        /// <summary>
        /// Shared TextChanged-style handler for the Celsius limit boxes. The sender's Tag picks the
        /// Fahrenheit box that receives the converted value.
        /// </summary>
        private void TempCToF(object sender, EventArgs e)
        {
            TextBox innerTxtBox = (TextBox)sender;

            // The text must be non-empty and pass both numeric checks before Convert.ToSingle
            // runs; otherwise the partner box is left untouched.
            if ((innerTxtBox.Text != "") && (Var.IsNumeric(innerTxtBox.Text) == true && Document.IsNumber(innerTxtBox.Text)))
            {
                // Although it is named TempC, this variable holds the Fahrenheit result of the
                // conversion.
                float TempC = Utility.CToF(Convert.ToSingle(innerTxtBox.Text));
                // A Tag that matches none of the four cases writes nothing.
                switch (innerTxtBox.Tag.ToString())
                {
                    // Alarm Low
                    case "LoTC":
                        // The "000.00" format pads to at least three integer digits, so a result
                        // of 77 shows as "077.00".
                        txtLLimitTempF.Text = TempC.ToString("000.00");
                        break;
                    // Alarm High
                    case "HiTC":
                        txtHLimitTempF.Text = TempC.ToString("000.00");
                        break;
                    // Alarm Low
                    case "LoDC":
                        txtLLimitDewF.Text = TempC.ToString("000.00");
                        break;
                    // Alarm High
                    case "HiDC":
                        txtHLimitDewF.Text = TempC.ToString("000.00");
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of TempCToF for the Fahrenheit limit boxes: it converts to Celsius and writes to
        /// the box chosen by Tag. Writing the partner box may raise that box's own handler, which
        /// converts the value back.
        /// </summary>
        private void TempFToC(object sender, EventArgs e)
        {
            TextBox innerTxtBox = (TextBox)sender;

            if ((innerTxtBox.Text != "") && (Var.IsNumeric(innerTxtBox.Text) == true && Document.IsNumber(innerTxtBox.Text)))
            {
                // Although it is named TempF, this variable holds the Celsius result.
                float TempF = Utility.FToC(Convert.ToSingle(innerTxtBox.Text));
                switch (innerTxtBox.Tag.ToString())
                {
                    // Alarm Low
                    case "LoTF":
                        // A negative result keeps its sign in front of the padding, so -5 shows as
                        // "-005.00".
                        txtLLimitTempC.Text = TempF.ToString("000.00");
                        break;
                    // Alarm High
                    case "HiTF":
                        txtHLimitTempC.Text = TempF.ToString("000.00");
                        break;
                    // Alarm Low
                    case "LoDF":
                        txtLLimitDewC.Text = TempF.ToString("000.00");
                        break;
                    // Alarm High
                    case "HiDF":
                        txtHLimitDewC.Text = TempF.ToString("000.00");
                        break;
                }
            }
        }
	}
}
