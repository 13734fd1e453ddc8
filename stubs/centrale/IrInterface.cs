// Part of the stand-in central unit (see Program.cs): the IR interfaces (TDS 14065) on its buses,
// which record the keys of a remote control and send codes as a test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Centrale
{
    /// <summary>
    /// Answers the interface messages (TDS type 18: cen, bus, address, command, data) sent to an
    /// IR interface of the interface list. Record (command 1): the interface answers that it is
    /// ready (result 10), and a second later with a progress packet (command 0xFF, packet 1 of 1)
    /// and the code of the key pressed on its remote control (result 0, the code after it). The stand-in remote control presses key 1, 2, 3 ...
    /// in turn, each an NEC frame at 38 kHz: the carrier byte, then marks and spaces in steps of
    /// 100 µs. Test (command 2): the interface sends the code and answers success, or "no code"
    /// (result 8) when the message holds none. A reply is
    /// cen, bus, address, command, result[, code].
    /// </summary>
    public class IrInterface
    {
        private const int TDS_IR_INTERFACE = 14065;
        private const byte RECORD_IR = 1;
        private const byte TEST_IR = 2;
        private const byte SUCCESS = 0;
        private const byte NO_CODE_TRANSMITTED = 8;
        private const byte NO_COMMAND_EXECUTED = 10;
        private const byte CARRIER_38_KHZ = 38;
        private const byte PROGRESS = 0xFF;

        private readonly InterfaceList mInterfaces;
        private int mKey;

        public IrInterface(InterfaceList interfaces)
        {
            mInterfaces = interfaces;
        }

        /// <summary>
        /// Handles the message p (without its type byte) and sends the replies, each a payload
        /// without its type byte, through reply; messages to an address without an IR interface
        /// go unanswered.
        /// </summary>
        public void Handle(byte[] p, Action<byte[]> reply)
        {
            if (p.Length < 4 || mInterfaces.TdsNumber(p[1], p[2]) != TDS_IR_INTERFACE)
            {
                Console.WriteLine("tds: interface message to " + (p.Length > 2 ? p[1] + "." + p[2] : "?") + " unanswered");
                return;
            }
            byte[] head = { p[0], p[1], p[2], p[3] };
            switch (p[3])
            {
                case RECORD_IR:
                    int key = Interlocked.Increment(ref mKey);
                    Console.WriteLine("tds: IR interface " + p[1] + "." + p[2] + " records key " + key);
                    reply(head.Concat(new[] { NO_COMMAND_EXECUTED }).ToArray());
                    new Thread(() =>
                    {
                        Thread.Sleep(1000);
                        try
                        {
                            reply(new byte[] { p[0], p[1], p[2], PROGRESS, 1, 1 });
                            reply(head.Concat(new[] { SUCCESS }).Concat(NecCode(key)).ToArray());
                        }
                        catch (Exception) { }
                    }) { IsBackground = true }.Start();
                    break;
                case TEST_IR:
                    Console.WriteLine("tds: IR interface " + p[1] + "." + p[2] + " sends " + (p.Length - 4) + " code bytes");
                    reply(head.Concat(new[] { p.Length > 4 ? SUCCESS : NO_CODE_TRANSMITTED }).ToArray());
                    break;
                default:
                    Console.WriteLine("tds: IR interface command " + p[3] + " unknown");
                    break;
            }
        }

        /// <summary>
        /// The NEC frame of a key (address 0): a 9 ms mark, a 4.5 ms space, the address, its
        /// inverse, the command and its inverse (least significant bit first; a bit is a 0.6 ms
        /// mark and a 0.6 ms (0) or 1.7 ms (1) space), and a final mark.
        /// </summary>
        private static byte[] NecCode(int key)
        {
            var code = new List<byte> { CARRIER_38_KHZ, 90, 45 };
            byte command = (byte)key;
            foreach (byte value in new byte[] { 0, 0xFF, command, (byte)~command })
            {
                for (int bit = 0; bit < 8; bit++)
                {
                    code.Add(6);
                    code.Add((byte)(((value >> bit) & 1) != 0 ? 17 : 6));
                }
            }
            code.Add(6);
            return code.ToArray();
        }
    }
}
