using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.forms
{
    public partial class FormMain : Form, INotifyPropertyChanged
    {
        /// <summary>
        /// The AV module went to another interface: the central unit list follows it, so the
        /// central unit the interface belongs to becomes the active one.
        /// </summary>
        private void pnlAVsoft_SelectedInterfaceChanged(object sender, InputInterface inputInterface)
        {
            if (inputInterface == null || inputInterface.Address == null)
                return;
            foreach (object item in ListCentralUnits.Items)
            {
                CmbObject unit = item as CmbObject;
                if (unit != null && unit.Index == inputInterface.Address.CentralUnit)
                {
                    if (!ReferenceEquals(ListCentralUnits.SelectedItem, item))
                        ListCentralUnits.SelectedItem = item;
                    return;
                }
            }
        }
    }
}
