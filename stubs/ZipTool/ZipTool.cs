// Stand-in for the 7-Zip command-line program (7za/7z) that LongTermArchivement_2014_02's archive package
// (LTIngestTC_ZipGen) starts through -ZipTool_DPNE, with the two commands it uses:
//   a -y -t<type> "<archive>" "<file>" ...   adds the files (by file name, as 7-Zip does for full paths) to the archive
//   e -y -o"<dir>" "<archive>"               extracts every entry of the archive into <dir>, without folders
// Only the zip type is written and read (System.IO.Compression). Exit codes are 7-Zip's: 0 done, 2 fatal error
// (a file or the archive is missing or unreadable), 7 command-line error (unknown command or type).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace ZipTool
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Command Line Error: missing command or archive name");
                return 7;
            }

            string command = args[0];
            string type = "zip";
            string outDir = Directory.GetCurrentDirectory();
            var names = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg == "-y") continue;
                if (arg.StartsWith("-t")) { type = arg.Substring(2); continue; }
                if (arg.StartsWith("-o")) { outDir = arg.Substring(2).Trim('"'); continue; }
                names.Add(arg.Trim('"'));
            }

            if (!type.Equals("zip", StringComparison.OrdinalIgnoreCase))
            {
                Console.Error.WriteLine("Command Line Error: Unsupported archive type: " + type);
                return 7;
            }
            if (names.Count == 0)
            {
                Console.Error.WriteLine("Command Line Error: missing archive name");
                return 7;
            }

            try
            {
                switch (command)
                {
                    case "a":
                        return Add(names[0], names.GetRange(1, names.Count - 1));
                    case "e":
                        return Extract(names[0], outDir);
                    default:
                        Console.Error.WriteLine("Command Line Error: Unsupported command: " + command);
                        return 7;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ERROR: " + ex.Message);
                return 2;
            }
        }

        static int Add(string archive, List<string> files)
        {
            foreach (string file in files)
            {
                if (!File.Exists(file))
                {
                    Console.WriteLine("WARNING: The system cannot find the file specified.");
                    Console.WriteLine(file);
                    return 2;
                }
            }
            ZipArchiveMode mode = File.Exists(archive) ? ZipArchiveMode.Update : ZipArchiveMode.Create;
            using (ZipArchive zip = ZipFile.Open(archive, mode))
            {
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    ZipArchiveEntry old = mode == ZipArchiveMode.Update ? zip.GetEntry(name) : null;
                    if (old != null) old.Delete();
                    zip.CreateEntryFromFile(file, name);
                    Console.WriteLine("+ " + name);
                }
            }
            Console.WriteLine("Files: " + files.Count);
            Console.WriteLine("Everything is Ok");
            return 0;
        }

        static int Extract(string archive, string outDir)
        {
            if (!File.Exists(archive))
            {
                Console.Error.WriteLine("ERROR: The system cannot find the file specified: " + archive);
                return 2;
            }
            Directory.CreateDirectory(outDir);
            int count = 0;
            using (ZipArchive zip = ZipFile.OpenRead(archive))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length == 0) continue;
                    entry.ExtractToFile(Path.Combine(outDir, entry.Name), true);
                    Console.WriteLine("- " + entry.Name);
                    count++;
                }
            }
            Console.WriteLine("Files: " + count);
            Console.WriteLine("Everything is Ok");
            return 0;
        }
    }
}
