/*
 * Short-based enum for the link kind: COM port 0, TCP 1, UDP 2.
 */
namespace LANNOTRA
{
    //Enumeration InterfaceType
    public enum InterfaceType : short { 
        COMPORT = 0, 
        TCP = 1, 
        UDP = 2
    };
}
