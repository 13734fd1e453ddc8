using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// A cell of DataGridViewIrCodeColumn: its text, and in front of it the signal of the code part
    /// of its row (row Tag: the SerialCode; header cell Tag: the part number), marks up, spaces
    /// down.
    /// </summary>
    public class DataGridViewIrCodeCell : DataGridViewTextBoxCell
    {
        private const int SIGNAL_WIDTH = 180;
        private const int MARGIN = 3;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            byte[] signal = GetSignal(rowIndex);
            if (signal == null || cellBounds.Width < SIGNAL_WIDTH + 40)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // The text is drawn to the right of the signal.
            DataGridViewCellStyle textStyle = new DataGridViewCellStyle(cellStyle);
            textStyle.Padding = new Padding(SIGNAL_WIDTH + 2 * MARGIN, 0, 0, 0);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                textStyle, advancedBorderStyle, paintParts);

            long total = 0;
            foreach (byte b in signal)
                total += b;
            if (total == 0)
                return;
            float scale = SIGNAL_WIDTH / (float)total;
            int high = cellBounds.Top + MARGIN + 1;
            int low = cellBounds.Bottom - MARGIN - 2;
            float x = cellBounds.Left + MARGIN;
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            using (Pen pen = new Pen(selected ? cellStyle.SelectionForeColor : Color.Navy))
            {
                for (int i = 0; i < signal.Length; i++)
                {
                    float next = x + signal[i] * scale;
                    int y = i % 2 == 0 ? high : low;
                    if (i > 0)
                        graphics.DrawLine(pen, x, high, x, low);
                    graphics.DrawLine(pen, x, y, next, y);
                    x = next;
                }
            }
        }

        /// <summary>
        /// Copied as text, the cell holds its code part as FrmRecord pastes it: "TT_IRCODE:" and the
        /// bytes in decimal, each followed by ';'.
        /// </summary>
        protected override object GetClipboardContent(int rowIndex, bool firstCell, bool lastCell, bool inFirstRow, bool inLastRow, string format)
        {
            byte[] bytes = GetCodeBytes(rowIndex);
            if (bytes == null || (format != DataFormats.Text && format != DataFormats.UnicodeText))
                return base.GetClipboardContent(rowIndex, firstCell, lastCell, inFirstRow, inLastRow, format);
            StringBuilder text = new StringBuilder("TT_IRCODE:");
            foreach (byte b in bytes)
                text.Append(b).Append(';');
            return text.ToString();
        }

        /// <summary>
        /// The marks and spaces of the row's code part (an IR cookie part without its carrier
        /// byte), or null when it has none.
        /// </summary>
        private byte[] GetSignal(int rowIndex)
        {
            SerialCodePart part = GetCodePart(rowIndex);
            if (part == null)
                return null;
            byte[] bytes = part.GetCodeBytes();
            int first = part.OutputType == SerialOutputType.TDS14065 ? 1 : 0;
            if (bytes.Length <= first)
                return null;
            byte[] signal = new byte[bytes.Length - first];
            Array.Copy(bytes, first, signal, 0, signal.Length);
            return signal;
        }

        private byte[] GetCodeBytes(int rowIndex)
        {
            SerialCodePart part = GetCodePart(rowIndex);
            return part == null || part.GetCodeBytes().Length == 0 ? null : part.GetCodeBytes();
        }

        /// <summary>
        /// The code part of the row when it holds bytes and is no wait, else null.
        /// </summary>
        private SerialCodePart GetCodePart(int rowIndex)
        {
            if (DataGridView == null || rowIndex < 0 || rowIndex >= DataGridView.Rows.Count)
                return null;
            DataGridViewRow row = DataGridView.Rows.SharedRow(rowIndex);
            SerialCode code = row.Tag as SerialCode;
            if (code == null || !(row.HeaderCell.Tag is int))
                return null;
            try
            {
                SerialCodePart part = code.GetCodeForNr((int)row.HeaderCell.Tag);
                return part.IsWaitCode || part.GetCodeBytes() == null ? null : part;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
