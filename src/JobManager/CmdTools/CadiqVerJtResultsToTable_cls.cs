/*
 * Writes one row of checker results for a job into the SQL Server table
 * Custom_LT_IQ_Verification_JT. The class holds one SqlParameter per possible table column, each
 * starting as DBNull, and exposes them as public properties so that InsertDataIntoTable can find
 * them by reflection. InsertDataIntoTable first fills five fixed columns. It then walks the
 * checkers of the levels "2" and "4" in the passed result object and matches each checker's
 * status, count and max column names to parameter names. The INSERT is built from the fixed
 * columns plus the matched ones only. The caller sets PUID on the instance beforehand, and
 * checkers with no matching column, as well as SQL errors, are reported as warnings on the passed
 * ObjectData_cls.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace JobManager.CmdTools
{
    /// <summary>
    /// An instance keeps its parameter objects and their values between calls, and only a matched
    /// checker overwrites a checker column. So a reused instance can still hold values from an
    /// earlier call. Those stale values never reach the table, because a column enters the INSERT
    /// text only when it is matched during the current call.
    /// </summary>
    public class CadiqVerJtResultsToTable_cls
    {

        /// <summary>
        /// Row key. Its DBNull start value is replaced by a new Guid on every insert. IsNullable is
        /// false here and for PUID, and true for every other parameter.
        /// </summary>
        private SqlParameter _Id = new SqlParameter("@Id", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Input, IsNullable = false, Value = DBNull.Value };
        /// <summary>
        /// Not filled from the result data. A caller assigns it through the PUID property, and if
        /// it is still DBNull when the insert runs, a fixed text is written instead.
        /// </summary>
        private SqlParameter _PUID = new SqlParameter("@PUID", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = false, Value = DBNull.Value };
        /// <summary>
        /// The parameter name uses underscores, while the column it feeds is written
        /// [LT-Settings-Version] in the INSERT. This is the same dash-to-underscore mapping the
        /// checker columns rely on.
        /// </summary>
        private SqlParameter _LT_Settings_Version = new SqlParameter("@LT_Settings_Version", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _PacketName = new SqlParameter("@PacketName", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        /// <summary>
        /// Runtime of the job as a Float, or NULL when the caller passes no runtime.
        /// </summary>
        private SqlParameter _RT = new SqlParameter("@RT", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        /// <summary>
        /// From here on the parameters come in triples per checker: _Status as NVarChar text,
        /// _Count as Int and _Max as Float. InsertDataIntoTable reaches a triple only when a
        /// checker's table names, with dashes turned into underscores and "@" put in front, equal
        /// these parameter names. Renaming a parameter therefore drops that column from the INSERT,
        /// and if none of a checker's three names match, a "not in db table" warning is raised
        /// instead.
        /// </summary>
        private SqlParameter _G_FA_EM_Status = new SqlParameter("@G_FA_EM_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_EM_Count = new SqlParameter("@G_FA_EM_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        /// <summary>
        /// A Float parameter that can also receive Int32.MinValue, when the checker's Extreme text
        /// cannot be parsed as a number.
        /// </summary>
        private SqlParameter _G_FA_EM_Max = new SqlParameter("@G_FA_EM_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        /// <summary>
        /// Triples without the G_ prefix are matched by exactly the same name rule; the prefix has
        /// no meaning to the code.
        /// </summary>
        private SqlParameter _EmbedShs_Status = new SqlParameter("@EmbedShs_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _EmbedShs_Count = new SqlParameter("@EmbedShs_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _EmbedShs_Max = new SqlParameter("@EmbedShs_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SO_EM_Status = new SqlParameter("@G_SO_EM_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SO_EM_Count = new SqlParameter("@G_SO_EM_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SO_EM_Max = new SqlParameter("@G_SO_EM_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_ED_FG_Status = new SqlParameter("@G_ED_FG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_ED_FG_Count = new SqlParameter("@G_ED_FG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_ED_FG_Max = new SqlParameter("@G_ED_FG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SU_FG_Status = new SqlParameter("@G_SU_FG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_FG_Count = new SqlParameter("@G_SU_FG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_FG_Max = new SqlParameter("@G_SU_FG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_CU_CR_Status = new SqlParameter("@G_CU_CR_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_CR_Count = new SqlParameter("@G_CU_CR_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_CR_Max = new SqlParameter("@G_CU_CR_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SU_CR_Status = new SqlParameter("@G_SU_CR_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_CR_Count = new SqlParameter("@G_SU_CR_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_CR_Max = new SqlParameter("@G_SU_CR_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_CU_HD_Status = new SqlParameter("@G_CU_HD_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_HD_Count = new SqlParameter("@G_CU_HD_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_HD_Max = new SqlParameter("@G_CU_HD_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SU_HD_Status = new SqlParameter("@G_SU_HD_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_HD_Count = new SqlParameter("@G_SU_HD_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_HD_Max = new SqlParameter("@G_SU_HD_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_FA_IS_Status = new SqlParameter("@G_FA_IS_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_IS_Count = new SqlParameter("@G_FA_IS_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_IS_Max = new SqlParameter("@G_FA_IS_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_FA_EG_Status = new SqlParameter("@G_FA_EG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_EG_Count = new SqlParameter("@G_FA_EG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_EG_Max = new SqlParameter("@G_FA_EG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_LO_LG_Status = new SqlParameter("@G_LO_LG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_LO_LG_Count = new SqlParameter("@G_LO_LG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_LO_LG_Max = new SqlParameter("@G_LO_LG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SH_LG_Status = new SqlParameter("@G_SH_LG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_LG_Count = new SqlParameter("@G_SH_LG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_LG_Max = new SqlParameter("@G_SH_LG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SU_LG_Status = new SqlParameter("@G_SU_LG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_LG_Count = new SqlParameter("@G_SU_LG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_LG_Max = new SqlParameter("@G_SU_LG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_CU_LG_Status = new SqlParameter("@G_CU_LG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_LG_Count = new SqlParameter("@G_CU_LG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_LG_Max = new SqlParameter("@G_CU_LG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_FA_VG_Status = new SqlParameter("@G_FA_VG_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_VG_Count = new SqlParameter("@G_FA_VG_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_VG_Max = new SqlParameter("@G_FA_VG_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_CU_NT_Status = new SqlParameter("@G_CU_NT_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_NT_Count = new SqlParameter("@G_CU_NT_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_NT_Max = new SqlParameter("@G_CU_NT_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SH_OU_Status = new SqlParameter("@G_SH_OU_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_OU_Count = new SqlParameter("@G_SH_OU_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_OU_Max = new SqlParameter("@G_SH_OU_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_LO_IS_Status = new SqlParameter("@G_LO_IS_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_LO_IS_Count = new SqlParameter("@G_LO_IS_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_LO_IS_Max = new SqlParameter("@G_LO_IS_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SO_VO_Status = new SqlParameter("@G_SO_VO_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SO_VO_Count = new SqlParameter("@G_SO_VO_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SO_VO_Max = new SqlParameter("@G_SO_VO_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_CU_TI_Status = new SqlParameter("@G_CU_TI_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_TI_Count = new SqlParameter("@G_CU_TI_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_CU_TI_Max = new SqlParameter("@G_CU_TI_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_ED_TI_Status = new SqlParameter("@G_ED_TI_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_ED_TI_Count = new SqlParameter("@G_ED_TI_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_ED_TI_Max = new SqlParameter("@G_ED_TI_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_FA_TI_Status = new SqlParameter("@G_FA_TI_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_TI_Count = new SqlParameter("@G_FA_TI_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_FA_TI_Max = new SqlParameter("@G_FA_TI_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SU_TI_Status = new SqlParameter("@G_SU_TI_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_TI_Count = new SqlParameter("@G_SU_TI_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SU_TI_Max = new SqlParameter("@G_SU_TI_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SO_TI_Status = new SqlParameter("@G_SO_TI_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SO_TI_Count = new SqlParameter("@G_SO_TI_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SO_TI_Max = new SqlParameter("@G_SO_TI_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        /// <summary>
        /// As with every triple, a missing checker leaves these three parameters at DBNull and out
        /// of the column list.
        /// </summary>
        private SqlParameter _UnTessFc_Status = new SqlParameter("@UnTessFc_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _UnTessFc_Count = new SqlParameter("@UnTessFc_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _UnTessFc_Max = new SqlParameter("@UnTessFc_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _DegenEd_Status = new SqlParameter("@DegenEd_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _DegenEd_Count = new SqlParameter("@DegenEd_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _DegenEd_Max = new SqlParameter("@DegenEd_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _DegenFc_Status = new SqlParameter("@DegenFc_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _DegenFc_Count = new SqlParameter("@DegenFc_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _DegenFc_Max = new SqlParameter("@DegenFc_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _DegenSol_Status = new SqlParameter("@DegenSol_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _DegenSol_Count = new SqlParameter("@DegenSol_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _DegenSol_Max = new SqlParameter("@DegenSol_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _EmptyMdl_Status = new SqlParameter("@EmptyMdl_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _EmptyMdl_Count = new SqlParameter("@EmptyMdl_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _EmptyMdl_Max = new SqlParameter("@EmptyMdl_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SH_FR_Status = new SqlParameter("@G_SH_FR_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_FR_Count = new SqlParameter("@G_SH_FR_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_FR_Max = new SqlParameter("@G_SH_FR_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_ED_IT_Status = new SqlParameter("@G_ED_IT_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_ED_IT_Count = new SqlParameter("@G_ED_IT_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_ED_IT_Max = new SqlParameter("@G_ED_IT_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_LO_IT_Status = new SqlParameter("@G_LO_IT_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_LO_IT_Count = new SqlParameter("@G_LO_IT_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_LO_IT_Max = new SqlParameter("@G_LO_IT_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _G_SH_NM_Status = new SqlParameter("@G_SH_NM_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_NM_Count = new SqlParameter("@G_SH_NM_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _G_SH_NM_Max = new SqlParameter("@G_SH_NM_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        private SqlParameter _OvrUsdFc_Status = new SqlParameter("@OvrUsdFc_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _OvrUsdFc_Count = new SqlParameter("@OvrUsdFc_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
        private SqlParameter _OvrUsdFc_Max = new SqlParameter("@OvrUsdFc_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

        /// <summary>
        /// Every parameter is a public read-write property because InsertDataIntoTable discovers
        /// the columns with GetType().GetProperties(). Any public property added to this class must
        /// return a SqlParameter. Otherwise the cast fails: in the matching loop that error is
        /// caught and logged, and in the parameter loop it escapes the method.
        /// </summary>
        public SqlParameter Id { get => _Id; set => _Id = value; }
        /// <summary>
        /// Set by the caller before InsertDataIntoTable. Replacing the object through this setter
        /// also changes what is sent, since both reflection loops read the properties rather than
        /// the fields.
        /// </summary>
        public SqlParameter PUID { get => _PUID; set => _PUID = value; }

        public SqlParameter LT_Settings_Version { get => _LT_Settings_Version; set => _LT_Settings_Version = value; }
        public SqlParameter PacketName { get => _PacketName; set => _PacketName = value; }
        public SqlParameter RT { get => _RT; set => _RT = value; }
        public SqlParameter G_FA_EM_Status { get => _G_FA_EM_Status; set => _G_FA_EM_Status = value; }
        public SqlParameter G_FA_EM_Count { get => _G_FA_EM_Count; set => _G_FA_EM_Count = value; }
        public SqlParameter G_FA_EM_Max { get => _G_FA_EM_Max; set => _G_FA_EM_Max = value; }
        public SqlParameter EmbedShs_Status { get => _EmbedShs_Status; set => _EmbedShs_Status = value; }
        public SqlParameter EmbedShs_Count { get => _EmbedShs_Count; set => _EmbedShs_Count = value; }
        public SqlParameter EmbedShs_Max { get => _EmbedShs_Max; set => _EmbedShs_Max = value; }
        public SqlParameter G_SO_EM_Status { get => _G_SO_EM_Status; set => _G_SO_EM_Status = value; }
        public SqlParameter G_SO_EM_Count { get => _G_SO_EM_Count; set => _G_SO_EM_Count = value; }
        public SqlParameter G_SO_EM_Max { get => _G_SO_EM_Max; set => _G_SO_EM_Max = value; }
        public SqlParameter G_ED_FG_Status { get => _G_ED_FG_Status; set => _G_ED_FG_Status = value; }
        public SqlParameter G_ED_FG_Count { get => _G_ED_FG_Count; set => _G_ED_FG_Count = value; }
        public SqlParameter G_ED_FG_Max { get => _G_ED_FG_Max; set => _G_ED_FG_Max = value; }
        public SqlParameter G_SU_FG_Status { get => _G_SU_FG_Status; set => _G_SU_FG_Status = value; }
        public SqlParameter G_SU_FG_Count { get => _G_SU_FG_Count; set => _G_SU_FG_Count = value; }
        public SqlParameter G_SU_FG_Max { get => _G_SU_FG_Max; set => _G_SU_FG_Max = value; }
        public SqlParameter G_CU_CR_Status { get => _G_CU_CR_Status; set => _G_CU_CR_Status = value; }
        public SqlParameter G_CU_CR_Count { get => _G_CU_CR_Count; set => _G_CU_CR_Count = value; }
        public SqlParameter G_CU_CR_Max { get => _G_CU_CR_Max; set => _G_CU_CR_Max = value; }
        public SqlParameter G_SU_CR_Status { get => _G_SU_CR_Status; set => _G_SU_CR_Status = value; }
        public SqlParameter G_SU_CR_Count { get => _G_SU_CR_Count; set => _G_SU_CR_Count = value; }
        public SqlParameter G_SU_CR_Max { get => _G_SU_CR_Max; set => _G_SU_CR_Max = value; }
        public SqlParameter G_CU_HD_Status { get => _G_CU_HD_Status; set => _G_CU_HD_Status = value; }
        public SqlParameter G_CU_HD_Count { get => _G_CU_HD_Count; set => _G_CU_HD_Count = value; }
        public SqlParameter G_CU_HD_Max { get => _G_CU_HD_Max; set => _G_CU_HD_Max = value; }
        public SqlParameter G_SU_HD_Status { get => _G_SU_HD_Status; set => _G_SU_HD_Status = value; }
        public SqlParameter G_SU_HD_Count { get => _G_SU_HD_Count; set => _G_SU_HD_Count = value; }
        public SqlParameter G_SU_HD_Max { get => _G_SU_HD_Max; set => _G_SU_HD_Max = value; }
        public SqlParameter G_FA_IS_Status { get => _G_FA_IS_Status; set => _G_FA_IS_Status = value; }
        public SqlParameter G_FA_IS_Count { get => _G_FA_IS_Count; set => _G_FA_IS_Count = value; }
        public SqlParameter G_FA_IS_Max { get => _G_FA_IS_Max; set => _G_FA_IS_Max = value; }
        public SqlParameter G_FA_EG_Status { get => _G_FA_EG_Status; set => _G_FA_EG_Status = value; }
        public SqlParameter G_FA_EG_Count { get => _G_FA_EG_Count; set => _G_FA_EG_Count = value; }
        public SqlParameter G_FA_EG_Max { get => _G_FA_EG_Max; set => _G_FA_EG_Max = value; }
        public SqlParameter G_LO_LG_Status { get => _G_LO_LG_Status; set => _G_LO_LG_Status = value; }
        public SqlParameter G_LO_LG_Count { get => _G_LO_LG_Count; set => _G_LO_LG_Count = value; }
        public SqlParameter G_LO_LG_Max { get => _G_LO_LG_Max; set => _G_LO_LG_Max = value; }
        public SqlParameter G_SH_LG_Status { get => _G_SH_LG_Status; set => _G_SH_LG_Status = value; }
        public SqlParameter G_SH_LG_Count { get => _G_SH_LG_Count; set => _G_SH_LG_Count = value; }
        public SqlParameter G_SH_LG_Max { get => _G_SH_LG_Max; set => _G_SH_LG_Max = value; }
        public SqlParameter G_SU_LG_Status { get => _G_SU_LG_Status; set => _G_SU_LG_Status = value; }
        public SqlParameter G_SU_LG_Count { get => _G_SU_LG_Count; set => _G_SU_LG_Count = value; }
        public SqlParameter G_SU_LG_Max { get => _G_SU_LG_Max; set => _G_SU_LG_Max = value; }
        public SqlParameter G_CU_LG_Status { get => _G_CU_LG_Status; set => _G_CU_LG_Status = value; }
        public SqlParameter G_CU_LG_Count { get => _G_CU_LG_Count; set => _G_CU_LG_Count = value; }
        public SqlParameter G_CU_LG_Max { get => _G_CU_LG_Max; set => _G_CU_LG_Max = value; }
        public SqlParameter G_FA_VG_Status { get => _G_FA_VG_Status; set => _G_FA_VG_Status = value; }
        public SqlParameter G_FA_VG_Count { get => _G_FA_VG_Count; set => _G_FA_VG_Count = value; }
        public SqlParameter G_FA_VG_Max { get => _G_FA_VG_Max; set => _G_FA_VG_Max = value; }
        public SqlParameter G_CU_NT_Status { get => _G_CU_NT_Status; set => _G_CU_NT_Status = value; }
        public SqlParameter G_CU_NT_Count { get => _G_CU_NT_Count; set => _G_CU_NT_Count = value; }
        public SqlParameter G_CU_NT_Max { get => _G_CU_NT_Max; set => _G_CU_NT_Max = value; }
        public SqlParameter G_SH_OU_Status { get => _G_SH_OU_Status; set => _G_SH_OU_Status = value; }
        public SqlParameter G_SH_OU_Count { get => _G_SH_OU_Count; set => _G_SH_OU_Count = value; }
        public SqlParameter G_SH_OU_Max { get => _G_SH_OU_Max; set => _G_SH_OU_Max = value; }
        public SqlParameter G_LO_IS_Status { get => _G_LO_IS_Status; set => _G_LO_IS_Status = value; }
        public SqlParameter G_LO_IS_Count { get => _G_LO_IS_Count; set => _G_LO_IS_Count = value; }
        public SqlParameter G_LO_IS_Max { get => _G_LO_IS_Max; set => _G_LO_IS_Max = value; }
        public SqlParameter G_SO_VO_Status { get => _G_SO_VO_Status; set => _G_SO_VO_Status = value; }
        public SqlParameter G_SO_VO_Count { get => _G_SO_VO_Count; set => _G_SO_VO_Count = value; }
        public SqlParameter G_SO_VO_Max { get => _G_SO_VO_Max; set => _G_SO_VO_Max = value; }
        public SqlParameter G_CU_TI_Status { get => _G_CU_TI_Status; set => _G_CU_TI_Status = value; }
        public SqlParameter G_CU_TI_Count { get => _G_CU_TI_Count; set => _G_CU_TI_Count = value; }
        public SqlParameter G_CU_TI_Max { get => _G_CU_TI_Max; set => _G_CU_TI_Max = value; }
        public SqlParameter G_ED_TI_Status { get => _G_ED_TI_Status; set => _G_ED_TI_Status = value; }
        public SqlParameter G_ED_TI_Count { get => _G_ED_TI_Count; set => _G_ED_TI_Count = value; }
        public SqlParameter G_ED_TI_Max { get => _G_ED_TI_Max; set => _G_ED_TI_Max = value; }
        public SqlParameter G_FA_TI_Status { get => _G_FA_TI_Status; set => _G_FA_TI_Status = value; }
        public SqlParameter G_FA_TI_Count { get => _G_FA_TI_Count; set => _G_FA_TI_Count = value; }
        public SqlParameter G_FA_TI_Max { get => _G_FA_TI_Max; set => _G_FA_TI_Max = value; }
        public SqlParameter G_SU_TI_Status { get => _G_SU_TI_Status; set => _G_SU_TI_Status = value; }
        public SqlParameter G_SU_TI_Count { get => _G_SU_TI_Count; set => _G_SU_TI_Count = value; }
        public SqlParameter G_SU_TI_Max { get => _G_SU_TI_Max; set => _G_SU_TI_Max = value; }
        public SqlParameter G_SO_TI_Status { get => _G_SO_TI_Status; set => _G_SO_TI_Status = value; }
        public SqlParameter G_SO_TI_Count { get => _G_SO_TI_Count; set => _G_SO_TI_Count = value; }
        public SqlParameter G_SO_TI_Max { get => _G_SO_TI_Max; set => _G_SO_TI_Max = value; }
        public SqlParameter UnTessFc_Status { get => _UnTessFc_Status; set => _UnTessFc_Status = value; }
        public SqlParameter UnTessFc_Count { get => _UnTessFc_Count; set => _UnTessFc_Count = value; }
        public SqlParameter UnTessFc_Max { get => _UnTessFc_Max; set => _UnTessFc_Max = value; }
        public SqlParameter DegenEd_Status { get => _DegenEd_Status; set => _DegenEd_Status = value; }
        public SqlParameter DegenEd_Count { get => _DegenEd_Count; set => _DegenEd_Count = value; }
        public SqlParameter DegenEd_Max { get => _DegenEd_Max; set => _DegenEd_Max = value; }
        public SqlParameter DegenFc_Status { get => _DegenFc_Status; set => _DegenFc_Status = value; }
        public SqlParameter DegenFc_Count { get => _DegenFc_Count; set => _DegenFc_Count = value; }
        public SqlParameter DegenFc_Max { get => _DegenFc_Max; set => _DegenFc_Max = value; }
        public SqlParameter DegenSol_Status { get => _DegenSol_Status; set => _DegenSol_Status = value; }
        public SqlParameter DegenSol_Count { get => _DegenSol_Count; set => _DegenSol_Count = value; }
        public SqlParameter DegenSol_Max { get => _DegenSol_Max; set => _DegenSol_Max = value; }
        public SqlParameter EmptyMdl_Status { get => _EmptyMdl_Status; set => _EmptyMdl_Status = value; }
        public SqlParameter EmptyMdl_Count { get => _EmptyMdl_Count; set => _EmptyMdl_Count = value; }
        public SqlParameter EmptyMdl_Max { get => _EmptyMdl_Max; set => _EmptyMdl_Max = value; }
        public SqlParameter G_SH_FR_Status { get => _G_SH_FR_Status; set => _G_SH_FR_Status = value; }
        public SqlParameter G_SH_FR_Count { get => _G_SH_FR_Count; set => _G_SH_FR_Count = value; }
        public SqlParameter G_SH_FR_Max { get => _G_SH_FR_Max; set => _G_SH_FR_Max = value; }
        public SqlParameter G_ED_IT_Status { get => _G_ED_IT_Status; set => _G_ED_IT_Status = value; }
        public SqlParameter G_ED_IT_Count { get => _G_ED_IT_Count; set => _G_ED_IT_Count = value; }
        public SqlParameter G_ED_IT_Max { get => _G_ED_IT_Max; set => _G_ED_IT_Max = value; }
        public SqlParameter G_LO_IT_Status { get => _G_LO_IT_Status; set => _G_LO_IT_Status = value; }
        public SqlParameter G_LO_IT_Count { get => _G_LO_IT_Count; set => _G_LO_IT_Count = value; }
        public SqlParameter G_LO_IT_Max { get => _G_LO_IT_Max; set => _G_LO_IT_Max = value; }
        public SqlParameter G_SH_NM_Status { get => _G_SH_NM_Status; set => _G_SH_NM_Status = value; }
        public SqlParameter G_SH_NM_Count { get => _G_SH_NM_Count; set => _G_SH_NM_Count = value; }
        public SqlParameter G_SH_NM_Max { get => _G_SH_NM_Max; set => _G_SH_NM_Max = value; }
        public SqlParameter OvrUsdFc_Status { get => _OvrUsdFc_Status; set => _OvrUsdFc_Status = value; }
        public SqlParameter OvrUsdFc_Count { get => _OvrUsdFc_Count; set => _OvrUsdFc_Count = value; }
        public SqlParameter OvrUsdFc_Max { get => _OvrUsdFc_Max; set => _OvrUsdFc_Max = value; }

        /// <summary>
        /// Builds and runs a single INSERT for one result set. cadiq_obj_p supplies the checkers,
        /// and objectDataSet_Obj_p receives warnings through its ProcessData_Obj.
        /// LTSettingsVersion_p and runtime_p fill two fixed columns, and PacketName comes from the
        /// global job data. Nothing is returned: problems are signalled only by setting
        /// ProcessResultHasWarning and appending to ProcessResultMsg, except for exceptions other
        /// than SqlException during the database step.
        /// </summary>
        public void InsertDataIntoTable(
                LOTAR_2014_02_01_Cadiq_cls cadiq_obj_p
                , ref ObjectData_cls objectDataSet_Obj_p
                , String LTSettingsVersion_p
                , double? runtime_p)
        {

            // Created without a using block. The finally at the end closes it whether or not the
            // insert succeeded.
            SqlConnection myConnection = new SqlConnection();

            // A non-empty global connection string takes priority. Only when it is the empty
            // string is the connection string from the server settings used.
            if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
            {
                myConnection.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
            }
            else
            {
                myConnection.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
            }

            // The column and value lists start with the five fixed columns, and every entry ends
            // with a comma. Matched checker columns are appended in the same form, and the
            // trailing comma is trimmed before the statement is built. The values list also
            // records which parameters are already part of the statement.
            String sqlQryInsertColumns = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],";
            String sqlQryInsertValues = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,";


            // A fresh Guid on each call, so repeated calls on the same instance insert rows with
            // distinct keys.
            this.Id.Value = Guid.NewGuid();

            //PUID wird im hauptcode im instanziierten obj gesetzt
            if (this.PUID.Value == DBNull.Value)
            {
                // Runs only when no caller assigned a PUID. The column then gets this fixed text
                // rather than NULL.
                this.PUID.Value = "check quellcode";
            }

            // Both null and "" are stored as "N/A"; any other text is stored unchanged.
            if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals(""))
            {
                this.LT_Settings_Version.Value = "N/A";
            }
            else
            {
                this.LT_Settings_Version.Value = LTSettingsVersion_p;
            }

            // Read from global job state, so that state must be loaded before this method is
            // called.
            this.PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;

            // The else branch matters for a reused instance: without it, an earlier runtime would
            // stay in RT when null is passed.
            if (runtime_p != null)
            {
                this.RT.Value = runtime_p;
            }
            else
            {
                this.RT.Value = DBNull.Value;
            }


            // The table name is fixed here and is reused for the INSERT text and for every log and
            // warning message below.
            String strResultsTable = "Custom_LT_IQ_Verification_JT";

            // A copy of the connection string with the Password key removed, used only for log
            // output. myConnection keeps the full string.
            SqlConnectionStringBuilder logConnectionString_Obj = new SqlConnectionStringBuilder(myConnection.ConnectionString);
            logConnectionString_Obj.Remove("Password");

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "table name.......: " + strResultsTable);

            // Printed only in verbose mode, and only in the password-free form.
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Connection String: [{logConnectionString_Obj.ConnectionString}]");



            // Only the levels of the JT comparison watch file are read; other parts of cadiq_obj_p
            // are not used.
            foreach (CadiqLevel_cls level_Obj in cadiq_obj_p.CadiqWatchFile_compare_jt.Levels)
            {
                // Level is compared as text, so only the exact strings "4" and "2" pass. Every
                // other value, including one with extra spaces, is skipped entirely.
                if (level_Obj.Level.Equals("4") | level_Obj.Level.Equals("2"))
                {
                    foreach (CadiqChecker_cls checker_Obj in level_Obj.CadiqCheckers)
                    {
                        // Becomes true if any of the checker's three names matches a parameter. It
                        // is reset for each checker.
                        Boolean checkerIsInSql = false;

                        // Every property is tested against all three of the checker's names, so
                        // one checker can fill up to three parameters in a single pass.
                        foreach (System.Reflection.PropertyInfo prop in this.GetType().GetProperties())
                        {
                            // The try is per property. An exception while handling one property is
                            // logged with the checker's code, and the loop moves on to the next
                            // property, leaving that column unset for this checker.
                            try
                            {
                                // Every public property of this class is expected to be a
                                // SqlParameter. The same object is modified in place, so later
                                // code sees the new value through the property.
                                SqlParameter column = (SqlParameter)prop.GetValue(this, null);


                                //Status
                                if (column.ParameterName.Equals("@" + checker_Obj.status_tableName.Replace("-", "_")))
                                {
                                    // The status column holds the text returned by
                                    // JobMgrStatus.ToString().
                                    column.Value = checker_Obj.JobMgrStatus.ToString();
                                    // Prevents a column being listed twice when another checker in
                                    // level 2 or 4 maps to the same column. The value is still
                                    // overwritten, so the checker visited last wins. Example: a
                                    // status name "A-B-Status" matches "@A_B_Status", and on the
                                    // first match "[A-B-Status]," and "@A_B_Status," are appended.
                                    if (!sqlQryInsertValues.Contains(column.ParameterName + ","))
                                    {
                                        // The column is written with its original name in
                                        // brackets, dashes included, while the value list uses the
                                        // underscore parameter name.
                                        sqlQryInsertColumns += "[" + checker_Obj.status_tableName + "]" + ",";
                                        sqlQryInsertValues += column.ParameterName + ",";
                                    }

                                    // Writes the same parameter object back through the property
                                    // setter.
                                    prop.SetValue(this, column, null);
                                    checkerIsInSql = true;

                                    // Verbose log line with the column name padded to 20
                                    // characters and the value in brackets.
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, String.Format("{0}: [{1}]", checker_Obj.status_tableName.StringPadLeft(20, "."), column.Value.ToString()));
                                }

                                //totalSetCount
                                if (column.ParameterName.Equals("@" + checker_Obj.totalSetCount_tableName.Replace("-", "_")))
                                {
                                    // The count column takes the checker's Hot value, with the
                                    // same duplicate guard as the status column.
                                    column.Value = checker_Obj.Hot;
                                    if (!sqlQryInsertValues.Contains(column.ParameterName + ","))
                                    {
                                        sqlQryInsertColumns += "[" + checker_Obj.totalSetCount_tableName + "]" + ",";
                                        sqlQryInsertValues += column.ParameterName + ",";
                                    }

                                    prop.SetValue(this, column, null);
                                    checkerIsInSql = true;

                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, String.Format("{0}: [{1}]", checker_Obj.totalSetCount_tableName.StringPadLeft(20, "."), column.Value.ToString()));
                                }

                                //maxError
                                if (column.ParameterName.Equals("@" + checker_Obj.maxError_tableName.Replace("-", "_")))
                                {

                                    // An Extreme that contains "N/A" anywhere, or "void" in any
                                    // letter case, is stored as NULL instead of being parsed.
                                    if (!checker_Obj.Extreme.Contains("N/A") & !checker_Obj.Extreme.ToUpper().Contains("VOID"))
                                    {
                                        try
                                        {
                                            // Every "," is replaced by "." before parsing, and the
                                            // text is read with the invariant culture, so a point
                                            // is the decimal separator whatever the thread
                                            // culture. For example, "0.05" and "0,05" are both
                                            // read as 0.05.
                                            column.Value = Double.Parse(checker_Obj.Extreme.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                                        }
                                        catch (Exception exc)
                                        {
                                            //diese checs sind extra für JT valang etc, da es keine maxwerte wie bei jt clean gibt.
                                            column.Value = Int32.MinValue;

                                        }
                                    }
                                    else
                                    {
                                        // NULL in the max column for these texts. The column is
                                        // still added to the statement, so the row records NULL
                                        // explicitly.
                                        column.Value = DBNull.Value;
                                    }

                                    // Same guard as for status and count. The column is listed
                                    // once even if several checkers fill it.
                                    if (!sqlQryInsertValues.Contains(column.ParameterName + ","))
                                    {
                                        sqlQryInsertColumns += "[" + checker_Obj.maxError_tableName + "]" + ",";
                                        sqlQryInsertValues += column.ParameterName + ",";
                                    }

                                    prop.SetValue(this, column, null);
                                    checkerIsInSql = true;

                                    // When the value is DBNull, ToString gives an empty string, so
                                    // the log shows empty brackets.
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, String.Format("{0}: [{1}]", checker_Obj.maxError_tableName.StringPadLeft(20, "."), column.Value.ToString()));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Logged per failing property. The checker can still set its other
                                // columns, and checkerIsInSql keeps any earlier match.
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on Parsing SQl Parameter: " + checker_Obj.Code);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                            }
                        }

                        // Raised only when none of the three names matched any parameter. The
                        // message grows by one entry per such checker: two unmatched checkers
                        // append two [WRN: ...] parts.
                        if (!checkerIsInSql)
                        {
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: '" + checker_Obj.Name + "' is not in db table]";
                        }
                    }
                }

            }



            // Removes the trailing comma from both lists. They always keep at least the five fixed
            // columns, even when no checker matched.
            sqlQryInsertValues = sqlQryInsertValues.TrimEnd(new char[] { ',' });
            sqlQryInsertColumns = sqlQryInsertColumns.TrimEnd(new char[] { ',' });



            // Only the table name and column names come from strings here. Every value reaches the
            // server as a parameter, referenced by its @ name.
            String sqlQryInsert = "INSERT INTO " + strResultsTable + " (" + sqlQryInsertColumns + ") VALUES (" + sqlQryInsertValues + ")";
           


            // One command per call. Its parameter collection is filled inside the try and emptied
            // in the finally.
            SqlCommand custom_Cmd = new SqlCommand();

            custom_Cmd.Connection = myConnection;
            custom_Cmd.CommandText = sqlQryInsert;




            // Only SqlException is caught below. Any other exception, such as a failed cast in the
            // parameter loop, leaves the method after the finally block has run.
            try
            {
                // Opened only after the statement text is complete, so the connection is held just
                // for attaching the parameters and running the insert.
                myConnection.Open();


                // Every parameter is attached, including those for columns missing from the
                // statement. Those parameters still hold DBNull or an earlier value but are not
                // referenced by the text, so the omitted columns get whatever the table supplies
                // for columns not named in an INSERT.
                foreach (System.Reflection.PropertyInfo prop in this.GetType().GetProperties())
                {
                    SqlParameter column = (SqlParameter)prop.GetValue(this, null);
                    custom_Cmd.Parameters.Add(column);
                }


                // Runs the single INSERT. The number of affected rows is not checked.
                custom_Cmd.ExecuteNonQuery();

                // Printed only if ExecuteNonQuery returned without an exception.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, $"OK: Results written into db table '{strResultsTable}' successfully.");
            }
            catch (SqlException ex)
            {
                // This handler serves failures in Open and in ExecuteNonQuery alike, so the same
                // message text appears when the connection works but the insert itself is
                // rejected, for example on an unknown column name.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on getting DB connection.");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "DB table: " + strResultsTable);
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection String: " + logConnectionString_Obj.ConnectionString);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);

                // The failure is turned into a warning on the job's process data, and the method
                // returns normally to its caller.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: Exeption on writing Results into db table " + strResultsTable + "]";
            }
            finally
            {
                // A SqlParameter can belong to only one parameter collection at a time, and adding
                // one that is still attached throws an ArgumentException. Clearing here detaches
                // the parameter objects, so a later call on the same instance can add them to a
                // new command.
                custom_Cmd.Parameters.Clear();
                // Also runs when Open failed; Close on a connection that is not open does not
                // throw.
                myConnection.Close();


            }

        }

    }
}
