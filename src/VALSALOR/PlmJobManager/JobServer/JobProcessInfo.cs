/*
 * Keeps a snapshot of a running job and saves it as XML under the fixed name zzJobProcessInfo.xml
 * inside a job folder. The snapshot holds the IDs and names of the client process and the target
 * process, the target's start time, the packet name and a list of job-control status entries. The
 * loaders return null on any read or parse failure, and the writer discards its exceptions. A
 * static scan loads this file from a root folder and from each of its direct subfolders, then
 * merges all their status lists into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable]
    public class JobProcessInfo
    {
        
        /// <summary>
        /// DEFAULT NAME EXTENSION FOR JOB PROCESS INFO
        /// </summary>
        public const string JobProcessInfo_NE = "zzJobProcessInfo.xml";

        /// <summary>
        /// These describe the process that built this object, as opposed to the target process in
        /// the fields below.
        /// </summary>
        public int JobClientProcessID;
        public string JobClientProcessName;

        // INFO TARGET PROCESS
        public int ProcessID;
        public string ProcessName;
        public DateTime ProcessStartTime;

        //MY OWN JOB CONTROL
        public List<JobControlActivStatus_cls> JobControlActiveStatusList;

        // CURRENT PACKET
        public string JobPacketName;

        /// <summary>
        /// Fills only the status list, so that it is never null after construction; every other
        /// field keeps its default value.
        /// </summary>
        public JobProcessInfo()
        {
            JobControlActiveStatusList = new List<JobControlActivStatus_cls>();
        }
        public JobProcessInfo(Process Process, string JobPacketName_p)
        {
            JobControlActiveStatusList = new List<JobControlActivStatus_cls>();

            // The parameter is named Process, but C# still resolves Process.GetCurrentProcess() to
            // the static member of the type, so these two lines read the current process.
            JobClientProcessID = Process.GetCurrentProcess().Id;
            JobClientProcessName = Process.GetCurrentProcess().ProcessName;
            ProcessID = Process.Id;
            ProcessName = Process.ProcessName;
            // StartTime throws InvalidOperationException when the target process has already
            // exited.
            ProcessStartTime = Process.StartTime;
            JobPacketName = JobPacketName_p;
        }

        #region STATIC LOADS AND GETS

        /// <summary>
        /// Loads the info from the xml file
        /// </summary>
        /// <param name="JobFolder"></param>
        /// <returns></returns>
        public static JobProcessInfo LoadFromFile(DirectoryInfo JobFolder)
        {
            return LoadFromFile(XmlDPNE_Get(JobFolder));
        }
        public static JobProcessInfo LoadFromFile(string JobProcessFile_DPNE)
        {
            string JobProcessFileContent_l = "";
            try 
	        {	        
                // The file is opened read-only, with FileShare.ReadWrite, so the open does not
                // fail while another handle holds the file for writing.
                using (StreamReader sRead = new StreamReader(new FileStream(JobProcessFile_DPNE, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    JobProcessFileContent_l = sRead.ReadToEnd();
                }

                // Any failure returns null, whether the file is missing, cannot be read or holds
                // bad XML, so callers must check for null as the scan below does.
                return LoadFromXmlString(JobProcessFileContent_l);
            }
            catch (Exception ex_l)
            {
                return null;
            }
        }
        public static JobProcessInfo LoadFromXmlString(string xmlString_p)
        {
            try
            {
                return VALSALOR.Tools.JF_Tools.ObjectFromXml<JobProcessInfo>(xmlString_p);
            }
            catch(Exception ex)
            {
                return null;
            }
        }

        #endregion STATIC LOADS AND GETS

        /// <summary>
        /// saves the info as xml file
        /// </summary>
        /// <param name="JobFolder"></param>
        public void WriteToFile(DirectoryInfo JobFolder)
        {
            // ANLEGEN DER JOB CLIENT INFO 
            // DIE JEDES MAL DAS MELDET WAS AKTUELL GERADE LÄUFT

            WriteToFile(XmlDPNE_Get(JobFolder));
        }

        /// <summary>
        /// Saves the info as xml file
        /// </summary>
        /// <param name="JobProcessInfoFile_DPNE"></param>
        public void WriteToFile(string JobProcessInfoFile_DPNE)
        {
            try
            {
                // WriteAllText replaces the whole file. Exceptions are swallowed, so the caller
                // gets no sign of whether the write happened.
                File.WriteAllText(JobProcessInfoFile_DPNE, VALSALOR.Tools.JF_Tools.ObjectToXml<JobProcessInfo>(this));
            }
            catch (Exception ex)
            {
            }
        }

        #region STATIC JobControlActiveStatusListFromJobProcessInfoFilesGet

        /// <summary>
        /// Returns a list of all JobControlActivStatus_cls entries read from the job process info files
        /// in the JobClient root and in its direct sub directories
        /// </summary>
        /// <param name="JobClientRoot_DP_p"></param>
        /// <returns></returns>
        public static List<JobControlActivStatus_cls> JobControlActiveStatusListFromJobProcessInfoFilesGet(string JobClientRoot_DP_p)
        {
            // The result stays empty when the root folder does not exist.
            List<JobControlActivStatus_cls> JobControlActiveStatusListGesammt_l = new List<JobControlActivStatus_cls>();

            if (Directory.Exists(JobClientRoot_DP_p))
            {
                List<string> FilesDPNE_l = new List<string>();
                string FileDPNE_l;

                // AUS DEM HAUPTEN VERZEICHNIS
                FileDPNE_l = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(JobClientRoot_DP_p, JobProcessInfo.JobProcessInfo_NE, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);

                // An empty string from the finder is taken to mean that no file was found in that
                // folder.
                if (FileDPNE_l != "")
                {
                    FilesDPNE_l.Add(FileDPNE_l);
                }

                // AUS DEN UNTER VERZEICHNISSEN
                var Dirs_lp = System.IO.Directory.EnumerateDirectories(JobClientRoot_DP_p, "*", System.IO.SearchOption.TopDirectoryOnly);
                foreach (var Dir_lp in Dirs_lp)
                {
                    FileDPNE_l = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(Dir_lp, JobProcessInfo.JobProcessInfo_NE, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                    if (FileDPNE_l != "")
                    {
                        FilesDPNE_l.Add(FileDPNE_l);
                    }
                }

                foreach (var FileDPNE_lp in FilesDPNE_l)
                {
                    // Files that fail to load are skipped. Entries are not deduplicated, so the
                    // result keeps the order root first, then subfolders in enumeration order.
                    JobProcessInfo JobProcessInfo_l = JobProcessInfo.LoadFromFile(FileDPNE_lp);
                    if (JobProcessInfo_l != null)
                    {
                        JobControlActiveStatusListGesammt_l.AddRange(JobProcessInfo_l.JobControlActiveStatusList);
                    }
                }
            }

            return JobControlActiveStatusListGesammt_l;
        }

        #endregion STATIC JobControlActiveStatusListFromJobProcessInfoFilesGet

        #region STATIC HELPER


        private static string XmlDPNE_Get(DirectoryInfo JobFolder)
        {
            // For example, a folder "Jobs\J1" gives "Jobs\J1\zzJobProcessInfo.xml", the same path
            // that WriteToFile and LoadFromFile use.
            return Path.Combine(JobFolder.FullName, JobProcessInfo.JobProcessInfo_NE);
        }


        #endregion STATIC HELPER

        public override string ToString()
        {
            // Only the process IDs and names appear; the start time, packet name and status list
            // are left out.
            return string.Format("JobProcessInfo: JobClientPID={0}, JobClientPN={1}, JobPID={2}, JobPN={3}", JobClientProcessID, JobClientProcessName, ProcessID, ProcessName);
        }
    }
}
