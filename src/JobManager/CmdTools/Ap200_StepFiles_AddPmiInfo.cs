/*
 * Checks a BOM for I-DEAS parts and assemblies that have no NX master, and records the outcome as
 * a result rule. MigIdeas2NX_34_APBomChecker_cls scans the child list of a TcExtractData_BOM_cls
 * node. For each IdeasPart or IdeasAssembly entry, it searches the same list for a UGMASTER entry
 * with the same item revision puid. APBomAnalyse_test builds such a node from a job's XML data and
 * runs the check from its constructor. TcExtractData_BOM_cls is a node holding one object and its
 * child nodes, and TcExtractData_BOMs_cls wraps a list of these nodes for XML save and load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;

namespace JobManager.CmdTools
{
    public class MigIdeas2NX_34_APBomChecker_cls
    {
        /// <summary>
        /// The root node whose BOMObjects list is scanned; the root's own BOMObject is never
        /// examined by the check.
        /// </summary>
        private TcExtractData_BOM_cls _TcExtractData_IrBom_obj;
        private JobManagerResultClassification.ResultClassiRule_cls _Result;

        private TcExtractData_BOM_cls TcExtractData_IrBom_obj
        {
            get { return _TcExtractData_IrBom_obj; }
            set { _TcExtractData_IrBom_obj = value; }
        }

        /// <summary>
        /// A fresh result rule is created here, so each checker instance reports into its own
        /// Result object.
        /// </summary>
        public MigIdeas2NX_34_APBomChecker_cls(TcExtractData_BOM_cls TcExtractData_IrBom_obj_p)
        {
            Result = new JobManagerResultClassification.ResultClassiRule_cls();
            TcExtractData_IrBom_obj = TcExtractData_IrBom_obj_p;
        }

        public JobManagerResultClassification.ResultClassiRule_cls Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        /// <summary>
        /// Does nothing when the BOM node is null, leaving Result as the constructor created it.
        /// Otherwise the outer loop picks each I-DEAS part or assembly among the children, and the
        /// inner loop rescans all children for a UGMASTER with the same ir_puid. The work therefore
        /// grows with the square of the child count.
        /// </summary>
        public void BOMAnalyseForNxData()
        {
            if (TcExtractData_IrBom_obj != null)
            {
                // Separator appended after each missing name; it is later trimmed from both ends
                // of the collected text.
                Char numberDelimiter = ',';
                String unFoundIrNames = "";
                foreach (TcExtractData_BOM_cls TcExtractData_IrBom_obj_tmpObj in TcExtractData_IrBom_obj.BOMObjects)
                {
                    // Only IdeasPart and IdeasAssembly entries are checked; entries of every other
                    // type leave the result untouched.
                    if (TcExtractData_IrBom_obj_tmpObj.BOMObject.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.IdeasPart.ToString()) | TcExtractData_IrBom_obj_tmpObj.BOMObject.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.IdeasAssembly.ToString()))
                    {
                        Boolean foundUgMaster = false;

                        foreach (TcExtractData_BOM_cls TcExtractData_Bom_obj_Nx_tmpObj in TcExtractData_IrBom_obj.BOMObjects)
                        {
                            // Matching uses the item revision puid alone, so the UGMASTER must
                            // belong to the same item revision as the I-DEAS object.
                            if (TcExtractData_Bom_obj_Nx_tmpObj.BOMObject.ObjectIr.ir_puid.Equals(TcExtractData_IrBom_obj_tmpObj.BOMObject.ObjectIr.ir_puid))
                            {
                                if (TcExtractData_Bom_obj_Nx_tmpObj.BOMObject.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
                                {
                                    foundUgMaster = true;
                                    break;
                                }
                            }
                        }

                        // One missing master is enough to set ERR, and nothing later in the loop
                        // resets it.
                        if (foundUgMaster == false)
                        {
                            Result.ResultStatus = JobManagerResultClassification.ResultStatus_enum.ERR;
                            // Names accumulate with a trailing comma, for example "A/1," and then
                            // "A/1,B/2,".
                            unFoundIrNames = unFoundIrNames + TcExtractData_IrBom_obj_tmpObj.BOMObject.ObjectIr.ItemNameRev + numberDelimiter;
                        }
                    }
                }
                // The status left after the loop decides the message; any status other than ERR is
                // overwritten with OK here.
                if (Result.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR)
                {
                    // Trim strips only the outer commas, so "A/1,B/2," becomes "A/1,B/2" in the
                    // message.
                    Result.ResultMsg = "[BomAnalyse:ERR:No NX Part found for: " + unFoundIrNames.Trim(new char[] { numberDelimiter }) + "]";
                    Result.ResultMsgExtData = "[BomAnalyse:ERR:No NX Part found for: " + unFoundIrNames.Trim(new char[] { numberDelimiter }) + "]";
                }
                else
                {
                    Result.ResultMsg = "[BomAnalyse:OK]";
                    Result.ResultStatus = JobManagerResultClassification.ResultStatus_enum.OK;
                }
                Result.ResultMsgExtData = Result.ResultMsgExtData.Trim(new char[] { numberDelimiter });
            }
        }
    }
    public class APBomAnalyse_test
    {
        private VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
        private String _JobRoot_DP;
        private TcExtractData_BOM_cls _bomviewTestObject;

        /// <summary>
        /// Runs the whole check inside the constructor: it reads job data from JobRoot_DP, builds
        /// the BOM node, then analyses it. The order matters because each step reads what the
        /// previous step stored.
        /// </summary>
        public APBomAnalyse_test(String JobRoot_DP_p)
        {
            JobDataObjectsPackage_Obj = new VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls();
            JobRoot_DP = "";
            bomviewTestObject = new TcExtractData_BOM_cls();
            JobRoot_DP = JobRoot_DP_p;
            JobDataObjectsPackage_Obj_Read();
            SetBomViewObject();
            analyseBomView();
        }

        private VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
        {
            get { return _JobDataObjectsPackage_Obj; }
            set { _JobDataObjectsPackage_Obj = value; }
        }

        private String JobRoot_DP
        {
            get { return _JobRoot_DP; }
            set { _JobRoot_DP = value; }
        }

        private void JobDataObjectsPackage_Obj_Read()
        {
            JobDataObjectsPackage_Obj = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.ReadFromXml(JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
        }

        private TcExtractData_BOM_cls bomviewTestObject
        {
            get { return _bomviewTestObject; }
            set { _bomviewTestObject = value; }
        }

        /// <summary>
        /// The first object enumerated becomes the root's BOMObject, and every later one becomes a
        /// child node. For example, with objects X, Y and Z the root holds X and the children hold
        /// Y and Z. Because the checker scans only the children, X is never checked.
        /// </summary>
        private void SetBomViewObject()
        {
            int tmpCounter_int = 0;
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objData in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                if (tmpCounter_int == 0)
                {
                    bomviewTestObject.BOMObject = objData;
                }
                else
                {
                    TcExtractData_BOM_cls tmp = new TcExtractData_BOM_cls();
                    tmp.BOMObject = objData;
                    bomviewTestObject.BOMObjects.Add(tmp);
                }
                tmpCounter_int = tmpCounter_int + 1;
            }
        }

        private void analyseBomView()
        {
            MigIdeas2NX_34_APBomChecker_cls objMigIdeas2NX_34_APBomChecker_cls = new MigIdeas2NX_34_APBomChecker_cls(bomviewTestObject);
            objMigIdeas2NX_34_APBomChecker_cls.BOMAnalyseForNxData();
            JobManagerResultClassification.ResultClassiRule_cls tmpObj = objMigIdeas2NX_34_APBomChecker_cls.Result;
        }
    }
    public class TcExtractData_BOM_cls
    {
        private VALSALOR.PlmJobManager.JobServer.ObjectData_cls _BOMObject;
        private List<TcExtractData_BOM_cls> _BOMObjects;

        /// <summary>
        /// Both members start non-null, so callers can add children or set BOMObject without
        /// creating them first.
        /// </summary>
        public TcExtractData_BOM_cls()
        {
            BOMObject = new VALSALOR.PlmJobManager.JobServer.ObjectData_cls();
            BOMObjects = new List<TcExtractData_BOM_cls>();
        }

        public VALSALOR.PlmJobManager.JobServer.ObjectData_cls BOMObject
        {
            get { return _BOMObject; }
            set { _BOMObject = value; }
        }

        public List<TcExtractData_BOM_cls> BOMObjects
        {
            get { return _BOMObjects; }
            set { _BOMObjects = value; }
        }
    }
    public class TcExtractData_BOMs_cls
    {
        private List<TcExtractData_BOM_cls> _TcExtractData_BOMs_Obj;

        public TcExtractData_BOMs_cls()
        {
            TcExtractData_BOMs_Obj = new List<TcExtractData_BOM_cls>();
        }

        public List<TcExtractData_BOM_cls> TcExtractData_BOMs_Obj
        {
            get { return _TcExtractData_BOMs_Obj; }
            set { _TcExtractData_BOMs_Obj = value; }
        }

        /// <summary>
        /// Serializes this whole list, child nodes included, to the given file; ReadFromXml is the
        /// matching loader.
        /// </summary>
        public void SaveAsXml(String resultFile_DPNE_p)
        {
            VALSALOR.Tools.JF_ObjectSerialization_cls objJF_ObjectSerialization_cls = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            objJF_ObjectSerialization_cls.WriteToXML_DPNE(this, resultFile_DPNE_p);
        }

        public static TcExtractData_BOMs_cls ReadFromXml(String TcExtractedData_DPNE_p)
        {
            VALSALOR.Tools.JF_ObjectSerialization_cls objJF_ObjectSerialization_cls = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            return objJF_ObjectSerialization_cls.ReadFromXML_DPNE<TcExtractData_BOMs_cls>(TcExtractedData_DPNE_p);
        }
    }
}
