/*
 * Represents a door phone that can have a camera stream and a phone call ID. It exposes bindable
 * properties that validate input and raise PropertyChanged, including for derived flags such as
 * HasCamera. The same state is serialized three ways: WriteToNbt and InitFromNbt use a
 * semicolon-separated line in a fixed field order, WriteToXml writes attributes, and
 * GetExtraScreenBytes packs URL, credentials and codec into up to four byte records. CheckUrl
 * normalizes the URL before cloning, printing and each write, so every output sees a URL with a
 * scheme.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Xml;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    public class TTVideoDoorPhone : TTMultiRoomScreenDevice, be.cyladex.print.print.IPrintable, IXMLWritable, INotifyPropertyChanged, INbtWritable
    {
        public const string CLOUD_PORT_PROPERTY = "CloudPort";

        public int RequiredPages { get { return 1; } }

        /// <summary>
        /// Null or empty names are ignored, yet the change is still announced, so a bound editor
        /// re-reads and shows the name that was kept.
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                if (value != null && value.Equals("") == false)
                {
                    base.Name = value;    
                }
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Text rejected by DtmfChecker.CheckDtmfText is not stored, but the notification still
        /// fires so the binding falls back to the stored value. DTMFStop and DTMFTalk follow the
        /// same pattern.
        /// </summary>
        public string DTMFDoor
        {
            get { return mDTMFDoor; }
            set 
            {
                if (mDTMFDoor != value)
                {
                    if (DtmfChecker.CheckDtmfText(value))
                        mDTMFDoor = value;
                    OnPropertyChanged("DTMFDoor");
                }
            }
        }

        public string DTMFStop
        {
            get { return mDTMFStop; }
            set
            {
                if (mDTMFStop != value)
                {
                    if (DtmfChecker.CheckDtmfText(value))
                        mDTMFStop = value;
                    OnPropertyChanged("DTMFStop");
                }
            }
        }

        public string DTMFTalk
        {
            get { return mDTMFTalk; }
            set
            {
                if (mDTMFTalk != value)
                {
                    if (DtmfChecker.CheckDtmfText(value))
                        mDTMFTalk = value;
                    OnPropertyChanged("DTMFTalk");
                }
            }
        }

        /// <summary>
        /// HasCamera and HasPhoneOrCamera derive from the URL, so they are announced too.
        /// </summary>
        public string Url
        {
            get { return mUrl; }
            set 
            {
                if (mUrl != value)
                {
                    mUrl = value;
                    OnPropertyChanged("Url");
                    OnPropertyChanged("HasCamera");
                    OnPropertyChanged("HasPhoneOrCamera");
                }
            }
        }

        /// <summary>
        /// Port 0 means no port and reads as an empty string. Blank input stores 0. Text that fails
        /// int.Parse or lies outside 0..65535 lands in the catch and leaves mCloudPort as it was;
        /// the notification then makes the view re-read it. Example: "70000" throws, so the old
        /// port stays.
        /// </summary>
        public string CloudPort {
            get { return mCloudPort == 0 ? "" : "" + mCloudPort; }
            set { 
                try
                {
                    int cloudPort = 0;
                    if (value != null && value.Trim().Length > 0)
                        cloudPort = int.Parse(value);
                    if (cloudPort < 0 || cloudPort > 65535)
                        throw new Exception();
                    if (cloudPort != mCloudPort)
                    {
                        mCloudPort = cloudPort;
                        OnPropertyChanged(CLOUD_PORT_PROPERTY);
                    }
                }
                catch (Exception)
                {
                    OnPropertyChanged(CLOUD_PORT_PROPERTY);
                }
            }
        }

        /// <summary>
        /// -1 stands for no call ID and reads as empty; blank input clears it back to -1.
        /// Unparsable text keeps the old value and re-announces it. Each change also refreshes
        /// HasPhone and HasPhoneOrCamera.
        /// </summary>
        public string CallID
        {
            get { return mCallID == -1 ? "" : "" + mCallID; }
            set
            {
                try
                {
                    int callid = -1;
                    if (value != null && value.Trim().Equals("") == false)
                        callid = int.Parse(value);
                    if (mCallID != callid)
                    {
                        mCallID = callid;
                        OnCallIDPropertyChanged();
                    }
                }
                catch (Exception)
                {
                    OnCallIDPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Codec values stored in mCodec and written as a number to the screen bytes, the XML and
        /// the NBT line.
        /// </summary>
        private static byte CODEC_STILL_IMAGE = 0;
        private static byte CODEX_MJPEG_STREAM = 1;

        /// <summary>
        /// The pair behaves like radio buttons: assigning true selects the codec and notifies both
        /// flags, while assigning false changes nothing.
        /// </summary>
        public bool IsStillImage { get { return mCodec == CODEC_STILL_IMAGE; } set { if (value) { mCodec = CODEC_STILL_IMAGE; OnCodecPropertyChanged(); } } }
        public bool IsJpegStream { get { return mCodec == CODEX_MJPEG_STREAM; } set { if (value) { mCodec = CODEX_MJPEG_STREAM; OnCodecPropertyChanged(); } } }

        private byte mCodec = 0;
        public TTFncSet mFncSet = new TTFncSet();
        private string mDTMFDoor = "";
        private string mDTMFStop = "";
        private string mDTMFTalk = "";
        private string mUrl = "";
        private int mCloudPort = 0;
        private int mCallID = -1;

        /// <summary>
        /// Credentials go to the screen bytes as ASCII with a one-byte length prefix, and to XML
        /// and NBT as plain text fields.
        /// </summary>
        private string mUserName = "";
        private string mPassWord = "";

        public string UserName
        {
            get
            {
                return mUserName;
            }
            set
            {
                if (mUserName.Equals(value) == false)
                {
                    mUserName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        public string PassWord
        {
            get
            {
                return mPassWord;
            }
            set
            {
                if (mPassWord.Equals(value) == false)
                {
                    mPassWord = value;
                    OnPropertyChanged("PassWord");
                }
            }
        }

        /// <summary>
        /// Derived flags with no backing fields; the Url and CallID setters raise their
        /// notifications.
        /// </summary>
        public bool HasCamera
        {
            get { return Url != ""; }
        }

        public bool HasPhone
        {
            get { return mCallID != -1; }
        }

        public bool HasPhoneOrCamera
        {
            get { return HasPhone || HasCamera; }
        }

        /// <summary>
        /// Both constructors start with an empty room list; the parameterless one gives an empty
        /// name and number 0.
        /// </summary>
        public TTVideoDoorPhone(string name, short nr)   
            : base(name, (byte)12, new List<int>(), 0, 218, nr)
        {
            
        }

        public TTVideoDoorPhone()
            : base("", (byte)12, new List<int>(), 0, 218, 0)
        {
        }

        /// <summary>
        /// CheckUrl runs first so the copy receives the normalized URL. Strings pass through the
        /// public setters, so the DTMF codes are checked again. CallID goes through its string form
        /// and back, while codec and cloud port are set on the fields directly. The copy starts
        /// with no PropertyChanged subscribers.
        /// </summary>
        public override object Clone()
        {
            CheckUrl();
            TTVideoDoorPhone pd = new TTVideoDoorPhone(string.Copy(Name), mAdres.mNr);
            foreach (int r in Room)
                pd.Room.Add(r);
            pd.mFncSet = mFncSet.Clone();
            pd.DTMFDoor = string.Copy(DTMFDoor);
            pd.DTMFTalk = string.Copy(DTMFTalk);
            pd.DTMFStop = string.Copy(DTMFStop);
            pd.Url = string.Copy(Url);
            pd.UserName = string.Copy(UserName);
            pd.PassWord = string.Copy(PassWord);
            pd.CallID = CallID;
            pd.mCodec = mCodec;
            pd.mCloudPort = mCloudPort;
            return pd;
        }

        /// <summary>
        /// Builds the options line: "o" followed by ";" and each room number. For example, rooms 3
        /// and 7 give "o;3;7", and no rooms give "o".
        /// </summary>
        internal string GetOptionsString()
        {
            string result = "o";
            foreach (int r in Room)
            {
                result = result + ";" + r;
            }
            return result;
        }

        /// <summary>
        /// Reverses GetOptionsString. It returns unless the first field is "o", then appends each
        /// parsable number to Room and skips bad entries. Rooms already in the list are not cleared
        /// first.
        /// </summary>
        internal void SetOptionsString(string[] sets)
        {
            if (sets[0] != "o")
                return;
            int i = 1;
            while (i < sets.Length)
            {
                try
                {
                    Room.Add(int.Parse(sets[i]));
                }
                catch (Exception)
                {
                }
                i++;
            }
        }

        public override bool IsScreenAble()
        {
            return HasCamera;
        }

        /// <summary>
        /// Packs the camera settings into records keyed by a TTAdres whose first byte numbers the
        /// record from 1 to 4. Each record is added as soon as it is built. If anything throws, for
        /// example the Uri constructor on an empty or relative URL, the catch returns the records
        /// added so far, possibly none.
        /// </summary>
        internal SortedList<TTAdres, List<byte>> GetExtraScreenBytes()
        {
            SortedList<TTAdres, List<byte>> list = new SortedList<TTAdres, List<byte>>();
            CheckUrl();
            try
            {
                List<byte> flist = new List<byte>();
                // Record 1 holds the address bytes, the codec, and the port as two bytes in the
                // machine's byte order. Then come four zero bytes, the function set's address and
                // function, and the user name and password, each preceded by a one-byte length.
                TTAdres fAdres = new TTAdres((byte)1, Fnc, Load);
                flist.AddRange(fAdres.GetScreenBytes());
                flist.Add(mCodec);

                // Uri supplies the scheme's default port when none is given, so an http URL
                // without a port yields 80.
                Uri url = new Uri(Url);
                flist.AddRange(BitConverter.GetBytes((short)url.Port));
                for (int i = 0; i < 4; i++)
                    flist.Add(0);
                flist.AddRange(mFncSet.GetTTAdres().GetScreenBytes());
                flist.Add(mFncSet.mFnc);
                flist.Add((byte)UserName.Length);
                flist.AddRange(Encoding.ASCII.GetBytes(UserName));
                flist.Add((byte)PassWord.Length);
                flist.AddRange(Encoding.ASCII.GetBytes(PassWord));

                list.Add(fAdres, flist);

                // Record 2: the address, three zero bytes, then the host name in ASCII.
                TTAdres fAdres2 = new TTAdres((byte)2, Fnc, Load);
                List<byte> flist2 = new List<byte>();
                flist2.AddRange(fAdres2.GetScreenBytes());
                for (int i = 0; i < 3; i++)
                    flist2.Add(0);
                string host = url.Host;
                if (host.StartsWith("http://"))
                    host = host.Substring(7);
                flist2.AddRange(Encoding.ASCII.GetBytes(host));
                list.Add(fAdres2, flist2);

                // Record 3 holds the path and query without the leading slash. Before them come
                // the index of '?' in that text (or 0xff when there is no query) and two zero
                // bytes.
                TTAdres fAdres3 = new TTAdres((byte)3, Fnc, Load);
                List<byte> flist3 = new List<byte>();
                flist3.AddRange(fAdres3.GetScreenBytes());
                string query = url.PathAndQuery;
                if (query.StartsWith("/"))
                    query = query.Substring(1);
                if (query.Contains("?"))
                    flist3.Add((byte)query.IndexOf('?'));
                else
                    flist3.Add((byte)0xff);
                for (int i = 0; i < 2; i++)
                    flist3.Add(0);
                byte[] qbyte = Encoding.ASCII.GetBytes(query);
                // Payloads under 100 bytes fit in record 3. Otherwise the first 100 bytes go to
                // record 3 and the rest, after three zero bytes, to record 4. For example, 130
                // bytes split into 100 + 30, and exactly 100 bytes leaves record 4 with no
                // payload.
                if (qbyte.Length < 100)
                {
                    flist3.AddRange(qbyte);
                    list.Add(fAdres3, flist3);
                }
                else
                {
                    byte[] qbyte1 = new byte[100];
                    Array.Copy(qbyte, qbyte1, 100);
                    flist3.AddRange(qbyte1);
                    list.Add(fAdres3, flist3);
                    TTAdres fAdres4 = new TTAdres((byte)4, Fnc, Load);
                    List<byte> flist4 = new List<byte>();
                    flist4.AddRange(fAdres4.GetScreenBytes());
                    for (int i = 0; i < 3; i++)
                        flist4.Add(0);
                    byte[] qbyte2 = new byte[qbyte.Length - 100];
                    Array.Copy(qbyte, 100, qbyte2, 0, qbyte2.Length);
                    flist4.AddRange(qbyte2);
                    list.Add(fAdres4, flist4);
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        public void CheckUrl()
        {
            if (Url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)==false && Url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)==false && Url.Trim().Equals("")==false)
                Url = "http://" + Url;
        }

        public int getCodec()
        {
            return mCodec;
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { mFncSet };
        }

        /// <summary>
        /// Labels come from the FormIPCamera resources in the entry assembly. Camera settings print
        /// only when there is a URL. The phone block prints when either a phone or a camera is
        /// present. Within it, the call ID and DTMF lines need a phone and non-empty codes, and the
        /// function line needs a non-zero mFncSet.mFnc.
        /// </summary>
        public void Print(be.cyladex.print.print.PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            System.Resources.ResourceManager rsm = new System.Resources.ResourceManager("be.cyladex.prosoft.forms.FormIPCamera", System.Reflection.Assembly.GetEntryAssembly());
            CheckUrl();
            element.AddText(Name, 4, 1);
            element.AddBlankLine(6);
            if (HasCamera)
            {
                element.AddText(rsm.GetString("grbVideoSettings.Text"), 3, 1);
                element.AddText(new string[] { rsm.GetString("lblUrl.Text"), Url }, new int[] { 10, 150 }, 5);
                element.AddText(new string[] { rsm.GetString("lblCloudAccessPort.Text"), CloudPort }, new int[] { 10, 150 }, 5);
                string codec = rsm.GetString("rdbStillImage.Text");
                if (mCodec == CODEX_MJPEG_STREAM)
                    codec = rsm.GetString("rdbServerStreaming.Text");
                element.AddText(new string[] { rsm.GetString("lblVideoMode.Text"), codec }, new int[] { 10, 150 }, 5);
                element.AddBlankLine(6);
            }
            if (HasPhoneOrCamera)
            {
                element.AddText(rsm.GetString("grbPhoneSettings.Text"), 3, 1);
                if (HasPhone)
                {
                    element.AddText(new string[] { rsm.GetString("lblCallID.Text"), CallID }, new int[] { 10, 150 }, 5);
                    if (DTMFTalk.Equals("") == false)
                        element.AddText(new string[] { rsm.GetString("lblDtmfTalk.Text"), DTMFTalk }, new int[] { 10, 150 }, 5);
                    if (DTMFStop.Equals("") == false)
                        element.AddText(new string[] { rsm.GetString("lblDtmfStopTalk.Text"), DTMFStop }, new int[] { 10, 150 }, 5);
                    if (DTMFDoor.Equals("") == false)
                        element.AddText(new string[] { rsm.GetString("lblDtmfDoor.Text"), DTMFDoor }, new int[] { 10, 150 }, 5);
                }
                if (mFncSet.mFnc != 0)
                {
                    element.AddText(new string[] { rsm.GetString("lblFunction.Text"), tabel.GetDisplayString(mFncSet) }, new int[] { 10, 150 }, 5);
                }
                element.AddBlankLine(6);
            }

            // Room names print eight per line. A room the table lookup cannot resolve is skipped
            // by the catch and not counted. Only the final partial line has its trailing separator
            // trimmed.
            if (Room.Count > 0)
            {
                element.AddText(rsm.GetString("btnRooms.Text"), 3, 1);
                string roomText = "";
                int lgh = 0;
                foreach (int r in Room)
                {
                    try
                    {
                        roomText = roomText + tabel.rooms[r].Name + ", ";
                        lgh++;
                        if (lgh == 8)
                        {
                            element.AddText(roomText, 5, 10);
                            lgh = 0;
                            roomText = "";
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                if (lgh > 0)
                    element.AddText(roomText.TrimEnd(' ', ','), 5, 10);
                element.AddBlankLine(6);
            }
            element.AddBlankLine(6);
        }

        /// <summary>
        /// Writes one VIDEO_DOOR_PHONE element. The function set passes through
        /// CheckTTFncSetForWrite, and its central, function and load go out as separate attributes.
        /// The cloudport attribute uses the string property, so an unset port is written empty.
        /// </summary>
        public void WriteToXml(System.Xml.XmlTextWriter writer)
        {
            CheckUrl();
            writer.WriteStartElement("VIDEO_DOOR_PHONE");
            writer.WriteAttributeString("key", "" + mAdres.mNr);
            writer.WriteAttributeString("call_id", "" + mCallID);
            writer.WriteAttributeString("url", Url);
            writer.WriteAttributeString("name", Name);
            TTFncSet fs = mFncSet.CheckTTFncSetForWrite();
            writer.WriteAttributeString("cen", "" + fs.mCentrale);
            writer.WriteAttributeString("fnc", "" + fs.mFnc);
            writer.WriteAttributeString("ld", "" + fs.Load);
            writer.WriteAttributeString("dtmf", DTMFDoor);
            writer.WriteAttributeString("dtmfTalk", DTMFTalk);
            writer.WriteAttributeString("dtmfStop", DTMFStop);
            writer.WriteAttributeString("username", UserName);
            writer.WriteAttributeString("password", PassWord);
            writer.WriteAttributeString("videocodec", "" + mCodec);
            writer.WriteAttributeString("cloudport", CloudPort);
            writer.WriteEndElement();
        }

        public void ReadFromXml(XmlNode xmlNode)
        {
        }

        #region System.ComponentModel.INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when someone has subscribed.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Both codec flags depend on mCodec, so both are announced.
        /// </summary>
        private void OnCodecPropertyChanged()
        {
            OnPropertyChanged("IsJpegStream");
            OnPropertyChanged("IsStillImage");
        }

        private void OnCallIDPropertyChanged()
        {
            OnPropertyChanged("CallID");
            OnPropertyChanged("HasPhone");
            OnPropertyChanged("HasPhoneOrCamera");
        }

        #endregion

        #region INbtWritable Members

        /// <summary>
        /// Writes three lines in order: the "v" data line, the options line, and the function set
        /// line tagged 'f'. The data fields follow the order in which InitFromNbt reads them, index
        /// 1 to 11.
        /// </summary>
        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            CheckUrl();
            stwr.WriteData("v", this.mAdres.mNr, this.Name, this.mUrl, this.mCallID, this.mDTMFDoor, this.mDTMFTalk, this.UserName, this.PassWord, this.mCodec,this.mDTMFStop,CloudPort);

            stwr.WriteLine(GetOptionsString());
            TTFncSet ttfncOut2 = mFncSet.CheckTTFncSetForWrite();
            stwr.WriteLine(ttfncOut2.GetNbtString('f'));
        }

        /// <summary>
        /// Parses the "v" line split on ';'. Fields 1 to 4 are required; later ones are read only
        /// when present, so shorter lines still load. Field 5 is the door DTMF; 6 to 9 are read
        /// together (talk DTMF, user, password, codec); 10 is the stop DTMF and 11 the cloud port.
        /// Name, URL, DTMF codes and port go through the setters with their checks. Number, call ID
        /// and codec are assigned directly, without notification.
        /// </summary>
        public void InitFromNbt(string line, int version)
        {
            string[] sets = line.Split(';');
            mAdres.mNr = short.Parse(sets[1]);
            Name = sets[2];
            Url = sets[3].Trim();
            mCallID = int.Parse(sets[4]);
            if (sets.Length > 5)
                DTMFDoor = sets[5].Trim();
            if (sets.Length > 6)
            {
                DTMFTalk = sets[6].Trim();
                UserName = sets[7].Trim();
                PassWord = sets[8].Trim();
                mCodec = byte.Parse(sets[9]);
            }
            if (sets.Length > 10)
                DTMFStop = sets[10].Trim();
            if (sets.Length > 11)
                CloudPort = sets[11].Trim();
            CheckUrl();
        }

        public void ProcesLineFromNbt(DoipTable table, string line, int version, bool fixAudioZoneLoad = false)
        {
        }

        #endregion
    }

    
}
