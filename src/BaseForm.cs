/*
 * A base form pinned to the top-left corner of its parent area. It holds an SQL split and the data
 * containers for browse, host, detail and query results that derived forms assign, plus an
 * optional tab control. On load outside the designer it initializes controls through Client, adds
 * an entry to the MDI parent's window menu and picks up the first TabTControl among its direct
 * children; Dispose removes that menu entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ObdaLin.Framework;
namespace ObdaLin.Controls
{
	public class BaseForm : System.Windows.Forms.Form
	{

		private SQLSplit _SQLSplit;
		//**定义Brow结果集
		private DataContainer _BrowDataCon;
		//**定义查询Host的结果集
		private DataContainer _SelectDataConH;
		//**定义查询Detail的结果集
		private DataContainer _SelectDataConD;
		//**定义查询的结果集
		private DataContainer _SelectDataCon;

		private TabTControl _tabControl;
		
		//** 定义是否对数据入有效性检验		
		private bool _Security = true;
		//** 定义是否对数据入有效性检验			
		[DefaultValue(true)]
		public bool Security
		{
			get {return _Security;}
			set {_Security = value;}
		}

		[Browsable(false)]
		public ObdaLin.Framework.SQLSplit SQLSplit
		{
			get {return _SQLSplit;}
			set {_SQLSplit = value;}
		}
		[Browsable(false)]
		public DataContainer BrowDataCon
		{
			get {return _BrowDataCon;}
			set {_BrowDataCon = value;}
		}
		[Browsable(false)]
		public DataContainer SelectDataConH
		{
			get {return _SelectDataConH;}
			set {_SelectDataConH = value;}
		}
		[Browsable(false)]
		public DataContainer SelectDataConD
		{
			get {return _SelectDataConD;}
			set 
			{
				// The first detail container also becomes SelectDataCon when none is set:
				// assigning D1 while SelectDataCon is null sets both to D1, while a later D2
				// changes only SelectDataConD.
				_SelectDataConD = value;
				if (_SelectDataCon == null)
				{
					_SelectDataCon = value;
				}

			}
		}
		[Browsable(false)]
		public DataContainer SelectDataCon
		{
			get {return _SelectDataCon;}
			set {_SelectDataCon = value;}
		}

		[Browsable(false)]
		public TabTControl SelectTabControl
		{
			get {return _tabControl;}
			set {_tabControl = value;}
		}

		
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BaseForm()
		{
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();

			// 让窗口出现在最左端
			this.Location = new Point(0,0);
			// A manual start position overrides the CenterParent set in InitializeComponent, so
			// the Location of 0,0 is used.
			this.StartPosition = FormStartPosition.Manual;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			
			// Called ahead of the disposing check, so the window menu entry is removed on either
			// dispose path.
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
			// 
			// BaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BaseForm";
			this.Load += new System.EventHandler(this.BaseForm_Load);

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
					// The form Name is the key RemoveItem uses to find this entry, so each open
					// form needs a distinct Name for its own entry to be removed.
					mi.ProgSt = this.Name;
					//** 点选时启用本窗口
					mi.Click += delegate { this.Activate(); };
					for ( int j=0; j<mnItem.MenuItems.Count;j++ )
					{
						if ( mnItem.MenuItems[j] is ProgMenuItem )
						{
							ProgMenuItem mis = (ProgMenuItem)mnItem.MenuItems[j];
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
										ProgMenuItem  smis = (ProgMenuItem)ms.MenuItems[k];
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
				//** 设计时不执行，必需的功能
				this.AddMenuItem();

				//** 把当前容器挂到容器上
				foreach (Control ctl in this.Controls)
				{
					// Only direct child controls are searched and the first TabTControl wins; a
					// tab control nested inside a panel is not found, and an already assigned
					// SelectTabControl is overwritten when one is found.
					if (ctl as TabTControl != null)
					{
						_tabControl = (TabTControl)ctl;
						break;
					}
				}
			}
		}

		//** 判断是否执行删除
		protected bool  DataDoSure(ObdaLin.Controls.DataContainer  dc)
		{
			// Delegates to the container's own DataDoSure and returns its answer unchanged.
			return dc.DataDoSure();
		}

	}
}
