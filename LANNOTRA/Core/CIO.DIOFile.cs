using System;

namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>
        /// The wiring picture of a module's combined DI/DO side (&lt;ID&gt;_dio.png), beside
        /// aiFile, aoFile, cfFile and pwmFile; pinwirCtrl sets it when the module has DI or DO
        /// channels.
        /// </summary>
        public String dioFile = String.Empty;
    }
}
