using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip.Definitions;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Lets the user pick one of the types an interface kind can be created as. The types are
    /// listed in their Order, under their translated names; caption is the question above the
    /// list and the title, header an optional line under it (null: none). OK is possible once a
    /// type is selected (a double click picks it at once); GetInterfaceType gives the type.
    /// </summary>
    public partial class FormSelectInterfaceItem : Form
    {
        public FormSelectInterfaceItem(List<TdsInterfaceTypeDefinition> interfaceTypes, string caption, string header)
        {
            InitializeComponent();
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);

            Text = caption;
            lblCaption.Text = caption;
            lblHeader.Text = header ?? "";
            lblHeader.Visible = header != null;

            foreach (TdsInterfaceTypeDefinition type in interfaceTypes.OrderBy(x => x.Order))
                lsbTypes.Items.Add(new ResourceCmbObjectT<TdsInterfaceTypeDefinition>(type.Id, type.Alias, type, WorkspaceContext.Current.TranslationResourceService));
            if (lsbTypes.Items.Count > 0)
                lsbTypes.SelectedIndex = 0;
            okCancelPanel.OKButton.Enabled = lsbTypes.SelectedItem != null;
        }

        /// <summary>
        /// The type picked; null when none is selected.
        /// </summary>
        public TdsInterfaceTypeDefinition GetInterfaceType()
        {
            ResourceCmbObjectT<TdsInterfaceTypeDefinition> item = lsbTypes.SelectedItem as ResourceCmbObjectT<TdsInterfaceTypeDefinition>;
            return item == null ? null : item.DataObject;
        }

        private void lsbTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            okCancelPanel.OKButton.Enabled = lsbTypes.SelectedItem != null;
        }

        private void lsbTypes_DoubleClick(object sender, EventArgs e)
        {
            if (lsbTypes.SelectedItem != null)
                btnOK_Click(sender, e);
        }

        private void btnOK_Click(object sender, EventArgs e)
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
