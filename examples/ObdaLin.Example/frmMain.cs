using System;
using System.Windows.Forms;
using ObdaLin.Controls;

namespace ObdaLin.Example
{
	/// <summary>
	/// MDI main window: the 程序 menu opens the programs (the print form as a dialog owned by
	/// the main window), 窗口 lists the open forms.
	/// </summary>
	public class frmMain : Form
	{
		public ProgMenuItem mnuWindows;

		public frmMain()
		{
			MainMenu menu = new MainMenu();
			MenuItem mnuProg = new MenuItem("程序(&P)");
			mnuProg.MenuItems.Add(new MenuItem("表头表身 DEMO01", delegate { Client.CallForm(this, "DEMO01"); }));
			mnuProg.MenuItems.Add(new MenuItem("资料浏览 DEMO02", delegate { Client.CallForm(this, "DEMO02"); }));
			mnuProg.MenuItems.Add(new MenuItem("列印 DEMO03", delegate { OpenPrint(); }));
			mnuProg.MenuItems.Add(new MenuItem("离开(&X)", delegate { Close(); }));
			mnuWindows = new ProgMenuItem();
			mnuWindows.Text = "窗口(&W)";
			mnuWindows.ProgSt = "MainWindows";
			menu.MenuItems.Add(mnuProg);
			menu.MenuItems.Add(mnuWindows);
			this.Menu = menu;
			this.IsMdiContainer = true;
			this.Name = "frmMain";
			this.Text = "ObdaLin Example";
			this.ClientSize = new System.Drawing.Size(1020, 780);
		}

		//** 列印是对话框 (BasePrnt 的离开关闭其 ParentForm 并 Dispose 自己): 以主窗口为 owner
		//** 的顶层窗口; 模态时 Mono 在 Dispose 后不结束其消息循环
		public void OpenPrint()
		{
			new frmDemoPrnt().Show(this);
		}
	}
}
