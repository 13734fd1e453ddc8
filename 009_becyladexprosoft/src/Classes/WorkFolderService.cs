using System;
using System.IO;

namespace be.cyladex.prosoft.Classes
{
    /// <summary>
    /// The program's work folder: one folder per product under the user's temp folder. Project
    /// files are unpacked into it when read, the transmit set is built in it and received files
    /// land in it. It is emptied when another project is opened or made, and deleted when the
    /// program closes.
    /// </summary>
    public class WorkFolderService
    {
        private readonly string mWorkFolderPath;

        public WorkFolderService(string productName)
        {
            mWorkFolderPath = Path.Combine(Path.GetTempPath(), productName);
            Directory.CreateDirectory(mWorkFolderPath);
        }

        /// <summary>
        /// Full path of the work folder. The folder is made again when something removed it.
        /// </summary>
        public string WorkFolderPath
        {
            get
            {
                if (!Directory.Exists(mWorkFolderPath))
                    Directory.CreateDirectory(mWorkFolderPath);
                return mWorkFolderPath;
            }
        }

        /// <summary>
        /// Deletes every file and folder in the work folder, leaving the folder itself. A file
        /// still held open elsewhere stays behind.
        /// </summary>
        public void ClearWorkFolder()
        {
            DirectoryInfo folder = new DirectoryInfo(WorkFolderPath);
            foreach (FileInfo file in folder.GetFiles())
            {
                try
                {
                    file.Attributes = FileAttributes.Normal;
                    file.Delete();
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            foreach (DirectoryInfo subFolder in folder.GetDirectories())
            {
                try
                {
                    subFolder.Delete(true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
