/*
 * Writes one row of checker results into the SQL Server table Custom_LT_IQ_Verification_NX, with
 * one SqlParameter per column held in a public property. The constructor creates every parameter
 * as an input holding DBNull. The caller may then set PUID and calls InsertDataIntoTable once.
 * That method fills the five fixed columns, walks the checkers of levels "4" and "2" in the
 * capture file, and matches each checker's column names against the properties by reflection. It
 * then builds an INSERT that lists only the matched columns and runs it with all parameters
 * attached. The same parameter objects are shared between the matching loop and the command, and
 * MaskConnectionString keeps passwords out of the log.
 */
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds one SqlParameter per column of the result table: five fixed columns, then a Status
    /// (NVarChar), Count (Int) and Max (Float) parameter for each checker. The public property
    /// names double as the lookup keys for the reflection scan in InsertDataIntoTable.
    /// </summary>
    public class CadiqVerNxResultsToTable_cls
    {
        /// <summary>
        /// Backing fields for the public properties of the same name. The reflection scans read the
        /// properties, not these fields, so a field without a property is never matched or sent.
        /// </summary>
        SqlParameter _Id;
        SqlParameter _PUID;
        SqlParameter _LT_Settings_Version;
        SqlParameter _PacketName;
        SqlParameter _RT;
        /// <summary>
        /// From here on the fields come in groups of three per checker: Status, Count and Max. Each
        /// group maps to three table columns whose names use '-' where these names use '_'.
        /// </summary>
        SqlParameter _G_FA_EM_Status;
        SqlParameter _G_FA_EM_Count;
        SqlParameter _G_FA_EM_Max;
        /// <summary>
        /// Same triple layout as the group above. The blank-line grouping below has no effect on
        /// matching, which goes only by the parameter names set in the constructor.
        /// </summary>
        SqlParameter _EmbedShs_Status;
        SqlParameter _EmbedShs_Count;
        SqlParameter _EmbedShs_Max;

        SqlParameter _G_SO_EM_Status;
        SqlParameter _G_SO_EM_Count;
        SqlParameter _G_SO_EM_Max;

        SqlParameter _G_CU_CR_Status;
        SqlParameter _G_CU_CR_Count;
        SqlParameter _G_CU_CR_Max;

        SqlParameter _G_CU_HD_Status;
        SqlParameter _G_CU_HD_Count;
        SqlParameter _G_CU_HD_Max;

        SqlParameter _G_SU_HD_Status;
        SqlParameter _G_SU_HD_Count;
        SqlParameter _G_SU_HD_Max;

        SqlParameter _G_FA_IS_Status;
        SqlParameter _G_FA_IS_Count;
        SqlParameter _G_FA_IS_Max;

        SqlParameter _G_FA_EG_Status;
        SqlParameter _G_FA_EG_Count;
        SqlParameter _G_FA_EG_Max;

        SqlParameter _G_LO_LG_Status;
        SqlParameter _G_LO_LG_Count;
        SqlParameter _G_LO_LG_Max;

        SqlParameter _G_SH_LG_Status;
        SqlParameter _G_SH_LG_Count;
        SqlParameter _G_SH_LG_Max;

        SqlParameter _G_SU_LG_Status;
        SqlParameter _G_SU_LG_Count;
        SqlParameter _G_SU_LG_Max;

        SqlParameter _G_CU_LG_Status;
        SqlParameter _G_CU_LG_Count;
        SqlParameter _G_CU_LG_Max;

        SqlParameter _G_FA_VG_Status;
        SqlParameter _G_FA_VG_Count;
        SqlParameter _G_FA_VG_Max;

        SqlParameter _G_CU_NT_Status;
        SqlParameter _G_CU_NT_Count;
        SqlParameter _G_CU_NT_Max;

        SqlParameter _G_SH_NM_Status;
        SqlParameter _G_SH_NM_Count;
        SqlParameter _G_SH_NM_Max;

        SqlParameter _G_LO_IS_Status;
        SqlParameter _G_LO_IS_Count;
        SqlParameter _G_LO_IS_Max;

        SqlParameter _G_SO_VO_Status;
        SqlParameter _G_SO_VO_Count;
        SqlParameter _G_SO_VO_Max;

        SqlParameter _G_CU_TI_Status;
        SqlParameter _G_CU_TI_Count;
        SqlParameter _G_CU_TI_Max;

        SqlParameter _G_ED_TI_Status;
        SqlParameter _G_ED_TI_Count;
        SqlParameter _G_ED_TI_Max;

        SqlParameter _G_FA_TI_Status;
        SqlParameter _G_FA_TI_Count;
        SqlParameter _G_FA_TI_Max;

        SqlParameter _G_SU_TI_Status;
        SqlParameter _G_SU_TI_Count;
        SqlParameter _G_SU_TI_Max;

        SqlParameter _G_SO_TI_Status;
        SqlParameter _G_SO_TI_Count;
        SqlParameter _G_SO_TI_Max;

        /// <summary>
        /// The checkers from here on do not carry the G_ prefix. Matching still works the same way,
        /// because it compares the full parameter name and not any prefix.
        /// </summary>
        SqlParameter _UnTessFc_Status;
        SqlParameter _UnTessFc_Count;
        SqlParameter _UnTessFc_Max;

        SqlParameter _DegenEd_Status;
        SqlParameter _DegenEd_Count;
        SqlParameter _DegenEd_Max;

        SqlParameter _DegenFc_Status;
        SqlParameter _DegenFc_Count;
        SqlParameter _DegenFc_Max;

        SqlParameter _DegenSol_Status;
        SqlParameter _DegenSol_Count;
        SqlParameter _DegenSol_Max;

        SqlParameter _EmptyMdl_Status;
        SqlParameter _EmptyMdl_Count;
        SqlParameter _EmptyMdl_Max;

        SqlParameter _G_SH_FR_Status;
        SqlParameter _G_SH_FR_Count;
        SqlParameter _G_SH_FR_Max;

        SqlParameter _OvrUsdFc_Status;
        SqlParameter _OvrUsdFc_Count;
        SqlParameter _OvrUsdFc_Max;

        /// <summary>
        /// Sets up every parameter once per instance. The parameter name given here, not the
        /// property name, is what InsertDataIntoTable compares against a checker's column name, so
        /// the two must agree with '-' written as '_'.
        /// </summary>
        public CadiqVerNxResultsToTable_cls()
        {
            // Every parameter starts as an input holding DBNull. A column that is never matched
            // therefore carries NULL if its parameter is sent.
            Id = new SqlParameter("@Id", System.Data.SqlDbType.UniqueIdentifier);
            // Input is the only direction used in this class. No value is read back from the
            // database after the insert.
            Id.Direction = System.Data.ParameterDirection.Input;
            // Id and PUID are the only two parameters created with IsNullable false. Every other
            // parameter in this constructor is created nullable.
            Id.IsNullable = false;
            // This DBNull is replaced by a fresh Guid at the start of every InsertDataIntoTable
            // call, so it is never sent as is.
            Id.Value = DBNull.Value;

            // NVarChar parameters are created without a size, so SqlClient takes the size from the
            // assigned value.
            PUID = new SqlParameter("@PUID", System.Data.SqlDbType.NVarChar);
            PUID.Direction = System.Data.ParameterDirection.Input;
            PUID.IsNullable = false;
            // PUID keeps this DBNull unless the caller sets a value before calling
            // InsertDataIntoTable. If it is still DBNull at that point, a fixed placeholder text
            // is written instead.
            PUID.Value = DBNull.Value;

            // The column for this parameter is written as [LT-Settings-Version], with hyphens,
            // while the parameter name uses underscores. The fixed column and value lists in
            // InsertDataIntoTable pair the two by hand.
            LT_Settings_Version = new SqlParameter("@LT_Settings_Version", System.Data.SqlDbType.NVarChar);
            LT_Settings_Version.Direction = System.Data.ParameterDirection.Input;
            LT_Settings_Version.IsNullable = true;
            LT_Settings_Version.Value = DBNull.Value;

            // PacketName is overwritten from the global job data on every insert, so a value set
            // here or by the caller before the call does not survive.
            PacketName = new SqlParameter("@PacketName", System.Data.SqlDbType.NVarChar);
            PacketName.Direction = System.Data.ParameterDirection.Input;
            PacketName.IsNullable = true;
            PacketName.Value = DBNull.Value;

            // SqlDbType.Float corresponds to a .NET double, which matches the nullable double
            // runtime passed in.
            RT = new SqlParameter("@RT", System.Data.SqlDbType.Float);
            RT.Direction = System.Data.ParameterDirection.Input;
            RT.IsNullable = true;
            RT.Value = DBNull.Value;

            // Each Status parameter is NVarChar and receives the text form of the checker's
            // JobMgrStatus during the insert.
            G_FA_EM_Status = new SqlParameter("@G_FA_EM_Status", System.Data.SqlDbType.NVarChar);
            G_FA_EM_Status.Direction = System.Data.ParameterDirection.Input;
            G_FA_EM_Status.IsNullable = true;
            G_FA_EM_Status.Value = DBNull.Value;

            // Each Count parameter is SqlDbType.Int and receives the checker's Hot value as it is.
            // The conversion of that value to an int happens when the command runs.
            G_FA_EM_Count = new SqlParameter("@G_FA_EM_Count", System.Data.SqlDbType.Int);
            G_FA_EM_Count.Direction = System.Data.ParameterDirection.Input;
            G_FA_EM_Count.IsNullable = true;
            G_FA_EM_Count.Value = DBNull.Value;

            // Each Max parameter is Float and receives a parsed double, the value int.MinValue for
            // text that fails to parse, or DBNull for "N/A" and "VOID".
            G_FA_EM_Max = new SqlParameter("@G_FA_EM_Max", System.Data.SqlDbType.Float);
            G_FA_EM_Max.Direction = System.Data.ParameterDirection.Input;
            G_FA_EM_Max.IsNullable = true;
            G_FA_EM_Max.Value = DBNull.Value;

            // The same three-parameter pattern repeats for each further checker. Only the name and
            // the SqlDbType differ between the Status, Count and Max members of a group.
            EmbedShs_Status = new SqlParameter("@EmbedShs_Status", System.Data.SqlDbType.NVarChar);
            EmbedShs_Status.Direction = System.Data.ParameterDirection.Input;
            EmbedShs_Status.IsNullable = true;
            EmbedShs_Status.Value = DBNull.Value;

            EmbedShs_Count = new SqlParameter("@EmbedShs_Count", System.Data.SqlDbType.Int);
            EmbedShs_Count.Direction = System.Data.ParameterDirection.Input;
            EmbedShs_Count.IsNullable = true;
            EmbedShs_Count.Value = DBNull.Value;

            EmbedShs_Max = new SqlParameter("@EmbedShs_Max", System.Data.SqlDbType.Float);
            EmbedShs_Max.Direction = System.Data.ParameterDirection.Input;
            EmbedShs_Max.IsNullable = true;
            EmbedShs_Max.Value = DBNull.Value;

            G_SO_EM_Status = new SqlParameter("@G_SO_EM_Status", System.Data.SqlDbType.NVarChar);
            G_SO_EM_Status.Direction = System.Data.ParameterDirection.Input;
            G_SO_EM_Status.IsNullable = true;
            G_SO_EM_Status.Value = DBNull.Value;

            G_SO_EM_Count = new SqlParameter("@G_SO_EM_Count", System.Data.SqlDbType.Int);
            G_SO_EM_Count.Direction = System.Data.ParameterDirection.Input;
            G_SO_EM_Count.IsNullable = true;
            G_SO_EM_Count.Value = DBNull.Value;

            G_SO_EM_Max = new SqlParameter("@G_SO_EM_Max", System.Data.SqlDbType.Float);
            G_SO_EM_Max.Direction = System.Data.ParameterDirection.Input;
            G_SO_EM_Max.IsNullable = true;
            G_SO_EM_Max.Value = DBNull.Value;

            G_CU_CR_Status = new SqlParameter("@G_CU_CR_Status", System.Data.SqlDbType.NVarChar);
            G_CU_CR_Status.Direction = System.Data.ParameterDirection.Input;
            G_CU_CR_Status.IsNullable = true;
            G_CU_CR_Status.Value = DBNull.Value;

            G_CU_CR_Count = new SqlParameter("@G_CU_CR_Count", System.Data.SqlDbType.Int);
            G_CU_CR_Count.Direction = System.Data.ParameterDirection.Input;
            G_CU_CR_Count.IsNullable = true;
            G_CU_CR_Count.Value = DBNull.Value;

            G_CU_CR_Max = new SqlParameter("@G_CU_CR_Max", System.Data.SqlDbType.Float);
            G_CU_CR_Max.Direction = System.Data.ParameterDirection.Input;
            G_CU_CR_Max.IsNullable = true;
            G_CU_CR_Max.Value = DBNull.Value;

            G_CU_HD_Status = new SqlParameter("@G_CU_HD_Status", System.Data.SqlDbType.NVarChar);
            G_CU_HD_Status.Direction = System.Data.ParameterDirection.Input;
            G_CU_HD_Status.IsNullable = true;
            G_CU_HD_Status.Value = DBNull.Value;

            G_CU_HD_Count = new SqlParameter("@G_CU_HD_Count", System.Data.SqlDbType.Int);
            G_CU_HD_Count.Direction = System.Data.ParameterDirection.Input;
            G_CU_HD_Count.IsNullable = true;
            G_CU_HD_Count.Value = DBNull.Value;

            G_CU_HD_Max = new SqlParameter("@G_CU_HD_Max", System.Data.SqlDbType.Float);
            G_CU_HD_Max.Direction = System.Data.ParameterDirection.Input;
            G_CU_HD_Max.IsNullable = true;
            G_CU_HD_Max.Value = DBNull.Value;

            G_SU_HD_Status = new SqlParameter("@G_SU_HD_Status", System.Data.SqlDbType.NVarChar);
            G_SU_HD_Status.Direction = System.Data.ParameterDirection.Input;
            G_SU_HD_Status.IsNullable = true;
            G_SU_HD_Status.Value = DBNull.Value;

            G_SU_HD_Count = new SqlParameter("@G_SU_HD_Count", System.Data.SqlDbType.Int);
            G_SU_HD_Count.Direction = System.Data.ParameterDirection.Input;
            G_SU_HD_Count.IsNullable = true;
            G_SU_HD_Count.Value = DBNull.Value;

            G_SU_HD_Max = new SqlParameter("@G_SU_HD_Max", System.Data.SqlDbType.Float);
            G_SU_HD_Max.Direction = System.Data.ParameterDirection.Input;
            G_SU_HD_Max.IsNullable = true;
            G_SU_HD_Max.Value = DBNull.Value;

            G_FA_IS_Status = new SqlParameter("@G_FA_IS_Status", System.Data.SqlDbType.NVarChar);
            G_FA_IS_Status.Direction = System.Data.ParameterDirection.Input;
            G_FA_IS_Status.IsNullable = true;
            G_FA_IS_Status.Value = DBNull.Value;

            G_FA_IS_Count = new SqlParameter("@G_FA_IS_Count", System.Data.SqlDbType.Int);
            G_FA_IS_Count.Direction = System.Data.ParameterDirection.Input;
            G_FA_IS_Count.IsNullable = true;
            G_FA_IS_Count.Value = DBNull.Value;

            G_FA_IS_Max = new SqlParameter("@G_FA_IS_Max", System.Data.SqlDbType.Float);
            G_FA_IS_Max.Direction = System.Data.ParameterDirection.Input;
            G_FA_IS_Max.IsNullable = true;
            G_FA_IS_Max.Value = DBNull.Value;

            G_FA_EG_Status = new SqlParameter("@G_FA_EG_Status", System.Data.SqlDbType.NVarChar);
            G_FA_EG_Status.Direction = System.Data.ParameterDirection.Input;
            G_FA_EG_Status.IsNullable = true;
            G_FA_EG_Status.Value = DBNull.Value;

            G_FA_EG_Count = new SqlParameter("@G_FA_EG_Count", System.Data.SqlDbType.Int);
            G_FA_EG_Count.Direction = System.Data.ParameterDirection.Input;
            G_FA_EG_Count.IsNullable = true;
            G_FA_EG_Count.Value = DBNull.Value;

            G_FA_EG_Max = new SqlParameter("@G_FA_EG_Max", System.Data.SqlDbType.Float);
            G_FA_EG_Max.Direction = System.Data.ParameterDirection.Input;
            G_FA_EG_Max.IsNullable = true;
            G_FA_EG_Max.Value = DBNull.Value;

            G_LO_LG_Status = new SqlParameter("@G_LO_LG_Status", System.Data.SqlDbType.NVarChar);
            G_LO_LG_Status.Direction = System.Data.ParameterDirection.Input;
            G_LO_LG_Status.IsNullable = true;
            G_LO_LG_Status.Value = DBNull.Value;

            G_LO_LG_Count = new SqlParameter("@G_LO_LG_Count", System.Data.SqlDbType.Int);
            G_LO_LG_Count.Direction = System.Data.ParameterDirection.Input;
            G_LO_LG_Count.IsNullable = true;
            G_LO_LG_Count.Value = DBNull.Value;

            G_LO_LG_Max = new SqlParameter("@G_LO_LG_Max", System.Data.SqlDbType.Float);
            G_LO_LG_Max.Direction = System.Data.ParameterDirection.Input;
            G_LO_LG_Max.IsNullable = true;
            G_LO_LG_Max.Value = DBNull.Value;

            G_SH_LG_Status = new SqlParameter("@G_SH_LG_Status", System.Data.SqlDbType.NVarChar);
            G_SH_LG_Status.Direction = System.Data.ParameterDirection.Input;
            G_SH_LG_Status.IsNullable = true;
            G_SH_LG_Status.Value = DBNull.Value;

            G_SH_LG_Count = new SqlParameter("@G_SH_LG_Count", System.Data.SqlDbType.Int);
            G_SH_LG_Count.Direction = System.Data.ParameterDirection.Input;
            G_SH_LG_Count.IsNullable = true;
            G_SH_LG_Count.Value = DBNull.Value;

            G_SH_LG_Max = new SqlParameter("@G_SH_LG_Max", System.Data.SqlDbType.Float);
            G_SH_LG_Max.Direction = System.Data.ParameterDirection.Input;
            G_SH_LG_Max.IsNullable = true;
            G_SH_LG_Max.Value = DBNull.Value;

            G_SU_LG_Status = new SqlParameter("@G_SU_LG_Status", System.Data.SqlDbType.NVarChar);
            G_SU_LG_Status.Direction = System.Data.ParameterDirection.Input;
            G_SU_LG_Status.IsNullable = true;
            G_SU_LG_Status.Value = DBNull.Value;

            G_SU_LG_Count = new SqlParameter("@G_SU_LG_Count", System.Data.SqlDbType.Int);
            G_SU_LG_Count.Direction = System.Data.ParameterDirection.Input;
            G_SU_LG_Count.IsNullable = true;
            G_SU_LG_Count.Value = DBNull.Value;

            G_SU_LG_Max = new SqlParameter("@G_SU_LG_Max", System.Data.SqlDbType.Float);
            G_SU_LG_Max.Direction = System.Data.ParameterDirection.Input;
            G_SU_LG_Max.IsNullable = true;
            G_SU_LG_Max.Value = DBNull.Value;

            G_CU_LG_Status = new SqlParameter("@G_CU_LG_Status", System.Data.SqlDbType.NVarChar);
            G_CU_LG_Status.Direction = System.Data.ParameterDirection.Input;
            G_CU_LG_Status.IsNullable = true;
            G_CU_LG_Status.Value = DBNull.Value;

            G_CU_LG_Count = new SqlParameter("@G_CU_LG_Count", System.Data.SqlDbType.Int);
            G_CU_LG_Count.Direction = System.Data.ParameterDirection.Input;
            G_CU_LG_Count.IsNullable = true;
            G_CU_LG_Count.Value = DBNull.Value;

            G_CU_LG_Max = new SqlParameter("@G_CU_LG_Max", System.Data.SqlDbType.Float);
            G_CU_LG_Max.Direction = System.Data.ParameterDirection.Input;
            G_CU_LG_Max.IsNullable = true;
            G_CU_LG_Max.Value = DBNull.Value;

            G_FA_VG_Status = new SqlParameter("@G_FA_VG_Status", System.Data.SqlDbType.NVarChar);
            G_FA_VG_Status.Direction = System.Data.ParameterDirection.Input;
            G_FA_VG_Status.IsNullable = true;
            G_FA_VG_Status.Value = DBNull.Value;

            G_FA_VG_Count = new SqlParameter("@G_FA_VG_Count", System.Data.SqlDbType.Int);
            G_FA_VG_Count.Direction = System.Data.ParameterDirection.Input;
            G_FA_VG_Count.IsNullable = true;
            G_FA_VG_Count.Value = DBNull.Value;

            G_FA_VG_Max = new SqlParameter("@G_FA_VG_Max", System.Data.SqlDbType.Float);
            G_FA_VG_Max.Direction = System.Data.ParameterDirection.Input;
            G_FA_VG_Max.IsNullable = true;
            G_FA_VG_Max.Value = DBNull.Value;

            G_CU_NT_Status = new SqlParameter("@G_CU_NT_Status", System.Data.SqlDbType.NVarChar);
            G_CU_NT_Status.Direction = System.Data.ParameterDirection.Input;
            G_CU_NT_Status.IsNullable = true;
            G_CU_NT_Status.Value = DBNull.Value;

            G_CU_NT_Count = new SqlParameter("@G_CU_NT_Count", System.Data.SqlDbType.Int);
            G_CU_NT_Count.Direction = System.Data.ParameterDirection.Input;
            G_CU_NT_Count.IsNullable = true;
            G_CU_NT_Count.Value = DBNull.Value;

            G_CU_NT_Max = new SqlParameter("@G_CU_NT_Max", System.Data.SqlDbType.Float);
            G_CU_NT_Max.Direction = System.Data.ParameterDirection.Input;
            G_CU_NT_Max.IsNullable = true;
            G_CU_NT_Max.Value = DBNull.Value;

            G_SH_NM_Status = new SqlParameter("@G_SH_NM_Status", System.Data.SqlDbType.NVarChar);
            G_SH_NM_Status.Direction = System.Data.ParameterDirection.Input;
            G_SH_NM_Status.IsNullable = true;
            G_SH_NM_Status.Value = DBNull.Value;

            G_SH_NM_Count = new SqlParameter("@G_SH_NM_Count", System.Data.SqlDbType.Int);
            G_SH_NM_Count.Direction = System.Data.ParameterDirection.Input;
            G_SH_NM_Count.IsNullable = true;
            G_SH_NM_Count.Value = DBNull.Value;

            G_SH_NM_Max = new SqlParameter("@G_SH_NM_Max", System.Data.SqlDbType.Float);
            G_SH_NM_Max.Direction = System.Data.ParameterDirection.Input;
            G_SH_NM_Max.IsNullable = true;
            G_SH_NM_Max.Value = DBNull.Value;

            G_LO_IS_Status = new SqlParameter("@G_LO_IS_Status", System.Data.SqlDbType.NVarChar);
            G_LO_IS_Status.Direction = System.Data.ParameterDirection.Input;
            G_LO_IS_Status.IsNullable = true;
            G_LO_IS_Status.Value = DBNull.Value;

            G_LO_IS_Count = new SqlParameter("@G_LO_IS_Count", System.Data.SqlDbType.Int);
            G_LO_IS_Count.Direction = System.Data.ParameterDirection.Input;
            G_LO_IS_Count.IsNullable = true;
            G_LO_IS_Count.Value = DBNull.Value;

            G_LO_IS_Max = new SqlParameter("@G_LO_IS_Max", System.Data.SqlDbType.Float);
            G_LO_IS_Max.Direction = System.Data.ParameterDirection.Input;
            G_LO_IS_Max.IsNullable = true;
            G_LO_IS_Max.Value = DBNull.Value;

            G_SO_VO_Status = new SqlParameter("@G_SO_VO_Status", System.Data.SqlDbType.NVarChar);
            G_SO_VO_Status.Direction = System.Data.ParameterDirection.Input;
            G_SO_VO_Status.IsNullable = true;
            G_SO_VO_Status.Value = DBNull.Value;

            G_SO_VO_Count = new SqlParameter("@G_SO_VO_Count", System.Data.SqlDbType.Int);
            G_SO_VO_Count.Direction = System.Data.ParameterDirection.Input;
            G_SO_VO_Count.IsNullable = true;
            G_SO_VO_Count.Value = DBNull.Value;

            G_SO_VO_Max = new SqlParameter("@G_SO_VO_Max", System.Data.SqlDbType.Float);
            G_SO_VO_Max.Direction = System.Data.ParameterDirection.Input;
            G_SO_VO_Max.IsNullable = true;
            G_SO_VO_Max.Value = DBNull.Value;

            G_CU_TI_Status = new SqlParameter("@G_CU_TI_Status", System.Data.SqlDbType.NVarChar);
            G_CU_TI_Status.Direction = System.Data.ParameterDirection.Input;
            G_CU_TI_Status.IsNullable = true;
            G_CU_TI_Status.Value = DBNull.Value;

            G_CU_TI_Count = new SqlParameter("@G_CU_TI_Count", System.Data.SqlDbType.Int);
            G_CU_TI_Count.Direction = System.Data.ParameterDirection.Input;
            G_CU_TI_Count.IsNullable = true;
            G_CU_TI_Count.Value = DBNull.Value;

            G_CU_TI_Max = new SqlParameter("@G_CU_TI_Max", System.Data.SqlDbType.Float);
            G_CU_TI_Max.Direction = System.Data.ParameterDirection.Input;
            G_CU_TI_Max.IsNullable = true;
            G_CU_TI_Max.Value = DBNull.Value;

            G_ED_TI_Status = new SqlParameter("@G_ED_TI_Status", System.Data.SqlDbType.NVarChar);
            G_ED_TI_Status.Direction = System.Data.ParameterDirection.Input;
            G_ED_TI_Status.IsNullable = true;
            G_ED_TI_Status.Value = DBNull.Value;

            G_ED_TI_Count = new SqlParameter("@G_ED_TI_Count", System.Data.SqlDbType.Int);
            G_ED_TI_Count.Direction = System.Data.ParameterDirection.Input;
            G_ED_TI_Count.IsNullable = true;
            G_ED_TI_Count.Value = DBNull.Value;

            G_ED_TI_Max = new SqlParameter("@G_ED_TI_Max", System.Data.SqlDbType.Float);
            G_ED_TI_Max.Direction = System.Data.ParameterDirection.Input;
            G_ED_TI_Max.IsNullable = true;
            G_ED_TI_Max.Value = DBNull.Value;

            G_FA_TI_Status = new SqlParameter("@G_FA_TI_Status", System.Data.SqlDbType.NVarChar);
            G_FA_TI_Status.Direction = System.Data.ParameterDirection.Input;
            G_FA_TI_Status.IsNullable = true;
            G_FA_TI_Status.Value = DBNull.Value;

            G_FA_TI_Count = new SqlParameter("@G_FA_TI_Count", System.Data.SqlDbType.Int);
            G_FA_TI_Count.Direction = System.Data.ParameterDirection.Input;
            G_FA_TI_Count.IsNullable = true;
            G_FA_TI_Count.Value = DBNull.Value;

            G_FA_TI_Max = new SqlParameter("@G_FA_TI_Max", System.Data.SqlDbType.Float);
            G_FA_TI_Max.Direction = System.Data.ParameterDirection.Input;
            G_FA_TI_Max.IsNullable = true;
            G_FA_TI_Max.Value = DBNull.Value;

            G_SU_TI_Status = new SqlParameter("@G_SU_TI_Status", System.Data.SqlDbType.NVarChar);
            G_SU_TI_Status.Direction = System.Data.ParameterDirection.Input;
            G_SU_TI_Status.IsNullable = true;
            G_SU_TI_Status.Value = DBNull.Value;

            G_SU_TI_Count = new SqlParameter("@G_SU_TI_Count", System.Data.SqlDbType.Int);
            G_SU_TI_Count.Direction = System.Data.ParameterDirection.Input;
            G_SU_TI_Count.IsNullable = true;
            G_SU_TI_Count.Value = DBNull.Value;

            G_SU_TI_Max = new SqlParameter("@G_SU_TI_Max", System.Data.SqlDbType.Float);
            G_SU_TI_Max.Direction = System.Data.ParameterDirection.Input;
            G_SU_TI_Max.IsNullable = true;
            G_SU_TI_Max.Value = DBNull.Value;

            G_SO_TI_Status = new SqlParameter("@G_SO_TI_Status", System.Data.SqlDbType.NVarChar);
            G_SO_TI_Status.Direction = System.Data.ParameterDirection.Input;
            G_SO_TI_Status.IsNullable = true;
            G_SO_TI_Status.Value = DBNull.Value;

            G_SO_TI_Count = new SqlParameter("@G_SO_TI_Count", System.Data.SqlDbType.Int);
            G_SO_TI_Count.Direction = System.Data.ParameterDirection.Input;
            G_SO_TI_Count.IsNullable = true;
            G_SO_TI_Count.Value = DBNull.Value;

            G_SO_TI_Max = new SqlParameter("@G_SO_TI_Max", System.Data.SqlDbType.Float);
            G_SO_TI_Max.Direction = System.Data.ParameterDirection.Input;
            G_SO_TI_Max.IsNullable = true;
            G_SO_TI_Max.Value = DBNull.Value;

            // Checker groups from here on follow the identical layout. A checker whose column
            // names have no parameter here is reported as a warning during the insert instead of
            // being stored.
            UnTessFc_Status = new SqlParameter("@UnTessFc_Status", System.Data.SqlDbType.NVarChar);
            UnTessFc_Status.Direction = System.Data.ParameterDirection.Input;
            UnTessFc_Status.IsNullable = true;
            UnTessFc_Status.Value = DBNull.Value;

            UnTessFc_Count = new SqlParameter("@UnTessFc_Count", System.Data.SqlDbType.Int);
            UnTessFc_Count.Direction = System.Data.ParameterDirection.Input;
            UnTessFc_Count.IsNullable = true;
            UnTessFc_Count.Value = DBNull.Value;

            UnTessFc_Max = new SqlParameter("@UnTessFc_Max", System.Data.SqlDbType.Float);
            UnTessFc_Max.Direction = System.Data.ParameterDirection.Input;
            UnTessFc_Max.IsNullable = true;
            UnTessFc_Max.Value = DBNull.Value;

            DegenEd_Status = new SqlParameter("@DegenEd_Status", System.Data.SqlDbType.NVarChar);
            DegenEd_Status.Direction = System.Data.ParameterDirection.Input;
            DegenEd_Status.IsNullable = true;
            DegenEd_Status.Value = DBNull.Value;

            DegenEd_Count = new SqlParameter("@DegenEd_Count", System.Data.SqlDbType.Int);
            DegenEd_Count.Direction = System.Data.ParameterDirection.Input;
            DegenEd_Count.IsNullable = true;
            DegenEd_Count.Value = DBNull.Value;

            DegenEd_Max = new SqlParameter("@DegenEd_Max", System.Data.SqlDbType.Float);
            DegenEd_Max.Direction = System.Data.ParameterDirection.Input;
            DegenEd_Max.IsNullable = true;
            DegenEd_Max.Value = DBNull.Value;

            DegenFc_Status = new SqlParameter("@DegenFc_Status", System.Data.SqlDbType.NVarChar);
            DegenFc_Status.Direction = System.Data.ParameterDirection.Input;
            DegenFc_Status.IsNullable = true;
            DegenFc_Status.Value = DBNull.Value;

            DegenFc_Count = new SqlParameter("@DegenFc_Count", System.Data.SqlDbType.Int);
            DegenFc_Count.Direction = System.Data.ParameterDirection.Input;
            DegenFc_Count.IsNullable = true;
            DegenFc_Count.Value = DBNull.Value;

            DegenFc_Max = new SqlParameter("@DegenFc_Max", System.Data.SqlDbType.Float);
            DegenFc_Max.Direction = System.Data.ParameterDirection.Input;
            DegenFc_Max.IsNullable = true;
            DegenFc_Max.Value = DBNull.Value;

            DegenSol_Status = new SqlParameter("@DegenSol_Status", System.Data.SqlDbType.NVarChar);
            DegenSol_Status.Direction = System.Data.ParameterDirection.Input;
            DegenSol_Status.IsNullable = true;
            DegenSol_Status.Value = DBNull.Value;

            DegenSol_Count = new SqlParameter("@DegenSol_Count", System.Data.SqlDbType.Int);
            DegenSol_Count.Direction = System.Data.ParameterDirection.Input;
            DegenSol_Count.IsNullable = true;
            DegenSol_Count.Value = DBNull.Value;

            DegenSol_Max = new SqlParameter("@DegenSol_Max", System.Data.SqlDbType.Float);
            DegenSol_Max.Direction = System.Data.ParameterDirection.Input;
            DegenSol_Max.IsNullable = true;
            DegenSol_Max.Value = DBNull.Value;

            EmptyMdl_Status = new SqlParameter("@EmptyMdl_Status", System.Data.SqlDbType.NVarChar);
            EmptyMdl_Status.Direction = System.Data.ParameterDirection.Input;
            EmptyMdl_Status.IsNullable = true;
            EmptyMdl_Status.Value = DBNull.Value;

            EmptyMdl_Count = new SqlParameter("@EmptyMdl_Count", System.Data.SqlDbType.Int);
            EmptyMdl_Count.Direction = System.Data.ParameterDirection.Input;
            EmptyMdl_Count.IsNullable = true;
            EmptyMdl_Count.Value = DBNull.Value;

            EmptyMdl_Max = new SqlParameter("@EmptyMdl_Max", System.Data.SqlDbType.Float);
            EmptyMdl_Max.Direction = System.Data.ParameterDirection.Input;
            EmptyMdl_Max.IsNullable = true;
            EmptyMdl_Max.Value = DBNull.Value;

            G_SH_FR_Status = new SqlParameter("@G_SH_FR_Status", System.Data.SqlDbType.NVarChar);
            G_SH_FR_Status.Direction = System.Data.ParameterDirection.Input;
            G_SH_FR_Status.IsNullable = true;
            G_SH_FR_Status.Value = DBNull.Value;

            G_SH_FR_Count = new SqlParameter("@G_SH_FR_Count", System.Data.SqlDbType.Int);
            G_SH_FR_Count.Direction = System.Data.ParameterDirection.Input;
            G_SH_FR_Count.IsNullable = true;
            G_SH_FR_Count.Value = DBNull.Value;

            G_SH_FR_Max = new SqlParameter("@G_SH_FR_Max", System.Data.SqlDbType.Float);
            G_SH_FR_Max.Direction = System.Data.ParameterDirection.Input;
            G_SH_FR_Max.IsNullable = true;
            G_SH_FR_Max.Value = DBNull.Value;

            // This is the last checker group. Adding a checker takes four matching pieces: a
            // field, a parameter built here with the right name and type, a public property, and a
            // column of that name in the table.
            OvrUsdFc_Status = new SqlParameter("@OvrUsdFc_Status", System.Data.SqlDbType.NVarChar);
            OvrUsdFc_Status.Direction = System.Data.ParameterDirection.Input;
            OvrUsdFc_Status.IsNullable = true;
            OvrUsdFc_Status.Value = DBNull.Value;

            OvrUsdFc_Count = new SqlParameter("@OvrUsdFc_Count", System.Data.SqlDbType.Int);
            OvrUsdFc_Count.Direction = System.Data.ParameterDirection.Input;
            OvrUsdFc_Count.IsNullable = true;
            OvrUsdFc_Count.Value = DBNull.Value;

            OvrUsdFc_Max = new SqlParameter("@OvrUsdFc_Max", System.Data.SqlDbType.Float);
            OvrUsdFc_Max.Direction = System.Data.ParameterDirection.Input;
            OvrUsdFc_Max.IsNullable = true;
            OvrUsdFc_Max.Value = DBNull.Value;
        }

        /// <summary>
        /// Every public property of this class is read by reflection in both loops of
        /// InsertDataIntoTable and cast to SqlParameter, so each one must hold a SqlParameter.
        /// </summary>
        public SqlParameter Id
        {
            // The getter returns the same object each time. A value set through it therefore shows
            // up in both the matching loop and the command.
            get { return _Id; }
            // A replacement parameter must keep the "@" name of its column, or its checker columns
            // no longer match.
            set { _Id = value; }
        }

        /// <summary>
        /// The only fixed column the caller is expected to fill before InsertDataIntoTable. Set
        /// PUID.Value on the returned parameter.
        /// </summary>
        public SqlParameter PUID
        {
            get { return _PUID; }
            set { _PUID = value; }
        }

        /// <summary>
        /// Filled inside InsertDataIntoTable from its LTSettingsVersion_p argument, so a value set
        /// here beforehand is replaced.
        /// </summary>
        public SqlParameter LT_Settings_Version
        {
            get { return _LT_Settings_Version; }
            set { _LT_Settings_Version = value; }
        }

        public SqlParameter PacketName
        {
            get { return _PacketName; }
            set { _PacketName = value; }
        }

        /// <summary>
        /// Filled inside InsertDataIntoTable from runtime_p on every call.
        /// </summary>
        public SqlParameter RT
        {
            get { return _RT; }
            set { _RT = value; }
        }

        /// <summary>
        /// From here the properties mirror the checker fields one to one. A property is matched
        /// only through the ParameterName of the object it holds, never through its own property
        /// name.
        /// </summary>
        public SqlParameter G_FA_EM_Status
        {
            get { return _G_FA_EM_Status; }
            set { _G_FA_EM_Status = value; }
        }

        public SqlParameter G_FA_EM_Count
        {
            get { return _G_FA_EM_Count; }
            set { _G_FA_EM_Count = value; }
        }

        public SqlParameter G_FA_EM_Max
        {
            get { return _G_FA_EM_Max; }
            set { _G_FA_EM_Max = value; }
        }
        public SqlParameter EmbedShs_Status
        {
            get { return _EmbedShs_Status; }
            set { _EmbedShs_Status = value; }
        }

        public SqlParameter EmbedShs_Count
        {
            get { return _EmbedShs_Count; }
            set { _EmbedShs_Count = value; }
        }

        public SqlParameter EmbedShs_Max
        {
            get { return _EmbedShs_Max; }
            set { _EmbedShs_Max = value; }
        }

        public SqlParameter G_SO_EM_Status
        {
            get { return _G_SO_EM_Status; }
            set { _G_SO_EM_Status = value; }
        }

        public SqlParameter G_SO_EM_Count
        {
            get { return _G_SO_EM_Count; }
            set { _G_SO_EM_Count = value; }
        }

        public SqlParameter G_SO_EM_Max
        {
            get { return _G_SO_EM_Max; }
            set { _G_SO_EM_Max = value; }
        }

        public SqlParameter G_CU_CR_Status
        {
            get { return _G_CU_CR_Status; }
            set { _G_CU_CR_Status = value; }
        }

        public SqlParameter G_CU_CR_Count
        {
            get { return _G_CU_CR_Count; }
            set { _G_CU_CR_Count = value; }
        }

        public SqlParameter G_CU_CR_Max
        {
            get { return _G_CU_CR_Max; }
            set { _G_CU_CR_Max = value; }
        }
        public SqlParameter G_CU_HD_Status
        {
            get { return _G_CU_HD_Status; }
            set { _G_CU_HD_Status = value; }
        }

        public SqlParameter G_CU_HD_Count
        {
            get { return _G_CU_HD_Count; }
            set { _G_CU_HD_Count = value; }
        }

        public SqlParameter G_CU_HD_Max
        {
            get { return _G_CU_HD_Max; }
            set { _G_CU_HD_Max = value; }
        }

        public SqlParameter G_SU_HD_Status
        {
            get { return _G_SU_HD_Status; }
            set { _G_SU_HD_Status = value; }
        }

        public SqlParameter G_SU_HD_Count
        {
            get { return _G_SU_HD_Count; }
            set { _G_SU_HD_Count = value; }
        }

        public SqlParameter G_SU_HD_Max
        {
            get { return _G_SU_HD_Max; }
            set { _G_SU_HD_Max = value; }
        }

        public SqlParameter G_FA_IS_Status
        {
            get { return _G_FA_IS_Status; }
            set { _G_FA_IS_Status = value; }
        }

        public SqlParameter G_FA_IS_Count
        {
            get { return _G_FA_IS_Count; }
            set { _G_FA_IS_Count = value; }
        }

        public SqlParameter G_FA_IS_Max
        {
            get { return _G_FA_IS_Max; }
            set { _G_FA_IS_Max = value; }
        }

        public SqlParameter G_FA_EG_Status
        {
            get { return _G_FA_EG_Status; }
            set { _G_FA_EG_Status = value; }
        }

        public SqlParameter G_FA_EG_Count
        {
            get { return _G_FA_EG_Count; }
            set { _G_FA_EG_Count = value; }
        }

        public SqlParameter G_FA_EG_Max
        {
            get { return _G_FA_EG_Max; }
            set { _G_FA_EG_Max = value; }
        }

        public SqlParameter G_LO_LG_Status
        {
            get { return _G_LO_LG_Status; }
            set { _G_LO_LG_Status = value; }
        }

        public SqlParameter G_LO_LG_Count
        {
            get { return _G_LO_LG_Count; }
            set { _G_LO_LG_Count = value; }
        }

        public SqlParameter G_LO_LG_Max
        {
            get { return _G_LO_LG_Max; }
            set { _G_LO_LG_Max = value; }
        }

        public SqlParameter G_SH_LG_Status
        {
            get { return _G_SH_LG_Status; }
            set { _G_SH_LG_Status = value; }
        }

        public SqlParameter G_SH_LG_Count
        {
            get { return _G_SH_LG_Count; }
            set { _G_SH_LG_Count = value; }
        }

        public SqlParameter G_SH_LG_Max
        {
            get { return _G_SH_LG_Max; }
            set { _G_SH_LG_Max = value; }
        }

        public SqlParameter G_SU_LG_Status
        {
            get { return _G_SU_LG_Status; }
            set { _G_SU_LG_Status = value; }
        }

        public SqlParameter G_SU_LG_Count
        {
            get { return _G_SU_LG_Count; }
            set { _G_SU_LG_Count = value; }
        }

        public SqlParameter G_SU_LG_Max
        {
            get { return _G_SU_LG_Max; }
            set { _G_SU_LG_Max = value; }
        }

        public SqlParameter G_CU_LG_Status
        {
            get { return _G_CU_LG_Status; }
            set { _G_CU_LG_Status = value; }
        }

        public SqlParameter G_CU_LG_Count
        {
            get { return _G_CU_LG_Count; }
            set { _G_CU_LG_Count = value; }
        }

        public SqlParameter G_CU_LG_Max
        {
            get { return _G_CU_LG_Max; }
            set { _G_CU_LG_Max = value; }
        }

        public SqlParameter G_FA_VG_Status
        {
            get { return _G_FA_VG_Status; }
            set { _G_FA_VG_Status = value; }
        }

        public SqlParameter G_FA_VG_Count
        {
            get { return _G_FA_VG_Count; }
            set { _G_FA_VG_Count = value; }
        }

        public SqlParameter G_FA_VG_Max
        {
            get { return _G_FA_VG_Max; }
            set { _G_FA_VG_Max = value; }
        }

        public SqlParameter G_CU_NT_Status
        {
            get { return _G_CU_NT_Status; }
            set { _G_CU_NT_Status = value; }
        }

        public SqlParameter G_CU_NT_Count
        {
            get { return _G_CU_NT_Count; }
            set { _G_CU_NT_Count = value; }
        }

        public SqlParameter G_CU_NT_Max
        {
            get { return _G_CU_NT_Max; }
            set { _G_CU_NT_Max = value; }
        }

        public SqlParameter G_SH_NM_Status
        {
            get { return _G_SH_NM_Status; }
            set { _G_SH_NM_Status = value; }
        }

        public SqlParameter G_SH_NM_Count
        {
            get { return _G_SH_NM_Count; }
            set { _G_SH_NM_Count = value; }
        }

        public SqlParameter G_SH_NM_Max
        {
            get { return _G_SH_NM_Max; }
            set { _G_SH_NM_Max = value; }
        }

        public SqlParameter G_LO_IS_Status
        {
            get { return _G_LO_IS_Status; }
            set { _G_LO_IS_Status = value; }
        }

        public SqlParameter G_LO_IS_Count
        {
            get { return _G_LO_IS_Count; }
            set { _G_LO_IS_Count = value; }
        }

        public SqlParameter G_LO_IS_Max
        {
            get { return _G_LO_IS_Max; }
            set { _G_LO_IS_Max = value; }
        }

        public SqlParameter G_SO_VO_Status
        {
            get { return _G_SO_VO_Status; }
            set { _G_SO_VO_Status = value; }
        }

        public SqlParameter G_SO_VO_Count
        {
            get { return _G_SO_VO_Count; }
            set { _G_SO_VO_Count = value; }
        }

        public SqlParameter G_SO_VO_Max
        {
            get { return _G_SO_VO_Max; }
            set { _G_SO_VO_Max = value; }
        }

        public SqlParameter G_CU_TI_Status
        {
            get { return _G_CU_TI_Status; }
            set { _G_CU_TI_Status = value; }
        }

        public SqlParameter G_CU_TI_Count
        {
            get { return _G_CU_TI_Count; }
            set { _G_CU_TI_Count = value; }
        }

        public SqlParameter G_CU_TI_Max
        {
            get { return _G_CU_TI_Max; }
            set { _G_CU_TI_Max = value; }
        }

        public SqlParameter G_ED_TI_Status
        {
            get { return _G_ED_TI_Status; }
            set { _G_ED_TI_Status = value; }
        }

        public SqlParameter G_ED_TI_Count
        {
            get { return _G_ED_TI_Count; }
            set { _G_ED_TI_Count = value; }
        }

        public SqlParameter G_ED_TI_Max
        {
            get { return _G_ED_TI_Max; }
            set { _G_ED_TI_Max = value; }
        }

        public SqlParameter G_FA_TI_Status
        {
            get { return _G_FA_TI_Status; }
            set { _G_FA_TI_Status = value; }
        }

        public SqlParameter G_FA_TI_Count
        {
            get { return _G_FA_TI_Count; }
            set { _G_FA_TI_Count = value; }
        }

        public SqlParameter G_FA_TI_Max
        {
            get { return _G_FA_TI_Max; }
            set { _G_FA_TI_Max = value; }
        }

        public SqlParameter G_SU_TI_Status
        {
            get { return _G_SU_TI_Status; }
            set { _G_SU_TI_Status = value; }
        }

        public SqlParameter G_SU_TI_Count
        {
            get { return _G_SU_TI_Count; }
            set { _G_SU_TI_Count = value; }
        }

        public SqlParameter G_SU_TI_Max
        {
            get { return _G_SU_TI_Max; }
            set { _G_SU_TI_Max = value; }
        }

        public SqlParameter G_SO_TI_Status
        {
            get { return _G_SO_TI_Status; }
            set { _G_SO_TI_Status = value; }
        }

        public SqlParameter G_SO_TI_Count
        {
            get { return _G_SO_TI_Count; }
            set { _G_SO_TI_Count = value; }
        }

        public SqlParameter G_SO_TI_Max
        {
            get { return _G_SO_TI_Max; }
            set { _G_SO_TI_Max = value; }
        }

        public SqlParameter UnTessFc_Status
        {
            get { return _UnTessFc_Status; }
            set { _UnTessFc_Status = value; }
        }

        public SqlParameter UnTessFc_Count
        {
            get { return _UnTessFc_Count; }
            set { _UnTessFc_Count = value; }
        }

        public SqlParameter UnTessFc_Max
        {
            get { return _UnTessFc_Max; }
            set { _UnTessFc_Max = value; }
        }

        public SqlParameter DegenEd_Status
        {
            get { return _DegenEd_Status; }
            set { _DegenEd_Status = value; }
        }

        public SqlParameter DegenEd_Count
        {
            get { return _DegenEd_Count; }
            set { _DegenEd_Count = value; }
        }

        public SqlParameter DegenEd_Max
        {
            get { return _DegenEd_Max; }
            set { _DegenEd_Max = value; }
        }

        public SqlParameter DegenFc_Status
        {
            get { return _DegenFc_Status; }
            set { _DegenFc_Status = value; }
        }

        public SqlParameter DegenFc_Count
        {
            get { return _DegenFc_Count; }
            set { _DegenFc_Count = value; }
        }

        public SqlParameter DegenFc_Max
        {
            get { return _DegenFc_Max; }
            set { _DegenFc_Max = value; }
        }

        public SqlParameter DegenSol_Status
        {
            get { return _DegenSol_Status; }
            set { _DegenSol_Status = value; }
        }

        public SqlParameter DegenSol_Count
        {
            get { return _DegenSol_Count; }
            set { _DegenSol_Count = value; }
        }

        public SqlParameter DegenSol_Max
        {
            get { return _DegenSol_Max; }
            set { _DegenSol_Max = value; }
        }

        public SqlParameter EmptyMdl_Status
        {
            get { return _EmptyMdl_Status; }
            set { _EmptyMdl_Status = value; }
        }

        public SqlParameter EmptyMdl_Count
        {
            get { return _EmptyMdl_Count; }
            set { _EmptyMdl_Count = value; }
        }

        public SqlParameter EmptyMdl_Max
        {
            get { return _EmptyMdl_Max; }
            set { _EmptyMdl_Max = value; }
        }

        public SqlParameter G_SH_FR_Status
        {
            get { return _G_SH_FR_Status; }
            set { _G_SH_FR_Status = value; }
        }

        public SqlParameter G_SH_FR_Count
        {
            get { return _G_SH_FR_Count; }
            set { _G_SH_FR_Count = value; }
        }

        public SqlParameter G_SH_FR_Max
        {
            get { return _G_SH_FR_Max; }
            set { _G_SH_FR_Max = value; }
        }

        public SqlParameter OvrUsdFc_Status
        {
            get { return _OvrUsdFc_Status; }
            set { _OvrUsdFc_Status = value; }
        }

        public SqlParameter OvrUsdFc_Count
        {
            get { return _OvrUsdFc_Count; }
            set { _OvrUsdFc_Count = value; }
        }

        /// <summary>
        /// This is the last property. Because GetProperties returns all public instance properties,
        /// a new public property of any other type would break the cast in the add loop of
        /// InsertDataIntoTable.
        /// </summary>
        public SqlParameter OvrUsdFc_Max
        {
            get { return _OvrUsdFc_Max; }
            set { _OvrUsdFc_Max = value; }
        }

        /// <summary>
        /// Returns the connection string for logging with any password replaced by asterisks. A
        /// null input is treated as empty. A string that cannot be parsed yields a fixed
        /// placeholder, so logging never throws from here.
        /// </summary>
        private static string MaskConnectionString(string connectionString_p)
        {
            // The catch below makes this method return text for any input, which matters because
            // it is called inside the SqlException handler.
            try
            {
                // The builder parses the keyword pairs and rejects unknown keywords or a malformed
                // string with an exception. A null input becomes an empty builder, which renders
                // as an empty string.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString_p ?? "");
                // Example: "Data Source=srv;Password=abc" comes back with the password shown as
                // "*****". A string with no Password keyword skips this branch.
                if (!string.IsNullOrEmpty(builder.Password))
                {
                    // Only a non-empty password is replaced, so a string without a password is
                    // logged as the builder renders it.
                    builder.Password = "*****";
                }
                // The text is rebuilt by the builder, so keyword spelling and order may differ
                // from the input even when no password was present.
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                // A fixed marker is returned instead of the raw string, so an unparsable string
                // with a password in it is never echoed.
                return "[not parseable]";
            }
        }

        /// <summary>
        /// Writes one row per call. Only the columns of checkers found in levels "4" and "2" are
        /// listed, plus the five fixed columns. Every other column is left to the table's default.
        /// A checker with no matching parameter, or a failed write, adds a warning to the process
        /// result instead of throwing. Only SqlException is caught around the write, so other
        /// exceptions reach the caller. An instance serves a single insert, because its
        /// SqlParameter objects are added to this call's command and a SqlParameter can belong to
        /// only one parameter collection.
        /// </summary>
        public void InsertDataIntoTable(LOTAR_2014_02_01_Cadiq_cls cadiq_obj_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataSet_Obj_p, string LTSettingsVersion_p, double? runtime_p)
        {
            // connection to the database
            SqlConnection conn = new SqlConnection();
            // The global connection string takes precedence, and the setting from the server
            // settings is used only when it is empty.
            if (!(CLAGlobal.Instance.SQLConnectionString).Equals(""))
            {
                // The global string wins whenever it is not empty. For example, with a global
                // value and a server setting both present, only the global value is used.
                conn.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
            }
            else
            {
                // This path is taken only when the global string equals "". Nothing here checks
                // whether the server setting is empty, so an empty value surfaces later as a
                // failure to open.
                conn.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
            }

            // The five fixed columns that every row lists. The list ends in a comma so checker
            // columns can be appended directly.
            string _columnNames_cap = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],";
            // Parameter names in the same order as the fixed columns above. Position, not name,
            // pairs a column with its value in the VALUES clause.
            string _valueNames_cap = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,";

            // A new key is generated on every call, so each run inserts a new row rather than
            // updating an existing one.
            this.Id.Value = Guid.NewGuid();
            // A PUID set by the caller before this call is kept. Only an untouched parameter gets
            // the placeholder below.
            if (this.PUID.Value == DBNull.Value)
            {
                // A fixed placeholder text written when no PUID was supplied, so the column is
                // never sent as DBNull from here.
                this.PUID.Value = "check quellcode";
            }

            // Null and empty are both stored as "N/A", so this column is never NULL from this
            // path.
            if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals("") )
            {
                // For example, both null and "" end up stored as "N/A".
                this.LT_Settings_Version.Value = "N/A";
            }
            else
            {
                // A non-empty argument is stored unchanged, without trimming or length checks.
                this.LT_Settings_Version.Value = LTSettingsVersion_p;
            }

            // Read from the current job on every call, replacing any earlier value of this
            // parameter.
            this.PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;

            // Without a runtime value, RT is written as NULL.
            if (runtime_p != null)
            {
                // The nullable double is stored boxed, and a value of 0 is written as 0 rather
                // than NULL.
                this.RT.Value = runtime_p;
            }
            else
            {
                // An earlier call's runtime cannot carry over, because the null case resets the
                // value explicitly.
                this.RT.Value = DBNull.Value;
            }

            // The table name is fixed and is also used in every log and warning message below.
            string dbTableName = "Custom_LT_IQ_Verification_NX";


            // A blank line separates this section in the normal output.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            // Printed at normal level, unlike the connection string, which appears only in verbose
            // output.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "table name.......: " + dbTableName);
            // The connection string is shown only in verbose output, and always in masked form.
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection String: [" + MaskConnectionString(conn.ConnectionString) + "]");            


            //
            // get the table data from capturing file and build sql-query for inserting
            //
            foreach (CadiqLevel_cls lev in cadiq_obj_p.CadiqWatchFile_capture_prt.Levels)
            {
                
                // Only these two levels are written. Checkers on any other level are neither
                // stored nor reported as missing.
                if (lev.Level.Equals("4") || lev.Level.Equals("2"))
                {
                    // All checkers of a matching level are processed, in the order the level lists
                    // them. If a checker appears in both level "4" and level "2" and names the
                    // same column, that column is listed twice and SQL Server rejects the INSERT,
                    // which then ends in the SqlException handler.
                    foreach (CadiqChecker_cls checker in lev.CadiqCheckers)
                    {
                        // Per-checker flag. It is reset for each checker and set by any one of the
                        // three matches below.
                        bool checkerIsInTableCB = false;
                        // The checker is matched against every public property by reflection. This
                        // means every public property of this class must be a SqlParameter whose
                        // name is "@" plus the column name with '-' replaced by '_'. A property of
                        // another type fails the cast below, gets logged, and the loop goes on.
                        foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties())
                        {
                            // The try wraps one property at a time. A failure on one property only
                            // skips that property, and the scan of the remaining properties goes
                            // on for the same checker.
                            try
                            {
                                // Each check below compares the full "@" name. For example, a
                                // column name "A-B-Status" would be turned into "@A-B_Status" only
                                // if written that way, so the hyphens must all appear as '-' in
                                // the checker and as '_' here.
                                SqlParameter _dbTableParameter = ((SqlParameter)pi.GetValue(this, null));
                                

                                //status
                                if (_dbTableParameter.ParameterName.Equals("@" + checker.status_tableName.Replace("-", "_") ))
                                {
                                    //
                                    // write column status into stat-string
                                    //
                                    _dbTableParameter.Value = checker.JobMgrStatus.ToString();
                                    // Each appended column and value ends in ',', and the trailing
                                    // comma is trimmed once when the statement is built. Column
                                    // and value entries are appended in pairs, so the two lists
                                    // stay aligned position by position.
                                    _columnNames_cap += ("[" + checker.status_tableName + "],");
                                    // The column text keeps the checker's original hyphenated
                                    // name, while the value side uses the parameter name with
                                    // underscores.
                                    _valueNames_cap += ((_dbTableParameter.ParameterName) + ",");
                                    // This stores back the same object that was read, so the
                                    // property keeps the value that was just set.
                                    pi.SetValue(this, _dbTableParameter, null);
                                    // The three checks are separate ifs, not else-if. A checker
                                    // can therefore match up to three properties during the scan,
                                    // one per column.
                                    checkerIsInTableCB = true;
                                    
                                    // Verbose trace of each stored value, printed as the padded
                                    // column name followed by the value in brackets.
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("{0}: [{1}]",
                                        VALSALOR.Tools.JF_ToolsString.StringPadLeft( checker.status_tableName    , 20, "." ),
                                        _dbTableParameter.Value.ToString()));
                                }

                                //set count
                                if (_dbTableParameter.ParameterName.Equals("@" + checker.totalSetCount_tableName.Replace("-", "_")))
                                {
                                    //
                                    // write column 'Set-Count' into stat-string
                                    //
                                    _dbTableParameter.Value = checker.Hot;
                                    // Same pattern as the status column: the column name is
                                    // appended in brackets, the parameter name goes to the value
                                    // list, and the two are added as a pair.
                                    _columnNames_cap += ("[" + checker.totalSetCount_tableName + "],");
                                    _valueNames_cap += ((_dbTableParameter.ParameterName) + ",");
                                    // This writes back the object that was just changed, as in the
                                    // status branch.
                                    pi.SetValue(this, _dbTableParameter, null);
                                    // A count match alone is enough to keep the checker from being
                                    // reported as missing.
                                    checkerIsInTableCB = true;

                                    // Logs the count value as it will be sent, before any
                                    // conversion to the Int column type.
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("{0}: [{1}]",
                                        VALSALOR.Tools.JF_ToolsString.StringPadLeft(checker.totalSetCount_tableName, 20, "."),
                                        _dbTableParameter.Value.ToString()));
                                }

                                //max value
                                if (_dbTableParameter.ParameterName.Equals("@" + checker.maxError_tableName.Replace("-", "_")))
                                {
                                    // chk if value is valid double number
                                    if (!checker.Extreme.Contains("N/A") && !checker.Extreme.ToUpper().Contains("VOID"))
                                    {
                                        // Only text that passed both filters above reaches this
                                        // parse. For example, "1,234.5" becomes "1.234.5", which
                                        // fails to parse and is stored as int.MinValue.
                                        try
                                        {
                                            // A ',' is turned into '.' before parsing with the
                                            // invariant culture. For example, "0,25" becomes "0.25".
                                            _dbTableParameter.Value = double.Parse(checker.Extreme.Replace(",","."), System.Globalization.CultureInfo.InvariantCulture);
                                        }
                                        catch (Exception)
                                        {
                                            // A text that still fails to parse is stored as
                                            // int.MinValue (-2147483648). This keeps it apart from
                                            // the NULL used for "N/A" and "VOID".
                                            _dbTableParameter.Value = int.MinValue;
                                        }
                                    }
                                    else
                                    {
                                        // The filter is case-sensitive for "N/A" but not for
                                        // "VOID". For example, "void" lands here and becomes NULL,
                                        // while "n/a" fails to parse and is stored as
                                        // int.MinValue.
                                        _dbTableParameter.Value = DBNull.Value;
                                    }
                                    
                                    //
                                    // write column 'Max-Value' into stat-string
                                    //
                                    _columnNames_cap += ("[" + checker.maxError_tableName + "],");
                                    // The Max column is listed even when its value is DBNull. That
                                    // writes an explicit NULL instead of leaving the column to the
                                    // table's default.
                                    _valueNames_cap += ((_dbTableParameter.ParameterName) + ",");
                                    // This stores back the same object, as in the status and count
                                    // branches.
                                    pi.SetValue(this, _dbTableParameter, null);
                                    // A Max match counts as the checker being present, whatever
                                    // its value.
                                    checkerIsInTableCB = true;

                                    // For a DBNull value the brackets print empty, because DBNull
                                    // renders as an empty string. An unparsable value prints as
                                    // -2147483648.
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("{0}: [{1}]",
                                        VALSALOR.Tools.JF_ToolsString.StringPadLeft(checker.maxError_tableName, 20, "."),
                                        _dbTableParameter.Value.ToString()));
                                }
                            }
                            catch (Exception ex)
                            {
                                // here exceptions are caught happens not too often.
                                // error is handled by 'checkerIsInTableCB == false'
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on Parsing SQl Parameter: " + checker.Code);
                                // Only the message is logged, and the loop goes on with the next
                                // property. Whether the checker still counts as stored depends on
                                // the matches that succeeded before or after the failure.
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                                
                            }
                        }

                        // A checker counts as stored if any one of its three columns matched. Only
                        // a checker with no match at all produces this warning. The warning text
                        // is appended, so several missing checkers give several bracketed notes.
                        if (!checkerIsInTableCB)
                        {
                            // The warning flag is shared with the rest of the job. This method
                            // only ever sets it to true and never clears it.
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                            // For example, two unmatched checkers named X and Y append "[WRN: 'X'
                            // is not in db table][WRN: 'Y' is not in db table]".
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: '" + checker.Name + "' is not in db table]";
                        }
                    }                        
                }
                
            }

            //
            // build sql-command for inserting the data
            //
            string _insertCmd_sql = "INSERT INTO " + dbTableName + " (" + _columnNames_cap .TrimEnd(new char[] { ',' })+ ") VALUES (" + _valueNames_cap.TrimEnd(new char[] { ',' }) + ")";
            // The command is created without a transaction or timeout setting, so the SqlClient
            // defaults apply.
            SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            // The connection is still closed at this point. It is opened inside the try below.
            cmd.Connection = conn;
            // The text refers only to the parameters named in VALUES. Every other parameter added
            // to the command is ignored by it.
            cmd.CommandText = _insertCmd_sql;

            //
            // open connection and write data into table
            //
            try
            {
                // The connection is opened only after the statement has been built, so a failure
                // while reading checkers never leaves a connection open.
                conn.Open();

                // All properties are added, not only those named in VALUES. Parameters that are
                // not referenced keep DBNull and are not used by the statement. The order of the
                // parameters does not matter, because they are bound by name.
                foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties())
                {
                    // This cast is outside the per-property try used above. An exception here is
                    // not a SqlException, so it propagates to the caller after the finally block
                    // closes the connection.
                    SqlParameter _dbTableParameter = ((SqlParameter)pi.GetValue(this, null));
                    // Attaches the same parameter objects that the matching loop filled, so their
                    // values are sent without copying.
                    cmd.Parameters.Add(_dbTableParameter);
                }
                // A single statement writes the whole row, so either all of the listed columns are
                // stored or none are.
                cmd.ExecuteNonQuery();

                // Printed only when ExecuteNonQuery returns. The number of affected rows is not
                // checked.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK: Results written into db table '" + dbTableName + "' successfully.");
            }
            catch (SqlException ex)
            {
                // Any SqlException, whether from opening the connection or from executing the
                // insert, ends up here with the same message. The job is marked with a warning
                // instead of failing.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on getting DB connection.");
                // The table name goes to normal error output. The connection string appears only
                // in verbose output, through the same masking used above.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "DB table: " + dbTableName);
                // Masking is applied again here, because this is the string that failed.
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection String: " + MaskConnectionString(conn.ConnectionString));
                // The driver's message is logged as it is, and the stack trace is not printed.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,ex.Message);

                // Sets the same job-wide warning flag used for unmatched checkers, so a failed
                // write and a missing checker look alike to the flag.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                // Appended after any checker warnings added earlier in this call, so the message
                // keeps them in the order they happened.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: Exeption on writing Results into db table " + dbTableName + "]";
            }
            finally
            {
                // Close is called on every path. Calling it on a connection that never opened has
                // no effect.
                conn.Close();
            }
        }
    }
}
