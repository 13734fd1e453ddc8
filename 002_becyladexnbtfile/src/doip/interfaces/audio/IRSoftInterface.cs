/*
 * Models the family of IR and RS232 audio input modules and chooses per kind the audio zone and
 * input counts, picture, model number, default name and which buttons get printed. Some kinds act
 * as a master with extra interfaces stored in the DoipTable at the addresses following their own:
 * the NBT room interface has one Audio_RS232_1E_MBED companion, and kinds 2 and 5 have up to four
 * companions of kinds 3 and 4. AddExtraInterfaces creates these companions and SetAddress moves
 * them along with the master. Zones are written as plain records without device data, and audio
 * button inputs offer only the audio button function.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.bus;
using be.cyladex.nbtfile.doip.buttons;
using System.Resources;
using be.cyladex.print.print;
using be.cyladex.log;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.interfaces.audio
{
    /// <summary>
    /// All versions of Audio_IR-Softmod between TXS15030s/v$03/Opt02BoEN & TXS15030s/v$03/Opt02DoEN
    /// </summary>
    public class IRSoftInterface : InputInterface
    {
        /// <summary>
        /// Filled only for the kinds listed in SetStartOffsets_Internal; kinds 3 and 4 never set
        /// it.
        /// </summary>
        public int OldAudioZoneStart { get; set; }

        internal IRSoftInterface(int kind, bool fillDefaults) : base(kind, fillDefaults)
        {
        }

        protected override void InitializeCounts()
        {
            switch (Kind)
            {
                case Interfaces.Audio_IR_Soft_2_Interface:
                    // Kind 2 is the only kind here that also sets an input count, 8; the others
                    // leave mInpCount as the base sets it.
                    mAudZoneCount = 4;
                    mInpCount = 8;
                    break;
                case Interfaces.Audio_IR_Soft_5_Interface:
                    mAudZoneCount = 4;
                    break;
                case Interfaces.Audio_IR_Soft_1E_Interface:
                case Interfaces.Audio_RS232_2E_MBED:
                    mAudZoneCount = 8;//max 7 zones in reality
                    break;
                case Interfaces.NBT_Room_Interface:
                    mAudZoneCount = 8;
                    break;
                case Interfaces.Audio_RS232_1E_MBED:
                    mAudZoneCount = 7;
                    break;                
                case Interfaces.TSU_Audio_Interface:
                    mAudZoneCount = 6;
                    break;
                case Interfaces.IR_Soft_1A_Interface:
                    mAudZoneCount = 1;
                    break;
                default:
                    // Kinds 3 and 4, like any unlisted kind, take the base counts.
                    base.InitializeCounts();
                    break;
            }
        }

        internal override TTButton CreateButtonForIndex( int i )
        {
            // Every button index gets a button without options, whatever its position.
            return new NoOptionsButton();
        }


        public override int TotalAudioZoneCount
        {
            get
            {
                // The NBT room reports 15, its own 8 zones plus the 7 of its Audio_RS232_1E_MBED
                // companion, and that companion reports 0; other kinds use the base total.
                switch (Kind)
                {
                    case Interfaces.NBT_Room_Interface:
                        return 15;
                    case Interfaces.Audio_RS232_1E_MBED:
                        return 0;
                }
                return base.TotalAudioZoneCount;
            }
        }

        internal override void WriteAudZones(be.cyladex.nbtfile.classes.NbtStreamWriter stwr, be.cyladex.nbtfile.doip.DoipTable tabel)
        {
            // Each zone is written as one record with load, name, kind and parameter, with no
            // brand, output or option line.
            foreach (int ID in mAudZones.Keys)
            {

                TTAudioZone audiozone = tabel.audiozones[ID];
                stwr.WriteData("+", mAudZones[ID], (int)TTGroups.AUDIO_ZONE, audiozone.Load, audiozone.Name, audiozone.mKind, audiozone.mParam);
            }  
                
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            // Kind 2 stores both the old zone start and the input start, kinds 3 and 4 only the
            // input start, the remaining listed kinds only the old zone start, and unlisted kinds
            // none of these.
            switch (Kind)
            {
                //kind.Audio_IR_Soft_1aN_Interface, kind.Audio_IR_Soft_1aB_Interface
                case Interfaces.IR_Soft_1A_Interface:
                //kind.Audio_IR_Soft_1eN_Interface, kind.Audio_IR_Soft_1eB_Interface
                case Interfaces.Audio_RS232_1E_MBED:
                case Interfaces.Audio_IR_Soft_1E_Interface:
                //kind.Audio_RS232_5Base, kind.Audio_RS232_2Base
                case Interfaces.Audio_RS232_2E_MBED:
                case Interfaces.Audio_IR_Soft_5_Interface:
                //kind.TDS15030_15033_15043
                case Interfaces.NBT_Room_Interface:
                //kind.TSU_Audio_Interface
                case Interfaces.TSU_Audio_Interface:
                    OldAudioZoneStart = offsets.AudZoneStart;
                    break;
                //kind.Audio_IR_Soft_2_Interface.
                case Interfaces.Audio_IR_Soft_2_Interface:
                    OldAudioZoneStart = offsets.AudZoneStart;
                    mInpStart = offsets.InpStart;
                    break;
                //kind.Audio_IR_Soft_3_Interface
                //kind.Audio_IR_Soft_4_Interface
                case Interfaces.Audio_IR_Soft_4_Interface:
                case Interfaces.Audio_IR_Soft_3_Interface:
                    mInpStart = offsets.InpStart;
                    break;
            }

            // Runs for every kind, whichever case above matched or none.
            AudZoneStart = offsets.AudZoneStart;
        }

        public override System.Drawing.Image GetImage(ResourceManager RsmPic)
        {
            // The NBT room and its Audio_RS232_1E_MBED companion share one picture; unlisted kinds
            // get null.
            Image bm = null;
            switch (Kind)
            {
                case Interfaces.Audio_IR_Soft_2_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14030A");
                    break;
                case Interfaces.Audio_IR_Soft_3_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14030B");
                    break;
                case Interfaces.Audio_IR_Soft_5_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14035A");
                    break;
                case Interfaces.Audio_IR_Soft_4_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14035B");
                    break;
                case Interfaces.NBT_Room_Interface:
                case Interfaces.Audio_RS232_1E_MBED:
                    bm = (Image)RsmPic.GetObject("TDS14036");
                    break;
                case Interfaces.Audio_IR_Soft_1E_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14041");
                    break;
                case Interfaces.Audio_RS232_2E_MBED:
                    bm = (Image)RsmPic.GetObject("TDS14045");
                    break;
                case Interfaces.TSU_Audio_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14020");
                    break;
                case Interfaces.IR_Soft_1A_Interface:
                    bm = (Image)RsmPic.GetObject("TDS14040");
                    break;
            }

            return bm;
        }

        internal override bool IsPhysicalBusLoad()
        {
            switch (Kind)
            {
                case Interfaces.Audio_IR_Soft_3_Interface: //kind.Audio_IR_Soft_3_Interface --> TDS14030 --> subadr != 0
                case Interfaces.Audio_IR_Soft_4_Interface://kind.Audio_IR_Soft_4_Interface --> TDS14035 --> subadr != 0
                case Interfaces.Audio_RS232_1E_MBED: // TDS14036B
                    // these interfaces have no physical rslink, but have a load of 1 because of one logical address
                    return false;
            }
            // Every kind not listed above keeps the base answer.
            return base.IsPhysicalBusLoad();
        }

        /// <summary>
        /// Adds a number of extra audio inputs based on the interface type
        /// </summary>
        /// <param name="table"></param>
        public override void AddExtraInterfaces(DoipTable table)
        {
            // Only the NBT room and kinds 2 and 5 get extra interfaces; kinds 2 and 5 pass
            // GetMaxExtraCount, which is 4, as the limit.
            if (Kind == Interfaces.NBT_Room_Interface)
                // nbtroom has one extra interface audiozones 9->15
                AddExtraInterfaces(table, (int)Interfaces.Audio_RS232_1E_MBED);  // only extra interface with audiozones
            else if (Kind == Interfaces.Audio_IR_Soft_2_Interface)
                // this interface can have 4 extra gen2 inputs
                AddExtraInterfaces(table, (int)Interfaces.Audio_IR_Soft_3_Interface, GetMaxExtraCount());
            else if (Kind == Interfaces.Audio_IR_Soft_5_Interface)
                // this interface can have 4 extra gen2 inputs
                AddExtraInterfaces(table, (int)Interfaces.Audio_IR_Soft_4_Interface, GetMaxExtraCount());
        }

        internal override void SetAddress(BusAdres address, DoipTable table)
        {
            // The address hash code is used as the table key; e.g. a room at key 40 moved to 50
            // moves its companion from 41 to 51.
            if (Kind == Interfaces.NBT_Room_Interface)
                // change address for the extra interface
                table.ChangeAddresForInputInterface(this.Address.GetHashCode() + 1, address.GetHashCode() + 1);
            else if (Kind == Interfaces.Audio_IR_Soft_2_Interface)
                SetAddressForExtraInterfaces(address, table, (int)Interfaces.Audio_IR_Soft_3_Interface);
            else if (Kind == Interfaces.Audio_IR_Soft_5_Interface)
                SetAddressForExtraInterfaces(address, table, (int)Interfaces.Audio_IR_Soft_4_Interface);
            // The companions are moved before the base call, with their offsets taken from
            // this.Address.
            base.SetAddress(address, table);
        }

        /// <summary>
        /// Walks offsets 1 to GetMaxExtraCount and stops at the first interface that is not of the
        /// companion kind; e.g. a master at 40 with companions at 41 and 42 moves those two and
        /// stops at 43.
        /// </summary>
        private void SetAddressForExtraInterfaces(BusAdres address, DoipTable table, int kind)
        {
            // update all subaddress of interfaces with given kind
            for (int i = 1; i <= GetMaxExtraCount(); i++)
                if (table.InputInterfaces[this.Address.GetHashCode() + i].GetKind() == kind)
                    table.ChangeAddresForInputInterface(this.Address.GetHashCode() + i, address.GetHashCode() + i);
                else
                    break;
        }

        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            // Kind 2 prints 4 audio zone buttons and 8 function buttons, kind 5 only 4 zone
            // buttons, kinds 3 and 4 eight plain buttons, and unlisted kinds nothing.
            switch (Kind)
            {
                case Interfaces.Audio_IR_Soft_2_Interface: // 14030 slave
                    for (int i = 0; i < 4; i++)
                        PrintAudioButton(element, i, tabel);
                    for (int i = 0; i < 8; i++)
                        PrintButton(element, i, false, true, false, false, false, false, tabel, "", "Function:");
                    break;
                case Interfaces.Audio_IR_Soft_5_Interface:
                    for (int i = 0; i < 4; i++)
                        PrintAudioButton(element, i, tabel);
                    break;
                case Interfaces.Audio_IR_Soft_3_Interface:
                case Interfaces.Audio_IR_Soft_4_Interface:
                    // kind.Audio_IR_Soft_3_Interface.TDS14030 slave
                    // kind.Audio_IR_Soft_4_Interface.TDS14035 slave
                    for (int i = 0; i < 8; i++)
                        PrintButton(element, i, true, true, false, false, false, false, tabel, page);
                    break;
                case Interfaces.Audio_IR_Soft_1E_Interface:
                case Interfaces.NBT_Room_Interface:
                case Interfaces.Audio_RS232_1E_MBED:
                case Interfaces.Audio_RS232_2E_MBED:
                    // kind.Audio_IR_Soft_1E_Interface
                    // kind.NBT_Room_Interface
                    // kind.TDS15030_TDA15043
                    for (int i = 0; i < 8; i++)
                        PrintAudioButton(element, i, tabel);
                    break;

                case Interfaces.TSU_Audio_Interface:
                    for (int i = 0; i < 6; i++)
                        PrintAudioButton(element, i, tabel);
                    break;
                case Interfaces.IR_Soft_1A_Interface:
                    // kind.Audio_IR_Soft_1aN_Interface
                    PrintAudioButton(element, 0, tabel);
                    break;
                    
            }
        }

        /// <summary>
        /// Labels the button with its 1-based number and the localized "Button:" text from the
        /// ProSoft resources, which are loaded again on every call.
        /// </summary>
        protected void PrintButton(be.cyladex.print.print.PrintElement element, int index, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge, DoipTable tabel, string tlang, string tkort)
        {
            ResourceManager RsmPro = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            PrintButton(element, index, (index+1).ToString(), kort, lang, remote, button, inverted, edge, tabel, tlang, tkort, RsmPro.GetString("Button") + ":");
        }

        /// <summary>
        /// The index is a zone position on this interface; when no zone in mAudZones sits at that
        /// position only blank lines are printed.
        /// </summary>
        private void PrintAudioButton(be.cyladex.print.print.PrintElement element, int index, DoipTable tabel)
        {
            ResourceManager RsmPro = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            element.AddBlankLine(6);
            if (mAudZones.ContainsValue(index))
            {
                // kind.Audio_IR_Soft_1aN_Interface
                // kind.Audio_IR_Soft_2_Interface, kind.Audio_IR_Soft_3_Interface
                // kind.Audio_IR_Soft_5_Interface,  kind.Audio_IR_Soft_4_Interface
                // kind.Audio_IR_Soft_1E_Interface
                // kind.NBT_Room_Interface
                // kind.Audio_RS232_5Base, kind.Audio_RS232_2Base
                // kind.Audio_RS232_1E_Interface
                // kind.TDS15030_15033_15043
                // kind.TSU_Audio_Interface
                int audID = mAudZones.Keys[mAudZones.IndexOfValue(index)];
                string audadress = TTAudioZone.getZoneAdres(audID, tabel)   ;

                element.AddData(RsmPro.GetString("IDS_Audiozone") + " " + audadress + ":", tabel.audiozones[audID].Name, 3, 10);
                // These three kinds also print the zone parameter as the system number.
                if (Kind == Interfaces.NBT_Room_Interface 
                    || Kind == Interfaces.Audio_RS232_1E_MBED
                    || Kind == Interfaces.TSU_Audio_Interface)
                    element.AddData(RsmPro.GetString("SystemNr"), tabel.audiozones[audID].mParam.ToString(), 3, 10);
            }
            element.AddBlankLine();
        }

        public override System.Collections.Generic.List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // Audio button inputs offer only the audio button function; every other input type
            // uses the base list.
            if (inputType == DefForm.AudioButton)
                return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.AudioButton };
            return base.ConfigurableFunctionsForInput(inputNr, inputType);
        }

        public override int GetMaxExtraCount()
        {
            // kind.Audio_IR_Soft_2_Interface can have 4 extra gen3 interfaces
            // kind.Audio_IR_Soft_5_Interface can have 4 extra gen3 interfaces
            if (Kind == Interfaces.Audio_IR_Soft_2_Interface || Kind == Interfaces.Audio_IR_Soft_5_Interface)
                return 4;
            else
                return base.GetMaxExtraCount();
        }

        public override int GetTDS()
        {
            // Returns the model number for each listed kind and 0 for any other.
            switch (Kind)
            {
                case Interfaces.Audio_IR_Soft_2_Interface:
                case Interfaces.Audio_IR_Soft_3_Interface:
                    return 14030;
                case Interfaces.Audio_IR_Soft_5_Interface:
                case Interfaces.Audio_IR_Soft_4_Interface:
                    return 14035;
                case Interfaces.Audio_IR_Soft_1E_Interface:
                    return 14041;
                case Interfaces.NBT_Room_Interface:
                case Interfaces.Audio_RS232_1E_MBED:
                    return 14036;
                case Interfaces.TSU_Audio_Interface:
                    return 14010;
                case Interfaces.IR_Soft_1A_Interface:
                    return 14040;
                case Interfaces.Audio_RS232_2E_MBED:
                    return 14045;
            }
            return 0; // unknown model number
        }

        protected override string GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            // Kinds without their own resource key here take the base default name.
            switch (this.Kind)
            {
                case Interfaces.Audio_RS232_1E_MBED:
                    return RsmInt.GetString("TDS14036B");
                case Interfaces.Audio_IR_Soft_2_Interface:
                    return RsmInt.GetString("TDS14030A");
                case Interfaces.Audio_IR_Soft_3_Interface:
                    return RsmInt.GetString("TDS14030B");
                case Interfaces.Audio_IR_Soft_5_Interface:
                    return RsmInt.GetString("TDS14035A");
                case Interfaces.Audio_IR_Soft_4_Interface:
                    return RsmInt.GetString("TDS14035B");
                case Interfaces.NBT_Room_Interface:
                    return RsmInt.GetString("TDS14036A");
            }

            return base.GetInterfaceDefaultName(RsmInt);
        }

    }

}
