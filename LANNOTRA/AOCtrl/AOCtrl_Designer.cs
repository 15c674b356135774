/*
 * Designer half of the panel: creates the fixed header labels, the three view radios with the AO
 * view checked at start, the power-on and safe Set buttons, the engineering tick and the
 * copy-to-all button, and wires their events. The three OVP labels start hidden until InitAO shows
 * them for CIS models, and InitAO moves most of these controls at run time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace LANNOTRA
{
    partial class AOCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose(true), never from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbWireStatus = new System.Windows.Forms.Label();
            this.lbReadBack = new System.Windows.Forms.Label();
            this.lbAO = new System.Windows.Forms.Label();
            this.rdoSA = new System.Windows.Forms.RadioButton();
            this.rdoPO = new System.Windows.Forms.RadioButton();
            this.rdoAO = new System.Windows.Forms.RadioButton();
            this.btnSetSafeValue = new System.Windows.Forms.Button();
            this.btnSetPowerOn = new System.Windows.Forms.Button();
            this.ckAsEngineer = new System.Windows.Forms.CheckBox();
            this.btnAsCh0 = new System.Windows.Forms.Button();
            this.lbCHType = new System.Windows.Forms.Label();
            this.lbCHSlew = new System.Windows.Forms.Label();
            this.lbUnitRange = new System.Windows.Forms.Label();
            this.lbBattery = new System.Windows.Forms.Label();
            this.lbOutVal = new System.Windows.Forms.Label();
            this.lbOVPValue = new System.Windows.Forms.Label();
            this.lbOVPAlm = new System.Windows.Forms.Label();
            this.lbOVPFunction = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbWireStatus
            // 
            this.lbWireStatus.Location = new System.Drawing.Point(283, 33);
            this.lbWireStatus.Name = "lbWireStatus";
            this.lbWireStatus.Size = new System.Drawing.Size(73, 20);
            this.lbWireStatus.Text = "Wiring";
            // 
            // lbReadBack
            // 
            this.lbReadBack.Location = new System.Drawing.Point(471, 34);
            this.lbReadBack.Name = "lbReadBack";
            this.lbReadBack.Size = new System.Drawing.Size(91, 20);
            this.lbReadBack.Text = "Readback";
            // 
            // lbAO
            // 
            this.lbAO.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lbAO.Location = new System.Drawing.Point(375, 34);
            this.lbAO.Name = "lbAO";
            this.lbAO.Size = new System.Drawing.Size(90, 20);
            this.lbAO.Text = "Power On";
            // 
            // rdoSA
            // 
            this.rdoSA.Location = new System.Drawing.Point(339, 293);
            this.rdoSA.Name = "rdoSA";
            this.rdoSA.Size = new System.Drawing.Size(165, 23);
            this.rdoSA.TabIndex = 52;
            this.rdoSA.Text = "Read Safe Value";
            // 
            // rdoPO
            // 
            this.rdoPO.Location = new System.Drawing.Point(341, 275);
            this.rdoPO.Name = "rdoPO";
            this.rdoPO.Size = new System.Drawing.Size(165, 19);
            this.rdoPO.TabIndex = 51;
            this.rdoPO.Text = "Read Power On Value";
            // 
            // rdoAO
            // 
            this.rdoAO.Checked = true;
            this.rdoAO.Location = new System.Drawing.Point(341, 254);
            this.rdoAO.Name = "rdoAO";
            this.rdoAO.Size = new System.Drawing.Size(114, 20);
            this.rdoAO.TabIndex = 50;
            this.rdoAO.Text = "Read AO";
            // 
            // btnSetSafeValue
            // 
            this.btnSetSafeValue.Location = new System.Drawing.Point(539, 219);
            this.btnSetSafeValue.Name = "btnSetSafeValue";
            this.btnSetSafeValue.Size = new System.Drawing.Size(161, 26);
            this.btnSetSafeValue.TabIndex = 49;
            this.btnSetSafeValue.Text = "Set [Safe Value]";
            this.btnSetSafeValue.Click += new System.EventHandler(this.btnSetSafeValue_Click);
            // 
            // btnSetPowerOn
            // 
            this.btnSetPowerOn.Location = new System.Drawing.Point(339, 219);
            this.btnSetPowerOn.Name = "btnSetPowerOn";
            this.btnSetPowerOn.Size = new System.Drawing.Size(186, 26);
            this.btnSetPowerOn.TabIndex = 48;
            this.btnSetPowerOn.Text = "Set [Power On Value]";
            this.btnSetPowerOn.Click += new System.EventHandler(this.btnSetPowerOn_Click);
            // 
            // ckAsEngineer
            // 
            this.ckAsEngineer.Location = new System.Drawing.Point(246, 9);
            this.ckAsEngineer.Name = "ckAsEngineer";
            this.ckAsEngineer.Size = new System.Drawing.Size(279, 21);
            this.ckAsEngineer.TabIndex = 53;
            this.ckAsEngineer.Text = "Set AO value with Engineering format";
            this.ckAsEngineer.CheckStateChanged += new System.EventHandler(this.ckAsEngineer_CheckStateChanged);
            // 
            // btnAsCh0
            // 
            this.btnAsCh0.Location = new System.Drawing.Point(5, 219);
            this.btnAsCh0.Name = "btnAsCh0";
            this.btnAsCh0.Size = new System.Drawing.Size(247, 26);
            this.btnAsCh0.TabIndex = 99;
            this.btnAsCh0.Text = "Set Channel Type Code As AO:00";
            this.btnAsCh0.Click += new System.EventHandler(this.btnAsCh0_Click);
            // 
            // lbCHType
            // 
            this.lbCHType.Location = new System.Drawing.Point(34, 34);
            this.lbCHType.Name = "lbCHType";
            this.lbCHType.Size = new System.Drawing.Size(90, 20);
            this.lbCHType.Text = "Type Code";
            // 
            // lbCHSlew
            // 
            this.lbCHSlew.Location = new System.Drawing.Point(138, 34);
            this.lbCHSlew.Name = "lbCHSlew";
            this.lbCHSlew.Size = new System.Drawing.Size(103, 20);
            this.lbCHSlew.Text = "Slew Rate";
            // 
            // lbUnitRange
            // 
            this.lbUnitRange.Location = new System.Drawing.Point(570, 34);
            this.lbUnitRange.Name = "lbUnitRange";
            this.lbUnitRange.Size = new System.Drawing.Size(70, 18);
            this.lbUnitRange.Text = "Range";
            // 
            // lbBattery
            // 
            this.lbBattery.Location = new System.Drawing.Point(708, 34);
            this.lbBattery.Name = "lbBattery";
            this.lbBattery.Size = new System.Drawing.Size(117, 18);
            this.lbBattery.Text = "Battery Backup";
            // 
            // lbOutVal
            // 
            this.lbOutVal.Location = new System.Drawing.Point(643, 34);
            this.lbOutVal.Name = "lbOutVal";
            this.lbOutVal.Size = new System.Drawing.Size(59, 18);
            this.lbOutVal.Text = "Output";
            // 
            // lbOVPValue
            // 
            this.lbOVPValue.Location = new System.Drawing.Point(940, 34);
            this.lbOVPValue.Name = "lbOVPValue";
            this.lbOVPValue.Size = new System.Drawing.Size(172, 18);
            this.lbOVPValue.Text = "Over Value (Engineering)";
            this.lbOVPValue.Visible = false;
            this.lbOVPValue.ParentChanged += new System.EventHandler(this.lbOVPValue_ParentChanged);
            // 
            // lbOVPAlm
            // 
            this.lbOVPAlm.Location = new System.Drawing.Point(831, 34);
            this.lbOVPAlm.Name = "lbOVPAlm";
            this.lbOVPAlm.Size = new System.Drawing.Size(63, 18);
            this.lbOVPAlm.Text = " Alarm";
            this.lbOVPAlm.Visible = false;
            this.lbOVPAlm.ParentChanged += new System.EventHandler(this.lbOVPAlm_ParentChanged);
            // 
            // lbOVPFunction
            // 
            this.lbOVPFunction.Location = new System.Drawing.Point(831, 9);
            this.lbOVPFunction.Name = "lbOVPFunction";
            this.lbOVPFunction.Size = new System.Drawing.Size(281, 18);
            this.lbOVPFunction.Text = "Over Value Protect Configurations";
            this.lbOVPFunction.Visible = false;
            // 
            // AOCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbOVPFunction);
            this.Controls.Add(this.lbOVPAlm);
            this.Controls.Add(this.lbOVPValue);
            this.Controls.Add(this.lbOutVal);
            this.Controls.Add(this.lbBattery);
            this.Controls.Add(this.lbUnitRange);
            this.Controls.Add(this.lbCHSlew);
            this.Controls.Add(this.lbCHType);
            this.Controls.Add(this.btnAsCh0);
            this.Controls.Add(this.ckAsEngineer);
            this.Controls.Add(this.lbWireStatus);
            this.Controls.Add(this.lbReadBack);
            this.Controls.Add(this.lbAO);
            this.Controls.Add(this.rdoSA);
            this.Controls.Add(this.rdoPO);
            this.Controls.Add(this.rdoAO);
            this.Controls.Add(this.btnSetSafeValue);
            this.Controls.Add(this.btnSetPowerOn);
            this.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Name = "AOCtrl";
            this.Size = new System.Drawing.Size(1120, 328);
            this.Click += new System.EventHandler(this.AOCtrl_Click);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Header and command controls that InitAO repositions relative to the run-time channel
        /// rows.
        /// </summary>
        private System.Windows.Forms.Label lbWireStatus;
        private System.Windows.Forms.Label lbReadBack;
        private System.Windows.Forms.Label lbAO;
        private System.Windows.Forms.RadioButton rdoSA;
        private System.Windows.Forms.RadioButton rdoPO;
        private System.Windows.Forms.RadioButton rdoAO;
        private System.Windows.Forms.Button btnSetSafeValue;
        private System.Windows.Forms.Button btnSetPowerOn;
        private System.Windows.Forms.CheckBox ckAsEngineer;
        private System.Windows.Forms.Button btnAsCh0;
        private System.Windows.Forms.Label lbCHType;
        private System.Windows.Forms.Label lbCHSlew;
        private System.Windows.Forms.Label lbUnitRange;
        private System.Windows.Forms.Label lbBattery;
        private System.Windows.Forms.Label lbOutVal;
        private Label lbOVPValue;
        private Label lbOVPAlm;
        private Label lbOVPFunction;
    }
}
