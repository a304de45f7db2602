/*
 * Keeps an in-memory copy of the JobComputers_tbl database table inside the shared DataSet_Obj,
 * and maps its rows to and from JobComputer_cls objects. The JobComputers_tbl property loads the
 * table on first use; the lookups by name or Id, the reload and the save all work through that one
 * DataTable and its adapter. Client reports go through JobComputers_tbl_ComputerData_AddUpdateGet,
 * which finds or creates the row, merges the non-empty fields, saves and returns a fresh object.
 * The same partial class also runs a stored procedure that imports Datasets_and_Irs with up to
 * three attempts, and wraps the object-group operations so that errors are logged and then
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using VALSALOR.PlmJobManager.JobServer.ObjectGrouping;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NLog;

namespace VALSALOR.PlmJobManager.JobServer
{
public partial class MyAppl_DataSource_cls : IDisposable
{
/// <summary>
/// Lazily built table: the first call creates the adapter, fills the table and sets the captions;
/// later calls only return the cached JobComputers_tbl_lp, so the captions and adapter are set up
/// once per DataSet.
/// </summary>
public DataTable JobComputers_tbl
{
    get
    {
        DataColumnCollection _tmpDtTbCol;
        // check if table(datatable) is in DataSet_Obj
        // if not add to Dataset_Obj
        // else exit immediately
        if (DataSet_Obj.Tables.Contains("JobComputers_tbl") == false)
        {
            JobComputers_tbl_dbAdap = CreateDataAdapterNew();
            // The select reads every column, so the adapter's schema and the column names used by
            // the caption block and the row mapper all come from the database table itself.
            JobComputers_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, "select * from JobComputers_tbl");
            // Attaching a command builder to the adapter lets DbDataAdapter.Update generate
            // insert, update and delete commands from the select, which JobComputers_tbl_update
            // depends on.
            DbCommandBuilder _tmpB = DbProviderFactory_Obj.CreateCommandBuilder();
            _tmpB.DataAdapter = JobComputers_tbl_dbAdap;
            JobComputers_tbl_lp = DataSet_Obj.Tables.Add("JobComputers_tbl");
            // The fill helper takes the table by ref, so a local is passed and the possibly
            // replaced reference is written back into the field.
            DataTable _tmpTbl = JobComputers_tbl_lp;
            dbAdapFillDataTable(ref JobComputers_tbl_dbAdap, ref _tmpTbl);
            JobComputers_tbl_lp = _tmpTbl;
            _tmpDtTbCol = JobComputers_tbl_lp.Columns;
            {
                // DataColumnCollection returns null for an unknown name, so each column named here
                // must exist in the table or the caption assignment throws.
                _tmpDtTbCol["ComputerName"].Caption = "C.Name";
                _tmpDtTbCol["ComputerFQDN"].Caption = "C.FQDN";
                _tmpDtTbCol["ComputerAktiv"].Caption = "C.Aktiv";
                _tmpDtTbCol["IP"].Caption = "C.IPAdr.";
                _tmpDtTbCol["TcSiteId_Default_id_IsRefTo_Sites_tbl_id"].Caption = "C.works.for.Site";
                _tmpDtTbCol["ComputerDescription"].Caption = "Org.Desc.";
                _tmpDtTbCol["ComputerAssignment"].Caption = "Org.Roll";
                _tmpDtTbCol["Order"].Caption = "Org.Order";
                _tmpDtTbCol["Group"].Caption = "Org.Group";
                _tmpDtTbCol["Notice"].Caption = "Org.Notice";
                _tmpDtTbCol["Place"].Caption = "Org.Place";
                _tmpDtTbCol["TimeSchedule"].Caption = "J.Schedule";
                _tmpDtTbCol["LastConnectionDateTimeLocal"].Caption = "J.last con.time.local";
                _tmpDtTbCol["LastConnectionDateTimeGMT"].Caption = "J.last con.time.GMT";
                _tmpDtTbCol["JobStateInfoCur"].Caption = "J.last Info";
                _tmpDtTbCol["JobControlActivInfo"].Caption = "J.Ctrl.Activ Info";
                _tmpDtTbCol["SelObjectsBy_Volume"].Caption = "J.Rule.sel.O.Vol !OverWr!";
                _tmpDtTbCol["SelObjectsBy_Group"].Caption = "J.Rule.sel.O.Group !OverWr!";
                _tmpDtTbCol["JobRulesName_Filter"].Caption = "J.Rule.filter by:'J.JobName'";
                _tmpDtTbCol["OS"].Caption = "Os.System";
                _tmpDtTbCol["Memory"].Caption = "C.Memory";
                _tmpDtTbCol["CPUMhz"].Caption = "C.CPU";
                _tmpDtTbCol["NxVersion"].Caption = "Sw.Nx.Ver";
                _tmpDtTbCol["TcVersion"].Caption = "Sw.Tc.Ver";
                _tmpDtTbCol["TcUser"].Caption = "Tc.User";
                _tmpDtTbCol["TcPassword"].Caption = "Tc.Passw.";
                _tmpDtTbCol["TcPasswordFile"].Caption = "Tc.Passw.File";
                // change ini depend headers captions
                _tmpDtTbCol["Custom01"].Caption = SettingsAccess.MyAppl_Settings.ServerSettings.JobComputers_DataCol_Custom01HeaderText;
                _tmpDtTbCol["Custom02"].Caption = SettingsAccess.MyAppl_Settings.ServerSettings.JobComputers_DataCol_Custom02HeaderText;
                _tmpDtTbCol["Custom03"].Caption = SettingsAccess.MyAppl_Settings.ServerSettings.JobComputers_DataCol_Custom03HeaderText;
                _tmpDtTbCol["Custom04"].Caption = SettingsAccess.MyAppl_Settings.ServerSettings.JobComputers_DataCol_Custom04HeaderText;
                _tmpDtTbCol["ID"].Caption = "zz.ID";
                _tmpDtTbCol["System_CPUUtilization"].Caption = "C.CPU.Utilization";
                _tmpDtTbCol["System_MemoryUsage"].Caption = "C.Memory.Usage";
                _tmpDtTbCol["JCRuntimeDuration"].Caption = "C.JC.Runtime";
            }
        }
        // return the found table(datatable) from DataSet_Obj
        return JobComputers_tbl_lp;
    }
}
/// <summary>
/// Fills defaults into a row created through the table's NewRow, for example from a grid.
/// </summary>
private void JobComputers_tbl_DataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
{
    // handels the creation of new rows by DataGrid

    // new guid
    e.Row["id"] = System.Guid.NewGuid();
    // The placeholder name takes two hex characters from a fresh Guid string: for "3f2504e0-..."
    // Substring(1, 2) gives "f2", so the name becomes "CoN?-f2".
    e.Row["ComputerName"] = $"CoN?-{System.Guid.NewGuid().ToString().Substring(1, 2)}";
    e.Row["TcUser"] = SettingsAccess.MyAppl_Settings.ServerSettings.JobServer_TCUserDefault;
    e.Row["TcPassword"] = SettingsAccess.MyAppl_Settings.ServerSettings.JobServer_TCUserPasswordDefault;
    e.Row["ComputerAktiv"] = false;
    // Both connection times start at JF_DateReset, which is the value AddUpdateGet and the row
    // mapper treat as "no time set".
    e.Row["LastConnectionDateTimeLocal"] = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
    e.Row["LastConnectionDateTimeGMT"] = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
    e.Row["ComputerAssignment"] = "JobClient";
    e.Row["Notice"] = $"New:[{System.DateTime.Now.ToShortDateString()}]";
    // Builds on the Notice set just before, so the state info starts with the same "New:[date]"
    // text.
    e.Row["JobStateInfoCur"] = e.Row["Notice"].ToString() + " add to JobClient list. #toDo: Please setup JobClient settings.";
    e.Row["TimeSchedule"] = SettingsAccess.MyAppl_Settings.ServerSettings.MyAppl_JobComputerTimeSchedule_Template;
}
/// <summary>
/// Writes all pending row changes to the database and then reloads. ReturnBol starts true and is
/// set to false by either step failing.
/// </summary>
public JF_Return_cls JobComputers_tbl_update()
{
    JF_Return_cls _tmpRet;
    _tmpRet = new JF_Return_cls();
    _tmpRet.ReturnBol = true;
    // update 
    try
    {
        JobComputers_tbl_dbAdap.Update(this.JobComputers_tbl);
    }
    catch (Exception exc)
    {
        // A failed update does not stop the reload below, and if the reload also fails its
        // exception replaces this one in Ex.
        _tmpRet.ExUp = true;
        _tmpRet.Ex = exc;
        _tmpRet.ReturnBol = false;
    }
    // reload. Because of the inernal autokeyfunction we have to reload the table
    try
    {
        this.JobComputers_tbl_reload();
    }
    catch (Exception exc)
    {
        _tmpRet.ExUp = true;
        _tmpRet.Ex = exc;
        _tmpRet.ReturnBol = false;
    }

    return _tmpRet;
}
/// <summary>
/// With an adapter present, the cached table is refilled. Without one, reading the property runs
/// the first-time load instead, so either branch leaves a filled table.
/// </summary>
public void JobComputers_tbl_reload()
{
    if (!(JobComputers_tbl_dbAdap == null))
    {
        DataTable _tmpTbl = this.JobComputers_tbl;
        dbAdapFillDataTable(ref JobComputers_tbl_dbAdap, ref _tmpTbl);
    }
    else
    {
        var discard = this.JobComputers_tbl;
    }
}
/// <summary>
/// Merges a client computer's reported data into its table row and returns the row as it stands
/// after saving. ComputerName must not be null, since Trim is called on it.
/// </summary>
public JobComputer_cls JobComputers_tbl_ComputerData_AddUpdateGet(JobComputer_cls ClientComputer_p)
{
    JobComputer_cls functionReturnValue;
    // A blank or whitespace-only name skips all table access and returns the input object
    // unchanged.
    if (ClientComputer_p.ComputerName.Trim() == "")
        functionReturnValue = ClientComputer_p;
    else
    {
        {
            // Reloading first lets the name lookup see rows that other processes added, so a known
            // computer is not added a second time.
            this.JobComputers_tbl_reload();
            // An unknown name gets a new row, added with state Added, so a first report from a
            // client registers that computer.
            var var_JobComputer_clsThisDataRow = this.JobComputer_tbl_GetComputerNameDataRow(ClientComputer_p.ComputerName);
            var selectedClientComputer = ClientComputer_p;
            // A time equal to JF_DateReset means the client sent no time, so the stored value is
            // kept.
            if (DateTime.Compare(selectedClientComputer.LastConnectionDateTimeLocal, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) != 0)
                var_JobComputer_clsThisDataRow["LastConnectionDateTimeLocal"] = selectedClientComputer.LastConnectionDateTimeLocal;
            if (DateTime.Compare(selectedClientComputer.LastConnectionDateTimeGMT, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) != 0)
                var_JobComputer_clsThisDataRow["LastConnectionDateTimeGMT"] = selectedClientComputer.LastConnectionDateTimeGMT;
            // Both sides of the right-hand ?? are the empty string, so this copies JobStateInfoCur
            // only when it is neither null nor empty.
            if ((selectedClientComputer.JobStateInfoCur ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["JobStateInfoCur"] = selectedClientComputer.JobStateInfoCur;
            // These checks call Trim on each reported field, so the fields must be non-null. The
            // test uses the trimmed text, but the untrimmed value is the one stored.
            if ((selectedClientComputer.NxVersion.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["NxVersion"] = selectedClientComputer.NxVersion;
            if ((selectedClientComputer.TcVersion.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["TcVersion"] = selectedClientComputer.TcVersion;
            if ((selectedClientComputer.OS.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["OS"] = selectedClientComputer.OS;
            if ((selectedClientComputer.Memory.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["Memory"] = selectedClientComputer.Memory;
            if ((selectedClientComputer.CpuMhz.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["CPUMhz"] = selectedClientComputer.CpuMhz;
            if ((selectedClientComputer.IP.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["IP"] = selectedClientComputer.IP;
            if ((selectedClientComputer.ComputerDescription.Trim() ?? "") != ("" ?? ""))
                var_JobComputer_clsThisDataRow["ComputerDescription"] = selectedClientComputer.ComputerDescription.Replace("  ", " ");
            if (!string.IsNullOrEmpty(selectedClientComputer.System_CPUUtilization.Trim()))
                var_JobComputer_clsThisDataRow["System_CPUUtilization"] = selectedClientComputer.System_CPUUtilization;
            if (!string.IsNullOrEmpty(selectedClientComputer.System_MemoryUsage.Trim()))
                var_JobComputer_clsThisDataRow["System_MemoryUsage"] = selectedClientComputer.System_MemoryUsage;
            // Written without any emptiness check, unlike the fields above.
            var_JobComputer_clsThisDataRow["JCRuntimeDuration"] = selectedClientComputer.JCRuntimeDuration;
            // Only a new or changed row triggers the database save and reload; an untouched row
            // costs no write.
            if (var_JobComputer_clsThisDataRow.RowState != DataRowState.Unchanged)
                this.JobComputers_tbl_update();
            // The returned object is built from the row after the save, so it holds the stored
            // values, not only the reported ones.
            functionReturnValue = this.JobComputers_tbl_Get_JobComputer_Obj_by_ComputerDataRow(var_JobComputer_clsThisDataRow);
        }
    }
    return functionReturnValue;
}
/// <summary>
/// Looks up by Id through the table's DefaultView, optionally reloading first; returns null when no
/// row matches.
/// </summary>
public JobComputer_cls JobComputers_tbl_Get_JobComputer_Obj_by_ComputerId(string Id, bool JobComputers_tbl_reload)
{
    if (JobComputers_tbl_reload == true)
        this.JobComputers_tbl_reload();
    var JobComputers_tbl_lp = this.JobComputers_tbl;
    // DataView.Find needs a sort on the searched column. This changes the shared DefaultView sort,
    // which the name lookup below also rewrites.
    JobComputers_tbl_lp.DefaultView.Sort = "Id";
    // JobComputer_cls.ComputerId
    int _tmpFindRow = JobComputers_tbl_lp.DefaultView.Find(Id);
    if (_tmpFindRow < 0)
        return null;
    // The view index is turned into the table row through the primary key. When Find returns -1
    // because no row matches the Id, null is returned like the name lookup.
    var JobComputer_clsThisDataRow = JobComputers_tbl_lp.Rows.Find(JobComputers_tbl_lp.DefaultView[_tmpFindRow]["Id"]);
    JobComputers_tbl_lp = null;
    return JobComputers_tbl_Get_JobComputer_Obj_by_ComputerDataRow(JobComputer_clsThisDataRow);
}
/// <summary>
/// One-argument form that never reloads, so it reads whatever the cached table holds.
/// </summary>
public JobComputer_cls JobComputers_tbl_Get_JobComputer_cls_by_ComputerId(string Id)
{
    return JobComputers_tbl_Get_JobComputer_Obj_by_ComputerId(Id, false);
}
public JobComputer_cls JobComputers_tbl_Get_JobComputer_Obj_by_ComputerName(string ComputerName_p, bool JobComputers_tbl_reload_p)
{
    JobComputer_cls functionReturnValue;
    // if reload then update data
    if (JobComputers_tbl_reload_p == true)
    {
        this.JobComputers_tbl_reload();
    }
    // locat 
    DataRow[] _tmpArray = this.JobComputers_tbl.Select("[ComputerName]='" + (ComputerName_p ?? "").Replace("'", "''") + "'");
    if (_tmpArray != null && _tmpArray.Length > 0)
    {
        // Only the first match is used if several rows share the name.
        functionReturnValue = this.JobComputers_tbl_Get_JobComputer_Obj_by_ComputerDataRow(_tmpArray[0]);
    }
    else
    {
        functionReturnValue = null;
    }
    return functionReturnValue;
}
public JobComputer_cls JobComputers_tbl_Get_JobComputer_cls_by_ComputerName(string ComputerName_p)
{
    return JobComputers_tbl_Get_JobComputer_Obj_by_ComputerName(ComputerName_p, false);
}
public JobComputer_cls JobComputers_tbl_Get_JobComputer_cls_by_ComputerNameOrId(string ComputerNameOrId, bool JobComputers_tbl_reload)
{
    // The branch choice depends on Wildcard_cls.IsMatch accepting the text against a GUID-shaped
    // pattern. Text that matches goes to the Id lookup, and any other text to the name lookup.
    JobComputer_cls functionReturnValue;
    // in server_p for lokal use. default value is False because reload is user operation. here a read is ok
    // if has Guid syntax then use Id
    if (Wildcard_cls.IsMatch(ComputerNameOrId, "????????-????-????-????-????????????"))
    {
        functionReturnValue = JobComputers_tbl_Get_JobComputer_Obj_by_ComputerId(ComputerNameOrId, JobComputers_tbl_reload);
    }
    else
    {
        functionReturnValue = JobComputers_tbl_Get_JobComputer_Obj_by_ComputerName(ComputerNameOrId, JobComputers_tbl_reload);
    }
    return functionReturnValue;
}
/// <summary>
/// Unlike the one-argument by-Id and by-name overloads, this one reloads before looking up.
/// </summary>
public JobComputer_cls JobComputers_tbl_Get_JobComputer_cls_by_ComputerNameOrId(string ComputerNameOrId)
{
    // default is JustFromDb = true
    return JobComputers_tbl_Get_JobComputer_cls_by_ComputerNameOrId(ComputerNameOrId, true);
}
/// <summary>
/// Copies a row into a new JobComputer_cls. DBNull values become empty strings through ToString,
/// and most text fields are trimmed. The Custom, System, runtime and control-info fields and the
/// site reference id are copied untrimmed.
/// </summary>
public JobComputer_cls JobComputers_tbl_Get_JobComputer_Obj_by_ComputerDataRow(DataRow JobComputers_tbl_DataRow_p)
{
    var _returnJobComputer_cls = new JobComputer_cls();
    var selectedJobComputer_cls = _returnJobComputer_cls;
    selectedJobComputer_cls.ComputerName = JobComputers_tbl_DataRow_p["ComputerName"].ToString().Trim();
    selectedJobComputer_cls.ComputerFQDN = JobComputers_tbl_DataRow_p["ComputerFQDN"].ToString().Trim();
    bool _tmpAktivDefault = false;
    // The conversion gets false as its fallback, so an empty or unreadable ComputerAktiv value
    // yields an inactive computer.
    selectedJobComputer_cls.ComputerAktiv = JF_Tools.CTypeTryDefault<bool>((JobComputers_tbl_DataRow_p["ComputerAktiv"]), ref _tmpAktivDefault);
    selectedJobComputer_cls.TcUser = JobComputers_tbl_DataRow_p["TcUser"].ToString().Trim();
    selectedJobComputer_cls.TcPassword = JobComputers_tbl_DataRow_p["TcPassword"].ToString().Trim();
    selectedJobComputer_cls.TcPasswordFile = JobComputers_tbl_DataRow_p["TcPasswordFile"].ToString().Trim();
    selectedJobComputer_cls.TcSiteId_Default_id_IsRefTo_Sites_tbl_id = JobComputers_tbl_DataRow_p["TcSiteId_Default_id_IsRefTo_Sites_tbl_id"].ToString();
    // The stored site reference id is resolved to its site id through the Sites table helper, and
    // the object carries both.
    selectedJobComputer_cls.TcSiteId_Default = Sites_tbl_SiteId_find_by_Id(selectedJobComputer_cls.TcSiteId_Default_id_IsRefTo_Sites_tbl_id);
    selectedJobComputer_cls.SelObjectsBy_Volume = JobComputers_tbl_DataRow_p["SelObjectsBy_Volume"].ToString().Trim();
    selectedJobComputer_cls.SelObjectsBy_Group = JobComputers_tbl_DataRow_p["SelObjectsBy_Group"].ToString().Trim();
    selectedJobComputer_cls.JobRulesName_Filter = JobComputers_tbl_DataRow_p["JobRulesName_Filter"].ToString().Trim();
    selectedJobComputer_cls.TimeSchedule = JobComputers_tbl_DataRow_p["TimeSchedule"].ToString().Trim();
    DateTime _tmpDateDefault = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
    // The default goes in by ref, so it is reset to JF_DateReset before the second conversion in
    // case the first call changed it.
    selectedJobComputer_cls.LastConnectionDateTimeLocal = JF_Tools.CTypeTryDefault<DateTime>((JobComputers_tbl_DataRow_p["LastConnectionDateTimeLocal"]), ref _tmpDateDefault);
    _tmpDateDefault = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
    selectedJobComputer_cls.LastConnectionDateTimeGMT = JF_Tools.CTypeTryDefault<DateTime>((JobComputers_tbl_DataRow_p["LastConnectionDateTimeGMT"]), ref _tmpDateDefault);
    selectedJobComputer_cls.JobStateInfoCur = JobComputers_tbl_DataRow_p["JobStateInfoCur"].ToString().Trim();
    selectedJobComputer_cls.ComputerDescription = JobComputers_tbl_DataRow_p["ComputerDescription"].ToString().Trim();
    selectedJobComputer_cls.ComputerAssignment = JobComputers_tbl_DataRow_p["ComputerAssignment"].ToString().Trim();
    selectedJobComputer_cls.NxVersion = JobComputers_tbl_DataRow_p["NxVersion"].ToString().Trim();
    selectedJobComputer_cls.TcVersion = JobComputers_tbl_DataRow_p["TcVersion"].ToString().Trim();
    selectedJobComputer_cls.OS = JobComputers_tbl_DataRow_p["OS"].ToString().Trim();
    selectedJobComputer_cls.Memory = JobComputers_tbl_DataRow_p["Memory"].ToString().Trim();
    selectedJobComputer_cls.CpuMhz = JobComputers_tbl_DataRow_p["CPUMhz"].ToString().Trim();
    selectedJobComputer_cls.Group = JobComputers_tbl_DataRow_p["Group"].ToString().Trim();
    selectedJobComputer_cls.Order = JobComputers_tbl_DataRow_p["Order"].ToString().Trim();
    selectedJobComputer_cls.Place = JobComputers_tbl_DataRow_p["Place"].ToString().Trim();
    selectedJobComputer_cls.Notice = JobComputers_tbl_DataRow_p["Notice"].ToString().Trim();
    selectedJobComputer_cls.IP = JobComputers_tbl_DataRow_p["IP"].ToString().Trim();
    selectedJobComputer_cls.Custom01 = JobComputers_tbl_DataRow_p["Custom01"].ToString();
    selectedJobComputer_cls.Custom02 = JobComputers_tbl_DataRow_p["Custom02"].ToString();
    selectedJobComputer_cls.Custom03 = JobComputers_tbl_DataRow_p["Custom03"].ToString();
    selectedJobComputer_cls.Custom04 = JobComputers_tbl_DataRow_p["Custom04"].ToString();
    selectedJobComputer_cls.System_CPUUtilization = JobComputers_tbl_DataRow_p["System_CPUUtilization"].ToString();
    selectedJobComputer_cls.System_MemoryUsage = JobComputers_tbl_DataRow_p["System_MemoryUsage"].ToString();
    selectedJobComputer_cls.JCRuntimeDuration = JobComputers_tbl_DataRow_p["JCRuntimeDuration"].ToString();
    selectedJobComputer_cls.JobControlActivInfo = JobComputers_tbl_DataRow_p["JobControlActivInfo"].ToString();
    return _returnJobComputer_cls;
}
/// <summary>
/// Find-or-create by name. A new row holds only its name until other code fills it, and it stays in
/// the table unsaved until an update is run.
/// </summary>
public DataRow JobComputer_tbl_GetComputerNameDataRow(string ComputerName_p)
{
    DataRow functionReturnValue;
    // Sorting the shared DefaultView by ComputerName is required for Find here, and it replaces
    // any sort set by the Id lookup.
    JobComputers_tbl.DefaultView.Sort = "ComputerName";
    int _tmpViewRow = JobComputers_tbl.DefaultView.Find(ComputerName_p);
    if (_tmpViewRow < 0)
    {
        functionReturnValue = JobComputers_tbl.NewRow();
        functionReturnValue["ComputerName"] = ComputerName_p;
        JobComputers_tbl.Rows.Add(functionReturnValue);
    }
    else
    {
        // The view position is turned back into the table row through the "id" primary key,
        // because the view's index differs from the Rows index.
        functionReturnValue = JobComputers_tbl.Rows.Find(JobComputers_tbl.DefaultView[_tmpViewRow]["id"]);
    }
    return functionReturnValue;
}
/// <summary>
/// Does not reload. An unknown name adds a new unsaved row through the find-or-create helper, and
/// the object is built from that row.
/// </summary>
public JobComputer_cls JobJobComputer_ObjData_GetFromDb_ViaComputerName(string ComputerName_p)
{
    DataRow _tmpDr = JobComputer_tbl_GetComputerNameDataRow(ComputerName_p);
    return JobComputers_tbl_Get_JobComputer_Obj_by_ComputerDataRow(_tmpDr);
}
public void JobComputers_tbl_ReadNewFromDB_ViaClearAndReload()
{
    // clear before 
    JobComputers_tbl.Clear();
    JobComputers_tbl_reload();
}
/// <summary>
/// ColumnChanged handler that runs once after a TcPassword edit. It unsubscribes itself and sets
/// the flag before writing the encrypted value. That write raises ColumnChanging again, which sees
/// the flag, does not subscribe, and resets it. The result is one encryption per edit and no
/// endless loop.
/// </summary>
private void JobComputers_tbl_CheckValuesAfterEdit(object sender, DataColumnChangeEventArgs e)
{
    JobComputers_tbl_lp.ColumnChanged -= JobComputers_tbl_CheckValuesAfterEdit;
    JobComputers_tbl_CheckValuesAfterEditDone_lp = true;
    // The third argument makes the column-name comparison case-insensitive, so "tcpassword"
    // matches too.
    if (Operators.CompareString(e.Column.ColumnName, JobComputers_tbl_colName_TcPassword_lp, true) == 0)
    {
        // check content 
        // encrypt if not yet break 
        string _tmpPassword = e.Row[JobComputers_tbl_colName_TcPassword_lp].ToString();
        e.Row[JobComputers_tbl_colName_TcPassword_lp] = JF_Encryption.EncryptAuto(ref _tmpPassword, null);
    }
}
/// <summary>
/// ColumnChanging handler that hooks the after-edit handler only for the TcPassword column, and
/// only when the change does not come from that handler's own write.
/// </summary>
private void JobComputers_tbl_ColumnChanging(object sender, DataColumnChangeEventArgs e)
{
    if (!JobComputers_tbl_CheckValuesAfterEditDone_lp && Operators.CompareString(e.Column.ColumnName, JobComputers_tbl_colName_TcPassword_lp, true) == 0)
    {
        // use the eevent handler for after editing only if it is the TcPasswordcolumn
        JobComputers_tbl_lp.ColumnChanged += JobComputers_tbl_CheckValuesAfterEdit;
    }
    // "reset procedure
    JobComputers_tbl_CheckValuesAfterEditDone_lp = false;
}
/// <summary>
/// Looks up the site definition from the item's ObjectFromSiteID, then passes it on to the full
/// overload.
/// </summary>
public JF_Return_cls Datasets_and_Irs_Import(Datasets_and_Irs_cls ItemIr_p, Datasets_and_Irs_cls DS_p, [Optional, DefaultParameterValue(null)] ref JF_Stopwatch_cls ImportStopWatch_p)
{
    var _tmpSiteDef = new SiteDef_cls();
    _tmpSiteDef = this.Sites_tbl_SiteDefGet_by_SiteId(ItemIr_p.ObjectFromSiteID);
    return Datasets_and_Irs_Import(ItemIr_p, DS_p, _tmpSiteDef, ref ImportStopWatch_p);
}
/// <summary>
/// Runs the "Datasets_and_Irs_Import" stored procedure for one item and dataset pair, and returns
/// the shared Result_Obj_r.
/// </summary>
public JF_Return_cls Datasets_and_Irs_Import(Datasets_and_Irs_cls ItemIr_p, Datasets_and_Irs_cls DS_p, SiteDef_cls SiteDef_Obj_p, [Optional, DefaultParameterValue(null)] ref JF_Stopwatch_cls ImportStopWatch_p)
{
    JF_Return_cls functionReturnValue;
    // must catche an error
    // error cancel whiel for 

    if (!(ItemIr_p.Result_Obj_r.ResultIsEverythingOk == true))
    {
        Result_Obj_r = ItemIr_p.Result_Obj_r;
        functionReturnValue = Result_Obj_r;
        return functionReturnValue;
    }
    // The command and the parameter helper are created once and reused on later calls. Each call
    // then adds parameters for the given site definition and sets their values from the item and
    // dataset.
    if (btu == null)
    {
        // secure
        btu = CreateCommandNew();
        btu.CommandType = CommandType.StoredProcedure;
        btu.CommandText = "Datasets_and_Irs_Import";
    }
    if (btw == null)
    {
        btw = new Datasets_and_Irs_ImpData_cls();
    }
    {
        var withBlock = btw;
        withBlock.ParamsAddToCmd(ref btu, SiteDef_Obj_p);
        withBlock.ParamsSetValues(ItemIr_p, DS_p, SiteDef_Obj_p, ref btu);
        // Up to three attempts, with 500 ms between failed ones; the loop ends at the first
        // successful execution.
        for (int _tmpC = 1, _tmpD = 3; _tmpC <= _tmpD; _tmpC++)
        {
            try
            {
                // Setting DbConnOpen is how a closed connection is handled here before the command
                // runs.
                if (DbConnection_Obj.State == System.Data.ConnectionState.Closed)
                {
                    DbConnOpen = true;
                }
                // open connection
                // log start time of database connection
                if (ImportStopWatch_p != null)
                {
                    // The stopwatch is optional and is only started and stopped when the caller
                    // passes one.
                    ImportStopWatch_p.Start(true);
                }
                // execute update command 
                btu.ExecuteScalar();
                if (ImportStopWatch_p != null)
                {
                    ImportStopWatch_p.Stop();
                }
                // Success resets the shared result to ok. After three failures the result keeps
                // the last exception in Ex and is not reset.
                Result_Obj_r.ResetResultValuesToOk();
                break;
            }
            catch (Exception exc)
            {
                Result_Obj_r.Ex = exc;
                Thread.Sleep(500);
            }
        }
        // Output values are read back into the item whether or not any attempt succeeded.
        withBlock.ParamsGetValues(ItemIr_p, SiteDef_Obj_p);
    }
    functionReturnValue = Result_Obj_r;
    return functionReturnValue;
}
/// <summary>
/// Logs any load failure as an SQL error under the method name and rethrows, so callers still see
/// the original exception.
/// </summary>
public IEnumerable<ObjectGroup> ObjectGroupsLoad()
{
    try
    {
        return ObjectGroupsLoadImpl();
    }
    catch (Exception ex)
    {
        Debug_NLog.Error("{0}", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "ObjectGroupsLoad"));
        throw;
    }
}
/// <summary>
/// A null group is ignored without any database access; other failures are logged and rethrown.
/// </summary>
public void ObjectGroupAddOrUpdate(ObjectGroup objectGroup_p)
{
    if (objectGroup_p == null)
    {
        return;
    }
    try
    {
        ObjectGroupAddOrUpdateImpl(objectGroup_p);
    }
    catch (Exception ex)
    {
        Debug_NLog.Error("{0}", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "ObjectGroupAddOrUpdate"));
        throw;
    }
}
/// <summary>
/// Same pattern as the add-or-update wrapper: null is a no-op, and errors are logged then rethrown.
/// </summary>
public void ObjectGroupDelete(ObjectGroup objectGroup_p)
{
    if (objectGroup_p == null)
    {
        return;
    }
    try
    {
        ObjectGroupDeleteImpl(objectGroup_p);
    }
    catch (Exception ex)
    {
        Debug_NLog.Error("{0}", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "ObjectGroupDelete"));
        throw;
    }
}
/// <summary>
/// A null group list or object list returns 0 without touching the database.
/// </summary>
public int ObjectGroupsAddObjects(IEnumerable<ObjectGroup> objectGroups, IEnumerable<ObjectHeaderData_cls> objectIds, DatabaseQueryCancellationToken cancellationToken = null)
{
    if (objectGroups == null || objectIds == null)
    {
        return 0;
    }
    try
    {
        // Select is lazy, so the Id projection runs inside the shared helper, and an error there
        // still reaches this catch.
        IEnumerable<Guid> objectIdsConverted = objectIds.Select(x => x.Id);
        return ObjectGroupsAddOrRemoveObjectsByIds(objectGroups, objectIdsConverted, AddOrRemove.Add, cancellationToken);
    }
    catch (Exception ex)
    {
        Debug_NLog.Error("{0}", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "ObjectGroupsAddObjects"));
        throw;
    }
}
/// <summary>
/// Mirror of ObjectGroupsAddObjects that passes AddOrRemove.Remove to the same helper and returns
/// its count.
/// </summary>
public int ObjectGroupsRemoveObjects(IEnumerable<ObjectGroup> objectGroups, IEnumerable<ObjectHeaderData_cls> objectIds, DatabaseQueryCancellationToken cancellationToken = null)
{
    if (objectGroups == null || objectIds == null)
    {
        return 0;
    }
    try
    {
        IEnumerable<Guid> objectIdsConverted = objectIds.Select(x => x.Id);
        return ObjectGroupsAddOrRemoveObjectsByIds(objectGroups, objectIdsConverted, AddOrRemove.Remove, cancellationToken);
    }
    catch (Exception ex)
    {
        Debug_NLog.Error("{0}", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "ObjectGroupsRemoveObjects"));
        throw;
    }
}
/// <summary>
/// Only a null group list is caught here; the filter is passed to the helper unchecked, including
/// when it is null.
/// </summary>
public int ObjectGroupsAddObjectsByFilter(IEnumerable<ObjectGroup> objectGroups, ObjectsFilter_cls ObjectsFilter_Obj_p, DatabaseQueryCancellationToken cancellationToken = null)
{
    if (objectGroups == null)
    {
        return 0;
    }
    try
    {
        return ObjectGroupsAddOrRemoveObjectsByFilterImpl(objectGroups, ObjectsFilter_Obj_p, AddOrRemove.Add, cancellationToken);
    }
    catch (Exception ex)
    {
        Debug_NLog.Error("{0}", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, ex, "ObjectGroupsAddObjectsByFilter"));
        throw;
    }
}

}
}
