/*
 * Decodes one module's reply from a bus scan into a status record, checks it against the matching
 * definition from the interface list, and presents the result as a grid row and a list of status
 * lines. The constructor parses the raw bytes. SetInterface must then be called with the matching
 * TTInterface or with null: it fills the name, status and info strings and decides whether the row
 * is shown at all. Upgrade state comes from a .ver text file and .bin part files under the startup
 * folder, chosen by mTDS, and becomes one InterfaceUpgradePartInfo per table. DoUpgrade starts an
 * upgrade from the parts marked for inclusion, and each progress packet then passes through
 * ProcessUpgradeReport, which updates the part, the total progress and the stored row until the
 * part mask is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using be.cyladex.prosoft.forms.Controls;
using be.cyladex.nbtfile.doip;
using be.cyladex.dalitable.dalitable;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.classes
{
    public class InterfaceStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// Bit flags tested against status byte 1 (mStatusBytes[1]), and several can be set at
        /// once. STATUS_ADC_MALFUNCTION, equal to 16, also serves as the loop bound over part
        /// numbers 0 to 15 in CalculateTotalUpgradeSize.
        /// </summary>
        private const int STATUS_TSENS_MALFUNCTION =         0x0001;
        private const int STATUS_DCDC_OVERHEAT =             0x0002;
        private const int STATUS_EXTERNAL_OVERRIDE =         0x0004;
        private const int STATUS_VOLTAGE_TOLOW =             0x0008;
        private const int STATUS_ADC_MALFUNCTION =           0x0010;
        private const int STATUS_MOTION_MALFUNCTION =        0x0020;
        
                           

        /// <summary>
        /// Description texts for the lines built by GetRegisterStatusList; the second column of
        /// each line names the specific problem.
        /// </summary>
        private static string INT_MALFUNCTION                = "Interface Malfunction";
        private static string INT_ERROR                      = "Interface Error";
        private static string INT_MESSAGE                    = "Interface Message";
        private static string INT_WARNING                    = "Interface Warning";

        /// <summary>
        /// Status bytes copied from the reply after its fixed header: index 1 holds the flag bits
        /// and index 2 the bus voltage in tenths of a volt. It stays null when the reply carries
        /// none, and GetDataGridViewRow uses that to choose between a plain row and one with a
        /// Details button.
        /// </summary>
        private byte[] mStatusBytes = null;
        /// <summary>
        /// Fifteen version bytes. Index 0 comes from reply byte 6, and indexes 1 to 14 are filled
        /// only from long replies. Table numbers in the .ver file index into this array.
        /// </summary>
        private byte[] mVersieBytes = null;
        /// <summary>
        /// Type number with bit 15 removed, where 0 means no module answered. It selects which .ver
        /// and .bin files are read.
        /// </summary>
        public int mTDS;            // UPGRADING update the TDS when upgrading the interface
        public BusAdres mAdres;
        private string mName;
        private string StatusString;
        /// <summary>
        /// Bus result code from the reply. Codes 0 to 100 are treated as answered, and non-zero
        /// ones are shown as a number of tries. Higher codes are errors described by
        /// GetErrorString.
        /// </summary>
        internal byte mError;
        /// <summary>
        /// Set to 0 when mTDS is 0, to 2 when bit 15 of the two-byte type number was set, and to 1
        /// otherwise. It is compared with the definition's index in hasIndexError.
        /// </summary>
        internal byte mIndex;
        /// <summary>
        /// Reference-only marker placed in the progress cell's Tag, so DoUpdateMemoryReport can
        /// find that cell among the row's cells.
        /// </summary>
        object _memoryCellTracker = new object(); 
        
        private TTInterface mInterface = null;
        /// <summary>
        /// Row last built by GetDataGridViewRow; the upgrade and memory progress methods write into
        /// it later.
        /// </summary>
        private DataGridViewRow mRow = null;
        
        private string InfoString = "";
        /// <summary>
        /// Position of the version/upgrade cell in the row built by GetDataGridViewRow, after
        /// address, name, status and info.
        /// </summary>
        static int UPGRADE_COLUMN_INDEX = 4;

        //UPGRADING
        private bool mRelevantInfo = false;
        /// <summary>
        /// Filled only from replies of 25 bytes or more, otherwise left at 0.
        /// </summary>
        internal byte HWversion = 0;
        internal byte TableVersion = 0;
        /// <summary>
        /// Bit mask of parts being upgraded, with bit n for part n. It is read from the reply or
        /// set by DoUpgrade, and cleared part by part in ProcessUpgradeReport. Any non-zero value
        /// means an upgrade is in progress.
        /// </summary>
        public int mUpgrading = 0;
        /// <summary>
        /// Memory transfer state from the reply. Values 1, 2 and 3 are shown as Waiting, Ready and
        /// Error in the progress cell; any other value leaves the cell blank.
        /// </summary>
        private byte memoryProgressStatus = 0;

        private int mTotalUpgradeProgress;
        /// <summary>
        /// Percentage of TotalUpgradeSize sent so far. Its setter raises PropertyChanged under
        /// TotalProgressPropertyName so that bound controls refresh.
        /// </summary>
        public int TotalUpgradeProgress
        {
            get { return mTotalUpgradeProgress; }
            private set
            {
                mTotalUpgradeProgress = value;
                RaisePropertyChanged(TotalProgressPropertyName);
            }
        }

        /// <summary>
        /// One entry per numbered table in the .ver file. The IncludeInUpgrade flags decide which
        /// bits DoUpgrade sends.
        /// </summary>
        public List<InterfaceUpgradePartInfo> UpgradeParts = new List<InterfaceUpgradePartInfo>();
        /// <summary>
        /// Sum of the .bin file sizes of all parts set in mUpgrading. A value of 0 means not yet
        /// computed, or no files present.
        /// </summary>
        private long TotalUpgradeSize;
        
        public event UpgradeStartReportHandler UpgradeStartEvent;
        public event UpgradeFinishedHandler UpgradeFinishedEvent;
        private static ResourceManager RsmText = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(ProsoftNames).Assembly);

        /// <summary>
        /// Byte layout: 0 to 2 are the area, subnet and number of the address, 3 is the bus result
        /// code, 4 and 5 hold the big-endian type number and 6 the first version byte. Replies of 8
        /// to 24 bytes carry only status bytes, from index 7. Replies of 25 bytes or more carry
        /// version bytes 1 to 14 at 7 to 20, hardware and table version at 21 and 22, the upgrade
        /// mask at 23 and 24, memory state at 25 and status bytes from 26. At least 7 bytes are
        /// required.
        /// </summary>
        public InterfaceStatus(byte[] data)
        {
            // name is derived from mTDS in SetInterface()
            mName = "???";
            StatusString = RsmText.GetString("OK");
            int Area = (int)data[0];
            int Subnet = (int)data[1];
            int Number = (int)data[2];
            if (Number < 0) Number += 256;
            mError = data[3];
            mAdres = new BusAdres(Area, Subnet, Number);
            // Example: bytes 0x80 and 0x2A give 32810. Bit 15 is set, so mIndex becomes 2, and the
            // masking below leaves mTDS at 42.
            mTDS = data[4] * 256 + data[5];
            mIndex = 1;

            if ((mTDS & 0x8000) != 0) // test increased precisions bit
            {
                mIndex = 2;
            }
            if (mTDS == 0) // "interface not found"
            {
                mIndex = 0;
            }
            else // remove increased precision bit
            {
                mTDS &= 0x7FFF;
            }

            mVersieBytes = new byte[15];
            mStatusBytes = null;

            mVersieBytes[0] = data[6];
            
            if (data.Length > 7)
            {
                // A reply shorter than 25 bytes holds no extended version block, so everything
                // after byte 6 is treated as status.
                if (data.Length < 25)
                {
                    mStatusBytes = new byte[data.Length - 7];
                    Array.Copy(data, 7, mStatusBytes, 0, mStatusBytes.Length);
                }
                else
                {
                    Array.Copy(data, 7, mVersieBytes, 1, 14);
                    HWversion = data[21];
                    TableVersion = data[22];
                    // Big-endian: bytes 0x00 and 0x05 give mask 5, so parts 0 and 2 are being
                    // upgraded.
                    mUpgrading = data[23] << 8 | data[24];
                    if (data.Length > 25) memoryProgressStatus = data[25];


                    if (data.Length > 26)
                    {
                        mStatusBytes = new byte[data.Length - 26];
                        Array.Copy(data, 26, mStatusBytes, 0, mStatusBytes.Length);
                    }
                }
            }

            // Parts are built here from the .ver file and current mUpgrading; SetExistingInterface
            // rebuilds them when it supplies the TDS of a module that reported none.
            SortedList<int, bool> UpgradeFlags = this.GetUpgradeInfo();

            // The sorted list yields tables in ascending order, so UpgradeParts is ordered by part
            // number.
            foreach (KeyValuePair<int, bool> kvp in UpgradeFlags)
            {
                UpgradeParts.Add(new InterfaceUpgradePartInfo(kvp.Key, kvp.Value));
            }
        }

        

        /// <summary>
        /// Must be called after construction and before GetDataGridViewRow. A null argument means
        /// no definition matches the reported type number.
        /// </summary>
        public void SetInterface(TTInterface interf)
        {
            mRelevantInfo = true;
            if (interf != null) SetExistingInterface(interf);
            else SetEmptyInterface();
        }

        private void SetEmptyInterface()
        {
            mInterface = null;
            // A module that answered but has no matching definition is reported as an error,
            // naming the reported type and part when a type was given.
            if (mError <= 100)
            {
                StatusString = RsmText.GetString("ERROR");
                InfoString = RsmText.GetString("InterfaceFound");
                if (mTDS != 0)
                {
                    if (mIndex == 1) InfoString += " (TDS" + mTDS + ")";
                    else InfoString += " (TDS" + mTDS + ", second part)";
                }
            }
            else
            {
                // 111 : not found
                if (mError != 111 && mError != 128) // 111 is not found 128 = normal operation without interface at address
                {
                    // Any other code above 100 is shown as a numbered bus error. Codes 111 and 128
                    // instead clear mRelevantInfo, so GetDataGridViewRow returns null and the
                    // address is left out of the grid.
                    StatusString = RsmText.GetString("ERROR");
                    InfoString = String.Format(RsmText.GetString("BUS_ERROR_NR"), mError);
                }
                else
                {
                    mRelevantInfo = false;
                }
            }
        }

        private void SetExistingInterface(TTInterface interf)
        {
            mInterface = interf;
            
            //Temp upgrade file needs to update the TDS number. It is already sent to the
            //upgrader, but not to the interface, because it has an invalid memory.

            if(mUpgrading != 0 && mTDS == 0)
            {
                // The .ver and .bin paths depend on mTDS, so the parts are rebuilt once the
                // definition supplies the type number.
                mTDS = interf.mTDS;
                UpgradeParts.Clear();
                foreach (KeyValuePair<int, bool> kvp in this.GetUpgradeInfo())
                {
                    UpgradeParts.Add(new InterfaceUpgradePartInfo(kvp.Key, kvp.Value));
                }
            }
            // The name is always taken from the definition, even when its type number differs from
            // the reported one.
            mName = "TDS" + interf.mTDS + " " + interf.mName;
            if (mError <= 100)
            {
                // For codes 1 to 100 the info text starts with the try count. The branches below
                // may append to it or replace it.
                if (mError != 0) InfoString = String.Format(RsmText.GetString("NumberOfTries") + ", ", mError);
                // A type mismatch is checked before a part mismatch, so at most one of the two is
                // reported.
                if (hasTDSError())
                {
                    bool showError = true;
                    if (mTDS == 15018 || mTDS == 15017) // for these backwards compatibility exists(update release v25 for v24.2done)
                    {
                        showError = false;
                    }
                    if (showError)
                    {
                        StatusString = RsmText.GetString("ERROR");
                        InfoString += String.Format(RsmText.GetString("TDSFound"), "TDS" + mTDS);
                    }
                }
                else if (hasIndexError())
                {
                    StatusString = RsmText.GetString("ERROR");
                    // Type 13610 with version byte 0 below 4, matched to a definition with index
                    // 2, counts as OK even though the indexes differ.
                    if (mTDS == 13610 && GetVersion(0) < 4 && interf.mIndex == 2)
                    {
                        StatusString = RsmText.GetString("OK");
                    }
                    else
                    {
                        if (mIndex == 1)
                        {
                            InfoString = RsmText.GetString("InterfaceFound");
                            if (mTDS != 0) InfoString += " (TDS" + mTDS + ", first part)";
                        }
                        else
                        {
                            InfoString = RsmText.GetString("InterfaceFound");
                            if (mTDS != 0) InfoString += " (TDS" + mTDS + ", second part)";
                        }
                    }
                }
            }
            else
            {
                // Codes above 100 put the code in the status text and its description, from
                // GetErrorString with interf true, in the info text.
                StatusString = RsmText.GetString("ERROR") + " (" + mError + ")";
                InfoString = GetErrorString(mError, true);
            }
        }

        /// <summary>
        /// True when no definition is set, or when the reported index is non-zero and differs from
        /// the definition's. A reported index of 0 never conflicts.
        /// </summary>
        private bool hasIndexError()
        {
            if (mInterface == null) return true;
            else if (mIndex != 0 && mIndex != mInterface.mIndex) return true;
            else return false;
        }
        /// <summary>
        /// True when no definition is set, or when the reported type is non-zero and differs from
        /// the definition's. A reported type of 0 never conflicts.
        /// </summary>
        private bool hasTDSError()
        {
            if (mInterface == null) return true;
            else if (mTDS != 0 && mTDS != mInterface.mTDS) return true;
            else return false;
        }
        /// <summary>
        /// Maps bus result codes 101 to 127 to texts shared by interfaces and devices. Any other
        /// code goes to a resource lookup when interf is true, or to GetDeviceErrorString
        /// otherwise.
        /// </summary>
        public static string GetErrorString(byte error, bool interf)
        {
            string msg = "";
            switch (error)
            {
                case 110: msg = RsmText.GetString("DIAGNOSTICS_AUTOBUS_Busy"); break;
                case 111: msg = RsmText.GetString("InterfaceNotFound"); break;
                case 112: msg = RsmText.GetString("DIAGNOSTICS_SendTimeout"); break;
                case 113: case 114: msg = RsmText.GetString("DIAGNOSTICS_AUTOBUS_conflict"); break;
                case 120: case 121: case 122: case 123:
                case 124: case 125: case 126: case 127:
                    msg = RsmText.GetString("DIAGNOSTICS_DataCorrupt"); break;
                case 101: case 102: case 103: case 104:
                case 105: case 106: case 107: case 108: case 109: case 115:
                    msg = RsmText.GetString("DIAGNOSTICS_InternalError"); break;
                default:
                    if (interf) msg = RsmText.GetString("Status: " + error);
                    else msg = InterfaceStatus.GetDeviceErrorString(error);
                    break;
            }
            return msg;
        }
        /// <summary>
        /// Maps device status codes to short texts. Codes 5 to 9 index DaliDimmer.DALI_ERRORS,
        /// while 253 and every unlisted code give "Error: " followed by the number.
        /// </summary>
        private static string GetDeviceErrorString(byte error)
        {
            switch (error)
            {
                case 255: return "Data?";
                case 250: return "Loop?";
                case 251: return "Wait.";
                case 254: return "Sens?";
                case 252: return "Power?";
                case 240: return "Version?";
                case 249: return "Slave?";
                case 5: case 6: case 7: case 8: case 9:
                    return DaliDimmer.DALI_ERRORS[error];
                case 3: return "Central unit";
                case 4: return "Overheat";
                case 253:
                    break;
                case 10: return "HVAC error: ";
            }
            return "Error: " + error;
        }
        /// <summary>
        /// Builds the Details list: flag lines only when status byte 1 is non-zero, then a voltage
        /// line whenever a voltage can be read, so a healthy module still gets one line.
        /// </summary>
        public BindingList<InterfaceStatusLine> GetRegisterStatusList()
        {
            BindingList<InterfaceStatusLine> res = new BindingList<InterfaceStatusLine>();
            // Within the flags, a sensor fault hides the overheat bit and an AD converter fault
            // hides the low-voltage bit, because each pair is tested with else if.
            if (ContainsError())
            {
                //interface malfunction messages
                if ((mStatusBytes[1] & STATUS_TSENS_MALFUNCTION) != 0)
                    res.Add(new InterfaceStatusLine(INT_MALFUNCTION, "T sensor"));
                else if ((mStatusBytes[1] & STATUS_DCDC_OVERHEAT) != 0)
                    res.Add(new InterfaceStatusLine(INT_ERROR, "Overheat"));

                if ((mStatusBytes[1] & STATUS_EXTERNAL_OVERRIDE) != 0)
                    res.Add(new InterfaceStatusLine(INT_MESSAGE, "External override"));

                if ((mStatusBytes[1] & STATUS_MOTION_MALFUNCTION) != 0)
                    res.Add(new InterfaceStatusLine(INT_MESSAGE, "Motion detector"));

                //adc malfunction
                if (HasADConvertorError())
                {
                    // A converter fault also suppresses the voltage line, since GetAutobusVoltage
                    // returns an empty string in that case.
                    res.Add(new InterfaceStatusLine(INT_MALFUNCTION, "AD convertor"));
                }
                //warning voltage to low
                else if ((mStatusBytes[1] & STATUS_VOLTAGE_TOLOW) != 0)
                    res.Add(new InterfaceStatusLine(INT_WARNING, "AUTOBUS voltage to low"));
                
                
                
                
            }
            string s = GetAutobusVoltage();

            if( s!= "")
            {
                
                    res.Add(new InterfaceStatusLine("AUTOBUS voltage", s));
                
            }
            return res;
        }
        /// <summary>
        /// Reads byte 2 in tenths of a volt: 124 becomes 12.4, written with the current culture's
        /// decimal separator, followed by " V". It returns an empty string when there are fewer
        /// than three status bytes or the converter flag is set.
        /// </summary>
        private string GetAutobusVoltage()
        {
            if (mStatusBytes == null) return "";
            else if (mStatusBytes.Length <= 2) return "";
            else if (HasADConvertorError()) return "";
            else return (((double)mStatusBytes[2]) / 10) + " V";
        }
        /// <summary>
        /// Checks only the flag bit, not the array length. Its callers reach it either through
        /// ContainsError or after a length check of more than two bytes.
        /// </summary>
        private bool HasADConvertorError()
        {
            if (mStatusBytes == null) return false;
            else if ((mStatusBytes[1] & STATUS_ADC_MALFUNCTION) != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs at least two status bytes. Any set bit in byte 1 counts, including the override
        /// and motion message bits, and a true result colors the Details button red.
        /// </summary>
        private bool ContainsError()
        {
            if (mStatusBytes == null) return false;
            else if (mStatusBytes.Length > 1) return mStatusBytes[1] != 0;
            else return false;
        }
        
        /// <summary>
        /// Priority order is an upgrade in progress, then a newer table available, then the first
        /// version byte. For example, mVersieBytes[0] of 7 with nothing pending gives "V7", and 0
        /// gives an empty cell.
        /// </summary>
        private string GetVersionString()
        {
            if (mUpgrading != 0) return "Upgrading";
            
            else if (UpgradeAvailable()) return "Upgrade";
            else if (mVersieBytes[0] == 0) return "";
            else return "V" + mVersieBytes[0];
        }
        /// <summary>
        /// Indexes outside 0 to 14 are caught and return 0.
        /// </summary>
        public int GetVersion(int nr)
        {
            try
            {
                return mVersieBytes[nr];
            }
            catch (Exception)
            {
            }
            return 0;
        }
        public String GetName()
        {
            return mName;
        }
        private string GetAddressString()
        {
            if (mAdres == null) return "";
            else return mAdres.GetAdresString();
        }
        private bool HasStatusInfo()
        {
            return (mStatusBytes != null);
        }

        /// <summary>
        /// Builds eight cells: address, name, status, info, version/upgrade, voltage, details and
        /// memory progress. SetValues fills only the first seven, so the progress cell added
        /// afterwards gets its value separately. The row is kept in mRow for later updates.
        /// </summary>
        public DataGridViewRow GetDataGridViewRow()
        {
            if (!mRelevantInfo) return null;
            mRow = new DataGridViewRow();
            mRow.Cells.Add(new DataGridViewTextBoxCell());
            mRow.Cells.Add(new DataGridViewTextBoxCell());
            mRow.Cells.Add(new DataGridViewTextBoxCell());
            mRow.Cells.Add(new DataGridViewTextBoxCell());

            DataGridViewCell versionCell;
            // A button appears when an upgrade is running or a newer table is available. Its Tag
            // points back to this object so a click handler can reach it.
            if (mUpgrading != 0 || UpgradeAvailable())
            {
                // Upgrade button
                DataGridViewButtonCell btn = new DataGridViewButtonCell();
                btn.Tag = this;
                btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btn.Style.Padding = new Padding(5, 1, 5, 1);
                mRow.Cells.Add(btn);
            }
            else
            {
                DataGridViewTextBoxCell txt = new DataGridViewTextBoxCell();
                // The text cell is tagged whenever usable upgrade files exist, even if none of
                // them is newer.
                if (UpgradeFilesAvailable()) txt.Tag = this;
                mRow.Cells.Add(txt);
            }
            mRow.Cells.Add(new DataGridViewTextBoxCell());

            // Without status bytes the voltage and details columns stay empty. Otherwise the
            // Details button is red when ContainsError is true and light green when it is not.
            if (!HasStatusInfo())
            {
                mRow.Cells.Add(new DataGridViewTextBoxCell());
                mRow.SetValues(new Object[] { GetAddressString(), mName, StatusString, InfoString, GetVersionString(), "", "" });
            }
            else
            {
                DataGridViewButtonCell btn = new DataGridViewButtonCell();
                btn.Tag = this;
                btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btn.Style.Padding = new Padding(5, 1, 5, 1);
                if (ContainsError())
                {
                    btn.Style.BackColor = Color.Red;
                }
                else btn.Style.BackColor = Color.LightGreen;
                mRow.Cells.Add(btn);
                mRow.SetValues(new Object[] { GetAddressString(), mName, StatusString, InfoString, GetVersionString(), GetAutobusVoltage(), "Details" });
            }



            // DoUpdateMemoryReport later finds this cell through _memoryCellTracker and writes a
            // percentage into it.
            versionCell = new DataGridViewProgressCell();
            versionCell.Tag = _memoryCellTracker;
            if (memoryProgressStatus == 1) versionCell.Value = "Waiting";
            if (memoryProgressStatus == 2) versionCell.Value = "Ready";
            if (memoryProgressStatus == 3) versionCell.Value = "Error";

            mRow.Cells.Add(versionCell);
            return mRow;
        }


        /// <summary>
        /// True when the .ver file has more than two non-blank lines and the installed version
        /// meets its SW line. Any exception counts as false.
        /// </summary>
        private bool UpgradeFilesAvailable()
        {
            try
            {
                List<string> lines = GetVersionLines();
                if (lines.Count > 2)
                    if (this.SoftAndHardWareOKForUpgrade(lines)) return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Applies only to a module whose type and part match its definition and whose code is at
        /// most 100. It returns true when a numbered table line exceeds the installed byte for that
        /// table: "3:12" with mVersieBytes[3] of 10 gives true. A line that fails to parse before a
        /// newer table is found makes it return false.
        /// </summary>
        private bool UpgradeAvailable()
        {
            if (!hasTDSError() && !hasIndexError() && mError <= 100)
            { // if they belong to the same TDS
                try
                {
                    List<string> lines = GetVersionLines();
                    if (!this.SoftAndHardWareOKForUpgrade(lines)) return false;
                    foreach (string line in lines)
                    {
                        string[] s = line.Split(new char[] { ':' });
                        byte nr = byte.Parse(s[1]);
                        if (s[0] != "HW" && s[0] != "SW")
                        {
                            int table = int.Parse(s[0]);
                            if (mVersieBytes[table] < nr) return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Only SW lines are compared: "SW:12" with version byte 0 at 10 gives false. A line
        /// without a colon, or with a value outside 0 to 255, throws to the caller.
        /// </summary>
        private bool SoftAndHardWareOKForUpgrade(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string[] s = line.Split(new char[] { ':' });
                byte nr = byte.Parse(s[1]);
                if (s[0] == "SW")
                {
                    if (this.mVersieBytes[0] < nr) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps each numbered table in the .ver file to whether it should be upgraded. With no
        /// upgrade in progress, a table is flagged when its listed value differs from the installed
        /// byte in either direction. During an upgrade, the flag is bit n of mUpgrading, so mask 5
        /// flags tables 0 and 2. A failing line or a repeated table number throws, which stops the
        /// scan and returns the flags gathered so far.
        /// </summary>
        internal SortedList<int, bool> GetUpgradeInfo()
        {
            SortedList<int, bool> UpgradeFlags = new SortedList<int, bool>();

            try
            {
                List<string> lines = GetVersionLines();

                if (mUpgrading == 0) // No update in progress, so what tables require updates?
                {
                    foreach (string line in lines)
                    {
                        string[] s = line.Split(new char[] { ':' });

                        if (s[0] != "HW" && s[0] != "SW")
                        {
                            int table = int.Parse(s[0]);
                            byte nr = byte.Parse(s[1]);                            
                            UpgradeFlags.Add(table, nr != mVersieBytes[table]); // checksum is different
                        }
                    }
                }
                else // An upgrade IS in progress; so which tables were set to update?
                {
                    foreach (string line in lines)
                    {
                        string[] s = line.Split(new char[] { ':' });

                        if (s[0] != "HW" && s[0] != "SW")
                        {
                            int table = int.Parse(s[0]);
                            UpgradeFlags.Add(table, (mUpgrading & (1 << table)) != 0);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return UpgradeFlags;
        }

        /// <summary>
        /// Returns the value listed for table 0, or 0 when that line is absent or cannot be read.
        /// </summary>
        public byte GetAvailableVersion()
        {
            try
            {
                List<string> lines = GetVersionLines();
                foreach (string line in lines)
                {
                    string[] s = line.Split(new char[] { ':' });
                    if (s[0] == "0")
                    {
                        return byte.Parse(s[1]);
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;

        }
        
        
        /// <summary>
        /// Reads StartupPath\bin\tds{mTDS}\tds{mTDS}.ver, for example bin\tds42\tds42.ver when mTDS
        /// is 42, and drops empty lines. A missing or unreadable file gives an empty list. Lines
        /// are expected in key:value form.
        /// </summary>
        private List<string> GetVersionLines()
        {
            List<string> lines = new List<string>();
            try
            {
                if (File.Exists(Application.StartupPath + "\\bin\\tds" + mTDS + "\\tds" + mTDS + ".ver"))
                {
                    string[] linesArray = File.ReadAllLines(Application.StartupPath + "\\bin\\tds" + mTDS + "\\tds" + mTDS + ".ver");
                    foreach (string l in linesArray)
                    {
                        if (!l.Equals(""))
                        {
                            lines.Add(l);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return lines;
        }

        /// <summary>
        /// Size in bytes of bin\tds{mTDS}\tds{mTDS}-{p}.bin, or 0 when the file is missing or
        /// cannot be read.
        /// </summary>
        internal long GetSizeForPart(int p)
        {
            try
            {
                if (File.Exists(Application.StartupPath + "\\bin\\tds" + mTDS + "\\tds" + mTDS + "-" + p + ".bin"))
                {
                    FileInfo f = new FileInfo(Application.StartupPath + "\\bin\\tds" + mTDS + "\\tds" + mTDS + "-" + p + ".bin");
                    return f.Length;
                }

            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes the transfer percentage into the cell tagged with _memoryCellTracker: 3000 of
        /// 12000 bytes gives 25. It reads mRow, so GetDataGridViewRow must have run first.
        /// </summary>
        public void DoUpdateMemoryReport(int totalBytesToSend, int totalBytesSent)
        {
            foreach (DataGridViewCell c in mRow.Cells)
            {
                if (c == null)
                    continue;
                if (!Object.ReferenceEquals(c.Tag, _memoryCellTracker))
                    continue;

                c.Value = (int)(((float)totalBytesSent / (float)totalBytesToSend) * 100);
            }
        }

        /// <summary>
        /// mUpgrading is set before CalculateTotalUpgradeSize, because the size is summed from its
        /// bits, and before the version cell is refreshed, so that cell reads "Upgrading".
        /// Listeners of UpgradeStartEvent receive the address and the part mask.
        /// </summary>
        public void DoUpgrade()
        {
            short upgradeParam = GetUpgradeParameter();
            mUpgrading = upgradeParam;
            CalculateTotalUpgradeSize();
            if (UpgradeStartEvent != null) UpgradeStartEvent(mAdres, upgradeParam);
            if (mRow != null)
            {
                // Update version/upgrade column (not callable by StateChanged)
                mRow.Cells[UPGRADE_COLUMN_INDEX].Value = GetVersionString();
            }
        }

        /// <summary>
        /// ORs in bit n for each included part, so parts 0 and 3 give 9. It also resets
        /// TotalUpgradeProgress to 0, which means HasPartMarkedForUpgrade resets the shown progress
        /// as well.
        /// </summary>
        private short GetUpgradeParameter()
        {
            int result = 0;

            this.TotalUpgradeProgress = 0;

            foreach (InterfaceUpgradePartInfo upgradeInfo in UpgradeParts)
            {
                if (upgradeInfo.IncludeInUpgrade)
                {                    
                    result |= (1 << upgradeInfo.PartNr); // NB: technische dienst beslist dat NBTV ook partnr van 0 tot 15 nummert (zelfde als INTERFACE).
                }                
            }

            return (short)result;
        }

        public bool HasPartMarkedForUpgrade()
        {
            short upgradeParam = GetUpgradeParameter();
            return (upgradeParam != 0);
        }

        /// <summary>
        /// Sums the .bin sizes of every part whose bit is set in mUpgrading, checking bits 0 to 15.
        /// </summary>
        private void CalculateTotalUpgradeSize()
        {
            TotalUpgradeSize = 0;
            for (int i = 0; i < STATUS_ADC_MALFUNCTION; i++)
            {
                if ((mUpgrading & (1 << i)) != 0)
                {
                    TotalUpgradeSize += GetSizeForPart(i);
                }
            }
        }
        /// <summary>
        /// Report layout: byte 0 is the report type, 1 to 3 the address, 4 the part number, and
        /// from byte 5 the payload read by InterfaceUpgradePartInfo. Any exception, such as one
        /// from a short packet, discards the report without notice.
        /// </summary>
        public void ProcessUpgradeReport(byte[] data)
        {
            try
            {
                // Controle of het pakket wel voor dit object bestemd is
                if (!mAdres.Equals(new BusAdres((int)data[1], (int)data[2], (int)data[3]))) return;

                // Computed here when the upgrade was not started through DoUpgrade, for example
                // when it was already running when the reply was parsed.
                if (TotalUpgradeSize == 0)
                {
                    CalculateTotalUpgradeSize();
                }
                // Only the part named in byte 4 adds its Send, so progress compares that part's
                // bytes with the size of all selected parts: 50000 sent of 200000 gives 25.
                long BytesSentForAllUpgrades = 0;
                foreach (InterfaceUpgradePartInfo upgradeInfo in this.UpgradeParts)
                {
                    if (upgradeInfo.PartNr == data[4])
                    {
                        upgradeInfo.ProcessUpgradeReport(data);
                        BytesSentForAllUpgrades += upgradeInfo.Send;

                        // A part counts as finished once it has reported type 7, or when it is not
                        // included; either way its bit is cleared from the mask.
                        if (upgradeInfo.UpgradeFinished()) mUpgrading &= 0xFFFF ^ (1 << upgradeInfo.PartNr);

                    }
                }
                if (TotalUpgradeSize != 0)
                    TotalUpgradeProgress = (int)(((double)BytesSentForAllUpgrades / (double)TotalUpgradeSize) * 100);

                if (mUpgrading == 0) // geen enkel deel van de interface wordt nog ge-upgrade, dus is de upgrade afgelopen.                    
                {
                    // Update version/upgrade column (not callable by StateChanged)
                    if (mRow != null) mRow.Cells[UPGRADE_COLUMN_INDEX].Value = GetVersionString();
                    // Raised whenever a report leaves the mask empty, after the version cell has
                    // been refreshed.
                    if (UpgradeFinishedEvent != null) UpgradeFinishedEvent(mAdres);
                }

            }
            catch (Exception)
            {
            }		
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        private void RaisePropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
        }

        #endregion
        public static string TotalProgressPropertyName = "TotalUpgradeProgress";
    }
    /// <summary>
    /// One line of the Details list. Sorting compares Description only, and any object that is not
    /// a line compares as equal.
    /// </summary>
    public class InterfaceStatusLine : IComparable
    {
        public string Description { get; set; }
        public string Value { get; set; }
        internal InterfaceStatusLine(string desc, string val)
        {
            this.Description = desc;
            this.Value = val;
        }
        public int CompareTo(object obj)
        {
            if (obj is InterfaceStatusLine)
            {
                InterfaceStatusLine isl = (InterfaceStatusLine)obj;
                return this.Description.CompareTo(isl.Description);
            }
            return 0;
        }
    }

    /// <summary>
    /// Progress state of one upgradeable part. Label and Percentage raise PropertyChanged so bound
    /// grids refresh as reports arrive.
    /// </summary>
    public class InterfaceUpgradePartInfo : INotifyPropertyChanged
    {
        public int PartNr { get; set; }

        private string mLabel;
        public string Label
        {
            get { return mLabel; }
            private set
            {
                mLabel = value;
                RaisePropertyChanged(LabelPropertyName);
            }
        }
        
        private bool Finished { get; set; }

        private int mPercentage;
        public int Percentage
        {
            get { return mPercentage; }
            private set
            {
                mPercentage = value;
                RaisePropertyChanged(PercentagePropertyName);
            }
        }

        public int Send { get; private set; }
        /// <summary>
        /// Starts equal to UpgradeNeeded and may be changed before DoUpgrade to include or skip the
        /// part.
        /// </summary>
        public bool IncludeInUpgrade { get; set; }
        public bool UpgradeNeeded { get; private set; }

        internal InterfaceUpgradePartInfo(int partNr, bool upgradeNeeded)
        {
            this.Label = "";
            this.PartNr = partNr;
            Finished = false;
            Percentage = 0;
            UpgradeNeeded = upgradeNeeded;
            this.IncludeInUpgrade = upgradeNeeded;
        }

        /// <summary>
        /// Report types handled: 1 is initializing, 3 erasing with the region in byte 5, 4 progress
        /// with big-endian sent and total counts at bytes 5 and 9, 7 finished, and 91 to 93 errors.
        /// Types 2, 5, 6 and unlisted types leave the state unchanged.
        /// </summary>
        internal void ProcessUpgradeReport(byte[] data)
        {
            switch (data[0])
            {
                case 3:
                    Label = "Erasing Flash Region: " + data[5];
                    break;
                case 4:
                    Send = ConvertToInt(data, 5);
                    long total = ConvertToInt(data, 9);
                    Label = Send + " / " + total;
                    // Example: 4096 sent of 16384 gives 25 percent.
                    Percentage = (int)(((double)Send / (double)total) * 100);
                    break;
                case 7:
                    Label = "Finished";
                    Finished = true;
                    break;
                case 1:
                    Label = "Initializing upgrade";
                    break;
                case 91:
                    Label = "Error: Wrong Checksum";
                    break;
                case 92:
                    Label = "Error: Wrong file size";
                    break;
                case 93:
                    Label = "Error: Wrong data size";
                    break;
                case 2:
                    break;
                case 5:
                    break;
                case 6:
                    break;
            }
        }

        /// <summary>
        /// Reverses the four bytes before BitConverter, which on a little-endian machine makes this
        /// a big-endian read: 00 00 01 2C gives 300.
        /// </summary>
        private int ConvertToInt(byte[] data, int start)
        {
            byte[] sized = new byte[4];
            Array.Copy(data, start, sized, 0, 4);
            Array.Reverse(sized);
            return BitConverter.ToInt32(sized, 0);
        }

        /// <summary>
        /// True once type 7 has arrived, or when the part is not included, so ProcessUpgradeReport
        /// clears the bit of a skipped part when a report names it.
        /// </summary>
        public bool UpgradeFinished()
        {
            return Finished | !IncludeInUpgrade;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
        }

        #endregion
        public static string LabelPropertyName = "Label";
        public static string PercentagePropertyName = "Percentage";
    }
}
