namespace LANNOTRA
{
 public class SharedReg
 { 
  
  /// <summary>
  /// Only the name and type are set here; activated starts false and refAddress, scaling and the
  /// other fields keep their defaults until set separately.
  /// </summary>
  public SharedReg(string name, RegType _regType)
  {
   regName=name;
   regType=_regType;
  }
  /// <summary>
  /// 共享寄存器名字
  /// </summary>
  public string regName;
  /// <summary>
  /// 寄存器初始化后，应该设置为true，只能在初始化时设置
  /// </summary>
  public bool activated=false;
  /// <summary>
  /// 寄存器数据类型
  /// </summary>
  public RegType regType;
  /// <summary>
  /// 有个值得注意的地方是：如果顺序扫描，如果添加了一个连续的地址到客户端，地址头数据必须是连续的。
  /// </summary>
  public uint refAddress;
  /// <summary>
  /// PLC中寄存器的地址标签，这是添加的，可以不用编辑，可以使用 refAddress作为引用地址
  /// </summary>
  public string tagName;
  /// <summary>
  /// 注释
  /// </summary>
  public string note;
  /// <summary>
  /// 根据寄存器类型产生不同的代码
  /// </summary>
  public short typeCode;
  /// <summary>
  /// 全局索引
  /// </summary>
  public uint globalIndex=0;
  /// <summary>
  /// 寄存器索引
  /// </summary>
  public uint serviceIndex=0;
  /// <summary>
  /// 比例因子
  /// </summary>
  public int scaling;
  /// <summary>
  /// 是由多个寄存器构成的结构
  /// </summary>
  public uint regCount=1;
  /// <summary>
  /// 寄存器值
  /// </summary>
  public int Intdata = 0;
  /// <summary>
  /// Sits beside Intdata and holds the value for bit-type registers.
  /// </summary>
  public bool bitData =false;
  public string location="Empty";
  public string toString()
  {
   // Produces names such as "Temp_00042_Empty" for globalIndex 42; D5 pads to five digits, larger
   // indexes simply grow longer, and "Empty" appears until location is set.
   return regName+"_"+globalIndex.ToString("D5")+"_"+location;
  }
 }

}
