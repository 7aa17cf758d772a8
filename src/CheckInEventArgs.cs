using System;

namespace ObdaLin.Controls
{
	/// <summary>
	/// Raised when an editable box is entered; it carries no data.
	/// </summary>
	public class CheckInEventArgs : System.EventArgs
	{
		public CheckInEventArgs()
			: base()
		{ }
	}
}
