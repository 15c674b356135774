/*
 * Shows and edits a module's communication settings (protocol, address, baud rate, parity,
 * checksum and response delay, plus RF power, channel and PAN ID for some module IDs). The
 * settings live in a shared CIO. The constructor sizes the controls, LoadUI fills the lists and
 * decides which controls are usable, GetConfig reads the module's settings into the CIO and the
 * ffBit array, and ShowInitCommUI selects list entries and records the starting indexes.
 * UpdateModuleConfig compares the current selections with those indexes, writes the changes and
 * reads the settings back through GetConfig. For remote modules, the change handlers rewrite the
 * CIO's stored MODULE_CONFIG command text directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Threading;
using System.Reflection;

namespace LANNOTRA
{
	public class ConfigCtrl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Address entry. The constructor sets its range: 0 to 255 for protocol values below 1 (1
        /// to 255 when the ID contains ZT), and 1 to 247 for other protocols.
        /// </summary>
        private System.Windows.Forms.NumericUpDown txtAddress;
        /// <summary>
        /// Shows the address in hex as "[XXH]", kept current by txtAddress_ValueChanged; for
        /// example, address 26 shows "[1AH]".
        /// </summary>
        private System.Windows.Forms.Label lbHex;
        private System.Windows.Forms.Label lbDelayTime;
        /// <summary>
        /// Holds free text. UpdateModuleConfig sends it only when it parses as a short, and
        /// GetDelayTime overwrites it with the value read back from the module.
        /// </summary>
        private System.Windows.Forms.TextBox txtDelayTime;
        private System.Windows.Forms.Label lbParity;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboProtocol;
        private System.Windows.Forms.ComboBox cboBaudrate;
        /// <summary>
        /// Shown only for IDs starting with "Z". When checked, the address typed in the UI is used
        /// for software configuration; UpdateZTSoftwareConfig checks and locks it when every DIP
        /// switch is off.
        /// </summary>
        private System.Windows.Forms.CheckBox ckZTSoftware;
        private System.Windows.Forms.Label lbRFPower;
        /// <summary>
        /// RF power entry limited to 7 to 15. It is made visible only when the constructor sets
        /// needRFPower.
        /// </summary>
        private System.Windows.Forms.NumericUpDown txtRFPower;
        private System.Windows.Forms.Label lbms;
        private System.Windows.Forms.CheckBox ckRevDO;
        /// <summary>
        /// PAN ID entry limited to 0 to 16383. lbPanHex mirrors it as four hex digits.
        /// </summary>
        private System.Windows.Forms.NumericUpDown txtPANID;
        private System.Windows.Forms.Label lbRFPAN;
        /// <summary>
        /// RF channel entry limited to 0 to 15, shown only for "tZT" modules.
        /// </summary>
        private System.Windows.Forms.NumericUpDown txtRFCh;
        private System.Windows.Forms.Label lbRFCh;
        private System.Windows.Forms.Label lbPanHex;
        private System.Windows.Forms.Label lbHalfWidth;
        private System.Windows.Forms.ComboBox cboPulseWidth;
        private System.Windows.Forms.Label lbpulseMs;
        private System.Windows.Forms.Button btnDelayHelper;

        /// <summary>
        /// assemName and assemVer are filled from the executing assembly's name and version in the
        /// constructor.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;

        /// <summary>
        /// GDI call used by the parameterless Dispose to free the handle in hBitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        private string pathString;
        private RegistryKey programName;
        private RegistryKey start;

        private string keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";

        /// <summary>
        /// List positions captured by ShowInitCommUI. UpdateModuleConfig compares the current
        /// SelectedIndex values against them to detect a baud, parity or checksum change.
        /// checksumIndex comes from FF bit 6, not from cboChecksum.
        /// </summary>
        private int parityIndex, protocolIndex, checksumIndex, baudrateIndex;
        
        private byte eepChecksum, eepBaud;
        /// <summary>
        /// Address parsed from the GetModuleConfig reply. UpdateModuleConfig uses it as the
        /// fallback address when a hardware-configured module rejects the write, and
        /// UpdateZTSoftwareConfig loads it into the UI for protocol 0.
        /// </summary>
        private byte eepAddress = 1;
        /// <summary>
        /// useNetAddress starts as io.netAddress in the constructor. UpdateZTSoftwareConfig puts it
        /// back into txtAddress when switching to DIP configuration.
        /// </summary>
        private byte useChecksum, useFF, useProtocol, TypeCode, useNetAddress = 1, useParity;
        private byte supportedProtocol;
        /// <summary>
        /// Starting values only; GetConfig overwrites useTypeCode, and the protocol 0 path of
        /// GetConfig overwrites useBaudrate.
        /// </summary>
        private byte useTypeCode = 0x40, useBaudrate = 10;
        /// <summary>
        /// One byte per FF bit, indexed by bit position and holding 0 or 1. Only entries 0 to 7 are
        /// packed into FF, and SetFFBit ignores index 8.
        /// </summary>
        private byte[] ffBit = new byte[9];
        private byte useDataBit = 8, useStopBit = 1;

        private float useDelayTime;
   
        private bool SupportDelayTime = false;
        private bool SupportParity = false;
        private bool SupportModbusEngineer = false;
        private bool SupportTypeCode = false;
        /// <summary>
        /// Is false while the constructor runs and after Release. The cboProtocol handler adjusts
        /// checksum and address only when it is true, and GetConfig changes the parity and delay
        /// controls only when it is true.
        /// </summary>
        private bool activated=false;
        /// <summary>
        /// Set from the constructor's ifOffline. When it is true and something changed,
        /// UpdateModuleConfig re-reads through GetConfig and returns 0 instead of raising an error
        /// event.
        /// </summary>
        private bool OffLineFlag = false;

        private bool diReverseFlag;

        /// <summary>
        /// softConfigChanged and hardConfigChanged are one-shot latches in UpdateZTSoftwareConfig.
        /// They make txtAddress load from the module only on the first call after a switch between
        /// software and DIP configuration, so later calls keep what the user typed.
        /// </summary>
        private bool softConfigChanged = false;
        private bool hardConfigChanged = false;


        private bool previousDIReverse = false;

        /// <summary>
        /// Set by the constructor for qualifying "ZT" and "tZT" modules. It gates the RF reads in
        /// GetConfig and the RF writes in UpdateModuleConfig.
        /// </summary>
        private bool needRFPower;
        /// <summary>
        /// Set by UpdateZTSoftwareConfig when any DIP switch is on. While it is true for an ID
        /// starting with "Z", the protocol 0 path of GetConfig does not copy the read FF into
        /// gIO.FF.
        /// </summary>
        private bool isHardWareConfig = false;

        private ComponentUICtrl uiCtrl;

        private AutoConfigStruct offlineConfig = new AutoConfigStruct();
        /// <summary>
        /// A value of -1 means not read yet. GetRFNetwork stores the channel and PAN it reads in
        /// preZTCh and preZTPan so that SetRFNetwork writes only values the user changed.
        /// </summary>
        private short preZTAA = -1;
        private short preZTPower = -1;
        private short preZTCh = -1;
        private short preZTPan = -1;

        private static string configFile = string.Empty;

        /// <summary>
        /// Disposes the designer container only on an explicit dispose and only when it exists,
        /// then lets the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates and places the child controls. The RF, DI filter, reverse-DO and ZT checkbox
        /// controls start hidden; the constructor and LoadUI decide which to show.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAddress = new System.Windows.Forms.NumericUpDown();
            this.lbHex = new System.Windows.Forms.Label();
            this.lbDelayTime = new System.Windows.Forms.Label();
            this.txtDelayTime = new System.Windows.Forms.TextBox();
            this.lbParity = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.lbAddress = new System.Windows.Forms.Label();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.ckZTSoftware = new System.Windows.Forms.CheckBox();
            this.lbRFPower = new System.Windows.Forms.Label();
            this.txtRFPower = new System.Windows.Forms.NumericUpDown();
            this.lbms = new System.Windows.Forms.Label();
            this.ckRevDO = new System.Windows.Forms.CheckBox();
            this.txtPANID = new System.Windows.Forms.NumericUpDown();
            this.lbRFPAN = new System.Windows.Forms.Label();
            this.txtRFCh = new System.Windows.Forms.NumericUpDown();
            this.lbRFCh = new System.Windows.Forms.Label();
            this.lbPanHex = new System.Windows.Forms.Label();
            this.lbHalfWidth = new System.Windows.Forms.Label();
            this.cboPulseWidth = new System.Windows.Forms.ComboBox();
            this.lbpulseMs = new System.Windows.Forms.Label();
            this.btnDelayHelper = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(145, 38);
            this.txtAddress.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(79, 24);
            this.txtAddress.TabIndex = 102;
            this.txtAddress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.txtAddress.ValueChanged += new System.EventHandler(this.txtAddress_ValueChanged);
            // 
            // lbHex
            // 
            this.lbHex.Location = new System.Drawing.Point(230, 40);
            this.lbHex.Name = "lbHex";
            this.lbHex.Size = new System.Drawing.Size(50, 17);
            this.lbHex.Text = "01H";
            this.lbHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbDelayTime
            // 
            this.lbDelayTime.Location = new System.Drawing.Point(10, 250);
            this.lbDelayTime.Name = "lbDelayTime";
            this.lbDelayTime.Size = new System.Drawing.Size(120, 20);
            this.lbDelayTime.Text = "Response Delay";
            // 
            // txtDelayTime
            // 
            this.txtDelayTime.Location = new System.Drawing.Point(145, 247);
            this.txtDelayTime.Name = "txtDelayTime";
            this.txtDelayTime.Size = new System.Drawing.Size(57, 23);
            this.txtDelayTime.TabIndex = 100;
            this.txtDelayTime.Text = "0";
            this.txtDelayTime.TextChanged += new System.EventHandler(this.txtDelayTime_TextChanged);
            // 
            // lbParity
            // 
            this.lbParity.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.lbParity.Location = new System.Drawing.Point(10, 93);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(132, 19);
            this.lbParity.Text = "Parity";
            this.lbParity.ParentChanged += new System.EventHandler(this.lbParity_ParentChanged);
            // 
            // lbChecksum
            // 
            this.lbChecksum.Location = new System.Drawing.Point(10, 119);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(120, 16);
            this.lbChecksum.Text = "Checksum";
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Location = new System.Drawing.Point(10, 67);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(118, 21);
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // lbProtocol
            // 
            this.lbProtocol.Location = new System.Drawing.Point(10, 12);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(118, 22);
            this.lbProtocol.Text = "Protocol";
            // 
            // lbAddress
            // 
            this.lbAddress.Location = new System.Drawing.Point(10, 39);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(65, 17);
            this.lbAddress.Text = "Address";
            // 
            // cboChecksum
            // 
            this.cboChecksum.Location = new System.Drawing.Point(145, 114);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(124, 23);
            this.cboChecksum.TabIndex = 99;
            this.cboChecksum.SelectedIndexChanged += new System.EventHandler(this.cboChecksum_SelectedIndexChanged);
            // 
            // cboParity
            // 
            this.cboParity.Location = new System.Drawing.Point(145, 89);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(124, 23);
            this.cboParity.TabIndex = 98;
            this.cboParity.SelectedIndexChanged += new System.EventHandler(this.cboParity_SelectedIndexChanged);
            // 
            // cboProtocol
            // 
            this.cboProtocol.Location = new System.Drawing.Point(145, 11);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(124, 23);
            this.cboProtocol.TabIndex = 97;
            this.cboProtocol.SelectedIndexChanged += new System.EventHandler(this.cboProtocol_SelectedIndexChanged);
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Location = new System.Drawing.Point(145, 63);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(124, 23);
            this.cboBaudrate.TabIndex = 96;
            this.cboBaudrate.SelectedIndexChanged += new System.EventHandler(this.cboBaudrate_SelectedIndexChanged);
            // 
            // ckZTSoftware
            // 
            this.ckZTSoftware.Location = new System.Drawing.Point(10, 302);
            this.ckZTSoftware.Name = "ckZTSoftware";
            this.ckZTSoftware.Size = new System.Drawing.Size(244, 22);
            this.ckZTSoftware.TabIndex = 110;
            this.ckZTSoftware.Text = "Enable ZT Software Configuration";
            this.ckZTSoftware.Visible = false;
            // 
            // lbRFPower
            // 
            this.lbRFPower.Location = new System.Drawing.Point(10, 279);
            this.lbRFPower.Name = "lbRFPower";
            this.lbRFPower.Size = new System.Drawing.Size(93, 16);
            this.lbRFPower.Text = "RF Power";
            this.lbRFPower.Visible = false;
            // 
            // txtRFPower
            // 
            this.txtRFPower.Location = new System.Drawing.Point(145, 276);
            this.txtRFPower.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.txtRFPower.Minimum = new decimal(new int[] { 7, 0, 0, 0 });
            this.txtRFPower.Name = "txtRFPower";
            this.txtRFPower.Size = new System.Drawing.Size(84, 24);
            this.txtRFPower.TabIndex = 135;
            this.txtRFPower.Value = new decimal(new int[] { 7, 0, 0, 0 });
            this.txtRFPower.Visible = false;
            // 
            // lbms
            // 
            this.lbms.Location = new System.Drawing.Point(208, 250);
            this.lbms.Name = "lbms";
            this.lbms.Size = new System.Drawing.Size(93, 20);
            this.lbms.Text = "[Max.30ms]";
            // 
            // ckRevDO
            // 
            this.ckRevDO.Location = new System.Drawing.Point(10, 361);
            this.ckRevDO.Name = "ckRevDO";
            this.ckRevDO.Size = new System.Drawing.Size(146, 19);
            this.ckRevDO.TabIndex = 168;
            this.ckRevDO.Text = "Reverse DO State";
            this.ckRevDO.Visible = false;
            this.ckRevDO.CheckStateChanged += new System.EventHandler(this.ckRevDO_CheckStateChanged);
            // 
            // txtPANID
            // 
            this.txtPANID.Location = new System.Drawing.Point(145, 182);
            this.txtPANID.Maximum = new decimal(new int[] { 16383, 0, 0, 0 });
            this.txtPANID.Name = "txtPANID";
            this.txtPANID.Size = new System.Drawing.Size(84, 24);
            this.txtPANID.TabIndex = 181;
            this.txtPANID.Value = new decimal(new int[] { 7, 0, 0, 0 });
            this.txtPANID.Visible = false;
            this.txtPANID.ValueChanged += new System.EventHandler(this.txtPANID_ValueChanged);
            // 
            // lbRFPAN
            // 
            this.lbRFPAN.Location = new System.Drawing.Point(10, 190);
            this.lbRFPAN.Name = "lbRFPAN";
            this.lbRFPAN.Size = new System.Drawing.Size(84, 16);
            this.lbRFPAN.Text = "RF Pan ID";
            this.lbRFPAN.Visible = false;
            // 
            // txtRFCh
            // 
            this.txtRFCh.Location = new System.Drawing.Point(145, 155);
            this.txtRFCh.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.txtRFCh.Name = "txtRFCh";
            this.txtRFCh.Size = new System.Drawing.Size(84, 24);
            this.txtRFCh.TabIndex = 184;
            this.txtRFCh.Value = new decimal(new int[] { 7, 0, 0, 0 });
            this.txtRFCh.Visible = false;
            // 
            // lbRFCh
            // 
            this.lbRFCh.Location = new System.Drawing.Point(10, 163);
            this.lbRFCh.Name = "lbRFCh";
            this.lbRFCh.Size = new System.Drawing.Size(112, 16);
            this.lbRFCh.Text = "RF Channel";
            this.lbRFCh.Visible = false;
            // 
            // lbPanHex
            // 
            this.lbPanHex.Location = new System.Drawing.Point(235, 187);
            this.lbPanHex.Name = "lbPanHex";
            this.lbPanHex.Size = new System.Drawing.Size(45, 17);
            this.lbPanHex.Text = "01H";
            this.lbPanHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbPanHex.Visible = false;
            // 
            // lbHalfWidth
            // 
            this.lbHalfWidth.Location = new System.Drawing.Point(10, 335);
            this.lbHalfWidth.Name = "lbHalfWidth";
            this.lbHalfWidth.Size = new System.Drawing.Size(64, 20);
            this.lbHalfWidth.Text = "DI Filter";
            this.lbHalfWidth.Visible = false;
            // 
            // cboPulseWidth
            // 
            this.cboPulseWidth.Location = new System.Drawing.Point(145, 332);
            this.cboPulseWidth.Name = "cboPulseWidth";
            this.cboPulseWidth.Size = new System.Drawing.Size(117, 23);
            this.cboPulseWidth.TabIndex = 157;
            this.cboPulseWidth.Visible = false;
            // 
            // lbpulseMs
            // 
            this.lbpulseMs.Location = new System.Drawing.Point(262, 330);
            this.lbpulseMs.Name = "lbpulseMs";
            this.lbpulseMs.Size = new System.Drawing.Size(23, 20);
            this.lbpulseMs.Text = "ms";
            this.lbpulseMs.Visible = false;
            // 
            // btnDelayHelper
            // 
            this.btnDelayHelper.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnDelayHelper.Location = new System.Drawing.Point(299, 247);
            this.btnDelayHelper.Name = "btnDelayHelper";
            this.btnDelayHelper.Size = new System.Drawing.Size(52, 25);
            this.btnDelayHelper.TabIndex = 198;
            this.btnDelayHelper.Text = "?";
            this.btnDelayHelper.Click += new System.EventHandler(this.btnDelayHelper_Click);
            // 
            // ConfigCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnDelayHelper);
            this.Controls.Add(this.lbPanHex);
            this.Controls.Add(this.txtRFCh);
            this.Controls.Add(this.lbRFCh);
            this.Controls.Add(this.txtPANID);
            this.Controls.Add(this.lbRFPAN);
            this.Controls.Add(this.ckRevDO);
            this.Controls.Add(this.lbpulseMs);
            this.Controls.Add(this.cboPulseWidth);
            this.Controls.Add(this.lbHalfWidth);
            this.Controls.Add(this.lbms);
            this.Controls.Add(this.txtRFPower);
            this.Controls.Add(this.lbRFPower);
            this.Controls.Add(this.ckZTSoftware);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lbHex);
            this.Controls.Add(this.lbDelayTime);
            this.Controls.Add(this.txtDelayTime);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.lbChecksum);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.lbProtocol);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.cboChecksum);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboProtocol);
            this.Controls.Add(this.cboBaudrate);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "ConfigCtrl";
            this.Size = new System.Drawing.Size(377, 397);
            this.Click += new System.EventHandler(this.ConfigCtrl_Click);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConfigCtrl_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The order of steps matters. InitializeComponent must run before any control is touched,
        /// and gIO must be set before LoadUI. LoadUI fills the lists that GetConfig and
        /// ShowInitCommUI select from. activated turns true only after those selections, so the
        /// cboProtocol handler's checksum and address changes skip the initial selection, although
        /// that handler still sets wantSetProtocol. The delayFlag and modFlag arguments are not
        /// read; delay support comes from gIO.hasDelayTime.
        /// </summary>
        public ConfigCtrl(CIO io, bool ifOffline, bool parityFlag, bool delayFlag, bool modFlag, bool hasTypeCode)
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();
            AssemblyName _assemblyName = _assembly.GetName();
            this.assemName = _assemblyName.Name;	    	    //  assembly name
            this.assemVer = _assemblyName.Version.ToString();   //  assembly version

            InitializeComponent();

            this.gIO = io;
            OffLineFlag = ifOffline;
            activated = false;
           
            // The protocol is cached at construction. UpdateModuleConfig branches on this cached
            // value, not on the live gIO.useProtocol.
            this.useProtocol = (byte)gIO.useProtocol;

            SupportParity = parityFlag;
            SupportDelayTime = gIO.hasDelayTime;

            //support modbus engineer data
            if (gIO.modbusFormatVer >= 0)
                SupportModbusEngineer = true;
            else
                SupportModbusEngineer = false;
            // The inverse flag written to the CIO is read by GetConfig and UpdateModuleConfig
            // before they send type code commands.
            SupportTypeCode = hasTypeCode;
            // assign the flag to specific CIO to determine whether support multi type code
            this.gIO.multiTypeCode = !SupportTypeCode;

            // The address range depends on the protocol. Protocol values below 1 allow up to 255,
            // with 0 excluded for ZT modules. Other protocols allow 1 to 247 and lock the
            // checksum, because the checksum choice applies only to protocol 0 in this control.
            if (gIO.useProtocol < 1)
            {
                txtAddress.Maximum = 255;
                if (io.module.ID.IndexOf("tZT") >= 0 || io.module.ID.IndexOf("ZT") >= 0)
                    txtAddress.Minimum = 1;
                else
                    txtAddress.Minimum = 0;
            }

            else
            {
                txtAddress.Maximum = 247;
                txtAddress.Minimum = 1;
                this.cboChecksum.Enabled = false;
            }

            this.useNetAddress = (byte)io.netAddress;

            // An ID starting with "ZT" that has analog channels needs firmware 0xA200 or later for
            // RF power. One with no analog channels needs 0x200 or later. An ID starting with
            // "tZT" shows the power, channel and PAN controls unconditionally.
            if (gIO.module.ID.Substring(0, 2) == "ZT")
            {
                if (gIO.module.aiCh > 0 || gIO.module.aoCh > 0)
                {
                    if (Utility.ToFirmware(gIO.module.Firmware) >= 41472) // 0xA200
                    {
                        this.needRFPower = true;
                        this.lbRFPower.Visible = true;
                        this.txtRFPower.Visible = true;
                    }
                }
                else
                {
                    if (gIO.module.aiCh == 0 && gIO.module.aoCh == 0)
                    {
                        if (Utility.ToFirmware(gIO.module.Firmware) >= 0x200)
                        {
                            this.needRFPower = true;
                            this.lbRFPower.Visible = true;
                            this.txtRFPower.Visible = true;
                        }
                    }
                }
            }
            else if (gIO.module.ID.Substring(0, 3) == "tZT")
            {
                needRFPower = true;
                lbRFPower.Visible = true;
                txtRFPower.Visible = true;
                lbPanHex.Visible = true;
                lbRFCh.Visible = true;
                txtRFCh.Visible = true;
                lbRFPAN.Visible = true;
                txtPANID.Visible = true;
            }
    
            // Lists are built first, then the module is read, then the lists are selected from the
            // values read. The UI text helper is created last, after the control reflects the
            // module.
            LoadUI();
           
            GetConfig(ref gIO, ref useTypeCode, ref useFF);
            ShowInitCommUI();
            
            activated = true;

            this.uiCtrl = new ComponentUICtrl(this.gIO, this);
            this.uiCtrl.GetUIText();

            this.uiCtrl.LoadUIText();

        }
        #region RF
        /// <summary>
        /// Only GetConfig calls this. On status 0 the value read goes into txtRFPower. A value
        /// outside 7 to 15 makes NumericUpDown.Value throw ArgumentOutOfRangeException, which
        /// GetConfig's catch reports.
        /// </summary>
        private void GetRFPower()
        {
            short status = 0, pwr = 0;

            CmdDebug cDebug = new CmdDebug("GetRF_Power");
            status = Protocol.GetRFPower(this.gIO, ref cDebug, ref pwr);

            if (status == 0)
            {
                this.txtRFPower.Value = (decimal)pwr;
            }
        }

        /// <summary>
        /// Sends txtRFPower's value. It returns true only when the module accepts the write (status
        /// 0), and UpdateModuleConfig counts true as a change.
        /// </summary>
        private bool SetRFPower()
        {
            short status = 0, pwr = 0;
            CmdDebug cDebug = new CmdDebug("SetRF_Power");
            if (pwr != this.preZTPower)
            {
                pwr = (short)this.txtRFPower.Value;
                status = Protocol.SetRFPower(this.gIO, ref cDebug, pwr);
                if (status == 0)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Reads the channel and PAN into the UI and caches them. For example, PAN 4660 shows as
        /// "[1234h]". Setting txtPANID also fires txtPANID_ValueChanged, which writes the same
        /// label.
        /// </summary>
        private void GetRFNetwork()
        {
            short status = 0, ch = 0, pan = 0;
            CmdDebug cDebug = new CmdDebug("GetRF_Network");

            status = Protocol.GetRFNetWork(this.gIO, ref cDebug, ref ch, ref pan);
            if (status == 0)
            {
                this.txtRFCh.Value = (decimal)ch;
                this.preZTCh = ch;
                this.txtPANID.Value = (decimal)pan;
                this.preZTPan = pan;
                this.lbPanHex.Text = "[" + pan.ToString("X4") + "h]";
            }

        }

        /// <summary>
        /// Writes only when the channel or the PAN differs from the last values read. For example,
        /// if channel 7 and PAN 7 were read and the user picks channel 9, it sends (9, 7). It
        /// returns false when nothing differs or the module returns an error.
        /// </summary>
        private bool SetRFNetwork()
        {
            short status = 0, channel=0, pan=0;
            CmdDebug cDebug = new CmdDebug("SetRF_Network");

            pan = (short)this.txtPANID.Value;
            channel = (short)this.txtRFCh.Value;
            if(pan != this.preZTPan || channel != this.preZTCh)
            {
                status = Protocol.SetRFNetWork(this.gIO, ref cDebug, channel, pan);
                if (status == 0)
                    return true;
                else
                    return false;
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Clears activated before disposing, so event handlers fired during teardown skip their
        /// activated-guarded work. The call resolves to the parameterless Dispose, which frees
        /// hBitmap first.
        /// </summary>
        public void Release()
        {
            this.activated = false;
			this.Dispose();
		}

		/// <summary>
		/// Reads the module's current settings into gIO and ffBit and hands gIO back through io.
		/// The protocol 0 path takes type code, CC and FF from one GetModuleConfig reply. Other
		/// protocols build FF bit by bit from separate queries. The return value is the status of
		/// the last command issued, so an earlier failure can be masked by a later success. An
		/// exception is reported through EventCenter.Raise, and the status reached so far is
		/// returned.
		/// </summary>
		public short GetConfig(ref CIO io, ref byte tt, ref byte ff)
		{
            Document.TLog("Search", "GetConfig");
			short status = 0;
            short tmpWDT = 0;
			byte tmpCC = 0;
			gIO = io;
			string debugStr = string.Empty;
            try
            {
                if (activated)
                {
                    // Only after construction are the parity and delay controls reset for modules
                    // that lack those features. During construction, LoadUI has already hidden or
                    // disabled them.
                    if (!io.hasParity)
                    {
                        cboParity.SelectedIndex = 0;
                        cboParity.Enabled = false;
                    }
                    if (!io.hasDelayTime)
                    {
                        this.txtDelayTime.Enabled = false;
                        this.txtDelayTime.Text = "0";
                    }
                }
                CmdDebug cDebug;
                if (gIO.useProtocol == 0)
                {

                    // A module that reports no protocol beyond the first is limited to a one-entry
                    // protocol list.
                    if (gIO.supportedProtocol < 1)
                    {
                        cboProtocol.Items.Clear();
                        cboProtocol.Items.Add(Var.protocolStr[0]);
                        cboProtocol.SelectedIndex = 0;
                    }

                    cDebug = new CmdDebug("GetModuleConfig");

                    status = Protocol.GetModuleConfig(gIO, ref cDebug, ref tt, ref tmpCC, ref ff);
                    if (status == 0)
                    {
                        useTypeCode = tt;
                        gIO.CC = tmpCC;
                        // CC packs the baud code in its low six bits and the parity code in the
                        // top two bits, the same way UpdateCC builds it. For example, CC 0x4A
                        // gives baud code 10 with parity code 1.
                        useBaudrate = (byte) (tmpCC & 0x3f);
						// ffBit is refilled from the FF byte the module returned, so GetFFBit and
						// SetFFBit work on the module's own bits.
						Protocol.toBinary((UInt32)ff, 8, ffBit);
						useFF = ff;

                        // IDs containing any of these substrings get the fixed type code 0x18
                        // instead of the one the module reported.
                        if (gIO.module.ID.IndexOf("LC") >= 0|| gIO.module.ID.IndexOf("DL") >= 0 ||
							gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || 
							gIO.module.ID.IndexOf("CL") >= 0 || gIO.module.ID.IndexOf("PIR") >= 0)
                        {
                            gIO.TT = 0x18;
                        }
                        else
                        {
                            gIO.TT = tt;
                        }

                        if (!(gIO.module.ID.Substring(0, 1) == "Z" && isHardWareConfig == true))
                        {
                            gIO.FF = ff;
                        }
                        // Only replies of length 9 or 11 carry the address, as two hex characters
                        // starting at offset 1. For example, "1F" in those positions gives 31.
                        if (cDebug.rec.Length == 9 || cDebug.rec.Length == 11)
                            eepAddress = Convert.ToByte(cDebug.rec.Substring(1, 2), 16);
                        if (needRFPower == true)
                        {
                            this.GetRFPower();
                            if (gIO.module.ID.Substring(0, 3) == "tZT")
                                this.GetRFNetwork();
                        }
					}
                }
                else
                {
                    // Path for protocols other than 0. The type code and FF are assembled from
                    // separate commands instead of one config reply.
                    CmdDebug debugCmd = new CmdDebug("");
                    byte br = 0, nd = 0, pr = 0;
                    byte interval = 0;
                    // A slot port number below 0 means the module is not in a slot. Such modules
                    // with no analog, counter or PWM channels get type code 0x40, and those with
                    // exactly eight counter channels get 0.
                    if (gIO.slotComportNumber < 0)
                    {

                        Protocol.GetCommunicationPara(gIO, ref debugCmd, ref br, ref nd, ref pr, ref interval);

                        if (gIO.module.aiCh == 0 && gIO.module.aoCh == 0 && gIO.module.cfCh ==0 && gIO.module.pwmCh == 0)
                        {
                            gIO.TT = 0x40;
                        }
                        else if (gIO.module.cfCh > 0 && gIO.module.cfCh == 8)
                        {
                            gIO.TT = 0;
                        }

                    }
                    // The type code is queried only when type codes are supported, the ID is not
                    // one of the three excluded ones, and the Modbus table has a MODULE_TYPECODE
                    // entry. By operator precedence, a module with PWM channels qualifies whatever
                    // its multiTypeCode value.
                    if (SupportTypeCode)
                    {
                        if (gIO.module.ID != "608532" && gIO.module.ID != "608832" && gIO.module.ID != "708816")
                        {
                            ushort modbusReg, modbusVal;
                            modbusReg = 0;
                            modbusVal = 0;
                            cDebug = new CmdDebug("GET_MODULE_TYPECODE");
                            cDebug.cmdType = CmdDebug.CT_GET;
                            cDebug.cmdName = "MODULE_TYPECODE";
                            if (ModbusTable.GetModbus(io, ref cDebug, ref modbusReg, ref modbusVal))
                            {
                                // if not support type code but only had ai Cnt > 0 , send get type code cmd
                                if ((!gIO.multiTypeCode && (gIO.module.aiCh > 0 || gIO.module.aoCh > 0 || gIO.module.cfCh > 0) || gIO.module.pwmCh > 0))
                                {
                                    cDebug = new CmdDebug("GetModuleTypeCode");
                                    status = Protocol.GetModuleTypeCode(gIO, ref cDebug, ref tt);
                                    if (status == 0)
                                        gIO.TT = tt;
                                }
                            }
                        }
                    }
                    //  for 4-017 not type code in offline mode can set protocol to ASCII command to 
                    // connect with device
                    else if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || gIO.module.ID.IndexOf("DL") >= 0 ||
                        gIO.module.ID.IndexOf("SC") >=0 || gIO.module.ID.IndexOf("PIR") >= 0 || gIO.module.ID.IndexOf("CL") >= 0)
                    {
                        gIO.TT = 0x18;
                    }
                    // not support ff 0,1
                    for (int i = 0; i < 8; i++)
                        ffBit[i] = 0;

                    // Bits 5 and 7 come from GetModuleFF only for non-slot modules with analog
                    // inputs whose IDs are not excluded. For other modules they stay 0 after the
                    // clear above.
                    byte ffBit5 = 0, ffBit7 = 0, format = 0;
                    if (gIO.module.aiCh > 0 &&gIO.module.ID.IndexOf("LC") < 0 &&
                        gIO.module.ID.IndexOf("SC") < 0 && gIO.module.ID.IndexOf("iSN") < 0 &&
						gIO.module.ID.IndexOf("DL") < 0 && gIO.module.ID.IndexOf("PIR") < 0 && gIO.module.ID.IndexOf("ZT-2005") < 0 && gIO.slotComportNumber < 0)
                    {
                        cDebug = new CmdDebug("GetFilterFastMode");
                        status = Protocol.GetModuleFF(gIO, ref cDebug, ref ffBit7, ref ffBit5);

                        if (status == 0)
                        {
                            ffBit[5] = ffBit5;
                            ffBit[7] = ffBit7;
                        }
                    }
                    // Format 0 from the module sets bit 1, and any other format clears bits 0 and
                    // 1. If the query fails, both bits stay cleared. Modules without
                    // engineer-format support always get bit 1 set.
                    if (SupportModbusEngineer)
                    {
                        //if support 8bit modbus data format
                        //       ffBit => 0, 1
                        //                 0,0 ->(1, 0) integer format; 0,1 (0,1)-> engineer format
                        //                 1,0 ->(3, 2) crc + integer ; 1,1 (2,3)-> crc + engineer format

                        if (gIO.slotComportNumber > 0 || gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("DL") >= 0 ||
							gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID.IndexOf("PIR") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || 
							gIO.module.ID.IndexOf("CL") >= 0)
                        {
                            ffBit[0] = (byte)0;
                            ffBit[1] = (byte)0;
                        }
                        else
                        {
                            cDebug = new CmdDebug("GetModbusDataFormat");
                            status = Protocol.GetModbusDataFormat(gIO, ref cDebug, ref format);
                            if (status == 0)
                            {
                                if (format == 0)
                                {
                                    ffBit[0] = (byte)0;
                                    ffBit[1] = (byte)1;
                                }
                                else
                                {
                                    ffBit[0] = (byte)0;
                                    ffBit[1] = (byte)0;
                                }
                            }
                        }
                    }
                    else
                    {
                        ffBit[0] = (byte)0;
                        ffBit[1] = (byte)1;
                    }
                     // RF settings are re-read in this path as well, so the RF controls reflect
                     // the module whatever the protocol.
                     if (needRFPower == true)
                     {
                        GetRFPower();
                            if (gIO.module.ID.Substring(0,3) == "tZT")
                            GetRFNetwork();
                    }
                    // if support SlewRate column ex: 7024, set the slewrate
                    if (gIO.module.ID == "7024" || gIO.module.ID == "7024R")
                    {
                        byte slewrate = 0;
                        cDebug = new CmdDebug("GetModuleSlewRate");
                        if (gIO.TT % 48 < 2 ) // pt type
                        {
                            status = Protocol.GetModuleSlewRate(gIO, ref cDebug, (short)1, ref slewrate);
                        }
                        else //ptc type
                        {
                            status = Protocol.GetModuleSlewRate(gIO, ref cDebug, (short)0, ref slewrate);
                        }

                        if (status == 0)
                        {
                            Byte[] slewBit = new Byte[4];
                            Protocol.toBinary((UInt32)slewrate, 4, slewBit);
                            for (int i = 2; i < 6; i++)
                                ffBit[i] = slewBit[i - 2];
                        }
                    }


                    // Only 7017 modules with firmware 0xC0B4 or later report the software
                    // watchdog. Its value goes into FF bit 4.
                    if (gIO.module.ID == "7017"  && Utility.ToFirmware(gIO.module.Firmware) >= 0xc0b4)
                    {
                        // software watch dog bit 4 , for ALL universial slot
                        cDebug = new CmdDebug("GetSoftwareWDT");
                        status = AIProtocol.GetSoftWDT(gIO, ref cDebug, ref tmpWDT);
                        if (status == 0)
                            ffBit[4] = (byte) tmpWDT;
                    }

                    // Packs the eight bits into FF. For example, bits 1 and 7 set give 0x82.
                    ff = 0;
                    for (int i = 0; i < 8; i++)
                        ff += (byte)(ffBit[i] << i);
                    gIO.FF = ff;
                }
				
                // Runs after both protocol paths, so the gate time adjusts whichever FF those
                // paths produced.
                if (gIO.module.ID.IndexOf("7080") >= 0)
                {
                    short data = 0;
                    CmdDebug cDebug1 = new CmdDebug("");
                    status = CFProtocol.GetFreqGateTime_CF(gIO, ref cDebug1, ref data);
                    if (status == 0)
                    {
                        // A gate time of 1 sets bit 2. Any other value clears bit 2 only: 0x46
                        // becomes 0x42. ffBit[2] follows the same bit.
                        if (data == (short)1)
                        {
                            gIO.FF = (byte)(gIO.FF | 4);
                            ffBit[2] = 1;
                        }
                        else
                        {
                            gIO.FF = (byte)(gIO.FF & 0xfb);
                            ffBit[2] = 0;
                        }
                    }
                }

                // Refreshes txtDelayTime from the module when the module supports a response
                // delay.
                if (gIO.hasDelayTime)
                    GetDelayTime();
                if (gIO.module.hasDIActive)
                {
                    activated = false;

                    activated = true;
                }
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at GetConfig");
            }
            // The caller's reference receives gIO, including any TT and FF changes made above.
            io = gIO;
			return status;
		}

        /// <summary>
        /// Fills the protocol, baud, checksum and parity lists and sets which communication
        /// controls are usable, judged by slot, remote flag and module ID. It adds protocol entries
        /// without clearing the list, so it relies on running once, from the constructor.
        /// LoadUIStep records the stage reached so that a failure message names it.
        /// </summary>
        private void LoadUI()
		{
			int	i;
            int LoadUIStep = 0;
		   
            try
            {
                LoadUIStep = 0;
                // The list is built from the value after the bump below, so a module reached over
                // Modbus also lists Modbus RTU.
                if (gIO.useProtocol > 0 && gIO.supportedProtocol == 0)
                {
                    gIO.supportedProtocol = 1;
                }
                // A value of -1 or 0 gives one protocol entry, 1 gives two, and 3 gives three,
                // with protocolStr[3] at list position 2. Other values leave the list empty unless
                // the slot branch below applies.
                short temp = gIO.supportedProtocol;

                // Slot ports and these IDs get a one-entry list holding protocolStr[1].
                if (gIO.slotComportNumber > 0 || gIO.module.ID.IndexOf("SL-P6R1") >=0 || gIO.module.ID.IndexOf("tSL-PA4R1") >= 0 
                    || gIO.module.ID.IndexOf("tSL-P4R1") >= 0 || gIO.module.ID.IndexOf("SOE") >= 0)
                {
                    LoadUIStep = 1;
                    // slot protocol fix to RTU only
                    cboProtocol.Items.Add(Var.protocolStr[1]);
                    cboProtocol.SelectedIndex = 0;

                }
                else if (temp == -1 || temp == 0)
                {
                    cboProtocol.Items.Add(Var.protocolStr[0]);
                }
                else if (temp == 1)
                {
                    cboProtocol.Items.Add(Var.protocolStr[0]);
                    cboProtocol.Items.Add(Var.protocolStr[1]);
                }
                else if (temp == 3)
                {
                    cboProtocol.Items.Add(Var.protocolStr[0]);
                    cboProtocol.Items.Add(Var.protocolStr[1]);
                    cboProtocol.Items.Add(Var.protocolStr[3]);
                }

                if (!gIO.hasDelayTime)
                {
                   txtDelayTime.Visible = false;
                   lbDelayTime.Visible = false;
                   lbms.Visible = false;
                   this.btnDelayHelper.Visible = false;
                }
          
                if (!SupportParity)
                {
                    cboParity.Enabled = false;
                }


                // Baud entries are added in descending code order: codes 0x10 down to 3 (14
                // entries) for slot ports, and 10 down to 3 (8 entries) otherwise. That gives list
                // index = top code − code, which ShowInitCommUI, UpdateCC and UpdateModuleConfig
                // rely on. For example, on a non-slot module code 10 is at index 0 and code 6 is
                // at index 4.
                cboBaudrate.Items.Clear();

                if (gIO.slotComportNumber > 0)
                {
                    LoadUIStep = 2;
                    for (i = 0x10; i >= 3; i--)
                    {
                        cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
                    }
                }
                else
                {
                    LoadUIStep = 3;
                    for (i = 10; i >= 3; i--)
                    {
                        cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
                    }
                }

                // The checksum list position equals the FF bit 6 value that
                // cboChecksum_SelectedIndexChanged writes: 0 is off, 1 is on.
                cboChecksum.Items.Add(Var.checksumStr[0]);
                cboChecksum.Items.Add(Var.checksumStr[1]);




                LoadUIStep = 4;
                // The parity position order matches the switches in UpdateCC and
                // UpdateModuleConfig: 0 is none with one stop bit, 1 is none with two stop bits, 2
                // is even and 3 is odd.
                cboParity.Items.Clear();
                for (i = 0; i < 4; i++)
                    cboParity.Items.Add(Var.parityS[i]);

                // Slot ports lock all communication fields. The address is forced to 1 when the
                // slot position is known.
                if (gIO.slotComportNumber > 0 )
                {
                    cboProtocol.Enabled = false;
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                    cboChecksum.Enabled = false;
                    if (SlotLocate >= 0)
                        txtAddress.Value = 1;
                    txtAddress.Enabled = false;
                }
                else if (   (!gIO.isRemote && gIO.slotLocate != -1) 
                            || (gIO.module.ID.IndexOf("SC") >=0 || 
                            gIO.module.ID.Substring(0, 1) == "Z" || 
                            gIO.module.ID == "2060" || 
                            gIO.module.ID.Substring(0, 2) == "XV" || 
                            gIO.module.ru87K)
                    )
                {
                    LoadUIStep = 5;
                    // disable all communication if module is not remote module
                    cboProtocol.Enabled = false;
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                    cboChecksum.Enabled = false;
                    // slot locate fix to 0
                    if (SlotLocate >= 0)
                        txtAddress.Value = 0;
                    txtAddress.Enabled = false;

                    // disable delay time
                    if(gIO.module.ru87K)
                        this.txtDelayTime.Enabled = false;
                }
                else if(gIO.isRemote)
                {
                    LoadUIStep = 6;
                    cboProtocol.Enabled = true;
                    cboBaudrate.Enabled = true;
                    cboParity.Enabled = true;
                    cboChecksum.Enabled = true;

                    txtAddress.Enabled = true;
                }

                //ZT softeware configuration has heighest priority
                //for ZT 
                if (gIO.module.ID.Substring(0, 1) == "Z")
                {
                    ckZTSoftware.Checked = false;
                    ckZTSoftware.Visible = true;
                    // baudrate sometimes will be auto set to 9600, all communication parameters are fixed.

                    cboBaudrate.Enabled = false;

                }
                else if (gIO.module.ID.Substring(0, 3) == "tZT")
                {
                    // mannual set , disable all
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                }
                else 
                {
                    ckZTSoftware.Visible = false;
                }

                LoadUIStep = 5;
                // IDs with these three-character prefixes hide the delay field and lock the
                // address.
                string moduleId = gIO.module.ID.Substring(0, 3);
                LoadUIStep = 6;
                if (moduleId == "841" || moduleId == "881" || moduleId == "8KE" || moduleId == "843" || moduleId == "883" || moduleId == "iP-")
                {
                    lbDelayTime.Visible = false;
                    txtDelayTime.Visible = false;
                    txtAddress.Enabled = false;
                }
                // rtuOnly is set for these IDs and is never cleared here. For local modules it
                // makes UpdateModuleConfig skip SetModuleProtocol.
                if (gIO.module.ID == "DDC6026" || gIO.module.ID == "DL10" || 
					gIO.module.ID.IndexOf("tSL") >= 0 || gIO.module.ID.IndexOf("SOE") >= 0 ||
                    gIO.rtuOnly)
                {
                    cboProtocol.Enabled = false;
                    gIO.rtuOnly = true;

                }

                // SOE modules hide the checksum label and list entirely.
                if (gIO.module.ID.IndexOf("SOE") >= 0)
                {
                    lbChecksum.Visible = false;
                    cboChecksum.Visible = false;
                }

            }
            catch (Exception err)
            {
                // Errors are reported, not rethrown. The message carries the step reached and the
                // slot port so that the failing branch can be found.
                EventCenter.Raise(err.Message, "Load Communication UI failed " + LoadUIStep.ToString() 
                    + "  slot port == " + this.gIO.slotComportNumber.ToString());
            }
		}

        /// <summary>
        /// Returns the stored bit for an FF position. An index outside 0 to 8 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte GetFFBit(int index)
        {
            return this.ffBit[index];
        }

        

        /// <summary>
        /// Selects list entries from the values in gIO and captures the starting indexes that
        /// UpdateModuleConfig compares against. It depends on the list order built by LoadUI. Each
        /// SelectedIndex assignment fires the matching change handler.
        /// </summary>
        private void ShowInitCommUI()
		{
			int LoadUIStep = 0;

            try
            {
                LoadUIStep = 0;

                if (gIO.slotComportNumber > 0 || gIO.module.ID.IndexOf("SL-P6R1") >=0
                    || gIO.module.ID.IndexOf("tSL-PA4R1") >= 0 || gIO.module.ID.IndexOf("tSL-P4R1") >= 0 || gIO.module.ID.IndexOf("SOE") >= 0)
                {
                    protocolIndex = 0;
                    cboProtocol.SelectedIndex = 0;
                }
                else
                {
                    // Remote modules show the protocol they are about to be set to
                    // (wantSetProtocol), and local ones show the current one. Protocol 3 maps to
                    // list position 2.
                    if (gIO.isRemote)
                    {
                        LoadUIStep = 1;
                        if (gIO.wantSetProtocol == 3)
                            cboProtocol.SelectedIndex = 2;
                        else
                            cboProtocol.SelectedIndex = (int)gIO.wantSetProtocol;
                    }
                    else
                    {
                        LoadUIStep = 2;
                        if (gIO.useProtocol == 3)
                            cboProtocol.SelectedIndex = 2;
                        else
                            cboProtocol.SelectedIndex = (int)gIO.useProtocol;
                    }
                    protocolIndex = cboProtocol.SelectedIndex;
                    LoadUIStep = 3;
                }

                // Setting the address fires txtAddress_ValueChanged, which for remote modules
                // rewrites the stored MODULE_CONFIG. A value outside the control's range throws,
                // and the catch below reports it.
                txtAddress.Value = System.Convert.ToInt32(gIO.netAddress);
                // For protocol values of 0 or below, the labels are marked "(INIT*)".
                if (gIO.useProtocol <= 0)
                {
                    lbProtocol.Text = lbProtocol.Text + " (INIT*)";
                    lbBaudrate.Text = lbBaudrate.Text + " (INIT*)";
                    lbChecksum.Text = lbChecksum.Text + " (INIT*)";
                    lbParity.Text = lbParity.Text + " (INIT*)";
                    LoadUIStep = 4;
                }
                if (gIO.slotComportNumber > 0)
                {
                    // Converts the baud code back to a list position. For example, code 0x0C on a
                    // slot port gives position 4, and code 9 on a non-slot module gives position
                    // 1.
                    cboBaudrate.SelectedIndex = 0x10 - gIO.useBaudrate;
                    baudrateIndex = cboBaudrate.SelectedIndex;
                    txtAddress.Enabled = false;
                    
                }
                else
                {
                    cboBaudrate.SelectedIndex = 10 - gIO.useBaudrate;
                    baudrateIndex = cboBaudrate.SelectedIndex;
                }

                // The displayed checksum comes from useChecksum, but checksumIndex comes from FF
                // bit 6; for example, FF 0x40 gives 1. A mismatch between the two counts as a
                // change in UpdateModuleConfig.
                cboChecksum.SelectedIndex = (int)gIO.useChecksum;
                checksumIndex = (gIO.FF & 0x40) >> 6;

                LoadUIStep = 5;
                // Maps parity and stop bits back to a list position. useParity 0 with one stop bit
                // gives 0, useParity 0 with another stop count gives 1, 2 gives 2, 1 gives 3, and
                // anything else falls back to 0.
                if (gIO.useParity == 0)
                {
                    if (gIO.useStopBit == 1)
                    {
                        cboParity.SelectedIndex = 0;
                    }
                    else
                    {
                        cboParity.SelectedIndex = 1;
                    }
                }
                else if (gIO.useParity == 2)
                {
                    cboParity.SelectedIndex = 2;
                }
                else if (gIO.useParity == 1)
                {
                    cboParity.SelectedIndex = 3;
                }
                else
                {
                    cboParity.SelectedIndex = 0;
                }
                parityIndex = cboParity.SelectedIndex;

                LoadUIStep = 6;
                if (gIO.module.ID.IndexOf("ZT-2005") >= 0)
                {
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                }

                // Offline editing of a local module locks every communication field.
                if (gIO.operateMode == IOMode.EDIT_OFFLINE && gIO.isOffline && !gIO.isRemote)
                {
                    cboProtocol.Enabled = false;
                    cboParity.Enabled = false;
                    cboChecksum.Enabled = false;
                    txtAddress.Enabled = false;
                    cboBaudrate.Enabled = false;
                }

                if (gIO.hardwareProtocol)
                {
                    this.cboProtocol.Enabled = false;
                }

            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "ShowComUI failed at step"
                    + LoadUIStep.ToString() + "  slot port -" + gIO.slotComportNumber.ToString());
            }
		}

        /// <summary>
        /// Writes the edited settings to the module and confirms them. It returns 0 on success,
        /// after an offline re-read, or after an exception. It returns 1 when a change stayed
        /// unconfirmed (stopUpdate set), -1 when a protocol write and the read-back both fail, and
        /// -2 when the config write fails even after the fallback address. It branches on the
        /// protocol cached at construction.
        /// </summary>
        public short UpdateModuleConfig(ref CIO io, byte tt)
        {
   
            bool changed = false;
            bool changedCommunication = false;
            bool changedBaudrate = false;
            bool changedChecksum = false;
            bool changedProtocol = false;
            bool changedParity = false;

            short errorCode = 0;
            gIO = io;

            CmdDebug cDebug = new CmdDebug("Update Module Config");
            
            byte useBit = 0;
            byte makeFF = 0;
            short savedAddress = 0;
			short nameStatus = 0;
			// Turns the list position into a baud code using the non-slot order. For example,
			// position 2 gives code 8.
			byte m_baudRate = (byte)( 10 - this.cboBaudrate.SelectedIndex);
            byte moduleId = Convert.ToByte(txtAddress.Value);
            // RF writes run first, and a successful write marks changed, which in the protocol 0
            // path makes the config command use INIT and skip the address confirmation step.
            if (this.needRFPower == true)
            {
                if (this.SetRFPower() == true)
                    changed = true;
                if (this.gIO.module.ID.Substring(0, 3) == "tZT")
                {
                    if (SetRFNetwork() == true)
                        changed = true;
                }
            }
            makeFF = 0;
            
            // Copies the checksum choice into FF bit 6 before packing, so makeFF carries it. For
            // example, bit 1 set plus checksum 1 gives 0x42.
            this.SetFFBit(6, (byte)this.cboChecksum.SelectedIndex);

            for (int i = 0; i < 8; i++)
            {
                makeFF += (byte)(ffBit[i] << i);
            }

            // A change is detected by comparing the current selections with the indexes captured
            // in ShowInitCommUI.
            if ((this.cboBaudrate.SelectedIndex) != baudrateIndex)
            {
                changedBaudrate = true;
            }
            if (cboChecksum.SelectedIndex != checksumIndex)
            {
                changedChecksum = true;
            }
            if (cboParity.SelectedIndex != parityIndex)
            {
                changedParity = true;
            }
            if (gIO.useProtocol != gIO.wantSetProtocol)
                changedProtocol = true;

            // The delay time is written only when txtDelayTime holds an integer that fits a short;
            // other text is not sent to the module.
            short delayValue;
            if (SupportDelayTime == true && short.TryParse(txtDelayTime.Text, out delayValue))
			    SetDelayTime(delayValue);

            byte protocol = 0;
            short parityBit;

            // Parity code for CC: two stop bits give 1, odd gives 3, even gives 2 and none gives
            // 0. The code goes in the top two bits. For example, baud 9 with even parity gives 9 +
            // (2 << 6) = 0x89.
            switch (this.cboParity.SelectedIndex)
            {
                case 0:
                    this.useParity = 0; // none
                    this.useStopBit = 1;
                    break;
                case 1:
                    this.useParity = 0; // none
                    this.useStopBit = 2;
                    break;
                case 2:
                    this.useParity = 2; // even
                    this.useStopBit = 1;
                    break;
                case 3:
                    this.useParity = 1; // odd
                    this.useStopBit = 1;
                    break;
            }

            if (useStopBit == 2)
            {
                parityBit = 1;
            }
            else
            {
                switch (this.useParity)
                {
                    case 0:
                        parityBit = 0; //none
                        break;
                    case 1:
                        parityBit = 3; //odd
                        break;
                    case 2:
                        parityBit = 2; //even
                        break;
                    default:
                        parityBit = 0;
                        break;
                }
            }

            protocol = (byte)this.gIO.wantSetProtocol;

            try
            {
				bool isINIT=false;
                // Protocol 0 path. A single SetModuleConfig carries the address, type code, CC and
                // FF.
                if (this.useProtocol == 0 )
                {

					isINIT=false;

                    // Remote modules always need INIT, so this path treats their communication as
                    // changed.
                    if (gIO.isRemote == true)
                    {
                        changedCommunication = true;
						isINIT=true;
						gIO.isINIT = isINIT;
						cDebug.needINIT = true;
                    }
                    // IDs starting with "87" or "97" skip the protocol step entirely.
                    if ((gIO.module.ID.Substring(0, 2) != "87") && (gIO.module.ID.Substring(0, 2) != "97"))
                    {
                        // The protocol is written when it changed or the module's stored protocol
                        // setting is non-zero. Remote modules only record wantSetProtocol. Local
                        // modules send SetModuleProtocol unless they are marked rtuOnly.
                        if (changedProtocol || this.gIO.eepSet_Protocol != 0)
                        {
                            if (gIO.isRemote == true)
                            {
                                gIO.wantSetProtocol = protocol;
                                // the config already set in CIO when clicked cboProtocol
                            }
                            else
                            {
                                if (gIO.rtuOnly == false)
                                {
                                    cDebug = new CmdDebug("SetModuleProtocol");
                                    cDebug.cmdType = 1;
                                    cDebug.needINIT = true;
									{
										errorCode = Protocol.SetModuleProtocol(this.gIO, ref cDebug, protocol);
										if (errorCode == 0)
											changed = true;
										else
										{
											// On failure, the list first reverts to the current
											// protocol and the module is then asked for its real
											// protocol. If that query fails, the method returns
											// -1. Otherwise the list shows what the module
											// reports.
											if (this.gIO.module.hasHardwareConfig)
												EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorCout), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
											CmdDebug protocolDebug = new CmdDebug("Get_Module_Protocol");
											byte tempProtocol = 0, supportProtocol =0;
											switch (this.gIO.useProtocol)
											{
												case 0:
													cboProtocol.SelectedIndex = 0;
													break;
												case 1:
													cboProtocol.SelectedIndex = 1;
													break;
												case 3:
													cboProtocol.SelectedIndex = 2;
													break;
											}
											errorCode = Protocol.GetModuleProtocol(this.gIO, ref protocolDebug, ref tempProtocol, ref supportProtocol);

											if (errorCode != 0)
											{
												EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorError), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
												return -1;
											}
											switch (tempProtocol)
											{
												case 0:
													cboProtocol.SelectedIndex = 0;
													break;
												case 1:
													cboProtocol.SelectedIndex = 1;
													break;
												case 3:
													cboProtocol.SelectedIndex = 2;
													break;
											}
										}
									}
                                }
                            }
                        }
                    }
                    cDebug = new CmdDebug("SetModuleConfig");

                    // remote spec , if parity, baudrate or checksum changed then issue SetCommunicationConfig
                    if (!changedBaudrate && !changedChecksum && !changedParity)
                    {
                        if (changed)
                        {
                            cDebug.cmdType = 1;
                            cDebug.needINIT = true;
                        }
                        else
                        {
                            cDebug.cmdType = CmdDebug.CT_SET;
                            cDebug.needINIT = false;
                        }
                        changedCommunication = true;
                    }
                    else
                    {
                        cDebug.needINIT = true;
                        changedCommunication = true;
                        cDebug.cmdType = 1;
                    }

                    if (changedCommunication)
                    {
                        // For "Z" and "tZT" IDs, the stored baud code is fixed at 10 and the
                        // update counts as changed.
                        if (this.gIO.module.ID.Substring(0, 1) == "Z" || this.gIO.module.ID.Substring(0, 3) == "tZT")
                        {
                            // eep baudrate fixed to default
                            m_baudRate = 10;
                            errorCode = Protocol.SetModuleConfig(this.gIO, ref cDebug,
                                                         moduleId, tt, (byte)(m_baudRate + (parityBit << 6)), makeFF);
                            changed = true;
                        }
                        else
                            errorCode = Protocol.SetModuleConfig(this.gIO, ref cDebug,
                                                         moduleId, tt, (byte)(m_baudRate + (parityBit << 6)), makeFF);


                        // A failed write is retried with the address parsed from the last config
                        // reply when the module has hardware config. If the retry also fails, the
                        // UI reverts and the method returns -2. If the retry succeeds, a success
                        // event is raised and the method returns 0.
                        if (errorCode != 0)
                        {
                            if (this.gIO.module.hasHardwareConfig)
                            {
                                errorCode = Protocol.SetModuleConfig(this.gIO, ref cDebug,
                                                         eepAddress, tt, (byte)(m_baudRate + (parityBit << 6)), makeFF);
                            }
                            if (errorCode != 0)
                            {
                                ShowInitCommUI();
                                if (this.gIO.module.hasHardwareConfig)
                                    EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorCout), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
                                else
                                    EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorError), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
                            }
                            else
                            {
                                EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorSucc), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
                                return 0;
                            }
                            return -2;
                        }


                        // Runs only for a plain set, meaning no communication change and no
                        // earlier change.
                        if (cDebug.cmdType == CmdDebug.CT_SET)
                        {
                            if (this.gIO.module.ID.Substring(0, 1) == "Z" || this.gIO.module.ID.Substring(0, 3) == "tZT")
                            {
                                if (this.gIO.module.ID.Substring(0, 3) == "tZT")
                                {
                                    changed = true;
                                }
                                else if (this.ckZTSoftware.Checked == true)
                                {
                                    eepAddress = moduleId;
                                    changed = true;
                                }
                            }
                            else
                            {

                                // Switches gIO to the new address and asks for the module name to
                                // confirm it. On success it refreshes and re-reads, then keeps the
                                // caller's tt and makeFF because GetConfig overwrote TT and FF. On
                                // failure it restores the old address and leaves changed set.
                                savedAddress = gIO.netAddress;
                                gIO.netAddress = moduleId;
                                string name = string.Empty;

                                if (this.gIO.isOffline)
                                {
                                    this.gIO.updateSearchInfoStr();
                                    GetConfig(ref gIO, ref useTypeCode, ref useFF);
                                    gIO.TT = tt; 
                                    gIO.FF = makeFF;

                                    changed = false;
                                }
                                else
                                {
                                    nameStatus = Protocol.GetModuleName(this.gIO, ref name);
                                    if (nameStatus == 0)
                                    {
                                        this.gIO.updateSearchInfoStr();
                                        Utility.ToIOCommStr(this.gIO);
                                        GetConfig(ref gIO, ref useTypeCode, ref useFF);
                                        gIO.TT = tt;
                                        gIO.FF = makeFF;
                                        EventCenter.UpdateAddress(gIO);

                                        changed = false;
                                    }
                                    else
                                    {
                                        gIO.netAddress = savedAddress;
                                        changed = true;
                                    }

                                }
                            }

                        }
                        else if (gIO.isRemote == true)
                        {
                            GetConfig(ref gIO, ref useTypeCode, ref useFF);
                            gIO.TT = useTypeCode;
                            gIO.FF = useFF;
                        }
                        else
                            changed = true;
                    }

                    // An unconfirmed change raises an info event (software config) or a fail
                    // event, stops updates and returns 1. Offline, the method instead re-reads the
                    // settings and returns 0.
                    if (changed == true)
                    {
                        if (OffLineFlag)
                        {
                            GetConfig(ref gIO, ref tt, ref makeFF);
                            return 0;
                        }
                        if (this.ckZTSoftware.Checked == true)
                        {
                            EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorInfo), DateTime.Now.ToString() + " :: "
                                + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec,
                                "Error Code=" + errorCode.ToString() + " (" + Var.msg_ZTConfigInfo + ")");
                            gIO.stopUpdate = true;
                        }
                        else
                        {
                            EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorFail), DateTime.Now.ToString() + " :: " 
                                + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec,
                                "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
                            gIO.stopUpdate = true;
                        }

                        return 1;
                    }
                    else
                    {
                        GetConfig(ref gIO, ref tt, ref makeFF);
                        return 0;
                    }
                }
                else
                {

                    // Path for protocols other than 0. Settings go out as separate commands, and
                    // several of them clear changed on success, so the final value depends mostly
                    // on the last step attempted.
                    if (SupportTypeCode)
                    {
                        // for network type module
                        if (gIO.module.ID != "608532" && gIO.module.ID != "608832" && gIO.module.ID != "708816" && tt != gIO.TT)
                        {
                            ushort modbusReg, modbusVal;
                            modbusReg = 0;
                            modbusVal = 0;
                            cDebug = new CmdDebug("SET_MODULE_TYPECODE");
                            if (ModbusTable.GetModbus(gIO, ref cDebug, ref modbusReg, ref modbusVal))
                            {
                                if (!gIO.multiTypeCode)
                                {
                                    if (gIO.module.aiCh > 0 || gIO.module.aoCh > 0 || gIO.module.cfCh > 0)
                                    {
                                        errorCode = Protocol.SetModuleTypeCode(this.gIO, ref cDebug, tt);
                                        if (errorCode == 0)
                                        {
                                            gIO.TT = tt;
                                            changed = false;
                                        }
                                    }
                                }
                            }
                        }
                    }


                    if (gIO.module.aiCh > 0 && gIO.module.ID.IndexOf("LC") < 0 && gIO.module.ID.IndexOf("iSN") < 0 &&
                        gIO.module.ID.IndexOf("CL") < 0 && 
						gIO.module.ID.IndexOf("DL") < 0 && gIO.module.ID.IndexOf("SC") < 0 && gIO.module.ID.IndexOf("PIR") < 0 && gIO.module.ID.IndexOf("ZT-2005") < 0)
                    {
                        // Packs only bits 7 and 5 for the filter/fast-mode command. For example,
                        // bit 7 set and bit 5 clear give 0x80.
                        useBit = 0;
                        useBit = (byte)((ffBit[7] << 7) + (ffBit[5] << 5));

                        cDebug = new CmdDebug("SetFilterFastMode");
                        if (this.gIO.slotComportNumber < 0)
                        {
                            errorCode = Protocol.SetModuleFF(this.gIO, ref cDebug, useBit);
                            if (errorCode == 0)
                            {
                                changed = false;
                            }
                        }
                    }

                    if (gIO.module.ID.IndexOf("7080") >= 0)
                    {
                        // 7080 modules send FF bit 2 as the frequency gate time, the reverse of
                        // the read in GetConfig.
                        this.SetFreqUpdate(ffBit[2]);
                    }

                    // slewrate(slow, medium, fast) set by FF bit ex:7024
                    if (gIO.module.ID == "7024" || gIO.module.ID == "7024R")
                    {
                        // Rebuilds the 4-bit slew rate from FF bits 2 to 5. For example, bit 2 set
                        // and the rest clear give 1.
                        byte slewrate = 0;
                        for (int i = 2; i < 6; i++)
                            slewrate += (byte)(ffBit[i] << (i - 2));
                        cDebug = new CmdDebug("SetFilterFastMode");
                        errorCode = Protocol.SetModuleSlewRate(gIO, ref cDebug, slewrate);
                        if (errorCode == 0)
                        {
                            changed = false;
                        }
                    }

                    // DO-only XV modules write the reverse flag and read it back to sync the
                    // checkbox. A failed read-back leaves the flag at 0, which unchecks the box.
                    if (gIO.module.ID.IndexOf("XV") >= 0 && gIO.module.doCh > 0 && gIO.module.aiCh == 0 && gIO.module.aoCh == 0)
                    {
                        cDebug = new CmdDebug("SetDOReverseFlag");
                        if (ckRevDO.Checked)
                        {
                            errorCode = DIOProtocol.SetDOReverseFlag(this.gIO, ref cDebug, 0x1);
                        }
                        else
                        {
                            errorCode = DIOProtocol.SetDOReverseFlag(this.gIO, ref cDebug, 0x0);
                        }
                        if (errorCode == 0)
                        {
                            short RcovDIOFlag = 0;
                            cDebug = new CmdDebug("GetDOReverseFlag");
                            errorCode = DIOProtocol.GetDOReverseFlag(this.gIO, ref cDebug, ref RcovDIOFlag);
                            
                            if (RcovDIOFlag == 0)
                            {
                                ckRevDO.Checked = false;
                            }
                            else
                            {
                                ckRevDO.Checked = true;
                            }
                        }
                    }

                    if (gIO.modbusFormatVer >= 0)
                    {

                        if (gIO.module.ID.IndexOf("LC") < 0 && gIO.module.ID.IndexOf("DL") < 0 &&
							gIO.module.ID.IndexOf("SC") < 0 && gIO.module.ID.IndexOf("PIR") < 0 &&
							gIO.module.ID.IndexOf("iSN") < 0 && gIO.module.ID.IndexOf("CL") < 0)
                        {
                            cDebug = new CmdDebug("SetModbusDataFormat");
                            // The bit is inverted for the command: bit 1 clear sends format 1, and
                            // bit 1 set sends format 0. This mirrors GetConfig's mapping.
                            if (ffBit[1] == 0){ //integer format
                                errorCode = Protocol.SetModbusDataFormat(gIO, ref cDebug, (byte)1);
                            }
                            if (ffBit[1] == 1){ //engineer format
                                errorCode = Protocol.SetModbusDataFormat(gIO, ref cDebug, (byte)0);
                            }
                            if (errorCode == 0)
                            {
                                changed = false;
                            }
                        }
                        // A 30 ms pause follows the format write whenever the module has a Modbus
                        // format version.
                        Thread.Sleep(30);
                    }
                    // Modules outside the Z, 2 and tZT families write the address and confirm it
                    // by reading the module name at the new address. Offline, the new address is
                    // kept without confirmation.
                    if (gIO.module.ID.Substring(0, 1) != "Z" && gIO.module.ID.Substring(0, 1) != "2"
                        && gIO.module.ID.Substring(0, 3) != "tZT")
                    {
                        if (gIO.module.ID.IndexOf("701816") >= 0)
                        {
                            cDebug = new CmdDebug("SetModuleType");
                            errorCode = Protocol.SetModuleTypeCode(gIO, ref cDebug, tt);
                            if (errorCode == 0)
                            {
                                gIO.TT = tt;
                                changed = false;
                            }
                        }
						short oldAddress = gIO.netAddress;
						cDebug = new CmdDebug("SetModbusAddress");
						errorCode = Protocol.SetModbusAddress(gIO, ref cDebug, moduleId);
						if (errorCode == 0)
						{
							string name = String.Empty;
							gIO.netAddress = moduleId;

							if (!gIO.isOffline)
							{
								errorCode = Protocol.GetModuleName(this.gIO, ref name);
								if (errorCode == 0)
								{
									gIO.netAddress = moduleId;
									changed = false;

									EventCenter.UpdateAddress(gIO);
								}
								else
								{
									gIO.netAddress = oldAddress;
									changed = true;
								}
							}
						}
						else if (this.gIO.module.hasHardwareConfig)
							EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorCout), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
						else
						{
							EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorError), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
						}
                    }
                    else if (gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 1) == "2"
                        || gIO.module.ID.Substring(0, 3) == "tZT")
                    {

                        cDebug = new CmdDebug("SetModbusAddress");
                        errorCode = Protocol.SetModbusAddress(gIO, ref cDebug, moduleId);
                        if (errorCode == 0)
                        {
                            if (ckZTSoftware.Checked || gIO.module.ID.Substring(0, 3) == "tZT")
                            {
                                short oldAddress = gIO.netAddress;
                                string name = string.Empty;
                                gIO.netAddress = moduleId;
                                errorCode = Protocol.GetModuleName(gIO, ref name);
                                if (errorCode == 0)
                                {
                                    gIO.netAddress = moduleId;
                                    changed = false;
                                }
                                else
                                {
                                    gIO.netAddress = oldAddress;
                                    txtAddress.Value = oldAddress;
                                    EventCenter.UpdateAddress(gIO);
                                }
                            }
                        }
                    }

					// A change to parity, baud or protocol forces the communication write. DL10 at
					// baud code 10 gets it every time.
					if (changedParity || changedBaudrate || changedProtocol)
						changedCommunication = true;

					if (changedCommunication || (gIO.module.ID=="DL10" && gIO.useBaudrate==10))
                    {
                        cDebug = new CmdDebug("SetCommunicationPara");
                        if (gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 3) == "tZT")
                        {
                            m_baudRate = (byte)(10); 
                        }
                        // Timeout 1000 and retry 2 stay on gIO after this call. The 500 ms pause
                        // comes before the write.
                        gIO.useTimeout = 1000;
                        System.Threading.Thread.Sleep(500);
                        gIO.retry = 2;
                        errorCode = Protocol.SetCommunicationPara(this.gIO, ref cDebug,
                                                            m_baudRate, (byte)parityBit, protocol);
                        // Offline editing stores the new baud and parity code in gIO and clears
                        // changed. Online success leaves changed set, so the method raises a comm
                        // event, stops updates and returns 1.
                        if (errorCode == 0)
						{
							if (gIO.isOffline && gIO.operateMode == IOMode.EDIT_OFFLINE)
							{
								changed = false;
								gIO.useBaudrate = m_baudRate;
								gIO.useChecksum = 0;
								gIO.parityIndex = (byte)parityBit;
							}
							else
								changed = true;
                        }
						else
						{
							changed = true;
							EventCenter.UpdateAddress(gIO);
							EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorComm), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
							gIO.stopUpdate = true;
						}
                    }
                }
                // The CIO's search and comm strings are refreshed whatever happened above, before
                // the final decision.
                gIO.updateSearchInfoStr();
                Utility.ToIOCommStr(gIO);
                if (changed == true)
                {
                    if (this.OffLineFlag)
                    {
                        GetConfig(ref gIO, ref tt, ref makeFF);
                        return 0;
					}
					EventCenter.OnIOConfigEvent(gIO, (int)(IOConfigState.ErrorComm), DateTime.Now.ToString() + " :: " + cDebug.cmdName + "Cmd=" + cDebug.cmd + "; Rec=" + cDebug.rec, "Error Code=" + errorCode.ToString() + " (" + Var.ErrorCodeStr[errorCode] + ")");
                    gIO.stopUpdate = true;

                    return 1;
                }
                else
                {
                    GetConfig(ref gIO, ref tt, ref makeFF);
                    if (gIO.isOffline && gIO.operateMode == IOMode.EDIT_OFFLINE)
                    {
                        EventCenter.OnUpdateIOEvent(gIO);
                    }
                }
            }
            catch (Exception err)
            {
                // Exceptions are reported and the method returns 0, the same value as success.
                EventCenter.Raise(err.Message, "Exception at UpdateModuleConfig");
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// false re-enables the communication fields, with the checksum usable only under protocol
        /// 0. true locks all of them. Both branches set hasHardwareConfig.
        /// </summary>
        public void UpdateHardwareConfigUI(bool isHardwareCofig)
        {
            if (!isHardwareCofig)
            {
                this.gIO.module.hasHardwareConfig = true;
               
                this.cboBaudrate.Enabled = true;
                this.cboParity.Enabled = true;
                this.cboProtocol.Enabled = true;
                this.txtAddress.Enabled = true;
                if (this.gIO.useProtocol > 0)
                    this.cboChecksum.Enabled = false;
                else
                    this.cboChecksum.Enabled = true;

            }
            else
            {
                this.gIO.module.hasHardwareConfig = true;
                this.txtAddress.Enabled = false;
                this.cboBaudrate.Enabled = false;
                this.cboParity.Enabled = false;
                this.cboProtocol.Enabled = false;
                this.cboChecksum.Enabled = false;
            }
        }

        /// <summary>
        /// Decides from DIP switch states whether the address and communication fields are
        /// editable, and returns that decision. Listed LC/SC IDs test entry 1, LC305, LC291 and
        /// iSN101 test entry 2, and PIR IDs test entry 5; a value of 1 there allows software
        /// config. Other modules need at least five entries.
        /// </summary>
        public bool UpdateZTSoftwareConfig(byte[] dipArray)
        {
            this.gIO.module.hasHardwareConfig = true;
            int total = 0;
            if (this.gIO.module.ID == "LC221" || this.gIO.module.ID == "LC223" || this.gIO.module.ID == "LC104"
                || gIO.module.ID == "SC4104" || gIO.module.ID == "SC6104")
            {
                if (dipArray[1] == 1)
                {
                    this.cboBaudrate.Enabled = true;
                    this.cboParity.Enabled = true;
                    this.cboProtocol.Enabled = true;
                    this.txtAddress.Enabled = true;
                    if (this.gIO.useProtocol > 0)
                        this.cboChecksum.Enabled = false;
                    else
                        this.cboChecksum.Enabled = true;

                    return true;
                }
                else
                {
                    this.txtAddress.Enabled = false;
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                    this.cboProtocol.Enabled = false;
                    this.cboChecksum.Enabled = false;

                    return false;
                }
            }
            else if (this.gIO.module.ID == "LC305" || this.gIO.module.ID == "LC291"
                || this.gIO.module.ID.IndexOf("iSN101") >= 0)
            {
                if (dipArray[2] == 1)
                {
                    this.cboBaudrate.Enabled = true;
                    this.cboParity.Enabled = true;
                    this.cboProtocol.Enabled = true;
                    this.txtAddress.Enabled = true;
                    if (this.gIO.useProtocol > 0)
                        this.cboChecksum.Enabled = false;
                    else
                        this.cboChecksum.Enabled = true;

                    return true;
                }
                else
                {
                    this.txtAddress.Enabled = false;
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                    this.cboProtocol.Enabled = false;
                    this.cboChecksum.Enabled = false;

                    return false;
                }
            }
            else if (this.gIO.module.ID == "PIR130" || this.gIO.module.ID == "PIR230" || this.gIO.module.ID == "PIR231")
            {
                if (dipArray[5] == 1)
                {
                    this.cboBaudrate.Enabled = true;
                    this.cboParity.Enabled = true;
                    this.cboProtocol.Enabled = true;
                    this.txtAddress.Enabled = true;
                    if (this.gIO.useProtocol > 0)
                        this.cboChecksum.Enabled = false;
                    else
                        this.cboChecksum.Enabled = true;

                    return true;
                }
                else
                {
                    this.txtAddress.Enabled = false;
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                    this.cboProtocol.Enabled = false;
                    this.cboChecksum.Enabled = false;

                    return false;
                }
            }


            // The first five entries are read as bits. For example, {1,0,1,0,0} gives 5. A total
            // of 0 means every switch is off, so software config is forced on and the checkbox is
            // locked checked.
            for (int i = 0; i < 5; i++)
            {
                total += dipArray[i] << i;
            }
            if (total == 0)
            {
                this.txtAddress.Enabled = true;
                this.ckZTSoftware.Checked = true;
                this.ckZTSoftware.Enabled = false;
                this.isHardWareConfig = false;
                // Any ID containing "Z" keeps baud and parity locked even in software mode.
                if (this.gIO.module.ID.IndexOf("Z") >= 0)
                {
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                }
                else
                {
                    this.cboBaudrate.Enabled = true;
                    this.cboParity.Enabled = true;
                }

                this.cboProtocol.Enabled = true;
                this.txtAddress.Enabled = true;
                if (this.gIO.useProtocol > 0)
                    this.cboChecksum.Enabled = false;
                else
                    this.cboChecksum.Enabled = true;
            }
            else
            {
                this.isHardWareConfig = true;
                this.ckZTSoftware.Enabled = true;
                if (this.ckZTSoftware.Checked)
                {
                    this.hardConfigChanged = false;// bypass the issue that parameters are set to eep when ready , then hardware config set, and  eep load again will go here again..

                    if (this.softConfigChanged == false)
                    {
                        this.softConfigChanged = true;
                        // first time need to set eeprom valut to ui , then do not acess EEP value anymore, until hardware configs changed
                        if (this.gIO.useProtocol > 0)
                            this.txtAddress.Value = this.gIO.netAddress;
                        else
                            this.txtAddress.Value = this.eepAddress;
                    }
                    // no change baudrate/parity/protocol/
                    this.txtAddress.Enabled = true;
                }
                else
                {
                    // Leaving software mode rearms the software latch, so the next switch back
                    // reloads the address from the module.
                    this.softConfigChanged = false;
                    this.txtAddress.Enabled = false;
                    // only load hardware related configurations from eeprom when really switch from EEP to DIP
                    if (this.hardConfigChanged == false)
                    {
                        this.hardConfigChanged = true;
                        this.txtAddress.Value = this.useNetAddress;
                    }
                }
            }

            // The result is the checkbox state after any change made above.
            return this.ckZTSoftware.Checked;
        }


        /// <summary>
        /// Sends FF bit 2 as the gate time for 7080 modules. The returned error code is not
        /// checked.
        /// </summary>
        private void SetFreqUpdate(byte t)
        {
            CmdDebug cDebug = new CmdDebug("");

            short errorCode = CFProtocol.SetFreqGateTime_CF(this.gIO, ref cDebug, (short)t);

        }

        /// <summary>
        /// Writes the delay, waits 5 ms and reads it back into txtDelayTime. The value is cast to a
        /// byte without range checking, so 300 becomes 44 and -1 becomes 255. It returns the write
        /// status, or 0 when delays are unsupported.
        /// </summary>
        public short SetDelayTime(short delayT)
        {
            if (!SupportDelayTime)
                return 0;
            short errorCode = -1;
            CmdDebug cmdDebug = new CmdDebug("SetDelayTime");
            errorCode = Protocol.SetResponseDelayTime(this.gIO, ref cmdDebug, (byte)delayT);
            System.Threading.Thread.Sleep(5);
            GetDelayTime();
            return errorCode;
        }

        /// <summary>
        /// Writes the read value into txtDelayTime even on failure, in which case it shows "0".
        /// </summary>
        private short GetDelayTime()
        {
            short delay;
            if (!SupportDelayTime)
                return 0;
            short errorCode = -1;

            delay = 0;
            CmdDebug cmdDebug = new CmdDebug("GetDelayTime");
            errorCode = Protocol.GetResponseDelayTime(this.gIO, ref cmdDebug, ref delay);
            this.txtDelayTime.Text = delay.ToString();
            return errorCode;
        }


        public short CommunicationInterface
        {
            get { return gIO.useInterface; }
        }

        public short Comport
        {
            get { return gIO.usePort; }
        }

        public short SlotLocate
        {
            get { return gIO.slotLocate; }
        }
        /// <summary>
        /// Keeps FF bit 6 in step with the checksum list. For remote modules this also rewrites the
        /// stored command.
        /// </summary>
        private void cboChecksum_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetFFBit(6, (byte)this.cboChecksum.SelectedIndex);
        }

        /// <summary>
        /// For remote modules, the first two characters of the stored eight-character MODULE_CONFIG
        /// info are replaced with the new address in hex, and gIO.netAddress is updated. For
        /// example, address 18 turns "0A......" into "12......". Local modules only get the label
        /// update.
        /// </summary>
        private void txtAddress_ValueChanged(object sender, EventArgs e)
        {
            this.lbHex.Text = string.Format("[{0:X2}H]", Convert.ToInt16(txtAddress.Value.ToString()));
            string hex = string.Format("{0:X2}", Convert.ToInt16(txtAddress.Value.ToString()));
            int index = -1;
            string cmd = string.Empty;
            string status = string.Empty;

            if (gIO.isRemote)
            {
                // get the configuration before overwrite it
                cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                if (index != -1)
                {
                    string info = cmd.Substring(2, 8);
                    info = hex + info.Substring(2, 6);
                    gIO.netAddress = Convert.ToInt16(txtAddress.Value.ToString());
                    gIO.SetCmd(ref index, "25", "MODULE_CONFIG", info, ref status);
                }
            }
        }

        /// <summary>
        /// An index of 8 or more only repacks the existing bits. For remote modules, the last two
        /// info characters become the packed FF in hex, for example "42", and gIO.FF is updated.
        /// For local modules only ffBit changes.
        /// </summary>
        public void SetFFBit(int index, byte Val)
        {
            if (index < 8)
                ffBit[index] = Val;
            byte makeFF = 0;
            for (int i = 0; i < 8; i++)
            {
                makeFF += (byte)(ffBit[i] << i);
            }

            index = -1;
            string cmd = string.Empty;
            string status = string.Empty;

            if (gIO.isRemote)
            {
                // get the configuration before overwrite it
                cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                if (index != -1)
                {
                    string info = cmd.Substring(2, 8);
                    info = info.Substring(0, 6) + makeFF.ToString("X2");
                    gIO.SetCmd(ref index, "25", "MODULE_CONFIG", info, ref status);
                    gIO.FF = makeFF;
                }
            }
        }
        private void cboProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // List position 2 stands for protocol value 3, so any position above 1 maps to 3.
            // Positions 0 and 1 stand for the protocol they show (the one-entry Modbus RTU list
            // of slot ports, stack lights and SOE gives 1 at position 0).
            if (cboProtocol.SelectedIndex > 1)
                this.gIO.wantSetProtocol = 3;
            else
                this.gIO.wantSetProtocol = (short)Array.IndexOf(Var.protocolStr, cboProtocol.SelectedItem);



            // After construction, any protocol other than the first forces the checksum off and
            // locks it, and bumps address 0 to 1. Remote modules also update gIO.netAddress; local
            // modules change only the UI. The first protocol re-enables the checksum, except for
            // local ru87K modules.
            if (activated)
            {
                if (gIO.isRemote)
                {
                    if (cboProtocol.SelectedIndex > 0)
                    {
                        if (gIO.netAddress == 0)
                        {
                            gIO.netAddress = 1;
                            txtAddress.Value = gIO.netAddress;
                        }
                        cboChecksum.SelectedIndex = 0;
                        cboChecksum.Enabled = false;
                    }
                    else
                        cboChecksum.Enabled = true;

                    if (gIO.needShow)
                        EventCenter.OnProtocolChanged(cboProtocol.SelectedIndex);
                }
                else
                {

                    if (cboProtocol.SelectedIndex > 0)
                    {
                        if (gIO.netAddress == 0)
                        {
                            txtAddress.Value = 1;
                        }
                        cboChecksum.SelectedIndex = 0;
                        cboChecksum.Enabled = false;
                    }
                    else if(gIO.module.ru87K)
                    {
                        cboChecksum.Enabled = false;
                    }
                    else
                        cboChecksum.Enabled = true;
 	                
                    if (gIO.needShow)
                        EventCenter.OnProtocolChanged(cboProtocol.SelectedIndex);
                }
            }

        }

        private void cboBaudrate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateCC();
        }

        private void cboParity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateCC();
        }

        /// <summary>
        /// Acts only for remote modules. It maps the parity selection to useParity and useStopBit,
        /// then to a parity code, the same way UpdateModuleConfig does. CC = baud code + (parity
        /// code &lt;&lt; 6); for example, position 1 (code 9) with odd parity gives 9 + 192 = 0xC9.
        /// The two CC characters at offset 4 of the stored info are replaced.
        /// </summary>
        private void UpdateCC()
        {
            byte m_CC=0;
            int index = -1;
            string cmd = string.Empty;
            string status = string.Empty;

            if (gIO.isRemote)
            {
                // remote will also use parity of index position 2
                switch (this.cboParity.SelectedIndex)
                {
                    case 0:
                        gIO.useParity = 0;
                        gIO.useStopBit = 1;
                        break;
                    case 1:
                        gIO.useParity = 0;
                        gIO.useStopBit = 2;
                        break;
                    case 2:
                        gIO.useParity = 2;
                        gIO.useStopBit = 1;
                        break;
                    case 3:
                        gIO.useParity = 1;
                        gIO.useStopBit = 1;
                        break;
                }


                if (gIO.useStopBit == 2)
                {
                    gIO.parityIndex = 1;
                }
                else
                {
                    switch (gIO.useParity)
                    {
                        case 0:
                            gIO.parityIndex = 0; //none
                            break;
                        case 1:
                            gIO.parityIndex = 3; //odd
                            break;
                        case 2:
                            gIO.parityIndex = 2; //even
                            break;
                        default:
                            gIO.parityIndex = 0;
                            break;
                    }
                }


                int m_BaudRate = (10 - this.cboBaudrate.SelectedIndex);

                gIO.useBaudrate = m_BaudRate;

                m_CC = (byte)(m_BaudRate + (gIO.parityIndex << 6));
                gIO.CC = m_CC;
                cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                if (index != -1)
                {
                    string info = cmd.Substring(2, 8);
                    info = info.Substring(0, 4) + m_CC.ToString("X2") + info.Substring(6, 2);
                    gIO.SetCmd(ref index, "25", "MODULE_CONFIG",info, ref status);
                }
            }
        }

        private void txtDelayTime_TextChanged(object sender, System.EventArgs e)
        {
            // Remote modules send the delay as the user types. Empty or non-numeric text is
            // ignored, and Var.waitFlag is raised while the send runs.
            if (gIO.isRemote && SupportDelayTime)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (this.txtDelayTime.Text.Length == 0 || Var.IsNumeric(this.txtDelayTime.Text) == false)
                        return;
                    SetDelayTime(System.Convert.ToInt16(this.txtDelayTime.Text));
                }
                Var.waitFlag = false;
            }
        }

        private void cboEnable32BitDICnt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// This parameterless Dispose hides the inherited one, frees hBitmap through DeleteObject
        /// and then runs the inherited Dispose.
        /// </summary>
        public void Dispose()
        {
            DeleteObject(hBitmap);
            base.Dispose();
        }

        private IntPtr hBitmap;

        /// <summary>
        /// Shared module state, replaced by the io argument of GetConfig and UpdateModuleConfig and
        /// read by every handler.
        /// </summary>
        private CIO gIO;

        private void ckRevDO_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirrors the PAN ID as four hex digits. For example, 255 shows "[00FFh]".
        /// </summary>
        private void txtPANID_ValueChanged(object sender, EventArgs e)
        {
            int pan = Convert.ToInt32(this.txtPANID.Value);
            
            this.lbPanHex.Text = "[" + pan.ToString("X4") + "h]";
        }

        private void ConfigCtrl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each click opens a new non-modal helper window.
        /// </summary>
        private void btnDelayHelper_Click(object sender, EventArgs e)
        {
            frmHelper f = new frmHelper();
            f.Show();
        }

        private void lbParity_ParentChanged(object sender, EventArgs e)
        {

        }

        private void ConfigCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement over the control sets the shared Var.ui_activated flag.
            Var.ui_activated = true;
        }
    }
}
