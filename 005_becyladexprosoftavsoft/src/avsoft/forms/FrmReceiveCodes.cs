/*
 * Loads a device type's receive codes into a two-column grid and its frame start and stop bytes
 * into two hex fields. On OK, every row is parsed back into bytes and the result is written into
 * the same type object. FormatCode and ParseCode are inverses for the protocol of the type, so an
 * untouched row formats to the text it was loaded with. Each row's Tag keeps the code it came
 * from, so OK can reuse untouched codes and keep their device type. The type is written only when
 * the start byte, the stop byte or the code list actually differs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.prosoft.avsoft.avsoft.forms
{
    /// <summary>
    /// Edits the feedback of an RS232 or IP device type: the messages the device sends back
    /// (its receive codes, one named message a row) and the start and stop byte that frame such a
    /// message. A message is typed as text for an ASCII protocol, where \r, \n and \xHH stand for
    /// carriage return, line feed and any other byte, and as hex bytes ("0A 1B") for a HEX
    /// protocol. OK puts the list into the type; mCodesChanged tells whether it differs.
    /// </summary>
    public partial class FrmReceiveCodes : Form
    {
        private const int COLUMN_NAME = 0;
        private const int COLUMN_CODE = 1;

        /// <summary>
        /// The type being edited: OK writes its frame bytes and receive code list in place instead
        /// of returning a copy.
        /// </summary>
        private readonly SerialTypeAV mSerialType;

        /// <summary>
        /// OK changed the feedback of the type.
        /// </summary>
        public bool mCodesChanged = false;

        public FrmReceiveCodes(SerialTypeAV serialType)
        {
            InitializeComponent();
            mSerialType = serialType;
            Text = "Feedback codes - " + serialType.mName;
            colCode.HeaderText = serialType.IsHexProtocol ? "Message (hex bytes)" : "Message (text; \\r, \\n, \\xHH)";
            txbStartByte.Text = serialType.mRecByteStart.ToString("X2");
            txbStopByte.Text = serialType.mRecByteStop.ToString("X2");
            foreach (SerialCode code in serialType.mRcvCodes)
            {
                // Rows.Add returns the new row's index, and the Tag keeps the loaded code so
                // btnOK_Click can reuse it when the row stays unchanged.
                int row = dgvCodes.Rows.Add(code.mName, FormatCode(GetBytes(code)));
                dgvCodes.Rows[row].Tag = code;
            }

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += btnOK_Click;
            okCancelPanel1.CancelButton.Click += btnCancel_Click;
        }

        /// <summary>
        /// The bytes of all receive parts of a code, in order.
        /// </summary>
        private static byte[] GetBytes(SerialCode code)
        {
            // Concatenates the bytes of every part in list order and skips parts that have none,
            // so a code without bytes gives an empty array.
            List<byte> bytes = new List<byte>();
            foreach (SerialCodePart part in code.GetSerialCodePartList())
            {
                if (part.GetCodeBytes() != null)
                    bytes.AddRange(part.GetCodeBytes());
            }
            return bytes.ToArray();
        }

        private string FormatCode(byte[] bytes)
        {
            if (mSerialType.IsHexProtocol)
                return BitConverter.ToString(bytes).Replace("-", " ");
            StringBuilder text = new StringBuilder();
            foreach (byte b in bytes)
            {
                // For the text protocol, CR, LF and the backslash get escapes, and any other byte
                // outside 0x20 to 0x7E becomes \xHH: bytes 41 0D 5C 07 show as A\r\\\x07. Doubling
                // the backslash keeps a literal backslash from being read back as the start of an
                // escape.
                if (b == 0x0D)
                    text.Append("\\r");
                else if (b == 0x0A)
                    text.Append("\\n");
                else if (b == (byte)'\\')
                    text.Append("\\\\");
                else if (b < 0x20 || b > 0x7E)
                    text.Append("\\x" + b.ToString("X2"));
                else
                    text.Append((char)b);
            }
            return text.ToString();
        }

        /// <summary>
        /// The bytes a typed message stands for; null when it cannot be read.
        /// </summary>
        private byte[] ParseCode(string text)
        {
            List<byte> bytes = new List<byte>();
            if (mSerialType.IsHexProtocol)
            {
                // Space, tab, comma or semicolon may separate bytes, so 0A,1B and 0A 1B both give
                // 0A 1B. Each token must be a hex value from 00 to FF, or the whole message is
                // rejected, and empty text gives an empty array.
                foreach (string pair in text.Split(new char[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    byte value;
                    if (!byte.TryParse(pair, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                        return null;
                    bytes.Add(value);
                }
                return bytes.ToArray();
            }
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // A character above 0x7E cannot be one byte here and rejects the message, while
                // control characters below 0x20 are kept as typed.
                if (c > 0x7E)
                    return null;
                if (c != '\\')
                {
                    bytes.Add((byte)c);
                    continue;
                }
                if (i + 1 >= text.Length)
                    return null;
                char escape = text[++i];
                if (escape == 'r')
                    bytes.Add(0x0D);
                else if (escape == 'n')
                    bytes.Add(0x0A);
                else if (escape == '\\')
                    bytes.Add((byte)'\\');
                else if (escape == 'x')
                {
                    byte value;
                    // Two more characters must follow the x: for \x4 at the end the check fails
                    // and null is returned, while \x41 gives 0x41 and i += 2 skips both digits.
                    if (i + 2 >= text.Length || !byte.TryParse(text.Substring(i + 1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                        return null;
                    bytes.Add(value);
                    i += 2;
                }
                else
                    return null;
            }
            return bytes.ToArray();
        }

        private static bool TryParseByte(string text, out byte value)
        {
            return byte.TryParse(text.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The device type of the codes of this kind of type.
        /// </summary>
        private string GetDeviceType()
        {
            if (mSerialType is SerialTypeAmplifier)
                return "AMP";
            if (mSerialType is SerialTypeSource)
                return "SRC";
            return "OTH";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            byte start;
            byte stop;
            // The frame bytes are checked before any row is read, so a bad start or stop byte
            // leaves the type untouched.
            if (!TryParseByte(txbStartByte.Text, out start) || !TryParseByte(txbStopByte.Text, out stop))
            {
                TTMessageBox.Show(this, "The start and stop byte are hex numbers from 00 to FF.", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            dgvCodes.EndEdit();
            List<SerialCode> codes = new List<SerialCode>();
            List<string> names = new List<string>();
            foreach (DataGridViewRow row in dgvCodes.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // Convert.ToString turns a null cell into an empty string. Only the name is
                // trimmed, and the message text is parsed exactly as typed.
                string name = Convert.ToString(row.Cells[COLUMN_NAME].Value).Trim();
                string text = Convert.ToString(row.Cells[COLUMN_CODE].Value);
                if (name.Length == 0 && text.Length == 0)
                    continue;
                byte[] bytes = ParseCode(text);
                if (name.Length == 0 || name.Contains(";") || names.Contains(name) || bytes == null || bytes.Length == 0)
                {
                    // Moves the cursor to the cell at fault: the name cell for an empty, duplicate
                    // or semicolon-containing name, otherwise the message cell.
                    dgvCodes.CurrentCell = row.Cells[name.Length == 0 || name.Contains(";") || names.Contains(name) ? COLUMN_NAME : COLUMN_CODE];
                    TTMessageBox.Show(this, "Every feedback code needs its own name (without ';') and a message of at least one byte.",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                names.Add(name);

                SerialCode original = row.Tag as SerialCode;
                // Bytes are compared through their formatted text, which is one-to-one for both
                // protocols, and an unchanged row keeps the very same code object.
                if (original != null && original.mName == name && FormatCode(GetBytes(original)) == FormatCode(bytes))
                {
                    codes.Add(original);
                    continue;
                }
                // An edited or added row becomes a new code with one receive part holding all its
                // bytes, keeping the device type of the code it replaces.
                SerialCode code = new SerialCode(name, original != null ? original.mDevType : GetDeviceType(), 0);
                code.AddSerialCodePart(mSerialType.SerialOutputType, SerialCodePart.DIRECTION_RECEIVE, 1, bytes, false);
                codes.Add(code);
            }

            // The list counts as changed when a frame byte differs, the count differs, or any
            // position holds a different object. Because edited rows always get new objects, any
            // edit, deletion or addition is a change.
            bool changed = start != mSerialType.mRecByteStart || stop != mSerialType.mRecByteStop || codes.Count != mSerialType.mRcvCodes.Count;
            for (int i = 0; !changed && i < codes.Count; i++)
                changed = !ReferenceEquals(codes[i], mSerialType.mRcvCodes[i]);
            if (changed)
            {
                mSerialType.mRecByteStart = start;
                mSerialType.mRecByteStop = stop;
                // Clears and refills the existing list, so anything holding that list sees the new
                // codes.
                mSerialType.mRcvCodes.Clear();
                mSerialType.mRcvCodes.AddRange(codes);
                mCodesChanged = true;
            }
            // OK closes with DialogResult.OK even when nothing changed, and mCodesChanged tells
            // the caller whether the type was modified.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
