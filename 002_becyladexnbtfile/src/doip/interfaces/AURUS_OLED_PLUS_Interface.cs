/*
 * Narrows the AURUS OLED interface to a single model that always reports the same image and TDS
 * number and never offers rotation. Interfaces created with defaults start in landscape.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.tools;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.screentables;
using be.cyladex.aurustft.table;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.oledtable;
using System.Reactive;
using System.Xml.Serialization;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
    internal class AURUS_OLED_PLUS_Interface : AURUS_OLED_Interface
    {
        internal AURUS_OLED_PLUS_Interface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
            // Only interfaces created with defaults are forced to landscape; otherwise the
            // orientation stays as the base constructor left it.
            if (fillDefaults)
                Orientation = ORIENTATION.LANDSCAPE;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            return (Image)RsmPic.GetObject("TDS12032");
        }

        public override int GetTDS()
        {
            return 12032;
        }

        public override bool HasRotation()
        {
            return false;
        }

        public override void FillDefaultFunctionSets()
        {
            // Adds nothing to the base defaults.
            base.FillDefaultFunctionSets();
        }
    }
}
