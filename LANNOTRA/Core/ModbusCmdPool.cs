/*
 * Keeps ModbusReg entries unique by cmdName and finds the entry that matches a CmdDebug's logName.
 */
using System.Collections;
using System.Collections.Generic;

namespace LANNOTRA
{
	public class ModbusCmdPool : CollectionBase
	{
		/// <summary>
		/// Follows the same rule as DCONCmdPool.Add: a repeated cmdName only flags the stored entry
		/// hasRecorded.
		/// </summary>
		public int Add(ModbusReg pI)
		{
			bool doExist = false;
			foreach (ModbusReg mod in this.List)
			{
				if (pI.cmdName == mod.cmdName)
				{
					mod.hasRecorded = true;
					doExist = true;
					break;
				}
			}

			if (!doExist)
			{
				this.List.Add(pI);
			}

			return Count;
		}

		public int RemoveAt(int index)
		{
			if (index >= Count)
			{
				return -1;
			}

			this.List.RemoveAt(index);
			return Count;
		}

		/// <summary>
		/// Uses p.logName as given and never derives it from cmdType. When nothing matches, it
		/// returns a new unstored ModbusReg named logName; an empty pool returns one with an empty
		/// cmdName.
		/// </summary>
		public ModbusReg GetModReg(CmdDebug p)
		{
			bool doExist = false;
			ModbusReg current = new ModbusReg();
			if (Count > 0)
			{
				foreach (ModbusReg mod in this.List)
				{
					if (p.logName == mod.cmdName)
					{
						doExist = true;
						current = mod;
						break;
					}
				}

				if (!doExist)
				{
					current.cmdName = p.logName;
				}
			}
			return current;
		}
		
		public bool hasFile = false;
		public bool hasLoaded = false;
	}
}
