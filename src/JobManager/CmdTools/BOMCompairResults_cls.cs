/*
 * Collects the outcome of a BOM comparison as named result sections and writes them out as a text
 * report. The constructor builds two result collections, creates every check section inside the
 * "BOM-CHK-ALL" collection, and keeps a handle to each section in its own field, so comparison
 * code elsewhere can set results through the properties. ResultFileGen then reads that same
 * collection back and writes a header, the overall message, the codes of failed sections and the
 * extended messages of selected sections. Each labelled entry is formatted through
 * StringForFileGet. Sections have to be filled before ResultFileGen is called, because it only
 * reads their state.
 */
using JobManagerResultSections;
using JobManager.CmdTools;
using VALSALOR.PlmJobManager.JobServer;

using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Apart from construction and report output the class has no logic of its own; all check state
    /// lives in the ResultSec_cls objects referenced by the two collections and the section fields.
    /// </summary>
    public class BOMCompairResults_cls
    {
        #region fields
        /// <summary>
        /// Every section created in the constructor is added to this collection. ResultFileGen
        /// iterates only this collection, so a section that is not added here never reaches the
        /// report.
        /// </summary>
        private ResultSecs_cls _BOMResultSecs_All_Obj;
        /// <summary>
        /// The constructor puts only the BOM112 section into this second collection, and nothing
        /// else in this class reads it.
        /// </summary>
        private ResultSecs_cls _BOMResultSecs_CMM_Obj;
        /// <summary>
        /// Each of these fields holds the section returned by AddNewResultSection in the
        /// constructor, so callers can reach one check directly without searching the collection.
        /// </summary>
        private ResultSec_cls _BOM101_Xml_1Pre_Obj;
        private ResultSec_cls _BOM102_Xml_2Post_Obj;
        private ResultSec_cls _BOM103_Xml_Files_Obj;
        private ResultSec_cls _BOM109_BH_LastModDate;
        private ResultSec_cls _BOM110_BH_IR_Puid;
        private ResultSec_cls _BOM122_BH_IR_IName;
        private ResultSec_cls _BOM123_BH_IR_Rev;
        private ResultSec_cls _BOM124_BH_IR_FromSiteId;
        private ResultSec_cls _BOM111_BH_PS_Obj;
        private ResultSec_cls _BOM112_BH_LC_Obj;
        private ResultSec_cls _BOM113_BH_BLPre_Obj;
        private ResultSec_cls _BOM114_BH_BLPost_Obj;
        private ResultSec_cls _BOM115_BL_Info_Obj;
        private ResultSec_cls _BOM116_BL_SqNr_Obj;
        private ResultSec_cls _BOM117_BL_OcNPuid_Obj;
        private ResultSec_cls _BOM118_BL_OcNs_Obj;
        private ResultSec_cls _BOM118UGN_BL_OcNs_Obj;
        private ResultSec_cls _BOM119_BL_ItemName;
        private ResultSec_cls _BOM120_BL_ItemPUID;
        private ResultSec_cls _BOM121_BL_Rev;
        private ResultSec_cls _BOM125_qty_val;
        private ResultSec_cls _BOM126_trf_rot00;
        private ResultSec_cls _BOM127_trf_rot01;
        private ResultSec_cls _BOM128_trf_rot02;
        private ResultSec_cls _BOM129_trf_rot10;
        private ResultSec_cls _BOM130_trf_rot11;
        private ResultSec_cls _BOM131_trf_rot12;
        private ResultSec_cls _BOM132_trf_rot20;
        private ResultSec_cls _BOM133_trf_rot21;
        private ResultSec_cls _BOM134_trf_rot22;
        private ResultSec_cls _BOM135_trf_per0;
        private ResultSec_cls _BOM136_trf_per1;
        private ResultSec_cls _BOM137_trf_per2;
        private ResultSec_cls _BOM138_trf_tra0;
        private ResultSec_cls _BOM139_trf_tra1;
        private ResultSec_cls _BOM140_trf_tra2;
        private ResultSec_cls _BOM141_trf_invscale;
        private ResultSec_cls _BOM142_ref_designator;
        private ResultSec_cls _BOM143_child_itemu;
        private ResultSec_cls _BOM144_child_itemc;
        private ResultSec_cls _BOM145_occurre_name;
        private ResultSec_cls _BOM146_occurre_type;
        private ResultSec_cls _BOM147_order_no;
        #endregion fields

        #region properties
        /// <summary>
        /// These are plain pass-through properties. A setter replaces only the field and leaves the
        /// collection's contents untouched, so ResultFileGen, which iterates the collection, is not
        /// affected by the assignment. The one exception is BOM115_BL_Info_Obj, whose Key decides
        /// which entry gets the special block in the report.
        /// </summary>
        public ResultSecs_cls BOMResultSecs_All_Obj
        {
            get { return _BOMResultSecs_All_Obj; }
            set { _BOMResultSecs_All_Obj = value; }
        }

        public ResultSecs_cls BOMResultSecs_CMM_Obj
        {
            get { return _BOMResultSecs_CMM_Obj; }
            set { _BOMResultSecs_CMM_Obj = value; }
        }

        public ResultSec_cls BOM101_Xml_1Pre_Obj
        {
            get { return _BOM101_Xml_1Pre_Obj; }
            set { _BOM101_Xml_1Pre_Obj = value; }
        }

        public ResultSec_cls BOM102_Xml_2Post_Obj
        {
            get { return _BOM102_Xml_2Post_Obj; }
            set { _BOM102_Xml_2Post_Obj = value; }
        }

        public ResultSec_cls BOM103_Xml_Files_Obj
        {
            get { return _BOM103_Xml_Files_Obj; }
            set { _BOM103_Xml_Files_Obj = value; }
        }

        public ResultSec_cls BOM109_BH_LastModDate
        {
            get { return _BOM109_BH_LastModDate; }
            set { _BOM109_BH_LastModDate = value; }
        }

        public ResultSec_cls BOM110_BH_IR_Puid
        {
            get { return _BOM110_BH_IR_Puid; }
            set { _BOM110_BH_IR_Puid = value; }
        }

        public ResultSec_cls BOM122_BH_IR_IName
        {
            get { return _BOM122_BH_IR_IName; }
            set { _BOM122_BH_IR_IName = value; }
        }

        public ResultSec_cls BOM123_BH_IR_Rev
        {
            get { return _BOM123_BH_IR_Rev; }
            set { _BOM123_BH_IR_Rev = value; }
        }

        public ResultSec_cls BOM124_BH_IR_FromSiteId
        {
            get { return _BOM124_BH_IR_FromSiteId; }
            set { _BOM124_BH_IR_FromSiteId = value; }
        }


        public ResultSec_cls BOM111_BH_PS_Obj
        {
            get { return _BOM111_BH_PS_Obj; }
            set { _BOM111_BH_PS_Obj = value; }
        }

        public ResultSec_cls BOM112_BH_LC_Obj
        {
            get { return _BOM112_BH_LC_Obj; }
            set { _BOM112_BH_LC_Obj = value; }
        }

        public ResultSec_cls BOM113_BH_BLPre_Obj
        {
            get { return _BOM113_BH_BLPre_Obj; }
            set { _BOM113_BH_BLPre_Obj = value; }
        }

        public ResultSec_cls BOM114_BH_BLPost_Obj
        {
            get { return _BOM114_BH_BLPost_Obj; }
            set { _BOM114_BH_BLPost_Obj = value; }
        }

        public ResultSec_cls BOM115_BL_Info_Obj
        {
            get { return _BOM115_BL_Info_Obj; }
            set { _BOM115_BL_Info_Obj = value; }
        }
        public ResultSec_cls BOM116_BL_SqNr_Obj
        {
            get { return _BOM116_BL_SqNr_Obj; }
            set { _BOM116_BL_SqNr_Obj = value; }
        }

        public ResultSec_cls BOM117_BL_OcNPuid_Obj
        {
            get { return _BOM117_BL_OcNPuid_Obj; }
            set { _BOM117_BL_OcNPuid_Obj = value; }
        }

        public ResultSec_cls BOM118_BL_OcNs_Obj
        {
            get { return _BOM118_BL_OcNs_Obj; }
            set { _BOM118_BL_OcNs_Obj = value; }
        }

        public ResultSec_cls BOM118UGN_BL_OcNs_Obj
        {
            get { return _BOM118UGN_BL_OcNs_Obj; }
            set { _BOM118UGN_BL_OcNs_Obj = value; }
        }

        public ResultSec_cls BOM119_BL_ItemName
        {
            get { return _BOM119_BL_ItemName; }
            set { _BOM119_BL_ItemName = value; }
        }

        public ResultSec_cls BOM120_BL_ItemPUID
        {
            get { return _BOM120_BL_ItemPUID; }
            set { _BOM120_BL_ItemPUID = value; }
        }

        public ResultSec_cls BOM121_BL_Rev
        {
            get { return _BOM121_BL_Rev; }
            set { _BOM121_BL_Rev = value; }
        }

        public ResultSec_cls BOM125_qty_val
        {
            get { return _BOM125_qty_val; }
            set { _BOM125_qty_val = value; }
        }


        public ResultSec_cls BOM126_trf_rot00
        {
            get { return _BOM126_trf_rot00; }
            set { _BOM126_trf_rot00 = value; }
        }

        public ResultSec_cls BOM127_trf_rot01
        {
            get { return _BOM127_trf_rot01; }
            set { _BOM127_trf_rot01 = value; }
        }

        public ResultSec_cls BOM128_trf_rot02
        {
            get { return _BOM128_trf_rot02; }
            set { _BOM128_trf_rot02 = value; }
        }

        public ResultSec_cls BOM129_trf_rot10
        {
            get { return _BOM129_trf_rot10; }
            set { _BOM129_trf_rot10 = value; }
        }

        public ResultSec_cls BOM130_trf_rot11
        {
            get { return _BOM130_trf_rot11; }
            set { _BOM130_trf_rot11 = value; }
        }

        public ResultSec_cls BOM131_trf_rot12
        {
            get { return _BOM131_trf_rot12; }
            set { _BOM131_trf_rot12 = value; }
        }

        public ResultSec_cls BOM132_trf_rot20
        {
            get { return _BOM132_trf_rot20; }
            set { _BOM132_trf_rot20 = value; }
        }

        public ResultSec_cls BOM133_trf_rot21
        {
            get { return _BOM133_trf_rot21; }
            set { _BOM133_trf_rot21 = value; }
        }

        public ResultSec_cls BOM134_trf_rot22
        {
            get { return _BOM134_trf_rot22; }
            set { _BOM134_trf_rot22 = value; }
        }

        public ResultSec_cls BOM135_trf_per0
        {
            get { return _BOM135_trf_per0; }
            set { _BOM135_trf_per0 = value; }
        }

        public ResultSec_cls BOM136_trf_per1
        {
            get { return _BOM136_trf_per1; }
            set { _BOM136_trf_per1 = value; }
        }

        public ResultSec_cls BOM137_trf_per2
        {
            get { return _BOM137_trf_per2; }
            set { _BOM137_trf_per2 = value; }
        }

        public ResultSec_cls BOM138_trf_tra0
        {
            get { return _BOM138_trf_tra0; }
            set { _BOM138_trf_tra0 = value; }
        }

        public ResultSec_cls BOM139_trf_tra1
        {
            get { return _BOM139_trf_tra1; }
            set { _BOM139_trf_tra1 = value; }
        }

        public ResultSec_cls BOM140_trf_tra2
        {
            get { return _BOM140_trf_tra2; }
            set { _BOM140_trf_tra2 = value; }
        }

        public ResultSec_cls BOM141_trf_invscale
        {
            get { return _BOM141_trf_invscale; }
            set { _BOM141_trf_invscale = value; }
        }

        public ResultSec_cls BOM142_ref_designator
        {
            get { return _BOM142_ref_designator; }
            set { _BOM142_ref_designator = value; }
        }

        public ResultSec_cls BOM143_child_itemu
        {
            get { return _BOM143_child_itemu; }
            set { _BOM143_child_itemu = value; }
        }

        public ResultSec_cls BOM144_child_itemc
        {
            get { return _BOM144_child_itemc; }
            set { _BOM144_child_itemc = value; }
        }

        public ResultSec_cls BOM145_occurre_name
        {
            get { return _BOM145_occurre_name; }
            set { _BOM145_occurre_name = value; }
        }

        public ResultSec_cls BOM146_occurre_type
        {
            get { return _BOM146_occurre_type; }
            set { _BOM146_occurre_type = value; }
        }

        public ResultSec_cls BOM147_order_no
        {
            get { return _BOM147_order_no; }
            set { _BOM147_order_no = value; }
        }

        #endregion
        #region Init

        /// <summary>
        /// Until the constructor has run, every section field is null. The collections are built
        /// first because every AddNewResultSection call below runs on the All collection.
        /// </summary>
        public BOMCompairResults_cls()
        {
            this.BOMResultSecs_All_Obj = new ResultSecs_cls("BOM-CHK-ALL", "BOM-0001");
            this.BOMResultSecs_CMM_Obj = new ResultSecs_cls("BOMCheck", "BOM-0002");

            // Most calls pass four strings, the third being "0", and the returned section is
            // stored in the matching field.
            this.BOM101_Xml_1Pre_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BOM-FI-XmlPre", "BOM-1pre.xml exists", "0", "BOM-101");
            this.BOM102_Xml_2Post_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BOM-FI-XmlPost", "BOM-2post.xml exists", "0", "BOM-102");
            // This call passes five strings, with an extra text before "0", so it binds to a
            // different AddNewResultSection parameter list than its neighbours.
            this.BOM103_Xml_Files_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BOM-FI", "BOM files", "BOM-1pre.xml BOM-2post.xml exists", "0", "BOM-103");
            this.BOM109_BH_LastModDate = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-LMDate", "Info last mod date of BOM", "0", "BOM-109");
            this.BOM110_BH_IR_Puid = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-IRPuid", "BOM IR puid is consistend", "0", "BOM-110");
            this.BOM122_BH_IR_IName = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-IName", "BOM IR Item name is consistend", "0", "BOM-122");
            this.BOM123_BH_IR_Rev = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-Rev", "BOM IR Rev is consistend", "0", "BOM-123");
            this.BOM124_BH_IR_FromSiteId = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-FSiteId", "BOM IR FromSiteId is consistend", "0", "BOM-124");
            this.BOM111_BH_PS_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-PS", "BOM precise/imprecise is consistend", "0", "BOM-111");
            this.BOM112_BH_LC_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-LC", "BOM-Lines count", "0", "BOM-112");
            this.BOM113_BH_BLPre_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-BLPre", "BOM-Lines pre ref content", "0", "BOM-113");
            this.BOM114_BH_BLPost_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BH-BLPost", "BOM-Lines post ref content", "0", "BOM-114");
            // ResultFileGen finds this section by comparing Key values against this field. It
            // writes the section's extended message verbatim as its own block instead of passing
            // it through StringForFileGet line formatting.
            this.BOM115_BL_Info_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("Bl-INF", "BOM-Lines Info about compair", "0", "BOM-115");
            this.BOM116_BL_SqNr_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-SqNr", "BOM-Lines Sequence Number compair", "0", "BOM-116");
            this.BOM117_BL_OcNPuid_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-OcN_ptt_puid", "BOM-Lines BOML_OcN_ptt_puid compair", "0", "BOM-117");
            this.BOM118_BL_OcNs_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-OcNs", "BOM-Line occurrence notes report", "0", "BOM-118");
            this.BOM118UGN_BL_OcNs_Obj = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-OcNs-UGN", "BOM-Line occurrence notes UG Name report", "0", "BOM-118-UGN");
            this.BOM119_BL_ItemName = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-IName", "BOM-Line ItemName report", "0", "BOM-119");
            this.BOM120_BL_ItemPUID = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-IPuid", "BOM-Line ItemPuid report", "0", "BOM-120");
            this.BOM121_BL_Rev = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-Rev", "BOM-Line rev report", "0", "BOM-121");
            this.BOM125_qty_val = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-qty_val", "BOM-Line qty_val compair", "0", "BOM-125");
            this.BOM126_trf_rot00 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot00", "BOM-Line trf_rot00 compair", "0", "BOM-126");
            this.BOM127_trf_rot01 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot01", "BOM-Line trf_rot01 compair", "0", "BOM-127");
            this.BOM128_trf_rot02 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot02", "BOM-Line trf_rot02 compair", "0", "BOM-128");
            this.BOM129_trf_rot10 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot10", "BOM-Line trf_rot10 compair", "0", "BOM-129");
            this.BOM130_trf_rot11 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot11", "BOM-Line trf_rot11 compair", "0", "BOM-130");
            this.BOM131_trf_rot12 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot12", "BOM-Line trf_rot12 compair", "0", "BOM-131");
            this.BOM132_trf_rot20 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot20", "BOM-Line trf_rot20 compair", "0", "BOM-132");
            this.BOM133_trf_rot21 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot21", "BOM-Line trf_rot21 compair", "0", "BOM-133");
            this.BOM134_trf_rot22 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_rot22", "BOM-Line trf_rot22 compair", "0", "BOM-134");
            this.BOM135_trf_per0 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_per0", "BOM-Line trf_per0 compair", "0", "BOM-135");
            this.BOM136_trf_per1 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_per1", "BOM-Line trf_per1 compair", "0", "BOM-136");
            this.BOM137_trf_per2 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_per2", "BOM-Line trf_per2 compair", "0", "BOM-137");
            this.BOM138_trf_tra0 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_tra0", "BOM-Line trf_tra0 compair", "0", "BOM-138");
            this.BOM139_trf_tra1 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_tra1", "BOM-Line trf_tra1 compair", "0", "BOM-139");
            this.BOM140_trf_tra2 = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_tra2", "BOM-Line trf_tra2 compair", "0", "BOM-140");
            this.BOM141_trf_invscale = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-trf_invscale", "BOM-Line trf_invscale compair", "0", "BOM-141");
            this.BOM142_ref_designator = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-ref_designator", "BOM-Line ref_designator compair", "0", "BOM-142");
            this.BOM143_child_itemu = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-child_itemu", "BOM-Line child_itemu compair", "0", "BOM-143");
            this.BOM144_child_itemc = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-child_itemc", "BOM-Line child_itemc compair", "0", "BOM-144");
            this.BOM145_occurre_name = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-occurre_name", "BOM-Line occurre_name compair", "0", "BOM-145");
            this.BOM146_occurre_type = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-occurre_type", "BOM-Line occurre_type compair", "0", "BOM-146");
            this.BOM147_order_no = this.BOMResultSecs_All_Obj.AddNewResultSection("BL-order_no", "BOM-Line order_no compair", "0", "BOM-147");

            // Only the BOM112 section is handed to the CMM collection. It is the object already
            // created in the All collection and stored in BOM112_BH_LC_Obj.
            this.BOMResultSecs_CMM_Obj.AddResultSection(this.BOM112_BH_LC_Obj);
        }

        #endregion Init

        /// <summary>
        /// Builds the report for FileName_DPNE_p in a fixed sequence: header lines, a blank line,
        /// the overall message, the failed result codes, then per-section detail. Lines are added
        /// to result_JFF_o in that order, and FileWriteAllText is called once at the end.
        /// ObjectData_obj_p is only read here, for the name printed in the first header line.
        /// </summary>
        public void ResultFileGen(string FileName_DPNE_p, ref ObjectData_cls ObjectData_obj_p, string version_p)
        {
            // Any existing file at the path is deleted before the new report is assembled.
            if (System.IO.File.Exists(FileName_DPNE_p))
            {
                VALSALOR.Tools.JF_ToolsFile.FileDelete(FileName_DPNE_p);
            }

             VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls result_JFF_o = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(FileName_DPNE_p);
             result_JFF_o.ListOfString_AddString(this.StringForFileGet("BOM Compair for", ObjectData_obj_p.ObjectCliNameForOutput));
             // Local time is written with two-digit day and month, a four-digit year and a 24-hour
             // clock, separated by dots and colons.
             result_JFF_o.ListOfString_AddString(this.StringForFileGet("BOM Compair Date", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")));
             // Puts the caller's version_p next to the static version stamp of BOMCompair_cls, so
             // the report names both.
             result_JFF_o.ListOfString_AddString(this.StringForFileGet("BOM Compair Version", string.Format("{0}, BOMComp-Ver: {1}", version_p, BOMCompair_cls.VersionStampStatic)));
             // If the global setting is null or empty, the report shows the name of the enum
             // member M1_byBOMPuid (via ToString). Otherwise the setting's text is written as it
             // stands, without being checked against the enum. The "{0}" format only passes the
             // chosen text through.
             result_JFF_o.ListOfString_AddString(this.StringForFileGet("BOM Compair Ref find method", string.Format("{0}",string.IsNullOrEmpty(CLAGlobal.Instance.BOMCompairBOMRefFindMethode) ? VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M1_byBOMPuid.ToString() : CLAGlobal.Instance.BOMCompairBOMRefFindMethode)));
             
             result_JFF_o.ListOfString_AddString(string.Empty);
             // EntireResMsg(false) supplies the overall message. If that message contains CRLF
             // breaks, StringForFileGet spreads it over several lines with the label on the first.
             result_JFF_o.ListOfString_AddString(this.StringForFileGet("Result Message", this.BOMResultSecs_All_Obj.EntireResMsg(false)));

             // Gathers one entry per section whose ResOk is false, as "ResCode SecDescrFull".
             // AppendLine ends each entry with a line break.
             StringBuilder FalseResutlStrB_l = new StringBuilder();
             foreach (var item in this.BOMResultSecs_All_Obj.ResultSec_Objs.Where(item => item.ResOk.Equals(false)))
             {
                 FalseResutlStrB_l.AppendLine(string.Format("{0} {1}", item.ResCode, item.SecDescrFull));
             }

             // AppendLine uses Environment.NewLine. StringForFileGet splits the entries onto
             // separate lines only when that newline is "\r\n". With no failed sections the value
             // is empty, and the "Result Codes" label is still written with nothing after it.
             result_JFF_o.ListOfString_AddString(this.StringForFileGet("Result Codes", FalseResutlStrB_l.ToString()));

             // Detail pass over the same collection. The BOM115 section is always written in full.
             // Sections whose Key starts with "BL-" are passed over. Every other section is
             // written only when its extended message is non-empty.
             foreach (ResultSec_cls ResSecItem_Loop in this.BOMResultSecs_All_Obj.ResultSec_Objs)
             {
                 // The match uses the Key of whatever section the BOM115_BL_Info_Obj property
                 // currently holds, so replacing that field changes which entry gets this block.
                 // If the field is null, this comparison throws.
                 if (ResSecItem_Loop.Key == BOM115_BL_Info_Obj.Key)
                 {
                     #region BOM115_BL_Info_Obj
                     // A blank line and a heading carrying only SecDescrFull come before the
                     // block.
                     result_JFF_o.ListOfString_AddString(string.Empty);
                     result_JFF_o.ListOfString_AddString(this.StringForFileGet(ResSecItem_Loop.SecDescrFull, string.Empty));
                     // The extended message is added unformatted, so its own line breaks and blank
                     // lines stay as they are, unlike values passed through StringForFileGet.
                     result_JFF_o.ListOfString_AddString(ResSecItem_Loop.ResMsgExtendet.ToString());
                     #endregion BOM115_BL_Info_Obj
                 }
                 else
                 {
                     // This branch writes nothing, so sections whose Key starts with "BL-" get no
                     // individual detail line. The StartsWith test is case-sensitive and
                     // ordinal-free, so a key that starts with "Bl-" does not match.
                     if (ResSecItem_Loop.Key.StartsWith("BL-") == true &&
                        ResSecItem_Loop.Key != BOM115_BL_Info_Obj.Key)
                     {

                     }
                     else
                     {
                         // This branch is also empty: a section whose ResMsg is "np" and whose
                         // extended message is empty is left out of the report.
                         if ((ResSecItem_Loop.ResMsg.Equals("np") && string.IsNullOrEmpty(ResSecItem_Loop.ResMsgExtendet.ToString())))
                         {
                         }
                         else
                         {
                             // Together with the test above, a remaining section is written only
                             // when its extended text is non-empty. It is labelled with
                             // SecDescrFull, and multi-line text is split by StringForFileGet.
                             if (!string.IsNullOrEmpty(ResSecItem_Loop.ResMsgExtendet.ToString()))
                             {
                                 result_JFF_o.ListOfString_AddString(this.StringForFileGet(ResSecItem_Loop.SecDescrFull, ResSecItem_Loop.ResMsgExtendet.ToString()));
                             }
                         }
                     }
                 }
             }
             // All lines gathered above reach the file here in a single call.
             result_JFF_o.FileWriteAllText(false);
        }

         /// <summary>
         /// Formats one labelled value for the report by passing the description, a value line and
         /// 34 to ObjectText. A value containing CRLF is spread over several lines, with the label
         /// only on the first; that result ends with a line break, whereas a single-line result has
         /// none. A null value_p throws at the Trim call.
         /// </summary>
         private string StringForFileGet(string description_p, string value_p)
        {
            // Strips any mix of leading and trailing CR and LF characters. This keeps a trailing
            // AppendLine break from producing an empty final line, and a value made only of line
            // breaks becomes empty.
            value_p = value_p.Trim("\r\n".ToCharArray());
            // Only the CRLF pair triggers splitting. A value broken only by lone "\n" characters
            // goes whole to the single-line branch below.
            if (value_p.Contains("\r\n") == true)
            {
                var strB_l = new StringBuilder();
                Boolean firstLineW_l = true;
                // The split is on the two characters separately, so each CRLF yields an empty
                // piece between its neighbours. For example, "A\r\nB" splits into "A", "" and "B";
                // the empty piece is skipped, leaving two output lines. Blank lines inside the
                // value are dropped the same way.
                foreach (string value_loop in value_p.Split("\r\n".ToCharArray()))
                {
                    // Skipping empty pieces also means a value such as "A\r\n\r\nB" gives only two
                    // lines, not three.
                    if (!string.IsNullOrEmpty(value_loop))
                    {
                        // The first non-empty piece carries description_p. The flag is cleared
                        // afterwards so the label never repeats.
                        if (firstLineW_l)
                        {
                            strB_l.AppendLine(string.Format("{0}", VALSALOR.Tools.StringFormatForOutput.ObjectText(description_p, value_loop, 34)));
                            firstLineW_l = false;
                        }
                        else
                        {
                            // Continuation lines pass an empty description, so only their value
                            // text appears in the output.
                            strB_l.AppendLine(string.Format("{0}", VALSALOR.Tools.StringFormatForOutput.ObjectText(string.Empty, value_loop, 34)));
                        }
                    }
                }
                // Every appended line, including the last, ends with the line break that
                // AppendLine adds.
                return strB_l.ToString();
            }
            else
            {
                // A value with no CRLF, including an empty one, is formatted as a single labelled
                // line with no trailing break.
                return string.Format("{0}", VALSALOR.Tools.StringFormatForOutput.ObjectText(description_p, value_p, 34));
            }
        }
    }
}
