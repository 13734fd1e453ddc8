using System;
using System.ComponentModel;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Program-wide property change events (e.g. "WorkspaceContext" when another project becomes
    /// the current one), so that forms and table managers hear of a change without knowing who
    /// makes it.
    /// </summary>
    public static class DoipEventBroadCast
    {
        public static event PropertyChangedEventHandler PropertyChanged;
        public static event EventHandler<PreviewPropertyChangedEventArgs> PreviewPropertyChanged;

        /// <summary>
        /// Tells the listeners that the property of sender has changed.
        /// </summary>
        public static void OnPropertyChanged(object sender, string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tells the listeners that the property of sender is about to change from oldValue to
        /// newValue.
        /// </summary>
        public static void OnPreviewPropertyChanged(object sender, string propertyName, object oldValue, object newValue)
        {
            EventHandler<PreviewPropertyChangedEventArgs> handler = PreviewPropertyChanged;
            if (handler != null)
                handler(sender, new PreviewPropertyChangedEventArgs(propertyName, oldValue, newValue));
        }
    }
}
