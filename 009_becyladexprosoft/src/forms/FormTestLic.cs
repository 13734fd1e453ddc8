using System;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The second step of sending without licence: the products go to the central unit with a
    /// test licence only. mOk is true when the user confirmed that and pressed OK.
    /// </summary>
    public partial class FormTestLic : Form
    {
        public bool mOk;

        public FormTestLic()
        {
            InitializeComponent();
            mOk = false;
        }

        private void chkAccept_CheckedChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = chkAccept.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mOk = chkAccept.Checked;
        }
    }
}
