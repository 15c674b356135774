/*
 * Declares two internal enums, one with three states and one with two.
 */
using System.Windows.Forms;


using System.Xml.Serialization;


namespace LANNOTRA
{
    internal enum SensorStatus
    {
        /// <summary>
        /// Being first, Undefined is zero and so the enum's default value.
        /// </summary>
        Undefined,
        Defined,
        Removed
    };

    internal enum SensorExistStatus
    {
        NotExist,
        Exist
    };
}
