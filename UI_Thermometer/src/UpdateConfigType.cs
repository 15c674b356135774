namespace LANNOTRA
{
    /// <summary>The type code that UI_Thermometer's Set button writes with the module configuration.</summary>
    internal enum UpdateConfigType : byte
    {
        UPDATE_HOST = 0
    }
}
