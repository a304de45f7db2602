/*
 * Reads and updates rows of Objects_tbl and of the DS_with_Irs_View view, using stored procedures,
 * parameterized text commands and built SELECT text, and maps the rows into JF_Return_cls results,
 * Datasets_and_Irs_cls objects or id lists. Every MyObjectData_ReadFromDB overload fills a
 * Datasets_and_Irs_cls with lookup keys and passes it to Objects_tbl_GetDS. That method runs
 * Objects_tbl_Object_GetDS, accepts exactly one row, and completes the item, revision and IrPuid
 * from the CLI name, calling Objects_tbl_Get_ItemRev_IRPuid for the IrPuid. Listing works the same
 * way: Objects_tbl_Item_GetIRSandDS fetches an item's revisions and then each revision's datasets
 * through Objects_tbl_IR_GetDatsets. Methods with try blocks store a caught exception on a result
 * object; the two duplicate clean-up methods report through the shared Result_Obj_r member, and
 * Objects_tbl_GetDS reuses the dbAdap member adapter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NLog;

using VALSALOR.Tools;


namespace VALSALOR.PlmJobManager.JobServer
{
	public partial class MyAppl_DataSource_cls :IDisposable
	{
        #region ObjectMyAppl_DataSource

        #region Objects_tbl_IR
        #endregion

        #region Objects_tbl_xx
        #endregion

        #region Objects_tbl_DuplicatesCleanUp
        #endregion


        #region Objects_tbl_Item
        #endregion

        #region Objects_tbl_xxx
        #endregion


        #endregion


        #region Objects_tbl_IR
        #endregion

        #region Common_tbl_xx

        #region KeyCounter
        #endregion

        #endregion


		#region Objects_tbl_IR
		#endregion

		#region Objects_tbl_xx
		#endregion

        #region Objects_tbl_DuplicatesCleanUp
        #endregion

		#region Objects_tbl_xxx

		public JF_Return_cls Objects_tbl_Get_IrPuidDsPuid(string ObjectFromSiteID_p, string IrPuid_p)
		{
			JF_Return_cls Result_Obj_lr = new JF_Return_cls();
			DataSet Dataset_Obj_l = new DataSet();

			DbDataAdapter dbAdap;
			dbAdap = CreateDataAdapterNew();
			dbAdap.SelectCommand = CreateCommandNew(CommandType.StoredProcedure, "Ot01");

			SqlParameter Parameter_Obj_l;
			Parameter_Obj_l = new SqlParameter("@S", SqlDbType.NVarChar);
			Parameter_Obj_l.Value = ObjectFromSiteID_p;
			dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

			Parameter_Obj_l = new SqlParameter("@I", SqlDbType.NVarChar);
			Parameter_Obj_l.Value = IrPuid_p;
			dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

			dbAdap.Fill(Dataset_Obj_l);

			// Both checks are needed: a procedure that returns no result set leaves Tables empty,
			// and indexing Tables[0] would then throw.
			if ((Dataset_Obj_l.Tables.Count > 0) && (Dataset_Obj_l.Tables[0].Rows.Count > 0))
			{
				Result_Obj_lr.ReturnDataTable = Dataset_Obj_l.Tables[0] ;
			}

			return Result_Obj_lr;
		}

		public string Objects_tbl_Get_ItemRev_IRPuid(string ObjectFromSiteID_p, string ItemRev_p)
		{
			string IrPuid_lr = "";
			DbDataReader Reader_Obj_l = null;

			DbDataAdapter dbAdap_l;
			dbAdap_l = CreateDataAdapterNew();
			dbAdap_l.SelectCommand = CreateCommandNew(CommandType.StoredProcedure, "Ot02");

			SqlParameter Parameter_Obj_l;
			Parameter_Obj_l = new SqlParameter("@S", SqlDbType.NVarChar);
			Parameter_Obj_l.Value = ObjectFromSiteID_p;
			dbAdap_l.SelectCommand.Parameters.Add(Parameter_Obj_l);

			Parameter_Obj_l = new SqlParameter("@IR", SqlDbType.NVarChar);
			Parameter_Obj_l.Value = ItemRev_p;
			dbAdap_l.SelectCommand.Parameters.Add(Parameter_Obj_l);

			// cmdExecuteReader sets the reader through the ref argument. Only the adapter's
			// SelectCommand is used here; the adapter itself never fills anything.
			cmdExecuteReader(ref Reader_Obj_l, dbAdap_l.SelectCommand);

			// The reader is closed whether or not a row was read; with no row an empty string is
			// returned.
			if (Reader_Obj_l.Read())
			{
				IrPuid_lr = Reader_Obj_l["IrPuid"].ToString();
			}
			Reader_Obj_l.Close();

			return IrPuid_lr;
		}

		/// <summary>
		/// Wraps a column name in brackets with SqlCommandBuilder.QuoteIdentifier, so Name becomes
		/// [Name] and any ] inside the name is doubled. SQL parameters cannot stand for column
		/// names, so the edited column must be quoted and placed into the UPDATE text instead.
		/// </summary>
		private static string QuoteColumnName(string ColumnName_p)
		{
			using (SqlCommandBuilder Builder_Obj_l = new SqlCommandBuilder())
			{
				return Builder_Obj_l.QuoteIdentifier(ColumnName_p);
			}
		}

		/// <summary>
		/// Writes EditValue.ValueNew into the column named by ColumeNameEditTarget. If the
		/// dataset's DatasetCliName is set, the row is matched by site id and ObjectCliName. If
		/// not, and the revision name ItemNameRev is set, every Objects_tbl row whose ID the view
		/// lists for that revision name, object type and site is updated. Null values are sent as
		/// empty strings, and any exception is stored in Ex of the returned result.
		/// </summary>
		public JF_Return_cls Objects_tbl_UpdateProcessState(DSEdit_cls DSEdit_Obj_p)
		{
			JF_Return_cls Result_Obj_lr = new JF_Return_cls();

			try
			{
				DSEdit_cls DSEdit_Obj_l = DSEdit_Obj_p;
				using (DbCommand Cmd_Obj_l = CreateCommandNew())
				{
					SqlParameter ParameterTmp_Obj_l;
					Cmd_Obj_l.CommandType = CommandType.Text;

					// string.Compare ranks null below the empty string, so a null DatasetCliName
					// also compares unequal and takes this branch with an empty @ObjectCliName.
					if (string.Compare(DSEdit_Obj_l.DS.DatasetCliName, "", true) != 0)
					{
						Cmd_Obj_l.CommandText = "UPDATE Objects_tbl SET " + QuoteColumnName(DSEdit_Obj_l.ColumeNameEditTarget) + "=@ValueNew Where ObjectFromSiteID=@ObjectFromSiteID and  ObjectCliName =@ObjectCliName";

						ParameterTmp_Obj_l = new SqlParameter("@ValueNew", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.EditValue.ValueNew ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

						ParameterTmp_Obj_l = new SqlParameter("@ObjectFromSiteID", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.DS.Ir.ObjectFromSiteID ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

						ParameterTmp_Obj_l = new SqlParameter("@ObjectCliName", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.DS.DatasetCliName ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);
					}
					else if (string.Compare(DSEdit_Obj_l.DS.Ir.ItemNameRev, "", true) != 0)
					{
						// One edit can update several rows here, because each dataset of the
						// revision with the given object type matches the subquery on the view.
						Cmd_Obj_l.CommandText = "UPDATE dbo.Objects_tbl SET " + QuoteColumnName(DSEdit_Obj_l.ColumeNameEditTarget) + "=@ValueNew Where  dbo.Objects_tbl.ID IN (SELECT dbo.DS_with_Irs_View.ID FROM dbo.DS_with_Irs_View  WHERE     dbo.DS_with_Irs_View.IrName = @IrName  AND dbo.DS_with_Irs_View.ObjectType = @ObjectType  AND dbo.DS_with_Irs_View.ObjectFromSiteID = @ObjectFromSiteID)";

						ParameterTmp_Obj_l = new SqlParameter("@ValueNew", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.EditValue.ValueNew ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

						ParameterTmp_Obj_l = new SqlParameter("@IrName", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.DS.Ir.ItemNameRev ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

						ParameterTmp_Obj_l = new SqlParameter("@ObjectType", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.DS.DatasetObjectType ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

						ParameterTmp_Obj_l = new SqlParameter("@ObjectFromSiteID", SqlDbType.NVarChar);
						ParameterTmp_Obj_l.Value = DSEdit_Obj_l.DS.Ir.ObjectFromSiteID ?? "";
						Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);
					}

					// cmdExecuteScalar returns a new result object, and the message and reset
					// below are applied to that object.
					Result_Obj_lr = cmdExecuteScalar(Cmd_Obj_l);
					// The DatasetCliName part is added only when that name is set. For example,
					// site S1, revision A/B, no CLI name, column State and value Done give:
					// UpdateObject: fromSite:[S1] IR:[A/B] [State=Done].
					Result_Obj_lr.ResultMsg = "UpdateObject: fromSite:[" + DSEdit_Obj_l.DS.Ir.ObjectFromSiteID + "] IR:[" + DSEdit_Obj_l.DS.Ir.ItemNameRev + "] "
						+ JF_Tools.IIfG<string>(string.Compare(DSEdit_Obj_l.DS.DatasetCliName, "", true) != 0, "DatasetCliName:[" + DSEdit_Obj_l.DS.DatasetCliName + "] ", "")
						+ "[" + DSEdit_Obj_l.ColumeNameEditTarget + "=" + DSEdit_Obj_l.EditValue.ValueNew + "]";
					// The result is reset to ok after the message is built, whatever
					// cmdExecuteScalar set, so only a thrown exception leaves this method marked
					// as failed.
					Result_Obj_lr.ResetResultValuesToOk();
				}
				DSEdit_Obj_l = null;
			}
			catch (Exception ex)
			{
				Result_Obj_lr.Ex = ex;
			}

			return Result_Obj_lr;
		}

		/// <summary>
		/// Builds one ObjIds_cls per row that Ot01 returns for the IrPuid. Each entry gets the site
		/// id, the row's Id as a Guid, and its DsPuid and IrPuid as strings. If nothing matched,
		/// the list is empty.
		/// </summary>
		public List<Datasets_and_Irs_cls.ObjIds_cls> JMDB_Read_forIRpuid_ObjIds(SiteDef_cls SiteDef_p, string IrPuid_p)
		{
			List<Datasets_and_Irs_cls.ObjIds_cls> ObjIds_List_lr = new List<Datasets_and_Irs_cls.ObjIds_cls>();
			JF_Return_cls Result_Obj_l = Objects_tbl_Get_IrPuidDsPuid(SiteDef_p.SiteID, IrPuid_p);

			if (Result_Obj_l.ReturnDataTable != null)
			{
				foreach (DataRow DataRow_Obj_l in Result_Obj_l.ReturnDataTable.Rows)
				{
					Datasets_and_Irs_cls.ObjIds_cls ObjIds_Obj_l = new Datasets_and_Irs_cls.ObjIds_cls();
					ObjIds_Obj_l.JS_ObjectFromSiteID = SiteDef_p.SiteID;
					Guid GuidNull_l = JF_Tools.JF_GuidNull();
					// CTypeTryDefault converts the Id column to a Guid, and the JF_GuidNull value
					// is passed to it by ref as the default argument.
					ObjIds_Obj_l.JS_ObjId = JF_Tools.CTypeTryDefault<Guid>(DataRow_Obj_l["Id"], ref GuidNull_l);
					ObjIds_Obj_l.TC_DsPuid = DataRow_Obj_l["DsPuid"].ToString();
					ObjIds_Obj_l.TC_IrPuid = DataRow_Obj_l["IrPuid"].ToString();
					ObjIds_List_lr.Add(ObjIds_Obj_l);
				}
			}

			Result_Obj_l = null;
			return ObjIds_List_lr;
		}

        /// <summary>
        /// Copies the revision keys (IrPuid, revision, item name, site and latest rank) into a new
        /// Ir_cls and runs the Ir_cls overload. The ref argument is only read and is not
        /// reassigned.
        /// </summary>
        public JF_Return_cls Objects_tbl_IR_GetDatsets(ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_p)
        {
            Ir_cls IR_Obj_l = new Ir_cls();
            IR_Obj_l.ir_puid = Datasets_and_Irs_Obj_p.IrPuid;
            IR_Obj_l.Rev = Datasets_and_Irs_Obj_p.IrRev;
            IR_Obj_l.ItemName = Datasets_and_Irs_Obj_p.ItemName;

            IR_Obj_l.ObjectFromSiteID = Datasets_and_Irs_Obj_p.ObjectFromSiteID;
            IR_Obj_l.ir_Rank = Datasets_and_Irs_Obj_p.ObjectIrLatestRank;

            return Objects_tbl_IR_GetDatsets((IR_Obj_l));
        }

        public JF_Return_cls Objects_tbl_IR_GetDatsets(Ir_cls IR_Obj_p)
        {
            JF_Return_cls Result_Obj_lr = new JF_Return_cls();
            string ListSelect_cmd_l="";
            string Temp_str;

            try
            {
                Ir_cls IR_Obj_l = IR_Obj_p;
                if (string.Compare(IR_Obj_l.ir_puid, "", true) != 0)
                {
                    // The IrPuid is placed directly into the SQL text, so each single quote is
                    // doubled: O'x becomes 'O''x'. The nolock hint reads without taking shared
                    // locks.
                    ListSelect_cmd_l = "FROM dbo.DS_with_Irs_View with (nolock) WHERE dbo.DS_with_Irs_View.IrPuid = '" + (IR_Obj_l.ir_puid ?? "").Replace("'", "''") + "'";
                }
                else if ((string.Compare(IR_Obj_l.ItemName, "", true) != 0) & (string.Compare(IR_Obj_l.Rev, "", true) != 0))
                {
                    // ItemName A1 and Rev B give the text A1/B. That text goes through the
                    // Windows-to-SQL wildcard conversion with backslash as escape character, and
                    // FormatSqlComparison turns it into a condition on IRName.
                    Temp_str = JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql_ext(string.Format("{0}/{1}", IR_Obj_l.ItemName, IR_Obj_l.Rev), '\\', true).FormatSqlComparison("dbo.DS_with_Irs_View.IRName", true);
                    ListSelect_cmd_l = "FROM dbo.DS_with_Irs_View with (nolock) WHERE " + Temp_str;
                }
                else if ((string.Compare(IR_Obj_l.ItemName, "", true) != 0) & (string.Compare(IR_Obj_l.Rev, "", true) == 0))
                {
                    Temp_str = JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql_ext(IR_Obj_l.ItemName + "/" + "*", '\\', true).FormatSqlComparison("dbo.DS_with_Irs_View.IRName", true);
                    ListSelect_cmd_l = "FROM dbo.DS_with_Irs_View with (nolock) WHERE " + Temp_str;
                }

                // The site filter and ORDER BY are added only when a key condition exists. Rows
                // come back sorted by IRName and ObjectName, newest ObjectLastModDate first.
                if (string.Compare(ListSelect_cmd_l, "", true) != 0)
                {
                    if (string.Compare(IR_Obj_l.ObjectFromSiteID, "", true) != 0)
                    {
                        // Quotes in the site id are doubled in the same way as in the IrPuid.
                        ListSelect_cmd_l = ListSelect_cmd_l + " AND dbo.DS_with_Irs_View.ObjectFromSiteID = '" + (IR_Obj_l.ObjectFromSiteID ?? "").Replace("'", "''") + "'";
                    }

                    ListSelect_cmd_l = "SELECT * " + ListSelect_cmd_l + " ORDER BY dbo.DS_with_Irs_View.IRName, dbo.DS_with_Irs_View.ObjectName, dbo.DS_with_Irs_View.ObjectLastModDate DESC";

                    Result_Obj_lr = Database_DataTableGetViaSelectSql(ListSelect_cmd_l);
                }

                IR_Obj_l = null;

            }
            catch (Exception ex)
            {
                Result_Obj_lr.Ex = ex;
            }

            return Result_Obj_lr;
        }

        public JF_Return_cls Objects_tbl_Item_GetIRS_Rows(Ir_cls IR_Obj_p)
        {
            JF_Return_cls Result_Obj_lr = new JF_Return_cls();

            DbCommand Cmd_Obj_l;
            Cmd_Obj_l = CreateCommandNew();
            Cmd_Obj_l.CommandType = CommandType.StoredProcedure;
            Cmd_Obj_l.CommandText = "Objects_tbl_Item_GetIRS";

            SqlParameter ParameterTmp_Obj_l;
            ParameterTmp_Obj_l = new SqlParameter("@ItemId", SqlDbType.VarChar, 64);
            ParameterTmp_Obj_l.IsNullable = false;
            ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
            ParameterTmp_Obj_l.Value = IR_Obj_p.ItemName;
            Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

            ParameterTmp_Obj_l = new SqlParameter("@ObjectFromSiteID", SqlDbType.VarChar, 32);
            ParameterTmp_Obj_l.IsNullable = false;
            ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
            ParameterTmp_Obj_l.Value = IR_Obj_p.ObjectFromSiteID;
            Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

            // The result's current table is passed by ref, and whatever cmdFillDataTable leaves in
            // that variable is stored back. ErrUp is then derived from the fill flag through
            // BooleanTrueFalseToggle.
            DataTable DataTable_Obj_l = Result_Obj_lr.ReturnDataTable;
            bool Filled_l = cmdFillDataTable(Cmd_Obj_l, ref DataTable_Obj_l);
            Result_Obj_lr.ReturnDataTable = DataTable_Obj_l;
            Result_Obj_lr.ErrUp = JF_Tools.BooleanTrueFalseToggle(Filled_l);

            return Result_Obj_lr;
        }


        #endregion



		#region Objects_tbl_Object

		/// <summary>
		/// Runs stored procedure Objects_tbl_DuplicatesCleanUp on two object ids and returns the
		/// data of the object the procedure reports as deleted. Both objects are read before the
		/// call, so the deleted one's data can still be returned. If the reported id matches
		/// neither input, a new empty Datasets_and_Irs_cls is returned. Status is kept in the
		/// shared Result_Obj_r member, which is reset first and whose ResultMsg is logged at debug
		/// level.
		/// </summary>
		public Datasets_and_Irs_cls Objects_tbl_DuplicatesCleanUp(Guid Object_tbl_Id1, Guid Object_tbl_Id2, ref Guid Object_tbl_Iddel_r)
		{
			Result_Obj_r.ResetToDefaultValues();
			Datasets_and_Irs_cls MyObjectData_obj_l = new Datasets_and_Irs_cls();

			Datasets_and_Irs_cls MyObjectData1_obj_l = new Datasets_and_Irs_cls();
			Datasets_and_Irs_cls MyObjectData2_obj_l = new Datasets_and_Irs_cls();

			try
			{
				System.Data.Common.DbCommand Cmd_Obj_l = CreateCommandNew();
				Cmd_Obj_l.CommandType = CommandType.StoredProcedure;
				Cmd_Obj_l.CommandText = "Objects_tbl_DuplicatesCleanUp";

                MyObjectData1_obj_l = MyObjectData_ReadFromDB(Object_tbl_Id1);
                MyObjectData2_obj_l = MyObjectData_ReadFromDB(Object_tbl_Id2);

				SqlParameter ParameterTmp_Obj_l;
				ParameterTmp_Obj_l = new SqlParameter("@Object_tbl_Id1", SqlDbType.UniqueIdentifier, 64);
				ParameterTmp_Obj_l.IsNullable = false;
				ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
				ParameterTmp_Obj_l.Value = Object_tbl_Id1;
				Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

				ParameterTmp_Obj_l = new SqlParameter("@Object_tbl_Id2", SqlDbType.UniqueIdentifier, 64);
				ParameterTmp_Obj_l.IsNullable = false;
				ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
				ParameterTmp_Obj_l.Value = Object_tbl_Id2;
				Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

				// @Object_tbl_Id_delr is InputOutput. It carries the caller's id only when that id
				// differs from JF_GuidNull, otherwise the value is left null, and it carries the
				// procedure's answer back.
				ParameterTmp_Obj_l = new SqlParameter("@Object_tbl_Id_delr", SqlDbType.UniqueIdentifier, 64);
				ParameterTmp_Obj_l.IsNullable = true;
				ParameterTmp_Obj_l.Direction = ParameterDirection.InputOutput;
				ParameterTmp_Obj_l.Value = null;
				if (Object_tbl_Iddel_r != JF_Tools.JF_GuidNull())
					ParameterTmp_Obj_l.Value = Object_tbl_Iddel_r;
				Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

				// Result_Obj_r is replaced by the object cmdExecuteScalar returns.
				Result_Obj_r = cmdExecuteScalar(Cmd_Obj_l);
				Guid GuidNull_l = JF_Tools.JF_GuidNull();
				// ParameterTmp_Obj_l still refers to @Object_tbl_Id_delr, the last parameter
				// assigned, so its Value is the procedure's output. The value is converted to a
				// Guid with JF_GuidNull as the default argument and written to the ref parameter.
				Object_tbl_Iddel_r = JF_Tools.CTypeTryDefault<Guid>(ParameterTmp_Obj_l.Value, ref GuidNull_l);

				if (Object_tbl_Iddel_r == Object_tbl_Id1)
					MyObjectData_obj_l = MyObjectData1_obj_l;
				if (Object_tbl_Iddel_r == Object_tbl_Id2)
					MyObjectData_obj_l = MyObjectData2_obj_l;
			}
			catch (Exception ex)
			{

				Result_Obj_r.Ex = ex;
			}


			Debug_NLog.Debug(Result_Obj_r.ResultMsg);
			return MyObjectData_obj_l;
		}

        /// <summary>
        /// Calls stored procedure Objects_tbl_DuplicatesCleanUp2 with the id to remove, the id to
        /// keep and the object class. Equal ids are refused with an error message and no database
        /// call is made. The return value is ResultIsEverythingOk of the shared Result_Obj_r, which
        /// is reset at the start and logged at debug level.
        /// </summary>
        public bool Objects_tbl_DuplicatesCleanUp2(Guid Object_tbl_IdRemove_p, Guid Object_tbl_IdKeep_p, string ObjectClass_p)
        {
            Result_Obj_r.ResetToDefaultValues();

            #region SqlParameter PrameterList
            //@Object_tbl_IdRemove_p  uniqueidentifier
            //@Object_tbl_IdKeep_p  uniqueidentifier
            //@ObjectClass nvarchar(50) = ''
            #endregion



            try
            {
                if (Object_tbl_IdRemove_p != Object_tbl_IdKeep_p)
                {
                    System.Data.Common.DbCommand Cmd_Obj_l = CreateCommandNew();
                    Cmd_Obj_l.CommandType = CommandType.StoredProcedure;
                    Cmd_Obj_l.CommandText = "Objects_tbl_DuplicatesCleanUp2";

                    SqlParameter ParameterTmp_Obj_l;
                    ParameterTmp_Obj_l = new SqlParameter("@Object_tbl_IdRemove_p", SqlDbType.UniqueIdentifier, 64);
                    ParameterTmp_Obj_l.IsNullable = false;
                    ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
                    ParameterTmp_Obj_l.Value = Object_tbl_IdRemove_p;
                    Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

                    ParameterTmp_Obj_l = new SqlParameter("@Object_tbl_IdKeep_p", SqlDbType.UniqueIdentifier, 64);
                    ParameterTmp_Obj_l.IsNullable = false;
                    ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
                    ParameterTmp_Obj_l.Value = Object_tbl_IdKeep_p;
                    Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

                    ParameterTmp_Obj_l = new SqlParameter("@ObjectClass", SqlDbType.NVarChar);
                    ParameterTmp_Obj_l.IsNullable = true;
                    ParameterTmp_Obj_l.Direction = ParameterDirection.Input;
                    ParameterTmp_Obj_l.Value = ObjectClass_p;
                    Cmd_Obj_l.Parameters.Add(ParameterTmp_Obj_l);

                    Result_Obj_r = cmdExecuteScalar(Cmd_Obj_l);
                }
                else
                {
                    Result_Obj_r.ErrMsg = "Cannot Merge Object with same Object_tbl.ID";
                }
            }
            catch (Exception ex)
            {

                Result_Obj_r.Ex = ex;
            }


            Debug_NLog.Debug(Result_Obj_r.ResultMsg);
            return (Result_Obj_r.ResultIsEverythingOk);
        }

        /// <summary>
        /// find ObjectData in SQL via Id
        /// </summary>
        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(Guid Id_p)
        {
            // Only Id is set; the other keys keep the values of a new Datasets_and_Irs_cls.
            // Objects_tbl_GetDS sends @Id only when Id differs from JF_GuidNull.
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls() { Id = Id_p };
            return MyObjectData_ReadFromDB(ref Datasets_and_Irs_Obj_l);
        }

        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_pr)
        {
            // All MyObjectData_ReadFromDB overloads end here. ReadMinData is false, so a found
            // object also gets its IrPuid looked up.
            return Objects_tbl_GetDS(ref Datasets_and_Irs_Obj_pr);
        }


        /// <summary>
        /// find IR in SQL
        /// </summary>
        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(string FromSiteId_p, string ItemName_p, string IrRev_p)
        {
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l0 = Datasets_and_Irs_Obj_l;
            Datasets_and_Irs_Obj_l0.ObjectClass = ObjectClass_enum.IR;
            Datasets_and_Irs_Obj_l0.ObjectFromSiteID = FromSiteId_p;
            Datasets_and_Irs_Obj_l0.ItemName = ItemName_p;
            Datasets_and_Irs_Obj_l0.IrRev = IrRev_p;
            // The CLI name is generated from item and revision, with empty object name and type,
            // and used as a key together with class IR and site.
            Datasets_and_Irs_Obj_l0.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ItemName_p, IrRev_p, "", "");
            return MyObjectData_ReadFromDB(ref Datasets_and_Irs_Obj_l);
        }


        /// <summary>
        /// Object Get Class = DS find DS in SQL
        /// </summary>
        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(string FromSiteId_p, string ItemName_p, string IrRev_p, string ObjectName_p, string ObjectType_p)
        {
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l0 = Datasets_and_Irs_Obj_l;
            Datasets_and_Irs_Obj_l0.ObjectPuid = "";
            Datasets_and_Irs_Obj_l0.ItemName = ItemName_p;
            Datasets_and_Irs_Obj_l0.IrRev = IrRev_p;
            Datasets_and_Irs_Obj_l0.ObjectClass = ObjectClass_enum.DS;
            Datasets_and_Irs_Obj_l0.ObjectFromSiteID = FromSiteId_p;
            Datasets_and_Irs_Obj_l0.ObjectName = ObjectName_p;
            // The dataset's CLI name is generated from all four parts, item, revision, object name
            // and object type. ObjectPuid is set to empty so it is sent as an empty string rather
            // than left at its default.
            Datasets_and_Irs_Obj_l0.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(ItemName_p, IrRev_p, ObjectName_p, ObjectType_p);

            Datasets_and_Irs_Obj_l[ObjectType_p] = ObjectType_p;
            
            
            return MyObjectData_ReadFromDB(ref Datasets_and_Irs_Obj_l);
        }

        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(string FromSiteId_p, string ObjectName_p, ObjectClass_enum ObjectClass_enum_p)
        {
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l0 = Datasets_and_Irs_Obj_l;
            // Looks up an object by site, object name and class; the CLI name and puid keys stay
            // at their defaults.
            Datasets_and_Irs_Obj_l0.ObjectFromSiteID = FromSiteId_p;
            Datasets_and_Irs_Obj_l0.ObjectName = ObjectName_p;
            Datasets_and_Irs_Obj_l0.ObjectClass = ObjectClass_enum_p;
            return MyObjectData_ReadFromDB(ref Datasets_and_Irs_Obj_l);
        }

        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(string FromSiteId_p, string ObjectName_p, string ObjectCLI_p, ObjectClass_enum ObjectClass_enum_p)
        {
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l0 = Datasets_and_Irs_Obj_l;
            // Same as the overload above, with the caller's CLI name added as a key.
            Datasets_and_Irs_Obj_l0.ObjectFromSiteID = FromSiteId_p;
            Datasets_and_Irs_Obj_l0.ObjectName = ObjectName_p;
            Datasets_and_Irs_Obj_l0.ObjectClass = ObjectClass_enum_p;
            Datasets_and_Irs_Obj_l0.ObjectCliName = ObjectCLI_p;
            return MyObjectData_ReadFromDB(ref Datasets_and_Irs_Obj_l);
        }

        /// <summary>
        /// Objekte über ObjektID auslesen
        /// </summary>
        public Datasets_and_Irs_cls MyObjectData_ReadFromDB(string FromSiteId, string ObjectPuid)
        {
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l0 = Datasets_and_Irs_Obj_l;
            // Looks up an object by site and ObjectPuid; the class is not set.
            Datasets_and_Irs_Obj_l0.ObjectFromSiteID = FromSiteId;
            Datasets_and_Irs_Obj_l0.ObjectPuid = ObjectPuid;

            return MyObjectData_ReadFromDB(ref Datasets_and_Irs_Obj_l);
        }
        #endregion

        #region Objects_tbl_DS
        #endregion


        /// <summary>
        /// Runs the given SQL text. Text that starts with SELECT after trimming, in any letter
        /// case, goes to cmdExecuteScalar; any other text goes to cmdExecuteNonQuery. For example,
        /// " select 1" runs as a scalar query and "UPDATE ..." as a non-query. On an exception the
        /// result gets err0201_SqlError and the SQL text in ExMsg.
        /// </summary>
        public JF_Return_cls DataBase_SqlExecute(string SqlCommandText)
        {
            JF_Return_cls Result_Obj_lr = new JF_Return_cls();

            try
            {
                DbCommand Cmd_Obj_l = CreateCommandNew();
                Cmd_Obj_l.CommandType = CommandType.Text;
                Cmd_Obj_l.CommandText = SqlCommandText;

                if (SqlCommandText.Trim().ToUpper().StartsWith("SELECT"))
                {
                    Result_Obj_lr = cmdExecuteScalar(Cmd_Obj_l);
                }
                else
                {
                    Result_Obj_lr = cmdExecuteNonQuery(Cmd_Obj_l);
                }
            }
            catch (Exception ex)
            {
                Result_Obj_lr.Ex = ex;
                Result_Obj_lr.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError;
                Result_Obj_lr.ExMsg = "cmdExecute on SQL:" + SqlCommandText;
            }

            return Result_Obj_lr;
        }

        public Datasets_and_Irs_cls Objects_tbl_GetDS(ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_pr)
        {
            // Short form of Objects_tbl_GetDS with ReadMinData false.
            return Objects_tbl_GetDS(ref Datasets_and_Irs_Obj_pr, false);
        }

        /// <summary>
        /// Lists the datasets of one revision. Each row from Objects_tbl_IR_GetDatsets is converted
        /// with DataRow_TransTo_ObjectDef_Value. If that query is not ok, for example because the
        /// revision has no key, the list is empty.
        /// </summary>
        public List<Datasets_and_Irs_cls> Objects_tbl_GetDS(Ir_cls Ir_Obj_p, bool ReadMinData_p)
        {
            List<Datasets_and_Irs_cls> Datasets_and_Irs_List_obj = new List<Datasets_and_Irs_cls>();

            JF_Return_cls JF_Return_Obj_l = new JF_Return_cls();

            JF_Return_Obj_l = Objects_tbl_IR_GetDatsets((Ir_Obj_p));
            Datasets_and_Irs_List_obj.Clear();
            if (JF_Return_Obj_l.ResultIsEverythingOk == true)
            {
                foreach (DataRow DataRow_Obj_l in JF_Return_Obj_l.ReturnDataTable.Rows)
                {
                    Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();

                    Datasets_and_Irs_Obj_l.DataRow_TransTo_ObjectDef_Value(DataRow_Obj_l, ReadMinData_p,false);

                    // A row whose site id is empty takes the site of the requested revision.
                    if (string.Compare(Datasets_and_Irs_Obj_l.ObjectFromSiteID, "", true) == 0)
                    {
                        Datasets_and_Irs_Obj_l.ObjectFromSiteID = Ir_Obj_p.ObjectFromSiteID;
                    }

                    Datasets_and_Irs_List_obj.Add(Datasets_and_Irs_Obj_l);
                }
            }

            return Datasets_and_Irs_List_obj;
        }
        #region Objects_tbl_xx
        #endregion

        /// <summary>
        /// Lists the revisions of an item as Datasets_and_Irs_cls objects, one per row of
        /// Objects_tbl_Item_GetIRS_Rows. If that result is not ok, the list is empty.
        /// </summary>
        public List<Datasets_and_Irs_cls> Objects_tbl_Item_GetIRS(Ir_cls Ir_Obj_p)
        {
            List<Datasets_and_Irs_cls> Datasets_and_Irs_List_obj = new List<Datasets_and_Irs_cls>();

            JF_Return_cls JF_Return_Obj_l = new JF_Return_cls();

            JF_Return_Obj_l = Objects_tbl_Item_GetIRS_Rows((Ir_Obj_p));
            Datasets_and_Irs_List_obj.Clear();

            if (JF_Return_Obj_l.ResultIsEverythingOk == true)
            {
                foreach (DataRow DataRow_Obj_l in JF_Return_Obj_l.ReturnDataTable.Rows)
                {
                    Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();

                    Datasets_and_Irs_Obj_l.DataRow_TransTo_ObjectDef_Value(DataRow_Obj_l);

                    Datasets_and_Irs_List_obj.Add(Datasets_and_Irs_Obj_l);
                }
            }

            return Datasets_and_Irs_List_obj;
        }

        /// <summary>
        /// Returns each revision of the item followed directly by its datasets. For an item with
        /// revisions A/1 and A/2, the order is A/1, the datasets of A/1, A/2, the datasets of A/2.
        /// </summary>
        public List<Datasets_and_Irs_cls> Objects_tbl_Item_GetIRSandDS(Ir_cls Ir_Obj_p)
        {
            List<Datasets_and_Irs_cls> Datasets_and_Irs_List_obj = new List<Datasets_and_Irs_cls>();
            List<Datasets_and_Irs_cls> Datasets_and_Irs_List_l = new List<Datasets_and_Irs_cls>();

            Datasets_and_Irs_List_l = Objects_tbl_Item_GetIRS(Ir_Obj_p);

            foreach(Datasets_and_Irs_cls Datasets_and_Irs_Obj in Datasets_and_Irs_List_l)
            {
                List<Datasets_and_Irs_cls> Datasets_and_Irs_List_tmp_l = new List<Datasets_and_Irs_cls>();
                Ir_cls TransfrObj = new Ir_cls();

                Datasets_and_Irs_List_obj.Add(Datasets_and_Irs_Obj);

                TransfrObj.ItemName = Datasets_and_Irs_Obj.ItemName;
                TransfrObj.i_puid = Datasets_and_Irs_Obj.ItemPuid;
                TransfrObj.Rev = Datasets_and_Irs_Obj.IrRev;
                // Passing ir_puid makes Objects_tbl_IR_GetDatsets match datasets by exact IrPuid
                // whenever it is set; otherwise it matches by the item and revision pattern.
                TransfrObj.ir_puid = Datasets_and_Irs_Obj.IrPuid;
                TransfrObj.ObjectFromSiteID = Datasets_and_Irs_Obj.ObjectFromSiteID;
                TransfrObj.ir_Rank = Datasets_and_Irs_Obj.ObjectIrLatestRank;

                Datasets_and_Irs_List_tmp_l = Objects_tbl_GetDS(TransfrObj, false);

                if ((Datasets_and_Irs_List_tmp_l != null) && (Datasets_and_Irs_List_tmp_l.Count > 0))
                    Datasets_and_Irs_List_obj.AddRange(Datasets_and_Irs_List_tmp_l);

            }

            return Datasets_and_Irs_List_obj;
        }

        /// <summary>
        /// Find DS in SQL
        /// </summary>
        public Datasets_and_Irs_cls Objects_tbl_GetDS(ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_p, bool ReadMinData_p)
        {
            
            Datasets_and_Irs_cls Datasets_and_Irs_Obj_l = new Datasets_and_Irs_cls();

            try
            {
                DataSet Dataset_Obj_l;
                // dbAdap is a class member kept across calls and created on first use. Its
                // SelectCommand is replaced on each call, so parameters from earlier calls do not
                // carry over.
                if(dbAdap == null)
                {
                    dbAdap = CreateDataAdapterNew();
                }

                dbAdap.SelectCommand =  CreateCommandNew(CommandType.StoredProcedure, "Objects_tbl_Object_GetDS");

                SqlParameter Parameter_Obj_l;

                if (Datasets_and_Irs_Obj_p.Id != JF_Tools.JF_GuidNull() )
                {
                    // @Id is added only for a real id. The other keys below are always sent, even
                    // when they are null or empty.
                    Parameter_Obj_l = new SqlParameter("@Id", SqlDbType.UniqueIdentifier, 64);
                    Parameter_Obj_l.Value = Datasets_and_Irs_Obj_p.Id;
                    Parameter_Obj_l.IsNullable = true;
                    dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);
                }

                Parameter_Obj_l = new SqlParameter("@ObjectPuid", SqlDbType.NVarChar);
                Parameter_Obj_l.Value = Datasets_and_Irs_Obj_p.ObjectPuid;
                dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

                Parameter_Obj_l = new SqlParameter("@ObjectCliName", SqlDbType.NVarChar);
                Parameter_Obj_l.Value = Datasets_and_Irs_Obj_p.ObjectCliName;
                dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

                Parameter_Obj_l = new SqlParameter("@ObjectName", SqlDbType.NVarChar);
                Parameter_Obj_l.Value = Datasets_and_Irs_Obj_p.ObjectName;
                dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

                Parameter_Obj_l = new SqlParameter("@ObjectFromSiteID", SqlDbType.NVarChar);
                Parameter_Obj_l.Value = Datasets_and_Irs_Obj_p.ObjectFromSiteID;
                dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

                Parameter_Obj_l = new SqlParameter("@ObjectClass", SqlDbType.NVarChar);
                Parameter_Obj_l.Value = Datasets_and_Irs_Obj_p.ObjectClass;
                dbAdap.SelectCommand.Parameters.Add(Parameter_Obj_l);

                Dataset_Obj_l = new DataSet();
                // Fill names the first result table MyTable, and the lookup below uses that name.
                dbAdap.Fill(Dataset_Obj_l, "MyTable");

                DataTable MyTable_Obj_l = Dataset_Obj_l.Tables["MyTable"];
                if ((Dataset_Obj_l.Tables.Contains("MyTable")) && (MyTable_Obj_l.Rows.Count == 1))
                {
                    Datasets_and_Irs_Obj_l.DataRow_TransTo_ObjectDef_Value(MyTable_Obj_l.Rows[0], ReadMinData_p,false);


                    // Query for IrPuid + Rev (from Item/Rev)
                    Datasets_and_Irs_cls MyObjectData_Obj_l = Datasets_and_Irs_Obj_l;

                    // The CLI name is parsed, and only the item, revision and item CLI fields that
                    // the row left empty are filled from it. With ReadMinData false, the IrPuid is
                    // then read through Objects_tbl_Get_ItemRev_IRPuid using the parsed ItemRev,
                    // which is one more query per call.
                    if (string.Compare(MyObjectData_Obj_l.ObjectCliName, "", true) != 0)
                    {
                        ObjectCliName_cls ClassRef_Obj_l = ObjectCliName_cls.Parse(MyObjectData_Obj_l.ObjectCliName);
                        if (string.Compare(MyObjectData_Obj_l.IrRev, "", true) == 0)
                        {
                            MyObjectData_Obj_l.IrRev = ClassRef_Obj_l.Rev;
                        }
                        if (string.Compare(MyObjectData_Obj_l.ItemName, "", true) == 0)
                        {
                            MyObjectData_Obj_l.ItemName = ClassRef_Obj_l.Item;
                        }
                        if (string.Compare(MyObjectData_Obj_l.ItemCliName, "", true) == 0)
                        {
                            MyObjectData_Obj_l.ItemCliName = ClassRef_Obj_l.ItemIdCLI;
                        }
                        if (ReadMinData_p == false)
                        {
                            MyObjectData_Obj_l.IrPuid = Objects_tbl_Get_ItemRev_IRPuid(MyObjectData_Obj_l.ObjectFromSiteID, ClassRef_Obj_l.ItemRev);
                        }
                    }
                    MyObjectData_Obj_l = null;
                    // The result is marked ok only on this single-row path.
                    Datasets_and_Irs_Obj_l.Result_Obj_r.ResetResultValuesToOk();
                }
                else // wenn Kein Datensatz gefunden seteze ifno fürs aufrufende Programm
                {
                    Datasets_and_Irs_Obj_l.Result_Obj_r.ReturnBol = false;
                    if (MyTable_Obj_l.Rows.Count == 0)
                    {
                        Datasets_and_Irs_Obj_l.Result_Obj_r.ErrMsg = "ERR:Dataset in JM.DB not found.:";
                    }
                    else
                    {
                        Datasets_and_Irs_Obj_l.Result_Obj_r.ErrMsg = string.Format("ERR:Multible Dataset {0}(n) in JM.DB found.:", MyTable_Obj_l.Rows.Count);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves a new, mostly default object, with ReturnBol false, ExUp
                // true and the exception in Ex.
                Datasets_and_Irs_Obj_l.Result_Obj_r.ReturnBol = false;
                Datasets_and_Irs_Obj_l.Result_Obj_r.ExUp = true;
                Datasets_and_Irs_Obj_l.Result_Obj_r.Ex = ex;
            }

            return Datasets_and_Irs_Obj_l;
        }
        #region Objects_tbl_xx
        #endregion
    }
}
