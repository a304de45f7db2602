// Stand-in for Xceed's zip library (Xceed.Zip / Xceed.FileSystem), which NxDataProcessing_2013_09_06_Custom01_cls zips
// each item revision's export folder with. Only the members the code calls:
// Licenser.LicenseKey (kept as given; the stand-in has no licence of its own to check), DiskFolder, DiskFile, ZipArchive
// and AbstractFolder.CopyFilesTo, which copies the folder's files into a zip file through System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Xceed.Zip
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }

    /// <summary>A zip file seen as a folder: files copied into it become its entries.</summary>
    public class ZipArchive : Xceed.FileSystem.AbstractFolder
    {
        private readonly Xceed.FileSystem.AbstractFile zipFile;

        public ZipArchive(Xceed.FileSystem.AbstractFile zipFile)
        {
            this.zipFile = zipFile;
        }

        internal override void AddFiles(IList<KeyValuePair<string, string>> files, bool replaceExistingFiles)
        {
            using (var zip = System.IO.Compression.ZipFile.Open(zipFile.FullName, File.Exists(zipFile.FullName) ? ZipArchiveMode.Update : ZipArchiveMode.Create))
            {
                foreach (var file in files)
                {
                    string entryName = file.Key.Replace('\\', '/');
                    var existing = zip.Mode == ZipArchiveMode.Update ? zip.GetEntry(entryName) : null;
                    if (existing != null)
                    {
                        if (!replaceExistingFiles) continue;
                        existing.Delete();
                    }
                    zip.CreateEntryFromFile(file.Value, entryName);
                }
            }
        }
    }
}

namespace Xceed.FileSystem
{
    public abstract class AbstractFile
    {
        public abstract string FullName { get; }
    }

    public class DiskFile : AbstractFile
    {
        private readonly string fullName;

        public DiskFile(string fullName)
        {
            this.fullName = Path.GetFullPath(fullName);
        }

        public override string FullName { get { return fullName; } }
    }

    public abstract class AbstractFolder
    {
        /// <summary>Lists the folder's files as (path relative to the folder, file on disk).</summary>
        internal virtual IList<KeyValuePair<string, string>> GetFiles(bool recursive)
        {
            throw new NotSupportedException(GetType().Name + " cannot be a source folder");
        }

        internal virtual void AddFiles(IList<KeyValuePair<string, string>> files, bool replaceExistingFiles)
        {
            throw new NotSupportedException(GetType().Name + " cannot be a destination folder");
        }

        /// <summary>Copies the files of this folder (and of its subfolders when recursive) into the destination; the
        /// filters are not applied (the callers pass none).</summary>
        public void CopyFilesTo(AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles, params object[] filters)
        {
            destinationFolder.AddFiles(GetFiles(recursive), replaceExistingFiles);
        }
    }

    public class DiskFolder : AbstractFolder
    {
        private readonly string fullName;

        public DiskFolder(string fullName)
        {
            this.fullName = Path.GetFullPath(fullName);
        }

        internal override IList<KeyValuePair<string, string>> GetFiles(bool recursive)
        {
            var files = new List<KeyValuePair<string, string>>();
            foreach (string file in Directory.GetFiles(fullName, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                files.Add(new KeyValuePair<string, string>(file.Substring(fullName.Length).TrimStart(Path.DirectorySeparatorChar, '/'), file));
            }
            return files;
        }
    }
}
