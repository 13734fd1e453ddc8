using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;
using be.cyladex.irtable.communication;
using be.cyladex.irtable.Exceptions;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// One named code of a device type ("VOLUME UP", "SELECT SRC3", "PLAY" ...) for one zone
    /// ("AMP"), source ("SRC") or other device ("OTH") number: a chain of parts numbered from 1,
    /// sent in that order, and the name the user gives it.
    /// </summary>
    public class SerialCode
    {
        private const byte CARRIAGE_RETURN = 0x0D;
        private const byte LINE_FEED = 0x0A;

        public string mName;
        public string mDevType;
        public int mZoneSourceNr;

        private string mDispName = "";
        private List<SerialCodePart> mParts = new List<SerialCodePart>();

        public SerialCode(string name, string devType, int zoneSourceNr)
        {
            mName = name;
            mDevType = devType;
            mZoneSourceNr = zoneSourceNr;
        }

        public string DispName
        {
            get { return mDispName; }
        }

        public void SetDisplayName(string displayName)
        {
            mDispName = displayName;
        }

        public int GetCodePartCount()
        {
            return mParts.Count;
        }

        /// <summary>
        /// The part with this number (1 is the first).
        /// </summary>
        /// <exception cref="NoSuchCodePartException">The code has no such part.</exception>
        public SerialCodePart GetCodeForNr(int nr)
        {
            foreach (SerialCodePart part in mParts)
            {
                if (part.mVolgNr == nr)
                    return part;
            }
            throw new NoSuchCodePartException("Code '" + mName + "' has no part " + nr + ".");
        }

        /// <summary>
        /// True when part nr exists and holds bytes (a recorded or typed code, or a wait).
        /// </summary>
        public bool HasCodeForNr(int nr)
        {
            foreach (SerialCodePart part in mParts)
            {
                if (part.mVolgNr == nr)
                    return part.GetLength() > 0;
            }
            return false;
        }

        public void ClearCodePart(int nr)
        {
            GetCodeForNr(nr).SetCodeBytes(null);
        }

        /// <summary>
        /// Removes part nr; the parts after it move up one place.
        /// </summary>
        public void DeleteCodePart(int nr)
        {
            mParts.Remove(GetCodeForNr(nr));
            foreach (SerialCodePart part in mParts)
            {
                if (part.mVolgNr > nr)
                    part.mVolgNr--;
            }
        }

        /// <summary>
        /// Puts a new part at place nr. With insert, the part at nr and those after it move down
        /// one place; without, a part already at nr is replaced.
        /// </summary>
        public void AddSerialCodePart(SerialOutputType outputType, string direction, int nr, byte[] data, bool insert)
        {
            AddPart(new SerialCodePart(outputType, direction, nr, data), insert);
        }

        internal void AddPart(SerialCodePart newPart, bool insert)
        {
            if (insert)
            {
                foreach (SerialCodePart part in mParts)
                {
                    if (part.mVolgNr >= newPart.mVolgNr)
                        part.mVolgNr++;
                }
            }
            else
            {
                mParts.RemoveAll(part => part.mVolgNr == newPart.mVolgNr);
            }
            int index = 0;
            while (index < mParts.Count && mParts[index].mVolgNr < newPart.mVolgNr)
                index++;
            mParts.Insert(index, newPart);
        }

        public void SetCodeBytesForSerialCodePart(int nr, byte[] codeBytes)
        {
            GetCodeForNr(nr).SetCodeBytes(codeBytes);
        }

        /// <summary>
        /// Stores a copy of pasted bytes, so the part does not share the caller's array.
        /// </summary>
        public void SetCodeBytesForSerialCodePartFromCopy(int nr, byte[] codeBytes)
        {
            GetCodeForNr(nr).SetCodeBytes(codeBytes == null ? null : (byte[])codeBytes.Clone());
        }

        public byte[] GetBytesForSerialCodePart(int nr)
        {
            return GetCodeForNr(nr).GetCodeBytes();
        }

        public int GetLengthForSerialCodePart(int nr)
        {
            return GetCodeForNr(nr).GetLength();
        }

        /// <summary>
        /// Cuts part nr to its first length bytes; a longer length leaves it as it is.
        /// </summary>
        public void SetLengthForSerialCodePart(int nr, int length)
        {
            SerialCodePart part = GetCodeForNr(nr);
            byte[] codeBytes = part.GetCodeBytes();
            if (codeBytes == null || length >= codeBytes.Length)
                return;
            byte[] cut = new byte[length];
            Array.Copy(codeBytes, cut, length);
            part.SetCodeBytes(cut);
        }

        /// <summary>
        /// Duration of part nr in ms (see SerialCodePart).
        /// </summary>
        public int GetTimeForSerialCodePart(int nr)
        {
            return GetCodeForNr(nr).GetTime();
        }

        public string GetDirectionForSerialCodePart(int nr)
        {
            return GetCodeForNr(nr).mDirection;
        }

        /// <summary>
        /// The parts in chain order; the list itself, so removing from it removes the part.
        /// </summary>
        public List<SerialCodePart> GetSerialCodePartList()
        {
            return mParts;
        }

        /// <summary>
        /// Reads an IR code written as hex digit pairs ("0A1B2C" or "0A 1B 2C").
        /// </summary>
        /// <exception cref="InvalidClipBoardDataException">The text is not pairs of hex digits.</exception>
        public List<byte> GetIRCodeFromHexString(string text)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (!char.IsWhiteSpace(c))
                    digits.Append(c);
            }
            string hex = digits.ToString();
            if (hex.Length == 0 || hex.Length % 2 != 0)
                throw new InvalidClipBoardDataException("The pasted text is not an IR code: it must be pairs of hex digits.");
            List<byte> codeBytes = new List<byte>();
            for (int i = 0; i < hex.Length; i += 2)
            {
                byte value;
                string pair = hex.Substring(i, 2);
                if (!byte.TryParse(pair, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                    throw new InvalidClipBoardDataException("The pasted text is not an IR code: '" + pair + "' is not a hex byte.");
                codeBytes.Add(value);
            }
            return codeBytes;
        }

        /// <summary>
        /// Clears carriageReturn when a send part with bytes does not end with CR (before a final
        /// LF), and lineFeed when it does not end with LF. Parts without bytes do not count.
        /// </summary>
        public void GetCarriageReturnAndLineFeed(ref bool carriageReturn, ref bool lineFeed)
        {
            foreach (SerialCodePart part in mParts)
            {
                if (part.mDirection != SerialCodePart.DIRECTION_SEND || part.GetLength() == 0)
                    continue;
                byte[] codeBytes = part.GetCodeBytes();
                int end = codeBytes.Length;
                if (codeBytes[end - 1] == LINE_FEED)
                    end--;
                else
                    lineFeed = false;
                if (end == 0 || codeBytes[end - 1] != CARRIAGE_RETURN)
                    carriageReturn = false;
            }
        }

        /// <summary>
        /// Makes every send part with bytes end with CR when carriageReturn and then LF when
        /// lineFeed, and with neither of them when they are off.
        /// </summary>
        public void CheckCarriageReturnAndLineFeed(bool carriageReturn, bool lineFeed)
        {
            foreach (SerialCodePart part in mParts)
            {
                if (part.mDirection != SerialCodePart.DIRECTION_SEND || part.GetLength() == 0)
                    continue;
                byte[] codeBytes = part.GetCodeBytes();
                int end = codeBytes.Length;
                if (end > 0 && codeBytes[end - 1] == LINE_FEED)
                    end--;
                if (end > 0 && codeBytes[end - 1] == CARRIAGE_RETURN)
                    end--;
                List<byte> terminated = new List<byte>();
                for (int i = 0; i < end; i++)
                    terminated.Add(codeBytes[i]);
                if (carriageReturn)
                    terminated.Add(CARRIAGE_RETURN);
                if (lineFeed)
                    terminated.Add(LINE_FEED);
                part.SetCodeBytes(terminated.ToArray());
            }
        }

        /// <summary>
        /// Sends the send parts in order on the open port, pausing for the wait parts, and then
        /// reads what the device answers until the port's read time-out. Returns "ok" when nothing
        /// came back, else the answer as text; a port error returns its message.
        /// </summary>
        public string TestCodeOnRS232(SerialPort port)
        {
            try
            {
                foreach (SerialCodePart part in mParts)
                {
                    if (part.IsWaitCode)
                        Thread.Sleep(part.GetTime());
                    else if (part.mDirection == SerialCodePart.DIRECTION_SEND && part.GetLength() > 0)
                        port.Write(part.GetCodeBytes(), 0, part.GetLength());
                }
                List<byte> answer = new List<byte>();
                try
                {
                    int value;
                    while ((value = port.ReadByte()) >= 0)
                        answer.Add((byte)value);
                }
                catch (TimeoutException)
                {
                }
                if (answer.Count == 0)
                    return "ok";
                return Encoding.ASCII.GetString(answer.ToArray());
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends the send parts in order through the flasher with this number, pausing for the
        /// wait parts.
        /// </summary>
        /// <exception cref="CodeTooLongException">A part is longer than the flasher takes.</exception>
        public void TestCodeOnFlasher(byte flasher, ClsCom com, CarrierType carrier)
        {
            foreach (SerialCodePart part in mParts)
            {
                if (part.IsWaitCode)
                {
                    Thread.Sleep(part.GetTime());
                }
                else if (part.mDirection == SerialCodePart.DIRECTION_SEND && part.GetLength() > 0)
                {
                    if (part.GetLength() > ClsCom.MAX_CODE_LENGTH)
                        throw new CodeTooLongException("Code '" + mName + "' part " + part.mVolgNr + " has " + part.GetLength()
                            + " bytes; the flasher takes at most " + ClsCom.MAX_CODE_LENGTH + ".");
                    com.SendCode(flasher, carrier, part.GetCodeBytes());
                }
            }
        }

        /// <summary>
        /// A copy for the IR cookie (TDS14065): each code part gets the carrier byte in front;
        /// wait parts stay as they are.
        /// </summary>
        public SerialCode ConvertToIrCookie(byte frequency)
        {
            SerialCode cookie = new SerialCode(mName, mDevType, mZoneSourceNr);
            cookie.mDispName = mDispName;
            foreach (SerialCodePart part in mParts)
            {
                if (part.IsWaitCode)
                {
                    cookie.mParts.Add(part.Clone());
                    continue;
                }
                byte[] codeBytes = part.GetCodeBytes();
                byte[] cookieBytes = null;
                if (codeBytes != null)
                {
                    cookieBytes = new byte[codeBytes.Length + 1];
                    cookieBytes[0] = frequency;
                    Array.Copy(codeBytes, 0, cookieBytes, 1, codeBytes.Length);
                }
                cookie.mParts.Add(new SerialCodePart(SerialOutputType.TDS14065, part.mDirection, part.mVolgNr, cookieBytes));
            }
            return cookie;
        }

        internal SerialCode Clone()
        {
            SerialCode copy = new SerialCode(mName, mDevType, mZoneSourceNr);
            copy.mDispName = mDispName;
            foreach (SerialCodePart part in mParts)
                copy.mParts.Add(part.Clone());
            return copy;
        }

        public override bool Equals(object obj)
        {
            SerialCode other = obj as SerialCode;
            if (other == null)
                return false;
            if (mName != other.mName || mDevType != other.mDevType || mZoneSourceNr != other.mZoneSourceNr
                || mDispName != other.mDispName || mParts.Count != other.mParts.Count)
                return false;
            for (int i = 0; i < mParts.Count; i++)
            {
                if (!mParts[i].Equals(other.mParts[i]))
                    return false;
            }
            return true;
        }
    }
}
