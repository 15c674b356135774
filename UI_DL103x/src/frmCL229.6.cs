/*
 * Defines the fields and the cleanup of the frmCL229 Windows Forms window, a partial Form class.
 * Its fields fall into three groups: references to controls such as text boxes, picture boxes,
 * tabs, buttons and timers; helper objects from the imported namespaces; and plain flags and
 * numbers that hold the form's state. Dispose reads only the components container. It disposes
 * that container first and then hands over to the Form base class, so the registered components
 * are released before the window itself.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ConfigCtrl;
using wifiCtrl;
using bleCtrl;
using WDTCtrl;
using logCtrl;
using pirCtrl;
using iniComment;
using dipSWCtrl;
using eventLogCtrl;
using sumaryCtrl;

using ClientPort;

namespace LANNOTRA
{
    public partial class frmCL229 : Form
    {      
        #region private args.

        /// <summary>
        /// Container for components registered with the form; it stays null unless something is
        /// assigned, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Public field, so any code holding a reference to the form can read it or replace the
        /// whole object, not just change its members.
        /// </summary>
        public CIO gIO;         
        private double startLoopTime;
        
        /// <summary>
        /// Public flag that starts as false, like every bool field here, until code assigns it.
        /// </summary>
        public bool canShutdown;

        /// <summary>
        /// All instance fields below start at their type defaults (false, 0 or null) when the form
        /// is constructed, so code that reads them before assignment sees those values.
        /// </summary>
        private short ChHCHO;
        public bool gotFocus;
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private logCtrl log;
        private wifiConfig wifiCtrl;
        private bleCtrl ble;
        private iniComment iniCtrl;
        /// <summary>
        /// Byte fields hold only 0 to 255; storing a larger value needs an explicit cast, which in
        /// an unchecked context keeps only the low 8 bits.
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
        /// A uint has 32 bits, so this field can pack up to 32 on/off values if used as a bit set.
        /// </summary>
        private uint OffLineDO;
        /// <summary>
        /// The ushort fields range from 0 to 65535 and cannot hold negative numbers.
        /// </summary>
        private ushort powerONValue;
        private ushort safeValue;
        private dipSwCtrl dipSW;
        /// <summary>
        /// The three hardware ints are signed 32-bit values, so a negative result is possible if
        /// the code ever computes one.
        /// </summary>
        private int hardwareAddress;
        private bool hardwareConfig;
        private int hardwareFormat;
        private int hardwareTypeCode;
        private bool enableSoftwareConfig;
        private bool preSoftwareFlag;
        private bool useDegreeF;
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        private int updateCount;
        private bool keyPressed;
        /// <summary>
        /// Static, so a single value is shared by every frmCL229 instance, unlike the instance
        /// fields around it; a change made through one form is visible to all of them.
        /// </summary>
        private static int waitTicks;

        /// <summary>
        /// The temperature and dew-point limit boxes come as separate Fahrenheit and Celsius
        /// fields, four of each, rather than one set of boxes that switches unit.
        /// </summary>
        private TextBox txtHLimitDewF;
        private TextBox txtLLimitDewF;
        private TextBox txtLLimitTempF;
        private TextBox txtHLimitTempF;
        private TextBox txtHLimitDewC;
        private TextBox txtLLimitDewC;
        private TextBox txtLLimitTempC;
        private TextBox txtHLimitTempC;
        private Label lbPMAlarmCnt5;
        private Label lbPMAlarmCnt4;
        private Label lbPMAlarmCnt3;
        private Label lbPMAlarmCnt2;
        private Label lbPMAlarmCnt1;
        private Label lbPMAlarmCnt0;
        /// <summary>
        /// The six particle-count channels, 0 to 5, each get the same trio of fields: a check box,
        /// a mode combo box and a high-limit text box.
        /// </summary>
        private CheckBox ckHPMCnt5;
        private ComboBox cboModePMCnt5;
        private TextBox txtHLimitPMCnt5;
        private CheckBox ckHPMCnt4;
        private ComboBox cboModePMCnt4;
        private TextBox txtHLimitPMCnt4;
        private CheckBox ckHPMCnt3;
        private ComboBox cboModePMCnt3;
        private TextBox txtHLimitPMCnt3;
        private CheckBox ckHPMCnt2;
        private ComboBox cboModePMCnt2;
        private TextBox txtHLimitPMCnt2;
        private CheckBox ckHPMCnt1;
        private ComboBox cboModePMCnt1;
        private TextBox txtHLimitPMCnt1;
        private CheckBox ckHPMCnt0;
        private ComboBox cboModePMCnt0;
        private TextBox txtHLimitPMCnt0;

        private TabPage tbAbout;
        private TabPage tbWDT;
        private TabPage tbLogger;
        private TabPage tbDO;
        private TabPage tbEvent;
        private TabPage tbSummary;
        private TabPage tbAlarm;
        private TabControl tabAI;
        private TabPage tbConfiguration;

        private Label lbBase;
        private Button btnSetting;
        private TabPage tbAI;
        private Panel panel2;

        private PictureBox picDT;
        private PictureBox picDTF;
        private PictureBox picT;
        private PictureBox picTF;

        /// <summary>
        /// The alarm indicators are PictureBox fields even though their names begin with the lb
        /// prefix used for the Label fields.
        /// </summary>
        private PictureBox lbHAlarmDewF;
        private PictureBox lbHAlarmDewC;
        private PictureBox lbHAlarmTempF;
        private PictureBox lbHAlarmTempC;
        private PictureBox lbHAlarmHumid;
        private PictureBox lbLAlarmHumid;
        private PictureBox lbLAlarmTempF;
        private PictureBox lbLAlarmDewF;
        private PictureBox lbLAlarmTempC;
        private PictureBox lbLAlarmDewC;
        private Label label8;
        private Button btnLClearHumid;
        private TextBox txtAIDewF;
        private Label label7;
        private TextBox txtAITempF;
        private Button btnHClearHumid;
        private Button btnLClearDewC;
        private Button btnLClearDewF;
        private Button btnHClearDewF;
        private Button btnHClearDewC;
        private Button btnLClearTempF;
        private Button btnHClearTempF;
        private Label label11;
        private Panel panel3;
        private Label label1;
        private RadioButton rdo01th;
        private RadioButton rdo1th;

        private Button btnHumidityUp;
        private Button btnHumidityDown;
        private TextBox txtHumidityOffset;
        private Button btnTemperatureUp;
        private Button btnTemperatureDown;
        private TextBox txtTemperatureOffset;

        private Label lbHumidity;
        private Button btnLClearTempC;
        private Label lbDew;
        private TextBox txtAIDewC;
        private TextBox txtAIHumid;
        private TextBox txtAITempC;
        private Button btnHClearTempC;
        private Panel panel1;
        private Button btnHCHO_Up_Offset;
        private Button btnTVOC_Up_Offset;
        private Button btnHCHO_Down_Offset;
        private Button btnTVOC_Down_Offset;
        private TextBox txtHCHOOffset;
        private TextBox txtTVOCOffset;

        private PictureBox pictureBox2;
        private PictureBox pictureBox1;   
        private PictureBox picPM;
        
        /// <summary>
        /// One high-alarm picture box per particle-count channel, matching the six channel trios
        /// declared earlier.
        /// </summary>
        private PictureBox lbHAlarmCnt5;
        private PictureBox lbHAlarmCnt0;
        private PictureBox lbHAlarmCnt2;
        private PictureBox lbHAlarmCnt4;
        private PictureBox lbHAlarmCnt1;
        private PictureBox lbHAlarmCnt3;

        private PictureBox lbHAlarmCO;
        private PictureBox lbHAlarmPM25;
        private PictureBox lbHAlarmPM10;
        private PictureBox lbHAlarmCO2;
        private PictureBox lbHAlarmPM1;

        private Button btnHClearCnt5;
        private Button btnHClearCnt4;
        private Button btnHClearCnt3;
        private Button btnHClearCnt2;
        private Button btnHClearCnt1;
        private Button btnHClearCnt0;
        private Button btnHClearPM10;
        private Button btnHClearPM1;

        private Label lbPMCnt5;
        private TextBox txtpCnt5;
        private Label lbPMCnt4;
        private TextBox txtpCnt4;
        private Label lbPMCnt3;
        private TextBox txtpCnt3;
        private Label lbPMCnt2;
        private TextBox txtpCnt2;
        private Label lbPMCnt1;
        private TextBox txtpCnt1;
        private Label lbPMCnt0;
        private TextBox txtpCnt0;

        private Label lbPM10;
        private TextBox txtAIPM10;
        private Label lbPM1;
        private TextBox txtAIPM1;
        private Label lbHAlm;
        private Label lbLAlm;

        private Panel panel4;
        private Button btnPM10_Up_Offset;
        private Button btnPM10_Down_Offset;
        private TextBox txtPM10Offset;
        private Button btnPM1_Up_Offset;
        private Button btnPM1_Down_Offset;
        private TextBox txtPM1Offset;
        private Label lbDegree;
        private Button btnPM_Up_Offset;
        private Button btnPM_Down_Offset;
        private TextBox txtPMOffset;
        private Button btnCO_Up_Offset;
        private Button btnCO2_Up_Offset;
        private Button btnCO_Down_Offset;
        private Button btnCO2_Down_Offset;
        private TextBox txtCOOffset;
        private TextBox txtCO2Offset;

        private RadioButton rdo1;
        private RadioButton rdo10;
        private Button btnHClearCO;
        private Button btnHClearCO2;
        private Label lbCO;
        private TextBox txtAICO;
        private Label lbCO2;
        private TextBox txtAICO2;
        private Label lbPM25;
        private TextBox txtAIPM25;
        private Button btnHClearPM;

        private Panel panelDO;
        private CheckBox cKDO3;
        private CheckBox cKDO2;
        private CheckBox cKDO1;
        private CheckBox cKDO0;
        private RadioButton rdo_SA;
        private RadioButton rdo_PO;
        private RadioButton rdo_DO;
        private Button btnSafeValue;
        private Button btnPowerOn;

        private ListBox lstAbout;
        private Button button1;
        private Button btnExit;

        private CheckBox ckHPM10;
        private Label lbPM10Alarm;
        private ComboBox cboModePM10;
        private TextBox txtHLimitPM10;
        private CheckBox ckHPM1;
        private Label lbPM1Alarm;
        private ComboBox cboModePM1;
        private TextBox txtHLimitPM1;

        private ComboBox cboBuzzerMode;
        private Label lbTimeSec;
        private TextBox txtBuzzerTime;

        private Label label4;
        private CheckBox ckHTemF;
        private Label label10;
        private ComboBox cboModeTempF;

        private CheckBox ckHDewF;
        private Label label9;
        private ComboBox cboModeDewF;

        private CheckBox ckHCO;
        private Label lbCOppm;
        private ComboBox cboModeCO;
        private TextBox txtHLimitCO;

        private ComboBox cboBuzzer;
        private CheckBox ckHDewC;      
        private CheckBox ckHTemC;
        private CheckBox ckHHum;
        private CheckBox ckHCO2;
        private CheckBox ckHPM25;
        private Label label3;
        private Label lbCO2ppm;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label lbPM25Alarm;
        private TextBox txtLLimitHumid;
        /// <summary>
        /// One of the two timer fields on the form; the other, tmrRefresh, is declared further
        /// down.
        /// </summary>
        private Timer timer1;
        private Label lbAlmBuzzer;
        private CheckBox ckBaseLine;
        private ComboBox cboModeDewC;     
        private ComboBox cboModeCO2;
        private TextBox txtHLimitCO2;
        private ComboBox cboModeHumid;
        private TextBox txtHLimitHumid;
        private ComboBox cboModeTempC;
        private ComboBox cboModePM25;
        private TextBox txtHLimitPM25;
        private Button btnSetAlarm;

        private Label lbLowLimit;
        private Label lbAlarmMode;
        private Label lbHighLimit;

        /// <summary>
        /// StatusBar is the older Windows Forms status control, not the newer StatusStrip.
        /// </summary>
        private StatusBar statusBar;
        private Label lbSec;

        private Timer tmrRefresh;
        private PictureBox lbHAlarmHCHO;
        private PictureBox lbHAlarmTVOC;
        private Button btnHClearHCHO;
        private Button btnHClearTVOC;
        private Label lbHCHO;
        private TextBox txtAIHCHO;
        private Label lbTVOC;
        private TextBox txtAITVOC;
        private CheckBox ckHHCHO;
        private Label lbHCHOppb;
        private ComboBox cboModeHCHO;
        private TextBox txtHLimitHCHO;
        private CheckBox ckHTVOC;
        private Label lbTVOCppb;
        private ComboBox cboModeTVOC;
        private TextBox txtHLimitTVOC;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private Label lbDO3;
        private Label lbDO2;
        private Label lbDO1;
        private Label lbDO0;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer path, where other managed
            // objects may already be finalized, so the container is touched only when disposing is
            // true and it actually exists.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes each component that was added to it.
                components.Dispose();
            }
            // Runs in both the disposing and finalizer cases, and after the container cleanup, so
            // the Form base class can release its window handle and its own resources; skipping it
            // would leave those resources held.
            base.Dispose(disposing);
        }
    }
}
