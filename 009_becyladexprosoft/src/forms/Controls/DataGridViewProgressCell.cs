/*
 * Draws a grid cell whose value is either an int percentage or any other object. GetFormattedValue
 * turns the value into text. Paint then draws the background, the border, a green bar for ints,
 * and the text on top, each only when paintParts asks for that part.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.Controls
{
    /// <summary>
    /// A grid cell that shows an int value as a progress bar with its percentage, and any other
    /// value (the memory states "Waiting", "Ready", "Error") as plain text.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewCell
    {
        private static readonly Color ProgressColor = Color.LightGreen;

        /// <summary>
        /// Object, so that ints and state strings can both be stored in the same column.
        /// </summary>
        public override Type ValueType
        {
            get { return typeof(object); }
        }

        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value == null) return "";
            // Worked example: 42 becomes "42 %". An out-of-range int such as 150 reads "150 %",
            // even though Paint clamps its bar at 100.
            if (value is int) return (int)value + " %";
            return value.ToString();
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // Chooses between the selection colours and the normal colours, for both the
            // background and the text.
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;

            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                using (SolidBrush back = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                {
                    graphics.FillRectangle(back, cellBounds);
                }
            }

            if ((paintParts & DataGridViewPaintParts.Border) != 0)
            {
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            // Without the content foreground part, neither the bar nor the text is drawn.
            if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0) return;

            // Worked example: a 100 by 22 cell with one-pixel borders on all sides gives a 98 by
            // 20 content area.
            Rectangle borders = BorderWidths(advancedBorderStyle);
            Rectangle content = new Rectangle(
                cellBounds.X + borders.X,
                cellBounds.Y + borders.Y,
                cellBounds.Width - borders.X - borders.Width,
                cellBounds.Height - borders.Y - borders.Height);

            if (value is int)
            {
                // The bar fills the share of the cell that the percentage gives.
                int percentage = Math.Max(0, Math.Min(100, (int)value));
                // The bar is inset 2 pixels on each side. Worked example: content width 98 at 45 %
                // gives (98 - 4) * 45 / 100 = 42 pixels. Multiplying before the integer division
                // keeps this precise.
                Rectangle bar = new Rectangle(content.X + 2, content.Y + 2, (content.Width - 4) * percentage / 100, content.Height - 4);
                // Skips a bar of zero or negative size, which comes from 0 % or from a cell less
                // than 5 pixels wide or high.
                if (bar.Width > 0 && bar.Height > 0)
                {
                    using (SolidBrush barBrush = new SolidBrush(ProgressColor))
                    {
                        graphics.FillRectangle(barBrush, bar);
                    }
                }
            }

            string text = formattedValue as string;
            // An empty string, as a null value formats to, draws no text. Longer text is centred
            // and cut with an ellipsis.
            if (!String.IsNullOrEmpty(text))
            {
                Color fore = selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
                TextRenderer.DrawText(graphics, text, cellStyle.Font, content, fore,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
