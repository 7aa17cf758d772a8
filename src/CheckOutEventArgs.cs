using System;

namespace ObdaLin.Controls
{
	/// <summary>
	/// Raised when a box is left: a handler may rewrite NewValue, or clear VailDateOK to keep
	/// the focus in the box.
	/// </summary>
	public class CheckOutEventArgs : System.EventArgs
	{
		private string _NewValue;
		private bool _VailDateOK;

		public CheckOutEventArgs(string newValue, bool vailDateOK)
		{
			_NewValue = newValue;
			_VailDateOK = vailDateOK;
		}

		public string NewValue
		{
			get {return _NewValue;}
			set {_NewValue = value;}
		}

		public bool VailDateOK
		{
			get {return _VailDateOK;}
			set {_VailDateOK = value;}
		}
	}
}
