using System.Collections.Generic;
using be.cyladex.guitable.guitable;

namespace be.cyladex.guitable.guilibrary
{
    /// <summary>
    /// The clashing GUI images collected while a project is read; the main form shows them when
    /// the read is done. An image shown by several buttons is listed once, with all its buttons.
    /// </summary>
    public class DuplicateGuiImageList : List<DuplicateGuiImage>
    {
        public void AddDuplicateImage(string dir, string name, bool motor, string imageIcon, GuiButton gb)
        {
            DuplicateGuiImage image = Find(d => d.mDir == dir && d.mName == name);
            if (image == null)
            {
                image = new DuplicateGuiImage(dir, name, motor, imageIcon);
                Add(image);
            }
            if (gb != null && !image.mButtons.Contains(gb))
                image.mButtons.Add(gb);
        }

        public bool IsEmty()
        {
            return Count == 0;
        }
    }
}
