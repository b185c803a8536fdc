/*
 * Builds a context menu of saved column sets each time it is shown, reading the shared
 * ListViewSetting and the file list's current ListViewInfo on MainForm. Each set's menu items
 * carry its ColumnSetInfo in Tag, and the click handlers read it back to switch to, mark as
 * default or delete that set. Switching, editing or creating a set changes the current list view's
 * column set name or contents. Switching and a confirmed edit then trigger the main menu's refresh
 * item. Edit and create open modal dialogs owned by MainForm.Instance and apply changes only when
 * the dialog returns OK.
 */
using System;
using System.Windows.Forms;
using SearchManager.Form;
using SearchManager.ManageData;

namespace SearchManager.Control
{
	/// <summary>
	/// 列设定菜单。
	/// </summary>
	public class ColumnSetMenu : ContextMenuStrip
	{
		/// <summary>
		/// 初始化 ColumnSetMenu 类的新实例。
		/// </summary>
		public ColumnSetMenu()
		{
		}
		/// <summary>
		/// 初始化组件。
		/// </summary>
		private new void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// 在鼠标位置显示
		/// </summary>
		public void ShowEx()
		{
			// The menu is rebuilt on every call, so it reflects sets added, removed or
			// re-defaulted since it was last shown.
			Items.Clear();
			ListViewInfo li = MainForm.Instance.FileListViewManager.ListViewInfo;
			// With no current info, a fresh one named after the default setting is used, so the
			// name comparison in the loop still has a value to compare against.
			if (li == null)
				li = new ListViewInfo(ListViewSetting.Default.Name);
			ToolStripMenuItem item = new ToolStripMenuItem(Properties.Resources.TEXT_COLUMN_EDIT,Properties.Resources.editinfo16);
			item.Click += new EventHandler(Edit_Click);
			Items.Add(item);
			Items.Add(new ToolStripSeparator());
			ToolStripMenuItem ChildItem,ChildChildItem,DeleteItem;
			foreach(ColumnSetInfo ci in MainForm.ListViewSetting.ColumnSets)
			{
				ChildItem = new ToolStripMenuItem(ci.Name);
				ChildItem.Tag = ci;
				ChildItem.Click += new EventHandler(ColumnSet_Click);
				ChildChildItem = new ToolStripMenuItem(Properties.Resources.NAME_SETDEFAULT);
				ChildChildItem.Tag = ci;
				ChildChildItem.Click += new EventHandler(DefaultColumnSet_Click);
				ChildItem.DropDownItems.Add(ChildChildItem);
				if (ci.Default == true)
				{
					ChildChildItem.Checked = true;
				}
				// The set in use gets a check mark and no delete entry, so only sets not in use
				// can be deleted from this menu.
				if (ci.Name == li.ColumnSetName)
				{
					ChildItem.Checked = true;
				}
				else
				{
					DeleteItem = new ToolStripMenuItem(Properties.Resources.NAME_DELETE,Properties.Resources.delete16);
					DeleteItem.Tag = ci;
					DeleteItem.Click += new EventHandler(DeleteColumnSet_Click);
					ChildItem.DropDownItems.Add(DeleteItem);
				}
				Items.Add(ChildItem);
			}
			Items.Add(new ToolStripSeparator());
			item = new ToolStripMenuItem(Properties.Resources.TEXT_COLUMN_CREATE,Properties.Resources.new16);
			item.Click += new EventHandler(Save_Click);
			Items.Add(item);
			Show(MousePosition);
		}
		private void ColumnSet_Click(object sender,EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			if (menuItem == null)
				return;
			ColumnSetInfo ci = menuItem.Tag as ColumnSetInfo;
			if (ci == null)
				return;
			Hide();
			MainForm.ListViewSetting.CurrentListViewInfo.ColumnSetName = ci.Name;
			MainForm.Instance.mainMenuItem_Refresh.PerformClick();
			Hide();
		}
		private void DefaultColumnSet_Click(object sender,EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			if (menuItem == null)
				return;
			ColumnSetInfo ci = menuItem.Tag as ColumnSetInfo;
			if (ci == null)
				return;
			if(Dialog.MessageTaskDialog.ShowQuestionMessage(this,string.Format(Properties.Resources.MESSAGE_DEFAULT_COLUMNSET,ci.Name)))
			{
				// Clearing the flag on every set before setting this one leaves only the confirmed
				// set marked as default.
				foreach(ColumnSetInfo li in MainForm.ListViewSetting.ColumnSets)
				{
					li.Default = false;
				}
				ci.Default = true;
			}
			menuItem.HideDropDown();
			Hide();
		}
		private void DeleteColumnSet_Click(object sender,EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
			if (menuItem == null)
				return;
			ColumnSetInfo ci = menuItem.Tag as ColumnSetInfo;
			if (ci == null)
				return;
			if(Dialog.MessageTaskDialog.ShowQuestionMessage(this,string.Format(Properties.Resources.MESSAGE_DELETE_ITEM,ci.Name)))
			{
				MainForm.ListViewSetting.ColumnSets.Remove(ci);
			}
			Hide();
		}
		private void Edit_Click(object sender, EventArgs e)
		{
			using (EditColumnForm eform = new EditColumnForm())
			{
				eform.EditInfo = MainForm.ListViewSetting.CurrentColumnSetInfo;
				if (eform.ShowDialog(MainForm.Instance) == DialogResult.OK)
				{
					MainForm.Instance.mainMenuItem_Refresh.PerformClick();
				}
			}
			Hide();
		}
		private void Save_Click(object sender, EventArgs e)
		{
			using (InputNameForm nform = new InputNameForm())
			{
				nform.TextFormat = Properties.Resources.TEXT_NEW_COLUMNSETNAME;
				if (nform.ShowDialog(MainForm.Instance) == DialogResult.OK)
				{
					// The new set starts as a copy of the current column set. It is then named
					// from the dialog input, and that name becomes the current list view's column
					// set.
					ColumnSetInfo newInfo = new ColumnSetInfo(MainForm.ListViewSetting.CurrentColumnSetInfo);
					MainForm.ListViewSetting.ColumnSets.Add(newInfo);
					MainForm.ListViewSetting.CurrentListViewInfo.ColumnSetName = newInfo.Name = nform.InputName;
				}
			}
			Hide();
		}
	}
}
