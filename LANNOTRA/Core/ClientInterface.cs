/*
 * Keeps a typed list of CIO modules reached through one interface, plus that interface's port
 * index and serial settings.
 */
using System.IO.Ports;

namespace LANNOTRA
{
	public class ClientInterface : System.Collections.CollectionBase
	{
		public ClientInterface(short intface, int portNo, System.IO.Ports.SerialPort serial)
		{
			// 0: COM port, 1: TCP, 2: backplane, 3: UDP
			interfaceType = intface;
			portIndex = portNo;
			// Only a type below 1 keeps the serial port passed in; for any other type _IOPort
			// stays null.
			if (intface < 1)
			{
				_IOPort = serial;
			}
		}

		public short interfaceType;
		public int portIndex;
		public bool connectedState;

		public byte currentParity;

		public System.IO.Ports.SerialPort _IOPort;
		public int currentBaudRate = 115200;
		public byte currentDataBit = 8;
		public byte currentStopBit = 1;

		public SearchComportOption sOption = new SearchComportOption();

		public int Add(CIO pI)
		{
			this.List.Add(pI);
			return Count;
		}

		/// <summary>
		/// Returns -1 when index is at or past Count, otherwise the new Count; a negative index is
		/// passed on to List.RemoveAt and throws there.
		/// </summary>
		public int RemoveAt(int index)
		{
			if (index>=Count)
			{
				return -1;
			}

			this.List.RemoveAt(index);
			return Count;
		}
		
		public CIO this[int index]
		{
			get
			{
				return ((CIO)(List[index]));

			}
			set
			{
				List[index] = value;
			}
		}
	}
}
