// Part of the stand-in central unit (see SshStub.cs): the unit's scp, both ways, for the files the
// configuration program fetches (logs, .ini files) and sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Centrale
{
    /// <summary>
    /// The remote end of the SCP protocol: "scp -f [-p] PATH" sends one file (its times first with -p), "scp -t [-d] PATH"
    /// receives files into PATH (a folder when -d is given or the folder exists).
    /// </summary>
    public class StubScp
    {
        private readonly StubRoot mRoot;

        public StubScp(StubRoot root)
        {
            mRoot = root;
        }

        public int Run(List<string> words, Stream channel)
        {
            // Flags may be joined: "-pf" is "-p -f".
            string flags = string.Concat(words.Skip(1).Where(w => w.StartsWith("-")).Select(w => w.Substring(1)));
            string path = words.Skip(1).LastOrDefault(w => !w.StartsWith("-"));
            if (path == null)
            {
                SendError(channel, "scp: missing path");
                return 1;
            }
            if (flags.Contains("f"))
                return Send(path, flags.Contains("p"), channel);
            if (flags.Contains("t"))
                return Receive(path, flags.Contains("d"), channel);
            SendError(channel, "scp: give -f or -t");
            return 1;
        }

        /// <summary>
        /// With -p the file's times go first, as a "T" line.
        /// </summary>
        private int Send(string path, bool preserveTimes, Stream channel)
        {
            if (!ReadAck(channel))
                return 1;
            string file = mRoot.Map(path);
            if (!File.Exists(file))
            {
                SendError(channel, "scp: " + path + ": No such file or directory");
                return 1;
            }
            byte[] content = File.ReadAllBytes(file);
            if (preserveTimes)
            {
                long modified = new DateTimeOffset(File.GetLastWriteTimeUtc(file)).ToUnixTimeSeconds();
                long accessed = new DateTimeOffset(File.GetLastAccessTimeUtc(file)).ToUnixTimeSeconds();
                StubShell.Write(channel, "T" + modified + " 0 " + accessed + " 0\n");
                if (!ReadAck(channel))
                    return 1;
            }
            StubShell.Write(channel, "C0644 " + content.Length + " " + Path.GetFileName(file) + "\n");
            if (!ReadAck(channel))
                return 1;
            channel.Write(content, 0, content.Length);
            channel.WriteByte(0);
            channel.Flush();
            return ReadAck(channel) ? 0 : 1;
        }

        private int Receive(string path, bool toFolder, Stream channel)
        {
            string target = mRoot.Map(path);
            Ack(channel);
            string line;
            while ((line = ReadLine(channel)) != null)
            {
                if (line.StartsWith("T"))
                {
                    Ack(channel);
                    continue;
                }
                if (!line.StartsWith("C"))
                {
                    SendError(channel, "scp: unexpected " + line);
                    return 1;
                }
                // C<mode> <length> <name>
                string[] parts = line.Split(new[] { ' ' }, 3);
                long length = long.Parse(parts[1], CultureInfo.InvariantCulture);
                string file = toFolder || Directory.Exists(target) ? Path.Combine(target, Path.GetFileName(parts[2])) : target;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                Ack(channel);
                using (FileStream output = File.Create(file))
                {
                    byte[] buffer = new byte[32768];
                    long left = length;
                    while (left > 0)
                    {
                        int read = channel.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                        if (read <= 0)
                            return 1;
                        output.Write(buffer, 0, read);
                        left -= read;
                    }
                }
                if (!ReadAck(channel))
                    return 1;
                Ack(channel);
            }
            return 0;
        }

        private static void Ack(Stream channel)
        {
            channel.WriteByte(0);
            channel.Flush();
        }

        /// <summary>
        /// True for the 0 byte that confirms a step; false at the end of the stream or on an error
        /// byte (1 or 2 followed by a message line).
        /// </summary>
        private static bool ReadAck(Stream channel)
        {
            int b = channel.ReadByte();
            if (b != 0 && b > 0)
                ReadLine(channel);
            return b == 0;
        }

        private static void SendError(Stream channel, string message)
        {
            channel.WriteByte(1);
            StubShell.Write(channel, message + "\n");
        }

        private static string ReadLine(Stream channel)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = channel.ReadByte()) >= 0 && b != '\n')
                bytes.Add((byte)b);
            if (b < 0 && bytes.Count == 0)
                return null;
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
