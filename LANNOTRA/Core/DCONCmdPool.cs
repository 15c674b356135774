/*
 * Keeps DCONReg entries unique by cmdName, and resolves a CmdDebug to its entry by building a
 * prefixed log name from the command type.
 */
using System.Collections;
using System.Collections.Generic;

namespace LANNOTRA
{
	public class DCONCmdPool : CollectionBase
	{
		/// <summary>
		/// A repeated cmdName is not added: the stored entry is flagged hasRecorded and pI's data
		/// is dropped, and Count is returned either way.
		/// </summary>
		public int Add(DCONReg pI)
		{
			bool doExist = false;
			foreach (DCONReg dcon in this.List)
			{
				if (pI.cmdName == dcon.cmdName)
				{
					dcon.hasRecorded = true;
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

		public DCONReg this[int index]
		{
			get
			{
				return ((DCONReg)(List[index]));

			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Sets p.logName as a side effect. With an empty pool it returns a fresh DCONReg with an
		/// empty cmdName and leaves p.logName unchanged.
		/// </summary>
		public DCONReg GetDCONReg(CmdDebug p)
		{
			bool doExist = false;
			DCONReg current = new DCONReg();
			if (Count > 0)
			{
				// For example, cmd_input with cmdName "AI" gives "READ_AI"; a cmdType outside
				// these cases keeps whatever logName was already there.
				switch(p.cmdType)
				{
					case (short)ECmdType.cmd_input:
						p.logName = "READ_" + p.cmdName;
						break;
					case (short)ECmdType.cmd_set:
					case (short)ECmdType.cmd_Set2:
						p.logName = "SET_" + p.cmdName;
						break;
					case (short)ECmdType.cmd_output:
						p.logName = "OUTPUT_" + p.cmdName;
						break;
					case (short)ECmdType.cmd_get:
					case (short)ECmdType.cmd_Get2:
						p.logName = "GET_" + p.cmdName;
						break;
					case (short)ECmdType.cmd_restore:
						p.logName = "CLEAR_" + p.cmdName;
						break;
					case (short)ECmdType.cmd_save:
						p.logName = "SAVE_" + p.cmdName;
						break;
					case (short)ECmdType.cmd_load:
						p.logName = "LOAD_" + p.cmdName;
						break;
				}

				foreach (DCONReg dcon in this.List)
				{
					if (p.logName == dcon.cmdName)
					{
						doExist = true;
						current = dcon;
						break;
					}
				}

				// When nothing matches, the result is a new DCONReg named after logName that is
				// not stored in the pool.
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
