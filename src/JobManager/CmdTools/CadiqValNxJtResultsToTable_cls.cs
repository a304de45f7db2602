/*
 * Writes one row of checker results into a SQL Server table through a parameterized INSERT. The
 * class holds one SqlParameter per possible column, and each starts as DBNull. InsertDataIntoTable
 * first fills the five fixed columns: a new Guid, the PUID, the settings version, the packet name
 * and the runtime. It then walks the checkers of levels "5" and "3" and uses reflection over its
 * own public properties to match each checker's status, count and max column names to parameters
 * by name. Each match sets a value and appends a column and a parameter name to two lists, which
 * become the INSERT and VALUES clauses. Checkers with no matching parameter, and any SqlException
 * during the insert, become warnings on the passed process data rather than exceptions.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Data.SqlClient;
using System.Data;
using System.Windows;
using System.Globalization;

using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds the whole parameter set for one result row. InsertDataIntoTable fills the values in
    /// place on this instance's own SqlParameter objects and then hands those same objects to the
    /// command, so the fields are both the working state and the command parameters.
    /// </summary>
    public class CadiqValNxJtResultsToTable_cls
    {
        //=====================
        #region DECLARATION
        //=====================

        private SqlParameter _Id;
        /// <summary>
        /// PUID is the one parameter InsertDataIntoTable checks before writing it, so a value a
        /// caller sets through the PUID property before the call survives into the row.
        /// </summary>
        private SqlParameter _PUID;
        private SqlParameter _LT_Settings_Version;
        private SqlParameter _PacketName;
        private SqlParameter _RT;
        /// <summary>
        /// From here on the fields come in groups of three per checker (Status, Count and Max), 28
        /// groups in all. InsertDataIntoTable reaches them only through the public properties and
        /// never by field name.
        /// </summary>
        private SqlParameter _CrvColorChng_Status;
        private SqlParameter _CrvColorChng_Count;
        private SqlParameter _CrvColorChng_Max;
        private SqlParameter _DiffEntCnt_Status;
        private SqlParameter _DiffEntCnt_Count;
        private SqlParameter _DiffEntCnt_Max;
        private SqlParameter _DiffMdlArea_Status;
        private SqlParameter _DiffMdlArea_Count;
        private SqlParameter _DiffMdlArea_Max;
        private SqlParameter _DiffMdlCrvLen_Status;
        private SqlParameter _DiffMdlCrvLen_Count;
        private SqlParameter _DiffMdlCrvLen_Max;
        private SqlParameter _DiffMdlCtr_Status;
        private SqlParameter _DiffMdlCtr_Count;
        private SqlParameter _DiffMdlCtr_Max;
        private SqlParameter _DiffMdlLoc_Status;
        private SqlParameter _DiffMdlLoc_Count;
        private SqlParameter _DiffMdlLoc_Max;
        private SqlParameter _DiffMdlVol_Status;
        private SqlParameter _DiffMdlVol_Count;
        private SqlParameter _DiffMdlVol_Max;
        private SqlParameter _SrfColorChng_Status;
        private SqlParameter _SrfColorChng_Count;
        private SqlParameter _SrfColorChng_Max;
        private SqlParameter _CrvAdd_Status;
        private SqlParameter _CrvAdd_Count;
        private SqlParameter _CrvAdd_Max;
        private SqlParameter _CrvDev_Status;
        private SqlParameter _CrvDev_Count;
        private SqlParameter _CrvDev_Max;
        private SqlParameter _CrvDiaChng_Status;
        private SqlParameter _CrvDiaChng_Count;
        private SqlParameter _CrvDiaChng_Max;
        private SqlParameter _CrvLenChng_Status;
        private SqlParameter _CrvLenChng_Count;
        private SqlParameter _CrvLenChng_Max;
        private SqlParameter _CrvLocChng_Status;
        private SqlParameter _CrvLocChng_Count;
        private SqlParameter _CrvLocChng_Max;
        private SqlParameter _CrvOrientChng_Status;
        private SqlParameter _CrvOrientChng_Count;
        private SqlParameter _CrvOrientChng_Max;
        private SqlParameter _CrvRem_Status;
        private SqlParameter _CrvRem_Count;
        private SqlParameter _CrvRem_Max;
        private SqlParameter _IndepSrfEntAdd_Status;
        private SqlParameter _IndepSrfEntAdd_Count;
        private SqlParameter _IndepSrfEntAdd_Max;
        private SqlParameter _IndepSrfEntRem_Status;
        private SqlParameter _IndepSrfEntRem_Count;
        private SqlParameter _IndepSrfEntRem_Max;
        private SqlParameter _PointAdd_Status;
        private SqlParameter _PointAdd_Count;
        private SqlParameter _PointAdd_Max;
        private SqlParameter _PointLocChng_Status;
        private SqlParameter _PointLocChng_Count;
        private SqlParameter _PointLocChng_Max;
        private SqlParameter _PointRem_Status;
        private SqlParameter _PointRem_Count;
        private SqlParameter _PointRem_Max;
        private SqlParameter _SrfAdd_Status;
        private SqlParameter _SrfAdd_Count;
        private SqlParameter _SrfAdd_Max;
        private SqlParameter _SrfAngChng_Status;
        private SqlParameter _SrfAngChng_Count;
        private SqlParameter _SrfAngChng_Max;
        private SqlParameter _SrfDev_Status;
        private SqlParameter _SrfDev_Count;
        private SqlParameter _SrfDev_Max;
        private SqlParameter _SrfDirChng_Status;
        private SqlParameter _SrfDirChng_Count;
        private SqlParameter _SrfDirChng_Max;
        private SqlParameter _SrfLocChng_Status;
        private SqlParameter _SrfLocChng_Count;
        private SqlParameter _SrfLocChng_Max;
        private SqlParameter _SrfOrientChng_Status;
        private SqlParameter _SrfOrientChng_Count;
        private SqlParameter _SrfOrientChng_Max;
        private SqlParameter _SrfRadChng_Status;
        private SqlParameter _SrfRadChng_Count;
        private SqlParameter _SrfRadChng_Max;
        private SqlParameter _SrfRem_Status;
        private SqlParameter _SrfRem_Count;
        private SqlParameter _SrfRem_Max;
   
        //#####################
        #endregion DECLARATION
        //#####################




        //=====================
        #region CONSTRUCTOR
        //=====================

        /// <summary>
        /// Konstruktor initialisiert alle SQL-Parameter der Ergebnistabelle mit NULL
        /// </summary>
        public CadiqValNxJtResultsToTable_cls()
	    {
            #region INIT DECLARATION

            // Every parameter is input-only and starts as DBNull. IsNullable is false only for @Id
            // and @PUID, and InsertDataIntoTable gives @Id a new Guid on each call and replaces a
            // DBNull @PUID before the insert.
            _Id = new SqlParameter("@Id", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Input, IsNullable = false, Value = DBNull.Value };
            // No Size is set on the NVarChar parameters, so SqlClient takes the length from the
            // string assigned to each one when the command executes.
            _PUID = new SqlParameter("@PUID", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = false, Value = DBNull.Value };
            // These five fixed parameters are always named in the INSERT. The checker groups below
            // appear there only when some checker's column name matches them.
            _LT_Settings_Version = new SqlParameter("@LT_Settings_Version", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PacketName = new SqlParameter("@PacketName", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            // @RT is typed Float, which maps to a .NET double. InsertDataIntoTable sets it from
            // the runtime argument, or to DBNull when no runtime is passed.
            _RT = new SqlParameter("@RT", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            // Each parameter name here must equal "@" plus a checker's column name with every "-"
            // turned into "_", because that comparison is the only link InsertDataIntoTable makes.
            // For example, a checker column "CrvColorChng-Status" would bind to
            // "@CrvColorChng_Status".
            _CrvColorChng_Status = new SqlParameter("@CrvColorChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            // Count parameters are Int and Max parameters are Float. The checker loop puts the
            // checker's Hot value into Count, and a parsed double, int.MinValue or DBNull into
            // Max, so a new checker group needs the same three types in the same roles.
            _CrvColorChng_Count = new SqlParameter("@CrvColorChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            // A failed Max parse writes int.MinValue (-2147483648), which a Float column holds
            // exactly, so that value reads back unchanged.
            _CrvColorChng_Max = new SqlParameter("@CrvColorChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _DiffEntCnt_Status = new SqlParameter("@DiffEntCnt_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffEntCnt_Count = new SqlParameter("@DiffEntCnt_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffEntCnt_Max = new SqlParameter("@DiffEntCnt_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _DiffMdlArea_Status = new SqlParameter("@DiffMdlArea_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlArea_Count = new SqlParameter("@DiffMdlArea_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlArea_Max = new SqlParameter("@DiffMdlArea_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _DiffMdlCrvLen_Status = new SqlParameter("@DiffMdlCrvLen_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlCrvLen_Count = new SqlParameter("@DiffMdlCrvLen_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlCrvLen_Max = new SqlParameter("@DiffMdlCrvLen_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _DiffMdlCtr_Status = new SqlParameter("@DiffMdlCtr_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlCtr_Count = new SqlParameter("@DiffMdlCtr_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlCtr_Max = new SqlParameter("@DiffMdlCtr_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _DiffMdlLoc_Status = new SqlParameter("@DiffMdlLoc_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlLoc_Count = new SqlParameter("@DiffMdlLoc_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlLoc_Max = new SqlParameter("@DiffMdlLoc_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _DiffMdlVol_Status = new SqlParameter("@DiffMdlVol_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlVol_Count = new SqlParameter("@DiffMdlVol_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _DiffMdlVol_Max = new SqlParameter("@DiffMdlVol_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfColorChng_Status = new SqlParameter("@SrfColorChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfColorChng_Count = new SqlParameter("@SrfColorChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfColorChng_Max = new SqlParameter("@SrfColorChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvAdd_Status = new SqlParameter("@CrvAdd_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvAdd_Count = new SqlParameter("@CrvAdd_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvAdd_Max = new SqlParameter("@CrvAdd_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvDev_Status = new SqlParameter("@CrvDev_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvDev_Count = new SqlParameter("@CrvDev_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvDev_Max = new SqlParameter("@CrvDev_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvDiaChng_Status = new SqlParameter("@CrvDiaChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvDiaChng_Count = new SqlParameter("@CrvDiaChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvDiaChng_Max = new SqlParameter("@CrvDiaChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvLenChng_Status = new SqlParameter("@CrvLenChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvLenChng_Count = new SqlParameter("@CrvLenChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvLenChng_Max = new SqlParameter("@CrvLenChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvLocChng_Status = new SqlParameter("@CrvLocChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvLocChng_Count = new SqlParameter("@CrvLocChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvLocChng_Max = new SqlParameter("@CrvLocChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvOrientChng_Status = new SqlParameter("@CrvOrientChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvOrientChng_Count = new SqlParameter("@CrvOrientChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvOrientChng_Max = new SqlParameter("@CrvOrientChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _CrvRem_Status = new SqlParameter("@CrvRem_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvRem_Count = new SqlParameter("@CrvRem_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _CrvRem_Max = new SqlParameter("@CrvRem_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _IndepSrfEntAdd_Status = new SqlParameter("@IndepSrfEntAdd_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _IndepSrfEntAdd_Count = new SqlParameter("@IndepSrfEntAdd_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _IndepSrfEntAdd_Max = new SqlParameter("@IndepSrfEntAdd_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _IndepSrfEntRem_Status = new SqlParameter("@IndepSrfEntRem_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _IndepSrfEntRem_Count = new SqlParameter("@IndepSrfEntRem_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _IndepSrfEntRem_Max = new SqlParameter("@IndepSrfEntRem_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _PointAdd_Status = new SqlParameter("@PointAdd_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PointAdd_Count = new SqlParameter("@PointAdd_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PointAdd_Max = new SqlParameter("@PointAdd_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _PointLocChng_Status = new SqlParameter("@PointLocChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PointLocChng_Count = new SqlParameter("@PointLocChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PointLocChng_Max = new SqlParameter("@PointLocChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _PointRem_Status = new SqlParameter("@PointRem_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PointRem_Count = new SqlParameter("@PointRem_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _PointRem_Max = new SqlParameter("@PointRem_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfAdd_Status = new SqlParameter("@SrfAdd_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfAdd_Count = new SqlParameter("@SrfAdd_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfAdd_Max = new SqlParameter("@SrfAdd_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfAngChng_Status = new SqlParameter("@SrfAngChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfAngChng_Count = new SqlParameter("@SrfAngChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfAngChng_Max = new SqlParameter("@SrfAngChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfDev_Status = new SqlParameter("@SrfDev_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfDev_Count = new SqlParameter("@SrfDev_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfDev_Max = new SqlParameter("@SrfDev_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfDirChng_Status = new SqlParameter("@SrfDirChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfDirChng_Count = new SqlParameter("@SrfDirChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfDirChng_Max = new SqlParameter("@SrfDirChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfLocChng_Status = new SqlParameter("@SrfLocChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfLocChng_Count = new SqlParameter("@SrfLocChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfLocChng_Max = new SqlParameter("@SrfLocChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfOrientChng_Status = new SqlParameter("@SrfOrientChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfOrientChng_Count = new SqlParameter("@SrfOrientChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfOrientChng_Max = new SqlParameter("@SrfOrientChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfRadChng_Status = new SqlParameter("@SrfRadChng_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfRadChng_Count = new SqlParameter("@SrfRadChng_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfRadChng_Max = new SqlParameter("@SrfRadChng_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            _SrfRem_Status = new SqlParameter("@SrfRem_Status", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfRem_Count = new SqlParameter("@SrfRem_Count", SqlDbType.Int) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };
            _SrfRem_Max = new SqlParameter("@SrfRem_Max", SqlDbType.Float) { Direction = ParameterDirection.Input, IsNullable = true, Value = DBNull.Value };

            #endregion
        }

        #endregion CONSTRUCTOR




        //=====================
        #region PROPERTIES
        //=====================

        // public properties mit backing-store aus datenelementdeklarationen

        public SqlParameter Id { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// InsertDataIntoTable reads every public property by reflection and casts each one to
        /// SqlParameter. A public property of any other type makes that cast throw: in the checker
        /// loop the error is caught and logged per checker, but in the save loop it leaves the
        /// method.
        /// </summary>
        public SqlParameter PUID { get { return _PUID; } set { _PUID = value; } }
        /// <summary>
        /// The property name does not need to match the parameter name, since only
        /// SqlParameter.ParameterName is compared. Renaming a property changes nothing, but editing
        /// the parameter string changes which checker column binds to it.
        /// </summary>
        public SqlParameter LT_Settings_Version { get { return _LT_Settings_Version; } set { _LT_Settings_Version = value; } }
        public SqlParameter PacketName { get { return _PacketName; } set { _PacketName = value; } }
        public SqlParameter RT { get { return _RT; } set { _RT = value; } }
        /// <summary>
        /// GetProperties returns these in no guaranteed order. That is harmless here, because each
        /// match appends its column and its parameter name in the same step, and SqlClient binds
        /// parameters by name rather than by position.
        /// </summary>
        public SqlParameter CrvColorChng_Status { get { return _CrvColorChng_Status; } set { _CrvColorChng_Status = value; } }
        public SqlParameter CrvColorChng_Count { get { return _CrvColorChng_Count; } set { _CrvColorChng_Count = value; } }
        public SqlParameter CrvColorChng_Max { get { return _CrvColorChng_Max; } set { _CrvColorChng_Max = value; } }
        public SqlParameter DiffEntCnt_Status { get { return _DiffEntCnt_Status; } set { _DiffEntCnt_Status = value; } }
        public SqlParameter DiffEntCnt_Count { get { return _DiffEntCnt_Count; } set { _DiffEntCnt_Count = value; } }
        public SqlParameter DiffEntCnt_Max { get { return _DiffEntCnt_Max; } set { _DiffEntCnt_Max = value; } }
        public SqlParameter DiffMdlArea_Status { get { return _DiffMdlArea_Status; } set { _DiffMdlArea_Status = value; } }
        public SqlParameter DiffMdlArea_Count { get { return _DiffMdlArea_Count; } set { _DiffMdlArea_Count = value; } }
        public SqlParameter DiffMdlArea_Max { get { return _DiffMdlArea_Max; } set { _DiffMdlArea_Max = value; } }
        public SqlParameter DiffMdlCrvLen_Status { get { return _DiffMdlCrvLen_Status; } set { _DiffMdlCrvLen_Status = value; } }
        public SqlParameter DiffMdlCrvLen_Count { get { return _DiffMdlCrvLen_Count; } set { _DiffMdlCrvLen_Count = value; } }
        public SqlParameter DiffMdlCrvLen_Max { get { return _DiffMdlCrvLen_Max; } set { _DiffMdlCrvLen_Max = value; } }
        public SqlParameter DiffMdlCtr_Status { get { return _DiffMdlCtr_Status; } set { _DiffMdlCtr_Status = value; } }
        public SqlParameter DiffMdlCtr_Count { get { return _DiffMdlCtr_Count; } set { _DiffMdlCtr_Count = value; } }
        public SqlParameter DiffMdlCtr_Max { get { return _DiffMdlCtr_Max; } set { _DiffMdlCtr_Max = value; } }
        public SqlParameter DiffMdlLoc_Status { get { return _DiffMdlLoc_Status; } set { _DiffMdlLoc_Status = value; } }
        public SqlParameter DiffMdlLoc_Count { get { return _DiffMdlLoc_Count; } set { _DiffMdlLoc_Count = value; } }
        public SqlParameter DiffMdlLoc_Max { get { return _DiffMdlLoc_Max; } set { _DiffMdlLoc_Max = value; } }
        public SqlParameter DiffMdlVol_Status { get { return _DiffMdlVol_Status; } set { _DiffMdlVol_Status = value; } }
        public SqlParameter DiffMdlVol_Count { get { return _DiffMdlVol_Count; } set { _DiffMdlVol_Count = value; } }
        public SqlParameter DiffMdlVol_Max { get { return _DiffMdlVol_Max; } set { _DiffMdlVol_Max = value; } }
        public SqlParameter SrfColorChng_Status { get { return _SrfColorChng_Status; } set { _SrfColorChng_Status = value; } }
        public SqlParameter SrfColorChng_Count { get { return _SrfColorChng_Count; } set { _SrfColorChng_Count = value; } }
        public SqlParameter SrfColorChng_Max { get { return _SrfColorChng_Max; } set { _SrfColorChng_Max = value; } }
        public SqlParameter CrvAdd_Status { get { return _CrvAdd_Status; } set { _CrvAdd_Status = value; } }
        public SqlParameter CrvAdd_Count { get { return _CrvAdd_Count; } set { _CrvAdd_Count = value; } }
        public SqlParameter CrvAdd_Max { get { return _CrvAdd_Max; } set { _CrvAdd_Max = value; } }
        public SqlParameter CrvDev_Status { get { return _CrvDev_Status; } set { _CrvDev_Status = value; } }
        public SqlParameter CrvDev_Count { get { return _CrvDev_Count; } set { _CrvDev_Count = value; } }
        public SqlParameter CrvDev_Max { get { return _CrvDev_Max; } set { _CrvDev_Max = value; } }
        public SqlParameter CrvDiaChng_Status { get { return _CrvDiaChng_Status; } set { _CrvDiaChng_Status = value; } }
        public SqlParameter CrvDiaChng_Count { get { return _CrvDiaChng_Count; } set { _CrvDiaChng_Count = value; } }
        public SqlParameter CrvDiaChng_Max { get { return _CrvDiaChng_Max; } set { _CrvDiaChng_Max = value; } }
        public SqlParameter CrvLenChng_Status { get { return _CrvLenChng_Status; } set { _CrvLenChng_Status = value; } }
        public SqlParameter CrvLenChng_Count { get { return _CrvLenChng_Count; } set { _CrvLenChng_Count = value; } }
        public SqlParameter CrvLenChng_Max { get { return _CrvLenChng_Max; } set { _CrvLenChng_Max = value; } }
        public SqlParameter CrvLocChng_Status { get { return _CrvLocChng_Status; } set { _CrvLocChng_Status = value; } }
        public SqlParameter CrvLocChng_Count { get { return _CrvLocChng_Count; } set { _CrvLocChng_Count = value; } }
        public SqlParameter CrvLocChng_Max { get { return _CrvLocChng_Max; } set { _CrvLocChng_Max = value; } }
        public SqlParameter CrvOrientChng_Status { get { return _CrvOrientChng_Status; } set { _CrvOrientChng_Status = value; } }
        public SqlParameter CrvOrientChng_Count { get { return _CrvOrientChng_Count; } set { _CrvOrientChng_Count = value; } }
        public SqlParameter CrvOrientChng_Max { get { return _CrvOrientChng_Max; } set { _CrvOrientChng_Max = value; } }
        public SqlParameter CrvRem_Status { get { return _CrvRem_Status; } set { _CrvRem_Status = value; } }
        public SqlParameter CrvRem_Count { get { return _CrvRem_Count; } set { _CrvRem_Count = value; } }
        public SqlParameter CrvRem_Max { get { return _CrvRem_Max; } set { _CrvRem_Max = value; } }
        public SqlParameter IndepSrfEntAdd_Status { get { return _IndepSrfEntAdd_Status; } set { _IndepSrfEntAdd_Status = value; } }
        public SqlParameter IndepSrfEntAdd_Count { get { return _IndepSrfEntAdd_Count; } set { _IndepSrfEntAdd_Count = value; } }
        public SqlParameter IndepSrfEntAdd_Max { get { return _IndepSrfEntAdd_Max; } set { _IndepSrfEntAdd_Max = value; } }
        public SqlParameter IndepSrfEntRem_Status { get { return _IndepSrfEntRem_Status; } set { _IndepSrfEntRem_Status = value; } }
        public SqlParameter IndepSrfEntRem_Count { get { return _IndepSrfEntRem_Count; } set { _IndepSrfEntRem_Count = value; } }
        public SqlParameter IndepSrfEntRem_Max { get { return _IndepSrfEntRem_Max; } set { _IndepSrfEntRem_Max = value; } }
        public SqlParameter PointAdd_Status { get { return _PointAdd_Status; } set { _PointAdd_Status = value; } }
        public SqlParameter PointAdd_Count { get { return _PointAdd_Count; } set { _PointAdd_Count = value; } }
        public SqlParameter PointAdd_Max { get { return _PointAdd_Max; } set { _PointAdd_Max = value; } }
        public SqlParameter PointLocChng_Status { get { return _PointLocChng_Status; } set { _PointLocChng_Status = value; } }
        public SqlParameter PointLocChng_Count { get { return _PointLocChng_Count; } set { _PointLocChng_Count = value; } }
        public SqlParameter PointLocChng_Max { get { return _PointLocChng_Max; } set { _PointLocChng_Max = value; } }
        public SqlParameter PointRem_Status { get { return _PointRem_Status; } set { _PointRem_Status = value; } }
        public SqlParameter PointRem_Count { get { return _PointRem_Count; } set { _PointRem_Count = value; } }
        public SqlParameter PointRem_Max { get { return _PointRem_Max; } set { _PointRem_Max = value; } }
        public SqlParameter SrfAdd_Status { get { return _SrfAdd_Status; } set { _SrfAdd_Status = value; } }
        public SqlParameter SrfAdd_Count { get { return _SrfAdd_Count; } set { _SrfAdd_Count = value; } }
        public SqlParameter SrfAdd_Max { get { return _SrfAdd_Max; } set { _SrfAdd_Max = value; } }
        public SqlParameter SrfAngChng_Status { get { return _SrfAngChng_Status; } set { _SrfAngChng_Status = value; } }
        public SqlParameter SrfAngChng_Count { get { return _SrfAngChng_Count; } set { _SrfAngChng_Count = value; } }
        public SqlParameter SrfAngChng_Max { get { return _SrfAngChng_Max; } set { _SrfAngChng_Max = value; } }
        public SqlParameter SrfDev_Status { get { return _SrfDev_Status; } set { _SrfDev_Status = value; } }
        public SqlParameter SrfDev_Count { get { return _SrfDev_Count; } set { _SrfDev_Count = value; } }
        public SqlParameter SrfDev_Max { get { return _SrfDev_Max; } set { _SrfDev_Max = value; } }
        public SqlParameter SrfDirChng_Status { get { return _SrfDirChng_Status; } set { _SrfDirChng_Status = value; } }
        public SqlParameter SrfDirChng_Count { get { return _SrfDirChng_Count; } set { _SrfDirChng_Count = value; } }
        public SqlParameter SrfDirChng_Max { get { return _SrfDirChng_Max; } set { _SrfDirChng_Max = value; } }
        public SqlParameter SrfLocChng_Status { get { return _SrfLocChng_Status; } set { _SrfLocChng_Status = value; } }
        public SqlParameter SrfLocChng_Count { get { return _SrfLocChng_Count; } set { _SrfLocChng_Count = value; } }
        public SqlParameter SrfLocChng_Max { get { return _SrfLocChng_Max; } set { _SrfLocChng_Max = value; } }
        public SqlParameter SrfOrientChng_Status { get { return _SrfOrientChng_Status; } set { _SrfOrientChng_Status = value; } }
        public SqlParameter SrfOrientChng_Count { get { return _SrfOrientChng_Count; } set { _SrfOrientChng_Count = value; } }
        public SqlParameter SrfOrientChng_Max { get { return _SrfOrientChng_Max; } set { _SrfOrientChng_Max = value; } }
        public SqlParameter SrfRadChng_Status { get { return _SrfRadChng_Status; } set { _SrfRadChng_Status = value; } }
        public SqlParameter SrfRadChng_Count { get { return _SrfRadChng_Count; } set { _SrfRadChng_Count = value; } }
        public SqlParameter SrfRadChng_Max { get { return _SrfRadChng_Max; } set { _SrfRadChng_Max = value; } }
        /// <summary>
        /// A setter replaces the whole SqlParameter object. A replacement must keep the expected
        /// ParameterName and must not already belong to another command's parameter collection,
        /// because the save step adds each property's object directly to a new command.
        /// </summary>
        public SqlParameter SrfRem_Status { get { return _SrfRem_Status; } set { _SrfRem_Status = value; } }
        public SqlParameter SrfRem_Count { get { return _SrfRem_Count; } set { _SrfRem_Count = value; } }
        public SqlParameter SrfRem_Max { get { return _SrfRem_Max; } set { _SrfRem_Max = value; } }
 
        #endregion




        //=====================
        #region METHODS
        //=====================

        public void InsertDataIntoTable(LOTAR_2014_02_01_Cadiq_cls cadiq_obj_p, ref ObjectData_cls objectDataSet_Obj_p, String LTSettingsVersion_p, double? runtime_p)
        {
            /////////////////////
            // Initial Check
            /////////////////////
            // DB-Connection aufbauen
            SqlConnection ykpDb = new SqlConnection();
            // A non-empty global connection string takes precedence. An empty one falls back to
            // the connection string in the job manager's server settings. The connection is not
            // opened until the save step.
            if (!CLAGlobal.Instance.SQLConnectionString.Equals(""))
            {
                ykpDb.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
            }
            else
            {
                ykpDb.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
            }


            #region INIT
            ///////////////////////////////
            // INIT SQL-STMT - Einfuegen (Prepared-Statement machen, fehlende Werte auf NULL setzen, refen. Rückmeldung loggen)
            ///////////////////////////////
            // Prep DB-Table-Column-String und dreagieren LT-Settings-Version
            String sql_tableColumn = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],"; // Listing: DB-Table column for new Entry
            // sql_tableColumn and sql_value grow in lockstep: each match appends one bracketed
            // column to the first and one parameter name to the second, so entry k of one list
            // pairs with entry k of the other. Columns are bracketed because names such as
            // LT-Settings-Version contain "-", which a bare T-SQL identifier cannot, while
            // parameter names use "_" instead.
            String sql_value = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,";            // Listing: Parameters for prepared SQL-Statement

            // Id
            Id.Value = Guid.NewGuid();
            // PacketUId
            if (PUID.Value == DBNull.Value)
            {
                // A PUID that is still DBNull gets a fixed placeholder text, so the non-nullable
                // @PUID never goes to the insert as NULL.
                PUID.Value = "check quellcode";
            }

            // LT-Settings-Version
            if (LTSettingsVersion_p == null || LTSettingsVersion_p.Equals(""))
            {
                // Both null and "" become "N/A", so this method never leaves the settings-version
                // column empty or NULL.
                LT_Settings_Version.Value = "N/A";
            }
            else
            {
                LT_Settings_Version.Value = LTSettingsVersion_p;
            }

            // PacketName
            PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;

            // runtime_p
            if (runtime_p != null)
            {
                // The nullable runtime is boxed as a double. A missing runtime is set to DBNull
                // explicitly, which also overwrites any value left on this instance by an earlier
                // call.
                RT.Value = runtime_p;
            }
            else
            {
                RT.Value = System.DBNull.Value;
            }
            #endregion INIT





            #region CALC
            //////////////////////////////////
            // MAIN LOGIC erstellen: 
            /////////////////////////
            // DB-TABLE-Name
            String tableName_str = "Custom_LT_IQ_Validation_NX_JT";
            // The empty DoPrint message prints a separator line before the table name. The
            // connection string is printed only at verbose level, and only after
            // MaskConnectionPassword has hidden any password.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "table name.......: " + tableName_str);
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection String: [" + MaskConnectionPassword(ykpDb.ConnectionString) + "]");


            // Durchlaufe alle CaDiQ-Checkervariablen
            foreach (CadiqLevel_cls cadiqLevel in cadiq_obj_p.CadiqWatchFile_compare_jt.Levels)
            {
                // Level is compared as text, so only levels whose string is exactly "5" or "3" are
                // processed. A level "4" or " 5" is skipped entirely, and its checkers produce
                // neither columns nor warnings.
                if (cadiqLevel.Level.Equals("5") || cadiqLevel.Level.Equals("3")) // CAD-level und Task-level
                {
                    // für jeden Checker (nach dem definierter Code)...
                    foreach (CadiqChecker_cls cadiqChecker in cadiqLevel.CadiqCheckers)
                    {
                        // Solls auch in die DB Tabelle mit? Ja= true, Nein= Warnung
                        Boolean checkerFoundInTable = false;

                        ////////////////////////////////////////////////////////////////////////////////////////////////
                        // Durchlaufe alle DB-ValueColumn-Felder, ob sie denen der Watch-File: Value-Properties gleichen
                        /////////////////////////////////////////////////////////////////////////////////////////////////

                        // über alle Felder gengen
                        PropertyInfo[] properties = this.GetType().GetProperties();
                        // For each checker the loop scans all 89 properties, because its status,
                        // count and max column names are each looked for among them. The three if
                        // blocks below are independent, so one property can match more than one of
                        // them.
                        for (int i = 0; i < properties.Length; i++)
                        {
                            // relevantes PropertyInfo-Element
                            PropertyInfo pI_loop = properties[i];

                            // The try covers one property for one checker. An exception, for
                            // example from a null table name or a null Extreme, logs the checker's
                            // code and moves on to the next property instead of aborting the row.
                            try
                            {
                                ////////////////////////
                                // DB-TabllenSpalte holen (DB)
                                //
                                SqlParameter dbValStr = (SqlParameter) pI_loop.GetValue(this, null);


                                // Status is noetig
                                if (dbValStr.ParameterName.Equals("@" + cadiqChecker.status_tableName.Replace("-", "_")))
                                {
                                    // The status is stored as text through ToString, matching the
                                    // NVarChar type of every Status parameter.
                                    dbValStr.Value = cadiqChecker.JobMgrStatus.ToString();
                                    // The column list gets the checker's original name with "-",
                                    // and the VALUES list gets the parameter name with "_". For
                                    // example, "SrfRem-Status" adds "[SrfRem-Status]," to the
                                    // first list and "@SrfRem_Status," to the second.
                                    sql_tableColumn = sql_tableColumn + "[" + cadiqChecker.status_tableName + "],";
                                    sql_value = sql_value + dbValStr.ParameterName + ",";
                                    // SetValue stores back the same SqlParameter reference that
                                    // was just changed, so the field already held the new value
                                    // before this call.
                                    pI_loop.SetValue(this, dbValStr, null);

                                    // Marks the checker as mapped. A warning is raised only when
                                    // none of the checker's three column names matched any
                                    // property.
                                    checkerFoundInTable = true;
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("{0}: [{1}]", JF_ToolsString.StringPadLeft(cadiqChecker.status_tableName, 20, "."), dbValStr.Value.ToString()));
                                }

                                // Total-Count-Value
                                if (dbValStr.ParameterName.Equals("@" + cadiqChecker.totalSetCount_tableName.Replace("-", "_")))
                                {
                                    // Hot is assigned with no conversion. Any conversion to the
                                    // Int column type happens only when the command executes in
                                    // the save step.
                                    dbValStr.Value = cadiqChecker.Hot;
                                    sql_tableColumn = sql_tableColumn + "[" + cadiqChecker.totalSetCount_tableName + "],";
                                    sql_value = sql_value + dbValStr.ParameterName + ",";
                                    pI_loop.SetValue(this, dbValStr, null);

                                    checkerFoundInTable = true;
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("{0}: [{1}]", JF_ToolsString.StringPadLeft(cadiqChecker.totalSetCount_tableName, 20, "."), dbValStr.Value.ToString()));
                                }


                                // MaxError-Value muss gegebenenfalls ordnetlich in float gewandelt werden
                                // weil wir nicht wollen, dass er in den string geht
                                if (dbValStr.ParameterName.Equals("@" + cadiqChecker.maxError_tableName.Replace("-", "_")))
                                {
                                    // Values containing "N/A" (case-sensitive) or "void" in any
                                    // case are written as NULL, and everything else is parsed as a
                                    // number. A null Extreme throws at this check and is caught by
                                    // the outer handler, so this Max column is then neither set
                                    // nor listed.
                                    if (!cadiqChecker.Extreme.Contains("N/A") && !cadiqChecker.Extreme.ToUpper().Contains("VOID")) // diese Sonderzeichen gehen nicht
                                    {
                                        // For example, "1e-3" parses to 0.001. "1.234,5" becomes
                                        // "1.234.5", which has two dots and fails, and an empty
                                        // string fails too; both fall into the catch below.
                                        try
                                        {
                                            // Commas become dots before parsing, so "0,25" is read
                                            // as "0.25". This parse uses the invariant culture,
                                            // whatever the current culture is.
                                            dbValStr.Value = double.Parse(cadiqChecker.Extreme.Replace(",", "."), CultureInfo.InvariantCulture);
                                        }
                                        catch (Exception)
                                        {
                                            // A value that cannot be parsed is stored as
                                            // int.MinValue instead of NULL. The column is still
                                            // listed, and the row carries -2147483648 for it.
                                            dbValStr.Value = int.MinValue;
                                        }
                                    }
                                    else
                                    {
                                        // Writing DBNull explicitly still adds the column to the
                                        // INSERT, so the row states NULL for this checker's Max
                                        // rather than leaving the column out.
                                        dbValStr.Value = System.DBNull.Value;
                                    }

                                    sql_tableColumn = sql_tableColumn + "[" + cadiqChecker.maxError_tableName + "],";
                                    sql_value = sql_value + dbValStr.ParameterName + ",";
                                    pI_loop.SetValue(this, dbValStr, null);

                                    checkerFoundInTable = true;
                                    // The logged value is whatever was just set: the parsed
                                    // number, -2147483648 for a failed parse, or empty brackets
                                    // for NULL, because DBNull.Value.ToString() returns an empty
                                    // string.
                                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, string.Format("{0}: [{1}]", JF_ToolsString.StringPadLeft(cadiqChecker.maxError_tableName, 20, "."), dbValStr.Value.ToString()));
                                }
                            }
                            catch (Exception exc)
                            {
                                // Only the checker code and the exception message are printed. The
                                // loop then continues with the next property, so one checker can
                                // log this error once for each property that throws.
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on Parsing SQl Parameter: " + cadiqChecker.Code);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message);
                            }
                        } // Durchlaufe alle DB-ValueColumn-Felder, ob sie denen der Watch-File: Value-Properties gleichen



                        // melden, wenn Ergebniswert nicht in Tabelle mit rauf soll 
                        if (!checkerFoundInTable)
                        {
                            // The flag and the message go onto the passed process data, and
                            // messages are appended. Two unmapped checkers named A and B give
                            // "[WRN: 'A' is not in db table][WRN: 'B' is not in db table]" after
                            // any earlier text.
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                            objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg + "[WRN: '" + cadiqChecker.Name + "' is not in db table]";
                        }



                    }

                } // if (cadiqLevel.Level.Equals("5") || cadiqLevel.Level.Equals("3"))
            } // foreach (CadiqLevel_cls cadiqLevel in cadiq_obj_p.CadiqWatchFile_compare_jt.Levels)
            #endregion CALC






            #region SAVE

            ////////////////////////
            // burn it into the database
            //
            String sql = "INSERT INTO " + tableName_str + " (" + sql_tableColumn.TrimEnd(',') + ") VALUES (" + sql_value.TrimEnd(',') + ")";

            // DB-Command holen
            SqlCommand cmdForDB = new SqlCommand();
            // The statement above trims the trailing comma from both lists. With no checker mapped
            // it reads "INSERT INTO Custom_LT_IQ_Validation_NX_JT
            // ([Id],[PUID],[LT-Settings-Version],[PacketName],[RT]) VALUES
            // (@Id,@PUID,@LT_Settings_Version,@PacketName,@RT)". If a column appears twice, for
            // example because two checkers share a column name, SQL Server rejects the whole
            // statement.
            cmdForDB.Connection = ykpDb;
            cmdForDB.CommandText = sql;


            // Only SqlException is caught here. A failure in Open or in ExecuteNonQuery becomes a
            // warning on the process data, while other exception types reach the caller after the
            // finally block has closed the connection.
            try
            {
                ////////////////////
                // DB-Connection opem
                ykpDb.Open();

                // add values...
                PropertyInfo[] properties = this.GetType().GetProperties();
                // The parameter of every property is added, including those whose columns are not
                // in the statement. Those still hold DBNull and are sent, but the SQL text never
                // refers to them.
                for (int i = 0; i < properties.Length; i++)
                {
                    PropertyInfo pI_loop = properties[i];
                    SqlParameter paramNameValue = (SqlParameter)pI_loop.GetValue(this, null); // DB-TabllenSpalte holen (DB)

                    // Each property's own SqlParameter object is added, so the command sends
                    // exactly the values the checker loop set.
                    cmdForDB.Parameters.Add(paramNameValue);
                }

                // execute insert
                cmdForDB.ExecuteNonQuery();

                ////////////////
                // LOG
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "OK: Results written into db table '" + tableName_str + "' successfully.");

            }
            catch (SqlException exc)
            {
                // The same message is printed for every SqlException in the try, whether it came
                // from Open or from ExecuteNonQuery; exc.Message below tells them apart.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on getting DB connection.");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "DB table: " + tableName_str);
                // The masked connection string is printed again at verbose level, so the failing
                // server or database can be seen without the password.
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection String: " + MaskConnectionPassword(ykpDb.ConnectionString));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exc.Message);

                // Log: global aktualisieren und Warnung setzen
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                // As with unmapped checkers, the failure is appended to the message and flagged as
                // a warning. The method then returns normally, so a caller sees a failed insert
                // only through these two fields.
                objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg = objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg + "[WRN: Exeption on writing Results into db table " + tableName_str + "]";

            }
            finally
            {
                ////////////////////
                // DB-Connection close
                ykpDb.Close();
            }
            #endregion SAVE
        }

        // Passwort im Connection-String fuer die Ausgabe unkenntlich machen
        private static String MaskConnectionPassword(String connectionString_p)
        {
            // The string is parsed into its keywords. A malformed string would throw here, but
            // InsertDataIntoTable passes only ykpDb.ConnectionString, which SqlConnection has
            // already accepted.
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connectionString_p);
            // Only a non-empty password is masked. A string without a password, such as one using
            // integrated security, passes through with the same settings.
            if (!String.IsNullOrEmpty(csb.Password))
            {
                // Only the password value is replaced; the server, user id and other keywords stay
                // readable in the log.
                csb.Password = "*****";
            }
            // The builder rebuilds the string from its parsed keywords, so the logged text can
            // differ in keyword spelling or order from the configured string even when nothing was
            // masked.
            return csb.ConnectionString;
        }

		#endregion METHODS
    }
}
