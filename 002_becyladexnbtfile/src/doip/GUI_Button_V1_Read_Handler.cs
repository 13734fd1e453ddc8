using be.cyladex.guitable.guitable;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Raised for each button of a GUI read from the first GUI file layout (gui version 1), so
    /// the program can fit the button's pop-up to the GUI's skin: the skin, the button and the
    /// table being read.
    /// </summary>
    public delegate void GUI_Button_V1_Read_Handler(int skin, GuiButton gb, DoipTable doipTable);
}
