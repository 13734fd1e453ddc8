/*
 * Holds the settings of one central unit: number, hardware type, name, serial, network addresses
 * and port, extension and baud-rate codes. Each property setter skips unchanged values and raises
 * PropertyChanged, and SerialNumber also raises PreviewPropertyChanged first. The unit then turns
 * these fields into text in several forms: a space-separated config line, a semicolon-separated
 * settings record, a letter name, printed rows and a password derived from the serial. The
 * connection address prefers PublicIp and PublicPort over the local values once they are set.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    public class CentralUnit : IPrintable, IComparable, INotifyPropertyChanged, INotifyPreviewPropertyChanged
    {
       
        /// <summary>
        /// Extension codes kept in _extension; SetExtention stores only AUTO_2 or NO_EXT.
        /// </summary>
        public static int NO_EXT = 0;
        public static int AUTO_2 = 1;
        /// <summary>
        /// Baud-rate codes stored in mBaudRates; the settings string writes these codes (101, 102),
        /// not the rates themselves.
        /// </summary>
        public static int BAUD_9600 = 101;
        public static int BAUD_57600 = 102;
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<PreviewPropertyChangedEventArgs> PreviewPropertyChanged;

        public bool _isUSBCom = false;
        /// <summary>
        /// Set only through SetConnected and read by GetConfigString.
        /// </summary>
        private bool _connectedOnTranmit;

        private int _extension;
        private byte _nr;
        private int _type;
        /// <summary>
        /// Default port used until a constructor or PortNr sets another.
        /// </summary>
        private int _portNr = 55955;
        private string _serialNumber="";
        private string _name = "";
        private string _ipAdres = "";
        private string _macAdres = "";
        private string _usbAdres = "192.168.168.168";
        /// <summary>
        /// Null and 0 by default, so the connection getters fall back to IpAdres and PortNr until
        /// these are set.
        /// </summary>
        private string _publicIp;
        private int _publicPort;

        /// <summary>
        /// Five entries written in order as the last five fields of GetSettingsString; index 0
        /// starts at 0 and 1 to 4 at BAUD_9600.
        /// </summary>
        public int[] mBaudRates = new int[] { 0, BAUD_9600, BAUD_9600, BAUD_9600, BAUD_9600 };
        
        public bool IsUSBCom
        {
            get { return _isUSBCom; }
            set
            {
                if (_isUSBCom == value) return;
                _isUSBCom = value;
                FireOnPropertyChanged("IsUSBCom");
            }
        }

        public byte Nr
        {
            get { return _nr;  }
            set
            {
                if (_nr == value) return;
                _nr = value; 
                FireOnPropertyChanged("Nr");
            }
        }

        public int Type
        {
            get { return _type; }
            set
            {
                if (_type == value) return;
                _type = value; 
                FireOnPropertyChanged("Type");
            }
        }

        public int PortNr
        {
            get { return _portNr; }
            set
            {
                if (_portNr == value) return;
                _portNr = value;
                FireOnPropertyChanged("PortNr");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                FireOnPropertyChanged("Name");
            }
        }

        public int TdsType
        {
            // Both TYPE_MICROS_4MB and any unknown Type map to 10012.
            get
            {
                switch (Type)
                {
                    case DoipTable.TYPE_MICROS_PLUS:
                        return 10200;
                    case DoipTable.TYPE_PICOS:
                        return 10009; 
                    case DoipTable.TYPE_MICROS:
                    case DoipTable.TYPE_MICROS_4MB:
                    default:
                        return 10012;
                }
            }
            // Any value other than 10200 or 10009 becomes TYPE_MICROS, so setting 10012 never
            // yields TYPE_MICROS_4MB. Setting 10200 stores TYPE_MICROS_PLUS, and
            // GetTdsTypeAsString then returns "TDS10200". TdsType is raised even when Type did not
            // change.
            set
            {
                switch (value)
                {
                    case 10200:
                        Type = DoipTable.TYPE_MICROS_PLUS;
                        break;
                    case 10009:
                        Type = DoipTable.TYPE_PICOS;
                        break;
                    case 10012:
                    default:
                        Type = DoipTable.TYPE_MICROS;
                        break;
                }
                FireOnPropertyChanged("TdsType");
            }
        }

        public string PublicIp
        {
            get { return _publicIp; }
            set
            {
                if (_publicIp == value) return;
                _publicIp = value; 
                FireOnPropertyChanged("PublicIp");
            }
        }

        public int PublicPort
        {
            get { return _publicPort; }
            set
            {
                if (_publicPort == value) return;
                _publicPort = value; 
                FireOnPropertyChanged("PublicPort");
            }
        }

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                // The preview event fires before the field changes, so handlers still read the old
                // serial; an exception thrown by a handler leaves the old value in place.
                if (value == _serialNumber) return;
                FirePreviewPropertyChanged("SerialNumber", _serialNumber, value);
                _serialNumber = value;
                FireOnPropertyChanged("SerialNumber");
            }
        }

        public string IpAdres
        {
            get { return _ipAdres; }
            set
            {
                if (_ipAdres == value) return;
                _ipAdres = value;
                FireOnPropertyChanged("IpAdres");
            }
        }

        public string MacAdres
        {
            get { return _macAdres; }
            set
            {
                if (_macAdres == value) return;
                _macAdres = value;
                FireOnPropertyChanged("MacAdres");
            }
        }

        public string USBAdres
        {
            get { return _usbAdres; }
            set
            {
                if (_usbAdres == value) return;
                _usbAdres = value;
                FireOnPropertyChanged("USBAdres");
            }
        }
        

        public CentralUnit()
        {
        }

        /// <summary>
        /// Setters run here but raise no events, since no handler can be attached yet.
        /// </summary>
        public CentralUnit(byte nr, int type, string name)
        {
           
            Nr = nr;
            Type = type;
            Name = name;
            _extension = NO_EXT;
        }
        
        public CentralUnit(byte nr, int type, string name, string serial, string mac, string ip, int port, int ext)
        {
            Nr = nr;
            Type = type;
            Name = name;
            SerialNumber = serial;
            MacAdres = mac;
            IpAdres = ip;
            PortNr = port;
            _extension = ext;
        }

        /// <summary>
        /// Copies the constructor fields plus the USB settings. PublicIp, PublicPort, mBaudRates,
        /// the connected flag and event subscribers are not carried over.
        /// </summary>
        public CentralUnit Clone()
        {
            CentralUnit cu = new CentralUnit(Nr, Type, Name, SerialNumber, MacAdres, IpAdres, PortNr, _extension);
            cu.USBAdres = USBAdres;
            cu.IsUSBCom = IsUSBCom;
            return cu;
        }

        /// <summary>
        /// A non-empty PublicIp wins, so a unit reached through a public address uses it in place
        /// of IpAdres.
        /// </summary>
        private string GetConnectionIp()
        {
            if (!String.IsNullOrEmpty(PublicIp))
                return PublicIp;
            return IpAdres;
        }

        /// <summary>
        /// Only a positive PublicPort overrides PortNr; the default 0 keeps the local port.
        /// </summary>
        public int GetConnectionPortNr()
        {
            if (PublicPort > 0)
                return PublicPort;
            return PortNr;
        }

        /// <summary>
        /// SHA-1 of the ASCII bytes of the serial, Base64-encoded, always gives a 28-character
        /// string, since 20 hash bytes become 28 Base64 characters with padding. A null serial is
        /// hashed as an empty string.
        /// </summary>
        public string GetPassword()
        {
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            byte[] sha1bites = sha1.ComputeHash(Encoding.ASCII.GetBytes(SerialNumber??""));
            string pw = Convert.ToBase64String(sha1bites);
            return pw;
        }

        /// <summary>
        /// Maps 1 to 10 to the letters A to J; every other number, including 0, gives an empty
        /// string.
        /// </summary>
        public static string GetCentralUnitName(int id)
        {
            switch (id)
            {
                case 1:
                    return "A";
                case 2:
                    return "B";
                case 3:
                    return "C";
                case 4:
                    return "D";
                case 5:
                    return "E";
                case 6:
                    return "F";
                case 7:
                    return "G";
                case 8:
                    return "H";
                case 9:
                    return "I";
                case 10:
                    return "J";
                default:
                    return "";
            }
        }

        internal string GetConfigString()
        {
            string ssn = SerialNumber;
            if (!_connectedOnTranmit)
                ssn = "0";
            
            // Space-separated line: "M", Nr, MAC, serial, TDS type text, IP and port; e.g. Nr 1 of
            // type TYPE_PICOS gives "M 1 <mac> <serial> TDS10009 <ip> <port>".
            return "M " + Nr + " " + MacAdres + " "+SerialNumber+ " " + GetTdsTypeAsString() +" "+IpAdres+" "+PortNr;
        }

        public string GetTdsTypeAsString()
        {
            return"TDS" + TdsType;
        }

        /// <summary>
        /// An empty or null serial gives 0, and so does any text Int32.Parse rejects, such as "12a"
        /// or a number past Int32 range; "42" gives 42.
        /// </summary>
        public int GetSerialNumberAsInt()
        {
            try
            {
                if (String.IsNullOrEmpty(SerialNumber))
                    return 0;
                return Int32.Parse(SerialNumber);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        
        internal string GetSettingsString(int key)
        {
            // Builds one semicolon-separated record of 17 fields: "c", the caller's key, name, Nr,
            // serial, numeric Type, MAC, IP, port, extension code, USB address, "True"/"False" for
            // IsUSBCom, then the five baud codes. Fields are not escaped, so a name containing ";"
            // adds extra fields.
            return "c;" + key + ";" + Name + ";" + Nr + ";" + SerialNumber + ";" + Type + ";" + MacAdres + ";" + IpAdres + ";" + PortNr + ";"+_extension+";"+USBAdres+";"+IsUSBCom.ToString()+";"+mBaudRates[0] +";"+ mBaudRates[1] +";"+ mBaudRates[2] +";"+ mBaudRates[3] +";"+ mBaudRates[4];
        }

        /// <summary>
        /// TYPE_PICOS allows one autobus. TYPE_MICROS and TYPE_MICROS_PLUS allow two, or four with
        /// the AUTO_2 extension. Any other type, TYPE_MICROS_4MB included, allows none.
        /// </summary>
        public int GetMaxAutobusNumber()
        {
            switch (Type)
            {
                case DoipTable.TYPE_PICOS:
                    return 1;
                case DoipTable.TYPE_MICROS:
                case DoipTable.TYPE_MICROS_PLUS:
                    if (_extension == AUTO_2)
                        return 4;
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns 1..max; e.g. TYPE_MICROS with AUTO_2 gives [1,2,3,4], and a type with max 0
        /// gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<int> GetAvailableAutobusNumbers()
        {
            System.Collections.Generic.List<int> lijst = new System.Collections.Generic.List<int>();
            for (int i = 1; i <= GetMaxAutobusNumber(); i++)
                lijst.Add(i);
            return lijst;
        }

        /// <summary>
        /// Returns null when neither public nor local IP is set; otherwise resolves the connection
        /// address through DNS and takes the first address returned. Dns.GetHostAddresses throws if
        /// resolution fails.
        /// </summary>
        public string GetIpAdres()
        {
            string ip = GetConnectionIp();
            if (String.IsNullOrEmpty(ip))
                return null;
            string host = Dns.GetHostAddresses(GetConnectionIp())[0].ToString();
            if (host == null)
            {
                return "";
            }
            
            return host;
        }

        public string ToLongString()
        {
            // E.g. Nr 2 named "Hall" gives "B: Hall".
            string result = ToString()+": ";
            return result + Name;
        }

        public string ToString()
        {
            return GetCentralUnitName(Nr);
        }

        /// <summary>
        /// Adds one block of rows to the print element, using labels looked up from two resource
        /// sets. The unit letter appears in the header only when the table holds more than one
        /// central. The extension row is skipped for TYPE_PICOS, and IP and port are skipped when
        /// the unit talks over USB.
        /// </summary>
        public void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int page) 
        {
            System.Resources.ResourceManager rchf = new System.Resources.ResourceManager("be.cyladex.prosoft.forms.FormHardware", System.Reflection.Assembly.GetEntryAssembly());
            System.Resources.ResourceManager rchh = new System.Resources.ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(ProsoftNames).Assembly);
            if (tabel.Centrales.Count == 1)
                element.AddData(rchh.GetString("DoipCentral"), "", APrintElement.BOLD, 1);
            else
                element.AddData(rchh.GetString("DoipCentral"), ToString(), APrintElement.BOLD, 1);
            element.AddBlankLine();
            string centralT = rchf.GetString("rdbMicrosPlus.Text");
            if(Type==DoipTable.TYPE_MICROS_PLUS) centralT = rchf.GetString("rdbDoip.Text");
            if(Type==DoipTable.TYPE_PICOS) centralT = rchf.GetString("rdbPicos.Text");
            element.AddData(rchh.GetString("DoipCentralType"), centralT, APrintElement.ITALIC, 10); 
            element.AddData(rchh.GetString("DoipCentralName"), Name, APrintElement.ITALIC, 10);
            if(Type!=DoipTable.TYPE_PICOS){
                string ccc = rchf.GetString("rdbNoExtension.Text");
                if(_extension==CentralUnit.AUTO_2) ccc = rchf.GetString("rdbAuto2Extension.Text");
                element.AddData(rchf.GetString("gbrExtension.Text"), ccc, APrintElement.ITALIC, 10); 
            }
            element.AddData(rchf.GetString("lblSerialNumber.Text"), SerialNumber, APrintElement.ITALIC, 10);
            if (!IsUSBCom)
            {
                element.AddData(rchf.GetString("lblIPadres.Text"), IpAdres, APrintElement.ITALIC, 10);
                element.AddData(rchf.GetString("lblPortNr.Text"), PortNr + "", APrintElement.ITALIC, 10);
            }
            element.AddData(rchf.GetString("lblMacAdres.Text"), MacAdres, APrintElement.ITALIC, 10);
            element.AddBlankLine();
        }

        public int CompareTo(Object obj)
        {
            // Returns 1 when the other unit's Nr is higher, so a sort with this comparison puts
            // higher numbers first. Any object that is not a CentralUnit, null included, compares
            // as -1.
            if (obj is CentralUnit)
            {
                CentralUnit cu = obj as CentralUnit;
                if (cu.Nr > Nr)
                    return 1;
                if (cu.Nr == Nr)
                    return 0;
            }
            return -1;
        }

        public bool HasExtention()
        {
            if (_extension == CentralUnit.AUTO_2)
                return true;
            return false;
        }

        /// <summary>
        /// Normalises the input: any code other than AUTO_2 is stored as NO_EXT. No change event is
        /// raised for the extension.
        /// </summary>
        public void SetExtention(int extention)
        {
            if (extention == CentralUnit.AUTO_2)
                _extension = CentralUnit.AUTO_2;
            else _extension = CentralUnit.NO_EXT;
        }

        public void SetConnected(bool connected)
        {
            _connectedOnTranmit = connected;
        }

        /// <summary>
        /// Does nothing when no handler is attached, so setters are safe to call during
        /// construction.
        /// </summary>
        private void FireOnPropertyChanged(string property)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this,new PropertyChangedEventArgs(property));
        }
        private void FirePreviewPropertyChanged(string property, object oldValue, object newValue)
        {
            if (PreviewPropertyChanged == null)
                return;
            PreviewPropertyChanged(this, new PreviewPropertyChangedEventArgs(property, oldValue,newValue));
        }

       

        /// <summary>
        /// A unit always prints on a single page.
        /// </summary>
        public int RequiredPages
        {
            get { return 1; }
        }
    }
}
