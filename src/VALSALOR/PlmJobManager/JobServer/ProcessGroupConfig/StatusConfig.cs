/*
 * Holds the status settings for a process group: which status the job planner assigns, which
 * current statuses allow that change, and which status imported objects get when new or updated.
 * Each string getter passes IIfG whether its backing field is null or empty, together with a
 * fallback literal. ResetToDefaultValues stores empty strings so those fallbacks are used again.
 * CheckIfStatusIsAllowed reads the two planner filters to decide whether an object's current
 * status may be changed, and it applies the exclude list before the include list.
 */
using VALSALOR.Tools;
using VALSALOR.Tools.OrderedPropertyGrid;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig
{
    public class StatusConfig
    {

        //#### Props ########
        string JobPlanerObjectStatusSetTo_lp;
        /// <summary>
        /// Each of these two fields holds Like patterns separated by ';' or ','.
        /// CheckIfStatusIsAllowed reads them through their properties.
        /// </summary>
        string JobPlanerObjectStateChangeAllowIfStatusIsLike_lp;
        string JobPlanerObjectStateChangeAllowIfStatusIsNOTLike_lp;

        string JobServerObjectImportNewStatusSetTo_lp;
        string JobServerObjectImportUpdateStatusSetTo_lp;
        /// <summary>
        /// UseDefault is the starting value, and the first read of the property replaces it with
        /// True.
        /// </summary>
        TriState JobServerObject_UGMaster_Befor_UGNonMaster_lp = TriState.UseDefault;


        //#### Constr ########
        public StatusConfig()
        {
        }

        //#### Methods ########
        public void ResetToDefaultValues()
        {
            JobPlanerObjectStateChangeAllowIfStatusIsLike = "";
            JobPlanerObjectStateChangeAllowIfStatusIsNOTLike = "";
            JobPlanerObjectStatusSetTo = "";
            // Unlike the strings, the TriState is set to True directly instead of being left for
            // the getter to resolve.
            JobServerObject_UGMaster_Befor_UGNonMaster = TriState.True;

            JobServerObjectImportUpdateStatusSetTo = "";
            JobServerObjectImportNewStatusSetTo = "";
        }

        //#### Props ########
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(11)]
        [Description(
            "Defines to which status the objects ProcessGroupCol is set to, when the JobServer runs the JobPlaner-Task" + "\r\n" + "Example: A [Default=A]")]
        public string JobPlanerObjectStatusSetTo { get => JF_Tools.IIfG(string.IsNullOrEmpty(JobPlanerObjectStatusSetTo_lp), "A", JobPlanerObjectStatusSetTo_lp); set => JobPlanerObjectStatusSetTo_lp = value; }

        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(12)]
        [Description(
            "Defines which ProcessGroupStatus value the objekt may have that the new ProcesStatus of the object will be set" + "\r\n" + "Example: D;N;W [Default=D;N;W]")]
        public string JobPlanerObjectStateChangeAllowIfStatusIsLike { get => JF_Tools.IIfG(string.IsNullOrEmpty(JobPlanerObjectStateChangeAllowIfStatusIsLike_lp), "D;N;W", JobPlanerObjectStateChangeAllowIfStatusIsLike_lp); set => JobPlanerObjectStateChangeAllowIfStatusIsLike_lp = value; }

        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(13)]
        [Description(
            "Defines which ProcessGroupStatus value the objekt may NOT have that the new ProcesStatus of the object will be set" + "\r\n" + "Example: A [Default=A]")]
        public string JobPlanerObjectStateChangeAllowIfStatusIsNOTLike { get => JF_Tools.IIfG(string.IsNullOrEmpty(JobPlanerObjectStateChangeAllowIfStatusIsNOTLike_lp), "A", JobPlanerObjectStateChangeAllowIfStatusIsNOTLike_lp); set => JobPlanerObjectStateChangeAllowIfStatusIsNOTLike_lp = value; }

        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(21)]
        [Description(
            "Defines to which ProcessGroupStatus a new imported Object will be set to." +
            " #Doc: !!Max Length = 10!! Chars" + "\r\n#Example: 'N' [Default=N]")]
        public string JobServerObjectImportNewStatusSetTo { get => JF_Tools.IIfG(string.IsNullOrEmpty(JobServerObjectImportNewStatusSetTo_lp), "N", JobServerObjectImportNewStatusSetTo_lp); set => JobServerObjectImportNewStatusSetTo_lp = value; }

        /// <summary>
        /// The value is forced to exactly 10 characters: 'N' becomes 'N' followed by nine spaces,
        /// and a 12-character status keeps only its first 10 characters.
        /// </summary>
        [Browsable(false)]
        public string JobServerObjectImportNewStatusSetToMask { get => JobServerObjectImportNewStatusSetTo.Trim().PadRight(10).Substring(0, 10); }

        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(22)]
        [Description(
            "Defines to which ProcessGroupStatus a updatet Object will be set to." +
            " #Doc: !!Max Length = 10!! Chars" +
            "\r\n#Doc: Status '-' means do not change status while object is updating during import process" +
            "\r\n#Example: - [Default=-]")]
        public string JobServerObjectImportUpdateStatusSetTo { get => JF_Tools.IIfG(string.IsNullOrEmpty(JobServerObjectImportUpdateStatusSetTo_lp), "-", JobServerObjectImportUpdateStatusSetTo_lp); set => JobServerObjectImportUpdateStatusSetTo_lp = value; }

        /// <summary>
        /// This uses the same 10-character fixed width as the new-status mask, so the fallback '-'
        /// becomes '-' followed by nine spaces.
        /// </summary>
        [Browsable(false)]
        public string JobServerObjectImportUpdStatusSetToMask { get => JobServerObjectImportUpdateStatusSetTo.Trim().PadRight(10).Substring(0, 10); }

        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(23)]
        [Description(
            "Defines  if 'UGMaster' Objects will be processed before 'UGNonMaster' Objects" +
            "\r\n[Default=True]")]
        public TriState JobServerObject_UGMaster_Befor_UGNonMaster {
            get
            {
                // Writing True back into the field means later reads never see UseDefault, even
                // when a caller assigned it.
                if ( JobServerObject_UGMaster_Befor_UGNonMaster_lp == TriState.UseDefault )
                  { JobServerObject_UGMaster_Befor_UGNonMaster_lp = TriState.True; }
                return JobServerObject_UGMaster_Befor_UGNonMaster_lp; }
            set => JobServerObject_UGMaster_Befor_UGNonMaster_lp = value; }


        //#### Methods ########
        public bool CheckIfStatusIsAllowed(string ProcessStatusCheck)
        {
            //--- Exclude Status ---
            string[] s2 = JobPlanerObjectStateChangeAllowIfStatusIsNOTLike.Trim().Split(new char[2] { ';', ',' });

            // The exclusion pass runs first, so a status that matches an exclude pattern is
            // rejected even if it also matches an include pattern.
            foreach ( var item in s2 )
            {
                // Each single & evaluates all three operands. An empty pattern item, such as one
                // left by a trailing ';', and an empty status never cause exclusion.
                // CompareMethod.Text makes the match case-insensitive.
                if ( LikeOperator.LikeString(ProcessStatusCheck, item, CompareMethod.Text) & "" != item & !string.IsNullOrEmpty(ProcessStatusCheck) )
                { return false; }
            }
            //--- Include Status --
            string[] s1 = JobPlanerObjectStateChangeAllowIfStatusIsLike.Trim().Split(new char[2] { ';', ',' });

            // The first include pattern that matches returns true. With exclude 'A' and include
            // 'D;N;W': 'N' passes exclusion and matches 'N', so it returns true; 'A' was already
            // rejected above; 'X' matches nothing and falls through.
            foreach ( var item in s1 )
            {
                if ( LikeOperator.LikeString(ProcessStatusCheck, item, CompareMethod.Text) )
                { return true; }
            }

            //--- Kein Filter gesetzt ? ---
            if ( "" == (JobPlanerObjectStateChangeAllowIfStatusIsLike.Trim() + JobPlanerObjectStateChangeAllowIfStatusIsNOTLike.Trim()) && !(ProcessStatusCheck.ToUpper() == "P"))
            { return true; }

            // This is reached when filters exist but no include pattern matched, or when both
            // filters trim to blank and the status, uppercased, is 'P'.
            return false;
        }



    }
}
