using System;
using System.Windows.Forms;

namespace LANNOTRA {
    public partial class PwmConfigForm : Form {
        private void InitializeComponentPart2()
        {
            txtRemainCnt15.Text = "10000";

            txtRemainCnt14.Location = new System.Drawing.Point(854, 413);
            txtRemainCnt14.Name = "txtRemainCnt14";
            txtRemainCnt14.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt14.TabIndex = 1122;
            txtRemainCnt14.Tag = "6";
            txtRemainCnt14.Text = "10000";

            txtRemainCnt13.Location = new System.Drawing.Point(854, 386);
            txtRemainCnt13.Name = "txtRemainCnt13";
            txtRemainCnt13.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt13.TabIndex = 1121;
            txtRemainCnt13.Tag = "5";
            txtRemainCnt13.Text = "10000";
            // 
            // txtRemainCnt12
            // 
            txtRemainCnt12.Location = new System.Drawing.Point(854, 358);
            txtRemainCnt12.Name = "txtRemainCnt12";
            txtRemainCnt12.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt12.TabIndex = 1120;
            txtRemainCnt12.Tag = "4";
            txtRemainCnt12.Text = "10000";
            // 
            // txtRemainCnt11
            // 
            txtRemainCnt11.Location = new System.Drawing.Point(854, 331);
            txtRemainCnt11.Name = "txtRemainCnt11";
            txtRemainCnt11.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt11.TabIndex = 1119;
            txtRemainCnt11.Tag = "3";
            txtRemainCnt11.Text = "10000";
            // 
            // txtRemainCnt10
            // 
            txtRemainCnt10.Location = new System.Drawing.Point(854, 304);
            txtRemainCnt10.Name = "txtRemainCnt10";
            txtRemainCnt10.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt10.TabIndex = 1118;
            txtRemainCnt10.Tag = "2";
            txtRemainCnt10.Text = "10000";
            // 
            // txtRemainCnt9
            // 
            txtRemainCnt9.Location = new System.Drawing.Point(854, 276);
            txtRemainCnt9.Name = "txtRemainCnt9";
            txtRemainCnt9.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt9.TabIndex = 1117;
            txtRemainCnt9.Tag = "1";
            txtRemainCnt9.Text = "10000";
            // 
            // txtRemainCnt8
            // 
            txtRemainCnt8.Location = new System.Drawing.Point(854, 250);
            txtRemainCnt8.Name = "txtRemainCnt8";
            txtRemainCnt8.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt8.TabIndex = 1116;
            txtRemainCnt8.Tag = "0";
            txtRemainCnt8.Text = "10000";
            // 
            // txtRemainCnt7
            // 
            txtRemainCnt7.Location = new System.Drawing.Point(854, 224);
            txtRemainCnt7.Name = "txtRemainCnt7";
            txtRemainCnt7.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt7.TabIndex = 1115;
            txtRemainCnt7.Tag = "7";
            txtRemainCnt7.Text = "10000";
            // 
            // txtRemainCnt6
            // 
            txtRemainCnt6.Location = new System.Drawing.Point(854, 196);
            txtRemainCnt6.Name = "txtRemainCnt6";
            txtRemainCnt6.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt6.TabIndex = 1114;
            txtRemainCnt6.Tag = "6";
            txtRemainCnt6.Text = "10000";
            // 
            // txtRemainCnt5
            // 
            txtRemainCnt5.Location = new System.Drawing.Point(854, 169);
            txtRemainCnt5.Name = "txtRemainCnt5";
            txtRemainCnt5.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt5.TabIndex = 1113;
            txtRemainCnt5.Tag = "5";
            txtRemainCnt5.Text = "10000";
            // 
            // txtRemainCnt4
            // 
            txtRemainCnt4.Location = new System.Drawing.Point(854, 141);
            txtRemainCnt4.Name = "txtRemainCnt4";
            txtRemainCnt4.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt4.TabIndex = 1112;
            txtRemainCnt4.Tag = "4";
            txtRemainCnt4.Text = "10000";
            // 
            // txtRemainCnt3
            // 
            txtRemainCnt3.Location = new System.Drawing.Point(854, 114);
            txtRemainCnt3.Name = "txtRemainCnt3";
            txtRemainCnt3.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt3.TabIndex = 1111;
            txtRemainCnt3.Tag = "3";
            txtRemainCnt3.Text = "10000";
            // 
            // txtRemainCnt2
            // 
            txtRemainCnt2.Location = new System.Drawing.Point(854, 87);
            txtRemainCnt2.Name = "txtRemainCnt2";
            txtRemainCnt2.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt2.TabIndex = 1110;
            txtRemainCnt2.Tag = "2";
            txtRemainCnt2.Text = "10000";
            // 
            // txtRemainCnt1
            // 
            txtRemainCnt1.Location = new System.Drawing.Point(854, 59);
            txtRemainCnt1.Name = "txtRemainCnt1";
            txtRemainCnt1.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt1.TabIndex = 1109;
            txtRemainCnt1.Tag = "1";
            txtRemainCnt1.Text = "10000";
            // 
            // txtRemainCnt0
            // 
            txtRemainCnt0.Location = new System.Drawing.Point(854, 33);
            txtRemainCnt0.Name = "txtRemainCnt0";
            txtRemainCnt0.Size = new System.Drawing.Size(56, 23);
            txtRemainCnt0.TabIndex = 1108;
            txtRemainCnt0.Tag = "0";
            txtRemainCnt0.Text = "10000";
            // 
            // label21
            // 
            label21.Location = new System.Drawing.Point(824, 10);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(154, 13);
            label21.Text = "Remained Burst Count";
            // 
            // stopSyn12
            // 
            stopSyn12.Location = new System.Drawing.Point(500, 357);
            stopSyn12.Name = "stopSyn12";
            stopSyn12.Size = new System.Drawing.Size(24, 22);
            stopSyn12.TabIndex = 785;
            stopSyn12.Tag = "12";
            // 
            // stopSyn11
            // 
            stopSyn11.Location = new System.Drawing.Point(500, 330);
            stopSyn11.Name = "stopSyn11";
            stopSyn11.Size = new System.Drawing.Size(24, 22);
            stopSyn11.TabIndex = 784;
            stopSyn11.Tag = "11";
            // 
            // stopSyn10
            // 
            stopSyn10.Location = new System.Drawing.Point(500, 303);
            stopSyn10.Name = "stopSyn10";
            stopSyn10.Size = new System.Drawing.Size(24, 22);
            stopSyn10.TabIndex = 783;
            stopSyn10.Tag = "10";
            // 
            // pwm15
            // 
            pwm15.BackColor = System.Drawing.Color.Silver;
            pwm15.Location = new System.Drawing.Point(743, 438);
            pwm15.Name = "pwm15";
            pwm15.Size = new System.Drawing.Size(30, 15);
            pwm15.Tag = "15";
            pwm15.Text = "OFF";
            // 
            // label20
            // 
            label20.Location = new System.Drawing.Point(728, 10);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(86, 18);
            label20.Text = "PWM Status";
            // 
            // pwm0
            // 
            pwm0.Location = new System.Drawing.Point(743, 35);
            pwm0.Name = "pwm0";
            pwm0.Size = new System.Drawing.Size(30, 15);
            pwm0.Tag = "0";
            pwm0.Text = "OFF";
            // 
            // stopSyn9
            // 
            stopSyn9.Location = new System.Drawing.Point(500, 275);
            stopSyn9.Name = "stopSyn9";
            stopSyn9.Size = new System.Drawing.Size(24, 22);
            stopSyn9.TabIndex = 782;
            stopSyn9.Tag = "9";
            // 
            // pwm2
            // 
            pwm2.Location = new System.Drawing.Point(743, 85);
            pwm2.Name = "pwm2";
            pwm2.Size = new System.Drawing.Size(30, 15);
            pwm2.Tag = "2";
            pwm2.Text = "OFF";
            // 
            // stopSyn8
            // 
            stopSyn8.Location = new System.Drawing.Point(500, 249);
            stopSyn8.Name = "stopSyn8";
            stopSyn8.Size = new System.Drawing.Size(24, 22);
            stopSyn8.TabIndex = 781;
            stopSyn8.Tag = "8";
            // 
            // pwm3
            // 
            pwm3.Location = new System.Drawing.Point(743, 115);
            pwm3.Name = "pwm3";
            pwm3.Size = new System.Drawing.Size(30, 15);
            pwm3.Tag = "3";
            pwm3.Text = "OFF";
            // 
            // stopSyn7
            // 
            stopSyn7.Location = new System.Drawing.Point(500, 223);
            stopSyn7.Name = "stopSyn7";
            stopSyn7.Size = new System.Drawing.Size(24, 22);
            stopSyn7.TabIndex = 780;
            stopSyn7.Tag = "7";
            // 
            // pwm4
            // 
            pwm4.Location = new System.Drawing.Point(743, 142);
            pwm4.Name = "pwm4";
            pwm4.Size = new System.Drawing.Size(30, 15);
            pwm4.Tag = "4";
            pwm4.Text = "OFF";
            // 
            // stopSyn6
            // 
            stopSyn6.Location = new System.Drawing.Point(500, 195);
            stopSyn6.Name = "stopSyn6";
            stopSyn6.Size = new System.Drawing.Size(24, 22);
            stopSyn6.TabIndex = 779;
            stopSyn6.Tag = "6";
            // 
            // pwm5
            // 
            pwm5.Location = new System.Drawing.Point(743, 170);
            pwm5.Name = "pwm5";
            pwm5.Size = new System.Drawing.Size(30, 15);
            pwm5.Tag = "5";
            pwm5.Text = "OFF";
            // 
            // stopSyn5
            // 
            stopSyn5.Location = new System.Drawing.Point(500, 168);
            stopSyn5.Name = "stopSyn5";
            stopSyn5.Size = new System.Drawing.Size(24, 22);
            stopSyn5.TabIndex = 778;
            stopSyn5.Tag = "5";
            // 
            // pwm6
            // 
            pwm6.Location = new System.Drawing.Point(743, 197);
            pwm6.Name = "pwm6";
            pwm6.Size = new System.Drawing.Size(30, 15);
            pwm6.Tag = "6";
            pwm6.Text = "OFF";
            // 
            // stopSyn4
            // 
            stopSyn4.Location = new System.Drawing.Point(500, 140);
            stopSyn4.Name = "stopSyn4";
            stopSyn4.Size = new System.Drawing.Size(24, 22);
            stopSyn4.TabIndex = 777;
            stopSyn4.Tag = "4";
            // 
            // pwm8
            // 
            pwm8.Location = new System.Drawing.Point(743, 247);
            pwm8.Name = "pwm8";
            pwm8.Size = new System.Drawing.Size(30, 15);
            pwm8.Tag = "8";
            pwm8.Text = "OFF";
            // 
            // stopSyn3
            // 
            stopSyn3.Location = new System.Drawing.Point(500, 113);
            stopSyn3.Name = "stopSyn3";
            stopSyn3.Size = new System.Drawing.Size(24, 22);
            stopSyn3.TabIndex = 776;
            stopSyn3.Tag = "3";
            // 
            // pwm1
            // 
            pwm1.Location = new System.Drawing.Point(743, 60);
            pwm1.Name = "pwm1";
            pwm1.Size = new System.Drawing.Size(30, 15);
            pwm1.Tag = "1";
            pwm1.Text = "OFF";
            // 
            // stopSyn2
            // 
            stopSyn2.Location = new System.Drawing.Point(500, 86);
            stopSyn2.Name = "stopSyn2";
            stopSyn2.Size = new System.Drawing.Size(24, 22);
            stopSyn2.TabIndex = 775;
            stopSyn2.Tag = "2";
            // 
            // pwm10
            // 
            pwm10.Location = new System.Drawing.Point(743, 301);
            pwm10.Name = "pwm10";
            pwm10.Size = new System.Drawing.Size(30, 15);
            pwm10.Tag = "10";
            pwm10.Text = "OFF";
            // 
            // stopSyn1
            // 
            stopSyn1.Location = new System.Drawing.Point(500, 58);
            stopSyn1.Name = "stopSyn1";
            stopSyn1.Size = new System.Drawing.Size(24, 22);
            stopSyn1.TabIndex = 774;
            stopSyn1.Tag = "1";
            // 
            // pwm11
            // 
            pwm11.Location = new System.Drawing.Point(743, 328);
            pwm11.Name = "pwm11";
            pwm11.Size = new System.Drawing.Size(30, 15);
            pwm11.Tag = "11";
            pwm11.Text = "OFF";
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(487, 10);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(89, 20);
            label6.Text = "Sync. Stop";
            // 
            // pwm12
            // 
            pwm12.Location = new System.Drawing.Point(743, 355);
            pwm12.Name = "pwm12";
            pwm12.Size = new System.Drawing.Size(30, 15);
            pwm12.Tag = "12";
            pwm12.Text = "OFF";
            // 
            // stopSyn0
            // 
            stopSyn0.Location = new System.Drawing.Point(500, 32);
            stopSyn0.Name = "stopSyn0";
            stopSyn0.Size = new System.Drawing.Size(24, 22);
            stopSyn0.TabIndex = 773;
            stopSyn0.Tag = "0";
            // 
            // pwm7
            // 
            pwm7.Location = new System.Drawing.Point(743, 224);
            pwm7.Name = "pwm7";
            pwm7.Size = new System.Drawing.Size(30, 15);
            pwm7.Tag = "7";
            pwm7.Text = "OFF";
            // 
            // btnPWM15
            // 
            btnPWM15.Location = new System.Drawing.Point(561, 439);
            btnPWM15.Name = "btnPWM15";
            btnPWM15.Size = new System.Drawing.Size(90, 22);
            btnPWM15.TabIndex = 732;
            btnPWM15.Tag = "15";
            btnPWM15.Text = "Apply PWM";
            btnPWM15.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // pwm13
            // 
            pwm13.Location = new System.Drawing.Point(743, 383);
            pwm13.Name = "pwm13";
            pwm13.Size = new System.Drawing.Size(30, 15);
            pwm13.Tag = "13";
            pwm13.Text = "OFF";
            // 
            // btnPWM14
            // 
            btnPWM14.Location = new System.Drawing.Point(561, 411);
            btnPWM14.Name = "btnPWM14";
            btnPWM14.Size = new System.Drawing.Size(90, 22);
            btnPWM14.TabIndex = 731;
            btnPWM14.Tag = "14";
            btnPWM14.Text = "Apply PWM";
            btnPWM14.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // pwm14
            // 
            pwm14.Location = new System.Drawing.Point(743, 410);
            pwm14.Name = "pwm14";
            pwm14.Size = new System.Drawing.Size(30, 15);
            pwm14.Tag = "14";
            pwm14.Text = "OFF";
            // 
            // pwm9
            // 
            pwm9.Location = new System.Drawing.Point(743, 273);
            pwm9.Name = "pwm9";
            pwm9.Size = new System.Drawing.Size(30, 15);
            pwm9.Tag = "9";
            pwm9.Text = "OFF";
            // 
            // btnPWM13
            // 
            btnPWM13.Location = new System.Drawing.Point(561, 384);
            btnPWM13.Name = "btnPWM13";
            btnPWM13.Size = new System.Drawing.Size(90, 22);
            btnPWM13.TabIndex = 730;
            btnPWM13.Tag = "13";
            btnPWM13.Text = "Apply PWM";
            btnPWM13.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM12
            // 
            btnPWM12.Location = new System.Drawing.Point(561, 356);
            btnPWM12.Name = "btnPWM12";
            btnPWM12.Size = new System.Drawing.Size(90, 22);
            btnPWM12.TabIndex = 729;
            btnPWM12.Tag = "12";
            btnPWM12.Text = "Apply PWM";
            btnPWM12.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM11
            // 
            btnPWM11.Location = new System.Drawing.Point(561, 329);
            btnPWM11.Name = "btnPWM11";
            btnPWM11.Size = new System.Drawing.Size(90, 22);
            btnPWM11.TabIndex = 728;
            btnPWM11.Tag = "11";
            btnPWM11.Text = "Apply PWM";
            btnPWM11.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM10
            // 
            btnPWM10.Location = new System.Drawing.Point(561, 302);
            btnPWM10.Name = "btnPWM10";
            btnPWM10.Size = new System.Drawing.Size(90, 22);
            btnPWM10.TabIndex = 727;
            btnPWM10.Tag = "10";
            btnPWM10.Text = "Apply PWM";
            btnPWM10.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM9
            // 
            btnPWM9.Location = new System.Drawing.Point(561, 274);
            btnPWM9.Name = "btnPWM9";
            btnPWM9.Size = new System.Drawing.Size(90, 22);
            btnPWM9.TabIndex = 726;
            btnPWM9.Tag = "9";
            btnPWM9.Text = "Apply PWM";
            btnPWM9.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM8
            // 
            btnPWM8.Location = new System.Drawing.Point(561, 248);
            btnPWM8.Name = "btnPWM8";
            btnPWM8.Size = new System.Drawing.Size(90, 22);
            btnPWM8.TabIndex = 725;
            btnPWM8.Tag = "8";
            btnPWM8.Text = "Apply PWM";
            btnPWM8.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // ckEnPWM15
            // 
            ckEnPWM15.Location = new System.Drawing.Point(677, 436);
            ckEnPWM15.Name = "ckEnPWM15";
            ckEnPWM15.Size = new System.Drawing.Size(24, 22);
            ckEnPWM15.TabIndex = 724;
            ckEnPWM15.Tag = "15";
            ckEnPWM15.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM14
            // 
            ckEnPWM14.Location = new System.Drawing.Point(677, 408);
            ckEnPWM14.Name = "ckEnPWM14";
            ckEnPWM14.Size = new System.Drawing.Size(24, 22);
            ckEnPWM14.TabIndex = 723;
            ckEnPWM14.Tag = "14";
            ckEnPWM14.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM13
            // 
            ckEnPWM13.Location = new System.Drawing.Point(677, 381);
            ckEnPWM13.Name = "ckEnPWM13";
            ckEnPWM13.Size = new System.Drawing.Size(24, 22);
            ckEnPWM13.TabIndex = 722;
            ckEnPWM13.Tag = "13";
            ckEnPWM13.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM12
            // 
            ckEnPWM12.Location = new System.Drawing.Point(677, 353);
            ckEnPWM12.Name = "ckEnPWM12";
            ckEnPWM12.Size = new System.Drawing.Size(24, 22);
            ckEnPWM12.TabIndex = 721;
            ckEnPWM12.Tag = "12";
            ckEnPWM12.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM11
            // 
            ckEnPWM11.Location = new System.Drawing.Point(677, 326);
            ckEnPWM11.Name = "ckEnPWM11";
            ckEnPWM11.Size = new System.Drawing.Size(24, 22);
            ckEnPWM11.TabIndex = 720;
            ckEnPWM11.Tag = "11";
            ckEnPWM11.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM10
            // 
            ckEnPWM10.Location = new System.Drawing.Point(677, 299);
            ckEnPWM10.Name = "ckEnPWM10";
            ckEnPWM10.Size = new System.Drawing.Size(24, 22);
            ckEnPWM10.TabIndex = 719;
            ckEnPWM10.Tag = "10";
            ckEnPWM10.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM9
            // 
            ckEnPWM9.Location = new System.Drawing.Point(677, 271);
            ckEnPWM9.Name = "ckEnPWM9";
            ckEnPWM9.Size = new System.Drawing.Size(24, 22);
            ckEnPWM9.TabIndex = 718;
            ckEnPWM9.Tag = "9";
            ckEnPWM9.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM8
            // 
            ckEnPWM8.Location = new System.Drawing.Point(677, 245);
            ckEnPWM8.Name = "ckEnPWM8";
            ckEnPWM8.Size = new System.Drawing.Size(24, 22);
            ckEnPWM8.TabIndex = 717;
            ckEnPWM8.Tag = "8";
            ckEnPWM8.Click += new System.EventHandler(EnablePWM);
            // 
            // txtCnt15
            // 
            txtCnt15.Location = new System.Drawing.Point(221, 441);
            txtCnt15.Name = "txtCnt15";
            txtCnt15.Size = new System.Drawing.Size(56, 23);
            txtCnt15.TabIndex = 716;
            txtCnt15.Tag = "7";
            txtCnt15.Text = "10000";
            // 
            // txtCnt14
            // 
            txtCnt14.Location = new System.Drawing.Point(221, 413);
            txtCnt14.Name = "txtCnt14";
            txtCnt14.Size = new System.Drawing.Size(56, 23);
            txtCnt14.TabIndex = 715;
            txtCnt14.Tag = "6";
            txtCnt14.Text = "10000";
            // 
            // txtCnt13
            // 
            txtCnt13.Location = new System.Drawing.Point(221, 386);
            txtCnt13.Name = "txtCnt13";
            txtCnt13.Size = new System.Drawing.Size(56, 23);
            txtCnt13.TabIndex = 714;
            txtCnt13.Tag = "5";
            txtCnt13.Text = "10000";
            // 
            // txtCnt12
            // 
            txtCnt12.Location = new System.Drawing.Point(221, 358);
            txtCnt12.Name = "txtCnt12";
            txtCnt12.Size = new System.Drawing.Size(56, 23);
            txtCnt12.TabIndex = 713;
            txtCnt12.Tag = "4";
            txtCnt12.Text = "10000";
            // 
            // txtCnt11
            // 
            txtCnt11.Location = new System.Drawing.Point(221, 331);
            txtCnt11.Name = "txtCnt11";
            txtCnt11.Size = new System.Drawing.Size(56, 23);
            txtCnt11.TabIndex = 712;
            txtCnt11.Tag = "3";
            txtCnt11.Text = "10000";
            // 
            // txtCnt10
            // 
            txtCnt10.Location = new System.Drawing.Point(221, 304);
            txtCnt10.Name = "txtCnt10";
            txtCnt10.Size = new System.Drawing.Size(56, 23);
            txtCnt10.TabIndex = 711;
            txtCnt10.Tag = "2";
            txtCnt10.Text = "10000";
            // 
            // txtCnt9
            // 
            txtCnt9.Location = new System.Drawing.Point(221, 276);
            txtCnt9.Name = "txtCnt9";
            txtCnt9.Size = new System.Drawing.Size(56, 23);
            txtCnt9.TabIndex = 710;
            txtCnt9.Tag = "1";
            txtCnt9.Text = "10000";
            // 
            // txtCnt8
            // 
            txtCnt8.Location = new System.Drawing.Point(221, 250);
            txtCnt8.Name = "txtCnt8";
            txtCnt8.Size = new System.Drawing.Size(56, 23);
            txtCnt8.TabIndex = 709;
            txtCnt8.Tag = "0";
            txtCnt8.Text = "10000";
            // 
            // ckSync15
            // 
            ckSync15.Location = new System.Drawing.Point(429, 439);
            ckSync15.Name = "ckSync15";
            ckSync15.Size = new System.Drawing.Size(24, 22);
            ckSync15.TabIndex = 708;
            ckSync15.Tag = "15";
            // 
            // ckSync14
            // 
            ckSync14.Location = new System.Drawing.Point(429, 411);
            ckSync14.Name = "ckSync14";
            ckSync14.Size = new System.Drawing.Size(24, 22);
            ckSync14.TabIndex = 707;
            ckSync14.Tag = "14";
            // 
            // ckSync13
            // 
            ckSync13.Location = new System.Drawing.Point(429, 384);
            ckSync13.Name = "ckSync13";
            ckSync13.Size = new System.Drawing.Size(24, 22);
            ckSync13.TabIndex = 706;
            ckSync13.Tag = "13";
            // 
            // ckSync12
            // 
            ckSync12.Location = new System.Drawing.Point(429, 356);
            ckSync12.Name = "ckSync12";
            ckSync12.Size = new System.Drawing.Size(24, 22);
            ckSync12.TabIndex = 705;
            ckSync12.Tag = "12";
            // 
            // ckSync11
            // 
            ckSync11.Location = new System.Drawing.Point(429, 329);
            ckSync11.Name = "ckSync11";
            ckSync11.Size = new System.Drawing.Size(24, 22);
            ckSync11.TabIndex = 704;
            ckSync11.Tag = "11";
            // 
            // ckSync10
            // 
            ckSync10.Location = new System.Drawing.Point(429, 302);
            ckSync10.Name = "ckSync10";
            ckSync10.Size = new System.Drawing.Size(24, 22);
            ckSync10.TabIndex = 703;
            ckSync10.Tag = "10";
            // 
            // ckSync9
            // 
            ckSync9.Location = new System.Drawing.Point(429, 274);
            ckSync9.Name = "ckSync9";
            ckSync9.Size = new System.Drawing.Size(24, 22);
            ckSync9.TabIndex = 702;
            ckSync9.Tag = "9";
            // 
            // ckSync8
            // 
            ckSync8.Location = new System.Drawing.Point(429, 248);
            ckSync8.Name = "ckSync8";
            ckSync8.Size = new System.Drawing.Size(24, 22);
            ckSync8.TabIndex = 701;
            ckSync8.Tag = "8";
            // 
            // txtDuty15
            // 
            txtDuty15.Location = new System.Drawing.Point(156, 439);
            txtDuty15.Name = "txtDuty15";
            txtDuty15.Size = new System.Drawing.Size(39, 23);
            txtDuty15.TabIndex = 693;
            txtDuty15.Tag = "7";
            txtDuty15.Text = "50";
            // 
            // txtDuty14
            // 
            txtDuty14.Location = new System.Drawing.Point(156, 411);
            txtDuty14.Name = "txtDuty14";
            txtDuty14.Size = new System.Drawing.Size(39, 23);
            txtDuty14.TabIndex = 692;
            txtDuty14.Tag = "6";
            txtDuty14.Text = "50";
            // 
            // txtDuty13
            // 
            txtDuty13.Location = new System.Drawing.Point(156, 384);
            txtDuty13.Name = "txtDuty13";
            txtDuty13.Size = new System.Drawing.Size(39, 23);
            txtDuty13.TabIndex = 691;
            txtDuty13.Tag = "5";
            txtDuty13.Text = "50";
            // 
            // txtDuty12
            // 
            txtDuty12.Location = new System.Drawing.Point(156, 356);
            txtDuty12.Name = "txtDuty12";
            txtDuty12.Size = new System.Drawing.Size(39, 23);
            txtDuty12.TabIndex = 690;
            txtDuty12.Tag = "4";
            txtDuty12.Text = "50";
            // 
            // txtDuty11
            // 
            txtDuty11.Location = new System.Drawing.Point(156, 329);
            txtDuty11.Name = "txtDuty11";
            txtDuty11.Size = new System.Drawing.Size(39, 23);
            txtDuty11.TabIndex = 689;
            txtDuty11.Tag = "3";
            txtDuty11.Text = "50";
            // 
            // txtDuty10
            // 
            txtDuty10.Location = new System.Drawing.Point(156, 302);
            txtDuty10.Name = "txtDuty10";
            txtDuty10.Size = new System.Drawing.Size(39, 23);
            txtDuty10.TabIndex = 688;
            txtDuty10.Tag = "2";
            txtDuty10.Text = "50";
            // 
            // txtDuty9
            // 
            txtDuty9.Location = new System.Drawing.Point(156, 274);
            txtDuty9.Name = "txtDuty9";
            txtDuty9.Size = new System.Drawing.Size(39, 23);
            txtDuty9.TabIndex = 687;
            txtDuty9.Tag = "1";
            txtDuty9.Text = "50";
            // 
            // txtDuty8
            // 
            txtDuty8.Location = new System.Drawing.Point(156, 248);
            txtDuty8.Name = "txtDuty8";
            txtDuty8.Size = new System.Drawing.Size(39, 23);
            txtDuty8.TabIndex = 686;
            txtDuty8.Tag = "0";
            txtDuty8.Text = "50";
            // 
            // txtPeriod15
            // 
            txtPeriod15.Location = new System.Drawing.Point(65, 440);
            txtPeriod15.Name = "txtPeriod15";
            txtPeriod15.Size = new System.Drawing.Size(65, 23);
            txtPeriod15.TabIndex = 684;
            txtPeriod15.Tag = "7";
            txtPeriod15.Text = "1000";
            // 
            // lbPCh15
            // 
            lbPCh15.Location = new System.Drawing.Point(10, 440);
            lbPCh15.Name = "lbPCh15";
            lbPCh15.Size = new System.Drawing.Size(45, 19);
            lbPCh15.Text = "CH:15";
            // 
            // txtPeriod14
            // 
            txtPeriod14.Location = new System.Drawing.Point(65, 412);
            txtPeriod14.Name = "txtPeriod14";
            txtPeriod14.Size = new System.Drawing.Size(65, 23);
            txtPeriod14.TabIndex = 683;
            txtPeriod14.Tag = "6";
            txtPeriod14.Text = "1000";
            // 
            // lbPCh14
            // 
            lbPCh14.Location = new System.Drawing.Point(10, 412);
            lbPCh14.Name = "lbPCh14";
            lbPCh14.Size = new System.Drawing.Size(45, 19);
            lbPCh14.Text = "CH:14";
            // 
            // txtPeriod13
            // 
            txtPeriod13.Location = new System.Drawing.Point(65, 385);
            txtPeriod13.Name = "txtPeriod13";
            txtPeriod13.Size = new System.Drawing.Size(65, 23);
            txtPeriod13.TabIndex = 682;
            txtPeriod13.Tag = "5";
            txtPeriod13.Text = "1000";
            // 
            // lbPCh13
            // 
            lbPCh13.Location = new System.Drawing.Point(10, 385);
            lbPCh13.Name = "lbPCh13";
            lbPCh13.Size = new System.Drawing.Size(45, 19);
            lbPCh13.Text = "CH:13";
            // 
            // txtPeriod12
            // 
            txtPeriod12.Location = new System.Drawing.Point(65, 357);
            txtPeriod12.Name = "txtPeriod12";
            txtPeriod12.Size = new System.Drawing.Size(65, 23);
            txtPeriod12.TabIndex = 681;
            txtPeriod12.Tag = "4";
            txtPeriod12.Text = "1000";
            // 
            // lbPCh12
            // 
            lbPCh12.Location = new System.Drawing.Point(10, 357);
            lbPCh12.Name = "lbPCh12";
            lbPCh12.Size = new System.Drawing.Size(45, 19);
            lbPCh12.Text = "CH:12";
            // 
            // txtPeriod11
            // 
            txtPeriod11.Location = new System.Drawing.Point(65, 330);
            txtPeriod11.Name = "txtPeriod11";
            txtPeriod11.Size = new System.Drawing.Size(65, 23);
            txtPeriod11.TabIndex = 680;
            txtPeriod11.Tag = "3";
            txtPeriod11.Text = "1000";
            // 
            // lbPCh11
            // 
            lbPCh11.Location = new System.Drawing.Point(10, 330);
            lbPCh11.Name = "lbPCh11";
            lbPCh11.Size = new System.Drawing.Size(45, 19);
            lbPCh11.Text = "CH:11";
            // 
            // txtPeriod10
            // 
            txtPeriod10.Location = new System.Drawing.Point(65, 303);
            txtPeriod10.Name = "txtPeriod10";
            txtPeriod10.Size = new System.Drawing.Size(65, 23);
            txtPeriod10.TabIndex = 679;
            txtPeriod10.Tag = "2";
            txtPeriod10.Text = "1000";
            // 
            // lbPCh10
            // 
            lbPCh10.Location = new System.Drawing.Point(10, 303);
            lbPCh10.Name = "lbPCh10";
            lbPCh10.Size = new System.Drawing.Size(45, 19);
            lbPCh10.Text = "CH:10";
            // 
            // txtPeriod9
            // 
            txtPeriod9.Location = new System.Drawing.Point(65, 275);
            txtPeriod9.Name = "txtPeriod9";
            txtPeriod9.Size = new System.Drawing.Size(65, 23);
            txtPeriod9.TabIndex = 678;
            txtPeriod9.Tag = "1";
            txtPeriod9.Text = "1000";
            // 
            // lbPCh9
            // 
            lbPCh9.Location = new System.Drawing.Point(10, 275);
            lbPCh9.Name = "lbPCh9";
            lbPCh9.Size = new System.Drawing.Size(45, 19);
            lbPCh9.Text = "CH:09";
            // 
            // txtPeriod8
            // 
            txtPeriod8.Location = new System.Drawing.Point(65, 249);
            txtPeriod8.Name = "txtPeriod8";
            txtPeriod8.Size = new System.Drawing.Size(65, 23);
            txtPeriod8.TabIndex = 677;
            txtPeriod8.Tag = "0";
            txtPeriod8.Text = "1000";
            // 
            // lbPCh8
            // 
            lbPCh8.Location = new System.Drawing.Point(10, 249);
            lbPCh8.Name = "lbPCh8";
            lbPCh8.Size = new System.Drawing.Size(45, 19);
            lbPCh8.Text = "CH:08";
            // 
            // btnPWM7
            // 
            btnPWM7.Location = new System.Drawing.Point(560, 222);
            btnPWM7.Name = "btnPWM7";
            btnPWM7.Size = new System.Drawing.Size(90, 22);
            btnPWM7.TabIndex = 635;
            btnPWM7.Tag = "7";
            btnPWM7.Text = "Apply PWM";
            btnPWM7.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM6
            // 
            btnPWM6.Location = new System.Drawing.Point(561, 194);
            btnPWM6.Name = "btnPWM6";
            btnPWM6.Size = new System.Drawing.Size(90, 22);
            btnPWM6.TabIndex = 634;
            btnPWM6.Tag = "6";
            btnPWM6.Text = "Apply PWM";
            btnPWM6.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM5
            // 
            btnPWM5.Location = new System.Drawing.Point(561, 167);
            btnPWM5.Name = "btnPWM5";
            btnPWM5.Size = new System.Drawing.Size(90, 22);
            btnPWM5.TabIndex = 633;
            btnPWM5.Tag = "5";
            btnPWM5.Text = "Apply PWM";
            btnPWM5.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM4
            // 
            btnPWM4.Location = new System.Drawing.Point(561, 139);
            btnPWM4.Name = "btnPWM4";
            btnPWM4.Size = new System.Drawing.Size(90, 22);
            btnPWM4.TabIndex = 632;
            btnPWM4.Tag = "4";
            btnPWM4.Text = "Apply PWM";
            btnPWM4.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM3
            // 
            btnPWM3.Location = new System.Drawing.Point(561, 112);
            btnPWM3.Name = "btnPWM3";
            btnPWM3.Size = new System.Drawing.Size(90, 22);
            btnPWM3.TabIndex = 631;
            btnPWM3.Tag = "3";
            btnPWM3.Text = "Apply PWM";
            btnPWM3.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM2
            // 
            btnPWM2.Location = new System.Drawing.Point(561, 85);
            btnPWM2.Name = "btnPWM2";
            btnPWM2.Size = new System.Drawing.Size(90, 22);
            btnPWM2.TabIndex = 630;
            btnPWM2.Tag = "2";
            btnPWM2.Text = "Apply PWM";
            btnPWM2.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM1
            // 
            btnPWM1.Location = new System.Drawing.Point(561, 57);
            btnPWM1.Name = "btnPWM1";
            btnPWM1.Size = new System.Drawing.Size(90, 22);
            btnPWM1.TabIndex = 629;
            btnPWM1.Tag = "1";
            btnPWM1.Text = "Apply PWM";
            btnPWM1.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // btnPWM0
            // 
            btnPWM0.Location = new System.Drawing.Point(562, 32);
            btnPWM0.Name = "btnPWM0";
            btnPWM0.Size = new System.Drawing.Size(90, 22);
            btnPWM0.TabIndex = 628;
            btnPWM0.Tag = "0";
            btnPWM0.Text = "Apply PWM";
            btnPWM0.Click += new System.EventHandler(ConfigPWMSettings);
            // 
            // ckEnPWM7
            // 
            ckEnPWM7.Location = new System.Drawing.Point(677, 222);
            ckEnPWM7.Name = "ckEnPWM7";
            ckEnPWM7.Size = new System.Drawing.Size(24, 22);
            ckEnPWM7.TabIndex = 627;
            ckEnPWM7.Tag = "7";
            ckEnPWM7.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM6
            // 
            ckEnPWM6.Location = new System.Drawing.Point(677, 195);
            ckEnPWM6.Name = "ckEnPWM6";
            ckEnPWM6.Size = new System.Drawing.Size(24, 22);
            ckEnPWM6.TabIndex = 626;
            ckEnPWM6.Tag = "6";
            ckEnPWM6.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM5
            // 
            ckEnPWM5.Location = new System.Drawing.Point(677, 168);
            ckEnPWM5.Name = "ckEnPWM5";
            ckEnPWM5.Size = new System.Drawing.Size(24, 22);
            ckEnPWM5.TabIndex = 625;
            ckEnPWM5.Tag = "5";
            ckEnPWM5.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM4
            // 
            ckEnPWM4.Location = new System.Drawing.Point(677, 140);
            ckEnPWM4.Name = "ckEnPWM4";
            ckEnPWM4.Size = new System.Drawing.Size(24, 22);
            ckEnPWM4.TabIndex = 624;
            ckEnPWM4.Tag = "4";
            ckEnPWM4.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM3
            // 
            ckEnPWM3.Location = new System.Drawing.Point(677, 113);
            ckEnPWM3.Name = "ckEnPWM3";
            ckEnPWM3.Size = new System.Drawing.Size(24, 22);
            ckEnPWM3.TabIndex = 623;
            ckEnPWM3.Tag = "3";
            ckEnPWM3.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM2
            // 
            ckEnPWM2.Location = new System.Drawing.Point(677, 83);
            ckEnPWM2.Name = "ckEnPWM2";
            ckEnPWM2.Size = new System.Drawing.Size(24, 22);
            ckEnPWM2.TabIndex = 622;
            ckEnPWM2.Tag = "2";
            ckEnPWM2.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM1
            // 
            ckEnPWM1.Location = new System.Drawing.Point(677, 58);
            ckEnPWM1.Name = "ckEnPWM1";
            ckEnPWM1.Size = new System.Drawing.Size(24, 22);
            ckEnPWM1.TabIndex = 621;
            ckEnPWM1.Tag = "1";
            ckEnPWM1.Click += new System.EventHandler(EnablePWM);
            // 
            // ckEnPWM0
            // 
            ckEnPWM0.Location = new System.Drawing.Point(677, 32);
            ckEnPWM0.Name = "ckEnPWM0";
            ckEnPWM0.Size = new System.Drawing.Size(24, 22);
            ckEnPWM0.TabIndex = 620;
            ckEnPWM0.Tag = "0";
            ckEnPWM0.Click += new System.EventHandler(EnablePWM);
            // 
            // txtCnt7
            // 
            txtCnt7.Location = new System.Drawing.Point(221, 224);
            txtCnt7.Name = "txtCnt7";
            txtCnt7.Size = new System.Drawing.Size(56, 23);
            txtCnt7.TabIndex = 588;
            txtCnt7.Tag = "7";
            txtCnt7.Text = "10000";
            // 
            // txtCnt6
            // 
            txtCnt6.Location = new System.Drawing.Point(221, 196);
            txtCnt6.Name = "txtCnt6";
            txtCnt6.Size = new System.Drawing.Size(56, 23);
            txtCnt6.TabIndex = 587;
            txtCnt6.Tag = "6";
            txtCnt6.Text = "10000";
            // 
            // txtCnt5
            // 
            txtCnt5.Location = new System.Drawing.Point(221, 169);
            txtCnt5.Name = "txtCnt5";
            txtCnt5.Size = new System.Drawing.Size(56, 23);
            txtCnt5.TabIndex = 586;
            txtCnt5.Tag = "5";
            txtCnt5.Text = "10000";
            // 
            // txtCnt4
            // 
            txtCnt4.Location = new System.Drawing.Point(221, 141);
            txtCnt4.Name = "txtCnt4";
            txtCnt4.Size = new System.Drawing.Size(56, 23);
            txtCnt4.TabIndex = 585;
            txtCnt4.Tag = "4";
            txtCnt4.Text = "10000";
            // 
            // txtCnt3
            // 
            txtCnt3.Location = new System.Drawing.Point(221, 114);
            txtCnt3.Name = "txtCnt3";
            txtCnt3.Size = new System.Drawing.Size(56, 23);
            txtCnt3.TabIndex = 584;
            txtCnt3.Tag = "3";
            txtCnt3.Text = "10000";
            // 
            // txtCnt2
            // 
            txtCnt2.Location = new System.Drawing.Point(221, 87);
            txtCnt2.Name = "txtCnt2";
            txtCnt2.Size = new System.Drawing.Size(56, 23);
            txtCnt2.TabIndex = 583;
            txtCnt2.Tag = "2";
            txtCnt2.Text = "10000";
            // 
            // txtCnt1
            // 
            txtCnt1.Location = new System.Drawing.Point(221, 59);
            txtCnt1.Name = "txtCnt1";
            txtCnt1.Size = new System.Drawing.Size(56, 23);
            txtCnt1.TabIndex = 582;
            txtCnt1.Tag = "1";
            txtCnt1.Text = "10000";
            // 
            // txtCnt0
            // 
            txtCnt0.Location = new System.Drawing.Point(221, 32);
            txtCnt0.Name = "txtCnt0";
            txtCnt0.Size = new System.Drawing.Size(56, 23);
            txtCnt0.TabIndex = 581;
            txtCnt0.Tag = "0";
            txtCnt0.Text = "10000";
            // 
            // label19
            // 
            label19.Location = new System.Drawing.Point(207, 10);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(93, 20);
            label19.Text = "Burst Count";
            // 
            // ckSync7
            // 
            ckSync7.Location = new System.Drawing.Point(429, 222);
            ckSync7.Name = "ckSync7";
            ckSync7.Size = new System.Drawing.Size(24, 22);
            ckSync7.TabIndex = 564;
            ckSync7.Tag = "7";
            // 
            // ckSync6
            // 
            ckSync6.Location = new System.Drawing.Point(429, 194);
            ckSync6.Name = "ckSync6";
            ckSync6.Size = new System.Drawing.Size(24, 22);
            ckSync6.TabIndex = 563;
            ckSync6.Tag = "6";
            // 
            // ckSync5
            // 
            ckSync5.Location = new System.Drawing.Point(429, 167);
            ckSync5.Name = "ckSync5";
            ckSync5.Size = new System.Drawing.Size(24, 22);
            ckSync5.TabIndex = 562;
            ckSync5.Tag = "5";
            // 
            // ckSync4
            // 
            ckSync4.Location = new System.Drawing.Point(429, 139);
            ckSync4.Name = "ckSync4";
            ckSync4.Size = new System.Drawing.Size(24, 22);
            ckSync4.TabIndex = 561;
            ckSync4.Tag = "4";
        }
    }
}
