using System;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
	/// <summary>
	/// 表单的页签控件: BaseForm picks up the first one among its controls.
	/// </summary>
	public class TabTControl : System.Windows.Forms.TabControl
	{
		public TabTControl()
		{
		}
	}
}
