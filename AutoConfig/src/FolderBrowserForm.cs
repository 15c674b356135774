using System;
using System.IO;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The folder tree that FolderBrowserDialog wraps.
    /// Its root node "My Device" is the root of the file system, so SelectedPath is the chosen node's
    /// path under it, e.g. "My Device\Temp"; the wrapper drops those first nine characters. OK keeps
    /// the selected folder.
    /// </summary>
    public class FolderBrowserForm : Form
    {
        private const string Root = "My Device";
        private readonly TreeView tree = new TreeView();
        public string SelectedPath = Root;

        /// <summary>The dialog opens at the screen position x, y.</summary>
        public FolderBrowserForm(int x, int y)
        {
            Text = "Browse For Folder";
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(x, y);
            tree.Dock = DockStyle.Fill;
            tree.BeforeExpand += (s, e) => Fill(e.Node);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(tree);
            Controls.Add(ok);
            AcceptButton = ok;
            Reset();
        }

        /// <summary>Collapses the tree to its root and selects the root again.</summary>
        public void Reset()
        {
            tree.Nodes.Clear();
            tree.Nodes.Add(Root).Nodes.Add("");
            SelectedPath = Root;
        }

        /// <summary>Lists the subfolders of a node when it is first expanded.</summary>
        private void Fill(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Text != "") return;
            node.Nodes.Clear();
            string dir = node.FullPath.Substring(Root.Length) + "\\";
            try
            {
                foreach (string sub in Directory.GetDirectories(dir))
                    node.Nodes.Add(Path.GetFileName(sub)).Nodes.Add("");
            }
            catch (Exception) { }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK && tree.SelectedNode != null)
                SelectedPath = tree.SelectedNode.FullPath;
            base.OnClosing(e);
        }
    }
}
