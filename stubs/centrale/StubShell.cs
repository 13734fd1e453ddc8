// Part of the stand-in central unit (see SshStub.cs): the commands the configuration program runs
// on the unit over SSH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Centrale
{
    /// <summary>
    /// Runs one exec request: "echo TEXT", "echo TEXT >> FILE" (/dev/iocmd),
    /// "rm PATH", the scripts /cyladex/system/getlogdiroutput.sh and
    /// /cyladex/system/getserialnumber.sh, and "scp -f"/"scp -t". Returns the exit status.
    /// An SD card request on the command device is answered in SD_RESULT_FILE (AnswerSdRequest).
    /// </summary>
    public class StubShell
    {
        public const string LOG_DIR_SCRIPT = "/cyladex/system/getlogdiroutput.sh";
        public const string SERIAL_NUMBER_SCRIPT = "/cyladex/system/getserialnumber.sh";
        public const string LOG_DIR = "/cyladex/httpdir/gui_data";
        public const string COMMAND_DEVICE = "/dev/iocmd";
        public const string SD_CARD_DIR = "/sdcard";
        public const string SD_RESULT_FILE = "/temp/sdcard";

        private readonly StubRoot mRoot;
        private readonly string mSerialNumber;

        public StubShell(StubRoot root, string serialNumber)
        {
            mRoot = root;
            mSerialNumber = serialNumber;
        }

        public int Run(string command, Stream channel)
        {
            List<string> words = ShellWords.Split(command);
            if (words.Count == 0)
                return 0;
            switch (words[0])
            {
                case "echo":
                    return Echo(words, channel);
                case "rm":
                    return Remove(words, channel);
                case "scp":
                    return new StubScp(mRoot).Run(words, channel);
                case LOG_DIR_SCRIPT:
                    Write(channel, LogDirListing());
                    return 0;
                case SERIAL_NUMBER_SCRIPT:
                    Write(channel, mSerialNumber + "\n");
                    return 0;
                default:
                    Write(channel, "sh: " + words[0] + ": not found\n");
                    return 127;
            }
        }

        /// <summary>
        /// "echo a b" prints "a b"; "echo a b >> FILE" appends that line to the file.
        /// </summary>
        private int Echo(List<string> words, Stream channel)
        {
            int redirect = words.IndexOf(">>");
            if (redirect < 0)
            {
                Write(channel, string.Join(" ", words.Skip(1)) + "\n");
                return 0;
            }
            string text = string.Join(" ", words.Skip(1).Take(redirect - 1)) + "\n";
            string file = mRoot.Map(words[redirect + 1]);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.AppendAllText(file, text, Encoding.ASCII);
            if (words[redirect + 1] == COMMAND_DEVICE && (text == "3SC\n" || text == "3SF\n"))
                AnswerSdRequest(text == "3SF\n");
            return 0;
        }

        /// <summary>
        /// Checks (3SC) or formats (3SF, empties it) the card, the folder SD_CARD_DIR, and writes
        /// the result code as the program reads it: no card 7 (format 20), a read-only card 5
        /// (format 10: write protected), else 2 (format 11).
        /// </summary>
        private void AnswerSdRequest(bool format)
        {
            string card = mRoot.Map(SD_CARD_DIR);
            int result = format ? 11 : 2;
            if (!Directory.Exists(card))
                result = format ? 20 : 7;
            else if ((File.GetUnixFileMode(card) & UnixFileMode.UserWrite) == 0)
                result = format ? 10 : 5;
            else if (format)
            {
                Directory.Delete(card, true);
                Directory.CreateDirectory(card);
            }
            string answer = mRoot.Map(SD_RESULT_FILE);
            Directory.CreateDirectory(Path.GetDirectoryName(answer));
            File.WriteAllText(answer, result + "\n");
        }

        private int Remove(List<string> words, Stream channel)
        {
            int status = 0;
            foreach (string path in words.Skip(1).Where(w => !w.StartsWith("-")))
            {
                string file = mRoot.Map(path);
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                else
                {
                    Write(channel, "rm: can't remove '" + path + "': No such file or directory\n");
                    status = 1;
                }
            }
            return status;
        }

        /// <summary>
        /// The log folder, recursively: a "PATH:" line for each folder, then one "SIZE NAME" line
        /// for each entry in it (size in kB), a blank line between folders.
        /// </summary>
        private string LogDirListing()
        {
            var sb = new StringBuilder();
            string dir = mRoot.Map(LOG_DIR);
            if (Directory.Exists(dir))
                ListFolder(dir, sb);
            return sb.ToString();
        }

        private void ListFolder(string dir, StringBuilder sb)
        {
            sb.Append(mRoot.ToRemote(dir)).Append(":\n");
            List<string> entries = Directory.GetFileSystemEntries(dir).OrderBy(e => e, StringComparer.Ordinal).ToList();
            foreach (string entry in entries)
            {
                long kb = File.Exists(entry) ? (new FileInfo(entry).Length + 1023) / 1024 : 4;
                sb.Append(kb).Append(' ').Append(Path.GetFileName(entry)).Append('\n');
            }
            foreach (string sub in entries.Where(Directory.Exists))
            {
                sb.Append('\n');
                ListFolder(sub, sb);
            }
        }

        internal static void Write(Stream channel, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            channel.Write(bytes, 0, bytes.Length);
            channel.Flush();
        }
    }
}
