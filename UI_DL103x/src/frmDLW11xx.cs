/*
 * Declares the fields of a Windows Forms form class and overrides Dispose to release its component
 * container. Most fields are controls: tab pages, text boxes, combo boxes, buttons, radio buttons,
 * check boxes, picture boxes, a trackbar, a status bar and two timers. Their names group them by
 * measured quantity (temperature, dew point, humidity, pressure, rain, wind, light, altitude) and
 * by role (reading, offset, alarm limit, alarm mode, alarm clear). The remaining fields hold
 * references to helper control objects, and the only public one is gIO. On an explicit dispose,
 * Dispose releases the container and then hands off to the base Form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Resources;
using Ini;

namespace LANNOTRA
{
    public partial class frmDLW11xx : System.Windows.Forms.Form
    {
        private Label label14;
        /// <summary>
        /// Despite its name, tabAI is the TabControl, while tbAI further down is one of the TabPage
        /// fields.
        /// </summary>
        private TabControl tabAI;
        private TabPage tbConfiguration;
        private Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private TabPage tbAI;
        private Panel panel2;
        /// <summary>
        /// These lbHAlarm and lbLAlarm fields are PictureBox controls, not labels. Each quantity
        /// and unit has one high and one low member, so adding a quantity means adding both.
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
        private Label label1;
        /// <summary>
        /// The btnHClear and btnLClear buttons follow the same high and low pairing per quantity as
        /// the alarm pictures above. Some quantities have only one of the pair.
        /// </summary>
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
        private Label label2;
        /// <summary>
        /// Two radio buttons form one choice (rdo01th or rdo1th), so a selection change has to be
        /// read from both. rdo1 and rdo10 further down form a separate pair.
        /// </summary>
        private RadioButton rdo01th;
        private RadioButton rdo1th;
        /// <summary>
        /// Each offset TextBox comes with an Up and a Down button. The same triple pattern repeats
        /// below for pressure, rain, wind, accumulated rain, light and altitude.
        /// </summary>
        private Button btnHumidityUp;
        private Button btnHumidityDown;
        private TextBox txtHumidityOffset;
        private Button btnTemperatureUp;
        private Button btnTemperatureDown;
        private TextBox txtTemperatureOffset;
        private Label lbHumidity;
        private PictureBox picDT;
        private PictureBox picDTF;
        private Button btnLClearTempC;
        private PictureBox picT;
        private Label lbDew;
        private TextBox txtAIDewC;
        private PictureBox picTF;
        private TextBox txtAIHumid;
        private TextBox txtAITempC;
        private Button btnHClearTempC;
        private Panel panel1;
        private PictureBox lbHAlarmATM;
        private PictureBox lbHAlarmRain;
        private Label lbHAlm;
        private Label lbLAlm;
        private Panel panel4;
        private Label lbDegree;
        private Button btnATM_Up_Offset;
        private Button btnRain_Up_Offset;
        private Button btnATM_Down_Offset;
        private Button btnRain_Down_Offset;
        private TextBox txtATMOffset;
        private TextBox txtRainOffset;
        private RadioButton rdo1;
        private RadioButton rdo10;
        /// <summary>
        /// btnHClearCO and btnHClearCO2 are declared in the pressure and rain group. Their names
        /// are kept as they stand.
        /// </summary>
        private Button btnHClearCO;
        private Button btnHClearCO2;
        private Label lbATM;
        private TextBox txtAIATM;
        private Label lbRain;
        private TextBox txtAIRain;
        private TabPage tbAlarm;
        /// <summary>
        /// Each alarm-tab quantity has a high-limit TextBox and a mode ComboBox, and most also have
        /// a low-limit TextBox. Rain, accumulated rain and wind speed have only a high limit.
        /// </summary>
        private TextBox txtHLimitDewF;
        private TextBox txtLLimitDewF;
        private TextBox txtLLimitTempF;
        private TextBox txtHLimitTempF;
        private TextBox txtHLimitDewC;
        private TextBox txtLLimitDewC;
        private TextBox txtLLimitTempC;
        private TextBox txtHLimitTempC;
        private Label label10;
        private ComboBox cboModeTempF;
        private Label label9;
        private ComboBox cboModeDewF;
        private Label label13;
        private Label label15;
        private TextBox txtLLimitHumid;
        private ComboBox cboModeDewC;
        private ComboBox cboModeHumid;
        private TextBox txtHLimitHumid;
        private ComboBox cboModeTempC;
        private Label lbATMAlm;
        private ComboBox cboModeATM;
        private TextBox txtHLimitATM;
        private Label lbRainAlm;
        private ComboBox cboModeRain;
        private TextBox txtHLimitRain;
        private Button btnSetAlarm;
        private Label lbLowLimit;
        private Label lbAlarmMode;
        private Label lbHighLimit;
        private TabPage tbDO;
        private Panel panelDO;
        /// <summary>
        /// Three radio buttons (rdo_DO, rdo_PO, rdo_SA) and two buttons (power-on and safe value)
        /// share panelDO.
        /// </summary>
        private RadioButton rdo_SA;
        private RadioButton rdo_PO;
        private RadioButton rdo_DO;
        private Button btnSafeValue;
        private Button btnPowerOn;
        private TabPage tbWDT;
        private TabPage tbLogger;
        private TabPage tbEvent;
        private TabPage tbSummary;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private Label lbAlmBuzzer;
        private Label lbSec;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// StatusBar is the older Windows Forms status-bar type, which is distinct from
        /// StatusStrip.
        /// </summary>
        private StatusBar statusBar;
        /// <summary>
        /// timer1 and tmrRefresh are the form's two Timer fields, and no code in this class starts
        /// or stops either one.
        /// </summary>
        private Timer timer1;

        private Label lbAccuRainAlm;
        private ComboBox cboModeAccuRain;
        private TextBox txtHLimitAccuRain;
        private Label lbWindSpAlm;
        private ComboBox cboModeWindSp;
        private TextBox txtHLimitWindSp;
        private Label lbWindDirAlm;
        private ComboBox cboModeWindDir;
        private TextBox txtHLimitWindDir;
        /// <summary>
        /// Accumulated rain and wind speed have only high-alarm pictures. Wind direction also has a
        /// low one, declared further down as lbLAlarmWindDir.
        /// </summary>
        private PictureBox lbHAlarmAccuRain;
        private Button btnHClearNH3;
        private Label lbAccuRain;
        private TextBox txtAIAccuRain;
        private PictureBox lbHAlarmWindSp;
        private PictureBox lbHAlarmWindDir;
        private Button btnHClearWindSp;
        private Button btnHClearWindDir;
        private Label lbWindSp;
        private TextBox txtAIWindSp;
        private Label lbWindDir;
        private TextBox txtAIWindDir;
        private Button btnWindSpUp;
        private Button btnWindDirUp;
        private Button btnAccuRainUp;
        private Button btnWindDirDown;
        private Button btnWindSpDown;
        private Button btnAccuRainDown;
        private TextBox txtWindDirOffset;
        private TextBox txtAccuRainOffset;
        private TextBox txtWindSpOffset;
        private TabPage tbBaseline;
        /// <summary>
        /// The check boxes cKDO0 to cKDO3 each pair with a label lbDO0 to lbDO3 of the same index.
        /// trkBackLight and txtBackLight both represent the backlight value.
        /// </summary>
        private Panel panelSys;
        private Label lbLCD;
        private CheckBox ckBaseLine;
        private Label lbBackLigh;
        private TextBox txtBackLight;
        private TrackBar trkBackLight;
        private Button btnEdit;
        private CheckBox cKDO3;
        private Label lbDO3;
        private CheckBox cKDO2;
        private Label lbDO2;
        private CheckBox cKDO1;
        private Label lbDO1;
        private CheckBox cKDO0;
        private Label lbDO0;
        private PictureBox lbLAlarmWindDir;
        private Button btnLClearWindDir;
        private TextBox txtLLimitWindDir;
        private Label lbAmbient;
        private TextBox txtAIAmbient;
        private Button btnLux_Up_Offset;
        private Button btnLux_Down_Offset;
        private TextBox txtLuxOffset;
        private PictureBox lbHAlarmLux;
        private Button btnHClearLux;
        private PictureBox lbLAlarmLux;
        private Button btnLClearLux;
        /// <summary>
        /// Altitude has its own reading, offset, high and low alarm, and limit fields, laid out
        /// like the other quantities.
        /// </summary>
        private Label lbAltitude;
        private TextBox txtAIAltitude;
        private Button btnAlti_UP;
        private Button btnAlti_Down;
        private TextBox txtAltiOffset;

        private PictureBox lbHAlarmAlti;
        private Button btnHClearAlti;
        private PictureBox lbLAlarmAlti;
        private Button btnLClearAlti;
        private PictureBox lbLAlarmATM;
        private Button button3;

        private Label lbLuxAlm;
        private TextBox txtHLimitLux;
        private ComboBox cboLux;
        private TextBox txtLLimitLux;
        private Label lbAltiAlm;
        private TextBox txtHLimitAlti;
        private ComboBox cboAlti;
        private TextBox txtLLimitAlti;
        private TextBox txtLLimitATM;
        /// <summary>
        /// A sea-level pressure TextBox is paired with one button for setting the value and another
        /// whose name refers to EEP.
        /// </summary>
        private Button btnSaveSeaLevelEEP;
        private Button btnSetSeaLevelPressure;
        private TextBox txtSeaLevelPressure;
        private Label label3;

        /// <summary>
        /// These labels are named one per quantity for showing value ranges.
        /// </summary>
        private Label lbRangeWinDirect;
        private Label lbRangeWinSpeed;
        private Label lbRangeATM;
        private Label lbRangeRain;
        private Label lbRangeAltitude;
        private Label lbRangeLux;
        private Label lbRangeAccuRain;
        private Timer tmrRefresh;



         /// <summary>
        /// External I/O module control object
        /// </summary>
        public CIO      gIO;            // IO control object
        /// <summary>
        /// The helper objects below are private, unlike gIO. Their types are not Windows Forms
        /// types.
        /// </summary>
        private ConfigCtrl    ioConfig;       // Config control object
        private WDTCtrl       wdt;            // Watch-Dog control object
        private logCtrl       log;            // Logger control object
        private wifiConfig wifiCtrl;          // WiFi control object
        private bleCtrl ble;                  //BLE Wifi Control Object
        private iniComment iniCtrl;           // iniFile control object
        private dipSwCtrl dipSW;              // DipSW control object
        private FormUICtrl uiCtrl;            // FormUI control object
        //Event log control object
        private eventLog evLog;
        //Summary control Object
        private SummaryCtrl summary;          // Summary control object
        /// <summary>
        /// Dispose releases this container. It can be null if nothing was ever assigned to it,
        /// which is why Dispose checks before using it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Standard Windows Forms dispose pattern: disposing is true for an explicit Dispose call
        /// and false when called from finalization.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed objects such as the container are released only when disposing is true,
            // because during finalization they may already have been collected.
            if( disposing )
            {
                // The null check avoids a NullReferenceException when the container was never
                // created.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases, so Form still releases its window handle and child
            // controls even when disposing is false.
            base.Dispose( disposing );
        }
    }
}
