using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace be.cyladex.nbtbase.MetaData
{
    /// <summary>
    /// What a project file knows about itself rather than about the installation: the file name
    /// it was saved under (ReceiveFileName, so a project read back from a central unit gets its
    /// name again), the cloud installation it belongs to (CloudIdentifier, 0 for none) and the
    /// version number of each file that has one (FileVersionTypes).
    /// The name and the cloud identifier open local.ini as "M;&lt;name&gt;;&lt;value&gt;" lines
    /// (WriteToNbt, ReadFromNbt); each file version stands on the second line of its own file.
    /// </summary>
    public class NbtMetaData
    {
        /// <summary>
        /// First field of the lines WriteToNbt writes.
        /// </summary>
        public const string NBT_TAG = "M";

        /// <summary>
        /// Version of every file of a new project.
        /// </summary>
        public const int FIRST_FILE_VERSION = 1;

        /// <summary>
        /// Version of every file of a project converted from the older Micros compact format,
        /// which has no file versions: lower than that of any project saved in this format.
        /// </summary>
        public const int MICROS_COMPACT_FILE_VERSION = 0;

        private const string RECEIVE_FILE_NAME = "ReceiveFileName";
        private const string CLOUD_IDENTIFIER = "CloudIdentifier";

        private readonly SortedList<FileVersionTypes, int> mFileVersions = new SortedList<FileVersionTypes, int>();

        public NbtMetaData()
        {
            ReceiveFileName = "";
            CloudIdentifier = 0;
            foreach (FileVersionTypes type in Enum.GetValues(typeof(FileVersionTypes)))
                mFileVersions[type] = FIRST_FILE_VERSION;
        }

        /// <summary>
        /// The file name (full path) the project was last saved under, as read from the project.
        /// </summary>
        public string ReceiveFileName { get; set; }

        /// <summary>
        /// Identifier of the cloud installation the project is linked to; 0 when it is linked to
        /// none.
        /// </summary>
        public long CloudIdentifier { get; set; }

        public int GetFileVersion(FileVersionTypes type)
        {
            return mFileVersions[type];
        }

        /// <summary>
        /// The version read from the file of this type.
        /// </summary>
        public void SetFileVersion(FileVersionTypes type, int version)
        {
            mFileVersions[type] = version;
        }

        /// <summary>
        /// Raises the version of each given file type by one, of every type when types is null;
        /// done before the files go to the central units, so their copies carry a new number.
        /// </summary>
        public void UpdateFileVersionNumbers(IEnumerable<FileVersionTypes> types)
        {
            IEnumerable<FileVersionTypes> update = types;
            if (update == null)
                update = new List<FileVersionTypes>(mFileVersions.Keys);
            foreach (FileVersionTypes type in update)
                mFileVersions[type] = mFileVersions[type] + 1;
        }

        /// <summary>
        /// Marks the project as converted from a Micros compact project: every file version
        /// becomes MICROS_COMPACT_FILE_VERSION.
        /// </summary>
        public void SetVersionToMicrosCompactProject()
        {
            foreach (FileVersionTypes type in new List<FileVersionTypes>(mFileVersions.Keys))
                mFileVersions[type] = MICROS_COMPACT_FILE_VERSION;
        }

        /// <summary>
        /// Writes the file name the project is saved under and the cloud identifier, one
        /// "M;name;value" line each.
        /// </summary>
        public void WriteToNbt(StreamWriter writer, string filename)
        {
            writer.WriteLine(NBT_TAG + ";" + RECEIVE_FILE_NAME + ";" + (filename ?? ""));
            writer.WriteLine(NBT_TAG + ";" + CLOUD_IDENTIFIER + ";" + CloudIdentifier.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Takes one line WriteToNbt wrote; false when the line is not such a line. A file name
        /// may hold ';', so everything after the second field is the value.
        /// </summary>
        public bool ReadFromNbt(string line)
        {
            string[] parts = line.Split(new char[] { ';' }, 3);
            if (parts.Length < 3 || parts[0] != NBT_TAG)
                return false;
            switch (parts[1])
            {
                case RECEIVE_FILE_NAME:
                    ReceiveFileName = parts[2];
                    return true;
                case CLOUD_IDENTIFIER:
                    CloudIdentifier = long.Parse(parts[2], CultureInfo.InvariantCulture);
                    return true;
                default:
                    return false;
            }
        }
    }
}
