/*
 * Models a Teletouch panel whose inputs are all ButtonOnlyButtons, each with feedback. It has one
 * image and one TDS number, and every input offers only CUSTOM1. It prints eight inputs through a
 * local PrintButton overload that adds a label counted from 1 and a localized button caption.
 */
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class TeletouchInterface : InputInterface
    {
        internal TeletouchInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            // Every index gets the same button type.
            return new ButtonOnlyButton();
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            return true;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            img = (Image)RsmPic.GetObject("TDS14000");
            return img;
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            // Prints the short-press and button columns. "Function:" is passed as the tlang
            // caption and an empty string as the tkort caption.
            for (int i = 0; i < 8; i++)
                PrintButton(element, i, true, false, false, true, false, false, tabel
                    , "Function:", "");
        }

        protected void PrintButton(be.cyladex.print.print.PrintElement element, int index, bool kort, bool lang
            , bool remote, bool button, bool inverted, bool edge, DoipTable tabel, string tlang, string tkort)
        {
            ResourceManager rsm = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            // Labels inputs from 1, and the last argument is the "Button" resource string with a
            // colon appended.
            PrintButton(element, index, ((index + 1)).ToString(), kort, lang, remote
            , button, inverted, edge, tabel, tlang, tkort, rsm.GetString("Button") + ":");
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.CUSTOM1 };
        }

        public override int GetTDS()
        {
            return 14000;
        }
    }
}
