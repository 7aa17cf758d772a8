/*
 * Provides a docked toolbar control whose buttons each raise ButtonClick with their own
 * FunButtonsEventType; when the handler leaves ClickOK unset, many buttons fall back to a default
 * action on the data controls of the hosting BaseForm. The constructor builds the layout, then
 * Init loads images, upper-cased Tag keys and tooltips, and the Load event builds the drop-down
 * menus of the Other, Query and Print buttons. On every paint, the character string in
 * EditFunButton decides which buttons are shown, and the separators follow the buttons in their
 * group. Setting IsEdit saves the enabled state of every button in mSaveState, locks the bar down
 * to Save, Undo and Help, and restores that state when edit mode ends. Buttons are found either by
 * TabIndex, which runs 1 to 21 in bar order, or by Tag.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using ObdaLin.Framework;
using ObdaLin.ClientLibrary;

namespace ObdaLin.Controls 
{
	#region FunButtons

	/// <summary>
	/// Makes ButtonClick the event the designer wires up when the control is double-clicked.
	/// </summary>
	[DefaultEvent("ButtonClick")]
	public class FunButtons : UserControl
	{
		#region 初始化各类参数
		private static readonly FunbarRange defaultFunbarRange = new FunbarRange("", "111111111111111111111", "", "", "");		//Property Value: every button, no menus
		private Panel pnlSeaple1;
		private Panel pnlButtons;
		private Button btnExit;
		private Button btnLanguage;
		private Button btnHelp;
		private Button btnSper6;
		private Button btnSave;
		private Button btnUndo;
		private Button btnSper5;
		private Button btnMLast;
		private Button btnMNext;
		private Button btnMPrevious;
		private Button btnMFirst;
		private Button btnSper4;
		private Button btnFailed;
		private Button btnSure;
		private Button btnReInsert;
		private Button btnSper3;
		private Button btnPrint;
		private Button btnQuery;
		private Button btnOther;
		private Button btnSper2;
		private Button btnBDelete;
		private Button btnBUpdate;
		private Button btnBInsert;
		private Button btnSper1;
		private Button btnHDelete;
		private Button btnHUpdate;
		private Button btnHInsert;
		
		/// <summary>
		/// Starts as the shared static default, so every button is shown and no menus exist until a
		/// host assigns its own FunbarRange.
		/// </summary>
		private FunbarRange _editFunButton = defaultFunbarRange;
		private tagFlatStyle _FlatStyle = tagFlatStyle.Standard;
		private tagFaceStyle _FaceStyle = tagFaceStyle.BlackOnGray;
		private Labels pnlCaption;
		private Labels qmLable1;
		/// <summary>
		/// Edit-mode flag. The click handlers read and write this field directly, which does not
		/// trigger AutoChangeButtonState; only the IsEdit property setter and btnReInsert_Click do
		/// that.
		/// </summary>
		private bool isEdit = false;
		/// <summary>
		/// Snapshot of Enabled for each Button in pnlButtons, in Controls order, one '1' or '0' per
		/// button. The empty string means no snapshot is held.
		/// </summary>
		private string mSaveState = "";
		private System.Windows.Forms.Panel pnlSeaple2;
		private System.ComponentModel.Container components = null;
		#endregion

		#region 定义事件及常量
		/// <summary>
		/// 定义FunButtons类需发送的事件
		/// </summary>
		public event FunButtonsEventHandler ButtonClick;

		public event FunMenusEventHandler MenuOtherClick;
		public event FunMenusEventHandler MenuPrintClick;
		public event FunMenusEventHandler MenuQueryClick;

		/// <summary>
		/// These values are stored in each FunMenuItem.FunMenuType, and menuItem_Click switches on
		/// them to pick the event to raise.
		/// </summary>
		public const string MENUOTHER = "MENUOTHER";
		public const string MENUPRINT = "MENUPRINT";
		public const string MENUQUERY = "MENUQUERY";

		#endregion

		#region 私有函数及公用函数

		#region 公用属性

		/// <summary>
		/// Hidden from the property grid because it is runtime state. Setting it runs
		/// AutoChangeButtonState at once: true locks the bar, and false restores the saved states.
		/// </summary>
		[Browsable(false)]
		public bool IsEdit			
		{ 
			get{return isEdit;}
			set{isEdit=value;AutoChangeButtonState();} 
		}
		
		/// <summary>
		/// Pushes the style to every Button in pnlButtons and to the caption. Menus built earlier
		/// keep the style they were created with, because GetMenus reads _FaceStyle at creation
		/// time.
		/// </summary>
		public tagFaceStyle FaceStyle 
		{
			get{return _FaceStyle;}
			set
			{
				this._FaceStyle = value;
				foreach(object obj in this.pnlButtons.Controls)
				{
					if(obj is Button)
					{
						((Button)obj).FaceStyle = value;
					}
				}
				this.pnlCaption.LableStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Reset and ShouldSerialize pairs follow the WinForms designer convention. The designer
		/// writes the property only when it differs from BlackOnGray, and Reset restores that
		/// value.
		/// </summary>
		private void ResetFaceStyle() 
		{
			FaceStyle = tagFaceStyle.BlackOnGray;
		}
		
		private bool ShouldSerializeFaceStyle() 
		{
			return (!FaceStyle.Equals(tagFaceStyle.BlackOnGray));
		}

		/// <summary>
		/// Applies the flat style to every Button in pnlButtons, including the separators, and then
		/// repaints.
		/// </summary>
		public tagFlatStyle FlatStyle 
		{
			get{return _FlatStyle;}
			set
			{
				this._FlatStyle = value;
				foreach(object obj in this.pnlButtons.Controls)
				{
					if(obj is Button)
					{
						((Button)obj).FlatStyle = value;
					}
				}
				
				this.Invalidate();
			}
		}

		private void ResetFlatStyle() 
		{
			FlatStyle = tagFlatStyle.Standard;
		}
		
		private bool ShouldSerializeFlatStyle() 
		{
			return (!FlatStyle.Equals(tagFlatStyle.Standard));
		}

		/// <summary>
		/// Sets the caption text from the range. An empty caption hides the caption strip and
		/// shrinks the control to the first button's height plus 5, which is 33 with the 28-pixel
		/// buttons. The Invalidate call makes OnPaint apply the new visibility string.
		/// </summary>
		public FunbarRange EditFunButton
		{
			get{return _editFunButton;}
			set
			{
				_editFunButton = value;
				this.pnlCaption.Text = _editFunButton.Caption;
				// A non-empty caption only makes the strip visible again; the height is not
				// changed back here.
				if(_editFunButton.Caption=="")
				{
					this.pnlCaption.Visible = false;
					this.Height = this.btnHInsert.Height+5;
				}
				else
				{
					this.pnlCaption.Visible = true;
				}
				this.Invalidate();
			}
		}
		
		private void ResetEditFunButton() 
		{
			EditFunButton = defaultFunbarRange;
		}
		
		/// <summary>
		/// Compares against the shared default instance, so the designer writes the property only
		/// when a different range has been assigned.
		/// </summary>
		private bool ShouldSerializeEditFunButton() 
		{
			return (!EditFunButton.Equals(defaultFunbarRange));
		}

		#endregion

		#region  Delete询问程序
		/// <summary>
		/// Shows a Yes/No question with No as the default button, so pressing Enter does not
		/// confirm. Returns true only when Yes is chosen.
		/// </summary>
		public bool DeleteAsk()
		{
			DialogResult res = MessageBox.Show("確定刪除", 
				"刪除",
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2);
			
			bool flag = false;
			if (res==DialogResult.Yes)
			{
				flag =true;
			}
			return flag;
		}
		#endregion

		#endregion

		#region 创建和释放函数
		/// <summary>
		/// The order matters. InitializeComponent creates the buttons that Init then fills with
		/// images, Tags and tooltips, and the Tags must exist before any string lookup or edit-mode
		/// switch.
		/// </summary>
		public FunButtons()
		{
			InitializeComponent();
			this.Dock = DockStyle.Top;
			Init();
		}



		/// <summary>
		/// Button images and drop-down menus are released on both the disposing and the finalizer
		/// paths, before the component container is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			foreach(object obj in this.pnlButtons.Controls)
			{
				if(obj is Button)
				{
					Button btn = (Button)obj;
					if( btn.Image != null){btn.Image.Dispose();}
					if( btn.DropDownMenu != null){btn.DropDownMenu.Dispose();}
				}
			}

			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlSeaple1 = new System.Windows.Forms.Panel();
			this.pnlSeaple2 = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.pnlCaption = new ObdaLin.Controls.Labels();
			this.qmLable1 = new ObdaLin.Controls.Labels();
			this.btnExit = new ObdaLin.Controls.Button();
			this.btnLanguage = new ObdaLin.Controls.Button();
			this.btnHelp = new ObdaLin.Controls.Button();
			this.btnSper6 = new ObdaLin.Controls.Button();
			this.btnUndo = new ObdaLin.Controls.Button();
			this.btnSave = new ObdaLin.Controls.Button();
			this.btnSper5 = new ObdaLin.Controls.Button();
			this.btnMLast = new ObdaLin.Controls.Button();
			this.btnMNext = new ObdaLin.Controls.Button();
			this.btnMPrevious = new ObdaLin.Controls.Button();
			this.btnMFirst = new ObdaLin.Controls.Button();
			this.btnSper4 = new ObdaLin.Controls.Button();
			this.btnFailed = new ObdaLin.Controls.Button();
			this.btnSure = new ObdaLin.Controls.Button();
			this.btnReInsert = new ObdaLin.Controls.Button();
			this.btnSper3 = new ObdaLin.Controls.Button();
			this.btnPrint = new ObdaLin.Controls.Button();
			this.btnQuery = new ObdaLin.Controls.Button();
			this.btnOther = new ObdaLin.Controls.Button();
			this.btnSper2 = new ObdaLin.Controls.Button();
			this.btnBDelete = new ObdaLin.Controls.Button();
			this.btnBUpdate = new ObdaLin.Controls.Button();
			this.btnBInsert = new ObdaLin.Controls.Button();
			this.btnSper1 = new ObdaLin.Controls.Button();
			this.btnHDelete = new ObdaLin.Controls.Button();
			this.btnHUpdate = new ObdaLin.Controls.Button();
			this.btnHInsert = new ObdaLin.Controls.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlSeaple1
			// 
			this.pnlSeaple1.BackColor = System.Drawing.Color.DarkGray;
			this.pnlSeaple1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSeaple1.Location = new System.Drawing.Point(0, 0);
			this.pnlSeaple1.Name = "pnlSeaple1";
			this.pnlSeaple1.Size = new System.Drawing.Size(766, 1);
			this.pnlSeaple1.TabIndex = 1;
			// 
			// pnlSeaple2
			// 
			this.pnlSeaple2.BackColor = System.Drawing.Color.DarkGray;
			this.pnlSeaple2.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSeaple2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.pnlSeaple2.Location = new System.Drawing.Point(0, 1);
			this.pnlSeaple2.Name = "pnlSeaple2";
			this.pnlSeaple2.Size = new System.Drawing.Size(766, 1);
			this.pnlSeaple2.TabIndex = 3;
			// 
			// pnlCaption
			// 
			this.pnlCaption.Angle = 0F;
			this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlCaption.LableStyle = ObdaLin.Framework.tagFaceStyle.Lable;
			this.pnlCaption.Location = new System.Drawing.Point(0, 2);
			this.pnlCaption.Name = "pnlCaption";
			this.pnlCaption.Size = new System.Drawing.Size(766, 24);
			this.pnlCaption.TabIndex = 4;
			this.pnlCaption.Visible = false;
			// 
			// pnlButtons
			// 
			this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
			this.pnlButtons.Controls.Add(this.qmLable1);
			this.pnlButtons.Controls.Add(this.btnExit);
			this.pnlButtons.Controls.Add(this.btnLanguage);
			this.pnlButtons.Controls.Add(this.btnHelp);
			this.pnlButtons.Controls.Add(this.btnSper6);
			this.pnlButtons.Controls.Add(this.btnUndo);
			this.pnlButtons.Controls.Add(this.btnSave);
			this.pnlButtons.Controls.Add(this.btnSper5);
			this.pnlButtons.Controls.Add(this.btnMLast);
			this.pnlButtons.Controls.Add(this.btnMNext);
			this.pnlButtons.Controls.Add(this.btnMPrevious);
			this.pnlButtons.Controls.Add(this.btnMFirst);
			this.pnlButtons.Controls.Add(this.btnSper4);
			this.pnlButtons.Controls.Add(this.btnFailed);
			this.pnlButtons.Controls.Add(this.btnSure);
			this.pnlButtons.Controls.Add(this.btnReInsert);
			this.pnlButtons.Controls.Add(this.btnSper3);
			this.pnlButtons.Controls.Add(this.btnPrint);
			this.pnlButtons.Controls.Add(this.btnQuery);
			this.pnlButtons.Controls.Add(this.btnOther);
			this.pnlButtons.Controls.Add(this.btnSper2);
			this.pnlButtons.Controls.Add(this.btnBDelete);
			this.pnlButtons.Controls.Add(this.btnBUpdate);
			this.pnlButtons.Controls.Add(this.btnBInsert);
			this.pnlButtons.Controls.Add(this.btnSper1);
			this.pnlButtons.Controls.Add(this.btnHDelete);
			this.pnlButtons.Controls.Add(this.btnHUpdate);
			this.pnlButtons.Controls.Add(this.btnHInsert);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlButtons.Location = new System.Drawing.Point(0, 26);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(766, 28);
			this.pnlButtons.TabIndex = 5;
			// 
			// qmLable1
			// 
			this.qmLable1.Angle = 90F;
			this.qmLable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.qmLable1.LableStyle = ObdaLin.Framework.tagFaceStyle.BlackOnGray;
			this.qmLable1.Location = new System.Drawing.Point(652, 0);
			this.qmLable1.Name = "qmLable1";
			this.qmLable1.Size = new System.Drawing.Size(114, 28);
			this.qmLable1.TabIndex = 36;
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnExit.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnExit.DropDownMenu = null;
			this.btnExit.Image = null;
			this.btnExit.Location = new System.Drawing.Point(624, 0);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(28, 28);
			this.btnExit.TabIndex = 21;
			this.btnExit.Text = "userButton17";
			this.btnExit.ToolTipText = null;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnLanguage
			// 
			this.btnLanguage.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnLanguage.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnLanguage.DropDownMenu = null;
			this.btnLanguage.Image = null;
			this.btnLanguage.Location = new System.Drawing.Point(586, 0);
			this.btnLanguage.Name = "btnLanguage";
			this.btnLanguage.Size = new System.Drawing.Size(38, 28);
			this.btnLanguage.Style = ObdaLin.Framework.tagBtnStyle.NoEnter;
			this.btnLanguage.TabIndex = 20;
			this.btnLanguage.Text = "userButton17";
			this.btnLanguage.ToolTipText = null;
			this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnHelp.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnHelp.DropDownMenu = null;
			this.btnHelp.Image = null;
			this.btnHelp.Location = new System.Drawing.Point(548, 0);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(38, 28);
			this.btnHelp.Style = ObdaLin.Framework.tagBtnStyle.NoEnter;
			this.btnHelp.TabIndex = 19;
			this.btnHelp.Text = "userButton16";
			this.btnHelp.ToolTipText = null;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnSper6
			// 
			this.btnSper6.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSper6.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSper6.DropDownMenu = null;
			this.btnSper6.Image = null;
			this.btnSper6.Location = new System.Drawing.Point(541, 0);
			this.btnSper6.Name = "btnSper6";
			this.btnSper6.Size = new System.Drawing.Size(7, 28);
			this.btnSper6.Style = ObdaLin.Framework.tagBtnStyle.Off;
			this.btnSper6.TabIndex = 35;
			this.btnSper6.Text = "userButton15";
			this.btnSper6.ToolTipText = null;
			// 
			// btnUndo
			// 
			this.btnUndo.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnUndo.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnUndo.DropDownMenu = null;
			this.btnUndo.Image = null;
			this.btnUndo.Location = new System.Drawing.Point(513, 0);
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Size = new System.Drawing.Size(28, 28);
			this.btnUndo.TabIndex = 18;
			this.btnUndo.Text = "userButton15";
			this.btnUndo.ToolTipText = null;
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSave.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSave.DropDownMenu = null;
			this.btnSave.Image = null;
			this.btnSave.Location = new System.Drawing.Point(513, 0);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(28, 28);
			this.btnSave.TabIndex = 17;
			this.btnSave.Text = "userButton14";
			this.btnSave.ToolTipText = null;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnSper5
			// 
			this.btnSper5.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSper5.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSper5.DropDownMenu = null;
			this.btnSper5.Image = null;
			this.btnSper5.Location = new System.Drawing.Point(506, 0);
			this.btnSper5.Name = "btnSper5";
			this.btnSper5.Size = new System.Drawing.Size(7, 28);
			this.btnSper5.Style = ObdaLin.Framework.tagBtnStyle.Off;
			this.btnSper5.TabIndex = 34;
			this.btnSper5.Text = "userButton13";
			this.btnSper5.ToolTipText = null;
			// 
			// btnMLast
			// 
			this.btnMLast.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnMLast.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnMLast.DropDownMenu = null;
			this.btnMLast.Image = null;
			this.btnMLast.Location = new System.Drawing.Point(478, 0);
			this.btnMLast.Name = "btnMLast";
			this.btnMLast.Size = new System.Drawing.Size(28, 28);
			this.btnMLast.TabIndex = 16;
			this.btnMLast.Text = "userButton12";
			this.btnMLast.ToolTipText = null;
			this.btnMLast.Click += new System.EventHandler(this.btnMLast_Click);
			// 
			// btnMNext
			// 
			this.btnMNext.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnMNext.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnMNext.DropDownMenu = null;
			this.btnMNext.Image = null;
			this.btnMNext.Location = new System.Drawing.Point(450, 0);
			this.btnMNext.Name = "btnMNext";
			this.btnMNext.Size = new System.Drawing.Size(28, 28);
			this.btnMNext.TabIndex = 15;
			this.btnMNext.Text = "userButton11";
			this.btnMNext.ToolTipText = null;
			this.btnMNext.Click += new System.EventHandler(this.btnMNext_Click);
			// 
			// btnMPrevious
			// 
			this.btnMPrevious.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnMPrevious.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnMPrevious.DropDownMenu = null;
			this.btnMPrevious.Image = null;
			this.btnMPrevious.Location = new System.Drawing.Point(422, 0);
			this.btnMPrevious.Name = "btnMPrevious";
			this.btnMPrevious.Size = new System.Drawing.Size(28, 28);
			this.btnMPrevious.TabIndex = 14;
			this.btnMPrevious.Text = "userButton10";
			this.btnMPrevious.ToolTipText = null;
			this.btnMPrevious.Click += new System.EventHandler(this.btnMPrevious_Click);
			// 
			// btnMFirst
			// 
			this.btnMFirst.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnMFirst.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnMFirst.DropDownMenu = null;
			this.btnMFirst.Image = null;
			this.btnMFirst.Location = new System.Drawing.Point(394, 0);
			this.btnMFirst.Name = "btnMFirst";
			this.btnMFirst.Size = new System.Drawing.Size(28, 28);
			this.btnMFirst.TabIndex = 13;
			this.btnMFirst.Text = "userButton9";
			this.btnMFirst.ToolTipText = null;
			this.btnMFirst.Click += new System.EventHandler(this.btnMFirst_Click);
			// 
			// btnSper4
			// 
			this.btnSper4.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSper4.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSper4.DropDownMenu = null;
			this.btnSper4.Image = null;
			this.btnSper4.Location = new System.Drawing.Point(387, 0);
			this.btnSper4.Name = "btnSper4";
			this.btnSper4.Size = new System.Drawing.Size(7, 28);
			this.btnSper4.Style = ObdaLin.Framework.tagBtnStyle.Off;
			this.btnSper4.TabIndex = 33;
			this.btnSper4.Text = "userButton8";
			this.btnSper4.ToolTipText = null;
			// 
			// btnFailed
			// 
			this.btnFailed.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnFailed.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnFailed.DropDownMenu = null;
			this.btnFailed.Image = null;
			this.btnFailed.Location = new System.Drawing.Point(359, 0);
			this.btnFailed.Name = "btnFailed";
			this.btnFailed.Size = new System.Drawing.Size(28, 28);
			this.btnFailed.TabIndex = 12;
			this.btnFailed.Text = "userButton7";
			this.btnFailed.ToolTipText = null;
			this.btnFailed.Click += new System.EventHandler(this.btnFailed_Click);
			// 
			// btnSure
			// 
			this.btnSure.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSure.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSure.DropDownMenu = null;
			this.btnSure.Image = null;
			this.btnSure.Location = new System.Drawing.Point(331, 0);
			this.btnSure.Name = "btnSure";
			this.btnSure.Size = new System.Drawing.Size(28, 28);
			this.btnSure.TabIndex = 11;
			this.btnSure.Text = "userButton5";
			this.btnSure.ToolTipText = null;
			this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
			// 
			// btnReInsert
			// 
			this.btnReInsert.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnReInsert.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnReInsert.DropDownMenu = null;
			this.btnReInsert.Image = null;
			this.btnReInsert.Location = new System.Drawing.Point(303, 0);
			this.btnReInsert.Name = "btnReInsert";
			this.btnReInsert.Size = new System.Drawing.Size(28, 28);
			this.btnReInsert.TabIndex = 10;
			this.btnReInsert.Text = "userButton3";
			this.btnReInsert.ToolTipText = null;
			this.btnReInsert.Click += new System.EventHandler(this.btnReInsert_Click);
			// 
			// btnSper3
			// 
			this.btnSper3.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSper3.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSper3.DropDownMenu = null;
			this.btnSper3.Image = null;
			this.btnSper3.Location = new System.Drawing.Point(296, 0);
			this.btnSper3.Name = "btnSper3";
			this.btnSper3.Size = new System.Drawing.Size(7, 28);
			this.btnSper3.Style = ObdaLin.Framework.tagBtnStyle.Off;
			this.btnSper3.TabIndex = 32;
			this.btnSper3.Text = "userButton2";
			this.btnSper3.ToolTipText = null;
			// 
			// btnPrint
			// 
			this.btnPrint.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnPrint.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnPrint.DropDownMenu = null;
			this.btnPrint.Image = null;
			this.btnPrint.Location = new System.Drawing.Point(258, 0);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(38, 28);
			this.btnPrint.Style = ObdaLin.Framework.tagBtnStyle.NoEnter;
			this.btnPrint.TabIndex = 9;
			this.btnPrint.Text = "userButton5";
			this.btnPrint.ToolTipText = null;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnQuery
			// 
			this.btnQuery.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnQuery.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnQuery.DropDownMenu = null;
			this.btnQuery.Image = null;
			this.btnQuery.Location = new System.Drawing.Point(220, 0);
			this.btnQuery.Name = "btnQuery";
			this.btnQuery.Size = new System.Drawing.Size(38, 28);
			this.btnQuery.Style = ObdaLin.Framework.tagBtnStyle.NoEnter;
			this.btnQuery.TabIndex = 8;
			this.btnQuery.Text = "userButton3";
			this.btnQuery.ToolTipText = null;
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
			// 
			// btnOther
			// 
			this.btnOther.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOther.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnOther.DropDownMenu = null;
			this.btnOther.Image = null;
			this.btnOther.Location = new System.Drawing.Point(182, 0);
			this.btnOther.Name = "btnOther";
			this.btnOther.Size = new System.Drawing.Size(38, 28);
			this.btnOther.Style = ObdaLin.Framework.tagBtnStyle.NoEnter;
			this.btnOther.TabIndex = 7;
			this.btnOther.Text = "userButton2";
			this.btnOther.ToolTipText = null;
			this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
			// 
			// btnSper2
			// 
			this.btnSper2.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSper2.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSper2.DropDownMenu = null;
			this.btnSper2.Image = null;
			this.btnSper2.Location = new System.Drawing.Point(175, 0);
			this.btnSper2.Name = "btnSper2";
			this.btnSper2.Size = new System.Drawing.Size(7, 28);
			this.btnSper2.Style = ObdaLin.Framework.tagBtnStyle.Off;
			this.btnSper2.TabIndex = 31;
			this.btnSper2.Text = "userButton1";
			this.btnSper2.ToolTipText = null;
			// 
			// btnBDelete
			// 
			this.btnBDelete.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnBDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnBDelete.DropDownMenu = null;
			this.btnBDelete.Image = null;
			this.btnBDelete.Location = new System.Drawing.Point(147, 0);
			this.btnBDelete.Name = "btnBDelete";
			this.btnBDelete.Size = new System.Drawing.Size(28, 28);
			this.btnBDelete.TabIndex = 6;
			this.btnBDelete.Text = "userButton3";
			this.btnBDelete.ToolTipText = null;
			this.btnBDelete.Click += new System.EventHandler(this.btnBDelete_Click);
			// 
			// btnBUpdate
			// 
			this.btnBUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnBUpdate.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnBUpdate.DropDownMenu = null;
			this.btnBUpdate.Image = null;
			this.btnBUpdate.Location = new System.Drawing.Point(119, 0);
			this.btnBUpdate.Name = "btnBUpdate";
			this.btnBUpdate.Size = new System.Drawing.Size(28, 28);
			this.btnBUpdate.TabIndex = 5;
			this.btnBUpdate.Text = "userButton2";
			this.btnBUpdate.ToolTipText = null;
			this.btnBUpdate.Click += new System.EventHandler(this.btnBUpdate_Click);
			// 
			// btnBInsert
			// 
			this.btnBInsert.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnBInsert.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnBInsert.DropDownMenu = null;
			this.btnBInsert.Image = null;
			this.btnBInsert.Location = new System.Drawing.Point(91, 0);
			this.btnBInsert.Name = "btnBInsert";
			this.btnBInsert.Size = new System.Drawing.Size(28, 28);
			this.btnBInsert.TabIndex = 4;
			this.btnBInsert.Text = "userButton1";
			this.btnBInsert.ToolTipText = null;
			this.btnBInsert.Click += new System.EventHandler(this.btnBInsert_Click);
			// 
			// btnSper1
			// 
			this.btnSper1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSper1.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSper1.DropDownMenu = null;
			this.btnSper1.Image = null;
			this.btnSper1.Location = new System.Drawing.Point(84, 0);
			this.btnSper1.Name = "btnSper1";
			this.btnSper1.Size = new System.Drawing.Size(7, 28);
			this.btnSper1.Style = ObdaLin.Framework.tagBtnStyle.Off;
			this.btnSper1.TabIndex = 30;
			this.btnSper1.Text = "userButton4";
			this.btnSper1.ToolTipText = null;
			// 
			// btnHDelete
			// 
			this.btnHDelete.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnHDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnHDelete.DropDownMenu = null;
			this.btnHDelete.Image = null;
			this.btnHDelete.Location = new System.Drawing.Point(56, 0);
			this.btnHDelete.Name = "btnHDelete";
			this.btnHDelete.Size = new System.Drawing.Size(28, 28);
			this.btnHDelete.TabIndex = 3;
			this.btnHDelete.Text = "userButton3";
			this.btnHDelete.ToolTipText = null;
			this.btnHDelete.Click += new System.EventHandler(this.btnHDelete_Click);
			// 
			// btnHUpdate
			// 
			this.btnHUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnHUpdate.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnHUpdate.DropDownMenu = null;
			this.btnHUpdate.Image = null;
			this.btnHUpdate.Location = new System.Drawing.Point(28, 0);
			this.btnHUpdate.Name = "btnHUpdate";
			this.btnHUpdate.Size = new System.Drawing.Size(28, 28);
			this.btnHUpdate.TabIndex = 2;
			this.btnHUpdate.Text = "userButton2";
			this.btnHUpdate.ToolTipText = null;
			this.btnHUpdate.Click += new System.EventHandler(this.btnHUpdate_Click);
			// 
			// btnHInsert
			// 
			this.btnHInsert.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnHInsert.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnHInsert.DropDownMenu = null;
			this.btnHInsert.Image = null;
			this.btnHInsert.Location = new System.Drawing.Point(0, 0);
			this.btnHInsert.Name = "btnHInsert";
			this.btnHInsert.Size = new System.Drawing.Size(28, 28);
			this.btnHInsert.TabIndex = 1;
			this.btnHInsert.Text = "userButton1";
			this.btnHInsert.ToolTipText = null;
			this.btnHInsert.Click += new System.EventHandler(this.btnHInsert_Click);
			// 
			// FunButtons
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.pnlCaption);
			this.Controls.Add(this.pnlSeaple2);
			this.Controls.Add(this.pnlSeaple1);
			this.Name = "FunButtons";
			this.Size = new System.Drawing.Size(766, 58);
			this.Load += new System.EventHandler(this.FunButtons_Load);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region 初始化按键

		/// <summary>
		/// Loads the button resources after the designer layout exists. Tag keys are each enum name
		/// upper-cased, which is the form that ButtonEV(string) and AutoChangeButtonState compare
		/// against.
		/// </summary>
		private void Init()
		{
			System.Resources.ResourceManager resource;
			Assembly myAssembly=System.Reflection.Assembly.GetExecutingAssembly();
			resource =new System.Resources.ResourceManager  
			 ("ObdaLin.Controls.BmpButtons",myAssembly); 
			
			// Images are loaded by name from the embedded ObdaLin.Controls.BmpButtons resource. A
			// missing name gives a null Image, which Dispose skips.
			this.btnHInsert.Image=(Image)resource.GetObject("imgHInsert"); 
			this.btnHUpdate.Image=(Image)resource.GetObject("imgHUpdate");
			this.btnHDelete.Image=(Image)resource.GetObject("imgHDelete");
			this.btnBInsert.Image=(Image)resource.GetObject("imgBInsert");
			this.btnBUpdate.Image=(Image)resource.GetObject("imgBUpdate");
			this.btnBDelete.Image=(Image)resource.GetObject("imgBDelete");
			this.btnOther.Image=(Image)resource.GetObject("imgOther");
			this.btnQuery.Image=(Image)resource.GetObject("imgQuery");
			this.btnPrint.Image=(Image)resource.GetObject("imgPrint");
			this.btnReInsert.Image=(Image)resource.GetObject("imgReInsert");
			this.btnSure.Image=(Image)resource.GetObject("imgSure");
			this.btnFailed.Image=(Image)resource.GetObject("imgFailed");
			this.btnMFirst.Image=(Image)resource.GetObject("imgMFirst");
			this.btnMPrevious.Image=(Image)resource.GetObject("imgMPrevious");
			this.btnMNext.Image=(Image)resource.GetObject("imgMNext");
			this.btnMLast.Image=(Image)resource.GetObject("imgMLast");
			this.btnSave.Image=(Image)resource.GetObject("imgSave");
			this.btnUndo.Image=(Image)resource.GetObject("imgUndo");
			this.btnHelp.Image=(Image)resource.GetObject("imgHelp");
			this.btnLanguage.Image=(Image)resource.GetObject("imgLanguage");
			this.btnExit.Image=(Image)resource.GetObject("imgExit");

			//设置TAG值
			this.btnHInsert.Tag=(FunButtonsEventType.HeadInsert).ToString().ToUpper();
			this.btnHUpdate.Tag=(FunButtonsEventType.HeadUpdate).ToString().ToUpper();
			this.btnHDelete.Tag=(FunButtonsEventType.HeadDelete).ToString().ToUpper();
			this.btnBInsert.Tag=(FunButtonsEventType.BodyInsert).ToString().ToUpper();
			this.btnBUpdate.Tag=(FunButtonsEventType.BodyUpdate).ToString().ToUpper();
			this.btnBDelete.Tag=(FunButtonsEventType.BodyDelete).ToString().ToUpper();
			this.btnOther.Tag=(FunButtonsEventType.Other).ToString().ToUpper();
			this.btnQuery.Tag=(FunButtonsEventType.Query).ToString().ToUpper();
			this.btnPrint.Tag=(FunButtonsEventType.Print).ToString().ToUpper();
			this.btnReInsert.Tag=(FunButtonsEventType.ReInsert).ToString().ToUpper();
			this.btnSure.Tag=(FunButtonsEventType.Sure).ToString().ToUpper();
			this.btnFailed.Tag=(FunButtonsEventType.Failed).ToString().ToUpper();
			this.btnMFirst.Tag=(FunButtonsEventType.MoveFirst).ToString().ToUpper();
			this.btnMPrevious.Tag=(FunButtonsEventType.MovePrevious).ToString().ToUpper();
			this.btnMNext.Tag=(FunButtonsEventType.MoveNext).ToString().ToUpper();
			this.btnMLast.Tag=(FunButtonsEventType.MoveLast).ToString().ToUpper();
			this.btnSave.Tag=(FunButtonsEventType.Save).ToString().ToUpper();
			this.btnUndo.Tag=(FunButtonsEventType.Undo).ToString().ToUpper();
			this.btnHelp.Tag=(FunButtonsEventType.Help).ToString().ToUpper();
			this.btnLanguage.Tag=(FunButtonsEventType.Language).ToString().ToUpper();
			this.btnExit.Tag=(FunButtonsEventType.Exit).ToString().ToUpper();
			// Separators get an empty Tag, so key lookups never match them, and they are disabled
			// along with the other buttons in edit mode.
			this.btnSper1.Tag="";
			this.btnSper2.Tag="";
			this.btnSper3.Tag="";
			this.btnSper4.Tag="";
			this.btnSper5.Tag="";
			this.btnSper6.Tag="";

			// Resets every button, separators included, to the Standard flat style, which matches
			// the FlatStyle property's default.
			this.btnHInsert.FlatStyle= tagFlatStyle.Standard;
			this.btnHUpdate.FlatStyle=tagFlatStyle.Standard;
			this.btnHDelete.FlatStyle=tagFlatStyle.Standard;
			this.btnBInsert.FlatStyle=tagFlatStyle.Standard;
			this.btnBUpdate.FlatStyle=tagFlatStyle.Standard;
			this.btnBDelete.FlatStyle=tagFlatStyle.Standard;
			this.btnOther.FlatStyle=tagFlatStyle.Standard;
			this.btnQuery.FlatStyle=tagFlatStyle.Standard;
			this.btnPrint.FlatStyle=tagFlatStyle.Standard;
			this.btnReInsert.FlatStyle=tagFlatStyle.Standard;
			this.btnSure.FlatStyle=tagFlatStyle.Standard;
			this.btnFailed.FlatStyle=tagFlatStyle.Standard;
			this.btnMFirst.FlatStyle=tagFlatStyle.Standard;
			this.btnMPrevious.FlatStyle=tagFlatStyle.Standard;
			this.btnMNext.FlatStyle=tagFlatStyle.Standard;
			this.btnMLast.FlatStyle=tagFlatStyle.Standard;
			this.btnSave.FlatStyle=tagFlatStyle.Standard;
			this.btnUndo.FlatStyle=tagFlatStyle.Standard;
			this.btnHelp.FlatStyle=tagFlatStyle.Standard;
			this.btnLanguage.FlatStyle=tagFlatStyle.Standard;
			this.btnExit.FlatStyle=tagFlatStyle.Standard;
			this.btnSper1.FlatStyle=tagFlatStyle.Standard;
			this.btnSper2.FlatStyle=tagFlatStyle.Standard;
			this.btnSper3.FlatStyle=tagFlatStyle.Standard;
			this.btnSper4.FlatStyle=tagFlatStyle.Standard;
			this.btnSper5.FlatStyle=tagFlatStyle.Standard;
			this.btnSper6.FlatStyle=tagFlatStyle.Standard;
		

			//提示信息
			this.btnHInsert.ToolTipText = "整张新增";
			this.btnHUpdate.ToolTipText = "整张修改";
			this.btnHDelete.ToolTipText = "整张删除";
			this.btnBInsert.ToolTipText = "表身新增";
			this.btnBUpdate.ToolTipText	= "表身修改";
			this.btnBDelete.ToolTipText	= "表身删除";
			this.btnOther.ToolTipText	= "其他作业";
			this.btnQuery.ToolTipText	= "查询";
			this.btnPrint.ToolTipText	= "列印";
			this.btnReInsert.ToolTipText = "补登";
			this.btnSure.ToolTipText	= "确认";
			this.btnFailed.ToolTipText	= "作废";
			this.btnMFirst.ToolTipText	= "首笔";
			this.btnMPrevious.ToolTipText = "上笔";
			this.btnMNext.ToolTipText =	"下笔";
			this.btnMLast.ToolTipText =	"末笔";
			this.btnSave.ToolTipText =	"存档";
			this.btnUndo.ToolTipText =	"取消";
			this.btnHelp.ToolTipText =	"帮助";
			this.btnLanguage.ToolTipText=	"更换语系";
			this.btnExit.ToolTipText=	"关闭";
		}
		#endregion

		#region  编辑创建时，Buttons自动调功能
		/// <summary>
		/// 权限与编辑状态调控按键状态
		/// </summary>
		private void AutoChangeButtonState()
		{
			// Index into mSaveState for the restore pass. It counts only Button controls, in the
			// same Controls order used when the snapshot was taken.
			int index=0;
			if(this.isEdit)
			{
				// The snapshot is taken only when none is held, so setting edit mode twice keeps
				// the states from before the first call. With the current layout the first
				// character belongs to btnExit, because it is the first Button added to
				// pnlButtons.
				if(mSaveState=="")
				{
					foreach(object oo in this.pnlButtons.Controls)
					{
						if(oo is Button)
						{
							Button bb = (Button)oo;
							mSaveState +=  bb.Enabled?"1":"0";
						}
					}
				}
				// In edit mode every button is disabled except those whose Tag is SAVE, UNDO or
				// HELP.
				foreach(object oo in this.pnlButtons.Controls)
				{
					if(oo is Button)
					{
						Button bb = (Button)oo;
						bb.Enabled = false;
						if( (string)bb.Tag == (FunButtonsEventType.Save).ToString().ToUpper()
							|| (string)bb.Tag == (FunButtonsEventType.Undo).ToString().ToUpper()
							|| (string)bb.Tag == (FunButtonsEventType.Help).ToString().ToUpper())
						{
							bb.Enabled = true;
						}
					}
				}
			}
			else
			{
				// Restores only when a snapshot exists, so leaving edit mode twice, or without
				// entering it first, changes nothing.
				if(mSaveState!="")
				{
					foreach(object oo in this.pnlButtons.Controls)
					{
						if(oo is Button)
						{
							Button bb = (Button)oo;
							// If a button was added after the snapshot, Substring runs past the
							// end and throws. The empty catch then leaves that button's current
							// state as it is.
							try
							{
								bb.Enabled = (mSaveState.Substring(index,1)=="1"?true:false);
							}
							catch
							{
							}
							index++;
						}
					}
					// The next edit takes a new snapshot.
					mSaveState="";
				}
			}
		}
	
		#endregion

		#region 各按键实际事件处理
		/// <summary>
		/// Returns null when the control is not on a form, or when its form is not a BaseForm. The
		/// default actions then do nothing.
		/// </summary>
		private BaseForm GetBaseForm()
		{
			BaseForm ParentFace = null;
			Form fFace = this.FindForm();
			if(fFace is BaseForm)
			{
				ParentFace = (BaseForm)fFace;
			}
			return ParentFace;
		}
		/// <summary>
		/// The handler runs first. If it sets ClickOK, the default is skipped; if there is no
		/// handler, the default always runs. isEdit is set only when a handler exists.
		/// </summary>
		private void btnHInsert_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.HeadInsert);
			if(this.ButtonClick != null)
			{
				isEdit = true;
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					// With more than one tab page, the first page is selected before the header
					// insert starts.
					if(ParentFace.SelectTabControl!=null)
					{
						if(ParentFace.SelectTabControl.TabPages.Count>1)
						{ParentFace.SelectTabControl.SelectedIndex = 0;}
					}
					// Detail data is discarded only when the header's PreInsert reports success,
					// so a refused insert leaves the detail rows in place.
					bool OK = ParentFace.SelectDataConH.PreInsert();
					if(OK)
					{
						if(ParentFace.SelectDataConD!=null)
						{ParentFace.SelectDataConD.DiscardData();}
					}
				}
			}
		}

		/// <summary>
		/// Like header insert, this marks edit mode before raising the event when a handler exists.
		/// The default then asks the header data control to prepare an update.
		/// </summary>
		private void btnHUpdate_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.HeadUpdate);
			if(this.ButtonClick != null)
			{
				isEdit = true;
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					ParentFace.SelectDataConH.PreUpdate();
				}
			}
		}

		/// <summary>
		/// Unlike insert and update, this does not set isEdit. The default selects the first tab
		/// when more than one exists, then deletes through the header data control.
		/// </summary>
		private void btnHDelete_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.HeadDelete);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}

			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					if(ParentFace.SelectTabControl!=null)
					{
						if(ParentFace.SelectTabControl.TabPages.Count>1)
						{ParentFace.SelectTabControl.SelectedIndex = 0;}
					}
					ParentFace.SelectDataConH.DataDelete();
				}
			}
		}

		/// <summary>
		/// The detail default needs both SelectDataConD and SelectDataCon to be non-null, but the
		/// call goes only to the detail control.
		/// </summary>
		private void btnBInsert_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.BodyInsert);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConD!=null)
				{
					if(ParentFace.SelectDataCon!=null)
					{
						ParentFace.SelectDataConD.PreInsert();
					}
				}
			}
		}

		/// <summary>
		/// Same conditions as detail insert. The default prepares an update on the detail data
		/// control.
		/// </summary>
		private void btnBUpdate_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.BodyUpdate);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConD!=null)
				{
					if(ParentFace.SelectDataCon!=null)
					{
						ParentFace.SelectDataConD.PreUpdate();
					}
				}
			}
		}

		/// <summary>
		/// Same conditions as detail insert. The default deletes through the detail data control,
		/// without a DeleteAsk prompt here.
		/// </summary>
		private void btnBDelete_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.BodyDelete);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConD!=null)
				{
					if(ParentFace.SelectDataCon!=null)
					{
						ParentFace.SelectDataConD.DataDelete();
					}
				}
			}
		}

		/// <summary>
		/// Other, Query, Print, Failed and Language only raise ButtonClick; they have no default
		/// action. Their menu items are routed separately through menuItem_Click.
		/// </summary>
		private void btnOther_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Other);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			
		}

		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Query);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Print);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
		}

		/// <summary>
		/// Edit mode is entered and the bar is locked whatever the handler did, because ClickOK is
		/// not checked here.
		/// </summary>
		private void btnReInsert_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.ReInsert);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			isEdit =true;
			AutoChangeButtonState();
		}

		/// <summary>
		/// The default confirms through the header data control only.
		/// </summary>
		private void btnSure_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Sure);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					ParentFace.SelectDataConH.DataDoSure();
				}
			}
		}

		private void btnFailed_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Failed);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
		}

		/// <summary>
		/// All four move handlers follow the same pattern. With a header control, the header moves
		/// first and then the detail control, if present. Without a header control, only the detail
		/// control moves.
		/// </summary>
		private void btnMFirst_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.MoveFirst);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					ParentFace.SelectDataConH.DBMove(tagDBMoveMethod.First);
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.First);
					}
				}
				else if(ParentFace!=null)
				{
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.First);
					}
				}
			}
		}

		private void btnMPrevious_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.MovePrevious);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					ParentFace.SelectDataConH.DBMove(tagDBMoveMethod.Previous);
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.Previous);
					}
				}
				else if(ParentFace!=null)
				{
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.Previous);
					}
				}
			}
		}

		private void btnMNext_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.MoveNext);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					ParentFace.SelectDataConH.DBMove(tagDBMoveMethod.Next);
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.Next);
					}
				}
				else if(ParentFace!=null)
				{
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.Next);
					}
				}
			}
		}

		private void btnMLast_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.MoveLast);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			if(!arg.ClickOK)
			{
				BaseForm ParentFace = GetBaseForm();
				if(ParentFace!=null && ParentFace.SelectDataConH!=null)
				{
					ParentFace.SelectDataConH.DBMove(tagDBMoveMethod.Last);
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.Last);
					}
				}
				else if(ParentFace!=null)
				{
					if(ParentFace.SelectDataConD!=null)
					{
						ParentFace.SelectDataConD.DBMove(tagDBMoveMethod.Last);
					}
				}
			}
		}

		/// <summary>
		/// Ignored outside edit mode. The default saves through SelectDataCon. Neither Save nor
		/// Undo clears isEdit, so the host ends edit mode through IsEdit.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(isEdit)
			{
				FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Save);
				if(this.ButtonClick != null)
				{
					this.ButtonClick(this, arg);
				}
				if(!arg.ClickOK)
				{
					BaseForm ParentFace = GetBaseForm();
					if(ParentFace!=null && ParentFace.SelectDataCon!=null)
					{
						ParentFace.SelectDataCon.DataUpdate();
					}
				}
			}

		}

		/// <summary>
		/// Ignored outside edit mode. The default undoes through SelectDataCon.
		/// </summary>
		private void btnUndo_Click(object sender, System.EventArgs e)
		{
			if(isEdit)
			{
				FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Undo);
				if(this.ButtonClick != null)
				{
					this.ButtonClick(this, arg);
				}
				if(!arg.ClickOK)
				{
					BaseForm ParentFace = GetBaseForm();
					if(ParentFace!=null && ParentFace.SelectDataCon!=null)
					{
						ParentFace.SelectDataCon.DataUndo();
					}
				}
			}

		}

		/// <summary>
		/// Opens a help page instead of raising ButtonClick. For example, with prog_ph "P" and
		/// prog_no "N1" the address is the login base string followed by "/HelpP/N1.htm". Errors
		/// from Process.Start are swallowed, but a failure in the lookup above the try is not
		/// caught.
		/// </summary>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			string url = ClientParam.LoginUser.HttpString;

            ProgMenu pm = Clientlib.GetProgMenuST(this.FindForm().Name);
			url = url + "/Help" + pm.prog_ph+ "/"+ pm.prog_no+".htm";
			
			try
			{ 	System.Diagnostics.Process.Start(url);} 
			catch
			{ }
		}

		private void btnLanguage_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Language);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}	
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			FunButtonsEventArgs arg = new FunButtonsEventArgs(FunButtonsEventType.Exit);
			if(this.ButtonClick != null)
			{
				this.ButtonClick(this, arg);
			}
			// The host is notified first, then the owning form is closed, which disposes the
			// toolbar unless the close is cancelled; with no form the toolbar disposes itself.
			if(this.ParentForm!=null)
			{
				this.ParentForm.Close();
			}
			else
				this.Dispose();
		}
		#endregion

		#region  重画
		/// <summary>
		/// Repainting on resize makes OnPaint re-apply the visibility string and the fixed panel
		/// height.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			this.Invalidate();
			
			base.OnSizeChanged(e);
		}
		/// <summary>
		/// Button visibility is re-applied on every paint. A ButtonVisible call on a button whose
		/// position is in FunVisibleStr is therefore overwritten at the next repaint unless the
		/// string agrees with it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				#region 创建模式 按扭处理
				string item="";
				bool flg=false;
				string funbar = _editFunButton.FunVisibleStr;
				// Character i controls the button with TabIndex i + 1. For example, "110" shows
				// HInsert (1) and HUpdate (2) and hides HDelete (3). Any character other than '1'
				// hides the button, and buttons past the end of the string are left as they are.
				for(int i=0; i<funbar.Length;i++)
				{
					item = funbar.Substring(i,1);
					flg = (item=="1"?true:false);
					this.ButtonEV(i+1,flg,"V");
				}
				#endregion

				#region 分割条处理
				// Each separator is shown only if at least one button in the group after it is
				// visible.
				this.btnSper1.Visible = this.btnBInsert.Visible ||
									this.btnBUpdate.Visible ||
									this.btnBDelete.Visible;
				this.btnSper2.Visible = this.btnOther.Visible ||
									this.btnPrint.Visible ||
									this.btnQuery.Visible;
				this.btnSper3.Visible = this.btnReInsert.Visible ||
									this.btnSure.Visible ||
									this.btnFailed.Visible;
				this.btnSper4.Visible = this.btnMFirst.Visible ||
									this.btnMLast.Visible ||
									this.btnMPrevious.Visible ||
									this.btnMNext.Visible;
				this.btnSper5.Visible = this.btnSave.Visible;
				#endregion
				// The strip is forced back to 28 pixels, the button height, on each paint.
				this.pnlButtons.Height = 28;

			}
			catch(Exception ee)
			{
				// Errors during paint are shown to the user, and base painting still runs
				// afterwards.
				MessageBox.Show(ee.Message);
			}
			base.OnPaint (e);
		}

		#endregion

		#region 公用按键Enabled和Visible函数
		/// <summary>
		/// The code "E" sets Enabled, and any other code sets Visible. Only the first Button whose
		/// TabIndex equals the index is changed; separators use TabIndex 30 to 35, and index 36
		/// belongs to a label, so 1 to 21 reach the commands.
		/// </summary>
		private void ButtonEV(int index, bool flg, string code)
		{
			foreach(object obj in this.pnlButtons.Controls)
			{
				if(obj is Button)
				{
					Button btn = (Button)obj;
					if(btn.TabIndex==index)
					{
						if(code=="E")
							{btn.Enabled = flg;}
						else
							{btn.Visible=flg;}
						return;
					}
				}
			}
		}
		/// <summary>
		/// Enum overloads use the enum name, which the string overload upper-cases to match the
		/// Tags set in Init.
		/// </summary>
		private void ButtonEV(FunButtonsEventType et, bool flg, string code)
		{
			string Key = et.ToString();
			ButtonEV(Key,flg, code);
		}
		/// <summary>
		/// Matches case-insensitively against the Tag and stops at the first match. An unknown key
		/// changes nothing.
		/// </summary>
		private void ButtonEV(string Key, bool flg, string code)
		{
			string kkey = Key.ToUpper();
			foreach(object obj in this.pnlButtons.Controls)
			{
				if(obj is Button)
				{
					Button btn = (Button)obj;
					if(btn.Tag.ToString() == kkey)
					{
						if(code=="E")
						{btn.Enabled = flg;}
						else
						{btn.Visible=flg;}
						return;
					}
				}
			}
		}
		/// <summary>
		/// Set Button Enable Property. 
		/// </summary>
		public void ButtonEnabled(string Key,bool flgEnabled)
		{
			ButtonEV(Key,flgEnabled,"E");
		}
		/// <summary>
		/// Set Button Visible Property. 
		/// </summary>
		public void ButtonVisible(string Key,bool flgVisible)
		{
			ButtonEV(Key,flgVisible,"V");
		}
		/// <summary>
		/// Set Button Enable Property. 
		/// </summary>
		public void ButtonEnabled(FunButtonsEventType et, bool flgEnabled)
		{
			ButtonEV(et,flgEnabled,"E");
		}
		/// <summary>
		/// Set Button Visible Property. 
		/// </summary>
		public void ButtonVisible(FunButtonsEventType et, bool flgVisible)
		{
			ButtonEV(et,flgVisible,"V");
		}
		/// <summary>
		/// Set Button Enable Property. 
		/// </summary>
		public void ButtonEnabled(int index, bool flgEnabled)
		{
			ButtonEV(index,flgEnabled,"E");
		}
		/// <summary>
		/// Set Button Visible Property. 
		/// </summary>
		public void ButtonVisible(int index, bool flgVisible)
		{
			ButtonEV(index,flgVisible,"V");
		}

		#endregion

		#region 门功能表setting函数

		/// <summary>
		/// Set Menu Items Enabled
		/// </summary>
		public void MenuOtherEnabled(string Key,bool flgEnabled)
		{
			// Menu keys are upper-cased here because MenuVisibleEV compares against the
			// upper-cased FunMenuKey of each item.
			MenuVisibleEV(this.btnOther.DropDownMenu, Key.ToUpper(), flgEnabled,"E");
		}
		public void MenuOtherVisible(string Key,bool flgVisible)
		{
			MenuVisibleEV(this.btnOther.DropDownMenu, Key.ToUpper(), flgVisible,"V");
		}

		public void MenuPrintEnabled(string Key,bool flgEnabled)
		{
			MenuVisibleEV(this.btnPrint.DropDownMenu, Key.ToUpper(), flgEnabled,"E");
		}
		public void MenuPrintVisible(string Key,bool flgVisible)
		{
			MenuVisibleEV(this.btnPrint.DropDownMenu, Key.ToUpper(), flgVisible,"V");
		}

		public void MenuQueryEnabled(string Key,bool flgEnabled)
		{
			MenuVisibleEV(this.btnQuery.DropDownMenu,Key.ToUpper(), flgEnabled,"E");
		}
		public void MenuQueryVisible(string Key,bool flgVisible)
		{
			MenuVisibleEV(this.btnQuery.DropDownMenu, Key.ToUpper(), flgVisible,"V");
		}

		/// <summary>
		/// Does nothing while the menu is null, which is the case before Load has run
		/// GetButtonMenus. Every item is cast to FunMenuItem, and only the first item with a
		/// matching key is changed. Setting i to Count ends the loop.
		/// </summary>
		private void MenuVisibleEV(ContextMenu cntMenu, string Key, bool flg, string code)
		{
			if(cntMenu!=null)
			{
				for(int i=0; i<cntMenu.MenuItems.Count; i++)
				{
					FunMenuItem fmc = (FunMenuItem)cntMenu.MenuItems[i];
					if(fmc.FunMenuKey.ToUpper() == Key)
					{
						if(code=="V")
							{fmc.Visible=flg;}
						else
							{fmc.Enabled=flg;}
						i = cntMenu.MenuItems.Count;
					}
				}
			}
		}

		#endregion

		#region 处理菜单子类
		/// <summary>
		/// Runs once on Load. Menu strings come from EditFunButton as it stands then, so assigning
		/// the property later does not rebuild the menus.
		/// </summary>
		private void GetButtonMenus()
		{
			btnOther.DropDownMenu = this.GetMenus(_editFunButton.MenuOther, MENUOTHER);
			btnPrint.DropDownMenu = this.GetMenus(_editFunButton.MenuPrint, MENUPRINT);
			btnQuery.DropDownMenu = this.GetMenus(_editFunButton.MenuQuery, MENUQUERY);

			string funbar = _editFunButton.FunVisibleStr;
			// An empty menu hides its button now and also writes '0' into the visibility string,
			// at position 6 for Other, 7 for Query and 8 for Print. Otherwise the next OnPaint
			// would show it again. This requires the string to be at least nine characters long.
			if(btnOther.DropDownMenu.MenuItems.Count==0)
			{
				funbar = funbar.Substring(0,6)+"0"+funbar.Substring(7);
				this.btnOther.Visible  = false;
			}
			if(btnQuery.DropDownMenu.MenuItems.Count==0)
			{
				funbar = funbar.Substring(0,7)+"0"+funbar.Substring(8);
				this.btnQuery.Visible  = false;
			}
			if(btnPrint.DropDownMenu.MenuItems.Count==0)
			{
				funbar = funbar.Substring(0,8)+"0"+funbar.Substring(9);
				this.btnPrint.Visible  = false;
			}
			_editFunButton.FunVisibleStr = funbar;
		}
		/// <summary>
		/// Entries are separated by ';' and fields by ','. Only entries with exactly three fields
		/// become items: the key, then the text, with the third field unused. For example,
		/// "A,Draft,x;B,Post" yields only item A. An empty string yields an empty menu.
		/// </summary>
		private ContextMenu GetMenus(string strMenu, string menuType)
		{
			ContextMenu cntMenu = new ContextMenu();
			
			foreach(string strt in strMenu.Split(';'))
			{
				string[] strts = strt.Split(',');
				if(strts.Length==3)
				{
					FunMenuItem fmi = new FunMenuItem(_FaceStyle);
					fmi.FunMenuType = menuType;	//The Menu Type: "MenuOther", "MenuPrint" Or "MenuQuery"
					fmi.FunMenuKey = strts[0];	//The Kry of the Menu
					fmi.Text = strts[1];		//The Text of the Menu
					fmi.Click += new System.EventHandler(this.menuItem_Click);
					cntMenu.MenuItems.Add(fmi);
				}
			}

			return cntMenu;
		}

		/// <summary>
		/// 点击子菜单 Click on the MenuItems
		/// Item type is FunMenuItem, which have three properties:
		/// 1)MenuType   : e.g. MENUOTHER, MENUPRINT or MENUQUERY
		/// 2)FunMenuKey : the key of the menu item
		/// 3)Text       : the text in the menu item e.g. 暂存
		/// </summary>
		private void menuItem_Click(object sender, EventArgs e)
		{
			// Sender is the FunMenuItem that was clicked. Its key and text are passed on, and its
			// FunMenuType selects which of the three events is raised. An unknown type raises
			// nothing.
			FunMenuItem fmi = (FunMenuItem)sender;
			FunMenusEventArgs arg = new FunMenusEventArgs(fmi.FunMenuKey,fmi.Text);
			switch(fmi.FunMenuType)
			{
				case MENUOTHER:
					if(this.MenuOtherClick!=null)
					{
						this.MenuOtherClick(this,arg);
					}
					break;
				case MENUPRINT:
					if(this.MenuPrintClick!=null)
					{
						this.MenuPrintClick(this,arg);
					}
					break;
				case MENUQUERY:
					if(this.MenuQueryClick!=null)
					{
						this.MenuQueryClick(this,arg);
					}
					break;
			}
		}

		#endregion

		/// <summary>
		/// 初始化完成
		/// </summary>
		private void FunButtons_Load(object sender, System.EventArgs e)
		{
			// Menus are built at load time, after the host has had a chance to set EditFunButton.
			GetButtonMenus();
		}

		}
	#endregion
}
