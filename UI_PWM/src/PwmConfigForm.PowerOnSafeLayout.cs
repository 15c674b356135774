/*
 * Builds the power-on/safe checkbox grids, the remaining tabs, the bottom buttons and the form
 * settings.
 */
#pragma warning disable 1591

namespace LANNOTRA
{
    public partial class PwmConfigForm : System.Windows.Forms.Form
    {
		#region Windows Form Designer generated code
		/// <summary>
		/// Checkbox tags restart at 0 for each 16-channel block, so ckSafe24 has tag 8.
		/// </summary>
		private void InitializeComponentPart5()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PwmConfigForm));
			// 
			// tbPower_Safe
			// 
			this.tbPower_Safe.Controls.Add(ckSafe7);
			this.tbPower_Safe.Controls.Add(ckSafe6);
			this.tbPower_Safe.Controls.Add(ckSafe5);
			this.tbPower_Safe.Controls.Add(ckSafe4);
			this.tbPower_Safe.Controls.Add(ckSafe3);
			this.tbPower_Safe.Controls.Add(ckSafe2);
			this.tbPower_Safe.Controls.Add(ckSafe1);
			this.tbPower_Safe.Controls.Add(ckSafe0);
			this.tbPower_Safe.Controls.Add(ckPower31);
			this.tbPower_Safe.Controls.Add(ckPower30);
			this.tbPower_Safe.Controls.Add(ckPower29);
			this.tbPower_Safe.Controls.Add(ckPower28);
			this.tbPower_Safe.Controls.Add(ckPower27);
			this.tbPower_Safe.Controls.Add(ckPower26);
			this.tbPower_Safe.Controls.Add(ckPower25);
			this.tbPower_Safe.Controls.Add(ckPower24);
			this.tbPower_Safe.Controls.Add(ckPower23);
			this.tbPower_Safe.Controls.Add(ckPower22);
			this.tbPower_Safe.Controls.Add(ckPower21);
			this.tbPower_Safe.Controls.Add(ckPower20);
			this.tbPower_Safe.Controls.Add(ckPower19);
			this.tbPower_Safe.Controls.Add(ckPower18);
			this.tbPower_Safe.Controls.Add(ckPower17);
			this.tbPower_Safe.Controls.Add(ckPower16);
			this.tbPower_Safe.Controls.Add(ckPower15);
			this.tbPower_Safe.Controls.Add(ckPower14);
			this.tbPower_Safe.Controls.Add(ckPower13);
			this.tbPower_Safe.Controls.Add(ckPower12);
			this.tbPower_Safe.Controls.Add(ckPower11);
			this.tbPower_Safe.Controls.Add(ckPower10);
			this.tbPower_Safe.Controls.Add(ckPower9);
			this.tbPower_Safe.Controls.Add(ckPower8);
			this.tbPower_Safe.Controls.Add(ckPower7);
			this.tbPower_Safe.Controls.Add(ckPower6);
			this.tbPower_Safe.Controls.Add(ckPower5);
			this.tbPower_Safe.Controls.Add(ckPower4);
			this.tbPower_Safe.Controls.Add(ckPower3);
			this.tbPower_Safe.Controls.Add(ckPower2);
			this.tbPower_Safe.Controls.Add(ckPower1);
			this.tbPower_Safe.Controls.Add(ckPower0);
			this.tbPower_Safe.Controls.Add(label61);
			this.tbPower_Safe.Controls.Add(label62);
			this.tbPower_Safe.Location = new System.Drawing.Point(4, 25);
			this.tbPower_Safe.Name = "tbPower_Safe";
			this.tbPower_Safe.Size = new System.Drawing.Size(985, 526);
			this.tbPower_Safe.Text = "Power-on/Safe Status";
			// 
			// lbSACh24
			// 
			this.lbSACh24.Location = new System.Drawing.Point(465, 180);
			this.lbSACh24.Name = "lbSACh24";
			this.lbSACh24.Size = new System.Drawing.Size(60, 19);
			this.lbSACh24.Text = "CH:24";
			// 
			// lbSACh16
			// 
			this.lbSACh16.Location = new System.Drawing.Point(465, 140);
			this.lbSACh16.Name = "lbSACh16";
			this.lbSACh16.Size = new System.Drawing.Size(60, 19);
			this.lbSACh16.Text = "CH:16";
			// 
			// lbSACh8
			// 
			this.lbSACh8.Location = new System.Drawing.Point(465, 100);
			this.lbSACh8.Name = "lbSACh8";
			this.lbSACh8.Size = new System.Drawing.Size(60, 19);
			this.lbSACh8.Text = "CH:08";
			// 
			// lbSACh0
			// 
			this.lbSACh0.Location = new System.Drawing.Point(465, 60);
			this.lbSACh0.Name = "lbSACh0";
			this.lbSACh0.Size = new System.Drawing.Size(60, 19);
			this.lbSACh0.Text = "CH:00";
			// 
			// lbPWCh24
			// 
			this.lbPWCh24.Location = new System.Drawing.Point(25, 180);
			this.lbPWCh24.Name = "lbPWCh24";
			this.lbPWCh24.Size = new System.Drawing.Size(60, 19);
			this.lbPWCh24.Text = "CH:24";
			// 
			// lbPWCh16
			// 
			this.lbPWCh16.Location = new System.Drawing.Point(25, 140);
			this.lbPWCh16.Name = "lbPWCh16";
			this.lbPWCh16.Size = new System.Drawing.Size(60, 19);
			this.lbPWCh16.Text = "CH:16";
			// 
			// lbPWCh8
			// 
			this.lbPWCh8.Location = new System.Drawing.Point(25, 100);
			this.lbPWCh8.Name = "lbPWCh8";
			this.lbPWCh8.Size = new System.Drawing.Size(60, 19);
			this.lbPWCh8.Text = "CH:08";
			// 
			// lbPWCh0
			// 
			this.lbPWCh0.Location = new System.Drawing.Point(25, 60);
			this.lbPWCh0.Name = "lbPWCh0";
			this.lbPWCh0.Size = new System.Drawing.Size(60, 19);
			this.lbPWCh0.Text = "CH:00";
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new System.Drawing.Point(464, 216);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new System.Drawing.Size(167, 24);
			this.btnSafe.TabIndex = 1114;
			this.btnSafe.Text = "Set to safe value";
			this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
			// 
			// btnPowerON
			// 
			this.btnPowerON.Location = new System.Drawing.Point(25, 216);
			this.btnPowerON.Name = "btnPowerON";
			this.btnPowerON.Size = new System.Drawing.Size(170, 24);
			this.btnPowerON.TabIndex = 1113;
			this.btnPowerON.Text = "Set to power-on value";
			this.btnPowerON.Click += new System.EventHandler(this.btnPowerON_Click);
			// 
			// ckSafe31
			// 
			this.ckSafe31.Location = new System.Drawing.Point(785, 168);
			this.ckSafe31.Name = "ckSafe31";
			this.ckSafe31.Size = new System.Drawing.Size(24, 22);
			this.ckSafe31.TabIndex = 1112;
			this.ckSafe31.Tag = "15";
			// 
			// ckSafe30
			// 
			this.ckSafe30.Location = new System.Drawing.Point(741, 168);
			this.ckSafe30.Name = "ckSafe30";
			this.ckSafe30.Size = new System.Drawing.Size(24, 22);
			this.ckSafe30.TabIndex = 1111;
			this.ckSafe30.Tag = "14";
			// 
			// ckSafe29
			// 
			this.ckSafe29.Location = new System.Drawing.Point(700, 168);
			this.ckSafe29.Name = "ckSafe29";
			this.ckSafe29.Size = new System.Drawing.Size(24, 22);
			this.ckSafe29.TabIndex = 1110;
			this.ckSafe29.Tag = "13";
			// 
			// ckSafe28
			// 
			this.ckSafe28.Location = new System.Drawing.Point(658, 168);
			this.ckSafe28.Name = "ckSafe28";
			this.ckSafe28.Size = new System.Drawing.Size(24, 22);
			this.ckSafe28.TabIndex = 1109;
			this.ckSafe28.Tag = "12";
			// 
			// ckSafe27
			// 
			this.ckSafe27.Location = new System.Drawing.Point(621, 168);
			this.ckSafe27.Name = "ckSafe27";
			this.ckSafe27.Size = new System.Drawing.Size(24, 22);
			this.ckSafe27.TabIndex = 1108;
			this.ckSafe27.Tag = "11";
			// 
			// ckSafe26
			// 
			this.ckSafe26.Location = new System.Drawing.Point(582, 168);
			this.ckSafe26.Name = "ckSafe26";
			this.ckSafe26.Size = new System.Drawing.Size(24, 22);
			this.ckSafe26.TabIndex = 1107;
			this.ckSafe26.Tag = "10";
			// 
			// ckSafe25
			// 
			this.ckSafe25.Location = new System.Drawing.Point(545, 168);
			this.ckSafe25.Name = "ckSafe25";
			this.ckSafe25.Size = new System.Drawing.Size(24, 22);
			this.ckSafe25.TabIndex = 1106;
			this.ckSafe25.Tag = "9";
			// 
			// ckSafe24
			// 
			this.ckSafe24.Location = new System.Drawing.Point(515, 168);
			this.ckSafe24.Name = "ckSafe24";
			this.ckSafe24.Size = new System.Drawing.Size(24, 22);
			this.ckSafe24.TabIndex = 1105;
			this.ckSafe24.Tag = "8";
			// 
			// ckSafe23
			// 
			this.ckSafe23.Location = new System.Drawing.Point(785, 140);
			this.ckSafe23.Name = "ckSafe23";
			this.ckSafe23.Size = new System.Drawing.Size(24, 22);
			this.ckSafe23.TabIndex = 1104;
			this.ckSafe23.Tag = "7";
			// 
			// ckSafe22
			// 
			this.ckSafe22.Location = new System.Drawing.Point(742, 140);
			this.ckSafe22.Name = "ckSafe22";
			this.ckSafe22.Size = new System.Drawing.Size(24, 22);
			this.ckSafe22.TabIndex = 1103;
			this.ckSafe22.Tag = "6";
			// 
			// ckSafe21
			// 
			this.ckSafe21.Location = new System.Drawing.Point(700, 140);
			this.ckSafe21.Name = "ckSafe21";
			this.ckSafe21.Size = new System.Drawing.Size(24, 22);
			this.ckSafe21.TabIndex = 1102;
			this.ckSafe21.Tag = "5";
			// 
			// ckSafe20
			// 
			this.ckSafe20.Location = new System.Drawing.Point(658, 140);
			this.ckSafe20.Name = "ckSafe20";
			this.ckSafe20.Size = new System.Drawing.Size(24, 22);
			this.ckSafe20.TabIndex = 1101;
			this.ckSafe20.Tag = "4";
			// 
			// ckSafe19
			// 
			this.ckSafe19.Location = new System.Drawing.Point(621, 140);
			this.ckSafe19.Name = "ckSafe19";
			this.ckSafe19.Size = new System.Drawing.Size(24, 22);
			this.ckSafe19.TabIndex = 1100;
			this.ckSafe19.Tag = "3";
			// 
			// ckSafe18
			// 
			this.ckSafe18.Location = new System.Drawing.Point(582, 140);
			this.ckSafe18.Name = "ckSafe18";
			this.ckSafe18.Size = new System.Drawing.Size(24, 22);
			this.ckSafe18.TabIndex = 1099;
			this.ckSafe18.Tag = "2";
			// 
			// ckSafe17
			// 
			this.ckSafe17.Location = new System.Drawing.Point(545, 140);
			this.ckSafe17.Name = "ckSafe17";
			this.ckSafe17.Size = new System.Drawing.Size(24, 22);
			this.ckSafe17.TabIndex = 1098;
			this.ckSafe17.Tag = "1";
			// 
			// ckSafe16
			// 
			this.ckSafe16.Location = new System.Drawing.Point(515, 140);
			this.ckSafe16.Name = "ckSafe16";
			this.ckSafe16.Size = new System.Drawing.Size(24, 22);
			this.ckSafe16.TabIndex = 1097;
			this.ckSafe16.Tag = "0";
			// 
			// ckSafe15
			// 
			this.ckSafe15.Location = new System.Drawing.Point(785, 108);
			this.ckSafe15.Name = "ckSafe15";
			this.ckSafe15.Size = new System.Drawing.Size(24, 22);
			this.ckSafe15.TabIndex = 1096;
			this.ckSafe15.Tag = "15";
			// 
			// ckSafe14
			// 
			this.ckSafe14.Location = new System.Drawing.Point(741, 108);
			this.ckSafe14.Name = "ckSafe14";
			this.ckSafe14.Size = new System.Drawing.Size(24, 22);
			this.ckSafe14.TabIndex = 1095;
			this.ckSafe14.Tag = "14";
			// 
			// ckSafe13
			// 
			this.ckSafe13.Location = new System.Drawing.Point(700, 108);
			this.ckSafe13.Name = "ckSafe13";
			this.ckSafe13.Size = new System.Drawing.Size(24, 22);
			this.ckSafe13.TabIndex = 1094;
			this.ckSafe13.Tag = "13";
			// 
			// ckSafe12
			// 
			this.ckSafe12.Location = new System.Drawing.Point(658, 108);
			this.ckSafe12.Name = "ckSafe12";
			this.ckSafe12.Size = new System.Drawing.Size(24, 22);
			this.ckSafe12.TabIndex = 1093;
			this.ckSafe12.Tag = "12";
			// 
			// ckSafe11
			// 
			this.ckSafe11.Location = new System.Drawing.Point(621, 108);
			this.ckSafe11.Name = "ckSafe11";
			this.ckSafe11.Size = new System.Drawing.Size(24, 22);
			this.ckSafe11.TabIndex = 1092;
			this.ckSafe11.Tag = "11";
			// 
			// ckSafe10
			// 
			this.ckSafe10.Location = new System.Drawing.Point(581, 108);
			this.ckSafe10.Name = "ckSafe10";
			this.ckSafe10.Size = new System.Drawing.Size(24, 22);
			this.ckSafe10.TabIndex = 1091;
			this.ckSafe10.Tag = "10";
			// 
			// ckSafe9
			// 
			this.ckSafe9.Location = new System.Drawing.Point(545, 108);
			this.ckSafe9.Name = "ckSafe9";
			this.ckSafe9.Size = new System.Drawing.Size(24, 22);
			this.ckSafe9.TabIndex = 1090;
			this.ckSafe9.Tag = "9";
			// 
			// ckSafe8
			// 
			this.ckSafe8.Location = new System.Drawing.Point(514, 108);
			this.ckSafe8.Name = "ckSafe8";
			this.ckSafe8.Size = new System.Drawing.Size(24, 22);
			this.ckSafe8.TabIndex = 1089;
			this.ckSafe8.Tag = "8";
			// 
			// ckSafe7
			// 
			this.ckSafe7.Location = new System.Drawing.Point(785, 71);
			this.ckSafe7.Name = "ckSafe7";
			this.ckSafe7.Size = new System.Drawing.Size(24, 22);
			this.ckSafe7.TabIndex = 1088;
			this.ckSafe7.Tag = "7";
			// 
			// ckSafe6
			// 
			this.ckSafe6.Location = new System.Drawing.Point(741, 71);
			this.ckSafe6.Name = "ckSafe6";
			this.ckSafe6.Size = new System.Drawing.Size(24, 22);
			this.ckSafe6.TabIndex = 1087;
			this.ckSafe6.Tag = "6";
			// 
			// ckSafe5
			// 
			this.ckSafe5.Location = new System.Drawing.Point(700, 71);
			this.ckSafe5.Name = "ckSafe5";
			this.ckSafe5.Size = new System.Drawing.Size(24, 22);
			this.ckSafe5.TabIndex = 1086;
			this.ckSafe5.Tag = "5";
			// 
			// ckSafe4
			// 
			this.ckSafe4.Location = new System.Drawing.Point(658, 71);
			this.ckSafe4.Name = "ckSafe4";
			this.ckSafe4.Size = new System.Drawing.Size(24, 22);
			this.ckSafe4.TabIndex = 1085;
			this.ckSafe4.Tag = "4";
			// 
			// ckSafe3
			// 
			this.ckSafe3.Location = new System.Drawing.Point(621, 71);
			this.ckSafe3.Name = "ckSafe3";
			this.ckSafe3.Size = new System.Drawing.Size(24, 22);
			this.ckSafe3.TabIndex = 1084;
			this.ckSafe3.Tag = "3";
			// 
			// ckSafe2
			// 
			this.ckSafe2.Location = new System.Drawing.Point(581, 71);
			this.ckSafe2.Name = "ckSafe2";
			this.ckSafe2.Size = new System.Drawing.Size(24, 22);
			this.ckSafe2.TabIndex = 1083;
			this.ckSafe2.Tag = "2";
			// 
			// ckSafe1
			// 
			this.ckSafe1.Location = new System.Drawing.Point(545, 71);
			this.ckSafe1.Name = "ckSafe1";
			this.ckSafe1.Size = new System.Drawing.Size(24, 22);
			this.ckSafe1.TabIndex = 1082;
			this.ckSafe1.Tag = "1";
			// 
			// ckSafe0
			// 
			this.ckSafe0.Location = new System.Drawing.Point(514, 71);
			this.ckSafe0.Name = "ckSafe0";
			this.ckSafe0.Size = new System.Drawing.Size(24, 22);
			this.ckSafe0.TabIndex = 1081;
			this.ckSafe0.Tag = "0";
			// 
			// ckPower31
			// 
			this.ckPower31.Location = new System.Drawing.Point(295, 159);
			this.ckPower31.Name = "ckPower31";
			this.ckPower31.Size = new System.Drawing.Size(24, 22);
			this.ckPower31.TabIndex = 1080;
			this.ckPower31.Tag = "15";
			// 
			// ckPower30
			// 
			this.ckPower30.Location = new System.Drawing.Point(265, 159);
			this.ckPower30.Name = "ckPower30";
			this.ckPower30.Size = new System.Drawing.Size(24, 22);
			this.ckPower30.TabIndex = 1079;
			this.ckPower30.Tag = "14";
			// 
			// ckPower29
			// 
			this.ckPower29.Location = new System.Drawing.Point(233, 159);
			this.ckPower29.Name = "ckPower29";
			this.ckPower29.Size = new System.Drawing.Size(24, 22);
			this.ckPower29.TabIndex = 1078;
			this.ckPower29.Tag = "13";
			// 
			// ckPower28
			// 
			this.ckPower28.Location = new System.Drawing.Point(203, 159);
			this.ckPower28.Name = "ckPower28";
			this.ckPower28.Size = new System.Drawing.Size(24, 22);
			this.ckPower28.TabIndex = 1077;
			this.ckPower28.Tag = "12";
			// 
			// ckPower27
			// 
			this.ckPower27.Location = new System.Drawing.Point(173, 159);
			this.ckPower27.Name = "ckPower27";
			this.ckPower27.Size = new System.Drawing.Size(24, 22);
			this.ckPower27.TabIndex = 1076;
			this.ckPower27.Tag = "11";
			// 
			// ckPower26
			// 
			this.ckPower26.Location = new System.Drawing.Point(143, 159);
			this.ckPower26.Name = "ckPower26";
			this.ckPower26.Size = new System.Drawing.Size(24, 22);
			this.ckPower26.TabIndex = 1075;
			this.ckPower26.Tag = "10";
			// 
			// ckPower25
			// 
			this.ckPower25.Location = new System.Drawing.Point(113, 159);
			this.ckPower25.Name = "ckPower25";
			this.ckPower25.Size = new System.Drawing.Size(24, 22);
			this.ckPower25.TabIndex = 1074;
			this.ckPower25.Tag = "9";
			// 
			// ckPower24
			// 
			this.ckPower24.Location = new System.Drawing.Point(83, 159);
			this.ckPower24.Name = "ckPower24";
			this.ckPower24.Size = new System.Drawing.Size(24, 22);
			this.ckPower24.TabIndex = 1073;
			this.ckPower24.Tag = "8";
			// 
			// ckPower23
			// 
			this.ckPower23.Location = new System.Drawing.Point(295, 131);
			this.ckPower23.Name = "ckPower23";
			this.ckPower23.Size = new System.Drawing.Size(24, 22);
			this.ckPower23.TabIndex = 1072;
			this.ckPower23.Tag = "7";
			// 
			// ckPower22
			// 
			this.ckPower22.Location = new System.Drawing.Point(265, 131);
			this.ckPower22.Name = "ckPower22";
			this.ckPower22.Size = new System.Drawing.Size(24, 22);
			this.ckPower22.TabIndex = 1071;
			this.ckPower22.Tag = "6";
			// 
			// ckPower21
			// 
			this.ckPower21.Location = new System.Drawing.Point(233, 131);
			this.ckPower21.Name = "ckPower21";
			this.ckPower21.Size = new System.Drawing.Size(24, 22);
			this.ckPower21.TabIndex = 1070;
			this.ckPower21.Tag = "5";
			// 
			// ckPower20
			// 
			this.ckPower20.Location = new System.Drawing.Point(203, 131);
			this.ckPower20.Name = "ckPower20";
			this.ckPower20.Size = new System.Drawing.Size(24, 22);
			this.ckPower20.TabIndex = 1069;
			this.ckPower20.Tag = "4";
			// 
			// ckPower19
			// 
			this.ckPower19.Location = new System.Drawing.Point(173, 131);
			this.ckPower19.Name = "ckPower19";
			this.ckPower19.Size = new System.Drawing.Size(24, 22);
			this.ckPower19.TabIndex = 1068;
			this.ckPower19.Tag = "3";
			// 
			// ckPower18
			// 
			this.ckPower18.Location = new System.Drawing.Point(143, 131);
			this.ckPower18.Name = "ckPower18";
			this.ckPower18.Size = new System.Drawing.Size(24, 22);
			this.ckPower18.TabIndex = 1067;
			this.ckPower18.Tag = "2";
			// 
			// ckPower17
			// 
			this.ckPower17.Location = new System.Drawing.Point(113, 131);
			this.ckPower17.Name = "ckPower17";
			this.ckPower17.Size = new System.Drawing.Size(24, 22);
			this.ckPower17.TabIndex = 1066;
			this.ckPower17.Tag = "1";
			// 
			// ckPower16
			// 
			this.ckPower16.Location = new System.Drawing.Point(83, 131);
			this.ckPower16.Name = "ckPower16";
			this.ckPower16.Size = new System.Drawing.Size(24, 22);
			this.ckPower16.TabIndex = 1065;
			this.ckPower16.Tag = "0";
			// 
			// ckPower15
			// 
			this.ckPower15.Location = new System.Drawing.Point(295, 96);
			this.ckPower15.Name = "ckPower15";
			this.ckPower15.Size = new System.Drawing.Size(24, 22);
			this.ckPower15.TabIndex = 1064;
			this.ckPower15.Tag = "15";
			// 
			// ckPower14
			// 
			this.ckPower14.Location = new System.Drawing.Point(263, 96);
			this.ckPower14.Name = "ckPower14";
			this.ckPower14.Size = new System.Drawing.Size(24, 22);
			this.ckPower14.TabIndex = 1063;
			this.ckPower14.Tag = "14";
			// 
			// ckPower13
			// 
			this.ckPower13.Location = new System.Drawing.Point(233, 96);
			this.ckPower13.Name = "ckPower13";
			this.ckPower13.Size = new System.Drawing.Size(24, 22);
			this.ckPower13.TabIndex = 1062;
			this.ckPower13.Tag = "13";
			// 
			// ckPower12
			// 
			this.ckPower12.Location = new System.Drawing.Point(203, 96);
			this.ckPower12.Name = "ckPower12";
			this.ckPower12.Size = new System.Drawing.Size(24, 22);
			this.ckPower12.TabIndex = 1061;
			this.ckPower12.Tag = "12";
			// 
			// ckPower11
			// 
			this.ckPower11.Location = new System.Drawing.Point(173, 96);
			this.ckPower11.Name = "ckPower11";
			this.ckPower11.Size = new System.Drawing.Size(24, 22);
			this.ckPower11.TabIndex = 1060;
			this.ckPower11.Tag = "11";
			// 
			// ckPower10
			// 
			this.ckPower10.Location = new System.Drawing.Point(143, 96);
			this.ckPower10.Name = "ckPower10";
			this.ckPower10.Size = new System.Drawing.Size(24, 22);
			this.ckPower10.TabIndex = 1059;
			this.ckPower10.Tag = "10";
			// 
			// ckPower9
			// 
			this.ckPower9.Location = new System.Drawing.Point(113, 96);
			this.ckPower9.Name = "ckPower9";
			this.ckPower9.Size = new System.Drawing.Size(24, 22);
			this.ckPower9.TabIndex = 1058;
			this.ckPower9.Tag = "9";
			// 
			// ckPower8
			// 
			this.ckPower8.Location = new System.Drawing.Point(83, 96);
			this.ckPower8.Name = "ckPower8";
			this.ckPower8.Size = new System.Drawing.Size(24, 22);
			this.ckPower8.TabIndex = 1057;
			this.ckPower8.Tag = "8";
			// 
			// ckPower7
			// 
			this.ckPower7.Location = new System.Drawing.Point(295, 66);
			this.ckPower7.Name = "ckPower7";
			this.ckPower7.Size = new System.Drawing.Size(24, 22);
			this.ckPower7.TabIndex = 1056;
			this.ckPower7.Tag = "7";
			// 
			// ckPower6
			// 
			this.ckPower6.Location = new System.Drawing.Point(265, 66);
			this.ckPower6.Name = "ckPower6";
			this.ckPower6.Size = new System.Drawing.Size(24, 22);
			this.ckPower6.TabIndex = 1055;
			this.ckPower6.Tag = "6";
			// 
			// ckPower5
			// 
			this.ckPower5.Location = new System.Drawing.Point(233, 66);
			this.ckPower5.Name = "ckPower5";
			this.ckPower5.Size = new System.Drawing.Size(24, 22);
			this.ckPower5.TabIndex = 1054;
			this.ckPower5.Tag = "5";
			// 
			// ckPower4
			// 
			this.ckPower4.Location = new System.Drawing.Point(203, 66);
			this.ckPower4.Name = "ckPower4";
			this.ckPower4.Size = new System.Drawing.Size(24, 22);
			this.ckPower4.TabIndex = 1053;
			this.ckPower4.Tag = "4";
			// 
			// ckPower3
			// 
			this.ckPower3.Location = new System.Drawing.Point(173, 68);
			this.ckPower3.Name = "ckPower3";
			this.ckPower3.Size = new System.Drawing.Size(24, 22);
			this.ckPower3.TabIndex = 1052;
			this.ckPower3.Tag = "3";
			// 
			// ckPower2
			// 
			this.ckPower2.Location = new System.Drawing.Point(143, 68);
			this.ckPower2.Name = "ckPower2";
			this.ckPower2.Size = new System.Drawing.Size(24, 22);
			this.ckPower2.TabIndex = 1051;
			this.ckPower2.Tag = "2";
			// 
			// ckPower1
			// 
			this.ckPower1.Location = new System.Drawing.Point(113, 68);
			this.ckPower1.Name = "ckPower1";
			this.ckPower1.Size = new System.Drawing.Size(24, 22);
			this.ckPower1.TabIndex = 1050;
			this.ckPower1.Tag = "1";
			// 
			// ckPower0
			// 
			this.ckPower0.Location = new System.Drawing.Point(83, 68);
			this.ckPower0.Name = "ckPower0";
			this.ckPower0.Size = new System.Drawing.Size(24, 22);
			this.ckPower0.TabIndex = 1049;
			this.ckPower0.Tag = "0";
			// 
			// label61
			// 
			this.label61.Location = new System.Drawing.Point(464, 24);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(452, 20);
			this.label61.Text = "Safe Status ( the safe PWM settings when host watchdog timeout )";
			// 
			// label62
			// 
			this.label62.Location = new System.Drawing.Point(26, 24);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(415, 20);
			this.label62.Text = "Power-on Status ";
			// 
			// tbWDT
			// 
			this.tbWDT.Location = new System.Drawing.Point(4, 25);
			this.tbWDT.Name = "tbWDT";
			this.tbWDT.Size = new System.Drawing.Size(985, 526);
			this.tbWDT.Text = "WDT";
			// 
			// tbEvent
			// 
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(985, 526);
			this.tbEvent.Text = "Commands Log";
			// 
			// tbSummary
			// 
			this.tbSummary.Location = new System.Drawing.Point(4, 25);
			this.tbSummary.Name = "tbSummary";
			this.tbSummary.Size = new System.Drawing.Size(985, 526);
			this.tbSummary.Text = "Summary";
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(985, 526);
			this.tbAbout.Text = "About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location = new System.Drawing.Point(0, 0);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(628, 498);
			this.lstAbout.TabIndex = 1;
			// 
			// btnSavePWM
			// 
			this.btnSavePWM.Location = new System.Drawing.Point(104, 615);
			this.btnSavePWM.Name = "btnSavePWM";
			this.btnSavePWM.Size = new System.Drawing.Size(243, 28);
			this.btnSavePWM.TabIndex = 653;
			this.btnSavePWM.Tag = "0";
			this.btnSavePWM.Text = "Save All PWM Configurations";
			this.btnSavePWM.Click += new System.EventHandler(this.btnSavePWM_Click);
			// 
			// btnStopSyncPWM
			// 
			this.btnStopSyncPWM.Location = new System.Drawing.Point(187, 572);
			this.btnStopSyncPWM.Name = "btnStopSyncPWM";
			this.btnStopSyncPWM.Size = new System.Drawing.Size(160, 28);
			this.btnStopSyncPWM.TabIndex = 652;
			this.btnStopSyncPWM.Tag = "0";
			this.btnStopSyncPWM.Text = "Stop Synchronized PWM";
			this.btnStopSyncPWM.Click += new System.EventHandler(this.btnStopSyncPWM_Click);
			// 
			// btnStartSyncPWM
			// 
			this.btnStartSyncPWM.Location = new System.Drawing.Point(5, 572);
			this.btnStartSyncPWM.Name = "btnStartSyncPWM";
			this.btnStartSyncPWM.Size = new System.Drawing.Size(166, 28);
			this.btnStartSyncPWM.TabIndex = 651;
			this.btnStartSyncPWM.Tag = "0";
			this.btnStartSyncPWM.Text = "Start Synchronized PWM";
			this.btnStartSyncPWM.Click += new System.EventHandler(this.btnStartSyncPWM_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(6, 615);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(92, 28);
			this.btnExit.TabIndex = 163;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 649);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(1009, 24);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(391, 579);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(192, 18);
			this.label16.Text = "PWM Output High/Low Level";

			this.cboPWMLevel.Items.Add("0: Level no inverse, Sequence no inverse");
			this.cboPWMLevel.Items.Add("1: Level inverse, Sequence no inverse");
			this.cboPWMLevel.Items.Add("2. Level no inverse, Sequence inverse");
			this.cboPWMLevel.Items.Add("3. Level inverse, Sequence inverse");

			this.cboPWMLevel.Location = new System.Drawing.Point(589, 577);
			this.cboPWMLevel.Name = "cboPWMLevel";
			this.cboPWMLevel.Size = new System.Drawing.Size(306, 23);
			this.cboPWMLevel.TabIndex = 657;
			this.cboPWMLevel.SelectedIndexChanged += new System.EventHandler(this.cboPWMLevel_SelectedIndexChanged);
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// PwmConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1009, 673);
			this.Controls.Add(this.cboPWMLevel);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.tabPWM);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnSavePWM);
			this.Controls.Add(this.btnStartSyncPWM);
			this.Controls.Add(this.btnStopSyncPWM);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm608832";
			this.Text = "frm608832";
			this.Load += new System.EventHandler(this.frm608832_Load);
			this.Activated += new System.EventHandler(this.frm608832_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm608832_Closing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frm608832_MouseMove);
			this.tabPWM.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tbPWM.ResumeLayout(false);
			this.tbPWM1.ResumeLayout(false);
			this.tbPower_Safe.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    }
}
