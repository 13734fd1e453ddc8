using System.Windows.Media;

namespace GUISOFT.Controls
{
    /// <summary>
    /// Lets an animation thread hand the next frame to the control's dispatcher.
    /// </summary>
    public delegate void SetBackGroundHandler(ImageBrush img);
}
