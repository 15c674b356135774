/*
 * A WinForms control that reads a module's communication settings (protocol, address, baud code,
 * data format, checksum) and extra options such as RF power, the DI filter and the 32-bit DI
 * counter through the CIO object it is given. It shows those settings and writes edits back. The
 * constructor sets address ranges and visibility by module ID, then runs GetConfig to read the
 * device, LoadUI to fill the lists and ShowInitCommUI to select current values, and last records
 * and translates control texts. That order matters because the selection handlers fire as values
 * are set and all of them use gIO. Settings live in the shared gIO object and in ffBit, whose
 * entries 0 to 7 pack into the FF byte. For remote modules the handlers patch fields of the stored
 * MODULE_CONFIG command as the user edits; UpdateModuleConfig sends edits to the module on a
 * protocol-0 path or a Modbus path, then rereads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Threading;
using IOModule;

namespace LANNOTRA
{
    /// <summary>
    /// Every device call in this class goes through gIO, so gIO has to be assigned before any
    /// handler or Get/Set helper runs; the constructor assigns it before the first list selection.
    /// </summary>
    public class ConfigCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Imported from gdi32 so the parameterless Dispose can free the GDI object held in
        /// hBitmap; the returned bool is not checked there.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Standard Dispose(bool) override: the components container is disposed only on an
        /// explicit dispose, not from a finalizer, and the base control then releases its child
        /// controls and window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //Config UI members 
        private NumericUpDown txtAddress;
        /// <summary>
        /// Shows txtAddress as two hex digits in brackets; txtAddress_ValueChanged rewrites it on
        /// every change, so the designer text lasts only until the first change.
        /// </summary>
        private Label lbHex;
        private Label lbDelayTime;
        /// <summary>
        /// Free-text delay field: UpdateModuleConfig parses it with short.TryParse, the remote edit
        /// handler checks it with Var.IsNumeric before Convert.ToInt16, and GetDelayTime overwrites
        /// it after every read.
        /// </summary>
        private TextBox txtDelayTime;
        private Label lbParity;
        private Label lbChecksum;
        private Label lbBaudrate;
        private Label lbProtocol;
        private Label lbAddress;
        /// <summary>
        /// Index 0 or 1 becomes bit 6 of FF through SetFFBit; it is disabled whenever a Modbus
        /// protocol index is chosen, which also forces index 0.
        /// </summary>
        private ComboBox cboChecksum;
        /// <summary>
        /// Four entries. Index 0 is parity 0 with one stop bit, 1 is parity 0 with two stop bits, 2
        /// is parity code 2 and 3 is parity code 1. In every case the index equals the two-bit
        /// data-format field that UpdateModuleConfig and UpdateCC derive.
        /// </summary>
        private ComboBox cboParity;
        /// <summary>
        /// Indices 0 and 1 are protocol codes 0 and 1 and index 2 is code 3; the SL modules named
        /// in LoadUI get a single entry at index 0.
        /// </summary>
        private ComboBox cboProtocol;
        /// <summary>
        /// Lists Var.BaudRateSelection from entry 10 down to 3, so the baud code is always 10 minus
        /// the index: index 0 is code 10 and index 7 is code 3.
        /// </summary>
        private ComboBox cboBaudrate;
        /// <summary>
        /// Shown for IDs starting with Z. When checked, the address stays editable under DIP-switch
        /// hardware configuration, and a successful protocol-0 update raises event 0x06 instead of
        /// 0x02.
        /// </summary>
        private CheckBox ckZTSoftware;
        private Label lbRFPower;
        /// <summary>
        /// Range 7 to 15; made visible only when the constructor sets needRFPower, and filled by
        /// GetRFPower.
        /// </summary>
        private NumericUpDown txtRFPower;
        private Label lbms;
        /// <summary>
        /// Index 0 is the 16-bit counter and index 1 the 32-bit counter; that index is the value
        /// Get32BitConfig reads and Enable32BitDICnt writes. GetConfig shows it only for firmware
        /// that passes its version test.
        /// </summary>
        private ComboBox cboEnable32BitDICnt;
        /// <summary>
        /// Placed at the same position as ckZTSoftware; on the Modbus path UpdateModuleConfig
        /// writes its state as the DO reverse flag for XV modules and then sets it from the value
        /// read back.
        /// </summary>
        private CheckBox ckRevDO;

        /// <summary>
        /// Creates and lays out every control; many start hidden and are shown by the constructor
        /// or GetConfig according to the module. Handlers are attached here, so they fire later
        /// when LoadUI and ShowInitCommUI fill and select values. txtAddress and txtPANID receive
        /// their ValueChanged handlers only after their initial Value is assigned, so those first
        /// assignments run no handler.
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
            this.cboEnable32BitDICnt = new System.Windows.Forms.ComboBox();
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
            this.txtAddress.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(79, 24);
            this.txtAddress.TabIndex = 102;
            this.txtAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
            this.lbParity.Text = "Data Format";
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
            this.lbRFPower.Location = new System.Drawing.Point(10, 218);
            this.lbRFPower.Name = "lbRFPower";
            this.lbRFPower.Size = new System.Drawing.Size(66, 16);
            this.lbRFPower.Text = "RF Power";
            this.lbRFPower.Visible = false;
            // 
            // txtRFPower
            // 
            this.txtRFPower.Location = new System.Drawing.Point(145, 210);
            this.txtRFPower.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.txtRFPower.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.txtRFPower.Name = "txtRFPower";
            this.txtRFPower.Size = new System.Drawing.Size(84, 24);
            this.txtRFPower.TabIndex = 135;
            this.txtRFPower.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.txtRFPower.Visible = false;
            // 
            // lbms
            // 
            this.lbms.Location = new System.Drawing.Point(208, 250);
            this.lbms.Name = "lbms";
            this.lbms.Size = new System.Drawing.Size(93, 20);
            this.lbms.Text = "[Max.30ms]";
            // 
            // cboEnable32BitDICnt
            // 
            this.cboEnable32BitDICnt.Items.Add("16-bit DI Counter");
            this.cboEnable32BitDICnt.Items.Add("32-bit DI Counter");
            this.cboEnable32BitDICnt.Location = new System.Drawing.Point(145, 271);
            this.cboEnable32BitDICnt.Name = "cboEnable32BitDICnt";
            this.cboEnable32BitDICnt.Size = new System.Drawing.Size(121, 23);
            this.cboEnable32BitDICnt.TabIndex = 146;
            this.cboEnable32BitDICnt.Visible = false;
            // 
            // ckRevDO
            // 
            this.ckRevDO.Location = new System.Drawing.Point(10, 302);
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
            this.txtPANID.Maximum = new decimal(new int[] {
            16383,
            0,
            0,
            0});
            this.txtPANID.Name = "txtPANID";
            this.txtPANID.Size = new System.Drawing.Size(84, 24);
            this.txtPANID.TabIndex = 181;
            this.txtPANID.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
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
            this.txtRFCh.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.txtRFCh.Name = "txtRFCh";
            this.txtRFCh.Size = new System.Drawing.Size(84, 24);
            this.txtRFCh.TabIndex = 184;
            this.txtRFCh.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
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
            this.lbHalfWidth.Location = new System.Drawing.Point(10, 326);
            this.lbHalfWidth.Name = "lbHalfWidth";
            this.lbHalfWidth.Size = new System.Drawing.Size(64, 20);
            this.lbHalfWidth.Text = "DI Filter";
            this.lbHalfWidth.Visible = false;
            // 
            // cboPulseWidth
            // 
            this.cboPulseWidth.Location = new System.Drawing.Point(145, 327);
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
            // this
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
            this.Controls.Add(this.cboEnable32BitDICnt);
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
    
        
    
        //-------------------Private and Protected Members-------
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// RF PAN ID in the range 0 to 16383 (0x3FFF), shown for tZT modules; a value read from the
        /// module above 16383 makes the assignment in GetRFNetwork throw, and GetConfig's catch
        /// reports it.
        /// </summary>
        private NumericUpDown txtPANID;
        private Label lbRFPAN;
        /// <summary>
        /// RF channel 0 to 15 for tZT modules; SetRFNetwork compares it with preZTCh before
        /// writing.
        /// </summary>
        private NumericUpDown txtRFCh;
        private Label lbRFCh;
        private Label lbPanHex;
        private Label lbHalfWidth;
        /// <summary>
        /// Holds the widths 3 to 255 as text, added in the constructor only when the module has a
        /// DI filter, so the width is always the index plus 3.
        /// </summary>
        private ComboBox cboPulseWidth;
        private Label lbpulseMs;
        /// <summary>
        /// Opens a frmHelper window; LoadUI hides it together with the delay row when the module
        /// has no delay time.
        /// </summary>
        private Button btnDelayHelper;

        /// <summary>
        /// GDI handle released by the parameterless Dispose through DeleteObject.
        /// </summary>
        private IntPtr hBitmap;

        //for Auto-Config
        private string pathString = null;
        private string keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";

        /// <summary>
        /// Shared device object: every protocol call takes it, and GetConfig, UpdateModuleConfig
        /// and the selection handlers write TT, FF, address and protocol fields into it for the
        /// caller to read.
        /// </summary>
        private CIO gIO;

        private RegistryKey programName;
        private RegistryKey start;

        /// <summary>
        /// Baseline parity index recorded by ShowInitCommUI; UpdateModuleConfig treats a different
        /// current index as a forced parity change.
        /// </summary>
        private int parityIndex = 0;

        /// <summary>
        /// Baseline protocol index from ShowInitCommUI; a different index at update time makes
        /// UpdateModuleConfig rewrite the protocol.
        /// </summary>
        private int protocolIndex = 0;
        /// <summary>
        /// Baseline checksum index, taken in ShowInitCommUI from bit 6 of gIO.FF rather than from
        /// gIO.useChecksum.
        /// </summary>
        private int checksumIndex = 0;

        /// <summary>
        /// Baseline baud index from ShowInitCommUI; a different index at update time sets the
        /// forced baud flag.
        /// </summary>
        private int baudrateIndex = 0;

        /// <summary>
        /// Address stored in the module, read from a 9- or 11-character GetModuleConfig reply or
        /// from GetModbusAddress. It is the fallback address for modules with hardware
        /// configuration and is loaded into txtAddress when software configuration is first chosen.
        /// </summary>
        private byte eepAddress = 1;
        private byte eepChecksum = 0;
        private byte eepBaud = 0;

        /// <summary>
        /// Address passed in with the CIO at construction; UpdateZTSoftwareConfig puts it back into
        /// txtAddress when the DIP switches switch to hardware configuration.
        /// </summary>
        private byte useNetAddress = 1;
        /// <summary>
        /// useTypeCode and useFF receive tt and ff whenever this control calls GetConfig with them
        /// by ref; after rereading a remote module on the protocol-0 path, UpdateModuleConfig
        /// restores gIO.TT and gIO.FF from them.
        /// </summary>
        private byte useTypeCode = 0x40;
        private byte useBaudrate = 10;
        private byte useChecksum = 0;
        private byte useFF = 0;
        /// <summary>
        /// Per-bit view of FF: entry i is bit i for i from 0 to 7, and entry 8 is never packed. Bit
        /// 6 is the checksum, bit 1 the Modbus data format, bits 5 and 7 the filter and fast mode,
        /// bits 2 to 5 the 7024 slew rate, bit 2 the 7080 gate time and bit 4 the 7017 software
        /// watchdog.
        /// </summary>
        private byte[] ffBit = new byte[9];
        /// <summary>
        /// Copy of gIO.useProtocol taken in the constructor; UpdateModuleConfig branches on this
        /// copy, not on the current gIO value.
        /// </summary>
        private byte useProtocol = 0;
        private byte TypeCode = 0;

        private byte useParity = 0;
        private byte useDataBit = 8;
        private byte useStopBit = 1;
        private byte supportedProtocol = 0;

        private float useDelayTime = 0;

        /// <summary>
        /// Set from gIO.hasDelayTime in the constructor; when false, GetDelayTime and SetDelayTime
        /// return 0 without any device call.
        /// </summary>
        private bool SupportDelayTime = false;
        private bool SupportParity = false;
        /// <summary>
        /// When true the Modbus path reads and writes the Modbus data format through ffBit[1]; when
        /// false GetConfig fixes ffBit[1] at 1.
        /// </summary>
        private bool SupportModbusEngineer = false;
        /// <summary>
        /// Enables type-code reads and writes on the Modbus path; its negation is stored in
        /// gIO.multiTypeCode, which further gates those calls for analog and counter modules.
        /// </summary>
        private bool SupportTypeCode = false;

        //UI information
        private bool activated = false;
        /// <summary>
        /// Executing assembly name and version, and the Protocol library version, captured in the
        /// constructor for the caller to display.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        
    

        //--------Offline parameters 
        private bool OffLineFlag = false;
        private AutoConfigStruct offlineConfig = new AutoConfigStruct();

        private bool diReverseFlag = false;

        /// <summary>
        /// With hardConfigChanged, makes UpdateZTSoftwareConfig load txtAddress once per switch
        /// between software and hardware configuration; entering one mode clears the other mode's
        /// flag so the next switch loads again.
        /// </summary>
        private bool softConfigChanged = false;
        private bool hardConfigChanged = false;
        private bool previousDIReverse = false;

        /// <summary>
        /// Set in the constructor for ZT modules with firmware new enough and for every tZT module;
        /// it makes GetConfig read and UpdateModuleConfig write RF power.
        /// </summary>
        private bool needRFPower = false;
        /// <summary>
        /// True while UpdateZTSoftwareConfig last saw a nonzero DIP value; GetConfig then leaves
        /// gIO.FF unchanged for IDs starting with Z on the protocol-0 path.
        /// </summary>
        private bool isHardWareConfig = false;

        private short preZTAA = -1;
        /// <summary>
        /// Last RF values read from the module, -1 until read; SetRFNetwork writes only when the
        /// channel or PAN differs from preZTCh or preZTPan, which GetRFNetwork fills.
        /// </summary>
        private short preZTPower = -1, preZTCh = -1, preZTPan = -1;

        /// <summary>
        /// parityFlag, modFlag and hasTypeCode set the Support flags, and ifOffline sets
        /// OffLineFlag, which makes a successful UpdateModuleConfig reread the configuration and
        /// return Var.OK instead of raising a config event.
        /// </summary>
        public ConfigCtrl(CIO io, bool ifOffline, bool parityFlag, bool delayFlag, bool modFlag, bool hasTypeCode)
        {
            Assembly _asm = Assembly.GetExecutingAssembly();
            AssemblyName _asmName = _asm.GetName();
            assemName = _asmName.Name;
            assemVer = _asmName.Version.ToString();
            protoVer = Protocol.GetVersion();

            // InitializeComponent has to run before any control is used; gIO is assigned right
            // after it and before GetConfig, LoadUI and ShowInitCommUI, whose value changes fire
            // handlers that read gIO.
            InitializeComponent();

            gIO = io;
            OffLineFlag = ifOffline;

            // Stays false while GetConfig runs below, so GetConfig's block that disables parity
            // and delay for modules lacking them is skipped during construction; LoadUI covers
            // those cases instead.
            activated = false;

            useProtocol = (byte)gIO.useProtocol;
            SupportParity = parityFlag;
            SupportDelayTime = gIO.hasDelayTime;
            SupportModbusEngineer = modFlag;
            SupportTypeCode = hasTypeCode;
            // A control without type-code support marks the module as multiTypeCode, which keeps
            // GetConfig and UpdateModuleConfig from reading or writing a single type code for
            // analog and counter modules.
            gIO.multiTypeCode = !SupportTypeCode;

            //-------------------------------------------
            if (gIO.useProtocol < 1)
            {
                // Protocol codes below 1 allow addresses 0 to 255, except that IDs containing ZT
                // (which includes tZT) start at 1. Modbus allows 1 to 247 and has no checksum
                // choice. Raising Minimum to 1 also lifts a Value of 0 to 1.
                txtAddress.Maximum = 255;
                if (io.module.ID.IndexOf("tZT") < 0 && io.module.ID.IndexOf("ZT") < 0)
                    txtAddress.Minimum = 0;
                else
                    txtAddress.Minimum = 1;
            }
            else
            {
                txtAddress.Maximum = 247;
                txtAddress.Minimum = 1;
                cboChecksum.Enabled = false;
            }

            // The cast keeps only the low eight bits of netAddress, so 256 would become 0.
            useNetAddress = (byte)io.netAddress;

            // Moves the DI filter row up to the row ckZTSoftware occupies and adds widths 3 to 255
            // before GetConfig runs, because GetDIFilter selects index width minus 3; a width of
            // 10 selects index 7.
            if (gIO.module.hasDIFilter)
            {
                lbHalfWidth.Visible = true;
                cboPulseWidth.Visible = true;
                lbpulseMs.Visible = true;
                lbHalfWidth.Top = ckZTSoftware.Top;
                cboPulseWidth.Top = ckZTSoftware.Top;
                lbpulseMs.Top = ckZTSoftware.Top;

                for (int t = 3; t <= 255; t++)
                {
                    cboPulseWidth.Items.Add(t.ToString());
                }
            }
            
            // IDs are tested by prefix with Substring, so the ID needs at least two characters
            // here and three for the tZT test, and a shorter ID throws with no catch in the
            // constructor. ZT modules get RF power from firmware 0xa200 when they have analog
            // channels, or from 0x200 when they have none, as compared through Utility.ToFirmware.
            if (gIO.module.ID.Substring(0, 2) == "ZT")
            {
                if ((gIO.module.aiCh > 0 || gIO.module.aoCh > 0) && Utility.ToFirmware(gIO.module.Firmware) >= 0xa200)
                {
                    needRFPower = true;
                    lbRFPower.Visible = true;
                    txtRFPower.Visible = true;
                }
                else if ((gIO.module.aiCh == 0 && gIO.module.aoCh == 0) && Utility.ToFirmware(gIO.module.Firmware) >= 0x200)
                {
                    needRFPower = true;
                    lbRFPower.Visible = true;
                    txtRFPower.Visible = true;
                }
            }
            else if (gIO.module.ID.Substring(0, 3) == "tZT")
            {
                // tZT modules always get RF power plus the channel and PAN ID fields, without a
                // firmware check.
                needRFPower = true;
                lbRFPower.Visible = true;
                txtRFPower.Visible = true;
                lbPanHex.Visible = true;

                lbRFCh.Visible = true;
                txtRFCh.Visible = true;
                lbRFPAN.Visible = true;
                txtPANID.Visible = true;
            }

            // Reads the device into gIO, useTypeCode and useFF; it must come before
            // ShowInitCommUI, which takes the checksum baseline from the gIO.FF written here.
            GetConfig(ref gIO, ref useTypeCode, ref useFF);
            // Fills the lists and sets which fields are enabled; ShowInitCommUI needs these
            // entries to exist before it selects indices.
            LoadUI();
            ShowInitCommUI();
            activated = true;
            // GetUIText records names and texts before LoadUIText replaces them, so the recorded
            // texts are the ones left by ShowInitCommUI, including any appended (INIT*) marker.
            GetUIText();
            LoadUIText();
        }

        /// <summary>
        /// Applies the font chosen in Var to each top-level control, then translates texts by
        /// lookup. A control whose trimmed Text equals gIO.uiName[i] gets gIO.uiValue[i], and the
        /// first match wins. Matched labels, buttons and check boxes get fixed heights of 20, 26
        /// and 25. Panels are searched three levels deep, and tab pages one level plus panels. Any
        /// exception is reported through EventCenter.Raise and stops the rest of the pass.
        /// </summary>
        private void LoadUIText()
        {
            // System parameters load first so the Var font settings read inside the loop are
            // current, and Document.LoadUIText is called with gIO before its name and value lists
            // are searched.
            Document.LoadSystemPara();
            FontStyle fstype = FontStyle.Regular;
            float fsize = Convert.ToSingle(8.25f);
            int i = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control c in Controls)
                {
                    // fontStype 0 gives Regular and any other value Bold; fontType 0 gives Arial
                    // and any other value Tahoma. Only top-level controls get an explicit font;
                    // children of panels and tab pages inherit it unless they set their own.
                    if (Var.fontStype == 0) fstype = FontStyle.Regular;
                    else fstype = FontStyle.Bold;

                    fsize = Var.fontSize;

                    if (Var.fontType == 0)
                    {
                        c.Font = new System.Drawing.Font("Arial", fsize, fstype);
                    }
                    else
                    {
                        c.Font = new System.Drawing.Font("Tahoma", fsize, fstype);
                    }

                    // Top-level combo boxes get the font and nothing else; neither their text nor
                    // their items are translated.
                    if (c is ComboBox)
                    {
                    }
                    else if (c is Panel)
                    {
                        Panel p = (Panel)(c);
                        foreach (Control q in p.Controls)
                        {
                            if (q is ComboBox)
                            {
                            }
                            else if (q is TextBox || q is NumericUpDown || q is ListBox)
                                continue;

                            else if (q is Panel)
                            {
                                Panel r = (Panel)(q);
                                foreach (Control v in r.Controls)
                                {
                                    if (v is ComboBox)
                                    {
                                    }
                                    else if (v is TextBox || v is NumericUpDown || v is ListBox)
                                        continue;

                                    else if (v is Panel)
                                    {
                                        #region PANEL
                                        Panel l = (Panel)(v);
                                        foreach (Control w in l.Controls)
                                        {
                                            if (w is ComboBox)
                                            {
                                            }
                                            else if (w is TextBox || w is NumericUpDown || w is ListBox)
                                                continue;
                                            else
                                            {
                                                // i counts the position in uiName so the value at
                                                // the same position in uiValue is taken; the two
                                                // lists have to stay aligned, and uiValue needs an
                                                // entry at every matched position.
                                                i = 0;
                                                foreach (String uiKey in gIO.uiName)
                                                {
                                                    if (w.Text.Trim() == uiKey)
                                                    {
                                                        w.Text = gIO.uiValue[i];

                                                        if (w is Label)
                                                        {
                                                            w.Height = 20;
                                                        }
                                                        else if (w is Button)
                                                        {
                                                            w.Height = 26;
                                                        }
                                                        else if (w is CheckBox)
                                                        {
                                                            w.Height = 25;
                                                        }

                                                        break;
                                                    }
                                                    i++;
                                                }
                                            }
                                        }
                                        continue;
                                        #endregion
                                    }
                                    else
                                    {
                                        i = 0;

                                        foreach (String uiKey in gIO.uiName)
                                        {
                                            if (v.Text.Trim() == uiKey)
                                            {
                                                v.Text = gIO.uiValue[i];

                                                if (v is Label)
                                                {
                                                    v.Height = 20;
                                                }
                                                else if (v is Button)
                                                {
                                                    v.Height = 26;
                                                }
                                                else if (v is CheckBox)
                                                {
                                                    v.Height = 25;
                                                }

                                                break;
                                            }
                                            i++;
                                        }
                                    }
                                }
                                continue;
                            }

                            else
                            {
                                i = 0;

                                foreach (String uiKey in gIO.uiName)
                                {
                                    if (q.Text.Trim() == uiKey)
                                    {
                                        q.Text = gIO.uiValue[i];

                                        if (q is Label)
                                        {
                                            q.Height = 20;
                                        }
                                        else if (q is Button)
                                        {
                                            q.Height = 26;
                                        }
                                        else if (q is CheckBox)
                                        {
                                            q.Height = 25;
                                        }

                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                        // The continue skips the final lookup for the panel itself, so a panel's
                        // own Text is never translated, only its children's.
                        continue;
                    }


                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)(c);
                        for (int j = 0; j < tc.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (String uiKey in gIO.uiName)
                            {
                                // Tab page captions are translated as well, without any height
                                // change.
                                if (tc.TabPages[j].Text.Trim() == uiKey)
                                {
                                    tc.TabPages[j].Text = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }

                            foreach (Control w in tc.TabPages[j].Controls)
                            {
                                if (w is ComboBox)
                                {
                                }
                                else if (w is TextBox || w is NumericUpDown || w is ListBox)
                                    continue;

                                #region PANEL
                                else if (w is Panel)
                                {
                                    Panel l = (Panel)(w);
                                    foreach (Control x in l.Controls)
                                    {
                                        if (x is ComboBox)
                                        {
                                        }
                                        else if (x is TextBox || x is NumericUpDown || x is ListBox)
                                            continue;
                                        else
                                        {
                                            i = 0;
                                            foreach (String uiKey in gIO.uiName)
                                            {
                                                if (x.Text.Trim() == uiKey)
                                                {
                                                    x.Text = gIO.uiValue[i];

                                                    if (x is Label)
                                                    {
                                                        x.Height = 20;
                                                    }
                                                    else if (x is Button)
                                                    {
                                                        x.Height = 26;
                                                    }
                                                    else if (x is CheckBox)
                                                    {
                                                        x.Height = 25;
                                                    }
                                                    break;
                                                }
                                                i++;
                                            }
                                        }
                                    }
                                    continue;
                                }
                                #endregion
                                else
                                {
                                    i = 0;

                                    foreach (String uiKey in gIO.uiName)
                                    {
                                        if (w.Text.Trim() == uiKey)
                                        {
                                            w.Text = gIO.uiValue[i];

                                            if (w is Label)
                                            {
                                                w.Height = 20;
                                            }
                                            else if (w is Button)
                                            {
                                                w.Height = 26;
                                            }
                                            else if (w is CheckBox)
                                            {
                                                // Check boxes placed directly on a tab page get
                                                // height 26, not the 25 used everywhere else.
                                                w.Height = 26;
                                            }

                                            break;
                                        }
                                        i++;
                                    }
                                }

                            }
                        }
                        continue;
                    }
                    else if (c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        // At the top level, text and numeric boxes are not excluded, so their
                        // current text is also compared with uiName; for example, txtDelayTime's
                        // "0" is looked up like a label.
                        i = 0;

                        foreach (String uiKey in gIO.uiName)
                        {
                            if (c.Text.Trim() == uiKey)
                            {
                                c.Text = gIO.uiValue[i];

                                if (c is Label)
                                {
                                    c.Height = 20;
                                }
                                else if (c is Button)
                                {
                                    c.Height = 26;
                                }
                                else if (c is CheckBox)
                                {
                                    c.Height = 25;
                                }

                                break;
                            }
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the pass is reported with this title, and the controls after
                // the failing one keep their untranslated text.
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Records name and trimmed text pairs through Document.AddUITextToIO with gIO, skipping
        /// empty texts. At the top level combo boxes, text boxes and list boxes are skipped, and a
        /// panel contributes only its own text, not its children's. Tab pages add their captions
        /// and controls, with one more level for nested tab controls.
        /// </summary>
        private void GetUIText()
        {
            String uiName = string.Empty;
            String value = string.Empty;
            String cmd = string.Empty;


            try
            {
                foreach (Control c in Controls)
                {
                    if (c is ComboBox)
                    {
                    }
                    else if (c is TextBox)
                    {
                        continue;
                    }

                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)(c);
                        for (int i = 0; i < tc.TabPages.Count; i++)
                        {
                            uiName = tc.TabPages[i].Name.Trim();
                            value = tc.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(uiName, value, gIO);

                            foreach (Control w in tc.TabPages[i].Controls)
                            {
                                if (w is ComboBox)
                                {
                                }
                                else if (w is TextBox || w is NumericUpDown || w is ListBox)
                                    continue;

                                else if (w is TabControl)
                                {
                                    TabControl tc1 = (TabControl)(w);
                                    for (int j = 0; j < tc1.TabPages.Count; j++)
                                    {
                                        uiName = tc1.TabPages[j].Name.Trim();
                                        value = tc1.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(uiName, value, gIO);

                                        foreach (Control v in tc1.TabPages[j].Controls)
                                        {
                                            if (v is ComboBox)
                                            {
                                            }
                                            else if (v is TextBox || v is NumericUpDown || v is ListBox)
                                                continue;
                                            else
                                            {
                                                uiName = v.Name.Trim();
                                                value = v.Text.Trim();
                                                // A null or empty text is never recorded, so unnamed
                                                // placeholders and blank labels do not enter the UI
                                                // text table.
                                                if (value != "" && value != null)
                                                    Document.AddUITextToIO(uiName, value, gIO);
                                            }
                                        }
                                    }
                                }

                                else
                                {
                                    uiName = w.Name.Trim();
                                    value = w.Text.Trim();
                                    if (value != "" && value != null)
                                        Document.AddUITextToIO(uiName, value, gIO);
                                }
                            }
                        }
                        continue;
                    }
                    else if (c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        uiName = c.Name.Trim();
                        value = c.Text.Trim();
                        if (value != "" && value != null)
                            Document.AddUITextToIO(uiName, value, gIO);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are reported under this title, and any pairs not yet recorded are left
                // out.
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }

        /// <summary>
        /// Reads the DI filter width and selects index width minus 3. A width of 2 clears the
        /// selection, and a width below 2 or above 255 throws, which GetConfig's catch reports. A
        /// failed read leaves the selection unchanged.
        /// </summary>
        private void GetDIFilter()
        {
            short status = 0;
            ushort val = 0;
            CmdDebug cmdDebug = new CmdDebug("Get_DI_Filter_Width");

            status = DIOProtocol.GetDIFIlterTime(gIO, ref cmdDebug, ref val);
            if (status == Var.OK)
                cboPulseWidth.SelectedIndex = val - 3;
        }


        /// <summary>
        /// Writes the selected index plus 3, so index 7 sends 10, and rereads on success so the
        /// list shows the value the module accepted; with nothing selected, index -1 sends 2.
        /// </summary>
        private void SetDIFilter()
        {
            short status = 0;
            ushort val = (ushort)(cboPulseWidth.SelectedIndex + 3);
            CmdDebug cmdDebug = new CmdDebug("Set_DI_Filter_Width");

            status = DIOProtocol.SetDIFIlterTime(gIO, ref cmdDebug, val);
            if (status == Var.OK)
                GetDIFilter();
        }

        /// <summary>
        /// A failed read leaves txtRFPower unchanged; a value outside 7 to 15 makes the assignment
        /// throw.
        /// </summary>
        private void GetRFPower()
        {
            short status = 0;
            short val = 0;

            CmdDebug cmdDebug = new CmdDebug("GetRF_Power");
            status = Protocol.GetRFPower(gIO, ref cmdDebug, ref val);

            if (status == Var.OK)
                txtRFPower.Value = val;
        }

        /// <summary>
        /// Sends txtRFPower's value and returns true only when the module reports Var.OK;
        /// UpdateModuleConfig then sets its success flag.
        /// </summary>
        private bool SetRFPower()
        {
            short status = 0;
            short val = 0;
            CmdDebug cmdDebug = new CmdDebug("SetRF_Power");

            if (val != preZTPower)
            {
                val = (short)txtRFPower.Value;
                status = Protocol.SetRFPower(gIO, ref cmdDebug, val);

                if (status == Var.OK)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// On success fills channel and PAN ID and records both in preZTCh and preZTPan for
        /// SetRFNetwork's change test. The PAN label shows four hex digits, so 4660 reads [1234h].
        /// </summary>
        private void GetRFNetwork()
        {
            short status = 0;
            short ch = 0, net = 0;

            CmdDebug cmdDebug = new CmdDebug("GetRF_Network");
            status = Protocol.GetRFNetWork(gIO, ref cmdDebug, ref ch, ref net);

            if (status == Var.OK)
            {
                txtRFCh.Value = ch;
                preZTCh = ch;

                txtPANID.Value = net;
                preZTPan = net;

                lbPanHex.Text = "[" + net.ToString("X4") + "h]";
            }
        }

        /// <summary>
        /// Writes only when the channel or PAN differs from the last read, and returns true only on
        /// Var.OK; both a failed write and an unchanged pair return false.
        /// </summary>
        private bool SetRFNetwork()
        {
            short status = 0;
            short ch = 0, net = 0;

            CmdDebug cmdDebug = new CmdDebug("SetRF_Network");
            net = (short)txtPANID.Value;
            ch = (short)txtRFCh.Value;

            if (net != preZTPan || ch != preZTCh)
            {
                status = Protocol.SetRFNetWork(gIO, ref cmdDebug, ch, net);
                if (status == Var.OK)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Clears activated and disposes through the parameterless Dispose below, which frees
        /// hBitmap and then reaches Dispose(bool) through the base class.
        /// </summary>
        public void Release()
        {
            activated = false;
            this.Dispose();
        }

        /// <summary>
        /// Reads the module into gIO and ffBit along one of two paths chosen by gIO.useProtocol.
        /// Code 0 issues one GetModuleConfig and splits its reply; any other code reads Modbus
        /// settings one by one and packs ffBit into FF. Both paths then read RF, 32-bit counter and
        /// DI filter settings, followed by the 7080 gate time and the response delay. tt and ff are
        /// passed in and out. Exceptions are reported, not thrown.
        /// </summary>
        public short GetConfig(ref CIO io, ref byte tt, ref byte ff)
        {
            short status = Var.OK;
            short val = 0;

            byte backup = 0;

            gIO = io;

            string s2 = string.Empty;

            try
            {
                // Runs only after construction has set activated: modules without parity get index
                // 0 and modules without delay get "0", and both fields are disabled.
                if (activated)
                {
                    if (!io.hasParity)
                    {
                        cboParity.SelectedIndex = 0;
                        cboParity.Enabled = false;
                    }
                    if (!io.hasDelayTime)
                    {
                        txtDelayTime.Enabled = false;
                        txtDelayTime.Text = "0";
                    }
                }

                if (gIO.useProtocol == 0)
                {
                    //GetModuleConfig() is fast on new module. But the readback value is Modbus-RTU on default. This value is not proper on the condition that user save the module to be Modbus-Ascii.

                    CmdDebug cmdDebug = new CmdDebug("GetModuleConfig");
                    // The byte returned in backup is split below: the low six bits are the baud
                    // code and bits 6 and 7 the data format, so 0x89 gives baud code 9 and format
                    // 2.
                    status = Protocol.GetModuleConfig(gIO, ref cmdDebug, ref tt, ref backup, ref ff);

                    if (status == Var.OK)
                    {
                        byte com = 0;

                        useTypeCode = tt;
                        useBaudrate = (byte)(backup & 0x3F);
                        com = (byte)((backup & 0xC0) >> 6);

                        // toBinary fills eight ffBit entries from the FF byte just read, and the
                        // same byte is kept in useFF.
                        Protocol.toBinary(ff, 8, ffBit);

                        useFF = ff;

                        // These ID families always get type code 0x18 here, whatever tt came back.
                        if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("DL") >= 0 || gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || gIO.module.ID.IndexOf("CL") >= 0 || gIO.module.ID.IndexOf("PIR") >= 0)
                        {
                            gIO.TT = 0x18;
                        }
                        else
                        {
                            gIO.TT = tt;
                        }

                        // For IDs starting with Z under hardware configuration, gIO.FF keeps its
                        // previous value.
                        if (!(gIO.module.ID.Substring(0, 1) == "Z" && isHardWareConfig))
                            gIO.FF = ff;

                        // Replies of 9 or 11 characters carry the stored address as two hex digits
                        // at positions 1 and 2, so "1A" there gives 26; other lengths leave
                        // eepAddress unchanged.
                        if (cmdDebug.rec.Length == 9 || cmdDebug.rec.Length == 11)    // Get Address
                            eepAddress = Convert.ToByte(cmdDebug.rec.Substring(1, 2), 16);

                        // RF power is read on both paths when needRFPower is set, and tZT modules
                        // also read channel and PAN ID.
                        if (needRFPower)
                        {
                            GetRFPower();

                            if (gIO.module.ID.Substring(0, 3) == "tZT")
                            {
                                GetRFNetwork();
                            }
                        }

                        // IDs starting with t qualify from firmware 0xA107 and IDs starting with
                        // ZT from 0x203; a match shows the counter list and reads the current mode
                        // into it.
                        if (((gIO.module.ID.Substring(0, 1) == "t" && Utility.ToFirmware(gIO.module.Firmware) >= 0xA107) || (gIO.module.ID.Substring(0, 2) == "ZT" && Utility.ToFirmware(gIO.module.Firmware) >= 0x203)))
                        {
                            gIO.module.support32BitDICounter = true;
                            cboEnable32BitDICnt.Visible = true;
                            Get32BitConfig();
                        }

                        if (gIO.module.hasDIFilter)
                            GetDIFilter();
                    }
                }
                else
                {
                    //for module that support Modbus engineer mode.

                    CmdDebug ckDebug = new CmdDebug("");
                    byte baudIndex = 0, parityIndex = 0, checksumIndex = 0, slotLocate = 0;
                    short ckStatus = Protocol.GetCommunicationPara(gIO, ref ckDebug, ref baudIndex, ref parityIndex, ref checksumIndex, ref slotLocate);

                    // Default type codes by channel mix: no AI, AO, counter or PWM channels gives
                    // 0x40; exactly 8 counter channels gives 0x00 while other counter counts keep
                    // TT; any other mix gives 0x00.
                    if (gIO.module.aiCh == 0 && gIO.module.aoCh == 0 && gIO.module.cfCh == 0 && gIO.module.pwmCh == 0)
                        gIO.TT = 0x40;
                    else if (gIO.module.cfCh > 0)
                    {
                        if (gIO.module.cfCh == 8)
                            gIO.TT = 0x00;
                    }
                    else
                        gIO.TT = 0x00;

                    if (SupportTypeCode)
                    {
                        // The three listed IDs are never queried. Others are read only when
                        // ModbusTool finds a MODULE_TYPECODE entry, and then only with
                        // multiTypeCode false and analog or counter channels, or with PWM
                        // channels.
                        if (!(gIO.module.ID == "608532" || gIO.module.ID == "608832" || gIO.module.ID == "708816"))
                        {
                            UInt16 val1 = 0;
                            UInt16 val0 = 0;
                            ckDebug = new CmdDebug("GET_MODULE_TYPECODE");
                            ckDebug.cmdType = 10;
                            ckDebug.cmdName = "MODULE_TYPECODE";
                            if (ModbusTool.GetModbusCmd(gIO, ref ckDebug, -1, 1, ref val1, ref val0))
                            {
                                if ((!gIO.multiTypeCode && (gIO.module.aiCh > 0 || gIO.module.aoCh > 0 || gIO.module.cfCh > 0)) || gIO.module.pwmCh > 0)
                                {
                                    ckDebug = new CmdDebug("GetModuleTypeCode");
                                    status = Protocol.GetModuleTypeCode(gIO, ref ckDebug, ref tt);
                                    if (status == Var.OK)
                                        gIO.TT = tt;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || gIO.module.ID.IndexOf("DL") >= 0
                            || gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID.IndexOf("PIR") >= 0 || gIO.module.ID.IndexOf("CL") >= 0)
                        {
                            gIO.TT = 0x18;
                        }
                    }

                    ckDebug = new CmdDebug("GetModbusAddress");
                    // Fills eepAddress from the module's stored Modbus address.
                    status = Protocol.GetModbusAddress(gIO, ref ckDebug, ref eepAddress);

                    // Entries 0 to 7 are cleared so FF is rebuilt only from the reads below; entry
                    // 8 is left as it was.
                    for (int i = 0; i < 8; i++)
                        ffBit[i] = 0;

                    byte ff1 = 0, ff2 = 0, ff3 = 0, ff4 = 0;

                    // Filter and fast mode are read only for AI modules outside the listed
                    // families and ZT-2005, and land in ffBit[5] and ffBit[7].
                    if (gIO.module.aiCh > 0 && (gIO.module.ID.IndexOf("LC") < 0 && gIO.module.ID.IndexOf("SC") < 0
                        && gIO.module.ID.IndexOf("iSN") < 0 && gIO.module.ID.IndexOf("DL") < 0
                        && gIO.module.ID.IndexOf("PIR") < 0) && gIO.module.ID.IndexOf("ZT-2005") < 0)
                    {
                        ckDebug = new CmdDebug("GetFilterFastMode");
                        status = Protocol.GetModuleFF(gIO, ref ckDebug, ref ff1, ref ff2);
                        if (status == Var.OK)
                        {
                            ffBit[5] = ff2;
                            ffBit[7] = ff1;
                        }
                    }
                    // A data-format reading of 0 sets ffBit[1] to 1 and any other reading clears
                    // it; UpdateModuleConfig writes the inverse back, sending 0 for ffBit[1] equal
                    // to 1. Listed families clear bits 0 and 1, and without engineer support
                    // ffBit[1] is fixed at 1.
                    if (SupportModbusEngineer)
                    {
                        if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("DL") >= 0 || gIO.module.ID.IndexOf("SC") >= 0
                            || gIO.module.ID.IndexOf("PIR") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || gIO.module.ID.IndexOf("CL") >= 0)
                        {
                            ffBit[0] = 0;
                            ffBit[1] = 0;
                        }
                        else
                        {
                            ckDebug = new CmdDebug("GetModbusDataFormat");
                            status = Protocol.GetModbusDataFormat(gIO, ref ckDebug, ref ff3);
                            if (status == Var.OK)
                            {
                                if (ff3 == 0)
                                {
                                    ffBit[0] = 0;
                                    ffBit[1] = 1;
                                }
                                else
                                {
                                    ffBit[0] = 0;
                                    ffBit[1] = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        ffBit[0] = 0;
                        ffBit[1] = 1;
                    }

                    if (needRFPower)
                    {
                        GetRFPower();

                        if (gIO.module.ID.Substring(0, 3) == "tZT")
                        {
                            GetRFNetwork();
                        }
                    }

                    if (((gIO.module.ID.Substring(0, 1) == "t" && Utility.ToFirmware(gIO.module.Firmware) >= 0xA107) || (gIO.module.ID.Substring(0, 2) == "ZT" && Utility.ToFirmware(gIO.module.Firmware) >= 0x203)))
                    {
                        gIO.module.support32BitDICounter = true;
                        cboEnable32BitDICnt.Visible = true;
                        Get32BitConfig();
                    }

                    if (gIO.module.hasDIFilter)
                        GetDIFilter();


                    // For 7024 modules the channel argument is 1 when TT modulo 48 is 0 or 1, as
                    // for 0x30 or 0x31, and 0 otherwise, as for 0x32. The four returned bits go to
                    // ffBit[2] to ffBit[5], which UpdateModuleConfig packs back with entry i
                    // weighted 2^(i-2).
                    if (gIO.module.ID == "7024" || gIO.module.ID == "7024R")
                    {
                        byte val8 = 0;
                        ckDebug = new CmdDebug("GetModuleSlewRate");
                        if (gIO.TT % 48 < 2)
                            status = Protocol.GetModuleSlewRate(gIO, ref ckDebug, 1, ref val8);
                        else
                            status = Protocol.GetModuleSlewRate(gIO, ref ckDebug, 0, ref val8);

                        if (status == Var.OK)
                        {
                            byte[] t = new byte[4];

                            Protocol.toBinary(val8, 4, t);

                            for (int j = 2; j < 6; j++)
                            {
                                ffBit[j] = t[j - 2];
                            }
                        }
                    }

                    // 7017 modules from firmware 0xC104 store their software watchdog state in
                    // ffBit[4].
                    if (gIO.module.ID == "7017" && Utility.ToFirmware(gIO.module.Firmware) >= 0xC104)
                    {
                        ckDebug = new CmdDebug("GetSoftwareWDT");
                        status = AIProtocol.GetSoftWDT(gIO, ref ckDebug, ref val);

                        if (status == Var.OK)
                        {
                            ffBit[4] = (byte)val;
                        }
                    }
                    // Packs entries 0 to 7 with entry i shifted left by i, so ffBit[1] = 1 and
                    // ffBit[6] = 1 give 0x42; an entry of 1 sets exactly bit i.
                    ff = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        ff += (byte)(ffBit[i] << i);
                    }
                    gIO.FF = ff;
                }

                // Runs after either path for IDs containing 7080, so the gate-time bit replaces
                // whatever bit 2 the earlier reads gave; a failed read leaves gIO.FF and ffBit[2]
                // as they were.
                if (gIO.module.ID.IndexOf("7080") >= 0)
                {
                    short val1 = 0;
                    CmdDebug cfDebug = new CmdDebug("");
                    status = CFProtocol.GetFreqGateTime_CF(gIO, ref cfDebug, ref val1);
                    if (status == Var.OK)
                    {
                        // Gate time 1 sets FF bit 2 (0x4). Otherwise the mask 0xFB clears only bit
                        // 2; for example, 0x47 becomes 0x43. ffBit[2] follows the same bit.
                        if (val1 == 1)
                        {
                            gIO.FF |= 0x4;
                            ffBit[2] = 1;
                        }
                        else
                        {
                            gIO.FF &= 0xFB;
                            ffBit[2] = 0;
                        }
                    }
                }

                // The response delay is read last and written into txtDelayTime.
                if (SupportDelayTime)
                    GetDelayTime();

                short st = 0;

                if (gIO.module.hasDIActive)
                {
                    activated = false;
                    activated = true;
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetConfig");
            }

            // Hands gIO back through io; gIO was taken from io on entry, so the caller sees the
            // same object with its fields updated.
            io = gIO;

            return status;
        }

        /// <summary>
        /// Fills the protocol, baud, checksum and parity lists and enables or hides fields by
        /// module ID and connection. It selects nothing except the single-entry SL protocol list,
        /// which ShowInitCommUI selects again. Exceptions are reported through EventCenter.Raise.
        /// </summary>
        private void LoadUI()
        {
            try
            {
                short supportedProtocol = gIO.supportedProtocol;
                if ((gIO.module.ID.IndexOf("SL-P6R1") >= 0) || (gIO.module.ID.IndexOf("tSL-PA4R1") >= 0) || gIO.module.ID.IndexOf("tSL-P4R1") >= 0)
                {
                    cboProtocol.Items.Add(Var.protocolStr[1]);
                    cboProtocol.SelectedIndex = 0;
                }
                else
                {
                    // supportedProtocol -1 or 0 lists protocol 0, 1 lists 0 and 1, and 3 adds
                    // protocolStr[3] as index 2; any other value leaves the list empty.
                    if (supportedProtocol == -1 || supportedProtocol == 0)
                        cboProtocol.Items.Add(Var.protocolStr[0]);
                    else if (supportedProtocol == 1)
                    {
                        cboProtocol.Items.Add(Var.protocolStr[0]);
                        cboProtocol.Items.Add(Var.protocolStr[1]);
                    }
                    else if (supportedProtocol == 3)
                    {
                        cboProtocol.Items.Add(Var.protocolStr[0]);
                        cboProtocol.Items.Add(Var.protocolStr[1]);
                        cboProtocol.Items.Add(Var.protocolStr[3]);
                    }
                }
                if (!gIO.hasDelayTime)
                {
                    txtDelayTime.Visible = false;
                    lbDelayTime.Visible = false;
                    lbms.Visible = false;
                    btnDelayHelper.Visible = false;
                }

                if (!SupportParity)
                    cboParity.Enabled = false;
            
                // Entries are added from 10 down to 3 so that index and baud code convert with 10
                // minus the other.
                for (int i = 10; i >= 3; i--)
                {
                    cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
                }

                cboChecksum.Items.Add(Var.checksumStr[0]);
                cboChecksum.Items.Add(Var.checksumStr[1]);




                for (int i = 0; i < 4; i++)
                {
                    cboParity.Items.Add(Var.parityS[i]);
                }

                // Fields stay editable only for remote modules or slotLocate -1 outside the SC, Z,
                // 2060, XV and ru87K groups. For example, a local module in slot 2 is locked and
                // its address set to 0. Remote modules in the editable group are enabled
                // explicitly.
                if (!((gIO.isRemote || gIO.slotLocate == -1) && (gIO.module.ID.IndexOf("SC") < 0) && (gIO.module.ID.Substring(0, 1) != "Z") && (gIO.module.ID != "2060") && (gIO.module.ID.Substring(0, 2) != "XV") && !gIO.module.ru87K))
                {
                    cboProtocol.Enabled = false;
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                    cboChecksum.Enabled = false;
                    // A slot of 0 or above sets address 0, which fires txtAddress_ValueChanged;
                    // when Minimum is 1, the value 0 throws and the catch below reports it.
                    if (SlotLocate >= 0)
                        txtAddress.Value = 0;
                    txtAddress.Enabled = false;
                    if (gIO.module.ru87K)
                        txtDelayTime.Enabled = false;
                }
                else if (gIO.isRemote)
                {
                    cboProtocol.Enabled = true;
                    cboBaudrate.Enabled = true;
                    cboParity.Enabled = true;
                    cboChecksum.Enabled = true;
                    txtAddress.Enabled = true;
                }

                // IDs starting with Z show the software-configuration box unchecked and lock the
                // baud rate; tZT modules lock both baud rate and parity.
                if (gIO.module.ID.Substring(0,1) == "Z")
                {
                    ckZTSoftware.Checked = false;
                    ckZTSoftware.Visible = true;


                    cboBaudrate.Enabled = false;
                }
                else if (gIO.module.ID.Substring(0, 3) == "tZT")
                {
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                }
                else
                    ckZTSoftware.Visible = false;


                // Substring(0, 3) needs a three-character ID; the listed prefixes hide the delay
                // label and box and lock the address.
                string s = gIO.module.ID.Substring(0, 3);
                if (s == "841" || s == "881" || s == "8KE" || s == "843" || s == "883" || s == "iP-")
                {
                    lbDelayTime.Visible = false;
                    txtDelayTime.Visible = false;
                    txtAddress.Enabled = false;
                }

                // These modules keep a fixed protocol, so the protocol list is locked whatever the
                // slot and remote tests decided.
                if (gIO.module.ID == "DDC6026" || gIO.module.ID == "DL10" || gIO.module.ID.IndexOf("tSL") >= 0)
                    cboProtocol.Enabled = false;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Load Communication UI failed ");
            }
        }


        /// <summary>
        /// Returns ffBit[index] without a range check: indices 0 to 8 are valid and any other
        /// throws IndexOutOfRangeException; entry 8 is never packed into FF.
        /// </summary>
        public byte GetFFBit(int index)
        {
            //To get byte at [index] of FF. 
            return ffBit[index];
        }

        /// <summary>
        /// Selects list entries from gIO and records the baseline indices that UpdateModuleConfig
        /// compares against. step tracks progress, so an exception message names the last stage
        /// reached. Each selection fires its handler, so for remote modules UpdateCC and SetFFBit
        /// also rewrite MODULE_CONFIG here.
        /// </summary>
        private void ShowInitCommUI()
        {
            int step = 0;

            try
            {
                if ((gIO.module.ID.IndexOf("SL-P6R1") >= 0) || (gIO.module.ID.IndexOf("tSL-PA4R1") >= 0) || gIO.module.ID.IndexOf("tSL-P4R1") >= 0)
                {
                    protocolIndex = 0;
                    cboProtocol.SelectedIndex = 0;
                }
                else
                {
                    if (gIO.isRemote)
                    {
                        step = 1;
                        // Remote modules show the protocol they are to be set to and local ones
                        // the protocol in use; code 3 maps to index 2, while codes 0 and 1 map to
                        // themselves.
                        if (gIO.wantSetProtocol == 3)
                            cboProtocol.SelectedIndex = 2;
                        else
                            cboProtocol.SelectedIndex = gIO.wantSetProtocol;
                    }
                    else
                    {
                        step = 2;

                        if (gIO.useProtocol == 3)
                            cboProtocol.SelectedIndex = 2;
                        else
                            cboProtocol.SelectedIndex = gIO.useProtocol;
                    }
                    protocolIndex = cboProtocol.SelectedIndex;
                    step = 3;
                }
                // Setting the address fires txtAddress_ValueChanged, which updates lbHex and, for
                // remote modules, the stored command; a value outside the box's range throws.
                txtAddress.Value = gIO.netAddress;

                if (gIO.useProtocol <= 0)
                {
                    // The marker is appended for protocol 0 or below; LoadUIText later compares
                    // the full trimmed text, marker included.
                    lbProtocol.Text += " (INIT*)";
                    lbBaudrate.Text += " (INIT*)";
                    lbChecksum.Text += " (INIT*)";
                    lbParity.Text += " (INIT*)";
                    step = 4;
                }

                // Baud code 10 selects index 0 and code 3 selects index 7; a code outside 3 to 10
                // throws, and the catch reports it with the current step.
                cboBaudrate.SelectedIndex = 10 - gIO.useBaudrate;
                baudrateIndex = cboBaudrate.SelectedIndex;

                // The list shows useChecksum, while the baseline is bit 6 of FF, so FF 0x40 gives
                // 1 and 0x03 gives 0; selecting also runs SetFFBit(6, index).
                cboChecksum.SelectedIndex = gIO.useChecksum;
                checksumIndex = (gIO.FF & 0x40) >> 6;
                step = 5;

                // Reverses the parity table: parity 0 with one stop bit is index 0 and with any
                // other stop count index 1, parity 2 is index 2, parity 1 is index 3, and any
                // other parity falls back to index 0.
                if (gIO.useParity == (byte)0)
                {
                    if (gIO.useStopBit == 1)
                        cboParity.SelectedIndex = 0;
                    else
                        cboParity.SelectedIndex = 1;

                }
                else if (gIO.useParity == (byte)2)
                {
                    cboParity.SelectedIndex = 2;
                }
                else if (gIO.useParity == (byte)1)
                {
                    cboParity.SelectedIndex = 3;
                }
                else
                {
                    cboParity.SelectedIndex = 0;
                }
                parityIndex = cboParity.SelectedIndex;
                step = 6;

                //For converter
                if (gIO.module.ID.IndexOf("ZT-2005") >= 0)
                {
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                }

                // In offline operate mode 1, local modules get every communication field locked.
                if (gIO.operateMode == 1 && gIO.isOffline)
                {
                    if (!gIO.isRemote)
                    {
                        cboProtocol.Enabled = false;
                        cboParity.Enabled = false;
                        cboChecksum.Enabled = false;
                        txtAddress.Enabled = false;
                        cboBaudrate.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "ShowCommunicationUI failed at step" + step.ToString());
            }
        }

        /// <summary>
        /// Writes the edited settings through gIO; tt is the type code to send. Returns -1 when a
        /// failed protocol write cannot be read back and -2 when the configuration write fails
        /// twice. Returns 1 after raising a config event and setting gIO.stopUpdate when success
        /// ends true, and Var.OK otherwise, including after a caught exception. Communication
        /// writes and failed address checks set success; verified in-place changes clear it.
        /// </summary>
        public short UpdateModuleConfig(ref CIO io, byte tt)
        {
            bool success = false;
            bool needConfig = false;
            bool baudAssignForcedFlag = false;
            bool checksumAssignForcedFlag = false;
            bool ParityAssignForcedFlag = false;
            bool ProtocolAssignForcedFlag = false;
            
            gIO = io;
            CmdDebug cmdDebug = new CmdDebug("Update Module Config");

            byte dataFormatBit = 0;
            byte ff = 0;
            byte setProtocol = 0;

            short val = 0;
            short nameStatus = 0;

            // The address box tops out at 255, so the byte cast keeps its value.
            byte netAddr = (byte)txtAddress.Value;
            // Baud code is 10 minus the list index, so index 2 gives 8; with nothing selected it
            // gives 11.
            byte baud = (byte)(10 - cboBaudrate.SelectedIndex);

            // RF power and network are written first, and a successful write of either sets
            // success before the other settings are sent.
            if (needRFPower)
            {
                if (SetRFPower())
                    success = true;

                if (gIO.module.ID.Substring(0, 3) == "tZT")
                {
                    if (SetRFNetwork())
                    {
                        success = true;
                    }
                }
            }

            int i;
            ff = 0;

            // Bit 6 is refreshed from the checksum list before packing, so ff always carries the
            // current checksum; for remote modules SetFFBit also patches the stored command.
            SetFFBit(6, (byte)cboChecksum.SelectedIndex);
            for (i = 0; i < 8; i++)
            {
                ff += (byte)(ffBit[i] << i);
            }

            // Each flag compares the current index with the ShowInitCommUI baseline; the checksum
            // flag is read on the protocol-0 path and not on the Modbus path.
            if (cboBaudrate.SelectedIndex != baudrateIndex)
                baudAssignForcedFlag = true;

            if (cboChecksum.SelectedIndex != checksumIndex)
                checksumAssignForcedFlag = true;

            if (cboParity.SelectedIndex != parityIndex)
                ParityAssignForcedFlag = true;

            if (cboProtocol.SelectedIndex != protocolIndex)
                ProtocolAssignForcedFlag = true;

            // The delay and DI filter are written before the try block. Delay text that does not
            // parse as a short is not written.
            short delayT;
            if (SupportDelayTime && short.TryParse(txtDelayTime.Text, out delayT))
            {
                // SetDelayTime rereads the delay into txtDelayTime, which fires
                // txtDelayTime_TextChanged; that handler acts only for remote modules.
                SetDelayTime(delayT);
            }

            if (gIO.module.hasDIFilter)
            {
                SetDIFilter();
            }

            // The index equals the resulting dataFormatBit in every case: 0 is no parity with one
            // stop bit, 1 two stop bits, 2 parity code 2, 3 parity code 1. With nothing selected,
            // useParity and useStopBit keep their last values.
            switch (cboParity.SelectedIndex)
            {
                case 0:
                    useParity = 0;
                    useStopBit = 1;
                    break;
                case 1:
                    useParity = 0;
                    useStopBit = 2;
                    break;
                case 2:
                    useParity = 2;
                    useStopBit = 1;
                    break;
                case 3:
                    useParity = 1;
                    useStopBit = 1;
                    break;
            }

            if (useStopBit == 2)
                dataFormatBit = 1;
            else
            {
                switch (useParity)
                {
                    case 0:
                        dataFormatBit = 0;
                        break;
                    case 1:
                        dataFormatBit = 3;
                        break;
                    case 2:
                        dataFormatBit = 2;
                        break;
                }
            }
            // Index 2 stands for protocol code 3 and indices 0 and 1 for themselves, whether or
            // not the protocol changed.
            if (ProtocolAssignForcedFlag)
            {
                if (cboProtocol.SelectedIndex == 2)
                    setProtocol = 3;
                else
                    setProtocol = (byte)cboProtocol.SelectedIndex;
            }
            else setProtocol = (byte)cboProtocol.SelectedIndex;

            try
            {
                // Branches on the protocol captured at construction, not on gIO.useProtocol.
                if (useProtocol == 0)
                {
                    bool ifInit = false;
                    // Remote modules are always configured and the command is flagged as needing
                    // INIT.
                    if (gIO.isRemote)
                    {
                        needConfig = true;
                        ifInit = true;
                        gIO.isINIT = ifInit;
                        cmdDebug.needINIT = true;
                    }

                    //********set 32 bit DI counter
                    if (gIO.module.support32BitDICounter)
                        Enable32BitDICnt();

                    // IDs starting with 87 or 97 never get a protocol write here; others are
                    // rewritten when the protocol changed or gIO.eepSet_Protocol is nonzero.
                    if (gIO.module.ID.Substring(0, 2) != "87" && gIO.module.ID.Substring(0, 2) != "97")
                    {
                        if (ProtocolAssignForcedFlag || gIO.eepSet_Protocol != 0)
                        {
                            if (gIO.isRemote)
                            {
                                gIO.wantSetProtocol = setProtocol;   //when ifInit=false, assign the value to wantSetProtocol.
                            }
                            else
                            {
                                cmdDebug = new CmdDebug("SetModuleProtocol");
                                cmdDebug.cmdType = 1;
                                cmdDebug.needINIT = true;

                                val = Protocol.SetModuleProtocol(gIO, ref cmdDebug, setProtocol);
                                if (val == Var.OK)
                                {
                                    success = true;
                                }
                                else
                                {
                                    if (gIO.module.hasHardwareConfig)
                                    {
                                        EventCenter.OnIOConfigEvent(gIO, 0x08, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                                    }
                                    CmdDebug protoDebug = new CmdDebug("Get_Module_Protocol");

                                    byte proto = 0, type = 0;
                                    // After a failed write the list first returns to the protocol
                                    // in use and then to the protocol the module reports; each
                                    // selection fires cboProtocol_SelectedIndexChanged, which
                                    // updates wantSetProtocol and the checksum list. A failed
                                    // readback raises event 0x03 and returns -1.
                                    switch (gIO.useProtocol)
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

                                    val = Protocol.GetModuleProtocol(gIO, ref protoDebug, ref proto, ref type);
                                    if (val != Var.OK)
                                    {
                                        EventCenter.OnIOConfigEvent(gIO, 0x03, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                                        return -1;
                                    }

                                    switch (proto)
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

                    cmdDebug = new CmdDebug("SetModuleConfig");
                    // Without a parity, baud or checksum change the write is command type 11
                    // without INIT, unless an earlier write already set success; any of those
                    // changes forces type 1 with INIT.
                    if (!(ParityAssignForcedFlag || baudAssignForcedFlag || checksumAssignForcedFlag))
                    {
                        if (success)
                        {
                            cmdDebug.cmdType = 1;
                            cmdDebug.needINIT = true;
                        }
                        else
                        {
                            cmdDebug.cmdType = 11;
                            cmdDebug.needINIT = false;
                        }
                        needConfig = true;
                    }
                    else
                    {
                        cmdDebug.needINIT = true;
                        needConfig = true;
                        cmdDebug.cmdType = 1;
                    }

                    if (needConfig)
                    {
                        if (gIO.module.ID.Substring(0, 1) == "Z" || (gIO.module.ID.Substring(0, 3) == "tZT"))
                        {
                            // Z and tZT modules always send baud code 10; the third byte is baud
                            // plus the data format in bits 6 and 7, so format 2 gives 10 + 128 =
                            // 0x8A.
                            baud = 10;
                            val = Protocol.SetModuleConfig(gIO, ref cmdDebug, netAddr, tt, (byte)(baud + (dataFormatBit << 6)), ff);
                            success = true;
                        }
                        else
                        {
                            // A module with a hardware base address and current address 0 writes
                            // to its stored eepAddress when it has hardware configuration.
                            if (gIO.hardwareBaseAA != 0 && gIO.netAddress == 0)
                            {
                                if (gIO.module.hasHardwareConfig)
                                    netAddr = eepAddress;
                            }

                            val = Protocol.SetModuleConfig(gIO, ref cmdDebug, netAddr, tt, (byte)(baud + (dataFormatBit << 6)), ff);
                        }

                        // A failed write is retried at eepAddress for hardware-configured modules.
                        // If the retry succeeds, event 0 is raised and Var.OK returned. Otherwise
                        // the UI is reset from gIO, event 0x08 or 0x03 is raised, and -2 returned.
                        if (val != Var.OK)
                        {
                            if (gIO.module.hasHardwareConfig)
                            {
                                val = Protocol.SetModuleConfig(gIO, ref cmdDebug, eepAddress, tt, (byte)(baud + (dataFormatBit << 6)), ff);
                            }

                            if (val != Var.OK)
                            {
                                ShowInitCommUI();

                                if (gIO.module.hasHardwareConfig)
                                {
                                    EventCenter.OnIOConfigEvent(gIO, 0x08, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                                }
                                else
                                {
                                    EventCenter.OnIOConfigEvent(gIO, 0x03, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                                }
                            }
                            else
                            {
                                EventCenter.OnIOConfigEvent(gIO, 0, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                                return (short)Var.OK;
                            }

                            return -2;
                        }

                        // Type 11 writes change only the address: tZT, and Z modules with the
                        // software box checked, set success. Other modules are checked at the new
                        // address.
                        if (cmdDebug.cmdType == 11)
                        {
                            if (gIO.module.ID.Substring(0, 1) == "Z" || (gIO.module.ID.Substring(0, 3) == "tZT"))
                            {
                                if (gIO.module.ID.Substring(0, 3) == "tZT")
                                    success = true;
                                else if (ckZTSoftware.Checked == true)
                                {
                                    eepAddress = netAddr;
                                    success = true;
                                }
                            }
                            else
                            {
                                //Set address for binding
                                short tempAddr = gIO.netAddress;
                                // gIO switches to the new address before checking it, so the
                                // reread and the GetModuleName call reach the module there; a
                                // failed name read restores the old address and sets success.
                                gIO.netAddress = netAddr;

                                String name = string.Empty;
                                if (gIO.isOffline)
                                {
                                    // Offline modules skip the name check: the search string and
                                    // configuration are refreshed, and gIO.TT and gIO.FF keep the
                                    // values just written.
                                    gIO.updateSearchInfoStr();
                                    GetConfig(ref gIO, ref useTypeCode, ref useFF);
                                    gIO.TT = tt;
                                    gIO.FF = ff;
                                    success = false;

                                }
                                else
                                {
                                    //Verify if response is ok.
                                    nameStatus = Protocol.GetModuleName(gIO, ref name);
                                    if (nameStatus == Var.OK)
                                    {
                                        gIO.updateSearchInfoStr();
                                        GetConfig(ref gIO, ref useTypeCode, ref useFF);
                                        gIO.TT = tt;
                                        gIO.FF = ff;
                                        EventCenter.UpdateAddress(gIO);
                                        success = false;
                                    }
                                    else
                                    {
                                        gIO.netAddress = tempAddr;
                                        success = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Remote modules are reread and gIO.TT and gIO.FF are taken from the
                            // values this control last read; local ones set success.
                            if (gIO.isRemote)
                            {
                                GetConfig(ref gIO, ref useTypeCode, ref useFF);
                                gIO.TT = useTypeCode;
                                gIO.FF = useFF;
                            }
                            else
                                success = true;
                        }
                    }

                    if (success)
                    {
                        // With OffLineFlag set, success only triggers a reread and Var.OK;
                        // otherwise event 0x06 or 0x02 is raised by the software box and updates
                        // on gIO stop.
                        if (OffLineFlag)
                        {
                            GetConfig(ref gIO, ref tt, ref ff);
                            return (short)Var.OK;
                        }
                        if (ckZTSoftware.Checked)
                        {
                            EventCenter.OnIOConfigEvent(gIO, 0x06, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.msg_ZTConfigInfo + ")");
                            gIO.stopUpdate = true;
                        }
                        else
                        {
                            EventCenter.OnIOConfigEvent(gIO, 0x02, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                            gIO.stopUpdate = true;
                        }
                        return 1;
                    }
                    else
                    {
                        GetConfig(ref gIO, ref tt, ref ff);
                        return (short)Var.OK;
                    }

                }
                else
                {
                    //for module that support Modbus engineer mode.

                    //If current Typecode is equal, do not read.

                    if (SupportTypeCode)
                    {
                        // The Modbus type code is written only when it differs from gIO.TT,
                        // ModbusTable has the command, and multiTypeCode is false with analog or
                        // counter channels.
                        if (!(gIO.module.ID == "608532" || gIO.module.ID == "608832" || gIO.module.ID == "708816"))
                        {
                            if (tt != gIO.TT)
                            {
                                UInt16 val1 = 0;
                                UInt16 val0 = 0;
                                cmdDebug = new CmdDebug("SET_MODULE_TYPECODE");
                                if (ModbusTable.GetModbus(gIO, cmdDebug, ref val1, ref val0))
                                {
                                    if (!gIO.multiTypeCode && (gIO.module.aiCh > 0 || gIO.module.aoCh > 0 || gIO.module.cfCh > 0))
                                    {
                                        val = Protocol.SetModuleTypeCode(gIO, ref cmdDebug, tt);
                                        if (val == Var.OK)
                                        {
                                            gIO.TT = tt;
                                            success = false;
                                        }
                                    }
                                }
                            }
                        }
                    }


                    if (gIO.module.aiCh > 0)
                    {
                        if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || gIO.module.ID.IndexOf("CL") >= 0 ||
                           gIO.module.ID.IndexOf("DL") >= 0 || gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID.IndexOf("PIR") >= 0 || gIO.module.ID.IndexOf("ZT-2005") >= 0)
                        {

                        }
                        else
                        {
                            byte ff1 = 0;
                            // Only bits 5 and 7 are sent, so ffBit[5] = 1 and ffBit[7] = 1 give
                            // 0xA0.
                            ff1 = (byte)((ffBit[7] << 7) + (ffBit[5] << 5));
                            cmdDebug = new CmdDebug("SetFilterFastMode");
                            val = Protocol.SetModuleFF(gIO, ref cmdDebug, ff1);
                            if (val == Var.OK)
                            {
                                success = false;
                            }
                        }
                    }

                    if (gIO.module.ID.IndexOf("7080") >= 0)
                    {
                        // 7080 modules get ffBit[2] written as the gate time; the write's status
                        // does not affect success.
                        SetFreqUpdate(ffBit[2]);

                    }

                    if (gIO.module.ID == "7024" || gIO.module.ID == "7024R")
                    {
                        byte val8 = 0;
                        // Rebuilds the slew-rate nibble from ffBit[2] to ffBit[5], so entries 1,
                        // 0, 1, 0 give 5.
                        for (i = 2; i < 6; i++)
                            val8 += (byte)(ffBit[i] << (i - 2));
                        cmdDebug = new CmdDebug("SetFilterFastMode");
                        val = Protocol.SetModuleSlewRate(gIO, ref cmdDebug, val8);
                        if (val == Var.OK)
                        {
                            success = false;
                        }
                    }

                    //Set DO output reverse state for XV modules.
                    if ((gIO.module.ID.IndexOf("XV") >= 0 && gIO.module.doCh > 0 && gIO.module.aiCh == 0) && (gIO.module.aoCh == 0))
                    {
                        // XV modules with DO channels and no analog channels get the reverse flag
                        // from ckRevDO; after a successful write the box is set from the value
                        // read back, which stays 0 if that read fails.
                        cmdDebug = new CmdDebug("SetDOReverseFlag");
                        if (ckRevDO.Checked)
                            val = DIOProtocol.SetDOReverseFlag(gIO, ref cmdDebug, 1);
                        else
                            val = DIOProtocol.SetDOReverseFlag(gIO, ref cmdDebug, 0);
                        if (val == Var.OK)
                        {
                            short state = 0;
                            cmdDebug = new CmdDebug("GetDOReverseFlag");
                            val = DIOProtocol.GetDOReverseFlag(gIO, ref cmdDebug, ref state);
                            if (state == 0)
                            {
                                ckRevDO.Checked = false;
                            }
                            else
                            {
                                ckRevDO.Checked = true;
                            }
                        }
                    }

                    if (gIO.module.support32BitDICounter)
                        Enable32BitDICnt();

                    if (SupportModbusEngineer)
                    {
                        if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("DL") >= 0 || gIO.module.ID.IndexOf("SC") >= 0
                            || gIO.module.ID.IndexOf("PIR") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0 || gIO.module.ID.IndexOf("CL") >= 0)
                        {
                        }
                        else
                        {
                            cmdDebug = new CmdDebug("SetModbusDataFormat");
                            // Writes 1 when ffBit[1] is 0 and 0 when it is 1, the inverse of
                            // GetConfig's mapping; the 30 ms pause follows the data-format step
                            // for every engineer-mode module.
                            if (ffBit[1] == 0)
                                val = Protocol.SetModbusDataFormat(gIO, ref cmdDebug, 1);
                            if (ffBit[1] == 1)
                                val = Protocol.SetModbusDataFormat(gIO, ref cmdDebug, 0);
                            if (val == Var.OK)
                            {
                                success = false;
                            }
                        }
                        Thread.Sleep(30);
                    }


                    if ((gIO.module.ID.Substring(0, 1) != "Z" && gIO.module.ID.Substring(0, 1) != "2") && (gIO.module.ID.Substring(0, 3) != "tZT"))
                    {
                        //Note: For engineer mode only.
                        if (gIO.module.ID.IndexOf("701816") >= 0)
                        {
                            // 701816 modules also write the type code here, and a successful write
                            // updates gIO.TT.
                            cmdDebug = new CmdDebug("SetModuleType");
                            val = Protocol.SetModuleTypeCode(gIO, ref cmdDebug, tt);
                            if (val == Var.OK)
                            {
                                gIO.TT = tt;
                                success = false;
                            }
                        }


                        short tempAddr = gIO.netAddress;
                        bool ifUpdateAddress = false;
                        cmdDebug = new CmdDebug("SetModbusAddress");
                        // Modules outside the Z, 2 and tZT groups have their address written every
                        // time. Online, a GetModuleName reply at the new address keeps it and
                        // clears success, while a missing reply restores the old address and sets
                        // success. A failed write raises event 0x08 or 0x03.
                        val = Protocol.SetModbusAddress(gIO, ref cmdDebug, netAddr);
                        if (val == Var.OK)
                        {
                            String name = string.Empty;
                            gIO.netAddress = netAddr;
                            if (!gIO.isOffline)
                            {
                                val = Protocol.GetModuleName(gIO, ref name);
                                if (val == Var.OK)
                                {
                                    gIO.netAddress = netAddr;
                                    success = false;
                                    EventCenter.UpdateAddress(gIO);
                                }
                                else
                                {
                                    success = true;
                                    gIO.netAddress = tempAddr;
                                }
                            }
                        }
                        else
                        {
                            if (gIO.module.hasHardwareConfig)
                            {
                                EventCenter.OnIOConfigEvent(gIO, 0x08, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                            }
                            else
                            {
                                EventCenter.OnIOConfigEvent(gIO, 0x03, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                            }
                        }
                    }
                    else
                    {
                        if ((gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 3) == "tZT" || gIO.module.ID.Substring(0, 1) == "2"))
                        {
                            // Z, 2 and tZT modules write the address only when it changed, and
                            // check it only for tZT or when the software box is checked; a failed
                            // check restores the old address in gIO and the box and notifies
                            // listeners.
                            if (netAddr != gIO.netAddress)
                            {
                                cmdDebug = new CmdDebug("SetModbusAddress");
                                val = Protocol.SetModbusAddress(gIO, ref cmdDebug, netAddr);
                                if (val == Var.OK)
                                {
                                    if (ckZTSoftware.Checked || (gIO.module.ID.Substring(0, 3) == "tZT"))
                                    {
                                        short tempAddr = gIO.netAddress;
                                        String name = string.Empty;
                                        gIO.netAddress = netAddr;
                                        val = Protocol.GetModuleName(gIO, ref name);
                                        if (val == Var.OK)
                                        {
                                            gIO.netAddress = netAddr;
                                            success = false;
                                        }
                                        else
                                        {
                                            gIO.netAddress = tempAddr;
                                            txtAddress.Value = tempAddr;
                                            EventCenter.UpdateAddress(gIO);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Set baudrate
                    if (baudAssignForcedFlag || ParityAssignForcedFlag || ProtocolAssignForcedFlag)
                        needConfig = true;

                    // Communication parameters are sent when baud, parity or protocol changed,
                    // when the remote path set needConfig, and always for DL10 at baud code 10.
                    if (needConfig || ((gIO.module.ID == "DL10") && (gIO.useBaudrate == 10)))
                    {
                        cmdDebug = new CmdDebug("SetCommunicationPara");

                        if (gIO.module.ID.Substring(0, 1) == "Z" || (gIO.module.ID.Substring(0, 3) == "tZT"))
                        {
                            baud = 10;
                        }

                        //Wait for module to change baudrate ready
                        gIO.useTimeout = 1000;
                        // The pause, the 1000 timeout and two retries remain set on gIO after this
                        // method returns.
                        Thread.Sleep(500);
                        gIO.retry = 2;

                        val = Protocol.SetCommunicationPara(gIO, ref cmdDebug, baud, dataFormatBit, setProtocol);

                        if (val == Var.OK)
                        {
                            // In offline operate mode 1 the new baud, checksum 0 and data format
                            // are stored in gIO instead of stopping updates; any other success
                            // sets success. A failure raises event 0x05 and stops updates.
                            if (gIO.isOffline && gIO.operateMode == 1)
                            {
                                success = false;
                                gIO.useBaudrate = baud;
                                gIO.useChecksum = 0;
                                gIO.parityIndex = dataFormatBit;
                            }
                            else
                                success = true;
                        }
                        else
                        {
                            success = true;
                            EventCenter.UpdateAddress(gIO);
                            EventCenter.OnIOConfigEvent(gIO, 0x05, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                            gIO.stopUpdate = true;
                        }
                    }

                    String str = gIO.updateSearchInfoStr();

                    // A true success raises event 0x05, stops updates and returns 1, unless
                    // OffLineFlag turns it into a reread returning Var.OK.
                    if (success)
                    {
                        if (OffLineFlag)
                        {
                            GetConfig(ref gIO, ref tt, ref ff);
                            return (short)Var.OK;
                        }
                        EventCenter.OnIOConfigEvent(gIO, 0x05, DateTime.Now.ToString() + " :: " + cmdDebug.cmdName + "Cmd=" + cmdDebug.cmd + "; Rec=" + cmdDebug.rec, "Error Code=" + val.ToString() + " (" + Var.ErrorCodeStr[val] + ")");
                        gIO.stopUpdate = true;
                        return 1;

                    }
                    else
                    {
                        GetConfig(ref gIO, ref tt, ref ff);

                        // Offline operate mode 1 also raises OnUpdateIOEvent after the reread so
                        // listeners pick up the new values.
                        if (gIO.isOffline && gIO.operateMode == 1)
                        {
                            EventCenter.OnUpdateIOEvent(gIO);
                        }
                        return (short)Var.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at UpdateModuleConfig");
            }
            // Reached only after an exception, which has been reported; the method then returns
            // Var.OK.
            return (short)Var.OK;
        }

        /// <summary>
        /// Stores the mode read from the module in gIO.module.dioConfig[2] and selects it in the
        /// list; 0 and 1 are valid, -1 clears the selection, and other values throw.
        /// </summary>
        private void Get32BitConfig()
        {
            short status = 0;
            short val = 0;

            CmdDebug cmdDebug = new CmdDebug("");
            status = DIOProtocol.Get32BitEnVal(gIO, ref cmdDebug, ref val);

            if (status == Var.OK)
            {
                gIO.module.dioConfig[2] = (byte)val;
                cboEnable32BitDICnt.SelectedIndex = val;
            }
        }

        /// <summary>
        /// Sends the selected index, which is -1 when nothing is selected, and rereads on success
        /// so the list and dioConfig[2] match the module.
        /// </summary>
        private void Enable32BitDICnt()
        {
            short status = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            status = DIOProtocol.EnableDI32BitCnt(gIO, ref cmdDebug, (short)cboEnable32BitDICnt.SelectedIndex);

            if (status == Var.OK)
                Get32BitConfig();
        }

        /// <summary>
        /// Marks the module as having hardware configuration. Without it, address, baud, parity and
        /// protocol are editable, and checksum is editable only for protocol 0 or below. With it,
        /// all five fields are locked.
        /// </summary>
        public void UpdateHardwareConfigUI(bool isHardwareCofig)
        {
            gIO.module.hasHardwareConfig = true;
            if (!isHardwareCofig)
            {
                cboBaudrate.Enabled = true;
                cboParity.Enabled = true;
                cboProtocol.Enabled = true;
                txtAddress.Enabled = true;

                if (gIO.useProtocol > 0)
                {
                    cboChecksum.Enabled = false;
                }
                else
                {
                    cboChecksum.Enabled = true;
                }

            }
            else
            {

                txtAddress.Enabled = false;
                cboBaudrate.Enabled = false;
                cboParity.Enabled = false;
                cboProtocol.Enabled = false;
                cboChecksum.Enabled = false;
            }
        }

        /// <summary>
        /// Sets editability from the DIP switch array and returns whether software configuration is
        /// in effect. Some families test a single switch: index 1, index 2 or index 5. Other
        /// modules sum switches 0 to 4, so dipArray must hold at least five entries, or six for PIR
        /// modules.
        /// </summary>
        public bool UpdateZTSoftwareConfig(byte[] dipArray)
        {
            gIO.module.hasHardwareConfig = true;
            int i, val = 0;

            if (gIO.module.ID == "LC221" || gIO.module.ID == "LC223" || gIO.module.ID == "LC104" || gIO.module.ID == "SC4104" || gIO.module.ID == "SC6104")
            {
                // For these IDs switch 1 set to 1 unlocks the fields; checksum stays locked under
                // Modbus.
                if (dipArray[1] == 1)
                {
                    cboBaudrate.Enabled = true;
                    cboParity.Enabled = true;
                    cboProtocol.Enabled = true;
                    txtAddress.Enabled = true;

                    if (gIO.useProtocol > 0)
                    {
                        cboChecksum.Enabled = false;
                    }
                    else
                    {
                        cboChecksum.Enabled = true;
                    }

                    return true;
                }
                else
                {
                    txtAddress.Enabled = false;
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                    cboProtocol.Enabled = false;
                    cboChecksum.Enabled = false;

                    return false;
                }
            }
            else if (gIO.module.ID == "LC305" || gIO.module.ID == "LC291" || gIO.module.ID.IndexOf("iSN101") >= 0)
            {
                // For these IDs switch 2 set to 1 unlocks the fields, with the same checksum rule.
                if (dipArray[2] == 1)
                {
                    cboBaudrate.Enabled = true;
                    cboParity.Enabled = true;
                    cboProtocol.Enabled = true;
                    txtAddress.Enabled = true;

                    if (gIO.useProtocol > 0)
                    {
                        cboChecksum.Enabled = false;
                    }
                    else
                    {
                        cboChecksum.Enabled = true;
                    }

                    return true;
                }
                else
                {
                    txtAddress.Enabled = false;
                    cboBaudrate.Enabled = false;
                    cboParity.Enabled = false;
                    cboProtocol.Enabled = false;
                    cboChecksum.Enabled = false;
                    return false;
                }
            }
            else if (gIO.module.ID == "PIR130" || gIO.module.ID == "PIR230" || gIO.module.ID == "PIR231")
            {
                for (i = 0; i < 4; i++)
                {
                    // For these PIR IDs switch 5 set to 1 unlocks the fields; otherwise all five
                    // fields end locked.
                    if (dipArray[5] == 1)
                    {
                        cboBaudrate.Enabled = true;
                        cboParity.Enabled = true;
                        cboProtocol.Enabled = true;
                        txtAddress.Enabled = true;

                        if (gIO.useProtocol > 0)
                        {
                            cboChecksum.Enabled = false;
                        }
                        else
                        {
                            cboChecksum.Enabled = true;
                        }
                        return true;
                    }

                }
                txtAddress.Enabled = false;
                cboBaudrate.Enabled = false;
                cboParity.Enabled = false;
                cboProtocol.Enabled = false;
                cboChecksum.Enabled = false;

                return false;
            }
            else
            {
                // Switch i adds 2^i, so switches {0,1,0,0,1} give 18; any nonzero sum means
                // hardware configuration.
                for (i = 0; i < 5; i++)
                {
                    val += dipArray[i] << i;
                }

                // All switches off forces software configuration: the box is checked and disabled
                // and the address, protocol and checksum rules match the unlocked case. IDs
                // containing Z anywhere keep baud rate and parity locked.
                if (val == 0)
                {
                    txtAddress.Enabled = true;
                    ckZTSoftware.Checked = true;
                    ckZTSoftware.Enabled = false;
                    isHardWareConfig = false;

                    if (gIO.module.ID.IndexOf("Z") >= 0)
                    {
                        cboBaudrate.Enabled = false;
                        cboParity.Enabled = false;
                    }
                    else
                    {
                        cboBaudrate.Enabled = true;
                        cboParity.Enabled = true;
                    }

                    cboProtocol.Enabled = true;
                    txtAddress.Enabled = true;

                    if (gIO.useProtocol > 0)
                    {
                        cboChecksum.Enabled = false;
                    }
                    else
                    {
                        cboChecksum.Enabled = true;
                    }
                }
                else
                {
                    isHardWareConfig = true;
                    ckZTSoftware.Enabled = true;

                    // With the box checked, the address is editable and loaded once from
                    // eepAddress; with it clear, the address is locked and loaded once from
                    // useNetAddress.
                    if (ckZTSoftware.Checked)
                    {
                        hardConfigChanged = false;
                        if (!softConfigChanged)
                        {
                            softConfigChanged = true;

                            txtAddress.Value = eepAddress;
                        }

                        txtAddress.Enabled = true;
                    }
                    else
                    {
                        softConfigChanged = false;
                        txtAddress.Enabled = false;

                        if (!hardConfigChanged)
                        {
                            hardConfigChanged = true;
                            txtAddress.Value = useNetAddress;
                        }
                    }

                }
                // Returns the box state, so hardware switches with the box checked still report
                // software configuration.
                return ckZTSoftware.Checked;
            }
        }

        /// <summary>
        /// Writes the 7080 gate time from an FF bit value; the returned status is not passed on.
        /// </summary>
        private void SetFreqUpdate(byte t)
        {
            CmdDebug cmdDebug = new CmdDebug("");
            short val = CFProtocol.SetFreqGateTime_CF(gIO, ref cmdDebug, t);
        }

        /// <summary>
        /// Returns 0 without any call when delay is unsupported. Otherwise it writes the delay,
        /// waits 5 ms, rereads into txtDelayTime and returns the write status.
        /// </summary>
        public short SetDelayTime(short delayT)
        {
            if (!SupportDelayTime)
                return 0;
            short status = -1, i = 0;
            CmdDebug cmdDebug = new CmdDebug("SetDelayTime");
            status = Protocol.SetResponseDelayTime(gIO, ref cmdDebug, delayT);
            Thread.Sleep(5);
            GetDelayTime();

            return status;
        }

        /// <summary>
        /// txtDelayTime is overwritten even when the read fails, in which case it shows 0.
        /// </summary>
        private short GetDelayTime()
        {
            short val = 0;
            if (!SupportDelayTime)
                return 0;
            short status = -1;

            CmdDebug cmdDebug = new CmdDebug("GetDelayTime");
            status = Protocol.GetResponseDelayTime(gIO, ref cmdDebug, ref val);
            txtDelayTime.Text = val.ToString();

            return status;
        }

        /// <summary>
        /// Read-through views of gIO's interface, port and slot; LoadUI uses SlotLocate to decide
        /// whether to zero the address.
        /// </summary>
        public short CommunicationInterface
        {
            get
            {
                return gIO.useInterface;
            }
        }

        public short Comport
        {
            get
            {
                return gIO.usePort;
            }
        }

        public short SlotLocate
        {
            get
            {
                return gIO.slotLocate;
            }
        }

        private void cboChecksum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps ffBit[6] and, for remote modules, the stored command's FF field in step with
            // the checksum list.
            SetFFBit(6, (byte)cboChecksum.SelectedIndex);
        }

        private void txtAddress_ValueChanged(object sender, EventArgs e)
        {
            // Formats the address as two hex digits, so 26 shows [1AH].
            lbHex.Text = String.Format("[{0:X2}H]", Convert.ToInt16(txtAddress.Value.ToString()));

            String temp = String.Format("{0:X2}", Convert.ToInt16(txtAddress.Value.ToString()));
            int index = -1;
            string cmd = string.Empty;
            String recv = string.Empty;

            if (gIO.isRemote)
            {
                cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                if (index != -1)
                {
                    // The 8-character field after the first two characters of MODULE_CONFIG is
                    // patched by position: characters 0 and 1 here, 4 and 5 in UpdateCC, 6 and 7
                    // in SetFFBit. For example, address 0x05 turns AABBCCDD into 05BBCCDD.
                    String newCmd = cmd.Substring(2, 8);
                    newCmd = temp + newCmd.Substring(2, 6);

                    gIO.netAddress = Convert.ToInt16(txtAddress.Value.ToString());
                    gIO.SetCmd(ref index, "25", "MODULE_CONFIG", newCmd, ref recv);
                }
            }



        }

        /// <summary>
        /// Stores Val in ffBit[index] for indices below 8, ignores 8 and above, and throws for
        /// negatives. It then repacks FF, and for remote modules writes it into the stored command
        /// and gIO.FF.
        /// </summary>
        public void SetFFBit(int index, byte Val)
        {
            byte ff = 0;
            int i;

            if (index < 8)
                ffBit[index] = Val;

            ff = 0;
            for (i = 0; i < 8; i++)
            {
                ff += (byte)(ffBit[i] << i);
            }

            index = -1;
            string cmd = string.Empty;
            string recv = string.Empty;

            if (gIO.isRemote)
            {
                cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                if (index != -1)
                {
                    String newCmd = cmd.Substring(2, 8);
                    // The packed FF replaces the last two characters, so AABBCCDD with ff 0x42
                    // becomes AABBCC42.
                    newCmd = newCmd.Substring(0, 6) + ff.ToString("X2");
                    gIO.SetCmd(ref index, "25", "MODULE_CONFIG", newCmd, ref recv);

                    gIO.FF = ff;
                }
            }
        }

        private void cboProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices above 1 request protocol code 3 and indices 0 and 1 request themselves.
            if (cboProtocol.SelectedIndex > 1)
                gIO.wantSetProtocol = 3;
            else
                gIO.wantSetProtocol = ((short)cboProtocol.SelectedIndex);
            if (gIO.isRemote)
            {
                // Remote Modbus moves address 0 to 1 in gIO and the box, forces checksum index 0
                // and locks it; the choice is then broadcast with OnProtocolChanged.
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
                {
                    cboChecksum.Enabled = true;

                }
                EventCenter.OnProtocolChanged(cboProtocol.SelectedIndex);
            }
            else
            {
                // Local Modbus moves only the box from 0 to 1; choosing protocol 0 reloads the box
                // from gIO.netAddress and unlocks checksum.
                if (cboProtocol.SelectedIndex > 0)
                {
                    if (gIO.netAddress == 0)
                    {
                        txtAddress.Value = 1;
                    }
                    cboChecksum.SelectedIndex = 0;
                    cboChecksum.Enabled = false;
                }
                else
                {
                    txtAddress.Value = gIO.netAddress;
                    cboChecksum.Enabled = true;
                }
            }
        }

        private void cboBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCC();
        }

        private void cboParity_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCC();
        }

        /// <summary>
        /// For remote modules stores parity, stop bits, data format and baud code in gIO. It then
        /// writes the combined byte into characters 4 and 5 of the stored MODULE_CONFIG command.
        /// Local modules are left unchanged.
        /// </summary>
        private void UpdateCC()
        {
            byte cc = 0;
            int index = -1;
            string cmd = string.Empty;
            String recv = string.Empty;

            if (gIO.isRemote)
            {
                switch (cboParity.SelectedIndex)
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
                    gIO.parityIndex = 1;
                else
                {
                    switch (gIO.useParity)
                    {
                        case 0:
                            gIO.parityIndex = 0;
                            break;
                        case 1:
                            gIO.parityIndex = 3;
                            break;
                        case 2:
                            gIO.parityIndex = 2;
                            break;
                    }
                }

                int baud = 10 - cboBaudrate.SelectedIndex;
                gIO.useBaudrate = baud;


                // Baud code plus format in bits 6 and 7: baud index 2 gives code 8, and parity
                // index 3 gives format 3, so 8 + 192 = 200, written as C8.
                cc = (byte)(gIO.useBaudrate + (gIO.parityIndex << 6));
                gIO.CC = cc;

                cmd = gIO.GetCmd("MODULE_CONFIG", ref index);
                if (index != -1)
                {
                    String newCmd = cmd.Substring(2, 8);
                    newCmd = newCmd.Substring(0, 4) + cc.ToString("X2") + newCmd.Substring(6, 2);
                    gIO.SetCmd(ref index, "25", "MODULE_CONFIG", newCmd, ref recv);
                }
            }
        }

        private void txtDelayTime_TextChanged(object sender, EventArgs e)
        {
            // For remote modules with delay support, sets Var.waitFlag, waits on Var.waitReady,
            // sends any numeric text through SetDelayTime and then clears the flag.
            if (gIO.isRemote)
            {
                if (SupportDelayTime)
                {
                    Var.waitFlag = true;
                    if (Var.waitReady())
                    {
                        if (txtDelayTime.Text.Length != 0)
                        {
                            if (Var.IsNumeric(txtDelayTime.Text))
                            {
                                SetDelayTime(Convert.ToInt16(txtDelayTime.Text));
                            }
                        }
                    }
                    Var.waitFlag = false;
                }
            }
        }

        private void cboEnable32BitDICnt_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides Component.Dispose: frees hBitmap through DeleteObject and then calls the base
        /// Dispose, which runs Dispose(bool) with true.
        /// </summary>
        public void Dispose()
        {
            DeleteObject(hBitmap);
            base.Dispose();
        }

        private void ckRevDO_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private static string configFile = string.Empty;

        private void txtPANID_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the PAN ID in four hex digits, so 16383 shows [3FFFh].
            int id = Convert.ToInt32(txtPANID.Value);
            lbPanHex.Text = "[" + id.ToString("X4") + "h]";
        }

        private void ConfigCtrl_Click(object sender, EventArgs e)
        {
        }

        private void btnDelayHelper_Click(object sender, EventArgs e)
        {
            // Each click opens another non-modal helper window.
            frmHelper frmHelp = new frmHelper();
            frmHelp.Show();
        }

        private void lbParity_ParentChanged(object sender, EventArgs e)
        {

        }

        private void ConfigCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets Var.ui_activated on each mouse move over the control.
            Var.ui_activated = true;
        }
    }
}
