using System;
using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
    /// <summary>
    /// A DomainUpDown for a list of values in rising order: the up arrow goes to the next item and
    /// the down arrow to the previous one. SelectedIndex can be bound: SelectedIndexChanged is
    /// raised when another item is selected and when typed text is done (Enter or leaving the
    /// box). While the shown text was typed, SelectedIndex is -1 and the owner reads Text.
    /// </summary>
    public class GoodDomainUpDownCounter : DomainUpDown
    {
        public event EventHandler SelectedIndexChanged;

        public GoodDomainUpDownCounter()
        {
            SelectedItemChanged += GoodDomainUpDownCounter_SelectedItemChanged;
        }

        public new int SelectedIndex
        {
            get { return UserEdit ? -1 : base.SelectedIndex; }
            set
            {
                UserEdit = false;
                if (base.SelectedIndex != value)
                    base.SelectedIndex = value;
                else
                    // Selecting the item that is already selected puts its text back in place of
                    // typed text.
                    UpdateEditText();
                // When the shown text already was the item's text, no TextChanged cleared this
                // flag, and the next typed character would not count as typed.
                ChangingText = false;
            }
        }

        public override void UpButton()
        {
            if (UserEdit)
                ValidateEditText();
            Step(1);
        }

        public override void DownButton()
        {
            if (UserEdit)
                ValidateEditText();
            Step(-1);
        }

        /// <summary>
        /// Typed text is done: the binding gets SelectedIndex -1 and takes the value from Text.
        /// </summary>
        protected override void ValidateEditText()
        {
            base.ValidateEditText();
            if (UserEdit)
                OnSelectedIndexChanged();
        }

        private void Step(int direction)
        {
            int count = Items.Count;
            if (count == 0)
                return;
            int index = base.SelectedIndex + direction;
            if (index >= count)
            {
                if (!Wrap)
                    return;
                index = 0;
            }
            else if (index < 0)
            {
                if (!Wrap)
                    return;
                index = count - 1;
            }
            SelectedIndex = index;
        }

        private void GoodDomainUpDownCounter_SelectedItemChanged(object sender, EventArgs e)
        {
            // Every typed character changes the text too; those changes wait for ValidateEditText.
            if (!UserEdit)
                OnSelectedIndexChanged();
        }

        private void OnSelectedIndexChanged()
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }
    }
}
