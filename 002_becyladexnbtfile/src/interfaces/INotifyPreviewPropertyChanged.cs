using System;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// Reports a property change before it takes effect, with the old and the new value.
    /// </summary>
    public interface INotifyPreviewPropertyChanged
    {
        event EventHandler<PreviewPropertyChangedEventArgs> PreviewPropertyChanged;
    }
}
