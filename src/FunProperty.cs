/*
 * Provides a fixed dialog that edits a FunbarRange: one tab chooses which function buttons are
 * visible and sets a caption, and the other edits three menu lists. On Load the form copies the
 * button names and flags, the caption, the menu names and the three menu lists out of the target.
 * Only OK writes them back, as a string of '1'/'0' flags, the three menu lists and the caption;
 * Cancel writes nothing back. Menu entries are held as "key,caption,enabled" strings. After Load,
 * _menu refers to whichever of the three lists is selected, so each append, update, delete or move
 * changes that list, and the list view is then redrawn from it.
 */
namespace ObdaLin.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class FunProperty : Form
    {
        /// <summary>
        /// Menu lists fetched with the codes "O", "P" and "Q" and handed back with the same codes
        /// on OK.
        /// </summary>
        private System.Collections.ArrayList almenuOther;
        private System.Collections.ArrayList almenuPrint;
        private System.Collections.ArrayList almenuQuery;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Button btnAppend;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnUAll;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnUpdate;
        private CheckBox chbEnable;
        private CheckedListBox clbButtons;
        private System.ComponentModel.Container components = null;
        private FunbarRange _editFunButton;
        /// <summary>
        /// One row per function button: [0] is the name shown in the checked list, and [1] is "1"
        /// when the button is visible.
        /// </summary>
        private string[][] _funButtons;
        /// <summary>
        /// Key of the row last selected in the list view; btnUpdate_Click finds its entry by this
        /// key, and Itemenus resets it to empty.
        /// </summary>
        private string _menuKey;
        /// <summary>
        /// Holds one of the three menu lists by reference, so changes made through it land in that
        /// list.
        /// </summary>
        private ArrayList _menu;
        private Label label1;
        private Label label2;
        private Label label3;
        private ListBox lsbMenu;
        private ListView lsvMenu;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox txbKey;
        private TextBox txbMnCaption;
        private TextBox txbPrjCaption;
        /// <summary>
        /// Compared against the upper-cased text of the selected menu name.
        /// </summary>
        private const string menuOther = "OTHERMENU";
        private const string menuPrint = "PRINTMENU";
        private const string menuQuery = "QUERYMENU";

        public FunProperty(FunbarRange editFunButton)
        {
            this._editFunButton = editFunButton;
            this.InitializeComponent();
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clbButtons.Items.Count; i++)
            {
                this.clbButtons.SetItemChecked(i, true);
            }
        }

        private void btnAppend_Click(object sender, EventArgs e)
        {
            // Both key and caption are required, and neither may hold the ',' or ';' that
            // separate the stored entries. Such input is ignored without a message.
            if ((this.txbKey.Text != "") && (this.txbMnCaption.Text != "")
                && (this.txbKey.Text + this.txbMnCaption.Text).IndexOfAny(new char[] { ',', ';' }) < 0)
            {
                // Keys must be unique within the current list; a duplicate key is shown in a
                // message and nothing is added.
                for (int i = 0; i < this._menu.Count; i++)
                {
                    string[] strArray = ((string) this._menu[i]).Split(new char[] { ',' });
                    if (this.txbKey.Text == strArray[0])
                    {
                        MessageBox.Show("Key:" + this.txbKey.Text);
                        return;
                    }
                }
                // Enabled is stored as bool's "True" or "False", which
                // lsvMenu_SelectedIndexChanged reads back with Convert.ToBoolean.
                this._menu.Add(this.txbKey.Text + "," + this.txbMnCaption.Text + "," + this.chbEnable.Checked.ToString());
                this.Itemenus(this._menu);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Removes entries whose key equals the typed key; the redraw afterwards also empties
            // the editor fields.
            for (int i = 0; i < this._menu.Count; i++)
            {
                string[] strArray = ((string) this._menu[i]).Split(new char[] { ',' });
                if (this.txbKey.Text == strArray[0])
                {
                    this._menu.RemoveAt(i);
                }
            }
            this.Itemenus(this._menu);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            this.ItemenuMove(1);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Load filled the checked list in _funButtons order, so with unique names three
            // buttons that are checked, unchecked and checked give "101".
            string funVs = "";
            for (int i = 0; i < this.clbButtons.Items.Count; i++)
            {
                string buttonName = this.clbButtons.Items[i].ToString();
                for (int j = 0; j < this._funButtons.GetLength(0); j++)
                {
                    if (buttonName == this._funButtons[j][0])
                    {
                        this._funButtons[i][1] = this.clbButtons.GetItemChecked(i) ? "1" : "0";
                        funVs = funVs + this._funButtons[i][1];
                    }
                }
            }
            // Nothing reaches the target before this point.
            this._editFunButton.FunVisibleStr = funVs;
            this._editFunButton.SetMenuString("O", this.almenuOther);
            this._editFunButton.SetMenuString("P", this.almenuPrint);
            this._editFunButton.SetMenuString("Q", this.almenuQuery);
            this._editFunButton.Caption = this.txbPrjCaption.Text;
        }

        private void btnUAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.clbButtons.Items.Count; i++)
            {
                this.clbButtons.SetItemChecked(i, false);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            this.ItemenuMove(-1);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if ((this.txbKey.Text != "") && (this.txbMnCaption.Text != ""))
            {
                for (int i = 0; i < this._menu.Count; i++)
                {
                    string[] strArray = ((string) this._menu[i]).Split(new char[] { ',' });
                    // Matches on _menuKey, the key of the selected row, rather than on the typed
                    // key, so the key itself can be renamed. Because every redraw empties
                    // _menuKey, a row must be selected first.
                    if (this._menuKey == strArray[0])
                    {
                        this._menu[i] = this.txbKey.Text + "," + this.txbMnCaption.Text + "," + this.chbEnable.Checked.ToString();
                    }
                }
                this.Itemenus(this._menu);
            }
        }

        private void clbButtons_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FunProperty_Load(object sender, EventArgs e)
        {
            this._funButtons = this._editFunButton.GetFunButtons();
            int x = 0;
            while (true)
            {
                // Fills the checked list in _funButtons order, then on the final pass loads the
                // caption, menu names and menus.
                if (x >= this._funButtons.GetLength(0))
                {                
                    this.txbPrjCaption.Text = this._editFunButton.Caption;
                    string[] funMenu = this._editFunButton.GetFunMenu();
                    for (int i = 0; i < funMenu.Length; i++)
                    {
                        this.lsbMenu.Items.Add(funMenu[i]);
                    }
                    this.almenuOther = this._editFunButton.GetMenuArray("O");
                    this.almenuPrint = this._editFunButton.GetMenuArray("P");
                    this.almenuQuery = this._editFunButton.GetMenuArray("Q");
                    // The other menu is shown first.
                    this._menu = this.almenuOther;
                    this.lsvMenu.BeginUpdate();
                    this.lsvMenu.Items.Clear();
                    this.lsvMenu.Columns.Clear();
                    this.lsvMenu.View = View.Details;
                    // The three columns exist before Itemenus adds rows that have two sub-items
                    // each.
                    this.lsvMenu.Columns.Add("Key", 100, HorizontalAlignment.Left);
                    this.lsvMenu.Columns.Add("Caption", 200, HorizontalAlignment.Left);
                    this.lsvMenu.Columns.Add("Enabled", 60, HorizontalAlignment.Left);
                    this.lsvMenu.EndUpdate();
                    this.Itemenus(this._menu);
                    return;
                }
                this.clbButtons.Items.Add(this._funButtons[x][0], this._funButtons[x][1] == "1");
                x++;
            }
        }

        /// <summary>
        /// OK and Cancel both set DialogResult, so either button closes the modal dialog; OK's
        /// Click handler runs its write-back first.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.btnUAll = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.txbPrjCaption = new TextBox();
            this.label3 = new Label();
            this.clbButtons = new CheckedListBox();
            this.tabPage2 = new TabPage();
            this.btnDown = new System.Windows.Forms.Button();
            this.txbMnCaption = new TextBox();
            this.txbKey = new TextBox();
            this.chbEnable = new CheckBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnAppend = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lsvMenu = new ListView();
            this.lsbMenu = new ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            base.SuspendLayout();
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(5, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(443, 248);
            this.tabControl1.TabIndex = 0;
            this.tabPage1.Controls.Add(this.btnUAll);
            this.tabPage1.Controls.Add(this.btnAll);
            this.tabPage1.Controls.Add(this.txbPrjCaption);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.clbButtons);
            this.tabPage1.Location = new Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(435, 223);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "SelectButtons";
            this.btnUAll.Location = new Point(324, 152);
            this.btnUAll.Name = "btnUAll";
            this.btnUAll.Size = new Size(94, 23);
            this.btnUAll.TabIndex = 4;
            this.btnUAll.Text = "UnSelect All";
            this.btnUAll.Click += new EventHandler(this.btnUAll_Click);
            this.btnAll.Location = new Point(326, 118);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new Size(92, 23);
            this.btnAll.TabIndex = 3;
            this.btnAll.Text = "Select All";
            this.btnAll.Click += new EventHandler(this.btnAll_Click);
            this.txbPrjCaption.Location = new Point(72, 194);
            this.txbPrjCaption.Name = "txbPrjCaption";
            this.txbPrjCaption.Size = new Size(350, 21);
            this.txbPrjCaption.TabIndex = 2;
            this.txbPrjCaption.Text = "";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 196);
            this.label3.Name = "label3";
            this.label3.Size = new Size(48, 17);
            this.label3.TabIndex = 1;
            this.label3.Text = "Caption";
            this.clbButtons.Location = new Point(10, 10);
            this.clbButtons.Name = "clbButtons";
            this.clbButtons.Size = new Size(284, 164);
            this.clbButtons.TabIndex = 0;
            this.clbButtons.ItemCheck += new ItemCheckEventHandler(this.clbButtons_ItemCheck);
            this.tabPage2.Controls.Add(this.btnDown);
            this.tabPage2.Controls.Add(this.txbMnCaption);
            this.tabPage2.Controls.Add(this.txbKey);
            this.tabPage2.Controls.Add(this.chbEnable);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.btnDelete);
            this.tabPage2.Controls.Add(this.btnUpdate);
            this.tabPage2.Controls.Add(this.btnAppend);
            this.tabPage2.Controls.Add(this.btnUp);
            this.tabPage2.Controls.Add(this.lsvMenu);
            this.tabPage2.Controls.Add(this.lsbMenu);
            this.tabPage2.Location = new Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(435, 223);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "OtherMenu";
            this.btnDown.Location = new Point(66, 68);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(40, 23);
            this.btnDown.TabIndex = 12;
            this.btnDown.Text = "Down";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            this.txbMnCaption.Location = new Point(192, 38);
            this.txbMnCaption.Name = "txbMnCaption";
            this.txbMnCaption.Size = new Size(236, 21);
            this.txbMnCaption.TabIndex = 11;
            this.txbMnCaption.Text = "";
            this.txbKey.Location = new Point(192, 8);
            this.txbKey.Name = "txbKey";
            this.txbKey.TabIndex = 10;
            this.txbKey.Text = "";
            this.chbEnable.Checked = true;
            this.chbEnable.CheckState = CheckState.Checked;
            this.chbEnable.Location = new Point(310, 8);
            this.chbEnable.Name = "chbEnable";
            this.chbEnable.Size = new Size(78, 18);
            this.chbEnable.TabIndex = 9;
            this.chbEnable.Text = "Enabled";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(138, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(48, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "Caption";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(138, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(23, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "Key";
            this.btnDelete.Location = new Point(320, 68);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnUpdate.ForeColor = SystemColors.ControlText;
            this.btnUpdate.Location = new Point(238, 68);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            this.btnAppend.Location = new Point(156, 68);
            this.btnAppend.Name = "btnAppend";
            this.btnAppend.TabIndex = 4;
            this.btnAppend.Text = "Append";
            this.btnAppend.Click += new EventHandler(this.btnAppend_Click);
            this.btnUp.Location = new Point(18, 68);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(40, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "Up";
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            this.lsvMenu.FullRowSelect = true;
            this.lsvMenu.Location = new Point(6, 96);
            this.lsvMenu.Name = "lsvMenu";
            this.lsvMenu.Size = new Size(424, 122);
            this.lsvMenu.TabIndex = 1;
            this.lsvMenu.SelectedIndexChanged += new EventHandler(this.lsvMenu_SelectedIndexChanged);
            this.lsbMenu.ItemHeight = 12;
            this.lsbMenu.Location = new Point(6, 4);
            this.lsbMenu.Name = "lsbMenu";
            this.lsbMenu.Size = new Size(120, 52);
            this.lsbMenu.TabIndex = 0;
            this.lsbMenu.SelectedIndexChanged += new EventHandler(this.lsbMenu_SelectedIndexChanged);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(290, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(372, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new Size(6, 14);
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(454, 289);
            base.ControlBox = false;
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.tabControl1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "FunProperty";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FunProperty";
            base.Load += new EventHandler(this.FunProperty_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void ItemenuMove(int iSp)
        {
            string key = "";
            // With several rows selected, the last one's key wins; with none selected, key stays
            // empty.
            foreach (ListViewItem
                item in this.lsvMenu.SelectedItems)
            {
                key = item.SubItems[0].Text;
            }
            for (int i = 0; i < this._menu.Count; i++)
            {
                string[] strArray = ((string) this._menu[i]).Split(new char[] { ',' });
                if (key == strArray[0])
                {
                    // Reversing a two-element range swaps neighbours. With [A,B,C] and B selected,
                    // down calls Reverse(1,2) and gives [A,C,B], while up calls Reverse(0,2) and
                    // gives [B,A,C]. A move past either end changes nothing.
                    if (iSp == 1)
                    {
                        if (i < (this._menu.Count - 1))
                        {
                            this._menu.Reverse(i, 2);
                            this.Itemenus(this._menu);
                        }
                    }
                    else if (i > 0)
                    {
                        this._menu.Reverse(i - 1, 2);
                        this.Itemenus(this._menu);
                    }
                    // Only the first entry with a matching key is moved.
                    return;
                }
            }
        }

        private void Itemenus(ArrayList iMenus)
        {
            this.lsvMenu.Items.Clear();
            for (int i = 0; i < iMenus.Count; i++)
            {
                string str = (string) iMenus[i];
                // Empty strings are skipped; any other entry needs at least two commas, or reading
                // strArray[2] throws.
                if (str != "")
                {
                    string[] strArray = str.Split(new char[] { ',' });
                    ListViewItem item = new ListViewItem(strArray[0]);
                    item.SubItems.Add(strArray[1]);
                    item.SubItems.Add(strArray[2]);
                    this.lsvMenu.Items.Add(item);
                }
            }
            // Because _menuKey is cleared here, an update needs a fresh selection.
            this.txbKey.Text = "";
            this.txbMnCaption.Text = "";
            this._menuKey = "";
        }

        private void lsbMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A name that matches none of the three constants leaves _menu unchanged, but the list
            // is still redrawn.
            switch (this.lsbMenu.Text.ToUpper())
            {
                case menuOther:
                    this._menu = this.almenuOther;
                    break;

                case menuPrint:
                    this._menu = this.almenuPrint;
                    break;

                case menuQuery:
                    this._menu = this.almenuQuery;
                    break;
            }
            this.Itemenus(this._menu);
        }

        private void lsvMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the last selected row into the editor and remembers its key for
            // btnUpdate_Click.
            foreach (ListViewItem item in this.lsvMenu.SelectedItems)
            {
                this.txbKey.Text = item.SubItems[0].Text;
                this.txbMnCaption.Text = item.SubItems[1].Text;
                this.chbEnable.Checked = Convert.ToBoolean(item.SubItems[2].Text);
                this._menuKey = this.txbKey.Text;
            }
        }

        /// <summary>
        /// Replacing the target affects only the Load and OK calls that come afterwards.
        /// </summary>
        public FunbarRange Custom
        {
            get
            {
                return this._editFunButton;
            }
            set
            {
                this._editFunButton = value;
            }
        }

        /// <summary>
        /// Load overwrites this with the target's caption, so a value set before the form is first
        /// shown is replaced.
        /// </summary>
        public string PrjCaption
        {
            get
            {
                return this.txbPrjCaption.Text;
            }
            set
            {
                this.txbPrjCaption.Text = value;
            }
        }
    }
}
