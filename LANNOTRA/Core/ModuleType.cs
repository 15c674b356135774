namespace LANNOTRA
{
    /// <summary>
    /// The value -1 marks a normal module. Code above compares against normalIO, so keep these
    /// values.
    /// </summary>
    public enum ModuleType
	{
		normalIO = -1,		// 一般模組
		i8K = 1,			// 8K相容模組
	}
}
