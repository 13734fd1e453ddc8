using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtbase.interfaces
{
    /// <summary>
    /// A device that an OLED button can control: it names the arrow image the button shows for an
    /// action.
    /// </summary>
    public interface IOledDevice
    {
        string GetArrow(Actions action);
    }
}
