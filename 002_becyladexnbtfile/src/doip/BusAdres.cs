using System;
using System.Net;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Address of an interface on the bus: central unit, autobus (1-4) and the address on that
    /// autobus (input interfaces up to 100, output interfaces above). IP interfaces also carry an
    /// IP address and port, or a UUID by which they are found instead.
    /// The hash code is the key of the interface tables: central unit in bits 16-23, autobus in
    /// bits 8-15 and the autobus address in bits 0-7, so hash + 1 is the next address on the same
    /// autobus. GetHashCodeNC leaves the central unit out; it is the load number of the functions
    /// that address an interface. Serializable: the interfaces of the older file model (MICROS+
    /// tables) keep their address in it.
    /// </summary>
    [Serializable]
    public class BusAdres : IComparable, ICloneable
    {
        private string mIpAddress = "";

        public int CentralUnit { get; set; }
        public int Autobus { get; set; }
        public int AutobusAddress { get; set; }
        public int IpPort { get; set; }
        public string UUID { get; set; }

        /// <summary>
        /// Empty, an IP address or a host name; any other text throws a FormatException and keeps
        /// the address as it was.
        /// </summary>
        public string IpAddress
        {
            get { return mIpAddress; }
            set
            {
                string ip = value ?? "";
                if (ip.Trim().Length > 0)
                {
                    IPAddress parsed;
                    if (!IPAddress.TryParse(ip.Trim(), out parsed) && Uri.CheckHostName(ip.Trim()) == UriHostNameType.Unknown)
                        throw new FormatException("Invalid IP address: " + ip);
                }
                mIpAddress = ip;
            }
        }

        public BusAdres(int centralUnit, int autobus, int autobusAddress)
        {
            CentralUnit = centralUnit;
            Autobus = autobus;
            AutobusAddress = autobusAddress;
        }

        /// <summary>
        /// Central unit and the address without central unit, as GetHashCodeNC gives it.
        /// </summary>
        public BusAdres(int centralUnit, int addressNC)
            : this(centralUnit, (addressNC >> 8) & 0xff, addressNC & 0xff)
        {
        }

        /// <summary>
        /// Inverse of GetHashCode.
        /// </summary>
        public BusAdres(int hashCode)
            : this((hashCode >> 16) & 0xff, (hashCode >> 8) & 0xff, hashCode & 0xff)
        {
        }

        /// <summary>
        /// Reads central unit, autobus and address from three fields starting at index, as
        /// GetNbtString writes them.
        /// </summary>
        public BusAdres(string[] nbtParameters, int index)
            : this(int.Parse(nbtParameters[index]), int.Parse(nbtParameters[index + 1]), int.Parse(nbtParameters[index + 2]))
        {
        }

        public override int GetHashCode()
        {
            return (CentralUnit & 0xff) << 16 | GetHashCodeNC();
        }

        /// <summary>
        /// Hash code without the central unit: autobus in bits 8-15, address in bits 0-7.
        /// </summary>
        public int GetHashCodeNC()
        {
            return (Autobus & 0xff) << 8 | (AutobusAddress & 0xff);
        }

        public bool HasUuid()
        {
            return !String.IsNullOrEmpty(UUID);
        }

        public void SetIpPort(int port)
        {
            IpPort = port;
        }

        /// <summary>
        /// "central;autobus;address", read back by the string[] constructor.
        /// </summary>
        public string GetNbtString()
        {
            return CentralUnit + ";" + Autobus + ";" + AutobusAddress;
        }

        /// <summary>
        /// Autobus and address, e.g. "1.12".
        /// </summary>
        public override string ToString()
        {
            return Autobus + "." + AutobusAddress;
        }

        /// <summary>
        /// With several central units the central unit letter comes first, e.g. "B 1.12".
        /// </summary>
        public string ToString(bool showCentralUnit)
        {
            if (showCentralUnit)
                return be.cyladex.nbtfile.doip.CentralUnit.GetCentralUnitName(CentralUnit) + " " + ToString();
            return ToString();
        }

        /// <summary>
        /// Full address for lists that mix central units, e.g. "A 1.12".
        /// </summary>
        public string GetAdresString()
        {
            return ToString(true);
        }

        public override bool Equals(object obj)
        {
            BusAdres other = obj as BusAdres;
            if (other == null)
                return false;
            return other.CentralUnit == CentralUnit && other.Autobus == Autobus && other.AutobusAddress == AutobusAddress;
        }

        /// <summary>
        /// Orders by central unit, autobus and address; anything that is not a BusAdres comes
        /// first.
        /// </summary>
        public int CompareTo(object obj)
        {
            BusAdres other = obj as BusAdres;
            if (other == null)
                return 1;
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        public object Clone()
        {
            BusAdres clone = new BusAdres(CentralUnit, Autobus, AutobusAddress);
            clone.mIpAddress = mIpAddress;
            clone.IpPort = IpPort;
            clone.UUID = UUID;
            return clone;
        }
    }
}
