/*
 * Works out the file path an import configuration expects its data in. The configuration XML is
 * loaded into a DataTable using a same-named .xsd file beside it. The row whose IMPORTNAME equals
 * the given name supplies SOURCEPATH and FILEMASK, the source directory is created, and the mask
 * is turned into a file name dated today.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    public class PLMPerformanceAnalyseImportConfig_cls
    {
        public PLMPerformanceAnalyseImportConfig_cls()
        {

        }

        public static string GetExportFile_DPNE(string importConfigXml, string importConfigName)
        {
            var table = GetDataTableFromXml(importConfigXml);

            // Single quotes are doubled so they are read as quote characters inside the filter
            // expression, and a null name becomes an empty string. If no row matches, rows[0]
            // throws IndexOutOfRangeException.
            var rows = table.Select(@"IMPORTNAME = '" + (importConfigName ?? "").Replace("'", "''") + "'");

            var row = rows[0];

            var sourcePath = row["SOURCEPATH"].ToString();
            var fileMask = row["FILEMASK"].ToString();

            VALSALOR.Tools.JF_ToolsFile.DirCreate(sourcePath);

            return Path.Combine(sourcePath, GetFileFromMask(fileMask));
        }

        private static DataTable GetDataTableFromXml(string importConfigXml)
        {
            // read xsd

            var xsd = System.IO.Path.GetDirectoryName(importConfigXml);
            xsd = System.IO.Path.Combine(xsd, Path.GetFileNameWithoutExtension(importConfigXml) + ".xsd");

            var table = new DataTable();
            using (StreamReader sr = new StreamReader(xsd))
            {
                table.ReadXmlSchema(sr);
            }

            // read data

            using (StreamReader sr = new StreamReader(importConfigXml))
            {
                table.ReadXml(sr);
            }

            return table;
        }

        private static string GetFileFromMask(string fileMask)
        {
            var filename = Path.GetFileNameWithoutExtension(fileMask);
            var fileEx = Path.GetExtension(fileMask);
            var nowDatetime = DateTime.Now;

            var todayString = nowDatetime.ToString("yyyy-MM-dd");

            // Only the last asterisk takes the local date; any others become underscores below.
            // Example: mask "Perf*_*.csv" gives "Perf__" plus today's yyyy-MM-dd date plus ".csv",
            // while "Perf.csv", which has no asterisk, gives "Perf_" plus the date plus ".csv".
            var posAstrx = Strings.InStrRev(filename, "*");

            if (posAstrx > 0)
            {
                filename = Strings.Left(filename, posAstrx - 1) + todayString + Strings.Mid(filename, posAstrx + 1);
            }
            else
            {
                filename = filename + "_" + todayString;

            }

            filename = Strings.Replace(filename, "*", "_");
            filename = Strings.Replace(filename, "?", "_");

            return filename + fileEx;
        }
    }

}
