using System;
using System.Windows.Forms;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Edits the comments of a device type: several lines, kept in the type as one text with
    /// CR/LF between the lines (the IR database writes one COMMENT line per line).
    /// </summary>
    public class CommentTextBox : TextBox
    {
        public CommentTextBox()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            WordWrap = true;
        }

        public void SetComments(SerialType serialType)
        {
            Text = serialType.mComments ?? "";
        }

        /// <summary>
        /// The comment lines, without empty lines at the end.
        /// </summary>
        public string GetComments()
        {
            string[] lines = Text.Replace("\r\n", "\n").Split('\n');
            int count = lines.Length;
            while (count > 0 && lines[count - 1].Trim().Length == 0)
                count--;
            return string.Join("\r\n", lines, 0, count);
        }
    }
}
