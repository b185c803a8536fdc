using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SearchManager.Form
{
	/// <summary>
	/// Lets the user pick a search folder: a managed source folder or one of its subfolders.
	/// </summary>
	public class SelectFolderListForm : System.Windows.Forms.Form
	{
		private TreeView TreeView_Folder = new TreeView();

		public SelectFolderListForm()
		{
			Button ok = new Button() { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(216, 326), Size = new Size(75, 23) };
			Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(297, 326), Size = new Size(75, 23) };
			ok.Click += new EventHandler(this.OK_Button_Click);
			this.TreeView_Folder.SetBounds(12, 12, 360, 306);
			this.TreeView_Folder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.TreeView_Folder.HideSelection = false;
			this.TreeView_Folder.BeforeExpand += new TreeViewCancelEventHandler(this.TreeView_Folder_BeforeExpand);
			this.TreeView_Folder.NodeMouseDoubleClick += delegate { ok.PerformClick(); };
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.TreeView_Folder, ok, cancel });
			this.Text = "Select Search Folder";
			this.ClientSize = new Size(384, 361);
			this.MinimizeBox = this.ShowIcon = this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			// One root per registered pair, named as in the main tree and holding its source folder.
			foreach (ManageData.FOLDERPAIR pair in MainForm.SystemSetting.SearchManagerList)
			{
				this.TreeView_Folder.Nodes.Add(this.CreateNode(pair.Name, pair.SrcFolder));
			}
		}

		/// <summary>
		/// Full path of the chosen folder.
		/// </summary>
		public string SelectFolderPath
		{
			get { return this.TreeView_Folder.SelectedNode == null ? string.Empty : (string)this.TreeView_Folder.SelectedNode.Tag; }
		}

		private TreeNode CreateNode(string text, string path)
		{
			TreeNode node = new TreeNode(text) { Tag = path };
			// A dummy child gives the node its expand sign; the subfolders are read on first expand.
			node.Nodes.Add(new TreeNode());
			return node;
		}

		private void TreeView_Folder_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
			{
				return;
			}
			e.Node.Nodes.Clear();
			try
			{
				foreach (string dir in Directory.GetDirectories((string)e.Node.Tag))
				{
					if (Common.Utility.IsSupported(dir) == ManageData.eExcludeType.eInclude)
					{
						e.Node.Nodes.Add(this.CreateNode(Path.GetFileName(dir), dir));
					}
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			// Without a chosen folder the dialog stays open.
			if (this.TreeView_Folder.SelectedNode != null)
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
