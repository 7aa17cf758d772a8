/*
 * A DataGrid column style that edits cells with one hosted DateTimePicker, shown in time format
 * with up-down buttons. Edit records the source and row, loads the cell value (or the current time
 * when the value is not a DateTime), places the picker and only then subscribes to ValueChanged.
 * TimePickerValueChanged marks the edit, notifies the grid and writes the picker value straight to
 * the recorded row. Commit writes again only if a change happened. Commit and Abort both collapse
 * the picker and unsubscribe. Paint draws the cell value as text, or the current moment for a
 * value that is not a DateTime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObdaLin.Framework;
namespace ObdaLin.Controls
{
    public class DataGridTimePickerColumn : DataGridColumnStyle
    {
        private DateTimePicker myDateTimePicker = new DateTimePicker();
        private bool isEditing;
        /// <summary>
        /// editSource and editRow are overwritten by every Edit call. TimePickerValueChanged writes
        /// to them, so they always point at the row Edit opened last.
        /// </summary>
        private CurrencyManager editSource;
        private int editRow;

        public DataGridTimePickerColumn()
        {
            myDateTimePicker.Visible = false;
            // The Time format with ShowUpDown gives spin buttons for the time fields instead of a
            // drop-down calendar.
            myDateTimePicker.Format = DateTimePickerFormat.Time;
            myDateTimePicker.ShowUpDown = true;
        }

        protected override void Abort(int rowNum)
        {
            // Mono ends each edit here rather than in Commit: the picker is collapsed as well.
            myDateTimePicker.Bounds = Rectangle.Empty;
            isEditing = false;
            myDateTimePicker.ValueChanged -= new
                EventHandler(this.TimePickerValueChanged);
            Invalidate();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            myDateTimePicker.Bounds = Rectangle.Empty;
            myDateTimePicker.ValueChanged -= new
                EventHandler(this.TimePickerValueChanged);

            // If the picker was never changed since Edit, nothing is written, and true lets the
            // grid continue.
            if (!isEditing)
                return true;

            isEditing = false;

            try
            {
                // The picker value is stored as a DateTime, replacing whatever the cell held.
                DateTime date = myDateTimePicker.Value;
                SetColumnValueAtRow(dataSource, rowNum, date);

            }
            catch (Exception)
            {
                // If the write throws, Abort clears the editing state. False reports the failed
                // commit to the grid.
                Abort(rowNum);
                return false;
            }

            Invalidate();
            return true;
        }

        protected override void Edit(CurrencyManager source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool cellIsVisible)
        {
            DateTime date;
            object vData = GetColumnValueAtRow(source, rowNum);
            editSource = source;
            editRow = rowNum;

            // This compares the runtime type's full name. Any other value, such as a string
            // holding a time, opens the picker at DateTime.Now without storing it.
            if (vData.GetType().ToString() == "System.DateTime")
            {
                date = (DateTime)vData;
            }
            else
            {
                date = DateTime.Now;
            }
            if (cellIsVisible)
            {
                // The picker is inset by 2 pixels on each side. A cell sized 100×24 at (10, 20)
                // gets a 96×20 picker at (12, 22).
                myDateTimePicker.Bounds = new Rectangle(
                    bounds.X + 2, bounds.Y + 2,
                    bounds.Width - 4, bounds.Height - 4);
                myDateTimePicker.Value = date;
                myDateTimePicker.Visible = true;

                // The handler is attached after Value is set, so loading the cell's value cannot
                // count as a user change.
                myDateTimePicker.ValueChanged += new
                    EventHandler(this.TimePickerValueChanged);
            }
            else
            {
                // For a cell that is not visible, the picker takes the value but stays hidden and
                // unsubscribed, so no change is tracked.
                myDateTimePicker.Value = date;
                myDateTimePicker.Visible = false;
            }

            if (myDateTimePicker.Visible)
                DataGridTableStyle.DataGrid.Invalidate(bounds);
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // The row height is PreferredHeight plus 2. With 20, rows are 22 pixels, and Edit's
            // inset leaves the picker 18 pixels high.
            return new Size(100, myDateTimePicker.PreferredHeight + 2);
        }

        protected override int GetMinimumHeight()
        {
            return myDateTimePicker.PreferredHeight + 2;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return myDateTimePicker.PreferredHeight + 2;
        }

        protected override void Paint(Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum,
            bool alignToRight)
        {
            Paint(g, bounds, source, rowNum,
                Brushes.Red, Brushes.Blue, alignToRight);
        }

        protected override void Paint(Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum,
            Brush backBrush,
            Brush foreBrush,
            bool alignToRight)
        {
            DateTime date;

            object vData = GetColumnValueAtRow(source, rowNum);
            // This is the same type test as in Edit. A cell without a DateTime is painted as the
            // current moment even though nothing is stored.
            if (vData.GetType().ToString() == "System.DateTime")
            {
                date = (DateTime)vData;
            }
            else
            {
                date = DateTime.Now;
            }


            Rectangle rect = bounds;
            g.FillRectangle(backBrush, rect);
            rect.Offset(0, 2);
            rect.Height -= 2;
            g.DrawString(date.ToString("d"),
                DataGridTableStyle.DataGrid.Font,
                foreBrush, rect);
        }

        protected override void SetDataGridInColumn(DataGrid dgValue)
        {
            base.SetDataGridInColumn(dgValue);
            // The picker moves from any earlier parent into the new grid's controls. A null grid
            // leaves it detached.
            if (myDateTimePicker.Parent != null)
                myDateTimePicker.Parent.Controls.Remove(myDateTimePicker);
            if (dgValue != null)
                dgValue.Controls.Add(myDateTimePicker);
        }

        /// <summary>
        /// The first real change marks the cell dirty, so Commit writes it, and tells the grid an
        /// edit has begun. The change is also written at once: Mono's read-only DataGrid (as
        /// InputDataGrid is) aborts the edit instead of committing it.
        /// </summary>
        private void TimePickerValueChanged(object sender, EventArgs e)
        {
            isEditing = true;
            ColumnStartedEditing(myDateTimePicker);
            SetColumnValueAtRow(editSource, editRow, myDateTimePicker.Value);
        }

    }
}
