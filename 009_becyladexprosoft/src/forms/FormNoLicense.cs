using System.Linq;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Tells which products of the transmit have no licence and lets the user cancel or send
    /// anyway. The lines are: the caption, the header, one line per product, the text of the
    /// cancel button and that of the send-anyway button. Sending anyway closes with OK.
    /// </summary>
    public partial class FormNoLicense : Form
    {
        public FormNoLicense(string[] lines)
        {
            InitializeComponent();
            Text = lines[0];
            lblHeader.Text = lines[1];
            lsbProducts.Items.AddRange(lines.Skip(2).Take(lines.Length - 4).Cast<object>().ToArray());
            btnCancel.Text = lines[lines.Length - 2];
            btnTransmit.Text = lines[lines.Length - 1];
        }
    }
}
