/*
 * Turns rows of the job control rules table into JobControlRule_cls objects and keeps that table
 * in step with the database. A rule is read by resetting the caller's object and copying each
 * column into it with typed fallbacks, and its read status is returned. New rows get default
 * values, and once added with the ".?" placeholder name they get a unique name built from their
 * script name and a two-digit counter. Commit, reload and clear-and-reload methods move rows
 * between the DataSet and the database, and the combined methods refresh several tables in one
 * call.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Windows.Forms;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using static VALSALOR.PlmJobManager.JobServer.MyAppl_Shared;
using System.Linq;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable    
    {

        #region ===================================================================== JobControlRules_tbl - Funktions ======================================

        /// <summary>
        /// Fills JobRule_p from one rules row and returns its JobDefDataReadStatus. The object is
        /// reset first, so any field not set below keeps its reset value, and a null row or an
        /// empty name leaves the reset object with ErrMsg set instead of the OK status. Every
        /// column read by name, except JobControlActivInfo, must exist in the row's table, because
        /// the DataRow indexer throws for an unknown column name.
        /// </summary>
        public JF_Return_cls JobControlRules_GetJobRule_from_JobControlRulesDataRow(DataRow JobControlRulesDataRow_p, ref JobControlRule_cls JobRule_p)
        {
            JobRule_p.ResetToDefaultVaule();

            if ((JobControlRulesDataRow_p != null))
            {

                // This local and the one below are aliases of JobRule_p, so every assignment lands
                // in the caller's object; clearing the local afterwards leaves the caller's
                // reference untouched.
                JobControlRule_cls MyJobControlRule_cls_lo = JobRule_p;

                // Variables jetzt belegen          
                MyJobControlRule_cls_lo.JobName = JobControlRulesDataRow_p["JobName"].ToString().Trim().Replace(" ", "_");
                // Names are trimmed and inner spaces replaced, so " Nightly Export " becomes
                // "Nightly_Export"; an empty result marks the row as unusable.
                if (String.Compare(MyJobControlRule_cls_lo.JobName, "", true) != 0)
                {
                    JobControlRule_cls MyJobControlRule_cls = MyJobControlRule_cls_lo;
                    bool DefaultBool_lo = false;
                    MyJobControlRule_cls.JobAktive = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["JobAktive"].ToString().Trim(), ref DefaultBool_lo);
                    MyJobControlRule_cls.JobScriptName = JobControlRulesDataRow_p["JobScriptName"].ToString();
                    MyJobControlRule_cls.JobOrder = JobControlRulesDataRow_p["JobOrder"].ToString();
                    Int32 DefaultInt_lo = 0;
                    // The next job number is one past the stored last number, with 0 as the
                    // fallback, so a last number of 41 gives 42; checked makes Int32.MaxValue
                    // throw OverflowException instead of wrapping.
                    MyJobControlRule_cls.JobNumberNew = checked(JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["JobNumberLast"], ref DefaultInt_lo) + 1);

                    // Only this column is checked for existence first, so rows from a table
                    // without it can still be read; the field then keeps its reset value.
                    if (JobControlRulesDataRow_p.Table.Columns.Contains("JobControlActivInfo"))
                    {
                        MyJobControlRule_cls.JobControlActivInfo = JobControlRulesDataRow_p["JobControlActivInfo"].ToString();
                    }
                    MyJobControlRule_cls.TimeSchedule = JobControlRulesDataRow_p["TimeSchedule"].ToString().Trim();

                    MyJobControlRule_cls.ProcStateCol = JobControlRulesDataRow_p["ProcStateCol"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_ProcStateVal = JobControlRulesDataRow_p["SelObjectsBy_ProcStateVal"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_ObjectClass_Enum_AsString = JobControlRulesDataRow_p["SelObjectsBy_ObjectClass"].ToString();
                    MyJobControlRule_cls.SelObjectsBy_ObjectSpecSelRule_Enum_AsString = JobControlRulesDataRow_p["SelObjectsBy_ObjectSpecSelRule"].ToString();
                    MyJobControlRule_cls.SelObjectsBy_ObjectType = JobControlRulesDataRow_p["SelObjectsBy_ObjectType"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_ObjectSpecSelRule_IncObjTypes = JobControlRulesDataRow_p["SelObjectsBy_ObjectSpecSelRule_IncObjTypes"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_ObjectSpecSelRule_ProcStateVal = JobControlRulesDataRow_p["SelObjectsBy_ObjectSpecSelRule_ProcStateVal"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_ObjectIrType = JobControlRulesDataRow_p["SelObjectsBy_ObjectIrType"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_UgMasterType = JobControlRulesDataRow_p["SelObjectsBy_UgMasterType"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_Group = JobControlRulesDataRow_p["SelObjectsBy_Group"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_Name = JobControlRulesDataRow_p["SelObjectsBy_Name"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_Status = JobControlRulesDataRow_p["SelObjectsBy_Status"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_SaveVersion = JobControlRulesDataRow_p["SelObjectsBy_SaveVersion"].ToString().Trim();

                    // Each component and level limit below uses -1 as its fallback, and the value
                    // is set again before every call because the same variable is passed by ref
                    // each time.
                    DefaultInt_lo = -1;
                    MyJobControlRule_cls.SelObjectsBy_MaxComponents = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_MaxComponents"], ref DefaultInt_lo);
                    DefaultInt_lo = -1;
                    MyJobControlRule_cls.SelObjectsBy_MinComponents = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_MinComponents"], ref DefaultInt_lo);
                    DefaultInt_lo = -1;
                    MyJobControlRule_cls.SelObjectsBy_MaxCompCountUnique = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_MaxCompCountUnique"], ref DefaultInt_lo);
                    DefaultInt_lo = -1;
                    MyJobControlRule_cls.SelObjectsBy_MaxApLevels = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_MaxApLevels"], ref DefaultInt_lo);
                    DefaultInt_lo = -1;
                    MyJobControlRule_cls.SelObjectsBy_MinApLevels = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_MinApLevels"], ref DefaultInt_lo);
                    MyJobControlRule_cls.SelObjectsBy_Owner = JobControlRulesDataRow_p["SelObjectsBy_Owner"].ToString().Trim();
                    MyJobControlRule_cls.SelObjectsBy_Volume = JobControlRulesDataRow_p["SelObjectsBy_Volume"].ToString().Trim();
                    // The fallbacks 10 and 1 here are the same numbers the new-row handler uses as
                    // string fallbacks for these two columns.
                    DefaultInt_lo = 10;
                    MyJobControlRule_cls.SelObjectsBy_MultiSiteObjects = (SelObjectsBy_MultiSObj_enum)JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_MultiSiteObjects"], ref DefaultInt_lo);
                    DefaultInt_lo = 1;
                    MyJobControlRule_cls.SelObjectsBy_PFM = (SelObjectsBy_PFM_enum)JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_PFM"], ref DefaultInt_lo);

                    DefaultBool_lo = false;
                    MyJobControlRule_cls.SelObjectsBy_SQLScript_YN = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_SQLScript_YN"].ToString().Trim(), ref DefaultBool_lo);
                    MyJobControlRule_cls.SelObjectsBy_SQLScript_PPNE = JobControlRulesDataRow_p["SelObjectsBy_SQLScript_PPNE"].ToString().Trim();
                    // 1 January 1900 is the fallback for both modification-date limits.
                    DateTime DefaultDate_lo = new DateTime(1900, 1, 1);
                    MyJobControlRule_cls.SelObjectsBy_ObjectLastModDateBefor = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_ObjectLastModDateBefor"], ref DefaultDate_lo);
                    DefaultDate_lo = new DateTime(1900, 1, 1);
                    MyJobControlRule_cls.SelObjectsBy_ObjectLastModDateAfter = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_ObjectLastModDateAfter"], ref DefaultDate_lo);
                    DefaultBool_lo = false;
                    MyJobControlRule_cls.SelObjectsBy_FsHitCount_YN = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["SelObjectsBy_FsHitCount_YN"].ToString().Trim(), ref DefaultBool_lo);
                    MyJobControlRule_cls.AddAdditional_Data_Enum_AsString = JobControlRulesDataRow_p["AddAdditional_Data"].ToString();
                    // The extended configuration is deserialized only when the XML text is
                    // non-empty; otherwise the object left by the reset stays.
                    if (String.Compare(JobControlRulesDataRow_p["ExtendedConfig1_xml"].ToString(), "", true) != 0)
                    {
                        MyJobControlRule_cls.ExtendedConfig1_Obj = JF_Tools.ObjectFromXml<JobControlRule_cls.ExtendedConfig1_cls>(JobControlRulesDataRow_p["ExtendedConfig1_xml"].ToString());
                    }

                    DefaultInt_lo = 0;
                    MyJobControlRule_cls.JobResourcePoints = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["JobResourcePoints"], ref DefaultInt_lo);
                    DefaultInt_lo = -1;
                    // These two packet sums also fall back to -1; the new-row handler stores
                    // DBNull in both columns.
                    JobRule_p.JobPacket_JobSumObjectCount = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["JobPacket_JobSumObjectCount"], ref DefaultInt_lo);
                    DefaultInt_lo = -1;
                    JobRule_p.JobPacket_JobSumCompCountUnique = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["JobPacket_JobSumCompCountUnique"], ref DefaultInt_lo);
                    MyJobControlRule_cls.JobResult_ProcStateValueRule = JobControlRulesDataRow_p["JobResult_ProcStateValueRule"].ToString().Trim();
                    DefaultBool_lo = false;
                    MyJobControlRule_cls.JobPacket_ContainOnlyObjOfDiffrentI = JF_Tools.CTypeTryDefault(JobControlRulesDataRow_p["JobPacket_ContainOnlyObjOfDiffrentI"].ToString().Trim(), ref DefaultBool_lo);
                    // Reaching this point means the whole row was read, so the status is set to OK
                    // and a line naming the job order and name is appended.
                    MyJobControlRule_cls.JobDefDataReadStatus.ResetResultValuesToOk();
                    MyJobControlRule_cls.JobDefDataReadStatus.ResultMsgAdd("JobRule:Read:Ok: Nr:[" + MyJobControlRule_cls.JobOrder + "] Name[" + MyJobControlRule_cls.JobName + "]", "\r\n");

                }
                else
                {
                    MyJobControlRule_cls_lo.JobDefDataReadStatus.ErrMsg = "JobRule:ERR with Empty Name Exist. Admin: Please Cleanup JobRoules";

                }

                MyJobControlRule_cls_lo = null;

            }
            else
            {
                // A null row sets only the error message; the reset rule still reaches the caller
                // through the ref parameter.
                JobRule_p.JobDefDataReadStatus.ErrMsg = "ERR:JobControlRulesDataRow_p is nothing";

            }

            return JobRule_p.JobDefDataReadStatus;
        }

        /// <summary>
        /// Looks the row up by name through the DataRow overload and reads it into
        /// JobControlRule_p. The status return is dropped, so callers check
        /// JobControlRule_p.JobDefDataReadStatus to learn whether the read worked; a null row from
        /// the lookup yields the error status.
        /// </summary>
        public void JobControlRules_GetJobRule_by_JobName(string JobName_p, ref JobControlRule_cls JobControlRule_p)
        {
            DataRow JobControlRulesDataRow_lo = JobControlRules_GetJobRule_by_JobName(JobName_p);
            {
                JobControlRules_GetJobRule_from_JobControlRulesDataRow(JobControlRulesDataRow_lo, ref JobControlRule_p);
            }

            return;
        }
        #endregion


        #region ===================================== JobControlRules_tbl ==================================
        // Update
        public void JobControlRules_tbl_update()
        {
            // Commit runs before reload so the refilled table reflects what was just written;
            // reload still runs when the commit fails, and the exception is kept in Result_Obj_r.
            JobControlRules_tbl_commit();
            JobControlRules_tbl_reload();
        }

        // reload rows (from databse into dataset_table) (Not Insert Rows with Data, becorse that is done via dbAdap.Update)
        public void JobControlRules_tbl_reload()
        {
            // Refills through the stored adapter when one exists; exceptions from the fill are
            // caught here and are not passed on to the caller.
            try
            {
                if ((JobControlRules_tbl_dbAdap != null))
                {
                    DataTable JobControlRules_tbl_lo = JobControlRules_tbl;
                    dbAdapFillDataTable(ref JobControlRules_tbl_dbAdap, ref JobControlRules_tbl_lo);
                }
                else
                {
                    // Without an adapter the table property is only read, so any setup is left to
                    // its getter.
                    var JobControlRules_tbl_lo = JobControlRules_tbl;
                }
            }
            catch (Exception ex)
            {
            }
        }

        // commit rows (from dataset_table into database)
        public void JobControlRules_tbl_commit()
        {

            try
            {
                // Result_Obj_r is set to OK first so that afterwards it reflects only this update;
                // a failing Update stores the exception there instead of throwing.
                Result_Obj_r.ResetResultValuesToOk();
                JobControlRules_tbl_dbAdap.Update(JobControlRules_tbl);

            } catch (Exception ex) {
                Result_Obj_r.Ex = ex;
            }
        }
        //------------------------------------------------------------------------

        private void JobControlRules_DataTable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            // Only freshly added rows are handled; edits to existing rows pass through unchanged.
            if (e.Row.RowState == DataRowState.Added)
            {
                DataRow CurrRow = e.Row;
                try
                {
                    // ".?" is the placeholder the new-row handler writes, so only rows whose name
                    // was never changed get an automatic name, and only once a script name has
                    // been chosen.
                    if (String.Compare(CurrRow["JobName"].ToString(), ".?", true) == 0)
                    {
                        String ScriptName_NewRow = CurrRow["JobScriptName"].ToString();
                        if (String.Compare(ScriptName_NewRow, "", true) != 0)
                        {
                            String JobNameScriptName_lo = CurrRow["JobScriptName"].ToString();
                            String JobName_lo = JobNameScriptName_lo;

                            // welche einträge exisitieren schon und mit der gleiche beschriftung ?
                            Int32 JobNameLastNr = 00;
                            Int32 JobNameLastNr_StartPoint = 0;
                            bool JobNameExist_lo = false;
                            // Scans every non-deleted row whose name starts with the script name,
                            // ignoring case, and keeps the highest trailing number found.
                            foreach (DataRow ExistingRow_lo in JobControlRules_tbl.Rows)
                            {
                                if (ExistingRow_lo.RowState == DataRowState.Deleted) continue;
                                String ExistingJobName_lo = ExistingRow_lo["JobName"].ToString();
                                if (ExistingJobName_lo.ToUpper().StartsWith(JobName_lo.ToUpper()))
                                {
                                    JobNameExist_lo = true;

                                    // vlt. gibt es noch eine NR dahinter?
                                    if (ExistingJobName_lo.Length > JobName_lo.Length)
                                    {
                                        // Walks back from the last character while the suffix
                                        // stays numeric, ending at the start of the trailing
                                        // digits. For script "Export" and an existing "Export_03",
                                        // the suffixes "3" and "03" are numeric and "_03" is not,
                                        // so the start point is 7 and the number read is 3.
                                        for (Int32 I = ExistingJobName_lo.Length - 1; I >= 0; I += -1)
                                        {
                                            if (!Versioned.IsNumeric(ExistingJobName_lo.Substring(I)))
                                            {
                                                break;
                                            }

                                            JobNameLastNr_StartPoint = I;
                                        }

                                        // A start point of 0 is treated as no trailing number.
                                        if (JobNameLastNr_StartPoint > 0)
                                        {
                                            String ExistingJobName_Nr_lo = ExistingJobName_lo.Substring(JobNameLastNr_StartPoint);
                                            Int32 DefaultNr_lo = 0;
                                            JobNameLastNr = Math.Max(JF_Tools.CTypeTryDefault(ExistingJobName_Nr_lo, ref DefaultNr_lo), JobNameLastNr);
                                        }
                                    }


                                }
                            }

                            // JobName_lo still equals the script name here, so only a prefix match
                            // decides. With a highest number of 3 the new name is "Export_04"; if
                            // no row matches, the bare script name "Export" is used.
                            if (String.Compare(JobName_lo, JobNameScriptName_lo, true) != 0 || JobNameExist_lo)
                            {
                                JobNameLastNr = checked(JobNameLastNr + 1);
                                JobName_lo = JobNameScriptName_lo;
                                JobName_lo = JobName_lo + "_" + JobNameLastNr.ToString("00");

                                // A single pass adds an underscore for each row whose name equals
                                // the candidate, ignoring case, so a taken "Export_04" becomes
                                // "Export_04_".
                                foreach (DataRow ExistingRow_lo in JobControlRules_tbl.Rows)
                                {
                                    if (ExistingRow_lo.RowState == DataRowState.Deleted) continue;
                                    String ExistingJobName_lo = ExistingRow_lo["JobName"].ToString();

                                    if (String.Compare(JobName_lo, ExistingJobName_lo, true) == 0)
                                    {
                                        JobName_lo = JobName_lo + "_";

                                    }
                                }
                            }

                            CurrRow["JobName"] = JobName_lo;

                            // An empty description is filled from the first script row with the
                            // same name, ignoring case; with no match it stays empty.
                            if (String.Compare(CurrRow["JobDescription"].ToString(), "", true) == 0)
                            {
                                foreach (DataRow JobScriptRow_lo in JobScript_tbl.Rows)
                                {
                                    if (String.Compare(JobScriptRow_lo["JobScriptName"].ToString(), JobNameScriptName_lo, true) == 0)
                                    {
                                        CurrRow["JobDescription"] = JobScriptRow_lo["JobScriptDescription"];
                                        break;
                                    }

                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }

            }
        }

        /// <summary>
        /// Gives each row created through the table its defaults: a new Guid id, inactive, order
        /// "999", the ".?" name placeholder that the RowChanged handler replaces, wildcard site and
        /// computer values, and the selection defaults. ProcStateCol is set only when exactly one
        /// process group is active.
        /// </summary>
        private void JobControlRules_tbl_DataTable_TableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            // Set guid so new rows can be saved.
            DataRow NewRow = e.Row;

            NewRow["id"] = Guid.NewGuid();
            NewRow["JobOrder"] = "999";
            NewRow["JobAktive"] = false;

            NewRow["JobName"] = ".?";
            NewRow["JobOnTCESite_id_IsRefTo_Sites_tbl_id"] = "%";
            NewRow["JobComputers"] = "*";
            NewRow["JobNumberLast"] = 0;
            NewRow["JobPacket_ObjectCount"] = 1;
            NewRow["JobControlActivInfo"] = "";

            NewRow["SelObjectsBy_ObjectClass"] = ObjectClass_enum.DS.ToString();
            NewRow["SelObjectsBy_ObjectType"] = DatsetObjectTypes.UGMASTER.Name;
            NewRow["SelObjectsBy_ProcStateVal"] = "M";
            NewRow["SelObjectsBy_ObjectSpecSelRule_ProcStateVal"] = "*";
            NewRow["SelObjectsBy_FsHitCount_YN"] = 0;
            NewRow["JobResourcePoints"] = 0;
            NewRow["JobResult_ProcStateValueRule"] = "";

            NewRow["SelObjectsBy_ObjectSpecSelRule"] = SelObjectsBy_ObjectSpecSelRule_enum.NotInUse;
            NewRow["SelObjectsBy_ObjectSpecSelRule_IncObjTypes"] = "";

            ProcessGroup ActivProcGroupToSet = null;
            Int32 ActivProcGroupCount = 0;
            // Trace: with group A active and B inactive, the count is 1 at A, so A is picked and
            // kept through B. A later active group C raises the count to 2 and clears the pick for
            // good, because the count never goes back down.
            foreach (var CurrProcessGroup in GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroups)
            {
                if (CurrProcessGroup.Active)
                {
                    ActivProcGroupCount += 1;
                }

                // This check also runs for inactive groups, but only an active group is taken as
                // the selection.
                if (ActivProcGroupCount == 1)
                {
                    if (CurrProcessGroup.Active) ActivProcGroupToSet = CurrProcessGroup;
                }
                else
                {
                    ActivProcGroupToSet = null;
                }
            }

            if (!(ActivProcGroupToSet == null))
            {
                NewRow["ProcStateCol"] = ActivProcGroupToSet.ProcStateCol;
                

            }
            NewRow["SelObjectsBy_MinComponents"] = "0";
            NewRow["SelObjectsBy_MaxComponents"] = "6000";
            string DefaultString_lo = "10";
            // Enum members are stored as strings here, while the reader converts these columns
            // back through an integer.
            NewRow["SelObjectsBy_MultiSiteObjects"] = JF_Tools.CTypeTryDefault<string>(SelObjectsBy_MultiSObj_enum.S_Obj, ref DefaultString_lo);
            DefaultString_lo = "1";
            NewRow["SelObjectsBy_PFM"] = JF_Tools.CTypeTryDefault<string>(SelObjectsBy_PFM_enum.PFM_Ignor, ref DefaultString_lo);
            NewRow["JobPacket_JobSumObjectCount"] = DBNull.Value;
            NewRow["JobPacket_JobSumCompCountUnique"] = DBNull.Value;
            NewRow["JobPacket_ContainOnlyObjOfDiffrentI"] = false;
            NewRow["SelObjectsBy_Status"] = "";
            NewRow["SelObjectsBy_SaveVersion"] = "";
            NewRow["Note"] = NoteDefaultNewValueIncChangeInfo();

            NewRow["AddAdditional_Data"] = AddAdditional_Data_enum.NotInUse.ToString();
            NewRow["SelObjectsBy_SQLScript_YN"] = false;

            // A default-constructed extended configuration is serialized, so new rows carry XML
            // that the reader will deserialize.
            NewRow["ExtendedConfig1_xml"] = JF_Tools.ObjectToXml<JobControlRule_cls.ExtendedConfig1_cls>(new JobControlRule_cls.ExtendedConfig1_cls());
        }

        #endregion
        //------------------------------------------------------------------------
        // Clear and Reload
        public void JobControlRules_tbl_ReadNewFromDB_via_ClearAndReload()
        {
            // Clear drops every local row, including unsaved edits, before the table is refilled.
            JobControlRules_tbl.Clear();
            JobControlRules_tbl_reload();
        }

        #region =============================== JobControl and Job ================================


        /// <summary>
        /// Clear & Reload all JobSettings
        /// </summary>
        /// <param name="ProcessGroupsReload_p">Also reload the process groups</param>
        public void JobControl_AllSettings_ReadNewFromDB_via_ClearAndReload(bool ProcessGroupsReload_p)
        {

            // Refreshes sites, scripts, computers and rules in that order. With
            // ProcessGroupsReload_p the process group table is reloaded and the global
            // ProcessGroupSettings and ProcStateCol value list are rebuilt from it; the new-row
            // handler then uses those settings for its ProcStateCol default.
            Sites_tbl_ReadNewFromDB_via_ClearAndReload();
            JobScripts_tbl_ReadNewFromDB_via_ClearAndReload();
            JobComputers_tbl_ReadNewFromDB_ViaClearAndReload();
            JobControlRules_tbl_ReadNewFromDB_via_ClearAndReload();

            if (ProcessGroupsReload_p)
            {
                ProcessGroups_tbl_reload();
                GlobalInststances.MyAppl_ProcessGroupSettings = new ProcessGroupSettings(ProcessGroupsLoadFromDB());
                GlobalInststances.JobControl_ProcStateCol_ValueList_fill(GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroups);
            }
        }

        /// <summary>
        /// Same sequence as the clear-and-reload variant but without clearing; with the flag only
        /// the process group table is reloaded, and the global ProcessGroupSettings are not
        /// rebuilt.
        /// </summary>
        public void JobControl_AllSettings_ReadNewFromDB_via_Reload(bool ProcessGroupsReload_p)
        {

            Sites_tbl_reload();
            JobScript_tbl_reload();
            JobComputers_tbl_reload();
            JobControlRules_tbl_reload();

            if (ProcessGroupsReload_p)
            {
                ProcessGroups_tbl_reload();
            }
        }

        /// <summary>
        /// Refreshes only computers, rules and scripts, leaving sites and process groups as they
        /// are.
        /// </summary>
        public void JobControl_Settings_ReadNewFromDB_via_Reload()
        {

            JobComputers_tbl_reload();
            JobControlRules_tbl_reload();
            JobScript_tbl_reload();

        }
        #endregion

    }
}
