namespace LANNOTRA
{
    public static partial class Var
    {
        /// <summary>
        /// The lines that the event log panel (eventLog) shows before logging starts, one per
        /// '\n'. A language file may replace it.
        /// </summary>
        public static string msg_EnableLogCmd =
            "Check \"Enable Log Configured Commands\" to list the commands sent to the module.\n" +
            "Show Commands lists the command table of the module.\n" +
            "Save writes the list to a text file in the log_report folder and opens it.";
    }
}
