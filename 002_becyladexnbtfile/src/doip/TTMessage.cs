using System;
using System.Collections.Generic;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Message (function 54) of a MessageType. A user defined alarm has two texts, a number of
    /// beeps and the interfaces and GUIs with a display where it is shown (by their table keys); a
    /// data link output has a text, a second text that may span lines, and the e-mail addresses it
    /// is sent to.
    /// </summary>
    public class TTMessage : TTDevice
    {
        private const byte MESSAGE_FUNCTION = 54;

        public byte mMessageType;

        /// <summary>
        /// The displays by the key of their interface or GUI.
        /// </summary>
        public SortedList<int, LcdInfo> mInterfaces = new SortedList<int, LcdInfo>();

        public List<string> mEMailAdressen = new List<string>();

        private string mText1 = "";
        private string mText2 = "";
        private int mBeeps;

        public TTMessage(string name, short nr)
            : base(name, new TTAdres(0, MESSAGE_FUNCTION, nr))
        {
        }

        public string GetText1()
        {
            return mText1;
        }

        public void SetText1(string text)
        {
            mText1 = text ?? "";
        }

        public string GetText2()
        {
            return mText2;
        }

        public void SetText2(string text)
        {
            mText2 = text ?? "";
        }

        public int GetBeeps()
        {
            return mBeeps;
        }

        public void SetBeeps(int beeps)
        {
            mBeeps = beeps;
        }

        /// <summary>
        /// Brings the display list in step with the table: the entries of interfaces and GUIs that
        /// are gone or cannot show messages are dropped, and every interface and GUI that can
        /// gets an entry, shown or not as visibleOnNew says.
        /// </summary>
        public void CheckLcdInfo(IDictionary<int, InputInterface> interfaces, IDictionary<int, DoipGuiTable> guis, bool visibleOnNew)
        {
            List<int> displays = new List<int>();
            foreach (KeyValuePair<int, InputInterface> inputInterface in interfaces)
                if (inputInterface.Value.IsMessageTP())
                    displays.Add(inputInterface.Key);
            foreach (KeyValuePair<int, DoipGuiTable> gui in guis)
                if (gui.Value.SupportsMessages() && !displays.Contains(gui.Key))
                    displays.Add(gui.Key);

            for (int i = mInterfaces.Count - 1; i >= 0; i--)
                if (!displays.Contains(mInterfaces.Keys[i]))
                    mInterfaces.RemoveAt(i);
            foreach (int key in displays)
                if (!mInterfaces.ContainsKey(key))
                    mInterfaces.Add(key, new LcdInfo(key, visibleOnNew));
        }

        public override object Clone()
        {
            TTMessage clone = new TTMessage(String.Copy(Name), Load);
            clone.mMessageType = mMessageType;
            clone.mText1 = mText1;
            clone.mText2 = mText2;
            clone.mBeeps = mBeeps;
            foreach (KeyValuePair<int, LcdInfo> display in mInterfaces)
                clone.mInterfaces.Add(display.Key, new LcdInfo(display.Value.mKey, display.Value.mVisible));
            clone.mEMailAdressen.AddRange(mEMailAdressen);
            return clone;
        }
    }
}
