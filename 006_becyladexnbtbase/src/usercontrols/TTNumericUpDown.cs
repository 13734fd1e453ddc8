/*
 * A NumericUpDown that shows a unit suffix after the number and, for typed text, snaps the number
 * to the nearest multiple of Increment before the base class handles it. The mValueSetByText flag
 * tells typed edits apart from spin-button clicks and changes made through Value, and those two
 * skip snapping once.
 */
using System;
using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
    public class TTNumericUpDown : NumericUpDown
    {
        private string mUnit;

        private TextBox mTextBox;

        public string Unit
        {
            get { return mUnit; }
            set
            {
                // A null unit removes the suffix. Other values are trimmed, and one space is added
                // back when the suffix is appended.
                if (value == null) mUnit = null;
                else mUnit = value.Trim();
            }
        }

        public new decimal Value
        {
            get { return base.Value; }
            set
            {
                // Only a real change clears the flag, so the next UpdateEditText leaves the text
                // unsnapped.
                if (base.Value != value)
                {
                    mValueSetByText = false;
                    base.Value = value;
                }
            }
        }

        private bool mValueSetByText = true;

        public TTNumericUpDown() : base()
        {
            // Finds the inner edit box among the child controls. The first TextBox found is used.
            foreach (Control c in this.Controls)
                if (c is TextBox)
                {
                    mTextBox = (TextBox)c;
                    break;
                }
        }

        public TTNumericUpDown(string unit) : this()
        {
            Unit = unit;
        }

        public override void UpButton()
        {
            mValueSetByText = false;
            base.UpButton();
        }

        public override void DownButton()
        {
            mValueSetByText = false;
            base.DownButton();
        }

        /// <summary>
        /// When the flag is set, the typed text is snapped before base.UpdateEditText runs.
        /// Otherwise the flag is reset so that later edits are snapped again. The suffix is
        /// appended after the base class writes its formatted number.
        /// </summary>
        protected override void UpdateEditText()
        {
            if (mValueSetByText)
            {
                // Make sure we have a valid reference before continuing
                if (mTextBox == null || Unit == null)
                {
                    base.UpdateEditText();
                    return;
                }
                mTextBox.Text = GetNearestValidValueString(mTextBox.Text);
            }
            else
                mValueSetByText = true;

            base.UpdateEditText();

            if (mUnit != null) mTextBox.Text = mTextBox.Text + " " + mUnit;
        }

        /// <summary>
        /// The unit is cut off only when it appears after position 0. Example with Increment 5: "12
        /// cm" becomes "12 ", which parses as 12 with remainder 2 ≤ 2.5, giving 10. "13" has
        /// remainder 3, giving 15. An exact half rounds down. Text that fails to parse is returned
        /// after the unit is stripped.
        /// </summary>
        private string GetNearestValidValueString(string text)
        {
            if (text.IndexOf(this.Unit) > 0) text = text.Substring(0, text.IndexOf(this.Unit));

            if (NeedToCheckIncrement())
            {
                try
                {
                    decimal d = decimal.Parse(text);
                    decimal remainder = d % this.Increment;

                    if (remainder == 0)
                        return text;
                    if (remainder <= this.Increment / 2)
                        d -= remainder;
                    else
                        d += this.Increment - remainder;

                    return "" + d;
                }
                catch (Exception)
                {
                    return text;
                }
            }
            else return text;
        }

        private bool NeedToCheckIncrement()
        {
            // An increment of 1 skips snapping altogether.
            if (this.Increment == 1) return false;
            return true;
        }



    }
}
