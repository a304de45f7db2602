/*
 * Stores the results of one verification run as a single row in the Custom_LT_IQ_Verification_Step
 * table. The class keeps one SqlParameter per column, and the constructor creates them all as
 * NULL. InsertDataIntoTable fills the five fixed columns, then walks the checkers of levels "4"
 * and "2". For each checker it scans every public property by reflection for parameters whose
 * names match the checker's three table names. Each match adds a column and a placeholder to two
 * lists kept in step, and these lists become the INSERT text. All parameters, matched or not, are
 * then added to one command, which runs on a connection opened and closed inside the call, and
 * unmatched checkers and SQL errors become warnings on the job data passed by reference.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using JobManager.CmdTools.Controller;
using System.Reflection;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using System.Data.OleDb;
using System.Globalization;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds one SqlParameter per column of the verification table, and InsertDataIntoTable writes
    /// one row per call. The insert finds parameters by reflection, so every public property of
    /// this class must be a SqlParameter. A property of any other type would fail the cast in both
    /// reflection loops.
    /// </summary>
    public class CadiqVerStpResultsToTable_cls
    {
        /// <summary>
        /// The backing fields follow one rule: each check has a _Status (NVarChar), a _Count (Int)
        /// and a _Max (Float) parameter. Their names are the column names with "-" replaced by "_".
        /// </summary>
        private SqlParameter _Id;
        /// <summary>
        /// The first five fields are the fixed columns. Their names in the INSERT column list are
        /// written as literals in InsertDataIntoTable and are not derived from the checkers, so
        /// renaming one of them needs a change both in the constructor and in that literal list.
        /// </summary>
        private SqlParameter _PUID;
        /// <summary>
        /// LT_Settings_Version, PacketName and PUID are NVarChar. Only LT_Settings_Version takes
        /// its value from a caller argument; the other two are filled from a fixed literal and from
        /// the globally held job.
        /// </summary>
        private SqlParameter _LT_Settings_Version;
        private SqlParameter _PacketName;
        /// <summary>
        /// _RT is the only fixed column typed Float. InsertDataIntoTable assigns it the boxed
        /// double when a runtime is given, so 12.5 is sent as 12.5, and DBNull when the argument is
        /// null.
        /// </summary>
        private SqlParameter _RT;
        /// <summary>
        /// The triples from here to the end of the field list hold 29 checks, which is 87 check
        /// parameters. Together with the five fixed ones that makes 92 parameters, and the
        /// reflection loops visit all of them for every checker.
        /// </summary>
        private SqlParameter _G_FA_EM_Status;
        private SqlParameter _G_FA_EM_Count;
        private SqlParameter _G_FA_EM_Max;
        /// <summary>
        /// A triple does not need the G_ prefix. Matching compares only the full parameter name, so
        /// a checker whose names turn into EmbedShs_Status, EmbedShs_Count and EmbedShs_Max after
        /// the hyphen swap lands in this triple.
        /// </summary>
        private SqlParameter _EmbedShs_Status;
        private SqlParameter _EmbedShs_Count;
        private SqlParameter _EmbedShs_Max;
        private SqlParameter _G_SO_EM_Status;
        private SqlParameter _G_SO_EM_Count;
        private SqlParameter _G_SO_EM_Max;
        private SqlParameter _G_CU_CR_Status;
        private SqlParameter _G_CU_CR_Count;
        private SqlParameter _G_CU_CR_Max;
        private SqlParameter _G_CU_HD_Status;
        private SqlParameter _G_CU_HD_Count;
        private SqlParameter _G_CU_HD_Max;
        private SqlParameter _G_SU_HD_Status;
        private SqlParameter _G_SU_HD_Count;
        private SqlParameter _G_SU_HD_Max;
        private SqlParameter _G_FA_IS_Status;
        private SqlParameter _G_FA_IS_Count;
        private SqlParameter _G_FA_IS_Max;
        private SqlParameter _G_FA_EG_Status;
        private SqlParameter _G_FA_EG_Count;
        private SqlParameter _G_FA_EG_Max;
        private SqlParameter _G_LO_LG_Status;
        private SqlParameter _G_LO_LG_Count;
        private SqlParameter _G_LO_LG_Max;
        private SqlParameter _G_SH_LG_Status;
        private SqlParameter _G_SH_LG_Count;
        private SqlParameter _G_SH_LG_Max;
        private SqlParameter _G_SU_LG_Status;
        private SqlParameter _G_SU_LG_Count;
        private SqlParameter _G_SU_LG_Max;
        private SqlParameter _G_CU_LG_Status;
        private SqlParameter _G_CU_LG_Count;
        private SqlParameter _G_CU_LG_Max;
        private SqlParameter _G_FA_VG_Status;
        private SqlParameter _G_FA_VG_Count;
        private SqlParameter _G_FA_VG_Max;
        private SqlParameter _G_CU_NT_Status;
        private SqlParameter _G_CU_NT_Count;
        private SqlParameter _G_CU_NT_Max;
        private SqlParameter _G_SH_NM_Status;
        private SqlParameter _G_SH_NM_Count;
        private SqlParameter _G_SH_NM_Max;
        private SqlParameter _G_LO_IS_Status;
        private SqlParameter _G_LO_IS_Count;
        private SqlParameter _G_LO_IS_Max;
        private SqlParameter _G_SO_VO_Status;
        private SqlParameter _G_SO_VO_Count;
        private SqlParameter _G_SO_VO_Max;
        private SqlParameter _G_CU_TI_Status;
        private SqlParameter _G_CU_TI_Count;
        private SqlParameter _G_CU_TI_Max;
        private SqlParameter _G_ED_TI_Status;
        private SqlParameter _G_ED_TI_Count;
        private SqlParameter _G_ED_TI_Max;
        private SqlParameter _G_FA_TI_Status;
        private SqlParameter _G_FA_TI_Count;
        private SqlParameter _G_FA_TI_Max;
        private SqlParameter _G_SU_TI_Status;
        private SqlParameter _G_SU_TI_Count;
        private SqlParameter _G_SU_TI_Max;
        private SqlParameter _G_SO_TI_Status;
        private SqlParameter _G_SO_TI_Count;
        private SqlParameter _G_SO_TI_Max;
        private SqlParameter _UnTessFc_Status;
        private SqlParameter _UnTessFc_Count;
        private SqlParameter _UnTessFc_Max;
        private SqlParameter _DegenEd_Status;
        private SqlParameter _DegenEd_Count;
        private SqlParameter _DegenEd_Max;
        private SqlParameter _DegenFc_Status;
        private SqlParameter _DegenFc_Count;
        private SqlParameter _DegenFc_Max;
        private SqlParameter _DegenSol_Status;
        private SqlParameter _DegenSol_Count;
        private SqlParameter _DegenSol_Max;
        private SqlParameter _EmptyMdl_Status;
        private SqlParameter _EmptyMdl_Count;
        private SqlParameter _EmptyMdl_Max;
        private SqlParameter _G_SH_FR_Status;
        private SqlParameter _G_SH_FR_Count;
        private SqlParameter _G_SH_FR_Max;
        /// <summary>
        /// This is the last triple. A new check needs a field, a constructor block and a public
        /// property, because the reflection loops in InsertDataIntoTable see only public
        /// properties.
        /// </summary>
        private SqlParameter _OvrUsdFc_Status;
        private SqlParameter _OvrUsdFc_Count;
        private SqlParameter _OvrUsdFc_Max;


        /// <summary>
        /// Creates every parameter as an input parameter with the value DBNull. Any column that no
        /// checker fills is still added to the command with NULL, but the INSERT text never
        /// references it. NVarChar parameters are created without a size, so ADO.NET takes the size
        /// from the value assigned later.
        /// </summary>
        public CadiqVerStpResultsToTable_cls()
        {
            // Id and PUID are the only parameters marked not nullable. InsertDataIntoTable always
            // gives them a value before the command runs.
            SqlParameter param_Id = new SqlParameter("@Id", SqlDbType.UniqueIdentifier);
            // Input is the SqlParameter default, so this line changes no behaviour. The value is
            // only sent and is never read back after ExecuteNonQuery.
            param_Id.Direction = ParameterDirection.Input;
            // IsNullable does not stop DBNull from being sent. If Id were left at DBNull, the
            // server's column definition, not this flag, would decide whether the insert fails.
            param_Id.IsNullable = false;
            // DBNull.Value, not a C# null, is what stands for SQL NULL. A parameter whose Value is
            // null is treated as not supplied, and a statement that uses it fails with a
            // SqlException.
            param_Id.Value = DBNull.Value;
            Id = param_Id;
            SqlParameter param_PUID = new SqlParameter("@PUID", SqlDbType.NVarChar);
            param_PUID.Direction = ParameterDirection.Input;
            param_PUID.IsNullable = false;
            param_PUID.Value = DBNull.Value;
            PUID = param_PUID;
            // The parameter name uses underscores, but the column it feeds is
            // [LT-Settings-Version]. The column list in InsertDataIntoTable spells out that
            // mapping.
            SqlParameter param_LT_Settings_Version = new SqlParameter("@LT_Settings_Version", SqlDbType.NVarChar);
            param_LT_Settings_Version.Direction = ParameterDirection.Input;
            param_LT_Settings_Version.IsNullable = true;
            param_LT_Settings_Version.Value = DBNull.Value;
            LT_Settings_Version = param_LT_Settings_Version;
            // PacketName stays DBNull only until InsertDataIntoTable copies in the global job's
            // packet name. If that name is null, Value becomes null rather than DBNull, and the
            // INSERT, which references @PacketName, fails with a SqlException that ends in the
            // warning path.
            SqlParameter param_PacketName = new SqlParameter("@PacketName", SqlDbType.NVarChar);
            param_PacketName.Direction = ParameterDirection.Input;
            param_PacketName.IsNullable = true;
            param_PacketName.Value = DBNull.Value;
            PacketName = param_PacketName;
            // RT holds the runtime as a Float and stays NULL when no runtime is passed in.
            SqlParameter param_RT = new SqlParameter("@RT", SqlDbType.Float);
            param_RT.Direction = ParameterDirection.Input;
            param_RT.IsNullable = true;
            param_RT.Value = DBNull.Value;
            RT = param_RT;
            // From here on the parameters come in triples per check. The names must match the
            // checker's table names once "-" is turned into "_", or the checker is reported as
            // missing from the table.
            SqlParameter param_G_FA_EM_Status = new SqlParameter("@G_FA_EM_Status", SqlDbType.NVarChar);
            param_G_FA_EM_Status.Direction = ParameterDirection.Input;
            param_G_FA_EM_Status.IsNullable = true;
            param_G_FA_EM_Status.Value = DBNull.Value;
            G_FA_EM_Status = param_G_FA_EM_Status;
            // Count parameters are Int. A value above 2147483647, or text that is not a number,
            // fails only when ExecuteNonQuery converts it, and that conversion error is not a
            // SqlException.
            SqlParameter param_G_FA_EM_Count = new SqlParameter("@G_FA_EM_Count", SqlDbType.Int);
            param_G_FA_EM_Count.Direction = ParameterDirection.Input;
            param_G_FA_EM_Count.IsNullable = true;
            param_G_FA_EM_Count.Value = DBNull.Value;
            G_FA_EM_Count = param_G_FA_EM_Count;
            // Max parameters are Float (a double). This lets them hold both the parsed Extreme
            // value and the int.MinValue marker that InsertDataIntoTable uses for unparsable text,
            // which the table stores as -2147483648.
            SqlParameter param_G_FA_EM_Max = new SqlParameter("@G_FA_EM_Max", SqlDbType.Float);
            param_G_FA_EM_Max.Direction = ParameterDirection.Input;
            param_G_FA_EM_Max.IsNullable = true;
            param_G_FA_EM_Max.Value = DBNull.Value;
            G_FA_EM_Max = param_G_FA_EM_Max;
            // The blocks follow the field order, but the order in which they are created has no
            // effect. Matching is by name, and the order of columns in the INSERT comes from the
            // checker loop.
            SqlParameter param_EmbedShs_Status = new SqlParameter("@EmbedShs_Status", SqlDbType.NVarChar);
            param_EmbedShs_Status.Direction = ParameterDirection.Input;
            param_EmbedShs_Status.IsNullable = true;
            param_EmbedShs_Status.Value = DBNull.Value;
            EmbedShs_Status = param_EmbedShs_Status;
            SqlParameter param_EmbedShs_Count = new SqlParameter("@EmbedShs_Count", SqlDbType.Int);
            param_EmbedShs_Count.Direction = ParameterDirection.Input;
            param_EmbedShs_Count.IsNullable = true;
            param_EmbedShs_Count.Value = DBNull.Value;
            EmbedShs_Count = param_EmbedShs_Count;
            SqlParameter param_EmbedShs_Max = new SqlParameter("@EmbedShs_Max", SqlDbType.Float);
            param_EmbedShs_Max.Direction = ParameterDirection.Input;
            param_EmbedShs_Max.IsNullable = true;
            param_EmbedShs_Max.Value = DBNull.Value;
            EmbedShs_Max = param_EmbedShs_Max;
            // An unmatched parameter is still sent at DBNull. Because its column is left out of
            // the INSERT list, the stored row gets the column's own default or NULL, not this
            // value.
            SqlParameter param_G_SO_EM_Status = new SqlParameter("@G_SO_EM_Status", SqlDbType.NVarChar);
            param_G_SO_EM_Status.Direction = ParameterDirection.Input;
            param_G_SO_EM_Status.IsNullable = true;
            param_G_SO_EM_Status.Value = DBNull.Value;
            G_SO_EM_Status = param_G_SO_EM_Status;
            SqlParameter param_G_SO_EM_Count = new SqlParameter("@G_SO_EM_Count", SqlDbType.Int);
            param_G_SO_EM_Count.Direction = ParameterDirection.Input;
            param_G_SO_EM_Count.IsNullable = true;
            param_G_SO_EM_Count.Value = DBNull.Value;
            G_SO_EM_Count = param_G_SO_EM_Count;
            SqlParameter param_G_SO_EM_Max = new SqlParameter("@G_SO_EM_Max", SqlDbType.Float);
            param_G_SO_EM_Max.Direction = ParameterDirection.Input;
            param_G_SO_EM_Max.IsNullable = true;
            param_G_SO_EM_Max.Value = DBNull.Value;
            G_SO_EM_Max = param_G_SO_EM_Max;
            SqlParameter param_G_CU_CR_Status = new SqlParameter("@G_CU_CR_Status", SqlDbType.NVarChar);
            param_G_CU_CR_Status.Direction = ParameterDirection.Input;
            param_G_CU_CR_Status.IsNullable = true;
            param_G_CU_CR_Status.Value = DBNull.Value;
            G_CU_CR_Status = param_G_CU_CR_Status;
            SqlParameter param_G_CU_CR_Count = new SqlParameter("@G_CU_CR_Count", SqlDbType.Int);
            param_G_CU_CR_Count.Direction = ParameterDirection.Input;
            param_G_CU_CR_Count.IsNullable = true;
            param_G_CU_CR_Count.Value = DBNull.Value;
            G_CU_CR_Count = param_G_CU_CR_Count;
            SqlParameter param_G_CU_CR_Max = new SqlParameter("@G_CU_CR_Max", SqlDbType.Float);
            param_G_CU_CR_Max.Direction = ParameterDirection.Input;
            param_G_CU_CR_Max.IsNullable = true;
            param_G_CU_CR_Max.Value = DBNull.Value;
            G_CU_CR_Max = param_G_CU_CR_Max;
            SqlParameter param_G_CU_HD_Status = new SqlParameter("@G_CU_HD_Status", SqlDbType.NVarChar);
            param_G_CU_HD_Status.Direction = ParameterDirection.Input;
            param_G_CU_HD_Status.IsNullable = true;
            param_G_CU_HD_Status.Value = DBNull.Value;
            G_CU_HD_Status = param_G_CU_HD_Status;
            SqlParameter param_G_CU_HD_Count = new SqlParameter("@G_CU_HD_Count", SqlDbType.Int);
            param_G_CU_HD_Count.Direction = ParameterDirection.Input;
            param_G_CU_HD_Count.IsNullable = true;
            param_G_CU_HD_Count.Value = DBNull.Value;
            G_CU_HD_Count = param_G_CU_HD_Count;
            SqlParameter param_G_CU_HD_Max = new SqlParameter("@G_CU_HD_Max", SqlDbType.Float);
            param_G_CU_HD_Max.Direction = ParameterDirection.Input;
            param_G_CU_HD_Max.IsNullable = true;
            param_G_CU_HD_Max.Value = DBNull.Value;
            G_CU_HD_Max = param_G_CU_HD_Max;
            SqlParameter param_G_SU_HD_Status = new SqlParameter("@G_SU_HD_Status", SqlDbType.NVarChar);
            param_G_SU_HD_Status.Direction = ParameterDirection.Input;
            param_G_SU_HD_Status.IsNullable = true;
            param_G_SU_HD_Status.Value = DBNull.Value;
            G_SU_HD_Status = param_G_SU_HD_Status;
            SqlParameter param_G_SU_HD_Count = new SqlParameter("@G_SU_HD_Count", SqlDbType.Int);
            param_G_SU_HD_Count.Direction = ParameterDirection.Input;
            param_G_SU_HD_Count.IsNullable = true;
            param_G_SU_HD_Count.Value = DBNull.Value;
            G_SU_HD_Count = param_G_SU_HD_Count;
            SqlParameter param_G_SU_HD_Max = new SqlParameter("@G_SU_HD_Max", SqlDbType.Float);
            param_G_SU_HD_Max.Direction = ParameterDirection.Input;
            param_G_SU_HD_Max.IsNullable = true;
            param_G_SU_HD_Max.Value = DBNull.Value;
            G_SU_HD_Max = param_G_SU_HD_Max;
            SqlParameter param_G_FA_IS_Status = new SqlParameter("@G_FA_IS_Status", SqlDbType.NVarChar);
            param_G_FA_IS_Status.Direction = ParameterDirection.Input;
            param_G_FA_IS_Status.IsNullable = true;
            param_G_FA_IS_Status.Value = DBNull.Value;
            G_FA_IS_Status = param_G_FA_IS_Status;
            SqlParameter param_G_FA_IS_Count = new SqlParameter("@G_FA_IS_Count", SqlDbType.Int);
            param_G_FA_IS_Count.Direction = ParameterDirection.Input;
            param_G_FA_IS_Count.IsNullable = true;
            param_G_FA_IS_Count.Value = DBNull.Value;
            G_FA_IS_Count = param_G_FA_IS_Count;
            SqlParameter param_G_FA_IS_Max = new SqlParameter("@G_FA_IS_Max", SqlDbType.Float);
            param_G_FA_IS_Max.Direction = ParameterDirection.Input;
            param_G_FA_IS_Max.IsNullable = true;
            param_G_FA_IS_Max.Value = DBNull.Value;
            G_FA_IS_Max = param_G_FA_IS_Max;
            SqlParameter param_G_FA_EG_Status = new SqlParameter("@G_FA_EG_Status", SqlDbType.NVarChar);
            param_G_FA_EG_Status.Direction = ParameterDirection.Input;
            param_G_FA_EG_Status.IsNullable = true;
            param_G_FA_EG_Status.Value = DBNull.Value;
            G_FA_EG_Status = param_G_FA_EG_Status;
            SqlParameter param_G_FA_EG_Count = new SqlParameter("@G_FA_EG_Count", SqlDbType.Int);
            param_G_FA_EG_Count.Direction = ParameterDirection.Input;
            param_G_FA_EG_Count.IsNullable = true;
            param_G_FA_EG_Count.Value = DBNull.Value;
            G_FA_EG_Count = param_G_FA_EG_Count;
            SqlParameter param_G_FA_EG_Max = new SqlParameter("@G_FA_EG_Max", SqlDbType.Float);
            param_G_FA_EG_Max.Direction = ParameterDirection.Input;
            param_G_FA_EG_Max.IsNullable = true;
            param_G_FA_EG_Max.Value = DBNull.Value;
            G_FA_EG_Max = param_G_FA_EG_Max;
            SqlParameter param_G_LO_LG_Status = new SqlParameter("@G_LO_LG_Status", SqlDbType.NVarChar);
            param_G_LO_LG_Status.Direction = ParameterDirection.Input;
            param_G_LO_LG_Status.IsNullable = true;
            param_G_LO_LG_Status.Value = DBNull.Value;
            G_LO_LG_Status = param_G_LO_LG_Status;
            SqlParameter param_G_LO_LG_Count = new SqlParameter("@G_LO_LG_Count", SqlDbType.Int);
            param_G_LO_LG_Count.Direction = ParameterDirection.Input;
            param_G_LO_LG_Count.IsNullable = true;
            param_G_LO_LG_Count.Value = DBNull.Value;
            G_LO_LG_Count = param_G_LO_LG_Count;
            SqlParameter param_G_LO_LG_Max = new SqlParameter("@G_LO_LG_Max", SqlDbType.Float);
            param_G_LO_LG_Max.Direction = ParameterDirection.Input;
            param_G_LO_LG_Max.IsNullable = true;
            param_G_LO_LG_Max.Value = DBNull.Value;
            G_LO_LG_Max = param_G_LO_LG_Max;
            SqlParameter param_G_SH_LG_Status = new SqlParameter("@G_SH_LG_Status", SqlDbType.NVarChar);
            param_G_SH_LG_Status.Direction = ParameterDirection.Input;
            param_G_SH_LG_Status.IsNullable = true;
            param_G_SH_LG_Status.Value = DBNull.Value;
            G_SH_LG_Status = param_G_SH_LG_Status;
            SqlParameter param_G_SH_LG_Count = new SqlParameter("@G_SH_LG_Count", SqlDbType.Int);
            param_G_SH_LG_Count.Direction = ParameterDirection.Input;
            param_G_SH_LG_Count.IsNullable = true;
            param_G_SH_LG_Count.Value = DBNull.Value;
            G_SH_LG_Count = param_G_SH_LG_Count;
            SqlParameter param_G_SH_LG_Max = new SqlParameter("@G_SH_LG_Max", SqlDbType.Float);
            param_G_SH_LG_Max.Direction = ParameterDirection.Input;
            param_G_SH_LG_Max.IsNullable = true;
            param_G_SH_LG_Max.Value = DBNull.Value;
            G_SH_LG_Max = param_G_SH_LG_Max;
            SqlParameter param_G_SU_LG_Status = new SqlParameter("@G_SU_LG_Status", SqlDbType.NVarChar);
            param_G_SU_LG_Status.Direction = ParameterDirection.Input;
            param_G_SU_LG_Status.IsNullable = true;
            param_G_SU_LG_Status.Value = DBNull.Value;
            G_SU_LG_Status = param_G_SU_LG_Status;
            SqlParameter param_G_SU_LG_Count = new SqlParameter("@G_SU_LG_Count", SqlDbType.Int);
            param_G_SU_LG_Count.Direction = ParameterDirection.Input;
            param_G_SU_LG_Count.IsNullable = true;
            param_G_SU_LG_Count.Value = DBNull.Value;
            G_SU_LG_Count = param_G_SU_LG_Count;
            SqlParameter param_G_SU_LG_Max = new SqlParameter("@G_SU_LG_Max", SqlDbType.Float);
            param_G_SU_LG_Max.Direction = ParameterDirection.Input;
            param_G_SU_LG_Max.IsNullable = true;
            param_G_SU_LG_Max.Value = DBNull.Value;
            G_SU_LG_Max = param_G_SU_LG_Max;
            SqlParameter param_G_CU_LG_Status = new SqlParameter("@G_CU_LG_Status", SqlDbType.NVarChar);
            param_G_CU_LG_Status.Direction = ParameterDirection.Input;
            param_G_CU_LG_Status.IsNullable = true;
            param_G_CU_LG_Status.Value = DBNull.Value;
            G_CU_LG_Status = param_G_CU_LG_Status;
            SqlParameter param_G_CU_LG_Count = new SqlParameter("@G_CU_LG_Count", SqlDbType.Int);
            param_G_CU_LG_Count.Direction = ParameterDirection.Input;
            param_G_CU_LG_Count.IsNullable = true;
            param_G_CU_LG_Count.Value = DBNull.Value;
            G_CU_LG_Count = param_G_CU_LG_Count;
            SqlParameter param_G_CU_LG_Max = new SqlParameter("@G_CU_LG_Max", SqlDbType.Float);
            param_G_CU_LG_Max.Direction = ParameterDirection.Input;
            param_G_CU_LG_Max.IsNullable = true;
            param_G_CU_LG_Max.Value = DBNull.Value;
            G_CU_LG_Max = param_G_CU_LG_Max;
            SqlParameter param_G_FA_VG_Status = new SqlParameter("@G_FA_VG_Status", SqlDbType.NVarChar);
            param_G_FA_VG_Status.Direction = ParameterDirection.Input;
            param_G_FA_VG_Status.IsNullable = true;
            param_G_FA_VG_Status.Value = DBNull.Value;
            G_FA_VG_Status = param_G_FA_VG_Status;
            SqlParameter param_G_FA_VG_Count = new SqlParameter("@G_FA_VG_Count", SqlDbType.Int);
            param_G_FA_VG_Count.Direction = ParameterDirection.Input;
            param_G_FA_VG_Count.IsNullable = true;
            param_G_FA_VG_Count.Value = DBNull.Value;
            G_FA_VG_Count = param_G_FA_VG_Count;
            SqlParameter param_G_FA_VG_Max = new SqlParameter("@G_FA_VG_Max", SqlDbType.Float);
            param_G_FA_VG_Max.Direction = ParameterDirection.Input;
            param_G_FA_VG_Max.IsNullable = true;
            param_G_FA_VG_Max.Value = DBNull.Value;
            G_FA_VG_Max = param_G_FA_VG_Max;
            SqlParameter param_G_CU_NT_Status = new SqlParameter("@G_CU_NT_Status", SqlDbType.NVarChar);
            param_G_CU_NT_Status.Direction = ParameterDirection.Input;
            param_G_CU_NT_Status.IsNullable = true;
            param_G_CU_NT_Status.Value = DBNull.Value;
            G_CU_NT_Status = param_G_CU_NT_Status;
            SqlParameter param_G_CU_NT_Count = new SqlParameter("@G_CU_NT_Count", SqlDbType.Int);
            param_G_CU_NT_Count.Direction = ParameterDirection.Input;
            param_G_CU_NT_Count.IsNullable = true;
            param_G_CU_NT_Count.Value = DBNull.Value;
            G_CU_NT_Count = param_G_CU_NT_Count;
            SqlParameter param_G_CU_NT_Max = new SqlParameter("@G_CU_NT_Max", SqlDbType.Float);
            param_G_CU_NT_Max.Direction = ParameterDirection.Input;
            param_G_CU_NT_Max.IsNullable = true;
            param_G_CU_NT_Max.Value = DBNull.Value;
            G_CU_NT_Max = param_G_CU_NT_Max;
            SqlParameter param_G_SH_NM_Status = new SqlParameter("@G_SH_NM_Status", SqlDbType.NVarChar);
            param_G_SH_NM_Status.Direction = ParameterDirection.Input;
            param_G_SH_NM_Status.IsNullable = true;
            param_G_SH_NM_Status.Value = DBNull.Value;
            G_SH_NM_Status = param_G_SH_NM_Status;
            SqlParameter param_G_SH_NM_Count = new SqlParameter("@G_SH_NM_Count", SqlDbType.Int);
            param_G_SH_NM_Count.Direction = ParameterDirection.Input;
            param_G_SH_NM_Count.IsNullable = true;
            param_G_SH_NM_Count.Value = DBNull.Value;
            G_SH_NM_Count = param_G_SH_NM_Count;
            SqlParameter param_G_SH_NM_Max = new SqlParameter("@G_SH_NM_Max", SqlDbType.Float);
            param_G_SH_NM_Max.Direction = ParameterDirection.Input;
            param_G_SH_NM_Max.IsNullable = true;
            param_G_SH_NM_Max.Value = DBNull.Value;
            G_SH_NM_Max = param_G_SH_NM_Max;
            SqlParameter param_G_LO_IS_Status = new SqlParameter("@G_LO_IS_Status", SqlDbType.NVarChar);
            param_G_LO_IS_Status.Direction = ParameterDirection.Input;
            param_G_LO_IS_Status.IsNullable = true;
            param_G_LO_IS_Status.Value = DBNull.Value;
            G_LO_IS_Status = param_G_LO_IS_Status;
            SqlParameter param_G_LO_IS_Count = new SqlParameter("@G_LO_IS_Count", SqlDbType.Int);
            param_G_LO_IS_Count.Direction = ParameterDirection.Input;
            param_G_LO_IS_Count.IsNullable = true;
            param_G_LO_IS_Count.Value = DBNull.Value;
            G_LO_IS_Count = param_G_LO_IS_Count;
            SqlParameter param_G_LO_IS_Max = new SqlParameter("@G_LO_IS_Max", SqlDbType.Float);
            param_G_LO_IS_Max.Direction = ParameterDirection.Input;
            param_G_LO_IS_Max.IsNullable = true;
            param_G_LO_IS_Max.Value = DBNull.Value;
            G_LO_IS_Max = param_G_LO_IS_Max;
            SqlParameter param_G_SO_VO_Status = new SqlParameter("@G_SO_VO_Status", SqlDbType.NVarChar);
            param_G_SO_VO_Status.Direction = ParameterDirection.Input;
            param_G_SO_VO_Status.IsNullable = true;
            param_G_SO_VO_Status.Value = DBNull.Value;
            G_SO_VO_Status = param_G_SO_VO_Status;
            SqlParameter param_G_SO_VO_Count = new SqlParameter("@G_SO_VO_Count", SqlDbType.Int);
            param_G_SO_VO_Count.Direction = ParameterDirection.Input;
            param_G_SO_VO_Count.IsNullable = true;
            param_G_SO_VO_Count.Value = DBNull.Value;
            G_SO_VO_Count = param_G_SO_VO_Count;
            SqlParameter param_G_SO_VO_Max = new SqlParameter("@G_SO_VO_Max", SqlDbType.Float);
            param_G_SO_VO_Max.Direction = ParameterDirection.Input;
            param_G_SO_VO_Max.IsNullable = true;
            param_G_SO_VO_Max.Value = DBNull.Value;
            G_SO_VO_Max = param_G_SO_VO_Max;
            SqlParameter param_G_CU_TI_Status = new SqlParameter("@G_CU_TI_Status", SqlDbType.NVarChar);
            param_G_CU_TI_Status.Direction = ParameterDirection.Input;
            param_G_CU_TI_Status.IsNullable = true;
            param_G_CU_TI_Status.Value = DBNull.Value;
            G_CU_TI_Status = param_G_CU_TI_Status;
            SqlParameter param_G_CU_TI_Count = new SqlParameter("@G_CU_TI_Count", SqlDbType.Int);
            param_G_CU_TI_Count.Direction = ParameterDirection.Input;
            param_G_CU_TI_Count.IsNullable = true;
            param_G_CU_TI_Count.Value = DBNull.Value;
            G_CU_TI_Count = param_G_CU_TI_Count;
            SqlParameter param_G_CU_TI_Max = new SqlParameter("@G_CU_TI_Max", SqlDbType.Float);
            param_G_CU_TI_Max.Direction = ParameterDirection.Input;
            param_G_CU_TI_Max.IsNullable = true;
            param_G_CU_TI_Max.Value = DBNull.Value;
            G_CU_TI_Max = param_G_CU_TI_Max;
            SqlParameter param_G_ED_TI_Status = new SqlParameter("@G_ED_TI_Status", SqlDbType.NVarChar);
            param_G_ED_TI_Status.Direction = ParameterDirection.Input;
            param_G_ED_TI_Status.IsNullable = true;
            param_G_ED_TI_Status.Value = DBNull.Value;
            G_ED_TI_Status = param_G_ED_TI_Status;
            SqlParameter param_G_ED_TI_Count = new SqlParameter("@G_ED_TI_Count", SqlDbType.Int);
            param_G_ED_TI_Count.Direction = ParameterDirection.Input;
            param_G_ED_TI_Count.IsNullable = true;
            param_G_ED_TI_Count.Value = DBNull.Value;
            G_ED_TI_Count = param_G_ED_TI_Count;
            SqlParameter param_G_ED_TI_Max = new SqlParameter("@G_ED_TI_Max", SqlDbType.Float);
            param_G_ED_TI_Max.Direction = ParameterDirection.Input;
            param_G_ED_TI_Max.IsNullable = true;
            param_G_ED_TI_Max.Value = DBNull.Value;
            G_ED_TI_Max = param_G_ED_TI_Max;
            SqlParameter param_G_FA_TI_Status = new SqlParameter("@G_FA_TI_Status", SqlDbType.NVarChar);
            param_G_FA_TI_Status.Direction = ParameterDirection.Input;
            param_G_FA_TI_Status.IsNullable = true;
            param_G_FA_TI_Status.Value = DBNull.Value;
            G_FA_TI_Status = param_G_FA_TI_Status;
            SqlParameter param_G_FA_TI_Count = new SqlParameter("@G_FA_TI_Count", SqlDbType.Int);
            param_G_FA_TI_Count.Direction = ParameterDirection.Input;
            param_G_FA_TI_Count.IsNullable = true;
            param_G_FA_TI_Count.Value = DBNull.Value;
            G_FA_TI_Count = param_G_FA_TI_Count;
            SqlParameter param_G_FA_TI_Max = new SqlParameter("@G_FA_TI_Max", SqlDbType.Float);
            param_G_FA_TI_Max.Direction = ParameterDirection.Input;
            param_G_FA_TI_Max.IsNullable = true;
            param_G_FA_TI_Max.Value = DBNull.Value;
            G_FA_TI_Max = param_G_FA_TI_Max;
            SqlParameter param_G_SU_TI_Status = new SqlParameter("@G_SU_TI_Status", SqlDbType.NVarChar);
            param_G_SU_TI_Status.Direction = ParameterDirection.Input;
            param_G_SU_TI_Status.IsNullable = true;
            param_G_SU_TI_Status.Value = DBNull.Value;
            G_SU_TI_Status = param_G_SU_TI_Status;
            SqlParameter param_G_SU_TI_Count = new SqlParameter("@G_SU_TI_Count", SqlDbType.Int);
            param_G_SU_TI_Count.Direction = ParameterDirection.Input;
            param_G_SU_TI_Count.IsNullable = true;
            param_G_SU_TI_Count.Value = DBNull.Value;
            G_SU_TI_Count = param_G_SU_TI_Count;
            SqlParameter param_G_SU_TI_Max = new SqlParameter("@G_SU_TI_Max", SqlDbType.Float);
            param_G_SU_TI_Max.Direction = ParameterDirection.Input;
            param_G_SU_TI_Max.IsNullable = true;
            param_G_SU_TI_Max.Value = DBNull.Value;
            G_SU_TI_Max = param_G_SU_TI_Max;
            SqlParameter param_G_SO_TI_Status = new SqlParameter("@G_SO_TI_Status", SqlDbType.NVarChar);
            param_G_SO_TI_Status.Direction = ParameterDirection.Input;
            param_G_SO_TI_Status.IsNullable = true;
            param_G_SO_TI_Status.Value = DBNull.Value;
            G_SO_TI_Status = param_G_SO_TI_Status;
            SqlParameter param_G_SO_TI_Count = new SqlParameter("@G_SO_TI_Count", SqlDbType.Int);
            param_G_SO_TI_Count.Direction = ParameterDirection.Input;
            param_G_SO_TI_Count.IsNullable = true;
            param_G_SO_TI_Count.Value = DBNull.Value;
            G_SO_TI_Count = param_G_SO_TI_Count;
            SqlParameter param_G_SO_TI_Max = new SqlParameter("@G_SO_TI_Max", SqlDbType.Float);
            param_G_SO_TI_Max.Direction = ParameterDirection.Input;
            param_G_SO_TI_Max.IsNullable = true;
            param_G_SO_TI_Max.Value = DBNull.Value;
            G_SO_TI_Max = param_G_SO_TI_Max;
            SqlParameter param_UnTessFc_Status = new SqlParameter("@UnTessFc_Status", SqlDbType.NVarChar);
            param_UnTessFc_Status.Direction = ParameterDirection.Input;
            param_UnTessFc_Status.IsNullable = true;
            param_UnTessFc_Status.Value = DBNull.Value;
            UnTessFc_Status = param_UnTessFc_Status;
            SqlParameter param_UnTessFc_Count = new SqlParameter("@UnTessFc_Count", SqlDbType.Int);
            param_UnTessFc_Count.Direction = ParameterDirection.Input;
            param_UnTessFc_Count.IsNullable = true;
            param_UnTessFc_Count.Value = DBNull.Value;
            UnTessFc_Count = param_UnTessFc_Count;
            SqlParameter param_UnTessFc_Max = new SqlParameter("@UnTessFc_Max", SqlDbType.Float);
            param_UnTessFc_Max.Direction = ParameterDirection.Input;
            param_UnTessFc_Max.IsNullable = true;
            param_UnTessFc_Max.Value = DBNull.Value;
            UnTessFc_Max = param_UnTessFc_Max;
            SqlParameter param_DegenEd_Status = new SqlParameter("@DegenEd_Status", SqlDbType.NVarChar);
            param_DegenEd_Status.Direction = ParameterDirection.Input;
            param_DegenEd_Status.IsNullable = true;
            param_DegenEd_Status.Value = DBNull.Value;
            DegenEd_Status = param_DegenEd_Status;
            SqlParameter param_DegenEd_Count = new SqlParameter("@DegenEd_Count", SqlDbType.Int);
            param_DegenEd_Count.Direction = ParameterDirection.Input;
            param_DegenEd_Count.IsNullable = true;
            param_DegenEd_Count.Value = DBNull.Value;
            DegenEd_Count = param_DegenEd_Count;
            SqlParameter param_DegenEd_Max = new SqlParameter("@DegenEd_Max", SqlDbType.Float);
            param_DegenEd_Max.Direction = ParameterDirection.Input;
            param_DegenEd_Max.IsNullable = true;
            param_DegenEd_Max.Value = DBNull.Value;
            DegenEd_Max = param_DegenEd_Max;
            SqlParameter param_DegenFc_Status = new SqlParameter("@DegenFc_Status", SqlDbType.NVarChar);
            param_DegenFc_Status.Direction = ParameterDirection.Input;
            param_DegenFc_Status.IsNullable = true;
            param_DegenFc_Status.Value = DBNull.Value;
            DegenFc_Status = param_DegenFc_Status;
            SqlParameter param_DegenFc_Count = new SqlParameter("@DegenFc_Count", SqlDbType.Int);
            param_DegenFc_Count.Direction = ParameterDirection.Input;
            param_DegenFc_Count.IsNullable = true;
            param_DegenFc_Count.Value = DBNull.Value;
            DegenFc_Count = param_DegenFc_Count;
            SqlParameter param_DegenFc_Max = new SqlParameter("@DegenFc_Max", SqlDbType.Float);
            param_DegenFc_Max.Direction = ParameterDirection.Input;
            param_DegenFc_Max.IsNullable = true;
            param_DegenFc_Max.Value = DBNull.Value;
            DegenFc_Max = param_DegenFc_Max;
            SqlParameter param_DegenSol_Status = new SqlParameter("@DegenSol_Status", SqlDbType.NVarChar);
            param_DegenSol_Status.Direction = ParameterDirection.Input;
            param_DegenSol_Status.IsNullable = true;
            param_DegenSol_Status.Value = DBNull.Value;
            DegenSol_Status = param_DegenSol_Status;
            SqlParameter param_DegenSol_Count = new SqlParameter("@DegenSol_Count", SqlDbType.Int);
            param_DegenSol_Count.Direction = ParameterDirection.Input;
            param_DegenSol_Count.IsNullable = true;
            param_DegenSol_Count.Value = DBNull.Value;
            DegenSol_Count = param_DegenSol_Count;
            SqlParameter param_DegenSol_Max = new SqlParameter("@DegenSol_Max", SqlDbType.Float);
            param_DegenSol_Max.Direction = ParameterDirection.Input;
            param_DegenSol_Max.IsNullable = true;
            param_DegenSol_Max.Value = DBNull.Value;
            DegenSol_Max = param_DegenSol_Max;
            SqlParameter param_EmptyMdl_Status = new SqlParameter("@EmptyMdl_Status", SqlDbType.NVarChar);
            param_EmptyMdl_Status.Direction = ParameterDirection.Input;
            param_EmptyMdl_Status.IsNullable = true;
            param_EmptyMdl_Status.Value = DBNull.Value;
            EmptyMdl_Status = param_EmptyMdl_Status;
            SqlParameter param_EmptyMdl_Count = new SqlParameter("@EmptyMdl_Count", SqlDbType.Int);
            param_EmptyMdl_Count.Direction = ParameterDirection.Input;
            param_EmptyMdl_Count.IsNullable = true;
            param_EmptyMdl_Count.Value = DBNull.Value;
            EmptyMdl_Count = param_EmptyMdl_Count;
            SqlParameter param_EmptyMdl_Max = new SqlParameter("@EmptyMdl_Max", SqlDbType.Float);
            param_EmptyMdl_Max.Direction = ParameterDirection.Input;
            param_EmptyMdl_Max.IsNullable = true;
            param_EmptyMdl_Max.Value = DBNull.Value;
            EmptyMdl_Max = param_EmptyMdl_Max;
            SqlParameter param_G_SH_FR_Status = new SqlParameter("@G_SH_FR_Status", SqlDbType.NVarChar);
            param_G_SH_FR_Status.Direction = ParameterDirection.Input;
            param_G_SH_FR_Status.IsNullable = true;
            param_G_SH_FR_Status.Value = DBNull.Value;
            G_SH_FR_Status = param_G_SH_FR_Status;
            SqlParameter param_G_SH_FR_Count = new SqlParameter("@G_SH_FR_Count", SqlDbType.Int);
            param_G_SH_FR_Count.Direction = ParameterDirection.Input;
            param_G_SH_FR_Count.IsNullable = true;
            param_G_SH_FR_Count.Value = DBNull.Value;
            G_SH_FR_Count = param_G_SH_FR_Count;
            SqlParameter param_G_SH_FR_Max = new SqlParameter("@G_SH_FR_Max", SqlDbType.Float);
            param_G_SH_FR_Max.Direction = ParameterDirection.Input;
            param_G_SH_FR_Max.IsNullable = true;
            param_G_SH_FR_Max.Value = DBNull.Value;
            G_SH_FR_Max = param_G_SH_FR_Max;
            // This is the last block. After it every property holds a parameter, so neither
            // reflection loop meets a null unless a setter is later called with null.
            SqlParameter param_OvrUsdFc_Status = new SqlParameter("@OvrUsdFc_Status", SqlDbType.NVarChar);
            param_OvrUsdFc_Status.Direction = ParameterDirection.Input;
            param_OvrUsdFc_Status.IsNullable = true;
            param_OvrUsdFc_Status.Value = DBNull.Value;
            OvrUsdFc_Status = param_OvrUsdFc_Status;
            SqlParameter param_OvrUsdFc_Count = new SqlParameter("@OvrUsdFc_Count", SqlDbType.Int);
            param_OvrUsdFc_Count.Direction = ParameterDirection.Input;
            param_OvrUsdFc_Count.IsNullable = true;
            param_OvrUsdFc_Count.Value = DBNull.Value;
            OvrUsdFc_Count = param_OvrUsdFc_Count;
            SqlParameter param_OvrUsdFc_Max = new SqlParameter("@OvrUsdFc_Max", SqlDbType.Float);
            param_OvrUsdFc_Max.Direction = ParameterDirection.Input;
            param_OvrUsdFc_Max.IsNullable = true;
            param_OvrUsdFc_Max.Value = DBNull.Value;
            OvrUsdFc_Max = param_OvrUsdFc_Max;
        }

        /// <summary>
        /// Each property returns the same SqlParameter instance across calls. Values therefore
        /// carry over from one InsertDataIntoTable call to the next. A parameter can also belong to
        /// only one SqlParameterCollection at a time, so one instance serves one executed command.
        /// </summary>
        public SqlParameter Id
        {
            // The getter returns the stored instance itself. A caller that changes Value or
            // ParameterName through it changes what the next insert sends.
            get
            {
                return _Id;
            }
            // A replacement must keep the name @Id, because the fixed INSERT text names @Id
            // literally. If null is assigned here, InsertDataIntoTable throws a
            // NullReferenceException when it sets Id.Value, before any connection is opened.
            set
            {
                _Id = value;
            }
        }

        /// <summary>
        /// InsertDataIntoTable assigns a fixed literal to this parameter on every call, so any
        /// value set from outside is overwritten before the insert.
        /// </summary>
        public SqlParameter PUID
        {
            get
            {
                return _PUID;
            }
            set
            {
                _PUID = value;
            }
        }

        public SqlParameter LT_Settings_Version
        {
            get
            {
                return _LT_Settings_Version;
            }
            set
            {
                _LT_Settings_Version = value;
            }
        }
        /// <summary>
        /// Each insert overwrites this parameter from the globally held job, so a value set
        /// beforehand has no effect on the row.
        /// </summary>
        public SqlParameter PacketName
        {
            get
            {
                return _PacketName;
            }
            set
            {
                _PacketName = value;
            }
        }

        /// <summary>
        /// Each insert overwrites this parameter with either the runtime or DBNull.
        /// </summary>
        public SqlParameter RT
        {
            get
            {
                return _RT;
            }
            set
            {
                _RT = value;
            }
        }
        /// <summary>
        /// Check parameters are not reset between inserts. A value set by one call stays in the
        /// parameter even if a later checker list lacks this check, but the column is then left out
        /// of the INSERT text.
        /// </summary>
        public SqlParameter G_FA_EM_Status
        {
            get
            {
                return _G_FA_EM_Status;
            }
            set
            {
                _G_FA_EM_Status = value;
            }
        }

        /// <summary>
        /// The matching loop does not compare the property name; it reads the ParameterName held
        /// inside the instance. Renaming only the property keeps the mapping working, while
        /// renaming the parameter breaks it.
        /// </summary>
        public SqlParameter G_FA_EM_Count
        {
            get
            {
                return _G_FA_EM_Count;
            }
            set
            {
                _G_FA_EM_Count = value;
            }
        }

        /// <summary>
        /// This parameter receives one of three values: the parsed Extreme value, DBNull for N/A or
        /// void, or int.MinValue when parsing fails.
        /// </summary>
        public SqlParameter G_FA_EM_Max
        {
            get
            {
                return _G_FA_EM_Max;
            }
            set
            {
                _G_FA_EM_Max = value;
            }
        }

        public SqlParameter EmbedShs_Status
        {
            get
            {
                return _EmbedShs_Status;
            }
            set
            {
                _EmbedShs_Status = value;
            }
        }

        public SqlParameter EmbedShs_Count
        {
            get
            {
                return _EmbedShs_Count;
            }
            set
            {
                _EmbedShs_Count = value;
            }
        }

        public SqlParameter EmbedShs_Max
        {
            get
            {
                return _EmbedShs_Max;
            }
            set
            {
                _EmbedShs_Max = value;
            }
        }

        public SqlParameter G_SO_EM_Status
        {
            get
            {
                return _G_SO_EM_Status;
            }
            set
            {
                _G_SO_EM_Status = value;
            }
        }

        public SqlParameter G_SO_EM_Count
        {
            get
            {
                return _G_SO_EM_Count;
            }
            set
            {
                _G_SO_EM_Count = value;
            }
        }

        public SqlParameter G_SO_EM_Max
        {
            get
            {
                return _G_SO_EM_Max;
            }
            set
            {
                _G_SO_EM_Max = value;
            }
        }

        public SqlParameter G_CU_CR_Status
        {
            get
            {
                return _G_CU_CR_Status;
            }
            set
            {
                _G_CU_CR_Status = value;
            }
        }

        public SqlParameter G_CU_CR_Count
        {
            get
            {
                return _G_CU_CR_Count;
            }
            set
            {
                _G_CU_CR_Count = value;
            }
        }

        public SqlParameter G_CU_CR_Max
        {
            get
            {
                return _G_CU_CR_Max;
            }
            set
            {
                _G_CU_CR_Max = value;
            }
        }

        public SqlParameter G_CU_HD_Status
        {
            get
            {
                return _G_CU_HD_Status;
            }
            set
            {
                _G_CU_HD_Status = value;
            }
        }

        public SqlParameter G_CU_HD_Count
        {
            get
            {
                return _G_CU_HD_Count;
            }
            set
            {
                _G_CU_HD_Count = value;
            }
        }

        public SqlParameter G_CU_HD_Max
        {
            get
            {
                return _G_CU_HD_Max;
            }
            set
            {
                _G_CU_HD_Max = value;
            }
        }

        public SqlParameter G_SU_HD_Status
        {
            get
            {
                return _G_SU_HD_Status;
            }
            set
            {
                _G_SU_HD_Status = value;
            }
        }

        public SqlParameter G_SU_HD_Count
        {
            get
            {
                return _G_SU_HD_Count;
            }
            set
            {
                _G_SU_HD_Count = value;
            }
        }

        public SqlParameter G_SU_HD_Max
        {
            get
            {
                return _G_SU_HD_Max;
            }
            set
            {
                _G_SU_HD_Max = value;
            }
        }

        public SqlParameter G_FA_IS_Status
        {
            get
            {
                return _G_FA_IS_Status;
            }
            set
            {
                _G_FA_IS_Status = value;
            }
        }

        public SqlParameter G_FA_IS_Count
        {
            get
            {
                return _G_FA_IS_Count;
            }
            set
            {
                _G_FA_IS_Count = value;
            }
        }

        public SqlParameter G_FA_IS_Max
        {
            get
            {
                return _G_FA_IS_Max;
            }
            set
            {
                _G_FA_IS_Max = value;
            }
        }

        public SqlParameter G_FA_EG_Status
        {
            get
            {
                return _G_FA_EG_Status;
            }
            set
            {
                _G_FA_EG_Status = value;
            }
        }

        public SqlParameter G_FA_EG_Count
        {
            get
            {
                return _G_FA_EG_Count;
            }
            set
            {
                _G_FA_EG_Count = value;
            }
        }

        public SqlParameter G_FA_EG_Max
        {
            get
            {
                return _G_FA_EG_Max;
            }
            set
            {
                _G_FA_EG_Max = value;
            }
        }

        public SqlParameter G_LO_LG_Status
        {
            get
            {
                return _G_LO_LG_Status;
            }
            set
            {
                _G_LO_LG_Status = value;
            }
        }

        public SqlParameter G_LO_LG_Count
        {
            get
            {
                return _G_LO_LG_Count;
            }
            set
            {
                _G_LO_LG_Count = value;
            }
        }

        public SqlParameter G_LO_LG_Max
        {
            get
            {
                return _G_LO_LG_Max;
            }
            set
            {
                _G_LO_LG_Max = value;
            }
        }

        public SqlParameter G_SH_LG_Status
        {
            get
            {
                return _G_SH_LG_Status;
            }
            set
            {
                _G_SH_LG_Status = value;
            }
        }

        public SqlParameter G_SH_LG_Count
        {
            get
            {
                return _G_SH_LG_Count;
            }
            set
            {
                _G_SH_LG_Count = value;
            }
        }

        public SqlParameter G_SH_LG_Max
        {
            get
            {
                return _G_SH_LG_Max;
            }
            set
            {
                _G_SH_LG_Max = value;
            }
        }

        public SqlParameter G_SU_LG_Status
        {
            get
            {
                return _G_SU_LG_Status;
            }
            set
            {
                _G_SU_LG_Status = value;
            }
        }

        public SqlParameter G_SU_LG_Count
        {
            get
            {
                return _G_SU_LG_Count;
            }
            set
            {
                _G_SU_LG_Count = value;
            }
        }

        public SqlParameter G_SU_LG_Max
        {
            get
            {
                return _G_SU_LG_Max;
            }
            set
            {
                _G_SU_LG_Max = value;
            }
        }

        public SqlParameter G_CU_LG_Status
        {
            get
            {
                return _G_CU_LG_Status;
            }
            set
            {
                _G_CU_LG_Status = value;
            }
        }

        public SqlParameter G_CU_LG_Count
        {
            get
            {
                return _G_CU_LG_Count;
            }
            set
            {
                _G_CU_LG_Count = value;
            }
        }

        public SqlParameter G_CU_LG_Max
        {
            get
            {
                return _G_CU_LG_Max;
            }
            set
            {
                _G_CU_LG_Max = value;
            }
        }

        public SqlParameter G_FA_VG_Status
        {
            get
            {
                return _G_FA_VG_Status;
            }
            set
            {
                _G_FA_VG_Status = value;
            }
        }

        public SqlParameter G_FA_VG_Count
        {
            get
            {
                return _G_FA_VG_Count;
            }
            set
            {
                _G_FA_VG_Count = value;
            }
        }

        public SqlParameter G_FA_VG_Max
        {
            get
            {
                return _G_FA_VG_Max;
            }
            set
            {
                _G_FA_VG_Max = value;
            }
        }

        public SqlParameter G_CU_NT_Status
        {
            get
            {
                return _G_CU_NT_Status;
            }
            set
            {
                _G_CU_NT_Status = value;
            }
        }

        public SqlParameter G_CU_NT_Count
        {
            get
            {
                return _G_CU_NT_Count;
            }
            set
            {
                _G_CU_NT_Count = value;
            }
        }

        public SqlParameter G_CU_NT_Max
        {
            get
            {
                return _G_CU_NT_Max;
            }
            set
            {
                _G_CU_NT_Max = value;
            }
        }

        public SqlParameter G_SH_NM_Status
        {
            get
            {
                return _G_SH_NM_Status;
            }
            set
            {
                _G_SH_NM_Status = value;
            }
        }

        public SqlParameter G_SH_NM_Count
        {
            get
            {
                return _G_SH_NM_Count;
            }
            set
            {
                _G_SH_NM_Count = value;
            }
        }

        public SqlParameter G_SH_NM_Max
        {
            get
            {
                return _G_SH_NM_Max;
            }
            set
            {
                _G_SH_NM_Max = value;
            }
        }

        public SqlParameter G_LO_IS_Status
        {
            get
            {
                return _G_LO_IS_Status;
            }
            set
            {
                _G_LO_IS_Status = value;
            }
        }

        public SqlParameter G_LO_IS_Count
        {
            get
            {
                return _G_LO_IS_Count;
            }
            set
            {
                _G_LO_IS_Count = value;
            }
        }

        public SqlParameter G_LO_IS_Max
        {
            get
            {
                return _G_LO_IS_Max;
            }
            set
            {
                _G_LO_IS_Max = value;
            }
        }

        public SqlParameter G_SO_VO_Status
        {
            get
            {
                return _G_SO_VO_Status;
            }
            set
            {
                _G_SO_VO_Status = value;
            }
        }

        public SqlParameter G_SO_VO_Count
        {
            get
            {
                return _G_SO_VO_Count;
            }
            set
            {
                _G_SO_VO_Count = value;
            }
        }

        public SqlParameter G_SO_VO_Max
        {
            get
            {
                return _G_SO_VO_Max;
            }
            set
            {
                _G_SO_VO_Max = value;
            }
        }

        public SqlParameter G_CU_TI_Status
        {
            get
            {
                return _G_CU_TI_Status;
            }
            set
            {
                _G_CU_TI_Status = value;
            }
        }

        public SqlParameter G_CU_TI_Count
        {
            get
            {
                return _G_CU_TI_Count;
            }
            set
            {
                _G_CU_TI_Count = value;
            }
        }

        public SqlParameter G_CU_TI_Max
        {
            get
            {
                return _G_CU_TI_Max;
            }
            set
            {
                _G_CU_TI_Max = value;
            }
        }

        public SqlParameter G_ED_TI_Status
        {
            get
            {
                return _G_ED_TI_Status;
            }
            set
            {
                _G_ED_TI_Status = value;
            }
        }

        public SqlParameter G_ED_TI_Count
        {
            get
            {
                return _G_ED_TI_Count;
            }
            set
            {
                _G_ED_TI_Count = value;
            }
        }

        public SqlParameter G_ED_TI_Max
        {
            get
            {
                return _G_ED_TI_Max;
            }
            set
            {
                _G_ED_TI_Max = value;
            }
        }

        public SqlParameter G_FA_TI_Status
        {
            get
            {
                return _G_FA_TI_Status;
            }
            set
            {
                _G_FA_TI_Status = value;
            }
        }

        public SqlParameter G_FA_TI_Count
        {
            get
            {
                return _G_FA_TI_Count;
            }
            set
            {
                _G_FA_TI_Count = value;
            }
        }

        public SqlParameter G_FA_TI_Max
        {
            get
            {
                return _G_FA_TI_Max;
            }
            set
            {
                _G_FA_TI_Max = value;
            }
        }

        public SqlParameter G_SU_TI_Status
        {
            get
            {
                return _G_SU_TI_Status;
            }
            set
            {
                _G_SU_TI_Status = value;
            }
        }

        public SqlParameter G_SU_TI_Count
        {
            get
            {
                return _G_SU_TI_Count;
            }
            set
            {
                _G_SU_TI_Count = value;
            }
        }

        public SqlParameter G_SU_TI_Max
        {
            get
            {
                return _G_SU_TI_Max;
            }
            set
            {
                _G_SU_TI_Max = value;
            }
        }

        public SqlParameter G_SO_TI_Status
        {
            get
            {
                return _G_SO_TI_Status;
            }
            set
            {
                _G_SO_TI_Status = value;
            }
        }

        public SqlParameter G_SO_TI_Count
        {
            get
            {
                return _G_SO_TI_Count;
            }
            set
            {
                _G_SO_TI_Count = value;
            }
        }

        public SqlParameter G_SO_TI_Max
        {
            get
            {
                return _G_SO_TI_Max;
            }
            set
            {
                _G_SO_TI_Max = value;
            }
        }

        public SqlParameter UnTessFc_Status
        {
            get
            {
                return _UnTessFc_Status;
            }
            set
            {
                _UnTessFc_Status = value;
            }
        }

        public SqlParameter UnTessFc_Count
        {
            get
            {
                return _UnTessFc_Count;
            }
            set
            {
                _UnTessFc_Count = value;
            }
        }

        public SqlParameter UnTessFc_Max
        {
            get
            {
                return _UnTessFc_Max;
            }
            set
            {
                _UnTessFc_Max = value;
            }
        }

        public SqlParameter DegenEd_Status
        {
            get
            {
                return _DegenEd_Status;
            }
            set
            {
                _DegenEd_Status = value;
            }
        }

        public SqlParameter DegenEd_Count
        {
            get
            {
                return _DegenEd_Count;
            }
            set
            {
                _DegenEd_Count = value;
            }
        }

        public SqlParameter DegenEd_Max
        {
            get
            {
                return _DegenEd_Max;
            }
            set
            {
                _DegenEd_Max = value;
            }
        }

        public SqlParameter DegenFc_Status
        {
            get
            {
                return _DegenFc_Status;
            }
            set
            {
                _DegenFc_Status = value;
            }
        }

        public SqlParameter DegenFc_Count
        {
            get
            {
                return _DegenFc_Count;
            }
            set
            {
                _DegenFc_Count = value;
            }
        }

        public SqlParameter DegenFc_Max
        {
            get
            {
                return _DegenFc_Max;
            }
            set
            {
                _DegenFc_Max = value;
            }
        }

        public SqlParameter DegenSol_Status
        {
            get
            {
                return _DegenSol_Status;
            }
            set
            {
                _DegenSol_Status = value;
            }
        }

        public SqlParameter DegenSol_Count
        {
            get
            {
                return _DegenSol_Count;
            }
            set
            {
                _DegenSol_Count = value;
            }
        }

        public SqlParameter DegenSol_Max
        {
            get
            {
                return _DegenSol_Max;
            }
            set
            {
                _DegenSol_Max = value;
            }
        }

        public SqlParameter EmptyMdl_Status
        {
            get
            {
                return _EmptyMdl_Status;
            }
            set
            {
                _EmptyMdl_Status = value;
            }
        }

        public SqlParameter EmptyMdl_Count
        {
            get
            {
                return _EmptyMdl_Count;
            }
            set
            {
                _EmptyMdl_Count = value;
            }
        }

        public SqlParameter EmptyMdl_Max
        {
            get
            {
                return _EmptyMdl_Max;
            }
            set
            {
                _EmptyMdl_Max = value;
            }
        }

        public SqlParameter G_SH_FR_Status
        {
            get
            {
                return _G_SH_FR_Status;
            }
            set
            {
                _G_SH_FR_Status = value;
            }
        }

        public SqlParameter G_SH_FR_Count
        {
            get
            {
                return _G_SH_FR_Count;
            }
            set
            {
                _G_SH_FR_Count = value;
            }
        }

        public SqlParameter G_SH_FR_Max
        {
            get
            {
                return _G_SH_FR_Max;
            }
            set
            {
                _G_SH_FR_Max = value;
            }
        }

        public SqlParameter OvrUsdFc_Status
        {
            get
            {
                return _OvrUsdFc_Status;
            }
            set
            {
                _OvrUsdFc_Status = value;
            }
        }

        public SqlParameter OvrUsdFc_Count
        {
            get
            {
                return _OvrUsdFc_Count;
            }
            set
            {
                _OvrUsdFc_Count = value;
            }
        }

        public SqlParameter OvrUsdFc_Max
        {
            get
            {
                return _OvrUsdFc_Max;
            }
            set
            {
                _OvrUsdFc_Max = value;
            }
        }

        /// <summary>
        /// Builds a copy of the connection string for log output with the Password key removed. A
        /// string the builder cannot parse gives "", so logging never throws here.
        /// </summary>
        private static string ConnectionStringForLog(string connectionString_p)
        {
            try
            {
                // The builder parses the string into keywords. An unknown keyword or a malformed
                // value makes the constructor throw, and that is the usual way to reach the catch
                // below.
                SqlConnectionStringBuilder myBuilder = new SqlConnectionStringBuilder(connectionString_p);
                // Remove does nothing when there is no Password key, for example with integrated
                // security.
                myBuilder.Remove("Password");
                // ConnectionString is rebuilt from the remaining keywords, so the logged text can
                // differ in order and keyword spelling from the configured one.
                return myBuilder.ConnectionString;
            }
            catch (Exception)
            {
                // An empty string in the log therefore means either an empty configured string or
                // one the builder could not parse.
                return "";
            }
        }

        /// <summary>
        /// Writes one row for the job. It fills the fixed columns, then adds Status, Count and Max
        /// columns for each checker in levels "4" and "2" whose names match a parameter, and runs a
        /// parameterized INSERT. A checker with no matching column, or a SqlException while
        /// writing, marks the job with a warning and does not throw. Exceptions of other types are
        /// not caught here.
        /// </summary>
        public void InsertDataIntoTable(LOTAR_2014_02_01_Cadiq_cls cadiq_obj_p, ref ObjectData_cls objectDataSet_Obj_p, string LTSettingsVersion_p, double? runtime_p)
        {
            // The connection is created without being opened. It is opened only in the try near
            // the end, after all parameters are prepared, so no connection is held during the
            // reflection work.
            SqlConnection mySqlConnection = new SqlConnection();

            // The global SQL connection string takes precedence. The server settings string is
            // used only when the global one is empty. A null global string would throw on Equals.
            if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
            {
                // Assigning ConnectionString parses it, so a malformed string throws here. That
                // happens outside every handler in this method, and the exception reaches the
                // caller.
                mySqlConnection.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
            }
            else { mySqlConnection.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString; }

            // The column and value lists are built in step. Each matched parameter adds its
            // bracketed column to the first list and its @name to the second, each followed by a
            // comma. The hyphenated column names need the brackets.
            string InsertStatementCols = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],";
            // Placeholders use underscores, while the columns in the other list keep their
            // hyphens. Position i in one list always belongs to position i in the other.
            string InsertStatementVals = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,";

            // A fresh Guid per call, so calling this twice for the same job creates two rows.
            this.Id.Value = System.Guid.NewGuid();
            this.PUID.Value = "check quellcode";
            // A null or empty settings version is stored as "N/A", not as NULL.
            if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals(""))
            {
                // An argument of "" takes this branch. A string of only spaces is not empty and is
                // stored as given.
                this.LT_Settings_Version.Value = "N/A";
            }
            else
            {
                this.LT_Settings_Version.Value = LTSettingsVersion_p;
            }
            // The packet name comes from the globally held job being processed, not from
            // cadiq_obj_p.
            this.PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;

            // A runtime of null becomes DBNull. Otherwise the double is stored as is.
            if (runtime_p != null)
                this.RT.Value = runtime_p;
            else
                this.RT.Value = DBNull.Value;

            // The log lines and the warning messages below use this same name, so they always name
            // the table the INSERT targets.
            string myTableName = "Custom_LT_IQ_Verification_Step";


            // The blank line and the table name are printed at normal level before any checker is
            // processed, so they appear even when the method later throws.
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "table name.......: " + myTableName, true, "");
            // The connection string is logged only in verbose mode and without its password.
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Connection String: [" + ConnectionStringForLog(mySqlConnection.ConnectionString) + "]", true, "");


            // Only levels "4" and "2" are written. Checkers in any other level are ignored and
            // raise no warning. The single | evaluates both comparisons, so a null Level throws.
            foreach (CadiqLevel_cls myCadiqCheckLevel in cadiq_obj_p.CadiqWatchFile_compare_stp.Levels)
            {
                // Level is compared as text, so "04" or " 4" is not taken; only the exact strings
                // "4" and "2" count. If CadiqWatchFile_compare_stp or its Levels is null, the
                // enclosing foreach throws before any connection is opened, and no row is written.
                if (myCadiqCheckLevel.Level.Equals("4") | myCadiqCheckLevel.Level.Equals("2"))
                {
                    // Each checker is handled on its own. Its three names are checked against
                    // every parameter, so one checker can fill up to three columns. A level with
                    // an empty CadiqCheckers list adds nothing and raises no warning.
                    foreach (CadiqChecker_cls myCadiqChecker in myCadiqCheckLevel.CadiqCheckers)
                    {
                        // This is set when any of the checker's three names matches a parameter.
                        // One matching column is enough to avoid the "not in db table" warning.
                        bool myCodeCheckerNameIsInDB = false;

                        PropertyInfo[] myProperties;
                        // The property order from GetProperties decides which parameters are
                        // visited first. It has no effect on the SQL text, because each match
                        // appends its own column and value in the same step.
                        myProperties = this.GetType().GetProperties();

                        // For each checker the loop visits all 92 properties. With 30 checkers in
                        // the two levels, for example, that is 2,760 property reads and up to
                        // 8,280 name comparisons.
                        foreach (PropertyInfo myProperty in myProperties)
                        {
                            // A failure on one property is logged with the checker code and the
                            // loop goes on with the next property. A bad value for one column does
                            // not stop the rest of the row.
                            try
                            {
                                // The cast fails for any public property that is not a
                                // SqlParameter. A null property passes the cast and then fails on
                                // ParameterName. The handler below only logs either error. A null
                                // status_tableName fails the same way on every property, which
                                // logs 92 errors, adds none of the checker's columns and leads to
                                // the not-in-table warning.
                                SqlParameter cadiqParameterf = (SqlParameter)myProperty.GetValue(this, null);

                                //Status-Table
                                if (cadiqParameterf.ParameterName.Equals("@" + myCadiqChecker.status_tableName.Replace("-", "_")))
                                {
                                    // The status is stored as the text of JobMgrStatus, which is
                                    // an enum or object name, not a number.
                                    cadiqParameterf.Value = myCadiqChecker.JobMgrStatus.ToString();
                                    // The column keeps the checker's own name, hyphens included,
                                    // inside brackets; only the parameter side uses underscores.
                                    // For example, a status name "A-B_Status" gives the column
                                    // [A-B_Status] and the placeholder @A_B_Status.
                                    InsertStatementCols += "[" + myCadiqChecker.status_tableName + "]" + ",";
                                    InsertStatementVals += cadiqParameterf.ParameterName + ",";
                                    // SetValue stores the same instance back, because the
                                    // parameter object was already changed in place.
                                    myProperty.SetValue(this, cadiqParameterf, null);
                                    // The flag records that at least one column of this checker
                                    // was placed. Once set, a later exception for this or another
                                    // property does not clear it.
                                    myCodeCheckerNameIsInDB = true;

                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft(myCadiqChecker.status_tableName, 20, ".")}: [{cadiqParameterf.Value.ToString()}]", true, "");
                                }

                                //totalSet-Table
                                if (cadiqParameterf.ParameterName.Equals("@" + myCadiqChecker.totalSetCount_tableName.Replace("-", "_")))
                                {
                                    // The Count column takes Hot as it is. A value that cannot be
                                    // converted to Int fails when the command executes, not here.
                                    cadiqParameterf.Value = myCadiqChecker.Hot;
                                    // The three checks on a property are separate if statements,
                                    // not an else chain. If two of a checker's names reduced to
                                    // the same parameter name, both blocks would fire, the column
                                    // would appear twice, and the server would reject the INSERT.
                                    InsertStatementCols += "[" + myCadiqChecker.totalSetCount_tableName + "]" + ",";
                                    InsertStatementVals += cadiqParameterf.ParameterName + ",";
                                    myProperty.SetValue(this, cadiqParameterf, null);
                                    myCodeCheckerNameIsInDB = true;
                                    // If Hot is null, Value.ToString() throws here. By then the
                                    // column and placeholder are already appended and the flag is
                                    // set, so only this log line and the Max check for this
                                    // property are lost; the null Value then fails the INSERT as
                                    // not supplied.
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft(myCadiqChecker.totalSetCount_tableName, 20, ".")}: [{cadiqParameterf.Value.ToString()}]", true, "");
                                }

                                //MaxError-Table
                                if (cadiqParameterf.ParameterName.Equals("@" + myCadiqChecker.maxError_tableName.Replace("-", "_")))
                                {
                                    // "N/A" anywhere in Extreme, or "void" in any letter case,
                                    // gives NULL for the Max column. The single & evaluates both
                                    // tests, so a null Extreme throws and is caught by the handler
                                    // around this property.
                                    if (!myCadiqChecker.Extreme.Contains("N/A") & !myCadiqChecker.Extreme.ToUpper().Contains("VOID"))
                                    {
                                        // The inner try guards only the parse, so a parse failure
                                        // does not reach the outer handler and the column is still
                                        // appended below. For example, "1,5" becomes "1.5" and
                                        // parses to 1.5, while "1.234,5" becomes "1.234.5" and
                                        // fails. The N/A test is case-sensitive, so "n/a" also
                                        // fails the parse and is stored as the int.MinValue
                                        // marker.
                                        try
                                        {

                                            // A comma is swapped for a point before parsing with
                                            // the invariant culture, so "0.0125" and "0,0125"
                                            // both parse to 0.0125 under any current culture.
                                            cadiqParameterf.Value = double.Parse(myCadiqChecker.Extreme.Replace(",", "."), CultureInfo.InvariantCulture);
                                        }
                                        catch (Exception)
                                        {
                                            // Text that still cannot be parsed is stored as
                                            // int.MinValue (-2147483648) rather than NULL. A parse
                                            // failure stays distinguishable from "N/A" in the
                                            // table.
                                            cadiqParameterf.Value = int.MinValue;
                                        }
                                    }
                                    else
                                        cadiqParameterf.Value = DBNull.Value;



                                    // The Max column is added even when its value is NULL, so a
                                    // checker that reports "N/A" still shows up in the row.
                                    InsertStatementCols += "[" + myCadiqChecker.maxError_tableName + "]" + ",";
                                    InsertStatementVals += cadiqParameterf.ParameterName + ",";
                                    myProperty.SetValue(this, cadiqParameterf, null);
                                    // A checker whose Extreme is "N/A" still counts as present in
                                    // the table, because the flag is set whether the value is a
                                    // number, NULL or the int.MinValue marker.
                                    myCodeCheckerNameIsInDB = true;
                                    // For a NULL Max the log shows empty brackets, because
                                    // DBNull.Value.ToString() returns an empty string.
                                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, $"{VALSALOR.Tools.JF_ToolsString.StringPadLeft(myCadiqChecker.maxError_tableName, 20, ".")}: [{cadiqParameterf.Value.ToString()}]", true, "");
                                }
                            }
                            catch (Exception ex)
                            {
                                // This error names the checker by its Code. The not-in-table
                                // warning below names it by its Name instead.
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on Parsing SQl Parameter: " + myCadiqChecker.Code, true, "");
                                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                            }
                        }


                        // A warning is appended to the job's result message for each checker with
                        // no matching parameter. The row is still written without that checker.
                        if (myCodeCheckerNameIsInDB == false)
                        {
                            // This method only sets the flag to true and never clears it, so a
                            // warning set earlier in the job stays. For example, two unmatched
                            // checkers named X and Y add "[WRN: 'X' is not in db table][WRN: 'Y'
                            // is not in db table]", and a name that appears twice adds two
                            // entries.
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                            // The messages accumulate in ProcessResultMsg, one bracketed entry per
                            // unmatched checker name.
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg + "[WRN: '" + myCadiqChecker.Name + "' is not in db table]";
                        }
                    }
                }
            }

            // The table name is fixed in code. Only parameter names and column names taken from
            // the checkers go into the SQL text, never the values.
            string myInsertStatement = "INSERT INTO " + myTableName + " ";
            // TrimEnd drops the trailing comma left by the last appended column. The five fixed
            // columns keep both lists non-empty even when no checker matched.
            myInsertStatement += "(" + InsertStatementCols.TrimEnd(',') + ") ";
            // When no checker matched, the full text is: INSERT INTO
            // Custom_LT_IQ_Verification_Step ([Id],[PUID],[LT-Settings-Version],[PacketName],[RT])
            // VALUES (@Id,@PUID,@LT_Settings_Version,@PacketName,@RT).
            myInsertStatement += "VALUES ";
            // TrimEnd removes every trailing comma, not just one. Each entry ends with exactly one
            // comma and none is empty, so only the last comma is dropped.
            myInsertStatement += "(" + InsertStatementVals.TrimEnd(',') + ")";

            // The command is bound to the connection here but is opened only inside the try, so
            // open failures take the same warning path as insert failures.
            SqlCommand mySqlCommand_Constructed = new SqlCommand();
            mySqlCommand_Constructed.Connection = mySqlConnection;
            // CommandType stays at its default of Text, so the built string is sent as a plain
            // statement with the parameters bound by name.
            mySqlCommand_Constructed.CommandText = myInsertStatement;

            try
            {
                // Open is inside the try, so a login or network failure, which SqlClient reports
                // as a SqlException, ends in the warning path. The parameters are then never added
                // to this command.
                mySqlConnection.Open();

                PropertyInfo[] myProperties;
                // Every parameter is added, including those with no column in the statement. SQL
                // Server accepts parameters that the text does not use, so the unmatched ones go
                // through as extra NULL parameters.
                myProperties = this.GetType().GetProperties();

                foreach (PropertyInfo myProperty in myProperties)
                {
                    // GetValue returns the current instance, including one replaced through a
                    // setter, so a parameter swapped in from outside is the one that is sent.
                    SqlParameter myPara = (SqlParameter)myProperty.GetValue(this, null);
                    // Adding an instance that is still attached to an earlier command's collection
                    // throws an ArgumentException. That exception is not caught by the
                    // SqlException handler below.
                    mySqlCommand_Constructed.Parameters.Add(myPara);
                }
                // The insert runs without an explicit transaction, so the single row is either
                // written completely or not at all.
                mySqlCommand_Constructed.ExecuteNonQuery();

                // This message is printed only after ExecuteNonQuery returns. The affected-row
                // count it returns is not checked.
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, "OK: Results written into db table '" + myTableName + "' successfully.", true, "");
            }
            catch (SqlException ex)
            {
                // This text is printed for every SqlException in the try, whether it came from
                // Open or from the INSERT itself. The exception message printed after it is what
                // tells the two apart.
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "Error on getting DB connection.", true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "DB table: " + myTableName, true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Connection String: " + ConnectionStringForLog(mySqlConnection.ConnectionString), true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");



                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                // The warning text is appended to the job's existing result message, not put in
                // its place.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg + "[WRN: Exeption on writing Results into db table " + myTableName + "]";

                return;
            }

            finally
            {
                // Close runs on success, on the warning return and on any exception that escapes.
                // Closing a connection that never opened does nothing.
                mySqlConnection.Close();
            }
        }
    }
}
