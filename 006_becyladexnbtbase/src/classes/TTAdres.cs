/*
 * Models a three-part address of centrale, function and number, and converts it between several
 * forms. These are a packed int (GetHashCode and the int constructor), a 16-bit form without the
 * function (GetBasicHashCode and its constructor), semicolon text for nbt files, an ADRES XML
 * element and a three-byte screen record. Equals is looser than a field-by-field match because
 * sensor and motor functions get extra rules. CompareTo orders strictly by centrale, then
 * function, then number.
 */
using be.cyladex.nbtbase.interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// TTAdres uit de gegevens centrale.fnc.nr
	/// </summary>
	public class TTAdres : IComparable, ICloneable,IXMLWritable
	{
		private byte mCentrale;
		public byte mFnc;
		public short mNr;
		/// <summary>
		/// Centrale(255 wordt automatisch 0)
		/// </summary>
		public byte Centrale
		{
			get { return mCentrale; }
			set 
			{ 
				if(value == 255)
					mCentrale = 0;
				else
					mCentrale = value;
			}
		}

		public TTAdres(byte centrale, byte fnc, short nr)
		{
			Centrale = centrale;
			mFnc = fnc;
			mNr = nr;
		}
        
        public TTAdres(XmlNode xmlNode)
        {
            ReadFromXml(xmlNode);
        }

		/// <summary>
		/// Unpacks the layout that GetHashCode produces: 0x01140005 gives centrale 1, function 20
		/// and number 5.
		/// </summary>
		public TTAdres(int hashCode)
		{
			Centrale = (byte)((hashCode & 0xff000000)>>24); 
			mFnc = (byte)((hashCode & 0xff0000)>>16);
			mNr = (short)(hashCode&0xffff);
		}

		/// <summary>
		/// Reads three consecutive fields starting at index; a parse failure or a too-short array
		/// leaves all three fields at 0.
		/// </summary>
		public TTAdres(string[] nbtParameters,int index) {
			try {
				Centrale = byte.Parse(nbtParameters[index]);
				mFnc = byte.Parse(nbtParameters[index+1]);
				mNr = short.Parse(nbtParameters[index+2]);
			} catch (Exception ) {
				mFnc = 0;
				mNr = 0;
				Centrale = 0;
			}
		}

        /// <summary>
        /// TTAdres gebruik vanaf TFT2 muv 16bit-functies
        /// </summary>
        /// <param name="fnc"></param>
        /// <param name="BasicHashCode"></param>
        public TTAdres(byte fnc,short BasicHashCode)
        {
            // The centrale is the top four bits and the number is the low twelve bits: 0x2005
            // gives centrale 2 and number 5.
            mFnc = fnc;
            Centrale = (byte)((BasicHashCode & 0xff00)>>12);
            mNr = (short)(BasicHashCode & 0xfff);
        }

		public override int GetHashCode() {
			// Packs the centrale into the top byte, the function into the next byte and the
			// number's 16 bits below them.
			return Centrale<<24|mFnc<<16|(ushort)mNr;
		}

		/// <summary>
		/// Zonder fnc-information
		/// </summary>
		/// <returns></returns>
		public ushort GetBasicHashCode()
		{
			// The result can be unpacked only when the centrale fits in four bits and the number
			// fits in twelve; otherwise the high bits of the number overlap the centrale.
			return (ushort)(Centrale << 12 | (ushort)mNr);
		}

		public override bool Equals(Object obj) {
			if (obj.GetType().Equals(GetType())) {
				TTAdres tmp = (TTAdres)obj;
				if (tmp.Centrale == Centrale && tmp.mFnc == mFnc && tmp.mNr == mNr)
					return true;
				// Sensor addresses also match when the low twelve bits of their numbers agree and
				// the top four bits of one number name the other side's centrale: (0, 20, 0x2005)
				// equals (2, 20, 5). Two different non-zero centrales in those bits never match.
				if (tmp.mFnc == 20 && tmp.mFnc == mFnc) { // SENS
					if((tmp.mNr & 0x0fff) == (mNr & 0x0fff)) {
						int ctr1 = (tmp.mNr & 0xf000) >> 12;
						int ctr2 = (mNr & 0xf000) >> 12;
						if(ctr2 != 0 && ctr1 != 0 && ctr1 != ctr2)
							return false;
						if(ctr2 != 0 && ctr2 == tmp.Centrale)
							return true;
						if(ctr1 != 0 && ctr1 == Centrale)
							return true;
					}
				}
                // Functions 6, 55 and 103 count as one function here, so only the centrale and
                // number must agree.
                if(tmp.IsMotorFunction && IsMotorFunction) //MOT, RM, LD
                {
                    if (tmp.Centrale == Centrale && tmp.mNr == mNr)
                        return true;
                }
			}
			return false;
		}

		public override string ToString() {
			return Centrale.ToString() + "-" + mFnc + "-" + mNr; 
		}

		public int CompareTo(Object obj) {
			// A null sorts after this instance, and an object of another type compares as equal.
			if (obj == null)
				return -1;
			if (obj.GetType().Equals(GetType())) {
				TTAdres tmp = (TTAdres)obj;
				
				if (tmp.Centrale < Centrale)
					return 1;
				if (tmp.Centrale > Centrale)
					return -1;
				if (tmp.mFnc < mFnc)
					return 1;
				if (tmp.mFnc > mFnc)
					return -1;
				if (tmp.mNr < mNr)
					return 1;
				if (tmp.mNr > mNr)
					return -1;
			}
			return 0;
		}

        /// <summary>
        /// Sorteert Adressen op functions TFT
        /// </summary>
        /// <returns></returns>
        public static IComparer<TTAdres> sortTFT()
        {
            return new sortTFTHelper();
        }
        /// <summary>
        /// Packs the screen function, centrale and number into one int key, so sorting goes by
        /// screen function first; function 6 therefore sorts as 103.
        /// </summary>
        class sortTFTHelper : IComparer<TTAdres>
        {
            int IComparer<TTAdres>.Compare(TTAdres a1, TTAdres a2)
            {
                byte fnc1 = a1.GetScreenFunction();
                byte fnc2 = a2.GetScreenFunction();
                return (
                        (fnc1 <<16)  |
                        (a1.Centrale<<12)|
                        (ushort)a1.mNr)
                        .CompareTo(
                        (fnc2 <<16) |
                        (a2.Centrale << 12) |
                        (ushort)a2.mNr);
            }
        }
       

		public object Clone() {
			return new TTAdres(Centrale,mFnc,mNr);
		}

        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("ADRES");
            writer.WriteAttributeString("centrale", Centrale + "");
            writer.WriteAttributeString("function", mFnc + "");
            writer.WriteAttributeString("number", mNr + "");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the same three attributes that WriteToXml writes, without checking the element
        /// name.
        /// </summary>
        public void ReadFromXml(XmlNode xmlNode)
        {
            Centrale = byte.Parse(xmlNode.Attributes["centrale"].Value);
            mFnc = byte.Parse(xmlNode.Attributes["function"].Value);
            mNr = short.Parse(xmlNode.Attributes["number"].Value);
        }

        public byte GetScreenFunction()
        {
            // Function 6 is reported to the screen as 103, which IsMotorFunction also treats as a
            // motor code.
            if (mFnc == 6)
                return 103;
            else
                return mFnc ; 
        }

        /// <summary>
        /// Geef string voor nbt-files (!= zenden)
        /// </summary>
        /// <returns></returns>
        public string GetNbtString()
        {
            // Uses the same field order as the string-array constructor, followed by a trailing
            // semicolon.
            return mCentrale + ";" + mFnc + ";" + mNr + ";";
        }

        /// <summary>
        /// Geef tabel voor zenden naar TFT
        /// </summary>
        /// <returns></returns>
        public IEnumerable<byte> GetScreenBytes()
        {
            
            List<byte> bytes = new List<byte>();
            // Two bytes in BitConverter's machine byte order, then the function byte: centrale 2,
            // number 5 and function 6 give 05 20 67 on a little-endian system.
            bytes.AddRange(BitConverter.GetBytes((ushort)(Centrale << 12 | (ushort)mNr)));
            bytes.Add(GetScreenFunction());
            return bytes;
        }
        public bool IsMotorFunction { 
            get {
                switch (mFnc)
                {
                    case 6: case 55: case 103: return true;
                }
                return false;
            }
        }
        
	}
}
