using System;
using System.IO;
using System.Windows;
using be.cyladex.logger;
using Cyladex.SmartLogic;
using GuiSettings;
using GUISOFT.Classes;
using GUISOFT.Windows;
using SmartLogic;

namespace GUISOFT
{
    /// <summary>
    /// The runtime's start: it reads the settings and the layout from the GUI folder (the
    /// program's folder) and opens the window on it.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The harvested logs are kept under STORE_DIR\CYLADEX\LOGS\&lt;serial number&gt;.
        /// </summary>
        public static String STORE_DIR = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// The first argument, when given, is the settings text "version;harvest logs;graphics"
        /// (e.g. "1.0.0.0;true;false"); without it every option is on.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            String guiFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            GuiTable gui = LoadLayout(guiFolder);
            WorkspaceContext.Current.CurrentSettings = ReadSettings(e.Args.Length > 0 ? e.Args[0] : null);
            if (gui == null || gui.mPages.Count == 0)
            {
                TTLogger.Log("No layout could be read in " + guiFolder);
                MessageBox.Show("The layout (configuration.gui or output.gui) could not be read.", "GUI");
                Shutdown();
                return;
            }
            gui.BuildReferenceList();

            GuiWindow window = new GuiWindow(gui);
            MainWindow = window;
            window.Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            TTLogger.EndLog();
        }

        /// <summary>
        /// configuration.gui in the GUI folder makes this a Control Tower: an overview page with
        /// one page per central unit, read from the units' output.gui in sub-folders named after
        /// them. Otherwise the folder's output.gui is the layout. The working folder is set
        /// first, as the readers and the log file use it: the GUI folder for configuration.gui,
        /// its parent for output.gui, whose image paths start with "GUI Data/".
        /// </summary>
        private static GuiTable LoadLayout(String guiFolder)
        {
            if (File.Exists(Path.Combine(guiFolder, "configuration.gui")))
            {
                Environment.CurrentDirectory = guiFolder;
                return ReadControlTower();
            }
            Environment.CurrentDirectory = Directory.GetParent(guiFolder).FullName;
            return new XMLReader(Path.Combine(guiFolder, "output.gui")).Read(null);
        }

        /// <summary>
        /// The reader decrypts the file in its constructor and throws when that fails.
        /// </summary>
        private static GuiTable ReadControlTower()
        {
            try
            {
                return new CTXmlReader().Read();
            }
            catch (Exception e)
            {
                TTLogger.Log("configuration.gui could not be read: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Settings text that is not a version and flags falls back to every option on.
        /// </summary>
        private static global::GuiSettings.GuiSettings ReadSettings(String text)
        {
            try
            {
                return new GuiSettingsBuilder().BuildGuidSettings(text);
            }
            catch (Exception e)
            {
                TTLogger.Log("Settings \"" + text + "\" not used: " + e.Message);
                return new GuiSettingsBuilder().BuildGuidSettings(null);
            }
        }
    }
}
