namespace LANNOTRA
{
    /// <summary>The OnConfigEvent grades by name, as the iSN-301 window switches on them (same numbers as ConfigEventGrade).</summary>
    public enum ErrorLevel
    {
        noError = 0, showMessage = 1, terminal = 2, configError = 3, showLog = 4, configChange = 5,
        remoteRefresh = 6, initDetectUnfinished = 7, detectHardwareConfig = 8, fastWarring = 20,
    }
}
