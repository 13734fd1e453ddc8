using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// A choice from a list for the GUI editor: the active GUI (names) or an image of the GUI
    /// icon library (images with their names). The item whose Tag is returned is chosen with OK
    /// or a double click; an item given as Selected is chosen at the start.
    /// </summary>
    public partial class FormGuiSelection : Form
    {
        public FormGuiSelection(string title, ImageList images, List<ListViewItem> items)
        {
            InitializeComponent();
            ResourceManager rsmGui = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(ProsoftNames).Assembly);
            Text = title;
            btnOk.Text = rsmGui.GetString("BTN_OK") ?? "OK";
            btnCancel.Text = rsmGui.GetString("BTN_CANCEL") ?? "Cancel";
            if (images != null)
            {
                lsvItems.LargeImageList = images;
                lsvItems.View = View.LargeIcon;
            }
            else
                lsvItems.View = View.List;
            lsvItems.BeginUpdate();
            foreach (ListViewItem item in items)
                lsvItems.Items.Add(item);
            lsvItems.EndUpdate();
            if (lsvItems.SelectedItems.Count > 0)
                lsvItems.SelectedItems[0].EnsureVisible();
            UpdateOk();
        }

        /// <summary>The Tag of the chosen item; null when none is chosen.</summary>
        public object SelectedTag
        {
            get { return lsvItems.SelectedItems.Count == 0 ? null : lsvItems.SelectedItems[0].Tag; }
        }

        private void UpdateOk()
        {
            btnOk.Enabled = lsvItems.SelectedItems.Count > 0;
        }

        private void lsvItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOk();
        }

        private void lsvItems_DoubleClick(object sender, EventArgs e)
        {
            if (lsvItems.SelectedItems.Count > 0)
                btnOk_Click(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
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
