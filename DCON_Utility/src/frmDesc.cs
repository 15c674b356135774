using System;
using System.Collections.Generic;
using System.IO;
using LANNOTRA;

namespace DCON_Utility
{
    /// <summary>
    /// The description dialog of a saved search: part 033's frmDes with the arguments frmMain
    /// passes. With mode true it shows the [COMMENT] lines of the search file; otherwise it
    /// prefills a new description, returned by saveDescr.
    /// </summary>
    public class frmDesc : frmDes
    {
        public List<string> saveDescr
        {
            get { return new List<string>(Description.Replace("\r", "").Split('\n')); }
        }

        public frmDesc(string fpath, bool mode, string pwd) : base(new ClientPort(1), new List<string>(), mode, fpath)
        {
            if (!mode) return;
            bool inComment = false;
            foreach (string s in File.ReadAllLines(fpath, System.Text.Encoding.Default))
            {
                if (s == "[END]") break;
                if (inComment) loadDesc.Add(s);
                if (s == "[COMMENT]") inComment = true;
            }
        }
    }
}
