/*
 * Lets the user build a condition string from a table of field descriptions. The constructor fills
 * the field list from each row's fld_desp and sets up five columns in lstSQL. btAdd appends a row
 * of connector, field name, description, operator and value, and btDel removes selected rows. The
 * caller shows the dialog, checks DialogResult, then calls GetSql. GetSql reads lstSQL's subitems
 * by position, so their layout and btAdd's order of SubItems.Add calls must stay in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ObdaLin.Controls
{
	public class frmFind : System.Windows.Forms.Form
	{
		string _mainSql;
		private System.Windows.Forms.ListBox lstFiled;
		private System.Windows.Forms.GroupBox grpBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox cbBox1;
		private System.Windows.Forms.ComboBox cbBox2;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.TextBox txValue;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ListView lstSQL;
		private System.Windows.Forms.Button btDel;
		private DataTable _fieldTD;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// fieldTD must have fld_desp and fld_name columns. Position i in lstFiled maps back to row
		/// i of fieldTD, so the table's rows must not be reordered after construction.
		/// </summary>
		public frmFind(DataTable fieldTD,string mainSql)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//Init 
			_fieldTD = fieldTD;
			_mainSql = mainSql;
			//Add field items
			foreach( DataRow fd in _fieldTD.Rows )
			{
				this.lstFiled.Items.Add(fd["fld_desp"].ToString());
			}
			//ListView init
			this.lstSQL.BeginUpdate();
			// The designer's columns are cleared and replaced so that column k shows subitem k as
			// GetSql reads it: 0 connector, 1 field name, 3 operator, 4 value. Column 2 only shows
			// the description.
			this.lstSQL.Items.Clear();
			this.lstSQL.Columns.Clear();
			this.lstSQL.View = System.Windows.Forms.View.Details; // Show tital
			this.lstSQL.Columns.Add(" ",40 , System.Windows.Forms.HorizontalAlignment.Left);
			this.lstSQL.Columns.Add("栏位", 80, System.Windows.Forms.HorizontalAlignment.Left);
			this.lstSQL.Columns.Add("说明",100, System.Windows.Forms.HorizontalAlignment.Left);
			this.lstSQL.Columns.Add("条件", 50, System.Windows.Forms.HorizontalAlignment.Left);
			this.lstSQL.Columns.Add("内容",200, System.Windows.Forms.HorizontalAlignment.Left);
			this.lstSQL.EndUpdate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstFiled = new System.Windows.Forms.ListBox();
			this.grpBox = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbBox1 = new System.Windows.Forms.ComboBox();
			this.cbBox2 = new System.Windows.Forms.ComboBox();
			this.btAdd = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.txValue = new System.Windows.Forms.TextBox();
			this.lstSQL = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.btDel = new System.Windows.Forms.Button();
			this.grpBox.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstFiled
			// 
			this.lstFiled.ItemHeight = 12;
			this.lstFiled.Location = new System.Drawing.Point(8, 8);
			this.lstFiled.Name = "lstFiled";
			this.lstFiled.Size = new System.Drawing.Size(176, 184);
			this.lstFiled.TabIndex = 0;
			// 
			// grpBox
			// 
			this.grpBox.Controls.Add(this.cbBox1);
			this.grpBox.Location = new System.Drawing.Point(200, 76);
			this.grpBox.Name = "grpBox";
			this.grpBox.Size = new System.Drawing.Size(148, 62);
			this.grpBox.TabIndex = 1;
			this.grpBox.TabStop = false;
			this.grpBox.Text = "条件";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbBox2);
			this.groupBox2.Location = new System.Drawing.Point(200, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(148, 58);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			// 
			// cbBox1
			// 
			this.cbBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBox1.Items.AddRange(new object[] {
														"(=)等于",
														"(!=)不等于",
														"(in)包含",
														"(>=)大于等于",
														"(<=)小于等于"});
			this.cbBox1.Location = new System.Drawing.Point(8, 25);
			this.cbBox1.Name = "cbBox1";
			this.cbBox1.Size = new System.Drawing.Size(126, 20);
			this.cbBox1.TabIndex = 0;
			this.cbBox1.Text = "(in)包含";
			// 
			// cbBox2
			// 
			this.cbBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBox2.Items.AddRange(new object[] {
														"OR",
														"AND"});
			this.cbBox2.Location = new System.Drawing.Point(12, 24);
			this.cbBox2.Name = "cbBox2";
			this.cbBox2.Size = new System.Drawing.Size(121, 20);
			this.cbBox2.TabIndex = 0;
			this.cbBox2.Text = "OR";
			// 
			// btAdd
			// 
			this.btAdd.Location = new System.Drawing.Point(438, 166);
			this.btAdd.Name = "btAdd";
			this.btAdd.TabIndex = 5;
			this.btAdd.Text = "加入";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(442, 12);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 6;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(442, 44);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 6;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// txValue
			// 
			this.txValue.Location = new System.Drawing.Point(196, 166);
			this.txValue.Name = "txValue";
			this.txValue.Size = new System.Drawing.Size(230, 21);
			this.txValue.TabIndex = 7;
			this.txValue.Text = "";
			// 
			// lstSQL
			// 
			this.lstSQL.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1,
																					 this.columnHeader2,
																					 this.columnHeader3,
																					 this.columnHeader4});
			this.lstSQL.FullRowSelect = true;
			this.lstSQL.Location = new System.Drawing.Point(10, 202);
			this.lstSQL.Name = "lstSQL";
			this.lstSQL.Size = new System.Drawing.Size(506, 126);
			this.lstSQL.TabIndex = 8;
			this.lstSQL.View = System.Windows.Forms.View.Details;
			// 
			// btDel
			// 
			this.btDel.Location = new System.Drawing.Point(438, 136);
			this.btDel.Name = "btDel";
			this.btDel.TabIndex = 5;
			this.btDel.Text = "移除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// frmFind
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(524, 335);
			this.ControlBox = false;
			this.Controls.Add(this.lstSQL);
			this.Controls.Add(this.txValue);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.grpBox);
			this.Controls.Add(this.lstFiled);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btDel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmFind";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Query";
			this.grpBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			// Hide leaves the form and its lstSQL alive, so GetSql can still be called after the
			// dialog returns.
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			int rowIndex = lstFiled.SelectedIndex;
			string Value = this.txValue.Text.Trim();
			// Nothing is added unless a field is selected and the trimmed value is non-empty.
			// cbBox2's connector is stored even for the first row, where GetSql ignores it.
			if ( Value.Length>0 && rowIndex > -1 )
			{
				string fld = this._fieldTD.Rows[rowIndex]["fld_name"].ToString();
				string Comparison = this.cbBox1.Text.Trim();
				// Comparison items have the form "(op)label", and this keeps the text between the
				// parentheses. For "(>=)..." IndexOf(")") is 3, so Substring(1,2) gives ">=". Both
				// boxes are lists, so only their own items reach the SQL.
				Comparison = Comparison.Substring(1,Comparison.IndexOf(")")-1);
				ListViewItem lst = new ListViewItem(this.cbBox2.Text.Trim());
				lst.SubItems.Add(fld);
				lst.SubItems.Add(lstFiled.Text);
				lst.SubItems.Add(Comparison);
				lst.SubItems.Add(Value);
				lstSQL.Items.Add(lst);
				// Clears only the value, so the next condition starts empty while the field and
				// operator choices stay.
				this.txValue.Text="";
			}
		}

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if (lstSQL.Items.Count>0)
			{
				// Removes the selected rows. With none selected, nothing changes.
				foreach (ListViewItem local in lstSQL.SelectedItems)
				{
					lstSQL.Items.Remove(local);
				}
			}
		}

		public string GetSql()
		{
			// With no rows in lstSQL, the result is the empty string.
			string rtnSql="";
			string cond,fld,cmp,val,s;
			foreach(ListViewItem lst in lstSQL.Items)
			{
				cond = lst.SubItems[0].Text ;
				fld  = lst.SubItems[1].Text;
				cmp  = lst.SubItems[3].Text;
				// Single quotes are doubled so the value stays inside its quoted literal, e.g.
				// O'Brien becomes O''Brien.
				val  = lst.SubItems[4].Text.Replace("'", "''");
				s = fld + " " + cmp +" '" + val + "'";
				// The in operator becomes a substring match: field name with value ab gives name
				// like '%ab%'.
				if (cmp=="in")
				{
					s = fld + " like '%" + val + "%'";
				}
				// The first row's connector is dropped, and each later row is wrapped in
				// parentheses after its own connector. Rows (OR, name, in, ab) and (AND, age, >=,
				// 3) give name like '%ab%' AND (age >= '3').
				if (rtnSql.Length>0)
				{
					rtnSql = rtnSql +  " " + cond +" (" + s +")" ;
				}
				else
				{
					rtnSql = s;
				}
			}
			return rtnSql;
		}
	}
}
