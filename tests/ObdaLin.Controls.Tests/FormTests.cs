/*
 * Checks that captions and rights stored in messys03h and messys06d1 are applied when the demo
 * form loads. It checks that Program.Register puts them back and drops a stray rights row. It also
 * checks that the main form's window menu follows the open MDI children, and that the print form
 * prints and closes without the main form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ObdaLin.ClientLibrary;
using ObdaLin.Example;
using ObdaLin.Framework;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>Form settings and registration, the MDI window list, linked programs, the print form.</summary>
	public class FormTests
	{
		[Fact]
		public void RegisteredSettingsAndRightsAreReadBackOnLoad()
		{
			Ui.Run(delegate { });
			Db.Exec("update messys03h set caption='品名' where form_no='frmdemo' and obj_no='txtdocname'");
			Db.Exec("update messys06d1 set is_del='N' where form_no='frmdemo' and obj_no='datah' and role_no='ROLE01'");
			Db.Exec("update messys06d1 set is_browse='N' where form_no='frmdemo' and obj_no='pgbody' and role_no='ROLE01'");
			Db.Exec("insert into messys06d1(role_no,prog_no,form_no,obj_no) values ('ROLE01','obdalin.example','frmdemo','stray')");
			// The finally registers the program again even after a failed assertion, so the
			// altered caption and rights do not reach other tests.
			try
			{
				HeaderTests.Demo(delegate (frmDemo f)
				{
					Assert.Equal("表头表身", f.Text);
					Assert.Equal("品名", HeaderTests.Box(f, "txtDocName").DataCaption);
					// is_del 'N' on datah turns SecurityDelete off while SecurityAdd stays on.
					// is_browse 'N' on pgbody leaves a single tab page.
					Assert.False(f.dataH.SecurityDelete);
					Assert.True(f.dataH.SecurityAdd);
					Assert.Single(f.tabControl1.TabPages);
					// Expected width is 260 times Client.GetSereen(), truncated to an int.
					Assert.Equal((int)(260 * Client.GetSereen()), HeaderTests.Box(f, "txtDocName").Width);
					FieldStyle[] fs = f.grdD.GridColumnStyle;
					// Grid column styles come back in column order, each with its own blank rule,
					// data type and caption.
					Assert.Equal(new[] { "line_no", "item_no", "qty", "remark" }, Array.ConvertAll(fs, x => x.DataColumnName));
					Assert.True(fs[1].DataAllowBlank);
					Assert.False(fs[0].DataAllowBlank);
					Assert.Equal(tagDataType.Decimal, fs[2].DataType);
					Assert.Equal("数量", fs[2].DataCaption);
				});
			}
			finally
			{
				Ui.Run(delegate { Program.Register(); });
			}
			// Registration restored the caption, deleted the stray row and set is_del back to Y.
			Assert.Equal("名称", Db.Query("select caption from messys03h where form_no='frmdemo' and obj_no='txtdocname'").Rows[0][0]);
			Assert.Equal(0, Db.Query("select * from messys06d1 where obj_no='stray'").Rows.Count);
			Assert.Equal("Y", Db.Query("select is_del from messys06d1 where form_no='frmdemo' and obj_no='datah'").Rows[0][0]);
		}

		[Fact]
		public void MdiWindowListFollowsOpenFormsAndLinkedProgramOpens()
		{
			Ui.Run(delegate
			{
				frmMain main;
				frmDemo f = HeaderTests.OpenDemo(out main);
				try
				{
					Assert.Same(f.tabControl1, f.SelectTabControl);
					// Each window menu item is keyed by its form's Name.
					Assert.Equal("frmDemo", ((ProgMenuItem)main.mnuWindows.MenuItems[0]).ProgSt);
					f.dataH.Focus();
					// The customer box's command button opens the linked browse form as a second
					// MDI child. That form becomes active and adds a second menu item.
					Ui.Click(HeaderTests.Box(f, "txtCustNo"), "btnCmd");
					Assert.Equal(2, main.MdiChildren.Length);
					Assert.IsType<frmDemoBrow>(main.MdiChildren[1]);
					Assert.Equal(2, main.mnuWindows.MenuItems.Count);
					Assert.Same(main.MdiChildren[1], main.ActiveMdiChild);
					// Clicking a window item activates that item's form.
					main.mnuWindows.MenuItems[0].PerformClick();
					Assert.Same(f, main.ActiveMdiChild);
					Ui.Click(f.funButtons1, "btnHUpdate");
					f.Close();
					// Closing the demo form removes its item, leaving only the browse form's.
					Assert.Single(main.mnuWindows.MenuItems);
					Assert.Equal("frmDemoBrow", ((ProgMenuItem)main.mnuWindows.MenuItems[0]).ProgSt);
					Client.CallForm(main, "NOPROG");
					// An unknown program number gives just the no-such-program message.
					Assert.Equal(new[] { "NOPROG 无此程序!" }, Ui.Messages);
				}
				finally { main.Close(); }
			});
		}

		[Fact]
		public void PrintFormRaisesPrintAndExitCloses()
		{
			Ui.Run(delegate
			{
				frmMain main = new frmMain();
				main.Show();
				try
				{
					// The third item of the first menu opens the print form, owned by the main
					// form.
					main.Menu.MenuItems[0].MenuItems[2].PerformClick();
					frmDemoPrnt p = (frmDemoPrnt)main.OwnedForms[0];
					Assert.Equal("列印", p.Text);
					Ui.Click(p, "btPrint");
					Assert.Equal(3, p.lstOut.Items.Count);
					Ui.Click(p, "btExit");
					// Exit disposes only the print form.
					Assert.True(p.IsDisposed);
					Assert.False(main.IsDisposed);
				}
				finally { main.Close(); }
			});
		}
	}
}
