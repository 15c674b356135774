/*
 * Runs a Windows Forms panel for one 16-channel digital I/O card, where each channel can be
 * switched between input and output, inputs show as ON/OFF labels and outputs as check boxes.
 * Config, output and input words go to and from the card through pac8050W calls addressed by
 * slotIndex. Var.toBinary and Var.BitToLong turn those words into 16-element 0/1 byte arrays and
 * back. uioBit and DOBits keep the last known config and output bits, because every write sends
 * all 16 channels at once. Whenever code sets control values, the activated flag is cleared so the
 * handlers those changes raise do not write to the card. RunMonitor refreshes inputs and outputs
 * once on Load and is public so an outside loop can repeat it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
// user defined
using pac_i8050WNet;

namespace LANNOTRA
{
	/// <summary>
	/// Each form is bound to one CIO and the card slot it names. The three control arrays map
	/// channel number i to its mode box, output check box and input label.
	/// </summary>
	public class frm8050W : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared with FormUICtrl and the outside loop. It carries the slot, timing, quit and
		/// update flags.
		/// </summary>
		public CIO gIO;
		public bool updateFinished = true;
		private System.Drawing.Color offColor;
		private System.Drawing.Color onColor;
		private System.Drawing.Color offForeColor;
		private System.Drawing.Color onForeColor;
		/// <summary>
		/// Tick value taken at the start of RunMonitor, used for both elapsed-time results.
		/// </summary>
		private	double startLoopTime = 0.0;
		public bool canShutdown = false;
		public bool gotFocus = false;
		/// <summary>
		/// Set once in the constructor and passed to every pac8050W call, so all reads and writes
		/// go to this slot.
		/// </summary>
		private byte slotIndex = 0;

		private FormUICtrl uiCtrl;
		private System.Windows.Forms.Label lbDI12;
		private System.Windows.Forms.Label lbDI9;
		private System.Windows.Forms.Label lbDI13;
		private System.Windows.Forms.Label lbDI8;
		private System.Windows.Forms.Label lbDI15;
		private System.Windows.Forms.Label lbDI10;
		private System.Windows.Forms.Label lbDI11;
		private System.Windows.Forms.Label lbDI14;
		private System.Windows.Forms.Label lbDI4;
		private System.Windows.Forms.Label lbDI1;
		private System.Windows.Forms.Label lbDI5;
		private System.Windows.Forms.Label lbDI0;
		private System.Windows.Forms.Label lbDI7;
		private System.Windows.Forms.Label lbDI2;
		private System.Windows.Forms.Label lbDI3;
		private System.Windows.Forms.Label lbDI6;
		private System.Windows.Forms.CheckBox ckDO15;
		private System.Windows.Forms.CheckBox ckDO14;
		private System.Windows.Forms.CheckBox ckDO13;
		private System.Windows.Forms.CheckBox ckDO12;
		private System.Windows.Forms.CheckBox ckDO11;
		private System.Windows.Forms.CheckBox ckDO10;
		private System.Windows.Forms.CheckBox ckDO9;
		private System.Windows.Forms.CheckBox ckDO8;

		/// <summary>
		/// Filled by ConfigID. Index equals channel number, and the refresh loops walk all 16
		/// entries.
		/// </summary>
		private System.Windows.Forms.ComboBox[] uConfig = new System.Windows.Forms.ComboBox[16];
		private System.Windows.Forms.CheckBox[] uDO = new System.Windows.Forms.CheckBox[16];
		private System.Windows.Forms.Label[] uDI = new System.Windows.Forms.Label[16];
		private System.Windows.Forms.ComboBox cboMode15;
		private System.Windows.Forms.ComboBox cboMode14;
		private System.Windows.Forms.ComboBox cboMode13;
		private System.Windows.Forms.ComboBox cboMode12;
		private System.Windows.Forms.ComboBox cboMode11;
		private System.Windows.Forms.ComboBox cboMode10;
		private System.Windows.Forms.ComboBox cboMode9;
		private System.Windows.Forms.ComboBox cboMode8;
		private System.Windows.Forms.Label lbCh15;
		private System.Windows.Forms.Label lbCh14;
		private System.Windows.Forms.Label lbCh13;
		private System.Windows.Forms.Label lbCh12;
		private System.Windows.Forms.Label lbCh11;
		private System.Windows.Forms.Label lbCh10;
		private System.Windows.Forms.Label lbCh9;
		private System.Windows.Forms.Label lbCh8;
		private System.Windows.Forms.CheckBox ckDO7;
		private System.Windows.Forms.CheckBox ckDO6;
		private System.Windows.Forms.CheckBox ckDO5;
		private System.Windows.Forms.CheckBox ckDO4;
		private System.Windows.Forms.CheckBox ckDO3;
		private System.Windows.Forms.CheckBox ckDO2;
		private System.Windows.Forms.CheckBox ckDO1;
		private System.Windows.Forms.CheckBox ckDO0;
		private System.Windows.Forms.ComboBox cboMode7;
		private System.Windows.Forms.ComboBox cboMode6;
		private System.Windows.Forms.ComboBox cboMode5;
		private System.Windows.Forms.ComboBox cboMode4;
		private System.Windows.Forms.ComboBox cboMode3;
		private System.Windows.Forms.ComboBox cboMode2;
		private System.Windows.Forms.ComboBox cboMode1;
		private System.Windows.Forms.ComboBox cboMode0;
		private System.Windows.Forms.Label lbCh7;
		private System.Windows.Forms.Label lbCh6;
		private System.Windows.Forms.Label lbCh5;
		private System.Windows.Forms.Label lbCh4;
		private System.Windows.Forms.Label lbCh3;
		private System.Windows.Forms.Label lbCh2;
		private System.Windows.Forms.Label lbCh1;
		private System.Windows.Forms.Label lbCh0;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
        private ComboBox cbo07;
        private Label label1;
        private ComboBox cbo15;
        private Label label4;
		// user defined
		private byte[] DOBits = new byte[16];
		private byte[] DIBits = new byte[16];
		/// <summary>
		/// Current direction bits, 1 for DO and 0 for DI. They are packed whole on each config
		/// write, so a single-channel change keeps the other 15 as last read.
		/// </summary>
		private byte[] uioBit = new byte[16];
		private bool runFlag = false;
		/// <summary>
		/// While false, SetUIOConfig and Write_DOBit skip their card writes, so values set by code
		/// are not sent back.
		/// </summary>
		private bool activated = false;
		/// <summary>
		/// Counts calls to UI_Activated.
		/// </summary>
		private int updateCount = 0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The card slot is read from io here and kept in a field of this instance, so each form
		/// addresses its own card.
		/// </summary>
		public frm8050W(CIO io)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			gIO = io;
			// FormUICtrl gets both the CIO and this form, and it loads the UI text on Load.
			uiCtrl = new FormUICtrl(gIO, this);
			// slotLocate is cast to byte, so only its low 8 bits are kept.
			slotIndex = (byte)io.slotLocate;
			// The arrays must be filled before GetUIOConfig, which indexes them for all 16
			// channels.
			ConfigID();
			GetUIOConfig();
		}

		/// <summary>
		/// Array index i must match the Tag of each mode box and output check box, because the
		/// handlers parse Tag to pick the channel.
		/// </summary>
		private void ConfigID()
		{
			uConfig[0] = this.cboMode0;		
			uConfig[1] = this.cboMode1;		
			uConfig[2] = this.cboMode2;		
			uConfig[3] = this.cboMode3;		
			uConfig[4] = this.cboMode4;		
			uConfig[5] = this.cboMode5;		
			uConfig[6] = this.cboMode6;		
			uConfig[7] = this.cboMode7;		
			uConfig[8] = this.cboMode8;		
			uConfig[9] = this.cboMode9;		
			uConfig[10] = this.cboMode10;	
			uConfig[11] = this.cboMode11;	
			uConfig[12] = this.cboMode12;	
			uConfig[13] = this.cboMode13;	
			uConfig[14] = this.cboMode14;	
			uConfig[15] = this.cboMode15;	

			uDO[0] = this.ckDO0;		
			uDO[1] = this.ckDO1;		
			uDO[2] = this.ckDO2;		
			uDO[3] = this.ckDO3;		
			uDO[4] = this.ckDO4;		
			uDO[5] = this.ckDO5;		
			uDO[6] = this.ckDO6;		
			uDO[7] = this.ckDO7;		
			uDO[8] = this.ckDO8;		
			uDO[9] = this.ckDO9;		
			uDO[10] = this.ckDO10;		
			uDO[11] = this.ckDO11;		
			uDO[12] = this.ckDO12;		
			uDO[13] = this.ckDO13;		
			uDO[14] = this.ckDO14;		
			uDO[15] = this.ckDO15;		

			uDI[0] = this.lbDI0;		
			uDI[1] = this.lbDI1;		
			uDI[2] = this.lbDI2;		
			uDI[3] = this.lbDI3;		
			uDI[4] = this.lbDI4;		
			uDI[5] = this.lbDI5;		
			uDI[6] = this.lbDI6;		
			uDI[7] = this.lbDI7;		
			uDI[8] = this.lbDI8;		
			uDI[9] = this.lbDI9;		
			uDI[10] = this.lbDI10;		
			uDI[11] = this.lbDI11;		
			uDI[12] = this.lbDI12;		
			uDI[13] = this.lbDI13;		
			uDI[14] = this.lbDI14;		
			uDI[15] = this.lbDI15;		
		}

		/// <summary>
		/// Passes through the module ID held by the CIO.
		/// </summary>
		public string ID
		{
			get
			{
				return gIO.module.ID;
			}
		}

		/// <summary>
		/// Runs for every change of a mode box, including changes made in code by GetUIOConfig. The
		/// activated flag keeps those from being written back to the card.
		/// </summary>
		private void SetUIOConfig(object sender, System.EventArgs e)
		{
			// 1 : DO 
			// 0 : DI
			ushort uiocfg = 0;
			// Example: picking "DO" in cboMode3 while activated gives Tag "3", so uioBit[3]
			// becomes 1 and the packed word is written with the other bits as before.
			if (activated)
			{
				// The Tag holds the channel number 0 to 15, and the box's items are "DI", "DO", so
				// SelectedIndex 0 or 1 is the config bit itself.
				short index = Int16.Parse(((Control)sender).Tag.ToString());
				uioBit[index] = (byte)(((ComboBox)sender).SelectedIndex);
				// The whole 16-channel config is written as one word, so uioBit must mirror the
				// card for the channels that are not being changed.
				uiocfg = (ushort)Var.BitToLong(uioBit, 16);
				pac8050W.UDIO_WriteConfig_16(slotIndex, uiocfg);
			}
			// Reading back after the write makes the boxes and the visible DI/DO controls show
			// what the card accepted.
			GetUIOConfig();
		}

		/// <summary>
		/// Reloads the channel directions from the card. Only one of the DO check box or DI label
		/// is shown per channel, depending on its bit.
		/// </summary>
		private void GetUIOConfig()
		{
			//! digit value: 0/1	
			// 1 : DO 
			// 0 : DI
			ushort uiocfg = 0;
			// Receives one 0/1 byte per channel from the config word.
			byte[] BinaryStr = new byte[16];

			// Cleared while SelectedIndex is set in code so SetUIOConfig does not write to the
			// card during the refresh.
			activated = false;
			// The card, not uioBit, is the source here, so the boxes end up showing what the card
			// holds.
			uiocfg = pac8050W.UDIO_ReadConfig_16(slotIndex);
			
			Var.toBinary(uiocfg, 16, BinaryStr);	

			for (int i=0; i<16; i++)
			{					
				uioBit[i] = BinaryStr[i];
				// SelectedIndexChanged fires only when the index actually changes. When it does,
				// SetUIOConfig is entered again with activated false.
				uConfig[i].SelectedIndex = BinaryStr[i];	
			
				// A DO channel shows its check box and a DI channel shows its label. Both sit at
				// about the same spot on the form.
				if (BinaryStr[i] == 1)
				{
					uDO[i].Visible = true;
					uDI[i].Visible = false;
                }
				else
				{
					uDO[i].Visible = false;
					uDI[i].Visible = true;
				}
			}
			activated = true;
		}

		/// <summary>
		/// Wired to Click, so it runs only when the user toggles a box, not when DOReadBack sets
		/// Checked.
		/// </summary>
		private void Write_DOBit(object sender, System.EventArgs e)
		{
			// The Tag is parsed before the activated check. Example: a click on ckDO5 has Tag "5"
			// and sets or clears DOBits[5].
			short outputIndex = Int16.Parse(((Control)sender).Tag.ToString());	
			uint Value = 0;

			if (activated)
			{
				if (((CheckBox)sender).Checked) DOBits[outputIndex] = 1;
				else DOBits[outputIndex] = 0;

				// All 16 outputs are written together from DOBits, so DOBits must hold the current
				// output state. DOReadBack keeps it in step with the card.
				Value = Var.BitToLong(DOBits, 16);					
				// The packed value is cast to ushort for the 16-bit output write.
				pac8050W.UDIO_WriteDO16(slotIndex, (ushort)Value);
			}
		}

		/// <summary>
		/// Copies the card's output word into DOBits and the check boxes, with activated cleared
		/// while Checked is set.
		/// </summary>
		private void DOReadBack()
		{
			ushort Value = 0;
			int i = 0;

			activated = false;
			// update DO value
			Value = pac8050W.UDIO_ReadDO16(slotIndex);
			// DOBits is overwritten with the card's bits here. This is what keeps later single-bit
			// clicks from changing other outputs.
			Var.toBinary(Value, 16, DOBits);
			for (i=0; i<16; i++)
			{
				if (DOBits[i] == 1) 
				{
					// Setting Checked in code does not raise Click, so this loop never reaches
					// Write_DOBit.
					uDO[i].Checked = true;
				}
				else
				{
					uDO[i].Checked = false;
				}
			}
			activated = true;
		}
		
		private void ReadDI()
		{
			// step is never changed, so the exception caption always reads Step 0.
			int step = 0;
			try
			{
				short i;
				ushort Value = 0;
				byte[] DINumber = new byte[16];
				byte[] BinaryStr = new byte[16];
				
				// All 16 input bits are read, including those of channels set to DO. Their labels
				// are updated too but stay hidden.
				Value = pac8050W.UDIO_DI16(slotIndex);				
				Var.toBinary(Value, 16, BinaryStr);
				activated = false;
				for(i=0; i<16; i++)
				{
					// The label text and both colours change together, so each label shows either
					// the ON or the OFF state in full.
					if (BinaryStr[i] == 1)
					{
						uDI[i].Text = "ON";
						uDI[i].BackColor = onColor;
						uDI[i].ForeColor = onForeColor;
					}
					else
					{
						uDI[i].Text = "OFF";
						uDI[i].BackColor = offColor;
						uDI[i].ForeColor = offForeColor;
					}
				}
				activated = true;
				// Lets pending UI messages run after the 16 labels are repainted.
				System.Windows.Forms.Application.DoEvents(); 
			}
			catch(Exception err)
			{
				// Any exception from the read or the label updates is shown in a message box, and
				// the refresh goes on.
				System.Windows.Forms.MessageBox.Show(err.Message, "Exception happened at Step " + step);			
			}
		}

		/// <summary>
		/// gotFocus becomes true only from the third call on.
		/// </summary>
		public void UI_Activated()
		{
			// A minimized or maximized form is shown and set back to Normal before it is
			// activated.
			if (this.WindowState != FormWindowState.Normal)
			{
				this.Show();
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			this.Focus();
			updateCount++;
			// The count only rises, so once gotFocus is true it stays true for this form.
			if (updateCount >= 3) gotFocus = true;
		}

		/// <summary>
		/// Runs after the constructor has already loaded the channel directions.
		/// </summary>
		private void frm8050W_Load(object sender, System.EventArgs e)
		{
			// slotIndex was set in the constructor, so the title shows the card's slot.
			Text = "I-8050W at Slot " + slotIndex + "  Firmware version :" + pac8050W.GetFirmwareVersion(slotIndex);
                   
			// Set before the first refresh so handlers work if a refresh throws. ReadDI and
			// DOReadBack set it again themselves.
			activated = true;
			// One pass of reading inputs and outputs, so the panel shows live states on first
			// display.
			RunMonitor();			

			// load UI text
			uiCtrl.GetUIText();
			// The English UI text is saved once per CIO, and LangSaved blocks repeats.
			if (gIO.LangSaved == false) 
			{
				gIO.LangSaved = true;
				// The last argument is passed as false. The save uses the names and values
				// collected by GetUIText just before it.
				Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
			}
			// Loads the UI text after the possible save, so the form shows text from the loaded
			// set.
			uiCtrl.LoadUIText();
		}

		private void frm8050W_Activated(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Sets the flags an outside loop checks to stop using this form and the card.
		/// </summary>
		private void frm8050W_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Lets code holding the CIO see that this form is closing.
			gIO.quit = true;
			activated = false;
			updateFinished = true;
			canShutdown = true;

		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Reads inputs, then reads back outputs, and returns the elapsed ticks. The 5 ms sleep is
		/// counted in both oneLoopTime and the returned value.
		/// </summary>
		public uint RunMonitor()
		{
			// Both timing results below are measured from this one start value.
			startLoopTime = gIO.GetTicks();

			// Stays false while the card is being read, for code that waits on gIO.updateFinished.
			gIO.updateFinished = false;
			// Inputs are read before outputs. Both refreshes clear and then set activated.
			ReadDI();
			DOReadBack();
			System.Threading.Thread.Sleep(5);
			// Stored on the CIO so the outside loop can read the cost of one pass.
			gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;

			gIO.updateFinished = true;
			// A second GetTicks call is made, so the returned value can be a little larger than
			// oneLoopTime. It is cast to uint.
			return (uint)(gIO.GetTicks() - startLoopTime);
		}

		public void OnExceptionMessage(string exceptionSource, string msg)
		{

		}

		public void OnConfigEvent(int grade, string title, string message)
		{

		}

		public void OnUpdateMessage(string msg)
		{
		
		}

		/// <summary>
		/// Sets channels 0 to 7 to the chosen mode in one write. Choosing "DO" sets uioBit[0..7] to
		/// 1 and leaves 8 to 15 as they were.
		/// </summary>
		private void cbo07_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ushort uiocfg = 0;
			// Example: choosing "DO" (index 1) sets uioBit[0] through uioBit[7] to 1. Choosing
			// "DI" sets them to 0.
			for (short i=0; i<8; i++)
			{
				uioBit[i] = (byte)(cbo07.SelectedIndex);
			}
			uiocfg = (ushort)Var.BitToLong(uioBit, 16);
			// Unlike SetUIOConfig, this write does not check activated.
			pac8050W.UDIO_WriteConfig_16(slotIndex, uiocfg);
			// Writing SelectedIndex on the per-channel boxes here fires SetUIOConfig. Those calls
			// skip the write because activated is false during the refresh.
			GetUIOConfig();
		}

		/// <summary>
		/// Same as cbo07, but for channels 8 to 15.
		/// </summary>
		private void cbo15_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ushort uiocfg = 0;
			for (short i=8; i<16; i++)
			{
				// Channels 8 to 15 take cbo15's index, and channels 0 to 7 keep their last read
				// bits.
				uioBit[i] = (byte)(cbo15.SelectedIndex);		
			}
			uiocfg = (ushort)Var.BitToLong(uioBit, 16);
			pac8050W.UDIO_WriteConfig_16(slotIndex, uiocfg);
			GetUIOConfig();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose. The base class is
			// called in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm8050W));
			this.lbDI12 = new System.Windows.Forms.Label();
			this.lbDI9 = new System.Windows.Forms.Label();
			this.lbDI13 = new System.Windows.Forms.Label();
			this.lbDI8 = new System.Windows.Forms.Label();
			this.lbDI15 = new System.Windows.Forms.Label();
			this.lbDI10 = new System.Windows.Forms.Label();
			this.lbDI11 = new System.Windows.Forms.Label();
			this.lbDI14 = new System.Windows.Forms.Label();
			this.lbDI4 = new System.Windows.Forms.Label();
			this.lbDI1 = new System.Windows.Forms.Label();
			this.lbDI5 = new System.Windows.Forms.Label();
			this.lbDI0 = new System.Windows.Forms.Label();
			this.lbDI7 = new System.Windows.Forms.Label();
			this.lbDI2 = new System.Windows.Forms.Label();
			this.lbDI3 = new System.Windows.Forms.Label();
			this.lbDI6 = new System.Windows.Forms.Label();
			this.ckDO15 = new System.Windows.Forms.CheckBox();
			this.ckDO14 = new System.Windows.Forms.CheckBox();
			this.ckDO13 = new System.Windows.Forms.CheckBox();
			this.ckDO12 = new System.Windows.Forms.CheckBox();
			this.ckDO11 = new System.Windows.Forms.CheckBox();
			this.ckDO10 = new System.Windows.Forms.CheckBox();
			this.ckDO9 = new System.Windows.Forms.CheckBox();
			this.ckDO8 = new System.Windows.Forms.CheckBox();
			this.cboMode15 = new System.Windows.Forms.ComboBox();
			this.cboMode14 = new System.Windows.Forms.ComboBox();
			this.cboMode13 = new System.Windows.Forms.ComboBox();
			this.cboMode12 = new System.Windows.Forms.ComboBox();
			this.cboMode11 = new System.Windows.Forms.ComboBox();
			this.cboMode10 = new System.Windows.Forms.ComboBox();
			this.cboMode9 = new System.Windows.Forms.ComboBox();
			this.cboMode8 = new System.Windows.Forms.ComboBox();
			this.lbCh15 = new System.Windows.Forms.Label();
			this.lbCh14 = new System.Windows.Forms.Label();
			this.lbCh13 = new System.Windows.Forms.Label();
			this.lbCh12 = new System.Windows.Forms.Label();
			this.lbCh11 = new System.Windows.Forms.Label();
			this.lbCh10 = new System.Windows.Forms.Label();
			this.lbCh9 = new System.Windows.Forms.Label();
			this.lbCh8 = new System.Windows.Forms.Label();
			this.ckDO7 = new System.Windows.Forms.CheckBox();
			this.ckDO6 = new System.Windows.Forms.CheckBox();
			this.ckDO5 = new System.Windows.Forms.CheckBox();
			this.ckDO4 = new System.Windows.Forms.CheckBox();
			this.ckDO3 = new System.Windows.Forms.CheckBox();
			this.ckDO2 = new System.Windows.Forms.CheckBox();
			this.ckDO1 = new System.Windows.Forms.CheckBox();
			this.ckDO0 = new System.Windows.Forms.CheckBox();
			this.cboMode7 = new System.Windows.Forms.ComboBox();
			this.cboMode6 = new System.Windows.Forms.ComboBox();
			this.cboMode5 = new System.Windows.Forms.ComboBox();
			this.cboMode4 = new System.Windows.Forms.ComboBox();
			this.cboMode3 = new System.Windows.Forms.ComboBox();
			this.cboMode2 = new System.Windows.Forms.ComboBox();
			this.cboMode1 = new System.Windows.Forms.ComboBox();
			this.cboMode0 = new System.Windows.Forms.ComboBox();
			this.lbCh7 = new System.Windows.Forms.Label();
			this.lbCh6 = new System.Windows.Forms.Label();
			this.lbCh5 = new System.Windows.Forms.Label();
			this.lbCh4 = new System.Windows.Forms.Label();
			this.lbCh3 = new System.Windows.Forms.Label();
			this.lbCh2 = new System.Windows.Forms.Label();
			this.lbCh1 = new System.Windows.Forms.Label();
			this.lbCh0 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cbo07 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbo15 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbDI12
			// 
			this.lbDI12.Location = new System.Drawing.Point(386, 151);
			this.lbDI12.Name = "lbDI12";
			this.lbDI12.Size = new System.Drawing.Size(30, 15);
			this.lbDI12.Tag = "4";
			this.lbDI12.Text = "OFF";
			// 
			// lbDI9
			// 
			this.lbDI9.Location = new System.Drawing.Point(386, 69);
			this.lbDI9.Name = "lbDI9";
			this.lbDI9.Size = new System.Drawing.Size(30, 15);
			this.lbDI9.Tag = "1";
			this.lbDI9.Text = "OFF";
			// 
			// lbDI13
			// 
			this.lbDI13.Location = new System.Drawing.Point(386, 180);
			this.lbDI13.Name = "lbDI13";
			this.lbDI13.Size = new System.Drawing.Size(30, 15);
			this.lbDI13.Tag = "5";
			this.lbDI13.Text = "OFF";
			// 
			// lbDI8
			// 
			this.lbDI8.Location = new System.Drawing.Point(386, 44);
			this.lbDI8.Name = "lbDI8";
			this.lbDI8.Size = new System.Drawing.Size(30, 15);
			this.lbDI8.Tag = "0";
			this.lbDI8.Text = "OFF";
			// 
			// lbDI15
			// 
			this.lbDI15.Location = new System.Drawing.Point(386, 238);
			this.lbDI15.Name = "lbDI15";
			this.lbDI15.Size = new System.Drawing.Size(30, 15);
			this.lbDI15.Tag = "7";
			this.lbDI15.Text = "OFF";
			// 
			// lbDI10
			// 
			this.lbDI10.Location = new System.Drawing.Point(386, 96);
			this.lbDI10.Name = "lbDI10";
			this.lbDI10.Size = new System.Drawing.Size(30, 15);
			this.lbDI10.Tag = "2";
			this.lbDI10.Text = "OFF";
			// 
			// lbDI11
			// 
			this.lbDI11.Location = new System.Drawing.Point(386, 123);
			this.lbDI11.Name = "lbDI11";
			this.lbDI11.Size = new System.Drawing.Size(30, 15);
			this.lbDI11.Tag = "3";
			this.lbDI11.Text = "OFF";
			// 
			// lbDI14
			// 
			this.lbDI14.Location = new System.Drawing.Point(386, 209);
			this.lbDI14.Name = "lbDI14";
			this.lbDI14.Size = new System.Drawing.Size(30, 15);
			this.lbDI14.Tag = "6";
			this.lbDI14.Text = "OFF";
			// 
			// lbDI4
			// 
			this.lbDI4.Location = new System.Drawing.Point(167, 152);
			this.lbDI4.Name = "lbDI4";
			this.lbDI4.Size = new System.Drawing.Size(30, 15);
			this.lbDI4.Tag = "4";
			this.lbDI4.Text = "OFF";
			// 
			// lbDI1
			// 
			this.lbDI1.Location = new System.Drawing.Point(167, 70);
			this.lbDI1.Name = "lbDI1";
			this.lbDI1.Size = new System.Drawing.Size(30, 15);
			this.lbDI1.Tag = "1";
			this.lbDI1.Text = "OFF";
			// 
			// lbDI5
			// 
			this.lbDI5.Location = new System.Drawing.Point(167, 181);
			this.lbDI5.Name = "lbDI5";
			this.lbDI5.Size = new System.Drawing.Size(30, 15);
			this.lbDI5.Tag = "5";
			this.lbDI5.Text = "OFF";
			// 
			// lbDI0
			// 
			this.lbDI0.Location = new System.Drawing.Point(167, 45);
			this.lbDI0.Name = "lbDI0";
			this.lbDI0.Size = new System.Drawing.Size(30, 15);
			this.lbDI0.Tag = "0";
			this.lbDI0.Text = "OFF";
			// 
			// lbDI7
			// 
			this.lbDI7.Location = new System.Drawing.Point(167, 239);
			this.lbDI7.Name = "lbDI7";
			this.lbDI7.Size = new System.Drawing.Size(30, 15);
			this.lbDI7.Tag = "7";
			this.lbDI7.Text = "OFF";
			// 
			// lbDI2
			// 
			this.lbDI2.Location = new System.Drawing.Point(167, 97);
			this.lbDI2.Name = "lbDI2";
			this.lbDI2.Size = new System.Drawing.Size(30, 15);
			this.lbDI2.Tag = "2";
			this.lbDI2.Text = "OFF";
			// 
			// lbDI3
			// 
			this.lbDI3.Location = new System.Drawing.Point(167, 124);
			this.lbDI3.Name = "lbDI3";
			this.lbDI3.Size = new System.Drawing.Size(30, 15);
			this.lbDI3.Tag = "3";
			this.lbDI3.Text = "OFF";
			// 
			// lbDI6
			// 
			this.lbDI6.Location = new System.Drawing.Point(167, 210);
			this.lbDI6.Name = "lbDI6";
			this.lbDI6.Size = new System.Drawing.Size(30, 15);
			this.lbDI6.Tag = "6";
			this.lbDI6.Text = "OFF";
			// 
			// ckDO15
			// 
			this.ckDO15.Location = new System.Drawing.Point(386, 237);
			this.ckDO15.Name = "ckDO15";
			this.ckDO15.Size = new System.Drawing.Size(24, 22);
			this.ckDO15.TabIndex = 646;
			this.ckDO15.Tag = "15";
			this.ckDO15.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO14
			// 
			this.ckDO14.Location = new System.Drawing.Point(386, 209);
			this.ckDO14.Name = "ckDO14";
			this.ckDO14.Size = new System.Drawing.Size(24, 22);
			this.ckDO14.TabIndex = 645;
			this.ckDO14.Tag = "14";
			this.ckDO14.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO13
			// 
			this.ckDO13.Location = new System.Drawing.Point(386, 179);
			this.ckDO13.Name = "ckDO13";
			this.ckDO13.Size = new System.Drawing.Size(24, 22);
			this.ckDO13.TabIndex = 644;
			this.ckDO13.Tag = "13";
			this.ckDO13.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO12
			// 
			this.ckDO12.Location = new System.Drawing.Point(386, 151);
			this.ckDO12.Name = "ckDO12";
			this.ckDO12.Size = new System.Drawing.Size(24, 22);
			this.ckDO12.TabIndex = 643;
			this.ckDO12.Tag = "12";
			this.ckDO12.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO11
			// 
			this.ckDO11.Location = new System.Drawing.Point(386, 124);
			this.ckDO11.Name = "ckDO11";
			this.ckDO11.Size = new System.Drawing.Size(24, 22);
			this.ckDO11.TabIndex = 642;
			this.ckDO11.Tag = "11";
			this.ckDO11.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO10
			// 
			this.ckDO10.Location = new System.Drawing.Point(386, 97);
			this.ckDO10.Name = "ckDO10";
			this.ckDO10.Size = new System.Drawing.Size(24, 22);
			this.ckDO10.TabIndex = 641;
			this.ckDO10.Tag = "10";
			this.ckDO10.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO9
			// 
			this.ckDO9.Location = new System.Drawing.Point(386, 69);
			this.ckDO9.Name = "ckDO9";
			this.ckDO9.Size = new System.Drawing.Size(24, 22);
			this.ckDO9.TabIndex = 640;
			this.ckDO9.Tag = "9";
			this.ckDO9.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO8
			// 
			this.ckDO8.Location = new System.Drawing.Point(386, 43);
			this.ckDO8.Name = "ckDO8";
			this.ckDO8.Size = new System.Drawing.Size(24, 22);
			this.ckDO8.TabIndex = 639;
			this.ckDO8.Tag = "8";
			this.ckDO8.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// cboMode15
			// 
			this.cboMode15.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode15.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode15.Location = new System.Drawing.Point(294, 236);
			this.cboMode15.Name = "cboMode15";
			this.cboMode15.Size = new System.Drawing.Size(80, 19);
			this.cboMode15.TabIndex = 638;
			this.cboMode15.Tag = "15";
			this.cboMode15.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode14
			// 
			this.cboMode14.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode14.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode14.Location = new System.Drawing.Point(294, 208);
			this.cboMode14.Name = "cboMode14";
			this.cboMode14.Size = new System.Drawing.Size(80, 19);
			this.cboMode14.TabIndex = 637;
			this.cboMode14.Tag = "14";
			this.cboMode14.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode13
			// 
			this.cboMode13.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode13.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode13.Location = new System.Drawing.Point(294, 178);
			this.cboMode13.Name = "cboMode13";
			this.cboMode13.Size = new System.Drawing.Size(80, 19);
			this.cboMode13.TabIndex = 636;
			this.cboMode13.Tag = "13";
			this.cboMode13.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode12
			// 
			this.cboMode12.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode12.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode12.Location = new System.Drawing.Point(294, 150);
			this.cboMode12.Name = "cboMode12";
			this.cboMode12.Size = new System.Drawing.Size(80, 19);
			this.cboMode12.TabIndex = 635;
			this.cboMode12.Tag = "12";
			this.cboMode12.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode11
			// 
			this.cboMode11.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode11.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode11.Location = new System.Drawing.Point(294, 123);
			this.cboMode11.Name = "cboMode11";
			this.cboMode11.Size = new System.Drawing.Size(80, 19);
			this.cboMode11.TabIndex = 634;
			this.cboMode11.Tag = "11";
			this.cboMode11.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode10
			// 
			this.cboMode10.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode10.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode10.Location = new System.Drawing.Point(294, 96);
			this.cboMode10.Name = "cboMode10";
			this.cboMode10.Size = new System.Drawing.Size(80, 19);
			this.cboMode10.TabIndex = 633;
			this.cboMode10.Tag = "10";
			this.cboMode10.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode9
			// 
			this.cboMode9.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode9.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode9.Location = new System.Drawing.Point(294, 68);
			this.cboMode9.Name = "cboMode9";
			this.cboMode9.Size = new System.Drawing.Size(80, 19);
			this.cboMode9.TabIndex = 632;
			this.cboMode9.Tag = "9";
			this.cboMode9.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode8
			// 
			this.cboMode8.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode8.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode8.Location = new System.Drawing.Point(294, 42);
			this.cboMode8.Name = "cboMode8";
			this.cboMode8.Size = new System.Drawing.Size(80, 19);
			this.cboMode8.TabIndex = 631;
			this.cboMode8.Tag = "8";
			this.cboMode8.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// lbCh15
			// 
			this.lbCh15.Location = new System.Drawing.Point(246, 236);
			this.lbCh15.Name = "lbCh15";
			this.lbCh15.Size = new System.Drawing.Size(42, 18);
			this.lbCh15.Text = "CH:15";
			// 
			// lbCh14
			// 
			this.lbCh14.Location = new System.Drawing.Point(246, 208);
			this.lbCh14.Name = "lbCh14";
			this.lbCh14.Size = new System.Drawing.Size(42, 20);
			this.lbCh14.Text = "CH:14";
			// 
			// lbCh13
			// 
			this.lbCh13.Location = new System.Drawing.Point(246, 178);
			this.lbCh13.Name = "lbCh13";
			this.lbCh13.Size = new System.Drawing.Size(42, 20);
			this.lbCh13.Text = "CH:13";
			// 
			// lbCh12
			// 
			this.lbCh12.Location = new System.Drawing.Point(246, 150);
			this.lbCh12.Name = "lbCh12";
			this.lbCh12.Size = new System.Drawing.Size(42, 20);
			this.lbCh12.Text = "CH:12";
			// 
			// lbCh11
			// 
			this.lbCh11.Location = new System.Drawing.Point(246, 123);
			this.lbCh11.Name = "lbCh11";
			this.lbCh11.Size = new System.Drawing.Size(42, 20);
			this.lbCh11.Text = "CH:11";
			// 
			// lbCh10
			// 
			this.lbCh10.Location = new System.Drawing.Point(246, 96);
			this.lbCh10.Name = "lbCh10";
			this.lbCh10.Size = new System.Drawing.Size(42, 20);
			this.lbCh10.Text = "CH:10";
			// 
			// lbCh9
			// 
			this.lbCh9.Location = new System.Drawing.Point(246, 68);
			this.lbCh9.Name = "lbCh9";
			this.lbCh9.Size = new System.Drawing.Size(42, 20);
			this.lbCh9.Text = "CH:09";
			// 
			// lbCh8
			// 
			this.lbCh8.Location = new System.Drawing.Point(246, 42);
			this.lbCh8.Name = "lbCh8";
			this.lbCh8.Size = new System.Drawing.Size(42, 20);
			this.lbCh8.Text = "CH:08";
			// 
			// ckDO7
			// 
			this.ckDO7.Location = new System.Drawing.Point(167, 239);
			this.ckDO7.Name = "ckDO7";
			this.ckDO7.Size = new System.Drawing.Size(24, 22);
			this.ckDO7.TabIndex = 630;
			this.ckDO7.Tag = "7";
			this.ckDO7.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO6
			// 
			this.ckDO6.Location = new System.Drawing.Point(167, 211);
			this.ckDO6.Name = "ckDO6";
			this.ckDO6.Size = new System.Drawing.Size(24, 22);
			this.ckDO6.TabIndex = 629;
			this.ckDO6.Tag = "6";
			this.ckDO6.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO5
			// 
			this.ckDO5.Location = new System.Drawing.Point(167, 181);
			this.ckDO5.Name = "ckDO5";
			this.ckDO5.Size = new System.Drawing.Size(24, 22);
			this.ckDO5.TabIndex = 628;
			this.ckDO5.Tag = "5";
			this.ckDO5.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO4
			// 
			this.ckDO4.Location = new System.Drawing.Point(167, 153);
			this.ckDO4.Name = "ckDO4";
			this.ckDO4.Size = new System.Drawing.Size(24, 22);
			this.ckDO4.TabIndex = 627;
			this.ckDO4.Tag = "4";
			this.ckDO4.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO3
			// 
			this.ckDO3.Location = new System.Drawing.Point(167, 126);
			this.ckDO3.Name = "ckDO3";
			this.ckDO3.Size = new System.Drawing.Size(24, 22);
			this.ckDO3.TabIndex = 626;
			this.ckDO3.Tag = "3";
			this.ckDO3.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO2
			// 
			this.ckDO2.Location = new System.Drawing.Point(167, 99);
			this.ckDO2.Name = "ckDO2";
			this.ckDO2.Size = new System.Drawing.Size(24, 22);
			this.ckDO2.TabIndex = 625;
			this.ckDO2.Tag = "2";
			this.ckDO2.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO1
			// 
			this.ckDO1.Location = new System.Drawing.Point(167, 71);
			this.ckDO1.Name = "ckDO1";
			this.ckDO1.Size = new System.Drawing.Size(24, 22);
			this.ckDO1.TabIndex = 624;
			this.ckDO1.Tag = "1";
			this.ckDO1.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// ckDO0
			// 
			this.ckDO0.Location = new System.Drawing.Point(167, 45);
			this.ckDO0.Name = "ckDO0";
			this.ckDO0.Size = new System.Drawing.Size(24, 22);
			this.ckDO0.TabIndex = 623;
			this.ckDO0.Tag = "0";
			this.ckDO0.Click += new System.EventHandler(this.Write_DOBit);
			// 
			// cboMode7
			// 
			this.cboMode7.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode7.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode7.Location = new System.Drawing.Point(75, 238);
			this.cboMode7.Name = "cboMode7";
			this.cboMode7.Size = new System.Drawing.Size(80, 19);
			this.cboMode7.TabIndex = 622;
			this.cboMode7.Tag = "7";
			this.cboMode7.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode6
			// 
			this.cboMode6.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode6.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode6.Location = new System.Drawing.Point(75, 210);
			this.cboMode6.Name = "cboMode6";
			this.cboMode6.Size = new System.Drawing.Size(80, 19);
			this.cboMode6.TabIndex = 621;
			this.cboMode6.Tag = "6";
			this.cboMode6.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode5
			// 
			this.cboMode5.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode5.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode5.Location = new System.Drawing.Point(75, 180);
			this.cboMode5.Name = "cboMode5";
			this.cboMode5.Size = new System.Drawing.Size(80, 19);
			this.cboMode5.TabIndex = 620;
			this.cboMode5.Tag = "5";
			this.cboMode5.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode4
			// 
			this.cboMode4.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode4.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode4.Location = new System.Drawing.Point(75, 152);
			this.cboMode4.Name = "cboMode4";
			this.cboMode4.Size = new System.Drawing.Size(80, 19);
			this.cboMode4.TabIndex = 619;
			this.cboMode4.Tag = "4";
			this.cboMode4.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode3
			// 
			this.cboMode3.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode3.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode3.Location = new System.Drawing.Point(75, 125);
			this.cboMode3.Name = "cboMode3";
			this.cboMode3.Size = new System.Drawing.Size(80, 19);
			this.cboMode3.TabIndex = 618;
			this.cboMode3.Tag = "3";
			this.cboMode3.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode2
			// 
			this.cboMode2.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode2.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode2.Location = new System.Drawing.Point(75, 98);
			this.cboMode2.Name = "cboMode2";
			this.cboMode2.Size = new System.Drawing.Size(80, 19);
			this.cboMode2.TabIndex = 617;
			this.cboMode2.Tag = "2";
			this.cboMode2.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode1
			// 
			this.cboMode1.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode1.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode1.Location = new System.Drawing.Point(75, 70);
			this.cboMode1.Name = "cboMode1";
			this.cboMode1.Size = new System.Drawing.Size(80, 19);
			this.cboMode1.TabIndex = 616;
			this.cboMode1.Tag = "1";
			this.cboMode1.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// cboMode0
			// 
			this.cboMode0.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cboMode0.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cboMode0.Location = new System.Drawing.Point(75, 44);
			this.cboMode0.Name = "cboMode0";
			this.cboMode0.Size = new System.Drawing.Size(80, 19);
			this.cboMode0.TabIndex = 615;
			this.cboMode0.Tag = "0";
			this.cboMode0.SelectedIndexChanged += new System.EventHandler(this.SetUIOConfig);
			// 
			// lbCh7
			// 
			this.lbCh7.Location = new System.Drawing.Point(27, 238);
			this.lbCh7.Name = "lbCh7";
			this.lbCh7.Size = new System.Drawing.Size(42, 18);
			this.lbCh7.Text = "CH:07";
			// 
			// lbCh6
			// 
			this.lbCh6.Location = new System.Drawing.Point(27, 210);
			this.lbCh6.Name = "lbCh6";
			this.lbCh6.Size = new System.Drawing.Size(42, 20);
			this.lbCh6.Text = "CH:06";
			// 
			// lbCh5
			// 
			this.lbCh5.Location = new System.Drawing.Point(27, 180);
			this.lbCh5.Name = "lbCh5";
			this.lbCh5.Size = new System.Drawing.Size(42, 20);
			this.lbCh5.Text = "CH:05";
			// 
			// lbCh4
			// 
			this.lbCh4.Location = new System.Drawing.Point(27, 152);
			this.lbCh4.Name = "lbCh4";
			this.lbCh4.Size = new System.Drawing.Size(42, 20);
			this.lbCh4.Text = "CH:04";
			// 
			// lbCh3
			// 
			this.lbCh3.Location = new System.Drawing.Point(27, 125);
			this.lbCh3.Name = "lbCh3";
			this.lbCh3.Size = new System.Drawing.Size(42, 20);
			this.lbCh3.Text = "CH:03";
			// 
			// lbCh2
			// 
			this.lbCh2.Location = new System.Drawing.Point(27, 98);
			this.lbCh2.Name = "lbCh2";
			this.lbCh2.Size = new System.Drawing.Size(42, 20);
			this.lbCh2.Text = "CH:02";
			// 
			// lbCh1
			// 
			this.lbCh1.Location = new System.Drawing.Point(27, 70);
			this.lbCh1.Name = "lbCh1";
			this.lbCh1.Size = new System.Drawing.Size(42, 20);
			this.lbCh1.Text = "CH:01";
			// 
			// lbCh0
			// 
			this.lbCh0.Location = new System.Drawing.Point(27, 44);
			this.lbCh0.Name = "lbCh0";
			this.lbCh0.Size = new System.Drawing.Size(42, 20);
			this.lbCh0.Text = "CH:00";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(75, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(92, 17);
			this.label2.Text = "Select DI/DO";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(294, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(92, 17);
			this.label3.Text = "Select DI/DO";
			// 
			// cbo07
			// 
			this.cbo07.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cbo07.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cbo07.Location = new System.Drawing.Point(131, 276);
			this.cbo07.Name = "cbo07";
			this.cbo07.Size = new System.Drawing.Size(62, 19);
			this.cbo07.TabIndex = 664;
			this.cbo07.Tag = "7";
			this.cbo07.SelectedIndexChanged += new System.EventHandler(this.cbo07_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 277);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 18);
			this.label1.Text = "Set CH:00 ~CH:07";
			// 
			// cbo15
			// 
			this.cbo15.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cbo15.Items.AddRange(new object[] {
            "DI",
            "DO"});
			this.cbo15.Location = new System.Drawing.Point(359, 276);
			this.cbo15.Name = "cbo15";
			this.cbo15.Size = new System.Drawing.Size(62, 19);
			this.cbo15.TabIndex = 667;
			this.cbo15.Tag = "7";
			this.cbo15.SelectedIndexChanged += new System.EventHandler(this.cbo15_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(225, 277);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(128, 18);
			this.label4.Text = "Set CH:08 ~CH:15";
			// 
			// frm8050W
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(498, 356);
			this.Controls.Add(this.cbo15);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cbo07);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbDI12);
			this.Controls.Add(this.lbDI9);
			this.Controls.Add(this.lbDI13);
			this.Controls.Add(this.lbDI8);
			this.Controls.Add(this.lbDI15);
			this.Controls.Add(this.lbDI10);
			this.Controls.Add(this.lbDI11);
			this.Controls.Add(this.lbDI14);
			this.Controls.Add(this.lbDI4);
			this.Controls.Add(this.lbDI1);
			this.Controls.Add(this.lbDI5);
			this.Controls.Add(this.lbDI0);
			this.Controls.Add(this.lbDI7);
			this.Controls.Add(this.lbDI2);
			this.Controls.Add(this.lbDI3);
			this.Controls.Add(this.lbDI6);
			this.Controls.Add(this.ckDO15);
			this.Controls.Add(this.ckDO14);
			this.Controls.Add(this.ckDO13);
			this.Controls.Add(this.ckDO12);
			this.Controls.Add(this.ckDO11);
			this.Controls.Add(this.ckDO10);
			this.Controls.Add(this.ckDO9);
			this.Controls.Add(this.ckDO8);
			this.Controls.Add(this.cboMode15);
			this.Controls.Add(this.cboMode14);
			this.Controls.Add(this.cboMode13);
			this.Controls.Add(this.cboMode12);
			this.Controls.Add(this.cboMode11);
			this.Controls.Add(this.cboMode10);
			this.Controls.Add(this.cboMode9);
			this.Controls.Add(this.cboMode8);
			this.Controls.Add(this.lbCh15);
			this.Controls.Add(this.lbCh14);
			this.Controls.Add(this.lbCh13);
			this.Controls.Add(this.lbCh12);
			this.Controls.Add(this.lbCh11);
			this.Controls.Add(this.lbCh10);
			this.Controls.Add(this.lbCh9);
			this.Controls.Add(this.lbCh8);
			this.Controls.Add(this.ckDO7);
			this.Controls.Add(this.ckDO6);
			this.Controls.Add(this.ckDO5);
			this.Controls.Add(this.ckDO4);
			this.Controls.Add(this.ckDO3);
			this.Controls.Add(this.ckDO2);
			this.Controls.Add(this.ckDO1);
			this.Controls.Add(this.ckDO0);
			this.Controls.Add(this.cboMode7);
			this.Controls.Add(this.cboMode6);
			this.Controls.Add(this.cboMode5);
			this.Controls.Add(this.cboMode4);
			this.Controls.Add(this.cboMode3);
			this.Controls.Add(this.cboMode2);
			this.Controls.Add(this.cboMode1);
			this.Controls.Add(this.cboMode0);
			this.Controls.Add(this.lbCh7);
			this.Controls.Add(this.lbCh6);
			this.Controls.Add(this.lbCh5);
			this.Controls.Add(this.lbCh4);
			this.Controls.Add(this.lbCh3);
			this.Controls.Add(this.lbCh2);
			this.Controls.Add(this.lbCh1);
			this.Controls.Add(this.lbCh0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm8050W";
			this.Text = "frm8050W";
			this.Load += new System.EventHandler(this.frm8050W_Load);
			this.Activated += new System.EventHandler(this.frm8050W_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm8050W_Closing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
