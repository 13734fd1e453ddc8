using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests.SmartLogic
{
    /// <summary>
    /// Tests that change the process's working directory (the runtime reads and writes its files
    /// there) or time a thread-pool timer; they run alone, after the others.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class RunAloneCollection
    {
        public const string Name = "Run alone";
    }

    /// <summary>A fresh folder under the temp path, deleted on Dispose.</summary>
    public sealed class TempFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "smartlogic-" + Guid.NewGuid().ToString("N"));

        public TempFolder() { Directory.CreateDirectory(Path); }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    /// <summary>Runs a blocking call on a thread of its own; Result waits for it, up to a timeout.</summary>
    sealed class Background<T>
    {
        private readonly ManualResetEventSlim mDone = new ManualResetEventSlim();
        private T mResult;

        public Background(Func<T> call)
        {
            new Thread(() => { mResult = call(); mDone.Set(); }) { IsBackground = true }.Start();
        }

        public bool Done(int milliseconds) => mDone.Wait(milliseconds);

        public T Result(int milliseconds = 3000)
        {
            Assert.True(mDone.Wait(milliseconds), "the call is still blocked");
            return mResult;
        }
    }

    static class GuiFiles
    {
        /// <summary>
        /// Writes output.gui the way the configuration program does: the UTF-16 XML (with its byte
        /// order mark) with every byte XOR 0xFF, then three trailer bytes.
        /// </summary>
        public static void WriteOutputGui(string path, string xml)
        {
            byte[] body = Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(xml)).ToArray();
            File.WriteAllBytes(path, body.Concat(new byte[] { 10, 20, 30 }).Select(b => (byte)(b ^ 0xFF)).ToArray());
        }

        /// <summary>The look and pop-up attributes every ITEM and URL of output.gui carries.</summary>
        public static string Button(string name, string pic = "GUI Data/button.png") =>
            $@"icon=""3"" pic=""{pic}"" showpic=""True"" scalepic=""False"" imgwidth=""0"" imgheight=""0"" xpos=""10"" ypos=""20"" " +
            $@"width=""64"" height=""64"" name=""{name}"" text=""0"" angle=""0"" scale=""1"" defopen=""False"" alldefopen=""False"" " +
            @"dispx=""0"" dispy=""0"" dispwidth=""0"" dispheight=""0"" readonly=""False"" pwdprotect=""False""";
    }

    /// <summary>
    /// Plays the central unit on 127.0.0.1: accepts one TCP connection, reads the PC's frames,
    /// ACKs them when told to and sends plain (not XORed) frames.
    /// </summary>
    sealed class CentralUnitStandIn : IDisposable
    {
        private readonly TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);
        private readonly System.Threading.Tasks.Task<TcpClient> mAccept;
        private TcpClient mClient;
        private NetworkStream mStream;

        public CentralUnitStandIn()
        {
            mListener.Start();
            mAccept = mListener.AcceptTcpClientAsync();
        }

        public int Port => ((IPEndPoint)mListener.LocalEndpoint).Port;

        /// <summary>Bytes the PC has sent that nobody has read yet.</summary>
        public int Available => mClient.Available;

        public void Accept()
        {
            Assert.True(mAccept.Wait(3000), "the PC did not connect");
            mClient = mAccept.Result;
            mStream = mClient.GetStream();
            mStream.ReadTimeout = 3000;
        }

        /// <summary>STX 0x02, LEN, then LEN-1 bytes: payload and checksum.</summary>
        public byte[] ReadFrame()
        {
            int b;
            while ((b = mStream.ReadByte()) != 0x02)
                Assert.True(b >= 0, "connection closed");
            int len = mStream.ReadByte();
            byte[] frame = new byte[len + 1];
            frame[0] = 0x02;
            frame[1] = (byte)len;
            for (int read = 2; read < frame.Length; )
                read += mStream.Read(frame, read, frame.Length - read);
            return frame;
        }

        public void Ack() => Send(0x0D);

        public void Send(params byte[] bytes) => mStream.Write(bytes, 0, bytes.Length);

        /// <summary>True when the PC has closed the connection.</summary>
        public bool ClosedByPeer() => mStream.Read(new byte[1], 0, 1) == 0;

        /// <summary>A plain frame: STX, LEN = payload + 2, payload, checksum = sum of all before it.</summary>
        public static byte[] Frame(params byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 3];
            frame[0] = 0x02;
            frame[1] = (byte)(payload.Length + 2);
            payload.CopyTo(frame, 2);
            frame[frame.Length - 1] = (byte)frame.Take(frame.Length - 1).Sum(x => x);
            return frame;
        }

        public void Dispose()
        {
            mClient?.Close();
            mListener.Stop();
        }
    }
}
