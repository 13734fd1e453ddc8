namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Kinds of GUI, given by their TDS product number: the int a GUI table holds in TDS, which
    /// is compared with these constants and with the bare numbers (FormCom counts 15101, 15105
    /// and 15111; FormMain tests 0x3b01 = 15105), and written to output.gui as "guitype".
    /// </summary>
    public static class GuiType
    {
        /// <summary>City touch panel; its runtime is copied from "GUI RunTime\TDS15100".</summary>
        public const int CityTouch = 15100;
        /// <summary>iSGUI; runtime "GUI RunTime\TDS15101", files in the iSGUI folders of the central unit.</summary>
        public const int iSGUI = 15101;
        /// <summary>Wireless GUI (GUI+); runtime "GUI RunTime\TDS15105", zipped to "GUI+\&lt;name&gt;.bin".</summary>
        public const int Wireless = 15105;
        /// <summary>Control tower (browser GUI+); zipped to "ControlTower\ct.bin".</summary>
        public const int ControlTower = 15111;
    }
}
