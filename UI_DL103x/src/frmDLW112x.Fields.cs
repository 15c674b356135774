/*
 * Declares the state and the Windows Forms controls for the partial form frmDLW112x, together with
 * its Dispose override. A few public members (an I/O reference and two flags) can be read or
 * replaced by other classes. The private controller references, flags, counters and hardware
 * values all start at their language defaults (null, false or zero) unless an initializer says
 * otherwise. Below them come the designer controls that make up the tabs, value boxes, alarm
 * indicators, limit inputs and offset buttons. Dispose releases only the components container
 * before handing off to Form's own disposal, so any other disposable object held here is released
 * only if it is in that container or owned by the base form.
 */
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using System.Net.NetworkInformation;

namespace LANNOTRA
{
    public partial class frmDLW112x : Form
    {

        #region Public member

        /// <summary>
        /// Public field with no initializer, so it holds null until something assigns it, and code
        /// that reads it before then must handle null. Because it is a field and not a property,
        /// any class holding a reference to the form can replace it without this form being told.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// A double with no initializer starts at 0.0, so any elapsed time measured against it
        /// before it is first set counts from zero rather than from a real start point.
        /// </summary>
        private double startLoopTime;

        /// <summary>
        /// The explicit false equals the bool default, so the initializer only makes the starting
        /// state visible. Being public, it can be set by other classes at any time, and the form
        /// sees only the value current when it reads it.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Also public and starting false. Nothing in these declarations ties it to the Form's own
        /// Focused state, so it changes only when code assigns it.
        /// </summary>
        public bool gotFocus = false;

        #endregion

        #region Private member
        /// <summary>
        /// These controller references start as null and are private, so only code inside the
        /// partial class frmDLW112x can create or replace them. Dispose in this file releases only
        /// the components container and the base form, so none of these objects is disposed there
        /// unless it is registered in that container or is a child control of the form.
        /// </summary>
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private logCtrl log;
        private wifiConfig wifiCtrl;
        private bleCtrl ble;
        private iniComment iniCtrl;
        /// <summary>
        /// Each byte holds 0..255 and starts at 0. A wider value stored here needs an explicit
        /// cast, which in the default unchecked context keeps only the low eight bits, so 300
        /// becomes 44.
        /// </summary>
        private byte useTT, useFF;
        /// <summary>
        /// These flags all start false, so anything they gate stays off until code sets them.
        /// </summary>
        private bool multiTypeCode;
        private bool frmActivated;
        private bool activated, runFlag;
        private bool OfflineFlag;
        private bool supportModbusEngineer;
        private bool editable;
        /// <summary>
        /// A short holds -32768..32767 and starts at 0. Arithmetic on a short is done in int, so
        /// storing a result back needs a cast, and that cast wraps values outside the range; for
        /// example, 32768 becomes -32768.
        /// </summary>
        private short ChWindSpeed;

        /// <summary>
        /// The explicit 0 matches the default. As a uint it cannot hold a negative value, and
        /// subtracting past zero in an unchecked context wraps to 4294967295.
        /// </summary>
        private uint OffLineDO = 0;
        /// <summary>
        /// ushort limits both values to 0..65535, so any wider value must be narrowed before it is
        /// stored here.
        /// </summary>
        private ushort powerONValue, safeValue;

        /// <summary>
        /// Starts false and, as a plain instance field, keeps whatever was last assigned for the
        /// life of this form instance.
        /// </summary>
        private bool useDegreeF;

        /// <summary>
        /// With no access modifier, C# makes this field private, the same as the explicitly private
        /// fields around it; it starts null.
        /// </summary>
        dipSwCtrl dipSW;
        /// <summary>
        /// hardwareAddress, hardwareFormat and hardwareTypeCode are ints that start at 0, so a
        /// value read before they are filled in cannot be told apart from a real zero.
        /// </summary>
        private int hardwareAddress;
        private bool hardwareConfig;	// True: dipSwitch, False: software config
        private int hardwareFormat;
        private int hardwareTypeCode;

        /// <summary>
        /// Both start false, as hardwareConfig does, so at construction hardwareConfig's own
        /// comment reads as software config while enableSoftwareConfig says software config is off.
        /// Code that reads the three before they are set sees that combination.
        /// </summary>
        private bool enableSoftwareConfig;
        private bool preSoftwareFlag;

        /// <summary>
        /// Starts null like the other private helpers, so a method that uses it before it is
        /// assigned throws NullReferenceException.
        /// </summary>
        private FormUICtrl uiCtrl;

        /// <summary>
        /// evLog and summary start null and are private, so only this partial class assigns them.
        /// </summary>
        private eventLog evLog;
        private SummaryCtrl summary;

        /// <summary>
        /// An int starting at 0. If it is incremented without a check, C#'s default unchecked
        /// arithmetic wraps it from 2147483647 to -2147483648 rather than throwing.
        /// </summary>
        private int updateCount;

        /// <summary>
        /// Starts false. Unlike waitTicks below it, this is an instance field, so each open window
        /// of this form keeps its own value.
        /// </summary>
        private bool keyPressed;
        /// <summary>
        /// Static, so every open instance of this form shares one value, and a change made through
        /// one window affects all the others. At 20 ticks of 50 ms each, the wait is 1000 ms.
        /// </summary>
        private static int waitTicks = 20; //20 * 50ms
        #endregion

        #region protected void Dispose
        /// <summary>
        /// Follows the standard dispose pattern. Container-owned components are released only when
        /// disposing is true, because during finalization those managed objects may already have
        /// been collected.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the form owns no container-held components, so this check
            // stops a plain form from throwing on close.
            if (disposing && (components != null))
            {
                // Container.Dispose disposes every component added to the container and removes
                // it, so components created with this container as their owner are released here
                // without separate calls.
                components.Dispose();
            }
            // Must run on both paths, and last, so the base Form releases its window handle and
            // child controls after this class has released its own components.
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Dispose releases the designer-registered components through this one container rather
        /// than one by one.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The controls from here down are fields with no initializer, so each is null until it is
        /// constructed and assigned, and reading one earlier throws NullReferenceException.
        /// </summary>
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// The TabPage fields below are separate members, and a page shows as a tab only once it is
        /// in a TabControl's TabPages collection.
        /// </summary>
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Despite the lb prefix these are PictureBox controls, not Labels, so they display an
        /// Image rather than a text caption.
        /// </summary>
        private System.Windows.Forms.PictureBox lbHAlarmDewF;
        private System.Windows.Forms.PictureBox lbHAlarmDewC;
        private System.Windows.Forms.PictureBox lbHAlarmTempF;
        private System.Windows.Forms.PictureBox lbHAlarmTempC;
        private System.Windows.Forms.PictureBox lbHAlarmHumid;
        private System.Windows.Forms.PictureBox lbLAlarmHumid;
        private System.Windows.Forms.PictureBox lbLAlarmTempF;
        private System.Windows.Forms.PictureBox lbLAlarmDewF;
        private System.Windows.Forms.PictureBox lbLAlarmTempC;
        private System.Windows.Forms.PictureBox lbLAlarmDewC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnLClearHumid;
        private System.Windows.Forms.TextBox txtAIDewF;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtAITempF;
        private System.Windows.Forms.Button btnHClearHumid;
        private System.Windows.Forms.Button btnLClearDewC;
        private System.Windows.Forms.Button btnLClearDewF;
        private System.Windows.Forms.Button btnHClearDewF;
        private System.Windows.Forms.Button btnHClearDewC;
        private System.Windows.Forms.Button btnLClearTempF;
        private System.Windows.Forms.Button btnHClearTempF;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// A RadioButton with AutoCheck on clears the others in the same parent container when it
        /// is checked, so rdo01th and rdo1th act as one choice only if they share a parent.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1th;
        private System.Windows.Forms.Button btnHumidityUp;
        private System.Windows.Forms.Button btnHumidityDown;
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private System.Windows.Forms.Button btnTemperatureUp;
        private System.Windows.Forms.Button btnTemperatureDown;
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.Button btnLClearTempC;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.TextBox txtAIDewC;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Button btnHClearTempC;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox lbHAlarmATM;
        private System.Windows.Forms.PictureBox lbHAlarmRain;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.Label lbLAlm;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbDegree;
        private System.Windows.Forms.Button btnATM_Up_Offset;
        private System.Windows.Forms.Button btnRain_Up_Offset;
        private System.Windows.Forms.Button btnATM_Down_Offset;
        private System.Windows.Forms.Button btnRain_Down_Offset;
        private System.Windows.Forms.TextBox txtATMOffset;
        private System.Windows.Forms.TextBox txtRainOffset;
        /// <summary>
        /// The same rule holds for rdo1 and rdo10: they are exclusive only because they share a
        /// parent container, not because of anything in these declarations.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.RadioButton rdo10;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Label lbATM;
        private System.Windows.Forms.TextBox txtAIATM;
        private System.Windows.Forms.Label lbRain;
        private System.Windows.Forms.TextBox txtAIRain;
        private System.Windows.Forms.TabPage tbAlarm;
        /// <summary>
        /// The limit inputs are TextBox controls, so their Text is a string that must be parsed
        /// before it is used as a number. Empty or non-numeric text makes int.Parse or double.Parse
        /// throw FormatException, while TryParse returns false instead.
        /// </summary>
        private System.Windows.Forms.TextBox txtHLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitTempC;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// ComboBox.SelectedIndex is -1 when nothing is selected, so a mode read from any of these
        /// boxes must allow for that value before it is used as an index.
        /// </summary>
        private System.Windows.Forms.ComboBox cboModeTempF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboModeDewF;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtLLimitHumid;
        private System.Windows.Forms.ComboBox cboModeDewC;
        private System.Windows.Forms.ComboBox cboModeHumid;
        private System.Windows.Forms.TextBox txtHLimitHumid;
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.Label lbATMAlm;
        private System.Windows.Forms.ComboBox cboModeATM;
        private System.Windows.Forms.TextBox txtHLimitATM;
        private System.Windows.Forms.Label lbRainAlm;
        private System.Windows.Forms.ComboBox cboModeRain;
        private System.Windows.Forms.TextBox txtHLimitRain;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbLowLimit;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Panel panelDO;
        /// <summary>
        /// rdo_SA, rdo_PO and rdo_DO follow the same parent-container rule as the other radio
        /// buttons.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbLogger;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.TabPage tbSummary;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// StatusBar is the older Windows Forms status control, not StatusStrip, so its text goes
        /// through its Text or Panels collection rather than ToolStrip items.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread. Its handler can update controls
        /// directly, but any blocking call there stalls painting and input for the whole window.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbAccuRainAlm;
        private System.Windows.Forms.ComboBox cboModeAccuRain;
        private System.Windows.Forms.TextBox txtHLimitAccuRain;
        private System.Windows.Forms.Label lbWindSpAlm;
        private System.Windows.Forms.ComboBox cboModeWindSp;
        private System.Windows.Forms.TextBox txtHLimitWindSp;
        private System.Windows.Forms.Label lbWindDirAlm;
        private System.Windows.Forms.ComboBox cboModeWindDir;
        private System.Windows.Forms.TextBox txtHLimitWindDir;
        private System.Windows.Forms.PictureBox lbHAlarmAccuRain;
        private System.Windows.Forms.Button btnHClearNH3;
        private System.Windows.Forms.Label lbAccuRain;
        private System.Windows.Forms.TextBox txtAIAccuRain;
        private System.Windows.Forms.PictureBox lbHAlarmWindSp;
        private System.Windows.Forms.PictureBox lbHAlarmWindDir;
        private System.Windows.Forms.Button btnHClearWindSp;
        private System.Windows.Forms.Button btnHClearWindDir;
        private System.Windows.Forms.Label lbWindSp;
        private System.Windows.Forms.TextBox txtAIWindSp;
        private System.Windows.Forms.Label lbWindDir;
        private System.Windows.Forms.TextBox txtAIWindDir;
        private System.Windows.Forms.Button btnWindSpUp;
        private System.Windows.Forms.Button btnWindDirUp;
        private System.Windows.Forms.Button btnAccuRainUp;
        private System.Windows.Forms.Button btnWindDirDown;
        private System.Windows.Forms.Button btnWindSpDown;
        private System.Windows.Forms.Button btnAccuRainDown;
        private System.Windows.Forms.TextBox txtWindDirOffset;
        private System.Windows.Forms.TextBox txtAccuRainOffset;
        private System.Windows.Forms.TextBox txtWindSpOffset;
        private System.Windows.Forms.TabPage tbBaseline;
        private System.Windows.Forms.Panel panelSys;
        private System.Windows.Forms.Label lbLCD;
        /// <summary>
        /// CheckBox.Checked reads true both when checked and, if ThreeState is on, when CheckState
        /// is Indeterminate, so code that must tell those two apart has to read CheckState.
        /// </summary>
        private System.Windows.Forms.CheckBox ckBaseLine;
        private System.Windows.Forms.Label lbBackLigh;
        private System.Windows.Forms.TextBox txtBackLight;
        /// <summary>
        /// TrackBar.Value must lie between Minimum and Maximum, and assigning a value outside that
        /// range throws ArgumentOutOfRangeException. Any number copied into it, for example from a
        /// TextBox, has to be checked against that range first.
        /// </summary>
        private System.Windows.Forms.TrackBar trkBackLight;
        private System.Windows.Forms.Button btnEdit;
        /// <summary>
        /// The four DO check boxes and their labels are separate fields rather than an array, so
        /// code that handles them by index must map 0..3 to cKDO0..cKDO3 itself.
        /// </summary>
        private System.Windows.Forms.CheckBox cKDO3;
        private System.Windows.Forms.Label lbDO3;
        private System.Windows.Forms.CheckBox cKDO2;
        private System.Windows.Forms.Label lbDO2;
        private System.Windows.Forms.CheckBox cKDO1;
        private System.Windows.Forms.Label lbDO1;
        private System.Windows.Forms.CheckBox cKDO0;
        private System.Windows.Forms.Label lbDO0;
        private System.Windows.Forms.PictureBox lbLAlarmWindDir;
        private System.Windows.Forms.Button btnLClearWindDir;
        private System.Windows.Forms.TextBox txtLLimitWindDir;
        private System.Windows.Forms.Label lbAmbient;
        private System.Windows.Forms.TextBox txtAIAmbient;
        private System.Windows.Forms.Button btnLux_Up_Offset;
        private System.Windows.Forms.Button btnLux_Down_Offset;
        private System.Windows.Forms.TextBox txtLuxOffset;
        private System.Windows.Forms.PictureBox lbHAlarmLux;
        private System.Windows.Forms.Button btnHClearLux;
        private System.Windows.Forms.PictureBox lbLAlarmLux;
        private System.Windows.Forms.Button btnLClearLux;
        private System.Windows.Forms.Label lbAltitude;
        private System.Windows.Forms.TextBox txtAIAltitude;
        private System.Windows.Forms.Button btnAlti_UP;
        private System.Windows.Forms.Button btnAlti_Down;
        private System.Windows.Forms.TextBox txtAltiOffset;
        private System.Windows.Forms.PictureBox lbHAlarmAlti;
        private System.Windows.Forms.Button btnHClearAlti;
        private System.Windows.Forms.PictureBox lbLAlarmAlti;
        private System.Windows.Forms.Button btnLClearAlti;
        private System.Windows.Forms.PictureBox lbLAlarmATM;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label lbLuxAlm;
        private System.Windows.Forms.TextBox txtHLimitLux;
        private System.Windows.Forms.ComboBox cboLux;
        private System.Windows.Forms.TextBox txtLLimitLux;
        private System.Windows.Forms.Label lbAltiAlm;
        private System.Windows.Forms.TextBox txtHLimitAlti;
        private System.Windows.Forms.ComboBox cboAlti;
        private System.Windows.Forms.TextBox txtLLimitAlti;
        private System.Windows.Forms.TextBox txtLLimitATM;
        private System.Windows.Forms.Button btnSaveSeaLevelEEP;
        private System.Windows.Forms.Button btnSetSeaLevelPressure;
        /// <summary>
        /// btnSetSeaLevelPressure and btnSaveSeaLevelEEP are separate buttons, so the two actions
        /// come from separate Click events, and the TextBox value is a string to be parsed by each.
        /// </summary>
        private System.Windows.Forms.TextBox txtSeaLevelPressure;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnPM1_Up_Offset;
        /// <summary>
        /// lbHAlarmCnt0..5, lbHAlarmPM25, lbHAlarmPM10 and lbHAlarmPM1 are also PictureBox controls
        /// despite the lb prefix.
        /// </summary>
        private System.Windows.Forms.PictureBox lbHAlarmCnt0;
        private System.Windows.Forms.PictureBox lbHAlarmCnt2;
        private System.Windows.Forms.TextBox txtPM1Offset;
        private System.Windows.Forms.PictureBox lbHAlarmCnt5;
        private System.Windows.Forms.Button btnPM_Up_Offset;
        private System.Windows.Forms.Button btnPM_Down_Offset;
        private System.Windows.Forms.PictureBox lbHAlarmCnt4;
        private System.Windows.Forms.PictureBox lbHAlarmCnt1;
        private System.Windows.Forms.PictureBox lbHAlarmCnt3;
        private System.Windows.Forms.PictureBox lbHAlarmPM25;
        private System.Windows.Forms.PictureBox lbHAlarmPM10;
        private System.Windows.Forms.PictureBox lbHAlarmPM1;
        private System.Windows.Forms.Button btnHClearCnt3;
        private System.Windows.Forms.Button btnHClearCnt4;
        private System.Windows.Forms.Button btnPM10_Up_Offset;
        private System.Windows.Forms.Button btnHClearCnt2;
        private System.Windows.Forms.Button btnHClearCnt1;
        private System.Windows.Forms.Button btnHClearCnt0;
        private System.Windows.Forms.Button btnPM10_Down_Offset;
        private System.Windows.Forms.TextBox txtPM10Offset;
        private System.Windows.Forms.Button btnHClearPM10;
        private System.Windows.Forms.Button btnHClearPM1;
        private System.Windows.Forms.Button btnHClearPM;
        private System.Windows.Forms.Button btnPM1_Down_Offset;
        private System.Windows.Forms.Label lbPM25;
        private System.Windows.Forms.Button btnHClearCnt5;
        private System.Windows.Forms.TextBox txtPMOffset;
        private System.Windows.Forms.Label lbPMCnt5;
        private System.Windows.Forms.TextBox txtpCnt5;
        private System.Windows.Forms.Label lbPMCnt4;
        private System.Windows.Forms.TextBox txtpCnt4;
        private System.Windows.Forms.Label lbPMCnt3;
        private System.Windows.Forms.TextBox txtpCnt3;
        private System.Windows.Forms.Label lbPMCnt2;
        private System.Windows.Forms.TextBox txtpCnt2;
        private System.Windows.Forms.Label lbPMCnt1;
        private System.Windows.Forms.TextBox txtpCnt1;
        private System.Windows.Forms.Label lbPMCnt0;
        private System.Windows.Forms.TextBox txtpCnt0;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lbPM10;
        private System.Windows.Forms.TextBox txtAIPM10;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbPM1;
        private System.Windows.Forms.TextBox txtAIPM1;
        private System.Windows.Forms.PictureBox picPM;
        private System.Windows.Forms.TextBox txtAIPM25;
        /// <summary>
        /// Unlike the lbHAlarm PictureBoxes above, these lbPMAlarmCnt fields are real Label
        /// controls, so they show their content through Text.
        /// </summary>
        private System.Windows.Forms.Label lbPMAlarmCnt5;
        private System.Windows.Forms.Label lbPMAlarmCnt4;
        private System.Windows.Forms.Label lbPMAlarmCnt3;
        private System.Windows.Forms.Label lbPMAlarmCnt2;
        private System.Windows.Forms.Label lbPMAlarmCnt1;
        private System.Windows.Forms.Label lbPMAlarmCnt0;
        private System.Windows.Forms.ComboBox cboModePMCnt5;
        private System.Windows.Forms.TextBox txtHLimitPMCnt5;
        private System.Windows.Forms.ComboBox cboModePMCnt4;
        private System.Windows.Forms.TextBox txtHLimitPMCnt4;
        private System.Windows.Forms.ComboBox cboModePMCnt3;
        private System.Windows.Forms.TextBox txtHLimitPMCnt3;
        private System.Windows.Forms.ComboBox cboModePMCnt2;
        private System.Windows.Forms.TextBox txtHLimitPMCnt2;
        private System.Windows.Forms.ComboBox cboModePMCnt1;
        private System.Windows.Forms.TextBox txtHLimitPMCnt1;
        private System.Windows.Forms.ComboBox cboModePMCnt0;
        private System.Windows.Forms.TextBox txtHLimitPMCnt0;
        private System.Windows.Forms.PictureBox pic10;
        private System.Windows.Forms.Label lbPM10Alarm;
        private System.Windows.Forms.ComboBox cboModePM10;
        private System.Windows.Forms.TextBox txtHLimitPM10;
        private System.Windows.Forms.PictureBox pic1;
        private System.Windows.Forms.Label lbPM1Alarm;
        private System.Windows.Forms.ComboBox cboModePM1;
        private System.Windows.Forms.TextBox txtHLimitPM1;
        private System.Windows.Forms.PictureBox pic25;
        private System.Windows.Forms.Label lbPM25Alarm;
        private System.Windows.Forms.ComboBox cboModePM25;
        private System.Windows.Forms.TextBox txtHLimitPM25;
        /// <summary>
        /// Follows the same UI-thread rule as timer1. Both timers are serviced through the one
        /// message loop rather than on separate threads, so their handlers do not need locks
        /// against each other.
        /// </summary>
        private System.Windows.Forms.Timer tmrRefresh;

	}
}
