using be.cyladex.prosoft.avsoft.avsoft.userControls;

namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// A button (record, batch record, test, delete) of a tester was clicked.
    /// </summary>
    public delegate void SerialTesterClickEventHandler(ucTest sender);
}
