/*
 * Sorts the lines of an export log into lines that report an exported item and lines that report a
 * skipped one. Each line is checked for a fixed marker text, and both lists are returned together
 * in one ExportLogResult.
 */
using System.Collections.Generic;
using System.IO;
using VALSALOR.Tools;

namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class ImportTools
    {
        public class ExportLogResult
        {
            public ICollection<string> ExportOkLines;
            public ICollection<string> ExportErrorLines;

            public ExportLogResult()
            {
                ExportOkLines = new List<string>();
                ExportErrorLines = new List<string>();
            }
        }

        /// <summary>
        /// Reads the whole file at the given path one line at a time. A line that holds both
        /// markers goes into both lists, and a line that holds neither is dropped, so the two
        /// counts need not add up to the number of lines. The markers are matched ordinally and
        /// case-sensitively anywhere in the line.
        /// </summary>
        public static ExportLogResult ValleliaExportLogErrorLinesGet(string exportLogDPNE)
        {
            var result = new ExportLogResult();
            using (StreamReader sr = File.OpenText(exportLogDPNE))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    var Return = new JF_Return_cls();
                    if (ValleliaExportLogLineIsOkLine(line))
                    {
                        result.ExportOkLines.Add(line);
                    }
                    if (ValleliaExportLogLineIsErrorLine(line))
                    {
                        result.ExportErrorLines.Add(line);
                    }
                }
                
            }
            return result;
        }

        private static bool ValleliaExportLogLineIsOkLine(string line)
        {
            const string exportLogLineIdentifierOk = "exportiere:";
            return line.Contains(exportLogLineIdentifierOk);
        }

        private static bool ValleliaExportLogLineIsErrorLine(string line)
        {
            const string exportLogLineIdentifier = "wird nicht exportiert";
            return line.Contains(exportLogLineIdentifier);
        }
    }
}
