/*
 * A DataGrid column style that edits cells through one hosted InputTextBox, which stays hidden
 * until Edit places it over the active cell. Edit loads the trimmed cell text and positions the
 * box, and only then subscribes to InputChanged, so the first user change sets isEditing and calls
 * ColumnStartedEditing. Commit and Abort both collapse the box and unsubscribe. Commit writes back
 * only when isEditing is set, and if the write throws it falls back to Abort. Painting draws the
 * stored value as plain text, and SetDataGridInColumn moves the box into whichever grid owns the
 * column.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObdaLin.Framework;

namespace ObdaLin.Controls
{
    public class DataGridInputColumn : DataGridColumnStyle
    {
        /// <summary>
        /// Set by InputValueChanged on the first change after Edit. Commit writes the cell only
        /// while this is true, and both Commit and Abort clear it.
        /// </summary>
        private bool isEditing;

        public InputTextBox DataBox { get { return itb; } }

        public tagDataType DataType { get { return itb.DataType; } set { itb.DataType = value; } }

        /// <summary>
        /// There is one editor per column instance. It is reused for every row and is only made
        /// visible by Edit for a visible cell.
        /// </summary>
        private InputTextBox itb = new InputTextBox();

        public DataGridInputColumn()
        {
            itb.Visible = false;
        }

        protected override void Abort(int rowNum)
        {
            // Mono ends a cell's edit through Abort, not Commit: the box is hidden here too.
            itb.Bounds = Rectangle.Empty;
            isEditing = false;
            itb.InputChanged -= new
                EventHandler(this.InputValueChanged);
            Invalidate();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            itb.Bounds = Rectangle.Empty;
            itb.InputChanged -= new
                EventHandler(this.InputValueChanged);

            // If nothing changed since Edit, nothing is written. Returning true still lets the
            // grid move on, and the box is already collapsed above.
            if (!isEditing)
                return true;

            isEditing = false;

            try
            {
                string newValue = itb.DataText.Trim();
                // For the String type, each apostrophe and comma in the trimmed text is replaced
                // by the alternative character shown. Other types are stored trimmed only.
                if (itb.DataType == tagDataType.String) newValue = newValue.Replace("'", "‘").Replace(",", "，");
                SetColumnValueAtRow(dataSource, rowNum, newValue);

            }
            catch (Exception)
            {
                // If SetColumnValueAtRow throws, for example because the bound column rejects the
                // text, Abort resets the state. Returning false reports the failed commit to the
                // grid.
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
            string text = GetColumnValueAtRow(source, rowNum).ToString().Trim();

            if (cellIsVisible)
            {
                // The box is inset by 2 pixels on every side. A cell at (10, 20) sized 100×24 gets
                // a box at (12, 22) sized 96×20.
                itb.Bounds = new Rectangle(
                    bounds.X + 2, bounds.Y + 2,
                    bounds.Width - 4, bounds.Height - 4);
                itb.DataText = text;
                itb.Visible = true;

                itb.SetFocus();

                // The handler is attached after DataText is loaded, so any InputChanged raised
                // while loading cannot mark the cell as edited.
                itb.InputChanged += new
                    EventHandler(this.InputValueChanged);
            }
            else
            {
                itb.DataText = text;
                itb.Visible = false;
            }

            if (itb.Visible)
                DataGridTableStyle.DataGrid.Invalidate(bounds);
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // With a PreferredHeight of 20, rows are 24 pixels high. That leaves exactly 20 for
            // the box after Edit's 4-pixel inset.
            return new Size(100, itb.PreferredHeight + 4);
        }

        protected override int GetMinimumHeight()
        {
            return itb.PreferredHeight + 4;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return itb.PreferredHeight + 4;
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
            // The shorter Paint overloads end here with a red background brush and a blue text
            // brush.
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
            string text = GetColumnValueAtRow(source, rowNum).ToString();
            Rectangle rect = bounds;
            g.FillRectangle(backBrush, rect);
            // The text is drawn 2 pixels below the cell top, and the height shrinks by the same
            // amount so the text stays inside the cell.
            rect.Offset(0, 2);
            rect.Height -= 2;
            g.DrawString(text,
                DataGridTableStyle.DataGrid.Font,
                foreBrush, rect);
        }

        protected override void SetDataGridInColumn(DataGrid dgValue)
        {
            base.SetDataGridInColumn(dgValue);
            // The editor is detached from any earlier parent and added to the new grid's controls,
            // so it can sit over the grid's cells. A null grid leaves it detached.
            if (itb.Parent != null)
                itb.Parent.Controls.Remove(itb);
            if (dgValue != null)
                dgValue.Controls.Add(itb);
        }

        private void InputValueChanged(object sender, EventArgs e)
        {
            isEditing = true;
            ColumnStartedEditing(itb);
        }
    }

}
