using System.Windows.Forms;

namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// Drop-down list whose items its owner draws with an image (the DrawItem handler of the
    /// host, e.g. the curve types of a power FET dimmer).
    /// </summary>
    public class ImageComboBox : ComboBox
    {
        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
