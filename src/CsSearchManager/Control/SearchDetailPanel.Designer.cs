using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CsSearchManager.Form;
using CsSearchManager.Common;

namespace CsSearchManager.Control
{
	partial class SearchDetailPanel
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region コンポーネント デザイナで生成されたコード
		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.Button_Delete = new System.Windows.Forms.Button();
			this.TextBox_Value = new System.Windows.Forms.TextBox();
			this.DateTime_Value = new System.Windows.Forms.DateTimePicker();
			this.ComboBox_Condition = new System.Windows.Forms.ComboBox();
			this.ComboBox_Property = new System.Windows.Forms.ComboBox();
			this.ComboBox_AndOr = new System.Windows.Forms.ComboBox();
			this.Button_Add = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Button_Delete
			// 
			this.Button_Delete.Image = global::CsSearchManager.Properties.Resources.delete16;
			this.Button_Delete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Button_Delete.Location = new System.Drawing.Point(503, 0);
			this.Button_Delete.Name = "Button_Delete";
			this.Button_Delete.Size = new System.Drawing.Size(24, 24);
			this.Button_Delete.TabIndex = 7;
			this.Button_Delete.UseVisualStyleBackColor = true;
			this.Button_Delete.Click += new System.EventHandler(this.Button_Delete_Click);
			// 
			// TextBox_Value
			// 
			this.TextBox_Value.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.TextBox_Value.Location = new System.Drawing.Point(340, 3);
			this.TextBox_Value.Name = "TextBox_Value";
			this.TextBox_Value.Size = new System.Drawing.Size(158, 19);
			this.TextBox_Value.TabIndex = 5;
			this.TextBox_Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_Value_KeyPress);
			// 
			// DateTime_Value
			// 
			this.DateTime_Value.CustomFormat = "yyyy/MM/dd HH:mm:ss";
			this.DateTime_Value.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.DateTime_Value.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DateTime_Value.Location = new System.Drawing.Point(340, 3);
			this.DateTime_Value.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.DateTime_Value.Name = "DateTime_Value";
			this.DateTime_Value.Size = new System.Drawing.Size(162, 19);
			this.DateTime_Value.TabIndex = 6;
			// 
			// ComboBox_Condition
			// 
			this.ComboBox_Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox_Condition.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ComboBox_Condition.FormattingEnabled = true;
			this.ComboBox_Condition.Location = new System.Drawing.Point(222, 2);
			this.ComboBox_Condition.Name = "ComboBox_Condition";
			this.ComboBox_Condition.Size = new System.Drawing.Size(116, 20);
			this.ComboBox_Condition.TabIndex = 4;
			this.ComboBox_Condition.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Condition_SelectedIndexChanged);
			// 
			// ComboBox_Property
			// 
			this.ComboBox_Property.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox_Property.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ComboBox_Property.FormattingEnabled = true;
			this.ComboBox_Property.Location = new System.Drawing.Point(81, 2);
			this.ComboBox_Property.Name = "ComboBox_Property";
			this.ComboBox_Property.Size = new System.Drawing.Size(139, 20);
			this.ComboBox_Property.TabIndex = 3;
			this.ComboBox_Property.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Property_SelectedIndexChanged);
			// 
			// ComboBox_AndOr
			// 
			this.ComboBox_AndOr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox_AndOr.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ComboBox_AndOr.FormattingEnabled = true;
			this.ComboBox_AndOr.Items.AddRange(new object[] {
            "AND",
            "OR"});
			this.ComboBox_AndOr.Location = new System.Drawing.Point(28, 2);
			this.ComboBox_AndOr.Name = "ComboBox_AndOr";
			this.ComboBox_AndOr.Size = new System.Drawing.Size(51, 20);
			this.ComboBox_AndOr.TabIndex = 2;
			// 
			// Button_Add
			// 
			this.Button_Add.Image = global::CsSearchManager.Properties.Resources.add16;
			this.Button_Add.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Button_Add.Location = new System.Drawing.Point(1, 0);
			this.Button_Add.Name = "Button_Add";
			this.Button_Add.Size = new System.Drawing.Size(24, 24);
			this.Button_Add.TabIndex = 1;
			this.Button_Add.UseVisualStyleBackColor = true;
			this.Button_Add.Click += new System.EventHandler(this.Button_Add_Click);
			// 
			// SearchDetailPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Button_Add);
			this.Controls.Add(this.Button_Delete);
			this.Controls.Add(this.TextBox_Value);
			this.Controls.Add(this.DateTime_Value);
			this.Controls.Add(this.ComboBox_Condition);
			this.Controls.Add(this.ComboBox_Property);
			this.Controls.Add(this.ComboBox_AndOr);
			this.DoubleBuffered = true;
			this.Name = "SearchDetailPanel";
			this.Size = new System.Drawing.Size(530, 25);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.Button Button_Add;
		public System.Windows.Forms.ComboBox ComboBox_AndOr;
		public System.Windows.Forms.ComboBox ComboBox_Condition;
		public System.Windows.Forms.ComboBox ComboBox_Property;
		public System.Windows.Forms.TextBox TextBox_Value;
		public System.Windows.Forms.DateTimePicker DateTime_Value;
		private System.Windows.Forms.Button Button_Delete;
		#endregion
	}
}
