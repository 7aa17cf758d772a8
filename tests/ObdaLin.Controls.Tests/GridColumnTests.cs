/*
 * Builds a form holding a multi-row DataContainer with an InputDataGrid whose two FieldStyle
 * entries ask for a label column and a time picker column. A two-row table is bound through an
 * ExchTable. The test then edits the time cell through the picker and checks what reaches the
 * DataTable, both on EndEdit and on moving to another row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ObdaLin.Framework;
using Xunit;

namespace ObdaLin.Controls.Tests
{
	/// <summary>The grid's time and label columns.</summary>
	public class GridColumnTests
	{
		[Fact]
		public void TimeColumnEditsAndLabelColumnOnlyShows()
		{
			Ui.Run(delegate
			{
				Form form = new Form();
				DataContainer dc = new DataContainer();
				dc.ContainerType = tagContainerType.Multipul;
				dc.Dock = DockStyle.Fill;
				InputDataGrid grid = new InputDataGrid();
				// FieldStyle is a struct, so each array element is set in place. Fields left unset
				// keep their default values.
				FieldStyle[] fs = new FieldStyle[2];
				fs[0].ColumnStyle = tagColumnStyle.Label;
				fs[0].DataColumnName = "name";
				fs[0].Width = 80;
				fs[0].Visible = true;
				fs[1].ColumnStyle = tagColumnStyle.TimePicker;
				fs[1].DataColumnName = "at";
				fs[1].Width = 100;
				fs[1].Visible = true;
				grid.GridColumnStyle = fs;
				dc.Controls.Add(grid);
				form.Controls.Add(dc);
				form.Show();
				try
				{
					DataTable dt = new DataTable("t");
					dt.Columns.Add("name");
					dt.Columns.Add("at", typeof(DateTime));
					dt.Rows.Add("甲", new DateTime(2026, 1, 2, 8, 30, 0));
					dt.Rows.Add("乙", new DateTime(2026, 1, 3, 9, 0, 0));
					ExchTable et = new ExchTable();
					et.DataTable = dt;
					dc.ExchTable = et;
					grid.Refresh();
					GridColumnStylesCollection cols = grid.TableStyles[0].GridColumnStyles;
					// A Label style gives a read-only DataGridLabelColumn.
					Assert.IsType<DataGridLabelColumn>(cols[0]);
					Assert.True(cols[0].ReadOnly);
					Assert.IsType<DataGridTimePickerColumn>(cols[1]);
					// BeginEdit on row 0 of the time column puts a DateTimePicker among the grid's
					// children, holding the cell's time. The loop keeps the last picker it finds.
					Assert.True(grid.BeginEdit(cols[1], 0));
					Ui.Pump();
					DateTimePicker picker = null;
					foreach (Control c in grid.Controls)
						picker = (c as DateTimePicker) ?? picker;
					Assert.Equal(new DateTime(2026, 1, 2, 8, 30, 0), picker.Value);
					picker.Value = new DateTime(2026, 1, 2, 17, 45, 0);
					// EndEdit writes the picker's value into the row and leaves the name column as
					// it was.
					Assert.True(grid.EndEdit(cols[1], 0, false));
					Assert.Equal(new DateTime(2026, 1, 2, 17, 45, 0), dt.Rows[0]["at"]);
					Assert.Equal("甲", dt.Rows[0]["name"]);
					// Two spin steps, then another row: both are written and the picker leaves the old row.
					Assert.True(grid.BeginEdit(cols[1], 0));
					picker.Value = picker.Value.AddHours(1);
					picker.Value = picker.Value.AddHours(1);
					// Moving the current cell while editing must commit both steps, 17:45 plus two
					// hours giving 19:45. The picker must also be hidden, which shows as a zero
					// width.
					grid.CurrentCell = new DataGridCell(1, 0);
					Ui.Pump();
					Assert.Equal(new DateTime(2026, 1, 2, 19, 45, 0), dt.Rows[0]["at"]);
					Assert.Equal(0, picker.Width);
				}
				finally { form.Dispose(); }
			});
		}
	}
}
