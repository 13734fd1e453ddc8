using System.Drawing;
using be.cyladex.guitable.guitable;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// A page as the GUI dialog edits it: the page it stands for (null for a page the dialog
    /// adds), its name, colour, visibility and a new image file (null: the image stays; "": the
    /// page loses its image). The dialog writes them to the GUI's pages on OK.
    /// </summary>
    public class GuiPageSettings
    {
        public GuiPage Page;
        public string Name;
        public Color BackColor = Color.White;
        public bool Visible = true;
        public string ImagePath;
        /// <summary>The image the page will have, for the preview.</summary>
        public Image Image;

        public GuiPageSettings(GuiPage page)
        {
            Page = page;
            if (page != null)
            {
                Name = page.mName;
                BackColor = page.mBackColor;
                Visible = page.mVisible;
                Image = page.GetImage();
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
