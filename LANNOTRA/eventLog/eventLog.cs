/*
 * A user control that shows a scrolling event list, sized at construction from the given width and
 * height and filled with localized UI text. Messages passed to OnMessage are appended only while
 * the log checkbox is ticked, and ticking it first clears the intro lines. The buttons export the
 * current protocol's command table into the list, write every row through the IO object's protocol
 * logger and open the resulting file, or empty the list.
 */
namespace LANNOTRA;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

public class eventLog : UserControl
{
	private System.Windows.Forms.Button btnShowCmd;
	private System.Windows.Forms.CheckBox ckLogOption;
	private System.Windows.Forms.ListBox lstEvent;
	private System.Windows.Forms.Button btnSaveEvent;
	private System.Windows.Forms.Button btnClear;
	private LANNOTRA.CIO gIO;
	private ComponentUICtrl uiCtrl;
	private IContainer components = null;

	public eventLog(LANNOTRA.CIO io, int width, int height)
	{
		gIO = io;
		InitializeComponent();
		Size = new System.Drawing.Size(width, height);
		// The buttons sit 10 pixels above the bottom edge, and the other two copy this top so all
		// three stay in one row.
		btnSaveEvent.Top = height - btnSaveEvent.Height - 10;
		btnShowCmd.Top = btnSaveEvent.Top;
		btnClear.Top = btnSaveEvent.Top;
		lstEvent.Width = width;
		// With height 618 and 25-pixel controls, the buttons sit at 583 and the list gets 583 - 25
		// - 10 = 548 pixels.
		lstEvent.Height = btnSaveEvent.Top - ckLogOption.Height - 10;
		uiCtrl = new ComponentUICtrl(gIO, this);
		uiCtrl.GetUIText();
		// The English default is saved only when gIO reports no saved language, and this happens
		// before LoadUIText runs.
		if (!gIO.LangSaved)
		{
			Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
		}
		uiCtrl.LoadUIText();
		lstEvent.Items.Clear();
		// The designer's two intro rows are replaced by Var.msg_EnableLogCmd, one row per
		// newline-separated line, so a string with no newline gives a single row.
		string[] lines = Var.msg_EnableLogCmd.Split(new char[1] { '\n' });
		for (int i = 0; i < lines.Length; i++)
		{
			lstEvent.Items.Add(lines[i]);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		btnShowCmd = new System.Windows.Forms.Button();
		ckLogOption = new System.Windows.Forms.CheckBox();
		lstEvent = new System.Windows.Forms.ListBox();
		btnSaveEvent = new System.Windows.Forms.Button();
		btnClear = new System.Windows.Forms.Button();
		SuspendLayout();
		btnShowCmd.Location = new System.Drawing.Point(208, 579);
		btnShowCmd.Name = "btnShowCmd";
		btnShowCmd.Size = new System.Drawing.Size(163, 25);
		btnShowCmd.TabIndex = 119;
		btnShowCmd.Text = "Export Commands";
		btnShowCmd.Click += new System.EventHandler(btnShowCmd_Click);
		ckLogOption.Location = new System.Drawing.Point(3, 2);
		ckLogOption.Name = "ckLogOption";
		ckLogOption.Size = new System.Drawing.Size(250, 25);
		ckLogOption.TabIndex = 118;
		ckLogOption.Text = "Enable Log Configured Commands";
		ckLogOption.CheckStateChanged += new System.EventHandler(ckLogOption_CheckStateChanged);
		lstEvent.Items.AddRange(new object[2]
		{
			"When \"Enable Log Configured Commands\" Checked",
			"It will log the configured command and the response result."
		});
		lstEvent.Location = new System.Drawing.Point(1, 33);
		lstEvent.Name = "lstEvent";
		lstEvent.Size = new System.Drawing.Size(696, 530);
		lstEvent.TabIndex = 116;
		btnSaveEvent.Location = new System.Drawing.Point(3, 579);
		btnSaveEvent.Name = "btnSaveEvent";
		btnSaveEvent.Size = new System.Drawing.Size(177, 25);
		btnSaveEvent.TabIndex = 117;
		btnSaveEvent.Text = "Save to ..\\log_report\\";
		btnSaveEvent.Click += new System.EventHandler(btnSaveEvent_Click);
		btnClear.Location = new System.Drawing.Point(399, 579);
		btnClear.Name = "btnClear";
		btnClear.Size = new System.Drawing.Size(102, 25);
		btnClear.TabIndex = 115;
		btnClear.Text = "Clear";
		btnClear.Click += new System.EventHandler(btnClear_Click);
		AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		Controls.Add(btnShowCmd);
		Controls.Add(ckLogOption);
		Controls.Add(lstEvent);
		Controls.Add(btnSaveEvent);
		Controls.Add(btnClear);
		Name = "eventLog";
		Size = new System.Drawing.Size(699, 618);
		ResumeLayout(false);
	}

	public void OnMessage(string title, string msg)
	{
		// Messages arriving while the box is unchecked are dropped, not held back.
		if (ckLogOption.Checked)
		{
			lstEvent.Items.Add(title + "==>" + msg);
		}
	}

	private void btnSaveEvent_Click(object sender, EventArgs e)
	{
		string text = string.Empty;
		try
		{
			for (int i = 0; i < lstEvent.Items.Count; i++)
			{
				// Each call overwrites text, so only the path returned for the last item is
				// opened.
				gIO.LogProtocol(lstEvent.Items[i].ToString()); text = gIO.ProtocolLogFile;
			}
		}
		catch (Exception ex)
		{
			// An exception ends the loop, so later rows are not written, but text keeps the path
			// from the last successful row and that file can still open.
			EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
		}
		// Nothing opens when text stays empty (an exception or no items) or starts with ".txt",
		// since IndexOf must be above zero.
		if (text.IndexOf(".txt") > 0 && lstEvent.Items.Count > 0)
		{
			gIO.OpenFile(text);
		}
	}

	private void btnShowCmd_Click(object sender, EventArgs e)
	{
		// Clearing first means the export replaces any log rows being shown.
		lstEvent.Items.Clear();
		// A useProtocol below 1 lists the DCON table, and any other value lists Modbus. Each entry
		// adds three rows.
		if (gIO.useProtocol < 1)
		{
			List<LANNOTRA.DCONReg> list = gIO.ShowDCONTable();
			if (list.Count > 0)
			{
				foreach (LANNOTRA.DCONReg item in list)
				{
					lstEvent.Items.Add(item.cmdName);
					lstEvent.Items.Add("cmd = " + item.cmd);
					lstEvent.Items.Add("rec = " + item.rec);
				}
			}
			return;
		}
		List<LANNOTRA.ModbusReg> list2 = gIO.ShowModbusTable();
		if (list2.Count > 0)
		{
			foreach (LANNOTRA.ModbusReg item2 in list2)
			{
				lstEvent.Items.Add(item2.cmdName);
				lstEvent.Items.Add("cmd = " + item2.cmd);
				lstEvent.Items.Add("rec = " + item2.rec);
			}
		}
	}

	private void btnClear_Click(object sender, EventArgs e)
	{
		lstEvent.Items.Clear();
	}

	private void ckLogOption_CheckStateChanged(object sender, EventArgs e)
	{
		// Checking clears the intro lines, while unchecking leaves the list as is.
		if (ckLogOption.Checked)
		{
			lstEvent.Items.Clear();
		}
	}
}
