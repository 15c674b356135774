/*
 * Holds application-wide paths, each built by appending a fixed subfolder or file name to the
 * application root path.
 */
namespace LANNOTRA
{
	public static class gPath
	{
		public static string rootPath = Platform.GetAppPath();
		public static string searchOptionPath = gPath.rootPath + @"\system\search.xml";
		public static string searchMapPath = gPath.rootPath + @"\search\";
		public static string systemPath = gPath.rootPath + @"\system\";

		public static void Init()
		{
		}
	}
}
