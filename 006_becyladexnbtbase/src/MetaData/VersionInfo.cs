using System.Collections.Generic;

namespace be.cyladex.nbtbase.MetaData
{
    /// <summary>
    /// The version numbers of the project files a central unit holds, one for each file that has
    /// one (FileVersionTypes), as NbtMetaData keeps them for the open project; comparing the two
    /// tells whether the unit has the project's current clock and sensor files.
    /// </summary>
    public class VersionInfo
    {
        private readonly SortedList<FileVersionTypes, int> mFileVersions = new SortedList<FileVersionTypes, int>();

        public int GetFileVersion(FileVersionTypes type)
        {
            return mFileVersions[type];
        }

        public void SetFileVersion(FileVersionTypes type, int version)
        {
            mFileVersions[type] = version;
        }
    }
}
