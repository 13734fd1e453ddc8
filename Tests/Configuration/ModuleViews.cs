using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;

namespace Tests.Configuration
{
    /// <summary>
    /// What the tests of the module views (TIMESOFT, CARDSOFT, GUISOFT, DALISOFT) share: the
    /// project they open (the small installation of the project file tests, with a DALI gateway
    /// of two dimmers), the tool strip and menu items of the main window by name, and the mouse
    /// and drop events a user's hand raises on a control.
    /// </summary>
    static class ModuleViews
    {
        private static readonly MethodInfo HandleDialogs = typeof(ProgramRun).GetMethod("HandleDialogs", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Hands the dialogs the script opens to the run's handlers. A timer does not tick again
        /// while its own tick waits in a dialog (under Mono), so every tick starts the next timer
        /// before it looks for dialogs; the chain ends with the main window.
        /// </summary>
        public static void Pump(FormMain main, ProgramRun run)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                if (main.IsDisposed || !main.Visible)
                    return;
                Pump(main, run);
                try
                {
                    HandleDialogs.Invoke(run, new object[] { main });
                }
                catch (TargetInvocationException ex)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            };
            timer.Start();
        }

        /// <summary>Saves the test installation as a project file in a new folder and returns its path.</summary>
        public static string ProjectFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "modules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            DoipTableManager manager = Tests.ProjectFiles.Installation.Make();
            OutputInterface dali = new OutputInterface("Dali hall", (int)Interfaces.DALI_GATEWAY, new BusAdres(1, 1, 120), 0, 3, 0, 0);
            dali.mDimmers.Add(0, new TTDimmer("Hall spots", 5, 1, 1, 3, 40, false, 10));
            dali.mDimmers.Add(1, new TTDimmer("Hall wall", 5, 1, 1, 4, 40, false, 10));
            manager.DoipTable.ointerfaces.Add(dali.Address.GetHashCode(), dali);
            GuiPage kitchen = new GuiPage(1, "Kitchen");
            GuiButton spots = new GuiButton(new TTFncSet((byte)Functions.DIMMER, 1, 1, 2, 60, 0), 4);
            spots.ButtonText = "Spots";
            spots.Location = new Point(200, 200);
            kitchen.mItems.Add(spots);
            manager.DoipTable.guis.Values[0].mPages.Add(kitchen);
            string file = Path.Combine(folder, "modules.nbt");
            if (!Tests.ProjectFiles.ProjectFile.Save(manager, Path.Combine(folder, "work"), file))
                throw new InvalidOperationException("the test project was not saved");
            return file;
        }

        public static DoipTable Table
        {
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        /// <summary>A tool strip or menu item of the main window by its field name.</summary>
        public static T Item<T>(Form main, string name) where T : ToolStripItem
        {
            foreach (ToolStrip strip in Strips(main))
            {
                ToolStripItem found = Find(strip.Items, name);
                if (found != null)
                    return (T)found;
            }
            throw new InvalidOperationException("the main window has no item " + name);
        }

        /// <summary>An item of a context menu of the main window (a menu that opens under the mouse).</summary>
        public static ToolStripItem MenuItem(Form main, string menu, string name)
        {
            ContextMenuStrip strip = (ContextMenuStrip)main.GetType().GetField(menu, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            return Find(strip.Items, name);
        }

        private static System.Collections.Generic.IEnumerable<ToolStrip> Strips(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is ToolStrip)
                    yield return (ToolStrip)child;
                foreach (ToolStrip strip in Strips(child))
                    yield return strip;
            }
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                {
                    ToolStripItem found = Find(dropDown.DropDownItems, name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>Raises a mouse or drop event on a control as the user's hand does (OnMouseDown, OnDragDrop, ...).</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            MethodInfo on = control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null);
            on.Invoke(control, new object[] { args });
        }

        public static void Click(Control control, MouseButtons button, int x, int y, int clicks = 1)
        {
            MouseEventArgs args = new MouseEventArgs(button, clicks, x, y, 0);
            Raise(control, "OnMouseDown", args);
            Raise(control, "OnMouseUp", args);
            if (clicks == 2)
                Raise(control, "OnMouseDoubleClick", args);
        }

        /// <summary>The colour the control shows at a point.</summary>
        public static Color Pixel(Control control, int x, int y)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                return bitmap.GetPixel(x, y);
            }
        }
    }
}
