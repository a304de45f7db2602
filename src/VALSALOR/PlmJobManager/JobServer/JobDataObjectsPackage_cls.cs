/*
 * Bundles a job's data, its set of processed objects and its site definitions, and saves or loads
 * them as one XML file per stage under a job root directory. Each of the three JobDataXmlFileType
 * values maps to a fixed file name, and the path helpers build their paths through
 * get_JobDataXml_DPNE. Writing first finalises every object's result state and stamps the job end
 * time, then hands the package to a static serializer shared by reads and writes. Equality and
 * hashing consider only the job data and the object set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using VALSALOR.Tools;
using Microsoft.VisualBasic;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class JobDataObjectsPackage_cls : IEquatable<JobDataObjectsPackage_cls>
    {
        /// <summary>
        /// Static, so every package instance and both static ReadFromXml overloads use this one
        /// object. WriteToXml returns its ReturnValues right after writing.
        /// </summary>
        private static JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new JF_ObjectSerialization_cls();

        private ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = null;

        /// <summary>
        /// JobData_Obj stays null here and must be assigned before WriteToXml, which reads its
        /// ProcessEntireTimeEnd.
        /// </summary>
        public JobDataObjectsPackage_cls()
        {
            ObjectDataSet_Obj = new ObjectDataSet_cls();
            SiteDefs_Obj = new List<SiteDef_cls>();
            JobDataObjectsPackageStatistic_Obj = new JobDataObjectsPackageStatistic_cls(this);
        }

        public JobData_cls JobData_Obj { get; set; }
        public ObjectDataSet_cls ObjectDataSet_Obj { get; set; }
        public List<SiteDef_cls> SiteDefs_Obj { get; set; }

        public enum JobDataXmlFileType
        {
            JobData1ToProcess_xml,
            JobData2Result_xml,
            JobData3Temp_xml
        }

        [XmlIgnore]
        public JobDataObjectsPackageStatistic_cls JobDataObjectsPackageStatistic_Obj { get; set; }

        public bool AddObjectTry(ObjectData_cls ObjectData_p)
        {
            return ObjectDataSet_Obj.AddObjectTry(ObjectData_p);
        }

        public void AddOrUpdateObject(ObjectData_cls ObjectData_p)
        {
            ObjectDataSet_Obj.AddOrUpdateObject(ObjectData_p);
        }

        public bool ObjectDataTryGet(ObjectDataUniqueIdentifier_cls uniqueIdentifier, ref ObjectData_cls objectData)
        {
            return ObjectDataSet_Obj.ObjectDataTryGet(uniqueIdentifier, ref objectData);
        }

        public static string get_JobDataXml_DPNE(string JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType JobDataXmlFileType)
        {
            return Path.Combine(JobRoot_DP, get_JobDataXml_NE(JobDataXmlFileType));
        }

        /// <summary>
        /// Values outside the three cases fall back to the enum's name or number plus ".xml". For
        /// example, a cast 7 yields "7.xml".
        /// </summary>
        public static string get_JobDataXml_NE(JobDataXmlFileType JobDataXmlFileType)
        {
            switch (JobDataXmlFileType)
            {
                case JobDataXmlFileType.JobData1ToProcess_xml:
                    return "JobData1ToProcess.xml";
                case JobDataXmlFileType.JobData2Result_xml:
                    return "JobData2Result.xml";
                case JobDataXmlFileType.JobData3Temp_xml:
                    return "JobData3Temp.xml";
                default:
                    return JobDataXmlFileType.ToString() + ".xml";
            }
        }

        public JF_Return_cls WriteToXml(string JobRoot_dp, JobDataXmlFileType JobDataXmlFileType_p)
        {
            return WriteToXml(get_JobDataXml_DPNE(JobRoot_dp, JobDataXmlFileType_p));
        }

        /// <summary>
        /// Source and target use the same file name, so only the directory changes. A missing
        /// source file is not an error: nothing moves and Ex stays unset. Failures such as a target
        /// file that already exists are caught into Ex rather than thrown.
        /// </summary>
        public JF_Return_cls MoveToXml(string JobRoot_dp, JobDataXmlFileType JobDataXmlFileType_p, string MoveInto_DP)
        {
            var returnValue = new JF_Return_cls();

            try
            {
                if ((System.IO.File.Exists(get_JobDataXml_DPNE(JobRoot_dp, JobDataXmlFileType_p))))
                {
                    System.IO.File.Move(get_JobDataXml_DPNE(JobRoot_dp, JobDataXmlFileType_p), get_JobDataXml_DPNE(MoveInto_DP, JobDataXmlFileType_p));
                }
            }
            catch (Exception ex)
            {
                returnValue.Ex = ex;
            }

            return (returnValue);
        }

        /// <summary>
        /// Both WriteToXml and ReadFromXml pass this code page 1252 encoding, so a file is read
        /// back with the encoding it was written in.
        /// </summary>
        public static Encoding JobDataObjectsPackageEncoding
        {
            get { return Encoding.GetEncoding(1252); }
        }

        public static bool DeleteXml(string JobRoot_dp, JobDataXmlFileType JobDataXmlFileType_p)
        {
            return JF_ToolsFile.FileDelete(get_JobDataXml_DPNE(JobRoot_dp, JobDataXmlFileType_p));
        }

        public JF_Return_cls WriteToXml(string JobDataXml_DPNE)
        {
            if (ProcessStateInterpreted_Obj == null)
            {
                ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            }

            // For each object the default result groups are applied first, then the interpreted
            // state is computed. Only afterwards is an empty ProcessResultCode replaced with
            // "UNK-01", so the interpreter sees the code as it was before that fallback. Because
            // ObjectData_Item is passed by ref, the lines after the call act on whatever object
            // the variable then holds; the set's entry is not reassigned.
            foreach (ObjectData_cls ObjectData_Value in ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectData_Item = ObjectData_Value;
                ObjectData_Item.ProcessData_Obj.ResultSetbyDefaultResGroups();
                ObjectData_Item.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectData_Item, JobData_Obj);
                if (string.IsNullOrEmpty(ObjectData_Item.ProcessData_Obj.ProcessResultCode))
                {
                    ObjectData_Item.ProcessData_Obj.ProcessResultCode = "UNK-01";
                }
            }

            // An end time still at the 1900-01-01 reset value is replaced with the current local
            // time. An end time that is already set is kept.
            if (DateTime.Compare(JobData_Obj.ProcessEntireTimeEnd, new DateTime(1900, 1, 1)) == 0)
            {
                JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            }

            JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, JobDataXml_DPNE, JobDataObjectsPackageEncoding);
            return JF_ObjectSerialization_Obj.ReturnValues;
        }

        public static JobDataObjectsPackage_cls ReadFromXml(string JobRoot_dp, JobDataObjectsPackage_cls.JobDataXmlFileType JobDataXmlFileType_p)
        {
            return ReadFromXml(get_JobDataXml_DPNE(JobRoot_dp, JobDataXmlFileType_p));
        }

        public static JobDataObjectsPackage_cls ReadFromXml(string JobDataXml_DPNE)
        {
            return JF_ObjectSerialization_Obj.ReadFromXML_DPNE<JobDataObjectsPackage_cls>(JobDataXml_DPNE, JobDataObjectsPackageEncoding);
        }

        /// <summary>
        /// Compares only JobData_Obj and ObjectDataSet_Obj; SiteDefs_Obj and the statistic object
        /// play no part. The static object.Equals treats two null members as equal.
        /// </summary>
        public bool Equals(JobDataObjectsPackage_cls other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || (Equals(other.JobData_Obj, JobData_Obj) && Equals(other.ObjectDataSet_Obj, ObjectDataSet_Obj));
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return ReferenceEquals(this, obj) || (obj.GetType() == typeof(JobDataObjectsPackage_cls) && Equals((JobDataObjectsPackage_cls)obj));
        }

        /// <summary>
        /// Hashes the same two members as Equals and skips a null one. It masks to 32 bits after
        /// each step and to 31 bits at the end, so the result is never negative. Example: hashes 5
        /// and 3 give (0*397)^5=5, then 5*397=1985 and 1985^3=1986.
        /// </summary>
        public override int GetHashCode()
        {
            long hashCode = 0;
            if (JobData_Obj != null)
            {
                hashCode = unchecked((hashCode * 397) ^ JobData_Obj.GetHashCode()) & 0xffffffffL;
            }

            if (ObjectDataSet_Obj != null)
            {
                hashCode = unchecked((hashCode * 397) ^ ObjectDataSet_Obj.GetHashCode()) & 0xffffffffL;
            }

            return unchecked((int)(hashCode & 0x7fffffffL));
        }
    }
}
