namespace LANNOTRA
{
    /// <summary>
    /// Auto configuration API.
    /// </summary>
    public static class AutoConfig
    {

        #region [ BackPlane Slot Status ]
        /// <summary>
        /// All slots are OK.
        /// </summary>
        public static readonly short SLOTOK = 0x00;

        /// <summary>
        /// Slot is empty.
        /// </summary>
        public static readonly short SLOTEMPTY = 0x01;

        /// <summary>
        /// Slot with I-87K address that we haven't upgrade.
        /// </summary>
        public static readonly short SLOTFIRM = 0x02;

        /// <summary>
        /// Slot with error command.
        /// </summary>
        public static readonly short SLOTCMDERR = 0x03;

        /// <summary>
        /// Slot with error command format.
        /// </summary>
        public static readonly short SLOTCMDFORMATERR = 0x04;

        /// <summary>
        /// Slot with failed command.
        /// </summary>
        public static readonly short SLOTCMDFAIL = 0x05;

        /// <summary>
        /// Slot with lost I/O.
        /// </summary>
        public static readonly short SLOTLOSTIO = 0x06;

        /// <summary>
        /// Slot with error module.
        /// </summary>
        public static readonly short SLOTWRONGID = 0x07;

        /// <summary>
        /// slot with failed in initial configuration.
        /// </summary>
        public static readonly short SLOTINITFAIL = 0x08;

        /// <summary>
        /// slot that has address error.
        /// </summary>
        public static readonly short SLOTADDRESSERR = 0x09;

        /// <summary>
        /// Slot that has wrong format in configuration command.
        /// </summary>
        public static readonly short SLOTCMDCNTERR = 0x0A;

        /// <summary>
        /// Auto configuration is disabled.
        /// </summary>
        public static readonly short AUTODISABLE = 128;

        /// <summary>
        /// Failed in initial configuration.
        /// </summary>
        public static readonly short AUTOINITFAIL = 129;

        #endregion

        #region [ Command Result Status ]

        /// <summary>
        /// Command result is well.
        /// </summary>
        public static readonly short CMDOK = 0x0;

        /// <summary>
        /// Command result is Failed.
        /// </summary>
        public static readonly short CMDFAILED = 0x01;

        /// <summary>
        /// Command has no response.
        /// </summary>
        public static readonly short CMDNORESPONSE = 0x02;

        /// <summary>
        /// Command has no execute.
        /// </summary>
        public static readonly short CMDNOEXECUTE = 0x03;

        /// <summary>
        /// Command is not support.
        /// </summary>
        public static readonly short CMDNOTSUPPORT = 0x04;

        /// <summary>
        /// Checksum is not match.
        /// </summary>
        public static readonly short CMDCHECKSUMERROR = 0x05;

        /// <summary>
        /// Backplane port
        /// </summary>
        public static short BackPlaneComport = 0;

        #endregion
    }
}
