// Stand-in for the GB SAP connector program (GB_SAPJobMgr_Connector, which GB_SAPIntegration_2017_01 starts through
// -GB_SAPJobMgr_Connector_exe_DPNE): it carries out one job file of the job manager against SAP's document store
// and writes the answer file.
//   GB_SAPConnector.exe -logon_to_sap_DPNE <logon file> -JobData_DPNE <job process file>
// The logon file (-logon_to_sap_DPNE) names the SAP system; here its <DocumentVault_DP> element is the folder that
// holds the documents' original files (<checkout_NE>) and, for a locked document, a <checkout_NE>.lock file. The
// job file is the JobObj XML of the job manager. Per document (JobData_cls.DIS) and the job's action:
//   JobUnlock, SAP_OLE_PRT_UNLOCK      removes the lock;
//   Expo, ExportOnly, CheckoutNotLock,
//   SAP_OLE_PRT_COPY                   copies the original into the checkout folder (per part: a subfolder);
//   CheckoutLock, SAP_GETDATA          the same, and locks the document;
//   CheckinGB, SAP_OLE_PRT_CHECKIN     copies the processed file (fileToProcess_DPNE, else checkin_DPNE) back
//                                      and unlocks it.
// A document without an original in the store gets SAP result 1, "document not found"; every other gets 0.
// The answer (the job file with the results and the process times) goes to Params.JobResultFile_DPNE.
using System;
using System.IO;
using System.Xml.Linq;
using GB_SAPJobMgr.JobObjects;

namespace GB_SAPConnector
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string logon_DPNE = Arg(args, "-logon_to_sap_DPNE");
            string jobData_DPNE = Arg(args, "-JobData_DPNE");
            if (logon_DPNE == null || jobData_DPNE == null)
            {
                Console.Error.WriteLine("usage: GB_SAPConnector.exe -logon_to_sap_DPNE <logon file> -JobData_DPNE <job file>");
                return 2;
            }

            string vault_DP = (string)XDocument.Load(logon_DPNE).Root.Element("DocumentVault_DP");
            if (string.IsNullOrEmpty(vault_DP) || !Directory.Exists(vault_DP))
            {
                Console.Error.WriteLine("logon to SAP failed: no document store in " + logon_DPNE);
                return 1;
            }

            var job = new JobObj();
            job.ReadFromXML(jobData_DPNE);
            job.Params.ProcessStart = DateTime.Now;
            Console.WriteLine("SAP job {0}: {1} documents", job.Params.Action, job.JobData_Objs.Count);

            int failed = 0;
            foreach (JobData_cls jobData in job.JobData_Objs)
            {
                Result_cls result = Process(job.Params, jobData.DIS, vault_DP);
                jobData.DIS.SAPResult = result;
                jobData.ProcessResult = new Result_cls { ResultCode = result.ResultCode, ResultMsg = result.ResultMsg };
                if (result.ResultCode != "0") failed++;
                Console.WriteLine("  {0} [{1}]: {2} {3}", jobData.DIS.objectnameSAP, jobData.DIS.checkout_NE, result.ResultCode, result.ResultMsg);
            }

            job.Params.ProcessEnd = DateTime.Now;
            job.Params.ProcessResult = new Result_cls
            {
                ResultCode = failed == 0 ? "0" : "1",
                ResultMsg = string.Format("{0} of {1} documents done", job.JobData_Objs.Count - failed, job.JobData_Objs.Count),
            };
            job.WriteToXML(job.Params.JobResultFile_DPNE);
            return 0;
        }

        private static Result_cls Process(Params_cls param, DIS_cls dis, string vault_DP)
        {
            string original_DPNE = Path.Combine(vault_DP, dis.checkout_NE);
            string lock_DPNE = original_DPNE + ".lock";
            if (!File.Exists(original_DPNE))
            {
                return new Result_cls { ResultCode = "1", ResultMsg = "document not found: " + dis.objectnameSAP };
            }

            switch (param.Action)
            {
                case Action_enum.JobUnlock:
                case Action_enum.SAP_OLE_PRT_UNLOCK:
                    bool wasLocked = File.Exists(lock_DPNE);
                    File.Delete(lock_DPNE);
                    return new Result_cls { ResultCode = "0", ResultMsg = wasLocked ? "unlocked" : "was not locked" };

                case Action_enum.Expo:
                case Action_enum.ExportOnly:
                case Action_enum.CheckoutNotLock:
                case Action_enum.CheckoutLock:
                case Action_enum.SAP_OLE_PRT_COPY:
                case Action_enum.SAP_GETDATA:
                    string target_DP = param.IsCheckoutPath_ForEachPart
                        ? Path.Combine(param.CheckoutPath_DP, Path.GetFileNameWithoutExtension(dis.checkout_NE))
                        : param.CheckoutPath_DP;
                    Directory.CreateDirectory(target_DP);
                    File.Copy(original_DPNE, Path.Combine(target_DP, dis.checkout_NE), true);
                    dis.lastCheckin_date = File.GetLastWriteTime(original_DPNE).ToString("yyyy-MM-dd HH:mm:ss");
                    if (param.Action == Action_enum.CheckoutLock || param.Action == Action_enum.SAP_GETDATA)
                    {
                        File.WriteAllText(lock_DPNE, param.ProcessMachine);
                        return new Result_cls { ResultCode = "0", ResultMsg = "checked out with lock" };
                    }
                    return new Result_cls { ResultCode = "0", ResultMsg = "exported" };

                case Action_enum.CheckinGB:
                case Action_enum.SAP_OLE_PRT_CHECKIN:
                    string processed_DPNE = !string.IsNullOrEmpty(dis.fileToProcess_DPNE) ? dis.fileToProcess_DPNE : dis.checkin_DPNE;
                    if (!File.Exists(processed_DPNE))
                    {
                        return new Result_cls { ResultCode = "2", ResultMsg = "file to check in not found: " + processed_DPNE };
                    }
                    File.Copy(processed_DPNE, original_DPNE, true);
                    File.Delete(lock_DPNE);
                    return new Result_cls { ResultCode = "0", ResultMsg = "checked in" };

                default:
                    return new Result_cls { ResultCode = "3", ResultMsg = "action not supported: " + param.Action };
            }
        }

        private static string Arg(string[] args, string name)
        {
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (string.Equals(args[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return args[i + 1];
                }
            }
            return null;
        }
    }
}
