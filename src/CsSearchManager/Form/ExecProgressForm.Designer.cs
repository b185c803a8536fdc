namespace CsSearchManager.Form
{
	partial class ExecProgressForm
	{
		/// <summary>
		/// 必要なデザイナ変数
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップする
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッド
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecProgressForm));
			this.Status_ProgressBar = new System.Windows.Forms.ProgressBar();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.Status_Label = new System.Windows.Forms.Label();
			this.BGWorker_ExecProgress = new CsSearchManager.Control.BackgroundWorkerForward();
			this.SuspendLayout();
			// 
			// Status_ProgressBar
			// 
			resources.ApplyResources(this.Status_ProgressBar, "Status_ProgressBar");
			this.Status_ProgressBar.Name = "Status_ProgressBar";
			this.Status_ProgressBar.Step = 1;
			// 
			// Cancel_Button
			// 
			resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// Status_Label
			// 
			this.Status_Label.AutoEllipsis = true;
			resources.ApplyResources(this.Status_Label, "Status_Label");
			this.Status_Label.Name = "Status_Label";
			this.Status_Label.UseMnemonic = false;
			// 
			// BGWorker_ExecProgress
			// 
			this.BGWorker_ExecProgress.WorkerReportsProgress = true;
			this.BGWorker_ExecProgress.WorkerSupportsCancellation = true;
			this.BGWorker_ExecProgress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGWorker_ExecProgress_DoWork);
			this.BGWorker_ExecProgress.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGWorker_ExecProgress_RunWorkerCompleted);
			this.BGWorker_ExecProgress.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGWorker_ExecProgress_ProgressChanged);
			// 
			// ExecProgressForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Status_Label);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.Status_ProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExecProgressForm";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Shown += new System.EventHandler(this.ExecProgressForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExecProgressForm_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ProgressBar Status_ProgressBar;
		private System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.Label Status_Label;
		private CsSearchManager.Control.BackgroundWorkerForward BGWorker_ExecProgress;
	}
}
