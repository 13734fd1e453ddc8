/*
 * Lets the user pick one brand and then one type from the shared SerialLibrary.mSerialBrands for
 * one device slot of an output, and change that library in place. The constructor fills the kind
 * and carrier combos and calls FillBrands. FillBrands selects the brand of the current device.
 * FillTypes lists that brand's types that pass Fits. ShowSelectedType then updates the properties
 * view and the buttons. The list events rerun the last two steps. Every edit goes straight into
 * the shared library and is followed by a refill, and only btnOK_Click writes to mOutput.mDevices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.avsoft.avsoft.forms.Extensions;

namespace be.cyladex.prosoft.avsoft
{
    /// <summary>
    /// Picks a device type of the IR database (brand, then type) for an output of an interface,
    /// and keeps the database: new brands, new types (opened in FrmRecord to enter their codes),
    /// editing the codes of a type and deleting a type of the user that no interface of the
    /// project uses. Only the types of the function asked for (AV, or the climate types for
    /// HVAC and air conditioning) that reach the device over a carrier the output has are listed.
    /// OK puts the chosen type on the output as its device number deviceNr (1 the first); without
    /// an output the dialog only keeps the database. SaveIRDBNeeded asks to save the database after
    /// a change.
    /// </summary>
    public partial class FrmSelectDevice : Form
    {
        /// <summary>
        /// When null, the dialog only keeps the database: Cancel is hidden, OK is always enabled,
        /// and OK writes no device.
        /// </summary>
        private readonly SerialOutput mOutput;
        /// <summary>
        /// One-based slot in mOutput.mDevices; the constructor clamps it, so 0 or a negative number
        /// means the first slot.
        /// </summary>
        private readonly int mDeviceNr;
        private readonly SerialFunctionType mFunctionFilter;
        /// <summary>
        /// Sets which types Fits accepts and, in the same order, which entries cmbCarrier offers
        /// for new types.
        /// </summary>
        private readonly List<CarrierType> mCarrierTypes;
        /// <summary>
        /// Never null (an empty list replaces null); it is only passed on to FrmRecord.
        /// </summary>
        private readonly SortedList<int, TdsPortWrapper> mConnections;
        /// <summary>
        /// May be null; IsUsed then treats no type as used.
        /// </summary>
        private readonly DoipTableManager mDoipTableManager;

        /// <summary>
        /// Raised after a type is deleted and relayed from FrmRecord while codes are edited.
        /// </summary>
        public event EventHandler SaveIRDBNeeded;

        /// <summary>
        /// The carriers follow from the output: a flasher of the TDS14042 sends IR at 36 or 455
        /// kHz, any other flasher is an IR interface (TDS14065).
        /// </summary>
        public FrmSelectDevice(SerialOutput output, int deviceNr, SerialFunctionType functionFilter,
            SortedList<int, TdsPortWrapper> connections, DoipTableManager doipTableManager)
            : this(output, deviceNr, functionFilter, GetCarrierTypes(output), connections, doipTableManager)
        {
        }

        public FrmSelectDevice(SerialOutput output, int deviceNr, SerialFunctionType functionFilter, IEnumerable<CarrierType> carrierTypes,
            SortedList<int, TdsPortWrapper> connections, DoipTableManager doipTableManager)
        {
            InitializeComponent();
            mOutput = output;
            mDeviceNr = Math.Max(deviceNr, 1);
            mFunctionFilter = functionFilter;
            mCarrierTypes = carrierTypes.ToList();
            mConnections = connections ?? new SortedList<int, TdsPortWrapper>();
            mDoipTableManager = doipTableManager;

            // The handlers are attached here, so Enter runs btnOK_Click and Escape runs
            // btnCancel_Click.
            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += btnOK_Click;
            okCancelPanel1.CancelButton.Click += btnCancel_Click;

            Text = output == null ? "IR database" : "Select a device";
            okCancelPanel1.CancelVisible = output != null;

            // The Index values 0, 1 and 2 are what btnNewType_Click switches on to choose
            // amplifier, source or other, so this order and that switch must stay matched.
            cmbKind.Items.Add(new CmbObject(0, "Amplifier"));
            cmbKind.Items.Add(new CmbObject(1, "Source"));
            cmbKind.Items.Add(new CmbObject(2, "Other device"));
            cmbKind.SelectedIndex = 0;
            // Each entry's Index holds the enum value as an int, which btnNewType_Click casts back
            // to CarrierType.
            foreach (CarrierType carrier in mCarrierTypes)
                cmbCarrier.Items.Add(new CmbObject((int)carrier, GetCarrierText(carrier)));
            if (cmbCarrier.Items.Count > 0)
                cmbCarrier.SelectedIndex = 0;
            // The database has device types for audio and video only; there is no kind of type to
            // make for the climate functions.
            grbNew.Enabled = functionFilter == SerialFunctionType.AV && mCarrierTypes.Count > 0;

            // Preselects the device already in the slot. For example, mDeviceNr 3 with two devices
            // passes null, so the first brand is selected and no type is.
            FillBrands(output != null && output.mDevices.Count >= mDeviceNr ? output.mDevices[mDeviceNr - 1] : null);
        }

        /// <summary>
        /// Any output that is not a Flasher, null included, gets all five carriers.
        /// </summary>
        private static IEnumerable<CarrierType> GetCarrierTypes(SerialOutput output)
        {
            Flasher flasher = output as Flasher;
            if (flasher == null)
                return new CarrierType[] { CarrierType.IR, CarrierType.KHZ_36, CarrierType.IR_455_TDS14042, CarrierType.RS232, CarrierType.IP };
            if (flasher.mOutputType == SerialOutputType.TDS14042 || flasher.mOutputType == SerialOutputType.IR_TDS14042)
                return new CarrierType[] { CarrierType.KHZ_36, CarrierType.IR_455_TDS14042 };
            return new CarrierType[] { CarrierType.IR };
        }

        /// <summary>
        /// A carrier not in the switch falls back to its enum name.
        /// </summary>
        internal static string GetCarrierText(CarrierType carrier)
        {
            switch (carrier)
            {
                case CarrierType.IR: return "IR (IR interface TDS14065)";
                case CarrierType.KHZ_36: return "IR 36 kHz (flasher)";
                case CarrierType.IR_455_TDS14042: return "IR 455 kHz (flasher)";
                case CarrierType.RS232: return "RS232";
                case CarrierType.IP: return "IP";
            }
            return carrier.ToString();
        }

        /// <summary>
        /// AV asks for the AV types; HVAC and air conditioning both ask for the climate types (the
        /// caller tells them apart afterwards).
        /// </summary>
        private bool Fits(SerialType type)
        {
            // For example, an HVAC filter with IR in mCarrierTypes accepts an IR climate type and
            // rejects an IR AV type. It also rejects a climate type on RS232 when RS232 is not in
            // the list.
            if (!mCarrierTypes.Contains(type.CarrierType))
                return false;
            if (mFunctionFilter == SerialFunctionType.AV)
                return type.SerialFunctionType == SerialFunctionType.AV;
            return type.SerialFunctionType != SerialFunctionType.AV;
        }

        /// <summary>
        /// Each entry's Index is the brand's position in the sorted keys, which GetSelectedBrand
        /// uses to index Values, so the list must be refilled after any change to the brands.
        /// Setting SelectedIndex raises lsbBrands_SelectedIndexChanged, which fills the types with
        /// no selection. The call at the end refills them so the wanted type is selected.
        /// </summary>
        private void FillBrands(TTSerialDevice select)
        {
            lsbBrands.Items.Clear();
            for (int i = 0; i < SerialLibrary.mSerialBrands.Count; i++)
            {
                lsbBrands.Items.Add(new CmbObject(i, SerialLibrary.mSerialBrands.Keys[i]));
                if (select != null && SerialLibrary.mSerialBrands.Keys[i] == select.mBrand)
                    lsbBrands.SelectedIndex = i;
            }
            // When the wanted brand is missing or none was asked for, the first brand is selected.
            if (lsbBrands.SelectedIndex < 0 && lsbBrands.Items.Count > 0)
                lsbBrands.SelectedIndex = 0;
            FillTypes(select != null ? select.mType : null);
        }

        private SerialBrand GetSelectedBrand()
        {
            int key;
            // Returns null when no key comes back or the key falls outside the current brand list.
            if (!lsbBrands.TryGetKeyOfSelectedItem(out key) || key < 0 || key >= SerialLibrary.mSerialBrands.Count)
                return null;
            return SerialLibrary.mSerialBrands.Values[key];
        }

        private SerialType GetSelectedType()
        {
            SerialBrand brand = GetSelectedBrand();
            int key;
            if (brand == null || !lsbTypes.TryGetKeyOfSelectedItem(out key) || key < 0 || key >= brand.mTypes.Count)
                return null;
            return brand.mTypes.Values[key];
        }

        /// <summary>
        /// Each entry's Index is the type's position in brand.mTypes, not its row, because types
        /// that fail Fits are skipped. For example, if only types 0 and 2 fit, rows 0 and 1 carry
        /// keys 0 and 2. If select is null or not listed, no type is selected.
        /// </summary>
        private void FillTypes(string select)
        {
            lsbTypes.Items.Clear();
            SerialBrand brand = GetSelectedBrand();
            if (brand != null)
            {
                for (int i = 0; i < brand.mTypes.Count; i++)
                {
                    if (!Fits(brand.mTypes.Values[i]))
                        continue;
                    // Add returns the row, which is what SelectedIndex needs.
                    int index = lsbTypes.Items.Add(new CmbObject(i, brand.mTypes.Keys[i]));
                    if (brand.mTypes.Keys[i] == select)
                        lsbTypes.SelectedIndex = index;
                }
            }
            // Runs even when no brand is selected, so the buttons and the properties view reflect
            // an empty selection.
            ShowSelectedType();
        }

        private void ShowSelectedType()
        {
            SerialType type = GetSelectedType();
            txbProperties.Initialize(type, false, true, true);
            btnEditCodes.Enabled = type != null;
            // Types with mCyladex set can be edited but not deleted.
            btnDeleteType.Enabled = type != null && !type.mCyladex;
            // With an output, OK needs a selected type; without one, OK only closes.
            okCancelPanel1.OKButton.Enabled = mOutput == null || type != null;
        }

        private void lsbBrands_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillTypes(null);
        }

        private void lsbTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedType();
        }

        /// <summary>
        /// A double click acts as OK only when there is an output to assign to.
        /// </summary>
        private void lsbTypes_DoubleClick(object sender, EventArgs e)
        {
            if (mOutput != null && GetSelectedType() != null)
                btnOK_Click(sender, e);
        }

        private void btnNewBrand_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are dropped before the name is checked and used as a key.
            string name = txbName.Text.Trim();
            if (!CheckName(name))
                return;
            if (SerialLibrary.mSerialBrands.ContainsKey(name))
            {
                TTMessageBox.Show(this, "The brand \"" + name + "\" already exists.", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            // The brand is added to the shared library at once. The throwaway TTSerialDevice
            // carries only its name, so FillBrands selects it.
            SerialLibrary.mSerialBrands.Add(name, new SerialBrand(name));
            txbName.Clear();
            FillBrands(new TTSerialDevice { mBrand = name });
        }

        private void btnNewType_Click(object sender, EventArgs e)
        {
            SerialBrand brand = GetSelectedBrand();
            string name = txbName.Text.Trim();
            if (brand == null)
            {
                TTMessageBox.Show(this, "Select or make the brand of the new type first.", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            if (!CheckName(name))
                return;
            if (brand.mTypes.ContainsKey(name))
            {
                TTMessageBox.Show(this, "Brand \"" + brand.mName + "\" already has a type \"" + name + "\".", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            // Carrier and kind are read back from the Index values the constructor gave the combo
            // entries.
            CarrierType carrier = (CarrierType)((CmbObject)cmbCarrier.SelectedItem).Index;
            // The count goes into the slot of the chosen kind. For example, Source with count 4
            // calls SetCounts(0, 4, 0).
            byte count = (byte)nudCount.Value;
            SerialTypeAV type;
            switch (((CmbObject)cmbKind.SelectedItem).Index)
            {
                case 0:
                    type = new SerialTypeAmplifier(name, carrier);
                    type.SetCounts(count, 0, 0);
                    break;
                case 1:
                    type = new SerialTypeSource(name, carrier);
                    type.SetCounts(0, count, 0);
                    break;
                default:
                    type = new SerialTypeOther(name, carrier);
                    type.SetCounts(0, 0, count);
                    break;
            }
            if (carrier == CarrierType.RS232)
                type.mBaudRate = 4;
            // The type is in the brand before FrmRecord opens, so the record dialog works on an
            // entry that already exists.
            brand.mTypes.Add(name, type);
            txbName.Clear();
            FillTypes(name);
            // A new type that the record dialog does not keep is taken out of the brand by it.
            EditCodes(type, brand, true);
            // Reselects the new type only if FrmRecord kept it; otherwise no type is selected.
            FillTypes(brand.mTypes.ContainsKey(name) ? name : null);
        }

        private bool CheckName(string name)
        {
            // Rejects an empty name and any name containing ';' before it is used as a brand or
            // type key.
            if (name.Length == 0 || name.Contains(";"))
            {
                TTMessageBox.Show(this, "Type a name (without ';') first.", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        private void btnEditCodes_Click(object sender, EventArgs e)
        {
            SerialType type = GetSelectedType();
            SerialBrand brand = GetSelectedBrand();
            if (type == null)
                return;
            EditCodes(type, brand, false);
            // Refills so that changes made in FrmRecord show, and reselects the type by name.
            FillTypes(type.mName);
        }

        /// <summary>
        /// Opens the codes of the type in FrmRecord; the testers there send through the output's
        /// flasher when there is one.
        /// </summary>
        private void EditCodes(SerialType type, SerialBrand brand, bool newType)
        {
            // Modal. FrmRecord's SaveIRDBNeeded is raised again as this form's own event, with
            // this form as sender.
            FrmRecord record = new FrmRecord(type, brand, newType, mOutput, mConnections);
            record.SaveIRDBNeeded += (o, args) =>
            {
                if (SaveIRDBNeeded != null)
                    SaveIRDBNeeded(this, EventArgs.Empty);
            };
            record.ShowDialog(this);
        }

        private void btnDeleteType_Click(object sender, EventArgs e)
        {
            SerialType type = GetSelectedType();
            SerialBrand brand = GetSelectedBrand();
            if (type == null || type.mCyladex)
                return;
            // The use check comes before the confirmation, so a type in use is never offered for
            // deletion.
            if (IsUsed(brand.mName, type.mName))
            {
                TTMessageBox.Show(this, "An interface of the project uses type \"" + type.mName + "\"; it cannot be deleted.", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            if (TTMessageBox.Show(this, "Delete type \"" + type.mName + "\" of brand \"" + brand.mName + "\" from the IR database?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            // Removes by name. FillTypes(null) then leaves no type selected, which disables the
            // edit and delete buttons.
            brand.mTypes.Remove(type.mName);
            FillTypes(null);
            if (SaveIRDBNeeded != null)
                SaveIRDBNeeded(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when a device on an output of an interface of the project has the type.
        /// </summary>
        private bool IsUsed(string brand, string type)
        {
            // Matches on both the brand name and the type name strings across every output of
            // every input interface that has an IR table.
            if (mDoipTableManager == null || mDoipTableManager.DoipTable == null)
                return false;
            foreach (InputInterface inputInterface in mDoipTableManager.DoipTable.InputInterfaces.Values)
            {
                if (inputInterface.mIRtable == null)
                    continue;
                foreach (SerialOutput output in inputInterface.mIRtable.mOutputs)
                {
                    if (output.mDevices.Any(device => device.mBrand == brand && device.mType == type))
                        return true;
                }
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (mOutput != null)
            {
                SerialType type = GetSelectedType();
                SerialBrand brand = GetSelectedBrand();
                // Without a selected type, OK does nothing and the dialog stays open.
                if (type == null)
                    return;
                TTSerialDevice device = new TTSerialDevice { mBrand = brand.mName, mType = type.mName };
                // An existing slot is replaced, otherwise the device is appended. For example,
                // with two devices, mDeviceNr 2 replaces index 1 and mDeviceNr 3 appends at index
                // 2.
                if (mOutput.mDevices.Count >= mDeviceNr)
                    mOutput.mDevices[mDeviceNr - 1] = device;
                else
                    mOutput.mDevices.Add(device);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
