/*
 * Appends measurement rows to a semicolon-separated import file and writes the header line only
 * when the file does not exist yet. Each append opens and closes the file through
 * File.AppendAllLines, so the class keeps no open handle and Dispose only records that it ran.
 */
using System;
using System.IO;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    public class PerformanceAnalyseImportFileWriter_cls : IDisposable
    {
        string exportFile_DPNE;

        public PerformanceAnalyseImportFileWriter_cls(string exportFile_DPNE_p)
        {
            exportFile_DPNE = "";

            exportFile_DPNE = exportFile_DPNE_p;

            if (!File.Exists(exportFile_DPNE))
            {
                File.AppendAllLines(exportFile_DPNE,
                                    new string[] { "MessungNr;Datum;Zeit;Users;CpuTOTALReal;LoadUpdCpuReal;LoadUpdCpu;CpuUGMGRReal;CpuPDIReal;CpuSQLReal" }
                                    );
            }
        }


        public void WriteResults(MeasureResults measureResults, long userCount_p)
        {
            for (int i = 0; i <= measureResults.Count - 1; i++)
            {
                // Rows are numbered from 1 by adding one to the zero-based index. Every row shares
                // the single DateTime of the result set and the given user count.
                WriteResult(i, measureResults.DateTime, userCount_p, measureResults[i]);
            }
        }

        private void WriteResult(long measureNumber_p, DateTime dateTime_p, long userCount_p, MeasureResult measureResult_p)
        {
            var measureResult = measureResult_p;

            string zeile;
            // The measurement columns come from the MeasureResult's ToString through {4}, so that
            // text must supply the six values in header order for the columns to line up. In
            // "HH:mm:ss" the ':' takes the current culture's time separator.
            zeile = string.Format("{0};{1};{2};{3};{4}", measureNumber_p + 1,
                                                               dateTime_p.ToString("dd.MM.yyyy"),
                                                               dateTime_p.ToString("HH:mm:ss"),
                                                               userCount_p,
                                                            measureResult
                                                            );

            File.AppendAllLines(exportFile_DPNE, new string[] { zeile });
        }


        #region IDisposable Support
        private bool disposedValue = false;


        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                
            }

            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
