/*
 * Models the AURUS touch-panel kinds (TP1, TP2, TP4, TP4r) as an input interface with one sensor
 * slot, a split LED brightness byte and a button layout that depends on the kind. Kind decides how
 * many leading inputs are touch buttons with feedback; the inputs after them are remote-only. Kind
 * also picks the image, the TDS number and whether rotation is offered. The LED byte travels
 * through the option line: GetOptionLine appends it after the base fields, and
 * ProcessStandardOptions reads it back from sets[5].
 */
using be.cyladex.nbtfile.doip.buttons;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtfile.classes;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.resources;
using be.cyladex.nbtbase.constants;
using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class AURUSInterface : InputInterface
    {
        /// <summary>
        /// Packs two 4-bit levels. getLedsOn and setLedsOn work on the high nibble, getLedsNight
        /// and setLedsNight on the low nibble. getLedSettings and setLedSettings move the whole
        /// byte, which is also what the option line carries.
        /// </summary>
        protected byte mLedBrightness = 0;

        internal AURUSInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        protected override void InitializeCounts()
        {
            // The base counts are set first, so the sensor count of 1 replaces whatever the base
            // set.
            base.InitializeCounts();
            mSensCount = 1;
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            // Unlike the input-only interfaces, this one claims a sensor range as well as an input
            // range.
            SensStart = offsets.SensorStart;
            mInpStart = offsets.InpStart;
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            // The touch-button count is 1, 2 or 4 depending on the kind, and any index at or past
            // that count becomes remote-only. For TP2, index 1 gives a TouchPanelButton and index
            // 2 a RemoteOnlyButton. Kinds not listed get touch buttons at every index.
            // ButtonHasFeedBack uses the same limits.
            switch (Kind)
            {
                case Interfaces.AURUS_TP1:
                    if (i >= 1)
                        return new RemoteOnlyButton();
                    break;
                case Interfaces.AURUS_TP2:
                    if (i >= 2)
                        return new RemoteOnlyButton();
                    break;
                case Interfaces.AURUS_TP4:
                case Interfaces.AURUS_TP4r:
                    if (i >= 4)
                        return new RemoteOnlyButton();
                    break;
            }
            return new TouchPanelButton();
        }

        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            AURUSInterface iface = (AURUSInterface)base.CreateCopy(address, table);
            // The copy starts with no sensor assignments, so the original and its copy do not
            // claim the same sensor keys.
            iface.Sensors.Clear();
            return iface;
        }

        internal override bool IsBeepTP()
        {
            return true;
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            // Touch indexes always report feedback; every other index defers to the base rule.
            switch (Kind)
            {
                case Interfaces.AURUS_TP1:
                    if (i < 1)
                        return true;
                    break;
                case Interfaces.AURUS_TP2:
                    if (i < 2)
                        return true;
                    break;
                case Interfaces.AURUS_TP4:
                case Interfaces.AURUS_TP4r:
                    if (i < 4)
                        return true;
                    break;
            }
            return base.ButtonHasFeedBack(i);
        }

        public override bool HasBeepOnIR()
        {
            return true;
        }

        public override bool HasAudSens()
        {
            return true;
        }

        public override int getLedsOn()
        {
            // The high nibble stays in place and is not shifted down: for 0x35 this returns 0x30.
            return mLedBrightness & 0xF0;
        }

        public override void setLedsOn(int val)
        {
            // Keeps the low (night) nibble and ORs in val without shifting it; from 0x35, val 0x70
            // gives 0x75. Any low bits set in val are ORed into the night nibble as well.
            mLedBrightness = (byte)((mLedBrightness & 0x0F) | val);
        }

        protected override void ProcessStandardOptions(string[] sets, bool fixAudioZoneLoad = false)
        {
            base.ProcessStandardOptions(sets, fixAudioZoneLoad);
            // Short option lines leave the LED byte unchanged; byte.Parse throws on text that is
            // not a number from 0 to 255.
            if (sets.Length > 5)
                setLedSettings(byte.Parse(sets[5]));
        }

        public override int getLedsNight()
        {
            // For 0x35 this returns 0x05.
            return mLedBrightness & 0x0F;
        }

        public override void setLedsNight(int val)
        {
            // Keeps the high nibble; from 0x35, val 0x07 gives 0x37.
            mLedBrightness = (byte)((mLedBrightness & 0xF0) | val);
        }

        public override byte getLedSettings()
        {
            return mLedBrightness;
        }

        public override void setLedSettings(byte val)
        {
            mLedBrightness = val;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            // Each kind maps to its own resource. TP2 and TP4 pick a different picture for
            // portrait than for any other orientation, matching HasRotation. Kinds not listed
            // return null.
            switch (Kind)
            {
                case Interfaces.AURUS_TP1:
                    img = (Image)RsmPic.GetObject("TDS12019");
                    break;
                case Interfaces.AURUS_TP2:
                    if(Orientation == ORIENTATION.PORTRAIT)
                        img = (Image)RsmPic.GetObject("TDS12020D");
                    else
                        img = (Image)RsmPic.GetObject("TDS12020R");
                    break;
                case Interfaces.AURUS_TP4:
                    if(Orientation == ORIENTATION.PORTRAIT)
                        img = (Image)RsmPic.GetObject("TDS12021D");
                    else
                        img = (Image)RsmPic.GetObject("TDS12021R");
                    break;
                case Interfaces.AURUS_TP4r:
                    img = (Image)RsmPic.GetObject("TDS12024");
                    break;
            }
            return img;
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            for (int i = 0; i < mButtons.Count; i++)
                PrintButton(element, i, true, true, true, true, false, false, tabel, page);
            // After the input buttons, one block is printed for each sensor slot index.
            for (int i = 0; i < Sensors.Count; i++)
                PrintSensButton(element, i, tabel);
        }

        protected void PrintSensButton(be.cyladex.print.print.PrintElement element, int index, DoipTable tabel)
        {
            ResourceManager rsm = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            element.AddBlankLine(6);
            // Sensors maps a sensor key to its slot index, so the key is found by a reverse lookup
            // of the value. A slot with no sensor assigned prints only the blank lines.
            if (Sensors.ContainsValue(index))
            {
                int key = Sensors.Keys[Sensors.IndexOfValue(index)];
                string zoneAdres = TTSensor.getZoneAdres(key, tabel);
                element.AddData(rsm.GetString("IDS_Sensorzone") + " " + zoneAdres + ":"
                    , tabel.Sensors[key].Name, 3, 10);
            }
            element.AddBlankLine();
        }

        public override object Clone()
        {
            // Base Clone does not copy the LED byte, so it is copied here.
            AURUSInterface clone = (AURUSInterface)base.Clone();
            clone.mLedBrightness = mLedBrightness;
            return clone;
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // Touch inputs keep the base list of functions; every other input type offers only
            // CUSTOM1.
            if(inputType == DefForm.TOUCH)
                return base.ConfigurableFunctionsForInput(inputNr, inputType);
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.CUSTOM1 };
        }

        public override int GetTDS()
        {
            // Kinds not listed return 0.
            switch (Kind)
            {
                case Interfaces.AURUS_TP1:
                    return 12019;
                case Interfaces.AURUS_TP2:
                    return 12020;
                case Interfaces.AURUS_TP4:
                    return 12021;
                case Interfaces.AURUS_TP4r:
                    return 12024;
            }
            return 0;
        }

        public override bool HasRotation()
        {
            // Only TP2 and TP4 can rotate; TP1 and TP4r keep a fixed layout.
            switch (Kind)
            {
                case Interfaces.AURUS_TP4:
                case Interfaces.AURUS_TP2:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// AURUS_SENSE
        /// </summary>
        /// <returns>0 if no sensor</returns>
        public int GetInternalTempSensorKey()
        {
            if (Sensors.Count > 0)
                return Sensors.Keys[0];
            return 0;
        }

        protected override string GetOptionLine()
        {
            // The byte is appended as a decimal number. Subclasses append their own fields after
            // it.
            return base.GetOptionLine() + ";" + getLedSettings();
        }
    }
}
