using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.forms.IInterfaces
{
    /// <summary>
    /// A panel of the output definition form that edits one part of an output: the interface it
    /// belongs to, the output itself (DataModel: the panel's own typed output, a wrong type
    /// throws) and OnActivation, called when the panel is shown, with what the host hands it.
    /// </summary>
    public interface TTInterfaceScreenPart
    {
        Interface TTinterface { get; set; }

        object DataModel { get; set; }

        void OnActivation(params object[] parameters);
    }
}
