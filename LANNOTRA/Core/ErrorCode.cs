/*
 * Two enums with explicit values: ErrorGrade ranks severity from 0 to 2, and ErrorCode names port,
 * framing, checksum, timeout, range and counter failures, with NoError at 0.
 */
namespace LANNOTRA
{
    //Enumeration  ErrorGrade
    public enum ErrorGrade
    {
	    NoError = 0,
		Warnning = 1,
		Critical = 2,
	};

    //Enumeration  ErrorCode
    public enum ErrorCode
    {
        NoError = 0, 
        FunctionError = 1, 
        PortError = 2,
	    BaudRateError = 3, 
        DataError = 4, 
        StopError = 5, 
        ParityError = 6,
	    CheckSumError = 7, 
        ComPortNotOpen = 8, 
        InvalidReceiveData = 9, 
        SendCmdError = 10,
	    ReadComStatusError = 11 , 
        ResultStrCheckError = 12, 
        CmdError = 13, 
        CRCError = 14,
	    TimeOut = 15, 
        /// <summary>
        /// The numbering skips 16, so a raw value of 16 matches no member.
        /// </summary>
        ModuleIdError = 17, 
        AdChannelError = 18,
	    UnderInputRange = 19, 
        ExceedInputRange = 20, 
        InvalidateCounterNo = 21,
	    InvalidateCounterValue =22, 
        InvalidateGateMode = 23, 
        InvalidateChannelNo = 24
    };
}
