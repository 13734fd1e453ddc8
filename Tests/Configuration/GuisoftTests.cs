/*
 * Tests the GUISOFT module of the main window: GUIs in the GUI list, the page canvas and its
 * items, dropping functions on a page, the item context menu, GUI licences, exported GUI files and
 * GUI images read with a project. Each test starts the program with ProgramRun.Run, opens GUISOFT
 * through OpenGuiSoft and acts on the controls of the main window, while handlers on the run
 * answer the property, item, licence and icon dialogs. Drop and the right-click tests raise
 * protected event methods through ModuleViews.Raise instead of real mouse input. Results are
 * checked both on the canvas controls and on the project's DoipTable, mostly on the GUI found by
 * name in Gui.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.forms.gui;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The GUISOFT module as a user works it: the GUIs of the project in the GUI list, the page
    /// canvas with its items, dropping a function on a page, the item menu, the GUI licences
    /// and the GUI files. The project's GUI "Living GUI" (classic skin, 800 x 600) has the
    /// pages "Living" (items Ceiling and Temperature) and "Kitchen" (item Spots).
    /// </summary>
    public class GuisoftTests
    {
        private static DoipGuiTable Gui
        {
            // Single throws when the project has no GUI with the installation's GUI name, or more
            // than one.
            get { return ModuleViews.Table.guis.Values.Single(g => g.GetName() == Tests.ProjectFiles.Installation.GuiName); }
        }

        private static RasteredImagePanel OpenGuiSoft(FormMain main, ProgramRun run)
        {
            // Pump runs first, then the GUISOFT toolbar button is clicked, and DoEvents lets the
            // module finish showing before the page panel is looked up.
            ModuleViews.Pump(main, run);
            ModuleViews.Item<ToolStripButton>(main, "tsbGuisoft").PerformClick();
            Application.DoEvents();
            return ProgramRun.Find<RasteredImagePanel>(main, "pnlGUI");
        }

        private static string[] Shown(RasteredImagePanel page)
        {
            // Sorted by text, so assertions don't depend on the order of the controls on the
            // panel.
            return page.Controls.OfType<GuiButton>().Select(b => b.ButtonText).OrderBy(t => t).ToArray();
        }

        private static void Drop(RasteredImagePanel page, ListViewItem item, int x, int y)
        {
            // DragEventArgs carries screen coordinates, so the point on the panel is converted
            // first.
            Point screen = page.PointToScreen(new Point(x, y));
            // The dragged ListViewItem is wrapped in a DataObject as a real drag would carry it,
            // and OnDragDrop is raised directly.
            ModuleViews.Raise(page, "OnDragDrop", new DragEventArgs(new DataObject(item), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        [Fact]
        public void AProjectWithoutGuiOffersANewOne()
        {
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // A project without GUIs opens FormGuiProperties when GUISOFT opens; the handler
                // below names the new GUI "Hall".
                RasteredImagePanel page = OpenGuiSoft(main, run);
                DoipGuiTable gui = ModuleViews.Table.guis.Values.Single();
                Assert.Equal("Hall", gui.GetName());
                Assert.Single(gui.mPages);
                Assert.Equal("Hall", ModuleViews.Item<ToolStripComboBox>(main, "ListGuitoolStripComboBox").Text);
                Assert.True(page.Visible);
                // Creating the GUI leaves the project unsaved.
                Assert.False(main.Saved);
            }, run => run
                .On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick())
                .On<FormGuiProperties>(form =>
                {
                    ProgramRun.Find<TextBox>(form, "txtName").Text = "Hall";
                    ProgramRun.Find<Button>(form, "btnOk").PerformClick();
                }));
        }

        [Fact]
        public void ThePageButtonsShowThePagesWithTheirItems()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                RasteredImagePanel page = OpenGuiSoft(main, run);
                Assert.Equal(new[] { "Ceiling", "Temperature" }, Shown(page));
                Assert.Equal(new Size(800, 600), page.Size);
                // Compared through ToArgb because Color equality also compares names, so a named
                // colour and an ARGB colour of the same value would differ.
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), page.BackColor.ToArgb());
                Button left = ProgramRun.Find<Button>(main, "btnLeft");
                // The page radio buttons share a parent with the btnLeft button; checking one
                // shows that page's items on the canvas.
                RadioButton kitchen = left.Parent.Controls.OfType<RadioButton>().Single(b => b.Text == "Kitchen");
                kitchen.Checked = true;
                Assert.Equal(new[] { "Spots" }, Shown(page));
                left.Parent.Controls.OfType<RadioButton>().Single(b => b.Text == "Living").Checked = true;
                Assert.Equal(new[] { "Ceiling", "Temperature" }, Shown(page));
            });
        }

        [Fact]
        public void AFunctionDroppedOnThePageBecomesAnItemOnTheRaster()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                RasteredImagePanel page = OpenGuiSoft(main, run);
                ListView functions = ProgramRun.Find<ListView>(main, "lsvGuiRoomItems");
                ListViewItem socket = functions.Items.Cast<ListViewItem>().Single(i => i.Text == "Socket");
                // A function that already has an item on the GUI is shown in grey text.
                Assert.Equal(SystemColors.GrayText, functions.Items.Cast<ListViewItem>().Single(i => i.Text == "Ceiling").ForeColor);

                // The room bar of the skin takes no items.
                Drop(page, socket, 300, 10);
                // The drop on the room bar added nothing and left the project saved.
                Assert.Equal(2, Gui.mPages[0].mItems.Count);
                Assert.True(main.Saved);

                ModuleViews.Item<ToolStripButton>(main, "tsbShowRaster").PerformClick();
                // With the raster on and an interval of 20, a drop snaps to the grid: 333 rounds
                // to 340 on both axes.
                ModuleViews.Item<ToolStripNumericUpDown>(main, "tsnInterval").Value = 20;
                Assert.True(page.ShowRaster);
                Drop(page, socket, 333, 333);
                GuiButton item = Gui.mPages[0].mItems.Last();
                Assert.Equal("Socket", item.ButtonText);
                // The item takes the function, load and central of the dropped function: 1, 2 and
                // 1.
                Assert.Equal(new[] { 1, 2, 1 }, new[] { (int)item.mFncSet.mFnc, item.mFncSet.Load, item.mFncSet.mCentrale });
                Assert.Equal(new Point(340, 340), item.Location);
                Assert.Contains(item, page.Controls.OfType<GuiButton>());
                Assert.False(main.Saved);
                // Socket is now placed, so it too turns grey.
                Assert.Equal(SystemColors.GrayText, functions.Items.Cast<ListViewItem>().Single(i => i.Text == "Socket").ForeColor);
            });
        }

        [Fact]
        public void TheItemMenuEditsCopiesAndDeletesTheItemUnderTheMouse()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                RasteredImagePanel page = OpenGuiSoft(main, run);
                GuiButton ceiling = page.Controls.OfType<GuiButton>().Single(b => b.ButtonText == "Ceiling");
                // A right mouse down on the item makes it the item the context menu acts on.
                ModuleViews.Raise(ceiling, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                ModuleViews.MenuItem(main, "cmsGuiItem", "copyGuiItemToolStripMenuItem").PerformClick();
                // The copy is added at the end of the page's items, 10 pixels right of and below
                // the original.
                GuiButton copy = Gui.mPages[0].mItems.Last();
                Assert.Equal(3, Gui.mPages[0].mItems.Count);
                Assert.Equal(new Point(ceiling.Left + 10, ceiling.Top + 10), copy.Location);
                // Edit now acts on the copy: its text becomes "Lamp" while the original keeps
                // "Ceiling".
                ModuleViews.MenuItem(main, "cmsGuiItem", "tsmEditGuiItem").PerformClick();
                Assert.Equal("Lamp", copy.ButtonText);
                Assert.Equal("Ceiling", ceiling.ButtonText);
                // The original is clicked again, so Delete removes Ceiling and not the copy.
                ModuleViews.Raise(ceiling, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                ModuleViews.MenuItem(main, "cmsGuiItem", "tsmDeleteGuiItem").PerformClick();
                Assert.Equal(new[] { "Lamp", "Temperature" }, Shown(page));
                Assert.Equal(2, Gui.mPages[0].mItems.Count);
                Assert.False(main.Saved);
            }, run => run.On<FormGuiItem>(form =>
            {
                ProgramRun.Find<TextBox>(form, "txtText").Text = "Lamp";
                ProgramRun.Find<Button>(form, "btnOk").PerformClick();
            }));
        }

        [Fact]
        public void GuisAreCopiedAndDeletedFromTheGuiList()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenGuiSoft(main, run);
                ToolStripComboBox list = ModuleViews.Item<ToolStripComboBox>(main, "ListGuitoolStripComboBox");
                // The copy becomes the active GUI in the list, named "Copy of" plus the original's
                // name.
                ModuleViews.Item<ToolStripButton>(main, "CopytoolStripButton2").PerformClick();
                Assert.Equal(2, ModuleViews.Table.guis.Count);
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("Copy of Living GUI", list.Text);
                DoipGuiTable copy = ModuleViews.Table.guis.Values.Single(g => g != Gui);
                Assert.Equal(2, copy.mPages.Count);
                // The copy's items are new objects, so editing one GUI doesn't change the other.
                Assert.NotSame(Gui.mPages[0].mItems[0], copy.mPages[0].mItems[0]);
                // The first question is answered No, so nothing is deleted; the second, Yes,
                // deletes the active copy and the original becomes active again.
                ModuleViews.Item<ToolStripButton>(main, "DeleteGuitoolStripButton").PerformClick();
                Assert.Equal(2, ModuleViews.Table.guis.Count);
                ModuleViews.Item<ToolStripButton>(main, "DeleteGuitoolStripButton").PerformClick();
                Assert.Same(Gui, ModuleViews.Table.guis.Values.Single());
                Assert.Equal("Living GUI", list.Text);
            }, run =>
            {
                int asked = 0;
                run.Answer(text => ++asked == 1 ? DialogResult.No : DialogResult.Yes);
            });
        }

        [Fact]
        public void TheGuiFilesOfTheActiveGuiAreWrittenToItsExportFolder()
        {
            // A fresh folder under the temp path, so the export never meets files of another run.
            string folder = Path.Combine(Path.GetTempPath(), "guifiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenGuiSoft(main, run);
                // The properties dialog sets the export folder, answered by the handler below.
                ModuleViews.Item<ToolStripButton>(main, "GuiPropertiestoolStripButton").PerformClick();
                Assert.Equal(folder, Gui.mPath);
                ModuleViews.Item<ToolStripMenuItem>(main, "createGUIFilesforActiveGUIToolStripMenuItem").PerformClick();
                // The program reports the folder it wrote to, a subfolder named after the GUI.
                Assert.Contains(run.Messages, m => m.Contains(Path.Combine(folder, "Living GUI")));
            }, run => run.On<FormGuiProperties>(form =>
            {
                ProgramRun.Find<TextBox>(form, "txtExport").Text = folder;
                ProgramRun.Find<Button>(form, "btnOk").PerformClick();
            }));
            byte[] gui = File.ReadAllBytes(Path.Combine(folder, "Living GUI", "GUI Data", "output.gui"));
            // The last three bytes are dropped and each remaining byte is inverted before decoding
            // as UTF-16, which makes the page and item names searchable.
            string text = Encoding.Unicode.GetString(gui.Take(gui.Length - 3).Select(b => (byte)(b ^ 0xFF)).ToArray());
            Assert.Contains("naam=\"Kitchen\"", text);
            Assert.Contains("name=\"Spots\"", text);
            Assert.Contains("name=\"Ceiling\"", text);
        }

        [Fact]
        public void TheGuiLicencesAreKeptInTheProject()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenGuiSoft(main, run);
                ModuleViews.Item<ToolStripMenuItem>(main, "LicensestoolStripMenuItem").PerformClick();
                GuiLicense licence = ModuleViews.Table.guilics.Single();
                // Only the first grid row is kept; the second, with an empty licence code, is
                // dropped, which Single checks.
                Assert.Equal(new[] { "LIC-7", "PC-1", "ACT-1", "Hall panel" }, new[] { licence.mLicCode, licence.mPcCode, licence.mActCode, licence.mDeviceName });
                // Changing the licences leaves the project unsaved.
                Assert.False(main.Saved);
            }, run => run.On<FormLicentie>(form =>
            {
                DataGridView grid = ProgramRun.Find<DataGridView>(form, "dgvLicenses");
                grid.Rows.Add("LIC-7", "PC-1", "ACT-1", "Hall panel");
                grid.Rows.Add("", "PC-2", "", "");
                ProgramRun.Find<Button>(form, "btnOk").PerformClick();
            }));
        }
    

        [Fact]
        public void AGuiImageThatDiffersFromTheLibraryIsSettledWhenTheProjectIsRead()
        {
            // An 8-character random id keeps the file names apart from other runs in the shared
            // library folder.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The user library of GUI icons, under the common application data folder.
            string library = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "GUI Icons", "User", "Lights");
            string images = Path.Combine(Path.GetTempPath(), "guiimages-" + id);
            Directory.CreateDirectory(library);
            Directory.CreateDirectory(images);
            // Same has an equal library image, Dup a library image of another colour, and Own none
            // in the library.
            string[] names = { "Same" + id, "Dup" + id, "Own" + id };
            try
            {
                be.cyladex.nbtfile.doip.DoipTableManager manager = Tests.ProjectFiles.Installation.Make();
                foreach (string name in names)
                {
                    if (!name.StartsWith("Own"))
                        Image(Path.Combine(library, name + "-on.png"), Color.Red);
                    // The project image is red only for Same, so only Dup differs from its library
                    // copy.
                    Image(Path.Combine(images, name + "-on.png"), name.StartsWith("Same") ? Color.Red : Color.Blue);
                    GuiButton button = new GuiButton(new be.cyladex.nbtbase.classes.TTFncSet(1, 2, 1, 0, 0, 0), 3);
                    button.ButtonText = name;
                    button.mName = "UL" + name;
                    // Each item points at its image in the temp folder and is added to the first
                    // page of the first GUI before the project is saved.
                    button.SetImageFromFilePath(Path.Combine(images, name + "-on.png"));
                    manager.DoipTable.guis.Values[0].mPages[0].mItems.Add(button);
                }
                string file = Path.Combine(images, "images.nbt");
                // Save must report success, or the run below would read no file.
                Assert.True(Tests.ProjectFiles.ProjectFile.Save(manager, Path.Combine(images, "work"), file));
                string[] offered = null;
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    // Only the differing image is offered, named after the item's mName with the
                    // "-on.png" suffix.
                    Assert.Equal(new[] { "ULDup" + id + "-on.png" }, offered);
                    foreach (string name in names.Take(2))
                    {
                        GuiButton button = Gui.mPages[0].mItems.Single(b => b.ButtonText == name);
                        // After keeping the library version, both Same and Dup point at the
                        // library file; backslashes are turned into slashes before comparing.
                        Assert.Equal(Path.Combine(library, name + "-on.png"), button.GetImageFileInfo().FullName.Replace('\\', '/'));
                    }
                    Menus.Click(main, "saveAsToolStripMenuItem");
                }, run => run.On<FormDuplicateGuiIcons>(form =>
                {
                    ListView list = ProgramRun.Find<ListView>(form, "lsvImages");
                    offered = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    list.Items[0].Selected = true;
                    // The first offered image is selected and the library version is chosen for
                    // it.
                    ProgramRun.Find<RadioButton>(form, "rdbKeepLibrary").Checked = true;
                    ProgramRun.Find<Button>(form, "btnOk").PerformClick();
                }).OnFileDialogs(Path.Combine(images, "saved.nbt")));
                // The image that the library lacks keeps its bytes through a save.
                Assert.NotEmpty(Tests.ProjectFiles.ProjectFile.Members(Path.Combine(images, "saved.nbt"))[@"GUI_0\ULOwn" + id + "-on.png"]);
            }
            finally
            {
                // File.Delete raises no error for a missing file, so the Own name, never written
                // to the library, needs no check.
                foreach (string name in names)
                    File.Delete(Path.Combine(library, name + "-on.png"));
            }
        }

        private static void Image(string file, Color color)
        {
            // An 8 by 8 bitmap filled with one colour and saved as PNG; the Graphics is disposed
            // before the save.
            using (Bitmap bitmap = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }
}
