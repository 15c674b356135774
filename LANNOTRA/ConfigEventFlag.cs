namespace LANNOTRA
{
    /// <summary>The OnConfigEvent grades by name, as part 058's frmPIR234 switches on them (same numbers as
    /// ConfigEventGrade; its other copy, frmPIR234.2.cs, switches on the numbers).</summary>
    public enum ConfigEventFlag
    {
        Config_ERROR = 1, Config_COMMUNICATION_FRAME_ERROR = 2, Config_COMMUNICATION_BAD_CONFIG = 3, Config_UICommand = 4,
        Config_MODBUS_BAD_CONFIG = 5, Config_TEST_COMMAND = 6, Config_COMMUNICATION_INIT_TRUE = 7, Config_WDT_TEST_COMMAND = 8,
        Config_TCP_FRAME_ERROR = 20,
    }
}
