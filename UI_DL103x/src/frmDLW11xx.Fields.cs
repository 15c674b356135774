/*
 * Declares every control and every piece of runtime state used by the partial Windows Forms class
 * frmDLW11xx, and overrides Dispose so the form's component container is released along with the
 * form. Because the class is partial, all of its parts compile into one type, so every part can
 * read and write these fields. Until other code assigns them, the fields keep the language
 * defaults: null for references, false for bools and zero for numbers. Dispose runs the standard
 * two-path pattern: managed cleanup only when disposing is true, then the base Form cleanup on
 * both paths.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;


namespace LANNOTRA
{
    public partial class frmDLW11xx : System.Windows.Forms.Form
	{
        /// <summary>
        /// Container that Dispose releases as a group. It stays null when nothing has been added,
        /// which is why Dispose checks it before calling Dispose on it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// tabAI is the TabControl itself, while tbAI, tbConfiguration, tbAlarm, tbDO, tbWDT,
        /// tbLogger, tbEvent, tbSummary, tbBaseline and tbAbout are TabPage fields. tabAI and tbAI
        /// differ by one letter, so code that switches pages must use the right one.
        /// </summary>
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// These alarm indicators are PictureBox controls even though their names carry the lb
        /// prefix also used by Label fields here. Code that updates them must use PictureBox
        /// members such as Image or BackColor, not Label text.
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
        /// RadioButtons that share a parent container uncheck each other automatically, so at most
        /// one button in such a group reads Checked as true at a time.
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
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.RadioButton rdo10;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Label lbATM;
        private System.Windows.Forms.TextBox txtAIATM;
        private System.Windows.Forms.Label lbRain;
        private System.Windows.Forms.TextBox txtAIRain;
        private System.Windows.Forms.TabPage tbAlarm;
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
        /// Each ComboBox reports SelectedIndex as -1 while nothing is selected, so reading a mode
        /// from these boxes has to handle that value before using it as an index.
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
        /// Another set of RadioButton fields, declared next to the btnSafeValue and btnPowerOn
        /// buttons. Whether they exclude each other depends on their sharing a parent, as with the
        /// other radio groups.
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
        private System.Windows.Forms.StatusBar statusBar;
        /// <summary>
        /// Both timer1 and tmrRefresh are System.Windows.Forms.Timer. Their Tick events run on the
        /// UI thread, so handlers can touch the controls above directly without Invoke. They do
        /// nothing until Enabled is set or Start is called, and Interval is in milliseconds.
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
        private System.Windows.Forms.CheckBox ckBaseLine;
        private System.Windows.Forms.Label lbBackLigh;
        private System.Windows.Forms.TextBox txtBackLight;
        /// <summary>
        /// A TrackBar only accepts a Value between its Minimum and Maximum. Copying a number typed
        /// into txtBackLight into it without clamping throws ArgumentOutOfRangeException when the
        /// number is outside that range.
        /// </summary>
        private System.Windows.Forms.TrackBar trkBackLight;
        private System.Windows.Forms.Button btnEdit;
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
        /// <summary>
        /// button3 is declared with the rest of the controls, and its name gives no hint of its
        /// role, so find its event wiring before changing it.
        /// </summary>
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
        private System.Windows.Forms.TextBox txtSeaLevelPressure;
        
        /// <summary>
        /// Label fields whose names start with lbRange sit beside the sensor readouts. Like the
        /// other controls, they are null until the form's initialization code creates them.
        /// </summary>
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbRangeWinDirect;
        private System.Windows.Forms.Label lbRangeWinSpeed;
        private System.Windows.Forms.Label lbRangeATM;
        private System.Windows.Forms.Label lbRangeRain;
        private System.Windows.Forms.Label lbRangeAltitude;
        private System.Windows.Forms.Label lbRangeLux;
        private System.Windows.Forms.Label lbRangeAccuRain;
        
        private System.Windows.Forms.Timer tmrRefresh;

		/// <summary>
		/// gIO, canShutdown and gotFocus are public, so code outside the form can read and replace
		/// them at any time. canShutdown and gotFocus start as false.
		/// </summary>
		public CIO gIO;
		private double startLoopTime;
		public bool canShutdown;
		public bool gotFocus;
		private ConfigCtrl ioConfig;
		private WDTCtrl wdt;
		private logCtrl log;
		private wifiConfig wifiCtrl;
		private bleCtrl ble;
		private iniComment iniCtrl;
		/// <summary>
		/// useTT and useFF are bytes, so they hold only 0 to 255. An unchecked cast from int keeps
		/// the low 8 bits, so 256 becomes 0 and 300 becomes 44.
		/// </summary>
		private byte useTT;
		private byte useFF;
		private bool multiTypeCode;
		private bool frmActivated;
		private bool activated;
		private bool runFlag;
		private bool OfflineFlag;
		private bool supportModbusEngineer;
		private bool editable;
		/// <summary>
		/// ChWindSpeed is a signed 16-bit value, from -32768 to 32767, so a negative value is
		/// possible and must be ruled out before it is used as an index.
		/// </summary>
		private short ChWindSpeed;
		/// <summary>
		/// OffLineDO is a 32-bit unsigned value. powerONValue and safeValue are 16-bit unsigned,
		/// from 0 to 65535. An unchecked cast of 65536 to ushort gives 0, and of 65537 gives 1.
		/// </summary>
		private uint OffLineDO;
		private ushort powerONValue;
		private ushort safeValue;
		private bool useDegreeF;
		private dipSwCtrl dipSW;
		/// <summary>
		/// Integer and bool fields for the hardware settings start at 0 and false until assigned,
		/// so code that reads them before any assignment sees those defaults, not real settings.
		/// </summary>
		private int hardwareAddress;
		private bool hardwareConfig;
		private int hardwareFormat;
		private int hardwareTypeCode;
		private bool enableSoftwareConfig;
		private bool preSoftwareFlag;
		private FormUICtrl uiCtrl;
		private eventLog evLog;
		private SummaryCtrl summary;
        private int updateCount;
        private bool keyPressed;
        /// <summary>
        /// waitTicks is static, so one value is shared by every frmDLW11xx instance. If two forms
        /// are open, a change made through one is seen by the other. Every other field here belongs
        /// to a single instance.
        /// </summary>
        private static int waitTicks;

        /// <summary>
        /// Overrides Form.Dispose(bool). It is called with disposing true from the public Dispose
        /// and with false from finalization, when managed objects may already be finalized and must
        /// not be touched.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup happens only on the disposing path. Skipping this check would
            // dispose components from the finalizer thread.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base call has to run on both paths so the Form can release its window handle and
            // its own resources. It comes last so the components are released while the form is
            // still intact.
            base.Dispose( disposing );
        }
    }
}
