using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JobManager.CmdTools.Controller;
using JobManagerResultSections;
using VALSALOR.PlmJobManager.JobServer;

using SE = SolidEdgeFramework;

namespace JobManager.CmdTools.SolidEdge2TC_2019_11
{
    /// <summary>
    /// Reads a Solid Edge document through the Solid Edge application: its file properties into
    /// SolidEdgeProperties and, for an assembly, its occurrences as references; marks the objects
    /// an exception left unprocessed.
    /// </summary>
    public static class SolidEdgeTools_cls
    {
        /// <summary>
        /// Opens the object's file in the running Solid Edge (seApp_pr), reads the properties of its
        /// property sets and, for an assembly when AssemblyComponentsCountDo_p is set, adds a reference
        /// per occurrence. The document stays in seDoc_pr until the next object or the end of the run.
        /// A failure sets "013" in the properties section, or "014" in the references section.
        /// </summary>
        public static void SolidEdgePropertiesGet(ref SolidEdge_cls SolidEdge_obj_pr, ResultSec_cls SEPropsGet_resSec_p, ResultSec_cls AssemblyRefsGet_ResSec_p, ref SE.SolidEdgeDocument seDoc_pr, ref SE.Application seApp_pr, bool AssemblyComponentsCountDo_p)
        {
            ResultSecs_cls ResGroup = SolidEdge_obj_pr.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default;
            ResultSec_cls ResSecProps = ResGroup.ResSecGet(SEPropsGet_resSec_p);

            try
            {
                if (seDoc_pr != null)
                {
                    seDoc_pr.Close(false);
                    seDoc_pr = null;
                }

                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Get Properties from Solid Edge File.");
                seDoc_pr = (SE.SolidEdgeDocument)seApp_pr.Documents.Open(SolidEdge_obj_pr.SolidEdgeProperties.File_DPNE);

                foreach (SE.Properties PropertySet in (SE.PropertySets)seDoc_pr.Properties)
                {
                    foreach (SE.Property Property in PropertySet)
                    {
                        PropertySet_Set(SolidEdge_obj_pr.SolidEdgeProperties, PropertySet.Name, Property.Name, Property.Value);
                    }
                }

                ResSecProps.ResCode = "0";
                ResSecProps.ResMsg = "OK";
                Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "SE Property [DocumentNumber]", SolidEdge_obj_pr.SolidEdgeProperties.DocumentNumber, true);
                Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "SE Property [RevisionID]", SolidEdge_obj_pr.SolidEdgeProperties.RevisionID, true);
            }
            catch (Exception ex)
            {
                ResSecProps.ResCode = "013";
                ResSecProps.ResMsg = "ERR";
                ResSecProps.ResMsgExtendet.Append("ERR:method[SolidEdgePropertiesGet]");
                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "Ex on reading Solid Edge properties");
                return;
            }

            if (SolidEdge_obj_pr.SolidEdgeType == SolidEdgeTypeEnum.CYRETIX && AssemblyComponentsCountDo_p)
            {
                ResultSec_cls ResSecRefs = ResGroup.ResSecGet(AssemblyRefsGet_ResSec_p);
                try
                {
                    foreach (SolidEdgeAssembly.Occurrence Occurrence in ((SolidEdgeAssembly.AssemblyDocument)seDoc_pr).Occurrences)
                    {
                        SolidEdge_obj_pr.AddReference(Occurrence.OccurrenceFileName);
                    }
                    ResSecRefs.ResCode = "0";
                    ResSecRefs.ResMsg = "OK";
                    Controller.Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "SE CYRETIX components", SolidEdge_obj_pr.SolidEdgeReferences.Count.ToString(), true);
                }
                catch (Exception ex)
                {
                    ResSecRefs.ResCode = "014";
                    ResSecRefs.ResMsg = "ERR";
                    ResSecRefs.ResMsgExtendet.Append("ERR:method[SolidEdgePropertiesGet.Occurrences]");
                    Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "Ex on reading Solid Edge CYRETIX components");
                }
            }
        }

        /// <summary>
        /// Sets the exception that ended an import run in each job object still OK: in its first result
        /// section still "np" (not processed), the step the exception stopped or never reached, so
        /// the object ends not OK. An object the run had not yet given its result sections
        /// (ResGroupDef_p) gets them first.
        /// </summary>
        public static void UnprocessedObjectsMark(ResultSecs_cls ResGroupDef_p, Exception ex_p)
        {
            foreach (ObjectData_cls ObjectData in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                if (ObjectData.ProcessData_Obj.ResGroups == null) ObjectData.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDef_p, true, true);
                ResultSecs_cls ResGroup = ObjectData.ProcessData_Obj.ResGroups.Default;
                if (ResGroup.EntireResOK())
                {
                    ResGroup.ResultSec_Objs.FirstOrDefault(ResSec => ResSec.ResMsg == "np")?.SetDefaultException(ex_p);
                }
            }
        }

        /// <summary>
        /// The Solid Edge property (property set, name) each field of SolidEdgeProperties_cls is read from.
        /// </summary>
        private static readonly Dictionary<string, Action<SolidEdgeProperties_cls, object>> PropertyFields = new Dictionary<string, Action<SolidEdgeProperties_cls, object>>(StringComparer.OrdinalIgnoreCase)
        {
            { "SummaryInformation|Title", (p, v) => p.Title = Text(v) },
            { "SummaryInformation|Subject", (p, v) => p.Subject = Text(v) },
            { "SummaryInformation|Author", (p, v) => p.Author = Text(v) },
            { "SummaryInformation|Keywords", (p, v) => p.Keywords = Text(v) },
            { "SummaryInformation|Creation Date", (p, v) => p.CreationDate = Date(v) },
            { "DocumentSummaryInformation|Category", (p, v) => p.Category = Text(v) },
            { "ProjectInformation|Document Number", (p, v) => p.DocumentNumber = Text(v) },
            { "ProjectInformation|Revision", (p, v) => p.RevisionID = Text(v) },
            { "ProjectInformation|Project Name", (p, v) => p.ProjectName = Text(v) },
            { "MechanicalModeling|Material", (p, v) => p.Material = Text(v) },
            { "Custom|VersionSequence", (p, v) => p.VersionSequence = Text(v) },
            { "Custom|VersionType", (p, v) => p.VersionType = Text(v) },
            { "Custom|Finishing_Top", (p, v) => p.Finishing_Top = Text(v) },
            { "Custom|Finishing_Base", (p, v) => p.Finishing_Base = Text(v) },
            { "Custom|ReferencePart", (p, v) => p.ReferencePart = Text(v) },
            { "Custom|Subzerotreatment", (p, v) => p.Subzerotreatment = Text(v) },
            { "Custom|Treatment", (p, v) => p.Treatment = Text(v) },
            { "Custom|PartNature", (p, v) => p.PartNature = Text(v) },
            { "Custom|Mass", (p, v) => p.Mass = Number(v) },
            { "Custom|Volume", (p, v) => p.PartVolume = Number(v) },
            { "Custom|Surface Area", (p, v) => p.SurfaceArea = Number(v) },
            { "Custom|X_LEN", (p, v) => p.X_LEN = Number(v) },
            { "Custom|Y_LEN", (p, v) => p.Y_LEN = Number(v) },
            { "Custom|Z_LEN", (p, v) => p.Z_LEN = Number(v) },
        };

        private static void PropertySet_Set(SolidEdgeProperties_cls Properties_p, string PropertySetName_p, string PropertyName_p, object Value_p)
        {
            if (PropertyFields.TryGetValue(PropertySetName_p + "|" + PropertyName_p, out Action<SolidEdgeProperties_cls, object> Set))
            {
                Set(Properties_p, Value_p);
            }
        }

        private static string Text(object Value_p)
        {
            return Convert.ToString(Value_p, CultureInfo.InvariantCulture) ?? "";
        }

        private static double? Number(object Value_p)
        {
            if (Value_p is double d) return d;
            double Result;
            return double.TryParse(Text(Value_p), NumberStyles.Float, CultureInfo.InvariantCulture, out Result) ? Result : null;
        }

        private static DateTime? Date(object Value_p)
        {
            if (Value_p is DateTime dt) return dt;
            DateTime Result;
            return DateTime.TryParse(Text(Value_p), CultureInfo.InvariantCulture, DateTimeStyles.None, out Result) ? Result : null;
        }
    }
}
