using System;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace ObdaLin.Controls.Tests
{
	public class Smoke
	{
		[Fact]
		public void Opens()
		{
			Ui.Run(delegate {
				var main = new ObdaLin.Example.frmMain(); main.Show();
				Client.CallForm(main, "DEMO01");
				Ui.Pump();
				Assert.Equal(1, main.MdiChildren.Length);
				System.Windows.Forms.MessageBox.Show("hello");
				Assert.Equal("hello", Ui.Messages[0]);
				main.Close();
			});
		}
	}
}
