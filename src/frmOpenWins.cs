/*
 * A lookup dialog that pages through the rows of a SQL source in blocks and hands back the row the
 * user picks. The constructor works out the order columns and grid column styles from the lists it
 * is given. OpenWin builds a query through GetQuerySQL, runs it with Clientlib, binds the result
 * to the grid and resets PostCurRow. The paging buttons and the Enter key call OpenWin with a
 * paging method, and cell changes move PostCurRow. SelectData reads that row after OK hides the
 * form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ObdaLin.Framework;
using ObdaLin.ClientLibrary;

namespace ObdaLin.Controls
{
	public class frmOpenWins : Form 
	{
		private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private TextBox txInputBox;
        private DataGrid dataGrid;
        private Labels labels1;
        private Button btBot;
        private Button btNext;
        private Button btPrv;
        private Button btTop;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// The queries use "rownum&lt;BlockSize", so a page holds at most 49 rows.
        /// </summary>
        private const int BlockSize=50;
        private string _WinSource;
        private string _WinKey;
        private string _WinOrder;
        private string _MainKey;
        private DataTable _DT;
        /// <summary>
        /// Index into _DT.DefaultView of the chosen row; -1 means no row.
        /// </summary>
        private int PostCurRow=-1;
        private FieldStyle [] _fs;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public frmOpenWins(string[] TitleList,string[] ColumnList,string[] SizeList,string WinSource,string WinKey)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_WinSource=WinSource;
			_WinKey=WinKey;
			string[] KeyList=WinKey.Split(',');
			for (int i=0;i<KeyList.Length;i++)
			{
				if (i==0)
				{
                    // Drops any prefix before the first dot, so "a.CODE,a.NAME" gives "CODE,NAME".
                    // That form is used to order the outer query, while _MainKey keeps the full
                    // "a.CODE".
                    _WinOrder = KeyList[i].Substring(KeyList[i].IndexOf(".") + 1);
				}
				else
				{
                    _WinOrder = _WinOrder + "," + KeyList[i].Substring(KeyList[i].IndexOf(".") + 1);
				}
			}
			_MainKey=KeyList[0];
			InitGridStyle(TitleList,ColumnList,SizeList);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txInputBox = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labels1 = new ObdaLin.Controls.Labels();
            this.btBot = new ObdaLin.Controls.Button();
            this.btNext = new ObdaLin.Controls.Button();
            this.btPrv = new ObdaLin.Controls.Button();
            this.btTop = new ObdaLin.Controls.Button();
            this.btnCancel = new ObdaLin.Controls.Button();
            this.btnOK = new ObdaLin.Controls.Button();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(410, 28);
            this.panel2.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txInputBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(410, 28);
            this.panel1.TabIndex = 7;
            // 
            // txInputBox
            // 
            this.txInputBox.AutoSize = false;
            this.txInputBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txInputBox.Location = new System.Drawing.Point(0, 0);
            this.txInputBox.Name = "txInputBox";
            this.txInputBox.Size = new System.Drawing.Size(410, 28);
            this.txInputBox.TabIndex = 0;
            this.txInputBox.Text = "";
            this.txInputBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txInputBox_KeyDown);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labels1);
            this.panel3.Controls.Add(this.btBot);
            this.panel3.Controls.Add(this.btNext);
            this.panel3.Controls.Add(this.btPrv);
            this.panel3.Controls.Add(this.btTop);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(410, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(28, 407);
            this.panel3.TabIndex = 4;
            // 
            // labels1
            // 
            this.labels1.Angle = 0F;
            this.labels1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labels1.LableStyle = ObdaLin.Framework.tagFaceStyle.定长;
            this.labels1.LableText = "";
            this.labels1.Location = new System.Drawing.Point(0, 168);
            this.labels1.Name = "labels1";
            this.labels1.Size = new System.Drawing.Size(28, 239);
            this.labels1.TabIndex = 4;
            // 
            // btBot
            // 
            this.btBot.Angle = 0F;
            this.btBot.BtnText = "末页";
            this.btBot.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btBot.Dock = System.Windows.Forms.DockStyle.Top;
            this.btBot.DropDownMenu = null;
            this.btBot.FlatStyle = ObdaLin.Framework.tagFlatStyle.平面型;
            this.btBot.Image = null;
            this.btBot.Location = new System.Drawing.Point(0, 140);
            this.btBot.Name = "btBot";
            this.btBot.Size = new System.Drawing.Size(28, 28);
            this.btBot.TabIndex = 0;
            this.btBot.ToolTipText = "";
            this.btBot.Click += new System.EventHandler(this.btBot_Click);
            // 
            // btNext
            // 
            this.btNext.Angle = 0F;
            this.btNext.BtnText = "下页";
            this.btNext.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btNext.Dock = System.Windows.Forms.DockStyle.Top;
            this.btNext.DropDownMenu = null;
            this.btNext.FlatStyle = ObdaLin.Framework.tagFlatStyle.平面型;
            this.btNext.Image = null;
            this.btNext.Location = new System.Drawing.Point(0, 112);
            this.btNext.Name = "btNext";
            this.btNext.Size = new System.Drawing.Size(28, 28);
            this.btNext.TabIndex = 1;
            this.btNext.ToolTipText = "";
            this.btNext.Click += new System.EventHandler(this.btNext_Click);
            // 
            // btPrv
            // 
            this.btPrv.Angle = 0F;
            this.btPrv.BtnText = "上页";
            this.btPrv.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btPrv.Dock = System.Windows.Forms.DockStyle.Top;
            this.btPrv.DropDownMenu = null;
            this.btPrv.FlatStyle = ObdaLin.Framework.tagFlatStyle.平面型;
            this.btPrv.Image = null;
            this.btPrv.Location = new System.Drawing.Point(0, 84);
            this.btPrv.Name = "btPrv";
            this.btPrv.Size = new System.Drawing.Size(28, 28);
            this.btPrv.TabIndex = 2;
            this.btPrv.ToolTipText = "";
            this.btPrv.Click += new System.EventHandler(this.btPrv_Click);
            // 
            // btTop
            // 
            this.btTop.Angle = 0F;
            this.btTop.BtnText = "首页";
            this.btTop.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.btTop.DropDownMenu = null;
            this.btTop.FlatStyle = ObdaLin.Framework.tagFlatStyle.平面型;
            this.btTop.Image = null;
            this.btTop.Location = new System.Drawing.Point(0, 56);
            this.btTop.Name = "btTop";
            this.btTop.Size = new System.Drawing.Size(28, 28);
            this.btTop.TabIndex = 3;
            this.btTop.ToolTipText = "";
            this.btTop.Click += new System.EventHandler(this.btTop_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Angle = 0F;
            this.btnCancel.BtnText = "取消";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCancel.DropDownMenu = null;
            this.btnCancel.FlatStyle = ObdaLin.Framework.tagFlatStyle.平面型;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(0, 28);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(28, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.ToolTipText = "";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Angle = 0F;
            this.btnOK.BtnText = "确定";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnOK.DropDownMenu = null;
            this.btnOK.FlatStyle = ObdaLin.Framework.tagFlatStyle.平面型;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(0, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(28, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.ToolTipText = "";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dataGrid
            // 
            this.dataGrid.CaptionVisible = false;
            this.dataGrid.DataMember = "";
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid.Location = new System.Drawing.Point(0, 28);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(410, 379);
            this.dataGrid.TabIndex = 5;
            this.dataGrid.DoubleClick += new System.EventHandler(this.dataGrid_DoubleClick);
            this.dataGrid.CurrentCellChanged += new System.EventHandler(this.dataGrid_CurrentCellChanged);
            // 
            // frmOpenWins
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(438, 407);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOpenWins";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Query";
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		public ExchTable SelectData
		{
			get
			{
				ExchTable ET=new ExchTable();
				// Clone copies only the schema, so the result holds at most one row, and it is an
				// empty table when nothing has been loaded.
				DataTable TMP=(_DT==null)?new DataTable():_DT.Clone();
				if (this.PostCurRow>-1)
				{
					DataRow NewRow=TMP.NewRow();
					NewRow.ItemArray=_DT.DefaultView[this.PostCurRow].Row.ItemArray;
					TMP.Rows.Add(NewRow);
				}
				ET.DataTable=TMP;
				return ET;
			}
		}

		public void OpenWin(tagPageMethod Method)
		{
			string TmpSQL=GetQuerySQL(Method);
			DataTable DT=Clientlib.ExecuteQuery(TmpSQL);
			// A null result leaves the previous table bound but clears the selection.
			if (DT!=null)
			{
				this._DT=DT;
				dataGrid.DataSource=_DT;
				if (_DT.Rows.Count>0)
				{
					this.PostCurRow=0;
				}
				else
				{
					this.PostCurRow=-1;
				}
			}
			else
			{
				this.PostCurRow=-1;
			}
			SetGridStyle();
		}

		private string GetQuerySQL(tagPageMethod Method)
		{
			// This default query serves the first page, and also the previous and next cases when
			// no rows are loaded.
			string SQLSTR="select * from ("+_WinSource+" order by "+_WinKey+" ) where rownum<"+BlockSize;
			string SQLValue="";
			string SQLWhere="";
			string strInputBoxValue;
			switch (Method)
			{
				// The previous page takes rows whose key is <= the first current row's key, in
				// descending order. It keeps 49 of them and sorts them ascending again. Because of
				// <=, the old first row shows up again as the new last row.
				case tagPageMethod.向上翻一页:
					if (_DT!=null && _DT.Rows.Count>0)
					{
						SQLValue=ValidateUtil.DataRowListValue(_DT.Rows[0],_WinKey);
						SQLWhere=ValidateUtil.SQLAddWhere(_WinKey,SQLValue,"<=");
						// IndexOf must be > 0, so a " where " at position 0 is not counted. In
						// that case a new WHERE clause is added.
						if (_WinSource.ToLower().IndexOf(" where ")>0)
						{
							SQLWhere=" and ("+SQLWhere+")";
						}
						else
						{
							SQLWhere=" where "+SQLWhere;
						}
						SQLSTR=@"select * from ("+_WinSource+SQLWhere+" order by "+ValidateUtil.SQLOrderDesc(_WinKey)+" ) where rownum<"+BlockSize+" order by "+_WinOrder;
					}
					break;
				case tagPageMethod.向下翻一页:
					if (_DT!=null && _DT.Rows.Count>0)
					{
						// The next page starts from the last row's key with >=, so that row shows
						// up again at the top.
						SQLValue=ValidateUtil.DataRowListValue(_DT.Rows[_DT.Rows.Count-1],_WinKey);
						SQLWhere=ValidateUtil.SQLAddWhere(_WinKey,SQLValue,">=");
						if (_WinSource.ToLower().IndexOf(" where ")>0)
						{
							SQLWhere=" and ("+SQLWhere+")";
						}
						else
						{
							SQLWhere=" where "+SQLWhere;
						}
						SQLSTR=@"select * from ("+_WinSource+SQLWhere+" order by "+_WinKey+" ) where rownum<"+BlockSize;
					}
					break;
				case tagPageMethod.查找末页:
					// The last page is the top 49 rows in descending key order, sorted ascending
					// again.
					SQLSTR=@"select * from ("+_WinSource+" order by "+ValidateUtil.SQLOrderDesc(_WinKey)+" ) where rownum<"+BlockSize+" order by "+_WinOrder;
					break;
				case tagPageMethod.按键定位:
					// Quotes are doubled so the typed text can sit inside a string literal. Only
					// the first key column is compared with it.
					strInputBoxValue=txInputBox.Text.Trim().Replace("'","''");
					if (_WinSource.ToLower().IndexOf(" where ")>0)
					{
						SQLWhere=" and ";
					}
					else
					{
						SQLWhere=" where ";
					}
					SQLSTR="select * from  ("+_WinSource+SQLWhere+_MainKey+" >= '"+strInputBoxValue+"' order by "+_WinKey+" )  where rownum<"+BlockSize+" order by "+_WinOrder;
					break;
				case tagPageMethod.查找首页:
					break;
			}
			return SQLSTR;
		}

        private void SetGridStyle()
        {
            if (_DT == null)
            {
                return;
            }
            dataGrid.TableStyles.Clear();
            // The column count comes from _fs, not from _DT. Each MappingName must match a column
            // name in the query result.
            int iColCount = _fs.Length;
            DataGridTableStyle TmpTableStyle = new DataGridTableStyle();
            TmpTableStyle.MappingName = _DT.TableName;
            for (int i = 0; i < iColCount; i++)
            {
                DataGridTextBoxColumn TmpColStyle = new DataGridTextBoxColumn();
                TmpColStyle.HeaderText = _fs[i].DataCaption;
                TmpColStyle.MappingName = _fs[i].DataColumnName;
                TmpColStyle.Width = _fs[i].Width;
                TmpTableStyle.GridColumnStyles.Add(TmpColStyle);
            }
            dataGrid.TableStyles.Add(TmpTableStyle);
            dataGrid.ReadOnly = true;
        }

		private void InitGridStyle(string[] TitleList,string[] ColumnList,string[] SizeList)
		{
			this.TransparencyKey=System.Drawing.Color.Blue;
			int iW=0;
			bool bTitle=true;
			// An empty first title turns off the captions for every column.
			if (TitleList[0].Length==0)
			{
				bTitle=false;
			}
			int iCount=SizeList.Length;
			FieldStyle [] fs =new FieldStyle[iCount];
			for (int i=0;i<iCount;i++)
			{
				// Takes the last space-separated token, then the part after the last dot. For
				// example, "t.NAME AS NM" gives "NM" and "a.CODE" gives "CODE".
				string ss=ColumnList[i];
				if (ss.LastIndexOf(" ")>-1)
				{
					ss=ss.Substring(ss.LastIndexOf(" ")).Trim();
				}
				ss=ss.Substring((ss.LastIndexOf("."))+1).Trim();

				fs[i].ColumnStyle=tagColumnStyle.显示列;
				fs[i].DataColumnName=ss;
				if (bTitle)	//有标题
				{
					fs[i].DataCaption=TitleList[i].Trim();
				}
				else
				{
					fs[i].DataCaption="";
				}
				// SizeList sets the count, so ColumnList must be at least as long, and TitleList
				// too when there are titles. A non-numeric size throws FormatException.
				fs[i].Width=Convert.ToInt32(SizeList[i]);
				fs[i].Visible=true;
				iW=iW+Convert.ToInt32(SizeList[i]);
			}
			if (iW>0)
			{
                this.Width = iW + 100;
			}
			this._fs=fs;
		}

		private void btTop_Click(object sender, System.EventArgs e)
		{
			OpenWin(tagPageMethod.查找首页);
		}

		private void btPrv_Click(object sender, System.EventArgs e)
		{
			OpenWin(tagPageMethod.向上翻一页);
		}

		private void btNext_Click(object sender, System.EventArgs e)
		{
			OpenWin(tagPageMethod.向下翻一页);
		}

		private void btBot_Click(object sender, System.EventArgs e)
		{
			OpenWin(tagPageMethod.查找末页);
		}

		private void txInputBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter)
			{
				OpenWin(tagPageMethod.按键定位);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.OK;
			// Hide keeps the form and _DT alive, so the caller can still read SelectData.
			this.Hide();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Hide();
		}

		private void dataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Copies the first cell of the current row into the input box, so pressing Enter
			// locates from that value.
			this.txInputBox.Text=dataGrid[this.dataGrid.CurrentCell.RowNumber,0].ToString();
			this.PostCurRow=this.dataGrid.CurrentCell.RowNumber;
			this.dataGrid.Select(this.PostCurRow);
		}

		private void dataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click accepts only when a row is selected.
			if (this.PostCurRow>-1)
			{
				EventArgs args=new EventArgs();
				btnOK_Click(this.btnOK,args);
			}
		}
	}
}
