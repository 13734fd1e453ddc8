using System;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.prosoft.forms;

namespace be.cyladex.prosoft
{
    /// <summary>
    /// Start of the configuration program: makes the workspace the main window works on, then
    /// hands over to FormMain.ShowForm, which runs the message loop. An .nbt path as the first
    /// argument is opened at once; without arguments the start screen is shown.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The program version (four numbers) is the assembly version; the candidate warning
            // and the project files read it from ProsoftClass.Version.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            ProsoftClass.Version = new int[] { version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0) };

            // The FormMain constructor reads WorkspaceContext.Current before anything else.
            if (WorkspaceContext.Current == null)
                WorkspaceContext.Current = new WorkspaceContext();

            new FormMain().ShowForm(args);
        }
    }
}
