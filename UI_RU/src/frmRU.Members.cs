/*
 * Holds the state of a window that sets up each slot of a multi-slot unit, and the handlers that
 * move module choices between the slot combos, the per-slot offline CIO objects and the unit's
 * EEPROM. The constructor sizes every per-slot array from slotCount and builds one offline CIO per
 * slot on a shared client port. It then fills messages, controls and config IDs, and subscribes to
 * EventCenter. A slot's chosen ID lives in currentSlotID and its offline settings in offIO, which
 * UIRefresh and the slot handlers read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>Grades of the configuration events that OnConfigEvent handles.</summary>
    public static class EVENT_GRADE
    {
        /// <summary>
        /// Plain int constants rather than an enum, so they can be passed and compared as the int
        /// grade that config event handlers take.
        /// </summary>
        public const int INFO = 0, ERROR = 1, FATAL = 2, WARN = 3, DEBUG = 4, MODBUS_EVENT = 5;
    }

    // The window's state and the members that its other files call.
    public partial class frmRU
    {
        public CIO gIO;
        private ClientPort clientP;
        private CIO[] offIO;
        private EM[] msg = new EM[256];
        private Button[] btnConfig;
        private ComboBox[] cboConfigID;
        private Label[] lbSlotIndex, lbSlotAdd, lbSlotStatus, lbScanIO;
        private string[] currentSlotID, configEEPSlotID;
        private short[] slotConfigStatus;
        private uint[] currentSlotFirmV;
        /// <summary>
        /// Every entry is set to 1000 in the constructor; the array has 32 entries whatever
        /// slotCount is.
        /// </summary>
        private short[] extraTimeout = new short[32];
        private short slotCount;
        private int CPUType, updateCount;
        private double startLoopTime;
        private bool activated, runFlag, flashTime, frmActivated, finished, beginLoad, keyPressed, timerActived, offlineFlag, addressMode;
        public bool updateFinished, canShutdown, gotFocus;
        private System.ComponentModel.IContainer components = null;

        public frmRU(CIO io, bool ifOffline)
        {
            gIO = io;
            offlineFlag = ifOffline;
            // Reuses the pool's ClientPort for io.usePort when there is one; otherwise a new one
            // is made for that port.
            clientP = ClientPool.GetClientPort(io.usePort) ?? new ClientPort(io.usePort);
            // Both UI text lists start empty for this window.
            gIO.uiName = new List<string>();
            gIO.uiValue = new List<string>();
            InitializeComponent();
            // RU-87P4 has 4 slots: the last digit of the ID.
            slotCount = (short)(gIO.module.ID[gIO.module.ID.Length - 1] - '0');
            // Addresses of 0x80 (128) and above turn addressMode on.
            addressMode = gIO.netAddress >= 0x80;
            for (int i = 0; i < extraTimeout.Length; i++) extraTimeout[i] = 1000;
            offIO = new CIO[slotCount];
            currentSlotID = new string[slotCount];
            configEEPSlotID = new string[slotCount];
            slotConfigStatus = new short[slotCount];
            currentSlotFirmV = new uint[slotCount];
            for (int slot = 0; slot < slotCount; slot++)
            {
                offIO[slot] = new CIO(clientP);
                InitialOffIO(slot, false);
                // A single space means no module; InitSelectedIO and UIRefresh treat it that way.
                currentSlotID[slot] = configEEPSlotID[slot] = " ";
            }
            // These run only after the per-slot arrays and offIO are filled.
            InitMsg();
            InitUI();
            ConfigID();
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
        }

        /// <summary>Makes slot's offline I/O the module id (" " for none), with its module INI.</summary>
        private void InitSelectedIO(short slot, string id)
        {
            InitialOffIO(slot, false);
            // ID and Aliases both take the chosen id; a space or "Empty" stops here with no INI
            // data loaded.
            offIO[slot].module.ID = offIO[slot].module.Aliases = id;
            if (id != " " && id != "Empty")
            {
                Document.LoadModuleINI(id, ref offIO[slot]);
                // As an offline module of the remote configuration (frmRemoteConfig): its type codes and its offline command list.
                ParamenterSupport.CheckVersionSupport(ref offIO[slot]);
                offIO[slot].CheckProtocolSupport(ref offIO[slot], false);
            }
            // Recorded last; OnSelectIOChanged compares against it to avoid rebuilding the same
            // module.
            currentSlotID[slot] = id;
        }

        /// <summary>Reads the module ID that the unit's EEPROM holds for the slot.</summary>
        private void LoadSlotEEPData(short slot)
        {
            CmdDebug cmd = new CmdDebug("GetSlotEEPID_" + slot);
            string id = " ";
            // configEEPSlotID changes only when GetSlotEEPID returns 0; on any other result it
            // keeps its value, a space until a read succeeds.
            if (RU87Protocol.GetSlotEEPID(gIO, ref cmd, slot, ref id) == 0) configEEPSlotID[slot] = id;
        }

        private void OnSelectIOChanged(object sender, EventArgs e)
        {
            ComboBox cbo = (ComboBox)sender;
            // Index 0 of the combo stands for no module and maps to a space. Tag holds the slot
            // number as a boxed int, so it is unboxed to int before narrowing to short.
            string id = cbo.SelectedIndex > 0 ? cbo.Text : " ";
            // A slot that a loaded file has just set up keeps its commands.
            if (id != currentSlotID[(int)cbo.Tag]) InitSelectedIO((short)(int)cbo.Tag, id);
        }

        /// <summary>Opens the slot module's window offline, where its configuration is set.</summary>
        private void OnConfigureIO(object sender, EventArgs e)
        {
            CIO io = offIO[(int)((Button)sender).Tag];
            // A slot whose INI data names no module DLL has nothing to open.
            if (io.module.moduleDLL == null) return;
            io.isOffline = true;
            io.doModel = true;
            Assembly dll = Assembly.LoadFrom(Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll");
            ((IPlugin)dll.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass)).Execute(io, true, true);
        }

        public void UIRefresh()
        {
            for (int slot = 0; slot < slotCount; slot++) lbScanIO[slot].Text = currentSlotID[slot] == " " ? "Empty" : currentSlotID[slot];
        }

        private void btnLoadConfig_Click(object sender, EventArgs e)
        {
            try
            {
                LoadHotSwapConfig();
            }
            finally
            {
                // Set even when LoadHotSwapConfig throws; the exception still leaves this handler.
                activated = true;
            }
        }

        private void btnSetScanned_Click(object sender, EventArgs e)
        {
            // Labels showing "Empty" are skipped; the others pass their text, which UIRefresh took
            // from currentSlotID.
            for (short slot = 0; slot < slotCount; slot++)
                if (lbScanIO[slot].Text != "Empty") FindSupportConfigIO(slot, lbScanIO[slot].Text);
        }

        private void btnWriteTo87Pn_Click(object sender, EventArgs e)
        {
            WriteConfig();
        }
    }
}
