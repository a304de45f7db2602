/*
 * Stores named values in GenericValues_tbl and reads them back as typed objects.
 * GenericValueStoreInDatabase sets the timestamp and looks the name up with GenericValueFromDBGet.
 * It then calls GenericValueUpdateInDB if a row exists and GenericValueInsertInDB if not, so store
 * always upserts by name. Values are saved as text next to their type's name and a timestamp.
 * GenericValueReadFromDatabase resolves the stored type name and converts the text back, with
 * DateTime values round-tripped through DateTimeFormat. Delete by name and a stored-procedure
 * cleanup of drawing indexing entries complete the file, all built on CreateCommandNew and
 * DbParameterAdd.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

using VALSALOR;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
  public partial class MyAppl_DataSource_cls
  {
    #region == generic action properties ==

    /// <summary>
    /// Wraps the name and value in a GenericValue_cls and hands it to the object overload, so both
    /// entry points share one upsert path.
    /// </summary>
    public JF_Return_cls GenericValueStoreInDatabase(string Name_p, object Value_p)
    {
      GenericValue_cls genericValue_obj = new GenericValue_cls(Name_p, Value_p);

      return GenericValueStoreInDatabase(genericValue_obj);
    }

    public JF_Return_cls GenericValueStoreInDatabase(GenericValue_cls GenericValue_obj)
    {
      // Overwrites any timestamp the caller set, and mutates the caller's object, so the stored
      // DateTime marks this write on both update and insert.
      GenericValue_obj.dateTime = DateTime.Now;

      // The lookup result picks the branch. A failed lookup, tagged GV-100, is returned unchanged
      // and nothing is written.
      JF_Return_cls JF_Return_Obj = GenericValueFromDBGet(GenericValue_obj);

      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        return JF_Return_Obj;
      }

      // A null table and an empty table both count as no row, and both lead to an insert.
      if (JF_Return_Obj.ReturnDataTable != null && JF_Return_Obj.ReturnDataTable.Rows.Count > 0)
      {
        // update
        return GenericValueUpdateInDB(GenericValue_obj);
      }
      else
      {
        // insert
        return GenericValueInsertInDB(GenericValue_obj);
      }
    }

    public GenericValue_cls GenericValueReadFromDatabase(GenericValue_cls GenericValue_Obj_p, JF_Return_cls JF_Return_Obj_p = null)
    {
      return GenericValueReadFromDatabase(GenericValue_Obj_p.Name, JF_Return_Obj_p);
    }

    public GenericValue_cls GenericValueReadFromDatabase(string Name_p, JF_Return_cls JF_Return_Obj_p = null)
    {
      if (JF_Return_Obj_p == null)
      {
        JF_Return_Obj_p = new JF_Return_cls();
      }

      GenericValue_cls genericValue_obj = new GenericValue_cls(Name_p, null);

      JF_Return_cls JF_Return_Obj = GenericValueFromDBGet(genericValue_obj);

      // A database error returns null, exactly like a name with no row further down, so the return
      // value alone does not separate the two cases.
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        return null;
      }

      if (JF_Return_Obj.ReturnDataTable != null && JF_Return_Obj.ReturnDataTable.Rows.Count > 0)
      {
        string valueDefault = null;
        // Value is read as a string first, with null as the fallback, and is converted to the
        // stored type only after Type is known.
        genericValue_obj.Value = JF_Tools.CTypeTryDefault<string>(JF_Return_Obj.ReturnDataTable.Rows[0]["Value"], ref valueDefault);
        // The column holds the name written by Type.ToString(). Type.GetType returns null when
        // that name cannot be resolved, which leaves Value as the raw string.
        genericValue_obj.Type = JF_Return_Obj.ReturnDataTable.Rows[0]["Type"] == DBNull.Value ? null : System.Type.GetType(JF_Return_Obj.ReturnDataTable.Rows[0]["Type"].ToString());
        DateTime dateTimeDefault = DateTime.MinValue;
        // A DBNull or unreadable DateTime column falls back to DateTime.MinValue.
        genericValue_obj.dateTime = JF_Tools.CTypeTryDefault<DateTime>(JF_Return_Obj.ReturnDataTable.Rows[0]["DateTime"], ref dateTimeDefault);

        // Conversion needs both a type and a value; otherwise Value stays the raw string or null.
        if (genericValue_obj.Type != null && genericValue_obj.Value != null)
        {
          if (genericValue_obj.Type == typeof(DateTime))
          {
            // special handling for DateTimeValue
            DateTime dtValue;
            // Dates were written with DateTimeFormat, so they are parsed with that exact format.
            // If parsing fails, Value silently stays the stored string.
            if (DateTime.TryParseExact(genericValue_obj.Value.ToString(), DateTimeFormat, null, System.Globalization.DateTimeStyles.None, out dtValue))
            {
              genericValue_obj.Value = dtValue;
            }
          }
          else
          {
            // Convert.ChangeType cannot turn a string into a Guid, TimeSpan or enum, so their
            // TypeDescriptor converters parse the text instead. For example, an enum stored as its
            // member name comes back as that member.
            if (genericValue_obj.Type == typeof(Guid) || genericValue_obj.Type == typeof(TimeSpan) || genericValue_obj.Type.IsEnum)
            {
              genericValue_obj.Value = System.ComponentModel.TypeDescriptor.GetConverter(genericValue_obj.Type).ConvertFromString(genericValue_obj.Value.ToString());
            }
            else
            {
              // Other types such as int or bool go through Convert.ChangeType: "42" with Type
              // Int32 becomes the int 42. Text that cannot be converted makes ChangeType throw out
              // of this method.
              genericValue_obj.Value = Convert.ChangeType(genericValue_obj.Value, genericValue_obj.Type);
            }
          }
        }

        return genericValue_obj;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Shared existence lookup for store and read. TOP 1 means a name present in several rows
    /// resolves to whichever row the server returns first.
    /// </summary>
    private JF_Return_cls GenericValueFromDBGet(GenericValue_cls GenericValue_p)
    {
      // returnes the DB-Entry for a specific GenericValue - the column "value" is returend as string
      JF_Return_cls JF_Return_Obj = new JF_Return_cls();

      // prepare the commant to get the generic values from db
      DbCommand dbCmdSelect;

      dbCmdSelect = CreateCommandNew();
      dbCmdSelect.CommandType = CommandType.Text;

      // prepare the command text
      System.Text.StringBuilder sbTmp = new System.Text.StringBuilder();
      sbTmp.Append("Select TOP 1 * FROM GenericValues_tbl WHERE Name = @Name");

      dbCmdSelect.CommandText = sbTmp.ToString();
      // A null name is bound as an empty string, the same substitution insert, update and delete
      // make, so all four agree on the key.
      DbParameterAdd(dbCmdSelect, "@Name", GenericValue_p.Name ?? string.Empty);

      // execute the command
      DataTable returnDataTable = JF_Return_Obj.ReturnDataTable;
      // cmdFillDataTable fills the table through the ref argument and reports success as a bool.
      // That bool passes through BooleanTrueFalseToggle into ErrUp, which the check below depends
      // on.
      bool fillOk = cmdFillDataTable(dbCmdSelect, ref returnDataTable);
      JF_Return_Obj.ReturnDataTable = returnDataTable;
      JF_Return_Obj.ErrUp = JF_Tools.BooleanTrueFalseToggle(fillOk);


      // In case of an error, prepare the return information for it    
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        // The failing SQL text goes into ExitMsg so the caller can see what was run.
        JF_Return_Obj.ResultCodeAsString = "GV-100";
        JF_Return_Obj.ExitMsg = dbCmdSelect.CommandText;
        JF_Return_Obj.ErrMsg = "Error on executing method 'GenericValueFromDBGet'";
      }

      dbCmdSelect = null;

      return JF_Return_Obj;
    }

    public JF_Return_cls GenericValueDeleteFromDB(GenericValue_cls GenericValue_p)
    {
      return GenericValueDeleteFromDB(GenericValue_p.Name);
    }

    /// <summary>
    /// Deletes every row carrying the name, not just the single row the lookup reads.
    /// </summary>
    public JF_Return_cls GenericValueDeleteFromDB(string Name_p)
    {
      JF_Return_cls JF_Return_Obj = new JF_Return_cls();

      // prepare the commant to delete generic values from db
      DbCommand dbCmdDelete;

      dbCmdDelete = CreateCommandNew();
      dbCmdDelete.CommandType = CommandType.Text;

      // prepare the command text
      System.Text.StringBuilder sbTmp = new System.Text.StringBuilder();
      sbTmp.Append("DELETE FROM GenericValues_tbl WHERE Name = @Name");

      dbCmdDelete.CommandText = sbTmp.ToString();
      DbParameterAdd(dbCmdDelete, "@Name", Name_p ?? string.Empty);

      // execute the command
      JF_Return_Obj = cmdExecuteScalar(dbCmdDelete);


      // In case of an error, prepare the return information for it    
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        // GV-104 marks a delete failure; the statement text goes to ExitMsg.
        JF_Return_Obj.ResultCodeAsString = "GV-104";
        JF_Return_Obj.ExitMsg = dbCmdDelete.CommandText;
      }

      dbCmdDelete = null;

      return JF_Return_Obj;
    }

    private JF_Return_cls GenericValueUpdateInDB(GenericValue_cls GenericValue_p)
    {
      JF_Return_cls JF_Return_Obj = new JF_Return_cls();

      // prepare the commant to update generic values in db
      DbCommand dbCmdDelete;

      dbCmdDelete = CreateCommandNew();
      dbCmdDelete.CommandType = CommandType.Text;

      // prepare the command text
      System.Text.StringBuilder sbTmp = new System.Text.StringBuilder();

      sbTmp.Append("Update GenericValues_tbl SET ");

      // With a null Value, the Value and Type columns are left as they were and only the timestamp
      // changes, so updating to null does not clear the stored value.
      if (GenericValue_p.Value != null)
      {
        // DateTime values are written in DateTimeFormat so the read path's exact parse matches.
        // Everything else is stored through ToString().
        if (GenericValue_p.Type == typeof(DateTime))
        {
          sbTmp.Append("Value = @Value, ");
          DbParameterAdd(dbCmdDelete, "@Value", ((DateTime)GenericValue_p.Value).ToString(DateTimeFormat));
        }
        else
        {
          sbTmp.Append("Value = @Value, ");
          DbParameterAdd(dbCmdDelete, "@Value", GenericValue_p.Value.ToString());
        }

        if (GenericValue_p.Type != null)
        {
          // Stores the type name that GenericValueReadFromDatabase later resolves with
          // Type.GetType.
          sbTmp.Append($"Type = '{GenericValue_p.Type.ToString()}', ");
        }
      }

      // Every update refreshes DateTime. The trailing space separates the SET list from the WHERE
      // clause.
      sbTmp.Append($"DateTime = '{GenericValue_p.dateTime.ToString(DateTimeFormat)}' ");
      sbTmp.Append("WHERE Name = @Name");
      DbParameterAdd(dbCmdDelete, "@Name", GenericValue_p.Name ?? string.Empty);

      dbCmdDelete.CommandText = sbTmp.ToString();


      // execute the command
      JF_Return_Obj = cmdExecuteScalar(dbCmdDelete);


      // In case of an error, prepare the return information for it    
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        // GV-102 marks an update failure.
        JF_Return_Obj.ResultCodeAsString = "GV-102";
        JF_Return_Obj.ExitMsg = dbCmdDelete.CommandText;
      }

      dbCmdDelete = null;

      return JF_Return_Obj;
    }

    private JF_Return_cls GenericValueInsertInDB(GenericValue_cls GenericValue_p)
    {
      JF_Return_cls JF_Return_Obj = new JF_Return_cls();

      // prepare the commant to insert generic values into db
      DbCommand dbCmdInsert;

      dbCmdInsert = CreateCommandNew();
      dbCmdInsert.CommandType = CommandType.Text;

      // prepare the command text
      System.Text.StringBuilder sbTmp = new System.Text.StringBuilder();

      sbTmp.Append("INSERT INTO GenericValues_tbl (Name,Value,Type,DateTime) ");
      sbTmp.Append("Values (@Name,");
      DbParameterAdd(dbCmdInsert, "@Name", GenericValue_p.Name ?? string.Empty);

      // A null Value stores NULL in both Value and Type, so a later read yields the object with
      // Value and Type both null.
      if (GenericValue_p.Value != null)
      {
        if (GenericValue_p.Type == typeof(DateTime))
        {
          sbTmp.Append("@Value,");
          DbParameterAdd(dbCmdInsert, "@Value", ((DateTime)GenericValue_p.Value).ToString(DateTimeFormat));
        }
        else
        {
          sbTmp.Append("@Value,");
          DbParameterAdd(dbCmdInsert, "@Value", GenericValue_p.Value.ToString());
        }

        sbTmp.Append($"'{GenericValue_p.Type.ToString()}',");
      }
      else
      {
        sbTmp.Append("NULL,");
        sbTmp.Append("NULL,");
      }

      // The timestamp closes the VALUES list. The appended order must stay Name, Value, Type,
      // DateTime to match the column list.
      sbTmp.Append($"'{GenericValue_p.dateTime.ToString(DateTimeFormat)}')");

      dbCmdInsert.CommandText = sbTmp.ToString();


      // execute the command
      JF_Return_Obj = cmdExecuteScalar(dbCmdInsert);


      // In case of an error, prepare the return information for it    
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        // GV-103 marks an insert failure.
        JF_Return_Obj.ResultCodeAsString = "GV-103";
        JF_Return_Obj.ExitMsg = dbCmdInsert.CommandText;
      }

      dbCmdInsert = null;

      return JF_Return_Obj;
    }

    /// <summary>
    /// Binds a named parameter through the provider-neutral DbCommand API. A null becomes
    /// DBNull.Value because ADO.NET does not send a plain null as SQL NULL.
    /// </summary>
    private static void DbParameterAdd(DbCommand dbCmd_p, string ParameterName_p, object Value_p)
    {
      DbParameter dbParameter = dbCmd_p.CreateParameter();
      dbParameter.ParameterName = ParameterName_p;
      dbParameter.Value = Value_p ?? DBNull.Value;
      dbCmd_p.Parameters.Add(dbParameter);
    }

    #endregion



    #region == indexing ==

    /// <summary>
    /// Runs the stored procedure with the object id as a uniqueidentifier. On failure only the
    /// procedure name is put into ExitMsg, and no result code is set here.
    /// </summary>
    private JF_Return_cls DrawingIndexingSearch_tbl_DeleteEntriesOfObject(Guid ObjectTblID_p)
    {
      DbCommand dbCmd = CreateCommandNew();
      dbCmd.CommandType = CommandType.StoredProcedure;
      dbCmd.CommandText = "DrawingIndexingSearch_tbl_DeleteEntriesOfObject";


      SqlParameter spSqlPara_objectId = new SqlParameter("@objectId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Input, IsNullable = true };
      dbCmd.Parameters.Add(spSqlPara_objectId);
      spSqlPara_objectId.Value = ObjectTblID_p;

      JF_Return_cls JF_Return_Obj = cmdExecuteScalar(dbCmd);


      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        JF_Return_Obj.ExitMsg = dbCmd.CommandText;
      }


      dbCmd = null;

      return JF_Return_Obj;
    }



    #endregion
  } // class MyAppl_DataSource_cls
} // namespace VALSALOR.PlmJobManager.JobServer
