using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    /// <summary>
    /// Sets up the minimum dim level box of the dimmer option panels for the way the dimmer
    /// supports a minimum dim level.
    /// </summary>
    public static class TTNumericUpDownEx
    {
        /// <summary>
        /// A level set on the dimmer itself is edited in volts, 0 to 4 V in steps of 0.1 V (as
        /// TTDimmer.GetMinimumDimValue gives it); a level that follows from the curve type alone
        /// is not edited, so the box is hidden (its label follows the box's visibility).
        /// </summary>
        public static void SetMinimumDimLevelType(this TTNumericUpDown nud, MinDimLevelSupport type)
        {
            switch (type)
            {
                case MinDimLevelSupport.DipSwitchCurveAndEdge:
                    nud.Minimum = 0m;
                    nud.Maximum = 4m;
                    nud.Increment = 0.1m;
                    nud.DecimalPlaces = 1;
                    nud.Unit = "V";
                    nud.Visible = true;
                    break;
                case MinDimLevelSupport.CurveOnly:
                    nud.Visible = false;
                    break;
            }
        }
    }
}
