using System.IO;
using System.IO.Compression;

namespace PrideRia.Services
{
    /// <summary>
    /// Zip archive of a problem report; AddFile adds a file under its own name, creating the
    /// archive on first use.
    /// </summary>
    public class Zipper
    {
        private readonly string archivePath;

        public Zipper(string archivePath)
        {
            this.archivePath = archivePath;
        }

        public void AddFile(string filePath)
        {
            using (ZipArchive archive = ZipFile.Open(archivePath, ZipArchiveMode.Update))
            {
                archive.CreateEntryFromFile(filePath, Path.GetFileName(filePath));
            }
        }
    }
}
