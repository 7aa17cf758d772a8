using System;
using System.Windows.Forms;
using ObdaLin.ClientLibrary;
using ObdaLin.Controls;

namespace ObdaLin.Example
{
	/// <summary>
	/// The host: signs in, registers its forms as a form author does, and shows the main window.
	/// An argument names a program to open at start (DEMO01, DEMO02, DEMO03).
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			SignIn();
			Register();
			frmMain main = new frmMain();
			if (args.Length > 0)
			{
				main.Shown += delegate { if (args[0] == "DEMO03") main.OpenPrint(); else Client.CallForm(main, args[0]); };
			}
			Application.Run(main);
		}

		public static void SignIn()
		{
			UserInfo user = new UserInfo();
			user.UserNo = "ADMIN";
			user.RoleNo = "ROLE01";
			user.HttpString = "http://localhost/obdalin";
			ClientParam.LoginUser = user;
		}

		//** 表单注册: settings to messys03h/messys03d1, ROLE01's rights to messys06d1
		public static void Register()
		{
			using (frmDemo demo = new frmDemo())
			{
				Client.WriteFormControls(typeof(frmDemo), demo);
				Client.WriteFormControls(typeof(frmDemo), demo, frmDemo.GridColumns(), demo.grdD);
			}
			using (frmDemoBrow brow = new frmDemoBrow())
			{
				Client.WriteFormControls(typeof(frmDemoBrow), brow);
			}
			using (frmDemoPrnt prnt = new frmDemoPrnt())
			{
				Client.WriteFormControls(typeof(frmDemoPrnt), prnt);
			}
		}
	}
}
