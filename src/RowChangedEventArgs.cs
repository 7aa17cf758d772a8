using System;

namespace ObdaLin.Controls
{
	/// <summary>
	/// Raised when the current grid row changes, with the row left and the row entered.
	/// </summary>
	public class RowChangedEventArgs : System.EventArgs
	{
		private int _OldRow;
		private int _NewRow;

		public RowChangedEventArgs(int oldRow, int newRow)
		{
			_OldRow = oldRow;
			_NewRow = newRow;
		}

		public int OldRow
		{
			get {return _OldRow;}
		}

		public int NewRow
		{
			get {return _NewRow;}
		}
	}
}
