/*
 * Adds an empty constructor and a static ushort list to ModTable.
 */
namespace LANNOTRA {
   using LANNOTRA ;
   using System.Collections.Generic;

   public partial class ModTable {
      public ModTable() {

      }

      /// <summary>
      /// Shared by every instance; starts empty.
      /// </summary>
      static List<ushort> ModbusRefAddr = new System.Collections.Generic.List<ushort>() ;
      
   }
}
