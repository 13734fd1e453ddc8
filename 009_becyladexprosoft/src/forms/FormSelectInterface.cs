using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Lets the user pick one interface type of a catalogue grouped by category: each group a
    /// branch with its types (an inactive group, of discontinued types, shown grey and closed).
    /// OK (or a double click on a type) closes the dialog with OK; GetInterfaceType gives the type
    /// picked (the Index of its CmbObject), -1 for none.
    /// </summary>
    public partial class FormSelectInterface : Form
    {
        public FormSelectInterface(List<InterfaceGroup> groups, string caption, string header)
        {
            InitializeComponent();
            Text = caption;
            lblHeader.Text = header;
            trvInterfaces.BeginUpdate();
            foreach (InterfaceGroup group in groups)
            {
                TreeNode groupNode = new TreeNode(group.Caption);
                if (!group.Active)
                    groupNode.ForeColor = SystemColors.GrayText;
                foreach (CmbObject item in group.Data)
                    groupNode.Nodes.Add(new TreeNode(item.ToString()) { Tag = item, ForeColor = groupNode.ForeColor });
                trvInterfaces.Nodes.Add(groupNode);
                if (group.Active)
                    groupNode.Expand();
            }
            trvInterfaces.EndUpdate();
            btnOK.Enabled = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private int mInterfaceType = -1;

        /// <summary>
        /// The interface type picked with OK; -1 when none is.
        /// </summary>
        public int GetInterfaceType()
        {
            return mInterfaceType;
        }

        /// <summary>
        /// The type of the node selected (Mono's tree forgets its selection once the dialog is
        /// closed, so OK keeps it); -1 for none.
        /// </summary>
        private int GetSelectedType()
        {
            CmbObject item = trvInterfaces.SelectedNode == null ? null : trvInterfaces.SelectedNode.Tag as CmbObject;
            return item == null ? -1 : item.Index;
        }

        private void trvInterfaces_AfterSelect(object sender, TreeViewEventArgs e)
        {
            btnOK.Enabled = GetSelectedType() != -1;
        }

        private void trvInterfaces_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is CmbObject)
            {
                trvInterfaces.SelectedNode = e.Node;
                btnOK_Click(sender, e);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mInterfaceType = GetSelectedType();
            if (mInterfaceType == -1)
                return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
