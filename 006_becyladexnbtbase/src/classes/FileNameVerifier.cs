using System.IO;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Checks names that are used as file names.
    /// </summary>
    public static class FileNameVerifier
    {
        /// <summary>
        /// False when the name holds a character that a file name cannot hold; an empty name
        /// passes.
        /// </summary>
        public static bool VerifyFileName(string fileName)
        {
            return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
