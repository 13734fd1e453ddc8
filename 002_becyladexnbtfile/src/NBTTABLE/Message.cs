using System;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Message of the older file model: its name, the two lines of text it shows and two further
    /// bytes of the old binary layout that the project model has no place for.
    /// </summary>
    [Serializable]
    public class Message : TTObject
    {
        public string mText1;
        public string mText2;
        public int mValue1;
        public int mValue2;

        public Message(string name, string text1, string text2, int value1, int value2)
            : base(name)
        {
            mText1 = text1;
            mText2 = text2;
            mValue1 = value1;
            mValue2 = value2;
        }

        /// <summary>
        /// The message with number nr of the project model, with the same two lines of text.
        /// </summary>
        public TTMessage ConvetToTTMessage(short nr)
        {
            TTMessage message = new TTMessage(Name, nr);
            message.SetText1(mText1);
            message.SetText2(mText2);
            return message;
        }
    }
}
