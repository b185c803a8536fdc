namespace SearchManager.Form {
    partial class UserSettingForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettingForm));
            this.Setting_TabControl = new System.Windows.Forms.TabControl();
            this.TabPage_General = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.Browse_Button2 = new System.Windows.Forms.Button();
            this.TextBox_Property2 = new System.Windows.Forms.TextBox();
            this.Checkbox_AddCondition = new System.Windows.Forms.CheckBox();
            this.Browse_Button1 = new System.Windows.Forms.Button();
            this.TextBox_Property1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Checkbox_DefaultCondition = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.NumericLimitDisplay = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.NumericLimitThumb = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.NumericTimeout = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxManageOpenMode = new System.Windows.Forms.GroupBox();
            this.RadioButton_Edit = new System.Windows.Forms.RadioButton();
            this.RadioButton_View = new System.Windows.Forms.RadioButton();
            this.RadioButton_DirectEdit = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RadioButton_MediumIcon = new System.Windows.Forms.RadioButton();
            this.RadioButton_LargeIcon = new System.Windows.Forms.RadioButton();
            this.RadioButton_ExtraLargeIcon = new System.Windows.Forms.RadioButton();
            this.TabPage_DialogBox = new System.Windows.Forms.TabPage();
            this.CheckBox_Hide_RelationList = new System.Windows.Forms.CheckBox();
            this.CheckBox_Hide_CancelCheckout = new System.Windows.Forms.CheckBox();
            this.CheckBox_Hide_Checkin = new System.Windows.Forms.CheckBox();
            this.CheckBox_Hide_Checkout = new System.Windows.Forms.CheckBox();
            this.CheckBox_Hide_Download = new System.Windows.Forms.CheckBox();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.OK_Button = new System.Windows.Forms.Button();
            this.Help_Button = new System.Windows.Forms.Button();
            this.Setting_TabControl.SuspendLayout();
            this.TabPage_General.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericLimitDisplay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericLimitThumb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericTimeout)).BeginInit();
            this.groupBoxManageOpenMode.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.TabPage_DialogBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Setting_TabControl
            // 
            this.Setting_TabControl.Controls.Add(this.TabPage_General);
            this.Setting_TabControl.Controls.Add(this.TabPage_DialogBox);
            resources.ApplyResources(this.Setting_TabControl, "Setting_TabControl");
            this.Setting_TabControl.Name = "Setting_TabControl";
            this.Setting_TabControl.SelectedIndex = 0;
            // 
            // TabPage_General
            // 
            this.TabPage_General.Controls.Add(this.groupBox4);
            this.TabPage_General.Controls.Add(this.groupBox3);
            this.TabPage_General.Controls.Add(this.groupBoxManageOpenMode);
            this.TabPage_General.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.TabPage_General, "TabPage_General");
            this.TabPage_General.Name = "TabPage_General";
            this.TabPage_General.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.Browse_Button2);
            this.groupBox4.Controls.Add(this.TextBox_Property2);
            this.groupBox4.Controls.Add(this.Checkbox_AddCondition);
            this.groupBox4.Controls.Add(this.Browse_Button1);
            this.groupBox4.Controls.Add(this.TextBox_Property1);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.Checkbox_DefaultCondition);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // Browse_Button2
            // 
            resources.ApplyResources(this.Browse_Button2, "Browse_Button2");
            this.Browse_Button2.Name = "Browse_Button2";
            this.Browse_Button2.UseVisualStyleBackColor = true;
            this.Browse_Button2.Click += new System.EventHandler(this.Browse_Button_Click);
            // 
            // TextBox_Property2
            // 
            resources.ApplyResources(this.TextBox_Property2, "TextBox_Property2");
            this.TextBox_Property2.Name = "TextBox_Property2";
            this.TextBox_Property2.ReadOnly = true;
            // 
            // Checkbox_AddCondition
            // 
            resources.ApplyResources(this.Checkbox_AddCondition, "Checkbox_AddCondition");
            this.Checkbox_AddCondition.Checked = true;
            this.Checkbox_AddCondition.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Checkbox_AddCondition.Name = "Checkbox_AddCondition";
            this.Checkbox_AddCondition.UseVisualStyleBackColor = true;
            this.Checkbox_AddCondition.CheckedChanged += new System.EventHandler(this.Checkbox_Condition_CheckedChanged);
            // 
            // Browse_Button1
            // 
            resources.ApplyResources(this.Browse_Button1, "Browse_Button1");
            this.Browse_Button1.Name = "Browse_Button1";
            this.Browse_Button1.UseVisualStyleBackColor = true;
            this.Browse_Button1.Click += new System.EventHandler(this.Browse_Button_Click);
            // 
            // TextBox_Property1
            // 
            resources.ApplyResources(this.TextBox_Property1, "TextBox_Property1");
            this.TextBox_Property1.Name = "TextBox_Property1";
            this.TextBox_Property1.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Checkbox_DefaultCondition
            // 
            this.Checkbox_DefaultCondition.Checked = true;
            this.Checkbox_DefaultCondition.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.Checkbox_DefaultCondition, "Checkbox_DefaultCondition");
            this.Checkbox_DefaultCondition.Name = "Checkbox_DefaultCondition";
            this.Checkbox_DefaultCondition.UseVisualStyleBackColor = true;
            this.Checkbox_DefaultCondition.CheckedChanged += new System.EventHandler(this.Checkbox_Condition_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.NumericLimitDisplay);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.NumericLimitThumb);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.NumericTimeout);
            this.groupBox3.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // NumericLimitDisplay
            // 
            resources.ApplyResources(this.NumericLimitDisplay, "NumericLimitDisplay");
            this.NumericLimitDisplay.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.NumericLimitDisplay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericLimitDisplay.Name = "NumericLimitDisplay";
            this.NumericLimitDisplay.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // NumericLimitThumb
            // 
            resources.ApplyResources(this.NumericLimitThumb, "NumericLimitThumb");
            this.NumericLimitThumb.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.NumericLimitThumb.Name = "NumericLimitThumb";
            this.NumericLimitThumb.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // NumericTimeout
            // 
            resources.ApplyResources(this.NumericTimeout, "NumericTimeout");
            this.NumericTimeout.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.NumericTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericTimeout.Name = "NumericTimeout";
            this.NumericTimeout.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBoxManageOpenMode
            // 
            this.groupBoxManageOpenMode.Controls.Add(this.RadioButton_Edit);
            this.groupBoxManageOpenMode.Controls.Add(this.RadioButton_View);
            this.groupBoxManageOpenMode.Controls.Add(this.RadioButton_DirectEdit);
            resources.ApplyResources(this.groupBoxManageOpenMode, "groupBoxManageOpenMode");
            this.groupBoxManageOpenMode.Name = "groupBoxManageOpenMode";
            this.groupBoxManageOpenMode.TabStop = false;
            // 
            // RadioButton_Edit
            // 
            resources.ApplyResources(this.RadioButton_Edit, "RadioButton_Edit");
            this.RadioButton_Edit.Name = "RadioButton_Edit";
            this.RadioButton_Edit.TabStop = true;
            this.RadioButton_Edit.UseVisualStyleBackColor = true;
            // 
            // RadioButton_View
            // 
            resources.ApplyResources(this.RadioButton_View, "RadioButton_View");
            this.RadioButton_View.Name = "RadioButton_View";
            this.RadioButton_View.TabStop = true;
            this.RadioButton_View.UseVisualStyleBackColor = true;
            // 
            // RadioButton_DirectEdit
            // 
            resources.ApplyResources(this.RadioButton_DirectEdit, "RadioButton_DirectEdit");
            this.RadioButton_DirectEdit.Name = "RadioButton_DirectEdit";
            this.RadioButton_DirectEdit.TabStop = true;
            this.RadioButton_DirectEdit.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RadioButton_MediumIcon);
            this.groupBox1.Controls.Add(this.RadioButton_LargeIcon);
            this.groupBox1.Controls.Add(this.RadioButton_ExtraLargeIcon);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // RadioButton_MediumIcon
            // 
            resources.ApplyResources(this.RadioButton_MediumIcon, "RadioButton_MediumIcon");
            this.RadioButton_MediumIcon.Name = "RadioButton_MediumIcon";
            this.RadioButton_MediumIcon.TabStop = true;
            this.RadioButton_MediumIcon.UseVisualStyleBackColor = true;
            // 
            // RadioButton_LargeIcon
            // 
            resources.ApplyResources(this.RadioButton_LargeIcon, "RadioButton_LargeIcon");
            this.RadioButton_LargeIcon.Name = "RadioButton_LargeIcon";
            this.RadioButton_LargeIcon.TabStop = true;
            this.RadioButton_LargeIcon.UseVisualStyleBackColor = true;
            // 
            // RadioButton_ExtraLargeIcon
            // 
            resources.ApplyResources(this.RadioButton_ExtraLargeIcon, "RadioButton_ExtraLargeIcon");
            this.RadioButton_ExtraLargeIcon.Name = "RadioButton_ExtraLargeIcon";
            this.RadioButton_ExtraLargeIcon.TabStop = true;
            this.RadioButton_ExtraLargeIcon.UseVisualStyleBackColor = true;
            // 
            // TabPage_DialogBox
            // 
            this.TabPage_DialogBox.Controls.Add(this.CheckBox_Hide_RelationList);
            this.TabPage_DialogBox.Controls.Add(this.CheckBox_Hide_CancelCheckout);
            this.TabPage_DialogBox.Controls.Add(this.CheckBox_Hide_Checkin);
            this.TabPage_DialogBox.Controls.Add(this.CheckBox_Hide_Checkout);
            this.TabPage_DialogBox.Controls.Add(this.CheckBox_Hide_Download);
            resources.ApplyResources(this.TabPage_DialogBox, "TabPage_DialogBox");
            this.TabPage_DialogBox.Name = "TabPage_DialogBox";
            this.TabPage_DialogBox.UseVisualStyleBackColor = true;
            // 
            // CheckBox_Hide_RelationList
            // 
            resources.ApplyResources(this.CheckBox_Hide_RelationList, "CheckBox_Hide_RelationList");
            this.CheckBox_Hide_RelationList.Name = "CheckBox_Hide_RelationList";
            this.CheckBox_Hide_RelationList.UseVisualStyleBackColor = true;
            // 
            // CheckBox_Hide_CancelCheckout
            // 
            resources.ApplyResources(this.CheckBox_Hide_CancelCheckout, "CheckBox_Hide_CancelCheckout");
            this.CheckBox_Hide_CancelCheckout.Name = "CheckBox_Hide_CancelCheckout";
            this.CheckBox_Hide_CancelCheckout.UseVisualStyleBackColor = true;
            // 
            // CheckBox_Hide_Checkin
            // 
            resources.ApplyResources(this.CheckBox_Hide_Checkin, "CheckBox_Hide_Checkin");
            this.CheckBox_Hide_Checkin.Name = "CheckBox_Hide_Checkin";
            this.CheckBox_Hide_Checkin.UseVisualStyleBackColor = true;
            // 
            // CheckBox_Hide_Checkout
            // 
            resources.ApplyResources(this.CheckBox_Hide_Checkout, "CheckBox_Hide_Checkout");
            this.CheckBox_Hide_Checkout.Name = "CheckBox_Hide_Checkout";
            this.CheckBox_Hide_Checkout.UseVisualStyleBackColor = true;
            // 
            // CheckBox_Hide_Download
            // 
            resources.ApplyResources(this.CheckBox_Hide_Download, "CheckBox_Hide_Download");
            this.CheckBox_Hide_Download.Name = "CheckBox_Hide_Download";
            this.CheckBox_Hide_Download.UseVisualStyleBackColor = true;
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
            this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Help_Button
            // 
            resources.ApplyResources(this.Help_Button, "Help_Button");
            this.Help_Button.Name = "Help_Button";
            this.Help_Button.UseVisualStyleBackColor = true;
            this.Help_Button.Click += new System.EventHandler(this.Help_Button_Click);
            // 
            // UserSettingForm
            // 
            this.AcceptButton = this.OK_Button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Help_Button);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Setting_TabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.UserSettingForm_Load);
            this.Setting_TabControl.ResumeLayout(false);
            this.TabPage_General.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericLimitDisplay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericLimitThumb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericTimeout)).EndInit();
            this.groupBoxManageOpenMode.ResumeLayout(false);
            this.groupBoxManageOpenMode.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.TabPage_DialogBox.ResumeLayout(false);
            this.TabPage_DialogBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl Setting_TabControl;
        private System.Windows.Forms.TabPage TabPage_DialogBox;
        private System.Windows.Forms.Button Cancel_Button;
        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.CheckBox CheckBox_Hide_RelationList;
        private System.Windows.Forms.CheckBox CheckBox_Hide_CancelCheckout;
        private System.Windows.Forms.CheckBox CheckBox_Hide_Checkin;
        private System.Windows.Forms.CheckBox CheckBox_Hide_Checkout;
        private System.Windows.Forms.CheckBox CheckBox_Hide_Download;
        private System.Windows.Forms.TabPage TabPage_General;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RadioButton_MediumIcon;
        private System.Windows.Forms.RadioButton RadioButton_LargeIcon;
        private System.Windows.Forms.RadioButton RadioButton_ExtraLargeIcon;
        private System.Windows.Forms.GroupBox groupBoxManageOpenMode;
        private System.Windows.Forms.RadioButton RadioButton_Edit;
        private System.Windows.Forms.RadioButton RadioButton_View;
        private System.Windows.Forms.RadioButton RadioButton_DirectEdit;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown NumericTimeout;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown NumericLimitDisplay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown NumericLimitThumb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button Help_Button;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox Checkbox_DefaultCondition;
        private System.Windows.Forms.Button Browse_Button1;
        private System.Windows.Forms.TextBox TextBox_Property1;
        private System.Windows.Forms.CheckBox Checkbox_AddCondition;
        private System.Windows.Forms.TextBox TextBox_Property2;
        private System.Windows.Forms.Button Browse_Button2;
    }
}
