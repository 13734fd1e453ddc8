using System;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// An image of the GUI icon library ("Prosoft.GuiIcon" in the older project files): its
    /// library name (see GuiButton) and the file of its "on" image (a motor's "opening" image).
    /// </summary>
    [Serializable]
    public class GuiIcon
    {
        public string mName = "";
        public string mFileName = "";
        public bool mMotor;
    }
}
