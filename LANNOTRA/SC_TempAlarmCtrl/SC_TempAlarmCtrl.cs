/*
 * Reads three settings from a device through AIProtocol calls on a CIO connection (temperature
 * alarm limit, +/- temperature threshold and relay delay protection time), shows them in text
 * boxes and writes them back when Set is clicked. The constructor builds the controls, runs the
 * three reads and then loads the UI text through ComponentUICtrl. Each read updates its box only
 * when the protocol call returns error code 0. After a failed read, the box keeps its old text,
 * which is empty at startup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LANNOTRA
{
  public class SC_TempAlarmCtrl : System.Windows.Forms.UserControl
  {
    public string assemName = string.Empty;
    public string assemVer = string.Empty;
    public string protoVer = string.Empty;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.Button btnTempAlarm;

    private CIO gIO;
    private System.Windows.Forms.Label lbTAlarm;
    private System.Windows.Forms.TextBox txtAlarmLimit;
    private System.Windows.Forms.TextBox txtAlarmRange;
    private System.Windows.Forms.Label lbThreshold;
    private System.Windows.Forms.TextBox txtDelayTime;
    private System.Windows.Forms.Label lbRelayProtect;
    private System.Windows.Forms.Label lbLimitRange;
    private System.Windows.Forms.Label lbThresholdRange;
    private System.Windows.Forms.Label lbDelayRange;

    private bool OffLineFlag;   //offline/online state
    private System.Drawing.Color offColor;
    private System.Drawing.Color onColor;
    private System.Drawing.Color offForeColor;
    private System.Drawing.Color onForeColor;
    private bool activated = false;
    private ComponentUICtrl uiCtrl;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnTempAlarm = new System.Windows.Forms.Button();
      this.lbTAlarm = new System.Windows.Forms.Label();
      this.txtAlarmLimit = new System.Windows.Forms.TextBox();
      this.txtAlarmRange = new System.Windows.Forms.TextBox();
      this.lbThreshold = new System.Windows.Forms.Label();
      this.txtDelayTime = new System.Windows.Forms.TextBox();
      this.lbRelayProtect = new System.Windows.Forms.Label();
      this.lbLimitRange = new System.Windows.Forms.Label();
      this.lbThresholdRange = new System.Windows.Forms.Label();
      this.lbDelayRange = new System.Windows.Forms.Label();
      this.SuspendLayout();

      // btnTempAlarm
      this.btnTempAlarm.Font = new System.Drawing.Font("Tahoma", 12F);
      this.btnTempAlarm.Location = new System.Drawing.Point(505, 52);
      this.btnTempAlarm.Name = "btnTempAlarm";
      this.btnTempAlarm.Size = new System.Drawing.Size(87, 27);
      this.btnTempAlarm.TabIndex = 0;
      this.btnTempAlarm.Text = "Set";
      this.btnTempAlarm.Click += new System.EventHandler(this.btnTempAlarm_Click);

      // lbTAlarm
      this.lbTAlarm.Location = new System.Drawing.Point(13, 6);
      this.lbTAlarm.Name = "lbTAlarm";
      this.lbTAlarm.Size = new System.Drawing.Size(162, 17);
      this.lbTAlarm.Text = "Temperature Alarm Limit";

      // txtAlarmLimit
      this.txtAlarmLimit.Location = new System.Drawing.Point(216, 4);
      this.txtAlarmLimit.Name = "txtAlarmLimit";
      this.txtAlarmLimit.Size = new System.Drawing.Size(103, 23);
      this.txtAlarmLimit.TabIndex = 2;

      // txtAlarmRange
      this.txtAlarmRange.Location = new System.Drawing.Point(216, 33);
      this.txtAlarmRange.Name = "txtAlarmRange";
      this.txtAlarmRange.Size = new System.Drawing.Size(103, 23);
      this.txtAlarmRange.TabIndex = 4;

      // lbThreshold
      this.lbThreshold.Location = new System.Drawing.Point(13, 35);
      this.lbThreshold.Name = "lbThreshold";
      this.lbThreshold.Size = new System.Drawing.Size(175, 17);
      this.lbThreshold.Text = "+/- Temperature Threshold";

      // txtDelayTime
      this.txtDelayTime.Location = new System.Drawing.Point(216, 62);
      this.txtDelayTime.Name = "txtDelayTime";
      this.txtDelayTime.Size = new System.Drawing.Size(103, 23);
      this.txtDelayTime.TabIndex = 7;

      // lbRelayProtect
      this.lbRelayProtect.Location = new System.Drawing.Point(13, 62);
      this.lbRelayProtect.Name = "lbRelayProtect";
      this.lbRelayProtect.Size = new System.Drawing.Size(175, 17);
      this.lbRelayProtect.Text = "Relay Delay Protection Time";

      // lbLimitRange
      this.lbLimitRange.Location = new System.Drawing.Point(360, 4);
      this.lbLimitRange.Name = "lbLimitRange";
      this.lbLimitRange.Size = new System.Drawing.Size(156, 23);
      this.lbLimitRange.Text = "-40 ~ 80 Degree C";

      // lbThresholdRange
      this.lbThresholdRange.Location = new System.Drawing.Point(360, 32);
      this.lbThresholdRange.Name = "lbThresholdRange";
      this.lbThresholdRange.Size = new System.Drawing.Size(139, 23);
      this.lbThresholdRange.Text = "0 ~ 60  Degree C";

      // lbDelayRange
      this.lbDelayRange.Location = new System.Drawing.Point(360, 62);
      this.lbDelayRange.Name = "lbDelayRange";
      this.lbDelayRange.Size = new System.Drawing.Size(112, 23);
      this.lbDelayRange.Text = "10 ~ 120 Sec";

      // SC_TempAlarmCtrl
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.lbDelayRange);
      this.Controls.Add(this.lbThresholdRange);
      this.Controls.Add(this.lbLimitRange);
      this.Controls.Add(this.txtDelayTime);
      this.Controls.Add(this.lbRelayProtect);
      this.Controls.Add(this.txtAlarmRange);
      this.Controls.Add(this.lbThreshold);
      this.Controls.Add(this.txtAlarmLimit);
      this.Controls.Add(this.lbTAlarm);
      this.Controls.Add(this.btnTempAlarm);
      this.Name = "SC_TempAlarmCtrl";
      this.Size = new System.Drawing.Size(647, 90);
      this.ResumeLayout(false);

    }
    #endregion

    public SC_TempAlarmCtrl(CIO io, bool ifOffline)
    {
      //assembly info
      System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
      System.Reflection.AssemblyName myAssemblyName = myAssembly.GetName();
      assemName = myAssemblyName.Name;
      assemVer = myAssemblyName.Version.ToString();

      gIO = io;
      // The connection must be stored before the reads below, because every protocol call takes
      // gIO. Those reads must also follow InitializeComponent, since they write into the text
      // boxes it creates.
      OffLineFlag = ifOffline;

      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      //获取当前参数设置
      GetTemperatureAlarmLimit();
      GetTemperatureRange();
      GetDelayProtectTime();

      uiCtrl = new ComponentUICtrl(gIO, this);
      uiCtrl.GetUIText();
      // When LangSaved is false, an English language file is saved from gIO.uiName and gIO.uiValue
      // before the text is loaded onto the controls.
      if (!gIO.LangSaved)
      {
        Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
      }//保存多语言配置文件       
      uiCtrl.LoadUIText();
    }

    //03:Get Temperature  Alarm Limit
    private void GetTemperatureAlarmLimit()
    {
      float Temperature = 0;
      CmdDebug cmdDebug = new CmdDebug("GetTemperatureAlarmLimit");
      // The same argument 1 is passed to the matching setter in btnTempAlarm_Click.
      short errorCode = AIProtocol.Get_SC_TemperatureAlarmLimit(gIO, ref  cmdDebug, 1, ref  Temperature);
      if (errorCode == 0)
      {
        // The value is shown with one decimal place in the current culture, for example 25.26
        // becomes "25.3". float.TryParse in the click handler uses the same culture, so the text
        // parses back.
        txtAlarmLimit.Text = String.Format("{0:0.0}", Temperature);
      }
    }

    //05:Get Temperature +/- Range
    private void GetTemperatureRange()
    {
      float Temperature = 0;
      CmdDebug cmdDebug = new CmdDebug("GetTemperatureRange");
      short errorCode = AIProtocol.Get_SC_TemperatureAlarmRange(gIO, ref  cmdDebug, ref  Temperature);
      if (errorCode == 0)
      {
        txtAlarmRange.Text = String.Format("{0:0.0}", Temperature);
      }
    }

    //0B: Get DelayProtect Time setting
    private void GetDelayProtectTime()
    {
      Int16 time = 0;
      CmdDebug cmdDebug = new CmdDebug("GetDelayProtectTime");
      short errorCode = AIProtocol.Get_SC_Relay_DelayProtect(gIO, ref  cmdDebug, ref  time);
      if (errorCode == 0)
      {
        // The delay is shown as a plain integer, so Int16.TryParse accepts it unchanged.
        txtDelayTime.Text = time.ToString();
      }
    }

    /// <summary>
    /// Writes run in a fixed order: limit, threshold, delay. All three boxes are parsed first; if
    /// any is empty, not a number, or (for the delay) outside -32768..32767, nothing is written.
    /// </summary>
    private void btnTempAlarm_Click(object sender, System.EventArgs e)
    {
      //(18)Set Temperature value for Alarm limit
      float Limit, Range;
      Int16 time;
      // The ranges printed on the labels are not checked here. Any value that parses is sent as
      // entered.
      if (!float.TryParse(txtAlarmLimit.Text, out Limit) ||
          !float.TryParse(txtAlarmRange.Text, out Range) ||
          !Int16.TryParse(txtDelayTime.Text, out time))
      {
        return;
      }
      CmdDebug cmdDebug = new CmdDebug("SetTemperatureAlarmLimit");
      short errorCode = AIProtocol.Set_SC_TemperatureAlarmLimit(gIO, ref  cmdDebug, 1, Limit);
      // On success the box is refreshed from the device with the getter's formatting. On failure
      // it keeps the typed text, and the next two writes still go ahead.
      if (errorCode == 0) GetTemperatureAlarmLimit();

      //(19)AlarmLimit Range
      cmdDebug = new CmdDebug("GetTemperatureRange");
      errorCode = AIProtocol.Set_SC_TemperatureAlarmRange(gIO, ref  cmdDebug, Range);
      if (errorCode == 0) GetTemperatureRange();

      //(20)Set Delay Protect Time
      cmdDebug = new CmdDebug("GetDelayProtectTime");
      errorCode = AIProtocol.Set_SC_Relay_DelayProtect(gIO, ref  cmdDebug, time);
      if (errorCode == 0) GetDelayProtectTime();
    }
  }
}
