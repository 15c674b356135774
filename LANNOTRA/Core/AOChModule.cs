namespace LANNOTRA
{
    /// <summary>
    /// AO output ranges by DCON AO type code modulo 48 (type codes 0x30 to 0x35, as in
    /// Var.gsRangeCode[48..53]): 0-20 mA, 4-20 mA, 0-10 V, +/-10 V, 0-5 V and +/-5 V.
    /// Undefined (-1) stands for a channel with no known type code.
    /// </summary>
    public enum AOChModule
    {
        Undefined = -1,
        AO0to20mA = 0,
        AO4to20mA = 1,
        AO0to10V = 2,
        AO10to10V = 3,
        AO0to5V = 4,
        AO5to5V = 5,
    }
}
