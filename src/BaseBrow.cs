/*
 * A maximized, borderless browse form with a function-button strip docked on top and a read-only
 * grid inside a data container that fills the rest. On load outside the designer it initializes
 * its controls through Client, registers itself under the MDI parent's window menu and calls
 * DBMove on the container with LoadMethod; Dispose removes that menu entry again. The Query button
 * opens a find dialog over the table's columns, stores the returned condition in SqlWhere and then
 * calls DBMove again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace ObdaLin.Controls
{
	public class BaseBrow : System.Windows.Forms.Form
	{
		public FunBrowes funBrowes;
		public DataContainer dataBrow;
		public InputDataGrid grdData;
		//** LoadMode Definition
		private ObdaLin.Framework.tagDBMoveMethod _LoadMethod = ObdaLin.Framework.tagDBMoveMethod.None;
		//** 定义加载类型		
		public ObdaLin.Framework.tagDBMoveMethod LoadMethod
		{
			get {return _LoadMethod;}
			set {_LoadMethod = value;}
		}
		private void ResetLoadMethod()
		{
			LoadMethod = ObdaLin.Framework.tagDBMoveMethod.None;
		}
		/// <summary>
		/// The Windows Forms designer finds ShouldSerialize and Reset methods by property name, so
		/// LoadMethod is written to designer code only when it differs from None.
		/// </summary>
		private bool ShouldSerializeLoadMethod()
		{
			if (LoadMethod != ObdaLin.Framework.tagDBMoveMethod.None)
				return true;
			return false;
		}
		
		//** SqlWhere Definition
		private string _SqlWhere = "";
		[Browsable(false)]
		[DefaultValue("")]
		public string SqlWhere
		{
			get {return _SqlWhere;}
			set {_SqlWhere = value;}
		}

		
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BaseBrow()
		{
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Called before the disposing check, so the menu entry is removed whether disposing is
			// true or false.
			RemoveItem();
			if( disposing )
			{
				if(components != null)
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
			this.funBrowes = new FunBrowes();
			this.dataBrow = new DataContainer();
			this.grdData = new InputDataGrid();
			this.dataBrow.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
			this.SuspendLayout();
			// 
			// funBrowes
			// 
			this.funBrowes.BackColor = System.Drawing.SystemColors.ControlLight;
			this.funBrowes.Caption = "";
			this.funBrowes.Dock = System.Windows.Forms.DockStyle.Top;
			this.funBrowes.Location = new System.Drawing.Point(0, 0);
			this.funBrowes.Name = "funBrowes";
			this.funBrowes.Size = new System.Drawing.Size(796, 58);
			this.funBrowes.TabIndex = 0;
			this.funBrowes.ButtonClick += new ObdaLin.Controls.FunButtonsEventHandler(this.funBrowes_ButtonClick);
			// 
			// dataBrow
			// 
			this.dataBrow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataBrow.ContainerType = ObdaLin.Framework.tagContainerType.DataBrowDetail;
			this.dataBrow.Controls.Add(this.grdData);
			this.dataBrow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataBrow.Location = new System.Drawing.Point(0, 58);
			this.dataBrow.Name = "dataBrow";
			this.dataBrow.Size = new System.Drawing.Size(796, 518);
			this.dataBrow.TabIndex = 1;
			// 
			// grdData
			// 
			this.grdData.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdData.CaptionVisible = false;
			this.grdData.DataMember = "";
			this.grdData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdData.Location = new System.Drawing.Point(0, 0);
			this.grdData.Name = "grdData";
			this.grdData.PreferredRowHeight = 15;
			this.grdData.ReadOnly = true;
			this.grdData.Size = new System.Drawing.Size(792, 514);
			this.grdData.TabIndex = 0;
			// 
			// BaseBrow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(796, 576);
			this.ControlBox = false;
			this.Controls.Add(this.dataBrow);
			this.Controls.Add(this.funBrowes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseBrow";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.BaseForm_Load);
			this.dataBrow.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		//**加入系统菜单
		private void AddMenuItem()
		{
			Form formParent = this.MdiParent;
			if (formParent != null)
			{
				MainMenu mnItem ;
				mnItem = formParent.Menu;
				if ( (mnItem != null) )
				{
					ProgMenuItem mi = new ProgMenuItem();
					//** 将当前类名附加到系统菜单中便于刷新时对功能的定位
					mi.Text = this.Text;
					// ProgSt carries the form Name, which RemoveItem later matches; two open forms
					// with the same Name share that key and only the first match is removed.
					mi.ProgSt = this.Name;
					//** 点选时启用本窗口
					mi.Click += delegate { this.Activate(); };
					for ( int j=0; j<mnItem.MenuItems.Count;j++ )
					{
						if ( mnItem.MenuItems[j] is ProgMenuItem )
						{
							ProgMenuItem mis = (ProgMenuItem)mnItem.MenuItems[j];
							// Only the first top-level ProgMenuItem tagged MainWindows receives
							// the entry; if none exists the form is not listed at all.
							if ( mis.ProgSt == "MainWindows" )
							{
								MenuItem ms = mnItem.MenuItems[j];
								ms.MenuItems.Add(mi);
								break;
							}
						}
					}
				}
			}
		}
		//**移出系统菜单上的项目
		private void RemoveItem()
		{
			Form formParent = this.MdiParent;
			if (formParent != null)
			{
				MainMenu mnItem ;
				mnItem = formParent.Menu;
				if ( (mnItem != null) )
				{
					string s = this.Name;
					for ( int j=0; j<mnItem.MenuItems.Count;j++ )
					{
						if ( mnItem.MenuItems[j] is ProgMenuItem )
						{
							ProgMenuItem mis = (ProgMenuItem)mnItem.MenuItems[j];
							if ( mis.ProgSt == "MainWindows" )
							{
								MenuItem ms = mnItem.MenuItems[j];
								//** 移除系统菜单中的当前窗口
								for ( int k=0; k<ms.MenuItems.Count;k++ )
								{
									if ( ms.MenuItems[k] is ProgMenuItem )
									{
										ProgMenuItem smis = (ProgMenuItem)ms.MenuItems[k];
										if ( smis.ProgSt == s )
										{
											ms.MenuItems.Remove(smis);								
											break;
										}
									}
								}
								break;
							}
						}
					}
				}
			}
		}

		//** 定义加载事件
		private void BaseForm_Load(object sender, System.EventArgs e)
		{
			//**增加转换功能
			if (! DesignMode)
			{
				Client.InitFormControls(this);
				//**加入系统菜单
				this.AddMenuItem();
				dataBrow.DBMove(LoadMethod);
			}
		}


		private void funBrowes_ButtonClick(object sender, FunButtonsEventArgs e)
		{
			ObdaLin.Framework.ExchTable ect;
			string bsql;
			switch (e.EventType)
			{	
				case FunButtonsEventType.Query :
					bsql = this.dataBrow.ExchTable.SQLSplit.SQL_Select;
					ect = ObdaLin.ClientLibrary.Clientlib.GetDataTabColumns(dataBrow.ExchTable.TableName);
					frmFind ff = new frmFind(ect.DataTable,bsql);
					DialogResult dr = ff.ShowDialog();
					if (dr == DialogResult.OK)
					{
						SqlWhere = ff.GetSql();
						// None is passed here whatever LoadMethod holds; a cancelled dialog leaves
						// SqlWhere unchanged and skips this call.
						dataBrow.DBMove(ObdaLin.Framework.tagDBMoveMethod.None);
					}
					ff.Dispose();
					break;
			}
		}
	}
}
