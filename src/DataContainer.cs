/*
 * A panel that holds one ExchTable and binds its child controls to that table's DataTable:
 * InputTextBox controls in Single mode, InputDataGrid controls in Multipul mode. It drives a
 * one-record edit cycle over the table. PreInsert and PreUpdate switch DataEditMode to Append or
 * Edit and set flg_save. DataUpdate validates the changes and raises SaveRow, DataSave accepts
 * them and returns to Normal, and DataUndo or the Escape key rejects them and restores rows set
 * aside by DiscardData. Navigation goes through DBMove, which raises LoadBlock so a handler can
 * supply rows and then raises BrowerChange; a PositionChanged handler runs DataUpdate when the
 * current row moves during an edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using ObdaLin.Framework;
using ObdaLin.ClientLibrary;

namespace ObdaLin.Controls
{
	/// <summary>
	/// LoadBlock is the designer's default event; it is raised with a tagDBMoveMethod whenever the
	/// container needs rows for a move, and DBMove does nothing until it has a handler.
	/// </summary>
	[DefaultEvent("LoadBlock")]
	public class DataContainer: System.Windows.Forms.Panel
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When set, the indexer reads and writes this row instead of the current row. DataDelete
		/// fills it with a detached copy of the row it deletes, and DataSave and DataUndo clear it.
		/// </summary>
		private System.Data.DataRow _DataRow=null;
		/// <summary>
		/// Snapshot of the whole table taken by DiscardData. DataUndo copies it back while
		/// _Discardflg is set and drops it in every case.
		/// </summary>
		private System.Data.DataTable _OldSource=null;
		/// <summary>
		/// True from DiscardData until DataSave, DataUndo, a new ExchTable or a multi-row PreInsert
		/// clears it; DataUndo restores _OldSource only while it is set.
		/// </summary>
		private bool _Discardflg=false;
		/// <summary>
		/// Last move method passed to DBMoveMethod or PGMoveMethod; a multi-row ReLoad raises
		/// LoadBlock with it again.
		/// </summary>
		private ObdaLin.Framework.tagDBMoveMethod _LoadMethod;

		public DataContainer()
		{
			InitializeComponent();
		}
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

		#region 組件設計器產生的程式碼
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region 事件
		public event LoadBlockEventHandler LoadBlock;
		public event SaveRowEventHandler SaveRow;
		public event BeforeActionEventHandler BeforeAction;
		public event BrowerChangeEventHandler BrowerChange;
		public event CancelEditEventHandler CancelEdit;
		public event BeforeDataDeleteEventHandler BeforeDataDelete;
		public event AfterDataDeleteEventHandler AfterDataDelete;
		public event AfterDataDoSureEventHandler AfterDataDoSure;

		/// <summary>
		/// Each On method raises its event only when a handler is attached, and each is virtual so
		/// a subclass can hook in. DBMoveMethod and PGMoveMethod invoke LoadBlock directly and do
		/// not go through OnLoadBlock.
		/// </summary>
		protected virtual void OnAfterDataDoSure(AfterDataDoSureEventArgs e)
		{
			if (this.AfterDataDoSure != null)
			{
				AfterDataDoSure(this, e);
			}
		}
		
		protected virtual void OnLoadBlock(LoadBlockEventArgs e)
		{
			if (this.LoadBlock != null)
			{
				LoadBlock(this, e);
			}
		}

		protected virtual void OnSaveRow(SaveRowEventArgs e)
		{
			if (this.SaveRow != null)
			{
				SaveRow(this, e);
			}
		}

		protected virtual void OnBeforeAction(BeforeActionEventArgs e)
		{
			if (this.BeforeAction != null)
			{
				BeforeAction(this, e);
			}
		}

		protected virtual void OnCancelEdit(CancelEditEventArgs e)
		{
			if (this.CancelEdit != null)
			{
				CancelEdit(this, e);
			}
		}

		protected virtual void OnBrowerChange(BrowerChangeEventArgs e)
		{
			if (this.BrowerChange != null)
			{
				BrowerChange (this, e);
			}
		}

		protected virtual void OnBeforeDataDelete(BeforeDataDeleteEventArgs e)
		{
			if (this.BeforeDataDelete != null)
			{
				BeforeDataDelete (this, e);
			}
		}

		protected virtual void OnAfterDataDelete(AfterDataDeleteEventArgs e)
		{
			if (this.AfterDataDelete != null)
			{
				AfterDataDelete (this, e);
			}
		}

		#endregion

		#region Properity

		//安全战略对象
		private bool _securityBrow=true;
		/// <summary>
		/// All flags start true and are set by the host. PreInsert checks _securityAdd, PreUpdate
		/// checks _securityEdit, DataDelete checks _securityDelete and DataDoSure checks
		/// _securitySure; a false flag shows a refusal message instead of acting.
		/// </summary>
		private bool _securityAdd=true;
		private bool _securityEdit=true;
		private bool _securityDelete=true;
		private bool _securitySure=true;
		private bool _securityFailed=true;


		[Browsable(false),DefaultValue(true)]
		public bool SecurityFailed
		{
			get{return _securityFailed;}
			set{_securityFailed=value;}
		}
		[Browsable(false),DefaultValue(true)]
		public bool SecuritySure
		{
			get{return _securitySure;}
			set{_securitySure=value;}
		}
		[Browsable(false),DefaultValue(true)]
		public bool SecurityBrow
		{
			get{return _securityBrow;}
			set{_securityBrow=value;}
		}
		[Browsable(false),DefaultValue(true)]
		public bool SecurityAdd
		{
			get{return _securityAdd;}
			set{_securityAdd=value;}
		}
		[Browsable(false),DefaultValue(true)]
		public bool SecurityEdit
		{
			get{return _securityEdit;}
			set{_securityEdit=value;}
		}
		[Browsable(false),DefaultValue(true)]
		public bool SecurityDelete
		{
			get{return _securityDelete;}
			set{_securityDelete=value;}
		}

		//操作通信对象
		#region 操作通信对象

		private string _keyList="";

		/// <summary>
		/// Copied from each assigned ExchTable and passed to Clientlib as the table name by
		/// CheckData and DataDoSure.
		/// </summary>
		[Browsable(false),DefaultValue("")]
		public string TableName
		{
			get{return m_TableName;}
			set{m_TableName=value;}
		}

		/// <summary>
		/// Comma-separated key columns, each optionally written as "alias.column"; ValueList and
		/// CheckData strip the prefix before looking the column up.
		/// </summary>
		[Browsable(false),DefaultValue("")]
		public string KeyList
		{
			get{return _keyList;}
			set{_keyList=value;}
		}

		/// <summary>
		/// TabIndex of the box SetTextBoxDown last focused. PreInsert and PreUpdate reset it to -1.
		/// </summary>
		private int _SelectBoxIndex=-1;

		[Browsable(false),DefaultValue(-1)]
		public int SelectBoxIndex
		{
			get{return _SelectBoxIndex;}
			set{_SelectBoxIndex=value;}
		}


		[Browsable(false),DefaultValue(0)]
		public int DataCount
		{
			// Rows currently held in the table, or 0 when no ExchTable has been assigned.
			get
			{
				int iCount=0;
				if(_ExchTable!=null)
				{
					iCount=_ExchTable.DataTable.Rows.Count;
				}
				return iCount;
			}

		}

		private void ResetContainerType()
		{
			ContainerType = ObdaLin.Framework.tagContainerType.Single;
		}

		/// <summary>
		/// Designer hooks found through the Reset/ShouldSerialize naming convention: ContainerType
		/// is written to designer code only when it differs from Single.
		/// </summary>
		private bool ShouldSerializeContainerType()
		{
			return !ContainerType.Equals(ObdaLin.Framework.tagContainerType.Single);
		}
		private ObdaLin.Framework.tagContainerType _ContainerType = ObdaLin.Framework.tagContainerType.Single;
		/// <summary>
		/// Single binds child InputTextBox controls to the current row, and Multipul binds child
		/// InputDataGrid controls. Choosing Multipul also gives the panel a Fixed3D border.
		/// </summary>
		public ObdaLin.Framework.tagContainerType ContainerType
		{
			set
			{
				_ContainerType = value;
				if(value == ObdaLin.Framework.tagContainerType.Multipul)
				{
					this.BorderStyle = BorderStyle.Fixed3D;
				}
			}
			get{return(_ContainerType);}
		}

		private ObdaLin.Framework.tagEditMode _DataEditMode = ObdaLin.Framework.tagEditMode.Normal;
		[Browsable(false)]
		public ObdaLin.Framework.tagEditMode DataEditMode
		{
			// A new mode reaches the child controls only once a table is loaded; before that the
			// value is just stored.
			set
			{
				_DataEditMode = value;
				if(_ExchTable != null && _ExchTable.DataTable != null)
				{
					TextBoxEditMode();
				}
			}
			get
			{
				return(_DataEditMode);
			}
		}

		private void ResetDataEditMode()
		{
			DataEditMode = ObdaLin.Framework.tagEditMode.Normal;
		}

		private bool ShouldSerializeDataEditMode()
		{
			return !DataEditMode.Equals(ObdaLin.Framework.tagEditMode.Normal);
		}

		public bool IsColummExist(string columnName)
		{
			Boolean flag=false;
			if(_ExchTable != null && _ExchTable.DataTable.Columns.IndexOf(columnName)>=0)
			{
				flag = true;
			}
			return flag;
		}

		/// <summary>
		/// Keyed by column name (string) or by ordinal (Int16, Int32 or Int64). The row used is
		/// _DataRow when set, otherwise the row at _ExchTable.Position.
		/// </summary>
		[Browsable(false)]
		public object this[object index]
		{
			set
			{
				DataRow r=null;
				if(_ExchTable == null)
				{
					return;
				}

				if(_DataRow != null)
				{
					r = _DataRow;
				}
				else
				{
					// With no valid current row the write is refused with a message box; the
					// getter returns "" in the same case.
					if(_ExchTable.Position<0||_ExchTable.Position>_ExchTable.DataTable.Rows.Count-1 || _ExchTable.DataTable.Rows.Count <=0)   
					{
						System.Windows.Forms.MessageBox.Show("已是Bof 或 Eof,不可取值!");
						return;
					}
					r = _ExchTable.DataTable.Rows[_ExchTable.Position];
				}

				switch(index.GetType().FullName)
				{
					case "System.String":
					{
						string si=(string)index;
						if(_ExchTable.DataTable.Columns.IndexOf(si)<0)
						{
							return;
						}

						// String columns get the text form of the value. Decimal columns treat
						// empty text as zero, so "" stores 0m and "12.5" stores 12.5m. Other types
						// take the value as given.
						switch(_ExchTable.DataTable.Columns[si].DataType.ToString())
						{
							case "System.String":
								r[si]=value.ToString();
								break;
							case "System.Decimal":
								if(value.ToString().Length==0)
								{
									value="0";
								}
								r[si]=Convert.ToDecimal(value);
								break;
							default:
								r[si]=value;//不使用object解決有異動過,再changed=false問題
								break;
						}
						// Writes keyed by name are also copied onto matching InputTextBox
						// controls; writes keyed by ordinal are not.
						this.SetDataText(si,value.ToString());
						break;
					}
					case "System.Int16":
					case "System.Int32":
					case "System.Int64":
					{
						// Convert.ToInt32 throws OverflowException for an Int64 key outside the
						// Int32 range.
						int ii=Convert.ToInt32(index);
						if(_ExchTable.DataTable.Columns.Count<=ii) 
						{
							return;
						}
						r[ii]=value;
						break;
					}
					default:
					{
						System.Windows.Forms.MessageBox.Show("IndexKey 类型错误.");
						return;
					}
				}
			}
			// Returns a trimmed string and never null. It returns "" for no table, no current row,
			// an unknown column or DBNull, so numbers and dates come back in their ToString form.
			get
			{
				DataRow r=null;
				if(_ExchTable == null)
				{
					return "";
				}

				if(_DataRow != null)
				{
					r = _DataRow;
				}
				else
				{
					if(_ExchTable.Position<0||_ExchTable.Position>_ExchTable.DataTable.Rows.Count-1 || _ExchTable.DataTable.Rows.Count <=0)   
					{
						return "";
					}
					r = _ExchTable.DataTable.Rows[_ExchTable.Position];
				}

				switch(index.GetType().FullName)
				{
					case "System.String":
					{
						string si=(string)index;
						if(_ExchTable.DataTable.Columns.IndexOf(si)>=0)
						{
							return(r[si].ToString().Trim());
						}
						else
						{
							return "";
						}
					}
					case "System.Int16":
					case "System.Int32":
					case "System.Int64":
					{
						int ii=Convert.ToInt32(index);
						if(_ExchTable.DataTable.Columns.Count>ii) 
						{
							return(r[ii].ToString().Trim());
						}
						else
						{
							return "";
						}
					}
					default:
					{
						// Any other key type, such as a char, shows a message and reads as "".
						System.Windows.Forms.MessageBox.Show("IndexKey 类型错误.");
						return "";
					}
				}

			}
		}

		/// <summary>
		/// Matches DataColumnName case-insensitively and updates every matching box, not only the
		/// first.
		/// </summary>
		public void SetDataText(String ColumnName,String Value )
		{
			ColumnName = ColumnName.ToLower();
			foreach (Control c in this.Controls)
			{    
				if(c is InputTextBox)
				{
					InputTextBox f=(InputTextBox)c;
					if( f.DataColumnName.ToLower() == ColumnName  )
					{
						f.DataText = Value;
					}
				}      
			}
		}


		private ExchTable _ExchTable=null;

		[DefaultValue(null),Browsable(false)]
		public ExchTable ExchTable
		{
			get{return(_ExchTable);}
			// Assigning a table copies its KeyList and TableName and takes the BindingManagerBase
			// that BindingContext holds for the DataTable. It then moves to row 0 when rows exist
			// and rebinds the children. A null table, or one without a DataTable, is stored
			// without any rebinding.
			set
			{
				_ExchTable=value;
				// Rows set aside by DiscardData belong to the data this table replaces.
				_Discardflg=false;
				if(_ExchTable != null && _ExchTable.DataTable != null)
				{
					this.KeyList = _ExchTable.KeyList;
					this.TableName = _ExchTable.TableName;

					// Unhooks from the previous manager so moves on the replaced table no longer
					// reach this container.
					if(_Binding != null)
						_Binding.PositionChanged -= new EventHandler(_Binding_PositionChanged);
					_Binding = this.BindingContext[_ExchTable.DataTable];
					if( _ExchTable.DataTable.Rows.Count>0)
					{
						_Binding.Position =0;
						_ExchTable.Position =0;					
					}
					ControlsBindings();
					// Hooked only after the initial move to row 0, so that move does not run the
					// handler.
					_Binding.PositionChanged+=new EventHandler(_Binding_PositionChanged);
				}
			}
		}

		public string ValueList()
		{
			return(ValueList(_keyList));
		}

		/// <summary>
		/// Joins the key values with commas in KeyList order; for example, "h.doc_no,seq" with
		/// values A01 and 3 gives "A01,3". An empty list splits into one empty key, which reads as
		/// "", so the result is "".
		/// </summary>
		public string ValueList(string KeyList)
		{
			string returnValue="";
			foreach(string sub in KeyList.Split(','))
			{
				string key = sub.ToString();
				if(key.IndexOf(".")>-1)
				{
					key = key.Substring(key.IndexOf(".")+1);
				}
				returnValue+=this[key] + ",";
			}
			// Drops the comma added after the last value.
			returnValue = returnValue.Substring(0,returnValue.Length-1);
			return returnValue;
		}

		private BindingManagerBase _Binding;

		[Browsable(false)]
		public int BindingPosition
		{
			// Reads the cached ExchTable.Position rather than the binding, so an ExchTable must
			// already be assigned.
			get{return(_ExchTable.Position);}

		}

		/// <summary>
		/// Goes through the ExchTable property so the new table is bound to the children before it
		/// is returned.
		/// </summary>
		public DataTable CreateDataSource(string DeclareString)
		{
			ExchTable  et = new ExchTable();
			et.CreateDataSource(DeclareString);
			ExchTable = et;
			return(ExchTable.DataTable);
		}

		//產生所有TextBox與Source的DataBinding
		private void ControlsBindings()
		{
			// DataText is blanked before BindData so no value from the previous table stays on
			// screen.
			if(this._ContainerType == tagContainerType.Single)
			{
				foreach (Control c in this.Controls)
				{          

					if(c is InputTextBox)
					{

						InputTextBox f=(InputTextBox)c;
                        f.DataText = "";
						f.DataContainer = this;
						f.BindData();
					}      
				}  
			}
			else
			{
				foreach (Control c in this.Controls)
				{ 
					if(c is InputDataGrid)
					{
						InputDataGrid f=(InputDataGrid)c;
						f.DataContainer = this;
						f.BindData();
					}
				}  
			}
		}

		/// <summary>
		/// Called from the DataEditMode setter. Each text box switches its edit state and rebinds,
		/// while each grid only switches its edit state.
		/// </summary>
		private void TextBoxEditMode()
		{
			if(this._ContainerType == tagContainerType.Single)
			{
				if(_ExchTable.DataTable != null)
				{
					foreach (Control c in this.Controls)
					{          
						if(c is InputTextBox)
						{
							InputTextBox f=(InputTextBox)c;
							f.TextEditMode();
							f.BindData();
						}
					}  
				}
			}
			else
			{
				foreach (InputDataGrid f in this.Controls.OfType<InputDataGrid>())
				{
					f.TextEditMode();
				}
			}
		}
		#endregion
		#endregion

		//回傳sure_yn值
		public bool CheckSure()
		{
			// True only for an exact upper-case "Y" after trimming; DataDoSure compares without
			// regard to case.
			bool flag = false;
			if(this["sure_yn"].ToString()  == "Y")
			{
				flag = true;
			}
			return flag;
		}

		//棄置資料労packer作液檎泥請
		public void DiscardData()
		{
			// Sets all rows aside so a Single container shows only the row PreInsert adds.
			// AcceptChanges after Clear keeps the removed rows from showing up as deletions in
			// GetChanges.
			if(_ExchTable != null && _ExchTable.DataTable != null)
			{
				_OldSource=_ExchTable.DataTable.Copy();
				_ExchTable.DataTable.Rows.Clear();
				_ExchTable.DataTable.AcceptChanges();
				_Discardflg=true;
			}
		}

		//作液蛍
		public bool PreInsert()
		{
			// Records this container as the BaseForm's SelectDataCon before any check, so the form
			// tracks it even when the insert is refused.
			this.SetSelectDataCon();
			bool result=false;
			if(_DataEditMode==ObdaLin.Framework.tagEditMode.Normal && _securityAdd)
			{
				if(_ExchTable == null || _ExchTable.DataTable == null) 
				{
					//失事抄慎碓嫉塘
					this.SetButtonCommand();
					return(result);
				}

				// Detached while the new row is added and selected, so the move does not run the
				// PositionChanged handler.
				_Binding.PositionChanged -= new System.EventHandler(this._Binding_PositionChanged);
				if(_ContainerType == tagContainerType.Single)
				{
					DiscardData();//末葎資片侃尖肝戻永侭暦心..
				}
				else
				{
					// A multi-row container keeps its rows and appends the new one. Clearing the
					// flag stops a later DataUndo from restoring an older snapshot.
					if(_Discardflg)
					{
						_Discardflg=false;
					}
				}
				_SelectBoxIndex = -1;

				// The new row takes its default values from ValidateUtil.DataRowNewDefault.
				DataRow dr=ValidateUtil.DataRowNewDefault(_ExchTable.DataTable);
				_ExchTable.DataTable.Rows.Add(dr);
				// Append is set before the move, so the children are already in edit state when
				// the new row becomes current.
				DataEditMode = ObdaLin.Framework.tagEditMode.Append;
				// The new row is last: with four rows plus the new one, the position becomes 4,
				// and the cached ExchTable.Position follows it.
				_Binding.Position = _ExchTable.DataTable.Rows.Count-1;
				_ExchTable.Position= _Binding.Position;

				SetTextBoxFocus();
				// flg_save lets DataUpdate act and, through SetButtonCommand, marks the form's
				// buttons as editing.
				this.flg_save = true;
				this.SetButtonCommand();

				// BeforeAction fires once the new row is current and focused.
				BeforeActionEventArgs beforeActionEventArgs = new BeforeActionEventArgs();
				this.OnBeforeAction(beforeActionEventArgs);
				result=true;
				_Binding.PositionChanged += new System.EventHandler(this._Binding_PositionChanged);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("无此新增资料权限!","新增");
				this.SetButtonCommand();
			}
			return(result);
		}

		//作液蛍
		public void PreUpdate()
		{
			this.SetSelectDataCon();
			if(_ExchTable == null || _ExchTable.DataTable == null)
			{
				//失事抄慎碓嫉塘
				this.SetButtonCommand();
				return;
			}

			if(_ExchTable.DataTable.Rows.Count==0)
			{
				this.SetButtonCommand();
				return;
			}

			// A row whose wk_sure is "Y" in any case cannot be edited; this check applies only
			// when that column exists.
			if(_ExchTable.DataTable.Columns.IndexOf("wk_sure")>-1)
			{
				if(_ExchTable.DataTable.Rows[_ExchTable.Position]["wk_sure"].ToString().ToUpper()=="Y")
				{
					System.Windows.Forms.MessageBox.Show("资料已确认,不得异动!!","修改");
					this.SetButtonCommand();
					return;
				}
			}

			// This branch also catches a container already in Append or Edit mode, which gets the
			// same refusal message.
			if(_DataEditMode==ObdaLin.Framework.tagEditMode.Normal && _securityEdit)
			{
				_SelectBoxIndex = -1;

				// BeginEdit keeps the changes as a proposed version until the edit is ended or
				// cancelled.
				_ExchTable.DataTable.Rows[_ExchTable.Position].BeginEdit();

				DataEditMode = ObdaLin.Framework.tagEditMode.Edit;

				SetTextBoxFocus();
				this.flg_save = true;
				this.SetButtonCommand();

				BeforeActionEventArgs beforeActionEventArgs = new BeforeActionEventArgs();
				this.OnBeforeAction(beforeActionEventArgs);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("无此修改资料权限!","修改");
				this.SetButtonCommand();
			}
		}

		//砿庁效住奕坂
		private bool DeleteAsk()
		{
			DialogResult result;
			// The default button is No, so pressing Enter alone does not delete.
			result=MessageBox.Show("確定刪除?","刪除",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			bool flag=false;
			if(result==DialogResult.Yes)
			{
				flag=true;
			}
			return(flag);
		}
		
		//采除
		public bool DataDelete()
		{
			// Returns true only when the row was deleted and saved and AfterDataDelete was raised;
			// every refusal returns false.
			if(_ExchTable == null || _ExchTable.DataTable == null) 
			{
				//抄慎貽嬉肯可書
				this.SetButtonCommand();
				return false;
			}

			if(_ExchTable.DataTable.Rows.Count==0)
			{
				this.SetButtonCommand();
				return false;
			}

			if(_DataEditMode == ObdaLin.Framework.tagEditMode.Normal && _securityDelete && _ExchTable.DataTable.Rows.Count>0 && _ExchTable.Position>-1)
			{
				// Rows confirmed through sure_yn are never deleted.
				if(!this.CheckSure())
				{
					//塘慎寄襖尼定
					if(DeleteAsk())
					{
						//塘慎橿乎叙強宅塘慎裟
						BeforeDataDeleteEventArgs beforeDataDeleteEventArgs = new BeforeDataDeleteEventArgs();
						// CalcelDelete starts true, so the delete goes ahead only when a
						// BeforeDataDelete handler sets it to false. With no handler, the delete
						// is refused and the failure message is shown.
						beforeDataDeleteEventArgs.CalcelDelete=true;
						this.OnBeforeDataDelete(beforeDataDeleteEventArgs);
						if(!beforeDataDeleteEventArgs.CalcelDelete)
						{
							// Set on the field rather than the property, so the children are not
							// put back into an edit state for Delete.
							this._DataEditMode=ObdaLin.Framework.tagEditMode.Delete;
							// Reading the current values of a deleted DataRow throws, so the
							// indexer is given a detached copy to serve while the delete is saved.
							this._DataRow=_ExchTable.DataTable.NewRow();
							this._DataRow.ItemArray=_ExchTable.DataTable.Rows[_ExchTable.Position].ItemArray;						
							_ExchTable.DataTable.Rows[_ExchTable.Position].Delete();
							// DataSave accepts the deletion at once, and SaveRow is not raised on
							// this path. _DataRow has already been cleared by the time
							// AfterDataDelete fires.
							this.DataSave();
						
							AfterDataDeleteEventArgs afterDataDeleteEventArgs = new AfterDataDeleteEventArgs();
							this.OnAfterDataDelete(afterDataDeleteEventArgs);
							return true;
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("资料删除失败！","删除");
						}
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("资料已确认！不可删除！","删除");
				}

			}
			else
			{
				System.Windows.Forms.MessageBox.Show("无此删除资料权限!","删除");
			}
			return false;
		}

		
		/// <summary>
		/// Single: focuses the first tab-stop box, since -1 is below every TabIndex. Multi: only in
		/// Append mode, each grid starts editing column 0 of the current row.
		/// </summary>
		private void SetTextBoxFocus()
		{
			if(_ContainerType==tagContainerType.Single)
			{
				SetTextBoxDown(-1);
			}
			else
			{
				foreach (InputDataGrid f in this.Controls.OfType<InputDataGrid>())
				{
					if(_DataEditMode == ObdaLin.Framework.tagEditMode.Append)
					{
						f.BeginEditText(0,_ExchTable.Position);
					}
				}
			}
		}
	
		//貧企陪蛍
		public bool DataUpdate()
		{
			// Acts only while editing with flg_save set. The result is false only when CheckData
			// fails; no changes, a delete, a passed check and a failed default check all return
			// true.
			bool result=true;
			if(_DataEditMode!=ObdaLin.Framework.tagEditMode.Normal && flg_save)
			{
				// Pushes values still held in the bound controls into the row before looking for
				// changes.
				_Binding.EndCurrentEdit();

				// GetChanges returns null when nothing changed; in that case no event fires and
				// the container stays in its edit mode.
				DataTable dtMain=_ExchTable.DataTable.GetChanges();
				if(dtMain!=null)
				{
					// Deletions skip validation and go straight to SaveRow.
					if(_DataEditMode==ObdaLin.Framework.tagEditMode.Delete)
					{
						SaveRowEventArgs saveRowEventArgs = new SaveRowEventArgs();
						this.OnSaveRow(saveRowEventArgs);
					}
					else if(ValidateUtil.DataRowCheckDefault(dtMain))
					{
						if(CheckData())
						{
							SaveRowEventArgs saveRowEventArgs = new SaveRowEventArgs();
							this.OnSaveRow(saveRowEventArgs);
						}
						else
						{
							result = false;
						}
					}
					else
					{
						// When ValidateUtil.DataRowCheckDefault rejects the changes, the edit is
						// abandoned as if Escape had been pressed.
						this.DataUndo();
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Single: returns the first box whose DataColumnName matches without regard to case.
		/// Multi: asks each grid in turn and returns the last grid's answer, null included.
		/// </summary>
		public InputTextBox GetTextBox(string columnName)
		{
			columnName = columnName.ToLower();
			InputTextBox result=null;
			if(_ContainerType == tagContainerType.Single)
			{
				foreach (Control c in this.Controls)
				{          
					if(c is InputTextBox)
					{
						InputTextBox cTextBox=(InputTextBox)c;
						if(columnName == cTextBox.DataColumnName.ToLower())
						{
							result = cTextBox;
							break;
						}
					}
				}
			}
			else
			{
				foreach (Control c in this.Controls)
				{
					if(c is InputDataGrid)
					{
						InputDataGrid f=(InputDataGrid)c;
						result = f.GetTextBox(columnName);
					}
				}
			}
			return result;
		}

		//槻計槌プログラムのみ
		private bool CheckData()
		{
			// The form's caption titles every message, so FindForm must find a form.
			string msgHead=this.FindForm().Text;
			// Without both a TableName and a KeyList nothing is checked, and the row passes.
			if(TableName.Length != 0 && KeyList.Length != 0)
			{
				String[] mKeys	= KeyList.Split(',');
				String mKeyList	="";
				String mKeyValue="";
				for(int i=0;i<mKeys.Length;i++)
				{
					// Takes the part after the last dot: "h.doc_no" gives "doc_no", and "doc_no"
					// stays whole because LastIndexOf returns -1 and -1 plus 1 is 0.
					String ColumnName=mKeys[i].Substring(mKeys[i].LastIndexOf(".")+1);
					InputTextBox txb=GetTextBox(ColumnName);
					if(txb != null)
					{
						// A key box whose DataKeyInType is not Normal ends the check at once with
						// success, so later keys and the duplicate lookup are skipped.
						if(txb.DataKeyInType != ObdaLin.Framework.tagKeyInType.Normal)
						{
							return true;
						}
					}
					// Key values come from the row through the indexer, not from the text in the
					// box.
					String TextValue= this[ColumnName].ToString();
					if(TextValue.Length==0)
					{
						System.Windows.Forms.MessageBox.Show(ColumnName+" 不可空白!!" ,msgHead);
						return false;
					}

					mKeyList+=ColumnName+",";
					mKeyValue+=TextValue +",";
				}
                
				//芝怜Key址旗奕坂
				mKeyList	= mKeyList.Substring(0,mKeyList.Length-1);
				// The loop has added at least one name and value by this point, each followed by a
				// comma, which these lines drop; for example, "doc_no,seq" and "A01,3".
				mKeyValue	= mKeyValue.Substring(0,mKeyValue.Length-1);
				
				// The row's guid is passed along with the key values. A non-null MsgString is
				// shown as the failure; otherwise IsRecordExist set to true means a duplicate key.
				RecordExist recordExist = ObdaLin.ClientLibrary.Clientlib.IsRecordExist(TableName,mKeyList,mKeyValue,this["guid"].ToString());
				if(recordExist.MsgString != null)
				{
					MessageBox.Show (recordExist.MsgString,msgHead);
					return false;
				}

				if(recordExist.IsRecordExist)
				{
					MessageBox.Show("主Key值不可重复!!", msgHead);
					return false;
				}
			}
			return true;
		}

		//卅剣喃舗
		public ExchTable PackRow()
		{
			// Returns a one-row ExchTable holding a copy of the current row in a clone of the
			// table schema, or null when there is no current row. The copy is a new row in the
			// Added state, and an ExchTable must already be assigned.
			DataTable dt;
			DataRow dr;
            ExchTable exchTable;

			if(_ExchTable.Position<0 || _ExchTable.Position > _ExchTable.DataTable.Rows.Count-1 || _ExchTable.DataTable.Rows.Count <=0 )
			{
				return null;
			}

			dt = ExchTable.DataTable.Clone();
			dr = dt.NewRow();
			dr.ItemArray=_ExchTable.DataTable.Rows[_ExchTable.Position].ItemArray;
			dt.Rows.Add(dr);
			exchTable = new ExchTable();
			exchTable.DataTable = dt;
			return exchTable;
		}

		//詞側査側
		public void DataSave()
		{
			// AcceptChanges commits every pending row at once: added and edited rows become
			// unchanged, and deleted rows are removed.
			_ExchTable.DataTable.AcceptChanges();
			flg_save=false;
			// The former mode is kept before DataEditMode is reset, because only a delete leads to
			// the step back below.
			ObdaLin.Framework.tagEditMode formerMode=this.DataEditMode;
			DataEditMode=ObdaLin.Framework.tagEditMode.Normal;

			if(formerMode==ObdaLin.Framework.tagEditMode.Delete)
			{
				if(ContainerType==tagContainerType.Single)
				{
					// After a Single delete the container moves back one row, which on a BaseForm
					// may raise LoadBlock.
					DBMove(ObdaLin.Framework.tagDBMoveMethod.Back);
				}
			}

			this._Discardflg=false;
			this._DataRow=null;
			SetButtonCommand();
		}

		//夕咀侭暦
		public void DataUndo()
		{
			// CancelEdit is raised before RejectChanges, so handlers still see the edited values.
			if(_ExchTable == null)
			{
				return;
			}

			if(_ExchTable.DataTable==null)
			{
				return;
			}
			
			// Detached so the rebinding below does not run the PositionChanged handler; it is
			// attached again at the end to whichever manager is then current.
			_Binding.PositionChanged -= new System.EventHandler(this._Binding_PositionChanged);
			CancelEditEventArgs cancelEditEventArgs = new CancelEditEventArgs();
			this.OnCancelEdit(cancelEditEventArgs);
			// RejectChanges removes rows added since the last AcceptChanges and restores edited
			// and deleted ones.
			_ExchTable.DataTable.RejectChanges();
			if(_Discardflg)
			{
				// The snapshot replaces the table object, so the manager for the new DataTable has
				// to be fetched and the children rebound.
				_ExchTable.DataTable=_OldSource.Copy();
				_ExchTable.DataTable.AcceptChanges();
				_Binding = this.BindingContext[_ExchTable.DataTable];
				if( _ExchTable.DataTable.Rows.Count>0)
				{
					_Binding.Position =0;
					_ExchTable.Position =0;					
				}
				ControlsBindings();
				_Discardflg=false;
				// The first row is shown again: a detail container follows it as after a move.
				this.OnBrowerChange(new BrowerChangeEventArgs());
			}

			// The snapshot is dropped even when no restore took place.
			_OldSource=null;
			this.flg_save=false;
			this._DataRow=null;
			DataEditMode=ObdaLin.Framework.tagEditMode.Normal;
			SetButtonCommand();
			_Binding.PositionChanged += new System.EventHandler(this._Binding_PositionChanged);
		}

		//節燕
		public bool DataDoSure()
		{
			// Confirms the current row on the server after a Yes/No prompt. AfterDataDoSure is
			// raised on every path, carrying true only when the server call was made.
			bool returnvalue=false;
			if(_securitySure)
			{
				// Rows already confirmed, with "y" in any case, are reported and left alone.
				if(this["sure_yn"].ToString().ToUpper()=="Y")
				{
                    System.Windows.Forms.MessageBox.Show ("资料已确认!!");
				}
				else
				{
					if(MessageBox.Show ("是否确认??","确认",MessageBoxButtons.YesNo)==DialogResult.Yes)
					{
						// The three values Clientlib.DoSure returns are written through the
						// indexer, which also refreshes the matching text boxes.
						string[] sSureResult = ObdaLin.ClientLibrary.Clientlib.DoSure(TableName,this["guid"].ToString());
						this["sure_yn"]= sSureResult[0];
						this["sure_user"]= sSureResult[1];
						this["sure_date"]= sSureResult[2];
						returnvalue=true;
					}
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("无此确认资料权限!","确认");
				SetButtonCommand();
			}

			this.OnAfterDataDoSure(new AfterDataDoSureEventArgs(returnvalue));
			return returnvalue;
		}

		//昇隆畠蕉匂賊竃際Browバ
		private bool isBaseBrow()
		{
			// False when the panel is not on a form or the form is not a BaseBrow; isBaseForm
			// below does the same for BaseForm.
			bool flag=false;
			Form frm=this.FindForm();
			if(frm is BaseBrow)
			{
				flag=true;
			}
			return(flag);
		}
		//昇隆畠蕉匂賊竃際 From俳
		private bool isBaseForm()
		{
			bool flag=false;
			Form frm=this.FindForm();
			if(frm is BaseForm)
			{
				flag=true;
			}
			return(flag);
		}
		//值喃孚prnFrmより議昇隆,昇隆畠蕉仟匂賊竃際Browバ喝返炎.
		private BaseBrow GetBaseBrow()
		{
			BaseBrow  frm=null;
			Form baseForm=this.FindForm();
			if(baseForm is BaseBrow)
			{
				frm=(BaseBrow  )baseForm;
			}
			return(frm);
		}
		//From俳
		private BaseForm GetBaseForm()
		{
			BaseForm frm=null;
			Form baseForm=this.FindForm();
			if(baseForm is BaseForm)
			{
				frm=(BaseForm)baseForm;
			}
			return(frm);
		}

		//女送prnFrmより議嬬尖のComponents・鯉コントロール議Buttons返喝
		private FunButtons GetButtons()
		{
			// Looks only at the form's direct children and returns the first FunButtons found, or
			// null.
			FunButtons r=null;
			Form baseForm=this.FindForm();
			for(int i=0;i<baseForm.Controls.Count;i++)
			{
				if(baseForm.Controls[i] is FunButtons)
				{
					r = (FunButtons)baseForm.Controls[i];
					break;
				}
			}
			return(r);
		}

		//辞幅慎入r,躯崔。From俳慎,彜蓑Buffer撹緬容幅叟S。
		private void SetSelectDataCon()
		{
			// Only a BaseForm records the selected container; any other form is left alone.
			if(isBaseForm())
			{
				BaseForm frm=GetBaseForm();
				frm.SelectDataCon=this;
				return;
			}
		}


		private void SetButtonCommand()
		{
			// The buttons' edit state mirrors flg_save.
			FunButtons f=GetButtons();
			if(f!=null)
			{
				f.IsEdit=flg_save;
			}
			// Every caller resyncs the cached position from the binding through here, even on
			// early-exit paths; a container that has never been bound has nothing to resync.
			if(_Binding != null)
				_ExchTable.Position = _Binding.Position;
		}

		//喟塀龍儀TextBox
		public void SetTextBoxDown(int index)
		{
			// Focuses the tab-stop text box with the smallest TabIndex above index; for example,
			// boxes at 2, 5 and 7 with index 2 give 5. Past the last box it calls DataUpdate
			// instead.
			if(_ContainerType == tagContainerType.Single)
			{
				bool found=false;
				int TabIndex=index;

				InputTextBox NextTextBox = new InputTextBox(), txb;

				foreach (Control c in this.Controls)
				{
					if(c is InputTextBox)
					{
						txb=(InputTextBox)c;
						// Only boxes with TabStop count, and a box at index itself is never picked
						// because the comparison is strict.
						if(txb.TabStop && txb.TabIndex > index )
						{
							if (!found)
							{
								TabIndex = txb.TabIndex;
								NextTextBox = txb;
								found=true;
							}
							else
							{
								if (txb.TabIndex < TabIndex)
								{
									TabIndex=txb.TabIndex;
									NextTextBox =  txb;
								}
							}
						}
					}
				}
				// If TabIndex still equals index, no box was found.
				if(TabIndex!=index)
				{
					_SelectBoxIndex = NextTextBox.TabIndex;
					NextTextBox.Focus();
				}
				else
				{
					// Moving past the last field runs DataUpdate on the edit.
					this.DataUpdate();
				}
			}
            else
			{
				foreach (Control c in this.Controls)
				{
					if(c is InputDataGrid)
					{
						InputDataGrid f=(InputDataGrid)c;
						f.SetNextCurrentCell();
					}
				}

			}
		}

		//郡仟匂R
		public void ReLoad()
		{
			// Single containers reload through DBMove with ReLoad.
			if(_ContainerType==tagContainerType.Single)
			{
				DBMove(ObdaLin.Framework.tagDBMoveMethod.ReLoad);
			}
			else
			{
				// Multi-row reload repeats the last move method.
				OnLoadBlock(new LoadBlockEventArgs(_LoadMethod));
			}
		}

		//徭強僉夲Binding数酔佚連
		public void DBMove(ObdaLin.Framework.tagDBMoveMethod LoadMethod)
		{
			// The host form's type picks the strategy: a BaseForm steps within the loaded block
			// where it can, and a BaseBrow loads on every move. On any other form nothing happens.
			if(isBaseForm())
			{
				DBMoveMethod(LoadMethod);
			}
			else if(isBaseBrow())
			{
				PGMoveMethod(LoadMethod);
			}
		}
		private void DBMoveMethod(ObdaLin.Framework.tagDBMoveMethod LoadMethod)
		{
			BaseForm f=GetBaseForm();
			if(f!=null)
			{
				f.SelectDataCon=this;
			}

			// Without a LoadBlock handler the move is ignored and _LoadMethod keeps its old value.
			if(LoadBlock==null)
			{
				return;
			}

			this._LoadMethod=LoadMethod;
			// With no table yet, any move first asks the handler for data and then raises
			// BrowerChange.
			if(_ExchTable == null &&LoadBlock !=null) 
			{
				LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
				this.OnBrowerChange(new BrowerChangeEventArgs());
				return;
			}

            switch(LoadMethod)
			{
				case ObdaLin.Framework.tagDBMoveMethod.First:
					if(!ExchTable.SqlBof)
					{
						LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
						_Binding.Position = 0;
					}
					break;
				// Back steps within the block while it can and asks for the previous block at row
				// 0; for example, with three rows at position 2, Back moves to 1 without loading.
				// Nothing happens while ExchTable.SqlBof is set.
				case ObdaLin.Framework.tagDBMoveMethod.Back: 
					if(!ExchTable.SqlBof)
					{
						if(_Binding.Position <= 0)
						{
							LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
						}
						else
						{
							_Binding.Position -= 1;
						}
					}
					break;
				// Next steps within the block and loads the next block only from the last row,
				// then shows that block's last row.
				case ObdaLin.Framework.tagDBMoveMethod.Next: 
					if(!ExchTable.SqlEof)
					{
						if(_Binding.Position == _ExchTable.DataTable.Rows.Count-1)
						{
							LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
							_Binding.Position =_ExchTable.DataTable.Rows.Count-1;
						}
						else
						{
							_Binding.Position +=1;
						}
					}
					else
					{
						// When SqlEof is already set, Next loads the last block instead, unless
						// SqlBof is set as well.
						if(!ExchTable.SqlBof)
						{
							LoadBlock(this,new LoadBlockEventArgs(tagDBMoveMethod.Last));
							_Binding.Position=_ExchTable.DataTable.Rows.Count-1;
						}
					}
					break;
				case ObdaLin.Framework.tagDBMoveMethod.Last: 
					if(!ExchTable.SqlEof)
					{
						LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
						_Binding.Position = _ExchTable.DataTable.Rows.Count-1;
					}
					break;
				// ReLoad always reloads; None and any other value skip the switch and only raise
				// BrowerChange.
				case ObdaLin.Framework.tagDBMoveMethod.ReLoad: 
					LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
					break;
			}
			// BrowerChange follows every move that got past the handler check.
			this.OnBrowerChange(new BrowerChangeEventArgs());
		}
		/// <summary>
		/// Browse-form navigation: every method raises LoadBlock, without any SqlBof or SqlEof
		/// checks. Back and Next set the position to the first or last row before loading, and
		/// First sets it to 0 after loading.
		/// </summary>
		private void PGMoveMethod(ObdaLin.Framework.tagDBMoveMethod LoadMethod)
		{
			if(LoadBlock==null)
			{
				return;
			}

			this._LoadMethod=LoadMethod;
			if(_ExchTable == null &&LoadBlock !=null) 
			{
				LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
				this.OnBrowerChange(new BrowerChangeEventArgs());
				return;
			}

			switch(LoadMethod)
			{
				case ObdaLin.Framework.tagDBMoveMethod.First:
					LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
					_Binding.Position = 0;
					break;
				case ObdaLin.Framework.tagDBMoveMethod.Back: 
					_Binding.Position = 0;
					LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
					break;
				case ObdaLin.Framework.tagDBMoveMethod.Next: 
					_Binding.Position = _ExchTable.DataTable.Rows.Count-1;
					LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
					break;
				case ObdaLin.Framework.tagDBMoveMethod.Last: 
					LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
					break;
				case ObdaLin.Framework.tagDBMoveMethod.None: 
				case ObdaLin.Framework.tagDBMoveMethod.ReLoad: 
					LoadBlock(this,new LoadBlockEventArgs(LoadMethod));
					break;
			}
			this.OnBrowerChange(new BrowerChangeEventArgs());
		}

		/// <summary>
		/// True from PreInsert or PreUpdate until DataSave or DataUndo; DataUpdate does nothing
		/// while it is false.
		/// </summary>
		private bool flg_save = false;
		private string m_TableName="";

		//Esc: 取消编辑
		public void KeyEscape()
		{
			this.DataUndo();
		}

		/// <summary>
		/// Escape or Cancel pressed inside the panel, with or without Alt (WM_SYSKEYDOWN), runs
		/// DataUndo and is marked handled so it goes no further up the form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			int WM_KEYDOWN = 0x100; 
			int WM_SYSKEYDOWN = 0x104; 

			if(msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN) 
			{ 
				switch(keyData) 
				{ 
					case Keys.Escape: 
					case Keys.Cancel: 
						this.DataUndo(); //覗因Escキ-DataUndo芝恬 
						return true; 
				} 
			} 
			return base.ProcessCmdKey(ref msg, keyData); 
		}

        /// <summary>
        /// Runs whenever the bound row changes. During an edit it calls DataUpdate first, then
        /// copies the new position into ExchTable.Position.
        /// </summary>
        private void _Binding_PositionChanged(object sender, EventArgs e)
        {
            // Detached during DataUpdate so position changes made there do not re-enter this
            // handler.
            _Binding.PositionChanged -= new System.EventHandler(this._Binding_PositionChanged);
            if (_ExchTable.DataTable != null && _ExchTable.DataTable.Rows.Count > 0 && _DataEditMode != ObdaLin.Framework.tagEditMode.Normal)
            {
                this.DataUpdate();
            }
            _ExchTable.Position = _Binding.Position;
            _Binding.PositionChanged += new System.EventHandler(this._Binding_PositionChanged);
        }
	}
}
