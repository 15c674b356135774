namespace LANNOTRA
{
    /// <summary>The DL-1050 window: frmDL302 with the DL-1050 channels (O2, humidity, temperature and dew point in C and F).</summary>
    public class frm1050 : frmDL302
    {
        public frm1050(CIO io, bool ifOffline)
            : base(io, ifOffline, new[] { "O2 (%)", "Humidity (%)", "Temperature (C)", "Temperature (F)", "Dew point (C)", "Dew point (F)" }, 2, 0)
        {
        }
    }
}
