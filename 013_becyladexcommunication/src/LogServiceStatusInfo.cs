/*
 * Holds the progress percentage and current file name of a log retrieval. PropertyChanged is
 * raised only when a value actually changes, so data-bound views refresh just when needed.
 */
using System.ComponentModel;

namespace be.cyladex.communication
{
    public class LogServiceStatusInfo : INotifyPropertyChanged
    {
        double _procent;
        string _fileName;
        public double Procent { get { return _procent; } set { if (_procent == value) return; _procent = value; FirePropertyChanged("Procent"); } }
        public string FileName { get { return _fileName; } set { if (_fileName == value) return; _fileName = value; FirePropertyChanged("FileName"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
