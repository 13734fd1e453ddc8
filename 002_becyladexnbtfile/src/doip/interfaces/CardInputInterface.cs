/*
 * Models the card-reader kinds CARD_6 and CARD_IO, whose inputs are all CardSoftButtons. The
 * option line carries only the PortaEnabled flag, which is written and read here without the base
 * option fields. Changing the bus address first moves the users' card-interface reference from the
 * old address to the new one.
 */
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class CardInputInterface : InputInterface
    {
        /// <summary>
        /// Saved as "o;True" or "o;False" and read back from sets[1].
        /// </summary>
        public bool PortaEnabled = true;

        internal CardInputInterface(int kind, bool fillDefaults) 
            : base(kind, fillDefaults)
        {
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            // Every index gets the same button type.
            return new CardSoftButton();
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            switch (Kind)
            {
                case Interfaces.CARD_6:
                    img = (Image)RsmPic.GetObject("TDS12140");
                    break;
                case Interfaces.CARD_IO:
                    img = (Image)RsmPic.GetObject("TDS12142");
                    break;
            }
            return img;
        }

        internal override void WriteDigInputs(NbtStreamWriter stwr, bool kort, bool lang, DoipTable tabel)
        {
            // The short-press part is always switched off for card inputs, whatever kort the
            // caller passes.
            base.WriteDigInputs(stwr, false, lang, tabel);
        }

        internal override void SetAddress(BusAdres address, DoipTable table)
        {
            // Must run before base.SetAddress, while Address still holds the old value that the
            // users refer to.
            table.users.ChangeCardInterfaceAddress(Address, address);
            base.SetAddress(address, table);
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            // Only CARD_6 and CARD_IO print, each showing its eight inputs with only the
            // long-press column, labelled "Function". Other kinds print nothing.
            switch (Kind)
            {
                case Interfaces.CARD_6:
                case Interfaces.CARD_IO:
                    for(int i = 0; i < 8; i++)
                        PrintButton(element, i, false, true, false, false, false, false, tabel, "", "", "Function");
                    break;
            }
        }

        protected void PrintButton(be.cyladex.print.print.PrintElement element, int index, bool kort, bool lang
            , bool remote, bool button, bool inverted, bool edge, DoipTable tabel, string tkort, string tlang, string knop)
        {
            // Labels inputs from 1, so index 0 prints as "1".
            PrintButton(element, index, ((index + 1)).ToString(), kort, lang, remote
            , button, inverted, edge, tabel, tkort, tlang, knop);
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.CUSTOM1 };
        }

        public override int GetTDS()
        {
            switch (Kind)
            {
                case Interfaces.CARD_6:
                    return 12140;
                case Interfaces.CARD_IO:
                    return 12142;
            }
            return 0;
        }

        protected override void ProcesOptionLineFromNbt(DoipTable table, string[] sets, int version
            , bool fixAudioZoneLoad = false)
        {
            try
            {
                // A missing or unparsable field keeps the current value, and no base options are
                // read.
                PortaEnabled = bool.Parse(sets[1]);
            }
            catch (Exception) { }
        }

        protected override string GetOptionLine()
        {
            // The base option fields are left out, so this line is just the marker and the flag.
            return "o;" + PortaEnabled.ToString();
        }

        public override object Clone()
        {
            CardInputInterface clone = (CardInputInterface)base.Clone();
            clone.PortaEnabled = PortaEnabled;
            return clone;
        }
    }
}
