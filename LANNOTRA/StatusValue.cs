namespace LANNOTRA
{
    /// <summary>The type code that part 058's frmPIR234 reads its channels and sets its alarm limit with
    /// (its other copy, frmPIR234.2.cs, passes the number 14).</summary>
    public static class StatusValue
    {
        public const short Humidity = 14;
    }
}
