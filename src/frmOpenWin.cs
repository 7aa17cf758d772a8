/*
 * Shows the rows of an ExchTable in a read-only grid as a picker and returns the row the user
 * chose. OpenWin must be called first to set column styles, form width and data. Clicking a cell
 * or moving the current cell copies that row's first column into the text box and records the row
 * in PostCurRow. Double-click or the OK button sets DialogResult.OK and hides the form. SelectData
 * then builds a new ExchTable holding a copy of the chosen row, or no rows if none was picked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ObdaLin.Framework;

namespace ObdaLin.Controls
{
	public class frmOpenWin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox txInputBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Row last picked in the grid, where -1 means no pick yet. While it is -1, SelectData
		/// returns an empty table and double-click does nothing.
		/// </summary>
		private int PostCurRow=-1;
		private InputDataGrid DataView;
		private DataContainer cntView;
		private System.ComponentModel.Container components = null;

		public frmOpenWin()
		{
			InitializeComponent();

			this.SuspendLayout();
			// The container and grid are built here rather than in InitializeComponent. The grid
			// is docked to fill the container, which is docked to fill the form.
			this.cntView = new DataContainer();
			this.DataView = new InputDataGrid();
			this.cntView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataView)).BeginInit();
			// 
			// cntView
			// 
			this.cntView.ContainerType = tagContainerType.DataGridView;
			this.cntView.Controls.Add(this.DataView);
			this.cntView.DataEditMode = tagEditMode.EditMode;
			this.cntView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntView.Location = new System.Drawing.Point(0, 20);
			this.cntView.Name = "cntView";
			this.cntView.SelectBoxIndex = -1;
			this.cntView.Size = new System.Drawing.Size(468, 331);
			this.cntView.TabIndex = 3;
			// 
			// DataView
			// 
			this.DataView.CaptionVisible = true;
			this.DataView.DataMember = "";
			this.DataView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataView.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DataView.Location = new System.Drawing.Point(0, 0);
			this.DataView.Name = "DataView";
			this.DataView.ReadOnly = true;
			this.DataView.Size = new System.Drawing.Size(468, 331);
			this.DataView.TabIndex = 0;
			this.Controls.Add(this.cntView);
			this.cntView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DataView)).EndInit();
			this.ResumeLayout(false);
			//Evnet
			this.DataView.MouseUp +=new MouseEventHandler(DataView_MouseUp);
			this.DataView.DoubleClick +=new EventHandler(DataView_DoubleClick);
			this.DataView.CurrentCellChanged +=new EventHandler(DataView_CurrentCellChanged);
			this.btnOK.Click +=new EventHandler(btnOK_Click);
			this.btnCancel.Click +=new EventHandler(btnCancel_Click);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmOpenWin));
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txInputBox = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(468, 20);
			this.panel2.TabIndex = 2;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txInputBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(404, 20);
			this.panel1.TabIndex = 7;
			// 
			// txInputBox
			// 
			this.txInputBox.AutoSize = false;
			this.txInputBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txInputBox.Location = new System.Drawing.Point(0, 0);
			this.txInputBox.Name = "txInputBox";
			this.txInputBox.Size = new System.Drawing.Size(404, 20);
			this.txInputBox.TabIndex = 0;
			this.txInputBox.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
			this.btnOK.Location = new System.Drawing.Point(404, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(32, 20);
			this.btnOK.TabIndex = 6;
			// 
			// btnCancel
			// 
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.Location = new System.Drawing.Point(436, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(32, 20);
			this.btnCancel.TabIndex = 3;
			// 
			// frmOpenWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(468, 351);
			this.Controls.Add(this.panel2);
			this.Name = "frmOpenWin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Open Win interface
		/// <summary>
		/// An empty TitleList[0] hides every caption. Otherwise TitleList, ColumnList and SizeList
		/// are each read at every index below SizeList.Length, so the first two must be at least as
		/// long as SizeList. Sizes must be integer strings, since Convert.ToInt32 throws on
		/// anything else.
		/// </summary>
		public void OpenWin(string[] TitleList,string[] ColumnList,string[] SizeList,ObdaLin.Framework.ExchTable exTable,System.Drawing.Point point)
		{
			cntView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.TransparencyKey  = Color.Blue;
			int AllSize = 0;
			bool ShowTital=true;
			if (TitleList[0].Length==0) ShowTital=false;
			int I = SizeList.Length;
			ObdaLin.Framework.FieldStyle[] fdStyle = new FieldStyle[I];
			for(int i=0;i<I;i++)
			{
				string DatafieldName=ColumnList[i];
				// Column text may be a select expression. For a.name AS nm, the part after the
				// last space gives nm. For a.name, the part after the last dot gives name.
				if (DatafieldName.LastIndexOf(" ")>-1)
				{
					//Drop "AS" ColID
					DatafieldName = DatafieldName.Substring(DatafieldName.LastIndexOf(" ")).Trim();
				}
				DatafieldName= DatafieldName.Substring(DatafieldName.LastIndexOf(".")+1).Trim();
				fdStyle[i].ColumnStyle = tagColumnStyle.DataColumn;
				fdStyle[i].DataColumnName = DatafieldName;
				if (ShowTital)
					fdStyle[i].DataCaption = TitleList[i].Trim() ;
				else
					fdStyle[i].DataCaption = "" ;
				fdStyle[i].Width = Convert.ToInt32(SizeList[i]) ;
				fdStyle[i].Visible=true;
                fdStyle[i].DataType = tagDataType.String;
				// Sizes 80 and 120 give AllSize 200, so the form becomes 300 wide. If the total is
				// not positive, the width is left as it is.
				AllSize =  AllSize + Convert.ToInt32(SizeList[i] )  ;
			}
			if (AllSize>0)
				this.Width = AllSize + 100;
			DataView.GridColumnStyle = fdStyle;
			cntView.ExchTable = exTable ;
		}
		public ExchTable SelectData
		{
			get
			{
				// Clone copies only the schema, so the result has the same columns and at most one
				// row.
				System.Data.DataTable dtAdd = cntView.ExchTable.DataTable.Clone();
				DataRow drNew;
				if (this.PostCurRow>-1)
				{
					// The binding position indexes the table's view, which the grid sorts. When it
					// is -1, nothing is copied.
					this.PostCurRow = cntView.BindingPosition ;
					if (this.PostCurRow>-1)
					{ 
						drNew = dtAdd.NewRow();
						// The values are copied into a new row of the clone, because a DataRow
						// that already belongs to one table cannot be added to another.
						drNew.ItemArray = cntView.ExchTable.DataTable.DefaultView[PostCurRow].Row.ItemArray;
						dtAdd.Rows.Add(drNew);
					}
				}
				ObdaLin.Framework.ExchTable exTable = new ObdaLin.Framework.ExchTable();
				exTable.DataTable = dtAdd;
				return exTable;
			}
		}
		#endregion

		#region PublicParam:Type
		[DefaultValue(true)]
		public bool InputBox
		{
			get
			{
				// Changes only the text box's visibility; the grid and buttons work either way.
				return this.txInputBox.Visible ;
			}
			set
			{
				this.txInputBox.Visible= value;
				this.Invalidate();
			}
		}
		#endregion		

		#region Event
		private void DataView_CurrentCellChanged(object sender, EventArgs e)
		{
			// The text box shows the value in column 0 of the current row, whichever column the
			// current cell is in.
			this.txInputBox.Text = DataView[DataView.CurrentCell.RowNumber,0].ToString() ;
			PostCurRow = DataView.CurrentCell.RowNumber; //post current row
			DataView.Select(PostCurRow);
		}
		private void DataView_MouseUp(object sender, MouseEventArgs e)
		{
			Point pos = new Point(e.X, e.Y);
			DataGrid.HitTestInfo hitTest = DataView.HitTest(pos);
			switch (hitTest.Type) 
			{
				// Only clicks on data cells count. Header, caption and empty-area clicks leave the
				// pick unchanged.
				case DataGrid.HitTestType.Cell:	
					DataGridCell HeadCell = new DataGridCell(hitTest.Row,0);
					this.txInputBox.Text = DataView[HeadCell].ToString() ;
					PostCurRow = hitTest.Row;						//Current row use "PostCurRow>-1" check status
					DataView.CurrentCell = new DataGridCell(hitTest.Row,hitTest.Column) ;
					DataView.Select(hitTest.Row);
					break;
			}
		}
		private void DataView_DoubleClick(object sender, EventArgs e)
		{
			// Double-click confirms only once a row has been picked, and does so by calling the OK
			// handler directly.
			if (PostCurRow>-1)
			{
				EventArgs ep = new EventArgs();
				btnOK_Click(btnOK, ep);
			}
		}
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}
		#endregion
	}
}
