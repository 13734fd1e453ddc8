using System;
using System.ComponentModel;

namespace be.cyladex.nbtfile.doip.viewModels
{
    /// <summary>
    /// Bindable wrapper of a model object for an edit dialog. It keeps a copy of the model as it
    /// was when the dialog opened, so that RestoreModelState can undo the edits on cancel.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The model must be ICloneable; its clone is the saved state.
        /// </summary>
        protected ViewModelBase(object model)
        {
            ModelState = ((ICloneable)model).Clone();
        }

        /// <summary>
        /// The copy of the model taken when this view model was made.
        /// </summary>
        protected object ModelState { get; private set; }

        /// <summary>
        /// Puts the saved state back into the model.
        /// </summary>
        public abstract void RestoreModelState();

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
