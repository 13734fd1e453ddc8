namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// Raised while a project is read for a GUI button whose image file is already in the GUI
    /// icon library with other content: the button, the folder and name of the image, whether it
    /// is a motor image (four images: opened, opening, closed, closing) and the icon image name.
    /// </summary>
    public delegate void GUI_Duplicate_Image_Read_Handler(GuiButton gb, string dir, string name, bool motor, string imageIcon);
}
