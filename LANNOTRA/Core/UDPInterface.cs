/*
 * Pairs a network adapter name with its MAC and IP strings as given.
 */
namespace LANNOTRA
{
	public class UDPInterface
	{
		public string AdapterName;
		public string MAC;
		public string IP;

		public UDPInterface(string adapter, string macAddress, string ipAddress)
		{
			AdapterName = adapter;
			MAC = macAddress;
			IP = ipAddress;
		}
	}
}
