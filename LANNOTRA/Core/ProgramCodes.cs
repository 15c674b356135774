namespace LANNOTRA
{
    /// <summary>io.useProtocol as the main window sets it for a search: DCON, Modbus RTU, Modbus ASCII.</summary>
    public enum Protocols
    {
        DCON = 0,
        MODBUSRTU = 1,
        ASCII = 3,
    }

    /// <summary>io.operateMode: a module run online, or edited offline from a saved map.</summary>
    public static class IOMode
    {
        public const int RUN_ONLINE = 1;
        public const int EDIT_OFFLINE = 1;
    }

    /// <summary>What Platform.GetPlatForm answers: a controller's OS, or a PC.</summary>
    public static class PlatformID
    {
        public const int Win32S = 0;
        public const int WCE500 = 1;
        public const int WEC800 = 5;
        public const int Win32NT = 10;
    }

    public static class Module
    {
        /// <summary>module.moduleType of a module that no search has typed yet.</summary>
        public enum Type
        {
            None = 0,
        }
    }

    public partial class ClientPort
    {
        /// <summary>CommInterface: 0 for a COM port, 1 for a network connection.</summary>
        public enum Interface
        {
            COM = 0,
            NET = 1,
        }
    }
}
