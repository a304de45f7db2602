/*
 * Inserts one row of checker results into a SQL Server table through a class whose public
 * properties each hold a pre-built SqlParameter. The constructor creates every parameter with
 * DBNull as its value. InsertDataIntoTable then fills the five fixed columns and walks every
 * checker of every profile. It uses reflection over the properties to find the parameters whose
 * names match each checker's column names, and grows the column list and the VALUES list in step.
 * It then opens the connection, adds all property parameters to one INSERT command and runs it
 * once. The global CLAGlobal.Instance supplies the connection string and packet name, and the Mono
 * branch writes the prepared connection string back into it. Unmatched checkers and SQL errors are
 * recorded as warnings on the passed job data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;


namespace JobManager.CmdTools {
/// <summary>
/// Instances carry state from the constructor to InsertDataIntoTable. The parameter objects created
/// once are the ones whose Value fields the insert fills and then hands to the command. The set of
/// public properties is the set of columns the insert can write, because both reflection loops
/// enumerate GetProperties and read each value as a SqlParameter.
/// </summary>
public class CheckMateResutsToTable_cls
{
/// <summary>
/// Creates one input parameter per table column. Each is named like its property with an "@"
/// prefix, and the matching in InsertDataIntoTable depends on that naming. Status columns are
/// NVarChar, count columns Int and max-error columns Float. Every value starts as DBNull.
/// </summary>
public CheckMateResutsToTable_cls()
{
	// Id and PUID are left non-nullable because they are always set before the insert.
	this.Id = new SqlParameter("@Id", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "");
	// Size 0 on an NVarChar parameter leaves SqlClient to infer the size from the value when the
	// command runs. The source-column, row-version and XML schema arguments matter only to a
	// DataAdapter, and a plain command ignores them. Precision and scale of 0 likewise have no
	// effect on these types.
	this.PUID = new SqlParameter("@PUID", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "");
	// The remaining parameters allow NULL, so an unset value is sent as NULL.
	this.LT_Settings_Version = new SqlParameter("@LT_Settings_Version", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	// Filled at insert time from the job that the global state is processing, rather than from a
	// method argument.
	this.PacketName = new SqlParameter("@PacketName", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	// SqlDbType.Float corresponds to a .NET double, which is the type the runtime parse in
	// InsertDataIntoTable produces.
	this.RT = new SqlParameter("@RT", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	// Checker columns come in triples that share a stem: _Status as text, _Count as Int and _Max
	// as Float. Each of a checker's three column names is compared against these parameter names
	// on its own. A checker whose status name matches here but whose count name has no parameter
	// still writes its status and is not flagged.
	this.G_ED_IT_Status = new SqlParameter("@G_ED_IT_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_IT_Count = new SqlParameter("@G_ED_IT_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_IT_Max = new SqlParameter("@G_ED_IT_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_IT_Status = new SqlParameter("@G_LO_IT_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_IT_Count = new SqlParameter("@G_LO_IT_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_IT_Max = new SqlParameter("@G_LO_IT_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_FR_Status = new SqlParameter("@G_SH_FR_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_FR_Count = new SqlParameter("@G_SH_FR_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_FR_Max = new SqlParameter("@G_SH_FR_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_NM_Status = new SqlParameter("@G_SH_NM_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_NM_Count = new SqlParameter("@G_SH_NM_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_NM_Max = new SqlParameter("@G_SH_NM_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	// This group uses an "L_" prefix instead of "G_". The name must match the column name after
	// '-' is mapped to '_', whatever the prefix.
	this.L_DRALERIA_EM_Status = new SqlParameter("@L_DRALERIA_EM_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.L_DRALERIA_EM_Count = new SqlParameter("@L_DRALERIA_EM_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.L_DRALERIA_EM_Max = new SqlParameter("@L_DRALERIA_EM_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	// The order of these assignments has no effect on the statement. The column list follows the
	// order in which checkers are visited, and SqlClient binds parameters by name, not by
	// position.
	this.G_CU_CR_Status = new SqlParameter("@G_CU_CR_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_CR_Count = new SqlParameter("@G_CU_CR_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_CR_Max = new SqlParameter("@G_CU_CR_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_HD_Status = new SqlParameter("@G_CU_HD_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_HD_Count = new SqlParameter("@G_CU_HD_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_HD_Max = new SqlParameter("@G_CU_HD_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_LG_Status = new SqlParameter("@G_CU_LG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_LG_Count = new SqlParameter("@G_CU_LG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_LG_Max = new SqlParameter("@G_CU_LG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_NT_Status = new SqlParameter("@G_CU_NT_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_NT_Count = new SqlParameter("@G_CU_NT_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_NT_Max = new SqlParameter("@G_CU_NT_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_TI_Status = new SqlParameter("@G_CU_TI_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_TI_Count = new SqlParameter("@G_CU_TI_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_CU_TI_Max = new SqlParameter("@G_CU_TI_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_CR_Status = new SqlParameter("@G_SU_CR_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_CR_Count = new SqlParameter("@G_SU_CR_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_CR_Max = new SqlParameter("@G_SU_CR_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_FG_Status = new SqlParameter("@G_SU_FG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_FG_Count = new SqlParameter("@G_SU_FG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_FG_Max = new SqlParameter("@G_SU_FG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_HD_Status = new SqlParameter("@G_SU_HD_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_HD_Count = new SqlParameter("@G_SU_HD_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_HD_Max = new SqlParameter("@G_SU_HD_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_TI_Status = new SqlParameter("@G_SU_TI_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_TI_Count = new SqlParameter("@G_SU_TI_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SU_TI_Max = new SqlParameter("@G_SU_TI_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_FG_Status = new SqlParameter("@G_ED_FG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_FG_Count = new SqlParameter("@G_ED_FG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_FG_Max = new SqlParameter("@G_ED_FG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_TI_Status = new SqlParameter("@G_ED_TI_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_TI_Count = new SqlParameter("@G_ED_TI_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_ED_TI_Max = new SqlParameter("@G_ED_TI_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_IS_Status = new SqlParameter("@G_LO_IS_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_IS_Count = new SqlParameter("@G_LO_IS_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_IS_Max = new SqlParameter("@G_LO_IS_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_LG_Status = new SqlParameter("@G_LO_LG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_LG_Count = new SqlParameter("@G_LO_LG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_LO_LG_Max = new SqlParameter("@G_LO_LG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_EG_Status = new SqlParameter("@G_FA_EG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_EG_Count = new SqlParameter("@G_FA_EG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_EG_Max = new SqlParameter("@G_FA_EG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_EM_Status = new SqlParameter("@G_FA_EM_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_EM_Count = new SqlParameter("@G_FA_EM_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_EM_Max = new SqlParameter("@G_FA_EM_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_IS_Status = new SqlParameter("@G_FA_IS_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_IS_Count = new SqlParameter("@G_FA_IS_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_IS_Max = new SqlParameter("@G_FA_IS_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_TI_Status = new SqlParameter("@G_FA_TI_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_TI_Count = new SqlParameter("@G_FA_TI_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_TI_Max = new SqlParameter("@G_FA_TI_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_VG_Status = new SqlParameter("@G_FA_VG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_VG_Count = new SqlParameter("@G_FA_VG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_FA_VG_Max = new SqlParameter("@G_FA_VG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_LG_Status = new SqlParameter("@G_SH_LG_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_LG_Count = new SqlParameter("@G_SH_LG_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_LG_Max = new SqlParameter("@G_SH_LG_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_OU_Status = new SqlParameter("@G_SH_OU_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_OU_Count = new SqlParameter("@G_SH_OU_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SH_OU_Max = new SqlParameter("@G_SH_OU_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_EM_Status = new SqlParameter("@G_SO_EM_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_EM_Count = new SqlParameter("@G_SO_EM_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_EM_Max = new SqlParameter("@G_SO_EM_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_TI_Status = new SqlParameter("@G_SO_TI_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_TI_Count = new SqlParameter("@G_SO_TI_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_TI_Max = new SqlParameter("@G_SO_TI_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_VO_Status = new SqlParameter("@G_SO_VO_Status", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	this.G_SO_VO_Count = new SqlParameter("@G_SO_VO_Count", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
	// A new column needs a parameter created here and a public SqlParameter property below. Its
	// parameter name must equal '@' plus the column name with '-' turned into '_'. Without the
	// property, the reflection loops never see the parameter. Without the line here, the property
	// stays null.
	this.G_SO_VO_Max = new SqlParameter("@G_SO_VO_Max", SqlDbType.Float, 0, ParameterDirection.Input, 0, 0, "", DataRowVersion.Current, false, DBNull.Value, "", "", "") { IsNullable = true };
}


/// <summary>
/// Backing fields hold the only reference to each parameter. They start null, and the constructor
/// assigns every one of them, which both reflection loops in InsertDataIntoTable depend on.
/// </summary>
private SqlParameter _Id;
public SqlParameter Id
{
	get
	{
		return this._Id;
	}
	set
	{
		this._Id = value;
	}
}

private SqlParameter _PUID;
/// <summary>
/// InsertDataIntoTable overwrites the value on every insert with its fixed text, so a value set
/// through this property beforehand does not reach the table.
/// </summary>
public SqlParameter PUID
{
	get
	{
		return this._PUID;
	}
	set
	{
		this._PUID = value;
	}
}

private SqlParameter _LT_Settings_Version;
/// <summary>
/// The column behind this parameter is written LT-Settings-Version. The parameter uses underscores
/// because its name feeds both the reflection matching and the VALUES list. The bracketed
/// hyphenated form appears only in the column list.
/// </summary>
public SqlParameter LT_Settings_Version
{
	get
	{
		return this._LT_Settings_Version;
	}
	set
	{
		this._LT_Settings_Version = value;
	}
}

private SqlParameter _PacketName;
/// <summary>
/// This column is always in the statement through the fixed first entries of both lists, whatever
/// the checkers report.
/// </summary>
public SqlParameter PacketName
{
	get
	{
		return this._PacketName;
	}
	set
	{
		this._PacketName = value;
	}
}

private SqlParameter _RT;
/// <summary>
/// InsertDataIntoTable overwrites the value on each insert with the parsed runtime, or with DBNull
/// when parsing fails.
/// </summary>
public SqlParameter RT
{
	get
	{
		return this._RT;
	}
	set
	{
		this._RT = value;
	}
}

private SqlParameter _G_ED_IT_Status;
public SqlParameter G_ED_IT_Status
{
	get
	{
		return this._G_ED_IT_Status;
	}
	set
	{
		this._G_ED_IT_Status = value;
	}
}

private SqlParameter _G_ED_IT_Count;
public SqlParameter G_ED_IT_Count
{
	get
	{
		return this._G_ED_IT_Count;
	}
	set
	{
		this._G_ED_IT_Count = value;
	}
}

private SqlParameter _G_ED_IT_Max;
/// <summary>
/// When no checker names this column, the parameter is still added to the command, but the column
/// is absent from the column list. The row then gets whatever the table provides for omitted
/// columns.
/// </summary>
public SqlParameter G_ED_IT_Max
{
	get
	{
		return this._G_ED_IT_Max;
	}
	set
	{
		this._G_ED_IT_Max = value;
	}
}

private SqlParameter _G_LO_IT_Status;
public SqlParameter G_LO_IT_Status
{
	get
	{
		return this._G_LO_IT_Status;
	}
	set
	{
		this._G_LO_IT_Status = value;
	}
}

private SqlParameter _G_LO_IT_Count;
public SqlParameter G_LO_IT_Count
{
	get
	{
		return this._G_LO_IT_Count;
	}
	set
	{
		this._G_LO_IT_Count = value;
	}
}

private SqlParameter _G_LO_IT_Max;
public SqlParameter G_LO_IT_Max
{
	get
	{
		return this._G_LO_IT_Max;
	}
	set
	{
		this._G_LO_IT_Max = value;
	}
}

private SqlParameter _G_SH_FR_Status;
public SqlParameter G_SH_FR_Status
{
	get
	{
		return this._G_SH_FR_Status;
	}
	set
	{
		this._G_SH_FR_Status = value;
	}
}

private SqlParameter _G_SH_FR_Count;
public SqlParameter G_SH_FR_Count
{
	get
	{
		return this._G_SH_FR_Count;
	}
	set
	{
		this._G_SH_FR_Count = value;
	}
}

private SqlParameter _G_SH_FR_Max;
public SqlParameter G_SH_FR_Max
{
	get
	{
		return this._G_SH_FR_Max;
	}
	set
	{
		this._G_SH_FR_Max = value;
	}
}

private SqlParameter _G_SH_NM_Status;
public SqlParameter G_SH_NM_Status
{
	get
	{
		return this._G_SH_NM_Status;
	}
	set
	{
		this._G_SH_NM_Status = value;
	}
}

private SqlParameter _G_SH_NM_Count;
public SqlParameter G_SH_NM_Count
{
	get
	{
		return this._G_SH_NM_Count;
	}
	set
	{
		this._G_SH_NM_Count = value;
	}
}

private SqlParameter _G_SH_NM_Max;
public SqlParameter G_SH_NM_Max
{
	get
	{
		return this._G_SH_NM_Max;
	}
	set
	{
		this._G_SH_NM_Max = value;
	}
}

private SqlParameter _L_DRALERIA_EM_Status;
public SqlParameter L_DRALERIA_EM_Status
{
	get
	{
		return this._L_DRALERIA_EM_Status;
	}
	set
	{
		this._L_DRALERIA_EM_Status = value;
	}
}

private SqlParameter _L_DRALERIA_EM_Count;
public SqlParameter L_DRALERIA_EM_Count
{
	get
	{
		return this._L_DRALERIA_EM_Count;
	}
	set
	{
		this._L_DRALERIA_EM_Count = value;
	}
}

private SqlParameter _L_DRALERIA_EM_Max;
public SqlParameter L_DRALERIA_EM_Max
{
	get
	{
		return this._L_DRALERIA_EM_Max;
	}
	set
	{
		this._L_DRALERIA_EM_Max = value;
	}
}

/// <summary>
/// Each property here is a plain read and write of its field, with no check of type, name or value.
/// </summary>
private SqlParameter _G_CU_CR_Status;
public SqlParameter G_CU_CR_Status
{
	get
	{
		return this._G_CU_CR_Status;
	}
	set
	{
		this._G_CU_CR_Status = value;
	}
}

private SqlParameter _G_CU_CR_Count;
public SqlParameter G_CU_CR_Count
{
	get
	{
		return this._G_CU_CR_Count;
	}
	set
	{
		this._G_CU_CR_Count = value;
	}
}

private SqlParameter _G_CU_CR_Max;
public SqlParameter G_CU_CR_Max
{
	get
	{
		return this._G_CU_CR_Max;
	}
	set
	{
		this._G_CU_CR_Max = value;
	}
}

private SqlParameter _G_CU_HD_Status;
public SqlParameter G_CU_HD_Status
{
	get
	{
		return this._G_CU_HD_Status;
	}
	set
	{
		this._G_CU_HD_Status = value;
	}
}

private SqlParameter _G_CU_HD_Count;
public SqlParameter G_CU_HD_Count
{
	get
	{
		return this._G_CU_HD_Count;
	}
	set
	{
		this._G_CU_HD_Count = value;
	}
}

private SqlParameter _G_CU_HD_Max;
public SqlParameter G_CU_HD_Max
{
	get
	{
		return this._G_CU_HD_Max;
	}
	set
	{
		this._G_CU_HD_Max = value;
	}
}

private SqlParameter _G_CU_LG_Status;
public SqlParameter G_CU_LG_Status
{
	get
	{
		return this._G_CU_LG_Status;
	}
	set
	{
		this._G_CU_LG_Status = value;
	}
}

private SqlParameter _G_CU_LG_Count;
public SqlParameter G_CU_LG_Count
{
	get
	{
		return this._G_CU_LG_Count;
	}
	set
	{
		this._G_CU_LG_Count = value;
	}
}

private SqlParameter _G_CU_LG_Max;
public SqlParameter G_CU_LG_Max
{
	get
	{
		return this._G_CU_LG_Max;
	}
	set
	{
		this._G_CU_LG_Max = value;
	}
}

private SqlParameter _G_CU_NT_Status;
public SqlParameter G_CU_NT_Status
{
	get
	{
		return this._G_CU_NT_Status;
	}
	set
	{
		this._G_CU_NT_Status = value;
	}
}

private SqlParameter _G_CU_NT_Count;
public SqlParameter G_CU_NT_Count
{
	get
	{
		return this._G_CU_NT_Count;
	}
	set
	{
		this._G_CU_NT_Count = value;
	}
}

private SqlParameter _G_CU_NT_Max;
public SqlParameter G_CU_NT_Max
{
	get
	{
		return this._G_CU_NT_Max;
	}
	set
	{
		this._G_CU_NT_Max = value;
	}
}

private SqlParameter _G_CU_TI_Status;
public SqlParameter G_CU_TI_Status
{
	get
	{
		return this._G_CU_TI_Status;
	}
	set
	{
		this._G_CU_TI_Status = value;
	}
}

private SqlParameter _G_CU_TI_Count;
public SqlParameter G_CU_TI_Count
{
	get
	{
		return this._G_CU_TI_Count;
	}
	set
	{
		this._G_CU_TI_Count = value;
	}
}

private SqlParameter _G_CU_TI_Max;
public SqlParameter G_CU_TI_Max
{
	get
	{
		return this._G_CU_TI_Max;
	}
	set
	{
		this._G_CU_TI_Max = value;
	}
}

private SqlParameter _G_SU_CR_Status;
public SqlParameter G_SU_CR_Status
{
	get
	{
		return this._G_SU_CR_Status;
	}
	set
	{
		this._G_SU_CR_Status = value;
	}
}

private SqlParameter _G_SU_CR_Count;
public SqlParameter G_SU_CR_Count
{
	get
	{
		return this._G_SU_CR_Count;
	}
	set
	{
		this._G_SU_CR_Count = value;
	}
}

private SqlParameter _G_SU_CR_Max;
public SqlParameter G_SU_CR_Max
{
	get
	{
		return this._G_SU_CR_Max;
	}
	set
	{
		this._G_SU_CR_Max = value;
	}
}

private SqlParameter _G_SU_FG_Status;
public SqlParameter G_SU_FG_Status
{
	get
	{
		return this._G_SU_FG_Status;
	}
	set
	{
		this._G_SU_FG_Status = value;
	}
}

private SqlParameter _G_SU_FG_Count;
public SqlParameter G_SU_FG_Count
{
	get
	{
		return this._G_SU_FG_Count;
	}
	set
	{
		this._G_SU_FG_Count = value;
	}
}

private SqlParameter _G_SU_FG_Max;
public SqlParameter G_SU_FG_Max
{
	get
	{
		return this._G_SU_FG_Max;
	}
	set
	{
		this._G_SU_FG_Max = value;
	}
}

private SqlParameter _G_SU_HD_Status;
public SqlParameter G_SU_HD_Status
{
	get
	{
		return this._G_SU_HD_Status;
	}
	set
	{
		this._G_SU_HD_Status = value;
	}
}

private SqlParameter _G_SU_HD_Count;
public SqlParameter G_SU_HD_Count
{
	get
	{
		return this._G_SU_HD_Count;
	}
	set
	{
		this._G_SU_HD_Count = value;
	}
}

private SqlParameter _G_SU_HD_Max;
public SqlParameter G_SU_HD_Max
{
	get
	{
		return this._G_SU_HD_Max;
	}
	set
	{
		this._G_SU_HD_Max = value;
	}
}

private SqlParameter _G_SU_TI_Status;
public SqlParameter G_SU_TI_Status
{
	get
	{
		return this._G_SU_TI_Status;
	}
	set
	{
		this._G_SU_TI_Status = value;
	}
}

private SqlParameter _G_SU_TI_Count;
public SqlParameter G_SU_TI_Count
{
	get
	{
		return this._G_SU_TI_Count;
	}
	set
	{
		this._G_SU_TI_Count = value;
	}
}

private SqlParameter _G_SU_TI_Max;
public SqlParameter G_SU_TI_Max
{
	get
	{
		return this._G_SU_TI_Max;
	}
	set
	{
		this._G_SU_TI_Max = value;
	}
}

private SqlParameter _G_ED_FG_Status;
public SqlParameter G_ED_FG_Status
{
	get
	{
		return this._G_ED_FG_Status;
	}
	set
	{
		this._G_ED_FG_Status = value;
	}
}

private SqlParameter _G_ED_FG_Count;
public SqlParameter G_ED_FG_Count
{
	get
	{
		return this._G_ED_FG_Count;
	}
	set
	{
		this._G_ED_FG_Count = value;
	}
}

private SqlParameter _G_ED_FG_Max;
public SqlParameter G_ED_FG_Max
{
	get
	{
		return this._G_ED_FG_Max;
	}
	set
	{
		this._G_ED_FG_Max = value;
	}
}

private SqlParameter _G_ED_TI_Status;
public SqlParameter G_ED_TI_Status
{
	get
	{
		return this._G_ED_TI_Status;
	}
	set
	{
		this._G_ED_TI_Status = value;
	}
}

private SqlParameter _G_ED_TI_Count;
public SqlParameter G_ED_TI_Count
{
	get
	{
		return this._G_ED_TI_Count;
	}
	set
	{
		this._G_ED_TI_Count = value;
	}
}

private SqlParameter _G_ED_TI_Max;
public SqlParameter G_ED_TI_Max
{
	get
	{
		return this._G_ED_TI_Max;
	}
	set
	{
		this._G_ED_TI_Max = value;
	}
}

private SqlParameter _G_LO_IS_Status;
public SqlParameter G_LO_IS_Status
{
	get
	{
		return this._G_LO_IS_Status;
	}
	set
	{
		this._G_LO_IS_Status = value;
	}
}

private SqlParameter _G_LO_IS_Count;
public SqlParameter G_LO_IS_Count
{
	get
	{
		return this._G_LO_IS_Count;
	}
	set
	{
		this._G_LO_IS_Count = value;
	}
}

private SqlParameter _G_LO_IS_Max;
public SqlParameter G_LO_IS_Max
{
	get
	{
		return this._G_LO_IS_Max;
	}
	set
	{
		this._G_LO_IS_Max = value;
	}
}

private SqlParameter _G_LO_LG_Status;
public SqlParameter G_LO_LG_Status
{
	get
	{
		return this._G_LO_LG_Status;
	}
	set
	{
		this._G_LO_LG_Status = value;
	}
}

private SqlParameter _G_LO_LG_Count;
public SqlParameter G_LO_LG_Count
{
	get
	{
		return this._G_LO_LG_Count;
	}
	set
	{
		this._G_LO_LG_Count = value;
	}
}

private SqlParameter _G_LO_LG_Max;
public SqlParameter G_LO_LG_Max
{
	get
	{
		return this._G_LO_LG_Max;
	}
	set
	{
		this._G_LO_LG_Max = value;
	}
}

private SqlParameter _G_FA_EG_Status;
public SqlParameter G_FA_EG_Status
{
	get
	{
		return this._G_FA_EG_Status;
	}
	set
	{
		this._G_FA_EG_Status = value;
	}
}

private SqlParameter _G_FA_EG_Count;
public SqlParameter G_FA_EG_Count
{
	get
	{
		return this._G_FA_EG_Count;
	}
	set
	{
		this._G_FA_EG_Count = value;
	}
}

private SqlParameter _G_FA_EG_Max;
public SqlParameter G_FA_EG_Max
{
	get
	{
		return this._G_FA_EG_Max;
	}
	set
	{
		this._G_FA_EG_Max = value;
	}
}

private SqlParameter _G_FA_EM_Status;
public SqlParameter G_FA_EM_Status
{
	get
	{
		return this._G_FA_EM_Status;
	}
	set
	{
		this._G_FA_EM_Status = value;
	}
}

private SqlParameter _G_FA_EM_Count;
public SqlParameter G_FA_EM_Count
{
	get
	{
		return this._G_FA_EM_Count;
	}
	set
	{
		this._G_FA_EM_Count = value;
	}
}

private SqlParameter _G_FA_EM_Max;
public SqlParameter G_FA_EM_Max
{
	get
	{
		return this._G_FA_EM_Max;
	}
	set
	{
		this._G_FA_EM_Max = value;
	}
}

private SqlParameter _G_FA_IS_Status;
public SqlParameter G_FA_IS_Status
{
	get
	{
		return this._G_FA_IS_Status;
	}
	set
	{
		this._G_FA_IS_Status = value;
	}
}

private SqlParameter _G_FA_IS_Count;
public SqlParameter G_FA_IS_Count
{
	get
	{
		return this._G_FA_IS_Count;
	}
	set
	{
		this._G_FA_IS_Count = value;
	}
}

private SqlParameter _G_FA_IS_Max;
public SqlParameter G_FA_IS_Max
{
	get
	{
		return this._G_FA_IS_Max;
	}
	set
	{
		this._G_FA_IS_Max = value;
	}
}

private SqlParameter _G_FA_TI_Status;
public SqlParameter G_FA_TI_Status
{
	get
	{
		return this._G_FA_TI_Status;
	}
	set
	{
		this._G_FA_TI_Status = value;
	}
}

private SqlParameter _G_FA_TI_Count;
public SqlParameter G_FA_TI_Count
{
	get
	{
		return this._G_FA_TI_Count;
	}
	set
	{
		this._G_FA_TI_Count = value;
	}
}

private SqlParameter _G_FA_TI_Max;
public SqlParameter G_FA_TI_Max
{
	get
	{
		return this._G_FA_TI_Max;
	}
	set
	{
		this._G_FA_TI_Max = value;
	}
}

private SqlParameter _G_FA_VG_Status;
public SqlParameter G_FA_VG_Status
{
	get
	{
		return this._G_FA_VG_Status;
	}
	set
	{
		this._G_FA_VG_Status = value;
	}
}

private SqlParameter _G_FA_VG_Count;
public SqlParameter G_FA_VG_Count
{
	get
	{
		return this._G_FA_VG_Count;
	}
	set
	{
		this._G_FA_VG_Count = value;
	}
}

private SqlParameter _G_FA_VG_Max;
public SqlParameter G_FA_VG_Max
{
	get
	{
		return this._G_FA_VG_Max;
	}
	set
	{
		this._G_FA_VG_Max = value;
	}
}

private SqlParameter _G_SH_LG_Status;
public SqlParameter G_SH_LG_Status
{
	get
	{
		return this._G_SH_LG_Status;
	}
	set
	{
		this._G_SH_LG_Status = value;
	}
}

private SqlParameter _G_SH_LG_Count;
public SqlParameter G_SH_LG_Count
{
	get
	{
		return this._G_SH_LG_Count;
	}
	set
	{
		this._G_SH_LG_Count = value;
	}
}

private SqlParameter _G_SH_LG_Max;
public SqlParameter G_SH_LG_Max
{
	get
	{
		return this._G_SH_LG_Max;
	}
	set
	{
		this._G_SH_LG_Max = value;
	}
}

private SqlParameter _G_SH_OU_Status;
public SqlParameter G_SH_OU_Status
{
	get
	{
		return this._G_SH_OU_Status;
	}
	set
	{
		this._G_SH_OU_Status = value;
	}
}

private SqlParameter _G_SH_OU_Count;
public SqlParameter G_SH_OU_Count
{
	get
	{
		return this._G_SH_OU_Count;
	}
	set
	{
		this._G_SH_OU_Count = value;
	}
}

private SqlParameter _G_SH_OU_Max;
public SqlParameter G_SH_OU_Max
{
	get
	{
		return this._G_SH_OU_Max;
	}
	set
	{
		this._G_SH_OU_Max = value;
	}
}

private SqlParameter _G_SO_EM_Status;
public SqlParameter G_SO_EM_Status
{
	get
	{
		return this._G_SO_EM_Status;
	}
	set
	{
		this._G_SO_EM_Status = value;
	}
}

private SqlParameter _G_SO_EM_Count;
public SqlParameter G_SO_EM_Count
{
	get
	{
		return this._G_SO_EM_Count;
	}
	set
	{
		this._G_SO_EM_Count = value;
	}
}

private SqlParameter _G_SO_EM_Max;
public SqlParameter G_SO_EM_Max
{
	get
	{
		return this._G_SO_EM_Max;
	}
	set
	{
		this._G_SO_EM_Max = value;
	}
}

private SqlParameter _G_SO_TI_Status;
public SqlParameter G_SO_TI_Status
{
	get
	{
		return this._G_SO_TI_Status;
	}
	set
	{
		this._G_SO_TI_Status = value;
	}
}

private SqlParameter _G_SO_TI_Count;
public SqlParameter G_SO_TI_Count
{
	get
	{
		return this._G_SO_TI_Count;
	}
	set
	{
		this._G_SO_TI_Count = value;
	}
}

private SqlParameter _G_SO_TI_Max;
public SqlParameter G_SO_TI_Max
{
	get
	{
		return this._G_SO_TI_Max;
	}
	set
	{
		this._G_SO_TI_Max = value;
	}
}

private SqlParameter _G_SO_VO_Status;
public SqlParameter G_SO_VO_Status
{
	get
	{
		return this._G_SO_VO_Status;
	}
	set
	{
		this._G_SO_VO_Status = value;
	}
}

private SqlParameter _G_SO_VO_Count;
public SqlParameter G_SO_VO_Count
{
	get
	{
		return this._G_SO_VO_Count;
	}
	set
	{
		this._G_SO_VO_Count = value;
	}
}

private SqlParameter _G_SO_VO_Max;
/// <summary>
/// This is the last member of the parameter set. GetProperties on this class returns 89 properties,
/// and that is also how many parameters every insert command carries.
/// </summary>
public SqlParameter G_SO_VO_Max
{
	get
	{
		return this._G_SO_VO_Max;
	}
	set
	{
		this._G_SO_VO_Max = value;
	}
}


/// <summary>
/// Hides password values before a connection string is logged. Null or empty input is returned
/// unchanged. Keys match case-insensitively, with optional spaces around '='. Example:
/// "Server=s;Pwd = abc;Database=d" becomes "Server=s;Pwd=*****;Database=d". The key keeps its
/// original casing.
/// </summary>
private static string MaskConnectionString(string connectionString_p)
{
	// Regex.Replace throws on a null input string, so this guard also keeps the logging of an
	// unset connection string from failing.
	if (string.IsNullOrEmpty(connectionString_p)) {
		return connectionString_p;
	}
	// The value runs up to the next ';' or the end of the string. A password that itself contains
	// ';' is therefore masked only up to that character.
	return System.Text.RegularExpressions.Regex.Replace(connectionString_p, @"(Password|Pwd)\s*=\s*[^;]*", "$1=*****", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
}


/// <summary>
/// Builds one row from all checker results and inserts it into the fixed results table. Column
/// names come from the checkers, and each is matched to a property of this class by the parameter
/// name. Checkers with no matching property do not stop the insert. They only add a warning to the
/// job result. SQL errors are logged and turned into a job warning rather than thrown. A public
/// property that is not a SqlParameter makes the cast in the insert loop throw, and nothing here
/// catches that.
/// </summary>
public void InsertDataIntoTable(LOTAR_2014_02_01_CheckMate_cls checkMate_obj_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataSet_Obj_p, string LTSettingsVersion_p)
{
	JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: before myconnect.ConnectionString", true);
	// Created outside the try so that the later catch blocks and the finally block can still read
	// its ConnectionString and close it. Until it is assigned, the string is empty.
	System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
	// The try covers only the choice of connection string. A failure here is logged, and the
	// method goes on to build the row and reach Open with whatever string was set, possibly none.
	try {
		// An explicit connection string takes precedence over the server settings. Only an exact
		// empty string falls back to the settings value.
		if (!CLAGlobal.Instance.SQLConnectionString.Equals("")) {
			// Logs the masked raw value before any Mono rewrite, so the log shows both forms when
			// the rewrite runs.
			JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Connection string parameter:" + "[" + MaskConnectionString(CLAGlobal.Instance.SQLConnectionString) + "]" + "", true);
			// Under Mono, surrounding quotes are stripped and '~' is read as a space. This
			// rewrites the shared global value, so later readers see the prepared string. Running
			// it again changes nothing once no quotes or '~' remain.
			if (VALSALOR.Tools.JF_Tools.IsRunningInMono()) {
				// use wilcard character ~ for blank and remove leading and ending blank  " at the beginning
				CLAGlobal.Instance.SQLConnectionString = CLAGlobal.Instance.SQLConnectionString.Trim('"').Replace("~", " ");
				JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Connection string prepared for mono:" + "[" + MaskConnectionString(CLAGlobal.Instance.SQLConnectionString) + "]" + "", true);
			}

			// The connection string is only assigned here. The connection is not opened until the
			// insert.
			myConnection.ConnectionString = CLAGlobal.Instance.SQLConnectionString;
		} else {
			// Reads the connection string through the settings object chain. If any link in that
			// chain is null, the exception is caught below and the connection string stays unset.
			myConnection.ConnectionString = CLAGlobal.Instance.JobMgr_Settings_Obj.ServerSettings.MyAppl_DBConnectionString;
		}


		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: after myconnect.ConnectionString", true);

	} catch (Exception e) {
		// The catch does not return. Execution continues to build the INSERT, and the failure then
		// surfaces at Open, where only SqlException is handled.
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Error on getting connection string.", true);
		// Passwords are masked before logging in every place the connection string is printed.
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Connection String: " + MaskConnectionString(myConnection.ConnectionString) + "", true);
	}

	// The brackets are needed because column names such as LT-Settings-Version contain hyphens.
	// Parameter names use underscores instead, because parameter names here avoid '-'. These first
	// five entries must stay in the same order in both strings.
	string fields = "[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],";
	// Example: with one matched status column named 'A-B', fields becomes
	// '[Id],[PUID],[LT-Settings-Version],[PacketName],[RT],[A-B],' and parameters becomes
	// '@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,@A_B,', so the sixth entries pair up.
	string parameters = "@Id,@PUID,@LT_Settings_Version,@PacketName,@RT,";

	// Constant mandatory parameters
	JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: before Id.Value", true);
	// A new GUID is made on every call, so each insert is a separate row, even for the same job.
	Id.Value = System.Guid.NewGuid();

	JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: before PUID.Value", true);
	// The PUID is always stored as this fixed text.
	PUID.Value = "check quellcode";
	JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: before LT_Settings_Version.Value", true);
	// Both null and empty are stored as "N/A", so the column always gets text.
	if (string.IsNullOrEmpty(LTSettingsVersion_p)) {
		LT_Settings_Version.Value = "N/A";
	} else {
		LT_Settings_Version.Value = LTSettingsVersion_p;
	}

	// The global job data to process and its JobData_Obj must be set. This read is outside every
	// try block, so a null link ends the method with an exception before any database work.
	JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "DEBUG: before PacketName.Value", true);
	// The packet name comes from the job currently being processed. It is not passed in.
	PacketName.Value = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName;

	//LT runtime
	try {
		// The runtime text may use a comma as decimal separator. It is turned into a dot before
		// parsing, for example "12,5" becomes "12.5" and then 12.5. double.Parse uses the
		// invariant culture. Any parse failure or null runtime stores NULL instead of stopping the
		// insert.
		RT.Value = double.Parse(checkMate_obj_p.CheckMateRunTime.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
	} catch (System.Exception ex) {
		// Falls back to NULL, which the parameter allows through IsNullable.
		RT.Value = DBNull.Value;

	}

	// CheckMate details
	foreach (CheckMateProfile checkMateProfile in checkMate_obj_p.CheckMateProfiles) { // all checkmate profile tables
		// Checkers are visited profile by profile in collection order, and that order fixes the
		// order of the checker columns in the INSERT. Each checker scans all 89 properties and
		// does up to three name comparisons per property.
		foreach (CheckMateChecker checkMateChecker in checkMateProfile.checkMateCheckers) { // all checker in profile
			// This becomes true if any of the checker's three column names matches. A checker is
			// flagged only when none of its columns exist as properties.
			bool foundInDbTable = false;

			//search in all setted parameters for defined variables
			foreach (PropertyInfo SetProperty in GetType().GetProperties()) {
				// The try wraps one property at a time. If anything throws, the rest of the checks
				// for that property are skipped, the error is reported with the checker's name,
				// and the scan moves on to the next property. Example: a checker whose
				// status_tableName is null throws at Replace for every property, reports the error
				// 89 times and is then flagged as missing.
				try {
					// GetValue with a null index argument reads a non-indexed property. It returns
					// the parameter object the property holds, so setting Value on it changes that
					// stored parameter directly.
					SqlParameter setSqlParameterItem_obj = (SqlParameter)SetProperty.GetValue(this, null);

					//status
					if (setSqlParameterItem_obj.ParameterName.Equals("@" + checkMateChecker.status_tableName.Replace("-", "_"))) {
						// A later checker that names the same column overwrites this value and
						// appends the column and parameter a second time. The server rejects a
						// column that is listed twice, and the SqlException handler below turns
						// that into a job warning.
						setSqlParameterItem_obj.Value = checkMateChecker.status;
						// Column and parameter are appended together in the same step. The column
						// list and the VALUES list must stay in the same order, so these two
						// appends must never be split or reordered.
						fields += "[" + checkMateChecker.status_tableName + "],";
						parameters += setSqlParameterItem_obj.ParameterName + ",";
						// Writes the parameter back to the property. The object is the same one
						// just read, so the insert loop picks up the new value either way.
						SetProperty.SetValue(this, setSqlParameterItem_obj); // update SC parameter object
						foundInDbTable = true;
						// Logs each written column padded to 20 characters, to make the verbose
						// output line up.
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, String.Format("{0}: [{1}]", JF_ToolsString.StringPadLeft(checkMateChecker.status_tableName, 20, "."), setSqlParameterItem_obj.Value.ToString()), true);
					}

					//totalSetCount
					if (setSqlParameterItem_obj.ParameterName.Equals("@" + checkMateChecker.totalSetCount_tableName.Replace("-", "_"))) {
						// The count goes into an Int parameter. A value that cannot be converted
						// fails only when the command runs, and is then caught as a SQL error.
						setSqlParameterItem_obj.Value = checkMateChecker.totalSetCount;
						// Appended only when the count name matches, independently of the status
						// check above, so a checker can contribute one, two or three columns.
						fields += "[" + checkMateChecker.totalSetCount_tableName + "],";
						parameters += setSqlParameterItem_obj.ParameterName + ",";
						SetProperty.SetValue(this, setSqlParameterItem_obj); // update SC parameter object
						foundInDbTable = true;
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, String.Format("{0}: [{1}]", JF_ToolsString.StringPadLeft(checkMateChecker.totalSetCount_tableName, 20, "."), setSqlParameterItem_obj.Value.ToString()), true);
					}

					//maxErrorValue
					if (setSqlParameterItem_obj.ParameterName.Equals("@" + checkMateChecker.maxError_tableName.Replace("-", "_"))) {
						// The max error goes into a Float parameter, with the same late conversion
						// as the count.
						setSqlParameterItem_obj.Value = checkMateChecker.maxErrorValue;
						// The loop does not stop after a match. Each checker always scans every
						// property, even when all three of its columns were already found.
						fields += "[" + checkMateChecker.maxError_tableName + "],";
						parameters += setSqlParameterItem_obj.ParameterName + ",";
						SetProperty.SetValue(this, setSqlParameterItem_obj); // update SC parameter object
						foundInDbTable = true;
						JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, String.Format("{0}: [{1}]", JF_ToolsString.StringPadLeft(checkMateChecker.maxError_tableName, 20, "."), setSqlParameterItem_obj.Value.ToString()), true);
					}

				} catch (Exception ex) {
					// Exceptions are handled per property, so a failure on one property never
					// aborts the checker loop or the insert.
					string Err_Msg = "Error on Parsing SQl Parameter: " + checkMateChecker.name;
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, Err_Msg, true);
					JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
				}
			}

			//set warning if checker is not in db table
			if (!foundInDbTable) {
				// Setting the flag does not stop processing. The remaining checkers are still
				// scanned, and the insert still runs with the columns that did match.
				objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
				// Messages are appended, so several missing checkers produce several bracketed
				// warnings in one message.
				objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: " + "'" + checkMateChecker.name + "'" + " is not in db table]";
			}
		}
	}

	// construct insert command
	string name_table = "Custom_LT_CM_Verification_NX";
	// The trailing commas are trimmed here, which is why every append above ends with ','. The
	// fixed first five columns guarantee the lists are never empty. With no matching checkers, the
	// row holds just Id, PUID, settings version, packet name and runtime.
	string cmdStr = "INSERT INTO  " + name_table + " (" + fields.TrimEnd(',') + ") VALUES (" + parameters.TrimEnd(',') + ")";
	// The command gets its connection and its finished text before any parameter is attached.
	// Parameters are added only after Open succeeds.
	SqlCommand insertParameters = new SqlCommand();
	insertParameters.Connection = myConnection;
	insertParameters.CommandText = cmdStr;

	try {
		// Open is inside the try, so a connection failure such as an unreachable server raises
		// SqlException and is reported as a warning. Other exceptions, for example from an unset
		// connection string, are not caught here and leave the method after the finally block.
		myConnection.Open();

		// Every property parameter is added, including those whose columns were not matched. Those
		// keep their constructor value, DBNull. Only parameters named in the VALUES list reach a
		// column. A parameter is added after the statement text is built, so the text alone
		// decides which columns are written.
		foreach (PropertyInfo SetProperty in GetType().GetProperties()) {
			SqlParameter setSqlParameterItem = (SqlParameter)(SetProperty.GetValue(this, null));

			insertParameters.Parameters.Add(setSqlParameterItem);
		}

		// A single statement inserts exactly one row. No transaction is needed.
		insertParameters.ExecuteNonQuery();

		// Printed once ExecuteNonQuery returns without an exception. The returned row count is
		// discarded.
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK: Results written into db table " + "'" + name_table + "'" + " successfully.", true);

	} catch (System.Data.SqlClient.SqlException sqlEx) {

		// The same message is used whether Open or ExecuteNonQuery raised the SqlException, so the
		// exception text logged below is what tells them apart.
		string Err_Msg = "Error on getting DB connection.";
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, Err_Msg, true);
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "DB table: " + name_table, true);
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "Connection String: " + MaskConnectionString(myConnection.ConnectionString) + "", true);
		JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, sqlEx.Message, true);

		// Only the warning flag and the message are changed. No exception reaches the caller, so
		// the method returns normally after a database failure.
		objectDataSet_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
		// This appends to the message like the missing-column warnings, so both kinds can appear
		// together.
		objectDataSet_Obj_p.ProcessData_Obj.ProcessResultMsg += "[WRN: " + "Exeption on writing Results into db table " + name_table + "]";
	} finally {
		// Runs whether or not Open succeeded. SqlClient allows Close on a connection that is
		// already closed or was never opened, so this line needs no guard.
		myConnection.Close();
	}

}

}

}
