using System;
using System.Linq;
using System.Windows;
using ProcessHostCustomControl;

namespace ProcessHostExample
{
    /// <summary>
    /// Example of the ProcessHost control: a window that starts the program given on the command
    /// line (with the arguments after it) and hosts its window. Runs on Windows only.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                MessageBox.Show("ProcessHostExample PROGRAM [ARGUMENTS]", "ProcessHost");
                return;
            }
            ProcessHost host = new ProcessHost(800, 600, args[0]);
            host.ProcessParm = String.Join(" ", args.Skip(1));
            Window window = new Window { Title = args[0], Width = 800, Height = 600, Content = host };
            window.Loaded += delegate { host.Start(); };
            new Application().Run(window);
        }
    }
}
