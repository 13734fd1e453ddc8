/*
 * Describes one input interface whose behaviour is chosen by Kind, which is either a digital
 * variant or an audio variant. Kind sets the input count, which button class each index gets,
 * which inputs report feedback, the picture and numeric code returned, and how each input is
 * printed. The two extra PrintButton overloads number the input from 1 and add the localized Short
 * and Long labels before calling the longer overload that takes those labels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class CookieInputInterface : InputInterface
    {
        /// <summary>
        /// Passes kind and fillDefaults straight to the base constructor; every per-kind choice
        /// below reads Kind afterwards.
        /// </summary>
        internal CookieInputInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        protected override void InitializeCounts()
        {
            // The digital kind has four inputs; every other kind takes the base count, while the
            // audio print branch below indexes buttons 0 to 7.
            if (Kind == Interfaces.DIGITAL_INTERFACE) mInpCount = 4;
            else base.InitializeCounts();
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            // Only the input start is taken from the offsets; no sensor start is set for either
            // kind.
            mInpStart = offsets.InpStart;
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            // For the digital kind every index gets the same button type; for other kinds indices
            // 0 to 3 get a button that also takes remote input and index 4 and up get a
            // remote-only button, e.g. index 5 yields RemoteOnlyButton.
            if (Kind == Interfaces.DIGITAL_INTERFACE) return new DigitalInputButton();
            else if (i < 4) return new DigitalInputRemoteButton();
            else return new RemoteOnlyButton();
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            // Only the audio kind with index below 4 reports feedback, the same four indices that
            // CreateButtonForIndex gives both local and remote input; the digital kind never does.
            switch (Kind)
            {
                case Interfaces.AUDIO_INTERFACE:
                    if (i < 4) return true;
                    break;
            }

            return false;
        }

        public override bool HasAudSens()
        {
            // Only the audio kind reports an audio sensor.
            switch (Kind)
            {
                case Interfaces.AUDIO_INTERFACE: return true;
            }

            return false;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image pic = null;
            // Any kind other than the two listed gets null.
            switch (Kind)
            {
                case Interfaces.DIGITAL_INTERFACE:
                    pic = (Image)RsmPic.GetObject("TDS12124");
                    break;
                case Interfaces.AUDIO_INTERFACE:
                    pic = (Image)RsmPic.GetObject("TDS12125");
                    break;
            }
            return pic;
        }

        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            switch (Kind)
            {
                case Interfaces.DIGITAL_INTERFACE:
                    for (int i = 0; i < 4; i++)
                        PrintButton(element, i, true, true, false, true, true, true, tabel, @"Input");
                    break;
                case Interfaces.AUDIO_INTERFACE:
                    // The audio kind prints eight inputs, all with the remote flag set: the first
                    // four with the button flag set and the last four without it, in line with the
                    // button types from CreateButtonForIndex.
                    for (int i = 0; i < 4; i++)
                        PrintButton(element, i, true, true, true, true, true, true, tabel, @"Input");
                    for (int i = 4; i < 8; i++)
                        PrintButton(element, i, true, true, true, false, true, true, tabel, @"Input");
                    break;
            }
        }

        /// <summary>
        /// Numbers each input from 1 for print, so index 0 is shown as "1".
        /// </summary>
        protected void PrintButton(PrintElement element, int index, bool kort, bool lang, bool remote, bool button,
    bool inverted, bool edge, DoipTable tabel, string knop)
        {
            PrintButton(element, index, (index + 1).ToString(), kort, lang, remote, button,
            inverted, edge, tabel, knop);
        }

        protected void PrintButton(PrintElement element, int index, string printindex, bool kort, bool lang, bool remote, bool button,
    bool inverted, bool edge, DoipTable tabel, string knop)
        {
            // A new ResourceManager is built on each call to fetch the localized Short and Long
            // labels, each with a colon appended, before handing off to the overload that takes
            // the labels.
            ResourceManager RsmProg = new ResourceManager(@"be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            PrintButton(element, index, printindex, kort, lang, remote, button, inverted, edge, tabel, RsmProg.GetString("Short") + ":",
                    RsmProg.GetString("Long") + ":", knop);
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // Every input gets the same single function group; inputNr and inputType are not
            // consulted.
            return new List<ConfigurableInputFunctions>()
            {
                ConfigurableInputFunctions.CUSTOM_GRP,
            };
        }

        public override int GetTDS()
        {
            // Numeric code per kind; any other kind yields 0.
            switch (Kind)
            {
                case Interfaces.AUDIO_INTERFACE:
                    return 12125;
                case Interfaces.DIGITAL_INTERFACE:
                    return 12124;
            }

            return 0;
        }

        public override bool IsValidAddress(BusAdres ba)
        {
            // Accepts any bus address below 80, e.g. 79 is valid and 80 is not.
            if (ba.AutobusAddress >= 80) return false;
            return true;
        }
    }
}
