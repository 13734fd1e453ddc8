/*
 * Represents an access card identified by a numeric ID and tied either to one reader at a bus
 * address (central, bus, reader) or, when Reader is 0xff, to every reader. Cards sort and compare
 * equal by ID. ConvertToAccessRules builds access rules from the long-press function set of button
 * Input on each matching reader. ToString builds a fixed-width list line, and Print writes the
 * name, ID, reader and input number.
 */
using System;
using be.cyladex.nbtbase.classes;
using System.Collections.Generic;
using AurusTFT.Form;
using System.Resources;
using be.cyladex.resources.Resources;
using be.cyladex.print.print;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.users;

namespace be.cyladex.nbtfile.doip
{
    public class TTCard : IComparable, IPrintable
    {
        public String mName;
        public UInt32 mID;
        public Byte mCentrale = 1;
        public Byte mBus = 1;
        /// <summary>
        /// 0xff marks "all readers"; both constructors set it, so a new card applies to every
        /// reader until a specific reader is chosen.
        /// </summary>
        public Byte Reader = 0xff;
        /// <summary>
        /// Zero-based input index, shown to users as Input + 1.
        /// </summary>
        public Byte Input = 0;
        public int RequiredPages { get { return 1; } }

        public TTCard()
        {
            mName = "";
            mID = 0;
            Reader = 255;
            Input = 0;
        }

        public TTCard(String Nm, UInt32 Nr)
        {
            this.mName = Nm;
            this.mID = Nr;
            Reader = 255;
            Input = 0;
        }

        public String Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public UInt32 ID
        {
            get { return mID; }
            set { mID = value; }
        }

        public int CompareTo(Object obj)
        {
            // The cast throws for a non-TTCard argument, and only the IDs are compared, so cards
            // with the same ID sort as equal whatever their names.
            TTCard temp = (TTCard)obj;
            if (temp.ID < ID)
                return 1;
            else if (temp.ID > ID)
                return -1;
            else
                return 0;
        }

        public override bool Equals(Object obj)
        {
            // A failed cast, or a null obj whose ID access throws, makes the method return false
            // instead of throwing.
            try
            {
                TTCard c = (TTCard)obj;
                if (c.ID == ID)
                    return true;
                else
                    return false;
            }
            catch (Exception) { return false; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal IEnumerable<AccessRule> ConvertToAccessRules(List<CardInputInterface> readers)
        {
            List<AccessRule> rules = new List<AccessRule>();
            // For an all-readers card every reader gets a rule: true plus the long-press set of
            // button Input when that set has a function, otherwise false with no set.
            if (Reader == 0xff)
            {
                foreach (CardInputInterface reader in readers)
                {
                    TTFncSet fnc = reader.GetButtonAtIndex(Input).getLFncSet();
                    if (fnc.mFnc != 0)
                        rules.Add(new AccessRule(reader.Address, true, null, fnc));
                    else
                        rules.Add(new AccessRule(reader.Address, false, null, null));
                }
            }
            else
            {
                // For a specific reader only the first reader whose address matches gets a rule,
                // and mFnc is not checked; if none matches, the list is empty.
                BusAdres adr = new BusAdres(mCentrale, mBus, Reader);
                foreach (CardInputInterface reader in readers)
                {
                    if (reader.Address.Equals(adr))
                    {
                        rules.Add(new AccessRule(adr, true, null, reader.GetButtonAtIndex(Input).getLFncSet()));
                        break;
                    }
                }
            }
            return rules;
        }

        public override string ToString()
        {
            String idstr;
            // Splits the ID into groups of three decimal digits: 12345678 gives cst 12, mhz 345,
            // hz 678 and so "12.345.678", while 45678 gives "45.678".
            UInt32 cst = (UInt32)Math.Abs(mID / 1000000);
            UInt32 mhz = (UInt32)Math.Abs((mID - cst * 1000000) / 1000);
            UInt32 hz = (UInt32)Math.Abs(mID - (cst * 1000 + mhz) * 1000);

            if (cst != 0)
                idstr = String.Format("{0:#0}", cst) + "." + String.Format("{0:000}", mhz) + "." + String.Format("{0:000}", hz);
            else
                if (mhz != 0)
                idstr = String.Format("{0:##0}", mhz) + "." + String.Format("{0:000}", hz);
            else
                idstr = String.Format("{0:##0}", hz);

            // The ID is right-aligned in 10 characters and the name padded to 26 to keep the
            // columns aligned, followed by "All" or the bus address and then the one-based input.
            String line = idstr.PadLeft(10, ' ') + "  " + Name.PadRight(26, ' ');
            if (Reader == 0xff)
                line += "All " + (Input + 1);
            else
            {
                String bus = new BusAdres(mCentrale, mBus, Reader).ToString(); ;
                line += bus.PadLeft(3, ' ') + " " + (Input + 1);
            }
            return line;
        }

        #region Print
        public void Print(be.cyladex.print.print.PrintElement element, DoipTable tabel, int key, Boolean extended, int page)
        {
            // The form labels come from the entry assembly, so they resolve only when the running
            // application holds that form resource.
            ResourceManager frmRM = new ResourceManager("be.cyladex.prosoft.forms.FormMain", System.Reflection.Assembly.GetEntryAssembly());
            ResourceManager mainRM = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(ProsoftNames).Assembly);

            element.AddData(frmRM.GetString("lblName.Text"), mName, 4, 1);
            element.AddBlankLine(6);
            element.AddData(frmRM.GetString("lblId.Text"), "" + ID, 3, 1);

            String reader = mainRM.GetString("AllReaders");
            if (Reader != 0xff)
                reader = tabel.InputInterfaces[new BusAdres(mCentrale, mBus, Reader).GetHashCode()].Name;

            element.AddData(frmRM.GetString("lblReader.Text"), reader, frmRM.GetString("lblFunction.Text"), "" + (Input + 1), 3, 6);
            element.AddBlankLine();
        }
        #endregion
    }

}
