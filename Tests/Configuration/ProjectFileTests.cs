/*
 * Tests saving, opening and library import and export through the main window's file menu. Each
 * test makes unique files in the temp folder and runs the program once to write them through
 * OnFileDialogs answers. It then runs the program again, with the file as the command-line
 * argument or through the open dialog, to check what is read back. Files are deleted in finally.
 * Setup answers the start screen with a new MICROS project before the test's handlers; SetCustomer
 * registers an options handler that sets the customer name, so clicking Options leaves the project
 * changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using be.cyladex.nbtfile.doip;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests.Configuration
{
    public class ProjectFileTests
    {
        private static DoipTable Table
        {
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        /// <summary>
        /// A GUID without hyphens makes each name unique, so tests never share or overwrite a file.
        /// </summary>
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "h1-" + Guid.NewGuid().ToString("N") + extension);
        }

        private static Action<ProgramRun> Setup(Action<ProgramRun> more)
        {
            return run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                // more is called without a null check, so every caller must pass one.
                more(run);
            };
        }

        private static void SetCustomer(ProgramRun run, string name)
        {
            run.On<FormOption>(option =>
            {
                ProgramRun.Find<TextBox>(option, "txtNameKl").Text = name;
                ProgramRun.Find<Button>(option, "btnOK").PerformClick();
            });
        }

        [Fact]
        public void SaveAsWritesTheProjectThatOpenReadsBack()
        {
            string file = TempFile(".nbt");
            try
            {
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    Menus.Click(main, "Options");
                    // The options change enables Save on the new project.
                    Assert.True(Menus.Item(main, "saveToolStripButton").Enabled);
                    // a new project always asks for its name; ".nbt" is added
                    Menus.Click(main, "saveToolStripButton");
                    // The dialog answer has no extension, yet the title ends with the full .nbt
                    // path.
                    Assert.EndsWith(file, main.Text);
                    Assert.False(Menus.Item(main, "saveToolStripButton").Enabled);
                }, Setup(run => { SetCustomer(run, "Smith"); run.OnFileDialogs(file.Replace(".nbt", "")); }));
                // The written file must begin with the fixed three-byte ASCII header the test
                // expects.
                Assert.Equal("K&N", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 3));

                // The file passed as the command-line argument is opened at start, and loading
                // must raise no messages.
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    Assert.Equal("Smith", Table.GlbVar.nameKl);
                    Assert.EndsWith(file, main.Text);
                    Assert.Empty(run.Messages);
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SaveWritesAnOpenedProjectInPlaceAndOpenAsksFirst()
        {
            string file = TempFile(".nbt");
            string other = TempFile(".nbt");
            try
            {
                // The first run only writes a project; the second opens it from the arguments.
                ProgramRun.Run(new string[0], (main, run) => Menus.Click(main, "saveAsToolStripMenuItem"), Setup(run => run.OnFileDialogs(file)));
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    Menus.Click(main, "Options");
                    Menus.Click(main, "saveToolStripMenuItem");
                    // Saving an opened project keeps its path in the title.
                    Assert.EndsWith(file, main.Text);
                    // a change, then Open: the save question comes first, No drops the change
                    Menus.Click(main, "Options");
                    // No answers the save question; Open then reloads the same file, so the
                    // customer name equals the one saved just before.
                    run.Answer(text => DialogResult.No);
                    Menus.Click(main, "openToolStripButton");
                    Assert.Contains(file, run.Messages.Last());
                    Assert.Equal("Jones", Table.GlbVar.nameKl);
                }, run => { SetCustomer(run, "Jones"); run.OnFileDialogs(file); });
            }
            finally
            {
                File.Delete(file);
                File.Delete(other);
            }
        }

        [Fact]
        public void AProtectedProjectOpensOnlyWithItsPassword()
        {
            string file = TempFile(".nbt");
            string mismatch = null;
            try
            {
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    Menus.Click(main, "Options");
                    Menus.Click(main, "saveAsToolStripMenuItem");
                }, Setup(run => run.On<FormOption>(option =>
                {
                    // protection asks for the password before the options close
                    ProgramRun.Find<CheckBox>(option, "chkPwdProtect").Checked = true;
                    ProgramRun.Find<Button>(option, "btnOK").PerformClick();
                }).On<CredentialChangingDialog>(change =>
                {
                    ProgramRun.Find<TextBox>(change, "txbNewPassword").Text = "secret";
                    ProgramRun.Find<TextBox>(change, "txbConfirmPassword").Text = "other";
                    // The first OK with differing entries leaves the dialog open and fills
                    // lblMessage; the test keeps that text, then corrects the confirmation and
                    // presses OK again.
                    ProgramRun.Find<Button>(change, "btnOK").PerformClick();
                    mismatch = ProgramRun.Find<Label>(change, "lblMessage").Text;
                    ProgramRun.Find<TextBox>(change, "txbConfirmPassword").Text = "secret";
                    ProgramRun.Find<Button>(change, "btnOK").PerformClick();
                }).OnFileDialogs(file)));
                Assert.Contains("do not match", mismatch);

                // The password prompt takes its answers from this queue in order, first a wrong
                // one, then the right one; an empty queue afterwards shows it was asked exactly
                // twice.
                var passwords = new System.Collections.Generic.Queue<string>(new[] { "wrong", "secret" });
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    Assert.Empty(passwords);
                    // The rejected first try shows up as a message.
                    Assert.Contains("Invalid password, please try again", run.Messages);
                    Assert.True(Table.GlbVar.mPwdProtect);
                    Assert.EndsWith(file, main.Text);
                }, run => run.On<CredentialDialog>(ask =>
                {
                    ProgramRun.Find<TextBox>(ask, "txbPassword").Text = passwords.Dequeue();
                    ProgramRun.Find<Button>(ask, "btnOK").PerformClick();
                }));
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static void WriteIcon(string file, int dots)
        {
            // Draws dots white pixels down the diagonal from (0,0) of a 16 by 16 PNG, so calls
            // with different counts give different files.
            using (var image = new System.Drawing.Bitmap(16, 16))
            {
                for (int i = 0; i < dots; i++)
                    image.SetPixel(i, i, System.Drawing.Color.White);
                image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        [Fact]
        public void AnImportedOledIconThatDiffersFromTheLibraryIsOfferedAndKeptFromTheFile()
        {
            // The icon goes into the shared OLED icon folder under common application data, with a
            // random name so it cannot clash with an existing icon.
            string library = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "OLED Icons");
            string name = "h1" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string on = Path.Combine(library, name + "-on.png");
            string zip = TempFile(".zip");
            Directory.CreateDirectory(library);
            WriteIcon(on, 3);
            try
            {
                ProgramRun.Run(new string[0], (main, run) => Menus.Click(main, "ExportLibrariestoolStripMenuItem"), Setup(run => run.OnFileDialogs(zip)));
                // the library's icon changes after the export
                WriteIcon(on, 9);
                bool offered = false;
                ProgramRun.Run(new string[0], (main, run) => Menus.Click(main, "ImportLibrariestoolStripMenuItem"), Setup(run => run.On<FormReplaceOLEDIcons>(replace =>
                {
                    offered = true;
                    // Keep file takes the archive's version.
                    ProgramRun.Find<Button>(replace, "btnKeepFile").PerformClick();
                }).OnFileDialogs(zip)));
                Assert.True(offered);
                // Pixel (5,5) shows which version is on disk: white with 9 dots since 5 < 9, not
                // white with 3 dots, so a non-white pixel means the archive's icon replaced the
                // library's.
                using (var image = new System.Drawing.Bitmap(on))
                    Assert.NotEqual(image.GetPixel(5, 5).ToArgb(), System.Drawing.Color.White.ToArgb());
            }
            finally
            {
                File.Delete(on);
                File.Delete(zip);
            }
        }

        [Fact]
        public void AProjectOpenedAsTemplateIsSavedUnderANewName()
        {
            string file = TempFile(".nbt");
            string copy = TempFile(".nbt");
            try
            {
                ProgramRun.Run(new string[0], (main, run) => Menus.Click(main, "saveAsToolStripMenuItem"), Setup(run => run.OnFileDialogs(file)));
                // The write time is kept to prove later that saving under a new name never touched
                // the template file.
                DateTime written = File.GetLastWriteTimeUtc(file);
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    // Open as template takes the first OnFileDialogs answer and titles the project
                    // with _new after the file's name; Save then takes the second answer.
                    Menus.Click(main, "openAsTemplate");
                    Assert.EndsWith(Path.GetFileNameWithoutExtension(file) + "_new.nbt", main.Text);
                    // the template's name is never taken: saving asks for one
                    Menus.Click(main, "saveToolStripMenuItem");
                    Assert.EndsWith(copy, main.Text);
                }, Setup(run => run.OnFileDialogs(file, copy)));
                Assert.True(File.Exists(copy));
                Assert.Equal(written, File.GetLastWriteTimeUtc(file));
            }
            finally
            {
                File.Delete(file);
                File.Delete(copy);
            }
        }

        [Fact]
        public void AFileThatIsNoProjectIsRefusedAndTheOpenProjectStays()
        {
            string file = TempFile(".nbt");
            // Plain text under a .nbt name must be refused, leaving the new project whose title
            // still ends in MICROS.nbt.
            File.WriteAllText(file, "not a project");
            try
            {
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    Menus.Click(main, "openToolStripMenuItem");
                    Assert.EndsWith("MICROS.nbt", main.Text);
                    Assert.NotNull(Table);
                }, Setup(run => run.OnFileDialogs(file)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExportedLibrariesImportBackAndTheProgramEnds()
        {
            string library = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "GUI Icons");
            string icon = Path.Combine(library, "h1-" + Guid.NewGuid().ToString("N") + ".png");
            string zip = TempFile(".zip");
            Directory.CreateDirectory(library);
            // Three known bytes are enough to compare the file after the round trip.
            File.WriteAllBytes(icon, new byte[] { 1, 2, 3 });
            try
            {
                // The export dialog is answered without .zip, and ZipFile then opens the name with
                // the extension.
                ProgramRun.Run(new string[0], (main, run) => Menus.Click(main, "ExportLibrariestoolStripMenuItem"), Setup(run => run.OnFileDialogs(zip.Replace(".zip", ""))));
                using (ZipFile archive = new ZipFile(zip))
                    Assert.Contains(archive.Cast<ZipEntry>(), e => e.Name.EndsWith(Path.GetFileName(icon)));
                // Removing the icon before importing shows that the import writes it back.
                File.Delete(icon);

                bool closed = false;
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    main.FormClosed += (s, e) => closed = true;
                    // The import ends the program, which closed records through FormClosed.
                    Menus.Click(main, "ImportLibrariestoolStripMenuItem");
                    Assert.True(closed);
                }, Setup(run => run.OnFileDialogs(zip)));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(icon));
            }
            finally
            {
                File.Delete(icon);
                File.Delete(zip);
            }
        }
    }
}
