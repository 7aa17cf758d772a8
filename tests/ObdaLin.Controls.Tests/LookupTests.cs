/*
 * Exercises the look-up windows that Client.OpenWin, Client.OpenWinYN and the demo form's input
 * boxes open as modal dialogs. Each test sets Ui.OnDialog before the call that opens a window, and
 * that delegate drives the window by clicking buttons, typing and choosing a grid cell. Once the
 * window closes, the test asserts on the returned ExchTable, the box's DataText or the messages
 * shown. Page and Keys read the current page from the window's "dataGrid", and SortBy sorts that
 * grid the way a mouse click on a column header would.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ObdaLin.Example;
using ObdaLin.Framework;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>Look-up windows, paged and plain.</summary>
	public class LookupTests
	{
		/// <summary>
		/// The grid's DataSource is cast to DataTable, so this only works on windows that bind a
		/// DataTable directly.
		/// </summary>
		private static DataTable Page(Form dlg)
		{
			return (DataTable)Ui.Find<DataGrid>(dlg, "dataGrid").DataSource;
		}

		private static string Keys(Form dlg)
		{
			// Summarises the page as "count:first key-last key". For example, a 49-row page that
			// runs from C001 to T045 gives "49:C001-T045". An empty page would throw on Rows[0].
			DataTable dt = Page(dlg);
			return dt.Rows.Count + ":" + dt.Rows[0][0] + "-" + dt.Rows[dt.Rows.Count - 1][0];
		}

		/// <summary>A click on a column's header, as the mouse gives it, sorts the grid by that column.</summary>
		private static void SortBy(DataGrid grid, int column)
		{
			// The bounds of the top row's cell in this column are used so that the point 5 pixels
			// above it falls in the column header.
			Rectangle cell = grid.GetCellBounds(0, column);
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y - 5, 0);
			// Down and up are both raised with the same point because the grid sorts on a
			// completed click, not on a press alone.
			Ui.Call(grid, "OnMouseDown", e);
			Ui.Call(grid, "OnMouseUp", e);
		}

		[Fact]
		public void PagedWindowMovesByKeyAndReturnsThePickedRow()
		{
			// Removes any T rows left by an earlier failed run, so the page counts below depend
			// only on the rows inserted here.
			Db.Exec("delete from demo_cust where cust_no like 'T%'");
			for (int i = 1; i <= 60; i++)
				Db.Exec("insert into demo_cust values (:p0,:p1)", "T" + i.ToString("000"), "测试" + (61 - i));
			try
			{
				Ui.Run(delegate
				{
					string pages = "";
					Ui.OnDialog = delegate (Form dlg)
					{
						pages += Keys(dlg) + " ";
						Ui.Click(dlg, "btNext");
						pages += Keys(dlg) + " ";
						Ui.Click(dlg, "btBot");
						pages += Keys(dlg) + " ";
						Ui.Click(dlg, "btPrv");
						pages += Keys(dlg) + " ";
						Ui.Click(dlg, "btTop");
						pages += Keys(dlg) + " ";
						// Typing a key and pressing Enter jumps the page so that it starts at that
						// key.
						Ui.Find<TextBox>(dlg, "txInputBox").Text = "T030";
						Ui.Call(dlg, "txInputBox_KeyDown", null, new KeyEventArgs(System.Windows.Forms.Keys.Enter));
						pages += Keys(dlg);
						// When names compare as text, a name ending in 11 sorts third, so row 2
						// after the sort is T050.
						SortBy(Ui.Find<DataGrid>(dlg, "dataGrid"), 1);
						Ui.Find<DataGrid>(dlg, "dataGrid").CurrentCell = new DataGridCell(2, 0);
						Ui.Call(dlg, "dataGrid_DoubleClick", null, EventArgs.Empty);
					};
					ExchTable et = Client.OpenWin("代号,名称", "80,160", "select cust_no,cust_name from demo_cust", "cust_no");
					// With 4 C rows and 60 T rows, a full page holds 49 rows and neighbouring
					// pages share one boundary row. T045 ends page one and starts page two (16
					// rows), and T012 ends the first page from the bottom. The search for T030
					// gives the 31 rows from T030 to T060.
					Assert.Equal("49:C001-T045 16:T045-T060 49:T012-T060 16:C001-T012 49:C001-T045 31:T030-T060", pages);
					Assert.Equal("T050", et["cust_no"]);
				});
			}
			finally
			{
				Db.Exec("delete from demo_cust where cust_no like 'T%'");
			}
		}

		[Fact]
		public void DoubleClickOnABoxOpensItsWindowAndFillsThePick()
		{
			// Runs on the demo form through HeaderTests.Demo, which is assumed to open it in
			// browse mode.
			HeaderTests.Demo(delegate (frmDemo f)
			{
				InputTextBox cust = HeaderTests.Box(f, "txtCustNo");
				InputTextBox pay = HeaderTests.Box(f, "txtPayType");
				int before = 0;
				string shown = null;
				cust.WinBeforeSelect += delegate { before++; };
				// While the form is browsing, a double-click must not open any window, and the
				// before-select event must not fire.
				Ui.OnDialog = delegate (Form dlg) { Assert.Fail("no window while browsing"); };
				Ui.Call(cust, "textBox_DoubleClick", null, EventArgs.Empty);
				Ui.Click(f.funButtons1, "btnHUpdate");
				Ui.OnDialog = delegate (Form dlg)
				{
					Assert.Equal(4, Page(dlg).Rows.Count);
					Ui.Find<DataGrid>(dlg, "dataGrid").CurrentCell = new DataGridCell(3, 0);
					Ui.Click(dlg, "btnOK");
				};
				// After HUpdate puts the header in edit mode, the same double-click opens the
				// customer window with 4 rows, and choosing row 3 fills C004.
				Ui.Call(cust, "textBox_DoubleClick", null, EventArgs.Empty);
				Assert.Equal(1, before);
				Assert.Equal("C004", cust.DataText);
				Ui.OnDialog = delegate (Form dlg)
				{
					Assert.IsType<frmOpenWin>(dlg);
					DataGrid grid = Ui.Find<DataGrid>(dlg, "DataView");
					Assert.Equal(3, ((DataTable)grid.DataSource).Rows.Count);
					SortBy(grid, 1);
					// The value read after the sort is the value the pick must return, so the pick
					// follows the sorted view and not the original row order.
					shown = grid[2, 0].ToString();
					grid.CurrentCell = new DataGridCell(2, 0);
					Ui.Click(dlg, "btnOK");
				};
				Ui.Call(pay, "OnEnter", EventArgs.Empty);
				// OnEnter is called first so that the box has entered before Ctrl+F2 asks for its
				// window.
				Ui.Key(pay, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2);
				Assert.NotEqual("03", shown);
				Assert.Equal(shown, pay.DataText);
				Ui.OnDialog = delegate (Form dlg)
				{
					Ui.Find<DataGrid>(dlg, "DataView").CurrentCell = new DataGridCell(1, 0);
					Ui.Click(dlg, "btnOK");
				};
				// The yes/no window's second row gives "N".
				Assert.Equal("N", Client.OpenWinYN(new Point(0, 0))["yn"]);
				// A query with no rows opens no window, returns an empty ExchTable and shows a
				// single message instead.
				Assert.Equal(0, Client.OpenWin("x", "50", "select cust_no from demo_cust where cust_no='none'").Count);
				Assert.Equal(new[] { "没有数据可查询!" }, Ui.Messages);
			});
		}
	}
}
