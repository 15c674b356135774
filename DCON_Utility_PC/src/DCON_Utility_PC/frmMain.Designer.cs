using System;

namespace DCON_Utility_PC
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.ProgressBar pBar;
		private System.Windows.Forms.ColumnHeader clmBaudrate;
		private System.Windows.Forms.ColumnHeader clmAddress;
		private System.Windows.Forms.ColumnHeader clmModule;
		private System.Windows.Forms.ListView lstV;
		private System.Windows.Forms.ColumnHeader clmChecksum;
		private System.Windows.Forms.ColumnHeader clmFormat;
		private System.Windows.Forms.ColumnHeader clmStatus;
		private System.Windows.Forms.ColumnHeader clmDescr;
        private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.ToolBarButton tlRemoteConfig;
		private System.Windows.Forms.ToolBarButton tlRUConfig;
		private System.Windows.Forms.ToolBarButton tlRemoteIO;
		private System.Windows.Forms.Button btnModbusTable;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel2;
        private System.Windows.Forms.StatusBarPanel statusBarPanel3;
        private System.Windows.Forms.StatusBarPanel statusBarPanel4;
        private System.Windows.Forms.TreeView treeV;
        private System.Windows.Forms.Timer searchTimer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolBar searchBar;
        private System.Windows.Forms.ToolBarButton tlTool;
        private System.Windows.Forms.SaveFileDialog svDlg;
        private System.Windows.Forms.OpenFileDialog opDlg;
		private System.Windows.Forms.ColumnHeader clmComment;
		private System.Windows.Forms.Button btnClearNode;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.TextBox txtMax;

		private static string titleStr = String.Empty;
		private static bool searchedStopped = true;
		private static int configIndex = 0;
		private static string VerStr = String.Empty;
		private System.Windows.Forms.ToolBarButton tlPort;



		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(DCON_Utility_PC.frmMain));
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.pBar = new System.Windows.Forms.ProgressBar();
			this.clmBaudrate = new System.Windows.Forms.ColumnHeader();
			this.clmAddress = new System.Windows.Forms.ColumnHeader();
			this.clmModule = new System.Windows.Forms.ColumnHeader();
			this.lstV = new System.Windows.Forms.ListView();
			this.clmChecksum = new System.Windows.Forms.ColumnHeader();
			this.clmFormat = new System.Windows.Forms.ColumnHeader();
			this.clmStatus = new System.Windows.Forms.ColumnHeader();
			this.clmDescr = new System.Windows.Forms.ColumnHeader();
			this.clmComment = new System.Windows.Forms.ColumnHeader();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel4 = new System.Windows.Forms.StatusBarPanel();
			this.btnModbusTable = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.treeV = new System.Windows.Forms.TreeView();
			this.searchTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnClearNode = new System.Windows.Forms.Button();
			this.searchBar = new System.Windows.Forms.ToolBar();
			this.tlPort = new System.Windows.Forms.ToolBarButton();
			this.tlTool = new System.Windows.Forms.ToolBarButton();
			this.svDlg = new System.Windows.Forms.SaveFileDialog();
			this.opDlg = new System.Windows.Forms.OpenFileDialog();
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.txtMax = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(res.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "port.ico");
			this.imgList.Images.SetKeyName(1, "start.ico");
			this.imgList.Images.SetKeyName(2, "stop.ico");
			this.imgList.Images.SetKeyName(3, "save.ico");
			this.imgList.Images.SetKeyName(4, "open.ico");
			this.imgList.Images.SetKeyName(5, "tool.ico");
			this.imgList.Images.SetKeyName(6, "debug.ico");
			this.imgList.Images.SetKeyName(7, "7k_Icons.ico");
			this.imgList.Images.SetKeyName(8, "Import.ico");
			this.imgList.Images.SetKeyName(9, "87k_Icons-1.ico");
			this.imgList.Images.SetKeyName(10, "datalogger.ico");
			this.imgList.Images.SetKeyName(11, "language.ico");
			this.imgList.Images.SetKeyName(12, "faq.ico");
			this.imgList.Images.SetKeyName(13, "cmd.ico");
			// 
			// pBar
			// 
			this.pBar.Location = new System.Drawing.Point(0, 575);
			this.pBar.Maximum = 6;
			this.pBar.Name = "pBar";
			this.pBar.Size = new System.Drawing.Size(332, 13);
			this.pBar.TabIndex = 73;
			this.pBar.Click += new System.EventHandler(this.pBar_Click);
			// 
			// clmBaudrate
			// 
			this.clmBaudrate.Text = "Baud Rate";
			this.clmBaudrate.Width = 85;
			// 
			// clmAddress
			// 
			this.clmAddress.Text = "Address";
			this.clmAddress.Width = 65;
			// 
			// clmModule
			// 
			this.clmModule.Text = "ID";
			this.clmModule.Width = 80;
			// 
			// lstV
			// 
			this.lstV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmModule,
            this.clmAddress,
            this.clmBaudrate,
            this.clmChecksum,
            this.clmFormat,
            this.clmStatus,
            this.clmDescr,
            this.clmComment});
			this.lstV.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstV.Location = new System.Drawing.Point(1208, 202);
			this.lstV.Name = "lstV";
			this.lstV.Size = new System.Drawing.Size(52, 321);
			this.lstV.TabIndex = 68;
			this.lstV.UseCompatibleStateImageBehavior = false;
			this.lstV.View = System.Windows.Forms.View.Details;
			// 
			// clmChecksum
			// 
			this.clmChecksum.Text = "Checksum";
			this.clmChecksum.Width = 83;
			// 
			// clmFormat
			// 
			this.clmFormat.Text = "Format";
			this.clmFormat.Width = 62;
			// 
			// clmStatus
			// 
			this.clmStatus.Text = "Status";
			this.clmStatus.Width = 120;
			// 
			// clmDescr
			// 
			this.clmDescr.Text = "Description";
			this.clmDescr.Width = 260;
			// 
			// clmComment
			// 
			this.clmComment.Text = "Comments";
			this.clmComment.Width = 240;
			// 
			// statusBar
			// 
			this.statusBar.Font = new System.Drawing.Font("Tahoma", 12F);
			this.statusBar.Location = new System.Drawing.Point(0, 586);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel2,
            this.statusBarPanel3,
            this.statusBarPanel4});
			this.statusBar.Size = new System.Drawing.Size(334, 27);
			this.statusBar.TabIndex = 75;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Text = "statusBarPanel1";
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Name = "statusBarPanel2";
			this.statusBarPanel2.Text = "statusBarPanel2";
			// 
			// statusBarPanel3
			// 
			this.statusBarPanel3.Name = "statusBarPanel3";
			this.statusBarPanel3.Text = "statusBarPanel3";
			// 
			// statusBarPanel4
			// 
			this.statusBarPanel4.Name = "statusBarPanel4";
			this.statusBarPanel4.Text = "statusBarPanel4";
			// 
			// btnModbusTable
			// 
			this.btnModbusTable.Location = new System.Drawing.Point(917, 12);
			this.btnModbusTable.Name = "btnModbusTable";
			this.btnModbusTable.Size = new System.Drawing.Size(105, 41);
			this.btnModbusTable.TabIndex = 78;
			this.btnModbusTable.Text = "Modbus Editor";
			this.btnModbusTable.UseVisualStyleBackColor = true;
			this.btnModbusTable.Visible = false;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// treeV
			// 
			this.treeV.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.treeV.Location = new System.Drawing.Point(3, 3);
			this.treeV.Name = "treeV";
			this.treeV.PathSeparator = "-";
			this.treeV.Size = new System.Drawing.Size(326, 506);
			this.treeV.TabIndex = 80;
			this.treeV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeV_AfterSelect);

			this.treeV.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeV_NodeMouseClick);

			// 
			// searchTimer
			// 
			this.searchTimer.Tick += new System.EventHandler(this.searchTimer_Tick);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.treeV);
			this.panel1.Location = new System.Drawing.Point(0, 59);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(332, 512);
			this.panel1.TabIndex = 83;
			// 
			// btnClearNode
			// 
			this.btnClearNode.Location = new System.Drawing.Point(355, 514);
			this.btnClearNode.Name = "btnClearNode";
			this.btnClearNode.Size = new System.Drawing.Size(322, 24);
			this.btnClearNode.TabIndex = 81;
			this.btnClearNode.Text = "Clear";
			this.btnClearNode.UseVisualStyleBackColor = true;
			this.btnClearNode.Click += new System.EventHandler(this.btnClearNode_Click);
			// 
			// searchBar
			// 
			this.searchBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlPort,
            this.tlTool});
			this.searchBar.DropDownArrows = true;
			this.searchBar.ImageList = this.imgList;
			this.searchBar.Location = new System.Drawing.Point(0, 0);
			this.searchBar.Name = "searchBar";
			this.searchBar.ShowToolTips = true;
			this.searchBar.Size = new System.Drawing.Size(334, 60);
			this.searchBar.TabIndex = 84;
			this.searchBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.searchBar_ButtonClick);
			// 
			// tlPort
			// 
			this.tlPort.ImageIndex = 1;
			this.tlPort.Name = "tlPort";
			this.tlPort.Tag = "comport";
			this.tlPort.ToolTipText = "Re-Search";
			// 
			// tlTool
			// 
			this.tlTool.ImageIndex = 13;
			this.tlTool.Name = "tlTool";
			this.tlTool.Tag = "terminal";
			this.tlTool.ToolTipText = "Command Line";
			// 
			// svDlg
			// 
			this.svDlg.FileName = "Cmd_Config";
			this.svDlg.Filter = "*.txt | *.csv";
			// 
			// opDlg
			// 
			this.opDlg.FileName = "Cmd_Config";
			this.opDlg.Filter = "*.txt | *.csv";
			// 
			// timer2
			// 
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// txtMax
			// 
			this.txtMax.Location = new System.Drawing.Point(366, 345);
			this.txtMax.Name = "txtMax";
			this.txtMax.Size = new System.Drawing.Size(56, 22);
			this.txtMax.TabIndex = 85;
			this.txtMax.Text = "4";
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(334, 613);
			this.Controls.Add(this.btnClearNode);
			this.Controls.Add(this.txtMax);
			this.Controls.Add(this.searchBar);
			this.Controls.Add(this.btnModbusTable);
			this.Controls.Add(this.pBar);
			this.Controls.Add(this.lstV);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(res.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.Text = "frmMain";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Activated += new System.EventHandler(this.frmMain_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}
	}
}
