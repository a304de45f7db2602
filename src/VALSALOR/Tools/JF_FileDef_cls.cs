using System;
using System.IO;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;

namespace VALSALOR.Tools
{

    // ''' <summary>
    // ''' Die Klasse definiert einen weitestgehend statischen Datensatz für die Datenverarbeitung von Files
    // ''' <para> File_N = File-Name ohne Extension </para>
    // ''' <para> File_E = File-Extension </para>
    // ''' <para> File_NE = File-Name + File-Extension </para>
    // ''' <para> File_D = File-Name mit Drive</para>
    // ''' <para> File_DP = File-Name mit Drive und Path </para> 
    // ''' <para> File_DPNE = File-Name mit Drive und Path und Extension</para>
    // ''' <para> SizeInByte  = Größe des Files in byte </para> 
    // ''' <para> File_Exists = True, falls File tatsächlich existiert</para> 
    // ''' </summary>
    public class JF_FileDef_cls
    {

        /// <summary>
        /// Holds file metadata only when the file existed at the moment File_DPNE was set; it is
        /// never refreshed afterwards.
        /// </summary>
        private FileInfo _FileInfo_Obj; // kann Nothing sein, falls File gar nicht existiert

        private Exception _Ex; // falls Exception aufgetreten ist

        private JF_Info_cls _JF_Info_Obj;

        public JF_FileDef_cls()
        {
            JF_Info_Obj = new JF_Info_cls();
            ResetToDefaultData();
        }

        // Konstruktor mit einen FIle_DPNE schon gesetzt
        public JF_FileDef_cls(string File_DPNE_p)
            : this()
        {
            // Routing through the File_DPNE setter builds FileInfo_Obj, so size and dates are
            // available right after construction.
            File_DPNE = File_DPNE_p;
        }

        public FileInfo FileInfo_Obj
        {
            get { return _FileInfo_Obj; }
            set { _FileInfo_Obj = value; }
        }

        public Exception Ex
        {
            get { return _Ex; }
            set { _Ex = value; }
        }

        public JF_Info_cls JF_Info_Obj
        {
            get { return _JF_Info_Obj; }
            set { _JF_Info_Obj = value; }
        }

        /// <summary>
        /// An beliebiger Stelle des base-Pfades nüoch mehr angaben anhängen
        /// </summary>
        /// <param name="basePath"></param>
        /// <param name="pathPart1"></param>
        /// <param name="pathPart2"></param>
        /// <param name="pathPart3"></param>
        /// <param name="pathPart4"></param>
        /// <param name="pathPart5"></param>
        /// <returns></returns>
        public static string CombinePath(string basePath, string pathPart1 = null, string pathPart2 = null, string pathPart3 = null, string pathPart4 = null, string pathPart5 = null, bool createDirectoryIfMissing = false)
        {
            // Parts are appended in order; null or empty parts are skipped, so ("C:\\a", null,
            // "b") gives "C:\\a\\b".
            string _CombinePath = basePath;

            // An empty base would make Path.Combine return a relative path, so it is rejected up
            // front.
            if (string.IsNullOrEmpty(basePath))
            {
                throw new ArgumentException("Cannot create a JF_FileDef_cls instance. The basePath must be provided.", nameof(basePath));
            }

            string[] ps =
            {
                pathPart1,
                pathPart2,
                pathPart3,
                pathPart4,
                pathPart5
            };

            foreach (string p in ps)
            {
                if (!string.IsNullOrEmpty(p))
                {
                    // Path.Combine discards everything before a rooted part, so a part like
                    // "D:\\x" replaces the whole path built so far.
                    _CombinePath = Path.Combine(_CombinePath, p);
                }
            }

            // Only the combined directory is created, never a file; the caller's filename is
            // appended later.
            if (createDirectoryIfMissing && !Directory.Exists(_CombinePath))
            {
                Directory.CreateDirectory(_CombinePath);
            }

            string cp = _CombinePath;

            return cp;
        }

        public static JF_FileDef_cls FromCombinedPath(string basePath, string pathPart1 = null, string pathPart2 = null, string pathPart3 = null, string pathPart4 = null, string pathPart5 = null, string fileNE = null, bool createDirectoryIfMissing = false)
        {
            // The directory is combined, and optionally created, before the filename is checked,
            // so a missing filename can still leave a new directory behind.
            var combinedPath = CombinePath(basePath, pathPart1, pathPart2, pathPart3, pathPart4, pathPart5, createDirectoryIfMissing);

            if (string.IsNullOrEmpty(fileNE))
            {
                throw new ArgumentException("Cannot create a JF_FileDef_cls instance. The filename must be provided.", nameof(fileNE));
            }

            string fileDpne = Path.Combine(combinedPath, fileNE);

            return new JF_FileDef_cls(fileDpne);
        }

        // File Size in Bytes lesen
        public long SizeInByte
        {
            get
            {
                // Re-reads the length on every get when FileInfo_Obj exists, so a value set
                // through the setter is overwritten by the real size.
                if (FileInfo_Obj != null)
                {
                    try
                    {
                        SizeInByte_lp = FileInfo_Obj.Length;
                    }
                    catch (Exception ex)
                    {
                        // Length throws when the file was deleted after FileInfo_Obj was created;
                        // the size then reads as 0 instead of failing.
                        SizeInByte_lp = 0L;
                    }
                }
                return SizeInByte_lp;
            }
            set
            {
                SizeInByte_lp = value;
            }
        }

        private long SizeInByte_lp;

        // File Size in MByte lesen
        public double SizeInMb
        {
            get
            {
                // 1024 * 1024 = 1.048576E+06
                return SizeInByte / 1.048576E+06;
            }
        }

        // File Size in MByte lesen
        public double this[int decimals_p]
        {
            get
            {
                // Example: this[2] on 1572864 bytes gives Math.Round(1.5, 2) = 1.5.
                return Math.Round(SizeInMb, decimals_p);
            }
        }

        public void ResetToDefaultData()
        {
            // Goes through the setter, so FileInfo_Obj is also cleared because the empty string is
            // not an existing file.
            File_DPNE = "";
            SizeInByte = 0L;
            Ex = null;
        }

        public string File_DPNE
        {
            get
            {
                return File_DPNE_lp;
            }
            set
            {
                try
                {
                    // A path to a missing file keeps its text but leaves FileInfo_Obj null, so
                    // size, dates and File_Exists fall back to defaults.
                    if (string.IsNullOrEmpty(value) == false && File.Exists(value))
                    {
                        FileInfo_Obj = new FileInfo(value);
                    }
                    else
                    {
                        FileInfo_Obj = null;
                    }
                }
                catch (Exception ex)
                {
                    SizeInByte = 0L;
                }
                // The text is stored even when FileInfo creation failed, so ToString and the
                // File_* parts still work on the given path.
                File_DPNE_lp = value;
            }
        }

        private string File_DPNE_lp;


        // ''' <summary>
        // ''' File-Name mit Drive
        // ''' </summary>
        public string File_D
        {
            get
            {
                // ''' <summary>
                // ''' Input File_D bzw. File_DP bzw. File_DPNE und es kommt als Result ein File_D zurück
                // ''' </summary>
                // ''' <param name="File_DPNE_p"></param
                return JF_ToolsFile.ParsePath_D(File_DPNE);
            }
        }

        // ''' <summary>
        // ''' File-Name mit Drive und Path
        // ''' </summary>
        public string File_DP
        {
            get
            {
                return JF_ToolsFile.ParsePath_DP(File_DPNE);
            }
        }

        // ''' <summary>
        // ''' File_NE = File-Name + File-Extension
        // ''' </summary>
        public string File_NE
        {
            get
            {
                return JF_ToolsFile.ParsePath_NE(File_DPNE);
            }
        }

        // ''' <summary>
        // ''' File_N = File-Name ohne Extension
        // ''' </summary>
        public string File_N
        {
            get
            {
                return JF_ToolsFile.ParsePath_N(File_DPNE);
            }
        }

        // ''' <summary>
        // ''' File_E = File-Extension
        // ''' </summary>
        public string File_E
        {
            get
            {
                return JF_ToolsFile.ParsePath_E(File_DPNE);
            }
        }

        public bool File_Exists
        {
            get
            {
                if (FileInfo_Obj != null)
                {
                    return FileInfo_Obj.Exists;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime DateTimeGet_CreationTime
        {
            get
            {
                if (FileInfo_Obj != null)
                {
                    return FileInfo_Obj.CreationTime;
                }
                else
                {
                    // A missing file yields DateTime's default value (year 1) rather than an
                    // exception.
                    return new DateTime();
                }
            }
        }

        public DateTime DateTimeGet_LastAccessTime
        {
            get
            {
                if (FileInfo_Obj != null)
                {
                    return FileInfo_Obj.LastAccessTime;
                }
                else
                {
                    return new DateTime();
                }
            }
        }

        public DateTime DateTimeGet_LastWriteTime
        {
            get
            {
                if (FileInfo_Obj != null)
                {
                    return FileInfo_Obj.LastWriteTime;
                }
                else
                {
                    return new DateTime();
                }
            }
        }

        public override string ToString()
        {
            return File_DPNE;
        }

        public static bool operator ==(JF_FileDef_cls fd1_p, JF_FileDef_cls fd2_p)
        {
            if (ReferenceEquals(fd1_p, fd2_p))
            {
                return true;
            }
            if (ReferenceEquals(fd1_p, null) || ReferenceEquals(fd2_p, null))
            {
                return false;
            }
            try
            {
                // Equality means same size and same last write time, not same path. The
                // non-short-circuit & evaluates both sides.
                if (fd1_p.SizeInByte == fd2_p.SizeInByte & fd1_p.FileInfo_Obj.LastWriteTime.CompareTo(fd2_p.FileInfo_Obj.LastWriteTime) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // A null FileInfo_Obj throws inside the try, so distinct instances of missing
                // files are never equal.
                return false;
            }
            return false;
        }

        public static bool operator !=(JF_FileDef_cls fd1_p, JF_FileDef_cls fd2_p)
        {
            // Because == is false when exactly one side is null, != is true in that case.
            return !(fd1_p == fd2_p);
        }
    }
}
