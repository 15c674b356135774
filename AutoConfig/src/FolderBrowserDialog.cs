/*
 * Presents a FolderBrowserForm through the CommonDialog interface: ShowDialog, Reset and Dispose
 * pass straight to the single wrapped form, and the chosen path is read back with its first nine
 * characters removed.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class FolderBrowserDialog : CommonDialog
        {
            #region private variable 
            private FolderBrowserForm m_dialog;
            #endregion

            #region consrtuctor
            public FolderBrowserDialog()
            {
                // If creating the form throws, the message is only written to the console and
                // m_dialog keeps its default null.
                try
                {
                    m_dialog = new FolderBrowserForm(0, 0);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            #endregion

            #region Basic method
            /// <summary>
            /// ｒｕｎ　ｔｈｅ　ＦｏｌｄｅｒＢｒｏｗｓｅｒＤｉａｌｏｇ.
            /// </summary>
            public DialogResult ShowDialog()
            {
                return m_dialog.ShowDialog();
            }

            /// <summary>
            /// ｒｅｓｅｔ　ｔｈｅ　ｄｉａｌｏｇ
            /// </summary>
            public override void Reset()
            {
                m_dialog.Reset();
            }

            /// <summary>
            /// Called by CommonDialog's inherited ShowDialog overloads; the owner handle is not
            /// used and only an OK result counts as success.
            /// </summary>
            protected override bool RunDialog(IntPtr hwndOwner)
            {
                return ShowDialog() == DialogResult.OK;
            }
            #endregion

            #region property
            public string SelectedPath
            {
                get
                {
                    // Get is not the reverse of set: set passes the path unchanged, get drops the
                    // first nine characters, and a path shorter than nine characters makes
                    // Substring throw.
                    return m_dialog.SelectedPath.Substring(9);
                }
                set
                {
                    m_dialog.SelectedPath = value;
                }
            }
            #endregion

            #region dispose method
            /// <summary>
            /// Ｄｉｓｐｏｓｅ　ｔｈｅ ｄｉａｌｏｇ
            /// </summary>
            public void Dispose()
            {
                m_dialog.Dispose();
            }
            #endregion
        }
}
