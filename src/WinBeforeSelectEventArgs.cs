using System;

namespace ObdaLin.Controls
{
	/// <summary>
	/// Raised before a look-up window opens; it carries no data.
	/// </summary>
	public class WinBeforeSelectEventArgs : System.EventArgs
	{
		public WinBeforeSelectEventArgs()
			: base()
		{ }
	}
}
