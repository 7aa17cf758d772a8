/*
 * Defines a grid column style whose edit cycle does nothing: Abort and Edit are empty, and Commit
 * always reports success. Its height is the grid font's height plus 4, and its preferred width is
 * a fixed 100. The two shorter Paint overloads both fall through to the brush overload, using the
 * system Control background and ControlText foreground.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
    /// <summary>
    /// A read-only grid column: cells are painted as text and never open an editor.
    /// </summary>
    public class DataGridLabelColumn : DataGridColumnStyle
    {
        public DataGridLabelColumn()
        {
            ReadOnly = true;
        }

        protected override void Abort(int rowNum)
        {
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            return true;
        }

        protected override void Edit(CurrencyManager source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool cellIsVisible)
        {
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            return new Size(100, GetMinimumHeight());
        }

        protected override int GetMinimumHeight()
        {
            // This reads the grid through DataGridTableStyle, so the column must belong to a table
            // style attached to a grid before it is sized. A 13-pixel font gives 17.
            return DataGridTableStyle.DataGrid.Font.Height + 4;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return GetMinimumHeight();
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
                SystemBrushes.Control, SystemBrushes.ControlText, alignToRight);
        }

        protected override void Paint(Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum,
            Brush backBrush,
            Brush foreBrush,
            bool alignToRight)
        {
            Rectangle rect = bounds;
            g.FillRectangle(backBrush, rect);
            // The text starts 2 pixels below the filled cell and loses 2 pixels of height, so the
            // 4-pixel pad from GetMinimumHeight is split around it.
            rect.Offset(0, 2);
            rect.Height -= 2;
            // A DBNull value paints as an empty string, because its ToString is "".
            g.DrawString(GetColumnValueAtRow(source, rowNum).ToString(),
                DataGridTableStyle.DataGrid.Font, foreBrush, rect);
        }
    }
}
