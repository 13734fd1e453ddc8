using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A physical output of an output interface (relay, dimmer, motor) with the power of its load.
    /// </summary>
    public abstract class TTOutput : TTScreenDevice
    {
        public int mPower;
        public bool Option { get; set; }

        public TTOutput(string name, TTAdres adr, int room, int icon, int power)
            : base(name, adr, room, icon)
        {
            mPower = power;
        }

        /// <summary>
        /// The icons the output can show; outputs show a light, motors add the curtain.
        /// </summary>
        public virtual List<Icons> GetSupportedIcons()
        {
            return new List<Icons> { Icons.Light };
        }

        /// <summary>
        /// A button's short function changed from oldFncSet to newFncSet: the old link is removed,
        /// then the new one set.
        /// </summary>
        internal virtual void UpdateButtonShortFunction(int buttonNumber, int centrale, TTFncSet oldFncSet, TTFncSet newFncset, DoipTable table)
        {
            RemoveButtonShortFunction(buttonNumber, centrale, oldFncSet, table);
            SetButtonShortFunction(buttonNumber, centrale, newFncset, table);
        }

        /// <summary>
        /// A button no longer has oldFncSet as short function. Only outputs that keep links to
        /// their buttons (a motor's limit switches) have anything to remove.
        /// </summary>
        internal virtual void RemoveButtonShortFunction(int buttonNumber, int centrale, TTFncSet oldFncSet, DoipTable table)
        {
        }

        /// <summary>
        /// A button got newFncset as short function. Only outputs that keep links to their buttons
        /// (a motor's limit switches) have anything to store.
        /// </summary>
        internal virtual void SetButtonShortFunction(int buttonNumber, int centrale, TTFncSet newFncset, DoipTable table)
        {
        }
    }
}
