/*
 * A toolbar user control that stacks two one-pixel dark gray rules, a caption label and a row of
 * command buttons at the top of its host. Each command button raises ButtonClick with a
 * FunButtonsEventArgs. For insert, update, delete, the four moves and refresh, if ClickOK is still
 * false once the handlers return, the control falls back to the matching call on the dataBrow of
 * the BaseBrow form that contains it. FaceStyle and FlatStyle are pushed to every Button in the
 * row. Drop-down menu items built by GetMenus send their clicks to one of three menu events by
 * type tag, and public helpers enable or show those items by key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection ;
using System.Resources ;
using ObdaLin.ClientLibrary;

using ObdaLin.Framework ;
namespace ObdaLin.Controls
{
    /// <summary>
    /// DefaultEventAttribute makes the Windows Forms designer wire ButtonClick when the control is
    /// double-clicked on a design surface.
    /// </summary>
    [DefaultEvent("ButtonClick")]
	public class FunBrowes : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Backing delegate for ButtonClick; it stays null until the first subscriber, so every
        /// click handler tests it before invoking.
        /// </summary>
        private FunButtonsEventHandler ButtonClickEvent=null;

        /// <summary>
        /// Both pnlSeaple panels are 1 pixel high and docked Top, drawing two gray rules above the
        /// caption.
        /// </summary>
        private System.Windows.Forms.Panel pnlSeaple1;
        private System.Windows.Forms.Panel pnlButtons;
        private Button btnExit;
        private Button btnLanguage;
        private Button btnHelp;
        private Button btnSper5;
        private Button btnRefresh;
        private Button btnMLast;
        private Button btnMNext;
        private Button btnMPrevious;
        private Button btnMFirst;
        private Button btnSper3;
        private Button btnPrint;
        private Button btnQuery;
        private Button btnOther;
        private Button btnSper1;
        private Button btnHDelete;
        private Button btnHUpdate;
        private Button btnHInsert;
        /// <summary>
        /// Shows the Caption text; its LableStyle is set by the FaceStyle setter, since the button
        /// loops do not reach it.
        /// </summary>
        private Labels pnlCaption;
        /// <summary>
        /// Docked Right in the button panel, it fills the 303 pixels left after the buttons (766 -
        /// 463). It is a Labels, not a Button, so the FaceStyle and FlatStyle loops skip it.
        /// </summary>
        private Labels qmLable1;
        private System.Windows.Forms.Panel pnlSeaple2;

        /// <summary>
        /// Custom accessors store subscribers in ButtonClickEvent, which the click handlers invoke
        /// directly.
        /// </summary>
        public event FunButtonsEventHandler ButtonClick
        {
            add { ButtonClickEvent += value ; }
            remove { ButtonClickEvent -= value ;}
        }
        /// <summary>
        /// These initial values are the defaults that the Reset and ShouldSerialize methods below
        /// compare against.
        /// </summary>
        private ObdaLin.Framework.tagFlatStyle _FlatStyle = ObdaLin.Framework.tagFlatStyle.FlatOff ;
        private ObdaLin.Framework.tagFaceStyle _FaceStyle = ObdaLin.Framework.tagFaceStyle.Style_2007 ;

        public ObdaLin.Framework.tagFaceStyle FaceStyle
        {
            get { return _FaceStyle;}
            set
            {
                _FaceStyle = value ;
                // Only children of pnlButtons that are Button are restyled, which covers the three
                // separator buttons as well as the command buttons.
                foreach(Control ctl in pnlButtons.Controls)
                {
                    if(ctl is Button)
                    {
                        Button btnTmp = (Button)ctl ;
                        btnTmp.FaceStyle = value ;
                    }
                }
                this.pnlCaption.LableStyle = value ;
                // Invalidate repaints the control itself after its children have been restyled.
                this.Invalidate();
            }
        }

        /// <summary>
        /// The designer finds ResetFaceStyle and ShouldSerializeFaceStyle by name; together they
        /// make Style_2007 the default, so the value is written to designer code only when it
        /// differs.
        /// </summary>
        private void ResetFaceStyle()
        {
            FaceStyle = ObdaLin.Framework.tagFaceStyle.Style_2007 ;
        }

        private bool ShouldSerializeFaceStyle()
        {
            return !(this.FaceStyle.Equals(ObdaLin.Framework.tagFaceStyle.Style_2007)) ;
        }

        /// <summary>
        /// Unlike FaceStyle, this setter leaves both labels untouched.
        /// </summary>
        public ObdaLin.Framework.tagFlatStyle FlatStyle
        {
            get { return _FlatStyle;}
            set
            {
                _FlatStyle = value ;
                foreach(Control ctl in pnlButtons.Controls)
                {
                    if(ctl is Button)
                    {
                        Button btnTmp = (Button)ctl ;
                        btnTmp.FlatStyle = value ;
                    }
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Same Reset/ShouldSerialize pairing as FaceStyle, with FlatOff as the default.
        /// </summary>
        private void ResetFlatStyle()
        {
            FlatStyle = ObdaLin.Framework.tagFlatStyle.FlatOff ;
        }

        private bool ShouldSerializeFlatStyle()
        {
            return !(FlatStyle.Equals(ObdaLin.Framework.tagFlatStyle.FlatOff)) ;
        }

        /// <summary>
        /// Reads and writes the caption label's Text directly, so no separate field can drift out
        /// of step.
        /// </summary>
        public string Caption
        {
            get { return this.pnlCaption.Text ;}
            set
            {
                this.pnlCaption.Text = value ;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 刪除時確認
        /// </summary>
        /// <returns></returns>
        public bool DeleteAsk()
        {
            // Button2 (No) is the default, so pressing Enter declines the delete; only an explicit
            // Yes returns true.
            DialogResult dr = MessageBox.Show("確定刪除", "刪除",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);
            bool flgDel = false ;
            if (dr == DialogResult.Yes)
                flgDel = true;
            return flgDel;
        }

		// Required designer variable.
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Type tags stored in FunMenuItem.FunMenuType; menuItem_Click matches them to choose which
        /// menu event to raise.
        /// </summary>
        public const string MENUOTHER = "MENUOTHER" ;
        public const string MENUPRINT = "MENUPRINT" ;
        public const string MENUQUERY = "MENUQUERY" ;
        /// <summary>
        /// Backing delegates for the three menu events; each is null until subscribed.
        /// </summary>
        private FunMenusEventHandler MenuOtherClickEvent = null ;
        private FunMenusEventHandler MenuPrintClickEvent = null ;
        private FunMenusEventHandler MenuQueryClickEvent = null;

        public event FunMenusEventHandler MenuOtherClick
        {
            add { MenuOtherClickEvent += value ;}
            remove { MenuOtherClickEvent -= value ;}
        }
        public event FunMenusEventHandler MenuPrintClick
        {
            add { MenuPrintClickEvent += value ;}
            remove { MenuPrintClickEvent -= value ;}
        }
        public event FunMenusEventHandler MenuQueryClick
        {
            add { MenuQueryClickEvent += value; }
            remove { MenuQueryClickEvent -= value; }
        }

		public FunBrowes()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Dock is set after InitializeComponent, so it replaces whatever docking the designer
            // set. Init must run after InitializeComponent because it assigns into the button
            // fields that method creates.
            this.Dock = DockStyle.Top ;
            Init();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void  Dispose( bool disposing )
		{
            // Images and drop-down menus held by the buttons are disposed here whether or not
            // disposing is true; the images come from the resource lookups in Init.
            foreach(Control ctl in pnlButtons.Controls)
            {
                if(ctl is Button)
                {
                    Button btnTmp = (Button) ctl ;
                    if(btnTmp.Image != null)
                        btnTmp.Image.Dispose();
                    if(btnTmp.DropDownMenu != null)
                        btnTmp.DropDownMenu.Dispose() ;
                }
            }
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            this.pnlSeaple1 = new System.Windows.Forms.Panel();
            this.pnlSeaple2 = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.qmLable1 = new ObdaLin.Controls.Labels();
            this.btnExit = new ObdaLin.Controls.Button();
            this.btnLanguage = new ObdaLin.Controls.Button();
            this.btnHelp = new ObdaLin.Controls.Button();
            this.btnSper5 = new ObdaLin.Controls.Button();
            this.btnRefresh = new ObdaLin.Controls.Button();
            this.btnMLast = new ObdaLin.Controls.Button();
            this.btnMNext = new ObdaLin.Controls.Button();
            this.btnMPrevious = new ObdaLin.Controls.Button();
            this.btnMFirst = new ObdaLin.Controls.Button();
            this.btnSper3 = new ObdaLin.Controls.Button();
            this.btnPrint = new ObdaLin.Controls.Button();
            this.btnQuery = new ObdaLin.Controls.Button();
            this.btnOther = new ObdaLin.Controls.Button();
            this.btnSper1 = new ObdaLin.Controls.Button();
            this.btnHDelete = new ObdaLin.Controls.Button();
            this.btnHUpdate = new ObdaLin.Controls.Button();
            this.btnHInsert = new ObdaLin.Controls.Button();
            this.pnlCaption = new ObdaLin.Controls.Labels();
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
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pnlButtons.Controls.Add(this.qmLable1);
            this.pnlButtons.Controls.Add(this.btnExit);
            this.pnlButtons.Controls.Add(this.btnLanguage);
            this.pnlButtons.Controls.Add(this.btnHelp);
            this.pnlButtons.Controls.Add(this.btnSper5);
            this.pnlButtons.Controls.Add(this.btnRefresh);
            this.pnlButtons.Controls.Add(this.btnMLast);
            this.pnlButtons.Controls.Add(this.btnMNext);
            this.pnlButtons.Controls.Add(this.btnMPrevious);
            this.pnlButtons.Controls.Add(this.btnMFirst);
            this.pnlButtons.Controls.Add(this.btnSper3);
            this.pnlButtons.Controls.Add(this.btnPrint);
            this.pnlButtons.Controls.Add(this.btnQuery);
            this.pnlButtons.Controls.Add(this.btnOther);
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
            this.qmLable1.Dock = System.Windows.Forms.DockStyle.Right;
            this.qmLable1.LableStyle = ObdaLin.Framework.tagFaceStyle.Style_2007;
            this.qmLable1.LableText = "";
            this.qmLable1.Location = new System.Drawing.Point(463, 0);
            this.qmLable1.Name = "qmLable1";
            this.qmLable1.Size = new System.Drawing.Size(303, 28);
            this.qmLable1.TabIndex = 36;
            // 
            // btnExit
            // 
            this.btnExit.BtnText = null;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnExit.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnExit.DropDownMenu = null;
            this.btnExit.Image = null;
            this.btnExit.Location = new System.Drawing.Point(435, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(28, 28);
            this.btnExit.TabIndex = 20;
            this.btnExit.ToolTipText = null;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnLanguage
            // 
            this.btnLanguage.BtnText = null;
            this.btnLanguage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnLanguage.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnLanguage.DropDownMenu = null;
            this.btnLanguage.Image = null;
            this.btnLanguage.Location = new System.Drawing.Point(397, 0);
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.Size = new System.Drawing.Size(38, 28);
            this.btnLanguage.Style = ObdaLin.Framework.tagBtnStyle.WithWord;
            this.btnLanguage.TabIndex = 19;
            this.btnLanguage.ToolTipText = null;
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.BtnText = null;
            this.btnHelp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHelp.DropDownMenu = null;
            this.btnHelp.Image = null;
            this.btnHelp.Location = new System.Drawing.Point(359, 0);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(38, 28);
            this.btnHelp.Style = ObdaLin.Framework.tagBtnStyle.WithWord;
            this.btnHelp.TabIndex = 18;
            this.btnHelp.ToolTipText = null;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnSper5
            // 
            this.btnSper5.BtnText = null;
            this.btnSper5.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSper5.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSper5.DropDownMenu = null;
            this.btnSper5.Image = null;
            this.btnSper5.Location = new System.Drawing.Point(352, 0);
            this.btnSper5.Name = "btnSper5";
            this.btnSper5.Size = new System.Drawing.Size(7, 28);
            this.btnSper5.Style = ObdaLin.Framework.tagBtnStyle.OnlyPic;
            this.btnSper5.TabIndex = 34;
            this.btnSper5.ToolTipText = null;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BtnText = null;
            this.btnRefresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnRefresh.DropDownMenu = null;
            this.btnRefresh.Image = null;
            this.btnRefresh.Location = new System.Drawing.Point(324, 0);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(28, 28);
            this.btnRefresh.TabIndex = 16;
            this.btnRefresh.ToolTipText = null;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnMLast
            // 
            this.btnMLast.BtnText = null;
            this.btnMLast.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMLast.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMLast.DropDownMenu = null;
            this.btnMLast.Image = null;
            this.btnMLast.Location = new System.Drawing.Point(296, 0);
            this.btnMLast.Name = "btnMLast";
            this.btnMLast.Size = new System.Drawing.Size(28, 28);
            this.btnMLast.TabIndex = 16;
            this.btnMLast.ToolTipText = null;
            this.btnMLast.Click += new System.EventHandler(this.btnMLast_Click);
            // 
            // btnMNext
            // 
            this.btnMNext.BtnText = null;
            this.btnMNext.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMNext.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMNext.DropDownMenu = null;
            this.btnMNext.Image = null;
            this.btnMNext.Location = new System.Drawing.Point(268, 0);
            this.btnMNext.Name = "btnMNext";
            this.btnMNext.Size = new System.Drawing.Size(28, 28);
            this.btnMNext.TabIndex = 15;
            this.btnMNext.ToolTipText = null;
            this.btnMNext.Click += new System.EventHandler(this.btnMNext_Click);
            // 
            // btnMPrevious
            // 
            this.btnMPrevious.BtnText = null;
            this.btnMPrevious.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMPrevious.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMPrevious.DropDownMenu = null;
            this.btnMPrevious.Image = null;
            this.btnMPrevious.Location = new System.Drawing.Point(240, 0);
            this.btnMPrevious.Name = "btnMPrevious";
            this.btnMPrevious.Size = new System.Drawing.Size(28, 28);
            this.btnMPrevious.TabIndex = 14;
            this.btnMPrevious.ToolTipText = null;
            this.btnMPrevious.Click += new System.EventHandler(this.btnMPrevious_Click);
            // 
            // btnMFirst
            // 
            this.btnMFirst.BtnText = null;
            this.btnMFirst.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMFirst.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMFirst.DropDownMenu = null;
            this.btnMFirst.Image = null;
            this.btnMFirst.Location = new System.Drawing.Point(212, 0);
            this.btnMFirst.Name = "btnMFirst";
            this.btnMFirst.Size = new System.Drawing.Size(28, 28);
            this.btnMFirst.TabIndex = 13;
            this.btnMFirst.ToolTipText = null;
            this.btnMFirst.Click += new System.EventHandler(this.btnMFirst_Click);
            // 
            // btnSper3
            // 
            this.btnSper3.BtnText = null;
            this.btnSper3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSper3.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSper3.DropDownMenu = null;
            this.btnSper3.Image = null;
            this.btnSper3.Location = new System.Drawing.Point(205, 0);
            this.btnSper3.Name = "btnSper3";
            this.btnSper3.Size = new System.Drawing.Size(7, 28);
            this.btnSper3.Style = ObdaLin.Framework.tagBtnStyle.OnlyPic;
            this.btnSper3.TabIndex = 32;
            this.btnSper3.ToolTipText = null;
            // 
            // btnPrint
            // 
            this.btnPrint.BtnText = null;
            this.btnPrint.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPrint.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPrint.DropDownMenu = null;
            this.btnPrint.Image = null;
            this.btnPrint.Location = new System.Drawing.Point(167, 0);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(38, 28);
            this.btnPrint.Style = ObdaLin.Framework.tagBtnStyle.WithWord;
            this.btnPrint.TabIndex = 9;
            this.btnPrint.ToolTipText = null;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.BtnText = null;
            this.btnQuery.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnQuery.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnQuery.DropDownMenu = null;
            this.btnQuery.Image = null;
            this.btnQuery.Location = new System.Drawing.Point(129, 0);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(38, 28);
            this.btnQuery.TabIndex = 8;
            this.btnQuery.ToolTipText = null;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnOther
            // 
            this.btnOther.BtnText = null;
            this.btnOther.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOther.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnOther.DropDownMenu = null;
            this.btnOther.Image = null;
            this.btnOther.Location = new System.Drawing.Point(91, 0);
            this.btnOther.Name = "btnOther";
            this.btnOther.Size = new System.Drawing.Size(38, 28);
            this.btnOther.Style = ObdaLin.Framework.tagBtnStyle.WithWord;
            this.btnOther.TabIndex = 7;
            this.btnOther.ToolTipText = null;
            this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
            // 
            // btnSper1
            // 
            this.btnSper1.BtnText = null;
            this.btnSper1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSper1.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSper1.DropDownMenu = null;
            this.btnSper1.Image = null;
            this.btnSper1.Location = new System.Drawing.Point(84, 0);
            this.btnSper1.Name = "btnSper1";
            this.btnSper1.Size = new System.Drawing.Size(7, 28);
            this.btnSper1.Style = ObdaLin.Framework.tagBtnStyle.OnlyPic;
            this.btnSper1.TabIndex = 30;
            this.btnSper1.ToolTipText = null;
            // 
            // btnHDelete
            // 
            this.btnHDelete.BtnText = null;
            this.btnHDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHDelete.DropDownMenu = null;
            this.btnHDelete.Image = null;
            this.btnHDelete.Location = new System.Drawing.Point(56, 0);
            this.btnHDelete.Name = "btnHDelete";
            this.btnHDelete.Size = new System.Drawing.Size(28, 28);
            this.btnHDelete.TabIndex = 3;
            this.btnHDelete.ToolTipText = null;
            this.btnHDelete.Click += new System.EventHandler(this.btnHDelete_Click);
            // 
            // btnHUpdate
            // 
            this.btnHUpdate.BtnText = null;
            this.btnHUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHUpdate.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHUpdate.DropDownMenu = null;
            this.btnHUpdate.Image = null;
            this.btnHUpdate.Location = new System.Drawing.Point(28, 0);
            this.btnHUpdate.Name = "btnHUpdate";
            this.btnHUpdate.Size = new System.Drawing.Size(28, 28);
            this.btnHUpdate.TabIndex = 2;
            this.btnHUpdate.ToolTipText = null;
            this.btnHUpdate.Click += new System.EventHandler(this.btnHUpdate_Click);
            // 
            // btnHInsert
            // 
            this.btnHInsert.BtnText = null;
            this.btnHInsert.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHInsert.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHInsert.DropDownMenu = null;
            this.btnHInsert.Image = null;
            this.btnHInsert.Location = new System.Drawing.Point(0, 0);
            this.btnHInsert.Name = "btnHInsert";
            this.btnHInsert.Size = new System.Drawing.Size(28, 28);
            this.btnHInsert.TabIndex = 1;
            this.btnHInsert.ToolTipText = null;
            this.btnHInsert.Click += new System.EventHandler(this.btnHInsert_Click);
            // 
            // pnlCaption
            // 
            this.pnlCaption.Angle = 0F;
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.LableStyle = ObdaLin.Framework.tagFaceStyle.Style_2010_2;
            this.pnlCaption.LableText = "";
            this.pnlCaption.Location = new System.Drawing.Point(0, 2);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(766, 24);
            this.pnlCaption.TabIndex = 4;
            // 
            // FunBrowes
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlCaption);
            this.Controls.Add(this.pnlSeaple2);
            this.Controls.Add(this.pnlSeaple1);
            this.Name = "FunBrowes";
            this.Size = new System.Drawing.Size(766, 58);
            this.Load += new System.EventHandler(this.FunButtons_Load);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Gives each button its image, an upper-cased Tag and the current FlatStyle, plus a
        /// tooltip for each command button. It runs once, from the constructor.
        /// </summary>
        private void Init()
        {
             ResourceManager rm;
            Assembly myassembly = Assembly.GetExecutingAssembly();
            // Resources come from the BmpButtons resource set in the executing assembly, and each
            // GetObject result is cast to Image.
            rm = new ResourceManager("ObdaLin.Controls.BmpButtons", myassembly);
            btnHInsert.Image = (Image)rm.GetObject("imgHInsert");
            btnHUpdate.Image = (Image)rm.GetObject("imgHUpdate");
            btnHDelete.Image = (Image)rm.GetObject("imgHDelete");
            btnOther.Image = (Image)rm.GetObject("imgOther");
            btnQuery.Image = (Image)rm.GetObject("imgQuery");
            btnPrint.Image = (Image)rm.GetObject("imgPrint");
            btnMFirst.Image = (Image)rm.GetObject("imgMFirst");
            btnMPrevious.Image = (Image)rm.GetObject("imgMPrevious");
            btnMNext.Image = (Image)rm.GetObject("imgMNext");
            btnMLast.Image = (Image)rm.GetObject("imgMLast");
            btnRefresh.Image = (Image)rm.GetObject("imgRefresh");
            btnHelp.Image = (Image)rm.GetObject("imgHelp");
            btnLanguage.Image = (Image)rm.GetObject("imgLanguage");
            btnExit.Image = (Image)rm.GetObject("imgExit");

            //Button Tag
            btnHInsert.Tag = FunButtonsEventType.HeadInsert.ToString().ToUpper();
            btnHUpdate.Tag = FunButtonsEventType.HeadUpdate.ToString().ToUpper();
            btnHDelete.Tag = FunButtonsEventType.HeadDelete.ToString().ToUpper();
            btnOther.Tag =  FunButtonsEventType.Other.ToString().ToUpper();
            btnQuery.Tag =  FunButtonsEventType.Query.ToString().ToUpper();
            btnPrint.Tag =  FunButtonsEventType.Print.ToString().ToUpper();
            btnMFirst.Tag = FunButtonsEventType.MoveFirst.ToString().ToUpper();
            btnMPrevious.Tag = FunButtonsEventType.MovePrevious.ToString().ToUpper();
            btnMNext.Tag = FunButtonsEventType.MoveNext.ToString().ToUpper();
            btnMLast.Tag = FunButtonsEventType.MoveLast.ToString().ToUpper();
            btnRefresh.Tag = FunButtonsEventType.Refresh.ToString().ToUpper();
            btnHelp.Tag = FunButtonsEventType.Help.ToString().ToUpper();
            btnLanguage.Tag = FunButtonsEventType.Language.ToString().ToUpper();
            btnExit.Tag = FunButtonsEventType.Exit.ToString().ToUpper();
            // Command buttons carry their FunButtonsEventType name upper-cased, for example
            // HeadInsert becomes "HEADINSERT"; the three separators get an empty tag.
            btnSper1.Tag = "";
            btnSper3.Tag = "";
            btnSper5.Tag = "";
            //Button FlatStyle
            btnHInsert.FlatStyle = this.FlatStyle ;
            // Each button is given _FlatStyle, which is FlatOff at construction time; later
            // changes go through the FlatStyle setter.
            btnHUpdate.FlatStyle = this.FlatStyle ;
            btnHDelete.FlatStyle = this.FlatStyle ;
            btnOther.FlatStyle = this.FlatStyle ;
            btnQuery.FlatStyle = this.FlatStyle ;
            btnPrint.FlatStyle = this.FlatStyle ;
            btnMFirst.FlatStyle = this.FlatStyle ;
            btnMPrevious.FlatStyle = this.FlatStyle ;
            btnMNext.FlatStyle = this.FlatStyle ;
            btnMLast.FlatStyle = this.FlatStyle ;
            btnRefresh.FlatStyle = this.FlatStyle ;
            btnHelp.FlatStyle = this.FlatStyle ;
            btnLanguage.FlatStyle = this.FlatStyle ;
            btnExit.FlatStyle = this.FlatStyle ;
            btnSper1.FlatStyle = this.FlatStyle ;
            btnSper3.FlatStyle = this.FlatStyle ;
            btnSper5.FlatStyle = this.FlatStyle ;
			//Button ToolTipText
            btnHInsert.ToolTipText = "整张新增";
            // The separators get no tooltip; only the fourteen command buttons do.
            btnHUpdate.ToolTipText = "整张修改";
            btnHDelete.ToolTipText = "整张删除";
            btnOther.ToolTipText = "其他作业";
            btnQuery.ToolTipText = "查询";
            btnPrint.ToolTipText = "列印";
            btnMFirst.ToolTipText = "首页";
            btnMPrevious.ToolTipText = "上页";
            btnMNext.ToolTipText = "下页";
            btnMLast.ToolTipText = "末页";
            btnRefresh.ToolTipText = "刷新";
            btnHelp.ToolTipText = "帮助";
            btnLanguage.ToolTipText = "更换语系";
            btnExit.ToolTipText = "关闭";
        }
        /// <summary>
        /// 取得表單類別
        /// </summary>
        /// <returns></returns>
        private BaseBrow GetBaseForm()
        {
            // Returns null when the control is not on a form, or when its form is not a BaseBrow;
            // callers then skip the default action.
            BaseBrow baseform = null;
            Form f = this.FindForm();
            if (f is BaseBrow)
            {
                baseform = (BaseBrow)f;
            }
            return baseform;
        }

		#region Button Event
		/// <summary>
		/// Insert Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void btnHInsert_Click(object sender, System.EventArgs e)
        {
            // Each data-action handler follows the same order: subscribers run first, and only if
            // they left ClickOK false does the control call the BaseBrow's dataBrow.
            FunButtonsEventArgs befriendCmsArgs = 
                new FunButtonsEventArgs(FunButtonsEventType.HeadInsert);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                // Both the form and its dataBrow are checked, so a BaseBrow without a dataBrow
                // silently does nothing.
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.PreInsert();
                }
            }
        }

        /// <summary>
		/// Edit Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHUpdate_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.HeadUpdate);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.PreUpdate();
                }
            }
        }
		/// <summary>
		/// Delete Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHDelete_Click(object sender, System.EventArgs e)
        {
            // This handler shows no prompt of its own; DeleteAsk is a separate public method that
            // callers can use.
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.HeadDelete);
            if (ButtonClickEvent !=null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.DataDelete();
                }
            }
        }

        /// <summary>
		/// Other Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOther_Click(object sender, System.EventArgs e)
        {
            // Other, Query, Print and Language only raise ButtonClick; ClickOK is not read and
            // there is no default action.
            FunButtonsEventArgs befriendCmsArgs = 
                new FunButtonsEventArgs(FunButtonsEventType.Other);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
        }


		private void btnQuery_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.Query);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
        }

        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.Print);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
        }

        private void btnMFirst_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.MoveFirst);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    // The four move handlers differ only in the tagDBMoveMethod value passed to
                    // DBMove.
                    baseform.dataBrow.DBMove(tagDBMoveMethod.First);
                }
            }
        }

        private void btnMPrevious_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.MovePrevious);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.DBMove(tagDBMoveMethod.Previous);
                }
            }
        }

        private void btnMNext_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.MoveNext);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.DBMove(tagDBMoveMethod.Next);
                }
            }
        }

        private void btnMLast_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.MoveLast);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.DBMove(tagDBMoveMethod.Last);
                }
            }
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // The help address is HttpString + "/Help" + prog_ph + "/" + prog_no + ".htm"; with
            // HttpString "H", prog_ph "P" and prog_no "N" this gives "H/HelpP/N.htm". The program
            // entry is looked up by the Name of the containing form.
            string strURL = ClientParam.LoginUser.HttpString;
            ProgMenu pm = Clientlib.GetProgMenuST(this.FindForm().Name);
            strURL += "/Help" + 
                      pm.prog_ph + 
                      "/" + pm.prog_no +
                      ".htm";
            // Any exception from Process.Start is caught and dropped, so a failed launch shows
            // nothing to the user.
            try
            {
                System.Diagnostics.Process.Start(strURL);
            }
            catch
            {
            }
        }

        private void btnLanguage_Click(object sender, System.EventArgs e)
        {
            FunButtonsEventArgs befriendCmsArgs = new FunButtonsEventArgs(FunButtonsEventType.Language);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
        }
		
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Subscribers are told about Exit before the form closes, so they still see a live
            // form. Without a parent form the control disposes itself; a form that closes
            // disposes it, and one that stays open keeps it.
            FunButtonsEventArgs befriendCmsArgs = new FunButtonsEventArgs(FunButtonsEventType.Exit);
            if (ButtonClickEvent !=null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (this.ParentForm != null)
            {
                this.ParentForm.Close();
            }
            else
                this.Dispose();
        }
		#endregion
   
        #region 作業按鈕選單
        /// <summary>
        /// Each of the six public helpers upper-cases Key and selects one button's drop-down menu;
        /// "E" sets Enabled and "V" sets Visible.
        /// </summary>
        public void MenuOtherEnabled(string Key, bool flgEnabled)
        {
            MenuVisibleEV(btnOther.DropDownMenu, Key.ToUpper(), flgEnabled, "E");
        }
        public void MenuOtherVisible(string Key, bool flgVisible)
        {
            MenuVisibleEV(btnOther.DropDownMenu, Key.ToUpper(), flgVisible, "V");
        }
        public void MenuPrintEnabled(string Key, bool flgEnabled)
        {
            MenuVisibleEV(btnPrint.DropDownMenu, Key.ToUpper(), flgEnabled, "E");
        }
        public void MenuPrintVisible(string Key, bool flgVisible)
        {
            MenuVisibleEV(btnPrint.DropDownMenu, Key.ToUpper(), flgVisible, "V");
        }
        public void MenuQueryEnabled(string Key, bool flgEnabled)
        {
            MenuVisibleEV(btnQuery.DropDownMenu, Key.ToUpper(), flgEnabled, "E");
        }
        public void MenuQueryVisible(string Key, bool flgVisible)
        {
            MenuVisibleEV(btnQuery.DropDownMenu, Key.ToUpper(), flgVisible, "V");
        }
        /// <summary>
        /// Compares each item's FunMenuKey, upper-cased, against the already upper-cased Key, so
        /// matching ignores case. A null menu leaves everything unchanged.
        /// </summary>
        private void MenuVisibleEV(ContextMenu cntMenu, string Key, bool flg, string code)
        {
            if (cntMenu != null)
            {
                for (int ij = 0; ij < cntMenu.MenuItems.Count; ij++)
                {
                    // The cast requires every item in the menu to be a FunMenuItem; any other item
                    // type throws InvalidCastException.
                    FunMenuItem mItem = (FunMenuItem)cntMenu.MenuItems[ij];
                    if (mItem.FunMenuKey.ToUpper() == Key)
                    {
                        // Any code other than "V" sets Enabled.
                        if (code == "V")
                            mItem.Visible = flg;
                        else
                            mItem.Enabled = flg;
                        // Pushing the index to Count ends the loop, so only the first item with a
                        // matching key is changed.
                        ij = cntMenu.MenuItems.Count;
                    }
                }
            }
        }

        /// <summary>
        /// 取得作業按鈕選單
        /// </summary>
        private void GetButtonMenus()
        {
        }

        /// <summary>
        /// 取得作業按鈕選單
        /// </summary>
        /// <param name="strMenu"></param>
        /// <param name="menuType"></param>
        /// <returns></returns>
        private ContextMenu GetMenus(string strMenu, string menuType)
        {
            // Parses "key,text,x;key,text,x" into menu items. For example, "A,Add,1;B,Browse"
            // yields one item (key A, text Add), because "B,Browse" has only two fields.
            ContextMenu cntMenu = new ContextMenu();
            string[] aryMenu = strMenu.Split(';');
            string[] arySub;
            FunMenuItem menuItem ;
            foreach (string strTmp in aryMenu)
            {
                arySub = strTmp.Split(',');
                // Only entries with exactly three comma-separated fields become items, and the
                // third field is not used. An empty string splits into a single empty entry and
                // gives an empty menu.
                if (arySub.Length == 3)
                {
                    // Each item takes the face style current at creation time; the FaceStyle
                    // setter only restyles the buttons themselves.
                    menuItem = new FunMenuItem(this._FaceStyle);
                    menuItem.FunMenuType = menuType;
                    menuItem.FunMenuKey = arySub[0];
                    menuItem.Text = arySub[1];
                    // Every item shares menuItem_Click, which uses the item's FunMenuType to
                    // decide which event to raise.
                    menuItem.Click += new System.EventHandler(this.menuItem_Click);
                    cntMenu.MenuItems.Add(menuItem);
                }
            }
            return cntMenu;
        }

        /// <summary>
        /// 點選作業選單發動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Click(object sender, System.EventArgs e)
        {
            // The sender is cast to FunMenuItem, so only items built like those in GetMenus may
            // use this handler.
            FunMenuItem mItem = (FunMenuItem) sender ;

            // Subscribers receive the item's key and display text.
            FunMenusEventArgs befriendCmsArgs =
                new FunMenusEventArgs(mItem.FunMenuKey, mItem.Text);
            // An item whose FunMenuType matches none of the three constants raises no event.
            switch (mItem.FunMenuType)
            {
                case FunBrowes.MENUOTHER:    //作業按下
                    if (MenuOtherClickEvent != null)
                    {
                        MenuOtherClickEvent(this, befriendCmsArgs);
                    }
                    break;
                case FunBrowes.MENUPRINT:    //作業按下
                    if (MenuPrintClickEvent != null)
                    {
                        MenuPrintClickEvent(this, befriendCmsArgs);
                    }
                    break ;

                case FunBrowes.MENUQUERY:    //作業按下
                    if (MenuQueryClickEvent != null)
                    {
                        MenuQueryClickEvent(this, befriendCmsArgs);
                    }
                    break;
            }
        }
        #endregion 
 
        #region FunButtons Event
        /// <summary>
        /// 載入時取得作業按鈕選單
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FunButtons_Load(object sender, System.EventArgs e)
        {
            GetButtonMenus();
        }
        #endregion

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Refresh follows the same pattern as the data buttons, falling back to ReLoad when
            // ClickOK is false.
            FunButtonsEventArgs befriendCmsArgs =
                new FunButtonsEventArgs(FunButtonsEventType.Refresh);
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(this, befriendCmsArgs);
            }
            if (!befriendCmsArgs.ClickOK)
            {
                BaseBrow baseform = this.GetBaseForm();
                if (baseform != null && baseform.dataBrow != null)
                {
                    baseform.dataBrow.ReLoad();
                }
            }
        }
    }
}
