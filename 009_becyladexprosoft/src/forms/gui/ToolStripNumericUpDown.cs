using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// Toolbar item that hosts a NumericUpDown so it can be placed on a ToolStrip in the designer.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown()
            // Call the base constructor passing in a NumericUpDown instance.
            : base(new NumericUpDown())
        {
            // The host is made 3 pixels wider than the inner control, which is locked to 35 by 23
            // so toolbar layout cannot stretch it.
            Size = new Size(38, 23);
            var numdwn = Control as NumericUpDown;
            numdwn.Size = new Size(35, 23);
            numdwn.MaximumSize = new Size(35, 23);
            numdwn.MinimumSize = new Size(35, 23);
            numdwn.AutoSize = false;
            numdwn.TextAlign = HorizontalAlignment.Right;
        }

        public NumericUpDown NumericUpDownControl
        {
            get { return Control as NumericUpDown; }
        }

        /// <summary>
        ///     Gets or sets the value assigned to the <see cref="NumericUpDown" /> control.
        /// </summary>
        /// <returns>
        ///     The <see cref="NumericUpDown" /> value to return or assign.
        /// </returns>
        public decimal Value
        {
            get { return NumericUpDownControl.Value; }
            set { NumericUpDownControl.Value = value; }
        }

        /// <summary>
        ///     Gets or sets the maximum value for this instance of <see cref="NumericUpDown" />.
        /// </summary>
        /// <returns>
        ///     The decimal number representing the maximum acceptable value.
        /// </returns>
        public decimal Maximum
        {
            get { return NumericUpDownControl.Maximum; }
            set { NumericUpDownControl.Maximum = value; }
        }

        /// <summary>
        ///     Gets or sets the minimum value for this instance of <see cref="NumericUpDown" />.
        /// </summary>
        /// <returns>
        ///     The decimal number representing the minimum acceptable value.
        /// </returns>
        public decimal Minimum
        {
            get { return NumericUpDownControl.Minimum; }
            set { NumericUpDownControl.Minimum = value; }
        }

        /// <summary>
        /// The host subscribes and unsubscribes through these overrides, so ValueChanged is
        /// forwarded only while the control is hosted.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control c)
        {
            // Call the base so the base events are connected.
            base.OnSubscribeControlEvents(c);

            // Cast the control to a NumericUpDown control.
            var nud = (NumericUpDown)c;

            // Add the event.
            nud.ValueChanged += OnValueChanged;
        }

        protected override void OnUnsubscribeControlEvents(Control c)
        {
            // Call the base method so the basic events are unsubscribed.
            base.OnUnsubscribeControlEvents(c);

            // Cast the control to a NumericUpDown control.
            var nud = (NumericUpDown)c;

            // Remove the event.
            nud.ValueChanged -= OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // Raise the ValueChanged event.
            if (ValueChanged != null)
            {
                // The event is raised with this item as sender, not the inner NumericUpDown.
                ValueChanged(this, e);
            }
        }

        public event EventHandler ValueChanged;
    }
}
