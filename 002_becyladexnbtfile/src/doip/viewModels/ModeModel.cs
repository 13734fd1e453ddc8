/*
 * Wraps one mode of a TTFanCoilModel for binding. It reads and writes the mode's enabled flag
 * through the owner by mode number, and raises PropertyChanged only when the flag actually
 * changes. The display name is fixed at construction.
 */
using System.ComponentModel;

namespace be.cyladex.nbtfile.doip.viewModels
{
    public class ModeModel : INotifyPropertyChanged
    {
        private TTFanCoilModel mModel;
        private int mMode;
        private string mName;

        /// <summary>
        /// Compares against the current getter value, so an unchanged assignment neither writes nor
        /// notifies.
        /// </summary>
        public bool ModeEnabled
        {
            get { return mModel.GetModeEnabled(mMode); }
            set
            {
                if (this.ModeEnabled != value)
                {
                    mModel.SetModeEnabled(mMode, value);
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("ModeEnabled"));
                }
            }
        }

        public string Name
        {
            get { return mName; }
        }

        public ModeModel(TTFanCoilModel fanModel, int mode, string name)
        {
            mModel = fanModel;
            mMode = mode;
            mName = name;
        }

        #region System.ComponentModel.INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
