/*
 * Presents inputs linked to Galaxy security zones, each one a NoOptionsButton. The zone number
 * comes from the Load of the long function set, raised by 256 when the long function is 189. Zone
 * names are looked up in the table's seczones. WriteDigInputs writes one record per button with
 * its zone and then its function sets, and PrintButtons shows the same zone data for each
 * configured input.
 */
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class GalaxyInputInterface : InputInterface
    {
        internal GalaxyInputInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            return new NoOptionsButton();
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            img = (Image)RsmPic.GetObject("TDS14020");
            return img;
        }

        internal override void WriteDigInputs(NbtStreamWriter stwr, bool kort, bool lang, DoipTable table)
        {
            for (int i = 0; i < GetButtonCount(); i++)
            {
                TTButton button = GetButtonAtIndex(i);
                // Example: Load 5 with long function 189 becomes zone 261. A negative Load is
                // first raised to 0.
                int zonenumber = button.getLFncSet().Load;
                if (zonenumber < 0)
                    zonenumber = 0;
                String zoneName = "";
                if(button.getLFnc() == 189)
                    zonenumber += 256;
                // A zone number missing from seczones gets an empty name.
                if (table.seczones.ContainsKey(zonenumber))
                    zoneName = table.seczones[zonenumber].Name;
                // Record fields in order: index, the fixed kind 61, absolute input offset, name,
                // bistable flag, invert flag, zone number and zone name.
                stwr.WriteData("+", i, 61/*kind*/, mInpStart + i/*offset*/
                    , button.GetInfo()/*name*/, button.IsBistable/*bistabiel*/, button.Invert /*invertable*/
                    , zonenumber/*zonenummer*/, zoneName/*zonenaam*/);

                WriteButtonFunctionSets(button, stwr, true, false);
            }
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            for (int i = 0; i < mButtons.Count; i++)
            {
                // Inputs without a long function print only a blank line.
                if (mButtons[i].getLFnc() != 0)
                {
                    int zonenumber = mButtons[i].getLFncSet().Load;
                    if (mButtons[i].getLFnc() == 189)
                        zonenumber += 256;
                    String zoneName = "";
                    if (tabel.seczones.ContainsKey(zonenumber))
                        zoneName = tabel.seczones[zonenumber].Name;
                    element.AddText("Input " + i + ": " + mButtons[i].GetInfo(), 4, 1);
                    element.AddBlankLine(6);
                    // The Function line shows the short function, while the zone comes from the
                    // long function set.
                    element.AddData("Function:", tabel.MakeString(mButtons[i].getSFnc()
                        , (int)mButtons[i].getSFncSet().Load, (int)mButtons[i].getSFncSet().mCentrale), 3, 10);
                    element.AddData("Galaxy zone nr:", zonenumber.ToString(), 3, 10);
                    element.AddData("Galaxy zone name:", zoneName, 3, 10);
                }
                element.AddBlankLine();
            }
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // Every input offers both CUSTOM1 and GROUP_LIGHTS.
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.CUSTOM1, ConfigurableInputFunctions.GROUP_LIGHTS };
        }

        public override int GetTDS()
        {
            return 14020;
        }
    }
}
