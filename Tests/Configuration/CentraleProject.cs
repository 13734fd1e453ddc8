using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms;
using NBTTABLE;
using Tests.Communication;
using Tests.ProjectFiles;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// A project file whose central unit A is the stand-in central unit (127.0.0.1, its SSH port
    /// and serial number), and the steps a user takes with it: a menu or tool button of the main
    /// window, Connect in FormCom, waiting while the program works.
    /// </summary>
    static class CentraleProject
    {
        public static string Save(CentraleStandIn unit, int port, Action<DoipTable> more = null)
        {
            DoipTableManager manager = new DoipTableManager();
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            manager.DoipTable = table;
            table.InitTabel();
            CentralUnit a = table.Centrales[1];
            a.SerialNumber = unit.SerialNumber;
            a.IpAdres = "127.0.0.1";
            a.PortNr = port;
            if (more != null)
                more(table);
            string file = Path.Combine(unit.WorkDir, "project" + Guid.NewGuid().ToString("N") + ".nbt");
            Assert.True(ProjectFile.Save(manager, Path.Combine(unit.WorkDir, "work"), file));
            return file;
        }

        /// <summary>Clicks the menu item or tool button of that name.</summary>
        public static void Click(Control owner, string item)
        {
            ToolStripItem found = Descendants(owner).OfType<ToolStrip>().SelectMany(strip => Items(strip.Items)).FirstOrDefault(i => i.Name == item);
            if (found == null)
                throw new InvalidOperationException("no menu item " + item);
            found.PerformClick();
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    foreach (ToolStripItem child in Items(dropDown.DropDownItems))
                        yield return child;
                }
            }
        }

        public static IEnumerable<Control> Descendants(Control owner)
        {
            foreach (Control child in owner.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        /// <summary>Lets the program work (its messages run) until done, at most a minute.</summary>
        public static void WaitFor(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("waited in vain for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Connect in FormCom, until the connection is up (Transmit is offered) or has failed;
        /// gives the row's status text.
        /// </summary>
        public static string Connect(FormCom com)
        {
            Button connect = ProgramRun.Find<Button>(com, "btnConnect");
            Button transmit = ProgramRun.Find<Button>(com, "btnTransmit");
            Label status = ProgramRun.Find<Label>(com, "lblStatus");
            string before = status.Text;
            connect.PerformClick();
            WaitFor(() => transmit.Enabled || status.Text != before && connect.Text == "Connect" && connect.Enabled, "the connection");
            return status.Text;
        }
    }
}
