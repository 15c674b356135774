/*
 * A plain data record of one command's settings, strings and byte buffers, with no behavior of its
 * own. Every field is public and starts at its type's default (zero, false or null).
 */
namespace LANNOTRA
{
 /// <summary>
 /// It is declared without an access modifier, so it is internal and visible only inside its own
 /// assembly.
 /// </summary>
 class CmdInfo
 {
  public short clientIndex=0;
  public short searchIndex;
  public short serviceIndex;
  public short serviceType;
  public short regType;
  public short regOffset;
  public short requestCount;
  public short dataSize;
  public short memoryType;
  public short memoryOffset;
  public short memorySize;
  public short readTypeCode;
  public byte  readStatus;
  public short effectCount;

  public string forwardCmd;
  public string forwardRec;
  public byte[] forwardCmdByte;
  public byte[] forwardRecByte;
  public short writeTypeCode;
  public byte writeStatus;
  public string cmdStr;
  public string recStr;
  public byte[] cmdBytes;
  public byte[] recBytes;
  public short useTypeCode;
  public short recLen;
  public short cmdPort;
  public short timeOut;
  public short useCheckSum;
  public short retryCount;
  public bool serviceLock;
  public bool ifForceCmd;
  public uint lastUpdateTime;
  public uint updateInterval;
 }
}
