// Stand-in for the job objects of the GB SAP connector library GB_SAPJobMgr (a customer's private library, not to
// be had here): the job file the job manager and the connector program exchange. JobObj holds the parameters of
// one connector run and a JobData_cls per document (DIS); WriteToXML/ReadFromXML store and load it as XML.
// Only the members GB_SAPIntegration_2017_01 and the connector stand-in (stubs/GB_SAPConnector) use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace GB_SAPJobMgr.JobObjects
{
    public class JobObj
    {
        public JobObj()
        {
            Params = new Params_cls();
            JobData_Objs = new List<JobData_cls>();
        }

        public Params_cls Params { get; set; }

        public List<JobData_cls> JobData_Objs { get; set; }

        public void WriteToXML(string File_DPNE_p)
        {
            string dir_l = Path.GetDirectoryName(File_DPNE_p);
            if (!string.IsNullOrEmpty(dir_l))
            {
                Directory.CreateDirectory(dir_l);
            }
            using (var writer_l = new StreamWriter(File_DPNE_p, false))
            {
                new XmlSerializer(typeof(JobObj)).Serialize(writer_l, this);
            }
        }

        /// <summary>Loads the parameters and job data of the file into this object.</summary>
        public void ReadFromXML(string File_DPNE_p)
        {
            JobObj read_l;
            using (var reader_l = new StreamReader(File_DPNE_p))
            {
                read_l = (JobObj)new XmlSerializer(typeof(JobObj)).Deserialize(reader_l);
            }
            Params = read_l.Params;
            JobData_Objs = read_l.JobData_Objs;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} documents", Params.Action, JobData_Objs.Count);
        }
    }

    public class Params_cls
    {
        public Params_cls()
        {
            ProcessMachine = "";
            CheckoutPath_DP = "";
            CheckoutPath_ForEachPart = "";
            CachePath_DP = "";
            JobProcessFile_DPNE = "";
            JobResultFile_DPNE = "";
            ProcessResult = new Result_cls();
        }

        public Action_enum Action { get; set; }
        public string ProcessMachine { get; set; }
        public DateTime ProcessStart { get; set; }
        public DateTime ProcessEnd { get; set; }
        public Result_cls ProcessResult { get; set; }
        public string CheckoutPath_DP { get; set; }

        /// <summary>"X": every document is checked out into a folder of its own name below CheckoutPath_DP.</summary>
        public string CheckoutPath_ForEachPart { get; set; }

        [XmlIgnore]
        public bool IsCheckoutPath_ForEachPart
        {
            get { return string.Equals(CheckoutPath_ForEachPart, "X", StringComparison.OrdinalIgnoreCase); }
        }

        public string CachePath_DP { get; set; }
        public string JobProcessFile_DPNE { get; set; }
        public string JobResultFile_DPNE { get; set; }
    }

    public class JobData_cls
    {
        public JobData_cls()
        {
            DIS = new DIS_cls();
            ComponentDISs = new List<DIS_cls>();
            ProcessResult = new Result_cls();
        }

        public DIS_cls DIS { get; set; }
        public List<DIS_cls> ComponentDISs { get; set; }
        public Result_cls ProcessResult { get; set; }

        public override string ToString()
        {
            return string.Format("{0} [{1}] {2}", DIS.objectnameSAP, DIS.checkout_NE, DIS.JobMgrObjCliName);
        }
    }

    /// <summary>A document info record of SAP: the document, its file, and SAP's answer to the last action.</summary>
    public class DIS_cls
    {
        public DIS_cls()
        {
            objectnameSAP = "";
            JobMgrObjCliName = "";
            checkin_DPNE = "";
            checkout_NE = "";
            fileToProcess_DPNE = "";
            lastCheckin_date = "";
            CADApplSaveLast = new CADAppl_cls();
            SAPResult = new Result_cls();
        }

        public string objectnameSAP { get; set; }
        public string JobMgrObjCliName { get; set; }
        public Guid JobMgrObjDbTblId { get; set; }
        public string checkin_DPNE { get; set; }
        public string checkout_NE { get; set; }
        public string fileToProcess_DPNE { get; set; }
        public string lastCheckin_date { get; set; }
        public CADAppl_cls CADApplSaveLast { get; set; }
        public Result_cls SAPResult { get; set; }
    }

    public class CADAppl_cls
    {
        public CADAppl_cls()
        {
            CADVersion = "";
            CADEnv = "";
            CADFullVersionDetail = "";
        }

        public string CADVersion { get; set; }
        public string CADEnv { get; set; }
        public string CADFullVersionDetail { get; set; }
    }

    public class Result_cls
    {
        public Result_cls()
        {
            ResultCode = "";
            ResultMsg = "";
        }

        public string ResultCode { get; set; }
        public string ResultMsg { get; set; }
    }
}
