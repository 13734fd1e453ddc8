using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;

namespace be.cyladex.nbtfile.doip.interfaces
{
    /// <summary>
    /// The classic touch panels of the interface catalogue (TDS12001, the LCD touch panel
    /// TDS12015 and the discontinued TDS12005, 12006, 12008, 12016, 12017): eight touch keys with
    /// feedback LEDs. The kind numbers are the catalogue's; the input definition form lays out
    /// their keys by kind. TDS12001 (38) and TDS12015 (43) take a second address for their keys 9
    /// to 16 (kinds 39 and 44), which FormList copies with them.
    /// </summary>
    public class TouchPanelInterface : InputInterface
    {
        internal TouchPanelInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        /// <summary>
        /// Whether the catalogue has the kind as a touch panel of this class.
        /// </summary>
        internal static bool IsTouchPanelKind(int kind)
        {
            return GetTDS(kind) != 0;
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            return new TouchPanelButton();
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            return true;
        }

        public override int GetMaxExtraCount()
        {
            return GetKind() == 38 || GetKind() == 43 ? 1 : 0;
        }

        public override void AddExtraInterfaces(DoipTable table)
        {
            if (GetMaxExtraCount() > 0)
                AddExtraInterfaces(table, GetKind() + 1);
        }

        public override int GetTDS()
        {
            return GetTDS(GetKind());
        }

        /// <summary>
        /// The TDS number the catalogue gives the kind; 0 for a kind that is not one of these panels.
        /// </summary>
        private static int GetTDS(int kind)
        {
            switch (kind)
            {
                case 38:
                case 39: return 12001;
                case 43:
                case 44: return 12015;
                case 16: return 12005;
                case 6: return 12006;
                case 8: return 12008;
                case 5: return 12016;
                case 26: return 12017;
            }
            return 0;
        }
    }
}
