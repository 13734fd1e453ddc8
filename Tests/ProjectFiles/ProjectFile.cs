using System.Collections.Generic;
using System.IO;
using System.Linq;
using be.cyladex.nbtfile.doip;
using ICSharpCode.SharpZipLib.Zip;
using NBTTABLE;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// Saves and opens a project file as the program's main form joins the reader and writer
    /// (FormMain.SaveNBT and FormMain.TableFromFile): an IniWriter on the work folder with the
    /// project password, and an nbtLezer that checks the header and reads through an IniReader
    /// on a freshly cleared work folder.
    /// </summary>
    static class ProjectFile
    {
        public const string ArchivePassword = "<archive-password>";

        public static bool Save(DoipTableManager manager, string workFolder, string file, string password = "")
        {
            IniWriter writer = new IniWriter(workFolder);
            writer.mPwd = password;
            return writer.WriteToDisk(file, manager);
        }

        public static DoipTable Open(string file, string workFolder, Protected_File_Handler prompt = null)
        {
            if (Directory.Exists(workFolder))
                Directory.Delete(workFolder, true);
            DoipTableManager services = new DoipTableManager();
            nbtLezer loader = new nbtLezer(workFolder);
            if (prompt != null)
                loader.Protected_File_Read += prompt;
            loader.CheckSystem(file);
            loader.CheckFileVersion(file);
            IniReader reader = new IniReader(workFolder);
            DoipTable table = loader.readTables(file, reader, services.CoolingSystemTypeService, services.HeatingSystemTypeService);
            if (table != null && table.clocks != null)
                table.RecalculateClocks();
            return table;
        }

        /// <summary>
        /// The members of the project file's archive (between the 8-byte header and the 3-byte
        /// trailer), by name; a member is read with the archive password or, after root.ini,
        /// with the project password.
        /// </summary>
        public static SortedDictionary<string, byte[]> Members(string file, string projectPassword = null)
        {
            byte[] all = File.ReadAllBytes(file);
            return Archive(new MemoryStream(all, 8, all.Length - 11), projectPassword);
        }

        public static SortedDictionary<string, byte[]> Archive(Stream zip, string projectPassword = null)
        {
            SortedDictionary<string, byte[]> members = new SortedDictionary<string, byte[]>();
            using (ZipInputStream input = new ZipInputStream(zip))
            {
                input.Password = ArchivePassword;
                ZipEntry entry;
                while ((entry = input.GetNextEntry()) != null)
                {
                    MemoryStream data = new MemoryStream();
                    input.CopyTo(data);
                    members.Add(entry.Name, data.ToArray());
                    if (entry.Name == "root.ini")
                        input.Password = projectPassword;
                }
            }
            return members;
        }
    }
}
