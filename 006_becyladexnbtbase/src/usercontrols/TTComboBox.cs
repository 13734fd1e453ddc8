/*
 * A drop-down-list ComboBox whose items are CmbObject entries, each carrying an integer Index that
 * callers use as a key. Items can be selected and looked up by that key instead of by position.
 * Every SelectedIndexChanged is re-raised as SelectedKeyChanged, and SelectKey locks the box when
 * it holds a single item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtbase.usercontrols
{
    public class TTComboBox : ComboBox
    {
        public event EventHandler SelectedKeyChanged;

        public TTComboBox() : base()
        {
            // DropDownList blocks free text, so the selection is always one of the items or null.
            DropDownStyle = ComboBoxStyle.DropDownList;
            this.SelectedIndexChanged += new EventHandler(TTComboBox_SelectedIndexChanged);
        }

        void TTComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised for every index change, including when SelectedKey clears the selection.
            if (SelectedKeyChanged != null) SelectedKeyChanged(this, new EventArgs());
        }

        /// <summary>
        /// The direct cast expects every item to be a CmbObject. Any other item type throws
        /// InvalidCastException here.
        /// </summary>
        public new CmbObject SelectedItem
        {
            get { return (CmbObject)base.SelectedItem; }

            set { base.SelectedItem = value; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// With exactly one item, that item is selected whatever the key and the box is disabled.
        /// Otherwise, including when the box is empty, it is re-enabled and the key is applied
        /// through SelectedKey.
        /// </summary>
        public void SelectKey(int key)
        {
            if (ItemCount == 1)
            {
                SelectedIndex = 0;
                this.Enabled = false;
            }
            else
            {
                this.Enabled = true;
                SelectedKey = key;
            }
        }

        /// <summary>
        /// The getter returns -1 when nothing is selected. The setter picks the first item with a
        /// matching Index and skips reassigning an item that is already selected, which would fire
        /// another change. When no item matches, the selection is cleared.
        /// </summary>
        public int SelectedKey
        {
            get
            {
                if (base.SelectedItem == null) return -1;
                return ((CmbObject)base.SelectedItem).Index;
            }
            set
            {
                foreach (CmbObject co in Items)
                {
                    if (co.Index == value)
                    {
                        if (base.SelectedItem != null && base.SelectedItem.Equals(co)) return;
                        base.SelectedItem = co;
                        return;
                    }
                }
                if (base.SelectedItem != null)
                {
                    base.SelectedItem = null;
               }
            }
        }

        public int ItemCount
        {
            get { return base.Items.Count; }
        }

        public virtual void ClearItems()
        {
            base.Items.Clear();
        }

        public virtual void AddItems(CmbObject[] cmbObjects)
        {
            this.Items.AddRange(cmbObjects);
        }

        public virtual void AddItems(List<CmbObject> cmbObjects)
        {
            this.AddItems(cmbObjects.ToArray());
        }

        public virtual void AddItem(CmbObject cmbObject)
        {
            base.Items.Add(cmbObject);
        }

        public virtual void AddItem(int key, string name)
        {
            this.AddItem(new CmbObject(key, name));
        }

        public void RefreshTexts()
        {
            RefreshItems();
        }

        /// <summary>
        /// Returns false as soon as any item's Index, cast to Functions, is in the list. It returns
        /// true when none match, which includes an empty box.
        /// </summary>
        public bool ItemListNeedsUpdate(List<Functions> functionsToInclude)
        {
            foreach (CmbObject co in Items)
            {
                if (functionsToInclude.IndexOf((Functions)co.Index) > -1) return false;
            }
            return true;
        }

        public bool ContainsKey(int key)
        {
            foreach (CmbObject co in base.Items)
                if (co.Index == key) return true;

            return false;
        }

    }
}
