using System;

namespace be.cyladex.prosoft.Classes
{
    /// <summary>
    /// Event args that carry a value (Tag) and a word telling what the value is (TagMetaData),
    /// e.g. a date with "suffix" for a Save As that puts the date in the file name.
    /// </summary>
    public class TaggedEventArgs<T, U> : EventArgs
    {
        public T Tag { get; private set; }
        public U TagMetaData { get; private set; }

        public TaggedEventArgs(T tag, U tagMetaData)
        {
            Tag = tag;
            TagMetaData = tagMetaData;
        }
    }
}
