/*
 * Holds the program's shared static state: flags, counters and display settings that other code
 * reads and writes, plus lookup tables indexed by small integer codes. Init fills those tables
 * with labels, error names, baud rates, slew-rate texts and per-range engineering data, and must
 * run before any table is read, since until then each string entry is null and each number is
 * zero. The helpers map baud rates to codes, convert between strings and UTF-16 or ASCII byte
 * arrays, and convert between integers and per-bit byte arrays. AddChecksum and ValidChecksum
 * append and check a two-hex-digit sum checksum on command strings, and waitReady gates on the
 * shared canUpdate and waitFlag fields.
 */
using System;
using System.Runtime.InteropServices; 

namespace LANNOTRA
{
    public static partial class Var 
    {
        /// <summary>
        /// Set once during type initialization, before the first use of any static field of the
        /// class, not when Init runs. It is a uint, so it holds whatever unsigned tick value
        /// Platform.TicksCount returns at that moment.
        /// </summary>
        public static uint gTicks = Platform.TicksCount();

        /// <summary>
        /// Starts null and nothing in this class assigns it, so code that uses it must make sure it
        /// has been set somewhere first.
        /// </summary>
        public static tcpServer modServer;
        public static bool SearchRun = false;

        public static bool ui_activated = false;

        public static int ui_FocusCount = 3;

        public static int led_w = 22;
        public static int led_h = 16;
        public static int led_s = 0;

        public static short fontSize = 10;
        public static short fontType = 0; // 0:Normal    1:Italic 
        public static short fontStype = 0;//0:Bold       1:Underline       2:StrikeOut

        public static bool uartReading = false;

        public static bool startSearchFlag = false;

        public static bool lockUI = false; //prevent click button leed to update flag. 

        /// <summary>
        /// Read by waitReady. While it is true, waitReady returns true at once, without sleeping
        /// and without touching waitFlag.
        /// </summary>
        public static bool canUpdate = false;

        public static int waitTick = 0;

        public static bool quitSearch = false;


        /// <summary>
        /// The sleep length waitReady uses. It is cast to int before the sleep, so a fractional
        /// value such as 1000.7 becomes 1000 ms.
        /// </summary>
        public static double maxLooptime = 1000;//ms
        /// <summary>
        /// waitReady sets this to true on the first call that finds canUpdate false. After that,
        /// later calls return without sleeping. No code in this class sets it back to false.
        /// </summary>
        public static bool waitFlag = false;

        public static bool usingRU = false;
        public static bool usingDGW = false;

        /// <summary>
        /// A fresh NumberFormatInfo built with the parameterless constructor has
        /// culture-independent settings, such as "." as the decimal separator. Passing it to Parse
        /// or ToString therefore gives the same text on any machine culture.
        /// </summary>
        public static System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();

        public static short activateCnt = 0;

        //used to display Boolean Text
        public static readonly string[] HiLoStr = new string[2];

        /// <summary>
        /// Index 0 holds the text for false and index 1 the text for true. It stays filled with
        /// nulls until Init runs.
        /// </summary>
        public static readonly string[] BooleanStr = new string[2];

        /// <summary>
        /// Has 256 slots, so any byte-sized code can index it without a range error. Init fills
        /// 0–15, 17–25 and 27 only, so codes 16, 26 and 28–255 read back as null.
        /// </summary>
        public static readonly string[] ErrorCodeStr = new string[256];

        /// <summary>
        /// Has 32 slots, and Init fills 0–16. Index 1–16 equals the code GetBaudIndex returns for
        /// that rate, so BaudRateSelection[GetBaudIndex(r)] == r for every rate listed in its
        /// switch.
        /// </summary>
        public static readonly int[] BaudRateSelection = new int[32];

        /// <summary>
        /// Engineering Format range
        /// </summary>
        public static readonly float[] gTypeMax = new float[256];
        /// <summary>
        /// Lower bound paired with gTypeMax at the same index. Both are filled only by Init, and
        /// any index it skips stays 0, so an unfilled range reads as 0 to 0.
        /// </summary>
        public static readonly float[] gTypeMin = new float[256];

        /// <summary>
        /// Indexed by slew code 0–15. Code 0 is immediate, and from code 1 onward each step doubles
        /// the rate.
        /// </summary>
        public static readonly string[] gsSlewRate_Voltage = new string[16];

        /// <summary>
        /// Same code layout as the voltage table but in mA/sec, starting at 0.125 for code 1.
        /// Entries 1–7 carry a leading space so that all texts from code 1 up are the same width.
        /// </summary>
        public static readonly string[] gsSlewRate_Current = new string[16];

        /// <summary>
        /// Engineering Format range Text
        /// </summary>
        public static readonly string[] gsRangeCode = new string[256];

        /// <summary>
        /// Uni-Polar Range
        /// </summary>
        public static readonly string[] gsUniRangeCode = new string[256];

        /// <summary>
        /// Range with no Polarity
        /// </summary>
        public static readonly string[] gsFixRangeCode = new string[256];

        /// <summary>
        /// RMS Range
        /// </summary>
        public static readonly string[] gRMSRangeCode = new string[256];

        /// <summary>
        /// Zero-point calibration text for each range index, paired with gCaliSpan at the same
        /// index. It is set only for the indices Init lists, and every other entry stays null.
        /// </summary>
        public static readonly string[] gCaliZero = new string[256];

        /// <summary>
        /// Span calibration text for each range index. Together with gCaliZero it gives the two
        /// calibration labels for that index.
        /// </summary>
        public static readonly string[] gCaliSpan = new string[256];

        /// <summary>
        /// Init fills it per range index. The nearby comments pair a value of 100 with a 0.01 step
        /// and 10 with a 0.1 step, so the entry reads as counts per unit. Unfilled indices, such as
        /// 30 and 31, stay 0.
        /// </summary>
        public static readonly int[] gMEnginSize = new int[256];


        /// <summary>
        /// Calibration code per range index. Value 0 is a real code here (indices 0, 20 and 24), so
        /// 0 alone cannot mark an index as having no calibration. Indices 27, 28, 30 and 31 are
        /// never assigned and also read 0.
        /// </summary>
        public static readonly int[] gCaliTypeCode = new int[256];

        /// <summary>
        /// An alternative calibration set, filled only for the thermocouple indices 14–25,
        /// alongside gCaliTypeCode. Init fills the alternatives and the primary set in parallel and
        /// does not choose among them.
        /// </summary>
        public static readonly int[] gCaliTypeCode_19_0 = new int[256];
        public static readonly string[] gCaliZero_19_0 = new string[256];
        public static readonly string[] gCaliSpan_19_0 = new string[256];

        /// <summary>
        /// A second alternative set, also filled only for 14–25. For T, R, S and C types it differs
        /// from the _19_0 set only in span text: 35 mV here against 40 mV there.
        /// </summary>
        public static readonly int[] gCaliTypeCode_19_1 = new int[256];
        public static readonly string[] gCaliZero_19_1 = new string[256];
        public static readonly string[] gCaliSpan_19_1 = new string[256];

        /// <summary>
        /// Init fills only indices 5–9, and 0–4 stay null. Its texts match gsRangeCode at 5, 6, 8
        /// and 9 but not at 7, where this table says "+/- 1.25 V".
        /// </summary>
        public static readonly string[] g8KTypeCode = new string[10];


        /// <summary>
        /// Index 1 means enabled, the same 0/1 convention as the checksumEnable parameter of
        /// AddChecksum and ValidChecksum, where only exactly 1 turns the checksum on.
        /// </summary>
        public static readonly string[] checksumStr = new string[2];

        public static readonly string[] fastModeStr = new string[2];

        public static readonly string[] filterStr = new string[2];

        /// <summary>
        /// Three entries indexed 0–2; index 0 is the disabled state.
        /// </summary>
        public static readonly string[] alarmString = new string[3];

        public static readonly string[] cfGateModeStr = new string[3];

        public static readonly string[] cfTypeStr = new string[3];

        public static readonly string[] cfGateStr = new string[2];

        /// <summary>
        /// Has 255 slots, but Init fills only indices 0–3, so every other index reads null.
        /// </summary>
        public static readonly string[] formatString = new string[255];

        /// <summary>
        /// Indexed in the same order as protocolFormat. This table holds the long labels and
        /// protocolFormat holds the short ones for the same four entries.
        /// </summary>
        public static readonly string[] protocolStr = new string[4];

        public static readonly string[] protocolFormat = new string[4];

        /// <summary>
        /// One of three parallel tables indexed 0–3: parityS gives "N,8,1" style text, parityString
        /// the parity name, and parityFormatStr the compact "N81" form.
        /// </summary>
        public static readonly string[] parityS = new string[4];

        public static readonly string[] parityString = new string[4];

        public static readonly string[] parityFormatStr = new string[4];

        /// <summary>
        /// Has 10 slots, but Init fills only indices 0–5.
        /// </summary>
        public static readonly string[] platformString = new string[10];

        /// <summary>
        /// Index 0 is Differential and index 1 is SingleEnded.
        /// </summary>
        public static readonly string[] sinleEndedString = new string[2];

        /// <summary>
        /// Like the other three colors, it is unset until Init builds it.
        /// </summary>
        public static UI_Color alarmOnColor ;

        public static UI_Color alarmOffColor;

        public static UI_Color diOnColor;

        public static UI_Color diOffColor;
        
        public static int sharedOutputVal = 0;

        /// <summary>
        /// Fills every table and color in the class. It can run more than once: each call repeats
        /// host detection and rewrites the same values, because every assignment is a fixed
        /// constant.
        /// </summary>
        public static void Init()
        {
            Host.GetHostInfo();

            // Alarm on and off share the red hue: on uses level 210, off uses the dimmer 64. The
            // digital-input pair below does the same with green, 180 against 64.
            alarmOnColor = new UI_Color(210,0,0);  //lightRed
            alarmOffColor = new UI_Color(64,0,0); //darkRed

            diOnColor = new UI_Color(0, 180, 0);
            diOffColor = new UI_Color(0, 64, 0);

            BooleanStr[0] = "FALSE";
            BooleanStr[1] = "TRUE";

            // Both labels end in "_", as CHStr output does.
            HiLoStr[0] = "LOW_";
            HiLoStr[1] = "HIGH_";

            // Using by Host.cs GetHostInfo();
            platformString[0] = "PC";
            // Slots 6–9 of the 10-slot table are never assigned.
            platformString[1] = "WinPAC CE5";
            platformString[2] = "XPAC CE6";
            platformString[3] = "XPAC WES";
            platformString[4] = "CE7 x86";
            platformString[5] = "CE7 arm";

            ErrorCodeStr[0] = "NoError";
            ErrorCodeStr[1] = "FunctionError";
            ErrorCodeStr[2] = "PortError";
            ErrorCodeStr[3] = "BaudRateError";
            ErrorCodeStr[4] = "DataError";
            ErrorCodeStr[5] = "StopError";
            ErrorCodeStr[6] = "ParityError";
            ErrorCodeStr[7] = "CheckSumError";
            ErrorCodeStr[8] = "ComPortNotOpen";
            ErrorCodeStr[9] = "InvalidReceiveData";
            ErrorCodeStr[10] = "SendCmdError";
            ErrorCodeStr[11] = "ReadComStatusError";
            ErrorCodeStr[12] = "ResultStrCheckError";
            ErrorCodeStr[13] = "CmdError";
            ErrorCodeStr[14] = "CRCError";
            ErrorCodeStr[15] = "TimeOut";
            // Index 16 is skipped, so ErrorCodeStr[16] stays null.
            ErrorCodeStr[17] = "ModuleIdError";

            ErrorCodeStr[18] = "AdChannelError";
            ErrorCodeStr[19] = "UnderInputRange";
            ErrorCodeStr[20] = "ExceedInputRange";

            ErrorCodeStr[21] = "InvalidateCounterNo";
            ErrorCodeStr[22] = "InvalidateCounterValue";
            ErrorCodeStr[23] = "InvalidateGateMode";

            ErrorCodeStr[24] = "InvalidateChannelNo";
            // Codes 24 and 25 map to identical text, so the text alone cannot tell them apart.
            ErrorCodeStr[25] = "InvalidateChannelNo";
            // Code 27 reads "Data Error" with a space, while code 4 reads "DataError". A text
            // comparison does not treat them as the same.
            ErrorCodeStr[27] = "Data Error";

            //value set in UI as comboBod as items
            BaudRateSelection[0] = 0;
            // Example: GetBaudIndex(9600) returns 0x06, and BaudRateSelection[6] is 9600, so the
            // two give the code and the rate back for each other. Index 0 holds 0, and no rate
            // maps to it.
            BaudRateSelection[1] = 300;
            BaudRateSelection[2] = 600;
            BaudRateSelection[3] = 1200;
            BaudRateSelection[4] = 2400;
            BaudRateSelection[5] = 4800;
            BaudRateSelection[6] = 9600;
            BaudRateSelection[7] = 19200;
            BaudRateSelection[8] = 38400;
            BaudRateSelection[9] = 57600;
            BaudRateSelection[10] = 115200;
            BaudRateSelection[11] = 128000;
            BaudRateSelection[12] = 230400;
            BaudRateSelection[13] = 250000;
            BaudRateSelection[14] = 256000;
            BaudRateSelection[15] = 460800;
            // Slots 17–31 stay 0.
            BaudRateSelection[16] = 921600;

            checksumStr[0] = "Disabled";
            checksumStr[1] = "Enabled";

            alarmString[0] = "Disable";
            alarmString[1] = "Monemtary";
            alarmString[2] = "Latch";

            cfGateModeStr[0] = "Low Active";
            cfGateModeStr[1] = "High Active";
            cfGateModeStr[2] = "Gate Disable";

            cfTypeStr[0] = "Counter";
            cfTypeStr[1] = "Frequency";
            cfTypeStr[2] = "Counter with battery backup";

            // Index 0 is the 0.1 second gate time and index 1 is 1.0 second.
            cfGateStr[0] = "0.1 Second";
            cfGateStr[1] = "1.0 Second";

            formatString[0] = "Engineering Format";
            formatString[1] = "Percent Format";
            formatString[2] = "2's Complement Format";
            formatString[3] = "Ohms";

            // Indices 0 and 1 share the label "None Parity". parityS shows that they differ only
            // in stop bits: N,8,1 against N,8,2.
            parityString[0]="None Parity";
            parityString[1]="None Parity";
            parityString[2]="Even Parity";
            parityString[3]="Odd Parity";

            // Same index order as parityString and parityFormatStr, so one code gives all three
            // forms. Example: code 2 gives "E,8,1", "Even Parity" and "E81".
            parityS[0]="N,8,1";
            parityS[1]="N,8,2";
            parityS[2]="E,8,1";
            parityS[3]="O,8,1";

            parityFormatStr[0]="N81";
            parityFormatStr[1]="N82";
            parityFormatStr[2]="E81";
            parityFormatStr[3]="O81";

            // Short protocol labels, in the same order as protocolStr.
            protocolFormat[0]="DCON";
            protocolFormat[1]="MRTU";
            protocolFormat[2]="MTCP";
            protocolFormat[3]="ASCII";

            protocolStr[0]="DCON";
            protocolStr[1]="Modbus RTU";
            protocolStr[2]="Modbus TCP";
            protocolStr[3]="Modbus ASCII";

            fastModeStr[0]="Normal Mode";
            fastModeStr[1]="Fast Mode";

            // Index 0 is 60Hz and index 1 is 50Hz, not the other way round.
            filterStr[0]="60Hz";
            filterStr[1]="50Hz";

            sinleEndedString[0]="Differential";
            sinleEndedString[1]="SingleEnded";

            //For AIOAU Slew Rate
            //GetHighSpeedModeRate(6017)
            gsSlewRate_Voltage[0] = "immediate";
            // Code n from 1 up reads 0.0625·2^(n−1) V/sec. Example: code 5 gives 0.0625·16 = 1.000
            // V/sec, and code 15 gives 0.0625·16384 = 1024.0.
            gsSlewRate_Voltage[1] = "0.0625 V/sec";
            gsSlewRate_Voltage[2] = "0.125 V/sec";
            gsSlewRate_Voltage[3] = "0.250 V/sec";
            gsSlewRate_Voltage[4] = "0.500 V/sec";
            gsSlewRate_Voltage[5] = "1.000 V/sec";
            gsSlewRate_Voltage[6] = "2.000 V/sec";
            gsSlewRate_Voltage[7] = "4.000 V/sec";
            gsSlewRate_Voltage[8] = "8.000 V/sec";
            gsSlewRate_Voltage[9] = "16.00 V/sec";
            gsSlewRate_Voltage[10] = "32.00 V/sec";
            gsSlewRate_Voltage[11] = "64.00 V/sec";
            gsSlewRate_Voltage[12] = "128.0 V/sec";
            gsSlewRate_Voltage[13] = "256.0 V/sec";
            gsSlewRate_Voltage[14] = "512.0 V/sec";
            gsSlewRate_Voltage[15] = "1024.0 V/sec";

            //For AIOAU Slew Rate
            //GetHighSpeedModeRate(6017)
            gsSlewRate_Current[0] = "immediate";
            // Code n from 1 up reads 0.125·2^(n−1) mA/sec. Example: code 4 gives 0.125·8 = 1.000,
            // and code 15 gives 0.125·16384 = 2048.0.
            gsSlewRate_Current[1] = " 0.125 mA/sec";
            gsSlewRate_Current[2] = " 0.250 mA/sec";
            gsSlewRate_Current[3] = " 0.500 mA/sec";
            gsSlewRate_Current[4] = " 1.000 mA/sec";
            gsSlewRate_Current[5] = " 2.000 mA/sec";
            gsSlewRate_Current[6] = " 4.000 mA/sec";
            gsSlewRate_Current[7] = " 8.000 mA/sec";
            gsSlewRate_Current[8] = "16.000 mA/sec";
            gsSlewRate_Current[9] = "32.000 mA/sec";
            gsSlewRate_Current[10] = "64.000 mA/sec";
            gsSlewRate_Current[11] = "128.00 mA/sec";
            gsSlewRate_Current[12] = "256.00 mA/sec";
            gsSlewRate_Current[13] = "512.00 mA/sec";
            gsSlewRate_Current[14] = "1024.0 mA/sec";
            gsSlewRate_Current[15] = "2048.0 mA/sec";

            // Only these five indices are filled.
            g8KTypeCode[5] = "+/- 2.5 V";
            g8KTypeCode[6] = "+/- 20 mA";
            g8KTypeCode[7] = "+/- 1.25 V";
            g8KTypeCode[8] = "+/- 10 V";
            g8KTypeCode[9] = "+/- 5 V";


            // Engineering format parameter
            #region Engineering Mode

            //=====AIA-4016, TC-10A
            //====='Thermal Couple Voltage Input Type

            //AIA-40 Series Module
            gsRangeCode[0] = "+/- 15 mV";
            // Each range index gets a group of entries in the parallel arrays: range text,
            // engineering size, calibration code, zero and span texts, and max and min. Index 0
            // runs from −15 to +15.
            gMEnginSize[0] = 1000;
            gCaliTypeCode[0] = 0;
            gCaliZero[0] = "0 mV";
            gCaliSpan[0] = "+ 15 mV";
            gTypeMax[0] = 15;
            gTypeMin[0] = -15;

            //AIP-4060 Series Module
            gsRangeCode[1] = "+/- 50 mV";
            gMEnginSize[1] = 100;
            gCaliTypeCode[1] = 1;
            gCaliZero[1] = "0 mV";
            gCaliSpan[1] = "+ 50 mV";
            gTypeMax[1] = 50;
            gTypeMin[1] = -50;

            //TC-100 Series Module
            gsRangeCode[2] = "+/- 100 mV";
            gMEnginSize[2] = 100;
            gCaliTypeCode[2] = 2;
            gCaliZero[2] = "0 mV";
            gCaliSpan[2] = "+ 100 mV";
            gTypeMax[2] = 100;
            gTypeMin[2] = -100;

            //AIR-2050 Series Module
            gsRangeCode[3] = "+/- 500 mV";
            gMEnginSize[3] = 10;
            gCaliTypeCode[3] = 3;
            gCaliZero[3] = "0 mV";
            gCaliSpan[3] = "+ 500 mV";
            gTypeMax[3] = 500;
            gTypeMin[3] = -500;

            //AIP-4020 Series Module
            gsRangeCode[4] = "+/- 1.0 V";
            gMEnginSize[4] = 10000;
            gCaliTypeCode[4] = 4;
            gCaliZero[4] = "0 V";
            gCaliSpan[4] = "+ 1.0 V";
            gTypeMax[4] = 1;
            gTypeMin[4] = -1;

            //AIP-4030/4130, AIX-4150 Series
            gsRangeCode[5] = "+/- 2.5 V";
            // gsUniRangeCode is filled only where a unipolar text exists: indices 5 and 7–13 in
            // this block, and 26 and 29 later. All other indices stay null. The bracketed hex is
            // part of the label text.
            gsUniRangeCode[5] = "0 ~ 2.5 V [7FFFh]";
            gMEnginSize[5] = 10000;
            gCaliTypeCode[5] = 5;
            gCaliZero[5] = "0 V";
            gCaliSpan[5] = "+ 2.5 V";
            gTypeMax[5] = 2.5f;
            gTypeMin[5] = -2.5f;
            

            //AIP-4040 Series
            gsRangeCode[6] = "+/- 20 mA";
            gMEnginSize[6] = 1000;
            gCaliTypeCode[6] = 6;
            gCaliZero[6] = "0 mA";
            gCaliSpan[6] = "+ 20 mA";
            gTypeMax[6] = 20;
            gTypeMin[6] = -20;

            //4-20 mA with Dual Range
            gsUniRangeCode[7] = "4 ~ 20 mA [FFFFh]";
            // Index 7 takes calibration code 13, not its own index. Index 13 has the same zero and
            // span texts ("0 mA", "+ 20 mA"). gTypeMin here is 4, so the range is 4 to 20.
            gsRangeCode[7] = "4 ~ 20mA";
            gMEnginSize[7] = 1000;
            gCaliTypeCode[7] = 13;
            gCaliZero[7] = "0 mA";
            gCaliSpan[7] = "+ 20 mA";
            gTypeMax[7] = 20;
            gTypeMin[7] = 4;

            //AIP-4050/x050 Series
            gsUniRangeCode[8] = "0 ~ 10 V [7FFFh]";
            gsRangeCode[8] = "+/- 10 V";
            gMEnginSize[8] = 1000;
            gCaliTypeCode[8] = 8;
            gCaliZero[8] = "0 V";
            gCaliSpan[8] = "+ 10 V";
            gTypeMax[8] = 10;
            gTypeMin[8] = -10;

            //ACL-3350/31x0
            gsUniRangeCode[9] = "0 ~ 5 V [7FFFh]";
            gsRangeCode[9] = "+/- 5 V";
            gMEnginSize[9] = 1000;
            gCaliTypeCode[9] = 9;
            gCaliZero[9] = "0 V";
            gCaliSpan[9] = "+ 5 V";
            gTypeMax[9] = 5;
            gTypeMin[9] = -5;

            // Filled only for 8–12. These indices line up with gsRangeCode 8–12, which hold ±10 V,
            // ±5 V, ±1 V, ±500 mV and ±150 mV.
            gRMSRangeCode[8] = "10 V(AC)";
            gRMSRangeCode[9] = "0 ~ 5 V(AC)";
            gRMSRangeCode[10] = "0 ~ 1 V(AC)";
            gRMSRangeCode[11] = "500 mV(AC)";
            gRMSRangeCode[12] = "150 mV(AC)";

            //ACL-3350/31x0
            gsUniRangeCode[10] = "0 ~ 1 V [7FFFh]";
            gsRangeCode[10] = "+/- 1 V";
            gMEnginSize[10] = 10000;
            gCaliTypeCode[10] = 10;
            gCaliZero[10] = "0 V";
            gCaliSpan[10] = "+ 1 V";
            gTypeMax[10] = 1;
            gTypeMin[10] = -1;

            //ACL-3350/31x0
            gsUniRangeCode[11] = "0 ~ 500 mV [7FFFh]";
            // Index 11 repeats index 3's text, size and limits (±500 mV, size 10). It differs in
            // calibration code and in having a unipolar text.
            gsRangeCode[11] = "+/- 500 mV";
            gMEnginSize[11] = 10;
            gCaliTypeCode[11] = 11;
            gCaliZero[11] = "0 mV";
            gCaliSpan[11] = "+ 500 mV";
            gTypeMax[11] = 500;
            gTypeMin[11] = -500;

            //ACL-3350/31x0
            gsUniRangeCode[12] = "0 ~ 150 mV[7FFFh]";
            gsRangeCode[12] = "+/- 150 mV";
            gMEnginSize[12] = 100;
            gCaliTypeCode[12] = 12;
            gCaliZero[12] = "0 mV";
            gCaliSpan[12] = "+ 150 mV";
            gTypeMax[12] = 150;
            gTypeMin[12] = -150;

            //AIP-40x0/41x0, AIX-4150
            gsUniRangeCode[13] = " 0 ~ 20 mA [7FFFh]";
            // Same range text and limits as index 6. It adds a unipolar text and uses its own
            // index as the calibration code.
            gsRangeCode[13] = "+/- 20 mA";
            gMEnginSize[13] = 1000;
            gCaliTypeCode[13] = 13;
            gCaliZero[13] = "0 mA";
            gCaliSpan[13] = "+ 20 mA";
            gTypeMax[13] = 20;
            gTypeMin[13] = -20;


            //AIT-100 Universal Input
            //The resolution of °C in Engineering Format
            gsRangeCode[14] = "T/C J-type";
            // Indices 14–25 are thermocouple types, and each fills three calibration sets. Where
            // the primary code is 2 with a "+ 100 mV" span (K, E, L, L2), both alternative sets
            // use 1 with "+ 50 mV".
            gMEnginSize[14] = 10;  //'@n?0.1?
            gCaliTypeCode[14] = 1;
            gCaliZero[14] = "0 mV";
            gCaliSpan[14] = "+ 50 mV";

            // Across 14–25 the calibration code often equals the index of an earlier entry with
            // the same zero and span texts. Examples: code 1 matches index 1 ("+ 50 mV"), code 2
            // matches index 2 ("+ 100 mV"), and code 0 matches index 0 ("+ 15 mV").
            gCaliTypeCode_19_0[14] = 1;
            gCaliZero_19_0[14] = "0 mV";
            gCaliSpan_19_0[14] = "+ 50 mV";

            gCaliTypeCode_19_1[14] = 1;
            gCaliZero_19_1[14] = "0 mV";
            gCaliSpan_19_1[14] = "+ 50 mV";

            // The thermocouple range text carries no numbers, so these limits are the only numeric
            // range. Example: J-type runs from −210 to 760.
            gTypeMax[14] = 760;
            gTypeMin[14] = -210;

            gsRangeCode[15] = "T/C K-type";
            gMEnginSize[15] = 10; //@n?0.1?
            gCaliTypeCode[15] = 2;
            gCaliZero[15] = "0 mV";
            gCaliSpan[15] = "+ 100 mV";

            gCaliTypeCode_19_0[15] = 1;
            gCaliZero_19_0[15] = "0 mV";
            gCaliSpan_19_0[15] = "+ 50 mV";

            gCaliTypeCode_19_1[15] = 1;
            gCaliZero_19_1[15] = "0 mV";
            gCaliSpan_19_1[15] = "+ 50 mV";

            gTypeMax[15] = 1372;
            gTypeMin[15] = -270;

            gsRangeCode[16] = "T/C T-type";
            gMEnginSize[16] = 10; //@n?0.1?
            gCaliTypeCode[16] = 1;
            gCaliZero[16] = "0 mV";
            gCaliSpan[16] = "+ 50 mV";

            // For T, R, S and C the alternative sets switch to code 16, with span "+ 40 mV" in
            // _19_0 and "+ 35 mV" in _19_1. The primary set keeps code 1 with "+ 50 mV".
            gCaliTypeCode_19_0[16] = 16;
            gCaliZero_19_0[16] = "0 mV";
            gCaliSpan_19_0[16] = "+ 40 mV";

            gCaliTypeCode_19_1[16] = 16;
            gCaliZero_19_1[16] = "0 mV";
            gCaliSpan_19_1[16] = "+ 35 mV";

            gTypeMax[16] = 400;
            gTypeMin[16] = -270;

            gsRangeCode[17] = "T/C E-type";
            gMEnginSize[17] = 10; //@n?0.1?
            gCaliTypeCode[17] = 2;
            // E-type alone in this block uses "0 V" as its zero text instead of "0 mV".
            gCaliZero[17] = "0 V";
            gCaliSpan[17] = "+ 100 mV";

            gCaliTypeCode_19_0[17] = 1;
            gCaliZero_19_0[17] = "0 V";
            gCaliSpan_19_0[17] = "+ 50 mV";

            gCaliTypeCode_19_1[17] = 1;
            gCaliZero_19_1[17] = "0 V";
            gCaliSpan_19_1[17] = "+ 50 mV";

            gTypeMax[17] = 1000;
            gTypeMin[17] = -270;

            gsRangeCode[18] = "T/C R-type";
            gMEnginSize[18] = 10; //@n?0.1?
            gCaliTypeCode[18] = 1;
            gCaliZero[18] = "0 mV";
            gCaliSpan[18] = "+ 50 mV";

            gCaliTypeCode_19_0[18] = 16;
            gCaliZero_19_0[18] = "0 mV";
            gCaliSpan_19_0[18] = "+ 40 mV";

            gCaliTypeCode_19_1[18] = 16;
            gCaliZero_19_1[18] = "0 mV";
            gCaliSpan_19_1[18] = "+ 35 mV";

            gTypeMax[18] = 1768;
            gTypeMin[18] = 0;

            gsRangeCode[19] = "T/C S-type";
            gMEnginSize[19] = 10; //@n?0.1?
            gCaliTypeCode[19] = 1;
            gCaliZero[19] = "0 mV";
            gCaliSpan[19] = "+ 50 mV";

            gCaliTypeCode_19_0[19] = 16;
            gCaliZero_19_0[19] = "0 mV";
            gCaliSpan_19_0[19] = "+ 40 mV";

            gCaliTypeCode_19_1[19] = 16;
            gCaliZero_19_1[19] = "0 mV";
            gCaliSpan_19_1[19] = "+ 35 mV";

            gTypeMax[19] = 1768;
            gTypeMin[19] = 0;

            gsRangeCode[20] = "T/C B-type";
            gMEnginSize[20] = 10; //@n?0.1?
            // B-type and M-type use code 0 with a "+ 15 mV" span in all three sets, the same as
            // index 0.
            gCaliTypeCode[20] = 0;
            gCaliZero[20] = "0 mV";
            gCaliSpan[20] = "+ 15 mV";

            gCaliTypeCode_19_0[20] = 0;
            gCaliZero_19_0[20] = "0 mV";
            gCaliSpan_19_0[20] = "+ 15 mV";

            gCaliTypeCode_19_1[20] = 0;
            gCaliZero_19_1[20] = "0 mV";
            gCaliSpan_19_1[20] = "+ 15 mV";

            gTypeMax[20] = 1820;
            gTypeMin[20] = 0;

            gsRangeCode[21] = "T/C N-type";
            gMEnginSize[21] = 10; //@n?0.1?
            gCaliTypeCode[21] = 1;
            gCaliZero[21] = "0 mV";
            gCaliSpan[21] = "+ 50 mV";

            gCaliTypeCode_19_0[21] = 1;
            gCaliZero_19_0[21] = "0 mV";
            gCaliSpan_19_0[21] = "+ 50 mV";

            gCaliTypeCode_19_1[21] = 1;
            gCaliZero_19_1[21] = "0 mV";
            gCaliSpan_19_1[21] = "+ 50 mV";

            gTypeMax[21] = 1300;
            gTypeMin[21] = -270;

            gsRangeCode[22] = "T/C C-type";
            gMEnginSize[22] = 10; //@n?0.1?
            gCaliTypeCode[22] = 1;
            gCaliZero[22] = "0 mV";
            gCaliSpan[22] = "+ 50 mV";

            gCaliTypeCode_19_0[22] = 16;
            gCaliZero_19_0[22] = "0 mV";
            gCaliSpan_19_0[22] = "+ 40 mV";

            gCaliTypeCode_19_1[22] = 16;
            gCaliZero_19_1[22] = "0 mV";
            gCaliSpan_19_1[22] = "+ 35 mV";

            gTypeMax[22] = 2320;
            gTypeMin[22] = 0;

            gsRangeCode[23] = "T/C L-type";
            gMEnginSize[23] = 10; //@n?0.1?
            gCaliTypeCode[23] = 2;
            gCaliZero[23] = "0 mV";
            gCaliSpan[23] = "+ 100 mV";

            gCaliTypeCode_19_0[23] = 1;
            gCaliZero_19_0[23] = "0 mV";
            gCaliSpan_19_0[23] = "+ 50 mV";

            gCaliTypeCode_19_1[23] = 1;
            gCaliZero_19_1[23] = "0 mV";
            gCaliSpan_19_1[23] = "+ 50 mV";

            gTypeMax[23] = 800;
            gTypeMin[23] = -200;

            gsRangeCode[24] = "T/C M-type";
            // M-type is the only thermocouple with size 100 instead of 10.
            gMEnginSize[24] = 100; //@n?0.01?
            gCaliTypeCode[24] = 0;
            gCaliZero[24] = "0 mV";
            gCaliSpan[24] = "+ 15 mV";

            gCaliTypeCode_19_0[24] = 0;
            gCaliZero_19_0[24] = "0 mV";
            gCaliSpan_19_0[24] = "+ 15 mV";

            gCaliTypeCode_19_1[24] = 0;
            gCaliZero_19_1[24] = "0 mV";
            gCaliSpan_19_1[24] = "+ 15 mV";

            gTypeMax[24] = 100;
            gTypeMin[24] = -200;

            gsRangeCode[25] = "T/C L2-type";
            gMEnginSize[25] = 10; //@n?0.1?
            gCaliTypeCode[25] = 2;
            gCaliZero[25] = "0 mV";
            gCaliSpan[25] = "+ 100 mV";

            gCaliTypeCode_19_0[25] = 1;
            gCaliZero_19_0[25] = "0 mV";
            gCaliSpan_19_0[25] = "+ 50 mV";

            gCaliTypeCode_19_1[25] = 1;
            gCaliZero_19_1[25] = "0 mV";
            gCaliSpan_19_1[25] = "+ 50 mV";

            gTypeMax[25] = 90;
            gTypeMin[25] = -200;

            //AIP-40x0/x1x0, AIX-4150
            //Following only for 4-20mA Uni-Polar
            gsUniRangeCode[26] = " 0 ~ 20 mA [FFFFh]";
            gsRangeCode[26] = "0 to +2 0mA";
            gMEnginSize[26] = 1000;
            // Code 6 is shared with indices 6 and 29, all with the "+ 20 mA" span text. gTypeMin 0
            // makes this index run from 0 to 20.
            gCaliTypeCode[26] = 6;
            gCaliZero[26] = "0 A";
            gCaliSpan[26] = "+ 20 mA";

            gTypeMax[26] = 20;
            gTypeMin[26] = 0;


            //HT-2021 user define , refer to Engineering Format of HT-2021
            gsRangeCode[27] = "+/- 150 V";
            // Indices 27 and 28 set no calibration fields, so their code reads 0, which looks like
            // the real code 0 used by index 0, and their zero and span texts read null.
            gMEnginSize[27] = 100;  //@n 0.01 U'
            gTypeMax[27] = 150;
            gTypeMin[27] = -150;

            //HT-2022 user define , refer to Engineering Format of HT-2022
            gsRangeCode[28] = "+/- 50 V";
            gMEnginSize[28] = 100;  //@n 0.01 U'
            gTypeMax[28] = 50;
            gTypeMin[28] = -50;

            //HT-2042 , Engineering Format
            //Following only for 4-20mA Uni-Polar
            gsUniRangeCode[29] = "4 ~ 20 mA [FFFFh]";
            gsRangeCode[29] = "+4 to +20mA";
            gMEnginSize[29] = 1000;
            gCaliTypeCode[29] = 6;
            gCaliZero[29] = "0 mA";
            gCaliSpan[29] = "+ 20 mA";

            gTypeMax[29] = 20;
            gTypeMin[29] = 0;


            //HT-2050 , HT-4052 . Engineering Format
            //Throughput of Current input depand on Resistor as KCS-5002
            //Current Channel, 0 ~ 10 V
            gsRangeCode[30] = "+/- 10 V";
            // Indices 30 and 31 set only text and limits. Their size and calibration code stay 0,
            // and their zero and span texts stay null.
            gTypeMax[30] = 10;
            gTypeMin[30] = -10;


            //HT-6050, HT-6051 , refer to Engineering Format of HT-6050
            gsRangeCode[31] = "+/- 100 mA";
            gTypeMax[31] = 100;
            gTypeMin[31] = -100;


            //ATR-2050 User define , refer to Engineering Format of ATR-2050
            gsRangeCode[32] = "+/- 100 ,PT 100 α=0.00385";
            // Indices 32–41 all use code 32 with the texts "0 Ohms" and "375 Ohms". They differ
            // only in range text, size and limits. The 600-degree entries, 35 and 39, use size 10,
            // and the rest use 100.
            gMEnginSize[32] = 100; //@n 0.01 Ω
            gCaliTypeCode[32] = 32;
            gCaliZero[32] = "0 Ohms";
            gCaliSpan[32] = "375 Ohms";
            gTypeMax[32] = 100;
            gTypeMin[32] = -100;

            //ATR-2051 User define , refer to Engineering Format of ATR-2051
            gsRangeCode[33] = "0 ~ +100 ,PT 100 α=0.00385";
            gMEnginSize[33] = 100; //@n 0.01 Ω
            gCaliTypeCode[33] = 32;
            gCaliZero[33] = "0 Ohms";
            gCaliSpan[33] = "375 Ohms";
            gTypeMax[33] = 100;
            gTypeMin[33] = 0;

            //HT-6051 , refer to Engineering Format of HT-6051
            gsRangeCode[34] = "0 ~ +200 ,PT 100 α=0.00385";
            gMEnginSize[34] = 100; //@n 0.01 Ω
            gCaliTypeCode[34] = 32;
            gCaliZero[34] = "0 Ohms";
            gCaliSpan[34] = "375 Ohms";
            gTypeMax[34] = 200;
            gTypeMin[34] = 0;


            //HT-6051 , refer to Engineering Format of HT-6051
            gsRangeCode[35] = "0 ~ +600 ,PT 100 α=0.00385";
            gMEnginSize[35] = 10; //@n 0.1 Ω
            gCaliTypeCode[35] = 32;
            gCaliZero[35] = "0 Ohms";
            gCaliSpan[35] = "375 Ohms";
            gTypeMax[35] = 600;
            gTypeMin[35] = 0;


            //ATR-2050 , AI-2040, AI-2041 , refer to Engineering Format of ATR-2050
            gsRangeCode[36] = "+/- 100 ,PT 100 α=0.003916";
            gMEnginSize[36] = 100; //@n 0.01 Ω
            gCaliTypeCode[36] = 32;
            gCaliZero[36] = "0 Ohms";
            gCaliSpan[36] = "375 Ohms";
            gTypeMax[36] = 100;
            gTypeMin[36] = -100;


            //ATR-2051 , AI-2040, AI-2041 , refer to Engineering Format of ATR-2051
            gsRangeCode[37] = "0 ~ +100 ,PT 100 α=0.003916";
            gMEnginSize[37] = 100; //@n 0.01 Ω
            gCaliTypeCode[37] = 32;
            gCaliZero[37] = "0 Ohms";
            gCaliSpan[37] = "375 Ohms";
            gTypeMax[37] = 100;
            gTypeMin[37] = 0;


            //HT-6051 , AI-2040, AI-2041 , refer to Engineering Format of HT-6051
            gsRangeCode[38] = "0 ~ +200 ,PT 100 α=0.003916";
            gMEnginSize[38] = 100; //@n 0.01 Ω
            gCaliTypeCode[38] = 32;
            gCaliZero[38] = "0 Ohms";
            gCaliSpan[38] = "375 Ohms";
            gTypeMax[38] = 200;
            gTypeMin[38] = 0;


            //HT-6051 , AI-2040, AI-2041 , refer to Engineering Format of HT-6051
            gsRangeCode[39] = "0 ~ +600 ,PT 100 α=0.003916";
            gMEnginSize[39] = 10; //@n 0.1 Ω
            gCaliTypeCode[39] = 32;
            gCaliZero[39] = "0 Ohms";
            gCaliSpan[39] = "375 Ohms";
            gTypeMax[39] = 600;
            gTypeMin[39] = 0;


            //HT-5052 , AI-203x , refer to Engineering Format of HT-5052
            gsRangeCode[40] = "-80 ~ +100 ,Nickel 120";
            gMEnginSize[40] = 100; //@n 0.01 Ω
            gCaliTypeCode[40] = 32;
            gCaliZero[40] = "0 Ohms";
            gCaliSpan[40] = "375 Ohms";
            gTypeMax[40] = 100;
            gTypeMin[40] = -80;
            //@n 0.01 Ω
            //HT-5052 , AI-203x , refer to Engineering Format of HT-5052
            gsRangeCode[41] = "0 ~ +100 ,Nickel 120";
            gMEnginSize[41] = 100;
            gCaliTypeCode[41] = 32;
            gCaliZero[41] = "0 Ohms";
            gCaliSpan[41] = "375 Ohms";
            gTypeMax[41] = 100;
            gTypeMin[41] = 0;



            //D617x-MTCP Engineering
            //0x00 -200 to 600°C ( 20 to 3820°Ω ), α=0.00385 Platinum,      PT 1000
            gsRangeCode[42] = "-200 ~ +600 ,PT 1000 α=0.00385";
            gMEnginSize[42] = 10; //@n 0.1 °C
            // Indices 42–45 use code 1, the same value index 1 uses with mV texts, while their own
            // zero and span texts are in ohms. The displayed calibration labels therefore come
            // from the per-index arrays, not from the code.
            gCaliTypeCode[42] = 1;
            gCaliZero[42] = "0 Ohms";
            gCaliSpan[42] = "3200 Ohms";
            gTypeMax[42] = 600;
            gTypeMin[42] = -200;


            //D617x-MTCP Engineeringnv-->IC_5250_4240_V2007
            //0x0E –20 to +150°C, Copper 100 @ 0°C,   α= 0.00421,        Cu 100
            gsRangeCode[43] = "-20 ~ 150 ,Cu 100 @ 0°C,α= 0.00421";
            gMEnginSize[43] = 100; //@n 0.01 Ω
            gCaliTypeCode[43] = 1;
            gCaliZero[43] = "0 Ohms";
            gCaliSpan[43] = "200 Ohms";
            gTypeMax[43] = 150;
            gTypeMin[43] = -20;


            //D617x-MTCP Engineering
            //0x0F 0 to 200°C, Copper 100 @ 25°C,  α= 0.00427,        Cu 100
            gsRangeCode[44] = "0 ~ 200 ,Cu 100 @ 25°C,α= 0.00427";
            gMEnginSize[44] = 100; //@n 0.01 Ω
            gCaliTypeCode[44] = 1;
            gCaliZero[44] = "0 Ohms";
            gCaliSpan[44] = "375 Ohms";
            gTypeMax[44] = 200;
            gTypeMin[44] = 0;


            //D617x-MTCP Engineering
            //0x10 -20 to 150°C(  921.6 to 1172.3Ω ), Copper 1000 @ 0°C,  α= 0.00421,    Cu 1000
            gsRangeCode[45] = "-20 ~ 150 ,Cu 1000 @ 0°C,α= 0.00421";
            gMEnginSize[45] = 100; //@n 0.01 Ω
            gCaliTypeCode[45] = 1;
            gCaliZero[45] = "0 Ohms";
            gCaliSpan[45] = "375 Ohms";
            gTypeMax[45] = 150;
            gTypeMin[45] = -20;


            //AIR-2000MTCP Engineering
            //0x00 -200 to +200°C, α= 0.00385 PT100
            gsRangeCode[46] = "-200 ~ +200°C ,PT 100 ,α= 0.00385";
            gMEnginSize[46] = 100; //@n 0.01 °C
            // Indices 46 and 47 differ only in the alpha value in their text. Size, calibration
            // fields and ±200 limits are the same.
            gCaliTypeCode[46] = 32;
            gCaliZero[46] = "0 Ohms";
            gCaliSpan[46] = "375 Ohms";
            gTypeMax[46] = 200;
            gTypeMin[46] = -200;


            //AIR-2000DTU Engineering
            //0x00 -200 to +200°C, α= 0.003916 PT100
            gsRangeCode[47] = "-200 ~ +200°C ,PT 100 ,α= 0.003916";
            gMEnginSize[47] = 100; //@n 0.01 °C
            gCaliTypeCode[47] = 32;
            gCaliZero[47] = "0 Ohms";
            gCaliSpan[47] = "375 Ohms";
            gTypeMax[47] = 200;
            gTypeMin[47] = -200;


            //DCON/ModbusTCP/UDP A/DIO Mode info
            //Table1 for DCON Protocol -- 'xzzzz mode definition
            gsRangeCode[80] = "Counter mode";
            // These texts for 80–82 are replaced later in Init, so after Init the values read are
            // "Up Counter", "Frequency" and "Battery Backup Counter".
            gsRangeCode[81] = "Frequency mode";
            gsRangeCode[82] = "Counter with battery backup";

            //Table2 for DCON Protocol -- 'xxzzzz type mode definition
            gsRangeCode[96] = "PreCon Type III 10K @ 25°C -30 ~ 240°F";
            // Indices 96–108 set only text, size and limits. Their calibration fields stay 0 or
            // null.
            gMEnginSize[96] = 100; //@n 0.01 °F
            gTypeMax[96] = 240;
            gTypeMin[96] = -30;

            gsRangeCode[97] = "Type u Fenwell -50 ~ +150 °C";
            gMEnginSize[97] = 100; //@n 0.01 °C
            gTypeMax[97] = 150;
            gTypeMin[97] = -50;

            gsRangeCode[98] = "Type u Fenwell 0 ~ +150 °C";
            gMEnginSize[98] = 100; //@n 0.01 °C
            gTypeMax[98] = 150;
            gTypeMin[98] = 0;

            gsRangeCode[99] = "YSI L Mix 100 @ 25°C -80 ~ 100";
            gMEnginSize[99] = 100; //@n 0.01 °C
            gTypeMax[99] = 100;
            gTypeMin[99] = -80;

            gsRangeCode[100] = "YSI L Mix 300 @ 25°C -80 ~ 100";
            gMEnginSize[100] = 100; //@n 0.01 °C
            gTypeMax[100] = 100;
            gTypeMin[100] = -80;

            gsRangeCode[101] = "YSI L Mix 1000 @ 25°C -70 ~ 100";
            gMEnginSize[101] = 100; //@n 0.01 °C
            gTypeMax[101] = 100;
            gTypeMin[101] = -70;

            gsRangeCode[102] = "YSI B Mix 2252 @ 25°C -50 ~ 150";
            gMEnginSize[102] = 100; //@n 0.01 °C
            gTypeMax[102] = 150;
            gTypeMin[102] = -50;

            gsRangeCode[103] = "YSI B Mix 3000 @ 25°C -40 ~ 150";
            gMEnginSize[103] = 100; //@n 0.01 °C
            gTypeMax[103] = 150;
            gTypeMin[103] = -40;

            gsRangeCode[104] = "YSI B Mix 5000 @ 25°C -40 ~ 150";
            gMEnginSize[104] = 100; //@n 0.01 °C
            gTypeMax[104] = 150;
            gTypeMin[104] = -40;

            gsRangeCode[105] = "YSI B Mix 6000 @ 25°C -30 ~ 150";
            gMEnginSize[105] = 100; //@n 0.01 °C
            gTypeMax[105] = 150;
            gTypeMin[105] = -30;

            gsRangeCode[106] = "YSI B Mix 10000 @ 25°C -30 ~ 150";
            gMEnginSize[106] = 100; //@n 0.01 °C
            gTypeMax[106] = 150;
            gTypeMin[106] = -30;

            gsRangeCode[107] = "YSI H Mix 10000 @ 25°C -30 ~ 150";
            gMEnginSize[107] = 100; //@n 0.01 °C
            gTypeMax[107] = 150;
            gTypeMin[107] = -30;

            gsRangeCode[108] = "YSI H Mix 30000 @ 25°C -10 ~ 200";
            gMEnginSize[108] = 100; //@n 0.01 °C
            gTypeMax[108] = 200;
            gTypeMin[108] = -10;

            //User-defined
            gsRangeCode[112] = "0x70 User-defined -50 ~ 150";
            // Indices 112–119 are eight identical −50 to 150 entries that differ only in the hex
            // prefix of the text. Each prefix equals its index: 0x70 = 112 through 0x77 = 119.
            gMEnginSize[112] = 100; //@n 0.01 °C
            gTypeMax[112] = 150;
            gTypeMin[112] = -50;

            gsRangeCode[113] = "0x71 User-defined -50 ~ 150";
            gMEnginSize[113] = 100; //@n 0.01 °C
            gTypeMax[113] = 150;
            gTypeMin[113] = -50;

            gsRangeCode[114] = "0x72 User-defined -50 ~ 150";
            gMEnginSize[114] = 100; //@n 0.01 °C
            gTypeMax[114] = 150;
            gTypeMin[114] = -50;

            gsRangeCode[115] = "0x73 User-defined -50 ~ 150";
            gMEnginSize[115] = 100; //@n 0.01 °C
            gTypeMax[115] = 150;
            gTypeMin[115] = -50;

            gsRangeCode[116] = "0x74 User-defined -50 ~ 150";
            gMEnginSize[116] = 100; //@n 0.01 °C
            gTypeMax[116] = 150;
            gTypeMin[116] = -50;

            gsRangeCode[117] = "0x75 User-defined -50 ~ 150";
            gMEnginSize[117] = 100; //@n 0.01 °C
            gTypeMax[117] = 150;
            gTypeMin[117] = -50;

            gsRangeCode[118] = "0x76 User-defined -50 ~ 150";
            gMEnginSize[118] = 100; //@n 0.01 °C
            gTypeMax[118] = 150;
            gTypeMin[118] = -50;

            gsRangeCode[119] = "0x77 User-defined -50 ~ 150";
            gMEnginSize[119] = 100; //@n 0.01 °C
            gTypeMax[119] = 150;
            gTypeMin[119] = -50;

            //Platinum PT 100 α=0.00385
            gsRangeCode[128] = "-200 ~ +600°C ,PT 100 ,α= 0.00385";
            gMEnginSize[128] = 10; //@n 0.1 °C
            // Indices 128–132 return to code 32 with the 375-ohm span used by 32–41.
            gCaliTypeCode[128] = 32;
            gCaliZero[128] = "0 Ohms";
            gCaliSpan[128] = "375 Ohms";
            gTypeMax[128] = 600;
            gTypeMin[128] = -200;


            //0x0F Ultra High Temperature Platinum PT 100 α=0.003916
            //"-200 ~ +600°C", PT 100 ,α= 0.003916
            gsRangeCode[129] = "-200 ~ +600°C ,PT 100 ,α= 0.003916";
            gMEnginSize[129] = 10;//@n 0.1 °C
            gCaliTypeCode[129] = 32;
            gCaliZero[129] = "0 Ohms";
            gCaliSpan[129] = "375 Ohms";
            gTypeMax[129] = 600;
            gTypeMin[129] = -200;



            //0x02 Copper -50 ~ 150°C Cu50
            gsRangeCode[130] = "-50 ~ +150°C ,Cu50";
            gMEnginSize[130] = 100; //@n 0.01 °C
            gCaliTypeCode[130] = 32;
            gCaliZero[130] = "0 Ohms";
            gCaliSpan[130] = "375 Ohms";
            gTypeMax[130] = 150;
            gTypeMin[130] = -50;


            //0x03 Nickel-Iron -60 ~ 180°C Ni 100
            gsRangeCode[131] = "-60 ~ +180°C ,Ni 100";
            gMEnginSize[131] = 100; //@n 0.01 °C
            gCaliTypeCode[131] = 32;
            gCaliZero[131] = "0 Ohms";
            gCaliSpan[131] = "375 Ohms";
            gTypeMax[131] = 180;
            gTypeMin[131] = -60;


            //0x04 Nickel-Iron -80 ~ 150°C Nickel 120
            gsRangeCode[132] = "-80 ~ 150°C,Nickel 120";
            gMEnginSize[132] = 100; //@n 0.01 °C
            gCaliTypeCode[132] = 32;
            gCaliZero[132] = "0 Ohms";
            gCaliSpan[132] = "375 Ohms";
            gTypeMax[132] = 150;
            gTypeMin[132] = -80;


            //0x0B Copper as RTD 0 ~ 150°C,Cu 100 α= 0.00421
            gsRangeCode[133] = "0 ~ 150°C,Cu 100 α= 0.00421";
            gMEnginSize[133] = 100; //@n 0.01 °C
            // Indices 133–135 use code 43. Index 43 has the same "200 Ohms" span text, and for 133
            // the same alpha 0.00421.
            gCaliTypeCode[133] = 43;
            gCaliZero[133] = "0 Ohms";
            gCaliSpan[133] = "200 Ohms";
            gTypeMax[133] = 150;
            gTypeMin[133] = 0;


            //0x0C Ultra High Temperature Platinum PT 100 ,α= 0.00385 -100 ~ 300°C
            gsRangeCode[134] = "Pt 100, α= 0.00385 -100 ~ 300°C";
            gMEnginSize[134] = 100;//@n 0.01 °C
            gCaliTypeCode[134] = 43;
            gCaliZero[134] = "0 Ohms";
            gCaliSpan[134] = "200 Ohms";
            gTypeMax[134] = 300;
            gTypeMin[134] = -100;


            //0x0D Ultra High Temperature Platinum PT 100 ,α= 0.003916 -100 ~ 300°C
            gsRangeCode[135] = "Pt 100, α= 0.003916 -100 ~ 300°C";
            gMEnginSize[135] = 100;//@n 0.01 °C
            gCaliTypeCode[135] = 43;
            gCaliZero[135] = "0 Ohms";
            gCaliSpan[135] = "200 Ohms";
            gTypeMax[135] = 300;
            gTypeMin[135] = -100;

            //AIR-2060
            gsRangeCode[48] = "0 ~ +20 mA";
            // Indices 48–55 set only text and size 1000. Their limits stay 0, so gTypeMax and
            // gTypeMin give 0 to 0 for them.
            gMEnginSize[48] = 1000;  //'@n 1 μA 

            gsRangeCode[49] = "+4 ~ +20 mA";
            gMEnginSize[49] = 1000;  //'@n 1 μA 

            gsRangeCode[50] = "0 ~ +10 V";
            gMEnginSize[50] = 1000;  //'@n 1 μv 

            gsRangeCode[51] = "+/- 10 V";
            gMEnginSize[51] = 1000;  //'@n 1 μV 

            gsRangeCode[52] = "0 ~ +5 V";
            gMEnginSize[52] = 1000;  //'@n 1 μv 

            gsRangeCode[53] = "+/- 5 V";
            gMEnginSize[53] = 1000;  //'@n 1 μV 

            gsRangeCode[54] = "+/- 20 V";
            gMEnginSize[54] = 1000;  //'@n 1 μV 

            gsRangeCode[55] = "1 ~ 10 V";
            gMEnginSize[55] = 1000;  //'@n 1 μV 


            //AIR-2060, AIR-2066
            gsRangeCode[80] = "Up Counter";
            // Overwrites the 80–82 texts set earlier. Index 83 is never filled and stays null, and
            // 84–86 are new.
            gsRangeCode[81] = "Frequency";
            gsRangeCode[82] = "Battery Backup Counter";
            gsRangeCode[84] = " Up/Down Counter";
            gsRangeCode[85] = "Pulse Direction";
            gsRangeCode[86] = "AB Phase";

            //DL-318 / DL-358 (19200, N, 8, 2) FixRange
            gsFixRangeCode[240] = "Thermistor -40°C ~ 105°C";
            gMEnginSize[240] = 100; //@n 0.01 °C
            gTypeMax[240] = 105;
            gTypeMin[240] = -40;


            //No setting
            gsRangeCode[255] = "NA";

            #endregion
        }

        /// <summary>
        /// Return the Baud Index from BaudRate Selection Array
        /// </summary>
        /// <param name="baudrate"></param>
        /// <returns></returns>
        public static byte GetBaudIndex(int baudrate)
        {
            // Any baud rate not listed falls back to code 0x0A, the 115200 code. A caller cannot
            // tell a real 115200 from an unknown rate.
            byte BaudIndex = 0x0A;

            // Maps a rate to the code whose BaudRateSelection slot holds it. Example: 38400 gives
            // 0x08, and BaudRateSelection[8] is 38400.
            switch (baudrate)
            {
                case 921600:
                    BaudIndex = 0x10;
                    break;
                case 460800:
                    BaudIndex = 0x0F;
                    break;
                case 256000:
                    BaudIndex = 0x0E;
                    break;
                case 250000:
                    BaudIndex = 0x0D;
                    break;
                case 230400:
                    BaudIndex = 0x0C;
                    break;
                case 128000:
                    BaudIndex = 0x0B;
                    break;
                case 115200:
                    BaudIndex = 0x0A;
                    break;
                case 57600:
                    BaudIndex = 0x09;
                    break;
                case 38400:
                    BaudIndex = 0x08;
                    break;
                case 19200:
                    BaudIndex = 0x07;
                    break;
                case 9600:
                    BaudIndex = 0x06;
                    break;
                case 4800:
                    BaudIndex = 0x05;
                    break;
                case 2400:
                    BaudIndex = 0x04;
                    break;
                case 1200:
                    BaudIndex = 0x03;
                    break;
                case 600:
                    BaudIndex = 0x02;
                    break;
                case 300:
                    BaudIndex = 0x01;
                    break;
            }

            return BaudIndex;
        }
        /// <summary>
        /// Returns true in every path: right away when canUpdate is set, otherwise after at most
        /// one sleep. The loop body always leaves on its first pass.
        /// </summary>
        public static bool waitReady()
        {
            HiPerfTimer HPT = new HiPerfTimer();
            
            double oldtick = HPT.GetTicks();

            while (true)
            {

                // When canUpdate is set, the method returns without sleeping and without changing
                // waitFlag.
                if (canUpdate)
                {
                    return canUpdate;
                }
                else
                {
                    if (waitFlag == false)
                    {
                        // Only the first call that finds canUpdate false gets here. It blocks the
                        // calling thread for maxLooptime milliseconds, 1000 by default, then
                        // breaks out and returns true.
                        oldtick = HPT.GetTicks();
                        waitFlag = true;

                        System.Threading.Thread.Sleep((int)maxLooptime);
                        
                        break;
                    }
                    else
                    {
                        // Every later call while canUpdate stays false lands here, because
                        // waitFlag is still true. It returns true at once, with no delay.
                        if (waitFlag == true)
                        {
                            break;
                        }
                    }
                }
            }

            return true;


        }
        /// <summary>
        /// Example: 3 gives "CH3_". Negative numbers keep their sign, so −1 gives "CH-1_".
        /// </summary>
        public static string CHStr(int ch)
        {
            return "CH" + ch.ToString() + "_";
        }

        public static bool IsNumeric(string numStr)
        {
            // Accepts hexadecimal digits only, of either case, with at least one required by "+".
            // An empty string, a sign, a decimal point, spaces or a "0x" prefix all fail. Example:
            // "1F" matches and "0x1F" does not. A null input throws from IsMatch.
            string pattern = "^[A-Fa-f0-9]+$";
            System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(pattern);
       
            return reg1.IsMatch(numStr);
        }

        public static Byte[] Str2Arr(string s)
        {
            // UnicodeEncoding gives UTF-16 little-endian bytes, two per character, and GetBytes
            // writes no byte-order mark. Example: "AB" becomes 41 00 42 00.
            System.Text.UnicodeEncoding ue = new System.Text.UnicodeEncoding();
            return ue.GetBytes(s);
        }

        /// <summary>
        /// UniCode轉中文編碼格式，可以轉換漢字(unicode)，char期望爲ASCII.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        public static string Arr2Str(Byte[] buffer)
        {
            // The reverse of Str2Arr. The whole buffer is decoded as UTF-16 little-endian, two
            // bytes per character.
            System.Text.UnicodeEncoding ue = new System.Text.UnicodeEncoding();

            return ue.GetString(buffer, 0, buffer.Length);
        }

        public static Byte[] Str2AscArr(string s)
        {
            // Re-encodes the UTF-16 bytes from Str2Arr as ASCII, one byte per character.
            // Characters outside 0–127 become '?' (0x3F). Example: "A°" becomes 41 3F.
            return System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.ASCII, Str2Arr(s));
        }

        public static String AscArr2Str(Byte[] b)
        {
            // The count passed is b.Length * 2, because the UTF-16 buffer is twice as long as the
            // ASCII bytes. Each character becomes two bytes, so the whole buffer is decoded.
            return System.Text.Encoding.Unicode.GetString(System.Text.Encoding.Convert(System.Text.Encoding.ASCII, System.Text.Encoding.Unicode, b), 0, b.Length * 2);
        }

        /// <summary>
        /// Gives the number of bytes needed for bitCnt bits, rounding up. Counts from 1 to 6 return
        /// 1 directly. Examples: 12 gives 12/8 + 1 = 2, 16 gives 2, 32 gives 4, and 0 falls to the
        /// even branch and gives 0.
        /// </summary>
        public static short toByte(short bitCnt)
        {
            // "1","2","3","4","5","6","8","9","10","12","16" , "32"

            if (bitCnt < 7 && bitCnt > 0)
                return 1;

            // Any remainder needs one more byte. Example: 9 bits gives 9/8 = 1 with remainder 1,
            // so 2.
            if (bitCnt % 8 != 0)
            {
                return (short)(bitCnt / 8 + 1);
            }
            else
            {
                return (short)(bitCnt / 8);
            }
        }


        public static Byte[] ToBitArray(uint value, int bitCnt)
        {
            Byte[] tBit = new Byte[(int)bitCnt];

            // Entry i holds bit i of value, least significant bit first. Example: value 5 with
            // bitCnt 4 gives [1,0,1,0]. C# masks a uint shift count to its low five bits, so for
            // bitCnt above 32 the entries repeat from bit 0.
            for (int i = 0; i < bitCnt; i++)
                tBit[i] = (Byte)((value >> (i)) & 1);

            return tBit;
        }

        public static void toBinary(uint value, short bitCount, Byte[] bitArr)
        {
            // Same bit order as ToBitArray, but it writes into the caller's array. That array must
            // hold at least bitCount entries, or the write throws IndexOutOfRangeException.
            for (int i = 0; i < bitCount; i++)
            {
                bitArr[i] = (Byte)((value >> i) & 1);
            }
        }


        /// <summary>
        /// The reverse of ToBitArray: entry i is shifted left by i and added. Example: [1,0,1,0]
        /// with bitCnt 4 gives 1 + 4 = 5. Entries past bitCnt are ignored.
        /// </summary>
        public static uint BitToLong(Byte[] bitArr, int bitCnt)
        {
            uint tVal = 0;
            for (int i = 0; i < bitCnt; i++)
                tVal += (uint)bitArr[i] << i;

            return tVal;
        }


        /// <summary>
        /// Appends the byte sum of the command's ASCII codes as two uppercase hex digits when
        /// checksumEnable is 1. Example: "$01M" has codes 36 + 48 + 49 + 77 = 210 = 0xD2, giving
        /// "$01MD2".
        /// </summary>
        public static string AddChecksum(string rawCmd, short checksumEnable)
        {
            string tCksum = rawCmd;
            Byte sumVal = 0;
            Byte sumH = 0;
            Byte sumL = 0;
            Byte[] tArray = new Byte[rawCmd.Length];

            // Any value other than 1, including 2 or −1, returns the command unchanged.
            if (checksumEnable == 1)
            {
                tArray = Var.Str2AscArr(rawCmd);

                // The loop uses the string length as its bound. This matches the array length
                // because the ASCII conversion gives one byte per character.
                for (int i = 0; i < rawCmd.Length; i++)
                {
                    // Compound addition on a byte wraps modulo 256, so long commands keep only the
                    // low eight bits of the sum. Example: 200 + 100 leaves 44.
                    sumVal += tArray[i];

                }

                sumVal &= 0xFF;

                // "X2" gives exactly two uppercase hex digits, padding with a leading zero.
                // Example: a sum of 5 appends "05".
                tCksum = string.Format("{0}{1:X2}", rawCmd, sumVal);
            }

            return tCksum;
        }

        /// <summary>
        /// When checksumEnable is 1, it treats the last two characters as the hex checksum of
        /// everything before them. On a match, resultStr gets the text without the checksum and the
        /// result is true. On a mismatch, resultStr gets the raw input and the result is false.
        /// </summary>
        public static bool ValidChecksum(string rawRec, short checksumEnable, ref string resultStr)
        {
            Byte sumVal = 0;
            Byte sumH = 0;
            Byte sumL = 0;
            string valCksum = string.Empty;
            Byte[] tArray = new Byte[rawRec.Length];

            bool status = false;

            if (checksumEnable == 1)
            {
                // Convert.ToByte with base 16 accepts upper- or lowercase digits. Input shorter
                // than two characters throws from Substring, and non-hex digits throw
                // FormatException.
                Byte ckVal = Convert.ToByte(rawRec.Substring(rawRec.Length - 2, 2), 16);

                valCksum = rawRec.Substring(0, rawRec.Length - 2);

                tArray = Var.Str2AscArr(valCksum);

                // Uses the same wrapping byte sum as AddChecksum, so any string that AddChecksum
                // produced passes. Example: "$01MD2" sums "$01M" to 0xD2, and resultStr becomes
                // "$01M".
                for (int i = 0; i < tArray.Length; i++)
                {
                    sumVal += tArray[i];
                }

                sumVal &= 0xFF;

                if (sumVal == ckVal)
                {
                    resultStr = valCksum;
                    status = true;
                }
                else
                {
                    resultStr = rawRec;
                }
            }
            else
            {
                // With the checksum off, the raw text passes through unchanged and always counts
                // as valid.
                resultStr = rawRec;
                status = true;
            }

            return status;

        }

        /// <summary>
        /// Returns the display range text for a sensor item name. The match is exact and
        /// case-sensitive, and a name not listed returns an empty string.
        /// </summary>
        public static string GetSensorRange(string itemName)
        {
            string strvar = string.Empty;
            switch (itemName)
            {
                case "WINSPEED":
                    strvar = ">= 000.00";
                    break;
                case "WINDIRECT":
                    strvar = ">= 00000.";
                    break;
                case "ATM":
                    strvar = "0300.0 ~ 1200.0";
                    break;
                case "RAININTENSITY":
                    strvar = ">= 000.00";
                    break;
                case "ACCURAIN":
                    strvar = ">= 0000.0";
                    break;
                case "H2S":
                    strvar = "00000 ~ 00100";
                    break;
                case "NH3":
                    strvar = "00000 ~ 00100";
                    break;
                case "CO":
                    strvar = "00000 ~ 01000";
                    break;
                case "CO2":
                    strvar = "00000 ~ 10000";
                    break;
                case "HCHO":
                    strvar = "00000 ~ 02000";
                    break;
                case "LUX":
                    strvar = "000000 ~ 200000";
                    break;
                case "VOC":
                    strvar = "00000 ~ 60000";
                    break;
                case "PM25":
                    strvar = " 00000 ~ 01000";
                    break;
                case "PM1":
                    strvar = "00000 ~ 01000";
                    break;
                case "PM10":
                    strvar = "00000 ~ 01000";
                    break;
                case "PMCNT":
                    strvar = ">=00000";
                    break;
            }
            return strvar;
        }

        /// <summary>
        /// These message texts are set by static field initializers, so they are ready without
        /// calling Init.
        /// </summary>
        public static string msg_CommunicationConfigError = "Setting Need Init* Connect to GND:\nNote :When using DCON Protocol\nMake sure  module is in INIT mode when try to change the Protocol, Baud Rate, Parity, and Checksum ." +
                                                            "1. Connect INIT* to GND or adjust the Dip Switch to INIT* side.\n2. Click 'Setting' button again !";

        public static string msg_CommunicationConfigInfo = "Setting Communication Parameters OK:\nSetting Baud Rate, Checksum or Protocol OK!! Please do following steps\n\nFollow the instructions below:\n   1. Make sure the Dip Switch is set to Normal (or Run).\n   2. Re-power on the module to make new settings effective.\n   3. Search for the module again and confirm the settings.";

        public static string msg_DetectInitInfo = "Setting Communication Parameters Failed:\nProgram detect the INIT* pin is opened, follow the instructions below:\n   1. Check the INIT Dip Switch is set to Init side or INIT* connect to GND.\n   2. INIT Dip Switch may be poor contact, try to switch the Dip again.\n   3. Then configure again.\n\n";

        public static string msg_DetectHardwareConfig = "Setting Communication Parameters Failed:\nProgram detect the module has dip-switch\n\tand may be power on in Hardware Configuration mode, follow the instructions below:\n   1. Set the dip-switch as Software Configuration (Bit-2 ON) \n   \t as INIT Mode (Bit-4 ON) then reset the power.\n   2. Search the module with INIT conditions \n   \t (Address = 0, Baud Rate = 9600), then configure again.\n   3. Please refer to DCON_02_004_How_to_configure_the_network_settings_for_module_with_hardware_configuration_dip_switch.\n\n";

        public static string msg_RemoteINIConfigError = "Setting Need Init* Connect to GND:\nPlease connect INIT* to GND,\n  Or adjust the Dip Switch to INIT* side.\n  Then reset the Power and try again !";

        public static string msg_RemoteConfigInfo = "Setting Remote I/O Configurations OK:\nFollow the instructions below:\n   1. Make sure the Dip Switch is set to Normal (or Run).\n   2. Re-power on the module to make new settings effective.\n   3. Search for the module again and confirm the settings.";

        public static string msg_ModbusConfigInfo = "Modbus Protocol Setting Communication Parameters OK:\nFollow the instructions below:\n   1. Make sure the Dip Switch is set to Normal (or Run).\n   2. Re-power on the module to make new settings effective.\n   3. Search for the module again and confirm the settings.\n\nNote :When using DCON Protocol\nMake sure  module is in INIT mode when try to change the Protocol, Baud Rate, Parity, and Checksum .";

        public static string msg_ZTConfigInfo = "Setting Communication Parameters OK:\nPlease follow Steps to make Software Configuration effect\n\n  Step1. Let Rotary Switch and Dip Switch Address pin to Zero.\n  Step2. Re-Power on make the new settings effective.\n  Step3. Search the module again to make sure the configurations as settings.";

        public static string msg_ResponseDelay0 = "";

        public static string msg_ResponseDelay1 = "";

        public static string msg_LoadConnectIO = "";

        public static string msg_LoadOfflineIO = "";

        /// <summary>
        /// Six status texts, numbered by suffix 0–5, with 0 meaning a match.
        /// </summary>
        public static string msg_loadError0 = "Matched";
        public static string msg_loadError1 = "Settings unmatched";
        public static string msg_loadError2 = "Module not found";
        public static string msg_loadError3 = "Module unmatched";
        public static string msg_loadError4 = "Occupied";
        public static string msg_loadError5 = "Not exist";
    }
}
