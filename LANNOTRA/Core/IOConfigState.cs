namespace LANNOTRA
{
    /// <summary>
    /// The grades that the configuration control (ConfigCtrl) raises through
    /// EventCenter.OnIOConfigEvent after writing a module's settings. The numbers are those the
    /// other copy of the control (059 ConfigCtrl.2.cs) passes at the same places, and the
    /// windows' OnConfigEvent switch on them (see UI_Thermo): 0 logs and refreshes the summary,
    /// 2 shows the communication notice and closes the window, 3 shows the communication error,
    /// 5 the Modbus notice, 6 the ZT notice and 8 the hardware-configuration notice.
    /// </summary>
    public enum IOConfigState
    {
        /// <summary>The write succeeded: logged.</summary>
        ErrorSucc = 0,
        /// <summary>The module could not be configured and polling stops: the window closes.</summary>
        ErrorFail = 2,
        /// <summary>A write failed and the state read back failed too: communication error.</summary>
        ErrorError = 3,
        /// <summary>The communication settings (address, baud rate, parity, protocol) were changed or could not be written; polling stops: the communication notice.</summary>
        ErrorComm = 5,
        /// <summary>ZT software configuration needs the user's attention.</summary>
        ErrorInfo = 6,
        /// <summary>The write failed on a module that has a hardware configuration switch.</summary>
        ErrorCout = 8,
    }
}
