namespace LANNOTRA
{
    /// <summary>
    /// The grades of EventCenter.OnIOConfigEvent under the names that part 068's window uses; the
    /// values are those of ConfigEventGrade (0 configured, 1 failed, 2, 3, 4 range, 5).
    /// </summary>
    public enum ConfigEvent
    {
        Message = 0,
        Warning = 1,
        IfCloseDlg = 2,
        CommConfigError = 3,
        EventLog = 4,
        RemindSet = 5,
    }
}
