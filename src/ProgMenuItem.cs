using System;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
	/// <summary>
	/// 系统菜单项: ProgSt keys the item ("MainWindows" for the window list, a form's Name for
	/// its entry there).
	/// </summary>
	public class ProgMenuItem : System.Windows.Forms.MenuItem
	{
		private string _ProgSt = "";

		public ProgMenuItem()
		{
		}

		public string ProgSt
		{
			get {return _ProgSt;}
			set {_ProgSt = value;}
		}
	}
}
