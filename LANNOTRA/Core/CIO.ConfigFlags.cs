namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>The module speaks Modbus RTU only: the configuration control locks its protocol list and never writes the protocol.</summary>
        public bool rtuOnly = false;

        /// <summary>The module's protocol is set by hardware (switch), so the configuration control does not offer to change it.</summary>
        public bool hardwareProtocol = false;
    }
}
