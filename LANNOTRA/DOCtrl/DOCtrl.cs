/*
 * Builds a WinForms control that shows one check box per digital output channel of the module
 * described by gIO, and lets the user read the live output word, the power-on value or the safe
 * value, and write any of them. The constructor creates the designer controls, builds and places
 * the channel boxes in InitDO, records every caption with GetUIText, and then swaps the captions
 * for translations in LoadUIText. A caller drives UpdateDO, which shows the value chosen by the
 * three radio buttons. In live mode a box click writes to the device through DIOProtocol, either
 * one bit or the whole word packed from doBit. Modules that have analog channels keep their
 * power-on and safe words together through AIProtocol, so powerOnBit and safeBit mirror those
 * words.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using System.Reflection;

namespace LANNOTRA
{
	#region DOCtrl
	/// <summary>
	/// User control for one module's digital outputs; all device traffic goes through gIO and the
	/// protocol helpers.
	/// </summary>
	public class DOCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The constructor fills this from the executing assembly's name, and assemVer from that
		/// assembly's version string.
		/// </summary>
		public string assemName = string.Empty;
		public string assemVer = string.Empty;
		public string protoVer = string.Empty;
		#region privateParameters
		/// <summary>
		/// Module description and language tables; every protocol call and the DOCh property read
		/// through it, so it must be set before InitDO runs.
		/// </summary>
		private CIO gIO;
		/// <summary>
		/// One check box per channel; the array index, the channel number and each box's Tag all
		/// match.
		/// </summary>
		private CheckBox[] btnDO;
		/// <summary>
		/// 0/1 state per channel. DOButtonHandler edits single entries, a successful live read in
		/// UpdateDO replaces the whole array, and the power-on and safe buttons pack it into a word
		/// with bit i set for channel i.
		/// </summary>
		private byte[] doBit;
		/// <summary>
		/// Last power-on word read or written through AIProtocol; set only for modules with analog
		/// channels.
		/// </summary>
		private uint powerONValue;
		/// <summary>
		/// Per-channel power-on bits for modules with analog channels; GetPowerOnSafeConfig fills
		/// it from the device, and btnPowerOn_Click copies doBit into it before SetPowerOnSafeValue
		/// packs it.
		/// </summary>
		public byte[] powerOnBit;
		/// <summary>
		/// Per-channel safe bits, kept the same way as powerOnBit but updated by
		/// btnSafeValue_Click.
		/// </summary>
		public byte[] safeBit;
		private Color offColor;
		private Color onColor;
		private Color offForeColor;
		private Color onForeColor;
		private Label lbDOStatus;
		private RadioButton rdo_SA;
		private RadioButton rdo_PO;
		private RadioButton rdo_DO;
		private Button btnSafeValue;
		private Button btnPowerOn;
		private CheckBox ckEnablePowerON;
		private Label lbDOHex;
		private Label lbDOBit;

		/// <summary>
		/// Constructor argument. When it is set, InitDO seeds OffLineDO from the device's power-on
		/// word, and UpdateDO shows OffLineDO instead of reading when useProtocol is below 1.
		/// </summary>
		private bool OffLineFlag = false;
		private bool hasSafeValue = true;
		/// <summary>
		/// Guards ckEnablePowerON_CheckStateChanged so that setting the check box from code sends
		/// no command; Get8KDOPowerONStatus clears it while it updates the box.
		/// </summary>
		private bool activated = false;
		/// <summary>
		/// Packed output word for offline display; DOButtonHandler stores every word it builds
		/// without a protocol here, including when offline, when no write is sent.
		/// </summary>
		private uint OffLineDO = 0;
		/// <summary>
		/// Last safe word read or written through AIProtocol.
		/// </summary>
		private uint safeValue = 0;
		/// <summary>
		/// Set by EnableAlarmLock; while it is true, UpdateDO's live branch disables both set
		/// buttons.
		/// </summary>
		private bool lockOutput = false;
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region public methods
		/// <summary> 
        /// Initialization User interface components
        /// </summary>
		/// <param name="io">model info</param>
        public DOCtrl(CIO io, bool ifOffline)
        {
            // Reads the name and version of the assembly that contains this control.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            AssemblyName myAssemName = myAssembly.GetName();
            assemName = myAssemName.Name;
            assemVer = myAssemName.Version.ToString();
            
            // Must run first, because InitDO positions new boxes relative to lbDOBit and moves the
            // radio buttons and set buttons that this creates.
            InitializeComponent();
            onColor = System.Drawing.Color.Red;
            onForeColor = System.Drawing.Color.DimGray;
            offColor = System.Drawing.Color.FromArgb(64, 0, 0);
            offForeColor = System.Drawing.Color.LightGray;
            gIO = io;
            OffLineFlag = ifOffline;
            // DOCh reads gIO.module.doCh, so gIO must already be assigned; doBit keeps this length
            // for the life of the control.
            btnDO = new CheckBox[DOCh];
            doBit = new byte[DOCh];
            InitDO();
            // Set once layout and the first device reads are done, so user changes to the power-on
            // check box from now on reach the device.
            activated = true;
            // Records the current texts, including the "CH:nn" captions InitDO just created. When
            // no language table is saved yet, those texts are saved as the English table before
            // LoadUIText applies translations.
            GetUIText();
            if(!gIO.LangSaved)
		    {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
            LoadUIText();
        }
		#endregion
		#region private methods
		/// <summary>
		/// Creates the channel boxes, places the remaining controls relative to them, hides
		/// features by module ID and firmware, sizes the control, then loads the power-on and safe
		/// values. Any exception, including a module ID shorter than two characters in the
		/// Substring checks, is reported through EventCenter and leaves layout partly done.
		/// </summary>
		private void InitDO()
		{
			try
			{
                int xL = 20;
                int yT = 70;
                int dXmargin = 15;
                int dYmargin = 22;
                int uiButtonWidth = 70;
                int uiButtonHeight = 22;
                int preLoc = 0;
                int row = 0;                 
                btnDO = new CheckBox[DOCh];
                powerOnBit = new byte[DOCh];
                safeBit = new byte[DOCh];
                // The first row of boxes starts 5 pixels below the bit label.
                preLoc = lbDOBit.Top + lbDOBit.Height + 5;

                // Channels are laid out in rows of 8. Each new row starts 2 pixels below the first
                // box of the row above. For example, channel 10 has row 1 and column 2, so x =
                // 20 + 2 * (70 + 15) = 190, and y is just under channel 0.
                for (int i = 0; i < DOCh; i++)
                {
                    // With one or two channels, the boxes sit on the bit label's line to its
                    // right. With two channels, the label's left 20 plus width 80 gives x = 100
                    // for channel 0 and 100 + 85 = 185 for channel 1.
                    if (DOCh > 2)
                    {
                        row = i / 8;
                        if ( row > 0 )
                           preLoc = btnDO[(row - 1) * 8].Top + btnDO[(row - 1) * 8].Height + 2;
                        btnDO[i] = new CheckBox();
                        btnDO[i].Width = uiButtonWidth;
                        btnDO[i].Height = uiButtonHeight;
                        btnDO[i].Name = "DO" + i.ToString();
                        btnDO[i].Text = "CH:" + i.ToString("D2");
                        // DOButtonHandler parses this Tag back into the index for btnDO and doBit.
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = System.Drawing.Color.Black;
                        btnDO[i].Location = new System.Drawing.Point(xL + i % 8 * (btnDO[i].Width + dXmargin), preLoc);
                    }
                    else
                    {
						btnDO[i] = new CheckBox();
                        btnDO[i].Width = uiButtonWidth;
                        btnDO[i].Height = uiButtonHeight;
                        btnDO[i].Name = "DO" + i.ToString();
                        btnDO[i].Text = "CH:" + i.ToString("D2");
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = System.Drawing.Color.Black;
                        btnDO[i].Location = new System.Drawing.Point(lbDOBit.Left + lbDOBit.Width + i % 8 * (btnDO[i].Width + dXmargin), lbDOBit.Top);
					}
					// Every box shares one click handler, which tells channels apart by Tag.
					btnDO[i].Click += new System.EventHandler(this.DOButtonHandler);
					this.Controls.Add(btnDO[i]);
				}
				// Both readout labels start hidden. With more than two channels they are moved 5
				// pixels below the last box.
				lbDOStatus.Visible = false;
                lbDOHex.Visible = false;
                if (DOCh > 2)
                {
                    lbDOStatus.Location = new System.Drawing.Point(lbDOBit.Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 5);
                    lbDOHex.Left = lbDOStatus.Left + lbDOStatus.Width;
                    lbDOHex.Top = lbDOStatus.Top;
                }
                // Modules flagged remote8K show an enable check box whose state is read from the
                // device, and the set buttons go 60 and 100 pixels below the last row. In this
                // case the radio buttons keep their designer positions.
                if (gIO.module.remote8K == true && gIO.module.doCh > 0)
				{
					ckEnablePowerON.Visible = true;
					// Runs while activated is still false and clears it again, so setting the
					// check box here sends nothing to the device.
					Get8KDOPowerONStatus();
                    ckEnablePowerON.Location = new System.Drawing.Point(btnDO[0].Left, btnDO[DOCh - 1].Top + 60);
					btnPowerOn.Location = new System.Drawing.Point(btnDO[0].Left, ckEnablePowerON.Top + 40);
				}
				else
				{
                    // Otherwise the power-on button goes 10 pixels below the last channel row,
                    // with the three radio buttons stacked under it 5 pixels apart.
                    if (DOCh > 2)
                    {
                        btnPowerOn.Location = new System.Drawing.Point(lbDOBit.Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 10);
                        rdo_DO.Location = new System.Drawing.Point(lbDOBit.Left, btnPowerOn.Top + btnPowerOn.Height + 5);
                    }
                    else
                    {
                        lbDOHex.Visible = false;
                        lbDOStatus.Visible = false;
                        btnPowerOn.Location = new System.Drawing.Point(lbDOBit.Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 10);
                        rdo_DO.Location = new System.Drawing.Point(btnPowerOn.Left, btnPowerOn.Top + btnPowerOn.Height + 5);
                    }
					rdo_PO.Location = new System.Drawing.Point(rdo_DO.Left, rdo_DO.Top + rdo_DO.Height + 5);
					rdo_SA.Location = new System.Drawing.Point(rdo_PO.Left, rdo_PO.Top + rdo_PO.Height + 5);
				}
                // For this module ID the set buttons and mode radios are hidden, channel 0 cannot
                // be clicked, and the status label is relabeled.
                if (gIO.module.ID == "PIR130")
                {
                    btnSafeValue.Visible = false;
                    rdo_DO.Visible = false;
                    rdo_PO.Visible = false;
                    rdo_SA.Visible = false;
                    btnPowerOn.Visible = false;
                    btnDO[0].Enabled = false;
                    lbDOStatus.Text = "Relay Status";
                }
                else
                {
                    btnSafeValue.Location = new System.Drawing.Point(btnPowerOn.Left + btnPowerOn.Width + 5, btnPowerOn.Top);
                }

                // IDs starting with "XV", and "LC101", have no safe value, so its button and radio
                // are hidden; LoadSafe and the call below make the same check.
                if (gIO.module.ID.Substring(0, 2) == "XV" || gIO.module.ID == "LC101")
				{
					btnSafeValue.Visible = false;
					rdo_SA.Visible = false;
				}

                if (!gIO.isOffline)
                {
                    // Online modules that use a protocol, have an ID starting with "70" and a
                    // firmware number below 512 from Utility.ToFirmware also hide the safe value
                    // controls.
                    if (gIO.useProtocol > 0 && gIO.module.ID.Substring(0, 2) == "70" && (Utility.ToFirmware(gIO.module.Firmware) < 512))
                    {
                        btnSafeValue.Visible = false;
                        rdo_SA.Visible = false;
                    }
                }
                
                // Height follows rdo_SA's position even when it is hidden.
                this.Height = rdo_SA.Top + rdo_SA.Height + 80;
                // Width follows the safe button for fewer than 4 channels, the last box for 4 to
                // 7, and the eighth box from 8 up, because rows wrap at 8. With 8 channels, box 7
                // sits at 20 + 7 * 85 = 615, so the width is 615 + 70 + 20 = 705.
                if (DOCh < 4)
                    this.Width = btnSafeValue.Left + btnSafeValue.Width + 80;
                else if ((DOCh >= 4) && (DOCh < 8))
                {
                    this.Width = btnDO[DOCh - 1].Left + btnDO[DOCh - 1].Width + 20;
                }
                else
                    this.Width = btnDO[7].Left + btnDO[7].Width + 20;

				// Offline, the display word starts from the power-on word returned by
				// GetDOPowerON.
				if(OffLineFlag)
				{
					short iRet = 0;
					CmdDebug cmd = new CmdDebug("GetDOPowerON");
					uint powerOnWord = 0;
					byte[] powerOnBits = new byte[DOCh];
					iRet = DIOProtocol.GetDOPowerON(gIO, ref cmd, ref powerOnWord, powerOnBits);
					OffLineDO = powerOnWord;
				}
                // On an auto-configured online module the set buttons start disabled; UpdateDO's
                // live branch enables them again.
                if (gIO.module.autoConfig && !gIO.isOffline)
				{
                    btnPowerOn.Enabled = false;
                    btnSafeValue.Enabled = false;
				}
				// For modules with analog channels this only caches powerOnBit and safeBit and
				// disables the boxes while rdo_DO is checked; otherwise UpdatePO shows the
				// power-on value and also disables the boxes.
				LoadPO();
                if (!(gIO.module.ID.Substring(0, 2) == "XV" || gIO.module.ID == "LC101")) LoadSafe();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Init DO failed ");
            }
        }

        /// <summary>
        /// Reads whether the device has its power-on value enabled (1 means yes) and mirrors the
        /// answer into the check box and the power-on button. It clears activated while doing so,
        /// so the check box handler does not send a command back, and sets it again at the end.
        /// </summary>
        private void Get8KDOPowerONStatus()
        {
            activated = false;
            if (gIO.module.remote8K == true && gIO.module.doCh > 0)
            {
                CmdDebug cmd = new CmdDebug("GetPowerONStatus");
                short s = 0;
                DIOProtocol.GetPowerONStatus(gIO, ref cmd, ref s);
                if (s == 1)
                {
                    btnPowerOn.Enabled = true;
                    ckEnablePowerON.Checked = true;
                }
                else
                {
                    btnPowerOn.Enabled = false;
                    ckEnablePowerON.Checked = false;
                }
            }
            activated = true;
        }

        /// <summary>
        /// Writes to the device only in live mode; in the power-on and safe modes the load methods
        /// disable the boxes.
        /// </summary>
        private void DOButtonHandler(object sender, System.EventArgs e)
        {
            if (rdo_DO.Checked)
            {
                short iRet = 0, iVal = 0;
                CmdDebug cmd = new CmdDebug("");
                // The flag is raised before waitReady and cleared afterwards whether or not
                // waitReady succeeds.
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    cmd = new CmdDebug("DO_");
                    uint d = 0;
                    // The clicked box's Tag gives the channel index; the variable is reused later
                    // as the index argument.
                    iRet = short.Parse(((CheckBox)sender).Tag.ToString());
                    if (btnDO[iRet].Checked)
                        doBit[iRet] = 1;
                    else
                        doBit[iRet] = 0;
                    // With a protocol, only the clicked bit is written. Otherwise the whole word
                    // is packed from doBit: doBit {1,0,1} gives 1 + 4 = 5.
                    if (gIO.useProtocol > 0)
                        iVal = DIOProtocol.WriteDOBit(gIO, ref cmd, iRet, doBit[iRet]);
                    else
                    {
                        for (int i = 0; i < DOCh; i++)
                        {
                            d = d + ((uint)doBit[i] << i);
                        }
                        // Offline, nothing is sent, but the word is kept so UpdateDO can show it.
                        if (!gIO.isOffline)
                            iVal = DIOProtocol.WriteDO(gIO, ref cmd, d);
                        OffLineDO = d;
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// lockBit must hold at least doCh entries; each channel box is disabled where its entry is
        /// 1. lockOutput ends up holding the last channel's state, so it is true only when the
        /// highest channel is locked. A later successful live read in UpdateDO enables every box
        /// again.
        /// </summary>
        public void EnableAlarmLock(byte[] lockBit)
        {
            for (int i = 0; i < gIO.module.doCh; i++)
            {
                if (lockBit[i] == 1)
                {
                    lockOutput = true;
                    btnDO[i].Enabled = false;
                }
                else
                {
                    lockOutput = false;
                    btnDO[i].Enabled = true;
                }
            }
        }

        /// <summary> 
        /// Update DO UI
        /// </summary>
        public void UpdateDO()
        {
            {
                // Refreshes the display for the checked radio button. Live mode reads the output
                // word and sets the boxes from it; the power-on and safe modes disable both set
                // buttons and reload the stored value.
                short iRet = 0;
                uint doWord = 0, d2 = 0, d3 = 0;
                CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");
                byte[] doval = new byte[DOCh];

                if (rdo_DO.Checked)
                {
                    btnPowerOn.Enabled = true;
                    btnSafeValue.Enabled = true;
                    lbDOStatus.Text = "DO Value";
                    lbDOStatus.BackColor = this.BackColor;
                    // This branch applies only to auto-configured modules that are online and not
                    // in offline mode.
                    if (gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline)
                    {
                        doWord = 0;
                        byte[] doBits = new byte[gIO.module.doCh];
                        cmd = new CmdDebug("ReadDO");

                        if (OffLineFlag && gIO.useProtocol < 1)
                        {
                            doWord = OffLineDO;
                            Protocol.toBinary(doWord, DOCh, doBits);
                            iRet = 0;
                        }
                        else
                        {
                            iRet = DIOProtocol.ReadDO(gIO, ref cmd, ref doWord, doBits);
                        }
                        if (iRet == 0)
                        {
                            // Here the hex text is updated only while the label is visible.
                            if (lbDOHex.Visible)
                            {
                                lbDOHex.BackColor = System.Drawing.Color.DimGray;
                                lbDOHex.ForeColor = System.Drawing.Color.White;
                                // Hex width follows the channel count: up to 8 channels gives two
                                // digits, up to 16 gives four, and more gives eight. A 12-channel
                                // word of 0xA5 shows as "00A5h".
                                if (DOCh <= 8)
                                {
                                    lbDOHex.Text = doWord.ToString("X2") + "h";
                                }
                                else if ((DOCh > 8) && (DOCh <= 16))
                                {
                                    lbDOHex.Text = doWord.ToString("X4") + "h";
                                }
                                else
                                {
                                    lbDOHex.Text = doWord.ToString("X8") + "h";
                                }
                            }
                            // doBit takes the device's bits, so the next click or set button packs
                            // the device state plus that one change.
                            doBit = doBits;
                            for (int i = 0; i < DOCh; i++)
                            {
                                btnDO[i].Enabled = true;
                                if (doBits[i] == 1)
                                    btnDO[i].Checked = true;
                                else
                                    btnDO[i].Checked = false;
                            }
                        }
                    }
                    else
                    {
                        // On remote8K modules the power-on button follows the enable check box
                        // instead of lockOutput.
                        if (gIO.module.remote8K == true && gIO.module.doCh > 0)
                        {
                            if (ckEnablePowerON.Checked == true)
                                btnPowerOn.Enabled = true;
                            else
                                btnPowerOn.Enabled = false;
                        }
                        else
                        {
                            // A lock disables both set buttons; "PIR130" modules leave them as
                            // InitDO set them.
                            if (lockOutput)
                                btnPowerOn.Enabled = false;
                            else
                            {
                                if (gIO.module.ID != "PIR130")
                                {
                                    btnPowerOn.Enabled = true;
                                }
                            }
                        }
                        if (lockOutput)
                            btnSafeValue.Enabled = false;
                        else
                        {
                            if (gIO.module.ID != "PIR130")
                            {
                                btnSafeValue.Enabled = true;
                            }
                        }
                        doWord = 0;
                        byte[] doBits = new byte[gIO.module.doCh];
                        cmd = new CmdDebug("ReadDO");

                        // Offline without a protocol, OffLineDO is split into bits by
                        // Protocol.toBinary and treated as a successful read.
                        if (OffLineFlag && gIO.useProtocol < 1)
                        {
                            doWord = OffLineDO;
                            Protocol.toBinary(doWord, DOCh, doBits);
                            iRet = 0;
                        }
                        else
                        {
                            iRet = DIOProtocol.ReadDO(gIO, ref cmd, ref doWord, doBits);
                        }
                        if (iRet == 0)
                        {
                            lbDOHex.BackColor = System.Drawing.Color.DimGray;
                            lbDOHex.ForeColor = System.Drawing.Color.White;
                            if (DOCh <= 8)
                            {
                                lbDOHex.Text = doWord.ToString("X2") + "h";
                            }
                            else if ((DOCh > 8) && (DOCh <= 16))
                            {
                                lbDOHex.Text = doWord.ToString("X4") + "h";
                            }
                            else
                            {
                                lbDOHex.Text = doWord.ToString("X8") + "h";
                            }
                            doBit = doBits;
                            for (int i = 0; i < DOCh; i++)
                            {
                                btnDO[i].Enabled = true;
                                if (doBits[i] == 1)
                                    btnDO[i].Checked = true;
                                else
                                    btnDO[i].Checked = false;
                            }
                        }
                    }
                }
                else
                {
                    // In these modes the boxes show a stored value, so both set buttons are
                    // disabled and the value cannot be written back.
                    if (rdo_PO.Checked)
                    {
                        btnSafeValue.Enabled = false;
                        btnPowerOn.Enabled = false;
                        LoadPO();
                    }
                    else if (rdo_SA.Checked)
                    {
                        btnSafeValue.Enabled = false;
                        btnPowerOn.Enabled = false;
                        LoadSafe();
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Sets the status caption, then reads the power-on value: modules with any analog channel
        /// use the combined AIProtocol read, and the others use the DIO read.
        /// </summary>
        public void LoadPO()
        {
            lbDOStatus.Text = "Power On Value";
            if (gIO.module.aiCh > 0 || gIO.module.aoCh > 0)
            {
                GetPowerOnSafeConfig();
            }
            else
                UpdatePO();
            return;
        }

        public void LoadSafe()
        {
            // Does nothing for IDs starting with "XV" or equal to "LC101".
            if (gIO.module.ID.Substring(0, 2) != "XV" && gIO.module.ID != "LC101")
            {
                uint iTemp = 0;
                uint iVal = 0;
                byte[] doval = new byte[DOCh];
                short iRet = -1;
                lbDOStatus.Text = "Safe Value";

                if (gIO.module.aiCh > 0 || gIO.module.aoCh > 0)
                {
                    GetPowerOnSafeConfig();
                }
                else
                {
                    CmdDebug cmd = new CmdDebug("GetDOSafeValue");
                    // A successful read returns the packed word in iVal and one 0/1 per channel in
                    // doval; the boxes then show it read-only.
                    iRet = DIOProtocol.GetDOSafeValue(gIO, ref cmd, ref iVal, doval);
                    if (iRet == 0)
                    {
                        lbDOHex.BackColor = System.Drawing.Color.DimGray;
                        lbDOHex.ForeColor = System.Drawing.Color.White;
                        if (DOCh <= 8)
                            lbDOHex.Text = iVal.ToString("X2") + "h";
                        else if ((DOCh > 8) && (DOCh <= 16))
                            lbDOHex.Text = iVal.ToString("X4") + "h";
                        else
                            lbDOHex.Text = iVal.ToString("X8") + "h";
                        for (iRet = 0; iRet < DOCh; iRet++)
                        {
                            btnDO[iRet].Enabled = false;
                            if (doval[iRet] == 1)
                                btnDO[iRet].Checked = true;
                            else
                                btnDO[iRet].Checked = false;
                        }
                    }
                }
            }
        }

        private void UpdatePO()
        {
            short iRet = 0;
            uint iTemp = 0;
            uint iVal = 0;
            byte[] doval = new byte[DOCh];
            CmdDebug cmd = new CmdDebug("GetDOPowerON");
            // On failure, the hex label and boxes keep their previous state.
            iRet = DIOProtocol.GetDOPowerON(gIO, ref cmd, ref iVal, doval);
            if (iRet == 0)
            {
                lbDOHex.BackColor = System.Drawing.Color.DimGray;
                lbDOHex.ForeColor = System.Drawing.Color.White;
                if (DOCh <= 8)
                    lbDOHex.Text = iVal.ToString("X2") + "h";
                else if ((DOCh > 8) && (DOCh <= 16))
                    lbDOHex.Text = iVal.ToString("X4") + "h";
                else
                    lbDOHex.Text = iVal.ToString("X8") + "h";
                for (iRet = 0; iRet < DOCh; iRet++)
                {
                    btnDO[iRet].Enabled = false;
                    if (doval[iRet] == 1)
                        btnDO[iRet].Checked = true;
                    else
                        btnDO[iRet].Checked = false;
                }
            }
        }

        /// <summary>
        /// One AIProtocol call returns both the power-on and safe words; they are cached and split
        /// into powerOnBit and safeBit with doCh bits each. The boxes are disabled in every mode,
        /// but they and the hex label are refreshed only when rdo_PO or rdo_SA is checked. Returns
        /// the protocol status, with 0 meaning success.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short iRet = 0;
            ushort iPOutput = 0;
            ushort iSOutput = 0;
            CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");
            iRet = AIProtocol.GetPower_Safe_AI(gIO, ref cmd, ref iPOutput, ref iSOutput);
            if (iRet == 0)
            {
                powerONValue = iPOutput;
                safeValue = iSOutput;

                Protocol.toBinary((uint)iPOutput, gIO.module.doCh, powerOnBit);
                Protocol.toBinary((uint)iSOutput, gIO.module.doCh, safeBit);
                
                for (short i = 0; i < DOCh; i++)
                {
                    btnDO[i].Enabled = false;
                    if (rdo_PO.Checked)
                    {
						lbDOHex.BackColor = System.Drawing.Color.DimGray;
						lbDOHex.ForeColor = System.Drawing.Color.White;
						if (DOCh <= 8)
							lbDOHex.Text = iPOutput.ToString("X2") + "h";
						else if ((DOCh > 8) && (DOCh <= 16))
							lbDOHex.Text = iPOutput.ToString("X4") + "h";
						else
							lbDOHex.Text = iPOutput.ToString("X8") + "h";
                        if (powerOnBit[i] == 1)
                            btnDO[i].Checked = true;
                        else
                            btnDO[i].Checked = false;
                    }
                    else if (rdo_SA.Checked)
                    {
						lbDOHex.BackColor = System.Drawing.Color.DimGray;
						lbDOHex.ForeColor = System.Drawing.Color.White;
						if (DOCh <= 8)
							lbDOHex.Text = iSOutput.ToString("X2") + "h";
						else if ((DOCh > 8) && (DOCh <= 16))
							lbDOHex.Text = iSOutput.ToString("X4") + "h";
						else
							lbDOHex.Text = iSOutput.ToString("X8") + "h";
                        if (safeBit[i] == 1)
                            btnDO[i].Checked = true;
                        else
                            btnDO[i].Checked = false;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Channel count, read from gIO.module.doCh on each use; the arrays were sized from it at
        /// construction.
        /// </summary>
        private short DOCh
        {
            get { return gIO.module.doCh; }
        }

        /// <summary>
        /// Packs the current box pattern (doBit) into a word and stores it as the power-on value.
        /// Modules with analog channels copy doBit into powerOnBit and rewrite both words, reusing
        /// the cached safeBit; others call SetDOPowerON. LoadPO runs afterwards even when waitReady
        /// fails.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            short iRet = 0;
            CmdDebug cmd = new CmdDebug("SetDO_PowerON");
            uint d1 = 0;
            for (i = 0; i < DOCh; i++)
            {
                // Channel i sets bit i: doBit {0,1,1,0} gives 2 + 4 = 6.
                d1 = d1 + ((uint)doBit[i] << i);
            }
            uint d2 = 0;
            for (i = 0; i < DOCh; i++)
            {
                d2 = d2 + ((uint)doBit[i] << i);
            }
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (gIO.module.aiCh > 0 || gIO.module.aoCh > 0)
                {
                    for (i = 0; i < DOCh; i++)
                    {
                        powerOnBit[i] = doBit[i];
                    }
                    SetPowerOnSafeValue();
                }
                else
                {
                    iRet = DIOProtocol.SetDOPowerON(gIO, ref cmd, d1);
                }
            }
            Var.waitFlag = false;
			LoadPO();
        }

        /// <summary>
        /// This guard excludes any ID containing "XV" anywhere, not only as a prefix as elsewhere
        /// in this class. For analog modules it copies doBit into safeBit and rewrites both words
        /// with the cached powerOnBit; otherwise it sends the packed word through SetSafeValue.
        /// </summary>
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
            if (gIO.module.ID.IndexOf("XV") < 0)
            {
                int i;
                short iRet = 0;
                CmdDebug cmd = new CmdDebug("SetDO_SafeValue");
                uint d1 = 0;
                for (i = 0; i < DOCh; i++)
                {
                    d1 = d1 + ((uint)doBit[i] << i);
                }
                uint d2 = 0;
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    for (i = 0; i < DOCh; i++)
                    {
                        d2 = d2 + ((uint)doBit[i] << i);
                    }
                    if (gIO.module.aiCh > 0 || gIO.module.aoCh > 0)
                    {
                        for (i = 0; i < DOCh; i++)
                        {
                            safeBit[i] = doBit[i];
                        }
                        SetPowerOnSafeValue();
                    }
                    else
                    {
                        iRet = DIOProtocol.SetSafeValue(gIO, ref cmd, d2);
                    }
                }
                Var.waitFlag = false;
                LoadSafe();
            }
        }

        /// <summary>
        /// Packs powerOnBit and safeBit into 16-bit words and writes them in one AIProtocol call.
        /// Bits for channel 16 and up do not fit the ushort cast and are dropped; powerOnBit
        /// {0,1,1} gives 6. The cached words change only when the call returns 0.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short iRet = 0;
            CmdDebug cmd = new CmdDebug("SetPower_Safe_AI");
            ushort powerOnWord = 0;
            for (int i = 0; i < DOCh; i++)
            {
                powerOnWord = (ushort)(powerOnWord + (powerOnBit[i] << i));
            }
            ushort safeWord = 0;
            for (int i = 0; i < DOCh; i++)
            {
                safeWord = (ushort)(safeWord + (safeBit[i] << i));
            }
            iRet = AIProtocol.SetPower_Safe_AI(gIO, ref cmd, powerOnWord, safeWord);
            if (iRet == 0)
            {
                powerONValue = powerOnWord;
                safeValue = safeWord;
            }
            return iRet;
        }

        private void ckEnablePowerON_CheckStateChanged(object sender, System.EventArgs e)
        {
            short si = -1;
            // Changes made from code while activated is false are ignored.
            if (activated)
            {
                CmdDebug cmd;
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    // Clearing the box disables the power-on value on the device; checking it
                    // writes the current box pattern as the power-on word.
                    if (ckEnablePowerON.Checked == false)
                    {
                        cmd = new CmdDebug("DisablePowerOnValue");
                        DIOProtocol.DisablePowerOnValue(gIO, ref cmd);
                    }
                    else
                    {
                        cmd = new CmdDebug("SetPowerOnValue");
                        uint powerOnWord = 0;
                        for (int i = 0; i < DOCh; i++)
                        {
                            powerOnWord = powerOnWord + ((uint)doBit[i] << i);
                        }
                        si = DIOProtocol.SetDOPowerON(gIO, ref cmd, powerOnWord);
                    }
                    // Re-reads the device state so the check box and button match what the device
                    // reports; activated is false during this, so the handler is not entered
                    // again.
                    Get8KDOPowerONStatus();
                }
                Var.waitFlag = false;
            }
        }

        private void DOCtrl_Click(object sender, EventArgs e)
        {
        }
		#endregion

        /// <summary>
        /// Applies the Var font settings, then translates captions. A control whose trimmed text
        /// equals uiName[k] gets uiValue[k], so the two lists must stay parallel, and the first
        /// match wins. The search covers top-level controls, panels, tab pages, and panels or tabs
        /// nested in them to a fixed depth. Translated labels, buttons and check boxes get fixed
        /// heights; radio buttons keep theirs.
        /// </summary>
        private void LoadUIText()
        {
			// Both loads must finish before the loop, which reads Var.fontStype, Var.fontSize,
			// Var.fontType, gIO.uiName and gIO.uiValue.
			Document.LoadSystemPara();
            FontStyle fs = new FontStyle();
            float txtSize = 10;
            int index = 0;
			Document.LoadUIText(ref gIO);
			try
			{
				// Fonts are set only on top-level controls; children of a panel or tab that have
				// no font of their own inherit it through the WinForms ambient Font property.
				foreach (Control ctl in base.Controls)
				{
					//------------font---------------
					if(Var.fontStype == 0)
						fs = FontStyle.Regular;
					else
						fs = FontStyle.Italic;
					txtSize = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        ctl.Font = new Font("Arial", txtSize, fs);
                    }
                    else
                    {
                        ctl.Font = new Font("Tahoma", txtSize, fs);
                    }
					//---------language--------------
					if( !(ctl is ComboBox) )
					{
						if( !(ctl is Panel) )
						{
							if(ctl is TabControl)
							{
								TabControl tabTmp = (TabControl)ctl;
								for(int j = 0; j < tabTmp.TabPages.Count; j++ )
								{
									// Tab page titles are matched the same way as control texts.
									index = 0;
									foreach(string s in gIO.uiName)
									{
										if(tabTmp.TabPages[j].Text.Trim() == s)
										{
											tabTmp.TabPages[j].Text = gIO.uiValue[index];
											break;
										}
										index++;
									}
									foreach( Control ctlTmp in tabTmp.TabPages[j].Controls)
									{
	                                    // Nested input controls are skipped so their contents are
	                                    // not replaced.
	                                    if (!(ctlTmp is ComboBox) && !(ctlTmp is TextBox) && !(ctlTmp is NumericUpDown) && !(ctlTmp is ListBox))
										{
											if(ctlTmp is Panel)
											{
												Panel pl = (Panel)ctlTmp;
												foreach(Control ctlTmp1 in pl.Controls)
												{
													if (!(ctlTmp1 is ComboBox) && !(ctlTmp1 is TextBox) && !(ctlTmp1 is NumericUpDown) && !(ctlTmp1 is ListBox))
													{
														if(ctlTmp1 is Panel)
														{
															Panel plInner = (Panel)ctlTmp1;
															foreach(Control ctlTmp3 in plInner.Controls)
															{
																if (!(ctlTmp3 is ComboBox) && !(ctlTmp3 is TextBox) && !(ctlTmp3 is NumericUpDown) && !(ctlTmp3 is ListBox))
																{
																	index = 0;
																	foreach(string s in gIO.uiName)
																	{
																		if(ctlTmp3.Text.Trim() == s)
																		{
																			ctlTmp3.Text = gIO.uiValue[index];
																			if(ctlTmp3 is Label)
																			{
																				ctlTmp3.Height = 20;
																			}
																			else if(ctlTmp3 is Button)
																			{
																				ctlTmp3.Height = 26;
																			}
																			else if(ctlTmp3 is CheckBox)
																			{
																				ctlTmp3.Height = 25;
																			}
																			break;
																		}
																		index++;
																	}
																}
															}
														}
														else
														{
															index = 0;
															foreach(string s in gIO.uiName)
															{
																if(ctlTmp1.Text.Trim() == s)
																{
																	ctlTmp1.Text = gIO.uiValue[index];
																	if(ctlTmp1 is Label)
																	{
																		ctlTmp1.Height = 20;
																	}
																	else if(ctlTmp1 is Button)
																	{
																		ctlTmp1.Height = 26;
																	}
																	else if(ctlTmp1 is CheckBox)
																	{
																		ctlTmp1.Height = 25;
																	}
																	break;
																}
																index++;
															}
														}
													}
												}
											}
											else if(ctlTmp is TabControl)
											{
												TabControl tabTmp1 = (TabControl)ctlTmp;
												for(int i = 0; i < tabTmp1.TabPages.Count; i++ )
												{
													index = 0;
													foreach(string s in gIO.uiName)
													{
														if(tabTmp1.TabPages[i].Text.Trim() == s)
														{
															tabTmp1.TabPages[i].Text = gIO.uiValue[index];
															break;
														}
														index++;
													}
													foreach( Control ctlTmp2 in tabTmp1.TabPages[i].Controls)
													{
	                                                    if (!(ctlTmp2 is ComboBox) && !(ctlTmp2 is TextBox) && !(ctlTmp2 is NumericUpDown) && !(ctlTmp2 is ListBox))
														{
															if(ctlTmp2 is Panel)
															{
																Panel pl = (Panel)ctlTmp2;
																foreach(Control ctlTmp1 in pl.Controls)
																{
	                                                                if (!(ctlTmp1 is ComboBox) && !(ctlTmp1 is TextBox) && !(ctlTmp1 is NumericUpDown) && !(ctlTmp1 is ListBox))
																	{
																		index = 0;
																		foreach(string s in gIO.uiName)
																		{
																			if(ctlTmp1.Text.Trim() == s)
																			{
																				ctlTmp1.Text = gIO.uiValue[index];
																				if(ctlTmp1 is Label)
																				{
																					ctlTmp1.Height = 20;
																				}
																				else if(ctlTmp1 is Button)
																				{
																					ctlTmp1.Height = 26;
																				}
																				else if(ctlTmp1 is CheckBox)
																				{
																					// Check boxes at this depth get height 26; every
																					// other path uses 25.
																					ctlTmp1.Height = 26;
																				}
																				break;
																			}
																			index++;
																		}
																	}
																}
															}
															else
															{
																index = 0;
																foreach(string s in gIO.uiName)
																{
																	if(ctlTmp2.Text.Trim() == s)
																	{
																		ctlTmp2.Text = gIO.uiValue[index];
																		if(ctlTmp2 is Label)
																		{
																			ctlTmp2.Height = 20;
																		}
																		else if(ctlTmp2 is Button)
																		{
																			ctlTmp2.Height = 26;
																		}
																		else if(ctlTmp2 is CheckBox)
																		{
																			ctlTmp2.Height = 25;
																		}
																		break;
																	}
																	index++;
																}
															}
														}
													}
												}
											}
											else
											{
												index = 0;
												foreach(string s in gIO.uiName)
												{
													if(ctlTmp.Text.Trim() == s)
													{
														ctlTmp.Text = gIO.uiValue[index];
														if(ctlTmp is Label)
														{
															ctlTmp.Height = 20;
														}
														else if(ctlTmp is Button)
														{
															ctlTmp.Height = 26;
														}
														else if(ctlTmp is CheckBox)
														{
															ctlTmp.Height = 25;
														}
														break;
													}
													index++;
												}
											}
										}
									}
								}
							}
							else if( !(ctl is ListBox) )
							{
								index = 0;
								foreach(string s in gIO.uiName)
								{
									if(ctl.Text.Trim() == s)
									{
										ctl.Text = gIO.uiValue[index];
										if(ctl is Label)
										{
											ctl.Height = 20;
										}
										else if(ctl is Button)
										{
											ctl.Height = 26;
										}
										else if(ctl is CheckBox)
										{
											ctl.Height = 25;
										}
										break;
									}
									index++;
								}
							}
						}
						else
						{
							// A top-level panel is searched one level deep; panels inside it are
							// not searched.
							Panel plTmp = (Panel)ctl;
							foreach(Control ctlTmp in plTmp.Controls)
							{
								if( !(ctlTmp is ComboBox) )
								{
									if(! (ctlTmp is ComboBox) && !(ctlTmp is TextBox) && !(ctlTmp is NumericUpDown) && !(ctlTmp is ListBox) )
									{
										index = 0;
										foreach(string s in gIO.uiName)
										{
											if(ctlTmp.Text.Trim() == s)
											{
												ctlTmp.Text = gIO.uiValue[index];
												if(ctlTmp is Label)
												{
													ctlTmp.Height = 20;
												}
												else if(ctlTmp is Button)
												{
													ctlTmp.Height = 26;
												}
												else if(ctlTmp is CheckBox)
												{
													ctlTmp.Height = 25;
												}
												break;
											}
											index++;
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure stops translation part way; the captions already changed keep their
				// new text.
				EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
			}
        }
        /// <summary>
        /// Records each control's name and trimmed text in gIO through Document.AddUITextToIO, so
        /// LoadUIText and the saved English table can match captions. It covers top-level controls,
        /// tab pages and their children, and one nested level of tabs; combo boxes, text boxes and
        /// list boxes are skipped.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string text = string.Empty;
            string attribute = string.Empty;
            try
            {
                foreach (Control ctl in base.Controls)
                {
                    if (!(ctl is ComboBox))
                    {
                        if (!(ctl is TextBox))
                        {
                            if (ctl is TabControl)
                            {
                                TabControl tabTmp = (TabControl)ctl;
                                for (int j = 0; j < tabTmp.TabPages.Count; j++)
                                {
                                    name = tabTmp.TabPages[j].Name.Trim();
                                    text = tabTmp.TabPages[j].Text.Trim();

                                    // Tab page titles are recorded even when empty; other controls
                                    // are recorded only when their text is non-empty.
                                    Document.AddUITextToIO(name, text, gIO);
                                    foreach (Control ctlTmp in tabTmp.TabPages[j].Controls)
                                    {
                                        if (!(ctlTmp is ComboBox) && !(ctlTmp is TextBox) && !(ctlTmp is NumericUpDown) && !(ctlTmp is ListBox))
                                        {
                                            if (ctlTmp is TabControl)
                                            {
                                                TabControl tabTmp1 = (TabControl)ctlTmp;
                                                for (int i = 0; i < tabTmp1.TabPages.Count; i++)
                                                {
                                                    name = tabTmp1.TabPages[i].Name.Trim();
                                                    text = tabTmp1.TabPages[i].Text.Trim();
                                                    Document.AddUITextToIO(name, text, gIO);
                                                    foreach (Control ctlTmp2 in tabTmp1.TabPages[i].Controls)
                                                    {
                                                        if (!(ctlTmp2 is ComboBox) && !(ctlTmp2 is TextBox) && !(ctlTmp2 is NumericUpDown) && !(ctlTmp2 is ListBox))
                                                        {
                                                            name = ctlTmp2.Name.Trim();
                                                            text = ctlTmp2.Text.Trim();
                                                            if ( (text != "") && (text != null) )
                                                            {
                                                                Document.AddUITextToIO(name, text, gIO);
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                name = ctlTmp.Name.Trim();
                                                text = ctlTmp.Text.Trim();
                                                if ( (text != "") && (text != null) )
                                                {
                                                    Document.AddUITextToIO(name, text, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (!(ctl is ListBox))
                            {
                                // Top-level panels are recorded by their own text only; their
                                // children are not visited.
                                name = ctl.Name.Trim();
                                text = ctl.Text.Trim();
                                if ( (text != "") && (text != null) )
                                {
                                    Document.AddUITextToIO(name, text, gIO);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }
		

		#region Component Designer generated code
		/// <summary> 
		/// 清除所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is created only when the designer adds container components; child
			// controls, including the channel boxes, are in Controls and are released by the base
			// Dispose.
			if( disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.lbDOStatus = new System.Windows.Forms.Label();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.ckEnablePowerON = new System.Windows.Forms.CheckBox();
            this.lbDOHex = new System.Windows.Forms.Label();
            this.lbDOBit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.lbDOStatus.Location = new System.Drawing.Point(6, 80);
            this.lbDOStatus.Name = "lbDOStatus";
            this.lbDOStatus.Size = new System.Drawing.Size(121, 21);
            this.lbDOStatus.Text = "DO Value";
            this.rdo_SA.Location = new System.Drawing.Point(6, 297);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(180, 23);
            this.rdo_SA.TabIndex = 80;
            this.rdo_SA.Text = "Read Safe Value";
            this.rdo_PO.Location = new System.Drawing.Point(6, 276);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(180, 19);
            this.rdo_PO.TabIndex = 79;
            this.rdo_PO.Text = "Read Power ON Value";
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(6, 254);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(121, 20);
            this.rdo_DO.TabIndex = 78;
            this.rdo_DO.Text = "Read DO";
            this.btnSafeValue.Location = new System.Drawing.Point(177, 222);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(132, 22);
            this.btnSafeValue.TabIndex = 77;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            this.btnPowerOn.Location = new System.Drawing.Point(6, 222);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(165, 22);
            this.btnPowerOn.TabIndex = 76;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            this.ckEnablePowerON.Location = new System.Drawing.Point(3, 195);
            this.ckEnablePowerON.Name = "ckEnablePowerON";
            this.ckEnablePowerON.Size = new System.Drawing.Size(173, 23);
            this.ckEnablePowerON.TabIndex = 81;
            this.ckEnablePowerON.Text = "Enable Power On Value";
            this.ckEnablePowerON.Visible = false;
            this.ckEnablePowerON.CheckStateChanged += new System.EventHandler(this.ckEnablePowerON_CheckStateChanged);
            this.lbDOHex.BackColor = System.Drawing.Color.DimGray;
            this.lbDOHex.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbDOHex.ForeColor = System.Drawing.Color.White;
            this.lbDOHex.Location = new System.Drawing.Point(133, 80);
            this.lbDOHex.Name = "lbDOHex";
            this.lbDOHex.Size = new System.Drawing.Size(129, 21);
            this.lbDOHex.Text = "0x0";
            this.lbDOHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbDOBit.Location = new System.Drawing.Point(20, 10);
            this.lbDOBit.Name = "lbDOBit";
            this.lbDOBit.Size = new System.Drawing.Size(80, 19);
            this.lbDOBit.Text = "Bit Status";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbDOBit);
            this.Controls.Add(this.lbDOHex);
            this.Controls.Add(this.ckEnablePowerON);
            this.Controls.Add(this.lbDOStatus);
            this.Controls.Add(this.rdo_SA);
            this.Controls.Add(this.rdo_PO);
            this.Controls.Add(this.rdo_DO);
            this.Controls.Add(this.btnSafeValue);
            this.Controls.Add(this.btnPowerOn);
            this.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Name = "DOCtrl";
            this.Size = new System.Drawing.Size(654, 335);
            this.Click += new System.EventHandler(this.DOCtrl_Click);
            this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
}
