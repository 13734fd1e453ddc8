/*
 * Models a family of digital input interfaces, with Kind choosing the counts, button classes,
 * start offsets, images, names and print layout. One kind is the first half of a pair: it reports
 * 16 inputs, may add one extra interface of the second-half kind, and moves that extra's table
 * entry when it is readdressed, while the second half prints its inputs as 9 to 16. In the paired
 * and pulse counter kinds, an input without a button is treated as a sensor or counter input, so
 * printing shows its sensor zone instead and DigitalInputUsedAsPulseCounter reports true.
 * RequiredPages counts pages of eight buttons, and the first-half and counter kinds print one page
 * of eight per call.
 */
using System;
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
    public class DigitalInputInterface : InputInterface
    {
        internal DigitalInputInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        public override int RequiredPages
        {
            get
            {
                switch (Kind)
                {
                    default:
                        // Rounds up to whole pages of eight buttons: 16 buttons give 2 pages, 9
                        // give 2, 8 give 1 and 0 give 0. The switch has only a default branch, so
                        // every kind uses this, and null button slots are counted too.
                        return (int)Math.Ceiling(mButtons.Count / 8.0);
                }
            }
        }

        public override int TotalInputCount {
            get
            {
                // The first-half kind reports 16 inputs although InitializeCounts sets 8, matching
                // the extra second-half interface whose inputs print as 9 to 16.
                if (Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016)
                    return 16;
                return base.TotalInputCount;
            }
        }

        public override int TotalSensorZoneCount{
            get
            {
                // For the first-half kind, reports the same 16 for sensor zones as TotalInputCount
                // does for inputs.
                if (Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016)
                    return 16;
                return base.TotalSensorZoneCount;
            }
        }

        protected override void InitializeCounts()
        {
            switch (Kind)
            {
                // Both paired halves and the pulse counter set equal input and sensor counts,
                // since each position can print either as a button or as a sensor slot.
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                    {
                        mInpCount = 8;
                        mSensCount = 8;
                        break;
                    }
                // This shutter kind sets only the input count to 4, leaves the sensor count
                // untouched and does not call the base.
                case Interfaces.SHUTTER_8I8O_20019:
                    {
                        mInpCount = 4;
                        break;
                    }
                case Interfaces.PULSE_COUNTER:
                    {
                        mInpCount = 16;
                        mSensCount = 16;
                        break;
                    }
                default:
                    {
                        base.InitializeCounts();
                        break;
                    }
            }
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            switch (Kind)
            {
                // Older kinds get their legacy button types; the paired halves and the pulse
                // counter share PulseCounterButton; every other kind falls through to
                // DigitalInputButton.
                case Interfaces.DIGITALINPUT :
                    return new OldDigitalInputButton();
                case Interfaces.AUDIO_INPUT_OLD:
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                    return new OldDigitalInputRemoteButton();
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                case Interfaces.PULSE_COUNTER:
                    return new PulseCounterButton();
            }
            return new DigitalInputButton();
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            // Kinds in the first group take only the input start; the paired halves and the pulse
            // counter also take the sensor start because they have sensor slots; any other kind
            // keeps its current offsets.
            switch (Kind)
            {
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                case Interfaces.DIGITALINPUT:
                case Interfaces.AUDIO_INPUT_OLD:
                case Interfaces.OUTPUT_INTERFACE_8CH:
                case Interfaces.SHUTTER_REMOTE:
                case Interfaces.SHUTTER_8I8O_20019:
                case Interfaces.SHUTTER_8I4O_20020:
                case Interfaces.DIGITAL_AUDIO_INPUT:
                case Interfaces.AUDIO_INPUT:
                case Interfaces.SHUTTER_8IA2O_21026:
                    mInpStart = offsets.InpStart;
                    break;
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                case Interfaces.PULSE_COUNTER:
                    SensStart = offsets.SensorStart;
                    mInpStart = offsets.InpStart;
                    break;
                default:
                    break;
            }
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            // Only the old audio kind reports feedback, and does so for every index.
            switch (Kind)
            {
                case Interfaces.AUDIO_INPUT_OLD:
                    return true;
            }
            return false;
        }

        public override bool HasAudSens()
        {
            // Both old audio kinds report an audio sensor; the newer audio kinds return false
            // here.
            switch (Kind)
            {
                case Interfaces.AUDIO_INPUT_OLD:
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                    return true;
            }
            return false;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image pic = null;
            // Kinds not listed return null; the two paired halves share one picture.
            switch (Kind)
            {
                case Interfaces.SHUTTER_REMOTE:
                    pic = (Image)RsmPic.GetObject("TDS10009I1");
                    break;
                case Interfaces.OUTPUT_INTERFACE_8CH:
                    pic = (Image)RsmPic.GetObject("TDS10009I2");
                    break;
                case Interfaces.SHUTTER_8I8O_20019:
                    pic = (Image)RsmPic.GetObject("TDS10009I3");
                    break;
                case Interfaces.SHUTTER_8I4O_20020:
                    pic = (Image)RsmPic.GetObject("TDS10012I1");
                    break;
                case Interfaces.SHUTTER_8IA2O_21026:
                    pic = (Image)RsmPic.GetObject("TDS10012I2");
                    break;
                case Interfaces.DIGITAL_AUDIO_INPUT:
                    pic = (Image)RsmPic.GetObject("TDS10012I3");
                    break;
                case Interfaces.AUDIO_INPUT:
                    pic = (Image)RsmPic.GetObject("TDS10012I4");
                    break;
                case Interfaces.DIGITAL_INPUT_IA:
                    pic = (Image)RsmPic.GetObject("TDS10010IA");
                    break;
                case Interfaces.SHUTTER_OUTPUT_O4:
                    pic = (Image)RsmPic.GetObject("TDS10009O4");
                    break;
                case Interfaces.DIGITALINPUT:
                    pic = (Image)RsmPic.GetObject("TDS12118");
                    break;
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                    pic = (Image)RsmPic.GetObject("TDS12116");
                    break;
                case Interfaces.PULSE_COUNTER:
                    pic = (Image)RsmPic.GetObject("TDS12117");
                    break;
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                    pic = (Image)RsmPic.GetObject("TDS12128");
                    break;
                case Interfaces.AUDIO_INPUT_OLD:
                    pic = (Image)RsmPic.GetObject("TDS12127");
                    break;
            }
            return pic;
        }

        internal override void SetAddress(BusAdres address, DoipTable table)
        {
            // For the first-half kind, the table entry one address above (where the second half
            // sits, as CreateCopy also assumes when it looks one address below) is moved to one
            // above the new address. This runs before base.SetAddress, so Address still holds the
            // old value; e.g. moving from key 20 to key 30 moves the entry at 21 to 31.
            if (Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016)
            {
#pragma warning disable 612
                table.ChangeAddresForInputInterface(Address.GetHashCode()+1,address.GetHashCode()+1);
#pragma warning restore 612
            }
            base.SetAddress(address,table);
        }

        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            switch (Kind)
            {
                case Interfaces.SHUTTER_8I8O_20019:
                case Interfaces.SHUTTER_REMOTE:
                case Interfaces.OUTPUT_INTERFACE_8CH:
                case Interfaces.DIGITAL_AUDIO_INPUT:
                case Interfaces.AUDIO_INPUT:
                case Interfaces.SHUTTER_8IA2O_21026:
                case Interfaces.SHUTTER_8I4O_20020:
                    // These kinds print every button with the inverted flag set and the label
                    // "Input:", which already includes a colon.
                    for (int i = 0; i < mButtons.Count; i++)
                        PrintButton(element, i, true, true, false, true, true, true, tabel, @"Input:");
                    break;
                case Interfaces.DIGITALINPUT:
                    // The old digital kind prints exactly eight inputs with the inverted flag
                    // cleared.
                    for (int i = 0; i < 8; i++)
                        PrintButton(element, i, true, true, false, true, false, true, tabel, @"Input");
                    break;
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.PULSE_COUNTER:
                    // Page is 1-based: page 1 covers indices 0 to 7 and page 2 covers 8 to 15; max
                    // is clipped to the button count, so with 12 buttons page 2 prints 8 to 11.
                    int min = 8*(page - 1);
                    int max = 8 + 8*(page - 1);
                    if (max > mButtons.Count) max = mButtons.Count;
                    for (int i = min; i < max; i++) {
                        // A null slot is an input not used as a button; its sensor zone, if any,
                        // is printed in its place.
                        if (mButtons[i] != null)
                            PrintButton(element, i, true, true, false, true, true, true, tabel, @"Input");
                        else
                            PrintSensButton(element, i,tabel);
                    }
                    break;
                // The second half always prints its eight slots, numbered 9 to 16 so they continue
                // the first half's numbering; index 0 prints as 9.
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                    for (int i = 0; i < 8; i++)
                    {
                        if (mButtons[i] != null)
                            PrintButton(element, i, (i + 9).ToString(), true, true, false, true, true, true, tabel, @"Input");
                        else
                            PrintSensButton(element, i,tabel);
                    }
                    break;
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                case Interfaces.AUDIO_INPUT_OLD:
                    // The old audio kinds set the remote flag and clear the inverted flag for all
                    // eight inputs.
                    for (int i = 0; i < 8; i++)
                        PrintButton(element, i, true, true, true, true, false, true, tabel, @"Input");
                    break;
            }
        }

        internal override bool IsPhysicalBusLoad()
        {
            // The second half is never counted as a separate physical bus load; other kinds defer
            // to the base.
            if (Kind == Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016) return false;
            return base.IsPhysicalBusLoad();
        }

        public override void AddExtraInterfaces(DoipTable table) {
            // Only the first-half kind adds an extra interface, which is of the second-half kind;
            // GetMaxExtraCount allows exactly one such extra.
            if (Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016)
            AddExtraInterfaces(table, (int)Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016);
        }

        /// <summary>
        /// The copy of the extra half numbers on after the copy of the first half at the address
        /// before it, as AddExtraInterfaces numbers a new one.
        /// </summary>
        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            InputInterface copy = (InputInterface)base.CreateCopy(address, table);
            InputInterface first;
            // The start offsets are recomputed only when this copy is a second half and the table
            // already holds a first half one address below the target; otherwise the copy keeps
            // whatever the base copy gave it.
            if (Kind == Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016 && table.InputInterfaces.TryGetValue(address.GetHashCode() - 1, out first)
                && first.Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016)
                copy.SetStartOffsets(new InputStartOffsets(table.GetNextILatch(GetKind(), true, first, address.CentralUnit)));
            return copy;
        }

        protected void PrintButton(PrintElement element, int index, bool kort, bool lang, bool remote, bool button,
            bool inverted, bool edge, DoipTable tabel, string knop)
        {
            // Print numbering starts at 1, so index 0 shows as "1".
            PrintButton(element, index, (index+1).ToString(), kort, lang, remote, button,
            inverted, edge, tabel, knop);
        }

        protected void PrintButton(PrintElement element, int index, string printindex, bool kort, bool lang, bool remote, bool button,
            bool inverted, bool edge, DoipTable tabel, string knop)
        {
            // Fetches the localized Short and Long labels through a new ResourceManager on each
            // call and appends a colon to each before passing them to the longer overload.
            ResourceManager RsmProg = new ResourceManager(@"be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            PrintButton(element, index, printindex, kort, lang, remote, button, inverted, edge, tabel, RsmProg.GetString("Short") + ":",
                    RsmProg.GetString("Long") + ":", knop);
        }

        private void PrintSensButton(PrintElement element, int index, DoipTable tabel) {

            ResourceManager RsmProg = new ResourceManager(@"be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            element.AddBlankLine(6);
            // Sensors maps a sensor key to an input slot index; the slot is matched by value and
            // its key recovered through IndexOfValue, so the first matching entry wins. If no
            // sensor uses the slot, only the blank lines are printed, which keeps the layout in
            // step with the printed buttons.
            if (Sensors.ContainsValue(index)) {
                int key = Sensors.Keys[Sensors.IndexOfValue(index)];
                string zoneadres = TTSensor.getZoneAdres(key,tabel);
                element.AddData(RsmProg.GetString("IDS_Sensorzone") + " "+ zoneadres + @":", tabel.Sensors[key].Name,3,10);
            }
            element.AddBlankLine();
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // Every input gets the same two function groups; the arguments are not consulted.
            return new List<ConfigurableInputFunctions>()
            {
                ConfigurableInputFunctions.CUSTOM_GRP,
                ConfigurableInputFunctions.PATTERN_GRP,
            };
        }

        public override int GetMaxExtraCount()
        {
            // The first-half kind allows exactly one extra interface; other kinds use the base
            // limit.
            if (Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016)
                return 1;
            return base.GetMaxExtraCount();
        }

        public override bool DigitalInputUsedAsPulseCounter(int key) {
            // For the paired and counter kinds, an input with no button is reported as used as a
            // pulse counter; every other kind returns false.
            if (Kind == Interfaces.DIGITAL_INPUT_8I_EXTRA20016 ||
                Kind == Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016
                || Kind == Interfaces.PULSE_COUNTER)
                return GetButtonForKey(key) == null;
            return false;
        }

        public override int GetTDS() {
            // Kinds not listed, including the shutter and newer audio kinds that GetImage covers,
            // return 0; both paired halves share one code.
            switch (Kind) {
                case Interfaces.DIGITALINPUT:
                    return 12118;
                case Interfaces.PULSE_COUNTER:
                    return 12117;
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                    return 12116;
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                    return 12128;
                case Interfaces.AUDIO_INPUT_OLD:
                    return 12127;
            }

            return 0;
        }

        protected override string GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            // The paired halves get distinct default names even though they share an image and a
            // code; kinds not listed fall back to the base name.
            switch (Kind)
            {
                case Interfaces.SHUTTER_REMOTE:
                    return RsmInt.GetString("TDS10009I1");
                case Interfaces.OUTPUT_INTERFACE_8CH:
                    return RsmInt.GetString("TDS10009I2");
                case Interfaces.SHUTTER_8I8O_20019:
                    return RsmInt.GetString("TDS10009I3");
                case Interfaces.SHUTTER_8I4O_20020:
                    return RsmInt.GetString("TDS10010I1");
                case Interfaces.SHUTTER_8IA2O_21026:
                    return RsmInt.GetString("TDS10010I2");
                case Interfaces.DIGITAL_AUDIO_INPUT:
                    return RsmInt.GetString("TDS10010I3");
                case Interfaces.AUDIO_INPUT:
                    return RsmInt.GetString("TDS10010I4");
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                    return RsmInt.GetString("TDS12116B");
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                    return RsmInt.GetString("TDS12116A");
                case Interfaces.PULSE_COUNTER:
                    return RsmInt.GetString("TDS12117");
            }
            return base.GetInterfaceDefaultName(RsmInt);
        }
    }
}
