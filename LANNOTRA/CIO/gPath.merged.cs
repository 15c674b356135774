// gPath: the members that only IOModule.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace LANNOTRA
{
    public static partial class gPath
    {
        /// <summary>
        /// Empty on purpose; calling it forces the static fields to initialize.
        /// </summary>
        public static void Init()
        {

        }



        /// <summary>
        /// Static fields initialize in textual order, so rootPath must stay above the paths built
        /// from it.
        /// </summary>
        public static string rootPath = Platform.GetAppPath();


        public static string searchMapPath = rootPath + "\\search\\";

        public static string searchOptionPath = rootPath + @"\system\search.xml";


        public static string systemPath = rootPath + @"\system\";

    }
}
