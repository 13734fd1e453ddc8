/*
 * A user control that shows and edits the name, room and icon of a TTScreenDevice through a text
 * box and two combo boxes. Assigning ScreenDevice refills the icon list and loads all three values
 * into the controls. The combo box handlers and the text box's lost-focus handler write edits back
 * to the device. The room list follows the workspace's DOIP room collection through its
 * CollectionChanged event, which is subscribed in the constructor and removed on dispose. The new
 * and edit buttons open FormRoom, and entering the control raises PropertyChanged with
 * "Activated".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;
using NBTTABLE;

namespace be.cyladex.prosoft.forms.gui
{
    
    
    public class InterfaceFunctionDisplayHeader : UserControl, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Set when the mouse enters the room combo box and cleared when that box loses focus, so a
        /// click into it is not redirected to the name box by cmbRoom0_Enter.
        /// </summary>
        private bool _mouseEnter;

        private System.ComponentModel.IContainer components = null;

        private TTScreenDevice _screenDevice;
        
        private ComboBox cmbIcon0;
        
        private Button btnEdit0;
        
        private Button btnNew0;
        
        private ComboBox cmbRoom0;
        
        private TextBox txbName0;
        
        private Label lblName;
        
        private Label lblRoom;
        
        private Label lblIcon;

        public TTScreenDevice ScreenDevice
        {
            get
            {
                return this._screenDevice;
            }
            set
            {
                // Reassigning the same device reference returns early and does not reload the
                // controls.
                if (this._screenDevice == value)
                    return;
                this._screenDevice = value;
                this.OnScreenDeviceChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
            
        /// <summary>
        /// True after the control is entered; the first Enter of the room combo box uses it up,
        /// moving keyboard focus to the name box once.
        /// </summary>
        private bool _gotoTextField = true;
        /// <summary>
        /// True only for the duration of btnNew0_Click, telling Rooms_CollectionChanged to select
        /// the last room from an Add notification.
        /// </summary>
        private bool _selectedLastAddedItem = false;

        public InterfaceFunctionDisplayHeader()
        {
            this.InitializeComponent();
            this.txbName0.LostFocus += new EventHandler(this.txbName0_Lostfocus);
            // Edit stays off until a room that is not a dummy room is selected.
            this.btnEdit0.Enabled = false;
            if (WorkspaceContext.Current != null)
            {
                WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.CollectionChanged += Rooms_CollectionChanged;
                // A synthetic Reset event fills the room list with the rooms already present,
                // through the same path as a real reset.
                Rooms_CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));   
            }
        }

        void IDisposable.Dispose()
        {
            // Reached only through an IDisposable reference; base.Dispose() in turn calls the
            // Dispose(bool) override below.
            WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.CollectionChanged -= Rooms_CollectionChanged;
            base.Dispose();
        }

        private void FillIcons()
        {
            cmbIcon0.Items.Clear();
            if (ScreenDevice == null)
                return;

            // A TTCLCFunction gets two icon entries with indices 0 and 2, labelled from the
            // ProsoftNames resources; any other device leaves the list empty, so SetIcon finds no
            // match and clears the selection.
            if (ScreenDevice is TTCLCFunction)
            {
                cmbIcon0.Items.Add(new CmbObject(0,WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_None")));
                cmbIcon0.Items.Add(new CmbObject(2,WorkspaceContext.Current.TranslationResourceService.GetResourceManager("be.cyladex.resources.Resources.ProsoftNames").GetString("ICON_Light")));
            }
            else
            {
                this.SetIcon();
            }

        }

        public void HighLightControl()
        {
           this.txbName0.BackColor = Color.Yellow;

        }

        public void ResetHightLightControl() {
            this.txbName0.BackColor = SystemColors.Window;
        }

        private void SetName()
        {
            if(ScreenDevice == null)
                this.txbName0.Text = null;
            else
                this.txbName0.Text = ScreenDevice.Name;

        }

        /// <summary>
        /// Selects the item whose Index equals the device's Icon, or nothing when no item matches.
        /// </summary>
        private void SetIcon()
        {
            if(ScreenDevice == null)
                cmbIcon0.SelectedItem = null;
            else
                cmbIcon0.SelectedItem = cmbIcon0.Items.OfType<CmbObject>().FirstOrDefault(x => x.Index == ScreenDevice.Icon);
        }

        /// <summary>
        /// Matches the combo box item whose Id equals the device's Room key.
        /// </summary>
        private void SetRoom()
        {
            if (ScreenDevice == null)
                cmbRoom0.SelectedItem = null;
            else
                cmbRoom0.SelectedItem = this.cmbRoom0.Items.OfType<CmbObjectIdT<int,Room>>().FirstOrDefault(x => x.Id == ScreenDevice.Room);
        }

        private void OnScreenDeviceChanged() {
            // FillIcons must run first because it clears the items that SetIcon then chooses from.
            this.FillIcons();
            this.SetName();            
            this.SetRoom();
            this.SetIcon();

        }

        private void cmbIcon0_SelectedValueChanged(object sender, EventArgs e)
        {
             CmbObject cmbSelectedObject = (CmbObject)this.cmbIcon0.SelectedItem;
             if (cmbSelectedObject == null || ScreenDevice == null)
                 return;
             // Programmatic selection from SetIcon also lands here and writes the same value back
             // to the device.
             ScreenDevice.Icon = cmbSelectedObject.Index;            
             
        }

        private void cmbRoom0_SelectedValueChanged(object sender, EventArgs e)
        {
            CmbObjectIdT<int, Room> cmbObject = (CmbObjectIdT<int, Room>)this.cmbRoom0.SelectedItem;
            if (cmbObject == null || ScreenDevice == null)
                return;
            ScreenDevice.Room = cmbObject.Id;
            // Dummy rooms cannot be opened for editing, so the edit button follows the selected
            // room.
            this.btnEdit0.Enabled = !cmbObject.DataObject.IsDummyRoom;
        }

        private void btnNew0_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is cleared in finally, so only rooms added while the dialog is open are
                // auto-selected, even if the dialog throws.
                _selectedLastAddedItem = true;
                var index = WorkspaceContext.Current.DoipTableManager.DoipTable.RoomFree();
                // -1 is passed where btnEdit0_Click passes the selected room's Id.
                FormRoom formRoom = new FormRoom(null, Classes.Resources.ShortNames, Classes.Resources.ListFormRsm, Classes.Resources.ProSoftRsm, -1);
                formRoom.ShowDialog();
            }
            finally
            {
                _selectedLastAddedItem = false;
            }
        }

        private void btnEdit0_Click(object sender, EventArgs e)
        {
            if(cmbRoom0.SelectedItem == null)
                return;
            CmbObjectIdT<int, Room> cmbObject = (CmbObjectIdT<int, Room>)this.cmbRoom0.SelectedItem;
            if (cmbObject.DataObject.IsDummyRoom)
                return;
            FormRoom formRoom = new FormRoom(null, Classes.Resources.ShortNames, Classes.Resources.ListFormRsm, Classes.Resources.ProSoftRsm, cmbObject.Id);
            formRoom.ShowDialog();
        }
        
        private void Rooms_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Reset and Replace rebuild the whole list from the room dictionary, each item keyed
            // by room key and labelled with the room name, then reselect the device's room.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                cmbRoom0.Items.Clear();
                cmbRoom0.Items.AddRange(WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Select(x => new CmbObjectIdT<int, Room>(x.Key, x.Value.Name, x.Key, x.Value)).ToArray());
                SetRoom();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // If one Add event brings two rooms, both are appended and the second is the one
                // selected.
                var castedOldList = e.NewItems.OfType<KeyValuePair<int, Room>>().Select(x => new CmbObjectIdT<int, Room>(x.Key, x.Value.Name, x.Key, x.Value)).ToArray();
                cmbRoom0.Items.AddRange(castedOldList);
                if (_selectedLastAddedItem)
                    cmbRoom0.SelectedItem = castedOldList.Last();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                var castedList = e.OldItems.OfType<KeyValuePair<int, Room>>();
                // Items are matched to removed rooms by comparing the Room objects with ==, not by
                // key.
                var deletedItems = cmbRoom0.Items.OfType<CmbObjectIdT<int, Room>>().Where(x => castedList.Any(y => y.Value == x.DataObject)).ToList();
                foreach (var deletedItem in deletedItems)
                    cmbRoom0.Items.Remove(deletedItem);
            }
        }
        
        private void OutputLoadItem_Enter(object sender, System.EventArgs e)
        {
            this.FirePropertyChanged("Activated");
        }

        private void txbName0_Lostfocus(object sender, EventArgs e)
        {
            // Nothing is done while no ScreenDevice is set.
            if (ScreenDevice == null)
                return;
            if (ScreenDevice.Name == txbName0.Text)
                return;
            // Empty text is reverted to the device's current name, so the name cannot be cleared
            // from this box.
            if (string.IsNullOrEmpty(txbName0.Text))
                txbName0.Text = ScreenDevice.Name;
            else
                ScreenDevice.Name = txbName0.Text;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Child controls follow the control's Enabled state; the edit button is set without
            // checking the selected room.
            this.cmbRoom0.Enabled = Enabled;
            this.cmbIcon0.Enabled = Enabled;
            this.btnEdit0.Enabled = Enabled;
            this.btnNew0.Enabled = Enabled;
            this.txbName0.Enabled = Enabled;
        }
        
        protected override void OnEnter(EventArgs e) {
            _gotoTextField = true;
            base.OnEnter(e);       
        }

        private void cmbRoom0_Enter(object sender, EventArgs e)
        {
            // Entering by keyboard after the control got focus sends focus to the name box; a
            // mouse click leaves it in the room box.
            if (_gotoTextField && !_mouseEnter)
                txbName0.Focus();

            _gotoTextField = false;

        }

        private void cmbRoom0_MouseEnter(object sender, EventArgs e)
        {
            _mouseEnter = true;
        }

        private void cmbRoom0_Leave(object sender, EventArgs e)
        {
            _mouseEnter = false;
        }

        private void FirePropertyChanged(string propertyName)
        {
            // Nothing is raised while there are no subscribers.
            if (this.PropertyChanged == null)
                return;
            this.PropertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // Unsubscribing only when a workspace exists keeps disposal from failing when
            // WorkspaceContext.Current is null.
            if (disposing && WorkspaceContext.Current != null)
                WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.CollectionChanged -= Rooms_CollectionChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one row of name box, room box with new and edit buttons, and icon box,
        /// with the control's Enter event wired to OutputLoadItem_Enter.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(be.cyladex.prosoft.forms.gui.InterfaceFunctionDisplayHeader));
            this.cmbIcon0 = new System.Windows.Forms.ComboBox();
            this.btnEdit0 = new System.Windows.Forms.Button();
            this.btnNew0 = new System.Windows.Forms.Button();
            this.cmbRoom0 = new System.Windows.Forms.ComboBox();
            this.txbName0 = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblRoom = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbIcon0
            // 
            this.cmbIcon0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIcon0.FormattingEnabled = true;
            this.cmbIcon0.Location = new System.Drawing.Point(369, 29);
            this.cmbIcon0.Name = "cmbIcon0";
            this.cmbIcon0.Size = new System.Drawing.Size(105, 21);
            this.cmbIcon0.TabIndex = 68;
            this.cmbIcon0.Tag = "0";
            this.cmbIcon0.SelectedValueChanged += new System.EventHandler(this.cmbIcon0_SelectedValueChanged);
            // 
            // btnEdit0
            // 
            this.btnEdit0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEdit0.Enabled = false;
            this.btnEdit0.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit0.Image")));
            this.btnEdit0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEdit0.Location = new System.Drawing.Point(324, 29);
            this.btnEdit0.Name = "btnEdit0";
            this.btnEdit0.Size = new System.Drawing.Size(26, 21);
            this.btnEdit0.TabIndex = 71;
            this.btnEdit0.TabStop = false;
            this.btnEdit0.Tag = "0";
            this.btnEdit0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEdit0.Click += new System.EventHandler(this.btnEdit0_Click);
            // 
            // btnNew0
            // 
            this.btnNew0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNew0.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnNew0.Image = ((System.Drawing.Image)(resources.GetObject("btnNew0.Image")));
            this.btnNew0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNew0.Location = new System.Drawing.Point(299, 29);
            this.btnNew0.Name = "btnNew0";
            this.btnNew0.Size = new System.Drawing.Size(26, 21);
            this.btnNew0.TabIndex = 70;
            this.btnNew0.TabStop = false;
            this.btnNew0.Tag = "0";
            this.btnNew0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNew0.Click += new System.EventHandler(this.btnNew0_Click);
            // 
            // cmbRoom0
            // 
            this.cmbRoom0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRoom0.FormattingEnabled = true;
            this.cmbRoom0.Location = new System.Drawing.Point(169, 29);
            this.cmbRoom0.Name = "cmbRoom0";
            this.cmbRoom0.Size = new System.Drawing.Size(124, 21);
            this.cmbRoom0.TabIndex = 67;
            this.cmbRoom0.Tag = "0";
            this.cmbRoom0.SelectedValueChanged += new System.EventHandler(this.cmbRoom0_SelectedValueChanged);
            this.cmbRoom0.Enter += new System.EventHandler(this.cmbRoom0_Enter);
            this.cmbRoom0.Leave += new System.EventHandler(this.cmbRoom0_Leave);
            this.cmbRoom0.MouseEnter += new System.EventHandler(this.cmbRoom0_MouseEnter);
            // 
            // txbName0
            // 
            this.txbName0.Location = new System.Drawing.Point(3, 29);
            this.txbName0.Name = "txbName0";
            this.txbName0.Size = new System.Drawing.Size(160, 20);
            this.txbName0.TabIndex = 72;
            this.txbName0.Tag = "0";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(4, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 73;
            this.lblName.Text = "Name:";
            // 
            // lblRoom
            // 
            this.lblRoom.AutoSize = true;
            this.lblRoom.Location = new System.Drawing.Point(166, 10);
            this.lblRoom.Name = "lblRoom";
            this.lblRoom.Size = new System.Drawing.Size(38, 13);
            this.lblRoom.TabIndex = 74;
            this.lblRoom.Text = "Room:";
            // 
            // lblIcon
            // 
            this.lblIcon.AutoSize = true;
            this.lblIcon.Location = new System.Drawing.Point(366, 10);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(31, 13);
            this.lblIcon.TabIndex = 75;
            this.lblIcon.Text = "Icon:";
            // 
            // InterfaceFunctionDisplayHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblRoom);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txbName0);
            this.Controls.Add(this.cmbIcon0);
            this.Controls.Add(this.btnEdit0);
            this.Controls.Add(this.btnNew0);
            this.Controls.Add(this.cmbRoom0);
            this.Name = "InterfaceFunctionDisplayHeader";
            this.Size = new System.Drawing.Size(478, 54);
            this.Enter += new System.EventHandler(this.OutputLoadItem_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
