/*
 * Multi-line text dialog. OK and Cancel set DialogResult and are the form's Accept and Cancel
 * buttons. TxtString reads the edited text, and TxtBox exposes the box itself.
 */
using System;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
	/// <summary>
	/// 文字编辑窗: the larger editor F10 opens over an InputTextBox; OK returns TxtString.
	/// </summary>
	public class InputTextEdt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtBox;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public InputTextEdt()
		{
			InitializeComponent();
		}

		public TextBox TxtBox
		{
			get {return txtBox;}
		}

		public string TxtString
		{
			get {return txtBox.Text;}
		}

		private void InitializeComponent()
		{
			this.txtBox = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtBox
			// 
			this.txtBox.Location = new System.Drawing.Point(8, 8);
			this.txtBox.Multiline = true;
			this.txtBox.Name = "txtBox";
			this.txtBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtBox.Size = new System.Drawing.Size(384, 216);
			this.txtBox.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(232, 232);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "确定";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(316, 232);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			// 
			// InputTextEdt
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 264);
			this.Controls.Add(this.txtBox);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputTextEdt";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "InputTextEdt";
			this.ResumeLayout(false);
		}
	}
}
