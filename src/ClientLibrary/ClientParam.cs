using System;

namespace ObdaLin.ClientLibrary
{
	/// <summary>
	/// 客户端参数: the host sets LoginUser when the user signs in.
	/// </summary>
	public class ClientParam
	{
		private static UserInfo _LoginUser = new UserInfo();
		public static UserInfo LoginUser
		{
			get {return _LoginUser;}
			set {_LoginUser = value;}
		}
	}

	/// <summary>
	/// 登入使用者
	/// </summary>
	public class UserInfo
	{
		//** 使用者代号
		public string UserNo = "";
		//** 角色代号
		public string RoleNo = "";
		//** 帮助文件的网址
		public string HttpString = "";
	}

	/// <summary>
	/// 程序: its number and the folder of its help pages.
	/// </summary>
	public class ProgMenu
	{
		public string prog_no = "";
		public string prog_ph = "";
	}
}
