/*
 * Edits one load of an output as a row with a room picker, an icon picker, a name box, and buttons
 * to add or edit a room. Assigning Output copies its name, room and icon into the controls, and
 * user edits to those controls write straight back into the same object. The room list mirrors the
 * workspace's room collection through its change events, and TTInterface decides which icon codes
 * are offered. Keyboard entry is steered to the name box, and entering the row raises
 * PropertyChanged with the name Activated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NBTTABLE;
using RestSharp.Extensions;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.forms.gui
{
    public partial class OutputLoadItem : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// True from the moment focus enters the row until the room combo has been entered once, so
        /// cmbRoom0_Enter redirects only that first arrival.
        /// </summary>
        private bool _gotoTextField = true;
        /// <summary>
        /// Set when the mouse moves over the room combo and cleared when that combo loses focus, so
        /// a click on it is not redirected to the name box.
        /// </summary>
        private bool _mouseEnter = false;
        private Interfaces _ttInterface;
        TTOutput _output;
        int _loadNumber;
        /// <summary>
        /// True only while the new-room dialog opened by btnNew0_Click is showing; rooms added
        /// during that time get selected in the room combo.
        /// </summary>
        bool _selectedLastAddedItem = false;


        /// <summary>
        /// Writes the same label as LoadNumber, so whichever was set last is shown.
        /// </summary>
        public string LoadLabel
        {
            get
            {
                return this.label0.Text;
            }
            set
            {
                this.label0.Text = value;
            }
        }
        public TTOutput Output
        {
            get
            {
                return _output;
            }
            set
            {
                // Equal assignments are ignored, so reassigning the same object does not re-read
                // its values into the controls.
                if (_output == value) return;
                _output = value;
                // Setting the name box and room combo here may fire their change handlers, which
                // write the same values back into the new Output and update btnEdit0.
                OnOuptputChanged();
            }
        }
        public int LoadNumber
        {
            get
            {
                return _loadNumber;
            }
            set
            {
                // The field starts at 0, so setting 0 first leaves the label with its designer
                // text.
                if (_loadNumber == value) return;
                _loadNumber = value;
                OnLoadNumberChanged();
            }
        }
        public Interfaces TTInterface
        {
            get
            {
                return _ttInterface;
            }
            set
            {

                // Only a changed interface rebuilds the icon list, which also reselects the icon
                // of the current Output.
                if (_ttInterface == value) return;
                _ttInterface = value;
                FillIcons();
            }
        }

        public OutputLoadItem()
        {
            InitializeComponent();
            // The edit button stays disabled until a room that is not a dummy room is selected.
            btnEdit0.Enabled = false;
            if (WorkspaceContext.Current != null)
            {
                WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.CollectionChanged +=Rooms_CollectionChanged;
                // Detaches the handler on disposal so the shared room collection stops calling
                // into this control.
                this.Disposed += (s, args) => { if (WorkspaceContext.Current != null) WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.CollectionChanged -= Rooms_CollectionChanged; };
                // Replays a Reset so the room combo is filled from the current collection and
                // matched to Output.Room, the same path later resets take.
                Rooms_CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }
        /// <summary>
        /// Calls made through this type move focus to the name box rather than to the row itself.
        /// </summary>
        public void Focus()
        {
            txbName0.Focus();
        }
        #region Dispose
        /// <summary>
        /// Runs only when disposed through an IDisposable reference; base.Dispose also raises
        /// Disposed, whose handler removes the same subscription again, and removing an absent
        /// handler has no effect.
        /// </summary>
        void IDisposable.Dispose()
        {
            WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.CollectionChanged -= Rooms_CollectionChanged;
            base.Dispose();
        }
        #endregion
        #region properties
        /// <summary>
        /// Fills the icon combo with code and translated-name pairs for the current interface type,
        /// then reselects the Output's icon. ALL returns before clearing, so the previous list
        /// stays; CBUSDAL and any interface not listed end with an empty list and no selection.
        /// </summary>
        private void FillIcons()
        {
            if(_ttInterface==Interfaces.ALL)return;
            cmbIcon0.Items.Clear();
            switch (_ttInterface)
            {
                case Interfaces.UIN44D:
                case Interfaces.UIN44A:
                case Interfaces.UIN04D:
                case Interfaces.UIN04A:
                case Interfaces.UIN88D:
                case Interfaces.KNX84D:
                case Interfaces.KNX84A:
                case Interfaces.KNX04D:
                case Interfaces.KNX04A:
                case Interfaces.UIN24D:
                case Interfaces.UIN24A:
                case Interfaces.UIN02D:
                case Interfaces.UIN02A:
                case Interfaces.RGBW:
                case Interfaces.CBUSCWS:
                case Interfaces.CBUSDCET:
                case Interfaces.CBUSDWPN:

                    cmbIcon0.Items.Add(new CmbObject(0, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Light")));
                    cmbIcon0.Items.Add(new CmbObject(3, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Heat")));
                    cmbIcon0.Items.Add(new CmbObject(4, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_MotorP")));
                    cmbIcon0.Items.Add(new CmbObject(5, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_MotorD")));
                    break;
                case Interfaces.ANON04A:
                case Interfaces.VMB1YT:
                case Interfaces.CBUSEBLU:
                case Interfaces.CBUSEBL:
                case Interfaces.CBUSERL:
                case Interfaces.CBUSERLU:
                case Interfaces.VMB8YT:
                case Interfaces.CBUSEDLA:
                case Interfaces.CBUSEDLLM:
                case Interfaces.BACNETSP:
                case Interfaces.BACNETAV:
                case Interfaces.BACNETAI:
                case Interfaces.BACNETBV:
                    cmbIcon0.Items.Add(new CmbObject(0, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Light")));
                    cmbIcon0.Items.Add(new CmbObject(3, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Heat")));
                    break;
               
                // Motor interfaces offer only None and Motor, using code 6 rather than 4 or 5.
                case Interfaces.MOTORUN:
                case Interfaces.MOTORKNX:
                case Interfaces.MOTOR:
                    cmbIcon0.Items.Add(new CmbObject(0, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(6, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Motor")));
                    break;
               
                case Interfaces.NeoLight:
                     cmbIcon0.Items.Add(new CmbObject(0, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Light")));
                    break;
                case Interfaces.NeoCool:
                    cmbIcon0.Items.Add(new CmbObject(0, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Light")));
                    cmbIcon0.Items.Add(new CmbObject(6, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Motor")));
                    // Heat is code 11 here, not 3 as in the groups above; SetIcon matches by code,
                    // so an Output with Icon 3 shows no selected icon under NeoCool.
                    cmbIcon0.Items.Add(new CmbObject(11, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Heat")));
                    cmbIcon0.Items.Add(new CmbObject(7, WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Mood")));
                    break;
                case Interfaces.CBUSDAL:
                    break;
            }
            // Runs after every rebuild because clearing the items drops the previous selection.
            this.SetIcon();
        }
        #endregion properties


        #region HighlightControl
        public void HighLightControl()
        {
            this.txbName0.BackColor = Color.Yellow;
        }
        public void ResetHightLightControl()
        {
            this.txbName0.BackColor = SystemColors.Window;
        }
        #endregion

        #region setup functions

        private void SetName()
        {
            if (this.Output == null) this.txbName0.Text = null;
            else this.txbName0.Text = this.Output.Name;
        }

        private void SetIcon()
        {
            // When no item has the Output's icon code, FirstOrDefault gives null and the combo
            // shows nothing.
            if (this.Output == null) cmbIcon0.SelectedItem = null;
            else cmbIcon0.SelectedItem = cmbIcon0.Items.OfType<CmbObject>().FirstOrDefault(x => x.Index == this.Output.Icon);
        }
        private void SetRoom()
        {
            // Matches rooms by Id against Output.Room; a room number not in the list clears the
            // selection.
            if (this.Output == null) cmbRoom0.SelectedItem = null;
            else cmbRoom0.SelectedItem = cmbRoom0.Items.OfType<CmbObjectIdT<int, Room>>().FirstOrDefault(x => x.Id == this.Output.Room);
        }

        #endregion


        #region event handling functions
        private void OnLoadNumberChanged()
        {
            label0.Text = LoadNumber.ToString();
        }
        private void OnOuptputChanged()
        {
            SetName();
            SetRoom();
            SetIcon();
        }
        private void cmbIcon0_SelectedValueChanged(object sender, EventArgs e)
        {
            // A null selection, as SetIcon sets for a missing Output or an unknown code, is
            // ignored, so the Output keeps its icon.
            CmbObject icon = (CmbObject)this.cmbIcon0.SelectedItem;
            if (icon == null) return;
            this.Output.Icon = icon.Index;
        }
        private void cmbRoom0_SelectedValueChanged(object sender, EventArgs e)
        {
            // Writes the chosen room Id into Output and enables editing only for rooms that are
            // not dummy rooms.
            CmbObjectIdT<int, Room> room = (CmbObjectIdT<int, Room>)cmbRoom0.SelectedItem;
            if (room == null) return;
            this.Output.Room = room.Id;
            btnEdit0.Enabled = !room.DataObject.IsDummyRoom;

        }
        #endregion

        #region buttons
        private void btnNew0_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before showing the dialog so any room added to the shared collection while
                // it is open is selected by Rooms_CollectionChanged.
                _selectedLastAddedItem = true;
                int i = WorkspaceContext.Current.DoipTableManager.DoipTable.RoomFree();
                FormRoom room = new FormRoom(null, Classes.Resources.ShortNames, Classes.Resources.ListFormRsm, Classes.Resources.ProSoftRsm, -1);
                room.ShowDialog();
            }
            finally
            {
                // Cleared in finally so rooms added after the dialog closes, even after an
                // exception, are not auto-selected.
                _selectedLastAddedItem = false;
            }
           
        }
        private void btnEdit0_Click(object sender, EventArgs e)
        {
            // The dummy-room check is repeated because OnEnabledChanged can enable the button
            // whatever room is selected.
            if (cmbRoom0.SelectedItem == null) return;
            CmbObjectIdT<int, Room> room = (CmbObjectIdT<int, Room>)cmbRoom0.SelectedItem;
            if(room.DataObject.IsDummyRoom)return;
            // Opens the room dialog for the selected room's Id; the new-room path passes -1
            // instead.
            FormRoom famdac = new FormRoom(null, Classes.Resources.ShortNames, Classes.Resources.ListFormRsm, Classes.Resources.ProSoftRsm, room.Id);
            famdac.ShowDialog();
        }

        /// <summary>
        /// Keeps cmbRoom0 in step with the room dictionary. Reset and Replace rebuild the whole
        /// list and reselect Output.Room. Add appends the new entries and, during btnNew0_Click,
        /// selects the last of them, which through cmbRoom0_SelectedValueChanged assigns it to
        /// Output. Remove drops entries whose Room object equals a removed value. Other actions
        /// leave the list as it is.
        /// </summary>
        private void Rooms_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset ||  e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                this.cmbRoom0.Items.Clear();
                this.cmbRoom0.Items.AddRange(WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Select(x => new CmbObjectIdT<int, Room>(x.Key, x.Value.Name, x.Key, x.Value)).ToArray());
                SetRoom();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                CmbObjectIdT<int, Room>[] added = e.NewItems.OfType<KeyValuePair<int, Room>>().Select(x => new CmbObjectIdT<int, Room>(x.Key, x.Value.Name, x.Key, x.Value)).ToArray();
                this.cmbRoom0.Items.AddRange(added);
                if (this._selectedLastAddedItem) this.cmbRoom0.SelectedItem = added.Last();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                var castedList = e.OldItems.OfType<KeyValuePair<int, Room>>();
                // Matches on the Room object rather than the key, comparing each combo entry's
                // data object with the removed values.
                List<CmbObjectIdT<int, Room>> toBeRemoved = this.cmbRoom0.Items.OfType<CmbObjectIdT<int, Room>>().Where(x => (castedList).Any(y => y.Value == x.DataObject)).ToList();
                foreach (CmbObjectIdT<int, Room> i in toBeRemoved) this.cmbRoom0.Items.Remove(i);
            }
        }
        #endregion

        private void OutputLoadItem_Enter(object sender, EventArgs e)
        {
            // Tells PropertyChanged subscribers that this row received focus; the class has no
            // property named Activated.
            FirePropertyChanged("Activated");
        }

        private void txbName0_TextChanged(object sender, EventArgs e)
        {
            if (this.Output == null) return;
            // Each keystroke writes the whole text into Output.Name; with no Output the edit stays
            // only in the box.
            this.Output.Name = this.txbName0.Text;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Enabled is copied to each child; this also enables btnEdit0 for a dummy room, which
            // btnEdit0_Click checks for.
            this.cmbRoom0.Enabled = this.Enabled;
            this.cmbIcon0.Enabled = this.Enabled;
            this.btnEdit0.Enabled = this.Enabled;
            this.btnNew0.Enabled = this.Enabled;
            this.txbName0.Enabled = this.Enabled;
        }


        protected override void OnEnter(EventArgs e)
        {
            _gotoTextField = true;
            base.OnEnter(e);
        }
        
        private void cmbRoom0_Enter(object sender, EventArgs e)
        {
            // cmbRoom0 has the lowest tab index, so keyboard entry reaches it first; that first
            // arrival is sent on to the name box unless the mouse is over the combo.
            if (_gotoTextField && !_mouseEnter)
            {
                this.txbName0.Focus();
            }
            // Cleared on every entry, so later focus moves to the room combo within the row stay
            // there.
            _gotoTextField = false;
        }

        private void cmbRoom0_MouseEnter(object sender, EventArgs e)
        {
            _mouseEnter = true;
        }

        private void cmbRoom0_Leave(object sender, EventArgs e)
        {
            // Clears on focus leave, not mouse leave, so pointing at the combo and moving away
            // still suppresses the next redirect until the combo has had focus.
            _mouseEnter = false;
        }
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
