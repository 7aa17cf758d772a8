using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ObdaLin.Framework;

namespace ObdaLin.Controls
{
	/// <summary>
	/// InputDataGrid 的摘要描述。
	/// 注意: 如果變更此類別的名稱，必須變更與
	///       此類別所依據之組建等級暫存檔 "Resources" 之所有
	///       資源檔名參照。
	///
	///		 將會與 SetGridStyle 設定資料表欄位對應的 DataGrid 輸入欄位
	/// </summary>
	/// 

	public class dgCheckOutEventArgs:EventArgs
	{
		private string newValue;
		private bool vailDateOK;
		private string columnName;
		public dgCheckOutEventArgs()
		{
		}
		public dgCheckOutEventArgs(string ColumnName,string NewValue,bool VailDateOK)
		{
			columnName	=	ColumnName;
			newValue	=	NewValue;
			vailDateOK	=	VailDateOK;
		}
		public bool VailDateOK
		{
			get
			{
				return vailDateOK;
			}
			set
			{
				vailDateOK = value;
			}
		}
		public string ColumnName
		{
			get
			{
				return columnName;
			}
		}
		public string NewValue
		{
			get
			{
				return newValue;
			}
			set
			{
				newValue = value;
			}
		}
	}

	public class dgWinBeforeSelectEventArgs:EventArgs
	{
		private string columnName;
		public dgWinBeforeSelectEventArgs()
		{
		}
		public dgWinBeforeSelectEventArgs(string ColumnName)
		{
			columnName = ColumnName;
		}
		public string ColumnName
		{
			get
			{
				return columnName;
			}
		}
	}

	public class dgCheckInEventArgs:EventArgs
	{
	}

	public class InputDataGrid : System.Windows.Forms.DataGrid
	{
		public event dgCheckOutEventHandler CheckOut;

		public event dgWinBeforeSelectEventHandler WinBeforeSelect;

		public event dgCheckInEventHandler CheckIn;

		public event dgRowChangedEventHandler RowChanged;
		public virtual void OnCheckOut(InputTextBox tb,CheckOutEventArgs e)
		{
			if(CheckOut != null)
			{
				CheckOut(tb,e);			
			}
		}
		
		public virtual void OnWinBeforeSelect(InputTextBox tb,WinBeforeSelectEventArgs e)
		{
			if(WinBeforeSelect != null)
			{
				WinBeforeSelect(tb,e);			
			}
		}
		
		public virtual void OnCheckIn(InputTextBox tb,CheckInEventArgs e)
		{
			if(CheckIn != null)
			{
				CheckIn(tb,e);			
			}
		}

		public virtual void OnRowChanged(RowChangedEventArgs e)
		{
				if (RowChanged!= null)
				{
					RowChanged(this, e);			
				}
		}

		private System.ComponentModel.Container components = null;
        
		private DataContainer _DataContainer  =   null;
		private int _ColumnNumber = 0;
		private int _RowNumber = 0;
		private bool _lastSave = false;

		private ObdaLin.Framework.FieldStyle[] _fs = null;

		[BrowsableAttribute(false),
		DefaultValueAttribute(null)]
		public ObdaLin.Framework.FieldStyle[] GridColumnStyle
		{
			get
			{
    				return _fs;
			}
			set
			{
 					_fs = value;
			}
		}

		/// <summary>
		/// 設定為 TextEdit模式
		/// 作用:所有 InputBox會從 LabelBox轉成 TextBox
		/// 同時 InputBox會Lock掉
		/// </summary>
		public void TextEditMode()
		{	
			// Only the first table style is searched, since SetColStyle builds exactly one.
			if (this.TableStyles.Count>0)
			{	for (int i = 0;i< this.TableStyles[0].GridColumnStyles.Count;i++ )
				{
					if (this.TableStyles[0].GridColumnStyles[i] is DataGridInputColumn)
					{
						DataGridInputColumn _DataGridInputColumn = 
							(DataGridInputColumn) this.TableStyles[0].GridColumnStyles[i];
						_DataGridInputColumn.DataBox.TextEditMode();
					}
			
				}
			}
		}

        [BrowsableAttribute(false),
		DefaultValueAttribute(null)]
		public DataContainer DataContainer
		{
			get
			{
    				return _DataContainer;
			}
			set
			{
 					_DataContainer = value;
			}
		}

		public InputDataGrid()
		{
			InitializeComponent();
			// The grid stays read-only; values are entered through the input boxes of the input
			// columns.
			this.ReadOnly = true;
			this.CaptionVisible = false;
			this.BorderStyle = BorderStyle.None;
		}
		
		
		/// <summary>
		/// 如果有指定FieldStyle 
		///    store vaarable _fs  of InputDataGrid
		/// else store vaarable _fs  of DataContainer
		/// 
		/// 目的:針對傳入的資料表轉成前端的資料欄位儲存到 _fs
		///			   
		///			用於當 SetColStyle傳入的參數為null
		/// </summary>
		private void  SetGridStyle()
		{	
			FieldStyle[] fs = new FieldStyle[_DataContainer.ExchTable.DataTable.Columns.Count];
			for (int i=0;i<_DataContainer.ExchTable.DataTable.Columns.Count;i++)
			{
				System.Data.DataColumn dc = _DataContainer.ExchTable.DataTable.Columns[i];
				// Every column of the bound table becomes a visible string input column with the
				// column name as caption; a width of 0 leaves the input column at its default
				// width.
				fs[i].ColumnStyle = tagColumnStyle.Input;
				fs[i].DataColumnName = dc.ColumnName;
				fs[i].DataCaption = dc.ColumnName;
				fs[i].Width = 0;
				fs[i].Visible  = true;
				fs[i].DataType = tagDataType.DataString;
			}
			_fs = fs;
			return ;
		}
		 /// <summary>
		///  前端決定畫面的欄位格式
		/// </summary>
		///  
		private  void SetColStyle()
		{
		
			// The styles are rebuilt from scratch on every bind; the grid uses only the one whose
			// MappingName matches the table name. The input boxes of the old styles stay in the
			// grid's controls, hidden.
			foreach (Control c in this.Controls) if (c is InputTextBox) c.Visible = false;
			this.TableStyles.Clear();
			//如果沒指定 GridColumnStyle( FieldStyle[] fs =null )的話
			if (_fs == null) 
			{
				//則使用資料表預設的欄位格式
				
				SetGridStyle();
			};

			// _fs is never null here: SetGridStyle fills it when no layout was given. Once filled
			// it is kept, so a later BindData reuses it even if the table has changed.
			int len = _fs.Length;		
			DataGridTableStyle ds = new DataGridTableStyle();
			ds.MappingName = _DataContainer.ExchTable.DataTable.TableName;
			for (int i =0;i< len;i++)
			{	System.Windows.Forms.DataGridColumnStyle ColumnObj;
				// Invisible and Hidden entries add no style, so the grid column indexes can differ
				// from the indexes in _fs.
				if (_fs[i].Visible)
				{
					switch (_fs[i].ColumnStyle)
					{
						case tagColumnStyle.Hidden:
							break;
						case tagColumnStyle.Text:
							ColumnObj = new DataGridTextBoxColumn();
							ColumnObj.HeaderText = _fs[i].DataCaption;
							ColumnObj.MappingName = _fs[i].DataColumnName;
							ColumnObj.Width = _fs[i].Width;
							ds.GridColumnStyles.Add(ColumnObj);
							break;
						case tagColumnStyle.Input:
							DataGridInputColumn dgic = new DataGridInputColumn();
							dgic.HeaderText = _fs[i].DataCaption;
							if (_fs[i].DisplayColumnName != null)
							{
								string sDisplayColumnName = _fs[i].DisplayColumnName;
								if (sDisplayColumnName.Length >0)
								{
									// A display name starting with "@" binds the column to
									// DataColumnName; any other non-empty name binds the grid
									// column to the display column instead.
									if (sDisplayColumnName.Substring(0,1) =="@")
									{
										dgic.MappingName = _fs[i].DataColumnName;
									}
									else
									{
										dgic.MappingName = sDisplayColumnName;
									}
                                
								}
								else
								{
									dgic.MappingName = _fs[i].DataColumnName;
								}
                            
							}
							else
							{
								dgic.MappingName = _fs[i].DataColumnName;
							}
							dgic.DataBox.DataAllowBlank = _fs[i].DataAllowBlank;
							dgic.DataBox.DataCaption = _fs[i].DataCaption;
							dgic.DataBox.CaptionVisible = false;
							dgic.DataBox.WinCmdBtn = _fs[i].WinCmdBtn;
						
							dgic.DataBox.DataColumnName = _fs[i].DataColumnName;
							dgic.DataBox.DataDefault = _fs[i].DataDefault;
							dgic.DataBox.DataKeyInType = _fs[i].DataKeyInType;
							dgic.DataBox.DataType = _fs[i].DataType;
							dgic.DataBox.DisplayColumnName = _fs[i].DisplayColumnName;
							dgic.DataBox.SelectMode = _fs[i].SelectMode;
							dgic.DataBox.WinColumnWidth = _fs[i].WinColumnWidth;
							dgic.DataBox.WinOrderKey = _fs[i].WinOrderKey;
							dgic.DataBox.WinSelectSource  =  _fs[i].WinSelectSource;
							dgic.DataBox.WinTitle  =  _fs[i].WinTitle;
						
							// Only input columns keep their default width when Width is 0 or less;
							// Text, Label and TimePicker columns take the value as given.
							if (_fs[i].Width >0)
							{
								dgic.Width = _fs[i].Width;
							}
							// Each input box gets the grid's DataContainer, so that must be set
							// before BindData.
							dgic.DataBox.DataContainer  =  _DataContainer;
							ds.GridColumnStyles.Add(dgic);
							break;
						case tagColumnStyle.Label:
							DataGridLabelColumn dlc = new DataGridLabelColumn();
							dlc.HeaderText = _fs[i].DataCaption;
							dlc.MappingName = _fs[i].DataColumnName;
							dlc.Width = _fs[i].Width;
							ds.GridColumnStyles.Add(dlc);
							break;
						case tagColumnStyle.TimePicker:
							DataGridTimePickerColumn dtc = new DataGridTimePickerColumn();
							dtc.HeaderText = _fs[i].DataCaption;
							dtc.MappingName = _fs[i].DataColumnName;
							dtc.Width = _fs[i].Width;
							ds.GridColumnStyles.Add(dtc);
							break;
						}

				}

			}
			this.TableStyles.Add(ds);
			return ;
		}
		/// <summary>
		/// 前端與DataContainer的ExchDataTable連結
		/// 並依所定order顯示資料內容
		/// </summary>
		/// 
		public  void BindData()
		{
			//Bind To Exchange Table	
			// Mono's read-only grid fails on the first row added to a bound empty table and on
			// deleting the row its current cell is in when that row is the last: an empty table
			// is bound when its first row is edited (BeginEditText), and before a row is deleted
			// the grid lets go of it (table_RowDeleting), as it does of a table that is cleared
			// (DiscardData) or whose last row is undone (DataUndo).
			System.Data.DataTable dt = this.DataContainer.ExchTable.DataTable;
			this.DataSource = dt.Rows.Count > 0 ? dt : null;
			dt.RowDeleting -= new System.Data.DataRowChangeEventHandler(table_RowDeleting);
			dt.RowDeleting += new System.Data.DataRowChangeEventHandler(table_RowDeleting);
			dt.TableClearing -= new System.Data.DataTableClearEventHandler(table_TableClearing);
			dt.TableClearing += new System.Data.DataTableClearEventHandler(table_TableClearing);
			dt.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
			dt.RowChanged += new System.Data.DataRowChangeEventHandler(table_RowChanged);
			SetColStyle();
		}

		private void table_RowDeleting(object sender, System.Data.DataRowChangeEventArgs e)
		{
			System.Data.DataTable dt = (System.Data.DataTable)sender;
			if (this.DataSource != dt)
				return;
			if (dt.Rows.Count == 1)
				this.DataSource = null;
			else if (this.CurrentCell.RowNumber == dt.Rows.Count - 1)
				this.CurrentCell = new DataGridCell(dt.Rows.Count - 2, this.CurrentCell.ColumnNumber);
		}

		private void table_TableClearing(object sender, System.Data.DataTableClearEventArgs e)
		{
			if (this.DataSource == sender)
				this.DataSource = null;
		}

		private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			if (e.Action == System.Data.DataRowAction.Rollback && ((System.Data.DataTable)sender).Rows.Count == 0)
				table_TableClearing(sender, null);
		}

		// Mono's grid edits its current cell when it is entered and ends the list's edit when it
		// is left; a grid that has let go of its table has neither.
		protected override void OnEnter(EventArgs e)
		{
			if (this.DataSource != null) base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (this.DataSource != null) base.OnLeave(e);
		}

		/// <summary>
		/// 清除任何使用中的資源。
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
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.CaptionVisible = false;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PreferredRowHeight = 15;
			this.Size = new System.Drawing.Size(208, 150);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion

		public void BeginEditText(int x,int y )
		{
			if (this.DataSource == null)
			{
				// The table bound again takes the columns it has.
				DataGridTableStyle ds = this.TableStyles[0];
				this.DataSource = _DataContainer.ExchTable.DataTable;
				this.TableStyles.Clear();
				this.TableStyles.Add(ds);
			}
			DataGridInputColumn dgic = TextBoxColumn(this.CurrentCell.ColumnNumber);
			// Validation on the box being left is switched off for the length of BeginEdit, so
			// moving focus raises no extra CheckOut; it is switched back on at the end.
			dgic.DataBox.SetTextBoxValidating(false);
			DataGridInputColumn dc = TextBoxColumn(x);
			dc.DataBox.BindData();
			// 因為 TEXTBOX失去焦點時觸發的事件需要監控
			// 為了避免跳出多餘的 CheckOut事件暫停使用
				this.BeginEdit(dc,y);
			dgic.DataBox.SetTextBoxValidating(true);
		}

		//指定輸入框


		public InputTextBox GetTextBox(string columnName)
		{
			// The match ignores case and checks input columns only; null is returned when none
			// matches.
			columnName = columnName.ToLower();
			InputTextBox ttbx = null;
			for (int i = 0;i< this.TableStyles[0].GridColumnStyles.Count;i++ )
			{
				DataGridInputColumn aa = this.TableStyles[0].GridColumnStyles[i] as DataGridInputColumn;
				if (aa != null && aa.MappingName.ToLower() == columnName)
				{
					ttbx =  aa.DataBox;
					break;
				}
			}
			return ttbx;
		}

		private DataGridInputColumn TextBoxColumn(int Index)
		{
			DataGridInputColumn dc = null;
			// An index past the last style gives null, and a style that is not a
			// DataGridInputColumn makes the cast throw, so x and the current column must both
			// point at input columns.
			if (Index < this.TableStyles[0].GridColumnStyles.Count)
			{
				dc =(DataGridInputColumn) this.TableStyles[0].GridColumnStyles[Index];
			}
			return dc;
		}

		protected  override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
		
			const int wmKeyDown = 256;
			const int wmSysKeyDown = 260;
			// Enter and Tab on the grid itself go to the next cell (an input box moves on its own
			// Enter or Tab, which reaches here too); neither goes further, so the base grid does
			// not move once more. The other keys listed get no handling of their own here.
			if ((msg.Msg == wmKeyDown) || (msg.Msg == wmSysKeyDown))
			{ 	
				Keys	k = keyData;
				switch (k)
				{
					case  Keys.Enter:
						if (msg.HWnd == this.Handle) { this.SetNextCurrentCell(); return true; }
					break;
					case  Keys.Tab:
						if (msg.HWnd == this.Handle) this.SetNextCurrentCell();
						return true;
					case Keys.Down:
						break;
					case Keys.Up:
						break;
					case Keys.Home:
						break;
					case Keys.End:
						break;
					case Keys.PageUp:
						break;
					case Keys.PageDown:
						break;
					case Keys.Left:
						break;
					case Keys.Right:
						break;
					case Keys.Delete:
						break;
					case Keys.Back:
						break;
					case Keys.F1:
						break;
					case Keys.Escape:
						break;
				}
				
			}

			return base.ProcessCmdKey (ref msg,keyData);
		}
		public void  SetCurrentCell(int x, int y)
		{
			this.CurrentCell  = new System.Windows.Forms.DataGridCell(x,y);
		}
		/// <summary>
		/// 利用行列值設定下個輸入欄位
		/// </summary>
		/// 
		public void SetNextCurrentCell()
		{
			// _ColumnNumber and _RowNumber hold the last cell seen by OnCurrentCellChanged, not
			// one read fresh from CurrentCell. Counts are taken from the first table style, so
			// BindData must have run first. With 3 styles and 2 rows, from (0,2) the move goes to
			// (1,0), and from (1,2) it sets the save flag.
			if (_ColumnNumber < this.TableStyles[0].GridColumnStyles.Count -1)
			{
				this.CurrentCell = new System.Windows.Forms.DataGridCell(_RowNumber,_ColumnNumber +1);
			} 
			else if(_RowNumber < this._DataContainer.ExchTable.DataTable.Rows.Count -1 )
			{
				this.CurrentCell = new System.Windows.Forms.DataGridCell(_RowNumber +1 ,0);
			}
			else
			{   
				// Reached only at the last column of the last row: the focus wraps to column 0 of
				// the same row, and the save happens in OnCurrentCellChanged when that move takes
				// effect.
				_lastSave = true;
					this.CurrentCell = new System.Windows.Forms.DataGridCell(_RowNumber ,0);
			}
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
	
			RowChangedEventArgs rowChangedE;
			// RowChanged is raised before the stored position is overwritten, so it carries the
			// old row and the new row; a change of column alone raises nothing.
			if (_RowNumber != this.CurrentCell.RowNumber)
			{
				rowChangedE = new RowChangedEventArgs(_RowNumber,this.CurrentCell.RowNumber);
				OnRowChanged(rowChangedE);
			}
			_ColumnNumber = this.CurrentCell.ColumnNumber;
			_RowNumber = this.CurrentCell.RowNumber;
			base.OnCurrentCellChanged(e);
			if (_lastSave)
			{
				// DataUpdate only runs once a move has passed the last cell of the last row; the
				// flag stays set while it returns false, so every later cell change retries the
				// save until one succeeds.
				if(_DataContainer.DataUpdate())
				{
					_lastSave = false;
				}
			}
		}
	}
}
