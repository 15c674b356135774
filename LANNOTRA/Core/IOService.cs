namespace LANNOTRA
{
 /// <summary>
 /// 共享值的扫描指令保存在IOSERVICE里面
 /// </summary>
 public class IOService
 {
  public IOService(CIO _io, string name, ushort type, int size)
  { 
   io=_io;
   // Calls toString on _io at once, so a null CIO throws here before any field after io is set.
   ScanIDCOMMPara =_io.toString();
   scanServiceName=name;
   // Per the field note, 1 means read and 2 means write; other values are not checked here.
   cmdType = type;
   if (size > 0)
   {
    // With size zero or less, scanRegs stays null, so callers must check before indexing.
    scanRegs=new SharedReg[size];
   }
  }
  
  /// <summary>
  /// 与共享变量关联的通信端口资源
  /// </summary>
  public CIO io;

  /// <summary>
  /// 发送时间
  /// </summary>
  public string sendTime;
  /// <summary>
  /// 接收数据时间
  /// </summary>
  public string recTime;
  /// <summary>
  /// 共享指令的。RTU TCP
  /// </summary>
  public SharedFunc funcType;

  /// <summary>
  /// 扫描寄存器
  /// </summary>
  public SharedReg[] scanRegs;
  /// <summary>
  /// 是否启用这条指令
  /// </summary>
  public bool enableStatus=true;
  /// <summary>
  /// 客户端号，默认值为0， 服务器端可通过客户端号识别不同的PLC
  /// </summary>
  public short clientIndex=0;
  /// <summary>
  /// 端口的索引号。use for rtu command
  /// </summary>
  public short deviceIndex=0; 

  /// <summary>
  /// flash index,保存服务的扫描顺序
  /// </summary>
  public short serviceIndex=0; 
  /// <summary>
  /// 关联的扫描服务或IO端口的关联参数
  /// </summary>
  public string ScanIDCOMMPara=string.Empty;
  /// <summary>
  /// 额外增加的扫描服务名称
  /// </summary>
  public string scanServiceName=string.Empty;
  /// <summary>
  /// 指令类型（1：Read, 2：Write）
  /// </summary>
  public ushort cmdType=0;
  /// <summary>
  /// 读取的指令
  /// </summary>
  public string readCmd = string.Empty;
  /// <summary>
  /// 写入的指令
  /// </summary>
  public string writeCmd = string.Empty;
  /// <summary>
  /// 使用高优先级立即读取数据（如函数）
  /// </summary>
  public bool hiPirority = false;
  /// <summary>
  /// 当前的命令
  /// </summary>
  public string cmd= string.Empty;
  /// <summary>
  /// 当前的接收数据
  /// </summary>
  public string rec= string.Empty;
  /// <summary>
  /// 接收数据的长度
  /// </summary>
  public int bufLen=0;
  /// <summary>
  /// 当前发送的指令的字节数据
  /// </summary>
  public byte[] sendBuf = new byte[1024];
  /// <summary>
  /// 当前获取到的字节数据
  /// </summary>
  public byte[] recBuf = new byte[1024];
  
  /// <summary>
  /// 读取修改寄存器
  /// </summary>
  public ushort modRefAdd=0;
  /// <summary>
  /// 读取修改寄存器的命令
  /// </summary>
  public ushort modFunCode=0;
  public int modOutData=0;
  /// <summary>
  /// Each command owns its own timer; startT and spendT are compared against timeout, which like
  /// scanInterval appears to be in milliseconds (500 and 1000 by default).
  /// </summary>
  public HiPerfTimer hTimer = new HiPerfTimer();
  public double startT=0.0;
  public double spendT=0.0;
  public double timeout=500;
  /// <summary>
  /// 上次扫描的时间
  /// </summary>
  public double lastScanTick=0;
  /// <summary>
  /// 扫描的时间间隔
  /// </summary>
  public double scanInterval=1000;
  /// <summary>
  /// Marks the command as busy; it is a plain bool, so it gives no mutual exclusion between
  /// threads.
  /// </summary>
  public bool serviceLock=false;
 
  /// <summary>
  /// 共享寄存器起始地址
  /// </summary>
  public uint startSharedReg=0;
  //每条Command对应的共享的寄存器数
  public uint sharedRegCount =0;
  //共享寄存器的大小
  public uint sharedRegSize=1;
  public short errorCode = 0;
 }
}
