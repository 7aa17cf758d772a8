/*
 * Drives the demo header/detail form through HeaderTests.Demo using toolbar clicks on funButtons1
 * and keys sent as window messages. The tests check the header container dataH, the detail
 * container dataD and grid grdD, and then the database rows that were written. Tests that add or
 * change rows clear them before they run and again afterwards, so each test starts from the demo
 * data with headers D001 to D003. CellBox and Press let the key tests act on whichever cell box is
 * current, the way a real key press would reach it.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using ObdaLin.Example;
using ObdaLin.Framework;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>Detail rows, navigation, confirm, DataContainer calls.</summary>
	public class RecordTests
	{
		[Fact]
		public void NavigationMovesHeaderAndDetailTogether()
		{
			// D001 has two detail rows and D003 has none, which the counts below depend on.
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Assert.Equal("D001", f.dataH["doc_no"]);
				Assert.Equal(2, f.dataD.DataCount);
				Ui.Click(f.funButtons1, "btnMNext");
				Assert.Equal("D002", f.dataH["doc_no"]);
				Assert.Equal("D002", f.dataD["doc_no"]);
				Ui.Click(f.funButtons1, "btnMLast");
				Assert.Equal("D003", f.dataH["doc_no"]);
				Assert.Equal(0, f.dataD.DataCount);
				Ui.Click(f.funButtons1, "btnMPrevious");
				Assert.Equal("D002", f.dataH["doc_no"]);
				Ui.Click(f.funButtons1, "btnMFirst");
				Assert.Equal("D001", f.dataH["doc_no"]);
				Assert.Equal("P100", f.dataD["item_no"]);
			});
		}

		[Fact]
		public void NavigationAfterASavedInsertReachesEveryRow()
		{
			// Before the form opens, removes T909 so that the inserted header becomes the new last
			// row.
			Db.Exec("delete from demo_h where doc_no='T909'");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnHInsert");
				Ui.Type(HeaderTests.Box(f, "txtDocNo"), "T909");
				Ui.Click(f.funButtons1, "btnSave");
				// After the save, the header returns to Normal mode, and then navigation must
				// reach both the old headers and the saved one.
				Assert.Equal(tagEditMode.Normal, f.dataH.DataEditMode);
				Ui.Click(f.funButtons1, "btnMFirst");
				Assert.Equal("D001", f.dataH["doc_no"]);
				Assert.Equal(2, f.dataD.DataCount);
				Ui.Click(f.funButtons1, "btnMLast");
				Assert.Equal("T909", f.dataH["doc_no"]);
				Ui.Click(f.funButtons1, "btnMPrevious");
				Assert.Equal("D003", f.dataH["doc_no"]);
			});
			Db.Exec("delete from demo_h where doc_no='T909'");
		}

		[Fact]
		public void DBMoveStopsAtEitherEndOfTheData()
		{
			HeaderTests.Demo(delegate (frmDemo f)
			{
				// Counts LoadBlock events to show that moving within the rows already loaded
				// fetches no further block.
				int loads = 0;
				f.dataH.LoadBlock += delegate { loads++; };
				f.dataH.DBMove(tagDBMoveMethod.First);
				Assert.Equal(0, loads);
				Assert.True(f.dataH.ExchTable.SqlBof);
				f.dataH.DBMove(tagDBMoveMethod.Next);
				f.dataH.DBMove(tagDBMoveMethod.Next);
				// With three headers, two Next moves from the first row reach position 2. That
				// position sets SqlEof and clears SqlBof.
				Assert.Equal(2, f.dataH.BindingPosition);
				Assert.True(f.dataH.ExchTable.SqlEof);
				Assert.False(f.dataH.ExchTable.SqlBof);
				f.dataH.DBMove(tagDBMoveMethod.Last);
				Assert.Equal(0, loads);
				// Back from the last row clears SqlEof again.
				f.dataH.DBMove(tagDBMoveMethod.Back);
				Assert.Equal(1, f.dataH.BindingPosition);
				Assert.False(f.dataH.ExchTable.SqlEof);
			});
		}

		[Fact]
		public void DetailRowIsEditedInGridAndSavedPastLastCell()
		{
			// Clears the detail line and the header this test creates, in case an earlier run left
			// them behind.
			Db.Exec("delete from demo_d where doc_no='D002' and line_no=7");
			Db.Exec("delete from demo_h where doc_no='T904'");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnMNext");
				int changed = 0;
				// Counts RowChanged events from the detail grid; the test only asserts that at
				// least one fired.
				f.grdD.RowChanged += delegate { changed++; };
				Ui.Click(f.funButtons1, "btnBInsert");
				Assert.Equal(tagEditMode.Append, f.dataD.DataEditMode);
				// BodyInsert makes the detail container the selected container and puts it in
				// Append mode.
				Assert.Same(f.dataD, f.SelectDataCon);
				int inputs = 0;
				// Types one row cell by cell. Before each value it checks that the current column
				// equals the value's index, then sends Enter to the cell's text box, which must
				// move to the next column. Each call adds another InputChanged handler to the
				// boxes.
				Action<string[]> typeRow = delegate (string[] values)
				{
					for (int i = 0; i < values.Length; i++)
					{
						Assert.Equal(i, f.grdD.CurrentCell.ColumnNumber);
						InputTextBox box = ((DataGridInputColumn)f.grdD.TableStyles[0].GridColumnStyles[i]).DataBox;
						box.InputChanged += delegate { inputs++; };
						Ui.Find<TextBox>(box, "textBox").Text = values[i];
						Ui.Key(Ui.Find<TextBox>(box, "textBox"), Keys.Enter);
					}
				};
				typeRow(new[] { "7", "Q7", "3", "新行" });
				Assert.Empty(Ui.Messages);
				// One InputChanged per cell of the first row. Enter past the last cell saved the
				// row, which is why the mode is back to Normal.
				Assert.Equal(4, inputs);
				Assert.Equal(tagEditMode.Normal, f.dataD.DataEditMode);
				Assert.True(changed > 0);
				// The rows reloaded: no input box of the edit stays on screen.
				GridColumnStylesCollection edited = f.grdD.TableStyles[0].GridColumnStyles;
				Ui.Click(f.funButtons1, "btnMFirst");
				foreach (DataGridInputColumn column in edited)
					Assert.False(column.DataBox.Visible && column.DataBox.Width > 0, column.MappingName);
				// The first row of a header without detail rows (D003), deleted and entered again.
				Ui.Click(f.funButtons1, "btnMLast");
				Ui.Click(f.funButtons1, "btnBInsert");
				typeRow(new[] { "1", "P0", "2", "x" });
				// Queues the Yes answer to the delete confirmation before BDelete asks for it.
				Ui.Answers.Enqueue(DialogResult.Yes);
				Ui.Click(f.funButtons1, "btnBDelete");
				Assert.Equal(0, f.dataD.DataCount);
				Ui.Click(f.funButtons1, "btnBInsert");
				typeRow(new[] { "1", "P1", "2", "x" });
				Assert.Equal(tagEditMode.Normal, f.dataD.DataEditMode);
				// A header insert (from D002) undone shows the first header's rows, and keeps them
				// through a detail undo; a saved new header takes a first row.
				Ui.Click(f.funButtons1, "btnMPrevious");
				Ui.Click(f.funButtons1, "btnHInsert");
				Assert.Equal(0, f.dataD.DataCount);
				// Esc in the header's doc-number box undoes the header insert and shows D001 again
				// with its two detail rows.
				Ui.Key(HeaderTests.Box(f, "txtDocNo"), Keys.Escape);
				Assert.Equal("D001", f.dataH["doc_no"]);
				Assert.Equal(2, f.dataD.DataCount);
				Ui.Click(f.funButtons1, "btnBUpdate");
				// A detail update that is undone leaves D001's first detail row in place.
				Ui.Click(f.funButtons1, "btnUndo");
				Assert.Equal("P100", f.dataD["item_no"]);
				Ui.Click(f.funButtons1, "btnHInsert");
				Ui.Type(HeaderTests.Box(f, "txtDocNo"), "T904");
				Ui.Click(f.funButtons1, "btnSave");
				Ui.Click(f.funButtons1, "btnBInsert");
				typeRow(new[] { "1", "P4", "1", "y" });
			});
			// The rows are checked in the database after the form has closed, and only then are
			// the test rows deleted.
			Assert.Equal("P4", Db.Query("select item_no from demo_d where doc_no='T904'").Rows[0][0]);
			Db.Exec("delete from demo_d where doc_no='T904'");
			Db.Exec("delete from demo_h where doc_no='T904'");
			DataTable dt = Db.Query("select item_no,qty,remark from demo_d where doc_no='D002' and line_no=7");
			Assert.Equal("Q7", dt.Rows[0]["item_no"]);
			Assert.Equal(3m, dt.Rows[0]["qty"]);
			DataTable d3 = Db.Query("select item_no from demo_d where doc_no='D003'");
			Assert.Equal("P1", d3.Rows[0][0]);
			// The row deleted before its first save leaves no row behind, so D003 ends with only
			// the row entered afterwards.
			Assert.Single(d3.Rows);
			Db.Exec("delete from demo_d where doc_no='D002' and line_no=7");
			Db.Exec("delete from demo_d where doc_no='D003'");
		}

		[Fact]
		public void TabInADetailRowMovesOneCellAndTypingFollows()
		{
			Db.Exec("delete from demo_d where doc_no='D001' and line_no=8");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnBInsert");
				// Pumps pending messages so that the new row's cell box actually gets the focus
				// before the first Tab.
				Ui.Pump();
				// The current cell's box has the focus; Tab goes through Mono's whole key path, as
				// from the message loop.
				Action<string> typeTab = delegate (string text)
				{
					TextBox tb = CellBox(f);
					// The column name is passed as the assertion message, so a failure names the
					// cell that lost the focus.
					Assert.True(tb.Focused, ((InputTextBox)tb.Parent).DataColumnName);
					tb.Text = text;
					Press(f, Keys.Tab);
				};
				// An empty 项次 or 料号 is not left (OK gives it the focus back, as the window
				// manager does); the row is saved past its last cell.
				typeTab("");
				Assert.Equal(new[] { "项次 不能为空!!" }, Ui.Messages);
				// An empty first cell shows one message, and Tab stays on column 0.
				Assert.Equal(0, f.grdD.CurrentCell.ColumnNumber);
				// The focus is set again by hand, standing in for the window manager returning it
				// after the message box.
				CellBox(f).Focus();
				typeTab("8");
				Assert.Single(Ui.Messages);
				Assert.Equal(1, f.grdD.CurrentCell.ColumnNumber);
				// An empty second cell adds a second message and keeps the cell on column 1.
				typeTab("");
				Assert.Equal(new[] { "项次 不能为空!!", "料号 不能为空!!" }, Ui.Messages);
				Assert.Equal(1, f.grdD.CurrentCell.ColumnNumber);
				CellBox(f).Focus();
				typeTab("P8");
				Assert.Equal("P8", f.dataD["item_no"]);
				typeTab("4");
				// Tab past the last cell saves the row, which puts the container back in Normal
				// mode.
				typeTab("tab");
				Assert.Equal(tagEditMode.Normal, f.dataD.DataEditMode);
			});
			Assert.Equal("P8", Db.Query("select item_no from demo_d where doc_no='D001' and line_no=8").Rows[0][0]);
			Db.Exec("delete from demo_d where doc_no='D001' and line_no=8");
		}

		private static TextBox CellBox(frmDemo f)
		{
			// Returns the inner "textBox" of the InputTextBox that belongs to the current column's
			// DataGridInputColumn.
			return Ui.Find<TextBox>(((DataGridInputColumn)f.grdD.TableStyles[0].GridColumnStyles[f.grdD.CurrentCell.ColumnNumber]).DataBox, "textBox");
		}

		/// <summary>A key reaches the focused control (the cell's box or the grid) as from the message loop.</summary>
		private static void Press(frmDemo f, Keys key)
		{
			// Sends the key to the cell box if it has the focus and to the grid otherwise.
			Control target = CellBox(f).Focused ? (Control)CellBox(f) : f.grdD;
			// 0x100 is the Win32 WM_KEYDOWN message, with the key code as wParam.
			Message msg = Message.Create(target.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
			// PreProcessMessage gets the key first. This is where Tab, Enter and the arrow keys
			// can be handled. Only if it leaves the message unhandled does WndProc receive it,
			// just as the message loop would.
			if (!target.PreProcessMessage(ref msg))
				Ui.Call(target, "WndProc", msg);
		}

		[Fact]
		public void EscInADetailRowUndoesItAndTheGridRunsOn()
		{
			// Removes D003's detail rows so that the first insert is that header's only row.
			Db.Exec("delete from demo_d where doc_no='D003'");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Func<TextBox> cellBox = delegate { return CellBox(f); };
				Action<Keys> press = delegate (Keys key) { Press(f, key); };
				// The only row of a header without detail rows (D003): Esc, a key, then the next
				// BodyInsert (the focus moves to the toolbar, as a click moves it).
				Ui.Click(f.funButtons1, "btnMLast");
				Ui.Click(f.funButtons1, "btnBInsert");
				cellBox().Text = "2";
				press(Keys.Escape);
				// Esc on an unsaved new row removes it, and its cell box is no longer shown on
				// screen.
				Assert.Equal(0, f.dataD.DataCount);
				Assert.False(cellBox().Parent.Width > 0 && cellBox().Parent.Visible);
				// A further key after the Esc must not fail, which shows the grid still accepts
				// input.
				press(Keys.Z);
				// The focus moves to the toolbar before the click, just as a real click would move
				// it.
				f.funButtons1.Focus();
				Ui.Click(f.funButtons1, "btnBInsert");
				foreach (string value in new[] { "1", "P1", "2", "x" })
				{
					cellBox().Text = value;
					press(Keys.Enter);
				}
				Assert.Equal(tagEditMode.Normal, f.dataD.DataEditMode);
				// Text typed in an existing row's cell is not written after the Esc.
				Ui.Click(f.funButtons1, "btnMFirst");
				Ui.Click(f.funButtons1, "btnBUpdate");
				// Row 0, column 3 is the remark cell of D001's first detail row.
				f.grdD.CurrentCell = new DataGridCell(0, 3);
				cellBox().Text = "qq";
				press(Keys.Escape);
				f.grdD.CurrentCell = new DataGridCell(1, 0);
				// Text typed and then escaped is not written when the current cell moves, so the
				// row keeps its old remark.
				Assert.Equal("笔", f.dataD.ExchTable.DataTable.Rows[0]["remark"]);
				Assert.Empty(Ui.Messages);
			});
			Assert.Equal("P1", Db.Query("select item_no from demo_d where doc_no='D003'").Rows[0][0]);
			Db.Exec("delete from demo_d where doc_no='D003'");
		}

		[Fact]
		public void UpAndDownInADetailRowKeepWhatWasTypedAndCheckIt()
		{
			Db.Exec("delete from demo_d where doc_no='D001' and line_no=9");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				f.tabControl1.SelectedTab = f.pgBody;
				// The body tab is selected first so that the grid is shown while its cells are
				// edited.
				f.grdD.CurrentCell = new DataGridCell(1, 0);
				Ui.Click(f.funButtons1, "btnBUpdate");
				f.grdD.CurrentCell = new DataGridCell(1, 2);
				CellBox(f).Text = "7";
				Press(f, Keys.Up);
				Assert.Equal(0, f.grdD.CurrentCell.RowNumber);
				// Up writes the typed 7 to row 1's qty before moving to row 0.
				Assert.Equal(7m, Convert.ToDecimal(f.dataD.ExchTable.DataTable.Rows[1]["qty"]));
				// A new row's empty 料号 is not left; P9 kept by Down on the last row is saved by Up.
				Ui.Click(f.funButtons1, "btnBInsert");
				CellBox(f).Text = "9";
				Press(f, Keys.Enter);
				Press(f, Keys.Up);
				Assert.Equal(new[] { "料号 不能为空!!" }, Ui.Messages);
				// Up on a new row whose item is empty shows the empty-item message and stays on
				// row 2, column 1.
				Assert.Equal(new DataGridCell(2, 1), f.grdD.CurrentCell);
				CellBox(f).Focus();
				// Pumps so that the refocused box is ready before the text is typed.
				Ui.Pump();
				CellBox(f).Text = "P9";
				Press(f, Keys.Down);
				// Down on the last row keeps the typed item in the container without leaving the
				// row; the Up that follows saves it.
				Assert.Equal("P9", f.dataD["item_no"]);
				Press(f, Keys.Up);
				Assert.Equal(tagEditMode.Normal, f.dataD.DataEditMode);
			});
			Assert.Equal("P9", Db.Query("select item_no from demo_d where doc_no='D001' and line_no=9").Rows[0][0]);
			Assert.Equal(7m, Db.Query("select qty from demo_d where doc_no='D001' and line_no=2").Rows[0][0]);
			Db.Exec("delete from demo_d where doc_no='D001' and line_no=9");
			Db.Exec("update demo_d set qty=5 where doc_no='D001' and line_no=2");
		}

		[Fact]
		public void AToolbarClickOnAFailedDetailCellGivesTheFocusBack()
		{
			Db.Exec("delete from demo_d where doc_no='D001' and line_no=3");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				Ui.Click(f.funButtons1, "btnBInsert");
				CellBox(f).Text = "3";
				Press(f, Keys.Enter);
				// Save pressed with the mouse: the toolbar takes the focus and the empty 料号 fails;
				// after the message the window manager activates the window again.
				Control save = Ui.Find<Control>(f.funButtons1, "btnSave");
				// 0x201 is WM_LBUTTONDOWN, sent to the Save button the way a mouse press would
				// send it, so the toolbar takes the focus.
				Ui.Call(save, "WndProc", Message.Create(save.Handle, 0x201, (IntPtr)1, IntPtr.Zero));
				Ui.Pump();
				Assert.Equal(new[] { "料号 不能为空!!" }, Ui.Messages);
				Exception thrown = null;
				// Catches any exception raised on the UI thread while the form regains focus,
				// because a failure there would otherwise not reach the test.
				ThreadExceptionEventHandler caught = delegate (object s, ThreadExceptionEventArgs e) { thrown = e.Exception; };
				Application.ThreadException += caught;
				// 7 is WM_SETFOCUS, standing in for the window manager activating the form again
				// after the message box.
				Ui.Call(f, "WndProc", Message.Create(f.Handle, 7, IntPtr.Zero, IntPtr.Zero));
				Application.ThreadException -= caught;
				Assert.Null(thrown);
				Assert.True(CellBox(f).Focused);
				// The failed item cell of the new row gets back both the focus and the current
				// cell.
				Assert.Equal(new DataGridCell(2, 1), f.grdD.CurrentCell);
				Ui.Type(f.grdD.GetTextBox("item_no"), "P3");
				Ui.Click(f.funButtons1, "btnSave");
				Assert.Equal(tagEditMode.Normal, f.dataD.DataEditMode);
			});
			Assert.Equal("P3", Db.Query("select item_no from demo_d where doc_no='D001' and line_no=3").Rows[0][0]);
			Db.Exec("delete from demo_d where doc_no='D001' and line_no=3");
		}

		[Fact]
		public void SureWritesConfirmationAndBlocksDelete()
		{
			// Inserts an unconfirmed header T903. As the last header, btnMLast reaches it.
			Db.Exec("insert into demo_h(guid,doc_no,doc_name,sure_yn,wk_sure) values ('g-t903','T903','确认我','N','N')");
			HeaderTests.Demo(delegate (frmDemo f)
			{
				bool? sured = null;
				f.dataH.AfterDataDoSure += delegate (object s, AfterDataDoSureEventArgs e) { sured = e.DoSureOK; };
				Ui.Click(f.funButtons1, "btnMLast");
				// Yes answers the confirm question that btnSure asks.
				Ui.Answers.Enqueue(DialogResult.Yes);
				Ui.Click(f.funButtons1, "btnSure");
				Assert.True(sured);
				Assert.Equal("Y", f.dataH["sure_yn"]);
				// The confirm writes the flag and the user on the row and in the bound box. The
				// same values must later be found in the database.
				Assert.Equal("ADMIN", f.dataH["sure_user"]);
				Assert.Equal("Y", HeaderTests.Box(f, "txtSureYn").DataText);
				Assert.True(f.dataH.CheckSure());
				Ui.Click(f.funButtons1, "btnHDelete");
				Ui.Click(f.funButtons1, "btnSure");
				Assert.False(sured);
				// Both the delete and the second confirm are refused on a confirmed row. The first
				// entry is the confirm question itself.
				Assert.Equal(new[] { "是否确认??", "资料已确认！不可删除！", "资料已确认!!" }, Ui.Messages);
			});
			DataTable dt = Db.Query("select sure_yn,sure_user,sure_date from demo_h where doc_no='T903'");
			Assert.Equal("Y", dt.Rows[0]["sure_yn"]);
			Assert.Equal("ADMIN", dt.Rows[0]["sure_user"]);
			// sure_date must be within five minutes of now, which shows the confirm stamped the
			// current time.
			Assert.True((DateTime.Now - (DateTime)dt.Rows[0]["sure_date"]).TotalMinutes < 5);
			Db.Exec("delete from demo_h where doc_no='T903'");
		}

		[Fact]
		public void ContainerCallsForFormAuthors()
		{
			HeaderTests.Demo(delegate (frmDemo f)
			{
				DataContainer dc = f.dataH;
				// An int index reads a column by position, and here index 1 is doc_no.
				Assert.Equal("D001", dc[1]);
				Assert.Equal("D001", dc.ValueList());
				// ValueList joins the values of the named columns with commas; called with no
				// argument it gives doc_no alone.
				Assert.Equal("D001,办公用品", dc.ValueList("h.doc_no,doc_name"));
				dc["doc_name"] = "改名";
				Assert.Equal("改名", HeaderTests.Box(f, "txtDocName").DataText);
				ExchTable row = dc.PackRow();
				// PackRow holds only the columns changed since the row was loaded, here just
				// doc_name.
				Assert.Equal(1, row.Count);
				Assert.Equal("改名", row["doc_name"]);
				// GetTextBox finds a column's box regardless of the case of the name.
				Assert.Same(HeaderTests.Box(f, "txtDocName"), dc.GetTextBox("DOC_NAME"));
				Assert.Equal("item_no", f.dataD.GetTextBox("item_no").DataColumnName);
				// ReLoad discards the unsaved change and reads the row again.
				dc.ReLoad();
				Assert.Equal("办公用品", dc["doc_name"]);
				DataContainer dc2 = new DataContainer();
				f.Controls.Add(dc2);
				// CreateDataSource turns Oracle-style column types into DataTable columns. For
				// example, varchar2(6) gives a MaxLength of 6, number gives decimal and date gives
				// DateTime.
				DataTable dt = dc2.CreateDataSource("code varchar2(6), amt number(12,2), day date");
				Assert.Equal(6, dt.Columns["code"].MaxLength);
				Assert.Equal(typeof(decimal), dt.Columns["amt"].DataType);
				Assert.Equal(typeof(DateTime), dt.Columns["day"].DataType);
				// With no table, or a table without data, there is nothing to insert or edit.
				DataContainer dc3 = new DataContainer();
				f.Controls.Add(dc3);
				// With no ExchTable, PreInsert returns false. It still returns false after
				// PreUpdate on an empty ExchTable.
				Assert.False(dc3.PreInsert());
				dc3.ExchTable = new ExchTable();
				dc3.PreUpdate();
				Assert.False(dc3.PreInsert());
			});
		}
	}
}
