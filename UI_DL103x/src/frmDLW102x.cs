/*
 * Declares the fields of one part of the partial form frmDLW102x, and its Dispose override. Most
 * fields are Windows Forms controls that share name suffixes. For example, the TempC group has a
 * reading text box, high and low limit text boxes, a mode combo box, alarm picture boxes and clear
 * buttons. The last fields hold helper objects of the program's own types, which the form keeps
 * next to its controls. Dispose releases the components container only on an explicit dispose,
 * then always hands off to the base Form.
 */
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class frmDLW102x : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Every field here is only declared, never created or assigned, so each holds null until
		/// something assigns it. Any member access before that throws NullReferenceException.
		/// </summary>
		private System.Windows.Forms.Label label14;
		/// <summary>
		/// tabAI is a TabControl, and the TabPage fields such as tbConfiguration and tbAI are
		/// separate objects. A page appears in it only after it is added to its TabPages
		/// collection. The short TabPage name resolves through the using directive to the same
		/// System.Windows.Forms type as the fully qualified declarations.
		/// </summary>
		private System.Windows.Forms.TabControl tabAI;
		private TabPage tbConfiguration;
		private System.Windows.Forms.Label lbBase;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.TabPage tbAI;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// The lbHAlarm and lbLAlarm fields are PictureBox, not Label, in spite of the lb prefix,
		/// so they have no visible caption text. Go by the declared type when changing how they
		/// show state.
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
		/// <summary>
		/// Clear buttons come in H and L variants for each quantity suffix, matching the H and L
		/// alarm picture boxes. Only the shared suffix links a clear button to its picture box.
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
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// rdo01th/rdo1th and, later, rdo1/rdo10 are RadioButton pairs. Windows Forms unchecks the
		/// others automatically only among radio buttons with the same parent container, so moving
		/// one to another panel breaks the exclusive choice.
		/// </summary>
		private System.Windows.Forms.RadioButton rdo01th;
		private System.Windows.Forms.RadioButton rdo1th;
		/// <summary>
		/// Each offset text box goes with an Up and a Down button, as txtHumidityOffset goes with
		/// btnHumidityUp and btnHumidityDown. Only the names link them.
		/// </summary>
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
		/// <summary>
		/// ATM and CO each have an lbHAlarm picture box. ATM also gets lbLAlarmATM further down; CO
		/// has no low counterpart.
		/// </summary>
		private System.Windows.Forms.PictureBox lbHAlarmATM;
		private System.Windows.Forms.PictureBox lbHAlarmCO;
		private System.Windows.Forms.Label lbHAlm;
		private System.Windows.Forms.Label lbLAlm;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label lbDegree;
		private System.Windows.Forms.Button btnATM_Up_Offset;
		private System.Windows.Forms.Button btnCO_Up_Offset;
		private System.Windows.Forms.Button btnATM_Down_Offset;
		private System.Windows.Forms.Button btnCO_Down_Offset;
		private System.Windows.Forms.TextBox txtATMOffset;
		private System.Windows.Forms.TextBox txtCOOffset;
		private System.Windows.Forms.RadioButton rdo1;
		private System.Windows.Forms.RadioButton rdo10;
		private System.Windows.Forms.Button btnHClearATM;
		private System.Windows.Forms.Button btnHClearCO;
		private System.Windows.Forms.Label lbATM;
		private System.Windows.Forms.TextBox txtAIATM;
		private System.Windows.Forms.Label lbCO;
		private System.Windows.Forms.TextBox txtAIRain;
		private TabPage tbAlarm;
		/// <summary>
		/// Limit text boxes hold text, not numbers, so code that reads a limit must parse Text and
		/// handle empty or non-numeric input. CO, CO2 and WindSp have only an HLimit box, while
		/// WindDir, ATM, Lux and Alti have both HLimit and LLimit.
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
		/// SelectedIndex of a ComboBox is -1 while nothing is selected, so code that maps a mode
		/// choice to a value must handle that case. The Lux and Alti mode boxes are named cboLux
		/// and cboAlti, without the cboMode prefix.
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
		private System.Windows.Forms.Label lbCOAlm;
		private System.Windows.Forms.ComboBox cboModeCO;
		private System.Windows.Forms.TextBox txtHLimitCO;
		private System.Windows.Forms.Button btnSetAlarm;
		private System.Windows.Forms.Label lbLowLimit;
		private System.Windows.Forms.Label lbAlarmMode;
		private System.Windows.Forms.Label lbHighLimit;
		private TabPage tbDO;
		private System.Windows.Forms.Panel panelDO;
		/// <summary>
		/// rdo_SA, rdo_PO and rdo_DO act as one exclusive three-way choice only while they share a
		/// parent container.
		/// </summary>
		private System.Windows.Forms.RadioButton rdo_SA;
		private System.Windows.Forms.RadioButton rdo_PO;
		private System.Windows.Forms.RadioButton rdo_DO;
		private System.Windows.Forms.Button btnSafeValue;
		private System.Windows.Forms.Button btnPowerOn;
		private TabPage tbWDT;
		private TabPage tbLogger;
		private TabPage tbEvent;
		private TabPage tbSummary;
		private TabPage tbAbout;
		/// <summary>
		/// A ListBox shows its Items collection, one entry per line, and stays blank until items
		/// are added.
		/// </summary>
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.Label lbAlmBuzzer;
		private System.Windows.Forms.Label lbSec;
		private System.Windows.Forms.Button btnExit;
		/// <summary>
		/// StatusBar is the older Windows Forms status control, separate from StatusStrip. Code
		/// shows messages through its Text or its Panels collection.
		/// </summary>
		private System.Windows.Forms.StatusBar statusBar;
		/// <summary>
		/// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handlers can update
		/// controls directly, but a slow handler freezes the form. It does nothing until Enabled is
		/// set to true or Start is called.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbCO2Alm;
		private System.Windows.Forms.ComboBox cboModeCO2;
		private System.Windows.Forms.TextBox txtHLimitCO2;
		private System.Windows.Forms.Label lbWindSpAlm;
		private System.Windows.Forms.ComboBox cboModeWindSp;
		private System.Windows.Forms.TextBox txtHLimitWindSp;
		private System.Windows.Forms.Label lbWindDirAlm;
		private System.Windows.Forms.ComboBox cboModeWindDir;
		private System.Windows.Forms.TextBox txtHLimitWindDir;
		private System.Windows.Forms.PictureBox lbHAlarmCO2;
		private System.Windows.Forms.Button btnHClearCO2;
		private System.Windows.Forms.Label lbCO2;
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
		private System.Windows.Forms.Button btnWindDirDown;
		private System.Windows.Forms.Button btnWindSpDown;
		private System.Windows.Forms.Button btnCO2Down;
		private System.Windows.Forms.TextBox txtWindDirOffset;
		private System.Windows.Forms.TextBox txtCO2Offset;
		private System.Windows.Forms.TextBox txtWindSpOffset;
		private TabPage tbBaseline;
		private System.Windows.Forms.Panel panelSys;
		private System.Windows.Forms.Label lbLCD;
		/// <summary>
		/// CheckBox Checked is a plain bool. CheckState adds an Indeterminate value only when
		/// ThreeState is enabled.
		/// </summary>
		private System.Windows.Forms.CheckBox ckBaseLine;
		private System.Windows.Forms.Label lbBackLigh;
		private System.Windows.Forms.TextBox txtBackLight;
		/// <summary>
		/// TrackBar Value must stay between Minimum and Maximum, or the setter throws
		/// ArgumentOutOfRangeException. Copying a number from txtBackLight into trkBackLight
		/// therefore needs a range check first.
		/// </summary>
		private System.Windows.Forms.TrackBar trkBackLight;
		private System.Windows.Forms.Button btnEdit;
		/// <summary>
		/// The four DO check boxes follow a 0 to 3 numbering, and each pairs by index with the
		/// label of the same number.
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
		private System.Windows.Forms.TextBox txtSeaLevelPressure;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button btnPM1_Up_Offset;
		/// <summary>
		/// The six Cnt picture boxes and clear buttons, numbered 0 to 5, match txtpCnt0 to txtpCnt5
		/// and the PMCnt limit and mode fields by their trailing digit.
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
		/// btnCO2Up and gIO are public, unlike the other fields, so code outside the form can reach
		/// them directly. Changing their access level affects those callers.
		/// </summary>
		public Button btnCO2Up;
		/// <summary>
		/// tmrRefresh is a second UI timer, separate from timer1, with its own Interval and Tick
		/// handlers. Both raise Tick on the same UI thread, so their handlers never run at the same
		/// time.
		/// </summary>
		private System.Windows.Forms.Timer tmrRefresh;
		public CIO gIO;
		/// <summary>
		/// These helper references have no initializers, so each stays null until assigned. Dispose
		/// below does not release any of them.
		/// </summary>
		private ConfigCtrl ioConfig;
		private WDTCtrl wdt;
		private logCtrl log;
		private wifiConfig wifiCtrl;
		private bleCtrl ble;
		private iniComment iniCtrl;
		private dipSwCtrl dipSW;
		private FormUICtrl uiCtrl;
		private eventLog evLog;
		private SummaryCtrl summary;
		#endregion
		/// <summary>
		/// Overrides Form.Dispose(bool). disposing is true on an explicit Dispose call and false on
		/// the finalizer path, where managed objects must not be touched.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup happens only when disposing is true. On the finalizer path,
			// components may already have been finalized.
			if( disposing )
			{
				// The null check stops disposal from throwing when components was never assigned.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// base.Dispose runs whether or not disposing is true, so the base Form gets its own
			// cleanup on both paths. Leaving it out would skip the Form's own release of its
			// resources.
			base.Dispose( disposing );
		}
	}
}
