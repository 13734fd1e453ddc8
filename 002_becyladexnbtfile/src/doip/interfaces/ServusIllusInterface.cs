/*
 * Covers the SERVUS_AUDIO, ILLU_TOUCH and SERVUS_TOUCH panels as input interfaces with a display,
 * beep and audio sensor. Only SERVUS_AUDIO and ILLU_TOUCH get a touch button, at index 0; every
 * other input is remote-only. Kind picks the image and TDS number. Deleting the panel removes its
 * entry from the table's servussen, keyed by the address hash.
 */
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.nbtfile.tools;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.resources.Resources;
using System.Collections.Generic;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class ServusIllusInterface : InputInterface
    {
        internal ServusIllusInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            // SERVUS_TOUCH falls through to remote-only at every index, index 0 included.
            if (Kind == Interfaces.SERVUS_AUDIO ||
                Kind == Interfaces.ILLU_TOUCH)
                if (i == 0)
                    return new TouchPanelButton();
            return new RemoteOnlyButton();
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
        }

        public override bool IsLCDTP()
        {
            return true;
        }

        internal override bool IsBeepTP()
        {
            return true;
        }

        public override bool HasAudSens()
        {
            return true;
        }

        internal override void WriteDisplayInfo(NbtStreamWriter stwr, DoipTable table)
        {
            // Writes a single display line with the fixed value 215 and the address hash. Unlike
            // the TFT panel, no option string follows it.
            stwr.WriteLine("+;" + 1 + ";" + 215
                + ";" + Address.GetHashCodeNC() + ";Screen on " + Name);
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            switch (Kind)
            {
                case Interfaces.ILLU_TOUCH:
                    img = (Image)RsmPic.GetObject("TDS12061");
                    break;
                case Interfaces.SERVUS_AUDIO:
                    img = (Image)RsmPic.GetObject("TDS12110");
                    break;
                case Interfaces.SERVUS_TOUCH:
                    img = (Image)RsmPic.GetObject("TDS14050");
                    break;
            }
            return img;
        }

        public override void PrepareForDelete(DoipTable table)
        {
            base.PrepareForDelete(table);
            // If the table has no entry for this address, nothing is removed and no error is
            // raised.
            if (table.servussen.ContainsKey(Address.GetHashCode()))
                table.servussen.Remove(Address.GetHashCode());
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            // Prints eight inputs with only the short-press column.
            for (int i = 0; i < 8; i++)
                PrintButton(element, i, true, false, false, false, false, false, tabel, page);
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.CUSTOM1 };
        }

        public override int GetTDS()
        {
            switch (Kind)
            {
                case Interfaces.SERVUS_AUDIO:
                    return 12110;
                case Interfaces.ILLU_TOUCH:
                    return 12061;
                case Interfaces.SERVUS_TOUCH:
                    return 14050;
                // Kinds not listed return 0, and GetImage returns null for them.
                default:
                    return 0;
            }
        }
    }
}
