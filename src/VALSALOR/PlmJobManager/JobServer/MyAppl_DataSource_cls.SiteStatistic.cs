/*
 * Exposes a site's object counts through SQL parameters and declares the parameter fields for an
 * import of items, IRs and datasets. In the statistics class, each property reads or writes the
 * Value of its own SqlParameter directly, so there is no separate backing state.
 * ResetToDefaultValue marks the four count parameters as Output before a command run. The count
 * properties then read the values written back. The import class here only declares its parameter
 * fields, grouped by the kind of record they carry.
 */
using System;
using System.Linq;

using System.Data;
using System.Data.SqlClient;

using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {
        #region "Datasource Class and functions for Site Related obj. Impl.Databattils"
        
        public partial class Objects_tbl_SiteStatistic_cls
        {
            /// <summary>
            /// Creates a statistics object for one site. The chained parameterless constructor runs
            /// first, so whatever it sets up for ObjectFromSiteID_SqlPara is in place before the
            /// site ID is written into it.
            /// </summary>
            public Objects_tbl_SiteStatistic_cls(string ObjectFromSiteID_in)
                : this()
            {
                // Goes through the property setter, so the ID lands straight in
                // ObjectFromSiteID_SqlPara.Value.
                this.ObjectFromSiteID = ObjectFromSiteID_in;
            }

            /// <summary>
            /// Prepares the object for a new run. Each count parameter is switched to Output so the
            /// database can fill it. Return_Obj is reset last, and that call throws a
            /// NullReferenceException if _Return_Obj is null.
            /// </summary>
            public void ResetToDefaultValue()
            {
                //Out
                this.IrsCount_SqlPara.Direction = ParameterDirection.Output;
                // Three of the count parameters get a DateTime value here, while NxNonMasterCount
                // gets JF_IntegerReset; the int getters below read whatever Value holds at the
                // time.
                this.IrsCount_SqlPara.Value = new DateTime(1900, 1, 1);
                this.DsCount_SqlPara.Direction = ParameterDirection.Output;
                this.DsCount_SqlPara.Value = new DateTime(1900, 1, 1);
                this.NxMasterCount_SqlPara.Direction = ParameterDirection.Output;
                this.NxMasterCount_SqlPara.Value = new DateTime(1900, 1, 1);
                this.NxNonMasterCount_SqlPara.Direction = ParameterDirection.Output;
                // After this line, all four count parameters have Direction set to Output.
                this.NxNonMasterCount_SqlPara.Value = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;

                //Call resets for all Ref.Objects
                this.Return_Obj.ResetToDefaultValues();
            }

            /// <summary>
            /// Return Obj.
            /// </summary>
            public JF_Return_cls Return_Obj
            {
                // Returns the stored reference as is; there is no lazy creation.
                get
                {
                    return this._Return_Obj;
                }
                set
                {
                    this._Return_Obj = value;
                }
            }

            /// <summary>
            /// Has no field of its own: the site ID lives only in ObjectFromSiteID_SqlPara.Value,
            /// so changing the parameter elsewhere changes this property too.
            /// </summary>
            public string ObjectFromSiteID
            {
                get
                {
                    string defaultValue = "";
                    // Passes an empty string as the default to JF_Tools.CTypeTryDefault together
                    // with the raw parameter Value.
                    return (JF_Tools.CTypeTryDefault<string>(this.ObjectFromSiteID_SqlPara.Value, ref defaultValue));
                }
                set
                {
                    // The value is stored without any conversion or check, so a null site ID goes
                    // straight into the parameter.
                    this.ObjectFromSiteID_SqlPara.Value = value;
                }
            }

            /// <summary>
            /// Read-only: it changes only when IrsCount_SqlPara.Value changes, for example when a
            /// command fills the Output parameter.
            /// </summary>
            public int IrsCount
            {
                get
                {
                    int defaultValue = 0;
                    // Each count getter uses the same pattern, with a default of 0 handed to
                    // CTypeTryDefault<int>.
                    return (JF_Tools.CTypeTryDefault<int>(this.IrsCount_SqlPara.Value, ref defaultValue));
                }
            }

            public int DsCount
            {
                get
                {
                    int defaultValue = 0;
                    return (JF_Tools.CTypeTryDefault<int>(this.DsCount_SqlPara.Value, ref defaultValue));
                }
            }

            public int NxMasterCount
            {
                get
                {
                    int defaultValue = 0;
                    return (JF_Tools.CTypeTryDefault<int>(this.NxMasterCount_SqlPara.Value, ref defaultValue));
                }
            }

            /// <summary>
            /// Unlike the other three counts, NxNonMasterCount_SqlPara is reset to JF_IntegerReset
            /// rather than a DateTime.
            /// </summary>
            public int NxNonMasterCount
            {
                get
                {
                    int defaultValue = 0;
                    return (JF_Tools.CTypeTryDefault<int>(this.NxNonMasterCount_SqlPara.Value, ref defaultValue));
                }
            }

        }
                    
        #endregion

        #region "import Class and functions for Items, IRs, and Datasets Attr. Impl.Databattils"

        private partial class Datasets_and_Irs_ImpData_cls
        {
            #region "Procedure parameters"

            //Items from DS_Export2_V2
            #region "Items Attr:"
            private SqlParameter ItemPuid_lp;
            /// <summary>
            /// Item-level parameters, one per item attribute; the Date fields pair with their text
            /// or state counterparts, such as ItemReleaseState and ItemReleaseDate.
            /// </summary>
            private SqlParameter ItemId_r_lp;
            private SqlParameter ItemName_lp;
            private SqlParameter ItemCliName_lp;
            private SqlParameter ItemType_lp;
            private SqlParameter ItemName2_lp;
            private SqlParameter ItemDescription_lp;
            private SqlParameter ItemOwningSiteID_lp;
            private SqlParameter ItemExportRecord_lp;
            private SqlParameter ItemExportRecordDate_lp;
            private SqlParameter ItemOwner_lp;
            private SqlParameter ItemGroup_lp;
            private SqlParameter ItemCreateDate_lp;
            private SqlParameter ItemLastModDate_lp;
            private SqlParameter ItemLastModUser_lp;
            private SqlParameter ItemReleaseState_lp;
            private SqlParameter ItemReleaseDate_lp;
            #endregion

            #region "IR Attr:"
            /// <summary>
            /// IR-level parameters mirror the item set and add IrNameRev, IrRev and IrNote.
            /// </summary>
            private SqlParameter IrExportRecord_lp;
            private SqlParameter IrExportRecordDate_lp;
            private SqlParameter IrId_r_lp;
            private SqlParameter IrPuid_lp;
            private SqlParameter IrNameRev_lp;
            private SqlParameter IrOwningSiteID_lp;
            private SqlParameter IrName2_lp;
            private SqlParameter IrDescription_lp;
            private SqlParameter IrRev_lp;
            private SqlParameter IrType_lp;
            private SqlParameter IrCliName_lp;
            private SqlParameter IrOwner_lp;
            private SqlParameter IrGroup_lp;
            private SqlParameter IrLastModUser_lp;
            private SqlParameter IrCreateDate_lp;
            private SqlParameter IrLastModDate_lp;
            private SqlParameter IrReleaseDate_lp;
            private SqlParameter IrNote_lp;
            private SqlParameter IrReleaseState_lp;
            #endregion

            #region "IR Custom Attr and States"
            /// <summary>
            /// Ten CustomAttrParams slots numbered 01 to 10, one field each, held next to the IR
            /// attributes.
            /// </summary>
            private CustomAttrParams CustomAttr01_lp;
            private CustomAttrParams CustomAttr02_lp;
            private CustomAttrParams CustomAttr03_lp;
            private CustomAttrParams CustomAttr04_lp;
            private CustomAttrParams CustomAttr05_lp;
            private CustomAttrParams CustomAttr06_lp;
            private CustomAttrParams CustomAttr07_lp;
            private CustomAttrParams CustomAttr08_lp;
            private CustomAttrParams CustomAttr09_lp;
            private CustomAttrParams CustomAttr10_lp;
            #endregion

            #region "Datasets Attr:"
            /// <summary>
            /// Dataset parameters cover the object's identity, its file-system details (the Fs
            /// fields, such as size and hash code), its version fields (the Ds fields) and its
            /// UgMaster component counts.
            /// </summary>
            private SqlParameter ObjectExportRecord_lp;
            private SqlParameter ObjectExportRecordDate_lp;
            private SqlParameter ObjectPuid_lp;
            private SqlParameter ObjectName_lp;
            private SqlParameter ObjectPrjIds_lp;
            private SqlParameter ObjectCliName_lp;
            private SqlParameter ObjectDescription_lp;
            private SqlParameter ObjectReleaseState_lp;
            private SqlParameter ObjectReleaseDate_lp;
            private SqlParameter ObjectUgMaster_Lev1CompN_lp;
            private SqlParameter ObjectUgMaster_Lev1CompUniqueN_lp;
            private SqlParameter ObjectUgMaster_ApBOM_isPrecise_lp;
            private SqlParameter MultiCadAP_lp;
            private SqlParameter MultiCadItemRevs_lp;
            private SqlParameter ObjectAttr10_lp;
            private SqlParameter ObjectClass_lp;
            private SqlParameter ObjectCreateDate_lp;
            private SqlParameter ObjectLastModDate_lp;
            private SqlParameter ObjectLastModUser_lp;
            private SqlParameter ObjectOwner_lp;
            private SqlParameter ObjectFromSiteID_lp;
            private SqlParameter ObjectOwningSiteID_lp;
            private SqlParameter ObjectFs_DPNE_lp;
            private SqlParameter ObjectFs_Vol_lp;
            private SqlParameter ObjectFs_NE_lp;
            private SqlParameter ObjectFs_SizeBytes_lp;
            private SqlParameter ObjectFs_HashCode_lp;
            private SqlParameter ObjectFs_LastModDate_lp;
            private SqlParameter ObjectDs_Ver_lp;
            private SqlParameter ObjectDs_VerKeepLimt_lp;
            private SqlParameter ObjectDs_VersN_lp;
            private SqlParameter ObjectSaveVersion_lp;
            private SqlParameter ObjectType_lp;
            private SqlParameter ObjectGroup_lp;
            private SqlParameter ObjectUgMaster_PartFamMemName_lp;
            private SqlParameter ObjectUgMaster_APLevels_lp;
            private SqlParameter ObjectUgMaster_CompCount_lp;
            private SqlParameter ObjectUgMaster_CompCountUnique_lp;
            private SqlParameter ObjectUgMaster_FsHitCount_lp;
            private SqlParameter ObjectUgMaster_Type_lp;
            private SqlParameter ObjectNote_lp;
            #endregion

            //Import Parameters
            private SqlParameter ImportObjectErr_lp;
            /// <summary>
            /// Separate DoImport parameters are declared for item data, IRs and datasets, alongside
            /// flags for analysis on import and for updating rank.
            /// </summary>
            private SqlParameter DoImportItemData_lp;
            private SqlParameter DoImportIr_lp;
            private SqlParameter DoImportDs_lp;
            private SqlParameter DoDataAnalyseOnImport_lp;
            private SqlParameter DoUpdateRank_lp;
            
            /// <summary>
            /// Two mask parameters are kept apart by name, one for new objects and one for updated
            /// objects.
            /// </summary>
            private SqlParameter ImportObjectNewProcStateMask_lp;
            private SqlParameter ImportObjectUpdProcStateMask_lp;

            #endregion 
        }
        #endregion

        
    }
}
