/*
 * Declares the widgets and helper-object fields of one Windows Forms window, and releases its
 * component container when the window is disposed. The fields repeat one pattern for each measured
 * quantity. The live side has a reading text box, alarm-indicator picture boxes with matching
 * clear buttons, and up/down buttons around an offset text box. The alarm side has an enable check
 * box, a mode combo box and limit text boxes. Temperature and dew limits are kept in separate
 * Fahrenheit and Celsius boxes, and the PM count channels 0 to 5 repeat one layout six times.
 * Dispose releases the component container before the base form, and only on the managed path.
 */
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
    public partial class frmCL229 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each temperature and dew limit has one box per unit, F and C, so there are four boxes
        /// per quantity. Nothing declared here keeps the F and C values in step, so code that reads
        /// one unit will not see an edit made in the other.
        /// </summary>
        private System.Windows.Forms.TextBox txtHLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitDewF;
        private System.Windows.Forms.TextBox txtLLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitTempF;
        private System.Windows.Forms.TextBox txtHLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitDewC;
        private System.Windows.Forms.TextBox txtLLimitTempC;
        private System.Windows.Forms.TextBox txtHLimitTempC;
        /// <summary>
        /// Six labels indexed 0 to 5, one per PM count channel. The numeric suffix matches the
        /// check box, combo box and limit box of the same channel declared just below, so loops or
        /// copy-paste edits must keep the indices aligned.
        /// </summary>
        private System.Windows.Forms.Label lbPMAlarmCnt5;
        private System.Windows.Forms.Label lbPMAlarmCnt4;
        private System.Windows.Forms.Label lbPMAlarmCnt3;
        private System.Windows.Forms.Label lbPMAlarmCnt2;
        private System.Windows.Forms.Label lbPMAlarmCnt1;
        private System.Windows.Forms.Label lbPMAlarmCnt0;
        /// <summary>
        /// Every channel n from 0 to 5 gets the triple ckHPMCntn, cboModePMCntn and
        /// txtHLimitPMCntn. Only a high-limit box exists for these channels; none of them has a
        /// low-limit counterpart.
        /// </summary>
        private System.Windows.Forms.CheckBox ckHPMCnt5;
        private System.Windows.Forms.ComboBox cboModePMCnt5;
        private System.Windows.Forms.TextBox txtHLimitPMCnt5;
        private System.Windows.Forms.CheckBox ckHPMCnt4;
        private System.Windows.Forms.ComboBox cboModePMCnt4;
        private System.Windows.Forms.TextBox txtHLimitPMCnt4;
        private System.Windows.Forms.CheckBox ckHPMCnt3;
        private System.Windows.Forms.ComboBox cboModePMCnt3;
        private System.Windows.Forms.TextBox txtHLimitPMCnt3;
        private System.Windows.Forms.CheckBox ckHPMCnt2;
        private System.Windows.Forms.ComboBox cboModePMCnt2;
        private System.Windows.Forms.TextBox txtHLimitPMCnt2;
        private System.Windows.Forms.CheckBox ckHPMCnt1;
        private System.Windows.Forms.ComboBox cboModePMCnt1;
        private System.Windows.Forms.TextBox txtHLimitPMCnt1;
        private System.Windows.Forms.CheckBox ckHPMCnt0;
        private System.Windows.Forms.ComboBox cboModePMCnt0;
        private System.Windows.Forms.TextBox txtHLimitPMCnt0;
        /// <summary>
        /// The tab control and the tab page fields that follow group the widgets by page. Adding a
        /// page means declaring a TabPage field of the same type as tbConfiguration or tbAI.
        /// </summary>
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.PictureBox picTF;
        /// <summary>
        /// Despite the lb prefix, these ten alarm indicators are PictureBox controls, not Label
        /// controls. Code that updates them must use PictureBox members such as Image or BackColor,
        /// not label text.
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
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Each alarm indicator pairs with a clear button of the same suffix: btnHClear for a high
        /// alarm and btnLClear for a low alarm. For example, lbHAlarmDewF pairs with btnHClearDewF.
        /// </summary>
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
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// rdo01th and rdo1th form one radio pair. They are separate from the rdo1 and rdo10 pair
        /// declared further down, so the two pairs hold independent choices.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo01th;
        private System.Windows.Forms.RadioButton rdo1th;
        /// <summary>
        /// Humidity and temperature offsets each use an Up button, a Down button and one shared
        /// offset text box. That same three-control shape repeats for HCHO, TVOC, PM10, PM1, PM, CO
        /// and CO2 below.
        /// </summary>
        private System.Windows.Forms.Button btnHumidityUp;
        private System.Windows.Forms.Button btnHumidityDown;
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private System.Windows.Forms.Button btnTemperatureUp;
        private System.Windows.Forms.Button btnTemperatureDown;
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.Button btnLClearTempC;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.TextBox txtAIDewC;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.TextBox txtAITempC;
        private System.Windows.Forms.Button btnHClearTempC;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnHCHO_Up_Offset;
        private System.Windows.Forms.Button btnTVOC_Up_Offset;
        private System.Windows.Forms.Button btnHCHO_Down_Offset;
        private System.Windows.Forms.Button btnTVOC_Down_Offset;
        private System.Windows.Forms.TextBox txtHCHOOffset;
        private System.Windows.Forms.TextBox txtTVOCOffset;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox picPM;
        /// <summary>
        /// One high-alarm indicator per PM count channel, again PictureBox controls despite the lb
        /// prefix. Their suffix order in the declarations is not 0 to 5, but the suffix is what
        /// ties each one to its channel.
        /// </summary>
        private System.Windows.Forms.PictureBox lbHAlarmCnt5;
        private System.Windows.Forms.PictureBox lbHAlarmCnt0;
        private System.Windows.Forms.PictureBox lbHAlarmCnt2;
        private System.Windows.Forms.PictureBox lbHAlarmCnt4;
        private System.Windows.Forms.PictureBox lbHAlarmCnt1;
        private System.Windows.Forms.PictureBox lbHAlarmCnt3;
        private System.Windows.Forms.PictureBox lbHAlarmCO;
        private System.Windows.Forms.PictureBox lbHAlarmPM25;
        private System.Windows.Forms.PictureBox lbHAlarmPM10;
        private System.Windows.Forms.PictureBox lbHAlarmCO2;
        private System.Windows.Forms.PictureBox lbHAlarmPM1;
        /// <summary>
        /// Clear buttons for the count channels and for PM10 and PM1. Count channels and PM1/PM10
        /// have only high-alarm clear buttons; no low-alarm clear button is declared for them.
        /// </summary>
        private System.Windows.Forms.Button btnHClearCnt5;
        private System.Windows.Forms.Button btnHClearCnt4;
        private System.Windows.Forms.Button btnHClearCnt3;
        private System.Windows.Forms.Button btnHClearCnt2;
        private System.Windows.Forms.Button btnHClearCnt1;
        private System.Windows.Forms.Button btnHClearCnt0;
        private System.Windows.Forms.Button btnHClearPM10;
        private System.Windows.Forms.Button btnHClearPM1;
        /// <summary>
        /// Each PM count channel has a caption label and a reading text box sharing the suffix 0 to
        /// 5. These are distinct from the lbPMAlarmCnt labels at the top, which belong to the
        /// alarm-limit rows.
        /// </summary>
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
        private System.Windows.Forms.Label lbPM10;
        private System.Windows.Forms.TextBox txtAIPM10;
        private System.Windows.Forms.Label lbPM1;
        private System.Windows.Forms.TextBox txtAIPM1;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.Label lbLAlm;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnPM10_Up_Offset;
        private System.Windows.Forms.Button btnPM10_Down_Offset;
        private System.Windows.Forms.TextBox txtPM10Offset;
        private System.Windows.Forms.Button btnPM1_Up_Offset;
        private System.Windows.Forms.Button btnPM1_Down_Offset;
        private System.Windows.Forms.TextBox txtPM1Offset;
        private System.Windows.Forms.Label lbDegree;
        private System.Windows.Forms.Button btnPM_Up_Offset;
        private System.Windows.Forms.Button btnPM_Down_Offset;
        private System.Windows.Forms.TextBox txtPMOffset;
        private System.Windows.Forms.Button btnCO_Up_Offset;
        private System.Windows.Forms.Button btnCO2_Up_Offset;
        private System.Windows.Forms.Button btnCO_Down_Offset;
        private System.Windows.Forms.Button btnCO2_Down_Offset;
        private System.Windows.Forms.TextBox txtCOOffset;
        private System.Windows.Forms.TextBox txtCO2Offset;
        /// <summary>
        /// A second radio pair, independent of rdo01th and rdo1th.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.RadioButton rdo10;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Label lbCO;
        private System.Windows.Forms.TextBox txtAICO;
        private System.Windows.Forms.Label lbCO2;
        private System.Windows.Forms.TextBox txtAICO2;
        private System.Windows.Forms.Label lbPM25;
        private System.Windows.Forms.TextBox txtAIPM25;
        private System.Windows.Forms.Button btnHClearPM;
        private System.Windows.Forms.TabPage tbAlarm;
        /// <summary>
        /// PM10 and PM1 alarm rows follow the same check box, unit label, mode combo and high-limit
        /// box shape as the count channels.
        /// </summary>
        private System.Windows.Forms.CheckBox ckHPM10;
        private System.Windows.Forms.Label lbPM10Alarm;
        private System.Windows.Forms.ComboBox cboModePM10;
        private System.Windows.Forms.TextBox txtHLimitPM10;
        private System.Windows.Forms.CheckBox ckHPM1;
        private System.Windows.Forms.Label lbPM1Alarm;
        private System.Windows.Forms.ComboBox cboModePM1;
        private System.Windows.Forms.TextBox txtHLimitPM1;
        /// <summary>
        /// Buzzer settings consist of a mode combo box and a duration text box, with lbTimeSec as
        /// its unit caption. cboBuzzer, declared later, is a separate combo box from cboBuzzerMode.
        /// </summary>
        private System.Windows.Forms.ComboBox cboBuzzerMode;
        private System.Windows.Forms.Label lbTimeSec;
        private System.Windows.Forms.TextBox txtBuzzerTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckHTemF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cboModeTempF;
        private System.Windows.Forms.CheckBox ckHDewF;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboModeDewF;
        private System.Windows.Forms.CheckBox ckHCO;
        private System.Windows.Forms.Label lbCOppm;
        private System.Windows.Forms.ComboBox cboModeCO;
        private System.Windows.Forms.TextBox txtHLimitCO;
        private System.Windows.Forms.CheckBox ckHDewC;
        private System.Windows.Forms.CheckBox ckHTemC;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.CheckBox ckHCO2;
        private System.Windows.Forms.CheckBox ckHPM25;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbCO2ppm;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lbPM25Alarm;
        /// <summary>
        /// This is the only humidity low-limit box. Together with the four F and C low-limit boxes
        /// at the top, it makes up all five low limits declared; every other quantity has a high
        /// limit only.
        /// </summary>
        private System.Windows.Forms.TextBox txtLLimitHumid;
        private System.Windows.Forms.ComboBox cboModeDewC;
        private System.Windows.Forms.ComboBox cboModeCO2;
        private System.Windows.Forms.TextBox txtHLimitCO2;
        private System.Windows.Forms.ComboBox cboModeHumid;
        private System.Windows.Forms.TextBox txtHLimitHumid;
        private System.Windows.Forms.ComboBox cboModeTempC;
        private System.Windows.Forms.ComboBox cboModePM25;
        private System.Windows.Forms.TextBox txtHLimitPM25;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbLowLimit;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Panel panelDO;
        /// <summary>
        /// Four DO check boxes indexed 0 to 3. Their caption labels lbDO0 to lbDO3 are declared at
        /// the very end, with matching suffixes.
        /// </summary>
        private System.Windows.Forms.CheckBox cKDO3;
        private System.Windows.Forms.CheckBox cKDO2;
        private System.Windows.Forms.CheckBox cKDO1;
        private System.Windows.Forms.CheckBox cKDO0;
        /// <summary>
        /// Three radio buttons sit alongside btnSafeValue and btnPowerOn on the DO page.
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
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ComboBox cboBuzzer;
        /// <summary>
        /// Both timer1 and tmrRefresh are System.Windows.Forms.Timer. Its Tick event runs on the UI
        /// thread, so tick handlers can update these controls directly without Invoke. A long
        /// handler, however, blocks the window while it runs.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.CheckBox ckBaseLine;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.Timer tmrRefresh;
        /// <summary>
        /// The HCHO and TVOC groups, like the groups above, each have an alarm picture box, a clear
        /// button, a reading box with caption, and an alarm row of check box, unit label, mode
        /// combo box and high-limit box.
        /// </summary>
        private System.Windows.Forms.PictureBox lbHAlarmHCHO;
        private System.Windows.Forms.PictureBox lbHAlarmTVOC;
        private System.Windows.Forms.Button btnHClearHCHO;
        private System.Windows.Forms.Button btnHClearTVOC;
        private System.Windows.Forms.Label lbHCHO;
        private System.Windows.Forms.TextBox txtAIHCHO;
        private System.Windows.Forms.Label lbTVOC;
        private System.Windows.Forms.TextBox txtAITVOC;
        private System.Windows.Forms.CheckBox ckHHCHO;
        private System.Windows.Forms.Label lbHCHOppb;
        private System.Windows.Forms.ComboBox cboModeHCHO;
        private System.Windows.Forms.TextBox txtHLimitHCHO;
        private System.Windows.Forms.CheckBox ckHTVOC;
        private System.Windows.Forms.Label lbTVOCppb;
        private System.Windows.Forms.ComboBox cboModeTVOC;
        private System.Windows.Forms.TextBox txtHLimitTVOC;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label lbDO3;
        private System.Windows.Forms.Label lbDO2;
        private System.Windows.Forms.Label lbDO1;
        private System.Windows.Forms.Label lbDO0;

        // CIO class object
        public CIO gIO = new CIO();
        // ConfigCtrl class object reference
        private ConfigCtrl ioConfig;
        // WDT class object
        private WDTCtrl wdt;
        // LOG class object
        private logCtrl log;
        // wifiCtrl object
        private wifiConfig wifiCtrl;
        /// <summary>
        /// Like ioConfig, wdt, log, wifiCtrl, iniCtrl, dipSW, uiCtrl, evLog and summary, this
        /// reference has no initializer and starts as null. gIO is the only helper created with the
        /// form, because its field initializer runs before any constructor body; it is also the
        /// only public one.
        /// </summary>
        private bleCtrl ble;
        // iniComment object
        private iniComment iniCtrl;
        // dipSW object
        private dipSwCtrl dipSW;
        // GUI class object
        private FormUICtrl uiCtrl;
        // event logCtrl object
        private eventLog evLog;
        // Summary object
        private SummaryCtrl summary;
        /// <summary>
        /// The container whose contents are disposed in Dispose. It is never assigned in this file,
        /// which is why Dispose must tolerate a null value.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Windows Forms calls this with disposing true from Dispose() and false from a finalizer.
        /// Managed objects such as the component container may be touched only on the true path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form whose container was never created. Skipping it would
            // throw a NullReferenceException during disposal.
            if (disposing && (components != null))
            {
                // Disposing the container disposes every component registered in it. Components
                // never added to it are not released by this call.
                components.Dispose();
            }
            // This runs on both paths and after the container. It lets the base form release its
            // window handle and dispose its child controls, so the widget fields above are
            // released here rather than by the container.
            base.Dispose(disposing);
        }
    }
}
