/*
 * Polls a hot-swap I/O unit one slot at a time and shows each slot's module ID, firmware and
 * configuration status on the form. Each RunMonitor call reads one slot through RU87Protocol,
 * repaints that slot's LED and status label, then moves updateSlotIndex on in a round-robin. The
 * timer toggles flashTime, and the drawing code switches between two colours on it to make
 * indicators blink. InitUI builds the per-slot control arrays that the polling code indexes by
 * slot, so it has to have run first. The save handler turns the offline slot configurations into
 * INI-style lines, and the event handlers act only while activated is true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;


namespace LANNOTRA
{
	public partial class frmRU:Form
	{
		/// <summary>
		/// Returns the ticks this pass took, measured from startLoopTime. That measurement is taken
		/// after the catch, so a failed pass is timed as well. A failed pass skips the index
		/// advance, so the same slot is retried on the next call.
		/// </summary>
		public uint RunMonitor()
		{
			// step holds the slot being scanned, so the exception text can name it.
			int step=0;
			short slot=0;
			bool needReconfig=true;
			byte data =0;
			int d=0;
			float f=0;
			short z=0;
			long tickCount;
			uint loopTime=0;
			ushort startPos=0;
			ushort length=0;

			try
			{
				#region Incremental Scan
				startLoopTime=gIO.GetTicks();
				// updateFinished stays false for the whole pass. It becomes true only at the end
				// of the try block, so an exception leaves it false.
				gIO.updateFinished=false;
				if (!gIO.isOffline)
				{
					// An ID shorter than two characters makes Substring throw, and the catch below
					// reports it.
					if(ID.Substring(0,2)=="ET")
					{
						if(!flashTime) DrawButton(ledConfig,Color.Black,Color.Red);
						else DrawButton(ledConfig,Color.Black,Color.Maroon);
					}
					step=updateSlotIndex;
					GetSlotData(updateSlotIndex);
					// Short pauses separate the consecutive protocol requests to the unit.
					System.Threading.Thread.Sleep(2);
					#region Read Configuration Status
					GetConfigStatus(updateSlotIndex);
					System.Threading.Thread.Sleep(5);
					#endregion

					// needReconfig stays true only for status 0, 1, 2, 128 or 129. For example,
					// status 5 gives a steady lime ready LED, while status 0 makes it blink lime
					// and dark slate grey. After a timeout, slotConfigStatus still holds the
					// previously read value.
					needReconfig=true;
					if((slotConfigStatus[updateSlotIndex]>=3 && slotConfigStatus[updateSlotIndex]<128) || slotConfigStatus[updateSlotIndex]>129)
						needReconfig=false;
					if(!needReconfig)
					{
						DrawButton(ledRdy,Color.Black,Color.Lime);
					}
					else
					{
						if(!flashTime) DrawButton(ledRdy,Color.Black,Color.Lime);
						else DrawButton(ledRdy,Color.Black,Color.DarkSlateGray);
					}
				}
				#endregion

				// With slotCount 8, the index runs 6, 7, 0, 1 and so on.
				updateSlotIndex++;
				updateSlotIndex%=slotCount;
				#region Process Event
				// Lets pending UI messages run, including timer ticks that toggle flashTime.
				Application.DoEvents();
				#endregion
				gIO.oneLoopTime=gIO.GetTicks()-startLoopTime;
				gIO.updateFinished=true;

			}
			catch(Exception e)
			{

 				statusBar.Text="RunMonitor Exception at step  " + step.ToString() + "  " + e.Message; 
			}
			return (uint)(gIO.GetTicks()-startLoopTime);
		}

		private void UpdateOfflineIO()
		{
		}
		/// <summary>
		/// Does nothing when the ID request returns non-zero, so the slot's previous ID and label
		/// stay as they were.
		/// </summary>
		private void GetSlotData(short slot)
		{
			short ret=0;
			uint firm=0;
			string id=string.Empty;

			CmdDebug cmdD=new CmdDebug("GetHotSwapSlotID"+slot.ToString());
			ret =RU87Protocol.GetHotSwapSlotID(gIO,ref cmdD,slot,ref id);
			if (ret == 0)	//Get Cfg ID OK
			{
				
				// Any ID under five characters is treated as an empty slot, and no firmware
				// request is made for it.
				if(id.Length<5)
				{
					currentSlotID[slot]="Empty";
					lbScanIO[slot].Text="Empty";
				}
				else
				{
					currentSlotID[slot]=id;
					lbScanIO[slot].Text=id;
				cmdD=new CmdDebug("GetHotSwapSlotFirm"+slot.ToString());
					// currentSlotFirmV takes firm whatever this call returns.
					ret =RU87Protocol.GetHotSwapSlotFirm(gIO,ref cmdD,slot,ref firm);
					currentSlotFirmV[slot]=firm;
				}
			}
		}
		/// <summary>
		/// Reads one slot's status code and shows it as an LED colour, a coloured label and a text
		/// message. On a non-zero return, only the label text changes to a timeout message.
		/// </summary>
		private void GetConfigStatus(short slot)
		{
			short ret=0;
			short status=0;
			CmdDebug cmdD=new CmdDebug("GetHotSwapSlotStatus"+slot.ToString());
			ret = RU87Protocol.GetHotSwapSlotStatus(gIO,ref cmdD,slot,ref status);

			// Only eight LEDs exist, so a slot of 8 or more makes L[slot] throw.
			PictureBox[] L={L0,L1,L2,L3,L4,L5,L6,L7};
			
			if (ret == 0)
			{
				slotConfigStatus[slot]=status;
				// btnLoadConfig is shared by all slots, so its state reflects whichever slot was
				// polled last.
				if(status>=128)
				{
					btnLoadConfig.Enabled=false;
				}
				else
				{
					btnLoadConfig.Enabled=true;
				}

				//Configuration not OK
				if(status==1 || status==2)
				{
					if (!flashTime) DrawButton(L[slot],Color.Black,Color.Red);
					else DrawButton(L[slot],Color.Black,Color.Maroon);
					lbSlotStatus[slot].BackColor=Color.Yellow;
					lbSlotStatus[slot].ForeColor=Color.Black;
				}
				else if(status==0 || status==128)//Configuration is OK
				{
					DrawButton(L[slot],Color.Black,Color.Maroon);
					lbSlotStatus[slot].BackColor=Color.White;
					lbSlotStatus[slot].ForeColor=Color.Black;
				}
				else 
				{
					DrawButton(L[slot],Color.Black,Color.Red);
					lbSlotStatus[slot].BackColor=Color.Red;
					lbSlotStatus[slot].ForeColor=Color.White;
					// Code 13 also hands the slot to ForceToEmpty.
					if(status==13)
					ForceToEmpty(slot);//Force to Empty
				}

				// The code is shown as two hex digits followed by its text. For example, 11
				// becomes "[0B] Module response failed", and 13 falls through to the unknown text.
				switch(status)
				{
					case 0x00:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] OK";
						break;
					case 0x01:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Module scanned in Empty slot";
						break;
					case 0x02:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Commands not compiable";
						break;
					case 0x03:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Configuration failed";
						break;
					case 0x04:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Configuration command wrong format";
						break;
					case 0x05:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Set configuration failed";
						break;
					case 0x06:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Can not find module";
						break;
					case 0x07:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Incorrect module name";
						break;
					case 0x08:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Internal INIT* pin failed";
						break;
					case 0x09:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Module address over 255 (FFh)";
						break;
					case 0x0A:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Command count different";
						break;
					case 0x0B:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Module response failed";
						break;
					case 0x0C:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Module name invalid";
						break;
					case 0x80:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Auto Config. Disabled and initialize ok";
						break;
					case 0x81:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Auto Config. Disabled and internal INIT* pin failed";
						break;
					case 0x82:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] Auto Config. and module address over 255 (FFh)";
						break;
					default:
						lbSlotStatus[slot].Text="[" + String.Format("{0:X2}",status)+ "] unknown error code";
						break;
				}
			}
			else
			{
				lbSlotStatus[slot].Text="Time Out  Error";
			}
		}
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Each tick flips the blink phase, so one full blink cycle spans two timer intervals.
			flashTime=!flashTime;
		}
		private void btnSaveEvent_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each event line is logged separately, keyed by the module ID. A failure is
				// passed to EventCenter instead of being thrown.
				for(int i=0;i<lstEvent.Items.Count;i++)
				Document.TLog(gIO.module.ID,lstEvent.Items[i].ToString());
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message,"Exception at SaveEventMessage");
			}
		}
		private void btnSaveConfig_Click(object sender, System.EventArgs e)
		{
			bool hasConfig=false;
			for(int j=0;j<slotCount;j++)
			{
				// Index 0 counts as no selection, so at least one slot needs a later entry before
				// anything is saved.
				if(cboConfigID[j].SelectedIndex>0)
				{
					hasConfig=true;
				}
			}
			if(hasConfig)
			{
				// Event handlers ignore events while activated is false. The finally block
				// restores it even if building the lines throws.
				this.activated=false;
		
				List<string> strList=new List<string>();
				frmDes fDes=new frmDes(clientP,null,false,"");
				try
				{
				if(fDes.ShowDialog()==DialogResult.OK)
				{
					string[] des=frmDes.Description.Split('\n');
					string[] stdFormat={"Engineering Format","","Hex Format","Raw Hex Format"};
					short curUnit=0;
					strList.Add("[SYSTEM]");
					// The module ID must contain a hyphen. The part after the first hyphen becomes
					// the unit, so "X-12" gives "UNIT = 12".
					string[] gateDes=gIO.module.ID.Split('-');
					strList.Add("UNIT = " + gateDes[1]);
					strList.Add("[COMMENTS]");
					// Splitting on '\n' and trimming '\r' turns CRLF description text into one
					// comment line per line.
					for(int i=0;i<des.Length;i++)
						strList.Add(des[i].Trim('\r'));
					strList.Add(" ");
					List<string> strCons=new List<string>();
					#region config Normal Case
					for(short s=0;s<slotCount;s++)
					{
						string aliasID=offIO[s].module.ID;
						// Slots whose ID is a single space or "Empty" are left out of both
						// sections.
						if (aliasID!=" " && aliasID!="Empty")
						{
							strList.Add("["+"Slot"+s.ToString()+" Configurations"+"]");
							strList.Add("ID=" + aliasID);
							strList.Add("Firmware=" + String.Format("{0:X4}h",offIO[s].module.hVersion));
							if(offIO[s].module.moduleDLL!=null)
							{
								// The plugin is loaded from system\ioLib under the application
								// path and created from namespace plus class name. Execute runs on
								// the slot's offline object before its title and description lists
								// are read below.
								string DLLPath=Platform.GetAppPath()+"\\system\\ioLib\\"+offIO[s].module.moduleDLL+".dll";
								Assembly DLL = Assembly.LoadFrom(DLLPath);
								IPlugin processObj = (IPlugin)DLL.CreateInstance(offIO[s].module.moduleNameSpace+"."+offIO[s].module.moduleClass);
								processObj.Execute(offIO[s],false,false);
							}
							// end walks cmdDescList in step with offlineTitleList, so titles and
							// descriptions pair by position. It advances even when a line is
							// skipped.
							int end=0;
							if(offIO[s].offlineTitleList.Count>0 && offIO[s].cmdDescList.Count>0)
							foreach(string name in offIO[s].offlineTitleList)
							{
								int pos=-1;
								string command=offIO[s].GetCmd(name,ref pos);
								// A title line is written only when GetCmd sets pos and the
								// matching description is non-empty.
								if(pos!=-1 && offIO[s].cmdDescList[end]!="")
								{
									string titleLine=string.Format("{0} = {1}",name,offIO[s].cmdDescList[end]);
									string description=offIO[s].cmdDescList[end];
									strList.Add(titleLine);
								}
								end++;
							}
						}
					}
					#endregion
					#region Config Fdbk Case
					for(short s=0;s<slotCount;s++)
					{
						if (offIO[s].module.ID!=" " && offIO[s].module.ID !="Empty") 
						{
							if(strList!=null)
							{
								strList.Add("["+"Slot"+s.ToString()+"]");
								strList.Add("ID=" + offIO[s].module.ID);
								// TOTAL is unpadded hex, while command keys use two hex digits.
								// For example, 12 commands give TOTAL=C and keys C00 through C0B.
								strList.Add("TOTAL=" + String.Format("{0:X}",offIO[s].offlineCmdList.Count));
								for(int i=0;i<offIO[s].offlineCmdList.Count;i++)
								{
									strList.Add("C" + String.Format("{0:X2}",i) + "=" + offIO[s].offlineCmdList[i]);
								}
							}
						}
					}
					#endregion
				}
				}
				finally
				{
				fDes.Dispose();
				activated=true;
				}
			
				string appPath=FileUtil.GetAppPath()+"Auto_Config\\";
				SaveFileDialog saveFileDialog1=new SaveFileDialog();
				saveFileDialog1.Filter ="INI files (*.ini)|*.INI";
				saveFileDialog1.InitialDirectory=appPath;
				// If the description dialog was cancelled, strList is empty and the save dialog is
				// never shown.
				if(strList.Count>0 && saveFileDialog1.ShowDialog()==DialogResult.OK)
				{
					// Splits the chosen path into folder and file name for Log. For example,
					// "C:\a\b.ini" gives "C:\a\" and "b.ini".
					string[] path=saveFileDialog1.FileName.Split('\\');
					string fName=path[path.Length-1];
					appPath=saveFileDialog1.FileName.Substring(0,saveFileDialog1.FileName.Length -fName.Length);
					Log slog=new Log(appPath,fName);
					// The file is opened for overwrite and then receives the whole list.
					slog.OpenOverwrite("");
					slog.Overwrite(strList);
				}
			}
			else
			{
				MessageBox.Show("No Module Be Selected","Error");
			}
		}
		public void OnExceptionMessage(string exceptionSource,string msg)//Event Handler
		{
			if(activated) MessageBox.Show(exceptionSource,msg);//Fatal Error
		}
		/// <summary>
		/// Routes a graded event to the event list, the status bar or a message box. Events that
		/// arrive while activated is false are dropped entirely.
		/// </summary>
		public void OnConfigEvent(int grade, string title, string message)
		{
			if(activated)//Refuse handle Event
			{
				switch(grade)
				{
					case EVENT_GRADE.INFO:
					case EVENT_GRADE.DEBUG:
						// INFO and DEBUG events are listed only when logging is ticked and the
						// title contains none of the three phrases. They always go to the status
						// bar.
						if(ckLogOption.Checked)
						{
							//We don't want to log following items in the list
							if(title.IndexOf("Analog Input Under Range")<0 &&
								title.IndexOf("Analog Input Exceed Range")<0 &&
								title.IndexOf("Host WDT Timeout")<0)
								lstEvent.Items.Add(title+"==>"+message);
						}
						statusBar.Text=title+"==>"+message;
						Application.DoEvents();
						break;
					case EVENT_GRADE.ERROR:
						MessageBox.Show(message,title);
						lstEvent.Items.Add(title+"==>"+message);
						break;
					case EVENT_GRADE.FATAL:
						if(ckLogOption.Checked) lstEvent.Items.Add(title+"==>"+message);
						MessageBox.Show(Var.msg_CommunicationConfigInfo,message);
						// A fatal event clears runFlag and closes the form.
						runFlag=false;
						Close();
						break;
					case EVENT_GRADE.WARN:
						lstEvent.Items.Add(title+"==>"+message);
						MessageBox.Show(Var.msg_CommunicationConfigError, message);
						break;
					case EVENT_GRADE.MODBUS_EVENT:
						MessageBox.Show(Var.msg_ModbusConfigInfo,title);
						lstEvent.Items.Add(title+"==>"+message);
						break;
				}
				Application.DoEvents();
			}
		}
		/// <summary>
		/// Builds one row of controls per slot on the auto-config tab, plus a scanned-ID label on
		/// the scanned panel. Each row sits at formYoffset + i*slotHeight, so slot 2 lands at 40 +
		/// 64 = 104.
		/// </summary>
		private void InitUI()
		{
			int leftOffset=40;
			int verticalPitch=15;
			int verticalOffset=23;
			int slotHeight=32;
			int formYoffset=40;

			this.btnConfig=new Button[this.slotCount];
			this.cboConfigID=new ComboBox[this.slotCount];
			this.lbSlotIndex=new Label[this.slotCount];
			this.lbSlotAdd=new Label[this.slotCount];
			this.lbSlotStatus=new Label[this.slotCount];
			this.lbScanIO=new Label[this.slotCount];
			for(int i=0;i<this.slotCount;i++)
			{
				#region Combo List
				//SlotID
				this.cboConfigID[i]=new ComboBox();
				this.cboConfigID[i].Width=80;
				this.cboConfigID[i].Height=verticalOffset;
				this.cboConfigID[i].Name="IOList"+i.ToString();
				// Tag carries the slot index for the shared change and click handlers.
				this.cboConfigID[i].Tag=i;
				this.cboConfigID[i].Font=new Font(FontFamily.GenericSerif,11,FontStyle.Regular);
				this.cboConfigID[i].Location=new Point(verticalPitch,formYoffset+i*slotHeight);
				// The module list is reloaded once for every slot.
				List<string> list=OffLineIO.Load87KList();
				foreach(string tmp in list)
				{
					this.cboConfigID[i].Items.Add(tmp);
				}
				this.cboConfigID[i].SelectedIndexChanged+=new System.EventHandler(this.OnSelectIOChanged);
				this.tbAotoConfig.Controls.Add(this.cboConfigID[i]);
				#endregion
				#region Slot Addr
				//Slot Add
				this.lbSlotAdd[i]=new Label();
				this.lbSlotAdd[i].Width=leftOffset;
				this.lbSlotAdd[i].Height=verticalOffset;
				this.lbSlotAdd[i].Name="SlotIndex"+i.ToString();
				// In address mode a slot's address is netAddress + i - 128, otherwise it is
				// netAddress + i + 1, shown as hex. For example, netAddress 133 in address mode
				// gives slot 0 the address 05.
				if (this.addressMode)
					this.lbSlotAdd[i].Text=String.Format("{0:X2}",i + gIO.netAddress-128);
				else
					this.lbSlotAdd[i].Text=String.Format("{0:X2}",i + gIO.netAddress+1);
				this.lbSlotAdd[i].BackColor=Color.White;
				this.lbSlotAdd[i].Font=new Font(FontFamily.GenericSerif,11,FontStyle.Regular);
				this.lbSlotAdd[i].Location=new Point(120,formYoffset+i*slotHeight);
				this.tbAotoConfig.Controls.Add(this.lbSlotAdd[i]);
				#endregion
				#region Scan Slot Status
				//Slot Status
				this.lbSlotStatus[i]=new Label();
				this.lbSlotStatus[i].Width=305;
				this.lbSlotStatus[i].Height=verticalOffset;
				this.lbSlotStatus[i].Name="SlotStatus"+i.ToString();
				this.lbSlotStatus[i].Text="-";
				this.lbSlotStatus[i].TextAlign=ContentAlignment.TopCenter;
				this.lbSlotStatus[i].ForeColor=Color.Black;
				this.lbSlotStatus[i].BackColor=Color.White;
				this.lbSlotStatus[i].Font=new Font(FontFamily.GenericSerif,11,FontStyle.Regular);
				this.lbSlotStatus[i].Location=new Point(180,formYoffset+i*slotHeight);
				this.tbAotoConfig.Controls.Add(this.lbSlotStatus[i]);
				#endregion
				#region Button
				this.btnConfig[i]=new Button();
				this.btnConfig[i].Width=btnWriteTo87Pn.Width;
				this.btnConfig[i].Height=verticalOffset;
				this.btnConfig[i].Text="Configure";
				this.btnConfig[i].Name="Config_"+i.ToString();
				this.btnConfig[i].Tag=i;
				this.btnConfig[i].Font=new Font(FontFamily.GenericSerif,11,FontStyle.Regular);
				this.btnConfig[i].Location=new Point(this.btnWriteTo87Pn.Left,formYoffset+i*slotHeight);
				this.btnConfig[i].Click +=new System.EventHandler(this.OnConfigureIO);
				this.tbAotoConfig.Controls.Add(btnConfig[i]);
				#endregion
				#region Scan Status
				//Scan List
				this.lbScanIO[i]=new Label();
				this.lbScanIO[i].Width=80;
				this.lbScanIO[i].Height=verticalOffset;
				this.lbScanIO[i].BackColor=Color.Aqua;
				this.lbScanIO[i].Font=new Font(FontFamily.GenericSerif,11,FontStyle.Regular);
				this.lbScanIO[i].Name="ScanIO"+i.ToString();
				this.lbScanIO[i].Text="Empty";
				this.lbScanIO[i].ForeColor=Color.Black;
				this.lbScanIO[i].BackColor=Color.White;
				this.lbScanIO[i].Location=new Point(this.lbScanned.Left+10,formYoffset+i*slotHeight);
				this.panelScanned.Controls.Add(this.lbScanIO[i]);
				#endregion
			}
		}
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			// Only the on-screen list is cleared; lines already saved through TLog are kept.
			this.lstEvent.Items.Clear();
		}
	}
		
}
