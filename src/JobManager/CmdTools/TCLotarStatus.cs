/*
 * Reads two delimited status strings and turns them into typed values. TCLotarValidation_cls scans
 * entries of the form CLASS=dd.MM.yyyy_HH:mm:ss and keeps the check-in time whose class matches
 * the object's type. TCLotarStatusMain splits a string of the form part:check,label:ingest into
 * three text fields. All parsing happens in the constructors, and the properties only expose the
 * results.
 */
using System;
using System.Linq;

using JobManager.CmdTools;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
    public class TCLotarValidation_cls
    {
        // Example String [ABC=27.04.2018_14:31:11;DEF=27.04.2018_14:31:11]
        private DateTime _LT_ValidationTime;

        public TCLotarValidation_cls(string lotarTranslationString_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataSetObj_p)
        {
            // Stays DateTime.MinValue when no entry matches the object's type, so callers can test
            // for MinValue.
            LT_ValidationTime = DateTime.MinValue;
            string[] TranslationArray = lotarTranslationString_p.Split(TCLotarValidation_cls.delimiter);
            for (int i = 0; i < TranslationArray.Length; i++)
            {
                string entry = TranslationArray[i];
                if (entry.Contains("="))
                {
                    // Only the text before the first '=' and the text between the first and second
                    // '=' are used.
                    string objclass = entry.Split('=')[0];
                    string checkin = entry.Split('=')[1];
                    if (objclass.ToUpper() == objectDataSetObj_p.ObjectType.ToUpper())
                    {
                        // Each matching entry overwrites the earlier one. On a failed parse,
                        // TryParseExact writes MinValue, so a later bad entry wipes out an earlier
                        // good date.
                        DateTime.TryParseExact(checkin, "dd.MM.yyyy_HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out _LT_ValidationTime);
                    }
                }
            }
        }

        public DateTime LT_ValidationTime
        {
            get
            {
                return _LT_ValidationTime;
            }

            set
            {
                _LT_ValidationTime = value;
            }
        }

        private const char
            delimiter = ';';
    }

    class TCLotarStatusMain
    {
        private string _LT_Part;
        private string _CheckStatus;
        private string _IngestStatus;

        public TCLotarStatusMain(string statusMainStr_p)
        {
            LT_Part = "";
            CheckStatus = "";
            IngestStatus = "";
            // Line breaks are removed before logging and splitting so they cannot end up in the
            // field values.
            statusMainStr_p=statusMainStr_p.Replace("\r", "").Replace("\n", "").Replace("\r\n", "");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Parse TCLOtarStatusmain [" + statusMainStr_p + "]");

            try
            {
                // Trim removes semicolons only at the ends, not inside the string.
                statusMainStr_p = statusMainStr_p.Trim(';');
                string mainStatus = statusMainStr_p;
                string ingest = "";
                // For example, "P1:OK,ING:DONE" gives LT_Part "P1", CheckStatus "OK" and
                // IngestStatus "DONE". Text after a second comma is ignored.
                if (statusMainStr_p.Contains(","))
                {
                    mainStatus = statusMainStr_p.Split(',')[0];
                    ingest = statusMainStr_p.Split(',')[1];
                }
                if (mainStatus.Contains(":"))
                {
                    LT_Part = mainStatus.Split(':')[0];
                    CheckStatus = mainStatus.Split(':')[1];
                }
                
                // Ingest text without a colon is kept whole. With no comma in the input it stays
                // "".
                if (ingest.Contains(":"))
                {
                    IngestStatus = ingest.Split(':')[1];
                }
                else
                    IngestStatus = ingest;
            }
            catch (Exception ex)
            {
                // After an error, fields already assigned keep their values and the rest stay "".
                // The exception is logged, not rethrown.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on Parsing TC_LotarStatusMain [" + statusMainStr_p + "]");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }
        }

        public string LT_Part
        {
            get
            {
                return _LT_Part;
            }

            set
            {
                _LT_Part = value;
            }
        }

        public string CheckStatus
        {
            get
            {
                return _CheckStatus;
            }

            set
            {
                _CheckStatus = value;
            }
        }

        public string IngestStatus
        {
            get
            {
                return _IngestStatus;
            }

            set
            {
                _IngestStatus = value;
            }
        }
    }
}
