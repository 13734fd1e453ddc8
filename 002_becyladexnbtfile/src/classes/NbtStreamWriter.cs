using System.Collections.Generic;
using System.IO;
using System.Text;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Writer of a project .ini file: a "TTHIF" line opens the file and Finish closes it with
    /// another one, as the readers expect (settings.ini, local.ini, lics.ini, users.ini, aurus*.ini).
    /// The lines in between are ';'-separated fields. Unicode unless another encoding is given.
    /// </summary>
    public class NbtStreamWriter : StreamWriter
    {
        private const string FRAME = "TTHIF";
        private const char SEPARATOR = ';';

        public NbtStreamWriter(string path)
            : this(path, Encoding.Unicode)
        {
        }

        public NbtStreamWriter(string path, Encoding encoding)
            : base(path, false, encoding)
        {
            WriteLine(FRAME);
        }

        /// <summary>
        /// One line of the values joined by ';', each written as its ToString() (a bool as
        /// True/False); WriteData("F", 23, 4, "Calc") gives "F;23;4;Calc". A null or empty value
        /// is written as one space, as the writers do by hand elsewhere ("; ;"): the first pass of
        /// the local.ini reader drops empty fields, which would shift the fields after it.
        /// </summary>
        public void WriteData(params object[] values)
        {
            StringBuilder line = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    line.Append(SEPARATOR);
                string text = values[i] == null ? "" : values[i].ToString();
                line.Append(text.Length == 0 ? " " : text);
            }
            WriteLine(line.ToString());
        }

        public void WriteData(List<object> values)
        {
            WriteData(values.ToArray());
        }

        /// <summary>
        /// One line of the texts joined by ';', e.g. WriteText("s", "3") gives "s;3".
        /// </summary>
        public void WriteText(params string[] texts)
        {
            WriteData((object[])texts);
        }

        public void WriteText(List<string> texts)
        {
            WriteText(texts.ToArray());
        }

        /// <summary>
        /// The name to write, or defaultName when the name is empty or blank: an empty field would
        /// be dropped when the line is read back and shift the fields after it.
        /// </summary>
        public string CheckName(string name, string defaultName)
        {
            if (string.IsNullOrWhiteSpace(name))
                return defaultName;
            return name;
        }

        /// <summary>
        /// Writes the closing "TTHIF" line and closes the file.
        /// </summary>
        public void Finish()
        {
            WriteLine(FRAME);
            Flush();
            Close();
        }
    }
}
