using System;

namespace ObdaLin.Framework
{
	/// <summary>
	/// 资料是否存在. MsgString stays null unless the check could not run, and then says why.
	/// </summary>
	public class RecordExist
	{
		private string _MsgString = null;
		private bool _IsRecordExist = false;

		public string MsgString
		{
			get {return _MsgString;}
			set {_MsgString = value;}
		}

		public bool IsRecordExist
		{
			get {return _IsRecordExist;}
			set {_IsRecordExist = value;}
		}
	}
}
