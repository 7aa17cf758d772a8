/*
 * Exercises header maintenance on the demo form opened as DEMO01 through its FunButtons. It covers
 * insert with blank and duplicate key checks, saving an untouched new row, Escape and F12 ending
 * an edit, and update refused on a confirmed row. It also covers the delete confirmation and
 * rights, and a standalone container whose delete fails with a BeforeDataDelete handler attached.
 * The assembly attribute turns off parallel runs for every test class, which all open windows and
 * use the same demo tables.
 */
using System;
using System.Windows.Forms;
using ObdaLin.Example;
using ObdaLin.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObdaLin.Controls.Tests
{
	/// <summary>Header record maintenance on a BaseForm through FunButtons.</summary>
	public class HeaderTests
	{
		/// <summary>
		/// Opens DEMO01 in a new, shown main form and pumps messages before taking the first MDI
		/// child. The caller gets main back and must close it.
		/// </summary>
		internal static frmDemo OpenDemo(out frmMain main)
		{
			main = new frmMain();
			main.Show();
			Client.CallForm(main, "DEMO01");
			Ui.Pump();
			return (frmDemo)main.MdiChildren[0];
		}

		internal static InputTextBox Box(Control f, string name)
		{
			return Ui.Find<InputTextBox>(f, name);
		}

		/// <summary>
		/// Runs one test on the demo form and closes the main form in finally, whatever the test
		/// does.
		/// </summary>
		internal static void Demo(Action<frmDemo> test)
		{
			Ui.Run(delegate
			{
				frmMain main;
				frmDemo f = OpenDemo(out main);
				try { test(f); }
				finally { main.Close(); }
			});
		}

		[Fact]
		public void InsertSavesNewRowAfterKeyChecks()
		{
			Db.Exec("delete from demo_h where doc_no='T901'");
			Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHInsert");
				Assert.Empty(Ui.Messages);
				Assert.Equal(tagEditMode.Append, f.dataH.DataEditMode);
				// A new row starts with an empty doc_no, amt "0" as text, and the second box,
				// index 1, selected.
				Assert.Equal("", f.dataH["doc_no"]);
				Assert.Equal("0", f.dataH["amt"]);
				Assert.Equal(1, f.dataH.SelectBoxIndex);
				Ui.Type(Box(f, "txtDocName"), "新单");
				Ui.Click(f.funButtons1, "btnSave");
				Ui.Type(Box(f, "txtDocNo"), "D001");
				Ui.Click(f.funButtons1, "btnSave");
				// Two refused saves: the first for the blank doc_no, the second for D001, which
				// already exists. The row stays in Append mode throughout.
				Assert.Equal(new[] { "doc_no 不可空白!!", "主Key值不可重复!!" }, Ui.Messages);
				Assert.Equal(tagEditMode.Append, f.dataH.DataEditMode);
				Ui.Type(Box(f, "txtDocNo"), "T901");
				Ui.Click(f.funButtons1, "btnSave");
				// The third save adds no message and returns the row to Normal.
				Assert.Equal(2, Ui.Messages.Count);
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
			});
			Assert.Equal("新单", Db.Query("select doc_name from demo_h where doc_no='T901'").Rows[0][0]);
			Db.Exec("delete from demo_h where doc_no='T901'");
		}

		[Fact]
		public void SaveOfUntouchedNewRowUndoesIt()
		{
			Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHInsert");
				// Saving a new row left untouched adds no row: the mode returns to Normal and the
				// count stays at three.
				Ui.Click(f.funButtons1, "btnSave");
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
				Assert.Equal(3, f.dataH.DataCount);
			});
		}

		[Fact]
		public void UpdateIsRefusedOnWorkConfirmedRowAndEscUndoes()
		{
			Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHUpdate");
				Assert.Equal(tagEditMode.Edit, f.dataH.DataEditMode);
				Ui.Type(Box(f, "txtDocName"), "改过");
				Assert.Equal("改过", f.dataH["doc_name"]);
				// Escape in the box ends the edit and brings back the stored name.
				Ui.Key(Box(f, "txtDocName"), Keys.Escape);
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
				Assert.Equal("办公用品", f.dataH["doc_name"]);
				Ui.Click(f.funButtons1, "btnHUpdate");
				// F12 also leaves Edit mode.
				Ui.Key(Box(f, "txtDocName"), Keys.F12);
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
				Ui.Click(f.funButtons1, "btnMLast");
				Assert.Equal("D003", f.dataH["doc_no"]);
				Ui.Click(f.funButtons1, "btnHUpdate");
				// D003 is the work-confirmed row, so update is refused with a message and the mode
				// stays Normal.
				Assert.Equal(new[] { "资料已确认,不得异动!!" }, Ui.Messages);
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
			});
		}

		[Fact]
		public void DeleteAsksAndRemovesRowOrIsRefusedByRights()
		{
			// A header and one detail line share key T902, so the delete has both to remove.
			Db.Exec("insert into demo_h(guid,doc_no,doc_name,sure_yn,wk_sure) values ('g-t902','T902','删我','N','N')");
			Db.Exec("insert into demo_d(guid,doc_no,line_no) values ('g-t902-1','T902',1)");
			Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnMLast");
				Assert.Equal("T902", f.dataH["doc_no"]);
				// Answering No keeps all four rows. The Yes that follows removes the header, and
				// the checks after the test show the detail line went as well.
				Ui.Answers.Enqueue(DialogResult.No);
				Ui.Click(f.funButtons1, "btnHDelete");
				Assert.Equal(4, f.dataH.DataCount);
				Ui.Answers.Enqueue(DialogResult.Yes);
				Ui.Click(f.funButtons1, "btnHDelete");
				Assert.Equal(new[] { "確定刪除?", "確定刪除?" }, Ui.Messages);
				Assert.Equal(3, f.dataH.DataCount);
				// With delete rights off, no confirmation is asked and the third message is the
				// rights refusal.
				f.dataH.SecurityDelete = false;
				Ui.Click(f.funButtons1, "btnHDelete");
				Assert.Equal("无此删除资料权限!", Ui.Messages[2]);
			});
			Assert.Equal(0, Db.Query("select * from demo_h where doc_no='T902'").Rows.Count);
			Assert.Equal(0, Db.Query("select * from demo_d where doc_no='T902'").Rows.Count);
		}

		[Fact]
		public void DeleteVetoedByBeforeDataDeleteKeepsRow()
		{
			Demo(delegate (frmDemo f)
			{
				// A standalone container with one doc_no column and one row, outside the form's
				// own data.
				DataContainer dc = new DataContainer();
				f.Controls.Add(dc);
				dc.CreateDataSource("doc_no varchar2(10)");
				dc.ExchTable.DataTable.Rows.Add("X1");
				int after = 0;
				// With this handler attached, the confirmed delete shows the failure message, the
				// row stays, and AfterDataDelete never fires.
				dc.BeforeDataDelete += delegate (object s, BeforeDataDeleteEventArgs e) { };
				dc.AfterDataDelete += delegate { after++; };
				Ui.Answers.Enqueue(DialogResult.Yes);
				dc.DataDelete();
				Assert.Equal(new[] { "確定刪除?", "资料删除失败！" }, Ui.Messages);
				Assert.Equal(1, dc.DataCount);
				Assert.Equal(0, after);
			});
		}
	}
}
