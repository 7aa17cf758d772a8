/*
 * Drives the browse program opened as DEMO02 inside the main MDI form, and the query builder
 * dialog on its own. The tests check row counts, the WHERE text built from the added conditions,
 * and the database afterwards. Each test first clears the key it adds to demo_h, and its rows are
 * gone again by the end.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ObdaLin.Example;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>The browse form and the query builder.</summary>
	public class BrowseTests
	{
		/// <summary>
		/// Takes the first MDI child as the browse form. The finally closes the main form even when
		/// an assertion throws, so no window outlives the test.
		/// </summary>
		private static void Brow(Action<frmDemoBrow> test)
		{
			Ui.Run(delegate
			{
				frmMain main = new frmMain();
				main.Show();
				try
				{
					Client.CallForm(main, "DEMO02");
					test((frmDemoBrow)main.MdiChildren[0]);
				}
				finally { main.Close(); }
			});
		}

		/// <summary>
		/// Adds one condition through the dialog's controls: field list index, comparison text,
		/// value, then the add button.
		/// </summary>
		private static void Query(Form dlg, int field, string comparison, string value)
		{
			Ui.Find<ListBox>(dlg, "lstFiled").SelectedIndex = field;
			Ui.Find<ComboBox>(dlg, "cbBox1").Text = comparison;
			Ui.Find<TextBox>(dlg, "txValue").Text = value;
			Ui.Click(dlg, "btAdd");
		}

		[Fact]
		public void BrowseLoadsRefreshesAndReloadsWithQueryConditions()
		{
			Db.Exec("delete from demo_h where doc_no='T904'");
			Brow(delegate (frmDemoBrow f)
			{
				// The demo data gives three rows. A row inserted directly is only counted once
				// refresh reads the table again.
				Assert.Equal(3, f.dataBrow.DataCount);
				Assert.Equal("frmDemoBrow", f.Name);
				Db.Exec("insert into demo_h(guid,doc_no,doc_name) values ('g-t904','T904','刷新')");
				Ui.Click(f.funBrowes, "btnRefresh");
				Assert.Equal(4, f.dataBrow.DataCount);
				Ui.OnDialog = delegate (Form dlg)
				{
					Query(dlg, 0, "(=)等于", "D002");
					Query(dlg, 1, "(in)包含", "刷");
					Ui.Click(dlg, "btOk");
				};
				Ui.Click(f.funBrowes, "btnQuery");
				// No conjunction was chosen, and the conditions join with OR. Each condition after
				// the first is wrapped in parentheses, and "(in)" becomes a like with % on both
				// sides.
				Assert.Equal("doc_no = 'D002' OR (doc_name like '%刷%')", f.SqlWhere);
				// Two rows match: D002, and T904, whose name holds 刷.
				Assert.Equal(2, f.dataBrow.DataCount);
				Ui.OnDialog = delegate (Form dlg) { Ui.Click(dlg, "btCancel"); };
				Ui.Click(f.funBrowes, "btnQuery");
				// Cancelling the dialog keeps the earlier conditions and their two rows.
				Assert.Equal(2, f.dataBrow.DataCount);
				Ui.Click(f.funBrowes, "btnMLast");
				// T904 is the last of the filtered rows, so it is the row the queued Yes lets the
				// delete remove.
				Assert.Equal("T904", f.dataBrow["doc_no"]);
				Ui.Answers.Enqueue(DialogResult.Yes);
				Ui.Click(f.funBrowes, "btnHDelete");
				Assert.Equal(1, f.dataBrow.DataCount);
				// After the last row went, an insert edits the new row.
				Ui.Click(f.funBrowes, "btnHInsert");
				// With one row left, insert puts the current cell on the new grid row at index 1.
				// The test then escapes from that unsaved row.
				Assert.Equal(1, f.grdData.CurrentCell.RowNumber);
				f.dataBrow.KeyEscape();
			});
			// The delete from the grid reached the table.
			Assert.Equal(0, Db.Query("select * from demo_h where doc_no='T904'").Rows.Count);
		}

		[Fact]
		public void BrowseInsertEditsTheNewGridRowAndSaves()
		{
			Db.Exec("delete from demo_h where doc_no='T905'");
			Brow(delegate (frmDemoBrow f)
			{
				Ui.Click(f.funBrowes, "btnHInsert");
				// Insert puts the container in Append mode. A successful DataUpdate returns true
				// and sets the mode back to Normal.
				Assert.Equal(ObdaLin.Framework.tagEditMode.Append, f.dataBrow.DataEditMode);
				f.dataBrow["doc_no"] = "T905";
				f.dataBrow["doc_name"] = "浏览新增";
				Assert.True(f.dataBrow.DataUpdate());
				Assert.Equal(ObdaLin.Framework.tagEditMode.Normal, f.dataBrow.DataEditMode);
			});
			Assert.Equal("浏览新增", Db.Query("select doc_name from demo_h where doc_no='T905'").Rows[0][0]);
			Db.Exec("delete from demo_h where doc_no='T905'");
		}

		[Fact]
		public void QueryBuilderJoinsConditionsAndDropsRemovedOnes()
		{
			Ui.Run(delegate
			{
				DataTable fields = new DataTable();
				fields.Columns.Add("fld_name");
				fields.Columns.Add("fld_desp");
				fields.Rows.Add("a", "甲");
				fields.Rows.Add("b", "乙");
				frmFind ff = new frmFind(fields, "select * from t");
				ff.Show();
				// With no conditions, GetSql returns an empty string.
				Assert.Equal("", ff.GetSql());
				Query(ff, 0, "(>=)大于等于", "O'Neil");
				Ui.Find<ComboBox>(ff, "cbBox2").Text = "AND";
				Query(ff, 1, "(!=)不等于", "2");
				Ui.Find<ComboBox>(ff, "cbBox2").Text = "OR";
				Query(ff, 1, "(<=)小于等于", "9");
				Query(ff, 1, "(=)等于", "");
				// The quote in O'Neil is doubled inside the literal, and the add with an empty
				// value contributes nothing. Each condition takes the conjunction text that was
				// set when it was added.
				Assert.Equal("a >= 'O''Neil' AND (b != '2') OR (b <= '9')", ff.GetSql());
				ListView list = Ui.Find<ListView>(ff, "lstSQL");
				list.Items[1].Selected = true;
				Ui.Click(ff, "btDel");
				// Deleting the selected second entry drops its condition together with its AND.
				// The next condition keeps its own OR.
				Assert.Equal("a >= 'O''Neil' OR (b <= '9')", ff.GetSql());
				// Text that is not one of the boxes' items is not taken.
				Ui.Find<ComboBox>(ff, "cbBox2").Text = "XOR";
				Query(ff, 0, "=", "x");
				// "XOR" and "=" are not items, so the boxes keep OR and the earlier "(=)等于"
				// selection.
				Assert.Equal("a >= 'O''Neil' OR (b <= '9') OR (a = 'x')", ff.GetSql());
				ff.Dispose();
			});
		}
	}
}
