/*
 * Builds, once per instance, a fixed set of typed SqlParameter objects describing an item, its
 * revision and an object record, plus Bit flags and two text masks that go with them. Each
 * parameter is kept in a field, so a caller can assign each Value and attach the same objects to a
 * command instead of building new ones for every row. Most parameters are input-only. @ItemId_r
 * and @IrId_r are InputOutput, so identifiers produced by the command come back through their
 * Value. Nothing here opens a connection or runs a command, and any Value a caller sets stays on
 * these objects until it is overwritten.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace VALSALOR.PlmJobManager.JobServer
{
	public partial class MyAppl_DataSource_cls : IDisposable
	{
		private partial class Datasets_and_Irs_ImpData_cls
		{
			/// <summary>
			/// Sets only the SQL type, direction, nullability flag and starting Value of each
			/// parameter, and each statement touches only its own field, so the order of statements
			/// has no effect. Because the instances live as long as this object, a caller that
			/// reuses them must clear the previous row's values itself. An ADO.NET SqlParameter can
			/// belong to only one SqlParameterCollection at a time, so adding one to a second
			/// command throws unless it was first removed from the first.
			/// </summary>
			public Datasets_and_Irs_ImpData_cls()
			{
				// Two kinds of starting value appear throughout. The empty string "" is sent as an
				// empty string. A null Value makes ADO.NET treat the parameter as not supplied,
				// rather than as SQL NULL. A caller that wants a database NULL has to assign
				// DBNull.Value explicitly.
				this.ItemPuid_lp = new SqlParameter("@ItemPuid", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				// InputOutput means any value set before execution is sent, and the value the
				// command returns is copied back into Value. With ExecuteNonQuery that happens
				// when the call returns. With a data reader it happens only after the reader is
				// closed. Callers read ItemId_r_lp.Value at that point to get the item's GUID.
				this.ItemId_r_lp = new SqlParameter("@ItemId_r", SqlDbType.UniqueIdentifier, 64)
				{
					Direction = ParameterDirection.InputOutput,
					IsNullable = true,
					Value = null
				};
				this.ItemName_lp = new SqlParameter("@ItemName", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				// Unlike @ItemName and @ItemType, which start as "", this parameter starts null,
				// so a row that never sets it is sent as not supplied. The item export record, the
				// release state and all the item dates follow the same null pattern. When adding a
				// field, choose the starting value deliberately, because the database sees an
				// omitted value and an empty string differently.
				this.ItemCliName_lp = new SqlParameter("@ItemCliName", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ItemType_lp = new SqlParameter("@ItemType", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemName2_lp = new SqlParameter("@ItemName2", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemDescription_lp = new SqlParameter("@ItemDescription", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemOwningSiteID_lp = new SqlParameter("@ItemOwningSiteID", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemExportRecord_lp = new SqlParameter("@ItemExportRecord", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// Date parameters have no sensible default, so they start null. SqlDbType.DateTime
				// only accepts dates from 1753-01-01 onward. Assigning DateTime.MinValue (year 1),
				// for example, makes execution fail with an out-of-range error instead of storing
				// a date.
				this.ItemExportRecordDate_lp = new SqlParameter("@ItemExportRecordDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ItemOwner_lp = new SqlParameter("@ItemOwner", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemGroup_lp = new SqlParameter("@ItemGroup", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemCreateDate_lp = new SqlParameter("@ItemCreateDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ItemLastModDate_lp = new SqlParameter("@ItemLastModDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ItemLastModUser_lp = new SqlParameter("@ItemLastModUser", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ItemReleaseState_lp = new SqlParameter("@ItemReleaseState", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ItemReleaseDate_lp = new SqlParameter("@ItemReleaseDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.IrExportRecord_lp = new SqlParameter("@IrExportRecord", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.IrExportRecordDate_lp = new SqlParameter("@IrExportRecordDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// This is the revision counterpart of @ItemId_r, also InputOutput and starting
				// with a null Value. Its IsNullable flag is false, while @ItemId_r's is true. The
				// command's result is read back from IrId_r_lp.Value in the same way.
				this.IrId_r_lp = new SqlParameter("@IrId_r", SqlDbType.UniqueIdentifier, 64)
				{
					Direction = ParameterDirection.InputOutput,
					IsNullable = false,
					Value = null
				};
				// From here on, most revision text parameters start as "" with IsNullable set to
				// false, so they are sent as empty strings unless set. The exceptions are
				// @IrNameRev, which is flagged nullable but still starts as "", and the three
				// revision dates and @IrReleaseState, which start null and are therefore sent as
				// not supplied.
				this.IrPuid_lp = new SqlParameter("@IrPuid", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrNameRev_lp = new SqlParameter("@IrNameRev", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.IrOwningSiteID_lp = new SqlParameter("@IrOwningSiteID", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrName2_lp = new SqlParameter("@IrName2", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrDescription_lp = new SqlParameter("@IrDescription", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrRev_lp = new SqlParameter("@IrRev", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrType_lp = new SqlParameter("@IrType", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrCliName_lp = new SqlParameter("@IrCliName", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrOwner_lp = new SqlParameter("@IrOwner", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrGroup_lp = new SqlParameter("@IrGroup", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrLastModUser_lp = new SqlParameter("@IrLastModUser", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrCreateDate_lp = new SqlParameter("@IrCreateDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.IrLastModDate_lp = new SqlParameter("@IrLastModDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.IrReleaseDate_lp = new SqlParameter("@IrReleaseDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// The note starts as "" and is non-nullable, like the other revision text fields.
				// A blank note is therefore sent as an empty string rather than being omitted.
				this.IrNote_lp = new SqlParameter("@IrNote", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.IrReleaseState_lp = new SqlParameter("@IrReleaseState", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// Ten custom-attribute groups are created with indexes 1 through 10, one for each
				// field from CustomAttr01_lp to CustomAttr10_lp. The number passed in is the only
				// thing that tells them apart, so a further group needs both a new field and the
				// next index.
				this.CustomAttr01_lp = new CustomAttrParams(1);
				this.CustomAttr02_lp = new CustomAttrParams(2);
				this.CustomAttr03_lp = new CustomAttrParams(3);
				this.CustomAttr04_lp = new CustomAttrParams(4);
				this.CustomAttr05_lp = new CustomAttrParams(5);
				this.CustomAttr06_lp = new CustomAttrParams(6);
				this.CustomAttr07_lp = new CustomAttrParams(7);
				this.CustomAttr08_lp = new CustomAttrParams(8);
				this.CustomAttr09_lp = new CustomAttrParams(9);
				this.CustomAttr10_lp = new CustomAttrParams(10);
				// The object export record and its date start null, matching the item and revision
				// export-record pairs above.
				this.ObjectExportRecord_lp = new SqlParameter("@ObjectExportRecord", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectExportRecordDate_lp = new SqlParameter("@ObjectExportRecordDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// The object's identifying text fields (puid, name, project ids, client name,
				// description) start as "" and are non-nullable, so an unset one is sent as an
				// empty string.
				this.ObjectPuid_lp = new SqlParameter("@ObjectPuid", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectName_lp = new SqlParameter("@ObjectName", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectPrjIds_lp = new SqlParameter("@ObjectPrjIds", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectCliName_lp = new SqlParameter("@ObjectCliName", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectDescription_lp = new SqlParameter("@ObjectDescription", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectReleaseState_lp = new SqlParameter("@ObjectReleaseState", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectReleaseDate_lp = new SqlParameter("@ObjectReleaseDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// These two component counts and the Bit flag below start null, so they are sent
				// as not supplied. The four counters further down (@ObjectUgMaster_APLevels,
				// _CompCount, _CompCountUnique and _FsHitCount) start at 0 and are non-nullable. A
				// row that never sets those counters therefore sends 0 instead of omitting them.
				this.ObjectUgMaster_Lev1CompN_lp = new SqlParameter("@ObjectUgMaster_Lev1CompN", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectUgMaster_Lev1CompUniqueN_lp = new SqlParameter("@ObjectUgMaster_Lev1CompUniqueN", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// A Bit parameter takes a bool Value: true is sent as 1, false as 0. Until
				// assigned, it stays null and is sent as not supplied.
				this.ObjectUgMaster_ApBOM_isPrecise_lp = new SqlParameter("@ObjectUgMaster_ApBOM_isPrecise", SqlDbType.Bit)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// The two MultiCad text parameters and @ObjectAttr10 start null and are sent as
				// not supplied unless a caller assigns them.
				this.MultiCadAP_lp = new SqlParameter("@MultiCadAP", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.MultiCadItemRevs_lp = new SqlParameter("@MultiCadItemRevs", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectAttr10_lp = new SqlParameter("@ObjectAttr10", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectClass_lp = new SqlParameter("@ObjectClass", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectCreateDate_lp = new SqlParameter("@ObjectCreateDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectLastModDate_lp = new SqlParameter("@ObjectLastModDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectLastModUser_lp = new SqlParameter("@ObjectLastModUser", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectOwner_lp = new SqlParameter("@ObjectOwner", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectFromSiteID_lp = new SqlParameter("@ObjectFromSiteID", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectOwningSiteID_lp = new SqlParameter("@ObjectOwningSiteID", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				// The file-system path, volume and name parameters are flagged nullable but start
				// as "", so they are sent as empty strings rather than omitted.
				this.ObjectFs_DPNE_lp = new SqlParameter("@ObjectFs_DPNE", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ObjectFs_Vol_lp = new SqlParameter("@ObjectFs_Vol", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ObjectFs_NE_lp = new SqlParameter("@ObjectFs_NE", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				// The file size travels as NVarChar text, not as a number. A caller assigns
				// something like "10240", and the starting value is an empty string, not 0.
				this.ObjectFs_SizeBytes_lp = new SqlParameter("@ObjectFs_SizeBytes", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = ""
				};
				this.ObjectFs_HashCode_lp = new SqlParameter("@ObjectFs_HashCode", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				// The field is named ObjectFs_LastModDate, but the parameter name is spelled
				// "@ObjectFS_LastModDate" with a capital S. Code that looks a parameter up by its
				// name string must use the spelling given here.
				this.ObjectFs_LastModDate_lp = new SqlParameter("@ObjectFS_LastModDate", SqlDbType.DateTime)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				// The three dataset version integers start null, so they are sent as not supplied.
				// That differs from the UG master counters, which start at 0.
				this.ObjectDs_Ver_lp = new SqlParameter("@ObjectDs_Ver", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectDs_VerKeepLimt_lp = new SqlParameter("@ObjectDs_VerKeepLimt", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectDs_VersN_lp = new SqlParameter("@ObjectDs_VersN", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = true,
					Value = null
				};
				this.ObjectSaveVersion_lp = new SqlParameter("@ObjectSaveVersion", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectType_lp = new SqlParameter("@ObjectType", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectGroup_lp = new SqlParameter("@ObjectGroup", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectUgMaster_PartFamMemName_lp = new SqlParameter("@ObjectUgMaster_PartFamMemName", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				// Value = 0 stores a boxed int, which matches SqlDbType.Int. This counter and the
				// three after it are always sent as a number, 0 unless set.
				this.ObjectUgMaster_APLevels_lp = new SqlParameter("@ObjectUgMaster_APLevels", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = 0
				};
				this.ObjectUgMaster_CompCount_lp = new SqlParameter("@ObjectUgMaster_CompCount", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = 0
				};
				this.ObjectUgMaster_CompCountUnique_lp = new SqlParameter("@ObjectUgMaster_CompCountUnique", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = 0
				};
				this.ObjectUgMaster_FsHitCount_lp = new SqlParameter("@ObjectUgMaster_FsHitCount", SqlDbType.Int)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = 0
				};
				this.ObjectUgMaster_Type_lp = new SqlParameter("@ObjectUgMaster_Type", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ObjectNote_lp = new SqlParameter("@ObjectNote", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				// The import error text starts as "" and is non-nullable, so a row with no error
				// sends an empty string.
				this.ImportObjectErr_lp = new SqlParameter("@ImportObjectErr", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				// The field name DoImportItemData_lp differs from the parameter name
				// @DoImportItem, so search by that name. On an untouched instance, @DoImportItem
				// is sent as false. The other four flags (@DoImportIr, @DoImportDs,
				// @DoDataAnalyseOnImport and @DoUpdateRank) are sent as true.
				this.DoImportItemData_lp = new SqlParameter("@DoImportItem", SqlDbType.Bit)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = false
				};
				this.DoImportIr_lp = new SqlParameter("@DoImportIr", SqlDbType.Bit)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = true
				};
				this.DoImportDs_lp = new SqlParameter("@DoImportDs", SqlDbType.Bit)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = true
				};
				this.DoDataAnalyseOnImport_lp = new SqlParameter("@DoDataAnalyseOnImport", SqlDbType.Bit)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = true
				};
				this.DoUpdateRank_lp = new SqlParameter("@DoUpdateRank", SqlDbType.Bit)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = true
				};
				// The new-object and updated-object state masks are plain non-nullable text,
				// starting as "". Nothing in this constructor interprets their contents.
				this.ImportObjectNewProcStateMask_lp = new SqlParameter("@ImportObjectNewProcStateMask", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
				this.ImportObjectUpdProcStateMask_lp = new SqlParameter("@ImportObjectUpdProcStateMask", SqlDbType.NVarChar)
				{
					Direction = ParameterDirection.Input,
					IsNullable = false,
					Value = ""
				};
			}
		}
	}
}
