/*
 * Defines the XML-serializable result of a dataset extraction (item revisions, each with its
 * datasets), the sub-action that fills and writes it, and a sub-action that reads two result
 * files. SubAction_DS_of_IR.Run resolves the site definition and opens a TcData_DS_of_IR_cls for
 * it. From the job's object data it builds one ObjectDataSetOfItemRevision per distinct item
 * revision via GetObjectDataSetFromSql. It writes the result as XML or as semicolon-separated
 * text, depending on the result file extension, and optionally runs the BOM dataset extraction.
 * ObjectDataSetOfItemRevision offers filters that pick datasets by type name, ignoring case.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;
using System.Transactions;
using System.Data;
using System.CodeDom;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using JobManager.CmdTools.Controller;
using System.IO;


namespace JobManager.CmdTools.TcExtractData_2013_10
{
    /// <summary>
    /// Root of the serialized result; each revision becomes an "ObjectDataSet" element directly
    /// under it.
    /// </summary>
    public class TcExtractedData_cls
    {
        private List<ObjectDataSetOfItemRevision> _ObjectDataSetOfItemRevisions;

        /// <summary>
        /// Checks the serializer's ReturnValues after writing and rethrows the captured exception,
        /// so a failed write surfaces to the caller as an exception.
        /// </summary>
        public void SaveAsXml(string resultFile_DPNE_p)
        {
            var m_JF_ObjectSerialization_cls = new JF_ObjectSerialization_cls();
            m_JF_ObjectSerialization_cls.WriteToXML_DPNE(this,resultFile_DPNE_p, default(TimeSpan?));

            if (m_JF_ObjectSerialization_cls.ReturnValues.ExUp)
            {
                throw m_JF_ObjectSerialization_cls.ReturnValues.Ex;
            }
        }


        /// <summary>
        /// Same error handling as SaveAsXml: a captured read exception is rethrown instead of
        /// returning a partial result.
        /// </summary>
        public static TcExtractedData_cls ReadFromXml(string TcExtractedData_DPNE_p)
        {
            var JF_ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
            TcExtractedData_cls m_Result = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<TcExtractedData_cls>(TcExtractedData_DPNE_p, default(TimeSpan?));

            if (JF_ObjectSerialization_Obj.ReturnValues.ExUp)
            {
                throw JF_ObjectSerialization_Obj.ReturnValues.Ex;
            }
            return m_Result;
        }

        /// <summary>
        /// Starting with an empty list lets SubAction_DS_of_IR.Run call AddRange right after
        /// construction.
        /// </summary>
        public TcExtractedData_cls()
        {
            ObjectDataSetOfItemRevisions = new List<ObjectDataSetOfItemRevision>();
        }


        /// <summary>
        /// XmlElement on a list writes the items without a wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ObjectDataSet")]
        public List<ObjectDataSetOfItemRevision> ObjectDataSetOfItemRevisions
        {
            get { return _ObjectDataSetOfItemRevisions; }
            set { _ObjectDataSetOfItemRevisions = value; }
        }

    }



    /// <summary>
    /// One item revision with its release data as XML attributes and its datasets as "ObjectData"
    /// child elements. The constructor leaves ObjectDataSets null, so the filter methods need it
    /// set first.
    /// </summary>
    public class ObjectDataSetOfItemRevision

    {
        private string _ItemRevision;
        private string _IR_Puid;
        private string _IrReleaseState;
        private DateTime _IrReleaseDate;
        private List<ObjectData_cls> _ObjectDataSets;

        public ObjectDataSetOfItemRevision()
        {
            this.IrReleaseState = null;
            // Same 1900-01-01 "no date" as TcDefaultDateTime, so a revision without a release date
            // serializes that value rather than DateTime.MinValue.
            this.IrReleaseDate = new DateTime(1900, 1, 1);
        }

        [System.Xml.Serialization.XmlAttribute]
        public string ItemRevision
        {
            get { return _ItemRevision; }
            set { _ItemRevision = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string IR_Puid
        {
            get { return _IR_Puid; }
            set { _IR_Puid = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string IrReleaseState
        {
            get { return _IrReleaseState; }
            set { _IrReleaseState = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime IrReleaseDate
        {
            get { return _IrReleaseDate; }
            set { _IrReleaseDate = value; }
        }

        [System.Xml.Serialization.XmlElement("ObjectData")]
        public List<ObjectData_cls> ObjectDataSets
        {
            get { return _ObjectDataSets; }
            set { _ObjectDataSets = value; }
        }


        /// <summary>
        /// Compares ObjectType with the enum member's name, ignoring case, so "ugmaster" matches
        /// UGMASTER; a type spelled any other way matches nothing.
        /// </summary>
        private bool ObjectTypeOf(ObjectData_cls objectData, NameMapping.UgDataSetTypeNamesTc_Enum equals)
        {
            return JF_ToolsString.StringEqualsIgnoringCase(objectData.ObjectType, equals.ToString());
        }

        /// <summary>
        /// Each filter returns a new list in ObjectDataSets order; this one keeps the four part and
        /// assembly type names.
        /// </summary>
        public List<ObjectData_cls> GetCmm3DPartsAndAssemblies()
        {
            return ObjectDataSets.Where(objectData => ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.IdeasPart)
                || ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.IdeasAssembly) ||
               ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.ProPrt) ||
            ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.ProCyretix)).ToList();
        }

        public List<ObjectData_cls> GetCmm3DAssemblies()
        {
            return ObjectDataSets.Where(objectData => ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.IdeasAssembly)
                ||
               ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.ProCyretix)).ToList();
        }

        public List<ObjectData_cls> GetCmm2DDrawings()
        {
            return ObjectDataSets.Where(objectData => ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.IdeasDrawing)
                || ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.ProDrw)).ToList();
        }

        /// <summary>
        /// Parts and assemblies come first, then drawings; the two type sets share no member, so no
        /// dataset is listed twice.
        /// </summary>
        public List<ObjectData_cls> GetCmm3D2DDatasets()
        {
            return GetCmm3DPartsAndAssemblies().Concat(GetCmm2DDrawings()).ToList();
        }

        public List<ObjectData_cls> GetNxMasters()
        {
            return ObjectDataSets.Where(objectData => ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER)).ToList();
        }

        public List<ObjectData_cls> GetNxParts()
        {
            return ObjectDataSets.Where(objectData => ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.UGPART)).ToList();
        }

        /// <summary>
        /// Same datasets as GetNxMasters plus GetNxParts, but kept in their original interleaved
        /// order.
        /// </summary>
        public List<ObjectData_cls> GetNxMastersAndParts()
        {
            return ObjectDataSets.Where(objectData => ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER) ||
                ObjectTypeOf(objectData, NameMapping.UgDataSetTypeNamesTc_Enum.UGPART)).ToList();
        }
    }



    /// <summary>
    /// Instances are created only through the static Run, which wraps one execution.
    /// </summary>
    public class SubAction_DS_of_IR
    {

        readonly CLAs_cls CLAs_Obj;

        private SubAction_DS_of_IR(CLAs_cls clAsObj_p)
        {
            CLAs_Obj = clAsObj_p;
        }


        public static JF_Return_cls Run(CLAs_cls clAsObj_p)
        {
            return new SubAction_DS_of_IR(clAsObj_p).Run();
        }

        private JF_Return_cls Run()
        {
            var jfReturnStrong = new JF_Return_cls();
            try
            {
                SiteDef_cls siteDef_Obj;
                // An explicit extract_FromSiteID wins over the job package's site. When the
                // fallback is used and finds nothing, the message below shows an empty name.
                if (!string.IsNullOrEmpty(CLAGlobal.Instance.extract_FromSiteID))
                {
                    siteDef_Obj = CLAGlobal.Instance.GetSiteDefObj(CLAGlobal.Instance.extract_FromSiteID);
                }
                else
                {
                    siteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
                }

                if (siteDef_Obj == null)
                {
                    jfReturnStrong.ErrMsg = string.Format("NO SiteDef found with name:{0} please check settings", CLAGlobal.Instance.extract_FromSiteID);
                    return jfReturnStrong;
                }

                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose,"SiteDef_Obj found", string.Format("{0}", siteDef_Obj.SiteID));

                using (var dataTransmission = new TcData_DS_of_IR_cls(CLAs_Obj, siteDef_Obj))
                {
                    var tcExtractedData = new TcExtractedData_cls();
                    // Setup failures reported by the transmission object are returned as they are,
                    // and no result file is written.
                    if (!dataTransmission.Return_Obj_r.ResultIsEverythingOk)
                    {
                        return dataTransmission.Return_Obj_r;
                    }

                    // Anonymous types compare by value, so Distinct keeps one entry per (ir_puid,
                    // ItemNameRev) pair. Three datasets of the same revision thus lead to one SQL
                    // query.
                    var aOjs =
                        CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Values.Select(
                           objectData => new { objectData.ObjectIr.ir_puid, objectData.ObjectIr.ItemNameRev }).Distinct();

                    // The query runs lazily inside AddRange, once per distinct revision and in
                    // that order.
                    tcExtractedData.ObjectDataSetOfItemRevisions.AddRange(aOjs.Select(
                        itemRevision => dataTransmission.GetObjectDataSetFromSql(itemRevision.ir_puid, itemRevision.ItemNameRev, siteDef_Obj)));

                    // The result file is written before the BOM extraction, so it stays on disk
                    // even if that step throws.
                    Save(tcExtractedData);


                    if (!string.IsNullOrEmpty(CLAs_Obj.BOM_Datasets_SQL_DPNE))
                    {
                        dataTransmission.BOM_Datasets_Extract(null);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is returned in Ex, not rethrown; the using block has already
                // disposed dataTransmission.
                jfReturnStrong.Ex = ex;
            }
            return jfReturnStrong;
        }

        private void Save(TcExtractedData_cls TcExtractedData_Obj_p)
        {
            // The extension is lower-cased, so ".XML" also selects XML; any other extension,
            // including none, gives the semicolon-separated form.
            if (JF_ToolsFile.ParsePath_E(CLAs_Obj.ResultFile_DPNE).ToLower() == ".xml")
            {
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "-ResultFile_DPNE (xml)", CLAs_Obj.ResultFile_DPNE);
                TcExtractedData_Obj_p.SaveAsXml(CLAs_Obj.ResultFile_DPNE);
            }
            else
            {
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("-ResultFile_DPNE ({0})", JF_ToolsFile.ParsePath_E(CLAs_Obj.ResultFile_DPNE).ToLower()), CLAs_Obj.ResultFile_DPNE);
                SaveAsCsv(TcExtractedData_Obj_p, CLAs_Obj.ResultFile_DPNE);
            }
        }

        /// <summary>
        /// Writes a header plus one row per dataset; a revision without datasets produces no row.
        /// Dates use dd.MM.yyyy HH:mm:ss and, unlike the text columns, are not passed through
        /// CsvEncode.
        /// </summary>
        private void SaveAsCsv(TcExtractedData_cls TcExtractedData_Obj_p, string resultFile_p)
        {
            var sb = new StringBuilder(@"ItemRevision;ObjectPuid;ObjectName;ObjectDescription;ObjectType;ObjectOwner;ObjectGroup;ObjectCreateDate;ObjectLastModUser;ObjectLastModDate");
            sb.AppendLine();

            foreach (var objectDataSetOfItemRevisions in TcExtractedData_Obj_p.ObjectDataSetOfItemRevisions)
            {
                foreach (var dataSets in objectDataSetOfItemRevisions.ObjectDataSets)
                {
                    sb.AppendFormat("{0};{1};{2};{3};{4};{5};{6};{7:dd.MM.yyyy HH:mm:ss};{8};{9:dd.MM.yyyy HH:mm:ss}",
                        CsvEncode(objectDataSetOfItemRevisions.ItemRevision),
                        CsvEncode(dataSets.ObjectPuid),
                        CsvEncode(dataSets.ObjectName),
                        CsvEncode(dataSets.ObjectDescription),
                        CsvEncode(dataSets.ObjectType),
                        CsvEncode(dataSets.ObjectOwner),
                        CsvEncode(dataSets.ObjectGroup),
                        dataSets.ObjectCreateDate,
                        CsvEncode(dataSets.ObjectLastModUser),
                        dataSets.ObjectLastModDate);

                    sb.AppendLine();
                }

            }            
            // WriteAllText replaces any existing file at resultFile_p.
            File.WriteAllText(resultFile_p, sb.ToString());
        }


        /// <summary>
        /// Doubles every quote and wraps the value in quotes only when it contains a semicolon. So
        /// a"b becomes a""b without outer quotes, and a;b becomes "a;b".
        /// </summary>
        private string CsvEncode(string text_p)
        {
            text_p = text_p.Replace("\"", "\"\"");
            if (text_p.Contains(";"))
            {
                text_p = "\"" + text_p + "\"";
            }
            return text_p;
        }


    }



    /// <summary>
    /// Loads the two result files named in CLAs_Obj, then prints the ObjectCliName of each object
    /// in the job data package to the console.
    /// </summary>
    public class TcExtractData_07_SubAction_CompareTCExtractedData
    {

        CLAs_cls CLAs_Obj;
        public TcExtractData_07_SubAction_CompareTCExtractedData(CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }

        public JF_Return_cls Run()
        {
            var jfReturnStrong = new JF_Return_cls();

            var tcExtractedData1 = TCExtractedDataGetFromXML(CLAs_Obj.ResultFile1_DPNE);
            var tcExtractedData2 = TCExtractedDataGetFromXML(CLAs_Obj.ResultFile2_DPNE);
            CompareTCObjects(tcExtractedData1, tcExtractedData2);
            return jfReturnStrong;
        }

        /// <summary>
        /// Any read failure is swallowed and yields null.
        /// </summary>
        TcExtractedData_cls TCExtractedDataGetFromXML(string xml_file_p)
        {
            TcExtractedData_cls result = null;
            try
            {
                result = new JF_ObjectSerialization_cls().ReadFromXML_DPNE<TcExtractedData_cls>(xml_file_p, default(TimeSpan?));
            }
            catch (Exception)
            {
            }

            return result;
        }

        void CompareTCObjects(TcExtractedData_cls TcExtractedData1_p, TcExtractedData_cls TcExtractedData2_p)
        {


            Main_cls.JobDataObjectsPackage_Obj_Read();

            foreach (ObjectData_cls objectData_Obj in Main_cls.JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                Console.WriteLine(objectData_Obj.ObjectCliName);
            }
        }
    }

}
