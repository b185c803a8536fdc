namespace SearchManager.Form
{
    partial class AddManageFolderForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddManageFolderForm));
            this.SrcFolderPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.NetworkRefButton = new System.Windows.Forms.Button();
            this.LocalRefButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.WorkFolderPath = new System.Windows.Forms.TextBox();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.OK_Button = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.PairFolderName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // SrcFolderPath
            // 
            resources.ApplyResources(this.SrcFolderPath, "SrcFolderPath");
            this.SrcFolderPath.Name = "SrcFolderPath";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // NetworkRefButton
            // 
            resources.ApplyResources(this.NetworkRefButton, "NetworkRefButton");
            this.NetworkRefButton.Name = "NetworkRefButton";
            this.NetworkRefButton.UseVisualStyleBackColor = true;
            this.NetworkRefButton.Click += new System.EventHandler(this.NetworkRefButton_Click);
            // 
            // LocalRefButton
            // 
            resources.ApplyResources(this.LocalRefButton, "LocalRefButton");
            this.LocalRefButton.Name = "LocalRefButton";
            this.LocalRefButton.UseVisualStyleBackColor = true;
            this.LocalRefButton.Click += new System.EventHandler(this.LocalRefButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // WorkFolderPath
            // 
            resources.ApplyResources(this.WorkFolderPath, "WorkFolderPath");
            this.WorkFolderPath.Name = "WorkFolderPath";
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;
            this.OK_Button.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // PairFolderName
            // 
            resources.ApplyResources(this.PairFolderName, "PairFolderName");
            this.PairFolderName.Name = "PairFolderName";
            // 
            // AddManageFolderForm
            // 
            this.AcceptButton = this.OK_Button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.Controls.Add(this.PairFolderName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.LocalRefButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.WorkFolderPath);
            this.Controls.Add(this.NetworkRefButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SrcFolderPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddManageFolderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.AddManageFolderForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox SrcFolderPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button NetworkRefButton;
        private System.Windows.Forms.Button LocalRefButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox WorkFolderPath;
        private System.Windows.Forms.Button Cancel_Button;
        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox PairFolderName;
    }
}
