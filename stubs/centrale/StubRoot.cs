// Part of the stand-in central unit (see SshStub.cs): the unit's file system, kept in a folder of
// its own.
using System;
using System.IO;

namespace Centrale
{
    /// <summary>
    /// Maps the unit's absolute paths ("/cyladex/jprosoft/local.ini") into the root folder. A path
    /// that would leave the root ("/../x") is refused.
    /// </summary>
    public class StubRoot
    {
        public StubRoot(string rootDir)
        {
            RootDir = Path.GetFullPath(rootDir);
            Directory.CreateDirectory(RootDir);
        }

        public string RootDir { get; private set; }

        public string Map(string remotePath)
        {
            string relative = remotePath.Replace('\\', '/').TrimStart('/');
            string full = Path.GetFullPath(Path.Combine(RootDir, relative));
            if (full != RootDir && !full.StartsWith(RootDir + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                throw new UnauthorizedAccessException(remotePath + ": outside the unit's file system");
            return full;
        }

        /// <summary>
        /// The unit's path of a file or folder under the root.
        /// </summary>
        public string ToRemote(string localPath)
        {
            string relative = Path.GetRelativePath(RootDir, localPath).Replace(Path.DirectorySeparatorChar, '/');
            return relative == "." ? "/" : "/" + relative;
        }
    }
}
