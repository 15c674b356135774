namespace LANNOTRA
{
    /// <summary>
    /// The grades that OnConfigEvent receives from the main program (the values the window's
    /// switch notes beside each case).
    /// </summary>
    public enum ConfigEventGrade
    {
        Log = 0,
        Message = 1,
        CommunicationConfigInfo = 2,
        CommunicationConfigError = 3,
        AI_Range_Modified = 4,
        ModbusConfigInfo = 5,
        AI_AO_REMOTE_INFO = 6,
        StartDetect = 7,
        OnDetectHardwareConfig = 8,
        Warning = 20,
    }
}
