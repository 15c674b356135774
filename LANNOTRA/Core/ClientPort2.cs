/*
 * Declares the shared contract and value types for talking to I/O modules: a plugin interface,
 * result codes, module and register kinds, configuration grades and small record structs. GetROI
 * in DIOProtocol returns ErrorCode values cast to Int16 and picks its ASCII command by comparing
 * the module type with ModuleType.normalIO, so callers compare against these numeric values.
 */
using System;

using System.Xml.Serialization;
using LANNOTRA;

namespace LANNOTRA
{
    #region - API interface-
    public interface IPlugin
    {
        void Execute(CIO io,Boolean ifOffline,Boolean show);
        void ExecuteClientP(ClientPort clientP,Boolean show);
        uint Update();
        void SaveOffline();
        void DoRefresh();
        bool CanShutDown();
        void Shutdown();
        void OnUpdateMessage(String msg);
        void OnExceptionMessage(String exceptionSource, String msg);
        void OnConfigEvent(int grade, String title, String message);
        CIO GetIO();
        Boolean CanUpdate();
        void DoActivate();
        Boolean GetFocus();
    }
    #endregion

    public enum ErrorCode
    {
        NoError = 0,
        FunctionError = 1,
        PortError = 2,
        BaudRateError,
        DataError,
        StopError,
        ParityError,
        CheckSumError,
        ComPortNotOpen,
        InvalidReceiveData,
        SendCmdError,
        ReadComStatusError,
        ResultStrCheckError,
        CmdError,
        CRCError,
        TimeOut,
        /// <summary>
        /// Set explicitly to 17, so the value 16 has no name and the following members run from 18
        /// to 24.
        /// </summary>
        ModuleIdError = 17,
        AdChannelError,
        UnderInputRange,
        ExceedInputRange,
        InvalidateCounterNo,
        InvalidateCounterValue,
        InvalidateGateMode,
        InvalidateChannelNo,
        /// <summary>
        /// These names reuse existing values: S_OK equals NoError (0), E_InvalidModuleResponse
        /// equals ResultStrCheckError (12), E_CheckUseProtocol equals CmdError (13) and
        /// E_BadCommandSet equals TimeOut (15). Comparisons cannot tell each pair apart, and
        /// turning such a value into text may give either name.
        /// </summary>
        S_OK = 0, E_InvalidModuleResponse = 12, E_CheckUseProtocol = 13, E_BadCommandSet = 15,
    }

    public enum ModuleType
    {
        i8K = 1,
        /// <summary>
        /// GetROI builds its "@..DSR" command only for this type; for any other type the command
        /// string stays empty.
        /// </summary>
        normalIO = -1,
        T = 2,
        Parallel = 3
    }

    public struct pBarStruct
    {
        public int maxVal;
        public int val;
        public string statusStr;
    }

    public enum RegType
    {
        _COIL = 0,
        _DISCRET = 1,
        _INPUT = 4,
        _HOLD = 3
    }

    public enum ErrorGrade
    {
        NoError = 0,
        Warnning = 1,
        Critical = 2,
        DialogWarn = 3
    }

    public enum ConfigGrade
    {
        pollingOK = -1,
        normalConfigOK = 0,     //pssing normal configuration;
        normalConfigError = 1,  // Normal config faild
        communicationConfigOK=2,     //Communikcation config Ok
        communicationConfigError=3,  //Communication config faild
        pollingError = 4,   //polling data faild
        possibleInitConfig=5,
        zbConfig=6,
        initOpenDetect=7,
        detectHardwareConfig=8,
        offlineVersionSupport=20
    }

    /// <summary>
    /// temparory used for modifying baudrate
    /// </summary>
    public struct SearchTrace
    {
        public Int16[] baud;   //record the baud rate we have used
        public Int16[] protocol;  //record the protocol we have used
        public bool checksmDisable;
        public bool checkEnable;
        public bool n81;
        public bool e81;
        public bool o81;
        public bool n82;
    }
}
