/*
 * Fills the SQL parameters used to import one item, its revision and one dataset, using an
 * item/revision record, a dataset record and site settings. ParamsAddToCmd attaches the instance's
 * parameter objects to a command once. ParamsSetValues then writes fresh values into those same
 * objects before each run, so the command picks them up without being touched again.
 * ParamsGetValues copies the ItemId_r and IrId_r parameter values back into a record as Guids.
 * CustomAttrParams holds three nullable NVarChar parameters for each numbered custom attribute,
 * and these are used only when the site's matching attribute definition is active. A small filter
 * class keeps a process-owner text and a grid filter choice, with their defaults.
 */
using GlobalConstants = VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.GlobalConstants;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {
        #region "Datasets_and_Irs_ImpData_cls"

        private partial class Datasets_and_Irs_ImpData_cls
        {
            /// <summary>
            /// Works only by setting Value on parameter objects held as fields of this instance.
            /// ParamsAddToCmd puts those same objects into the command's collection, so these
            /// assignments change what the command sends. No parameter has to be looked up or added
            /// here.
            /// </summary>
            public void ParamsSetValues(Datasets_and_Irs_cls itemIr_p, Datasets_and_Irs_cls ds_p, SiteDef_cls siteDef_Obj_p, ref DbCommand cmd_p)
            {
                {
                    // The item/revision record supplies the item, revision, UG master, custom
                    // attribute and MultiCad values. The dataset record below supplies the object
                    // and file values.
                    var with_1 = itemIr_p;
                    ItemPuid_lp.Value = with_1.ItemPuid;
                    ItemId_r_lp.Value = with_1.ItemId_r;
                    ItemName_lp.Value = with_1.ItemName;
                    ItemCliName_lp.Value = with_1.ItemCliName;
                    ItemType_lp.Value = with_1.ItemType;
                    ItemName2_lp.Value = with_1.ItemName2;
                    ItemDescription_lp.Value = with_1.ItemDescription;
                    ItemOwningSiteID_lp.Value = with_1.ItemOwningSiteID;
                    ItemExportRecord_lp.Value = with_1.ItemExportRecord;
                    ItemExportRecordDate_lp.Value = with_1.ItemExportRecordDate;
                    ItemOwner_lp.Value = with_1.ItemOwner;
                    ItemGroup_lp.Value = with_1.ItemGroup;
                    ItemCreateDate_lp.Value = with_1.ItemCreateDate;
                    ItemLastModDate_lp.Value = with_1.ItemLastModDate;
                    ItemLastModUser_lp.Value = with_1.ItemLastModUser;
                    ItemReleaseState_lp.Value = with_1.ItemReleaseState;
                    ItemReleaseDate_lp.Value = with_1.ItemReleaseDate;
                    IrId_r_lp.Value = with_1.IrId_r;
                    IrPuid_lp.Value = with_1.IrPuid;
                    IrNameRev_lp.Value = with_1.IrNameRev;
                    IrOwningSiteID_lp.Value = with_1.IrOwningSiteID;
                    IrName2_lp.Value = with_1.IrName2;
                    IrDescription_lp.Value = with_1.IrDescription;
                    IrRev_lp.Value = with_1.IrRev;
                    IrType_lp.Value = with_1.IrType;
                    IrCliName_lp.Value = with_1.IrCliName;
                    IrOwner_lp.Value = with_1.IrOwner;
                    IrGroup_lp.Value = with_1.IrGroup;
                    IrLastModUser_lp.Value = with_1.IrLastModUser;
                    IrCreateDate_lp.Value = with_1.IrCreateDate;
                    IrLastModDate_lp.Value = with_1.IrLastModDate;
                    IrReleaseDate_lp.Value = with_1.IrReleaseDate;
                    IrReleaseState_lp.Value = with_1.IrReleaseState;
                    IrNote_lp.Value = with_1.IrNote;
                    IrExportRecord_lp.Value = with_1.IrExportRecord;
                    IrExportRecordDate_lp.Value = with_1.IrExportRecordDate;
                    ObjectUgMaster_Lev1CompN_lp.Value = with_1.ObjectUgMaster_Lev1CompN;
                    ObjectUgMaster_Lev1CompUniqueN_lp.Value = with_1.ObjectUgMaster_Lev1CompUniqueN;
                    ObjectUgMaster_ApBOM_isPrecise_lp.Value = with_1.ObjectUgMaster_ApBOM_isPrecise;
                    // The PartFamMemName parameter takes its value from the
                    // ObjectUgMaster_PFMasterIR property. When tracing this column, search for
                    // both names.
                    ObjectUgMaster_PartFamMemName_lp.Value = with_1.ObjectUgMaster_PFMasterIR;
                    ObjectUgMaster_APLevels_lp.Value = with_1.ObjectUgMaster_APLevels;
                    ObjectUgMaster_CompCount_lp.Value = with_1.ObjectUgMaster_CompCount;
                    ObjectUgMaster_CompCountUnique_lp.Value = with_1.ObjectUgMaster_CompCountUnique;
                    ObjectUgMaster_FsHitCount_lp.Value = with_1.ObjectUgMaster_FsHitCount;
                    ObjectUgMaster_Type_lp.Value = with_1.ObjectUgMaster_Type;
                    // Each numbered attribute is paired with the definition of the same number in
                    // the site's ObjectAttrDefs_Obj. Inactive definitions set all three of that
                    // attribute's parameters to null rather than the record's values.
                    CustomAttr01_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef01, with_1.ObjectAttr01);
                    CustomAttr02_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef02, with_1.ObjectAttr02);
                    CustomAttr03_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef03, with_1.ObjectAttr03);
                    CustomAttr04_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef04, with_1.ObjectAttr04);
                    CustomAttr05_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef05, with_1.ObjectAttr05);
                    CustomAttr06_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef06, with_1.ObjectAttr06);
                    CustomAttr07_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef07, with_1.ObjectAttr07);
                    CustomAttr08_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef08, with_1.ObjectAttr08);
                    CustomAttr09_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef09, with_1.ObjectAttr09);
                    CustomAttr10_lp.ParamtersSetValues(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef10, with_1.ObjectAttr10);
                    MultiCadAP_lp.Value = with_1.MultiCadAP;
                    MultiCadItemRevs_lp.Value = with_1.MultiCadItemRevs;
                }
                {
                    // From here the values come from the dataset record ds_p. The three Do* flags,
                    // ImportObjectErr and the site-level settings are set in the same pass.
                    var with_2 = ds_p;
                    ObjectExportRecord_lp.Value = with_2.ObjectExportRecord;
                    ObjectExportRecordDate_lp.Value = with_2.ObjectExportRecordDate;
                    ObjectPuid_lp.Value = with_2.ObjectPuid;
                    ObjectName_lp.Value = with_2.ObjectName;
                    ObjectPrjIds_lp.Value = with_2.ObjectPrjIds;
                    ObjectCliName_lp.Value = with_2.ObjectCliName;
                    ObjectDescription_lp.Value = with_2.ObjectDescription;
                    ObjectReleaseState_lp.Value = with_2.ObjectReleaseState;
                    ObjectReleaseDate_lp.Value = with_2.ObjectReleaseDate;
                    ObjectCreateDate_lp.Value = with_2.ObjectCreateDate;
                    ObjectLastModDate_lp.Value = with_2.ObjectLastModDate;
                    ObjectLastModUser_lp.Value = with_2.ObjectLastModUser;
                    ObjectOwner_lp.Value = with_2.ObjectOwner;
                    ObjectFromSiteID_lp.Value = with_2.ObjectFromSiteID;
                    ObjectOwningSiteID_lp.Value = with_2.ObjectOwningSiteID;
                    ObjectFs_DPNE_lp.Value = with_2.ObjectFs_DPNE;
                    ObjectFs_Vol_lp.Value = with_2.ObjectFs_Vol;
                    ObjectFs_NE_lp.Value = with_2.ObjectFs_NE;
                    ObjectFs_SizeBytes_lp.Value = with_2.ObjectFs_SizeBytes;
                    ObjectFs_HashCode_lp.Value = with_2.ObjectFs_HashCode;
                    ObjectFs_LastModDate_lp.Value = with_2.ObjectFs_LastModDate;
                    ObjectDs_Ver_lp.Value = with_2.ObjectDs_Ver;
                    ObjectDs_VerKeepLimt_lp.Value = with_2.ObjectDs_VerKeepLimt;
                    ObjectDs_VersN_lp.Value = with_2.ObjectDs_VersN;
                    ObjectSaveVersion_lp.Value = with_2.ObjectSaveVersion;
                    // ObjectType is read through the record's string indexer rather than a
                    // property. Renaming that key is therefore not checked at compile time.
                    ObjectType_lp.Value = with_2["ObjectType"];
                    ObjectGroup_lp.Value = with_2.ObjectGroup;
                    ObjectClass_lp.Value = with_2.ObjectClass;
                    ObjectNote_lp.Value = with_2.ObjectNote;
                    DoImportItemData_lp.Value = with_2.DoImportItemData;
                    DoImportIr_lp.Value = with_2.DoImportIr;
                    DoImportDs_lp.Value = with_2.DoImportDs;
                    // These two flags come from the site's Import_Settings3_Obj, not from the
                    // record. Every row imported with the same site definition sends the same
                    // values.
                    DoDataAnalyseOnImport_lp.Value = siteDef_Obj_p.Import_Settings3_Obj.DoDataAnalyseOnImport;
                    DoUpdateRank_lp.Value = siteDef_Obj_p.Import_Settings3_Obj.DoUpdateRank;
                    ImportObjectErr_lp.Value = with_2.ImportObjectErr;
                    // The new and update process-state masks are site-wide values taken from the
                    // site definition on each call.
                    ImportObjectNewProcStateMask_lp.Value = siteDef_Obj_p.ImportObjectNewProcStateMask;
                    ImportObjectUpdProcStateMask_lp.Value = siteDef_Obj_p.ImportObjectUpdProcStateMask;
                }
            }


            /// <summary>
            /// Reads back only ItemId_r and IrId_r from the shared parameter objects into the given
            /// record. Whatever value the command left in those parameters is what gets converted.
            /// </summary>
            public void ParamsGetValues(Datasets_and_Irs_cls Datasets_and_Irs_p, SiteDef_cls siteDef_Obj_p)
            {
                {
                    var withBlock = Datasets_and_Irs_p;
                    {
                        var withBlock1 = Datasets_and_Irs_p;
                        // A fresh guidNull is built for each conversion because it is passed by
                        // ref. A change the helper makes to it cannot carry over to the next
                        // field.
                        Guid guidNull = VALSALOR.Tools.JF_Tools.JF_GuidNull();
                        // The raw parameter value goes through CTypeTryDefault<Guid>, with the
                        // JF_GuidNull value as the default argument. The same pattern is repeated
                        // for IrId_r below.
                        withBlock1.ItemId_r = VALSALOR.Tools.JF_Tools.CTypeTryDefault<Guid>(ItemId_r_lp.Value, ref guidNull);
                    }
                    {
                        var withBlock1 = Datasets_and_Irs_p;
                        Guid guidNull = VALSALOR.Tools.JF_Tools.JF_GuidNull();
                        withBlock1.IrId_r = VALSALOR.Tools.JF_Tools.CTypeTryDefault<Guid>(IrId_r_lp.Value, ref guidNull);
                    }
                }
            }

            /// <summary>
            /// Builds the command's parameter list from this instance's parameter fields. The list
            /// must exist before ParamsSetValues values are sent. Because the SqlParameter objects
            /// belong to this instance, and a SqlParameter can sit in only one
            /// SqlParameterCollection, one instance serves one command.
            /// </summary>
            public void ParamsAddToCmd(ref DbCommand cmd_p, SiteDef_cls siteDef_Obj_p)
            {
                // Parameters are attached only while the collection is empty. A second call with
                // the same command adds nothing, so parameters are never duplicated and values set
                // earlier stay in place.
                if (cmd_p.Parameters.Count <= 0)
                {
                    cmd_p.Parameters.Clear();
                    {
                        var with_3 = cmd_p;
                        with_3.Parameters.Add(ItemPuid_lp);
                        with_3.Parameters.Add(ItemId_r_lp);
                        with_3.Parameters.Add(ItemName_lp);
                        with_3.Parameters.Add(ItemCliName_lp);
                        with_3.Parameters.Add(ItemType_lp);
                        with_3.Parameters.Add(ItemName2_lp);
                        with_3.Parameters.Add(ItemDescription_lp);
                        with_3.Parameters.Add(ItemOwningSiteID_lp);
                        with_3.Parameters.Add(ItemExportRecord_lp);
                        with_3.Parameters.Add(ItemExportRecordDate_lp);
                        with_3.Parameters.Add(ItemOwner_lp);
                        with_3.Parameters.Add(ItemGroup_lp);
                        with_3.Parameters.Add(ItemCreateDate_lp);
                        with_3.Parameters.Add(ItemLastModDate_lp);
                        with_3.Parameters.Add(ItemLastModUser_lp);
                        with_3.Parameters.Add(ItemReleaseState_lp);
                        with_3.Parameters.Add(ItemReleaseDate_lp);
                        with_3.Parameters.Add(IrId_r_lp);
                        with_3.Parameters.Add(IrPuid_lp);
                        with_3.Parameters.Add(IrNameRev_lp);
                        with_3.Parameters.Add(IrOwningSiteID_lp);
                        with_3.Parameters.Add(IrName2_lp);
                        with_3.Parameters.Add(IrDescription_lp);
                        with_3.Parameters.Add(IrRev_lp);
                        with_3.Parameters.Add(IrType_lp);
                        with_3.Parameters.Add(IrCliName_lp);
                        with_3.Parameters.Add(IrOwner_lp);
                        with_3.Parameters.Add(IrGroup_lp);
                        with_3.Parameters.Add(IrLastModUser_lp);
                        with_3.Parameters.Add(IrCreateDate_lp);
                        with_3.Parameters.Add(IrLastModDate_lp);
                        with_3.Parameters.Add(IrReleaseDate_lp);
                        with_3.Parameters.Add(IrReleaseState_lp);
                        with_3.Parameters.Add(IrNote_lp);
                        with_3.Parameters.Add(IrExportRecord_lp);
                        with_3.Parameters.Add(IrExportRecordDate_lp);
                        with_3.Parameters.Add(ObjectExportRecord_lp);
                        with_3.Parameters.Add(ObjectExportRecordDate_lp);
                        with_3.Parameters.Add(ObjectPuid_lp);
                        with_3.Parameters.Add(ObjectName_lp);
                        with_3.Parameters.Add(ObjectPrjIds_lp);
                        with_3.Parameters.Add(ObjectCliName_lp);
                        with_3.Parameters.Add(ObjectDescription_lp);
                        with_3.Parameters.Add(ObjectReleaseState_lp);
                        with_3.Parameters.Add(ObjectReleaseDate_lp);
                        with_3.Parameters.Add(ObjectUgMaster_Lev1CompN_lp);
                        with_3.Parameters.Add(ObjectUgMaster_Lev1CompUniqueN_lp);
                        with_3.Parameters.Add(ObjectUgMaster_ApBOM_isPrecise_lp);
                        // Custom attribute parameters are added here, between the UG master BOM
                        // parameters and the MultiCad ones. The parameter count depends on the
                        // site definition: for example, three active attributes add nine
                        // parameters and seven inactive ones add none.
                        CustomAttr01_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef01, ref cmd_p);
                        CustomAttr02_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef02, ref cmd_p);
                        CustomAttr03_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef03, ref cmd_p);
                        CustomAttr04_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef04, ref cmd_p);
                        CustomAttr05_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef05, ref cmd_p);
                        CustomAttr06_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef06, ref cmd_p);
                        CustomAttr07_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef07, ref cmd_p);
                        CustomAttr08_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef08, ref cmd_p);
                        CustomAttr09_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef09, ref cmd_p);
                        CustomAttr10_lp.addParameters(siteDef_Obj_p.ObjectAttrDefs_Obj.ObjectAttrDef10, ref cmd_p);
                        // The remaining object, file, version, UG master and import-control
                        // parameters follow. This completes the set that ParamsSetValues fills.
                        with_3.Parameters.Add(MultiCadAP_lp);
                        with_3.Parameters.Add(MultiCadItemRevs_lp);
                        with_3.Parameters.Add(ObjectClass_lp);
                        with_3.Parameters.Add(ObjectCreateDate_lp);
                        with_3.Parameters.Add(ObjectLastModDate_lp);
                        with_3.Parameters.Add(ObjectLastModUser_lp);
                        with_3.Parameters.Add(ObjectOwner_lp);
                        with_3.Parameters.Add(ObjectFromSiteID_lp);
                        with_3.Parameters.Add(ObjectOwningSiteID_lp);
                        with_3.Parameters.Add(ObjectFs_DPNE_lp);
                        with_3.Parameters.Add(ObjectFs_Vol_lp);
                        with_3.Parameters.Add(ObjectFs_NE_lp);
                        with_3.Parameters.Add(ObjectFs_SizeBytes_lp);
                        with_3.Parameters.Add(ObjectFs_HashCode_lp);
                        with_3.Parameters.Add(ObjectFs_LastModDate_lp);
                        with_3.Parameters.Add(ObjectDs_Ver_lp);
                        with_3.Parameters.Add(ObjectDs_VerKeepLimt_lp);
                        with_3.Parameters.Add(ObjectDs_VersN_lp);
                        with_3.Parameters.Add(ObjectSaveVersion_lp);
                        with_3.Parameters.Add(ObjectType_lp);
                        with_3.Parameters.Add(ObjectGroup_lp);
                        with_3.Parameters.Add(ObjectUgMaster_PartFamMemName_lp);
                        with_3.Parameters.Add(ObjectUgMaster_APLevels_lp);
                        with_3.Parameters.Add(ObjectUgMaster_CompCount_lp);
                        with_3.Parameters.Add(ObjectUgMaster_CompCountUnique_lp);
                        with_3.Parameters.Add(ObjectUgMaster_FsHitCount_lp);
                        with_3.Parameters.Add(ObjectUgMaster_Type_lp);
                        with_3.Parameters.Add(ObjectNote_lp);
                        with_3.Parameters.Add(ImportObjectErr_lp);
                        with_3.Parameters.Add(DoImportItemData_lp);
                        with_3.Parameters.Add(DoImportIr_lp);
                        with_3.Parameters.Add(DoImportDs_lp);
                        with_3.Parameters.Add(DoDataAnalyseOnImport_lp);
                        with_3.Parameters.Add(DoUpdateRank_lp);
                        with_3.Parameters.Add(ImportObjectNewProcStateMask_lp);
                        with_3.Parameters.Add(ImportObjectUpdProcStateMask_lp);
                    }
                }
            }


            /// <summary>
            /// Groups the item, revision and dataset parameters for one numbered custom attribute.
            /// Both addParameters and ParamtersSetValues decide whether to act from the same Activ
            /// flag of the attribute definition.
            /// </summary>
            public class CustomAttrParams
            {
                private SqlParameter _ItemAttr;
                public SqlParameter ItemAttr
                {
                    get
                    {
                        return _ItemAttr;
                    }

                    set
                    {
                        _ItemAttr = value;
                    }
                }

                private SqlParameter _IrAttr;
                public SqlParameter IrAttr
                {
                    get
                    {
                        return _IrAttr;
                    }

                    set
                    {
                        _IrAttr = value;
                    }
                }

                private SqlParameter _DsAttr;
                public SqlParameter DsAttr
                {
                    get
                    {
                        return _DsAttr;
                    }

                    set
                    {
                        _DsAttr = value;
                    }
                }

                /// <summary>
                /// Adds all three parameters to the command when the definition is active, and
                /// nothing otherwise. A command built under one site definition therefore carries
                /// either zero or three parameters per attribute.
                /// </summary>
                public void addParameters(ObjectAttrDef_cls objectAttrDef_p, ref DbCommand cmd_p)
                {
                    if (objectAttrDef_p.Activ)
                    {
                        {
                            var with_4 = cmd_p;
                            with_4.Parameters.Add(this.ItemAttr);
                            with_4.Parameters.Add(this.IrAttr);
                            with_4.Parameters.Add(this.DsAttr);
                        }
                    }
                }


                /// <summary>
                /// Copies the record's three attribute values when the definition is active.
                /// Otherwise it sets them to null.
                /// </summary>
                public void ParamtersSetValues(ObjectAttrDef_cls objectAttrDef_p, Datasets_and_Irs_cls.CustomAttr CustomAttr_p)
                {
                    if (objectAttrDef_p.Activ)
                    {

                        this.ItemAttr.Value = CustomAttr_p.ItemAttr;
                        this.IrAttr.Value = CustomAttr_p.IrAttr;
                        this.DsAttr.Value = CustomAttr_p.DsAttr;
                    }
                    else
                    {

                        // An inactive attribute's parameters are never added to the command by
                        // addParameters. These nulls are not sent as long as both calls use the
                        // same definition.
                        this.ItemAttr.Value = null;
                        this.IrAttr.Value = null;
                        this.DsAttr.Value = null;
                    }

                }

                public CustomAttrParams(int Number_p)
                {
                    {
                        var withBlock = this;
                        {
                            // Each parameter is an input NVarChar that accepts nulls. It starts as
                            // DBNull.Value, so until a value is set it sends SQL NULL.
                            var withBlock1 = new SqlParameter("@ItemAttr" + Number_p.ToString("00"), SqlDbType.NVarChar);
                            withBlock1.Direction = ParameterDirection.Input;
                            withBlock1.IsNullable = true;
                            withBlock1.Value = DBNull.Value;
                            withBlock.ItemAttr = withBlock1;
                        }
                        {
                            var withBlock1 = new SqlParameter("@IrAttr" + Number_p.ToString("00"), SqlDbType.NVarChar);
                            withBlock1.Direction = ParameterDirection.Input;
                            withBlock1.IsNullable = true;
                            withBlock1.Value = DBNull.Value;
                            withBlock.IrAttr = withBlock1;
                        }
                        {
                            var withBlock1 = new SqlParameter("@ObjectAttr" + Number_p.ToString("00"), SqlDbType.NVarChar);
                            withBlock1.Direction = ParameterDirection.Input;
                            withBlock1.IsNullable = true;
                            withBlock1.Value = DBNull.Value;
                            withBlock.DsAttr = withBlock1;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds the filter choices for the task scheduler and objects grid: an owner text and a
        /// predefined filter selection.
        /// </summary>
        public class TaskScheduler_and_Objects_DataGrid_Filter_cls
        {
            /// <summary>
            /// Process-owner filter text. It is reset to an empty string by ResetToDefaultValue.
            /// </summary>
            public string ProcessOwnerFilter;
            public GlobalConstants.TaskSheduler_DataGrid_Filter_Enum TaskSheduler_DataGridFilter_Enum;
            /// <summary>
            /// Calls ResetToDefaultValue so that a new instance starts with the same defaults as a
            /// reset one.
            /// </summary>
            public TaskScheduler_and_Objects_DataGrid_Filter_cls()
            {
                ResetToDefaultValue();
            }

            /// <summary>
            /// Restores both fields to their defaults. Call it to clear a filter without creating a
            /// new instance.
            /// </summary>
            public void ResetToDefaultValue()
            {
                ProcessOwnerFilter = "";
                // The default grid filter is ActiveLast05 from the GlobalConstants filter enum.
                TaskSheduler_DataGridFilter_Enum = GlobalConstants.TaskSheduler_DataGrid_Filter_Enum.ActiveLast05;
            }
        }
    }
}
