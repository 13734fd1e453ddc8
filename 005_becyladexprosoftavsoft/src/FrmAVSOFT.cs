using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.prosoft.avsoft.avsoft.forms;
using be.cyladex.prosoft.avsoft.avsoft.interfaces;

namespace be.cyladex.prosoft.avsoft
{
    /// <summary>
    /// The AVSOFT module of the main window: the AV interfaces of the project (the IP interface
    /// TDS15240 and the TDS14042 with its serial port and flashers), the outputs of each and the
    /// devices of the IR database placed on them, with the audio zones, audio sources and other
    /// devices a device gives the project. Devices are added (FrmSelectDevice) and removed, their
    /// codes edited (FrmRecord), the account of a Denon HEOS interface set (FrmDenonConfig), and
    /// zones, sources and other devices renamed in the tree. The IR database itself is loaded at
    /// start (InitIRsoft), kept through FrmSelectDevice and extended from .irdb files.
    /// SaveNeeded tells that the project changed; SelectedInterfaceChanged gives the interface
    /// the user went to.
    /// </summary>
    public partial class FrmAVSOFT : UserControl
    {
        /// <summary>
        /// The IR database that comes with the program, beside it (its types are Cyladex types).
        /// </summary>
        private const string CYLADEX_IRDB = "cyladex.irdb";
        private const int MAX_NAME_LENGTH = 20;

        private DoipTableManager mDoipTableManager;
        private SortedList<int, TdsPortWrapper> mConnections = new SortedList<int, TdsPortWrapper>();
        private InputInterface mSelectedInterface;

        /// <summary>
        /// The project changed.
        /// </summary>
        public event Action SaveNeeded;

        /// <summary>
        /// The user went to another AV interface (null: none).
        /// </summary>
        public event EventHandler<InputInterface> SelectedInterfaceChanged;

        public FrmAVSOFT()
        {
            InitializeComponent();
            ShowSelection();
        }

        /// <summary>
        /// The project whose AV interfaces are shown; another project clears the module.
        /// </summary>
        public DoipTableManager DoipTableManager
        {
            get { return mDoipTableManager; }
            set
            {
                mDoipTableManager = value;
                ClearControls();
            }
        }

        private DoipTable Table
        {
            get { return mDoipTableManager == null ? null : mDoipTableManager.DoipTable; }
        }

        #region IR database

        /// <summary>
        /// Loads the IR database: the Cyladex types that come with the program, then the types of
        /// the user (SerialLibrary's user database). A type the user has under the name of a
        /// Cyladex type is left out.
        /// </summary>
        public void InitIRsoft()
        {
            SerialLibrary library = new SerialLibrary();
            string cyladexFile = Path.Combine(Application.StartupPath, CYLADEX_IRDB);
            string userFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "custom.irdb");
            try
            {
                if (File.Exists(cyladexFile))
                    library.ReadIRDB(cyladexFile, true);
                if (File.Exists(userFile))
                    library.ReadIRDB("", false);
            }
            catch (Exception ex)
            {
                TTMessageBox.Show("The IR database could not be read: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private static void SaveIRDB()
        {
            try
            {
                new SerialLibrary().SaveIRDB("", false);
            }
            catch (Exception ex)
            {
                TTMessageBox.Show("The IR database could not be saved: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Edit ▸ IR database: the brands and types of the database (new, edit codes, delete).
        /// </summary>
        public void tsmEditIrdb_Click()
        {
            FrmSelectDevice library = new FrmSelectDevice(null, 0, SerialFunctionType.AV,
                new CarrierType[] { CarrierType.IR, CarrierType.KHZ_36, CarrierType.IR_455_TDS14042, CarrierType.RS232, CarrierType.IP },
                mConnections, mDoipTableManager);
            library.SaveIRDBNeeded += (o, e) => SaveIRDB();
            library.ShowDialog(this);
            RefreshTree();
        }

        /// <summary>
        /// File ▸ import IR database: the types of an .irdb file go into the database; for a type
        /// the database has in another version the user chooses (FormDuplicateSerialType).
        /// </summary>
        public void importIrdbToolStripMenuItem_Click()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "IR database (*.irdb)|*.irdb|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                SortedList<string, SerialBrand> duplicates;
                try
                {
                    duplicates = new SerialLibrary().ReadIRDB(dialog.FileName, false);
                }
                catch (Exception ex)
                {
                    TTMessageBox.Show("The file could not be read: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                foreach (SerialBrand brand in duplicates.Values)
                {
                    foreach (SerialType type in brand.mTypes.Values.ToList())
                        ResolveDuplicate(brand.mName, type);
                }
                SaveIRDB();
                RefreshTree();
            }
        }

        /// <summary>
        /// Keeping both puts the file's version beside the library's as "name User Version"
        /// (numbered on from 2), unless an equal version is already there.
        /// </summary>
        private void ResolveDuplicate(string brandName, SerialType fileType)
        {
            SortedList<string, SerialType> types = SerialLibrary.mSerialBrands[brandName].mTypes;
            FormDuplicateSerialType question = new FormDuplicateSerialType(fileType, types[fileType.mName], brandName);
            question.ShowDialog(this);
            if (!question.getKeepFile())
                return;
            if (!question.getKeepCopy())
            {
                types[fileType.mName] = fileType;
                return;
            }
            string baseName = fileType.mName + " User Version";
            string name = baseName;
            for (int counter = 2; types.ContainsKey(name) && !types[name].Equals(Renamed(fileType, name)); counter++)
                name = baseName + " " + counter;
            fileType.mName = name;
            if (!types.ContainsKey(name))
                types.Add(name, fileType);
        }

        private static SerialType Renamed(SerialType type, string name)
        {
            SerialType copy = (SerialType)type.Clone();
            copy.mName = name;
            return copy;
        }

        #endregion

        #region module

        /// <summary>
        /// Shows the AV interfaces of the project with the connections to the central units (for
        /// the testers of FrmRecord), and goes to inputInterface when given.
        /// </summary>
        public void ActivateIRsoft(InputInterface inputInterface, SortedList<int, TdsPortWrapper> connections)
        {
            mConnections = connections ?? new SortedList<int, TdsPortWrapper>();
            FillTree();
            TreeNode node = inputInterface == null ? null : FindNode(trvInterfaces.Nodes, inputInterface);
            if (node == null && mSelectedInterface != null)
                node = FindNode(trvInterfaces.Nodes, mSelectedInterface);
            if (node == null && trvInterfaces.Nodes.Count > 0)
                node = trvInterfaces.Nodes[0];
            if (node != null)
            {
                node.Expand();
                trvInterfaces.SelectedNode = node;
            }
            ShowSelection();
        }

        /// <summary>
        /// Empties the module (leaving it, or another project).
        /// </summary>
        public void ClearControls()
        {
            trvInterfaces.Nodes.Clear();
            SetSelectedInterface(null);
            ShowSelection();
        }

        private void RefreshTree()
        {
            object selected = trvInterfaces.SelectedNode == null ? null : trvInterfaces.SelectedNode.Tag;
            FillTree();
            TreeNode node = selected == null ? null : FindNode(trvInterfaces.Nodes, selected);
            if (node != null)
                trvInterfaces.SelectedNode = node;
            ShowSelection();
        }

        private void FillTree()
        {
            trvInterfaces.BeginUpdate();
            trvInterfaces.Nodes.Clear();
            if (Table != null)
            {
                bool showCentralUnit = Table.Centrales.Count > 1;
                foreach (InputInterface inputInterface in Table.InputInterfaces.Values)
                {
                    AVSoftInterface avInterface = inputInterface as AVSoftInterface;
                    if (avInterface == null)
                        continue;
                    if (avInterface.mIRtable == null)
                        avInterface.mIRtable = new SerialTable(avInterface.GetKind());
                    TreeNode interfaceNode = new TreeNode(avInterface.Name + " (" + avInterface.Address.ToString(showCentralUnit) + ", TDS" + avInterface.GetTDS() + ")");
                    interfaceNode.Tag = avInterface;
                    foreach (SerialOutput output in avInterface.mIRtable.mOutputs)
                        interfaceNode.Nodes.Add(CreateOutputNode(avInterface, output));
                    trvInterfaces.Nodes.Add(interfaceNode);
                    interfaceNode.Expand();
                }
            }
            trvInterfaces.EndUpdate();
        }

        private TreeNode CreateOutputNode(AVSoftInterface avInterface, SerialOutput output)
        {
            TreeNode outputNode = new TreeNode(GetOutputName(avInterface, output));
            outputNode.Tag = output;
            foreach (TTSerialDevice device in output.mDevices)
            {
                SerialType type = SerialLibrary.GetSerialTypeForDevice(device);
                TreeNode deviceNode = new TreeNode(device.mBrand + " " + device.mType + (type == null ? " (not in the IR database)" : ""));
                deviceNode.Tag = device;
                foreach (int key in device.mZones)
                {
                    if (Table.audiozones.ContainsKey(key))
                        deviceNode.Nodes.Add(new TreeNode("Zone: " + Table.audiozones[key].Name) { Tag = Table.audiozones[key] });
                }
                foreach (int key in device.mSources)
                {
                    if (Table.Audsources.ContainsKey(key))
                        deviceNode.Nodes.Add(new TreeNode("Source: " + Table.Audsources[key].Name) { Tag = Table.Audsources[key] });
                }
                if (device.mOtherDevice != 0 && Table.otherdevices.ContainsKey(device.mOtherDevice))
                    deviceNode.Nodes.Add(new TreeNode("Device: " + Table.otherdevices[device.mOtherDevice].Name) { Tag = Table.otherdevices[device.mOtherDevice] });
                outputNode.Nodes.Add(deviceNode);
            }
            outputNode.Expand();
            return outputNode;
        }

        /// <summary>
        /// The IP interface has its Ethernet link, the TDS14042 its serial port and flashers.
        /// </summary>
        private static string GetOutputName(AVSoftInterface avInterface, SerialOutput output)
        {
            if (avInterface.IsIPInterface())
                return "Ethernet";
            if (output.mIndex == 0)
                return "Serial port";
            return "Flasher " + output.mIndex;
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (ReferenceEquals(node.Tag, tag))
                    return node;
                TreeNode found = FindNode(node.Nodes, tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void SetSelectedInterface(InputInterface inputInterface)
        {
            if (ReferenceEquals(mSelectedInterface, inputInterface))
                return;
            mSelectedInterface = inputInterface;
            if (SelectedInterfaceChanged != null)
                SelectedInterfaceChanged(this, inputInterface);
        }

        #endregion

        #region selection

        private TreeNode SelectedNodeOfLevel(int level)
        {
            TreeNode node = trvInterfaces.SelectedNode;
            while (node != null && node.Level > level)
                node = node.Parent;
            return node != null && node.Level == level ? node : null;
        }

        private AVSoftInterface SelectedInterface
        {
            get
            {
                TreeNode node = SelectedNodeOfLevel(0);
                return node == null ? null : node.Tag as AVSoftInterface;
            }
        }

        private SerialOutput SelectedOutput
        {
            get
            {
                TreeNode node = SelectedNodeOfLevel(1);
                return node == null ? null : node.Tag as SerialOutput;
            }
        }

        private TTSerialDevice SelectedDevice
        {
            get
            {
                TreeNode node = SelectedNodeOfLevel(2);
                return node == null ? null : node.Tag as TTSerialDevice;
            }
        }

        private void trvInterfaces_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetSelectedInterface(SelectedInterface);
            ShowSelection();
        }

        /// <summary>
        /// The title, the actions that fit the selection and the device type of a selected device.
        /// </summary>
        private void ShowSelection()
        {
            AVSoftInterface avInterface = SelectedInterface;
            SerialOutput output = SelectedOutput;
            TTSerialDevice device = SelectedDevice;
            SerialType type = device == null ? null : SerialLibrary.GetSerialTypeForDevice(device);

            if (avInterface == null)
                lblTitle.Text = trvInterfaces.Nodes.Count == 0
                    ? "The project has no AV interface (TDS15240, TDS14042); add one to the inputs."
                    : "Select an AV interface, one of its outputs or a device.";
            else if (output == null)
                lblTitle.Text = avInterface.Name + ": select an output to add a device to it.";
            else if (device == null)
                lblTitle.Text = avInterface.Name + ", " + GetOutputName(avInterface, output);
            else
                lblTitle.Text = avInterface.Name + ", " + GetOutputName(avInterface, output) + ": " + device.mBrand + " " + device.mType;

            btnAddDevice.Enabled = output != null;
            btnRemoveDevice.Enabled = device != null;
            btnEditCodes.Enabled = type != null;
            btnAccount.Enabled = type != null && type.IsDenonHeos && avInterface.IsIPInterface();
            txbProperties.Initialize(type, true, true, true);
        }

        #endregion

        #region devices

        /// <summary>
        /// The carriers of an output: Ethernet takes IP devices, the serial port RS232 devices and
        /// a flasher IR devices at 36 or 455 kHz.
        /// </summary>
        private static CarrierType[] GetCarrierTypes(AVSoftInterface avInterface, SerialOutput output)
        {
            if (avInterface.IsIPInterface())
                return new CarrierType[] { CarrierType.IP };
            if (output.mIndex == 0)
                return new CarrierType[] { CarrierType.RS232 };
            return new CarrierType[] { CarrierType.KHZ_36, CarrierType.IR_455_TDS14042 };
        }

        private void btnAddDevice_Click(object sender, EventArgs e)
        {
            AVSoftInterface avInterface = SelectedInterface;
            SerialOutput output = SelectedOutput;
            if (avInterface == null || output == null)
                return;
            if (output.mDevices.Count > 0 && !avInterface.SupportsMultipleDevicesOnOutput(output.mIndex))
            {
                TTMessageBox.Show(this, "This output takes one device: remove its device first.", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            int count = output.mDevices.Count;
            FrmSelectDevice select = new FrmSelectDevice(output, count + 1, SerialFunctionType.AV, GetCarrierTypes(avInterface, output), mConnections, mDoipTableManager);
            select.SaveIRDBNeeded += (o, args) => SaveIRDB();
            if (select.ShowDialog(this) != DialogResult.OK || output.mDevices.Count <= count)
            {
                RefreshTree();
                return;
            }
            TTSerialDevice device = output.mDevices[count];
            AddProjectItems(avInterface, output, device);
            RaiseSaveNeeded();
            FillTree();
            TreeNode node = FindNode(trvInterfaces.Nodes, device);
            if (node != null)
            {
                node.Expand();
                trvInterfaces.SelectedNode = node;
            }
            ShowSelection();
        }

        /// <summary>
        /// What the device gives the project: an amplifier its zones, a source its sources, another
        /// device one other device, each on a free function number of the interface's central
        /// unit and as far as the interface has room. The first device of the first output goes
        /// through the table manager, which also copies a shared driver account and points a
        /// device of a central unit driver (DEDICATED) at the central unit itself.
        /// </summary>
        private void AddProjectItems(AVSoftInterface avInterface, SerialOutput output, TTSerialDevice device)
        {
            SerialType type = SerialLibrary.GetSerialTypeForDevice(device);
            SerialBrand brand = SerialLibrary.mSerialBrands[device.mBrand];
            try
            {
                bool first = ReferenceEquals(avInterface.mIRtable.mOutputs[0], output) && output.mDevices.Count == 1;
                if (first)
                    mDoipTableManager.FillAvSoftInterface(avInterface);
                if (type is SerialTypeAmplifier && !first)
                    AddZones(avInterface, brand, (SerialTypeAmplifier)type, device);
                else if (type is SerialTypeSource)
                    AddSources(avInterface, (SerialTypeSource)type, device);
                else if (type is SerialTypeOther)
                    AddOtherDevice(avInterface, device);
            }
            catch (Exception ex)
            {
                TTMessageBox.Show(this, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private static int GetFreePlace(SortedList<int, int> places)
        {
            int place = 0;
            while (places.ContainsValue(place))
                place++;
            return place;
        }

        private short GetFreeLoad(Functions function, AVSoftInterface avInterface)
        {
            short load = Table.GetNextFunctionAdresses((int)function, (byte)avInterface.Address.CentralUnit, 1, true)[0];
            if (load == -1)
                throw new Exception("The central unit has no free number left for a new " + function + " on interface " + avInterface.Name + ".");
            return load;
        }

        private static string Shorten(string name)
        {
            return name.Length > MAX_NAME_LENGTH ? name.Substring(0, MAX_NAME_LENGTH) : name;
        }

        private void AddZones(AVSoftInterface avInterface, SerialBrand brand, SerialTypeAmplifier amplifier, TTSerialDevice device)
        {
            byte centralUnit = (byte)avInterface.Address.CentralUnit;
            foreach (int zoneNr in amplifier.mAmplifiers)
            {
                if (avInterface.mAudZones.Count >= avInterface.mAudZoneCount)
                    break;
                short load = GetFreeLoad(Functions.AV_ZONE, avInterface);
                TTAudioZone zone = new TTAudioZone(Shorten(string.Format("Zone {0}-{1} {2}", zoneNr, brand.mName, device.mType)), centralUnit, load);
                int key = zone.GetHashCode();
                Table.audiozones.Add(key, zone);
                avInterface.mAudZones.Add(key, GetFreePlace(avInterface.mAudZones));
                device.mZones.Add(key);
            }
        }

        private void AddSources(AVSoftInterface avInterface, SerialTypeSource source, TTSerialDevice device)
        {
            byte centralUnit = (byte)avInterface.Address.CentralUnit;
            for (int nr = 1; nr <= source.mSourceCount; nr++)
            {
                if (avInterface.mAudSources.Count >= avInterface.mAudSourceCount)
                    break;
                short load = GetFreeLoad(Functions.AV_SOURCE, avInterface);
                string name = source.mSourceCount > 1 ? device.mType + " " + nr : device.mType;
                TTAudioSource audioSource = new TTAudioSource(Shorten(name), load, centralUnit, true, false, nr, device.mBrand, device.mType);
                int key = audioSource.GetHashCode();
                Table.Audsources.Add(key, audioSource);
                avInterface.mAudSources.Add(key, GetFreePlace(avInterface.mAudSources));
                device.mSources.Add(key);
            }
        }

        private void AddOtherDevice(AVSoftInterface avInterface, TTSerialDevice device)
        {
            if (avInterface.mOtherDevs.Count >= avInterface.mOtherCount)
                throw new Exception("Interface " + avInterface.Name + " has no room for another device.");
            short load = GetFreeLoad(Functions.AV_OTHER, avInterface);
            TTOtherDevice other = new TTOtherDevice(Shorten(device.mBrand + " " + device.mType), load, avInterface.Address.CentralUnit);
            int key = other.GetHashCode();
            Table.otherdevices.Add(key, other);
            avInterface.mOtherDevs.Add(key, GetFreePlace(avInterface.mOtherDevs));
            device.mOtherDevice = key;
        }

        /// <summary>
        /// Takes the device off its output together with the zones, sources and other device it
        /// gave the project.
        /// </summary>
        private void btnRemoveDevice_Click(object sender, EventArgs e)
        {
            AVSoftInterface avInterface = SelectedInterface;
            SerialOutput output = SelectedOutput;
            TTSerialDevice device = SelectedDevice;
            if (avInterface == null || output == null || device == null)
                return;
            if (TTMessageBox.Show(this, "Remove " + device.mBrand + " " + device.mType + " and its zones, sources and devices from the project?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            foreach (int key in device.mZones)
            {
                Table.audiozones.Remove(key);
                avInterface.mAudZones.Remove(key);
            }
            foreach (int key in device.mSources)
            {
                Table.Audsources.Remove(key);
                avInterface.mAudSources.Remove(key);
            }
            if (device.mOtherDevice != 0)
            {
                Table.otherdevices.Remove(device.mOtherDevice);
                avInterface.mOtherDevs.Remove(device.mOtherDevice);
            }
            output.mDevices.Remove(device);
            RaiseSaveNeeded();
            FillTree();
            TreeNode node = FindNode(trvInterfaces.Nodes, output);
            if (node != null)
                trvInterfaces.SelectedNode = node;
            ShowSelection();
        }

        private void btnEditCodes_Click(object sender, EventArgs e)
        {
            TTSerialDevice device = SelectedDevice;
            SerialType type = device == null ? null : SerialLibrary.GetSerialTypeForDevice(device);
            if (type == null)
                return;
            FrmRecord record = new FrmRecord(type, SerialLibrary.mSerialBrands[device.mBrand], false, SelectedOutput, mConnections, SelectedInterface);
            record.SaveIRDBNeeded += (o, args) => SaveIRDB();
            record.RefreshOutputsNeeded += (o, args) => RefreshTree();
            record.ShowDialog(this);
            ShowSelection();
        }

        /// <summary>
        /// The Denon HEOS account and room of the interface (kept in its address).
        /// </summary>
        private void btnAccount_Click(object sender, EventArgs e)
        {
            AVSoftInterface avInterface = SelectedInterface;
            if (avInterface == null)
                return;
            IConfigurationComponent configuration = new FrmDenonConfig(avInterface.Address);
            if (configuration.ShowDialog(this) == DialogResult.OK)
                RaiseSaveNeeded();
        }

        #endregion

        #region names

        /// <summary>
        /// Zones, sources and other devices are renamed in the tree (F2 or a second click).
        /// </summary>
        private void trvInterfaces_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (!(e.Node.Tag is TTAudioZone || e.Node.Tag is TTAudioSource || e.Node.Tag is TTOtherDevice))
                e.CancelEdit = true;
        }

        /// <summary>
        /// The name is what follows "Zone: ", "Source: " or "Device: ", at most 20 characters.
        /// </summary>
        private void trvInterfaces_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TTDevice item = e.Node.Tag as TTDevice;
            if (item == null)
                return;
            e.CancelEdit = true;
            string prefix = GetItemPrefix(item);
            string name = e.Label == null ? item.Name : e.Label.Trim();
            if (name.StartsWith(prefix.Trim()))
                name = name.Substring(prefix.Trim().Length).Trim();
            if (name.Length > 0 && name != item.Name)
            {
                item.Name = Shorten(name);
                RaiseSaveNeeded();
            }
            e.Node.Text = prefix + item.Name;
        }

        private static string GetItemPrefix(TTDevice item)
        {
            if (item is TTAudioZone)
                return "Zone: ";
            if (item is TTAudioSource)
                return "Source: ";
            return "Device: ";
        }

        private void trvInterfaces_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && trvInterfaces.SelectedNode != null)
                trvInterfaces.SelectedNode.BeginEdit();
        }

        #endregion

        private void RaiseSaveNeeded()
        {
            if (SaveNeeded != null)
                SaveNeeded();
        }
    }
}
