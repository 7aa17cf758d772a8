/*
 * A base print dialog with a top strip holding a print button and an exit button. Both buttons
 * raise ButtonClick with Print or Exit, so a derived or hosting form supplies the action; Exit
 * then also closes the containing parent form, if any, and disposes this form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ObdaLin.Framework;
namespace ObdaLin.Controls
{
	public class BasePrnt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private ObdaLin.Controls.Labels labels1;
		private ObdaLin.Controls.Labels labels2;
		private ObdaLin.Controls.Button btExit;
		private ObdaLin.Controls.Button btPrint;

        public event FunButtonsEventHandler ButtonClick;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BasePrnt()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.labels2 = new ObdaLin.Controls.Labels();
			this.btExit = new ObdaLin.Controls.Button();
			this.btPrint = new ObdaLin.Controls.Button();
			this.labels1 = new ObdaLin.Controls.Labels();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labels2);
			this.panel1.Controls.Add(this.btExit);
			this.panel1.Controls.Add(this.btPrint);
			this.panel1.Controls.Add(this.labels1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(404, 32);
			this.panel1.TabIndex = 0;
			// 
			// labels2
			// 
			this.labels2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labels2.LableStyle = ObdaLin.Framework.tagFaceStyle.lbSimple;
			this.labels2.LableText = "";
			this.labels2.Location = new System.Drawing.Point(100, 0);
			this.labels2.Name = "labels2";
			this.labels2.Size = new System.Drawing.Size(304, 32);
			this.labels2.TabIndex = 3;
			// 
			// btExit
			// 
			this.btExit.BtnText = "离开";
			this.btExit.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btExit.Dock = System.Windows.Forms.DockStyle.Left;
			this.btExit.DropDownMenu = null;
			this.btExit.FlatStyle = ObdaLin.Framework.tagFlatStyle.flsFlat;
			this.btExit.Image = null;
			this.btExit.Location = new System.Drawing.Point(56, 0);
			this.btExit.Name = "btExit";
			this.btExit.Size = new System.Drawing.Size(44, 32);
			this.btExit.TabIndex = 2;
			this.btExit.ToolTipText = "";
			this.btExit.Click += new System.EventHandler(this.btExit_Click);
			// 
			// btPrint
			// 
			this.btPrint.BtnText = "列印";
			this.btPrint.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btPrint.Dock = System.Windows.Forms.DockStyle.Left;
			this.btPrint.DropDownMenu = null;
			this.btPrint.FlatStyle = ObdaLin.Framework.tagFlatStyle.flsFlat;
			this.btPrint.Image = null;
			this.btPrint.Location = new System.Drawing.Point(14, 0);
			this.btPrint.Name = "btPrint";
			this.btPrint.Size = new System.Drawing.Size(42, 32);
			this.btPrint.TabIndex = 1;
			this.btPrint.ToolTipText = "";
			this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
			// 
			// labels1
			// 
			this.labels1.Dock = System.Windows.Forms.DockStyle.Left;
			this.labels1.LableStyle = ObdaLin.Framework.tagFaceStyle.lbSimple;
			this.labels1.LableText = "";
			this.labels1.Location = new System.Drawing.Point(0, 0);
			this.labels1.Name = "labels1";
			this.labels1.Size = new System.Drawing.Size(14, 32);
			this.labels1.TabIndex = 0;
			// 
			// BasePrnt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(404, 321);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BasePrnt";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BasePrnt";
			this.Resize += new System.EventHandler(this.BasePrnt_Resize);
			this.Load += new System.EventHandler(this.BasePrnt_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//** 定义加载事件
		private void BasePrnt_Load(object sender, System.EventArgs e)
		{
			//**增加转换功能
			if (! DesignMode)
			{
				// Skipped in the designer, so control initialization through Client runs only at
				// run time.
				Client.InitFormControls(this);
			}
		}
		
		private void BasePrnt_Resize(object sender, System.EventArgs e)
		{
		}

        private void btPrint_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs efun = new FunButtonsEventArgs(FunButtonsEventType.Print);
            // Without subscribers the Print button does nothing.
            if (this.ButtonClick != null)
                this.ButtonClick(this, efun);
        }

        private void btExit_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs efun = new FunButtonsEventArgs(FunButtonsEventType.Exit);
            if (this.ButtonClick != null)
                this.ButtonClick(this, efun);
            // ParentForm is set only when this form is hosted inside another form's controls; the
            // Exit handlers run before that form is closed.
            if (this.ParentForm != null)
                this.ParentForm.Close();
            this.Dispose();
        }
	}
}
