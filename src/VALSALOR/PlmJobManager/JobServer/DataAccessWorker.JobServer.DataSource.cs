/*
 * Reads and changes object groups kept in dbo.ObjectGroups_tbl, and fetches a reader of process
 * results for one site. Each private method builds a command through CreateCommandNew, sets
 * DbConnOpen to true before running it, and disposes the command in a finally block. The
 * add/remove procedures return one row per group, carrying count deltas and an affected-row
 * figure; these are added to the matching in-memory ObjectGroup objects. A background refresh can
 * later overwrite those counts with the stored values. The public wrappers log errors and rethrow
 * them, while the process-results reader instead records the exception in Result_Obj_r.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ObjectGrouping;

namespace VALSALOR.PlmJobManager.JobServer
{
public partial class MyAppl_DataSource_cls
  {
    #region Public methods


    /**/
    public int ObjectGroupsRemoveObjectsByFilter(
        IEnumerable<ObjectGroup> objectGroups, 
        ObjectsFilter_cls ObjectsFilter_Obj_p,
        DatabaseQueryCancellationToken cancellationToken = null)
      {

      // A null sequence counts as nothing removed, so the caller gets 0 and no database call is
      // made.
      if (objectGroups == null) { return 0; }
      try
        {
        // Returns the summed affected-row figure from the procedure and adjusts the reference
        // counts of the passed groups in place.
        return ObjectGroupsAddOrRemoveObjectsByFilterImpl(
            objectGroups, ObjectsFilter_Obj_p, AddOrRemove.Remove, cancellationToken);
        }
      catch (Exception e)
        {
        Debug_NLog.Error("{0}", 
          JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, e, "ObjectGroupsRemoveObjectsByFilter"));
        // The bare throw keeps the original stack trace after the error has been logged.
        throw;
        }
      }


    /**/
    public int ObjectGroupClear(
        ObjectGroup objectGroup,
        string objectClass = null)
      {
      // A null group returns 0 without touching the database.
      if (objectGroup == null) { return 0; }
      try
        {
        // Passing a null objectClass sends DBNull, which leaves the choice of rows to the stored
        // procedure.
        return ObjectGroupClearImpl(objectGroup, objectClass);
        }
      catch (Exception e)
        {
        Debug_NLog.Error("{0}", 
          JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, e, "ObjectGroupClear"));
        throw;
        }
      }


    /// <summary>
    /// Errors are not thrown here: callers must check Result_Obj_r, because a failed call returns a
    /// null reader.
    /// </summary>
    public DbDataReader ObjectsProcessData_tbl_ProcessResults_DataReaderGet (SiteDef_cls SiteDef_Obj_p)
      {
      DbDataReader Reader_r = null;

      // Resets the shared result first, so an exception left by an earlier call is not reported
      // against this one.
      this.Result_Obj_r.ResetResultValuesToOk();
      try
        {
        DbCommand cmd = this.CreateCommandNew();
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.CommandText = "ObjectsProcessData_tbl_ProcessResults";

        // The site ID is sent as a VarChar of at most 255 characters.
        SqlParameter sqlParam = new SqlParameter("@ObjectFromSiteIDs", System.Data.SqlDbType.VarChar, 255);
        sqlParam.IsNullable = false;
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = SiteDef_Obj_p.SiteID;

        cmd.Parameters.Add(sqlParam);

        this.cmdExecuteReader(ref Reader_r, cmd);
        }
      catch (Exception Ex)
        {
        // The exception is kept and the method falls through, returning whatever Reader_r holds,
        // which is null if the execute call never assigned it.
        this.Result_Obj_r.Ex = Ex;
        }

      // The reader is not disposed here; the caller owns it and must close it.
      return Reader_r;
      }
    #endregion

    #region Private methods
    #region Object groups


    /// <summary>
    /// This is an iterator, so no command is created and no query runs until the caller starts
    /// enumerating. The finally block runs when enumeration ends or the enumerator is disposed.
    /// </summary>
    private IEnumerable<ObjectGroup> ObjectGroupsLoadImpl()
      {
      var cmd = CreateCommandNew(
          CommandType.Text, 
          "SELECT Id, GroupKey, GroupName, GroupDescription, CreationTime, " + 
              "ReferencedObjectCount_ITEM, ReferencedObjectCount_IR, ReferencedObjectCount_DS " + 
            "FROM dbo.ObjectGroups_tbl"
        );

      try
        {
        DbConnOpen = true;

        // Columns are read by position, so the ordinals below must follow the SELECT list.
        // GetString and GetDateTime would fail on NULL values in those columns.
        using (var reader = cmd.ExecuteReader())
          {
          while (reader.Read())
            {
            var obj_group = new ObjectGroup(reader.GetGuid(0));
            obj_group.Key = reader.GetString(1);
            obj_group.Name = reader.GetString(2);
            obj_group.Description = reader.GetString(3);
            obj_group.CreationTime = reader.GetDateTime(4);
            obj_group.ReferencedObjectCount_ITEM = reader.GetInt32(5);
            obj_group.ReferencedObjectCount_IR = reader.GetInt32(6);
            obj_group.ReferencedObjectCount_DS = reader.GetInt32(7);
            // Each group is yielded while the reader is still open, so the connection stays in use
            // until enumeration finishes.
            yield return obj_group;
            }
          }
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    private void ObjectGroupAddOrUpdateImpl(
        ObjectGroup objectGroup_p)
      {
      var cmd = CreateCommandNew(
          CommandType.Text, "SELECT Count(1) FROM dbo.ObjectGroups_tbl WHERE Id = @id");

      try
        {
        DbConnOpen = true;

        AddObjectGroupCommandParameters(cmd, objectGroup_p, true);
        // COUNT comes back as a boxed int, so Equals(0) compares int to int. Zero means no row
        // exists yet.
        if (cmd.ExecuteScalar().Equals(0))
          {
          // The insert leaves CreationTime and the three count columns out of its column list.
          ObjectGroupAdd(objectGroup_p);
          }
        else
          {
          ObjectGroupUpdate(objectGroup_p);
          }
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    private void ObjectGroupAdd(
        ObjectGroup objectGroup_p)
      {
      var cmd = CreateCommandNew(
          CommandType.Text, 
          "INSERT INTO dbo.ObjectGroups_tbl(Id, GroupKey, GroupName, GroupDescription) " + 
            "VALUES (@id, @groupKey, @groupName, @groupDescription)");

      try
        {
        DbConnOpen = true;

        AddObjectGroupCommandParameters(cmd, objectGroup_p, false);
        cmd.ExecuteNonQuery();
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    private void ObjectGroupUpdate(
        ObjectGroup objectGroup_p)
      {

      var cmd = CreateCommandNew(
          CommandType.Text, 
          "UPDATE dbo.ObjectGroups_tbl SET GroupKey=@groupKey, " + 
            "GroupName=@groupName, GroupDescription=@groupDescription " + 
          "WHERE Id=@id");
      try
        {
        DbConnOpen = true;

        AddObjectGroupCommandParameters(cmd, objectGroup_p, false);
        cmd.ExecuteNonQuery();
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    /// <summary>
    /// Deletes by Id alone; a missing row simply affects nothing.
    /// </summary>
    private void ObjectGroupDeleteImpl(
        ObjectGroup objectGroup_p)
      {
      var cmd = CreateCommandNew(
          CommandType.Text, "DELETE FROM dbo.ObjectGroups_tbl WHERE Id = @id");

      try
        {
        DbConnOpen = true;

        AddObjectGroupCommandParameters(cmd, objectGroup_p, true);
        cmd.ExecuteNonQuery();
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    private void AddObjectGroupCommandParameters(
        DbCommand cmd, 
        ObjectGroup objectGroup_p,
        bool idParameterOnly = false)
      {

      cmd.ParameterAddNew(parameterName: "@id", value: objectGroup_p.Id);

      if (!idParameterOnly)
        {
        cmd.ParameterAddNew(parameterName: "@groupKey", value: objectGroup_p.Key);
        cmd.ParameterAddNew(parameterName: "@groupName", value: objectGroup_p.Name);
        cmd.ParameterAddNew(parameterName: "@groupDescription", value: objectGroup_p.Description);
        }
      }


    /**/
    public int ObjectGroupsAddOrRemoveObjectsByIds (
        IEnumerable<ObjectGroup> objectGroups, 
        IEnumerable<Guid> objectIDs_p,
        AddOrRemove addOrRemove,
        DatabaseQueryCancellationToken cancellationToken = null)
      {

      // ToDictionary throws if objectGroups is null or holds two groups with the same Id. It also
      // lets rows returned later be matched back to their group.
      Dictionary<Guid, ObjectGroup> obj_group_dict 
        = objectGroups.ToDictionary(obj_group => obj_group.Id, obj_group => obj_group);

      var group_id_strs = obj_group_dict.Values.Select(obj_group => obj_group.Id.ToString()).ToArray();

      // With no groups there is nothing to add or remove, so the database is not called.
      if (group_id_strs.Length == 0) { return 0;/*nothing to do*/ }

      // The procedure receives the IDs as one comma-separated string, for example two groups
      // become "id1,id2".
      var obj_groups_id_str = string.Join(",", group_id_strs);
      var obj_id_strs = objectIDs_p.Select(id => id.ToString()).ToArray();

      // An empty object list also short-circuits to 0 before any command is created.
      if (obj_id_strs.Length == 0) { return 0;/*nothing to do*/ }
      var obj_ids_str = string.Join(",", obj_id_strs);

      var cmd = CreateCommandNew(
          CommandType.StoredProcedure, "dbo.ObjectGroups_AddOrRemoveObjectsByIdList");

      try
        {
        cmd.ParameterAddNew(parameterName: "@objectGroupsIdList", value: obj_groups_id_str);
        cmd.ParameterAddNew(parameterName: "@objectsIdList", value: obj_ids_str);
        cmd.ParameterAddNew(parameterName: "@addOrRemove", value: GetAddOrRemoveInteger(addOrRemove));

        // The command is handed to the token before it executes.
        if (cancellationToken != null) { cancellationToken.SelectCommand = cmd; }

        DbConnOpen = true;

        using (var reader = cmd.ExecuteReader())
          {
          // Returns the total affected rows reported by the procedure, adding the count deltas to
          // the groups as well.
          return UpdateGroupReferencedObjectCounts(obj_group_dict, reader);
          }
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    /**/
    private int ObjectGroupsAddOrRemoveObjectsByFilterImpl (
        IEnumerable<ObjectGroup> objectGroups, 
        ObjectsFilter_cls ObjectsFilter_Obj_p,
        AddOrRemove addOrRemove,
        DatabaseQueryCancellationToken cancellationToken = null)
      {

      // Same grouping and short-circuit as the by-ID variant; here the object set comes from the
      // filter fields rather than an ID list.
      Dictionary<Guid, ObjectGroup> obj_group_dict 
        = objectGroups.ToDictionary(obj_group => obj_group.Id, obj_group => obj_group);

      var group_id_strs 
        = obj_group_dict.Values.Select(obj_group => obj_group.Id.ToString()).ToArray();

      if (group_id_strs.Length == 0) { return 0;/*nothing to do*/ }

      var obj_groups_id_str = string.Join(",", group_id_strs);

      var cmd = CreateCommandNew(
          CommandType.StoredProcedure, 
          "dbo.ObjectGroups_AddOrRemoveObjectsByFilter");

      try
        {
        cmd.ParameterAddNew(parameterName: "@objectGroupsIdList", value: obj_groups_id_str);
        // SelectTop is typed explicitly as Int32. The four Where fields below may be null, but
        // ProcessProcStateCol is not marked as nullable.
        cmd.ParameterAddNew(parameterName: "@SelectTop", value: ObjectsFilter_Obj_p.SelectTop, dbType: DbType.Int32);
        cmd.ParameterAddNew(parameterName: "@WhereObjectClassSQL", 
          value: ObjectsFilter_Obj_p.WhereObjectClassSQL, isNullAllowed: true);
        cmd.ParameterAddNew(parameterName: "@WhereIrObjectNameList", 
          value: ObjectsFilter_Obj_p.WhereIrObjectNameList, isNullAllowed: true);
        cmd.ParameterAddNew(parameterName: "@WhereObjectDataSQL", 
          value: ObjectsFilter_Obj_p.WhereObjectDataSQL, isNullAllowed: true);
        cmd.ParameterAddNew(parameterName: "@WhereProcessDataSQL", 
          value: ObjectsFilter_Obj_p.WhereProcessDataSQL, isNullAllowed: true);
        cmd.ParameterAddNew(parameterName: "@ProcessProcStateCol", 
          value: ObjectsFilter_Obj_p.ProcessProcStateCol);
        // The direction is encoded as 1 or -1 by GetAddOrRemoveInteger.
        cmd.ParameterAddNew(parameterName: "@addOrRemove", value: GetAddOrRemoveInteger(addOrRemove));

        if (cancellationToken != null) { cancellationToken.SelectCommand = cmd; }
      
        DbConnOpen = true;

        using (var reader = cmd.ExecuteReader())
          {
          return UpdateGroupReferencedObjectCounts(obj_group_dict, reader);
          }
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    /**/
    private int GetAddOrRemoveInteger(AddOrRemove addOrRemove)
      {
      // Maps Add to 1 and Remove to -1 for the stored procedures. Any other enum value raises
      // ArgumentException before a command runs.
      switch (addOrRemove)
        {
        case AddOrRemove.Add:
          return 1;
        case AddOrRemove.Remove:
          return -1;
        default: 
          throw new ArgumentException("addOrRemove can only be Add or Remove.", nameof(addOrRemove));
        }
      }

    /**/
    private int UpdateGroupReferencedObjectCounts (
        Dictionary<Guid, ObjectGroup> objectGroupDict,
        DbDataReader reader)
      {
      // Expects reader columns in this order: group Id, ITEM delta, IR delta, DS delta, affected
      // rows.
      ObjectGroup objectGroup = null;
      var effected_rows_count = 0;

      while (reader.Read())
        {
        var groupId = reader.GetGuid(0);
        var ref_cnt_item = reader.GetInt32(1);
        var ref_cnt_ir = reader.GetInt32(2);
        var ref_cnt_ds = reader.GetInt32(3);
        var current_affected_rows = reader.GetInt32(4);

        // Rows for groups not in the dictionary update no counts, but their affected rows are
        // still added to the total.
        if (objectGroupDict.TryGetValue(groupId, out objectGroup))
          {
          // The deltas are added to the existing counts rather than replacing them. An int
          // overflow throws OverflowException, which leaves the group partly updated.
          checked
            {
            objectGroup.ReferencedObjectCount_ITEM += ref_cnt_item;
            objectGroup.ReferencedObjectCount_IR += ref_cnt_ir;
            objectGroup.ReferencedObjectCount_DS += ref_cnt_ds;
            }
          }

        // For example, two rows reporting 3 and 5 affected rows give a result of 8.
        effected_rows_count = checked(effected_rows_count + current_affected_rows);
        }

      return effected_rows_count;
      }


    /// <summary>
    /// Sets the counts read from the database on the group of that Id, if it is one of the given
    /// groups; true when a count changed.
    /// </summary>
    private bool UpdateGroupReferencedObjectCounts (
        Dictionary<Guid, ObjectGroup> objectGroupDict,
        Guid groupId,
        int refCountItem,
        int refCountIr,
        int refCountDs)
      {
      ObjectGroup objectGroup;
      if (!objectGroupDict.TryGetValue(groupId, out objectGroup)) { return false; }
      bool changed = objectGroup.ReferencedObjectCount_ITEM != refCountItem
          || objectGroup.ReferencedObjectCount_IR != refCountIr
          || objectGroup.ReferencedObjectCount_DS != refCountDs;
      // Unlike the reader overload, this one assigns absolute stored values, and it assigns them
      // even when nothing changed.
      objectGroup.ReferencedObjectCount_ITEM = refCountItem;
      objectGroup.ReferencedObjectCount_IR = refCountIr;
      objectGroup.ReferencedObjectCount_DS = refCountDs;
      return changed;
      }


    /**/
    private int ObjectGroupClearImpl(
        ObjectGroup objectGroup,
        string objectClass)
      {
      var cmd = CreateCommandNew(
          CommandType.StoredProcedure, "dbo.ObjectGroups_ClearRelations");

      try
        {
        cmd.ParameterAddNew(
            parameterName: "@objectGroupId", 
            value: objectGroup.Id,
            dbType: DbType.Guid);

        // A null class is bound as an explicit DBNull parameter, so the procedure always receives
        // @objectClass.
        if (objectClass != null)
          {
          cmd.ParameterAddNew(
              parameterName: "@objectClass", 
              value: objectClass,
              dbType: DbType.String);
          }
        else
          {
          cmd.ParameterAddNew(
              parameterName: "@objectClass", 
              value: DBNull.Value,
              dbType: DbType.String,
              isNullAllowed: true);
          }

        // An output parameter is used, so the count can only be read after ExecuteNonQuery has
        // finished.
        var removedCountOutputParam = cmd.ParameterAddNew(
            parameterName: "@removedRelationsCount", 
            value: null,
            dbType: DbType.Int32, 
            direction: ParameterDirection.Output);

        DbConnOpen = true;

        cmd.ExecuteNonQuery();

        // Converts the output value to an int and returns it as the number of removed relations.
        return Convert.ToInt32(removedCountOutputParam.Value);
        }
      finally
        {
        if (cmd != null) { cmd.Dispose(); }
        }
      }


    /**/
    private void ObjectGroupsUpdateRefCounts (
        IEnumerable<ObjectGroup> objectGroups)
      {
      // The ID string and the dictionary are built on the calling thread, so a duplicate Id throws
      // there and not in the background work.
      var group_id_strs = objectGroups.Select(obj_group => obj_group.Id.ToString());
      var obj_groups_id_str = string.Join(",", group_id_strs.ToArray());
      var obj_group_dict = objectGroups.ToDictionary(obj_group => obj_group.Id);

      // The query runs on a thread-pool thread, so this method returns before any count is
      // refreshed.
      ThreadPool.QueueUserWorkItem(
          (o) =>
            {
            // dbo.SQLSplit splits the comma list, and each piece is cast to UNIQUEIDENTIFIER to
            // match the Id column.
            var cmd = CreateCommandNew(CommandType.Text, 
                "SELECT Id, ReferencedObjectCount_ITEM, " +
                    "ReferencedObjectCount_IR, ReferencedObjectCount_DS " + 
                  "FROM dbo.ObjectGroups_tbl " + 
                  "WHERE Id IN (SELECT CAST(String AS UNIQUEIDENTIFIER) " + 
                    "FROM dbo.SQLSplit(@objectGroupsIdList, ','))"
                );

            try
              {
              cmd.ParameterAddNew(parameterName: "@objectGroupsIdList", value: obj_groups_id_str);

              DbConnOpen = true;

              using (var reader = cmd.ExecuteReader(CommandBehavior.Default))
                {
                while (reader.Read())
                  {
                  // Overwrites the in-memory counts with the stored ones and reports whether any
                  // of the three differed.
                  bool updateObjects 
                    = UpdateGroupReferencedObjectCounts(
                        obj_group_dict,
                        reader.GetGuid(0), 
                        reader.GetInt32(1),
                        reader.GetInt32(2),
                        reader.GetInt32(3));

                  // A log entry is written only for groups whose counts actually changed.
                  if (updateObjects)
                    {
                    Debug_NLog.Info("Referenced object counts updated for object group (Id={0}).", reader.GetGuid(0));
                    }
                  }
                }
              }
            catch (Exception e)
              {
              // Errors are logged and not rethrown, because there is no caller on this thread to
              // receive them.
              Debug_NLog.Error("{0}", 
                JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, e, "ObjectGroupsUpdateRefCounts"));
              }
            finally
              {
              if (cmd != null) { cmd.Dispose(); }
              }
            }
          );
      }

    #endregion
    #endregion
    }
}
