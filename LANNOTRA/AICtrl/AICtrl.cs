/*
 * Builds and drives the channel panel of an analog-input module. InitAI creates checkboxes, value
 * labels, type-code combos and CJC controls at run time. Most handlers send the user's edit
 * through Protocol or AIProtocol and then read the module back onto the screen. The activated flag
 * gates the checkbox, combo and radio handlers, and the Get readers clear it while they set
 * controls, so their updates are not sent back. UpdateAI reads only channels whose
 * channelEnableBit is 1, filling the value labels, aiValue and aiHex for GetAIStatus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class AICtrl : UserControl
    {
        #region Public Constructors

        /// <summary>
        /// The order of steps matters. InitAI must create the controls before InitChTypeCode fills
        /// the combos and GetChTypeCode selects in them, and the CJC text boxes must exist before
        /// GetChCJCOffset writes to them. The UI text is loaded last, after every control is in
        /// place.
        /// </summary>
        public AICtrl( CIO io, bool ifOffline, bool ifMulti )
        {
            // The executing assembly's name and version string are kept in assemName and assemVer.
            System.Reflection.Assembly m_Assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName m_AssemblyName = m_Assembly.GetName();
            assemName = m_AssemblyName.Name;
            assemVer = m_AssemblyName.Version.ToString();
            // InitializeComponent creates the designer controls (lbSampleRate, cboSampleRate,
            // lbTypeCode, btnAsCh0 and the header labels), which InitAI moves, hides and relabels.
            InitializeComponent();
            gIO = io;
            OffLineFlag = ifOffline;
            ifMultiTypeCode = ifMulti;
            // The multi-type flag is also stored on the shared CIO, so code holding only gIO can
            // see which layout is in use.
            gIO.multiTypeCode = ifMultiTypeCode;
            InitAI( gIO.module.aiCh );
            // For IDs containing "7H17", InitAI's channel branch creates only labels and no combo
            // boxes, so the type-code lists are neither filled nor read here.
            if ( gIO.module.ID.IndexOf( "7H17" ) < 0 )
            {
                if (ifMulti)
                {
                    InitChTypeCode();
                    // The lists have just been rebuilt and nothing has been sent yet, so the
                    // changed flag starts out false.
                    gIO.chTypeCodeChanged = false;
                    
                    // ZT-2005 entries carry no "[hh]" prefix and GetChTypeCode returns -1 for IDs
                    // containing "2005". Each box is therefore set to its first entry instead of
                    // being read. OnCHTypeCodeChanged sends nothing for these IDs even if
                    // activated is already true.
                    if ( gIO.module.ID.IndexOf( "ZT-2005" ) >= 0 )
                    {
                        for ( short i = 0; i < gIO.module.aiCh; i++ )
                        {
                            cboChType[i].SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        for ( short i = 0; i < gIO.module.aiCh; i++ )
                        {
                            GetChTypeCode( i );
                        }
                    }
                }
            }
            // This is the same substring test InitAI uses to set hasCJC, so txtCHCJC exists for
            // every channel read here. IDs containing "7011" get CJC controls but are not read at
            // this point.
            if ( io.module.ID.IndexOf( "18" ) >= 0 || io.module.ID.IndexOf( "19" ) >= 0 )
            {
                for ( short i = 0; i < gIO.module.aiCh; i++ )
                {
                    GetChCJCOffset( i );
                }
            }
            // Handlers check activated before sending anything. The Get readers clear it while they
            // set control states, so their own updates do not echo back to the module.
            activated = true;

            // GetUIText collects the control texts before LoadUIText applies them. When
            // gIO.LangSaved is false, the collected gIO.uiName and gIO.uiValue are first passed to
            // Document.SaveUILanguage under "English".
            uiCtrl = new ComponentUICtrl( gIO, this );
            uiCtrl.GetUIText();
            if ( !gIO.LangSaved )
            {
                Document.SaveUILanguage( gIO, "English", gIO.uiName, gIO.uiValue, false );
            }
            uiCtrl.LoadUIText();
        }
        #endregion

        /// <summary>
        /// Re-reads from the module the same states the constructor and InitAI read: the enable
        /// mask, the type codes, the CJC offsets and the sample-rate or open-detection setting.
        /// Each reader sets the controls while activated is false.
        /// </summary>
        public void updateRefresh()
        {
            // Same condition InitAI uses for its first GetChannelStatus call. Two-channel 7016 and
            // single-channel layouts keep their enable bits from GetChSelectMode or from InitAI
            // instead.
            if ( gIO.module.aiCh > 3 || ID == "87016" || ID == "tAD2" )
            {
                GetChannelStatus();
            }
            if ( ifMultiTypeCode )
            {
                for ( short i = 0; i < gIO.module.aiCh; i++ )
                {
                    GetChTypeCode( i );
                }
            }
            if ( ID.IndexOf( "18" ) >= 0 || ID.IndexOf( "19" ) >= 0 )
            {
                for ( short i = 0; i < gIO.module.aiCh; i++ )
                {
                    GetChCJCOffset( i );
                }
            }
            // Matches the two cases in which InitAI gives cboSampleRate a meaning that
            // GetAISampleRate reads: the 87016 sample rate and 7018R thermocouple-open detection.
            if ( ID == "87016" || ( ID == "7018R" && gIO.hasThermoOpen ))
            {
                GetAISampleRate();
            }
        }

        #region private members
        private CIO gIO;
        private bool OffLineFlag = false;
        private bool ifMultiTypeCode = false;
        /// <summary>
        /// For multi-type modules UpdateAI assigns this array to its chType and writes each
        /// channel's TT into it, so the array that UpdateAI returns is this field itself.
        /// </summary>
        public byte[] channelTypeCode;
        /// <summary>
        /// Gate for the checkbox, combo and radio handlers. The readers set it to false while they
        /// change control states and back to true when they are done.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Last raw reading per channel, written by UpdateAI and copied out by GetAIStatus.
        /// UpdateUI resizes it, together with aiValue, to 16 or 20 entries.
        /// </summary>
        private short[] aiHex;
        private float[] aiValue;
        /// <summary>
        /// A 1 means UpdateAI reads that channel and a 0 means its label is blanked. The array is
        /// filled from the enable mask, from GetChSelectMode for 7016 and 7016D, or set to 1
        /// outright for fixed layouts.
        /// </summary>
        private byte[] channelEnableBit;
        /// <summary>
        /// Last mask read by GetChannelStatus, where bit i is channel i. UpdateUI ORs extra bits
        /// onto it.
        /// </summary>
        private uint channelStatus;
        private CheckBox[] chSelected;
        private Label[] lbAI;
        private Label[] lbCH;
        private RadioButton[] rdoCh;
        /// <summary>
        /// Channel-select mode read from the module: 0 selects channel 0, 1 selects channel 1 and 2
        /// selects both. UpdateAI treats 2 as dual mode.
        /// </summary>
        private short chMode;
        public ComboBox[] cboChType;
        /// <summary>
        /// True only while btnAsCh0_Click copies channel 0's type code to every channel.
        /// </summary>
        public bool setAsCh0 = false;
        /// <summary>
        /// Set by UpdateZTDipswitchConfig. While it is true, OnCHTypeCodeChanged sends nothing, so
        /// combo selections made from the dipswitch code stay local.
        /// </summary>
        private bool hardWareConfig = false;
        /// <summary>
        /// Set in InitAI for IDs containing "7011", "18" or "19". It decides whether a text box and
        /// +/- buttons are built for each row.
        /// </summary>
        private bool hasCJC = false;
        private PictureBox[] pWire;
        private Button[] upCJC;
        private Button[] downCJC;
        private TextBox[] txtCHCJC;
        private ComponentUICtrl uiCtrl;
        #endregion
        
        #region UI Set public properties
        /// <summary>
        /// Module firmware run through Utility.ToFirmware. InitAI compares the result against 45315
        /// to decide whether the "2-Channel" entry is offered.
        /// </summary>
        public int Firmware
        {
            get
            {
                return Utility.ToFirmware( gIO.module.Firmware );
            }
        }
        public String ID
        {
            get
            {
                return gIO.module.ID;
            }
        }
        public short DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }
        public short DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }
        public short AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Refills every channel's combo with the module's supported codes. Each entry except the
        /// ZT-2005 ones starts with "[" followed by two hex digits, which GetChTypeCode,
        /// OnCHTypeCodeChanged and btnAsCh0_Click read back with Substring( 1, 2 ) in base 16. For
        /// example, code 14 written as "0E" parses back to 14.
        /// </summary>
        private void InitChTypeCode()
        {
            for ( int i = 0; i < gIO.module.aiCh; i++ )
            {
                // The list is cleared first so that repeated calls from UpdateUI do not add
                // duplicate entries.
                cboChType[i].Items.Clear();
                for ( int j = 0; j < gIO.totalSupportAITypeCode; j++ )
                {
                    // The name table is chosen per module family, and each table is indexed by the
                    // code value itself, not by the position j.
                    if ( gIO.module.moduleType == 2 )	/* M_8KAI, M_8KTC */
                    {
                        cboChType[i].Items.Add( "[" + Utility.Hex( gIO.supportAITypeCode[j], 2 ) + "] " + Var.g8KTypeCode[gIO.supportAITypeCode[j]] );
                    }
                    else if ( gIO.module.ID == "tAD8" || gIO.module.ID == "tAD8C" || gIO.module.ID == "tAD2" )
                    {
                        cboChType[i].Items.Add( "[" + Utility.Hex( gIO.supportAITypeCode[j], 2 ) + "] " + Var.gsUniRangeCode[gIO.supportAITypeCode[j]] );
                    }
                    else if ( gIO.module.ID.IndexOf( "ZT-2005" ) >= 0 )
                    {
                        // This format has no "[hh]" prefix, so code that parses the prefix is
                        // skipped for IDs containing "2005".
                        cboChType[i].Items.Add( Var.gsFixRangeCode[gIO.supportAITypeCode[j]] );
                    }
                    else
                    {
                        cboChType[i].Items.Add( "[" + Utility.Hex( gIO.supportAITypeCode[j], 2 ) + "] " + Var.gsRangeCode[gIO.supportAITypeCode[j]] );
                    }
                }
            }
        }

        /// <summary>
        /// Creates and places all per-channel controls. The parameter can differ from
        /// gIO.module.aiCh: it becomes 1 for 7016P, 20 for 17Z and 16 for 17D. Channels are laid
        /// out in columns of delCh rows, with channel i in column i / delCh and row i % delCh. For
        /// example, with 16 channels delCh is 8, so channel 11 goes to column 1, row 3, at top 25 +
        /// 3 * 30 = 115.
        /// </summary>
        private void InitAI( int aiCh )
        {
            int left = 345;
            int chWidth = 40;
            int top = 25;
            int chHeight = 35;
            int delCh = aiCh / 2;
            int startLeft = 20;
            // These arrays are sized from the parameter before the 7016P, 17Z and 17D adjustments
            // below. UpdateUI later sizes them again.
            aiHex = new short[aiCh];
            aiValue = new float[aiCh];

            // 7016P is narrowed to one channel, both here and on the shared module object that
            // later loops use.
            if ( gIO.module.ID.IndexOf( "7016P" ) >= 0 )
            {
                gIO.module.aiCh = 1;
                aiCh = 1;
            }
            else if ( gIO.module.ID.IndexOf( "7016" ) >= 0 && gIO.module.ID.IndexOf( "7016P" ) < 0 )
            {
                lbSampleRate.Visible = true;
                cboSampleRate.Visible = true;
                if ( ID == "87016" )
                {
                    GetAISampleRate();
                }
            }

            // Only 8018 and 9018 layouts get open-wire indicators. pWire is sized by the module
            // count and filled later in the CJC block.
            if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
            {
                lbAIValues.Text = "Temperature";
                lbAIValues1.Text = "Temperature";
                pWire = new PictureBox[gIO.module.aiCh];
            }
            else {
                lbWire0.Visible = false;
                lbWire1.Visible = false;
            }

            if ( gIO.module.ID.IndexOf( "17Z" ) >= 0 )
            {
                aiCh = 20;
            }
            else if ( gIO.module.ID.IndexOf( "17D" ) >= 0 )
            {
                aiCh = 16;
            }
            // Thermistor and RTD type combos are 250 wide and all others are 135. The width also
            // pushes the CJC controls and the second column to the right.
            if ( gIO.module.moduleClass == "Thermistor" || gIO.module.moduleClass == "RTD" )
            {
                chWidth = 250;
            }
            else
            {
                chWidth = 135;
            }
            // The CJC arrays are sized by the local count so that they can be indexed by the loop
            // variable below.
            if ( gIO.module.ID.IndexOf( "7011" ) >= 0 || gIO.module.ID.IndexOf( "18" ) >= 0 || gIO.module.ID.IndexOf( "19" ) >= 0 )
            {
                upCJC = new Button[aiCh];
                downCJC = new Button[aiCh];
                txtCHCJC = new TextBox[aiCh];
                hasCJC = true;
            }

            // For multi-type modules the headers sit at the top (row 0), or below the sample-rate
            // row for 87016, and channel rows start at 25 except on 87016.
            if ( ifMultiTypeCode )      /* IncludingTypeCode modules */
            {
                if ( ID == "87016" )
                {
                    top = lbSampleRate.Top + lbSampleRate.Height + 20; //50
                    lbCHType.Visible = false;
                }
                else
                {
                    top = 0;
                }
                cboChType = new ComboBox[aiCh];
                channelTypeCode = new byte[aiCh];
                lbAIValues.Top = top;
                lbAIValues1.Top = lbAIValues.Top;
                lbCHType.Top = lbAIValues.Top;
                lbChType1.Top = lbAIValues.Top;
                lbWire0.Top = lbAIValues.Top;
                lbWire1.Top = lbWire0.Top;
                if ( ID != "87016" )
                {
                    top = 25;
                }
            }
            else        /* No TypeCode modules, It will be SingleEnd modules mostly */
            {
                // Single-type layout: lbTypeCode at the top shows the module-wide code that
                // UpdateAI writes, and the rows start at 45.
                top = 45;
                lbTypeCode.Visible = true;
                lbTypeCode.Location = new System.Drawing.Point( 10,0 );
                lbAIValues.Top = lbTypeCode.Height+2;
                lbAIValues1.Top = lbAIValues.Top;
                lbCHType.Visible = false;
            }
            //-----SingleEnd / Channel Setting-----//
            if ( aiCh > 10 )
            {
                lbAIValues1.Visible = true;
                if ( ifMultiTypeCode )
                {
                    lbChType1.Visible = true;
                }
                delCh = aiCh / 2;
            }
            else
            {
                delCh = aiCh;
            }
            // Layouts with 10 or 20 channels use 27-pixel rows, so ten rows fit into the height
            // that other counts use with 30.
            if ( aiCh == 10 || aiCh == 20 )
            {
                chHeight = 27;
            }
            else
            {
                chHeight = 30;
            }
            // For 7016 and 7016D, two radios choose the channel in single mode, and lbCH labels
            // stand in for them in dual mode. cboSampleRate becomes the mode selector, and
            // "2-Channel" is offered only from firmware 45315 or when offline.
            if ( gIO.module.ID == "7016" || gIO.module.ID == "7016D" )
            {
                channelEnableBit = new byte[2];
                rdoCh = new RadioButton[2];
                lbAI = new Label[2];
                lbCH = new Label[2];
                rdoCh[0] = new RadioButton();
                rdoCh[1] = new RadioButton();
                lbCH[0] = new Label();
                lbCH[1] = new Label();
                lbAI[0] = new Label();
                lbAI[1] = new Label();
                lbSampleRate.Text = "Channel Selected Mode";
                lbSampleRate.Width = 128;
                lbSampleRate.Location = new Point( 10, 10 );
                cboSampleRate.Location = new Point( 10 + lbSampleRate.Left + lbSampleRate.Width, 10 );
                cboSampleRate.Items.Clear();
                cboSampleRate.Items.Add( "Single Channel (Selectable)" );
                if ( Firmware >= 45315 || gIO.isOffline )
                {
                    cboSampleRate.Items.Add( "2-Channel" );
                }
                lbTypeCode.Location = new Point( lbSampleRate.Left, lbSampleRate.Top + lbSampleRate.Height + 5 );
                top = lbTypeCode.Top + lbTypeCode.Height + 5;
                // Called after cboSampleRate is filled, because GetChSelectMode sets its
                // SelectedIndex and switches between radios and labels.
                GetChSelectMode();
            }
            else if ( gIO.module.ID == "7016P" || gIO.module.ID == "7016PD" )
            {
                channelEnableBit = new byte[1];
                lbAI = new Label[1];
                lbCH = new Label[1];
                lbCH[0] = new Label();
                lbAI[0] = new Label();
            }
            else if ( gIO.module.ID.IndexOf( "7H17" ) >= 0 )
            {
                // 7H17 channels have no checkboxes and every enable bit is fixed at 1, so UpdateAI
                // reads all of them.
                channelEnableBit = new byte[aiCh];
                lbCH = new Label[aiCh];
                lbAI = new Label[aiCh];
                for ( int i = 0; i < aiCh; i++ )
                {
                    lbCH[i] = new Label();
                    lbAI[i] = new Label();
                    channelEnableBit[i] = 1;
                }
            }
            else
            {
                // Default layout: every row gets a checkbox, and radios are created as well
                // because the 2-channel and 7033 branches below place labels relative to them.
                channelEnableBit = new byte[aiCh];
                rdoCh = new RadioButton[aiCh];
                lbCH = new Label[aiCh];
                lbAI = new Label[aiCh];
                chSelected = new CheckBox[aiCh];
                for ( int i = 0; i < aiCh; i++ )
                {
                    chSelected[i] = new CheckBox();
                    lbCH[i] = new Label();
                    lbAI[i] = new Label();
                    rdoCh[i] = new RadioButton();
                    if ( ifMultiTypeCode )
                    {
                        cboChType[i] = new ComboBox();
                        cboChType[i].Width = chWidth;
                        // Type combos of IDs starting with "Z" are created disabled.
                        // UpdateZTDipswitchConfig enables them again when the dipswitch setting
                        // allows software type codes.
                        if ( gIO.module.ID.Substring( 0, 1 ) == "Z" )
                        {
                            cboChType[i].Enabled = false;
                        }
                    }
                    if ( hasCJC )
                    {
                        upCJC[i] = new Button();
                        downCJC[i] = new Button();
                        txtCHCJC[i] = new TextBox();
                    }
                }
            }

            for ( int i = 0; i < aiCh; i++ )
            {
                // In a multi-type layout, every column after the first is offset by the first
                // combo's right edge plus 15, instead of the initial 345.
                if ( i / delCh >= 1 && ifMultiTypeCode )
                {
                    left = cboChType[0].Left + cboChType[0].Width + 15;
                }
                // Up to three channels, except tAD2, use fixed single-column layouts without
                // checkboxes. The exception is 87016, which keeps checkboxes so that its channels
                // can be switched.
                if ( aiCh <= 3 && ID != "tAD2" )
                {
                    if ( aiCh == 1 )
                    {
                        // A single channel is always enabled and labelled "AI:00".
                        channelEnableBit[i] = 1;
                        startLeft = 20;
                        lbCH[i].Width = 60;
                        lbCH[i].Height = 20;
                        lbCH[i].Name = "AI_CH" + i.ToString();
                        lbCH[i].Text = string.Format( "AI:{0:D2}", i );
                        lbCH[i].Location = new Point( startLeft, top + ( i % delCh ) * chHeight );
                        Controls.Add( lbCH[i] );
                        startLeft = startLeft + lbCH[i].Width + 5;
                    }
                    else if ( aiCh == 2 )
                    {
                        // The 7016 family (excluding 87016 and 7016P) gets a radio and a label at
                        // the same point. Change7016ChSel later shows whichever one suits the
                        // channel mode.
                        if ( gIO.module.ID.IndexOf( "7016" ) >= 0 && gIO.module.ID != "87016" && gIO.module.ID.IndexOf( "7016P" ) < 0 )
                        {
                            startLeft = 20;
                            rdoCh[i].Width = 70;
                            rdoCh[i].Height = 20;
                            rdoCh[i].Name = "RDO_" + i.ToString();
                            rdoCh[i].Text = string.Format( "CH:{0:D2}", i );
                            rdoCh[i].CheckedChanged += new System.EventHandler( this.OnCHSelectChanged );
                            rdoCh[i].Location = new Point( 10, top + ( i % delCh ) * chHeight );
                            Controls.Add( rdoCh[i] );
                            startLeft = startLeft + rdoCh[i].Width + 5;		//	115

                            lbCH[i].Width = 70;
                            lbCH[i].Height = 20;
                            lbCH[i].Name = "AI_CH" + i.ToString();
                            lbCH[i].Text = string.Format( "CH:{0:D2}", i );
                            lbCH[i].Location = rdoCh[i].Location;
                            Controls.Add( lbCH[i] );
                            startLeft = startLeft + lbCH[i].Width + 5;		//	190

                        }
                        else if ( gIO.module.ID == "87016" )
                        {
                            startLeft = 20;
                            chSelected[i].Width = 60;
                            chSelected[i].Height = 25;
                            chSelected[i].Name = "Sel_CH" + i.ToString();
                            chSelected[i].Text = string.Format( "CH:{0:D2}", i );
                            chSelected[i].Location = new Point( 10, top + ( i % delCh ) * chHeight );
                            Controls.Add( chSelected[i] );
                            chSelected[i].CheckStateChanged += new System.EventHandler( this.OnCHStatusChanged );
                            startLeft = startLeft + chSelected[i].Width + 5;		//	115

                            // On 87016, the checkboxes and the sample-rate combo are locked while
                            // a RUDI module is online with autoConfig on.
                            if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
                            {
                                chSelected[i].Enabled = false;
                                cboSampleRate.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        // Three-channel modules have no per-channel enable controls, so every bit
                        // is set to 1.
                        channelEnableBit[i] = 1;
                        startLeft = 20;
                        lbCH[i].Width = 60;
                        lbCH[i].Height = 20;
                        lbCH[i].Name = "AI_CH" + i.ToString();
                        lbCH[i].Text = string.Format( "CH:{0:D2}", i );
                        lbCH[i].Location = new Point( startLeft + ( i / delCh ) * left, top + ( i % delCh ) * chHeight );
                        Controls.Add( lbCH[i] );
                        startLeft = startLeft + lbCH[i].Width + 5;
                    }
                }
                else if ( gIO.module.ID.IndexOf( "7H17" ) >= 0 )
                {
                    startLeft = 15;
                    lbCH[i].Width = 60;
                    lbCH[i].Height = 20;
                    lbCH[i].Name = "AI_CH" + i.ToString();
                    lbCH[i].Text = string.Format( "AI:{0:D2}", i );
                    lbCH[i].Location = new Point( startLeft + ( i / delCh ) * left, top + ( i % delCh ) * chHeight );
                    Controls.Add( lbCH[i] );
                    startLeft = startLeft + lbCH[i].Width + 2;
                }
                else
                {
                    // Default row: the checkbox is 70 wide starting at 15, so startLeft ends at 87
                    // before the column offset. OnCHStatusChanged is attached to every checkbox.
                    startLeft = 15;
                    chSelected[i].Width = 70;
                    chSelected[i].Height = 25;
                    chSelected[i].Name = "Sel_CH" + i.ToString();
                    chSelected[i].Text = string.Format( "CH:{0:D2}", i );
                    chSelected[i].Location = new Point( startLeft + ( i / delCh ) * left, top + ( i % delCh ) * chHeight );
                    Controls.Add( chSelected[i] );
                    chSelected[i].CheckStateChanged += new System.EventHandler( this.OnCHStatusChanged );
                    startLeft = startLeft + chSelected[i].Width + 2;

                    if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
                    {
                        chSelected[i].Enabled = false;
                    }
                }
                lbAI[i].Width = 130;
                lbAI[i].Height = 20;
                lbAI[i].Name = "AI" + i.ToString();
                lbAI[i].Text = "CH:" + i.ToString();
                lbAI[i].ForeColor = Color.Black;
                lbAI[i].BackColor = Color.White;

                // The value label goes right of the row's first control: the channel label, the
                // radio or the checkbox, depending on the layout chosen above.
                if ( aiCh == 1 )
                {
                    if ( gIO.module.ID == "LC104" || gIO.module.ID == "SC4104" )
                    {
                        lbAI[i].Location = new Point( lbCH[i].Left + lbCH[i].Width + 10, lbCH[i].Top );
                    }
                    else
                    {
                        lbAI[i].Location = new Point( lbCH[i].Left + lbCH[i].Width + 2, lbCH[i].Top );
                    }
                }
                else if ( aiCh == 2 && ID != "tAD2" )
                {
                    // Two-channel layouts hide the value header and put each value label right
                    // after its radio or checkbox.
                    lbAIValues.Visible = false;
                    if ( ID == "87016" )
                    {
                        lbAI[i].Location = new Point( chSelected[i].Left + chSelected[i].Width + 10, chSelected[i].Top );
                    }
                    else
                    {
                        lbAI[i].Location = new Point( rdoCh[i].Left + rdoCh[i].Width + 10, lbCH[i].Top );
                    }
                }
                else if ( aiCh == 3 && ID.IndexOf( "7033" ) >= 0 )
                {
                    lbAI[i].Location = new Point( rdoCh[i].Left + rdoCh[i].Width + 10, lbCH[i].Top );
                }
                else if ( gIO.module.ID.IndexOf( "7H17" ) >= 0 )
                {
                    lbAI[i].Location = new Point( startLeft + ( i / delCh ) * left, lbCH[i].Top );
                }
                else
                {
                    // Default case: startLeft is 87, so column 0 values start at x 87 and column 1
                    // values start at 87 + left.
                    lbAI[i].Location = new Point( startLeft + ( i / delCh ) * left, chSelected[i].Top );
                }
                Controls.Add( lbAI[i] );

                // Headers align with the first value label of each column. When delCh equals aiCh,
                // i never reaches delCh and the second header keeps its designer position.
                if ( i == 0 )
                {
                    this.lbAIValues.Height = 15;
                    this.lbAIValues.Left = lbAI[0].Left;
                }
                else if ( i == delCh )
                {
                    this.lbAIValues1.Height = 15;
                    this.lbAIValues1.Left = lbAI[delCh].Left;
                }

                if ( ifMultiTypeCode )
                {
                    if ( ID.IndexOf( "ZT-2005" ) >= 0 )
                    {
                        btnAsCh0.Visible = false;
                    }
                    // The combo starts after the 130-wide value label: 87 + 130 + 2 = 219 in the
                    // default layout, plus the column offset. Its Tag holds the channel index that
                    // OnCHTypeCodeChanged reads back.
                    startLeft = startLeft + lbAI[i].Width + 2;
                    cboChType[i].Height = 20;
                    cboChType[i].Name = "TY" + i.ToString();
                    cboChType[i].Tag = i;
                    cboChType[i].Location = new Point( startLeft + ( i / delCh ) * left, lbAI[i].Top );
                    Controls.Add( cboChType[i] );
                    // The handler is attached while the combo is still empty. InitChTypeCode fills
                    // it later, and selections made by GetChTypeCode are ignored because activated
                    // is false at that point.
                    cboChType[i].SelectedIndexChanged += new System.EventHandler( this.OnCHTypeCodeChanged );
                    if ( i == 0 )
                    {
                        this.lbCHType.Height = 15;
                        this.lbCHType.Left = cboChType[0].Left;
                        this.lbCHType.Top = lbAIValues.Top;
                    }
                    else if ( i == delCh )
                    {
                        this.lbChType1.Height = 15;
                        this.lbChType1.Left = cboChType[delCh].Left;
                        this.lbChType1.Top = 0;
                    }
                    if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
                    {
                        cboChType[i].Enabled = false;
                    }

                    if ( hasCJC )
                    {
                        // CJC controls follow the combo: a 40-wide text box, then a 20-wide "+"
                        // button and a "-" button beside it. Both buttons carry the channel index
                        // in Tag for upEvent and dwonEvent. "+00.00" stays in the box until
                        // GetChCJCOffset fills it.
                        startLeft = cboChType[i].Left + cboChType[i].Width + 5; //380
                        txtCHCJC[i] = new TextBox();
                        txtCHCJC[i].Width = 40;
                        txtCHCJC[i].Height = 20;
                        txtCHCJC[i].Name = "CJC" + i.ToString();
                        txtCHCJC[i].Text = "+00.00";
                        txtCHCJC[i].Location = new Point( startLeft, lbAI[i].Top );
                        Controls.Add( txtCHCJC[i] );
                        //---CJC Label -----//
                        if ( i == 0 )
                        {
                            Controls.Add( lbCHcjc );
                            lbCHcjc.Height = 15;
                            lbCHcjc.Text = "CJC Offset";
                            lbCHcjc.Left = txtCHCJC[0].Left;
                            lbCHcjc.Top = lbAIValues.Top;
                            if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                            {
                                lbWire0.Left = lbCHcjc.Left + lbCHcjc.Width + 5;
                            }
                        }
                        else if ( i == delCh )
                        {
                            Controls.Add( lbCHcjc1 );
                            lbCHcjc1.Height = 15;
                            lbCHcjc1.Text = "CJC Offset";
                            lbCHcjc1.Left = txtCHCJC[delCh].Left;
                            lbCHcjc1.Top = lbAIValues.Top;
                            if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                            {
                                lbWire1.Left = lbCHcjc1.Left + lbCHcjc1.Width + 5;
                            }
                        }
                        //-----Wire-----//
                        if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                        {
                            // Each 17x17 wire indicator is centred under lbWire0 (left + width / 2
                            // - 8), at the height of its row's CJC box. UpdateAI paints these
                            // indicators.
                            pWire[i] = new PictureBox();
                            pWire[i].Size = new Size( 17, 17 );
                            pWire[i].Location = new Point( lbWire0.Left + lbWire0.Width / 2 - 8, txtCHCJC[i].Top );
                            Controls.Add( pWire[i] );
                        }

                        startLeft = startLeft + txtCHCJC[i].Width + 5; //425
                        upCJC[i] = new Button();
                        upCJC[i].Width = 20;
                        upCJC[i].Height = 20;
                        upCJC[i].Name = "CP" + i.ToString();
                        upCJC[i].Tag = i;
                        upCJC[i].Text = "+";
                        upCJC[i].Font = new Font( "Arial", 7F, FontStyle.Regular );
                        upCJC[i].Location = new Point( startLeft, lbAI[i].Top );
                        Controls.Add( upCJC[i] );
                        upCJC[i].Click += new System.EventHandler( this.upEvent );
                        downCJC[i] = new Button();
                        downCJC[i].Width = 20;
                        downCJC[i].Height = 20;
                        downCJC[i].Name = "CN" + i.ToString();
                        downCJC[i].Text = "-";
                        downCJC[i].Font = new Font( "Arial", 7F, FontStyle.Regular );
                        downCJC[i].Tag = i;
                        downCJC[i].Location = new Point( startLeft + 20, lbAI[i].Top );
                        Controls.Add( downCJC[i] );
                        downCJC[i].Click += new System.EventHandler( this.dwonEvent );
                        if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
                        {
                            downCJC[i].Enabled = false;
                            upCJC[i].Enabled = false;
                        }
                    }
                }
                else
                {
                    // Without type combos there is nothing to copy from channel 0, so btnAsCh0 is
                    // hidden. CJC controls are built only for more than one channel, and they
                    // follow the value label directly.
                    btnAsCh0.Visible = false;
                    if ( hasCJC && aiCh > 1 )
                    {
                        startLeft = lbAI[i].Left + lbAI[i].Width + 5; //380
                        txtCHCJC[i] = new TextBox();
                        txtCHCJC[i].Width = 40;
                        txtCHCJC[i].Height = 20;
                        txtCHCJC[i].Name = "CJC" + i.ToString();
                        txtCHCJC[i].Text = "+00.00";
                        txtCHCJC[i].Location = new Point( startLeft, lbAI[i].Top );
                        Controls.Add( txtCHCJC[i] );

                        if ( i == 0 )
                        {
                            Controls.Add( lbCHcjc );
                            lbCHcjc.Text = "CJC Offset";
                            lbCHcjc.Left = txtCHCJC[0].Left;
                            // When cboSampleRate is shown, the CJC header moves below it so that
                            // the two do not overlap.
                            if ( cboSampleRate.Visible )
                            {
                                lbCHcjc.Top = cboSampleRate.Top + cboSampleRate.Height + 5;
                            }
                            else
                            {
                                lbCHcjc.Top = lbAIValues.Top;
                            }
                        }
                        else if ( i == delCh )
                        {
                            Controls.Add( lbCHcjc1 );
                            lbCHcjc1.Height = 15;
                            lbCHcjc1.Text = "CJC Offset";
                            lbCHcjc1.Left = txtCHCJC[delCh].Left;
                            if ( cboSampleRate.Visible )
                            {
                                lbCHcjc1.Top = cboSampleRate.Top + cboSampleRate.Height + 5;
                            }
                            else
                            {
                                lbCHcjc1.Top = lbAIValues.Top;
                            }
                        }

                        startLeft = startLeft + txtCHCJC[i].Width + 5; //425
                        upCJC[i] = new Button();
                        upCJC[i].Width = 20;
                        upCJC[i].Height = 20;
                        upCJC[i].Name = "CP" + i.ToString();
                        upCJC[i].Tag = i;
                        upCJC[i].Text = "+";
                        upCJC[i].Font = new Font( "Arial", 7F, FontStyle.Regular );
                        upCJC[i].Location = new Point( startLeft, lbAI[i].Top );
                        Controls.Add( upCJC[i] );
                        upCJC[i].Click += new System.EventHandler( this.upEvent );
                        downCJC[i] = new Button();
                        downCJC[i].Width = 20;
                        downCJC[i].Height = 20;
                        downCJC[i].Name = "CN" + i.ToString();
                        downCJC[i].Text = "-";
                        downCJC[i].Font = new Font( "Arial", 7F, FontStyle.Regular );
                        downCJC[i].Tag = i;
                        downCJC[i].Location = new Point( startLeft + 20, lbAI[i].Top );
                        Controls.Add( downCJC[i] );
                        downCJC[i].Click += new System.EventHandler( this.dwonEvent );
                        if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
                        {
                            downCJC[i].Enabled = false;
                            upCJC[i].Enabled = false;
                        }
                    }
                }
            }
            // First read of the channel enable mask. It sets the checkboxes while activated is
            // false.
            if ( aiCh > 3 || ID == "87016" || ID == "tAD2" )
            {
                GetChannelStatus();
            }
			 
            //Set btnAsCh0 position
            if ( ifMultiTypeCode )
            {
                // btnAsCh0 goes below the last combo, and AsCh0 records a point 20 pixels to its
                // right on the same line.
                this.btnAsCh0.Left = cboChType[0].Left;
                this.btnAsCh0.Top = cboChType[aiCh - 1].Top + cboChType[aiCh - 1].Height + ( btnAsCh0.Height - 10 );
                this.AsCh0 = new Point( this.btnAsCh0.Left + this.btnAsCh0.Width + 20, this.btnAsCh0.Top );

                if ( hasCJC )
                {
                    // The control is as wide as its rightmost element. On 8018 and 9018 that is
                    // the wire header of column 0, or of column 1 when there are more than 8
                    // channels. Otherwise it is the last "-" button, or the last combo when there
                    // is no CJC.
                    if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                    {
                        if ( gIO.module.aiCh <= 8 )
                        {
                            this.Width = lbWire0.Left + lbWire0.Width + 20;
                        }
                        else {
                            this.Width = lbWire1.Left + lbWire1.Width + 20;
                        }
                    }
                    else
                    {
                        this.Width = downCJC[aiCh - 1].Left + downCJC[aiCh - 1].Width + 10;
                    }
                }
                else
                {
                    this.Width = cboChType[aiCh - 1].Left + cboChType[aiCh - 1].Width + 20;
                }
                this.Height = this.btnAsCh0.Top + cboChType[aiCh - 1].Height + 25;
            }
            else
            {
                // Single-type width: the single CJC-less channel ends at its value label, and
                // other layouts end at the last "-" button or the last value label.
                if ( hasCJC )
                {
                    if ( aiCh == 1 )
                    {
                        this.Width = lbAI[0].Left + lbAI[0].Width + 10;
                    }
                    else
                    {
                        this.Width = downCJC[aiCh - 1].Left + downCJC[aiCh - 1].Width + 10;
                    }
                }
                else
                {
                    this.Width = lbAI[aiCh - 1].Left + lbAI[aiCh - 1].Width + 20;
                }
                this.Height = lbAI[aiCh - 1].Top + lbAI[aiCh - 1].Height + 20;
            }

            //Thermocouple open
            if ( gIO.module.ID == "7018R" && gIO.hasThermoOpen )
            {
                lbSampleRate.Visible = true;
                cboSampleRate.Visible = true;
                lbSampleRate.Location = new Point( 10, this.btnAsCh0.Top + this.btnAsCh0.Height * 2 + 2 );
                cboSampleRate.Location = new Point( lbSampleRate.Left + lbSampleRate.Width + 10, lbSampleRate.Top );
                cboSampleRate.Items.Clear();
                lbSampleRate.Text = "Thermocouple Open Detection";
                cboSampleRate.Items.Add( "Disable" );
                cboSampleRate.Items.Add( "Enable" );
                GetAISampleRate();
                //two extra controls.
                this.Height = cboSampleRate.Top + cboSampleRate.Height + 5;
            }

            //-----RUDI when autoConfig,disable TYPE CODE and btnAsCh0 -----//
            if ( ifMultiTypeCode && gIO.module.ru87K && gIO.module.autoConfig )
            {
                btnAsCh0.Enabled = false;
                for ( int i = 0; i < gIO.module.aiCh; i++ )
                {
                    cboChType[i].Enabled = false;
                }
            }
            //------USBDAQ ckEnAll--------//
            if ( gIO.module.ID.IndexOf( "USB" ) >= 0 )
            {
                this.ckEnAll.Top = ckAsCh0.Top;
            }
            else
            {
                this.ckEnAll.Visible = false;
            }
            // The width is raised if needed so that btnAsCh0 is never clipped, even when the
            // channel rows are narrower.
            if ( this.Width < this.btnAsCh0.Left + this.btnAsCh0.Width )
            {
                this.Width = this.btnAsCh0.Left + this.btnAsCh0.Width + 15;
            }

        }

        /// <summary>
        /// Sends the single-channel selection for the 7016/7016D radio buttons, then re-reads the
        /// mode so the radios and cboSampleRate show what the module reports. Var.waitFlag is
        /// raised around the exchange and cleared on every path. Only the radio that becomes checked
        /// sends; the one it unchecks raises the event too and sends nothing.
        /// </summary>
        private void OnCHSelectChanged( Object sender, System.EventArgs e )
        {
            if ( activated && ( ( RadioButton )sender ).Checked )
            {
                short ec = 0;
                if ( ( ( RadioButton )sender ).Name.Substring( 0, 3 ) == "RDO" )
                {
                    Var.waitFlag = true;
                    if ( Var.waitReady() )
                    {
                        // The channel comes from the character after "RDO_" in the name, so
                        // "RDO_1" gives 1. Only two radios exist, so one digit is enough.
                        short ch = System.Convert.ToInt16( ( ( RadioButton )sender ).Name.Substring( 4, 1 ) );
                        CmdDebug cc = new CmdDebug( "Set7016ChannelSelect" );
                        ec = AIProtocol.Set7016ChannelSelect( gIO, ref cc, ch );
                        if ( ec == 0 )
                        {
                            // The mode is re-read only when the select succeeded. GetChSelectMode
                            // then sets the radios with activated false, which stops this handler
                            // from firing again.
                            GetChSelectMode();
                        }

                    }
                    Var.waitFlag = false;
                }
            }
        }

        #region --- Using in ZT-7000's AICtrl, because Dipswitch setting of ZT-7000 include TypeCode setting ---//
        /// <summary>
        /// Applies a ZT dipswitch configuration to the type combos and always returns true. With
        /// hardConfig, every channel's combo is disabled and set to hardType without sending
        /// anything. Otherwise the combos are enabled and, when needUpdate is set, re-read from the
        /// module. A ZT module with zbAA 0 always takes the enable path.
        /// </summary>
        public bool UpdateZTDipswitchConfig( bool isZT, int zbAA, bool hardConfig, int hardType, bool needUpdate )
        {
            int i = 0;
            // Stored first, so that OnCHTypeCodeChanged ignores the SelectedIndex changes made
            // below.
            hardWareConfig = hardConfig;
            if ( isZT )
            {
                if ( zbAA == 0 )   /*ZS, ZM */
                {
                    for ( i = 0; i < gIO.module.aiCh; i++ )
                    {
                        cboChType[i].Enabled = true;
                    }
                    if ( needUpdate )
                    {
                        for ( i = 0; i < gIO.module.aiCh; i++ )
                        {
                            GetChTypeCode( ( short )i );
                        }
                    }
                }
                //-----Need update TypeCode but not need Enable ComboBox, and update TypeCode from Hardware Dipswitch configure-----//
                else if ( hardWareConfig )         /* ZB Dipswitch AA,AB,AC */
                {
                    bool isChg = false;
                    for ( i = 0; i < gIO.module.aiCh; i++ )
                    {
                        cboChType[i].Enabled = false;
                        // The code is written to channelTypeCode directly, so the local record
                        // matches the dipswitch even though the module is not asked.
                        channelTypeCode[i] = ( byte )hardType;
                        for ( int j = 0; j < cboChType[i].Items.Count; j++ )
                        {
                            string temp = ( string )cboChType[i].Items[j];
                            // Entries are matched by the hex digits inside "[hh]", the same parse
                            // GetChTypeCode uses.
                            if ( System.Convert.ToByte( temp.Substring( 1, 2 ), 16 ) == hardType )
                            {
                                cboChType[i].SelectedIndex = j;
                                isChg = true;
                            }
                        }
                        if ( !isChg )
                        {
                            System.Windows.Forms.MessageBox.Show( gIO.module.ID + "has not channel type " + string.Format( "{0:X2}h", hardType ), "Error" );
                        }
                    }

                }
                else
                {
                    for ( i = 0; i < gIO.module.aiCh; i++ )
                    {
                        cboChType[i].Enabled = true;
                    }
                    if ( needUpdate )
                    {
                        for ( i = 0; i < gIO.module.aiCh; i++ )
                        {
                            GetChTypeCode( ( short )i );
                        }
                    }
                }
            }
            else
            {
                // Non-ZT modules run the same hardware/enable choice without the zbAA test.
                if ( hardWareConfig )         /* ZB Dipswitch AA,AB,AC */
                {
                    bool isChg = false;
                    for ( i = 0; i < gIO.module.aiCh; i++ )
                    {
                        cboChType[i].Enabled = false;
                        channelTypeCode[i] = ( byte )hardType;
                        for ( int j = 0; j < cboChType[i].Items.Count; j++ )
                        {
                            string temp = ( string )cboChType[i].Items[j];
                            if ( System.Convert.ToByte( temp.Substring( 1, 2 ), 16 ) == hardType )
                            {
                                cboChType[i].SelectedIndex = j;
                                isChg = true;
                            }
                        }
                        if ( !isChg )
                        {
                            System.Windows.Forms.MessageBox.Show( gIO.module.ID + "has not channel type " + string.Format( "{0:X2}h", hardType ), "Error" );
                        }
                    }

                }
                else
                {
                    for ( i = 0; i < gIO.module.aiCh; i++ )
                    {
                        cboChType[i].Enabled = true;
                    }
                    if ( needUpdate )
                    {
                        for ( i = 0; i < gIO.module.aiCh; i++ )
                        {
                            GetChTypeCode( ( short )i );
                        }
                    }
                }
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Builds the enable mask from all checkboxes, sends it, then reads it back. Bit i is
        /// channel i: channels 0, 2 and 3 checked give 1 + 4 + 8 = 13. The handler is ignored while
        /// activated is false, which covers the checkbox updates made by GetChannelStatus.
        /// </summary>
        private void OnCHStatusChanged( Object sender, System.EventArgs e )
        {
            uint chStatus = 0;
            if ( activated )
            {
                Var.waitFlag = true;
                if ( Var.waitReady() )
                {
                    for ( int i = 0; i < gIO.module.aiCh; i++ )
                    {
                        if ( chSelected[i].Checked )
                        {
                            // For example, checking channels 1 and 4 adds 2 + 16 = 18.
                            chStatus += ( uint )( 1 << i );
                        }
                    }
                    // The read that follows resets the checkboxes to the module's answer, so a
                    // rejected mask does not stay on screen.
                    SetChannelStatus( chStatus );
                    GetChannelStatus();
                }

                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Sends a mask with a bit for every channel, whatever the box's own state. With 8 channels
        /// that is 1 + 2 + ... + 128 = 255. The mask is built before the activated test, but it is
        /// only sent when activated is true.
        /// </summary>
        private void ckEnAll_CheckStateChanged( Object sender, System.EventArgs e )
        {
            uint chStatus = 0;
            for ( int i = 0; i < gIO.module.aiCh; i++ )
            {
                chStatus += ( uint )( 1 << i );
            }
            if ( activated )
            {
                Var.waitFlag = true;
                if ( Var.waitReady() )
                {
                    SetChannelStatus( chStatus );
                    GetChannelStatus();
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Sends the enable mask and returns the protocol's code. Every module type except XN gets
        /// a 500 ms pause afterwards, before the caller's GetChannelStatus reads the mask back.
        /// Exceptions are reported through EventCenter.
        /// </summary>
        private short SetChannelStatus( uint status )
        {
            short ec = 0;
            CmdDebug cc = new CmdDebug( "SetChannelStatus" );
            try
            {
                ec = Protocol.SetChannelStatus( gIO, ref cc, status );

                if ( gIO.module.moduleType != (short)Var.ModuleType.XN )
                {
                    System.Threading.Thread.Sleep( 500 );
                }
            }
            catch ( System.Exception err )
            {
                EventCenter.Raise( err.Message, "Exception at SetChannelStatus" );
            }
            return ec;
        }

        /// <summary>
        /// Reads the enable mask into channelStatus and copies it bit by bit into channelEnableBit,
        /// which decides which channels UpdateAI reads. It also mirrors the mask on the checkboxes.
        /// channelStatus belongs to this instance, so UpdateUI starts from the last mask read by
        /// this AICtrl.
        /// </summary>
        private short GetChannelStatus()
        {
            short ec = 0;
            uint status = 0;
            // Sized by the module's count, so every layout with checkboxes gets a bit per channel.
            byte[] bitbuf = new byte[gIO.module.aiCh];
            CmdDebug cc = new CmdDebug( "GetChannelStatus" );
            try
            {
                // Cleared before Checked is set, so OnCHStatusChanged does not send each checkbox
                // change back to the module.
                activated = false;
                ec = Protocol.GetChannelStatus( gIO, ref cc, ref status );
                if ( ec == 0 )
                {
                    channelStatus = status;
                    //----- Convert 16Bit Integer -> 32Bit Binary List, channel number are 16,bitbuf[16-19] is unuse. -----//
                    Protocol.toBinary( channelStatus, gIO.module.aiCh, bitbuf );
                    for ( short i = 0; i < gIO.module.aiCh; i++ )
                    {
                        // For example, status 13 gives bitbuf 1, 0, 1, 1, 0…, so channels 0, 2 and
                        // 3 are read by UpdateAI and shown as checked.
                        channelEnableBit[i] = bitbuf[i];
                        if ( bitbuf[i] == 1 )
                        {
                            chSelected[i].Checked = true;
                        }
                        else
                        {
                            chSelected[i].Checked = false;
                        }
                    }
                }
                activated = true;
            }
            catch ( System.Exception err )
            {
                EventCenter.Raise( err.Message, "Exception at GetChannelStatus" );
            }
            return ec;
        }

        /// <summary>
        /// Sends the code chosen in a channel's combo, parsed from its "[hh]" prefix. Nothing is
        /// sent for IDs containing "2005", whose entries have no prefix, or while hardWareConfig is
        /// set. Parse and protocol exceptions are reported through EventCenter.
        /// </summary>
        private void OnCHTypeCodeChanged( Object sender, System.EventArgs e )
        {
            CmdDebug cc = new CmdDebug( "" );
            if ( activated )
            {
                Var.waitFlag = true;
                if ( Var.waitReady() && !hardWareConfig )
                {
                    // The channel comes from the Tag that InitAI set to the row index.
                    short ch = short.Parse( ( ( ComboBox )sender ).Tag.ToString() );
                    try
                    {
                        if ( gIO.module.ID.IndexOf( "2005" ) < 0 )
                        {
                            byte type = System.Convert.ToByte( cboChType[ch].Text.Substring( 1, 2 ), 16 );
                            SetChTypeCode( ch, type );
                        }
                    }
                    catch ( System.Exception err )
                    {
                        EventCenter.Raise( err.Message, "Exception at SetChTypeCode cmd=" + cc.cmd + "rec=" + cc.rec );
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Sends one channel's type code and re-reads it when the send succeeds. For example, if
        /// preAITypeCode[ch] is 8 and type is 9, useAITypeCode becomes 9 and chTypeCodeChanged
        /// becomes true. The following GetChTypeCode then reads 9, sets preAITypeCode to 9 and
        /// clears chTypeCodeChanged again.
        /// </summary>
        public short SetChTypeCode( short ch, byte type )
        {
            CmdDebug cc = new CmdDebug( "" );
            short ec = 0;
            cc = new CmdDebug( "SetChTypeCode_" + ch.ToString() );
            Document.TLog( "TYPE", String.Format( "Set CH {0}, tt {1}", ch, type ) );
            ec = Protocol.SetChTypeCode( gIO, ref cc, ch, type );
            if ( ec == 0 )
            {
                if ( gIO.preAITypeCode[ch] != type )
                {
                    Document.TLog( "TYPE", "Set type code Changed" );
                    gIO.useAITypeCode[ch] = type;
                    gIO.chTypeCodeChanged = true;
                }
                
                GetChTypeCode( ch );
            }
            return ec;
        }

        /// <summary>
        /// Switches between single-ended and differential use. The type lists are rebuilt, and the
        /// reading arrays are sized to 20 for 17Z and 16 for all others. The upper half of the
        /// channels is enabled or locked according to the mode. The type codes and the mask are
        /// re-read, and then a fresh reading is taken.
        /// </summary>
        public void UpdateUI( bool isSingleEnded )
        {
            if ( ifMultiTypeCode )
            {
                InitChTypeCode();
            }
            short min_ch = 10;
            short max_ch = 10;
            if ( gIO.module.ID.IndexOf( "17Z" ) >= 0 )
            {
                max_ch = 20;
            }
            else
            {
                max_ch = 16;
            }
            aiHex = new short[max_ch];
            aiValue = new float[max_ch];
            // In single-ended mode, bits from max_ch / 2 up to the module count are ORed onto the
            // last mask read. For example, with 16 channels, bits 8 to 15 add 0xFF00.
            if ( isSingleEnded )
            {
                uint chStatus = channelStatus;
                min_ch = ( short )( max_ch / 2 );
                for ( short i = min_ch; i < gIO.module.aiCh; i++ )
                {
                    chStatus |= ( uint )( 1 << i );
                }
                SetChannelStatus( chStatus );
            }
            else
            {
                // In differential mode min_ch equals the module's channel count, so the loop
                // treats every channel below that count as always active.
                min_ch = gIO.module.aiCh;
            }
            GetChannelStatus();
            for ( short i = 0; i < max_ch; i++ )
            {
                if ( i >= min_ch )
                {
                    // Channels from min_ch up are enabled only in single-ended mode, and only then
                    // is their type code read. RUDI autoConfig online locks them in both modes.
                    if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
                    {
                        chSelected[i].Enabled = false;
                        cboChType[i].Enabled = false;
                    }
                    else
                    {
                        chSelected[i].Enabled = isSingleEnded;
                        cboChType[i].Enabled = isSingleEnded;
                    }
                    if ( isSingleEnded )
                    {
                        GetChTypeCode( i );
                    }
                }
                else
                {
                    GetChTypeCode( i );
                }
            }
            UpdateAI();
        }

        /// <summary>
        /// Copies channel 0's type code to every channel. Each SetChTypeCode call sends the code
        /// and re-reads it, and a final pass re-reads all channels after the flags are cleared.
        /// </summary>
        private void btnAsCh0_Click( System.Object sender, System.EventArgs e )
        {
            setAsCh0 = true;
            Var.waitFlag = true;
            if ( Var.waitReady() )
            {
                byte type;
                try
                {
                    type = System.Convert.ToByte( cboChType[0].Text.Substring( 1, 2 ), 16 );
                }
                catch ( System.Exception err )
                {
                    // Channel 0's box has no selection: reported, and the flags are cleared.
                    EventCenter.Raise( err.Message, "Exception at SetAllChTypeCode" );
                    Var.waitFlag = false;
                    setAsCh0 = false;
                    return;
                }
                for ( short i = 0; i < gIO.module.aiCh; i++ )
                {
                    // One command per channel. A failure on one channel does not stop the others,
                    // and its return code is not checked.
                    SetChTypeCode( i, type );
                }
            }
            Var.waitFlag = false;
            setAsCh0 = false;
            for ( short i = 0; i < gIO.module.aiCh; i++ )
            {
                GetChTypeCode( i );
            }
        }
        #endregion
        #region Model Control Method
        /// <summary>
        /// Reads one channel's type code into gIO.useAITypeCode and selects the matching entry with
        /// activated cleared, so OnCHTypeCodeChanged does not send it back. Returns -1 for IDs
        /// containing "2005", which are not read. A code not in the list shows a message and leaves
        /// the previous selection in place.
        /// </summary>
        public short GetChTypeCode( short chIndex )
        {
            short ec = -1;
            bool isFound = false;
            byte type = 0;
            try
            {
                // IDs containing "2005" are not read: their list entries carry no code to match
                // against.
                if ( gIO.module.ID.IndexOf( "2005" ) < 0 )
                {
                    activated = false;
                    CmdDebug cc = new CmdDebug( "GetChTypeCode_" + chIndex.ToString() );
                    ec = Protocol.GetChTypeCode( gIO, ref cc, chIndex, ref type );
                    if ( ec == 0 )
                    {
                        Document.TLog( "TYPE", string.Format( "GET CH {0}, tt {1}", chIndex, type ) );
                        gIO.useAITypeCode[chIndex] = type;
                        // A code different from the last recorded one becomes the new record, and
                        // the pending-change flag that SetChTypeCode raised is cleared.
                        if ( gIO.preAITypeCode[chIndex] != gIO.useAITypeCode[chIndex] )
                        {
                            Document.TLog( "TYPE", "type code Changed" );
                            gIO.preAITypeCode[chIndex] = gIO.useAITypeCode[chIndex];
                            gIO.chTypeCodeChanged = false;
                        }
                        // The first entry whose "[hh]" prefix matches is selected, with activated
                        // false so that the selection is not sent back.
                        for ( int j = 0; j < cboChType[chIndex].Items.Count; j++ )
                        {
                            string temp = ( string )cboChType[chIndex].Items[j];
                            if ( System.Convert.ToByte( temp.Substring( 1, 2 ), 16 ) == type )
                            {
                                cboChType[chIndex].SelectedIndex = j;
                                isFound = true;
                                break;
                            }
                        }
                        if ( !isFound )
                        {
                            System.Windows.Forms.MessageBox.Show( gIO.module.ID + "has not channel type " + string.Format( "{0:X2}h", type ), "Error" );
                        }
                    }
                    activated = true;
                }
            }
            catch ( System.Exception err )
            {
                EventCenter.Raise( err.Message, "Exception at GetChTypeCode" );
            }
            return ec;
        }

        /// <summary>
        /// cboSampleRate means different things per module. For 7018R from firmware 1029, index 0
        /// or 1 sets thermocouple-open detection off or on. For 87016 the index is sent as the
        /// sample configuration. In the remaining case, index 0 selects single-channel mode on
        /// channel 0 and index 1 selects dual mode. Each branch re-reads the setting afterwards.
        /// </summary>
        private void cboSampleRate_SelectedIndexChanged( Object sender, System.EventArgs e )
        {
            var ID = gIO.module.ID;
            Var.waitFlag = true;
            if ( Var.waitReady() && activated )
            {
                // Utility.ToFirmware is applied to the raw firmware field, as in the Firmware
                // property, before it is compared with 1029.
                if ( ID == "7018R" && Utility.ToFirmware( gIO.module.Firmware ) >= 1029 )
                {
                    CmdDebug cc = new CmdDebug( "EnableThermocoupleDetection" );
                    AIProtocol.Set_Thermocouple_EnDetection( gIO, ref cc, ( short )( byte )this.cboSampleRate.SelectedIndex );
                    GetAISampleRate();
                }
                else if ( ID.IndexOf( "87016" ) >= 0 )
                {
                    //------7016-Series Sampling Rate-----//
                    CmdDebug cc = new CmdDebug( "SetSampleRate" );
                    AIProtocol.SetSampleConfig_AI( gIO, ref cc, ( byte )this.cboSampleRate.SelectedIndex );
                    GetAISampleRate();
                }
                else
                {
                    //-----Only 7016,7016D ----//
                    CmdDebug cc = new CmdDebug( "Set7016ChannelSelect" );
                    // Index 0 always returns to channel 0. After that, the user switches channels
                    // with the radios through OnCHSelectChanged.
                    if ( cboSampleRate.SelectedIndex == 0 )
                    {
                        chMode = 0;
                        AIProtocol.Set7016ChannelSelect( gIO, ref cc, 0 );
                    }
                    else
                    {
                        chMode = 2;
                        cc = new CmdDebug( "Set7016DualChannel" );
                        AIProtocol.Set7016DualChannel( gIO, ref cc );
                    }
                    GetChSelectMode();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the 7016 channel mode into chMode and gIO.duChannelMode. Mode 0 or 1 enables only
        /// that channel and selects combo index 0. Mode 2 enables both and selects index 1. All of
        /// this happens with activated false, so neither cboSampleRate_SelectedIndexChanged nor
        /// OnCHSelectChanged sends anything.
        /// </summary>
        private short GetChSelectMode()
        {
            short ec = 0;
            short ch = 0;
            CmdDebug cc = new CmdDebug( "Get7016ChannelSelect" );
            activated = false;
            ec = AIProtocol.Get7016ChannelSelect( gIO, ref cc, ref ch );
            if ( ec == 0 )
            {
                chMode = ch;
                gIO.duChannelMode = ch;
                switch ( ch )
                {
                    case 0:
                        channelEnableBit[0] = 1;
                        channelEnableBit[1] = 0;
                        cboSampleRate.SelectedIndex = 0;
                        break;
                    case 1:
                        channelEnableBit[0] = 0;
                        channelEnableBit[1] = 1;
                        cboSampleRate.SelectedIndex = 0;
                        break;
                    case 2:
                        channelEnableBit[0] = 1;
                        channelEnableBit[1] = 1;
                        cboSampleRate.SelectedIndex = 1;
                        break;
                    default:
                        break;
                }
            }
            if ( ec == 0 )
            {
                // On a failed read, chMode and the controls are left as they were.
                Change7016ChSel( chMode );
            }
            activated = true;
            return ec;
        }

        /// <summary>
        /// Modes 0 and 1 show the radios and check the selected channel's radio. Mode 2 shows the
        /// plain channel labels in their place, because both channels are read. Other values change
        /// nothing.
        /// </summary>
        private void Change7016ChSel( int mode )
        {
            switch ( mode )
            {
                case 0:
                    lbCH[0].Visible = false;
                    lbCH[1].Visible = false;
                    rdoCh[0].Visible = true;
                    rdoCh[1].Visible = true;
                    rdoCh[0].Checked = true;
                    this.cboSampleRate.SelectedIndex = 0;
                    break;
                case 1:
                    lbCH[0].Visible = false;
                    lbCH[1].Visible = false;
                    rdoCh[0].Visible = true;
                    rdoCh[1].Visible = true;
                    rdoCh[1].Checked = true;
                    break;
                case 2:
                    lbCH[0].Visible = true;
                    lbCH[1].Visible = true;
                    rdoCh[0].Visible = false;
                    rdoCh[1].Visible = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads either the thermocouple-open state (7018R with detection) or the 87016 sample
        /// configuration, and selects the module's value as the combo index. The item order set up
        /// in InitAI must therefore match the module's numbering. Other IDs read nothing.
        /// </summary>
        private void GetAISampleRate()
        {
            short ec = -1;
            byte srate = 0;
            string ID = gIO.module.ID;
            try
            {
                activated = false;
                if ( ID == "7018R" && gIO.hasThermoOpen )
                {
                    short status = 0;
                    CmdDebug cc = new CmdDebug( "GetThermocoupleDetection" );
                    ec = AIProtocol.Get_Thermocouple_EnDetection( gIO, ref cc, ref status );
                    if ( ec == 0 )
                    {
                        this.cboSampleRate.SelectedIndex = ( int )status;
                    }
                }
                else if ( ID.IndexOf( "87016" ) >= 0 )
                {
                    CmdDebug cc = new CmdDebug( "GetSampleRate" );
                    ec = AIProtocol.GetSampleConfig_AI( gIO, ref cc, ref srate );
                    if ( ec == 0 )
                    {
                        this.cboSampleRate.SelectedIndex = srate;
                    }
                }
                activated = true;
            }
            catch ( System.Exception err )
            {
                EventCenter.Raise( err.Message, "Exception at Set Sample Rate" );
            }
        }

        /// <summary>
        /// Copies the latest readings and enable bits for the module's channel count, so the
        /// caller's arrays must be at least that long. format gets the low two bits of gIO.FF: for
        /// example, FF 6 gives 2, the hex display that UpdateAI uses.
        /// </summary>
        public void GetAIStatus( float[] fArr, short[] hArr, byte[] bitArr, ref short format )
        {
            for ( int i = 0; i < gIO.module.aiCh; i++ )
            {
                fArr[i] = aiValue[i];
                hArr[i] = aiHex[i];
                bitArr[i] = channelEnableBit[i];
            }
            format = ( short )( gIO.FF & 3 );
        }

        /// <summary>
        /// Takes one reading of all enabled channels and writes them to the value labels. For 8018
        /// and 9018 it first paints the open-wire indicators. It returns the codes used: per
        /// channel for multi-type modules, or a single gIO.TT otherwise. UpdateCHCJCEnable accepts
        /// this shape.
        /// </summary>
        public byte[] UpdateAI()
        {
            short ec = 0;
            byte[] channelOWStatus = new byte[gIO.module.aiCh];
            CmdDebug cc = new CmdDebug( "ReadAI" );
            float fval = 0;
            short hval = 0;
            short indexOfChannel = 0;
            byte[] chType;
            if ( ifMultiTypeCode )
            {
                chType = new byte[gIO.module.aiCh];
            }
            else
            {
                chType = new byte[1];
            }

            if ( ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
            {
                // A nonzero entry in channelOWStatus paints that channel's indicator in the
                // alarm-on colour, and zero paints the alarm-off colour.
                ec = AIProtocol.ReadOpenWiring( gIO, ref cc, channelOWStatus );
                if ( ec == 0 )
                {
                    for ( short i = 0; i < gIO.module.aiCh; i++ )
                    {
                        if ( channelOWStatus[i] == 0 )
                        {
                            SetAlarmColor( pWire[i], false );
                        }
                        else
                        {
                            SetAlarmColor( pWire[i], true );
                        }
                    }
                }
            }

            byte FF = ( byte )( gIO.FF & 3 );
            //------If module has single or multiple type code -------//
            if ( ifMultiTypeCode )
            {
                chType = channelTypeCode;
            }
            else
            {
                chType[0] = ( byte )gIO.TT;
                lbTypeCode.Text = "[" + Utility.Hex( gIO.TT, 2 ) + "] " + Var.gsRangeCode[gIO.TT];
            }
            for ( short i = 0; i < gIO.module.aiCh; i++ )
            {
                // gIO.quit ends the pass early, and the remaining channels keep their previous
                // labels.
                if ( gIO.quit ) break;

                byte TT = ( byte )gIO.TT;
                if ( ifMultiTypeCode )
                {
                    // IDs containing "2005" always read with TT 240. The others use the code last
                    // read by GetChTypeCode.
                    if ( gIO.module.ID.IndexOf( "2005" ) >= 0 )
                    {
                        TT = 240;
                    }
                    else    //17D or 17Z,the typecode is read from gIO->useAITypeCode[i]
                    {
                        TT = gIO.useAITypeCode[i];
                    }
                    chType[i] = TT;
                }
                //-----7016-Series and PCI-1780 Channel Select setting-----//
                if ( channelEnableBit[i] == 1 )
                {
                    indexOfChannel = i;
                    if ( ID.Substring( 0, 4 ) == "7016" && ID.IndexOf( "7016P" ) < 0 )
                    {
                        if ( chMode == 2 )
                        {
                            gIO.module.aiCh = 2;
                        }
                        else
                        {
                            gIO.module.aiCh = 2;
                            if ( gIO.useProtocol > 0 )
                            {
                                i = indexOfChannel;
                            }
                            else
                            {
                                i = -1;
                            }
                        }
                    }
                    else if ( gIO.module.aiCh == 1 )
                    {
                        // A one-channel module is read as channel 0, or as -1 under protocol 0,
                        // with the same restore afterwards.
                        if ( gIO.useProtocol > 0 )
                        {
                            i = 0;
                        }
                        else
                        {
                            i = -1;
                        }
                    }
                    ec = AIProtocol.ReadAI( gIO, ref cc, i, FF, TT, ref fval, ref hval );
                    if ( i == -1 )
                    {
                        i = indexOfChannel;
                    }
                    if ( ec == 0 )
                    {
                        aiValue[i] = fval;
                        aiHex[i] = hval;
                        // With format 2 the label shows the raw value as four hex digits, followed
                        // by the value in brackets. Positive values get an explicit "+". TT 4, 5,
                        // 9, 10 and 29 use the (2, 4) arguments to Float2Str and all other codes
                        // use (3, 3).
                        if ( FF == 2 )
                        {
                            if ( fval >= 0 )
                            {
                                if ( TT == 4 || TT == 5 || TT == 9 || TT == 10 || TT == 29 )
                                {
                                    lbAI[i].Text = string.Format( "{0:X4}", hval ) + " [+" + Utility.Float2Str( fval, 2, 4 ) + "]";
                                }
                                else
                                {
                                    lbAI[i].Text = string.Format( "{0:X4}", hval ) + " [+" + Utility.Float2Str( fval, 3, 3 ) + "]";
                                }
                            }
                            else
                            {
                                if ( TT == 4 || TT == 5 || TT == 9 || TT == 10 || TT == 29 )
                                {
                                    lbAI[i].Text = string.Format( "{0:X4}", hval ) + " [" + Utility.Float2Str( fval, 2, 4 ) + "]";
                                }
                                else
                                {
                                    lbAI[i].Text = string.Format( "{0:X4}", hval ) + " [" + Utility.Float2Str( fval, 3, 3 ) + "]";
                                }
                            }
                        }
                        else	//----- Engineer Unit -----//
                        {
                            if ( fval >= 0 )
                            {
                                // When useProtocol is 1 or more, most IDs show fval as a
                                // five-digit integer, followed by fval divided by
                                // Var.gMEnginSize[TT] in brackets. IDs containing "2005" divide by
                                // 100 instead. 8018 and 9018 show only the scaled value.
                                if ( gIO.useProtocol >= 1 )
                                {
                                    if ( TT == 4 || TT == 5 || TT == 9 || TT == 10 )
                                    {
                                        lbAI[i].Text = string.Format( "{0:00000} [+{1}]", fval, Utility.Float2Str( ( float )( fval / Var.gMEnginSize[TT] ), 2, 4 ) );
                                    }
                                    else if ( ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 ) /* 8018,819,9018  no need fval div by 10 , the other need */
                                    {
                                        lbAI[i].Text = string.Format( "+{0}", Utility.Float2Str( ( float )( fval / Var.gMEnginSize[TT] ), 3, 3 ) );
                                    }
                                    else
                                    {
                                        if ( gIO.module.ID.IndexOf( "2005" ) >= 0 )
                                        {
                                            lbAI[i].Text = string.Format( "{0:00000} [+{1}]", fval, Utility.Float2Str( ( float )( fval / 100 ), 3, 3 ) );
                                        }
                                        else
                                        {
                                            lbAI[i].Text = string.Format( "{0:00000} [+{1}]", fval, Utility.Float2Str( ( float )( fval / Var.gMEnginSize[TT] ), 3, 3 ) );
                                        }
                                    }
                                }
                                else
                                {
                                    // When useProtocol is 0, fval is shown as it is, with the same
                                    // per-code precision.
                                    if ( TT == 4 || TT == 5 || TT == 9 || TT == 10 )
                                    {
                                        lbAI[i].Text = string.Format( "+{0}", Utility.Float2Str( fval, 2, 4 ) );
                                    }
                                    else
                                    {
                                        string aa = Utility.Float2Str( fval, 3, 3 );
                                        lbAI[i].Text = string.Format( "+{0}", aa );
                                    }
                                }
                            }
                            else
                            {
                                if ( gIO.useProtocol >= 1 )
                                {
                                    if ( TT == 4 || TT == 5 || TT == 9 || TT == 10 )
                                    {
                                        lbAI[i].Text = string.Format( "{0:00000} [{1}]", fval, Utility.Float2Str( ( float )( fval / Var.gMEnginSize[TT] ), 2, 4 ) );
                                    }
                                    else if ( ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 ) /* 8018,819,9018  no need fval div by 10 , the other need */
                                    {
                                        lbAI[i].Text = string.Format( "{0}", fval / Var.gMEnginSize[TT] );
                                    }
                                    else
                                    {
                                        if ( gIO.module.ID.IndexOf( "2005" ) >= 0 )
                                        {
                                            lbAI[i].Text = string.Format( "{0:00000} [{1}]", fval, fval / 100 );
                                        }
                                        else
                                        {
                                            lbAI[i].Text = string.Format( "{0:00000} [{1}]", fval, fval / Var.gMEnginSize[TT] );
                                        }
                                    }
                                }
                                else
                                {
                                    if ( TT == 4 || TT == 5 || TT == 9 || TT == 10 )
                                    {
                                        lbAI[i].Text = string.Format( "{0}", Utility.Float2Str( fval, 2, 4 ) );
                                    }
                                    else
                                    {
                                        lbAI[i].Text = string.Format( "{0}", Utility.Float2Str( fval, 3, 3 ) );
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Code 19 labels the channel UnderRange and code 20 labels it ExceedRange,
                        // with the hex or float value alongside except on 8018 and 9018. Any other
                        // error code leaves the label unchanged.
                        if ( ec == 19 )
                        {
                            if ( FF == 2 )
                            {
                                lbAI[i].Text = string.Format( "{0:X4}", hval ) + " [UnderRange]";
                            }
                            else
                            {
                                lbAI[i].Text = Utility.Float2Str( fval, 3, 2 ) + " [UnderRange]";
                            }
                        }
                        else if ( ec == 20 )
                        {
                            if ( FF == 2 )
                            {
                                lbAI[i].Text = string.Format( "{0:X4}", hval ) + " [ExceedRange]";
                            }
                            else if ( ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                            {
                                lbAI[i].Text = "ExceedRange";
                            }
                            else
                            {
                                lbAI[i].Text = Utility.Float2Str( fval, 3, 2 ) + " [ExceedRange]";
                            }
                        }
                    }
                }
                else
                {
                    // Channels with enable bit 0 are shown blank, not with a stale value.
                    lbAI[i].Text = "";
                }
            }
            return chType;
        }

        /// <summary>
        /// Fills the whole box with a circle in the alarm-on or alarm-off colour from Var. The
        /// circle is drawn straight onto the box through CreateGraphics on each call and is not
        /// stored in its Image.
        /// </summary>
        private void SetAlarmColor( PictureBox pBox, bool onStatus )
        {
            if ( onStatus )
            {
                SolidBrush sb = new SolidBrush( Color.FromArgb( Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B ) );
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse( sb, new Rectangle( 0, 0, pBox.Width, pBox.Height ) );
            }
            else
            {
                SolidBrush sb = new SolidBrush( Color.FromArgb( Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B ) );
                Graphics g = pBox.CreateGraphics();
                g.FillEllipse( sb, new Rectangle( 0, 0, pBox.Width, pBox.Height ) );
            }
        }

        #endregion
        #region --- CJC offset Methods ---//
        /// <summary>
        /// Steps the channel's CJC offset up from the value shown in its text box. The step is 0.01
        /// for type code 24 on 8018 and 9018 and 0.1 otherwise, and the result is capped at 40. For
        /// example, "+01.50" becomes 1.6. The new value is sent, and on success it is read back
        /// into the box.
        /// </summary>
        private void upEvent( Object sender, System.EventArgs e )
        {
            short ec = 0;
            float offset = 0;
            Var.waitFlag = true;
            if ( Var.waitReady() )
            {
                // The channel comes from the Tag that InitAI set on the button.
                short i = short.Parse( ( ( Button )sender ).Tag.ToString() );
                offset = Utility.Str2Float( txtCHCJC[i].Text );
                if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                {
                    //-----20170525 for AIN24 -----// 
                    if ( gIO.useAITypeCode[i] == 24 )
                    {
                        offset += ( float )0.01;
                    }
                    else
                    {
                        offset += ( float )0.1;
                    }
                }
                else
                {
                    offset += ( float )0.1;
                }
                if ( offset >= 40 )
                {
                    offset = 40;
                }
                ec = SetChCJCOffset( i, ( float )offset );
                if ( ec == 0 )
                {
                    ec = GetChCJCOffset( i );
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of upEvent: steps down by the same amount and is floored at -40. The channel is
        /// read from Tag before the wait check.
        /// </summary>
        private void dwonEvent( Object sender, System.EventArgs e )
        {
            float offset = 0;
            short ec = 0;
            short i = short.Parse( ( ( Button )sender ).Tag.ToString() );
            Var.waitFlag = true;
            if ( Var.waitReady() )
            {
                offset = Utility.Str2Float( txtCHCJC[i].Text );
                if ( gIO.module.ID.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                {
                    //-----20170525 for AIN24 -----// 
                    if ( gIO.useAITypeCode[i] == 24 )
                    {
                        offset -= ( float )0.01;
                    }
                    else
                    {
                        offset -= ( float )0.1;
                    }
                }
                else
                {
                    offset -= ( float )0.1;
                }
                if ( offset < -40 )
                {
                    offset = -40;
                }
                ec = SetChCJCOffset( i, ( float )offset );
                if ( ec == 0 )
                {
                    ec = GetChCJCOffset( i );
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Scales the offset to the short that AIProtocol.SetCJCOffset takes. Type code 24 on 8018
        /// and 9018, and IDs containing "19", use ×100 with truncation, so 0.25 gives 25. Other IDs
        /// containing "18" use ×10 after adding ±0.05, so 1.6 gives 16.5, truncated to 16. IDs
        /// matching none of these send nothing and return 0.
        /// </summary>
        public short SetChCJCOffset( short chIndex, float cjcOffset )
        {
            short ec = 0;
            CmdDebug cc = new CmdDebug( "SetChCJC" );
            string id = gIO.module.ID;
            // When called from upEvent or dwonEvent, this clears Var.waitFlag on return, before
            // the caller's GetChCJCOffset raises and clears it again.
            Var.waitFlag = true;
            if ( Var.waitReady() )
            {
                if ( id.IndexOf( "8018" ) >= 0 || ID.IndexOf( "9018" ) >= 0 )
                {
                    if ( gIO.useAITypeCode[chIndex] == 24 )
                    {
                        if ( cjcOffset > 0 )
                        {
                            ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( cjcOffset * 100 ) );
                        }
                        else
                        {
                            ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( cjcOffset * 100 ) );
                        }
                    }
                    else
                    {
                        if ( cjcOffset > 0 )
                        {
                            ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( ( cjcOffset + ( double )0.05 ) * 10 ) );
                        }
                        else
                        {
                            ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( ( cjcOffset - ( double )0.05 ) * 10 ) );
                        }
                    }
                }
                else if ( id.IndexOf( "18" ) >= 0 )
                {
                    if ( cjcOffset > 0 )
                    {
                        ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( ( cjcOffset + ( double )0.05 ) * 10 ) );
                    }
                    else
                    {
                        ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( ( cjcOffset - ( double )0.05 ) * 10 ) );
                    }
                }
                else if ( id.IndexOf( "19" ) >= 0 )
                {
                    if ( cjcOffset > 0 )
                    {
                        ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( cjcOffset * 100 ) );
                    }
                    else
                    {
                        ec = AIProtocol.SetCJCOffset( gIO, ref cc, chIndex, ( short )( cjcOffset * 100 ) );
                    }
                }
            }
            Var.waitFlag = false;
            return ec;
        }

        /// <summary>
        /// Enables the CJC buttons only for type codes 14 to 25 inclusive. Multi-type modules
        /// decide per channel, and single-type modules use channelType[0] for every row. RUDI
        /// autoConfig online disables all the buttons and returns.
        /// </summary>
        public void UpdateCHCJCEnable( bool isMultiType, byte[] channelType )
        {
            if ( gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline )
            {
                for ( int i = 0; i < AICh; i++ )
                {
                    upCJC[i].Enabled = false;
                    downCJC[i].Enabled = false;
                }
                return;
            }
            if ( isMultiType )
            {
                for ( int i = 0; i < AICh; i++ )
                {
                    if ( channelType[i] >= 14 && channelType[i] <= 25 )
                    {
                        upCJC[i].Enabled = true;
                        downCJC[i].Enabled = true;
                    }
                    else
                    {
                        upCJC[i].Enabled = false;
                        downCJC[i].Enabled = false;
                    }
                }
            }
            else
            {
                for ( int i = 0; i < AICh; i++ )
                {
                    if ( channelType[0] >= 14 && channelType[0] <= 25 )
                    {
                        upCJC[i].Enabled = true;
                        downCJC[i].Enabled = true;
                    }
                    else
                    {
                        upCJC[i].Enabled = false;
                        downCJC[i].Enabled = false;
                    }
                }
            }

        }

        /// <summary>
        /// Reads one channel's CJC offset and writes it to the text box through Float2Str( offset,
        /// 1, 2 ). upEvent and dwonEvent parse that text back with Str2Float as the starting point
        /// of the next step. On failure the box keeps its text.
        /// </summary>
        public short GetChCJCOffset( short chIndex )
        {
            Var.waitFlag = true;
            short ec = 0;
            float offset = 0;
            string id = gIO.module.ID;
            CmdDebug cc = new CmdDebug( "GetChCJC" );
            try
            {
                ec = AIProtocol.GetCJCOffset( gIO, ref cc, chIndex, ref offset );
                if ( ec == 0 )
                {
                    txtCHCJC[chIndex].Text = Utility.Float2Str( offset, 1, 2 );
                }
            }
            catch ( System.Exception err )
            {
                EventCenter.Raise( err.Message, "Exception at GetChCJCOffset" );
            }
            Var.waitFlag = false;
            return ec;
        }
        #endregion
    }
}
