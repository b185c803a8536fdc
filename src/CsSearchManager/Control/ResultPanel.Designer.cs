namespace CsSearchManager.Control
{
    partial class ResultPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultPanel));
            this.Panel_Result = new System.Windows.Forms.Panel();
            this.ListView_CmdResult = new DoubleBufferListView();
            this.ColumnHeader_Status = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_FileName = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_SrcFolder = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_WorkFolder = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_Remark = new System.Windows.Forms.ColumnHeader();
            this.ResultImageList = new System.Windows.Forms.ImageList(this.components);
            this.ResultToolBar = new TransparentToolStrip();
            this.ToolButton_ResultSuccess = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolButton_ResultInfomation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolButton_ResultWarning = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolButton_ResultError = new System.Windows.Forms.ToolStripButton();
            this.Panel_Result.SuspendLayout();
            this.ResultToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Result
            // 
            this.Panel_Result.Controls.Add(this.ListView_CmdResult);
            resources.ApplyResources(this.Panel_Result, "Panel_Result");
            this.Panel_Result.Name = "Panel_Result";
            // 
            // ListView_CmdResult
            // 
            this.ListView_CmdResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader_Status,
            this.ColumnHeader_FileName,
            this.ColumnHeader_SrcFolder,
            this.ColumnHeader_WorkFolder,
            this.ColumnHeader_Remark});
            resources.ApplyResources(this.ListView_CmdResult, "ListView_CmdResult");
            this.ListView_CmdResult.FullRowSelect = true;
            this.ListView_CmdResult.GridLines = true;
            this.ListView_CmdResult.HideSelection = false;
            this.ListView_CmdResult.Name = "ListView_CmdResult";
            this.ListView_CmdResult.SmallImageList = this.ResultImageList;
            this.ListView_CmdResult.UseCompatibleStateImageBehavior = false;
            this.ListView_CmdResult.View = System.Windows.Forms.View.Details;
            this.ListView_CmdResult.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_CmdResult_ColumnClick);
            // 
            // ColumnHeader_Status
            // 
            resources.ApplyResources(this.ColumnHeader_Status, "ColumnHeader_Status");
            // 
            // ColumnHeader_FileName
            // 
            resources.ApplyResources(this.ColumnHeader_FileName, "ColumnHeader_FileName");
            // 
            // ColumnHeader_SrcFolder
            // 
            resources.ApplyResources(this.ColumnHeader_SrcFolder, "ColumnHeader_SrcFolder");
            // 
            // ColumnHeader_WorkFolder
            // 
            resources.ApplyResources(this.ColumnHeader_WorkFolder, "ColumnHeader_WorkFolder");
            // 
            // ColumnHeader_Remark
            // 
            resources.ApplyResources(this.ColumnHeader_Remark, "ColumnHeader_Remark");
            // 
            // ResultImageList
            // 
            this.ResultImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ResultImageList.ImageStream")));
            this.ResultImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ResultImageList.Images.SetKeyName(0, "error");
            this.ResultImageList.Images.SetKeyName(1, "warning");
            this.ResultImageList.Images.SetKeyName(2, "success");
            this.ResultImageList.Images.SetKeyName(3, "infomation");
            // 
            // ResultToolBar
            // 
            this.ResultToolBar.BackColor = System.Drawing.Color.Transparent;
            this.ResultToolBar.CanOverflow = false;
            this.ResultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ResultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolButton_ResultSuccess,
            this.toolStripSeparator11,
            this.ToolButton_ResultInfomation,
            this.toolStripSeparator12,
            this.ToolButton_ResultWarning,
            this.toolStripSeparator13,
            this.ToolButton_ResultError});
            resources.ApplyResources(this.ResultToolBar, "ResultToolBar");
            this.ResultToolBar.Name = "ResultToolBar";
            this.ResultToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // ToolButton_ResultSuccess
            // 
            resources.ApplyResources(this.ToolButton_ResultSuccess, "ToolButton_ResultSuccess");
            this.ToolButton_ResultSuccess.Checked = true;
            this.ToolButton_ResultSuccess.CheckOnClick = true;
            this.ToolButton_ResultSuccess.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultSuccess.Image = global::CsSearchManager.Properties.Resources.success16;
            this.ToolButton_ResultSuccess.Name = "ToolButton_ResultSuccess";
            this.ToolButton_ResultSuccess.CheckedChanged += new System.EventHandler(this.ToolButton_ResultSuccess_CheckedChanged);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // ToolButton_ResultInfomation
            // 
            resources.ApplyResources(this.ToolButton_ResultInfomation, "ToolButton_ResultInfomation");
            this.ToolButton_ResultInfomation.Checked = true;
            this.ToolButton_ResultInfomation.CheckOnClick = true;
            this.ToolButton_ResultInfomation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultInfomation.Image = global::CsSearchManager.Properties.Resources.infomation16;
            this.ToolButton_ResultInfomation.Name = "ToolButton_ResultInfomation";
            this.ToolButton_ResultInfomation.CheckedChanged += new System.EventHandler(this.ToolButton_ResultInfomation_CheckedChanged);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // ToolButton_ResultWarning
            // 
            resources.ApplyResources(this.ToolButton_ResultWarning, "ToolButton_ResultWarning");
            this.ToolButton_ResultWarning.Checked = true;
            this.ToolButton_ResultWarning.CheckOnClick = true;
            this.ToolButton_ResultWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultWarning.Image = global::CsSearchManager.Properties.Resources.warning16;
            this.ToolButton_ResultWarning.Name = "ToolButton_ResultWarning";
            this.ToolButton_ResultWarning.CheckedChanged += new System.EventHandler(this.ToolButton_ResultWarning_CheckedChanged);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // ToolButton_ResultError
            // 
            resources.ApplyResources(this.ToolButton_ResultError, "ToolButton_ResultError");
            this.ToolButton_ResultError.Checked = true;
            this.ToolButton_ResultError.CheckOnClick = true;
            this.ToolButton_ResultError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultError.Image = global::CsSearchManager.Properties.Resources.error16;
            this.ToolButton_ResultError.Name = "ToolButton_ResultError";
            this.ToolButton_ResultError.CheckedChanged += new System.EventHandler(this.ToolButton_ResultError_CheckedChanged);
            // 
            // ResultPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Panel_Result);
            this.Controls.Add(this.ResultToolBar);
            this.DoubleBuffered = true;
            this.Name = "ResultPanel";
            this.Panel_Result.ResumeLayout(false);
            this.ResultToolBar.ResumeLayout(false);
            this.ResultToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel Panel_Result;
        private System.Windows.Forms.ListView ListView_CmdResult;
        private System.Windows.Forms.ColumnHeader ColumnHeader_Status;
        private System.Windows.Forms.ColumnHeader ColumnHeader_FileName;
        private System.Windows.Forms.ColumnHeader ColumnHeader_SrcFolder;
        private System.Windows.Forms.ColumnHeader ColumnHeader_WorkFolder;
        private System.Windows.Forms.ColumnHeader ColumnHeader_Remark;
        private TransparentToolStrip ResultToolBar;
        private System.Windows.Forms.ToolStripButton ToolButton_ResultSuccess;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton ToolButton_ResultInfomation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton ToolButton_ResultWarning;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton ToolButton_ResultError;
        private System.Windows.Forms.ImageList ResultImageList;
    }
}
