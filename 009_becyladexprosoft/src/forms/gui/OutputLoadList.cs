/*
 * Shows up to sixteen load rows, one per output slot, under a header, and keeps one active row and
 * its output in step. Rows come from the designer layout, are found through Controls by their
 * LoadNumber, and raise PropertyChanged to report activation. ActiveOutput and
 * ActiveOutputLoadItem set each other through their change handlers, and each setter's
 * reference-equality check ends the round trip. LoadCount decides how many rows are visible and
 * how tall the control is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.forms.gui
{
    public partial class OutputLoadList : UserControl, IDisposable, INotifyPropertyChanged
    {
        private bool _hightLightConrolOnFocus = true;
        private TTOutput _activeOutput;
        private OutputLoadItem _activeOutputLoadItem;

        private int _loadCount = 16;
        private readonly int _maximumLoadCount;

        public OutputLoadList()
        {
            InitializeComponent();

            // The maximum is the number of designer-created rows (16 here), so adding or removing
            // a row in the layout changes it.
            _maximumLoadCount = Controls.OfType<OutputLoadItem>().Count();

            foreach (var control in Controls.OfType<OutputLoadItem>())
                control.PropertyChanged += Control_PropertyChanged;
        }

        /// <summary>
        /// Unsubscribes before disposing the rows, so a row being torn down cannot raise Activated
        /// back into this control.
        /// </summary>
        void IDisposable.Dispose()
        {
            foreach (var control in Controls.OfType<OutputLoadItem>())
                control.PropertyChanged -= Control_PropertyChanged;

            foreach (var control in Controls.OfType<OutputLoadItem>())
                control.Dispose();
            
            base.Dispose();
        }

        #region properties and Accessors


        public int LoadCount
        {
            get { return _loadCount; }
            set
            {

                // Setting the current value again still re-applies row visibility and height.
                if (value == _loadCount)
                {
                    ResetLoadsRows();
                }
                else
                {
                    // Only the upper bound is checked; the value is stored only after this check
                    // passes.
                    if (value > MaximumLoadCount)
                        throw new IndexOutOfRangeException(string.Format("Maximum loads to configure is {0} ", MaximumLoadCount));

                    _loadCount = value;
                    ResetLoadsRows();
                    // With one row, that row (LoadNumber 0) becomes the active item at once.
                    if (_loadCount == 1)
                        ActiveOutputLoadItem = Controls.OfType<OutputLoadItem>().First(x => x.LoadNumber == 0);

                }
            }
        }

        public int MaximumLoadCount
        {
            get { return _maximumLoadCount; }
        }

        public TTOutput ActiveOutput
        {
            get { return _activeOutput; }
            set
            {
                // The reference check stops the recursion: OnActiveOutputLoadItemChanged assigns
                // ActiveOutput back, and the second assignment returns here.
                if (ReferenceEquals(_activeOutput, value)) return;
                _activeOutput = value;
                OnActiveOutputChanged();
                FirePropertyChanged("ActiveOutput");
            }
        }

        public OutputLoadItem ActiveOutputLoadItem
        {
            get { return _activeOutputLoadItem; }
            set
            {
                if (ReferenceEquals(value, _activeOutputLoadItem)) return;
                _activeOutputLoadItem = value;
                OnActiveOutputLoadItemChanged();
                FirePropertyChanged("ActiveOutputLoadItem");
            }
        }

        public bool HightLightConrolOnFocus
        {
            get { return _hightLightConrolOnFocus; }
            set { _hightLightConrolOnFocus = value; }
        }

        /// <summary>
        /// Declared with new, so it runs only when called through an OutputLoadList reference; a
        /// call through Control uses the base Focus.
        /// </summary>
        public new void Focus()
        {
            if (ActiveOutputLoadItem != null)
                ActiveOutputLoadItem.Focus();
            else
                base.Focus();

        }

        #endregion properties and Accessors

        /// <summary>
        /// Returns null when no row has that LoadNumber.
        /// </summary>
        public OutputLoadItem this[int key]
        {
            get { return Controls.OfType<OutputLoadItem>().FirstOrDefault(x => x.LoadNumber == key); }
        }

        public OutputLoadItem this[TTOutput key]
        {
            get { return Controls.OfType<OutputLoadItem>().FirstOrDefault(x => ReferenceEquals(x.Output, key)); }
        }

        public void SetOutputs(IList<TTOutput> sortedOutputs)
        {
            // Rows are sorted by LoadNumber, so sortedOutputs[0] goes to LoadNumber 0, and so on;
            // the list must hold exactly one entry per row, visible or not.
            var controls = Controls.OfType<OutputLoadItem>().OrderBy(x => x.LoadNumber).ToArray();

            if (controls.Count() != sortedOutputs.Count)
                throw new ArgumentException(string.Format("sortedOutputs does not containt {0} elements", MaximumLoadCount));

            for (int i = 0; i < controls.Count(); i++)
                controls[i].Output = sortedOutputs[i];

        }


        /// <summary>
        /// Keys with no matching LoadNumber are skipped, and rows whose key is absent keep their
        /// current Output.
        /// </summary>
        public void SetOutputs(Dictionary<int, TTOutput> outputs)
        {
            foreach (var output in outputs)
            {
                var control = Controls.OfType<OutputLoadItem>().FirstOrDefault(x => x.LoadNumber == output.Key); ;
                if (control == null)
                    continue;

                control.Output = output.Value;
            }
        }

        public void SetTTInterface(be.cyladex.nbtbase.constants.Interfaces ttInterface)
        {
            foreach (var control in Controls.OfType<OutputLoadItem>())
                control.TTInterface = ttInterface;
        }

        private void ResetLoadsRows()
        {
            var i = 1;
            // LoadNumbers run 0 to 15, so with LoadCount 3 the rows numbered 0, 1 and 2 are shown
            // and the rest hidden.
            foreach (var loadControl in Controls.OfType<OutputLoadItem>().OrderBy(x => x.LoadNumber))
            {
                loadControl.Visible = (i <= LoadCount);
                i++;
            }

            // Height is the 20-pixel header plus 25 pixels per visible row, e.g. LoadCount 4 gives
            // 20 + 100 = 120.
            Size = new System.Drawing.Size(Size.Width, 20 + (25* LoadCount));

        }

        public IEnumerable<OutputLoadItem> GetOuptItems()
        {
            // Lists the same rows ResetLoadsRows makes visible, in display order.
            var result = Controls.OfType<OutputLoadItem>().Where(temp => temp.LoadNumber < LoadCount).OrderBy(temp => temp.LoadNumber).ToList();
            return result;
        }



        void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any row reporting Activated becomes the active item; other property names are
            // ignored.
            if (e.PropertyName == "Activated")
                ActiveOutputLoadItem = sender as OutputLoadItem;
        }


        private void OnActiveOutputChanged()
        {
            // Returns early when the active row already holds this output, which is how the round
            // trip from OnActiveOutputLoadItemChanged ends.
            if (ActiveOutputLoadItem != null && ReferenceEquals(ActiveOutputLoadItem.Output, ActiveOutput))
                return;

            // With a single row the selection does not move; the new output is written into row 0
            // instead.
            if (LoadCount == 1)
            {
                var control = Controls.OfType<OutputLoadItem>().Where(x => x.LoadNumber == 0).First();
                control.Output = ActiveOutput;
            }
            else
                ActiveOutputLoadItem = Controls.OfType<OutputLoadItem>()
                                               .FirstOrDefault(x => ReferenceEquals(x.Output, ActiveOutput));


        }

        private void OnActiveOutputLoadItemChanged()
        {
            
            foreach (var control in Controls.OfType<OutputLoadItem>())
            {
                if (ReferenceEquals(control, ActiveOutputLoadItem))
                {
                    // With highlighting turned off, highlight state is left alone, but
                    // ActiveOutput is still synced to the chosen row.
                    if (HightLightConrolOnFocus) control.HighLightControl();
                    ActiveOutput = control.Output;
                }
                else
                {
                    if (HightLightConrolOnFocus) control.ResetHightLightControl();
                }
            }

        }


        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
