using System;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// One part of a code chain: the bytes sent ("SND"), a pause ("WAIT") or a message the device
    /// sends back ("RCV"), with its 1-based place in the chain (mVolgNr).
    /// A wait part holds two bytes, WAIT_MARKER and the wait byte: the pause in steps of
    /// WAIT_STEP_MS (0x02 = 100 ms ... 0x14 = 1 s).
    /// An IR part holds the lengths of the marks and spaces of the code, one byte each in steps of
    /// IR_TIME_STEP_US; an IR cookie (TDS14065) part starts with its carrier byte.
    /// RS232 and IP parts keep the data encoding and the five parameters of their line in the IR
    /// database.
    /// </summary>
    public class SerialCodePart
    {
        internal const string DIRECTION_SEND = "SND";
        internal const string DIRECTION_WAIT = "WAIT";
        internal const string DIRECTION_RECEIVE = "RCV";

        internal const byte WAIT_MARKER = 0xB4;
        internal const int WAIT_STEP_MS = 50;
        /// <summary>
        /// Length of one step of an IR mark or space (chosen here; the code does not give it).
        /// </summary>
        internal const int IR_TIME_STEP_US = 100;

        public string mDirection;
        public int mVolgNr;

        private byte[] mCodeBytes;
        private SerialOutputType mOutputType;
        private string mDataEncoding = "";
        private string[] mParameters = new string[] { "", "", "", "", "" };

        internal SerialCodePart(SerialOutputType outputType, string direction, int volgNr, byte[] codeBytes)
        {
            mOutputType = outputType;
            mDirection = direction;
            mVolgNr = volgNr;
            mCodeBytes = codeBytes;
        }

        public bool IsWaitCode
        {
            get { return DIRECTION_WAIT.Equals(mDirection); }
        }

        /// <summary>
        /// The encoding field of an RS232/IP line, kept as read.
        /// </summary>
        internal string DataEncoding
        {
            get { return mDataEncoding; }
            set { mDataEncoding = value; }
        }

        /// <summary>
        /// The five parameter fields of an RS232/IP line, kept as read.
        /// </summary>
        internal string[] Parameters
        {
            get { return mParameters; }
        }

        /// <summary>
        /// The output the part is made for; an IR cookie (TDS14065) part starts with its carrier
        /// byte.
        /// </summary>
        internal SerialOutputType OutputType
        {
            get { return mOutputType; }
        }

        public byte[] GetCodeBytes()
        {
            return mCodeBytes;
        }

        internal void SetCodeBytes(byte[] codeBytes)
        {
            mCodeBytes = codeBytes;
        }

        public byte GetWaitByte()
        {
            return mCodeBytes[1];
        }

        public void SetWaitByte(byte waitByte)
        {
            mCodeBytes[1] = waitByte;
        }

        internal int GetLength()
        {
            return mCodeBytes == null ? 0 : mCodeBytes.Length;
        }

        /// <summary>
        /// Duration in ms: the pause of a wait part, the sum of the marks and spaces of a code (the
        /// carrier byte of an IR cookie part not counted).
        /// </summary>
        internal int GetTime()
        {
            if (IsWaitCode)
                return GetWaitByte() * WAIT_STEP_MS;
            if (mCodeBytes == null)
                return 0;
            int first = mOutputType == SerialOutputType.TDS14065 ? 1 : 0;
            int steps = 0;
            for (int i = first; i < mCodeBytes.Length; i++)
                steps += mCodeBytes[i];
            return steps * IR_TIME_STEP_US / 1000;
        }

        internal SerialCodePart Clone()
        {
            SerialCodePart part = new SerialCodePart(mOutputType, mDirection, mVolgNr, mCodeBytes == null ? null : (byte[])mCodeBytes.Clone());
            part.mDataEncoding = mDataEncoding;
            part.mParameters = (string[])mParameters.Clone();
            return part;
        }

        /// <summary>
        /// Same direction, place, bytes and RS232 fields; no bytes and an empty array are the
        /// same.
        /// </summary>
        public override bool Equals(object obj)
        {
            SerialCodePart other = obj as SerialCodePart;
            if (other == null)
                return false;
            if (mDirection != other.mDirection || mVolgNr != other.mVolgNr || mDataEncoding != other.mDataEncoding)
                return false;
            for (int i = 0; i < mParameters.Length; i++)
                if (mParameters[i] != other.mParameters[i])
                    return false;
            if (GetLength() != other.GetLength())
                return false;
            for (int i = 0; i < GetLength(); i++)
                if (mCodeBytes[i] != other.mCodeBytes[i])
                    return false;
            return true;
        }
    }
}
