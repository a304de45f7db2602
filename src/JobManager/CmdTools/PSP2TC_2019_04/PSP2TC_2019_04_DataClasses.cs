/*
 * Plain data records for a metadata export and import step: an export result per key with its list
 * of NebenDokument entries, an import result whose success is read from its message text, and
 * groups of log lines per key. The types only hold state, with no methods beyond constructors and
 * one computed property.
 */
using System;
using System.Collections.Generic;

namespace JobManager.CmdTools.PSP2TC_2019_04
{
    public class MetaDataExportResultData
    {
        public string AIMKEY;

        public string PartAimKey;
        public string PartCLIName;
        public string PartFromSiteID;
        public string PartObjectClass;
        public string PartObjectType;

        public bool ExportOK;

        public string SQL_ID;

        public List<NebenDokument> NebenDokumente;

        public int count;

        /// <summary>
        /// Stores the given key and starts with ExportOK false, count 0 and an empty NebenDokumente
        /// list, so callers can add entries without creating the list first.
        /// </summary>
        public MetaDataExportResultData(string Aimkey_p)
        {
            AIMKEY = Aimkey_p;
            PartAimKey = "";
            ExportOK = false;
            PartFromSiteID = "";
            PartObjectClass = "";
            PartCLIName = "";
            SQL_ID = "";
            count = 0;

            NebenDokumente = new List<NebenDokument>();

        }

    }
    public class NebenDokument
    {
        public string AIMKEY;
        public string CLIName;
        public string FromSiteID;
        public string ObjectClass;
        public string ObjectType;

        public bool ExportOK;

        public string SQL_ID;

        /// <summary>
        /// Every field starts as an empty string or false, so unset values read as "" rather than
        /// null.
        /// </summary>
        public NebenDokument()
        {
            AIMKEY = "";
            CLIName = "";
            FromSiteID = "";
            ObjectClass = "";
            ObjectType = "";

            ExportOK = false;

            SQL_ID = "";

        }
    }
    public class MetaDataImportResultData
    {
        public string ItemID;
        public string ItemRevision;
        public string ExtendetMsg;
        public string ResultMsg;

        public string AIMKey;
        public string DSAimKey;
        public bool isPart;
        public string MainDoc;

        public int count;

        /// <summary>
        /// ResultMsg must be non-null when this is read; "Success" or "SUCCESS" give true, while
        /// the default "Not Found In Log" gives false.
        /// </summary>
        public bool ResultOk { get { if (ResultMsg.ToLower() == "success") return true; else return false; } }

        public MetaDataImportResultData()
        {
            ItemID = "";
            ItemRevision = "";
            ExtendetMsg = "";
            // A record that is never matched against a log line keeps this message and so reports
            // ResultOk as false.
            ResultMsg = "Not Found In Log";
            AIMKey = "";
            DSAimKey = "";
            isPart = false;
            MainDoc = "";
            count = 0;
        }

    }
    /// <summary>
    /// The constructor does not create these lists, so they stay null until a caller assigns each
    /// one.
    /// </summary>
    public class TrimmedLogsForImport
    {
        public string AIMKey;
        
        public List<string> XRefPartPartBomLog;
        public List<string> XRefDocEngBomLog;
        public List<string> XRefDocEngDSRefLog;
        public List<string> XRefDocEngRevRefLog;

        public List<string> XRefDocEngIPartLog;
        public List<string> XRefDocEngIPartSTDLog;
    }

}
