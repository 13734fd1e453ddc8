/*
 * Lets the user pick a target address made of a function type, a central and a load, plus a
 * correction level whose range depends on the correction mode. Choosing a type in cmbFnc sets
 * FunctionType, which resets the load, clears cmbLoad and refills it from
 * WorkspaceContext.Current.DoipTableManager. Choosing a load copies that device's type, central
 * and load into the properties. SetAdress pushes an address in the other direction, with
 * _skipChanges keeping the load handler out. Every property except ClcCorrectionMode reports its
 * changes through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.daliSdk.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.usercontrols
{
    public partial class FncSelectorCLCArea : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// In ExtraLux mode this index is shown as 0%, and every other index i shows i minus 50, so
        /// index 30 reads -20% and index 75 reads +25%.
        /// </summary>
        private const int referenceValue = 50;

        private int _functionType;
        private short _functionLoad;
        private int _correctionLevel;
        private byte _functionCentral;
        private CLCCorrectionMode _clcCorrectionMode;

        public int FunctionType
        {
            get => _functionType;
            // The equality check also ends the round trip with cmbFnc: AfterFunctionTypeChanged
            // selects the matching item, its handler assigns the same value back, and this setter
            // returns early. Clearing runs before the new value is stored, so listeners see
            // FunctionLoad become -1 before FunctionType changes.
            private set
            {
                if (_functionType == value)
                    return;

                BeforeFunctionTypeChanged();
                _functionType = value;
                AfterFunctionTypeChanged();
                FirePropertyChangedEvent("FunctionType");

            }
        }

        public short FunctionLoad
        {
            get => _functionLoad;
            // There is no equality check, so every assignment raises the event, including -1
            // written again by BeforeFunctionTypeChanged.
            private set
            {
                _functionLoad = value;
                FirePropertyChangedEvent("FunctionLoad");
            }
        }

        public byte FunctionCentral
        {
            get => _functionCentral;
            private set
            {
                _functionCentral = value;
                FirePropertyChangedEvent("FunctionCentral");
            }
        }

        public int CorrectionLevel
        {
            get => _correctionLevel;
            // AfterCorrectionLevelChanged moves upLevel to the entry with this index; the upLevel
            // handler then writes the same value back, which stops at the equality check.
            set
            {
                if (_correctionLevel == value)
                    return;

                _correctionLevel = value;
                AfterCorrectionLevelChanged();
                FirePropertyChangedEvent("CorrectionLevel");
            }
        }

        public CLCCorrectionMode ClcCorrectionMode
        {
            get => _clcCorrectionMode;
            // This raises no PropertyChanged; it only toggles the correction panel and rebuilds
            // the level list for the new mode.
            set
            {
                if (_clcCorrectionMode == value)
                    return;

                _clcCorrectionMode = value;
                OnClcCorrectionModeChanged();
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set only while SetAdress selects the matching load, so cmbLoad_SelectedValueChanged does
        /// not copy values back from the device.
        /// </summary>
        bool _skipChanges = false; 

        public FncSelectorCLCArea()
        {
            InitializeComponent();

            pnlCorrection.Visible = false;
           
            FillFunctions();
            FillCorrectionLevel();

            // Selects the None entry, whose index is 0. Its handler assigns 0, which equals the
            // field's default, so the setter returns without touching the loads. Without a
            // workspace the list is empty and nothing is selected.
            cmbFnc.SelectedItem = cmbFnc.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault(x => x.Index == 0);
        }

        public void SetAdress(byte function, byte central, short load)
        {
            // FunctionType goes first because a changed type clears and refills cmbLoad and resets
            // FunctionLoad to -1; setting central and load afterwards keeps them from being
            // overwritten. For example, SetAdress(2, 1, 5) fills the dimmer list, then selects the
            // dimmer whose Fnc, Centrale and Load are 2, 1 and 5.
            FunctionType = function;
            FunctionCentral = central;
            FunctionLoad = load;

            _skipChanges = true;
            try
            {
                CmbObjectT<TTDevice> selectedItem = cmbLoad.Items.OfType<CmbObjectT<TTDevice>>()
                    .FirstOrDefault(x => x.DataObject.Fnc == FunctionType && x.DataObject.Centrale== FunctionCentral && x.DataObject.Load == FunctionLoad);

                // When no entry matches, selectedItem is null and any earlier selection is
                // cleared, while the three properties keep the values just assigned.
                if(cmbLoad.SelectedItem != selectedItem)
                    cmbLoad.SelectedItem = selectedItem;
            }
            finally
            {
                _skipChanges = false;
            }
        }


        private void AfterCorrectionLevelChanged()
        {
            // The lookup is by index, not by position: in ReduceLux the list starts at 10, so
            // level 10 is the first entry and a level below 10 finds none.
            var selectedItem = upLevel.Items.OfType<CmbObject>().FirstOrDefault(x => x.Index == CorrectionLevel);
            if(upLevel.SelectedItem != selectedItem)
                upLevel.SelectedItem = selectedItem;
        }

        private void AfterFunctionTypeChanged()
        {
            var selectedItem = cmbFnc.Items.OfType< ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault(x => x.Index == FunctionType);
            if(cmbFnc.SelectedItem != selectedItem)
                cmbFnc.SelectedItem = selectedItem;
            
            // -1 means no function type; the list stays empty after the clear in
            // BeforeFunctionTypeChanged.
            if (FunctionType == -1)
                return;

            FillLoads();
        }

        private void BeforeFunctionTypeChanged()
        {
            FunctionLoad = -1;

            cmbLoad.Items.Clear();
            // Clears any text left in the editable combo box once its items are gone.
            cmbLoad.Text = null;
        }

        private void FillFunctions()
        {
            if (WorkspaceContext.Current == null)
                return;

            // Each entry's index is the FunctionType value it selects. FillLoads branches on the
            // same numbers 0, 2, 13 and 220, so a new entry here needs a matching branch there.
            cmbFnc.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(0, "None", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "IDS_NoFnc"),
                WorkspaceContext.Current.TranslationResourceService));

            cmbFnc.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(2, "DIM", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "IDS_DimmerFnc"),
                WorkspaceContext.Current.TranslationResourceService));

            cmbFnc.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(220, "DIM", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "IDS_TC"),
                WorkspaceContext.Current.TranslationResourceService));

            cmbFnc.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(13, "LDM", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "IDS_LMD"),
                WorkspaceContext.Current.TranslationResourceService));
        }

        private void OnClcCorrectionModeChanged()
        {
            // Off hides the panel and any other mode shows it; FillCorrectionLevel then throws for
            // any mode besides ExtraLux and ReduceLux.
            if(ClcCorrectionMode == CLCCorrectionMode.Off)
                pnlCorrection.Visible = false;
            else
                pnlCorrection.Visible = true;

            FillCorrectionLevel();
        }


        private void FillLoads()
        {
            // None (0) and no type (-1) have no loads to list.
            if (FunctionType == -1 || FunctionType == 0)
                return;

            if (FunctionType == 2) //dimmer
            {
                // Only dimmers not already used in a control function are offered. Each entry
                // carries its device as DataObject, which both cmbLoad_SelectedValueChanged and
                // SetAdress read.
                var list = (from x in WorkspaceContext.Current.DoipTableManager.GetDimmers(true) where  !WorkspaceContext.Current.DoipTableManager.IsDimmerUsedInControlFunction(x) select x).ToList();
                foreach (var dimmer in list)
                {
                    cmbLoad.Items.Add(new CmbObjectT<TTDevice>(dimmer.GetHashCode(), WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(dimmer), false, dimmer));
                }
            }
            else if (FunctionType == 13) // local moods
            {
                var list = WorkspaceContext.Current.DoipTableManager.GetDimmableLocalMoods();
                foreach (var lm in list)
                {
                    cmbLoad.Items.Add(new CmbObjectT<TTDevice>(lm.GetHashCode(), WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(lm), false, lm));
                }
            }
            else if (FunctionType == 220) //Tunable whites
            {
                var list = WorkspaceContext.Current.DoipTableManager.GetTunableWhiteFunctions();
                foreach (var tw in list)
                {
                    cmbLoad.Items.Add(new CmbObjectT<TTDevice>(FunctionType.GetHashCode(), WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(tw), false, tw));
                }
            }

        }

        private void FillCorrectionLevel()
        {
            // Cleared first so switching modes never mixes correction and point entries; for none
            // the list stays empty. Mono's DomainUpDown keeps its old selection through Clear and
            // then fails to read it.
            upLevel.SelectedIndex = -1;
            upLevel.Items.Clear();
            upLevel.Text = null;

            // Off leaves the list empty, and CorrectionLevel keeps its last value because nothing
            // here writes it.
            if (ClcCorrectionMode == CLCCorrectionMode.Off)
                return;

            if (ClcCorrectionMode == CLCCorrectionMode.ExtraLux)
            {
                // This builds 101 entries, indexes 0 to 100, shown as -50% to +50%. The i < 50
                // branch adds no sign because i - 50 is already negative.
                for (int i = 0; i <= 100; i++)
                {
                    if (i == referenceValue)
                        upLevel.Items.Add(new CmbObject(i, "0%"));
                    else if (i < referenceValue)
                        upLevel.Items.Add(new CmbObject(i, $"{i - referenceValue}%"));
                    else
                        upLevel.Items.Add(new CmbObject(i, $"+{i - referenceValue}%"));
                }

                lblCorrection.Text = "Correction: ";
            }
            else if (ClcCorrectionMode == CLCCorrectionMode.ReduceLux)
            {
                // This builds 91 entries, indexes 10 to 100, each shown as its own percentage.
                for (int i = 10; i <= 100; i++)
                {
                    upLevel.Items.Add(new CmbObject(i, $"{i}%"));
                }
                lblCorrection.Text = "Convergion point: ";
            }
            else
                throw new NotImplementedException($"ClcCorrection mode {ClcCorrectionMode.ToString()} not implemented");

        }

        private void cmbFnc_SelectedValueChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves FunctionType as it is.
            if (cmbFnc.SelectedItem == null)
                return;

            // The entry's index is the function code from FillFunctions, so this sets FunctionType
            // to 0, 2, 13 or 220.
            FunctionType = ((ResourceCmbObjectT < ResourceKeyWrapper>) cmbFnc.SelectedItem).Index;
        }

        private void cmbLoad_SelectedValueChanged(object sender, EventArgs e)
        {
            if(_skipChanges)
                return;

            // An empty selection keeps the type but resets the central to 0 and the load to -1.
            if (cmbLoad.SelectedItem == null)
            {
                FunctionCentral = 0;
                FunctionLoad = -1;
            }
            else
            {
                TTDevice device = ((CmbObjectT<TTDevice>)cmbLoad.SelectedItem).DataObject;

                // When the device's Fnc equals the current type, the setter returns early and the
                // list stays. Any other value would clear and refill cmbLoad through the type
                // setter.
                FunctionType = device.Fnc;
                FunctionCentral = device.Centrale;  
                FunctionLoad = device.Load;
            }
            
        }

        private void UpLevel_SelectedItemChanged(object sender, EventArgs e)
        {
            // A null selection, as after FillCorrectionLevel clears the list, leaves
            // CorrectionLevel unchanged.
            if (upLevel.SelectedItem == null)
                return;

            CorrectionLevel = ((CmbObject)upLevel.SelectedItem).Index;
        }

        private void FirePropertyChangedEvent(string propertyName)
        {
            // With no subscribers the event is null, so this returns instead of invoking it.
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
