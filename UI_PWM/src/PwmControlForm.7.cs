/*
 * Holds the state of a Windows Forms window built around 32 numbered channels and a CIO handle. It
 * declares per-channel controls spread over several tab pages, 32-slot arrays sized to address
 * channels by index, per-channel byte tables and a set of capability flags. The constructor
 * records the executing assembly's name and version and stores the CIO handle. It then creates the
 * designer controls, subscribes to the protocol-changed notification, and runs InitUI and ConfigID
 * with the offline flag already set. Any exception from those two calls is reported through
 * EventCenter.Raise rather than thrown, so the form object is still returned to the caller.
 */
using Core;
using GridOne.Misc;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Module.ConfigCtrl;
using Module.WDTCtrl;
using System.Security.Cryptography;
using System.Reflection;
using Module.IOModule;


using Module.INIComment;
using System.Threading;


namespace LANNOTRA
{
    public partial class PwmControlForm : System.Windows.Forms.Form
    {
        #region Internal Variables
        /// <summary>
        /// The CIO handle passed to the constructor. It is public so the rest of the program can
        /// reach the same handle the form uses, and it is assigned before the protocol-changed
        /// subscription, which OnProtocolChanged relies on when it reads gIO.isRemote.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Controller objects of the ConfigCtrl, WDTCtrl and iniComment types; the constructor does
        /// not create them, so they stay null until something else in the class assigns them.
        /// </summary>
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private iniComment iniCtrl;
        /// <summary>
        /// Public flag that starts true, so outside code that checks it before any update cycle has
        /// run sees the form as not busy.
        /// </summary>
        public bool updateFinished = true;
        /// <summary>
        /// Starts at zero and is never set by the constructor, so any elapsed-time figure taken
        /// before it is assigned is measured from zero.
        /// </summary>
        private double startLoopTime = 0;
        /// <summary>
        /// Public flag that the constructor forces to false, matching its initializer, so every new
        /// form starts out not allowed to shut down until other code sets it.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Public focus flag that starts false for each new form.
        /// </summary>
        public bool gotFocus = false;

        /// <summary>
        /// Filled in the constructor from the executing assembly's simple name; the empty
        /// initializer only shows if it is read before that point.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;


        byte useTT = 0;
        byte useFF = 0;
        /// <summary>
        /// Two activation flags that both start false and are set false again in the constructor,
        /// so a newly created form never reports itself as activated.
        /// </summary>
        bool frmActivated = false;
        bool activated = false;
        /// <summary>
        /// Run-state flag that starts false.
        /// </summary>
        bool runFlag = false;
        /// <summary>
        /// Copied from the constructor's ifOffline argument before InitUI and ConfigID run, so both
        /// of those calls can read it.
        /// </summary>
        bool OfflineFlag = false;
        /// <summary>
        /// Data-format selector that starts at zero.
        /// </summary>
        short useDataFormat = 0;
        /// <summary>
        /// Table of 256 entries, so any byte value from 0 to 255 used as an index falls inside it;
        /// a channel number of 255, for example, still maps to the last slot.
        /// </summary>
        byte[] useChannelTypeCode = new byte[256];
        /// <summary>
        /// Capability defaults: watchdog, parity and delay start as supported, Modbus-engineer and
        /// module-type-code start as unsupported, and they hold these values until code elsewhere
        /// in the class changes them.
        /// </summary>
        bool hasWDT = true;
        bool supportParity = true;
        bool supportDelay = true;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;
        /// <summary>
        /// One byte per channel for 32 channels, indexed 0 to 31 like the control arrays declared
        /// below.
        /// </summary>
        byte[] pwmStartBit = new byte[32];
        /// <summary>
        /// The power-on and safe tables use the same 32-entry, 0-to-31 indexing as pwmStartBit, so
        /// a channel number valid for one is valid for all three.
        /// </summary>
        byte[] pwmPowerOnBit = new byte[32];
        byte[] pwmSafeBit = new byte[32];
        #region Components
        /// <summary>
        /// The stopSyn check boxes are declared for channels 0 to 31, one per channel, which is the
        /// same count as the ckSyncStop array below.
        /// </summary>
        private System.Windows.Forms.CheckBox stopSyn15;
        private System.Windows.Forms.CheckBox stopSyn14;
        private System.Windows.Forms.CheckBox stopSyn13;
        /// <summary>
        /// The tab control and its pages split the window into configuration, two channel pages,
        /// event, summary, about, watchdog and power/safe views.
        /// </summary>
        private System.Windows.Forms.TabControl tabPWM;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbPWM;
        private System.Windows.Forms.CheckBox stopSyn12;
        private System.Windows.Forms.CheckBox stopSyn11;
        private System.Windows.Forms.CheckBox stopSyn10;
        private System.Windows.Forms.CheckBox stopSyn9;
        private System.Windows.Forms.CheckBox stopSyn8;
        private System.Windows.Forms.CheckBox stopSyn7;
        private System.Windows.Forms.CheckBox stopSyn6;
        private System.Windows.Forms.CheckBox stopSyn5;
        private System.Windows.Forms.CheckBox stopSyn4;
        private System.Windows.Forms.CheckBox stopSyn3;
        private System.Windows.Forms.CheckBox stopSyn2;
        private System.Windows.Forms.CheckBox stopSyn1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox stopSyn0;
        /// <summary>
        /// The btnPWM buttons run from channel 0 to 31, one per channel, matching the 32-slot
        /// btnPWM array.
        /// </summary>
        private System.Windows.Forms.Button btnPWM15;
        private System.Windows.Forms.Button btnPWM14;
        private System.Windows.Forms.Button btnPWM13;
        private System.Windows.Forms.Button btnPWM12;
        private System.Windows.Forms.Button btnPWM11;
        private System.Windows.Forms.Button btnPWM10;
        private System.Windows.Forms.Button btnPWM9;
        private System.Windows.Forms.Button btnPWM8;
        /// <summary>
        /// The ckEnPWM check boxes cover channels 0 to 31, one per channel, the same count as the
        /// ckPWMStart array.
        /// </summary>
        private System.Windows.Forms.CheckBox ckEnPWM15;
        private System.Windows.Forms.CheckBox ckEnPWM14;
        private System.Windows.Forms.CheckBox ckEnPWM13;
        private System.Windows.Forms.CheckBox ckEnPWM12;
        private System.Windows.Forms.CheckBox ckEnPWM11;
        private System.Windows.Forms.CheckBox ckEnPWM10;
        private System.Windows.Forms.CheckBox ckEnPWM9;
        private System.Windows.Forms.CheckBox ckEnPWM8;
        /// <summary>
        /// The txtCnt text boxes cover channels 0 to 31, matching the size of the txtPWMPulseCnt
        /// array.
        /// </summary>
        private System.Windows.Forms.TextBox txtCnt15;
        private System.Windows.Forms.TextBox txtCnt14;
        private System.Windows.Forms.TextBox txtCnt13;
        private System.Windows.Forms.TextBox txtCnt12;
        private System.Windows.Forms.TextBox txtCnt11;
        private System.Windows.Forms.TextBox txtCnt10;
        private System.Windows.Forms.TextBox txtCnt9;
        private System.Windows.Forms.TextBox txtCnt8;
        /// <summary>
        /// The ckSync check boxes cover channels 0 to 31, matching the size of the ckSyncStart
        /// array.
        /// </summary>
        private System.Windows.Forms.CheckBox ckSync15;
        private System.Windows.Forms.CheckBox ckSync14;
        private System.Windows.Forms.CheckBox ckSync13;
        private System.Windows.Forms.CheckBox ckSync12;
        private System.Windows.Forms.CheckBox ckSync11;
        private System.Windows.Forms.CheckBox ckSync10;
        private System.Windows.Forms.CheckBox ckSync9;
        private System.Windows.Forms.CheckBox ckSync8;
        /// <summary>
        /// The txtDuty text boxes cover channels 0 to 31, matching the size of the txtPWMDuty
        /// array.
        /// </summary>
        private System.Windows.Forms.TextBox txtDuty15;
        private System.Windows.Forms.TextBox txtDuty14;
        private System.Windows.Forms.TextBox txtDuty13;
        private System.Windows.Forms.TextBox txtDuty12;
        private System.Windows.Forms.TextBox txtDuty11;
        private System.Windows.Forms.TextBox txtDuty10;
        private System.Windows.Forms.TextBox txtDuty9;
        private System.Windows.Forms.TextBox txtDuty8;
        /// <summary>
        /// Each txtPeriod text box is declared next to the lbPCh label with the same number; both
        /// series run from 0 to 31, matching txtPWMPeriod and lbCh.
        /// </summary>
        private System.Windows.Forms.TextBox txtPeriod15;
        private System.Windows.Forms.Label lbPCh15;
        private System.Windows.Forms.TextBox txtPeriod14;
        private System.Windows.Forms.Label lbPCh14;
        private System.Windows.Forms.TextBox txtPeriod13;
        private System.Windows.Forms.Label lbPCh13;
        private System.Windows.Forms.TextBox txtPeriod12;
        private System.Windows.Forms.Label lbPCh12;
        private System.Windows.Forms.TextBox txtPeriod11;
        private System.Windows.Forms.Label lbPCh11;
        private System.Windows.Forms.TextBox txtPeriod10;
        private System.Windows.Forms.Label lbPCh10;
        private System.Windows.Forms.TextBox txtPeriod9;
        private System.Windows.Forms.Label lbPCh9;
        private System.Windows.Forms.TextBox txtPeriod8;
        private System.Windows.Forms.Label lbPCh8;
        private System.Windows.Forms.Button btnSavePWM;
        private System.Windows.Forms.Button btnStopSyncPWM;
        /// <summary>
        /// The pwm labels are declared out of order but cover every channel from 0 to 31 once, the
        /// same count as the lbPWMStatus array.
        /// </summary>
        private System.Windows.Forms.Label pwm15;
        private System.Windows.Forms.Button btnStartSyncPWM;
        private System.Windows.Forms.Button btnPWM7;
        private System.Windows.Forms.Label pwm9;
        private System.Windows.Forms.Label pwm14;
        private System.Windows.Forms.Button btnPWM6;
        private System.Windows.Forms.Button btnPWM5;
        private System.Windows.Forms.Button btnPWM4;
        private System.Windows.Forms.Label pwm13;
        private System.Windows.Forms.Button btnPWM3;
        private System.Windows.Forms.Label pwm7;
        private System.Windows.Forms.Button btnPWM2;
        private System.Windows.Forms.Label pwm12;
        private System.Windows.Forms.Button btnPWM1;
        private System.Windows.Forms.Button btnPWM0;
        private System.Windows.Forms.Label pwm11;
        private System.Windows.Forms.CheckBox ckEnPWM7;
        private System.Windows.Forms.Label pwm10;
        private System.Windows.Forms.Label pwm1;
        private System.Windows.Forms.CheckBox ckEnPWM6;
        private System.Windows.Forms.CheckBox ckEnPWM5;
        private System.Windows.Forms.Label pwm8;
        private System.Windows.Forms.Label pwm6;
        private System.Windows.Forms.CheckBox ckEnPWM4;
        private System.Windows.Forms.CheckBox ckEnPWM3;
        private System.Windows.Forms.CheckBox ckEnPWM2;
        private System.Windows.Forms.Label pwm5;
        private System.Windows.Forms.CheckBox ckEnPWM1;
        private System.Windows.Forms.Label pwm4;
        private System.Windows.Forms.CheckBox ckEnPWM0;
        private System.Windows.Forms.TextBox txtCnt7;
        private System.Windows.Forms.Label pwm3;
        private System.Windows.Forms.TextBox txtCnt6;
        private System.Windows.Forms.Label pwm2;
        private System.Windows.Forms.TextBox txtCnt5;
        private System.Windows.Forms.TextBox txtCnt4;
        private System.Windows.Forms.TextBox txtCnt3;
        private System.Windows.Forms.Label pwm0;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtCnt2;
        private System.Windows.Forms.TextBox txtCnt1;
        private System.Windows.Forms.TextBox txtCnt0;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox ckSync7;
        private System.Windows.Forms.CheckBox ckSync6;
        private System.Windows.Forms.CheckBox ckSync5;
        private System.Windows.Forms.CheckBox ckSync4;
        private System.Windows.Forms.CheckBox ckSync3;
        private System.Windows.Forms.CheckBox ckSync2;
        private System.Windows.Forms.CheckBox ckSync1;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.CheckBox ckSync0;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDuty7;
        private System.Windows.Forms.TextBox txtDuty6;
        private System.Windows.Forms.TextBox txtDuty5;
        private System.Windows.Forms.TextBox txtDuty4;
        private System.Windows.Forms.TextBox txtDuty3;
        private System.Windows.Forms.TextBox txtDuty2;
        private System.Windows.Forms.TextBox txtDuty1;
        private System.Windows.Forms.TextBox txtDuty0;
        private System.Windows.Forms.TextBox txtPeriod7;
        private System.Windows.Forms.Label lbPCh7;
        private System.Windows.Forms.TextBox txtPeriod6;
        private System.Windows.Forms.Label lbPCh6;
        private System.Windows.Forms.TextBox txtPeriod5;
        private System.Windows.Forms.Label lbPCh5;
        private System.Windows.Forms.TextBox txtPeriod4;
        private System.Windows.Forms.Label lbPCh4;
        private System.Windows.Forms.TextBox txtPeriod3;
        private System.Windows.Forms.Label lbPCh3;
        private System.Windows.Forms.TextBox txtPeriod2;
        private System.Windows.Forms.Label lbPCh2;
        private System.Windows.Forms.TextBox txtPeriod1;
        private System.Windows.Forms.Label lbPCh1;
        private System.Windows.Forms.TextBox txtPeriod0;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbPCh0;
        /// <summary>
        /// Event page controls: a list box for event lines plus buttons to clear, save and show
        /// commands, and a logging option check box.
        /// </summary>
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.Button btnShowCmd;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClear;
        /// <summary>
        /// Summary page controls: two list boxes and a refresh button.
        /// </summary>
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lbLSTIO;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.ListBox lstIO;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// The timer is a Windows Forms timer, so its Tick events arrive on the UI thread and a
        /// handler can update these controls without marshalling.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Second channel page; the controls declared after it carry the channel numbers 16 to 31.
        /// </summary>
        private System.Windows.Forms.TabPage tbPWM1;
        private System.Windows.Forms.CheckBox stopSyn31;
        private System.Windows.Forms.CheckBox stopSyn30;
        private System.Windows.Forms.CheckBox stopSyn29;
        private System.Windows.Forms.CheckBox stopSyn28;
        private System.Windows.Forms.CheckBox stopSyn27;
        private System.Windows.Forms.CheckBox stopSyn26;
        private System.Windows.Forms.Label pwm31;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label pwm16;
        private System.Windows.Forms.CheckBox stopSyn25;
        private System.Windows.Forms.Label pwm18;
        private System.Windows.Forms.CheckBox stopSyn24;
        private System.Windows.Forms.Label pwm19;
        private System.Windows.Forms.CheckBox stopSyn23;
        private System.Windows.Forms.Label pwm20;
        private System.Windows.Forms.CheckBox stopSyn22;
        private System.Windows.Forms.Label pwm21;
        private System.Windows.Forms.CheckBox stopSyn21;
        private System.Windows.Forms.Label pwm22;
        private System.Windows.Forms.CheckBox stopSyn20;
        private System.Windows.Forms.Label pwm24;
        private System.Windows.Forms.CheckBox stopSyn19;
        private System.Windows.Forms.Label pwm17;
        private System.Windows.Forms.CheckBox stopSyn18;
        private System.Windows.Forms.Label pwm26;
        private System.Windows.Forms.CheckBox stopSyn17;
        private System.Windows.Forms.Label pwm27;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label pwm28;
        private System.Windows.Forms.CheckBox stopSyn16;
        private System.Windows.Forms.Label pwm23;
        private System.Windows.Forms.Button btnPWM31;
        private System.Windows.Forms.Label pwm29;
        private System.Windows.Forms.Button btnPWM30;
        private System.Windows.Forms.Label pwm30;
        private System.Windows.Forms.Label pwm25;
        private System.Windows.Forms.Button btnPWM29;
        private System.Windows.Forms.Button btnPWM28;
        private System.Windows.Forms.Button btnPWM27;
        private System.Windows.Forms.Button btnPWM26;
        private System.Windows.Forms.Button btnPWM25;
        private System.Windows.Forms.Button btnPWM24;
        private System.Windows.Forms.CheckBox ckEnPWM31;
        private System.Windows.Forms.CheckBox ckEnPWM30;
        private System.Windows.Forms.CheckBox ckEnPWM29;
        private System.Windows.Forms.CheckBox ckEnPWM28;
        private System.Windows.Forms.CheckBox ckEnPWM27;
        private System.Windows.Forms.CheckBox ckEnPWM26;
        private System.Windows.Forms.CheckBox ckEnPWM25;
        private System.Windows.Forms.CheckBox ckEnPWM24;
        private System.Windows.Forms.TextBox txtCnt31;
        private System.Windows.Forms.TextBox txtCnt30;
        private System.Windows.Forms.TextBox txtCnt29;
        private System.Windows.Forms.TextBox txtCnt28;
        private System.Windows.Forms.TextBox txtCnt27;
        private System.Windows.Forms.TextBox txtCnt26;
        private System.Windows.Forms.TextBox txtCnt25;
        private System.Windows.Forms.TextBox txtCnt24;
        private System.Windows.Forms.CheckBox ckSync31;
        private System.Windows.Forms.CheckBox ckSync30;
        private System.Windows.Forms.CheckBox ckSync29;
        private System.Windows.Forms.CheckBox ckSync28;
        private System.Windows.Forms.CheckBox ckSync27;
        private System.Windows.Forms.CheckBox ckSync26;
        private System.Windows.Forms.CheckBox ckSync25;
        private System.Windows.Forms.CheckBox ckSync24;
        private System.Windows.Forms.TextBox txtDuty31;
        private System.Windows.Forms.TextBox txtDuty30;
        private System.Windows.Forms.TextBox txtDuty29;
        private System.Windows.Forms.TextBox txtDuty28;
        private System.Windows.Forms.TextBox txtDuty27;
        private System.Windows.Forms.TextBox txtDuty26;
        private System.Windows.Forms.TextBox txtDuty25;
        private System.Windows.Forms.TextBox txtDuty24;
        private System.Windows.Forms.TextBox txtPeriod31;
        private System.Windows.Forms.Label lbPCh31;
        private System.Windows.Forms.TextBox txtPeriod30;
        private System.Windows.Forms.Label lbPCh30;
        private System.Windows.Forms.TextBox txtPeriod29;
        private System.Windows.Forms.Label lbPCh29;
        private System.Windows.Forms.TextBox txtPeriod28;
        private System.Windows.Forms.Label lbPCh28;
        private System.Windows.Forms.TextBox txtPeriod27;
        private System.Windows.Forms.Label lbPCh27;
        private System.Windows.Forms.TextBox txtPeriod26;
        private System.Windows.Forms.Label lbPCh26;
        private System.Windows.Forms.TextBox txtPeriod25;
        private System.Windows.Forms.Label lbPCh25;
        private System.Windows.Forms.TextBox txtPeriod24;
        private System.Windows.Forms.Label lbPCh24;
        private System.Windows.Forms.Button btnPWM23;
        private System.Windows.Forms.Button btnPWM22;
        private System.Windows.Forms.Button btnPWM21;
        private System.Windows.Forms.Button btnPWM20;
        private System.Windows.Forms.Button btnPWM19;
        private System.Windows.Forms.Button btnPWM18;
        private System.Windows.Forms.Button btnPWM17;
        private System.Windows.Forms.Button btnPWM16;
        private System.Windows.Forms.CheckBox ckEnPWM23;
        private System.Windows.Forms.CheckBox ckEnPWM22;
        private System.Windows.Forms.CheckBox ckEnPWM21;
        private System.Windows.Forms.CheckBox ckEnPWM20;
        private System.Windows.Forms.CheckBox ckEnPWM19;
        private System.Windows.Forms.CheckBox ckEnPWM18;
        private System.Windows.Forms.CheckBox ckEnPWM17;
        private System.Windows.Forms.CheckBox ckEnPWM16;
        private System.Windows.Forms.TextBox txtCnt23;
        private System.Windows.Forms.TextBox txtCnt22;
        private System.Windows.Forms.TextBox txtCnt21;
        private System.Windows.Forms.TextBox txtCnt20;
        private System.Windows.Forms.TextBox txtCnt19;
        private System.Windows.Forms.TextBox txtCnt18;
        private System.Windows.Forms.TextBox txtCnt17;
        private System.Windows.Forms.TextBox txtCnt16;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.CheckBox ckSync23;
        private System.Windows.Forms.CheckBox ckSync22;
        private System.Windows.Forms.CheckBox ckSync21;
        private System.Windows.Forms.CheckBox ckSync20;
        private System.Windows.Forms.CheckBox ckSync19;
        private System.Windows.Forms.CheckBox ckSync18;
        private System.Windows.Forms.CheckBox ckSync17;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.CheckBox ckSync16;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox txtDuty23;
        private System.Windows.Forms.TextBox txtDuty22;
        private System.Windows.Forms.TextBox txtDuty21;
        private System.Windows.Forms.TextBox txtDuty20;
        private System.Windows.Forms.TextBox txtDuty19;
        private System.Windows.Forms.TextBox txtDuty18;
        private System.Windows.Forms.TextBox txtDuty17;
        private System.Windows.Forms.TextBox txtDuty16;
        private System.Windows.Forms.TextBox txtPeriod23;
        private System.Windows.Forms.Label lbPCh23;
        private System.Windows.Forms.TextBox txtPeriod22;
        private System.Windows.Forms.Label lbPCh22;
        private System.Windows.Forms.TextBox txtPeriod21;
        private System.Windows.Forms.Label lbPCh21;
        private System.Windows.Forms.TextBox txtPeriod20;
        private System.Windows.Forms.Label lbPCh20;
        private System.Windows.Forms.TextBox txtPeriod19;
        private System.Windows.Forms.Label lbPCh19;
        private System.Windows.Forms.TextBox txtPeriod18;
        private System.Windows.Forms.Label lbPCh18;
        private System.Windows.Forms.TextBox txtPeriod17;
        private System.Windows.Forms.Label lbPCh17;
        private System.Windows.Forms.TextBox txtPeriod16;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label lbPCh16;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Combo box whose choices are not set in this constructor.
        /// </summary>
        private System.Windows.Forms.ComboBox cboPWMLevel;
        private System.Windows.Forms.TabPage tbWDT;
        /// <summary>
        /// The txtRemainCnt text boxes cover channels 0 to 31, matching the size of the
        /// txtPWMRemainCnt array.
        /// </summary>
        private System.Windows.Forms.TextBox txtRemainCnt15;
        private System.Windows.Forms.TextBox txtRemainCnt14;
        private System.Windows.Forms.TextBox txtRemainCnt13;
        private System.Windows.Forms.TextBox txtRemainCnt12;
        private System.Windows.Forms.TextBox txtRemainCnt11;
        private System.Windows.Forms.TextBox txtRemainCnt10;
        private System.Windows.Forms.TextBox txtRemainCnt9;
        private System.Windows.Forms.TextBox txtRemainCnt8;
        private System.Windows.Forms.TextBox txtRemainCnt7;
        private System.Windows.Forms.TextBox txtRemainCnt6;
        private System.Windows.Forms.TextBox txtRemainCnt5;
        private System.Windows.Forms.TextBox txtRemainCnt4;
        private System.Windows.Forms.TextBox txtRemainCnt3;
        private System.Windows.Forms.TextBox txtRemainCnt2;
        private System.Windows.Forms.TextBox txtRemainCnt1;
        private System.Windows.Forms.TextBox txtRemainCnt0;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtRemainCnt31;
        private System.Windows.Forms.TextBox txtRemainCnt30;
        private System.Windows.Forms.TextBox txtRemainCnt29;
        private System.Windows.Forms.TextBox txtRemainCnt28;
        private System.Windows.Forms.TextBox txtRemainCnt27;
        private System.Windows.Forms.TextBox txtRemainCnt26;
        private System.Windows.Forms.TextBox txtRemainCnt25;
        private System.Windows.Forms.TextBox txtRemainCnt24;
        private System.Windows.Forms.TextBox txtRemainCnt23;
        private System.Windows.Forms.TextBox txtRemainCnt22;
        private System.Windows.Forms.TextBox txtRemainCnt21;
        private System.Windows.Forms.TextBox txtRemainCnt20;
        private System.Windows.Forms.TextBox txtRemainCnt19;
        private System.Windows.Forms.TextBox txtRemainCnt18;
        private System.Windows.Forms.TextBox txtRemainCnt17;
        private System.Windows.Forms.TextBox txtRemainCnt16;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TabPage tbPower_Safe;
        /// <summary>
        /// The ckPower check boxes cover channels 0 to 31, the same count as the pwmPowerOnBit
        /// table.
        /// </summary>
        private System.Windows.Forms.CheckBox ckPower31;
        private System.Windows.Forms.CheckBox ckPower30;
        private System.Windows.Forms.CheckBox ckPower29;
        private System.Windows.Forms.CheckBox ckPower28;
        private System.Windows.Forms.CheckBox ckPower27;
        private System.Windows.Forms.CheckBox ckPower26;
        private System.Windows.Forms.CheckBox ckPower25;
        private System.Windows.Forms.CheckBox ckPower24;
        private System.Windows.Forms.CheckBox ckPower23;
        private System.Windows.Forms.CheckBox ckPower22;
        private System.Windows.Forms.CheckBox ckPower21;
        private System.Windows.Forms.CheckBox ckPower20;
        private System.Windows.Forms.CheckBox ckPower19;
        private System.Windows.Forms.CheckBox ckPower18;
        private System.Windows.Forms.CheckBox ckPower17;
        private System.Windows.Forms.CheckBox ckPower16;
        private System.Windows.Forms.CheckBox ckPower15;
        private System.Windows.Forms.CheckBox ckPower14;
        private System.Windows.Forms.CheckBox ckPower13;
        private System.Windows.Forms.CheckBox ckPower12;
        private System.Windows.Forms.CheckBox ckPower11;
        private System.Windows.Forms.CheckBox ckPower10;
        private System.Windows.Forms.CheckBox ckPower9;
        private System.Windows.Forms.CheckBox ckPower8;
        private System.Windows.Forms.CheckBox ckPower7;
        private System.Windows.Forms.CheckBox ckPower6;
        private System.Windows.Forms.CheckBox ckPower5;
        private System.Windows.Forms.CheckBox ckPower4;
        private System.Windows.Forms.CheckBox ckPower3;
        private System.Windows.Forms.CheckBox ckPower2;
        private System.Windows.Forms.CheckBox ckPower1;
        private System.Windows.Forms.CheckBox ckPower0;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        /// <summary>
        /// The ckSafe check boxes cover channels 0 to 31, the same count as the pwmSafeBit table.
        /// </summary>
        private System.Windows.Forms.CheckBox ckSafe15;
        private System.Windows.Forms.CheckBox ckSafe14;
        private System.Windows.Forms.CheckBox ckSafe13;
        private System.Windows.Forms.CheckBox ckSafe12;
        private System.Windows.Forms.CheckBox ckSafe11;
        private System.Windows.Forms.CheckBox ckSafe10;
        private System.Windows.Forms.CheckBox ckSafe9;
        private System.Windows.Forms.CheckBox ckSafe8;
        private System.Windows.Forms.CheckBox ckSafe7;
        private System.Windows.Forms.CheckBox ckSafe6;
        private System.Windows.Forms.CheckBox ckSafe5;
        private System.Windows.Forms.CheckBox ckSafe4;
        private System.Windows.Forms.CheckBox ckSafe3;
        private System.Windows.Forms.CheckBox ckSafe2;
        private System.Windows.Forms.CheckBox ckSafe1;
        private System.Windows.Forms.CheckBox ckSafe0;
        private System.Windows.Forms.Button btnSafe;
        private System.Windows.Forms.Button btnPowerON;
        private System.Windows.Forms.CheckBox ckSafe31;
        private System.Windows.Forms.CheckBox ckSafe30;
        private System.Windows.Forms.CheckBox ckSafe29;
        private System.Windows.Forms.CheckBox ckSafe28;
        private System.Windows.Forms.CheckBox ckSafe27;
        private System.Windows.Forms.CheckBox ckSafe26;
        private System.Windows.Forms.CheckBox ckSafe25;
        private System.Windows.Forms.CheckBox ckSafe24;
        private System.Windows.Forms.CheckBox ckSafe23;
        private System.Windows.Forms.CheckBox ckSafe22;
        private System.Windows.Forms.CheckBox ckSafe21;
        private System.Windows.Forms.CheckBox ckSafe20;
        private System.Windows.Forms.CheckBox ckSafe19;
        private System.Windows.Forms.CheckBox ckSafe18;
        private System.Windows.Forms.CheckBox ckSafe17;
        private System.Windows.Forms.CheckBox ckSafe16;
        /// <summary>
        /// The lbPulseMode labels cover channels 0 to 31, matching the size of the lbPulseMode
        /// array.
        /// </summary>
        private System.Windows.Forms.Label lbPulseMode31;
        private System.Windows.Forms.Label lbPulseMode30;
        private System.Windows.Forms.Label lbPulseMode29;
        private System.Windows.Forms.Label lbPulseMode28;
        private System.Windows.Forms.Label lbPulseMode27;
        private System.Windows.Forms.Label lbPulseMode26;
        private System.Windows.Forms.Label lbPulseMode25;
        private System.Windows.Forms.Label lbPulseMode24;
        private System.Windows.Forms.Label lbPulseMode23;
        private System.Windows.Forms.Label lbPulseMode22;
        private System.Windows.Forms.Label lbPulseMode21;
        private System.Windows.Forms.Label lbPulseMode20;
        private System.Windows.Forms.Label lbPulseMode19;
        private System.Windows.Forms.Label lbPulseMode18;
        private System.Windows.Forms.Label lbPulseMode17;
        private System.Windows.Forms.Label lbPulseMode16;
        private System.Windows.Forms.Label lbPulseMode15;
        private System.Windows.Forms.Label lbPulseMode14;
        private System.Windows.Forms.Label lbPulseMode13;
        private System.Windows.Forms.Label lbPulseMode12;
        private System.Windows.Forms.Label lbPulseMode11;
        private System.Windows.Forms.Label lbPulseMode10;
        private System.Windows.Forms.Label lbPulseMode9;
        private System.Windows.Forms.Label lbPulseMode8;
        private System.Windows.Forms.Label lbPulseMode7;
        private System.Windows.Forms.Label lbPulseMode6;
        private System.Windows.Forms.Label lbPulseMode5;
        private System.Windows.Forms.Label lbPulseMode4;
        private System.Windows.Forms.Label lbPulseMode3;
        private System.Windows.Forms.Label lbPulseMode2;
        private System.Windows.Forms.Label lbPulseMode1;
        private System.Windows.Forms.Label lbPulseMode0;
        /// <summary>
        /// A button and a check box tied to channel 0 only, with no counterparts for the other
        /// channels.
        /// </summary>
        private System.Windows.Forms.Button btnAsCh0;
        private System.Windows.Forms.CheckBox ckAsCh0;
        private System.Windows.Forms.Button btnCmdConfig;
        #endregion
        #endregion

        /// <summary>
        /// These arrays are only allocated here with 32 null slots each; a slot holds a control
        /// only after other code stores one in it, so indexing them before that yields null.
        /// </summary>
        private System.Windows.Forms.Label[] lbCh = new Label[32];
        private System.Windows.Forms.Label[] lbPulseMode = new Label[32];
        private System.Windows.Forms.Label[] lbPWMStatus = new Label[32];
        private System.Windows.Forms.TextBox[] txtPWMPeriod = new TextBox[32];
        private System.Windows.Forms.TextBox[] txtPWMDuty = new TextBox[32];
        private System.Windows.Forms.TextBox[] txtPWMPulseCnt = new TextBox[32];
        private System.Windows.Forms.TextBox[] txtPWMRemainCnt = new TextBox[32];
        private System.Windows.Forms.Button[] btnPWM = new Button[32];
        /// <summary>
        /// Separate start and stop arrays for the two series of per-channel sync check boxes, each
        /// sized for channels 0 to 31.
        /// </summary>
        private System.Windows.Forms.CheckBox[] ckSyncStart = new CheckBox[32];
        private System.Windows.Forms.CheckBox[] ckSyncStop = new CheckBox[32];
        private System.Windows.Forms.CheckBox[] ckPWMStart = new CheckBox[32];

        /// <summary>
        /// Counter that starts at zero for each form.
        /// </summary>
        int updateCount = 0;
        /// <summary>
        /// Key flag that starts false.
        /// </summary>
        bool keyPressed = false;
        /// <summary>
        /// Designer container reference that stays null unless something assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the form in a fixed order: assembly info, then the IO handle and flag reset, then
        /// the controls, then the protocol-changed subscription, and finally UI and configuration
        /// setup inside a try block.
        /// </summary>
        public PwmControlForm(CIO io, bool ifOffline)
        {
            // The executing assembly is the one that contains this form, so the name and version
            // shown come from this module and not from the host program.
            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName aName = assem.GetName();
            assemName = aName.Name;
            assemVer = aName.Version.ToString();

            // Stored before InitializeComponent and before the subscription, so later steps and
            // the protocol-changed handler can read the handle.
            gIO = io;
            // These assignments repeat the field initializers, so the three flags are false at
            // this point regardless of the order in which fields are set up.
            canShutdown = false;
            activated = false;
            frmActivated = false;
            // Creates the designer controls; InitUI and ConfigID run after this call so that they
            // work with controls that already exist.
            InitializeComponent();
            // The subscription sits outside the try block, so it stays registered even when InitUI
            // or ConfigID throws.
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                // Set before InitUI and ConfigID, so both of them see the caller's offline choice.
                OfflineFlag = ifOffline;
                // InitUI runs before ConfigID; if InitUI throws, ConfigID is skipped and control
                // goes straight to the catch block.
                InitUI();
                ConfigID();

            }
            catch (Exception ex)
            {
                // The exception message is reported with the caption "Init UI failed " and the
                // exception is not rethrown, so the caller still gets a form even when setup did
                // not finish.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }

        }
        /// <summary>
        /// Matches the ProtocolChangedHandler signature and receives the protocol number raised
        /// through EventCenter; it runs only for forms whose constructor reached the subscription.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {

            // Reads gIO.isRemote, which depends on the handle stored in the constructor before
            // this handler was subscribed.
            if (gIO.isRemote)
            {
            }
        }
    }
}
