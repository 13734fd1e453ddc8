using System.Windows.Controls;
using be.cyladex.nbtbase.classes;
using GUISOFT.Windows;

namespace GUISOFT.PopUpPanels
{
    /// <summary>
    /// A panel the window shows over the page when an item is clicked. The window sets mWindow
    /// before the panel is shown and calls RefreshData each time it shows it; the log interpreter
    /// also refreshes the panels whose key says they show logged data.
    /// </summary>
    public abstract class PopUpPanel : UserControl
    {
        public GuiWindow mWindow;

        /// <summary>
        /// Reloads what the panel shows.
        /// </summary>
        public abstract void RefreshData();

        /// <summary>
        /// The function the panel serves, e.g. 216/112 for a chart.
        /// </summary>
        public abstract TTAdres GetKey();
    }
}
