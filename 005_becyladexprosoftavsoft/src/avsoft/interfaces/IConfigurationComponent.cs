using System.Windows.Forms;

namespace be.cyladex.prosoft.avsoft.avsoft.interfaces
{
    /// <summary>
    /// A dialog that configures the account of an IP device driver (FrmDenonConfig for Denon
    /// HEOS) and keeps the result in the interface's bus address; SelectedConfigString is the
    /// text it stored there (the address UUID) after OK.
    /// </summary>
    public interface IConfigurationComponent
    {
        string SelectedConfigString { get; }

        DialogResult ShowDialog(IWin32Window owner);
    }
}
