/*
 * Maps rows of the in-memory Sites_tbl to SiteDef_cls objects and back, and writes a site's import
 * begin dates and import settings straight to the database. Reads go through the shared
 * Sites_tbl_View: each lookup sets its Sort (and FirstActive its RowFilter), so a later call sees
 * the view as the previous call left it. The string lookups go through Sites_Dict and reload the
 * table when the dictionary is empty. The update methods that use a command return ok/fail plus
 * message strings instead of throwing. Dates equal to 1900-01-01 are the "not set" value that
 * SiteDefGet_from_DataView fills in for missing cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls
    {
        /// <summary>
        /// Moves the site's stored import begin dates forward in Sites_tbl. The caller's SiteDef is
        /// replaced by a freshly reloaded copy, and its fields are set to the new values where the
        /// database write reports success. ImpUpdCond chooses between plain last-modified dates and
        /// release-date mode. The return value is true only when a write in the last deciding step
        /// succeeded. ResultMsg2 collects a readable trace of the dates set.
        /// </summary>
        public bool Sites_tbl_Update_ImportIrLastModDateBegin(ref SiteDef_cls SiteDef_Obj_pr, ImportControlSettings_cls ImportControlSettings_Obj_p, DateTime ImportIrLastModDateBegin_p, DateTime ImportDsLastModDateBegin_p, DateTime ImportIrRelaseLastModDateBegin_p, ref string ResultMsg1_pr, ref string ResultMsg2_pr)
        {
            bool isOk = false;
            // ResultMsg1 always gets this fixed prefix, even when the method returns early or
            // fails.
            ResultMsg1_pr = "IContr:";
            ResultMsg2_pr = "";

            try
            {
                // When updates are switched off, nothing is read or written and false comes back
                // with "NO Update".
                if ((ImportControlSettings_Obj_p.SiteDefDataUpdate == false))
                {
                    ResultMsg2_pr = "NO Update";
                    return isOk;
                }
                var cmd = CreateCommandNew();
                cmd.CommandType = CommandType.Text;

                // Reload first so the comparisons below use the values now in the database, not
                // those of a stale caller copy.
                SiteDef_Obj_pr = Sites_tbl_SiteDefGet_by_SiteId(SiteDef_Obj_pr.SiteID, true);
                // One @SiteID parameter serves every UPDATE below; only CommandText changes
                // between executions.
                cmd.ParameterAddNew("@SiteID", SiteDef_Obj_pr.SiteID, DbType.String);

                switch (ImportControlSettings_Obj_p.ImpUpdCond)
                {
                    case ImpUpdCond_enum.LastModDate:
                        // A value not later than 1900-01-01 counts as unset and leaves the stored
                        // Ir date alone.
                        if (DateTime.Compare(ImportIrLastModDateBegin_p, new DateTime(1900, 1, 1)) > 0)
                        {
                            // Only moves forward or stays equal: stored 05.03 and passed 01.03
                            // means no write, and the message then shows the stored 05.03.
                            if (DateTime.Compare(ImportIrLastModDateBegin_p, SiteDef_Obj_pr.ImportIrLastModDateBegin) >= 0)
                            {
                                // The date goes into the SQL text through DateTimeForSqlServer,
                                // while the site id stays a parameter.
                                cmd.CommandText = $"UPDATE Sites_tbl SET ImportIrLastModDateBegin={JF_ToolsSql.DateTimeForSqlServer(ImportIrLastModDateBegin_p)} Where SiteID=@SiteID";
                                var rslt01 = cmdExecuteScalar(cmd);
                                if (rslt01.ResultIsEverythingOk)
                                {
                                    SiteDef_Obj_pr.ImportIrLastModDateBegin = ImportIrLastModDateBegin_p;
                                    isOk = true;
                                }
                            }
                            // Appended whether or not the write happened; it shows the SiteDef
                            // value after this step.
                            ResultMsg2_pr += $"set Ir.ModDateBegin={JF_ToolsFile.DateTimeFormat(SiteDef_Obj_pr.ImportIrLastModDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)}";
                        }
                        // Same rules for the Ds date: it must be set (after 1900-01-01) and not
                        // earlier than the stored one.
                        if (DateTime.Compare(ImportDsLastModDateBegin_p, new DateTime(1900, 1, 1)) > 0 && DateTime.Compare(ImportDsLastModDateBegin_p, SiteDef_Obj_pr.ImportDsLastModDateBegin) >= 0)
                        {
                            cmd.CommandText = $"UPDATE Sites_tbl SET ImportDsLastModDateBegin={JF_ToolsSql.DateTimeForSqlServer(ImportDsLastModDateBegin_p)} Where SiteID=@SiteID";
                            var rslt01 = cmdExecuteScalar(cmd);
                            if (rslt01.ResultIsEverythingOk)
                            {
                                SiteDef_Obj_pr.ImportDsLastModDateBegin = ImportDsLastModDateBegin_p;
                                isOk = true;
                                ResultMsg2_pr += JF_ToolsString.StringAddIfNotEmpty(ResultMsg2_pr, " // ");
                                ResultMsg2_pr += $"set DS.ModDateBegin={JF_ToolsFile.DateTimeFormat(SiteDef_Obj_pr.ImportDsLastModDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)}";
                            }
                            else
                            {
                                // A failed Ds write makes the result false even if the Ir write
                                // above succeeded.
                                isOk = false;
                            }
                        }
                        break;

                    case ImpUpdCond_enum.ReleaseDate:
                        // The release begin is never allowed below the Ir mod begin: mod 10.03 and
                        // release 01.03 gives release 10.03.
                        if (DateTime.Compare(ImportIrLastModDateBegin_p, ImportIrRelaseLastModDateBegin_p) > 0)
                        {
                            ImportIrRelaseLastModDateBegin_p = ImportIrLastModDateBegin_p;
                        }
                        // Strictly later here, unlike the >= used for mod dates, so an equal date
                        // causes no write.
                        if (DateTime.Compare(ImportIrRelaseLastModDateBegin_p, SiteDef_Obj_pr.ImportIrLastReleaseDateBegin) > 0)
                        {
                            cmd.CommandText = $"UPDATE Sites_tbl SET ImportIrLastReleaseDateBegin={JF_ToolsSql.DateTimeForSqlServer(ImportIrRelaseLastModDateBegin_p)} Where SiteID=@SiteID";
                            var rslt01 = cmdExecuteScalar(cmd);
                            if (rslt01.ResultIsEverythingOk)
                            {
                                SiteDef_Obj_pr.ImportIrLastReleaseDateBegin = ImportIrRelaseLastModDateBegin_p;
                                isOk = true;
                            }
                        }
                        // Appended even when no write happened, showing the current in-memory
                        // release date.
                        ResultMsg2_pr += $"set Ir.ReleaseDateBegin={JF_ToolsFile.DateTimeFormat(SiteDef_Obj_pr.ImportIrLastReleaseDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)}";

                        // Keeps the mod begin not earlier than the release begin: release 10.03
                        // and mod 08.03 writes mod 10.03.
                        if (DateTime.Compare(SiteDef_Obj_pr.ImportIrLastReleaseDateBegin, SiteDef_Obj_pr.ImportIrLastModDateBegin) > 0)
                        {
                            cmd.CommandText = $"UPDATE Sites_tbl SET ImportIrLastModDateBegin={JF_ToolsSql.DateTimeForSqlServer(SiteDef_Obj_pr.ImportIrLastReleaseDateBegin)} Where SiteID=@SiteID";
                            var rslt01 = cmdExecuteScalar(cmd);
                            if (rslt01.ResultIsEverythingOk)
                            {
                                SiteDef_Obj_pr.ImportIrLastModDateBegin = SiteDef_Obj_pr.ImportIrLastReleaseDateBegin;
                                isOk = true;
                            }
                            ResultMsg2_pr += $", set Ir.LastModDateBegin={JF_ToolsFile.DateTimeFormat(SiteDef_Obj_pr.ImportIrLastModDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)}";
                        }
                        break;
                }
                cmd = null;
            }
            catch (Exception ex)
            {
                // The exception text replaces any trace built so far, and the result is false.
                ResultMsg2_pr = ex.Message;
                isOk = false;
            }
            return isOk;
        }

        /// <summary>
        /// Serializes the site's own Import_Settings3_Obj to XML and writes it to the
        /// Import_Settings3_xml column of that SiteID. Only the database row changes; the in-memory
        /// Sites_tbl is not refreshed here. On failure ResultMsg1 carries the command's ExitMsg or
        /// the exception text.
        /// </summary>
        public bool Sites_tbl_Update_ImportSettings(ref SiteDef_cls SiteDef_Obj_pr, Import_Settings3_cls ImportControlSettings_Obj_p, ref string ResultMsg1_pr)
        {
            ResultMsg1_pr = "";
            bool isOk = false;

            try
            {
                var cmd = CreateCommandNew();
                cmd.CommandType = CommandType.Text;

                // The XML comes from SiteDef_Obj_pr.Import_Settings3_Obj.
                string ImportControlSettings_xmlString = JF_Tools.ObjectToXml<Import_Settings3_cls>(SiteDef_Obj_pr.Import_Settings3_Obj);

                cmd.CommandText = "UPDATE Sites_tbl SET Import_Settings3_xml=@xmlString Where SiteID=@SiteID";
                cmd.ParameterAddNew("@xmlString", ImportControlSettings_xmlString, DbType.Xml);
                cmd.ParameterAddNew("@SiteID", SiteDef_Obj_pr.SiteID, DbType.String);
                var rslt01 = cmdExecuteScalar(cmd);
                if (rslt01.ResultIsEverythingOk)
                {
                    ResultMsg1_pr = $"SiteID {SiteDef_Obj_pr.SiteID} Settings Updated";
                    isOk = true;
                }
                else
                {
                    ResultMsg1_pr = rslt01.ExitMsg;
                    isOk = false;
                }
                cmd = null;
            }
            catch (Exception ex)
            {
                ResultMsg1_pr = ex.Message;
                isOk = false;
            }
            return isOk;
        }

        /// <summary>
        /// Inserts or updates the site's row in the in-memory Sites_tbl, then calls
        /// Sites_tbl_update and re-reads SiteDef_p from the view. A blank SiteID never matches, so
        /// it always leads to a new row. New rows get a fresh Guid Id and start inactive.
        /// ReturnString is "NEW" for an insert and "Update" otherwise, and ReturnDataRow holds the
        /// edited row.
        /// </summary>
        public JF_Return_cls Sites_tbl_SiteDef_InsertOrUpdate_by_SiteID(ref SiteDef_cls SiteDef_p)
        {
            var rslt = new JF_Return_cls()
            {
                ReturnString = "Update"
            };
            int LU_ResultPos = -1;
            var IU_Tbl = Sites_tbl;
            // Trim is called on SiteID, so SiteID must not be null.
            if (SiteDef_p.SiteID.Trim() != "")
            {
                // The DefaultView Sort set here stays on the table after the method returns.
                IU_Tbl.DefaultView.Sort = "SiteID";
                LU_ResultPos = IU_Tbl.DefaultView.Find(SiteDef_p.SiteID);
            }
            DataRow IU_RowEdit;
            if (LU_ResultPos < 0)
            {
                IU_RowEdit = IU_Tbl.NewRow();
                rslt.ReturnString = "NEW";
                IU_RowEdit["Id"] = System.Guid.NewGuid();
                IU_RowEdit["SiteId"] = SiteDef_p.SiteID;
                IU_RowEdit["pName"] = SiteDef_p.pName;
                IU_RowEdit["SiteAktive"] = false;
                IU_Tbl.Rows.Add(IU_RowEdit);
            }
            else
            {
                // The view position is turned into the table row through Rows.Find on the Id
                // value; DataRowCollection.Find needs a primary key on the table.
                IU_RowEdit = IU_Tbl.Rows.Find(IU_Tbl.DefaultView[LU_ResultPos]["id"]);
            }
            IU_Tbl = null;
            rslt.ReturnDataRow = IU_RowEdit;
            var SiteDefx_Obj = SiteDef_p;
            IU_RowEdit["pName"] = SiteDefx_Obj.pName;
            IU_RowEdit["SiteID"] = SiteDefx_Obj.SiteID;
            // A 1900-01-01 date is the unset value, so it never overwrites a date already stored
            // in the row.
            if (DateTime.Compare(SiteDef_p.ImportIrLastModDateBegin, new DateTime(1900, 1, 1)) != 0)
            {
                IU_RowEdit["ImportIrLastModDateBegin"] = SiteDefx_Obj.ImportIrLastModDateBegin;
            }
            if (DateTime.Compare(SiteDef_p.ImportIrLastReleaseDateBegin, new DateTime(1900, 1, 1)) != 0)
            {
                IU_RowEdit["ImportIrLastReleaseDateBegin"] = SiteDefx_Obj.ImportIrLastReleaseDateBegin;
            }
            Sites_tbl_update();
            // The re-read goes through Sites_tbl_View sorted by SiteID, so SiteDef_p then holds
            // the row's values after the update.
            SiteDef_p = Sites_tbl_SiteDefGet_by_SiteId(IU_RowEdit["SiteID"].ToString());
            SiteDefx_Obj = null;
            return rslt;
        }

        /// <summary>
        /// Turns a Sites_Dict key into its stored value. "*", "%", null or empty all give "*", and
        /// an unknown key gives "". The dictionary is reloaded first when it is empty.
        /// </summary>
        public string Sites_tbl_SiteId_find_by_Id(string Sites_tbl_Id_p)
        {
            var rslt = "";
            if (Sites_Dict.Count == 0)
            {
                Sites_tbl_reload();
            }
            // The non-short-circuit | is harmless here, since comparing null with == does not
            // throw.
            if (Sites_tbl_Id_p == "*" | Sites_tbl_Id_p == "%" | string.IsNullOrEmpty(Sites_tbl_Id_p))
            {
                rslt = "*";
            }
            else if (Sites_Dict.ContainsKey(Sites_tbl_Id_p))
            {
                rslt = Sites_Dict[Sites_tbl_Id_p];
            }
            else
            {
                rslt = "";
            }
            return rslt;
        }

        /// <summary>
        /// The key is upper-cased before the lookup, so a null SiteId_p throws; not found gives "".
        /// </summary>
        public string Sites_tbl_SiteId_find_by_SiteId(string SiteId_p)
        {
            if (Sites_Dict.Count == 0)
            {
                Sites_tbl_reload();
            }
            string rslt;
            if (Sites_Dict.ContainsKey(SiteId_p.ToUpper()))
            {
                rslt = Sites_Dict[SiteId_p.ToUpper()];
            }
            else
            {
                rslt = "";
            }
            return rslt;
        }

        /// <summary>
        /// Looks up pSite_ID_p as it stands (not upper-cased). When it is missing, the flag chooses
        /// between returning the input itself or "".
        /// </summary>
        public string Sites_tbl_SiteId_find_by_TC_pSite_ID(string pSite_ID_p, bool UseTcPSiteId_ifNotFoundInJobMgrSiteList_p)
        {
            if (Sites_Dict.Count == 0)
            {
                Sites_tbl_reload();
            }
            string rslt;
            if (Sites_Dict.ContainsKey(pSite_ID_p))
            {
                rslt = Sites_Dict[pSite_ID_p];
            }
            else if (UseTcPSiteId_ifNotFoundInJobMgrSiteList_p)
            {
                rslt = pSite_ID_p;
            }
            else
            {
                rslt = "";
            }
            return rslt;
        }

        /// <summary>
        /// Returns the matching dictionary value for a non-empty pSite_ID_p; empty input or no
        /// match gives SiteId_ifNotFound_p. The inner lookup runs with the fallback flag off, so
        /// only the empty result needs handling.
        /// </summary>
        public string OwingSite_GetVia_TC_pSite_ID(string pSite_ID_p, string SiteId_ifNotFound_p)
        {
            var rslt = "";
            if (!string.IsNullOrEmpty(pSite_ID_p))
            {
                rslt = Sites_tbl_SiteId_find_by_TC_pSite_ID(pSite_ID_p, false);
            }

            if (string.IsNullOrEmpty(rslt))
            {
                rslt = SiteId_ifNotFound_p;
            }
            return rslt;
        }

        /// <summary>
        /// Sorts the shared view by Id. Find gives -1 when no row matches, which yields a SiteDef
        /// with SiteDefFound_bol false.
        /// </summary>
        public SiteDef_cls Sites_tbl_SiteDefGet_by_Id(string Id_p)
        {
            Sites_tbl_View.Sort = "Id";
            int I = Sites_tbl_View.Find(Id_p);
            return SiteDefGet_from_DataView(Sites_tbl_View, I);
        }

        /// <summary>
        /// Returns the first row with SiteAktive = 1, or null if there is none. The row filter is
        /// cleared again on both paths so other view users see all rows.
        /// </summary>
        public SiteDef_cls Sites_tbl_SiteDefGet_by_FirstActive()
        {
            SiteDef_cls rslt = null;
            // With Sort cleared, "first" means the first row in the table's own order.
            Sites_tbl_View.Sort = "";
            Sites_tbl_View.RowFilter = "SiteAktive = 1";
            if (Sites_tbl_View.Count > 0)
            {
                rslt = SiteDefGet_from_DataView(Sites_tbl_View, 0);
            }
            else
            {
                Sites_tbl_View.RowFilter = String.Empty;
                return null;
            }

            Sites_tbl_View.RowFilter = String.Empty; // Unfilter again!
            return rslt;
        }
        /// <summary>
        /// Walks the view as it currently stands, including the Sort left by the last lookup. The
        /// other methods here clear RowFilter after use, so normally every row is returned.
        /// </summary>
        public List<SiteDef_cls> Sites_tbl_SiteDefGetAll()
        {
            var rslt = new List<SiteDef_cls>();
            int I;
            for (I = 0; I <= Sites_tbl_View.Count - 1; I++)
            {
                var S_Obj = SiteDefGet_from_DataView(Sites_tbl_View, I);
                rslt.Add(S_Obj);
            }
            return rslt;
        }
        /// <summary>
        /// A missing SiteId falls back to the first active site. The result can be null when no
        /// site is active, even though the by-SiteId lookup itself never returns null.
        /// </summary>
        public SiteDef_cls Sites_tbl_SiteDefGet_by_SiteId_or_by_FirstActive(string SiteId_p)
        {
            SiteDef_cls rslt = null;
            rslt = Sites_tbl_SiteDefGet_by_SiteId(SiteId_p);
            if (!rslt.SiteDefFound_bol)
            {
                rslt = Sites_tbl_SiteDefGet_by_FirstActive();
            }
            return rslt;
        }

        public SiteDef_cls Sites_tbl_SiteDefGet_by_SiteId(SiteDef_cls SiteDef_p, bool Sites_tbl_ReadNew_p = false)
        {
            return Sites_tbl_SiteDefGet_by_SiteId(SiteDef_p.SiteID, Sites_tbl_ReadNew_p);
        }
        public SiteDef_cls Sites_tbl_SiteDefGet_by_SiteId(string SiteId_p)
        {
            Sites_tbl_View.Sort = "SiteID";
            int I = Sites_tbl_View.Find(SiteId_p);
            return SiteDefGet_from_DataView(Sites_tbl_View, I);
        }
        /// <summary>
        /// With the flag set, the table is reloaded before the lookup, which the update method
        /// above relies on.
        /// </summary>
        public SiteDef_cls Sites_tbl_SiteDefGet_by_SiteId(string SiteId_p, bool Sites_tbl_ReadNew_p)
        {
            if (Sites_tbl_ReadNew_p)
            {
                Sites_tbl_reload();
            }
            return Sites_tbl_SiteDefGet_by_SiteId(SiteId_p);
        }

        /// <summary>
        /// The default is passed by ref as this method's own copy, so the caller's value cannot
        /// change.
        /// </summary>
        private static T CTypeTryDefault_Val<T>(object Value_p, T Default_p)
        {
            return JF_Tools.CTypeTryDefault<T>(Value_p, ref Default_p);
        }

        /// <summary>
        /// Builds a SiteDef from view row I. I &lt; 0, as returned by DataView.Find on no match,
        /// gives an object with SiteDefFound_bol false and all other fields left at the
        /// constructor's values. Text columns use ToString, so DBNull becomes "". Typed columns
        /// fall back to the default given in each call.
        /// </summary>
        public SiteDef_cls SiteDefGet_from_DataView(DataView Sites_tbl_View_p, int I)
        {
            var rslt = new SiteDef_cls();
            if (I >= 0)
            {
                rslt.Id = Sites_tbl_View_p[I]["Id"].ToString();
                rslt.pSite_ID = Sites_tbl_View_p[I]["pSite_ID"].ToString();
                rslt.pName = Sites_tbl_View_p[I]["pName"].ToString();
                rslt.SiteID = Sites_tbl_View_p[I]["SiteID"].ToString();
                rslt.SiteAktive_bol = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["SiteAktive"], false);
                rslt.TCArchitecture = Sites_tbl_View_p[I]["TCArchitecture"].ToString();
                rslt.DataSourceType = Sites_tbl_View_p[I]["DataSourceType"].ToString();
                rslt.DBProvider = Sites_tbl_View_p[I]["DBProvider"].ToString();
                rslt.OracleHome = Sites_tbl_View_p[I]["OracleHome"].ToString();
                rslt.OracleBin = Sites_tbl_View_p[I]["OracleBin"].ToString();
                rslt.Tns_Admin = Sites_tbl_View_p[I]["Tns_Admin"].ToString();
                rslt.OracleTblNameInfodbaReplace = Sites_tbl_View_p[I]["OracleTblNameInfodbaReplace"].ToString();
                rslt.UserName = Sites_tbl_View_p[I]["UserName"].ToString();
                rslt.Password = Sites_tbl_View_p[I]["Password"].ToString();
                rslt.DBNetworkAlias = Sites_tbl_View_p[I]["DBNetworkAlias"].ToString();
                rslt.DBConnectionString = Sites_tbl_View_p[I]["DBConnectionString"].ToString();
                rslt.DbConnectionTimeOut = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["DbConnectionTimeOut"], 60);
                rslt.DbCommandTimeout = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["DbCommandTimeout"], 120);
                rslt.DbServerName = Sites_tbl_View_p[I]["DbServerName"].ToString();
                rslt.DbInstanceName = Sites_tbl_View_p[I]["DbInstanceName"].ToString();
                rslt.ImportItemSearchNames = Sites_tbl_View_p[I]["ImportItemSearchNames"].ToString().Trim();
                rslt.ImportGroupSearchNames = Sites_tbl_View_p[I]["ImportGroupSearchNames"].ToString().Trim();
                rslt.ImportIrLastModDateBegin = CTypeTryDefault_Val<DateTime>(Sites_tbl_View_p[I]["ImportIrLastModDateBegin"], new DateTime(1900, 1, 1));
                rslt.ImportIrLastModDateEnd = CTypeTryDefault_Val<DateTime>(Sites_tbl_View_p[I]["ImportIrLastModDateEnd"], new DateTime(1900, 1, 1));
                rslt.ImportDsLastModDateBegin = CTypeTryDefault_Val<DateTime>(Sites_tbl_View_p[I]["ImportDsLastModDateBegin"], new DateTime(1900, 1, 1));
                rslt.ImportIrLastReleaseDateBegin = CTypeTryDefault_Val<DateTime>(Sites_tbl_View_p[I]["ImportIrLastReleaseDateBegin"], new DateTime(1900, 1, 1));
                rslt.ImportAssembMaxComp = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportAssembMaxComp"], JF_ToolsFile.JF_IntegerReset);
                rslt.ImportAssembMaxLev = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportAssembMaxLev"], JF_ToolsFile.JF_IntegerReset);
                rslt.ImportAssembMaxTimeSec = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportAssembMaxTimeSec"], JF_ToolsFile.JF_IntegerReset);
                // Forced to at least 1: a stored 0 or the reset value below 1 becomes 1.
                rslt.ImportMsgAfterNImports = Math.Max(CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportMsgAfterNImports"], JF_ToolsFile.JF_IntegerReset), 1);
                rslt.ImportLevelType = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportLevelType"], 10);
                rslt.ImportReadNew = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportReadNew"], false);
                rslt.ImportPrjData = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportPrjData"], false);
                rslt.ImportItemDataAll = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportItemDataAll"], false);
                rslt.ImportMultiSiteData = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportMultiSiteData"], false);
                rslt.ImportFs_Properties = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportFs_Properties"], false);
                rslt.ImportDataCleanup = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportDataCleanup"], true);
                rslt.ImportDBReconnetRetrysMax = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportDBReconnetRetrysMax"], -1);
                rslt.ImportDBReconnetWaitTime_mSec = CTypeTryDefault_Val<int>(Sites_tbl_View_p[I]["ImportDBReconnetWaitTime_mSec"], -1);
                // Negative values, including the -1 default for a missing cell, become 1000 ms; 0
                // is kept.
                if (rslt.ImportDBReconnetWaitTime_mSec < 0)
                {
                    rslt.ImportDBReconnetWaitTime_mSec = 1000;
                }
                // Likewise, a negative or missing retry count becomes 2.
                if (rslt.ImportDBReconnetRetrysMax < 0)
                {
                    rslt.ImportDBReconnetRetrysMax = 2;
                }
                // Die folgenden Werte müssen Global nachgelesen werden
                rslt.ImportObjectNewProcStateMask = GlobalInststances.MyAppl_ProcessGroupSettings.ImportObjectNewProcStateMask;
                // Both masks are the same for every SiteDef built here, whatever the row holds.
                rslt.ImportObjectUpdProcStateMask = GlobalInststances.MyAppl_ProcessGroupSettings.ImportObjectUpdProcStateMask;
                rslt.DataSyncStartDateTime = CTypeTryDefault_Val<DateTime>(Sites_tbl_View_p[I]["DataSyncStartDateTime"], new DateTime(1900, 1, 1));
                rslt.NativeFileMaskExclude = Sites_tbl_View_p[I]["NativeFileMaskExclude"].ToString();
                rslt.NativeFileMaskInclude = Sites_tbl_View_p[I]["NativeFileMaskInclude"].ToString();
                rslt.NativeMaskAp = Sites_tbl_View_p[I]["NativeMaskAp"].ToString();
                rslt.NativeRoot_DP = Sites_tbl_View_p[I]["NativeRoot_DP"].ToString();
                // Property and column names differ here: NativeWriteNxBomFile feeds
                // NativeNxBOMAnalyse_WriteFile, and NativeNxBomRootDir feeds
                // NativAltNxBomFilesDir.
                rslt.NativeNxBOMAnalyse_WriteFile = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["NativeWriteNxBomFile"], false);
                rslt.NativAltNxBomFilesDir = Sites_tbl_View_p[I]["NativeNxBomRootDir"].ToString();
                rslt.NativBomReadFromCache = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["NativeBomReadFromCache"], true);
                rslt.TcImportSettings.ObjectFs_DPNE_doImport = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportTcObjectFs_DPNE"], false);
                rslt.TcImportSettings.ObjectFs_NE_doImport = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportTcObjectFs_NE"], true);
                rslt.TcImportSettings.IrSearchMethode = CTypeTryDefault_Val<IrSearchMethode_enum>(Sites_tbl_View_p[I]["ImportTcIrSearchMethode"], IrSearchMethode_enum.IrsAll);
                rslt.IrAndBOMSettings.IrRevLatestRule = CTypeTryDefault_Val<IrRevLatestRules_enum>(Sites_tbl_View_p[I]["Config_IrRevLatestRule"], IrRevLatestRules_enum.Rul1_LatestByCreationDate);
                rslt.IrAndBOMSettings.BOMPreciseRule = CTypeTryDefault_Val<BOMPreciseRule_enum>(Sites_tbl_View_p[I]["Config_BOMPreciseRule"], BOMPreciseRule_enum.Rul1_UsePreciseYes);
                rslt.TcImportSettings.ImportApWithCompCound0AsSp = CTypeTryDefault_Val<bool>(Sites_tbl_View_p[I]["ImportApWithCompCound0AsSp"], true); //als Standard true
                // The XML columns are parsed by each settings class's GetFromXmlData, with ""
                // passed when the cell cannot be read as a string.
                rslt.ObjectAttrDefs_Obj = ObjectAttrDefs_cls.GetFromXmlData(CTypeTryDefault_Val<string>(Sites_tbl_View_p[I]["ObjectAttrDefs"], ""));
                rslt.Import_Settings3_Obj = Import_Settings3_cls.GetFromXmlData(CTypeTryDefault_Val<string>(Sites_tbl_View_p[I]["Import_Settings3_xml"], ""));
                rslt.SAPSystemSettings = SAPSystemSettings_cls.GetFromXmlData(CTypeTryDefault_Val<string>(Sites_tbl_View_p[I]["SAPSystemSettings_xml"], ""));
                rslt.GenericSystemSettings = GenericSystemSettings_cls.GetFromXmlData(CTypeTryDefault_Val<string>(Sites_tbl_View_p[I]["GenericSystemSettings_xml"], ""));
                rslt.JobControlActivInfo = Sites_tbl_View_p[I]["JobControlActivInfo"].ToString();
                // Set last, so a row that throws while being read never yields an object marked as
                // found.
                rslt.SiteDefFound_bol = true;

            }
            else
            {
                rslt.SiteDefFound_bol = false;
            }
            return rslt;
        }

        /// <summary>
        /// Empties the in-memory table first, so the reload starts from no rows.
        /// </summary>
        public void Sites_tbl_ReadNewFromDB_via_ClearAndReload()
        {
            Sites_tbl.Clear();
            Sites_tbl_reload();
        }

        // Das Ereignis, das zur Neuanforderung des Passwortes führt
        void Sites_tbl_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // The column name is compared without regard to case. The handler is attached only
            // when the done flag is not set, and the flag is cleared again after every column
            // change.
            if (!Sites_tbl_CheckValuesAfterEditDone_lp && Operators.CompareString(e.Column.ColumnName, Sites_tbl_colName_Password_lp, true) == 0)
            {
                Sites_tbl_lp.ColumnChanged += new DataColumnChangeEventHandler(Sites_tbl_CheckValuesAfterEdit);
            }
            Sites_tbl_CheckValuesAfterEditDone_lp = false;
        }
    }
}
