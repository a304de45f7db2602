/*
 * Stores Solid Edge document data for one job-manager object in the database and reads it back.
 * Adding first removes the object's old external-data row and inserts a new one built as a single
 * SQL text. For CYRETIX types it then replaces the assembly reference rows in batches, and finally
 * copies key properties onto the object's Objects_tbl row. Reading loads the stored properties and
 * reference rows, and for DFT types it takes the properties of a master object found by document
 * number and revision. Each step logs its SQL and outcome into the shared dbCommandsDebug builder,
 * which public entry points reset and private helpers append to, and failures return a
 * JF_Return_cls tagged with a numeric result code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
// start Externaldata table handling
namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls : IDisposable
    {
        /*###########################################################################################
        ' SolidEdge_ExternalData_tbl
        '###########################################################################################*/
        public JF_Return_cls SolidEdge_ExternalData_tblAddToDB(ref SolidEdge_cls SolidEdge_Obj_p)
        {
            // Public entry points start a fresh log, and the private helpers called below append
            // to this same builder. On failure the returned ExitMsg therefore holds every
            // statement run in this call.
            dbCommandsDebug = new StringBuilder();
            // first delete old data if exist
            JF_Return_cls jf_return = SolidEdge_ExternalData_tbl_DeleteEntriesOfObject(SolidEdge_Obj_p.JobMgrObjectDataObj.Objects_tbl_ID);
            // The old row is removed before the insert, so calling this again for the same object
            // replaces its data rather than adding to it.
            if (jf_return.ResultIsEverythingOk == false)
            {
                // Codes 401 to 406 show which step of this method failed: delete, insert,
                // reference delete, child-ID step, reference import and Objects_tbl update.
                jf_return.ResultCodeAsString = "401";
                return jf_return;
            }
            // job object dataset
            DbCommand cmd = this.CreateCommandNew();
            cmd.CommandType = CommandType.Text;
            StringBuilder SbCommand = new StringBuilder();
            // The column order here must match the order of the values appended below, 36 in all.
            SbCommand.Append("INSERT INTO SolidEdge_ExternalData_tbl (JobMgrObjectTbl_ID, File_DPNE, File_NE, File_DP, File_E, DocumentNumber, RevisionID, VersionSequence, VersionType, ProjectName, PartVolume,Finishing_Top,Finishing_Base,Material,Mass,ReferencePart,Subzerotreatment,SurfaceArea,Treatment,X_LEN,Y_LEN,Z_LEN,CreationDate,OwningUser,OwningGroup,ProjectID,PartNature,Subject,Category,Keywords,Title,Author,ItemPUID,ItemRevPUID,DatasetPUID,NamedRefPUID) VALUES ");
            // Only the four File_* values fall back to an empty string on null; every other text
            // property goes straight to SaveSQLStringGet and so has to be non-null. Null numeric
            // properties become SQL NULL. Otherwise their text form has commas replaced by dots,
            // so a value printed as 12,5 under a comma-decimal culture is sent as CAST('12.5' AS
            // FLOAT). CreationDate is written with the class's DateTimeFormat, or NULL when it has
            // no value.
            SbCommand.Append("("
                + string.Format("'{0}',", SolidEdge_Obj_p.JobMgrObjectDataObj.Objects_tbl_ID.ToString())
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.File_DPNE ?? ""))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.File_NE ?? ""))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.File_DP ?? ""))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.File_E ?? ""))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.DocumentNumber))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.RevisionID))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.VersionSequence))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.VersionType))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ProjectName))
                + (SolidEdge_Obj_p.SolidEdgeProperties.PartVolume != null ? string.Format("CAST('{0}' AS FLOAT),", SolidEdge_Obj_p.SolidEdgeProperties.PartVolume.ToString().Replace(",", ".")) : "NULL,")
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Finishing_Top))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Finishing_Base))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Material))
                + (SolidEdge_Obj_p.SolidEdgeProperties.Mass != null ? string.Format("CAST('{0}' AS FLOAT),", SolidEdge_Obj_p.SolidEdgeProperties.Mass.ToString().Replace(",", ".")) : "NULL,")
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ReferencePart))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Subzerotreatment))
                + (SolidEdge_Obj_p.SolidEdgeProperties.SurfaceArea != null ? string.Format("CAST('{0}' AS FLOAT),", SolidEdge_Obj_p.SolidEdgeProperties.SurfaceArea.ToString().Replace(",", ".")) : "NULL,")
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Treatment))
                + (SolidEdge_Obj_p.SolidEdgeProperties.X_LEN != null ? string.Format("CAST('{0}' AS FLOAT),", SolidEdge_Obj_p.SolidEdgeProperties.X_LEN.ToString().Replace(",", ".")) : "NULL,")
                + (SolidEdge_Obj_p.SolidEdgeProperties.Y_LEN != null ? string.Format("CAST('{0}' AS FLOAT),", SolidEdge_Obj_p.SolidEdgeProperties.Y_LEN.ToString().Replace(",", ".")) : "NULL,")
                + (SolidEdge_Obj_p.SolidEdgeProperties.Z_LEN != null ? string.Format("CAST('{0}' AS FLOAT),", SolidEdge_Obj_p.SolidEdgeProperties.Z_LEN.ToString().Replace(",", ".")) : "NULL,")
                + (SolidEdge_Obj_p.SolidEdgeProperties.CreationDate != null ? string.Format("'{0}',", SolidEdge_Obj_p.SolidEdgeProperties.CreationDate.Value.ToString(DateTimeFormat)) : "NULL,")
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.OwningUser))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.OwningGroup))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ProjectID))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.PartNature))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Subject))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Category))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Keywords))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Title))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.Author))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ItemPUID))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ItemRevPUID))
                + string.Format("'{0}',", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.DatasetPUID))
                + string.Format("'{0}'", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.NamedRefPUID))
                + ");");
            cmd.CommandText = SbCommand.ToString();
            dbCommandsDebug.AppendLine("");
            dbCommandsDebug.AppendLine("SQL to add entry to SolidEdge_ExternalData_tbl:");
            dbCommandsDebug.AppendLine(cmd.CommandText);
            // The insert goes through cmdExecuteScalar, whose JF_Return_cls result decides between
            // the error path and the follow-up steps.
            jf_return = cmdExecuteScalar(cmd);
            cmd = null;
            // On failure the log is extended with any message and exception, then returned whole
            // as ExitMsg, replacing the message that cmdExecuteScalar set.
            if (jf_return.ResultIsEverythingOk == false)
            {
                dbCommandsDebug.AppendLine("Execute: ERR");
                if (jf_return.ExitMsgExist == true)
                { dbCommandsDebug.AppendLine(jf_return.ExitMsg); }
                if (jf_return.Ex != null)
                { dbCommandsDebug.AppendLine(jf_return.Ex.ToString()); }
                jf_return.ResultCodeAsString = "402";
                jf_return.ExitMsg = dbCommandsDebug.ToString();

                return jf_return;
            }
            else
            {
                // Only after the external-data row is in do the dependent steps run, so a failed
                // insert leaves references and Objects_tbl untouched by this call.
                dbCommandsDebug.AppendLine("Execute: OK");
                // Assembly reference rows are rebuilt only for the CYRETIX type; other types go
                // straight to the Objects_tbl update.
                if (SolidEdge_Obj_p.SolidEdgeType == VALSALOR.PlmJobManager.JobServer.SolidEdgeTypeEnum.CYRETIX)
                {
                    // Old reference rows for this parent are cleared first, so the batch inserts
                    // below do not add to a previous set.
                    jf_return = SolidEdge_AssebmlyReferences_tbl_DeleteEntriesOfObject(SolidEdge_Obj_p.JobMgrObjectDataObj.Objects_tbl_ID);
                    if (jf_return.ResultIsEverythingOk == false)
                    {
                        jf_return.ResultCodeAsString = "403";
                        return jf_return;
                    }
                    // This runs before the import, whose INSERT writes each reference's
                    // ChildJMObjectTbl_ID and writes NULL for any still equal to Guid.Empty.
                    jf_return = this.SolidEdge_AssebmlyReferences_GetJobMgrChild_IDs(ref SolidEdge_Obj_p);
                    if (jf_return.ResultIsEverythingOk == false)
                    {
                        jf_return.ResultCodeAsString = "404";
                        return jf_return;
                    }
                    // The import sets its own code 405 and full log on failure; this line sets the
                    // same code again.
                    jf_return = this.SolidEdge_AssemblyReferences_tbl_ImportReferences(ref SolidEdge_Obj_p);
                    if (jf_return.ResultIsEverythingOk == false)
                    {
                        jf_return.ResultCodeAsString = "405";
                        return jf_return;
                    }
                }
                // Runs for every type once the external-data row is stored, copying the main
                // properties onto the object's Objects_tbl row.
                jf_return = SolidEdgeProps_IntoJobMgrDB(ref SolidEdge_Obj_p);
                if (jf_return.ResultIsEverythingOk == false)
                {
                    jf_return.ResultCodeAsString = "406";
                    return jf_return;
                }
            }

            // On success the result is the one returned by the last step that ran.
            return jf_return;
        }

        /// <summary>
        /// SolidEdge data update PUIDs
        /// </summary>
        public JF_Return_cls SolidEdge_ExternalData_tblUpdatePUIDs(ref SolidEdge_cls SolidEdge_Obj_p)
        {
            // Updates only the four PUID columns of the existing external-data row. An UPDATE
            // inserts nothing, so an object without a row stays without one.
            dbCommandsDebug = new StringBuilder();
            // job object dataset
            DbCommand cmd = this.CreateCommandNew();
            cmd.CommandType = CommandType.Text;
            StringBuilder SbCommand = new StringBuilder();
            SbCommand.Append("UPDATE SolidEdge_ExternalData_tbl SET ");
            SbCommand.Append(string.Format("ItemPUID = '{0}', ", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ItemPUID)));
            SbCommand.Append(string.Format("ItemRevPUID = '{0}', ", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.ItemRevPUID)));
            SbCommand.Append(string.Format("DatasetPUID = '{0}', ", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.DatasetPUID)));
            SbCommand.Append(string.Format("NamedRefPUID = '{0}' ", this.SaveSQLStringGet(SolidEdge_Obj_p.SolidEdgeProperties.NamedRefPUID)));
            // The row is selected by the object's Guid in text form, the same key the insert
            // writes into JobMgrObjectTbl_ID.
            SbCommand.Append(string.Format("WHERE JobMgrObjectTbl_ID = '{0}'", SolidEdge_Obj_p.JobMgrObjectDataObj.Objects_tbl_ID.ToString()));
            cmd.CommandText = SbCommand.ToString();
            dbCommandsDebug.AppendLine("");
            dbCommandsDebug.AppendLine("SQL to update SolidEdge_ExternalData_tbl PUIDs:");
            dbCommandsDebug.AppendLine(cmd.CommandText);
            JF_Return_cls jf_return = cmdExecuteScalar(cmd);
            cmd = null;
            if (jf_return.ResultIsEverythingOk == false)
            {
                dbCommandsDebug.AppendLine("Execute: ERR");
                if (jf_return.ExitMsgExist == true)
                { dbCommandsDebug.AppendLine(jf_return.ExitMsg); }
                if (jf_return.Ex != null)
                { dbCommandsDebug.AppendLine(jf_return.Ex.ToString()); }
                // 412 marks a failed PUID update; on success cmdExecuteScalar's result is returned
                // as it came.
                jf_return.ResultCodeAsString = "412";
                jf_return.ExitMsg = dbCommandsDebug.ToString();

                return jf_return;
            }
            else
            {
                dbCommandsDebug.AppendLine("Execute: OK");
                return jf_return;
            }
        }

        // support function to remove critical string parts for sql string
        private string SaveSQLStringGet(string SQLString_p)
        {
            // Doubles every single quote so the text stays inside its quoted SQL literal, e.g.
            // it's becomes it''s. The argument must be non-null, since calling Replace on a null
            // reference throws NullReferenceException.
            return SQLString_p.Replace("'", "''");
        }
        /// <summary>
        /// SolidEdge assembly relationship write into Jobmanager database
        /// </summary>
        private JF_Return_cls SolidEdge_AssemblyReferences_tbl_ImportReferences(ref SolidEdge_cls SolidEdge_obj_p)
        {
            // An object with no references runs no SQL and returns this fresh result with the log
            // as ExitMsg. Otherwise the result carries the outcome of the last batch run.
            JF_Return_cls JfReturnValue = new JF_Return_cls();

            // split references list in max 100 entries
            // because of table insert restriction
            if (SolidEdge_obj_p.SolidEdgeReferences.Count > 0)
            {
                // Each batch of at most 100 references becomes one multi-row INSERT. For 250
                // references the loop runs three times, with 100, 100 and 50 rows, and it stops at
                // the first batch that fails.
                foreach (List<SolidEdgeReference_cls> OneReferenceList in SplitListIntoMultipleLists(SolidEdge_obj_p.SolidEdgeReferences, 100))
                {
                    DbCommand cmd = this.CreateCommandNew();
                    cmd.CommandType = CommandType.Text;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT INTO SolidEdge_AssebmlyReferences_tbl (ParentJMObjectTbl_ID, ChildJMObjectTbl_ID, ParentFile_DPNE, ChildFile_DPNE, NatureLink) VALUES ");
                    List<SolidEdgeReference_cls> OneReferenceList100 = OneReferenceList;
                    foreach (SolidEdgeReference_cls OneChild in OneReferenceList100)
                    {
                        // Optional values are written as unquoted NULL: a child ID equal to
                        // Guid.Empty, or a file path that is null or empty. Values that are
                        // present are quoted, and paths are escaped.
                        string child_id = "NULL";
                        if (OneChild.ChildJMObjectTbl_ID != Guid.Empty)
                        { child_id = string.Format("'{0}'", OneChild.ChildJMObjectTbl_ID.ToString()); }
                        string parent_dpne = "NULL";
                        if (string.IsNullOrEmpty(OneChild.ParentFile_DPNE) == false)
                        { parent_dpne = string.Format("'{0}'", SaveSQLStringGet(OneChild.ParentFile_DPNE)); }
                        string child_dpne = "NULL";
                        if (string.IsNullOrEmpty(OneChild.ChildFile_DPNE) == false)
                        { child_dpne = string.Format("'{0}'", SaveSQLStringGet(OneChild.ChildFile_DPNE)); }
                        // ParentJMObjectTbl_ID is always quoted, and NatureLink is stored by its
                        // enum name, which SolidEdgeDataGetFromJobMgrDB parses back by name.
                        sb.Append(string.Format("('{0}',{1},{2},{3},'{4}')", OneChild.ParentJMObjectTbl_ID.ToString(), child_id,
                            parent_dpne, child_dpne, OneChild.NatureLink.ToString()));
                        // The last reference in the batch closes the statement with a semicolon
                        // and each earlier one is followed by a comma, e.g. three references give
                        // (...),(...),(...);.
                        if (object.ReferenceEquals(OneChild, OneReferenceList100.Last()))
                        {
                            sb.Append(";");
                        }
                        else
                        {
                            sb.Append(",");
                        }
                    }
                    // Guards against an empty batch, which would otherwise send a bare INSERT ...
                    // VALUES text; the caller's Count check and the splitter keep batches
                    // non-empty here.
                    if (OneReferenceList100.Count > 0)
                    {

                        cmd.CommandText = sb.ToString();
                        dbCommandsDebug.AppendLine("");
                        dbCommandsDebug.AppendLine("SQL to add entries to SolidEdge_AssebmlyReferences_tbl:");
                        dbCommandsDebug.AppendLine(cmd.CommandText);
                        JfReturnValue = cmdExecuteScalar(cmd);
                        if (JfReturnValue.ResultIsEverythingOk == false)
                        {
                            dbCommandsDebug.AppendLine("Execute: ERR");
                            if (JfReturnValue.ExitMsgExist == true)
                            { dbCommandsDebug.AppendLine(JfReturnValue.ExitMsg); }
                            if (JfReturnValue.Ex != null)
                            { dbCommandsDebug.AppendLine(JfReturnValue.Ex.ToString()); }
                            // The failing batch's code and full log are returned at once, and no
                            // later batch is attempted.
                            JfReturnValue.ResultCodeAsString = "405";
                            JfReturnValue.ExitMsg = dbCommandsDebug.ToString();
                            return JfReturnValue;
                        }
                        else
                        {
                            dbCommandsDebug.AppendLine("Execute: OK");
                        }
                    }
                    cmd = null;
                }
            }
            // ExitMsg carries the log even on success, so the caller sees every batch statement.
            JfReturnValue.ExitMsg = dbCommandsDebug.ToString();

            return JfReturnValue;
        }



        /// <summary>
        /// Split a list into several ones, based on number of entries
        /// </summary>
        /// <param name="input_p">input list</param>
        /// <param name="listSize_p">max list size (=amount of entries)</param>
        private List<List<SolidEdgeReference_cls>> SplitListIntoMultipleLists(List<SolidEdgeReference_cls> input_p, int listSize_p = 100)
        {
            // Output starts with one empty list, so an empty input returns a single empty list
            // rather than no list.
            List<List<SolidEdgeReference_cls>> OutputLists = new List<List<SolidEdgeReference_cls>>();
            List<SolidEdgeReference_cls> OneList = new List<SolidEdgeReference_cls>();
            OutputLists.Add(OneList);
            foreach (SolidEdgeReference_cls OneEntry in input_p)
            {
                // A new list is opened only when the current one is full and another entry
                // arrives, so no trailing empty list is created: 100 entries give one list, and
                // 101 give lists of 100 and 1.
                if (OneList.Count >= listSize_p)
                {
                    OneList = new List<SolidEdgeReference_cls>();
                    OutputLists.Add(OneList);
                }
                // Entries keep their input order across the lists.
                OneList.Add(OneEntry);
            }
            return OutputLists;
        }

        /// <summary>
        /// Take SolidEdge properties in Jobmanager and save them to the Jobmanager object. (Objects_tbl definitive object table)
        /// </summary>
        /// <param name="SolidEdge_obj_p">SolidEdge object</param>
        private JF_Return_cls SolidEdgeProps_IntoJobMgrDB(ref SolidEdge_cls SolidEdge_obj_p)
        {
            // Appends to the caller's dbCommandsDebug without resetting it, so it must run after a
            // method has created the builder, as SolidEdge_ExternalData_tblAddToDB does.
            DbCommand cmd = this.CreateCommandNew();
            cmd.CommandType = CommandType.Text;
            StringBuilder sb = new StringBuilder();
            SolidEdgeProperties_cls SE = SolidEdge_obj_p.SolidEdgeProperties;
            sb.Append("Update Objects_tbl SET ");
            // ObjectName joins document number and revision with a slash, e.g. A100 and B give
            // 'A100/B'. The same two values also fill ObjectAttr01 and ObjectAttr02.
            sb.Append(string.Format("ObjectName = '{0}/{1}', ", SaveSQLStringGet(SE.DocumentNumber), SaveSQLStringGet(SE.RevisionID)));
            sb.Append(string.Format("ObjectAttr01 = '{0}', ", SaveSQLStringGet(SE.DocumentNumber)));
            sb.Append(string.Format("ObjectAttr02 = '{0}', ", SaveSQLStringGet(SE.RevisionID)));
            sb.Append(string.Format("ObjectAttr03 = '{0}', ", SaveSQLStringGet(SE.VersionSequence)));
            sb.Append(string.Format("ObjectAttr04 = '{0}', ", SaveSQLStringGet(SE.VersionType)));
            // Both branches carry the trailing comma inside the format, giving either a quoted
            // date or a bare NULL followed by ', '.
            sb.Append(string.Format("ObjectCreateDate = {0}", SolidEdge_obj_p.SolidEdgeProperties.CreationDate != null ? string.Format("'{0}', ", SolidEdge_obj_p.SolidEdgeProperties.CreationDate.Value.ToString(DateTimeFormat)) : "NULL, "));
            sb.Append(string.Format("ObjectOwner = '{0}', ", SaveSQLStringGet(SE.OwningUser)));
            sb.Append(string.Format("ObjectGroup = '{0}', ", SaveSQLStringGet(SE.OwningGroup)));
            sb.Append(string.Format("ObjectPrjIds = '{0}', ", SaveSQLStringGet(SE.ProjectID)));
            // The five assembly counts are written unquoted as numbers and only for CYRETIX, so
            // other types leave those columns as they were.
            if (SolidEdge_obj_p.SolidEdgeType == SolidEdgeTypeEnum.CYRETIX)
            {
                sb.Append(string.Format("ObjectUgMaster_APLevels = {0}, ", SolidEdge_obj_p.JobMgrObjectDataObj.ObjectUgMaster_APLevels));
                sb.Append(string.Format("ObjectUgMaster_Lev1CompN = {0}, ", SolidEdge_obj_p.JobMgrObjectDataObj.ObjectUgMaster_Lev1CompN));
                sb.Append(string.Format("ObjectUgMaster_Lev1CompUniqueN = {0}, ", SolidEdge_obj_p.JobMgrObjectDataObj.ObjectUgMaster_Lev1CompUniqueN));
                sb.Append(string.Format("ObjectUgMaster_CompCountUnique = {0}, ", SolidEdge_obj_p.JobMgrObjectDataObj.ObjectUgMaster_CompCountUnique));
                sb.Append(string.Format("ObjectUgMaster_CompCount = {0}, ", SolidEdge_obj_p.JobMgrObjectDataObj.ObjectUgMaster_CompCount));
            }
            // ObjectDescription is the last assignment and has no trailing comma, so any column
            // added after it must add one.
            sb.Append(string.Format("ObjectDescription = '{0}' ", SaveSQLStringGet(SE.Title)));
            // Objects_tbl is matched on Id, using the same object Guid that the external-data
            // table holds as JobMgrObjectTbl_ID.
            sb.Append(string.Format("WHERE Id = '{0}'", SolidEdge_obj_p.JobMgrObjectDataObj.Objects_tbl_ID.ToString()));
            SE = null;
            cmd.CommandText = sb.ToString();
            dbCommandsDebug.AppendLine("");
            dbCommandsDebug.AppendLine("SQL to import Solid Edge Properties into JobManager DB:");
            dbCommandsDebug.AppendLine(cmd.CommandText);
            JF_Return_cls jf_return = cmdExecuteScalar(cmd);
            if (jf_return.ResultIsEverythingOk == false)
            {
                dbCommandsDebug.AppendLine("Execute: ERR");
                if (jf_return.ExitMsgExist == true)
                { dbCommandsDebug.AppendLine(jf_return.ExitMsg); }
                if (jf_return.Ex != null)
                { dbCommandsDebug.AppendLine(jf_return.Ex.ToString()); }
                // 406 is set here and again by SolidEdge_ExternalData_tblAddToDB, so the caller
                // sees the same code either way.
                jf_return.ResultCodeAsString = "406";
                jf_return.ExitMsg = dbCommandsDebug.ToString();
                return jf_return;
            }
            else
            {
                dbCommandsDebug.AppendLine("Execute: OK");
                cmd = null;
                return jf_return;
            }

        }
        /// <summary>
        /// Solid edge data get from Jobmanager database
        /// </summary>
        public JF_Return_cls SolidEdgeDataGetFromJobMgrDB(ref SolidEdge_cls SolidEdge_obj_p)
        {
            // Resets the shared log, then fills the passed object in place: properties first, then
            // references, then the item-revision properties.
            dbCommandsDebug = new StringBuilder();
            JF_Return_cls jf_return = new JF_Return_cls();
            // Properties are loaded into the object's own SolidEdgeProperties by ref. A failure is
            // returned as it comes, with no log text or result code added here.
            jf_return = SolidEdgePropsFromDBGet(SolidEdge_obj_p.JobMgrObjectDataObj.Objects_tbl_ID,
                ref SolidEdge_obj_p.SolidEdgeProperties);
            if (jf_return.ResultIsEverythingOk == false) { return jf_return; }
            // now get references
            DbDataReader DBREf = null;
            // get SolidEdge assembly references
            DbDataAdapter DBAdapter = this.CreateDataAdapterNew();
            // Selects every reference row whose parent is this object; rows where this object is
            // only the child are not read.
            DBAdapter.SelectCommand = this.CreateCommandNew(CommandType.Text,
                string.Format("Select * from SolidEdge_AssebmlyReferences_tbl where ParentJMObjectTbl_ID = '{0}'",
                SolidEdge_obj_p.JobMgrObjectDataObj.Objects_tbl_ID.ToString()));
            dbCommandsDebug.AppendLine("");
            dbCommandsDebug.AppendLine("function to get solid reference data from Jobmanager database:");
            dbCommandsDebug.AppendLine(DBAdapter.SelectCommand.CommandText);
            // Rows are read before the result is checked. The loop only needs a non-null reader,
            // and the error branch below runs afterwards.
            jf_return = cmdExecuteReader(ref DBREf, DBAdapter.SelectCommand);

            // get references
            while (DBREf != null && DBREf.Read())
            {

                SolidEdgeReference_cls OneREference = new SolidEdgeReference_cls();
                // Each default is passed by ref, so it is reset before every column to give each
                // conversion a fresh fallback.
                Guid EmptyGuid = Guid.Empty;
                OneREference.ParentJMObjectTbl_ID = JF_Tools.CTypeTryDefault(DBREf["ParentJMObjectTbl_ID"], ref EmptyGuid);
                EmptyGuid = Guid.Empty;
                OneREference.ChildJMObjectTbl_ID = JF_Tools.CTypeTryDefault(DBREf["ChildJMObjectTbl_ID"], ref EmptyGuid);
                string EmptyString = "";
                OneREference.ParentFile_DPNE = JF_Tools.CTypeTryDefault(DBREf["ParentFile_DPNE"], ref EmptyString);
                EmptyString = "";
                OneREference.ChildFile_DPNE = JF_Tools.CTypeTryDefault(DBREf["ChildFile_DPNE"], ref EmptyString);
                string NatureLinkDefault = SENatureLinkEnum.UNK.ToString();
                SENatureLinkEnum NatureLinkUnknown = SENatureLinkEnum.UNK;
                // NatureLink is read as text with UNK as the fallback, then parsed by name into
                // SENatureLinkEnum with UNK as the outer fallback. This matches the enum name the
                // import writes.
                OneREference.NatureLink = JF_Tools.CTypeTryDefault(Enum.Parse(typeof(SENatureLinkEnum), JF_Tools.CTypeTryDefault(DBREf["NatureLink"], ref NatureLinkDefault)), ref NatureLinkUnknown);
                // The list is created only when needed. Rows are appended to any references
                // already on the object, not put in their place.
                if (SolidEdge_obj_p.SolidEdgeReferences == null)
                    SolidEdge_obj_p.SolidEdgeReferences = new List<SolidEdgeReference_cls>();
                SolidEdge_obj_p.SolidEdgeReferences.Add(OneREference);
            }
            if (jf_return.ResultIsEverythingOk == false)
            {
                dbCommandsDebug.AppendLine("Execute: ERR");
                if (jf_return.ExitMsgExist == true)
                { dbCommandsDebug.AppendLine(jf_return.ExitMsg); }
                if (jf_return.Ex != null)
                { dbCommandsDebug.AppendLine(jf_return.Ex.ToString()); }
                // 901 marks a failed reference query, with the full log as ExitMsg.
                jf_return.ResultCodeAsString = "901";
                jf_return.ExitMsg = dbCommandsDebug.ToString();

                return jf_return;
            }
            else
            {
                dbCommandsDebug.AppendLine("Execute: OK");
                DBAdapter = null;
                DBREf = null;

                // Holds the properties used to build SolidEdgeItemRevProps: the object's own, or
                // the master's when the object is a draft with a master.
                SolidEdgeProperties_cls DraftSolidEdgeProperties = new SolidEdgeProperties_cls();
                // if type is draft, check master object
                if (SolidEdge_obj_p.SolidEdgeType == SolidEdgeTypeEnum.DFT)
                {
                    dbCommandsDebug.AppendLine("SolidEdge Type is draft, check if there is an master object!");
                    Guid MasterObjectJMGuid = new Guid();
                    // The master is looked up by the draft's document number and revision, and a
                    // failure here is returned unchanged.
                    jf_return = SolidEdgeMasterObjGet(ref MasterObjectJMGuid, SolidEdge_obj_p.SolidEdgeProperties.DocumentNumber,
                        SolidEdge_obj_p.SolidEdgeProperties.RevisionID);
                    if (jf_return.ResultIsEverythingOk == false)
                    {
                        return jf_return;
                    }
                    // Guid.Empty means no master was found, so the draft's own properties are
                    // used.
                    if (MasterObjectJMGuid == Guid.Empty)
                    {
                        dbCommandsDebug.AppendLine("SolidEdge master object found [FALSE]");
                        DraftSolidEdgeProperties = SolidEdge_obj_p.SolidEdgeProperties;
                    }
                    else
                    {
                        dbCommandsDebug.AppendLine(string.Format("SolidEdge master object found [TRUE] [{0}]", MasterObjectJMGuid.ToString()));
                        // Master properties go into the separate object created above, so the
                        // draft's own SolidEdgeProperties stay untouched.
                        jf_return = SolidEdgePropsFromDBGet(MasterObjectJMGuid,
               ref DraftSolidEdgeProperties);
                        if (jf_return.ResultIsEverythingOk == false)
                        {
                            dbCommandsDebug.AppendLine(string.Format("Error on getting SolidEdgePropsFromDBGet for Draft Master Object [{0}]", MasterObjectJMGuid.ToString()));
                            // 904 marks a failed load of the master's properties.
                            jf_return.ResultCodeAsString = "904";
                            return jf_return;
                        }
                    }
                }
                else
                {
                    // Non-draft types always use their own properties for the item-revision view.
                    DraftSolidEdgeProperties = SolidEdge_obj_p.SolidEdgeProperties;
                }
                // draft solid edge master object
                SolidEdge_obj_p.SolidEdgeItemRevProps = new SolidEdge_IR_Properties_cls(ref DraftSolidEdgeProperties);

                // ExitMsg carries the full read log on success as well, including the master
                // lookup lines for drafts.
                jf_return.ExitMsg = dbCommandsDebug.ToString();
                return jf_return;
            }

        }
    }
}
