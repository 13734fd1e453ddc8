/*
 * Models an audio zone on a central unit, with eight input slots that can each point at an audio
 * source. Both constructors pass 31 to the base, which is the same constant GenerateLookUpKey puts
 * in bits 16 and up, so a zone's hash and its lookup key share one packed layout. getZoneAdres
 * unpacks such a key for display, and Print uses it to label the zone. GetAvailableSources turns
 * enabled inputs into audio source keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    public class TTAudioZone : TTMultiRoomScreenDevice, ICloneable, be.cyladex.print.print.IPrintable
    {
        public int mKind;
        public int mParam;
        /// <summary>
        /// Both constructors fill every one of the eight slots with an unavailable input (number 0,
        /// central -1), so Clone and GetAvailableSources can index all eight without null checks.
        /// </summary>
        public TTAudZoneInput[] mInputs = new TTAudZoneInput[8];
        public int RequiredPages { get { return 1; } }

        public TTAudioZone(int kind, int Param, String name, int cen, short load)
                    : base(name, 9, new List<int>(), (byte)cen, 31, load)
        {
            this.mKind = kind;
            this.mParam = Param;
            for (int i = 0; i < 8; i++) mInputs[i] = new TTAudZoneInput(0, false, -1);
        }

        public TTAudioZone(String name, int cen, short load)
                    : base(name, 9, new List<int>(), (byte)cen, 31, load)
        {
            this.mKind = 0;
            this.mParam = 0;
            for (int i = 0; i < 8; i++) mInputs[i] = new TTAudZoneInput(0, false, -1);
        }

        public override int GetHashCode()
        {
            // Packs central unit, function and load into one int; for central 2, function 31 and
            // load 7 this gives 0x021F0007.
            return Centrale << 24 | Fnc << 16 | Load;
        }

        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            // Builds the same layout as GetHashCode with the function fixed at 31, so a zone can
            // be found from its central unit and load alone; central 1, load 12 gives 0x011F000C.
            return centralUnit << 24 | 31 << 16 | load;
        }

        public void Print(be.cyladex.print.print.PrintElement element, DoipTable tabel, int key, Boolean extended, int page)
        {
            ResourceManager NBTRes = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            element.AddData(NBTRes.GetString("IDS_Audiozone") + " " + getZoneAdres(key, tabel) + ":", Name, 3, 1);
        }

        public override Object Clone()
        {
            // mAdres.mNr is passed as the load. The constructor creates default inputs, and the
            // loop replaces them with copies so the clone shares no TTAudZoneInput objects with
            // the original.
            TTAudioZone clone = new TTAudioZone(mKind, mParam, Name, Centrale, mAdres.mNr);
            for (int i = 0; i < mInputs.Length; i++)
            {
                clone.mInputs[i] = new TTAudZoneInput(mInputs[i].Nr, mInputs[i].Available, mInputs[i].CentralNr);
            }
            return clone;
        }

        /// <summary>
        /// Returns string representation of the audio zone address
        /// In case of multiple central units it returns the central unit name followed by y
        /// In case of one central unit it returns the address as y
        /// </summary>
        public static string getZoneAdres(int key, DoipTable tabel)
        {
            // Reads the layout GenerateLookUpKey produces: the central unit from bits 24-31 and the
            // zone from bits 0-15; for example 0x031F0005 gives central 3, zone 5.
            int cennr = (key >> 24) & 0xff;
            int funnr = (key & 0xffff);
            // With several central units a zone number alone is ambiguous, so the central unit
            // name is put in front of it.
            if (tabel.Centrales.Count > 1)
            {
                return CentralUnit.GetCentralUnitName(cennr) + " " + funnr;
            }
            else
                return "" + funnr;
        }

        internal int[] GetAvailableSources()
        {
            // Slots whose input is unavailable stay 0, so the result keeps eight positions aligned
            // with mInputs instead of packing the enabled ones together.
            int[] mDoelsources = new int[8];

            for (int i = 0; i < 8; i++)
            {
                if (mInputs[i].Available)
                {
                    mDoelsources[i] = TTAudioSource.GenerateLookUpKey((byte)mInputs[i].CentralNr, mInputs[i].Nr);
                }
            }
            return mDoelsources;
        }

        internal override bool CheckRoom(int roomNr)
        {
            return true;
        }

        public override bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            // Only the short and long run actions can use coupled OLED buttons, and only when
            // shortFunction is true; every other action gives false.
            switch (act)
            {
                case Actions.BASIC_ACTION_SHORT_RUN:
                case Actions.BASIC_ACTION_LONG_RUN:
                    return shortFunction;
            }
            return false;
        }
        public byte[] GetFunctionSelectorLevelValue()
        {
            byte[] retVal = new byte[3];
            // GetBytes yields Load's bytes in machine byte order, copied after the central byte;
            // for a two-byte load 0x0105 on a little-endian machine the result is {central, 0x05,
            // 0x01}.
            byte[] txt = BitConverter.GetBytes(Load);
            retVal[0] = Centrale;
            Array.Copy(txt, 0, retVal, 1, txt.Length);
            return retVal;
        }
    }

    /// <summary>
    /// One input slot of a zone: GetAvailableSources combines CentralNr and Nr into a source key,
    /// and Available decides whether the slot takes part.
    /// </summary>
    public class TTAudZoneInput
    {
        public int Nr { get; set; }
        public Boolean Available { get; set; }
        public int CentralNr { get; set; }

        public TTAudZoneInput(int nr, Boolean a, int centralNr)
        {
            Nr = nr;
            Available = a;
            CentralNr = centralNr;
        }
    }
}
