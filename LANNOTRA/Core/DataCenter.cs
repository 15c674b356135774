/*
 * A static relay in which each public method raises its matching static event with the arguments
 * passed through unchanged. Any code can use it to announce TCP packets, accepted or closed
 * connections, arrived data and changed outputs to every subscriber. Each method invokes its event
 * directly, so calling one while that event has no subscribers throws NullReferenceException.
 */
namespace LANNOTRA
{
 public static class DataCenter
 {
  #region PACNET 
  public delegate void TCPPackageArrivedHandler(HandleClientSet clientset , byte[] readBuf , int totalRead );
  public static event TCPPackageArrivedHandler OnTCPDataArrivedEvent;
  public static void ForwardTCPData(HandleClientSet clientset , byte[] readBuf , int totalRead)
  {
   // Handlers run synchronously on the caller's thread, in subscription order, and an exception
   // from one stops the remaining handlers.
   OnTCPDataArrivedEvent(clientset , readBuf , totalRead);
  }
  #endregion

  #region TCPServerEvent
  public delegate void ServerAcceptHandler(HandleClientSet clientset);
  public static event ServerAcceptHandler OnAcceptEvent;
  public static void AcceptEvent(HandleClientSet clientset)
  {
   OnAcceptEvent(clientset);
  }
  #endregion
  #region RemoteEvent
  public delegate void ClientShutdownHandler(HandleClientSet clientset);
  public static event ClientShutdownHandler OnTCPClientShutdownEvent;
  public static void ExitClientEvent(HandleClientSet clientset)
  { OnTCPClientShutdownEvent(clientset); }
  #endregion

  #region ClientPort,IOService事件
  public delegate void DataArrivedHandler(ClientPort client , IOService service);
  public static event DataArrivedHandler OnDataArrivedEvent;
  public static void DataArrivedEvent(ClientPort client , IOService service)
  {
   OnDataArrivedEvent(client, service);
  }
  #endregion

  #region output changed
  public delegate void SharedOutputChangedHandler(ClientPort client , IOService s , short index , int outputVal);
  public static event SharedOutputChangedHandler OutputChangedEvent;
  public static void OnOutputChangedEvent(ClientPort client, IOService s, short index, int outputVal)
  {
   OutputChangedEvent(client , s , index , outputVal);
  }
  #endregion
 }
}
