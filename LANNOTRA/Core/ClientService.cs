/*
 * Holds one ClientPort and one IOService; the constructor leaves both null.
 */
namespace LANNOTRA
{
 public class ClientService
 {
  public ClientService()
  { 
  }
  public ClientPort useClient;//客户端
  public IOService useService;//指令服务
 }
}
