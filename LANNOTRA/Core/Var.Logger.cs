namespace LANNOTRA
{
    public static partial class Var
    {
        /// <summary>The result of a protocol call that succeeded, as the logger windows test it.</summary>
        public const short MODBUS_OK = 0;

        /// <summary>The result of a protocol call as the DL-110 window tests it.</summary>
        public enum Status { ok = 0 }

        /// <summary>Values of CIO.useProtocol that the logger windows compare with.</summary>
        public static class SerialProtocol
        {
            public const short DCON = 0;
            public const short MTCPRTU = 1;
            public const short ICPTCP = 2;
        }
    }
}
