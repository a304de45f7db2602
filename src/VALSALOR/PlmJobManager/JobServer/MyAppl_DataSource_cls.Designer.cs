using System;

namespace VALSALOR.PlmJobManager.JobServer {
    public partial class MyAppl_DataSource_cls : global::System.IDisposable {

        public VALSALOR.Tools.JF_Return_cls Objects_tbl_Update_ObjectPuid_by_ID(Datasets_and_Irs_cls Datasets_and_Irs_Obj_p, string ValueNew) {
            return Objects_tbl_UpdateColumeValue_by_ID(Datasets_and_Irs_Obj_p.Id.ToString(), "ObjectPuid", ValueNew);
        }

        public VALSALOR.Tools.JF_Return_cls Objects_tbl_UpdateColumeValue_by_ID(string ObjectId, string ColumeName, string ValueNew) {
            return Objects_tbl_UpdateColumeValue_by_ID(ObjectId, ColumeName, ValueNew, ObjectSpecialEditRule_enum.NoSpecRule);
        }

        public VALSALOR.Tools.JF_Return_cls Objects_tbl_UpdateColumeValue_by_ID(string ObjectId, string ColumeName, object ValueNew, ObjectSpecialEditRule_enum ObjectSpecialEditRule, global::System.Data.SqlDbType SqlDbType_p = global::System.Data.SqlDbType.NVarChar) {
            VALSALOR.Tools.JF_Return_cls _Result;

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "Objects_tbl_UpdateColumeValue_by_ID";
            oDbCommand.Parameters.Add( new global::System.Data.SqlClient.SqlParameter("@ObjectId", global::System.Data.SqlDbType.NVarChar));
            oDbCommand.Parameters.Add( new global::System.Data.SqlClient.SqlParameter("@ColumeName", global::System.Data.SqlDbType.NVarChar));
            oDbCommand.Parameters.Add( new global::System.Data.SqlClient.SqlParameter("@ValueNew", SqlDbType_p) );
            oDbCommand.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ObjectSpecialEditRule", global::System.Data.SqlDbType.NVarChar));

            oDbCommand.Parameters["@ObjectId"].Value = ObjectId;
            oDbCommand.Parameters["@ColumeName"].Value = ColumeName;
            oDbCommand.Parameters["@ValueNew"].Value = ValueNew;

            if(ObjectSpecialEditRule == ObjectSpecialEditRule_enum.NoSpecRule) {
                oDbCommand.Parameters["@ObjectSpecialEditRule"].Value = "";
            } else {
                oDbCommand.Parameters["@ObjectSpecialEditRule"].Value = ObjectSpecialEditRule.ToString();
            }

            _Result = this.cmdExecuteScalar(oDbCommand);

            oDbCommand = null;
            return _Result;
        }

        [Obsolete("P// !! not jet implemented (3.1427;24.08.2017;A.Dev)")]
        public VALSALOR.Tools.JF_Return_cls Objects_tbl_UpdateColumeValue_Generic(string ObjectSelectColume, string ObjectSelectValue, string UpdateDataColumeName, string UpdateDataValueNew) {
            VALSALOR.Tools.JF_Return_cls _Result;

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "Objects_tbl_UpdateColumeValue_Generic";

            System.Data.SqlClient.SqlParameter ObjectSelectColume_Para = new global::System.Data.SqlClient.SqlParameter("@ObjectSelectColume", global::System.Data.SqlDbType.NVarChar);
            ObjectSelectColume_Para.Value = ObjectSelectColume;

            System.Data.SqlClient.SqlParameter ObjectSelectValue_Para = new global::System.Data.SqlClient.SqlParameter("@ObjectSelectValue", global::System.Data.SqlDbType.NVarChar);
            ObjectSelectValue_Para.Value = ObjectSelectValue;

            System.Data.SqlClient.SqlParameter UpdateDataColumeName_Para = new global::System.Data.SqlClient.SqlParameter("@UpdateDataColumeName", global::System.Data.SqlDbType.NVarChar);
            UpdateDataColumeName_Para.Value = UpdateDataColumeName;

            System.Data.SqlClient.SqlParameter UpdateDataValueNew_Para = new global::System.Data.SqlClient.SqlParameter("@UpdateDataValueNew", global::System.Data.SqlDbType.NVarChar);
            UpdateDataValueNew_Para.Value = UpdateDataValueNew;

            oDbCommand.Parameters.Add(ObjectSelectColume_Para);
            oDbCommand.Parameters.Add(ObjectSelectValue_Para);

            oDbCommand.Parameters.Add(UpdateDataColumeName_Para);
            oDbCommand.Parameters.Add(UpdateDataValueNew_Para);

            _Result = this.cmdExecuteScalar(oDbCommand);

            oDbCommand = null;
            return _Result;
        }

        public VALSALOR.Tools.JF_Return_cls Objects_tbl_I_IR_DS_Update_ProcessStatus(string ItemPUID_p, string ItemID_p, string ObjectFromSiteIDs_p, string ProcStateCol_p, string ProcStateNewValue_p) {

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "I_IR_DS_Update_ProcessStatus";

            global::System.Data.SqlClient.SqlParameter parameterItemPUID = new global::System.Data.SqlClient.SqlParameter("@ItemPUID", global::System.Data.SqlDbType.NVarChar);
            parameterItemPUID.Direction = System.Data.ParameterDirection.Input;
            parameterItemPUID.IsNullable = true;
            oDbCommand.Parameters.Add(parameterItemPUID);
            parameterItemPUID.Value = ItemPUID_p;

            global::System.Data.SqlClient.SqlParameter parameterItemID = new global::System.Data.SqlClient.SqlParameter("@ItemID", global::System.Data.SqlDbType.NVarChar);
            parameterItemID.Direction = System.Data.ParameterDirection.Input;
            parameterItemID.IsNullable = true;
            oDbCommand.Parameters.Add(parameterItemID);
            parameterItemID.Value = ItemID_p;

            global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
            parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
            parameterObjectFromSiteIDs.IsNullable = false;
            oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
            parameterObjectFromSiteIDs.Value = ObjectFromSiteIDs_p;

            global::System.Data.SqlClient.SqlParameter parameterProcStateCol = new global::System.Data.SqlClient.SqlParameter("@ProcStateCol", global::System.Data.SqlDbType.NVarChar);
            parameterProcStateCol.Direction = System.Data.ParameterDirection.Input;
            parameterProcStateCol.IsNullable = false;
            oDbCommand.Parameters.Add(parameterProcStateCol);
            parameterProcStateCol.Value = ProcStateCol_p;

            global::System.Data.SqlClient.SqlParameter parameterProcStateNewValue = new global::System.Data.SqlClient.SqlParameter("@ProcStateNewValue", global::System.Data.SqlDbType.NVarChar);
            parameterProcStateNewValue.Direction = System.Data.ParameterDirection.Input;
            parameterProcStateNewValue.IsNullable = false;
            oDbCommand.Parameters.Add(parameterProcStateNewValue);
            parameterProcStateNewValue.Value = ProcStateNewValue_p;

            VALSALOR.Tools.JF_Return_cls _Result = this.cmdExecuteScalar( oDbCommand);

            oDbCommand = null;
            return _Result;
        }

        public System.Data.DataTable Objects_tbl_AllObjectsViaObjectNameForFromSiteIds(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, string ObjectName_p, string ObjectClass_p, string ObjectFromSiteIDs_p) {

            System.Data.DataTable _RetDataTabel = null;

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "Objects_tbl_AllObjectsViaObjectNameForFromSiteIds";

            global::System.Data.SqlClient.SqlParameter parameterObjectName = new global::System.Data.SqlClient.SqlParameter("@ObjectName", global::System.Data.SqlDbType.NVarChar);
            parameterObjectName.Direction = System.Data.ParameterDirection.Input;
            parameterObjectName.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectName);
            parameterObjectName.Value = ObjectName_p;

            global::System.Data.SqlClient.SqlParameter parameterObjectClass = new global::System.Data.SqlClient.SqlParameter("@ObjectClass", global::System.Data.SqlDbType.NVarChar);
            parameterObjectClass.Direction = System.Data.ParameterDirection.Input;
            parameterObjectClass.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectClass);
            parameterObjectClass.Value = ObjectClass_p;

            global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
            parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
            parameterObjectFromSiteIDs.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
            parameterObjectFromSiteIDs.Value = ObjectFromSiteIDs_p;

            Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

            oDbCommand = null;
            return _RetDataTabel;
        }

        public System.Data.DataTable Objects_tbl_AllObjectsViaObjectPuidForFromSiteIds(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, string ObjectPuid_p, string ObjectClass_p, string ObjectFromSiteIDs_p) {

            System.Data.DataTable _RetDataTabel = null;

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "Objects_tbl_AllObjectsViaObjectPuidForFromSiteIds";

            global::System.Data.SqlClient.SqlParameter parameterObjectPuid = new global::System.Data.SqlClient.SqlParameter("@ObjectPuid", global::System.Data.SqlDbType.NVarChar);
            parameterObjectPuid.Direction = System.Data.ParameterDirection.Input;
            parameterObjectPuid.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectPuid);
            parameterObjectPuid.Value = ObjectPuid_p;

            global::System.Data.SqlClient.SqlParameter parameterObjectClass = new global::System.Data.SqlClient.SqlParameter("@ObjectClass", global::System.Data.SqlDbType.NVarChar);
            parameterObjectClass.Direction = System.Data.ParameterDirection.Input;
            parameterObjectClass.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectClass);
            parameterObjectClass.Value = ObjectClass_p;
            global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
            parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
            parameterObjectFromSiteIDs.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
            parameterObjectFromSiteIDs.Value = ObjectFromSiteIDs_p;

            Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

            oDbCommand = null;

            return _RetDataTabel;
        }

		public System.Data.DataTable Objects_tbl_AllItemRevObjectsViaItemIdForFromSiteIds(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, string ItemId_p, string ObjectFromSiteIDs_p) {

			System.Data.DataTable _RetDataTabel = null;

			System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

			oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
			oDbCommand.CommandText = "Objects_tbl_AllItemRevObjectsViaItemIdForFromSiteIds";

			global::System.Data.SqlClient.SqlParameter parameterItemId = new global::System.Data.SqlClient.SqlParameter("@ItemId", global::System.Data.SqlDbType.NVarChar);
			parameterItemId.Direction = System.Data.ParameterDirection.Input;
			parameterItemId.IsNullable = true;
			oDbCommand.Parameters.Add(parameterItemId);
			parameterItemId.Value = ItemId_p;

			global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
			parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
			parameterObjectFromSiteIDs.IsNullable = true;
			oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
			parameterObjectFromSiteIDs.Value = ObjectFromSiteIDs_p;

			Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

			oDbCommand = null;

			return _RetDataTabel;
		}

		public System.Data.DataTable Objects_tbl_AllDatasetObjectsViaItemIdForFromSiteIds(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, string ItemId_p, string ObjectFromSiteIDs_p) {

			System.Data.DataTable _RetDataTabel = null;

			System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

			oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
			oDbCommand.CommandText = "Objects_tbl_AllDatasetObjectsViaItemIdForFromSiteIds";

			global::System.Data.SqlClient.SqlParameter parameterItemId = new global::System.Data.SqlClient.SqlParameter("@ItemId", global::System.Data.SqlDbType.NVarChar);
			parameterItemId.Direction = System.Data.ParameterDirection.Input;
			parameterItemId.IsNullable = true;
			oDbCommand.Parameters.Add(parameterItemId);
			parameterItemId.Value = ItemId_p;

			global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
			parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
			parameterObjectFromSiteIDs.IsNullable = true;
			oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
			parameterObjectFromSiteIDs.Value = ObjectFromSiteIDs_p;

			Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

			oDbCommand = null;

			return _RetDataTabel;
		}

		public System.Data.DataTable JobControl_ObjectsProcessData_tbl_CountOfProcessPacketNameDBReference(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, string ProcessPacketName_p) {

			System.Data.DataTable _RetDataTabel = null;

			System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

			oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
			oDbCommand.CommandText = "JobControl_ObjectsProcessData_tbl_CountOfProcessPacketNameDBReference";

			global::System.Data.SqlClient.SqlParameter parameterProcessPacketName = new global::System.Data.SqlClient.SqlParameter("@ProcessPacketName", global::System.Data.SqlDbType.NVarChar);
			parameterProcessPacketName.Direction = System.Data.ParameterDirection.Input;
            parameterProcessPacketName.IsNullable = true;
			oDbCommand.Parameters.Add(parameterProcessPacketName);
			parameterProcessPacketName.Value = ProcessPacketName_p;

			Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

            oDbCommand = null;

            return _RetDataTabel;
		}

        public System.Data.DataTable JobControl_ObjectsProcessData_tbl_CBResultFileHasDBRef(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, System.Collections.Generic.List<string> CBResultLinks, string CBSiteIDsForCleanUp_p) {

            System.Data.DataTable _RetDataTabel = null;

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "JobControl_ObjectsProcessData_tbl_CBResultFileHasDBRef";

            global::System.Data.SqlClient.SqlParameter parameterCBResultLinks = new global::System.Data.SqlClient.SqlParameter("@CBResultLinks", global::System.Data.SqlDbType.NVarChar);
            parameterCBResultLinks.Direction = System.Data.ParameterDirection.Input;
            parameterCBResultLinks.IsNullable = true;
            oDbCommand.Parameters.Add(parameterCBResultLinks);
            parameterCBResultLinks.Value = string.Join(",", CBResultLinks);

            global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
            parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
            parameterObjectFromSiteIDs.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
            parameterObjectFromSiteIDs.Value = CBSiteIDsForCleanUp_p;

            Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

            oDbCommand = null;

            return _RetDataTabel;
        }

        public System.Data.DataTable Objects_tbl_IRObjectExists(ref VALSALOR.Tools.JF_Return_cls Return_Obj_p, string IRObjectName_p, string CBSiteIDsForCleanUp_p) {

            System.Data.DataTable _RetDataTabel = null;

            System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

            oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            oDbCommand.CommandText = "Objects_tbl_IRObjectExists";

            global::System.Data.SqlClient.SqlParameter parameterIRObjectName = new global::System.Data.SqlClient.SqlParameter("@IRObjectName", global::System.Data.SqlDbType.NVarChar);
            parameterIRObjectName.Direction = System.Data.ParameterDirection.Input;
            parameterIRObjectName.IsNullable = true;
            oDbCommand.Parameters.Add(parameterIRObjectName);
            parameterIRObjectName.Value = IRObjectName_p;

            global::System.Data.SqlClient.SqlParameter parameterObjectFromSiteIDs = new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteIDs", global::System.Data.SqlDbType.NVarChar);
            parameterObjectFromSiteIDs.Direction = System.Data.ParameterDirection.Input;
            parameterObjectFromSiteIDs.IsNullable = true;
            oDbCommand.Parameters.Add(parameterObjectFromSiteIDs);
            parameterObjectFromSiteIDs.Value = CBSiteIDsForCleanUp_p;

            Return_Obj_p.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(oDbCommand, ref _RetDataTabel));

            oDbCommand = null;

            return _RetDataTabel;
        }

        public void Objects_tbl_DataReader_TransData_To_Datasets_and_Irs_Obj(global::System.Data.Common.DbDataReader Objects_tbl_DataReader_p, ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_p, ObjectClass_enum ObjectClass_enum_p, bool ResetToDefaultValue_p) {

            Datasets_and_Irs_cls _return_Obj = Datasets_and_Irs_Obj_p;

            if(ResetToDefaultValue_p) {
                _return_Obj.ResetToDefaultValue();
            }

            System.Guid _IdDefault = VALSALOR.Tools.JF_Tools.JF_GuidNull();
            _return_Obj.Id = VALSALOR.Tools.JF_Tools.CTypeTryDefault(Objects_tbl_DataReader_p["Id"], ref _IdDefault);
            _return_Obj.ObjectPuid = Objects_tbl_DataReader_p["ObjectPuid"].ToString();
            _return_Obj.ObjectName = Objects_tbl_DataReader_p["ObjectName"].ToString();
            _return_Obj.ObjectCliName = Objects_tbl_DataReader_p["ObjectCliName"].ToString();
            _return_Obj.ObjectFromSiteID = Objects_tbl_DataReader_p["ObjectFromSiteID"].ToString();
            _return_Obj.ObjectOwningSiteID = Objects_tbl_DataReader_p["ObjectOwningSiteID"].ToString();
            _return_Obj.ObjectClass = (ObjectClass_enum)System.Enum.Parse(typeof(ObjectClass_enum), Objects_tbl_DataReader_p["ObjectClass"].ToString());
            _return_Obj[ObjectAttrDefs_cls.DatsetObjectType_AttrCN] = Objects_tbl_DataReader_p["ObjectType"].ToString();
            DateTime _DateDefault = new DateTime(1900, 1, 1);
            _return_Obj.ObjectLastModDate = VALSALOR.Tools.JF_Tools.CTypeTryDefault(Objects_tbl_DataReader_p["ObjectLastModDate"], ref _DateDefault);
            _DateDefault = new DateTime(1900, 1, 1);
            _return_Obj.ObjectCreateDate = VALSALOR.Tools.JF_Tools.CTypeTryDefault(Objects_tbl_DataReader_p["ObjectCreateDate"], ref _DateDefault);

            if(_return_Obj.ObjectCliName.Trim() != "") {
                ObjectCliName_cls ObjectCliName_Obj = ObjectCliName_cls.Parse(_return_Obj.ObjectCliName);
                _return_Obj.ItemName = ObjectCliName_Obj.Item;
                _return_Obj.IrRev = ObjectCliName_Obj.Rev;
            }

            if(ObjectClass_enum_p == ObjectClass_enum.IR) {
                _return_Obj.IrPuid = _return_Obj.ObjectPuid;
                _return_Obj.IrOwningSiteID = _return_Obj.ObjectOwningSiteID;
                _return_Obj.IrLastModDate = _return_Obj.ObjectLastModDate;
                _return_Obj.IrCreateDate = _return_Obj.ObjectCreateDate;
                _return_Obj.IrCliName = _return_Obj.ObjectCliName;
            }
        }

        public System.Data.Common.DbDataReader Objects_tbl_DataReaderGet(SiteDef_cls SiteDef, ObjectClass_enum ObjectClass_enum) {
            return Objects_tbl_DataReaderGet(SiteDef, ObjectClass_enum, null, null, "");
        }

        public System.Data.Common.DbDataReader Objects_tbl_DataReaderGet(SiteDef_cls SiteDef, ObjectClass_enum ObjectClass_enum, DateTime? ObjectLastModDateAfter, DateTime? ObjectLastModDateBefore) {
            return Objects_tbl_DataReaderGet(SiteDef, ObjectClass_enum, ObjectLastModDateAfter, ObjectLastModDateBefore, "");
        }

        public System.Data.Common.DbDataReader Objects_tbl_DataReaderGet(SiteDef_cls SiteDef_Obj_p, ObjectClass_enum ObjectClass_enum_p, string SqlWhereExtendClause_p) {
            return Objects_tbl_DataReaderGet( SiteDef_Obj_p, ObjectClass_enum_p, null, null, SqlWhereExtendClause_p);
        }

        public System.Data.Common.DbDataReader Objects_tbl_DataReaderGet(SiteDef_cls SiteDef_Obj_p, ObjectClass_enum ObjectClass_enum_p, DateTime? ObjectLastModDateAfter_p, DateTime? ObjectLastModDateBefore_p, string SqlWhereExtendClause_p) {
            System.Data.Common.DbDataReader _Objects_tbl_DataReader = null;

            this.Result_Obj_r.ResetResultValuesToOk();

            global::System.Text.StringBuilder SQLselect = new System.Text.StringBuilder();

            try {
                System.Data.Common.DbCommand oDbCommand = this.CreateCommandNew();

                oDbCommand.CommandType = System.Data.CommandType.Text;
                
                SQLselect.Append("SELECT ");
                SQLselect.Append("dbo.Objects_tbl.Id, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectPuid, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectName, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectCliName, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectFromSiteID,");
                SQLselect.Append("dbo.Objects_tbl.ObjectOwningSiteID, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectClass, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectType, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectLastModDate, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectCreateDate, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectExportRecord, ");
                SQLselect.Append("dbo.Objects_tbl.ObjectExportRecordDate ");
                SQLselect.Append("FROM ");
                SQLselect.Append("dbo.Objects_tbl ");
                SQLselect.Append(" with (nolock) ");
                SQLselect.Append("WHERE ");
                SQLselect.Append("dbo.Objects_tbl.ObjectClass = " + "'" + ObjectClass_enum_p.ToString() + "' " + "AND  ");
                SQLselect.Append("dbo.Objects_tbl.ObjectFromSiteID = @ObjectFromSiteID");
                oDbCommand.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteID", SiteDef_Obj_p.SiteID ?? ""));
                
                if(ObjectLastModDateAfter_p != null)
                {
                    VALSALOR.Tools.JF_ToolsSql.Filter_AddFilter_GenericSql(ref SQLselect, "AND", "([ObjectLastModDate]>=" + VALSALOR.Tools.JF_ToolsSql.DateTimeForSqlServer((DateTime)ObjectLastModDateAfter_p) + ")");
                }

                if(ObjectLastModDateBefore_p != null) {
                    VALSALOR.Tools.JF_ToolsSql.Filter_AddFilter_GenericSql(ref SQLselect, "AND", "([ObjectLastModDate]<=" + VALSALOR.Tools.JF_ToolsSql.DateTimeForSqlServer((DateTime)ObjectLastModDateBefore_p) + ")");
                }

                if(!string.IsNullOrEmpty(SqlWhereExtendClause_p)) {
                    VALSALOR.Tools.JF_ToolsSql.Filter_AddFilter_GenericSql(ref SQLselect, "AND", SqlWhereExtendClause_p);
                }

                SQLselect.Append(" order by [ObjectLastModDate] ASC");

                oDbCommand.CommandText = SQLselect.ToString();

                this.Debug_NLog.Debug("Objects_tb_GetDataReader: SQL:{0}", SQLselect);

                this.cmdExecuteReader(ref _Objects_tbl_DataReader, oDbCommand);

            } catch(Exception ex) {
                this.Result_Obj_r.Ex = ex;
            }

            return _Objects_tbl_DataReader;
        }

        public VALSALOR.Tools.JF_Return_cls Database_DataTableGetViaSelectSql(string SQLSelectCommand) {
            VALSALOR.Tools.JF_Return_cls _Result = new VALSALOR.Tools.JF_Return_cls();

            try {
                if(this.btp == null) {
                    this.btp = this.CreateDataAdapterNew();
                }

                this.btp.SelectCommand = this.CreateCommandNew(System.Data.CommandType.Text, SQLSelectCommand);

                if(this.btr != null) {
                    this.DataSet_Obj.Tables.Remove("GetDataTableViaSql_tbl");
                }

                // read
                this.btr = this.DataSet_Obj.Tables.Add("GetDataTableViaSql_tbl");
                this.btp.Fill(this.btr);
                _Result.ReturnDataTable = this.btr;
                if(_Result.ReturnDataTable.Rows.Count > 0) {
                    _Result.ReturnDataRow = _Result.ReturnDataTable.Rows[0];
                }
            } 
            catch(Exception ex) {
                _Result.Ex = ex;
            }

            return _Result;
        }

        public System.Data.DataRow Database_DataRowGetViaSelectSql(string SQLSelect_p) {
            System.Data.DataRow _Return;
            try {
                _Return = this.Database_DataTableGetViaSelectSql(SQLSelect_p).ReturnDataTable.Rows[0];
            }
            catch(Exception) {
                _Return = null;
            }
            return _Return;
        }

        public System.Data.DataTable Objects_tbl_GetAllNeedUpdate(SiteDef_cls SiteDef_p, ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr) {
            System.Data.DataTable _RetDataTbl = null;

            System.Data.Common.DbCommand _oDbCommand = this.CreateCommandNew();

            _oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _oDbCommand.CommandText = "Objects_tbl_GetAllNeedUpdate";

            System.Data.SqlClient.SqlParameter _parameterObjectFromSiteID = new global::System.Data.SqlClient.SqlParameter( "@ObjectFromSiteID", global::System.Data.SqlDbType.VarChar, 32);
            _parameterObjectFromSiteID.IsNullable = false;
            _parameterObjectFromSiteID.Direction = System.Data.ParameterDirection.Input;
            _parameterObjectFromSiteID.Value = SiteDef_p.SiteID;
            _oDbCommand.Parameters.Add(_parameterObjectFromSiteID);

            Return_Obj_pr.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(_oDbCommand, ref _RetDataTbl));

            return _RetDataTbl;
        }

        public System.Data.DataTable Objects_tbl_ObjectsFS_DPNE_GetAllFromSiteId(string SiteId_p , ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr) {
            System.Data.Common.DbCommand _oDbCommand = this.CreateCommandNew();

            _oDbCommand.CommandType = System.Data.CommandType.Text;
            _oDbCommand.CommandText = "SELECT Id, ObjectFs_DPNE, ObjectClass, ObjectCliName FROM Objects_tbl where ObjectClass = 'DS' AND (ObjectFromSiteId = @ObjectFromSiteId)";
            _oDbCommand.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ObjectFromSiteId", SiteId_p ?? ""));

            System.Data.DataTable _RetDataTbl = Return_Obj_pr.ReturnDataTable;
            bool _FillResult = this.cmdFillDataTable(_oDbCommand, ref _RetDataTbl);
            Return_Obj_pr.ReturnDataTable = _RetDataTbl;
            Return_Obj_pr.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(_FillResult);

            return Return_Obj_pr.ReturnDataTable;
        }

        public System.Data.DataTable Objects_tbl_TcMultiSiteCheck_GetToProcess(string SiteGroupMembers_p, ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr) {
            System.Data.DataTable _RetDataTbl = null;

            System.Data.Common.DbCommand _oDbCommand = this.CreateCommandNew();

            _oDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _oDbCommand.CommandText = "Objects_tbl_TcMultiSiteCheck_GetToProcess";

            System.Data.SqlClient.SqlParameter _parameterSiteGroupMembers = new global::System.Data.SqlClient.SqlParameter("@SiteGroupMembers", global::System.Data.SqlDbType.VarChar);
            _parameterSiteGroupMembers.IsNullable = false;
            _parameterSiteGroupMembers.Direction = System.Data.ParameterDirection.Input;
            _parameterSiteGroupMembers.Value = SiteGroupMembers_p;
            _oDbCommand.Parameters.Add(_parameterSiteGroupMembers);
                        
            Return_Obj_pr.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(cmdFillDataTable(_oDbCommand, ref _RetDataTbl));

            return _RetDataTbl;
        }
    }
}
