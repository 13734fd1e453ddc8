// Part of the stand-in central unit (see SshStub.cs): splits a command line the way the unit's
// shell does for the commands it is sent.
using System.Collections.Generic;
using System.Text;

namespace Centrale
{
    /// <summary>
    /// Splits on blanks outside quotes; '...' is taken literally, "..." and bare words honour a
    /// backslash escape (SSH.NET quotes scp paths as '/a/b', and a quote inside as '\'').
    /// </summary>
    public static class ShellWords
    {
        public static List<string> Split(string command)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool inWord = false;
            for (int i = 0; i < command.Length; i++)
            {
                char c = command[i];
                if (c == '\'')
                {
                    inWord = true;
                    int end = command.IndexOf('\'', i + 1);
                    if (end < 0) end = command.Length;
                    word.Append(command, i + 1, end - i - 1);
                    i = end;
                }
                else if (c == '"')
                {
                    inWord = true;
                    for (i++; i < command.Length && command[i] != '"'; i++)
                    {
                        if (command[i] == '\\' && i + 1 < command.Length) i++;
                        word.Append(command[i]);
                    }
                }
                else if (c == '\\' && i + 1 < command.Length)
                {
                    inWord = true;
                    word.Append(command[++i]);
                }
                else if (char.IsWhiteSpace(c))
                {
                    if (inWord) words.Add(word.ToString());
                    word.Clear();
                    inWord = false;
                }
                else
                {
                    inWord = true;
                    word.Append(c);
                }
            }
            if (inWord) words.Add(word.ToString());
            return words;
        }
    }
}
