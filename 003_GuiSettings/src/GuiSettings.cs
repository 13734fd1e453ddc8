/*
 * Holds parsed GUI settings: field 0 carries the version string, and both flags default to true
 * when their field is absent.
 */
using GuiSettings.Attributes;

namespace GuiSettings
{
    public class GuiSettings
    {
        [ValuePosition(0)]
        public string Version { get; set; }

        [ValuePosition(1)]
        [FromVersion("1.0.0.0")]
        [DefaultValue(true)]
        public bool EnableLogHarvesting { get; set; }

        [ValuePosition(2)]
        [FromVersion("1.0.0.0")]
        [DefaultValue(true)]
        public bool EnableGraphics { get; set; }
    }
}
