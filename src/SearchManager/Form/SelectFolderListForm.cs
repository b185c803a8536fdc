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
		#region Components
		private System.ComponentModel.IContainer components = null;
		private TreeView TreeView_Folder;
		private Button OK_Button;
		private Button Cancel_Button;
		private string selectFolderPath = string.Empty;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolderListForm));
			this.TreeView_Folder = new System.Windows.Forms.TreeView();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TreeView_Folder
			// 
			resources.ApplyResources(this.TreeView_Folder, "TreeView_Folder");
			this.TreeView_Folder.HideSelection = false;
			this.TreeView_Folder.Name = "TreeView_Folder";
			this.TreeView_Folder.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView_Folder_BeforeExpand);
			this.TreeView_Folder.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_Folder_NodeMouseDoubleClick);
			// 
			// OK_Button
			// 
			resources.ApplyResources(this.OK_Button, "OK_Button");
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.UseVisualStyleBackColor = true;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Cancel_Button
			// 
			resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// SelectFolderListForm
			// 
			this.AcceptButton = this.OK_Button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.Controls.Add(this.TreeView_Folder);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.MinimizeBox = false;
			this.Name = "SelectFolderListForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion

		public SelectFolderListForm()
		{
			InitializeComponent();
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
			get { return this.selectFolderPath; }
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

		private void TreeView_Folder_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.OK_Button.PerformClick();
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			// Without a chosen folder the dialog stays open. The path is kept, as the tree is gone once the dialog is closed.
			if (this.TreeView_Folder.SelectedNode != null)
			{
				this.selectFolderPath = (string)this.TreeView_Folder.SelectedNode.Tag;
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
