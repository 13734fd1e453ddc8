using System.ComponentModel;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A property change announced before it takes effect, with the value it has and the value it
    /// gets.
    /// </summary>
    public class PreviewPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public PreviewPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
