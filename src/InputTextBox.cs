/*
 * Runs a captioned input box that binds a text box to a column of a DataContainer's ExchTable and
 * checks what the user types before it reaches the row. When the box is entered, OnEnter records
 * its TabIndex as the container's SelectBoxIndex and rebinds it to the data column, and
 * textBox_Enter colours it and raises CheckIn. Key presses are masked by DataUtil, and TextChanged
 * reformats date and time text and truncates text to the column's maximum length. When the box is
 * left, textBox_Validating runs chkOut, which raises CheckOut, rejects blank or duplicate keys,
 * looks up OnlyText values and normalises dates and times; a rejection cancels validation and
 * keeps the focus. textBox_Validated then binds the box to its display column, and the focus and
 * validation handlers return early while no DataContainer is set.
 */
namespace ObdaLin.Controls
{
	using System;
	using System.Drawing ;
	using System.ComponentModel ;
	using System.Windows.Forms ;
	using ObdaLin.Framework ;
	using System.Data ;
	
	/// <summary>
	/// CheckOut, CheckIn and WinBeforeSelect are raised on this control only when the container's
	/// ContainerType is Single; otherwise each InputDataGrid among the container's controls is
	/// called with the same event arguments instead.
	/// </summary>
	[DefaultEvent("CheckOut")]
	public class InputTextBox : System.Windows.Forms.UserControl
	{
		// Event
		public event CheckOutEventHandler CheckOut ;
		public event WinBeforeSelectEventHandler WinBeforeSelect ;
		public event CheckInEventHandler CheckIn ;
		/// <summary>
		/// Handlers run only while e.VailDateOK is true; chkOut builds the arguments with the
		/// current text and true, then reads VailDateOK and NewValue back after the call.
		/// </summary>
		protected virtual void OnCheckOut(CheckOutEventArgs e) 
		{
			if (CheckOut != null  && e.VailDateOK) 
				CheckOut(this, e) ;
		}
		protected virtual void OnWinBeforeSelect(WinBeforeSelectEventArgs e) 
		{
			if (WinBeforeSelect != null) 
				WinBeforeSelect(this, e) ;
		}
		protected virtual void OnCheckIn(CheckInEventArgs e) 
		{
			if (CheckIn != null) 
				CheckIn(this, e) ;
		}


		private bool _securityBrow = true;
        [DefaultValue(true)]
		[Browsable(false)]
		public bool SecurityBrow
		{
			get
			{
				return _securityBrow;
			}
			set
			{
				_securityBrow = value;
			}
		}
		
		private bool _securityAdd = true;
        [DefaultValue(true)]
		[Browsable(false)]
		public bool SecurityAdd
		{
			get
			{
				return _securityAdd;
			}
			set
			{
				_securityAdd = value;
			}
		}

		private bool _securityEdit = true;
		[Browsable(false)]
		[DefaultValue(true)]
		public bool SecurityEdit
		{
			get
			{
				return _securityEdit;
			}
			set
			{
				_securityEdit = value;
			}
		}

		private bool _securityDelete = true;
		[Browsable(false)]
		[DefaultValue(true)]
		public bool SecurityDelete
		{
			get
			{
				return _securityDelete;
			}
			set
			{
				_securityDelete = value;
			}
		}


		public Font CaptionFont
		{
			get
			{
				return label.Font;
			}
			set
			{
				label.Font = value;
			}
		}
		public Font DataFont
		{
			get
			{
				return textBox.Font;
			}
			set
			{
				textBox.Font = value;
			}
		}

		/// <summary>
		/// Set to the designed Height in the constructor; afterwards it is only stored and
		/// returned.
		/// </summary>
		private int _PreferredHeight;
		[Browsable(false)]
		public int PreferredHeight
		{
			get
			{
				return _PreferredHeight;
			}
			set
			{
				_PreferredHeight = value;
			}
		}

		private ObdaLin.Framework.OpenWinStyle _OpenWindow;
		public ObdaLin.Framework.OpenWinStyle OpenWindow
		{
			get
			{
				return _OpenWindow;
			}
			set
			{
				_OpenWindow = value;
			}
		}
        
		/// <summary>
		/// When false, TextBoxPaint blanks the label and sizes it to zero, so the text box takes
		/// the whole width left of the button.
		/// </summary>
		[DefaultValue(true)]
		[Browsable(false)]
		public bool CaptionVisible
		{
			get
			{
				return label.Visible ;
			}
			set
			{	
				label.Visible = value ;                
			}
		}

		/// <summary>
		/// The Reset and ShouldSerialize pairs let the designer restore each property to its
		/// default and leave that default out of generated code; here the default is None.
		/// </summary>
		private void ResetScrollBars()
		{
			this.ScrollBars = ScrollBars.None;
		}
		private bool ShouldSerializeScrollBars()
		{
			return(!this.ScrollBars.Equals(ScrollBars.None));
		}
		public ScrollBars ScrollBars 
		{
			get
			{
				return textBox.ScrollBars;
			}
			set
			{
				textBox.ScrollBars = value ;
			}
		}

		[DefaultValue( false )]
		public bool Multiline 
		{
			get
			{
				return textBox.Multiline;
			}
			set
			{
				textBox.Multiline = value ;
			}
		}

		private void ResetBorderStyle()
		{
			this.BorderStyle = BorderStyle.Fixed3D;
		}
		private bool ShouldSerializeBorderStyle()
		{
			return(!this.BorderStyle.Equals(BorderStyle.Fixed3D));
		}
		public BorderStyle BorderStyle 
		{
			get
			{
				return textBox.BorderStyle;
			}
			set
			{
				textBox.BorderStyle = value ;
			}
		}


		/// <summary>
		/// Supplies the edit mode, ExchTable, KeyList, TableName and field indexer that most of the
		/// box's logic reads; the key, binding and look-up paths use it without a null check.
		/// </summary>
		private DataContainer _DataContainer=null ;
		[Browsable(false)]
		[DefaultValue(null)]
		public ObdaLin.Controls.DataContainer DataContainer
		{
			get
			{
				return _DataContainer ;
			}
			set
			{
				_DataContainer = value ;
			}
		}


		private void ResetSelectMode()
		{
			this.SelectMode = ObdaLin.Framework.tagSelectMode.None;
		}
		private bool ShouldSerializeSelectMode()
		{
			return(!this.SelectMode.Equals(ObdaLin.Framework.tagSelectMode.None));
		}
		/// <summary>
		/// Locked and OnlyText enable the pick window in OpenWin and the peach entry colour;
		/// OnlyText also makes chkOut check that the typed value exists.
		/// </summary>
		public ObdaLin.Framework.tagSelectMode SelectMode
		{
			get
			{
				return _SelectMode ;
			}
			set
			{
				_SelectMode = value ;
			}
		}
        private ObdaLin.Framework.tagSelectMode _SelectMode ;

		/// <summary>
		/// Takes effect at the next paint, where TextBoxPaint shows or hides the button and narrows
		/// the text box by its width.
		/// </summary>
		[DefaultValue( false )]
		public bool WinCmdBtn
		{
			get
			{
				return _WinCmdBtn ;
			}
			set
			{
				_WinCmdBtn = value ;
				if (DesignMode)
				{
					Invalidate( ) ;
				}
			}
		}
		private bool _WinCmdBtn ;

		
		/// <summary>
		/// Passed to Client.CallForm when the button is clicked; an empty value makes the click do
		/// nothing.
		/// </summary>
		[DefaultValue("")]
		public string WinCmdProg
		{
			get
			{
				return _WinCmdProg ;
			}
			set
			{
				_WinCmdProg = value ;
			}
		}
		private string _WinCmdProg = "" ;

		
		/// <summary>
		/// When true, chkOut rejects an empty value: blank text, or zero for Integer and Decimal.
		/// chkOut sets it to true for any column listed in the container's KeyList.
		/// </summary>
		[DefaultValue( false )]
		public bool DataAllowBlank
		{
			get
			{
				return _DataAllowBlank ;
			}
			set
			{
				_DataAllowBlank = value ;
			}
		}
		private bool _DataAllowBlank ;

		private void ResetDataType()
		{
			this.DataType = ObdaLin.Framework.tagDataType.Text;
		}
		private bool ShouldSerializeDataType()
		{
			return(!this.DataType.Equals(ObdaLin.Framework.tagDataType.Text));
		}
		/// <summary>
		/// Chooses the key mask, the reformatting in TextChanged and the normalisation and
		/// empty-mask rules in chkOut.
		/// </summary>
		public ObdaLin.Framework.tagDataType DataType
		{
			get
			{
				return _DataType ;
			}
			set
			{
				_DataType = value ;
			}
		}
		private ObdaLin.Framework.tagDataType _DataType  ;

		private void ResetDataKeyInType()
		{
			this.DataKeyInType = ObdaLin.Framework.tagKeyInType.Normal;
		}
		private bool ShouldSerializeDataKeyInType()
		{
			return(!this.DataKeyInType.Equals(ObdaLin.Framework.tagKeyInType.Normal));
		}
		/// <summary>
		/// Read by TextEditMode: AutoInc and AutoBuildWithSysGUID make the box read-only when
		/// adding, ReadOnly and AutoBuildWithSysGUID when editing.
		/// </summary>
		public ObdaLin.Framework.tagKeyInType DataKeyInType
		{
			get
			{
				return _DataKeyInType  ;
			}
			set
			{
				_DataKeyInType  = value ;
			}
		}
		private ObdaLin.Framework.tagKeyInType _DataKeyInType ;


		/// <summary>
		/// Compared lower-cased against the container's KeyList and column names. In the designer
		/// the box shows the tab index and column, for example "3(code)".
		/// </summary>
		private string _DataColumnName = "" ;
		[DefaultValue( "" )]
		public string DataColumnName
		{
			get
			{
				return _DataColumnName ;
			}
			set
			{
				_DataColumnName = value ;
				if (DesignMode)
				{
					textBox.Text = this.TabIndex.ToString( ) + "(" + value + ")" ;
					Invalidate( ) ;
				}
			}
		}

		/// <summary>
		/// The label shows this text at every paint, not only in the designer, and it also opens
		/// the tooltip and every rejection message.
		/// </summary>
		private string _DataCaption ;
		[DefaultValue( "" )]
		public string DataCaption
		{
			get
			{
				return _DataCaption ;
			}
			set
			{
				_DataCaption = value ;
				if (DesignMode)
				{
					label.Text = value ;
					Invalidate( ) ;
				}
			}
		}

		/// <summary>
		/// Setting it fires the text box's TextChanged handlers, so a value written while they are
		/// attached is reformatted and may be truncated.
		/// </summary>
		[Browsable(false)]
		public string DataText
		{
			get
			{
				return textBox.Text ;
			}
			set
			{
				textBox.Text = value ;
			}
		}

		private string _WinSelectSource = "" ;
		[DefaultValue( "" )]
		public string WinSelectSource
		{
			get
			{
				return _WinSelectSource ;
			}
			set
			{
				_WinSelectSource = value ;
			}
		}
		private string _WinTitle = "" ;
		[DefaultValue( "" )]
		public string WinTitle
		{
			get
			{
				return _WinTitle ;
			}
			set
			{
				_WinTitle = value ;
			}
		}

		/// <summary>
		/// Its first comma-separated entry is the look-up key. OpenWin strips any prefix up to the
		/// last dot ("t.code,name" gives "code"), while GetSelectValue passes the entry unchanged
		/// ("t.code").
		/// </summary>
		private string _WinOrderKey = "" ;
		[DefaultValue( "" )]
		public string WinOrderKey
		{
			get
			{
				return _WinOrderKey ;
			}
			set
			{
				_WinOrderKey = value ;
			}
		}
		private string _WinColumnWidth = "" ;
		[DefaultValue( "" )]
		public string WinColumnWidth
		{
			get
			{
				return _WinColumnWidth ;
			}
			set
			{
				_WinColumnWidth = value ;
			}
		}
		/// <summary>
		/// A name starting with "@" is never bound by BindData; chkOut strips the "@" and writes
		/// the looked-up second column into that container field.
		/// </summary>
		private string _DisplayColumnName = "" ;
		[DefaultValue( "" )]
		public string DisplayColumnName
		{
			get
			{
				return _DisplayColumnName ;
			}
			set
			{
				_DisplayColumnName = value ;
			}
		}
		private string _DataDefault = "" ;
		[DefaultValue( "" )]
		public string DataDefault
		{
			get
			{
				return _DataDefault ;
			}
			set
			{
				_DataDefault = value ;
			}
		}

		/// <summary>
		/// Set by BindData: true when the box could be bound. It gates the checks in
		/// textBox_Validating and textBox_Enter, and a false value paints the box red on entry.
		/// </summary>
		private bool m_IsColumnExist = false ;
		/// <summary>
		/// Holds the last looked-up rows: cleared by OnEnter, filled by GetSelectValue or OpenWin,
		/// and read by WinValue.
		/// </summary>
		private System.Data.DataTable m_WinDataTable=null ;
		
		// Event
		public event System.EventHandler InputChanged;

		// Event functions
		protected virtual void OnChanged(EventArgs e)
		{
			if (InputChanged != null) 
				InputChanged(this,e);
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button btnCmd;
		/// <summary>
		/// True only while ProcessCmdKey handles Escape, so the validation that Escape's focus
		/// change causes skips chkOut.
		/// </summary>
		private bool m_IsCancel = false ;
		/// <summary>
		/// Set by textBox_Validating to the result of the last check; textBox_GotFocus and the
		/// queued refocus read it.
		/// </summary>
		private bool m_IsCheckFailed = false ;
		/// <summary>
		/// The last character typed; TextChanged passes it to DataUtil.TextLastStart to place the
		/// caret in masked date and time text.
		/// </summary>
		private char m_Char ;

		public InputTextBox()
		{
			InitializeComponent();
			// The tooltip is not added to components, so Dispose releases it separately.
			toolTip = new System.Windows.Forms.ToolTip() ;
			toolTip.AutoPopDelay =5000;
			toolTip.InitialDelay =400;
			toolTip.ReshowDelay =100;
			
			label.Text = "";
			textBox.BackColor =Color.White ;
			_PreferredHeight = Height ;
			textBox.KeyPress +=new KeyPressEventHandler(textBox_KeyPress) ;
			// SetTextBoxValidating adds or removes this same handler. Removal by a new delegate
			// works because delegates with the same target and method compare equal.
			textBox.Validating +=new System.ComponentModel.CancelEventHandler(textBox_Validating) ;
			textBox.Validated +=new EventHandler(textBox_Validated) ;
			textBox.GotFocus +=new EventHandler(textBox_GotFocus) ;
			// This handler is detached and reattached around programmatic writes elsewhere in the
			// class. The anonymous handler on the next line is never detached, so InputChanged
			// fires for those writes too.
			textBox.TextChanged +=new EventHandler(textBox_TextChanged) ;
			textBox.TextChanged +=new EventHandler(delegate(object s, EventArgs e) { OnChanged(e); }) ;
			textBox.DoubleClick +=new EventHandler(textBox_DoubleClick) ;
			textBox.Enter+=new EventHandler(textBox_Enter) ;
			textBox.KeyDown +=new KeyEventHandler(textBox_KeyDown) ;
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
				toolTip.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			this.btnCmd = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(8, 8);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(42, 17);
			this.label.TabIndex = 0;
			this.label.Text = "label1";
			// 
			// textBox
			// 
			this.textBox.AutoSize = false;
			this.textBox.Location = new System.Drawing.Point(56, 0);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(100, 32);
			this.textBox.TabIndex = 1;
			this.textBox.Text = "textBox1";
			// 
			// btnCmd
			// 
			this.btnCmd.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnCmd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCmd.Font = new System.Drawing.Font("宋体", 5F);
			this.btnCmd.Location = new System.Drawing.Point(192, 0);
			this.btnCmd.Name = "btnCmd";
			this.btnCmd.Size = new System.Drawing.Size(24, 24);
			this.btnCmd.TabIndex = 2;
			this.btnCmd.Text = "...";
			this.btnCmd.Click += new System.EventHandler(this.btnCmd_Click);
			// 
			// InputTextBox
			// 
			this.Controls.Add(this.btnCmd);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.label);
			this.Name = "InputTextBox";
			this.Size = new System.Drawing.Size(216, 24);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Lays out the child controls at paint time. For example, with Width 216, a 42-pixel label
		/// and a visible 24-pixel button, the text box starts at x 42 and is 150 wide. With no
		/// caption, the label is collapsed to zero so the text box starts at 0.
		/// </summary>
		private void TextBoxPaint(Graphics g)
		{
			int wBtn = 0 ;	
			if (label.Visible)
			{
				label.Text=_DataCaption ;
			}
			else
			{
				label.Text="" ;    
			}
			if (label.Text.Length==0)
			{
				label.Top =0;
				label.Left =0 ;
				label.Height=0 ;
				label.Width =0 ;
			}
			else
			{
				// The text is measured with the control's Font, not CaptionFont. For a Height of
				// 24 and a text height of 17, the difference 7 is cast to int and halved by
				// integer division, giving Top 3.
				SizeF wLab = g.MeasureString(label.Text,this.Font);    
				label.Top =(int)(this.Height-wLab.Height)/2;
				label.Left =0 ;
				label.Height=this.Height ;
			}

			// Both branches set the same thing: the button is visible exactly when WinCmdBtn is
			// true, at design time and at run time.
			if (DesignMode)            
			{
				if (_WinCmdBtn)
				{
					btnCmd.Visible = true ;    
				}
				else
				{
					btnCmd.Visible = false ;    
				}

			}
			else  // Running
			{
				if (_WinCmdBtn)
					btnCmd.Visible = true ;
				else
					btnCmd.Visible = false ;

			}
			if (btnCmd.Visible)
				wBtn= btnCmd.Width;
			textBox.Top= 0 ;
			textBox.Left=label.Width;
			textBox.Height = Height ;
			textBox.Width = Width - label.Width - wBtn;  
		}

		/// <summary>
		/// Focused refers to the user control itself, not the inner text box, so the text is
		/// selected only when the outer control holds the focus.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			TextBoxPaint(e.Graphics);
			if (this.Focused) {
				textBox.SelectAll ();
			}
		}
		protected override void OnResize(EventArgs e)
		{
			// Repainting reruns TextBoxPaint, which is where the children are resized to the new
			// size.
			Invalidate();
			base.OnResize(e);
		}

		/// <summary>
		/// Backspace and Return always pass; for any other character DataUtil.DataTextMask decides,
		/// and a true result drops the character.
		/// </summary>
		private void textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			m_Char = e.KeyChar ;
			if ((int)e.KeyChar == (int)Keys.Back)
				return ;
			if ((int)e.KeyChar == (int)Keys.Return)
				return ;
			e.Handled = DataUtil.DataTextMask(_DataType,textBox, e.KeyChar) ;
		}
		/// <summary>
		/// F10 opens InputTextEdt on the current text. The edited text is written back only after
		/// OK, outside Browse mode and while the box is editable. TextChanged is detached during
		/// the write, so the text is neither reformatted nor truncated.
		/// </summary>
		private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.F10:
					InputTextEdt frmInputTextEdt = new InputTextEdt() ;
					frmInputTextEdt.TxtBox.Font =this.Font ;
					frmInputTextEdt.TxtBox.Text =DataText ;
					if (frmInputTextEdt.ShowDialog()==DialogResult.OK)
					{
						if (_DataContainer.DataEditMode != ObdaLin.Framework.tagEditMode.Browse)
						{
							if (textBox.ReadOnly==false)
							{
								textBox.TextChanged-=new EventHandler(textBox_TextChanged) ;
								textBox.Text=frmInputTextEdt.TxtString ;
								textBox.TextChanged +=new EventHandler(textBox_TextChanged) ; 
							}
						}
						frmInputTextEdt.Close();
					}
					frmInputTextEdt.Dispose() ;
					break;

			}		
		}
		/// <summary>
		/// Rewrites the text through DataUtil.DataTextChanged while editing or while the control
		/// has the focus. The handler detaches itself first so its own writes to Text do not
		/// re-enter it.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			int wStart ;
			string temp ;
			if (DesignMode)
				return ;
			if (_DataContainer == null)
				return ;
			textBox.TextChanged -=new EventHandler(textBox_TextChanged) ;
			if (_DataContainer.DataEditMode != ObdaLin.Framework.tagEditMode.Browse || this.Focused)
			{
				temp = textBox.Text ;
				// The caret position is taken before Text is replaced, because assigning Text
				// moves the caret; a negative position is treated as 0.
				wStart =textBox.SelectionStart ;
				if (wStart<0) 
					wStart=0 ;
				temp= DataUtil.DataTextChanged(DataType,temp);
				textBox.Text = temp ;
				switch (DataType)
				{
					case ObdaLin.Framework.tagDataType.Date :
					case ObdaLin.Framework.tagDataType.Month:
					case ObdaLin.Framework.tagDataType.Time:
					case ObdaLin.Framework.tagDataType.TimeMS:

						textBox.SelectionStart =	DataUtil.TextLastStart(textBox.Text,wStart,m_Char);
						break ;
					case ObdaLin.Framework.tagDataType.Text:
						// A maximum of 0 or less means no limit. With a limit of 5, "abcdefg"
						// becomes "abcde" and the caret returns to its earlier position.
						int wMaxLen = this.DataContainer.ExchTable.getColumnMaxLen(this.DataColumnName.ToLower()) ;
						if (wMaxLen>0 && textBox.Text.Length > wMaxLen)
						{
							string temp2="" ;
							// Copies at most wMaxLen characters and stops right after the first
							// tab, so "ab\tcdef" with a limit of 5 becomes "ab\t".
							for(int i= 0;i< wMaxLen;i++)
							{
								string wChar = textBox.Text.Substring(i,1) ;
								temp2 = temp2 + wChar ;
								if (wChar=="\t")
								{
									i=wMaxLen ;
								}
							}
							textBox.Text= temp2;  
							textBox.SelectionStart =wStart;
						}
						break;
				}
				textBox.TextChanged +=new EventHandler(textBox_TextChanged) ;
			}
		}
		/// <summary>
		/// Looks up the row on first use. It returns "" when there is no table, no row or no such
		/// column; otherwise it returns that column of the first row.
		/// </summary>
		public object WinValue(string colunmName)
		{
			if (m_WinDataTable==null)
			{
				GetSelectValue() ;    
			}
			if (m_WinDataTable==null)
			{
				return "" ;
			}
			if (m_WinDataTable.Rows.Count==0)
			{
				return "" ;
			}
			if (m_WinDataTable.Columns.IndexOf(colunmName)<0)
			{
				return "" ;
			}
			return m_WinDataTable.Rows[0][colunmName] ;
		}
		/// <summary>
		/// Fills m_WinDataTable only in OnlyText mode with non-empty text, and leaves it as it was
		/// in every other case. Enmu uses the whole WinOrderKey with GetEnmValue and copies column
		/// 1 of the first row into the DisplayColumnName field. Other types need a WinSelectSource
		/// and look up the first key entry.
		/// </summary>
		private void GetSelectValue()
		{
			if (this.SelectMode==ObdaLin.Framework.tagSelectMode.OnlyText)
			{
				if (this.DataText.Length>0)
				{
					if (this.DataType== ObdaLin.Framework.tagDataType.Enmu)
					{
						if (this._WinOrderKey.Length>0)
						{
							m_WinDataTable = Client.GetEnmValue(_WinOrderKey,this.DataText) ;
							if (m_WinDataTable.Rows.Count>0)
							{
								_DataContainer[DisplayColumnName] = m_WinDataTable.Rows[0][1].ToString();
							}
						}
					}
					else if (this._WinSelectSource.Length>0 && _WinOrderKey.Length>0)
					{
						string key =this._WinOrderKey.Split(',')[0] ;
						m_WinDataTable = Client.GetDataValue(this._WinSelectSource, key, this.DataText) ;
					}
				}
			}
		}
		/// <summary>
		/// Returns true when the value is rejected, which the caller turns into a cancelled
		/// validation. The steps run in order: CheckOut handlers, upper-casing and clearing of
		/// untouched masks, the blank check, the duplicate-key check, the OnlyText look-up, and
		/// date and time normalisation. The first failure shows a message titled with the form's
		/// caption and stops.
		/// </summary>
		private bool chkOut( )
		{
			string wFormText = this.FindForm().Text ;
			CheckOutEventArgs checkOutE = new CheckOutEventArgs(DataText,true)  ;
			if (this._DataContainer.ContainerType == tagContainerType.Single)
			{
				OnCheckOut(checkOutE) ;
				if (checkOutE.VailDateOK)
				{
					DataText =checkOutE.NewValue.ToString() ;
				}                                   
				else
				{
					return true ;    
				}
			}
			else
			{
				// Each InputDataGrid in the container sees the same arguments in turn. A later
				// grid therefore gets the NewValue an earlier one set, and the first rejection
				// ends the check.
				foreach (Control item in _DataContainer.Controls)
				{
					if (item is InputDataGrid)
					{
						InputDataGrid dataGrid = (InputDataGrid)item ;
						dataGrid.OnCheckOut(this,checkOutE) ;
						if (checkOutE.VailDateOK)
						{
							DataText =checkOutE.NewValue.ToString() ;
						}                                   
						else
						{
							return true ;    
						}
					}
				}
				
			}
			// A mask left untouched counts as empty, so "    /  /  " for a Date becomes "" before
			// the blank check.
			switch (_DataType)
			{
				case tagDataType.YesNo :
					DataText = DataText.ToUpper() ;
					break ;
				case tagDataType.Month :
					if (DataText == "    /  ")
						DataText ="" ;
					break ;
				case tagDataType.Date :
					if (DataText == "    /  /  ")
						DataText ="" ;
					break ;
				case tagDataType.Time :
					if (DataText == "  :  ")
						DataText ="" ;
					break ;
				case tagDataType.TimeMS :
					if (DataText == "  :  :  ")
						DataText ="" ;
					break ;
			}

			// No empty
			bool wIsKeyColumn = false ;
			// A column counts as a key when its lower-cased name is one of KeyList's names.
			string temp = _DataContainer.KeyList.ToLower() ;
			// KeyList is a comma-separated list of column names; with KeyList "Code,Line", the
			// column "line" is a key column.
			if (Array.IndexOf(temp.Split(','), _DataColumnName.ToLower())>-1)
			{
				DataAllowBlank = true ;
				wIsKeyColumn = true ; 
			}
			bool wIsEmpty=false ;
			if (DataAllowBlank)
			{
				switch (_DataType)
				{
					case tagDataType.Integer :
						// Blank text is empty as zero is; Convert.ToInt32 throws on it.
						if (DataText.Trim().Length==0 || Convert.ToInt32(DataText)==0)
						{
							wIsEmpty= true ;
						}
						break ;
					case tagDataType.Decimal :
						// A decimal such as "0.00" converts to zero and so counts as empty.
						if (DataText.Trim().Length==0 || Convert.ToDecimal(DataText)==0)
						{
							wIsEmpty= true ;
						}
						break ;
					default :
						if (DataText.Length==0)
						{
							wIsEmpty= true ;
						}
						break ;
				}
			}
			if (wIsEmpty)
			{
				MessageBox.Show( this.DataCaption + " 不能为空!!",wFormText)  ;
				return true ;
			}
			// Repeate
			if (wIsKeyColumn)
			{
				// The duplicate check runs only for the last name in KeyList and only when the
				// container has a TableName. The other keys' values from the container, followed
				// by this text, are joined by commas. With KeyList "code,line", a code of "A01"
				// and text "3", the values sent are "A01,3".
				if (_DataContainer.TableName.Length != 0)
				{
					temp = temp.ToLower() ;
					string[] wKeys = temp.Split(',') ;
					if (_DataColumnName.ToLower()==wKeys[wKeys.Length-1])
					{
						string wWhere="" ;
						bool wIsAllKeyValue=true ;
						for (int i=0; i< wKeys.Length-1;i++)
						{
							string tempstr = _DataContainer[wKeys[i]].ToString() ;
							// When an earlier key has no value yet, the duplicate check is skipped
							// rather than failed.
							if (tempstr.Length==0)
							{
								wIsAllKeyValue=false ;
								break ;
							}
							wWhere = wWhere + tempstr + "," ;    
						}
						if (wIsAllKeyValue)
						{
							wWhere = wWhere + DataText ;
							RecordExist recordExist =Client.IsRecordExist(_DataContainer.TableName,temp,wWhere,_DataContainer["guid"].ToString());
							
							// A non-null MsgString from the server is shown and rejects the value
							// before IsRecordExist is read.
							if (recordExist.MsgString != null)
							{
								MessageBox.Show(recordExist.MsgString ,wFormText)  ;
								return true ;   
							}
							if (recordExist.IsRecordExist)
							{
								MessageBox.Show( this.DataCaption + " 不可重复!!",wFormText)  ;
								return true ;    
							}
						}
					}
				}
			}
			// Select
			if (SelectMode== tagSelectMode.OnlyText)
			{
				// Both an empty WinOrderKey and empty text skip the look-up. When it runs, a
				// missing table or a missing row rejects the value.
				if (_WinOrderKey.Length>0 && DataText.Length>0)
				{
					GetSelectValue() ;           
					if (m_WinDataTable==null)
					{
						MessageBox.Show( this.DataCaption + " 无此资料!!",wFormText)  ;
						return true ;
					}
					if (m_WinDataTable.Rows.Count==0)
					{
						MessageBox.Show( this.DataCaption + " 无此资料!!",wFormText)  ;
						return true ;   
					}
					else
					{
						if (DisplayColumnName.Length>0)
						{
							string Display = DisplayColumnName.ToLower() ;
							if (Display.Substring(0,1)=="@")
							{
								Display = Display.Substring(1) ;
							}
							// Only when the display column exists in the container's table are the
							// row's first two columns written back, the code into this box's
							// column and the name into the display column.
							if (_DataContainer.ExchTable.DataTable.Columns.IndexOf(Display)>-1)
							{
								_DataContainer[this._DataColumnName]=m_WinDataTable.Rows[0][0].ToString();
								_DataContainer[Display] = m_WinDataTable.Rows[0][1].ToString();
							}
						}
					}
				}
			}
			// Date and time text is rewritten in a fixed form: a Month gets "/01" added so it
			// parses, then is written as the year, a slash and a two-digit month. Text that does
			// not parse goes to the catch block and rejects the value.
			try
			{
				switch (_DataType)
				{
					case tagDataType.Month :
						if (DataText.Length != 0)
						{
							DateTime wDate = Convert.ToDateTime(DataText + "/01");
							string wYear = wDate.Year.ToString();
							string wMonth = wDate.Month.ToString();
							if (wMonth.Length == 1)
							{
								wMonth = "0" + wMonth;
							}
							DataText = wYear + "/" + wMonth;
						}
						break;
					case tagDataType.Date :
						if (DataText.Length != 0)
						{
							DateTime wDate = Convert.ToDateTime(DataText);
							string wYear = wDate.Year.ToString();
							string wMonth = wDate.Month.ToString();
							string wDay = wDate.Day.ToString();
							if (wMonth.Length == 1)
							{
								wMonth = "0" + wMonth;
							}
							if (wDay.Length == 1)
							{
								wDay = "0" + wDay;
							}
							DataText = wYear + "/" + wMonth + "/" + wDay;
						}
						break;
					case tagDataType.Time :
						if (DataText.Length != 0)
						{
							DataText = DateTime.Parse(DataText) .ToShortTimeString();
							// A formatted time whose colon sits at index 1 has a one-digit hour,
							// so a zero is prefixed to give two digits.
							if (DataText.IndexOf(":") == 1)
							{
								DataText = "0" + DataText;
							}
						}
						break;
					case tagDataType.TimeMS  :
						if (DataText.Length != 0)
						{
							DataText = DateTime.Parse(DataText) .ToLongTimeString() ;
							if (DataText.IndexOf(":") == 1)
							{
								DataText = "0" + DataText;
							}
						}
						break;
				}
			}
			catch
			{
				MessageBox.Show( DataCaption + " 无此资料!!",wFormText)  ;
				return true ;    
			}
				
			return false ;
		}
		/// <summary>
		/// 联动用，没有检测是否需要调用。
		/// </summary>
		public void SetTextBoxValidating(bool flg)
		{
			// Adding when the handler is already attached registers it a second time, so one
			// validation would run chkOut twice.
			if (flg)
			{
				textBox.Validating+=new System.ComponentModel.CancelEventHandler(textBox_Validating) ;
			}
			else
			{
				textBox.Validating-=new System.ComponentModel.CancelEventHandler(textBox_Validating) ;
			}
		}
		/// <summary>
		/// Checks only outside Browse mode and for an editable box. It skips the check when the
		/// column is missing or Escape is in progress. TextChanged is detached during chkOut so the
		/// text it normalises is written unchanged.
		/// </summary>
		private void textBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_DataContainer == null)
				return ;
			if (_DataContainer.DataEditMode != ObdaLin.Framework.tagEditMode.Browse )
			{
				// A box bound to its display column is not being edited and holds no code to
				// check (Mono validates every box of a form that closes).
				if (textBox.ReadOnly==false && (textBox.DataBindings.Count == 0 || textBox.DataBindings[0].BindingMemberInfo.BindingField == _DataColumnName))
				{
					if (m_IsColumnExist && !m_IsCancel)
					{
						textBox.TextChanged-=new EventHandler(textBox_TextChanged) ;
						e.Cancel = chkOut();
						// Mono's binding, validated after this handler, would clear Cancel.
						foreach (Binding b in textBox.DataBindings) b.DataSourceUpdateMode = e.Cancel ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnValidation ;
						m_IsCheckFailed = e.Cancel ;
						// A failed box stops causing validation, so a focus move away from it does
						// not validate it again before it is refocused.
						textBox.CausesValidation = !e.Cancel ;
						if (e.Cancel)
						{
							// After a click Mono leaves the focus on the clicked box, which also keeps the
							// mouse: the mouse is taken back and released, and the focus given back. A
							// control being activated (the toolbar) is left holding the box as its active
							// control, so the form is pointed back at the box, even one that has the focus.
							BeginInvoke(new MethodInvoker(delegate { if (m_IsCheckFailed) { textBox.Capture = true ; textBox.Capture = false ; textBox.Focus(); FindForm().ActiveControl = textBox ; } })) ;
							// Called directly so the CausesValidation reset for the failed box is
							// queued at once, not only when the focus comes back.
							textBox_GotFocus(textBox, EventArgs.Empty) ;
						}
						textBox.TextChanged +=new EventHandler(textBox_TextChanged) ;
					}
				}
			}
		}

		private void textBox_GotFocus(object sender, EventArgs e)
		{
			// Mono validates the box again in the same click that failed it, and when the MDI
			// window gives the focus back to it (after the message box): a failed box is left out
			// of validation until the message in which it failed or got the focus is handled.
			if (m_IsCheckFailed)
			{
				textBox.CausesValidation = false ;
				// BeginInvoke runs after the current message is handled, so validation is off only
				// for the message being processed.
				BeginInvoke(new MethodInvoker(delegate { textBox.CausesValidation = true ; })) ;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			const  int WM_KEYDOWN = 0x100;
			const  int WM_SYSKEYDOWN = 0x104;
			System.Diagnostics.Debug.WriteLine(keyData.ToString()) ;
			// Only key-down messages are handled. Every case falls through to the base call,
			// except Up or Down in a grid whose check fails.
			if ((msg.Msg == WM_KEYDOWN) ||(msg.Msg == WM_SYSKEYDOWN))
			{
				switch (keyData) 
				{
					case System.Windows.Forms.Keys.Escape :
						m_IsCancel = true ;
						// In a grid the box is left first, as a click on Undo leaves it (the text it
						// hands to the row is rejected with the rest), and its cell's edit is ended.
						InputDataGrid grid = this.Parent as InputDataGrid ;
						if (grid != null)
						{
							grid.Focus() ;
							grid.EndEdit(grid.TableStyles[0].GridColumnStyles[grid.CurrentCell.ColumnNumber], grid.CurrentCell.RowNumber, true) ;
						}
						// Runs after the grid, if any, has ended its cell edit, so the container's
						// escape handling sees the edit already closed.
						_DataContainer.KeyEscape() ;
						break ;
					case System.Windows.Forms.Keys.Tab :
						// In a grid Tab moves on as Enter does (the grid lets the key go no further).
						if (this.Parent is InputDataGrid) goto case System.Windows.Forms.Keys.Enter ;
						break ;
					// A multiline box lets Enter through as a new line. Otherwise Enter runs the
					// check by hand; on success the container moves the focus to the box after
					// SelectBoxIndex. Validating is detached during that move so the box is not
					// checked again.
					case System.Windows.Forms.Keys.Enter :
						if (Multiline)
						{
						}
						else
						{
							System.ComponentModel.CancelEventArgs e2 = new System.ComponentModel.CancelEventArgs() ;
							textBox_Validating(this,e2) ;
							if (!e2.Cancel)
							{
								textBox.Validating -=new System.ComponentModel.CancelEventHandler(textBox_Validating) ;
								_DataContainer.SetTextBoxDown(_DataContainer.SelectBoxIndex) ;
								textBox.Validating +=new System.ComponentModel.CancelEventHandler(textBox_Validating) ;
							}
						}
						break;
					
					case System.Windows.Forms.Keys.Up :
					case System.Windows.Forms.Keys.Down :
						// In a grid the box is left before the grid moves to another row, as a click
						// leaves it: its check runs and its text reaches the row. A failed check keeps the key.
						if (this.Parent is InputDataGrid && !this.Parent.Focus()) return true ;
						break;
					case System.Windows.Forms.Keys.F12 :
						_DataContainer.DataUndo() ;
						break;

					case ((System.Windows.Forms.Keys)(Keys.F2|Keys.Control)):
						OpenWin( ) ;
						break;
				}
			}
			// m_IsCancel is cleared before the base call, so it is true only during the Escape
			// case above.
			m_IsCancel = false ;
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void textBox_DoubleClick(object sender, EventArgs e)
		{
			OpenWin( ) ;
		}
		/// <summary>
		/// Opens the pick window only outside Browse mode and only for Locked or OnlyText boxes.
		/// WinBeforeSelect is raised first; the first WinOrderKey entry with any dotted prefix
		/// removed names the column to copy ("t.code,name" gives "code").
		/// </summary>
		private void OpenWin( )
		{
			if (_DataContainer.DataEditMode != ObdaLin.Framework.tagEditMode.Browse )
			{
				if (SelectMode== tagSelectMode.Locked || SelectMode==tagSelectMode.OnlyText)
				{
					WinBeforeSelectEventArgs winBe = new WinBeforeSelectEventArgs();
					if (this._DataContainer.ContainerType == tagContainerType.Single)
					{
						OnWinBeforeSelect(winBe) ;
					}
					else
					{
						foreach (Control item in _DataContainer.Controls)
						{
							if (item is InputDataGrid)
							{
								InputDataGrid dataGrid = (InputDataGrid)item ;
								dataGrid.OnWinBeforeSelect(this,winBe) ;
							}
						}
				
					}

					string selectKey = "" ;
					if (_WinOrderKey.Length>0 )
					{
						selectKey = _WinOrderKey.Split(',')[0] ;
						selectKey = selectKey.Substring(selectKey.LastIndexOf(".")+1) ;
					}
					if (this.DataType == tagDataType.Enmu)
					{
						if (_WinOrderKey != "" )
						{
							// For Enmu only WinOrderKey is passed, and the first column of the
							// first returned row becomes the text.
							ExchTable wTable= Client.OpenWin(_WinOrderKey );
							if (wTable.Count>0)
							{
								this.DataText= wTable.DataTable.Rows[0][0].ToString();
								return ;
							}
						}
					}
					else
					{

						if (_WinSelectSource!="")
						{
							ExchTable wTable= Client.OpenWin(_WinTitle,_WinColumnWidth,this._WinSelectSource,this._WinOrderKey );
							// The returned table is kept so WinValue can read other columns of the
							// row that was picked.
							m_WinDataTable = wTable.DataTable ;
							if (wTable.Count>0)
							{
								if (_DataContainer.ContainerType == tagContainerType.Single)
								{
									this.DataText=wTable[selectKey].ToString();
									return ;
								}
								else
								{
									this.DataText=wTable[selectKey].ToString();
								}
							}
						}
					}
				}
			}
			return  ;
		}
		private void btnCmd_Click(object sender, EventArgs e)
		{
			if ( _WinCmdBtn  && _WinCmdProg.Length >0 )
			{
				 // The target form is opened through the MDI parent of this box's form; with no
				 // MDI parent nothing happens.
				 Form frm = FindForm().MdiParent;
				if (frm != null)
				{
					Client.CallForm(frm, _WinCmdProg) ;
				}
			}
		}
		private ToolTip toolTip ;
		private string _toolTipText = "" ;
		/// <summary>
		/// The tooltip is the caption, with "(Y/N)" added for YesNo. Clearing m_WinDataTable makes
		/// WinValue look the value up again for the text typed this time. SelectBoxIndex is what
		/// the Enter key later passes to SetTextBoxDown.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (_DataContainer == null)
				return ;
			if (_DataType == ObdaLin.Framework.tagDataType.YesNo)
			{
				_toolTipText = this._DataCaption + "(Y/N)"  ;
				
			}
			else
			{
				_toolTipText = this._DataCaption  ;
			}
			toolTip.SetToolTip(textBox, _toolTipText) ;
			m_WinDataTable = null ;
			_DataContainer.SelectBoxIndex = this.TabIndex ;
			// Mono enters a box again after its check failed: it keeps the text that was typed.
			if (textBox.CausesValidation)
				this.BindData(true);
		}
		/// <summary>
		/// 设置InputTextBox的焦点
		/// </summary>
		public void SetFocus()
		{
			Focus() ;
		}
		/// <summary>
		/// Colours the box while it has the focus: peach for Locked and OnlyText, ivory for None
		/// and red when its column was not bound. textBox_Validated sets it back to white. CheckIn
		/// is raised and the text selected only for a bound box outside Browse mode.
		/// </summary>
		private void textBox_Enter(object sender, EventArgs e)
		{
			if (_DataContainer == null)
				return ;
			textBox.TextChanged -=new EventHandler(textBox_TextChanged) ;
			if (m_IsColumnExist)
			{
				if (_DataContainer.DataEditMode != ObdaLin.Framework.tagEditMode.Browse)
				{
				
					switch (_SelectMode)
					{
						
						case ObdaLin.Framework.tagSelectMode.Locked :
						case ObdaLin.Framework.tagSelectMode.OnlyText :
							textBox.BackColor= Color.FromArgb(255,224,192);
							break;
						case ObdaLin.Framework.tagSelectMode.None :
							textBox.BackColor =Color.Ivory     ;
							break;
					}
					CheckInEventArgs checkInE = new CheckInEventArgs() ;
					if (this._DataContainer.ContainerType == tagContainerType.Single)
					{
						OnCheckIn(checkInE) ;
					}
					else
					{
						foreach (Control item in _DataContainer.Controls)
						{
							if (item is InputDataGrid)
							{
								InputDataGrid dataGrid = (InputDataGrid)item ;
								dataGrid.OnCheckIn(this,checkInE) ;
							}
						}		
					}
					if (textBox.Text.Length != 0)
						textBox.SelectAll();
				}
			}
			else
			{
				textBox.BackColor =Color.Red ;
			}
			textBox.TextChanged +=new EventHandler(textBox_TextChanged) ;
		}
		private void textBox_Validated(object sender, EventArgs e)
		{
			if ( _DataContainer == null )
			{
				return ;
			}
            textBox.BackColor = Color.White;
			// Bound to the display column only once the focus has really left (Mono also
			// validates the box when a look-up window closes over it).
			BindData(textBox.Focused) ;
		}
		/// <summary>
		/// Binds as for a box without the focus, which is normally the display column.
		/// </summary>
		public void BindData()
		{
			BindData(false) ;
		}
		/// <summary>
		/// Recomputes ReadOnly through TextEditMode, drops the current binding and binds again.
		/// While editing with the focus, the box binds to its data column. Otherwise it binds to
		/// DisplayColumnName when that name is set, does not start with "@" and exists, and to the
		/// data column when the name is blank or starts with "@". A display column that does not
		/// exist leaves the box unbound with m_IsColumnExist false.
		/// </summary>
		public void BindData(bool focused)
		{
			textBox.TextChanged -=new EventHandler(textBox_TextChanged) ;
			TextEditMode() ;
			// Mono keeps a cleared binding's Validating handler, which would write the box's text
			// to every column it was ever bound to; Never stops that.
			foreach (Binding b in textBox.DataBindings) b.DataSourceUpdateMode = DataSourceUpdateMode.Never ;
			textBox.DataBindings.Clear() ; 
			if (_DataContainer.ExchTable.DataTable.Columns.IndexOf(_DataColumnName) > -1)
			{
				if (_DataContainer.DataEditMode != ObdaLin.Framework.tagEditMode.Browse && (focused != false))
				{
					textBox.DataBindings.Add("Text",_DataContainer.ExchTable.DataTable, _DataColumnName);
					m_IsColumnExist = true ;
				}
				else
				{
					string bindColumn =_DataColumnName ;
					m_IsColumnExist = true ;
					if (_DisplayColumnName != null && _DisplayColumnName.Trim().Length>0)
					{
						string temp =_DisplayColumnName ;
						if (temp.Substring(0,1)!="@")
						{
							if ( _DataContainer.ExchTable.DataTable.Columns.IndexOf(temp)>-1)
							{
								bindColumn = temp ;
							}
							else
							{
								m_IsColumnExist = false ;
							}
						}
					}
					if (m_IsColumnExist)
					{
						textBox.DataBindings.Add("Text", _DataContainer.ExchTable.DataTable, bindColumn);
					}
				}
			}
			else
			{
				m_IsColumnExist = false ;
			}
			textBox.TextChanged +=new EventHandler(textBox_TextChanged) ;
		}
		/// <summary>
		/// Read-only follows the edit mode and DataKeyInType. Browse is always read-only; in Add,
		/// AutoInc and AutoBuildWithSysGUID are read-only; in Edit, ReadOnly and
		/// AutoBuildWithSysGUID are. TabStop is then set to the opposite of ReadOnly.
		/// </summary>
		public void TextEditMode()
		{
			if (!Visible)
			{
				this.TabStop = false ;
			}

			switch (_DataContainer.DataEditMode)
			{
				case tagEditMode.Browse :
					textBox.ReadOnly =true ;
					break;
				case tagEditMode.Add :
					if (DataKeyInType==tagKeyInType.AutoInc || DataKeyInType==tagKeyInType.AutoBuildWithSysGUID)
					{
						textBox.ReadOnly =true ;
					}
					else
					{
						textBox.ReadOnly =false ;
					}
					break;
				case tagEditMode.Edit :
					if (this.DataKeyInType==tagKeyInType.ReadOnly || this.DataKeyInType==tagKeyInType.AutoBuildWithSysGUID)
					{
						textBox.ReadOnly =true ;
					}
					else
					{
						textBox.ReadOnly =false ;
					}
					break;
			}
			if (textBox.ReadOnly)
			{
				this.TabStop = false ;
			}
			else
			{
				this.TabStop = true ;
			}

		}
	} // Class
}
