namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Where IniWriter writes a GUI (its WriteAction): into the project archive (the save writes
    /// the GUIs with 1), into a folder on this computer, or for the central units (the transmit
    /// writes them with 3).
    /// </summary>
    public enum GuiWriteLocation
    {
        /// <summary>The GUI_&lt;index&gt; folders that go into the project file.</summary>
        Ini = 1,
        /// <summary>The GUI's own export path, with the GUI runtime copied beside it.</summary>
        Computer = 2,
        /// <summary>The files sent to the central units (iSGUI, GUI+, ControlTower folders).</summary>
        Micros = 3,
    }
}
