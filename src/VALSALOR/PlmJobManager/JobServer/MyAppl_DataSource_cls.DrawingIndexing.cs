/*
 * Stores and searches drawing index data, and loads the job control rule table.
 * DrawingIndexingSearchObjectAddToDB first deletes an object's old entries, then writes its value
 * entries and full-text entries in chunks of at most 100 rows, one multi-row INSERT per chunk.
 * DISFullTextQuerySearch runs a prefix full-text query through a stored procedure and narrows the
 * hits in memory with a LIKE filter. It then loads the matching objects and returns both tables in
 * a DataSet joined by a relation. JobControlRules_tbl fills the rule table on first access and
 * keeps its row events wired to this class, and JobControlRules_GetJobRule_by_JobName looks a rule
 * up in it by job name.
 */
using VALSALOR.PlmJobManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;



namespace VALSALOR.PlmJobManager.JobServer
{
  public partial class MyAppl_DataSource_cls : IDisposable
  {
    #region "Indexing - /New Full Text Method Version 1.01->2.0"

    /// <summary>
    /// Results are reported through the returned JF_Return_cls. If a step fails, the method stops
    /// at once, and the result code shows where: DIS-103 for the delete, DIS-104 for a value chunk,
    /// DIS-105 for a full-text chunk.
    /// </summary>
    public VALSALOR.Tools.JF_Return_cls DrawingIndexingSearchObjectAddToDB(DrawingIndexingSearch_cls DrwIdxSearch_Obj_p)
    {
      // returns VALSALOR.Tools.JF_Return_cls

      // Call Internal function for delete all entries of an Object (By Object Table Id)
      VALSALOR.Tools.JF_Return_cls ret = DrawingIndexingSearch_tbl_DeleteEntriesOfObject(DrwIdxSearch_Obj_p.ObjectTblID);
      // check succeed and return err. code
      if (!ret.ResultIsEverythingOk)
      {
        // Nothing has been inserted at this point, because the delete runs before both insert
        // steps.
        ret.ResultCodeAsString = "DIS-103";
        return ret;
      }

      /// Step 1) Inset all ValueWiseEntries into DB
      /// ##################################################################
      /// 

      // Step 1.a) Create List of seleceted entries
      List<DrawingIndexingValue_cls> DrawingIndexingValues_Sel;
      if (DrwIdxSearch_Obj_p.DrawingIndexingValues.Count > 0)
      {
        DrawingIndexingValues_Sel =
        DrwIdxSearch_Obj_p.DrawingIndexingValues.Where(i => !string.IsNullOrEmpty(i.Value) &&i.Value.Length > 2 ).Select(i => i).ToList<DrawingIndexingValue_cls>();

        // Step 1.b) Create Multipel Lists of Entries
        // Why: To run the insert several Hundreds of entries (create a comand to inset each)

        try
        {
          // Each chunk gets its own command, so the parameter names built from RowIdx only have to
          // be unique within one chunk.
          foreach (List<DrawingIndexingValue_cls> DrwItemEntriesSel in SplitListIntoMultipleLists(DrawingIndexingValues_Sel))
          {
            // SplitListIntoMultipleLists always returns at least one list, which is empty when its
            // input is empty.
            if (DrwItemEntriesSel.Count == 0)
              continue;

            // create Command
            DbCommand DbCmd_SearchValAdd = CreateCommandNew();
            DbCmd_SearchValAdd.CommandType = CommandType.Text;

            // create insert string with multiple Inserts inside
            var DbCmd_SearchValAdd_StrBuilder = new StringBuilder();
            // Up to 100 row tuples follow this header, each with up to nine parameters, so one
            // command carries at most 900 parameters.
            DbCmd_SearchValAdd_StrBuilder.Append(@"INSERT INTO DrawingIndexingSearch_tbl (ObjIdRef, EntHandel, Value, Type, inSheet, inView, CoordinateX, CoordinateY, CoordinateZ) VALUES ");
            int RowIdx = 0;
            foreach (DrawingIndexingValue_cls DrwItemEntry in DrwItemEntriesSel)
            {
              // The prefix is "@r0_" for the first row and "@r1_" for the second, so each row has
              // its own set of parameter names, such as "@r0_Value" and "@r1_Value".
              string Prm = "@r" + RowIdx.ToString() + "_";
              RowIdx++;

              var EntityHandel = !string.IsNullOrEmpty(DrwItemEntry.EntityHandel) ? DrwItemEntry.EntityHandel : "";
              // The value is stored with a space on each side: "ABC" is written as " ABC ".
              var DItem_Value = !string.IsNullOrEmpty(DrwItemEntry.Value) ? string.Format(" {0} ", DrwItemEntry.Value) : "";
              var inSheet = !string.IsNullOrEmpty(DrwItemEntry.inSheet) ? DrwItemEntry.inSheet : "";
              var inView = !string.IsNullOrEmpty(DrwItemEntry.inView) ? DrwItemEntry.inView : "";
              // A null coordinate puts the literal 0 into the SQL and adds no parameter. A
              // non-null coordinate refers to a parameter that SQL casts to FLOAT.
              var CoordinateX = DrwItemEntry.CoordinateX != null ? string.Format("CAST({0}CoordinateX AS FLOAT)", Prm) : "0";
              var CoordinateY = DrwItemEntry.CoordinateY != null ? string.Format("CAST({0}CoordinateY AS FLOAT)", Prm) : "0";
              var CoordinateZ = DrwItemEntry.CoordinateZ != null ? string.Format("CAST({0}CoordinateZ AS FLOAT)", Prm) : "0";

              AddCommandParameter(DbCmd_SearchValAdd, Prm + "ObjIdRef", DrwIdxSearch_Obj_p.ObjectTblID.ToString());
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "EntHandel", EntityHandel);
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "Value", DItem_Value);
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "Type", DrwItemEntry.Type.ToString());
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "inSheet", inSheet);
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "inView", inView);
              // Any comma in the text is replaced by a dot so that the SQL CAST can read it, for
              // example "12,5" becomes "12.5".
              if (DrwItemEntry.CoordinateX != null)
                AddCommandParameter(DbCmd_SearchValAdd, Prm + "CoordinateX", DrwItemEntry.CoordinateX.ToString().Replace(",", "."));
              if (DrwItemEntry.CoordinateY != null)
                AddCommandParameter(DbCmd_SearchValAdd, Prm + "CoordinateY", DrwItemEntry.CoordinateY.ToString().Replace(",", "."));
              if (DrwItemEntry.CoordinateZ != null)
                AddCommandParameter(DbCmd_SearchValAdd, Prm + "CoordinateZ", DrwItemEntry.CoordinateZ.ToString().Replace(",", "."));

              // Each tuple is followed by a comma, and the last item of the chunk is followed by a
              // semicolon, which ends the statement.
              DbCmd_SearchValAdd_StrBuilder.Append(string.Format("({0}ObjIdRef,{0}EntHandel,{0}Value,{0}Type,{0}inSheet,{0}inView,{1},{2},{3})",
                Prm,
                CoordinateX,
                CoordinateY, 
                CoordinateZ));
            // select the last entriy - als end of the sql string
           if(DrwItemEntry == DrwItemEntriesSel.Last())
              DbCmd_SearchValAdd_StrBuilder.Append(";");
            else
              DbCmd_SearchValAdd_StrBuilder.Append(",");
            
            }

            // add stringbuilder to commnad & Excecute
            DbCmd_SearchValAdd.CommandText = DbCmd_SearchValAdd_StrBuilder.ToString();
            // The multi-row INSERT is run through cmdExecuteScalar, and its result replaces ret.
            // If it fails, the SQL text is returned in ExitMsg, and the remaining chunks and the
            // full-text step do not run.
            ret = cmdExecuteScalar(DbCmd_SearchValAdd);

            // check for errors
            if (!ret.ResultIsEverythingOk)
            {
              ret.ResultCodeAsString = "DIS-104";
              ret.ExitMsg = DbCmd_SearchValAdd.CommandText;
              return ret;
            }

            DbCmd_SearchValAdd = null;

          }// foreach End
        }
        finally
        {

        }

      }
      // Step 2) Full Text Search strings to table
      /// ##################################################################
      /// 

      if (DrwIdxSearch_Obj_p.DrawingIndexingValuesFullText.Count > 0)
      {
        try
        {
          // The chunk size of 100 is passed explicitly. The input is not empty here, so the first
          // chunk always has items and no empty check is needed.
          foreach (List<DrawingIndexingValueFullText_cls> fullTextItemsSel in SplitListIntoMultipleLists(DrwIdxSearch_Obj_p.DrawingIndexingValuesFullText.ToList<DrawingIndexingValueFullText_cls>(), 100))
          {

            // create Command
            DbCommand DbCmd_SearchValAdd = CreateCommandNew();
            DbCmd_SearchValAdd.CommandType = CommandType.Text;

            // create insert string with multiple Inserts inside
            var DbCmd_SearchValAdd_StrBuilder = new StringBuilder();
            DbCmd_SearchValAdd_StrBuilder.Append(@"INSERT INTO DrawingIndexingSearchFullText_tbl (ObjIdRef, inSheet, AllValues, AllText, AllNonText) VALUES ");
            int RowIdx = 0;
            foreach (DrawingIndexingValueFullText_cls fullTextItem in fullTextItemsSel)
            {
              // The "@f" prefix follows the same per-row naming scheme as "@r" in step 1.
              string Prm = "@f" + RowIdx.ToString() + "_";
              RowIdx++;

              // remove double entries
              var AllValues = "";
              // Repeated words are removed only when the text contains a space. For example, "A B
              // A" becomes " A B ". Text without a space is stored as an empty string.
              if (!string.IsNullOrEmpty(fullTextItem.AllValues) && fullTextItem.AllValues.Contains(" "))
              {
                AllValues = string.Format(" {0} ", string.Join(" ", fullTextItem.AllValues.Split(' ').Distinct()));
              }

              var AllText = "";
              if (!string.IsNullOrEmpty(fullTextItem.AllText) && fullTextItem.AllText.Contains(" "))
              {
                AllText = string.Format(" {0} ", string.Join(" ", fullTextItem.AllText.Split(' ').Distinct()));
              }

              var AllNonText = "";
              if (!string.IsNullOrEmpty(fullTextItem.AllNonText) && fullTextItem.AllNonText.Contains(" "))
              {
                AllNonText = string.Format(" {0} ", string.Join(" ", fullTextItem.AllNonText.Split(' ').Distinct()));
              }

              AddCommandParameter(DbCmd_SearchValAdd, Prm + "ObjIdRef", DrwIdxSearch_Obj_p.ObjectTblID.ToString());
              // A null sheet name is stored as an empty string.
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "inSheet", fullTextItem.inSheet ?? "");
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "AllValues", AllValues);
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "AllText", AllText);
              AddCommandParameter(DbCmd_SearchValAdd, Prm + "AllNonText", AllNonText);

              DbCmd_SearchValAdd_StrBuilder.Append(string.Format("({0}ObjIdRef,{0}inSheet,{0}AllValues,{0}AllText,{0}AllNonText)",
              Prm));
              // select the last entriy - als end of the sql string
              if (fullTextItem == fullTextItemsSel.Last())
                DbCmd_SearchValAdd_StrBuilder.Append(";");
              else
                DbCmd_SearchValAdd_StrBuilder.Append(",");
            }

            // add stringbuilder to commnad & Excecute
            DbCmd_SearchValAdd.CommandText = DbCmd_SearchValAdd_StrBuilder.ToString();

            ret = cmdExecuteScalar(DbCmd_SearchValAdd);

            // check for errors
            if (!ret.ResultIsEverythingOk)
            {
              ret.ResultCodeAsString = "DIS-105";
              ret.ExitMsg = DbCmd_SearchValAdd.CommandText;
              return ret;
            }

            
            DbCmd_SearchValAdd = null;
          }

        }
        finally
        {
        }
      }


      // Holds the result of the last insert that ran, or the result of the delete when neither
      // insert step had any entries to write.
      return ret;


    }// function end

    /// <summary>
    /// Builds a parameter through the provider's own factory method and leaves the database type
    /// for the provider to infer from the value.
    /// </summary>
    private static void AddCommandParameter(DbCommand cmd_p, string name_p, object value_p)
    {
      DbParameter prm = cmd_p.CreateParameter();
      prm.ParameterName = name_p;
      prm.Value = value_p;
      cmd_p.Parameters.Add(prm);
    }

    /// <summary>
    /// Escapes text for a DataTable.Select LIKE pattern. The characters '[', ']', '*' and '%' are
    /// wrapped in brackets, and a single quote is doubled. For example, "50%" becomes "50[%]" and
    /// "O'Neil" becomes "O''Neil".
    /// </summary>
    private static string DataTableLikeEscape(string value_p)
    {
      var sb = new StringBuilder(value_p.Length);
      foreach (char c in value_p)
      {
        if (c == '[' || c == ']' || c == '*' || c == '%')
          sb.Append('[').Append(c).Append(']');
        else if (c == '\'')
          sb.Append("''");
        else
          sb.Append(c);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Splits the list into consecutive chunks of listSize_p items. For example, 250 items give
    /// chunks of 100, 100 and 50. An empty input gives one empty chunk.
    /// </summary>
    private List<List<DrawingIndexingValue_cls>> SplitListIntoMultipleLists(List<DrawingIndexingValue_cls> input_p, int listSize_p = 100)
    {
      List<List<DrawingIndexingValue_cls>> listeBig = new List<List<DrawingIndexingValue_cls>>();
      List<DrawingIndexingValue_cls> DrivLisEnt = new List<DrawingIndexingValue_cls>();
      listeBig.Add(DrivLisEnt);
      foreach (var item in input_p)
      {
        if (DrivLisEnt.Count >= listSize_p)
        {
          DrivLisEnt = new List<DrawingIndexingValue_cls>();
          listeBig.Add(DrivLisEnt);
        }
        DrivLisEnt.Add(item);
      }

      return listeBig;
    }

    /// <summary>
    /// Works the same way as the overload above, but for full-text entries.
    /// </summary>
    private List<List<DrawingIndexingValueFullText_cls>> SplitListIntoMultipleLists(List<DrawingIndexingValueFullText_cls> input_p, int listSize_p = 100)
    {
      List<List<DrawingIndexingValueFullText_cls>> listeBig = new List<List<DrawingIndexingValueFullText_cls>>();
      List<DrawingIndexingValueFullText_cls> DrivLisEnt = new List<DrawingIndexingValueFullText_cls>();
      listeBig.Add(DrivLisEnt);
      foreach (var item in input_p)
      {
        if (DrivLisEnt.Count >= listSize_p)
        {
          DrivLisEnt = new List<DrawingIndexingValueFullText_cls>();
          listeBig.Add(DrivLisEnt);
        }
        DrivLisEnt.Add(item);
      }

      return listeBig;
    }


    /// <summary>
    /// Any earlier DataSet in the caller's variable is replaced. The method returns null when the
    /// query is empty or no row passes the in-memory filter. An exception is stored on ret and then
    /// rethrown, so the caller sees the exception itself.
    /// </summary>
    public VALSALOR.Tools.JF_Return_cls DISFullTextQuerySearch(string QueryString_p, ref DataSet dataset, string ProcStateCol_p, DatabaseQueryCancellationToken cancellationToken_p)
    {
      dataset = new DataSet();

      VALSALOR.Tools.JF_Return_cls ret = new VALSALOR.Tools.JF_Return_cls();

      try
      {
        // check if empty // if yes return
        if (string.IsNullOrEmpty(QueryString_p))
          return null;

        /// add * after every word
        string DatatableFilter = "";
        string SqlQueryText = "";

        // For the input `pump valve`, the SQL query becomes ` "pump*" and "valve*"`, and the
        // filter becomes `Value LIKE '%pump%' OR Value LIKE '%valve%'`.
        string[] QueryWords = QueryString_p.Split(" ".ToArray<char>(), StringSplitOptions.RemoveEmptyEntries);
        foreach (string Word in QueryWords)
        {
          // Double quotes are removed only from the full-text term. The LIKE filter uses the
          // original word, escaped. A word made only of quotes adds a filter clause but no
          // full-text term.
          string FtWord = Word.Replace("\"", "");
          if (FtWord.Length > 0)
            SqlQueryText += string.Format(" \"{0}*\" and", FtWord);
          DatatableFilter += string.Format("Value LIKE '%{0}%' OR ", DataTableLikeEscape(Word));
        }
        // TrimEnd removes any trailing characters from the set of the given characters, not the
        // exact suffix. It stops at the closing quote that ends each clause, so only the last
        // joiner is removed.
        SqlQueryText = SqlQueryText.TrimEnd(" and".ToArray<char>());
        DatatableFilter = DatatableFilter.TrimEnd(" OR ".ToArray<char>());

        #region CallProcedure

        DbCommand dbCmd = CreateCommandNew();
        dbCmd.CommandType = CommandType.StoredProcedure;
        dbCmd.CommandText = "DISFullTextQuerySearch";

        SqlParameter QueryPram;
        QueryPram = new SqlParameter("@query", SqlDbType.NVarChar);
        QueryPram.Direction = ParameterDirection.Input;
        QueryPram.IsNullable = true;
        dbCmd.Parameters.Add(QueryPram);
        QueryPram.Value = SqlQueryText;

        DataTable ReturnDataTable_tmp = ret.ReturnDataTable;
        // A property cannot be passed by ref, so the table goes through a local variable and is
        // assigned back afterwards.
        bool FillOk = cmdFillDataTable(dbCmd, ref ReturnDataTable_tmp);
        ret.ReturnDataTable = ReturnDataTable_tmp;
        ret.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(FillOk);

        #endregion


        // When the procedure returns no rows, the DataSet stays empty, and ret is returned with
        // the procedure's table.
        if (ret.ReturnDataTable != null && ret.ReturnDataTable.Rows.Count > 0)
        {

        
          // Foreach row in DISFullTextQuerySearch Tabble seatch for the value in the Indexing table
          #region GetFiledValuesFromView
          DataTable ValuesTmp = ret.ReturnDataTable.Clone();
          // Clone copies the schema without any rows. ImportRow below then copies each selected
          // row into it.
          ValuesTmp.TableName = "DISTable";

          // A row passes if its Value contains any of the query words. The procedure's full-text
          // terms were joined with "and".
          DataRow[] GoodRows = ret.ReturnDataTable.Select(DatatableFilter);

          foreach (DataRow row in GoodRows)
          {
            ValuesTmp.ImportRow(row);
          }

          // The procedure's table is cleared from ret, so a successful search delivers its data
          // only through the DataSet.
          ret.ReturnDataTable = null;

          if (ValuesTmp.Rows.Count == 0)
            return null;

          DataRow[] ids = ValuesTmp.Select();
          // Collects the distinct object ids. For example, value rows with ObjIdRef 7, 7 and 9
          // produce the id list "7,9".
          List<string> ObjsProcessNotExecuted = ids.Select(x => x.Field<Int32>("ObjIdRef").ToString()).Distinct().ToList();

          VALSALOR.Tools.JF_Return_cls FilterRes = new VALSALOR.Tools.JF_Return_cls();
          string replacedVar = string.Join(",", ObjsProcessNotExecuted).TrimEnd(',');

          dbCmd = CreateCommandNew();
          dbCmd.CommandType = CommandType.Text;

          // The ids are integers written directly into the IN list, and ProcStateCol is passed as
          // a parameter. Only rows whose Row_isLastRes is '1' or null are returned.
          dbCmd.CommandText = string.Format("SELECT * FROM dbo.DS_AndProcessData_UDF(@ProcStateCol) where Id IN({0}) and (([Row_isLastRes]='1' OR [Row_isLastRes] is null))", replacedVar);
          DbParameter ProcStateColPram = dbCmd.CreateParameter();
          ProcStateColPram.ParameterName = "@ProcStateCol";
          ProcStateColPram.Value = ProcStateCol_p ?? "";
          dbCmd.Parameters.Add(ProcStateColPram);

          // Add Cmd to cancellation token
          cancellationToken_p.SelectCommand = dbCmd;

          // The command is placed on the cancellation token before this fill starts, so the token
          // holds the command while it runs.
          DataTable FilterDataTable_tmp = FilterRes.ReturnDataTable;
          bool FilterFillOk = cmdFillDataTable(dbCmd, ref FilterDataTable_tmp);
          FilterRes.ReturnDataTable = FilterDataTable_tmp;
          FilterRes.ErrUp = VALSALOR.Tools.JF_Tools.BooleanTrueFalseToggle(FilterFillOk);

          #endregion



          // On failure, the filter's own result is returned instead of ret, and the DataSet stays
          // empty.
          if (FilterRes.ErrUp || FilterRes.ReturnDataTable == null)
            return FilterRes;

          FilterRes.ReturnDataTable.TableName = "ObjectsTable";

          // Object column captions are set before the table is added to the DataSet.
          this.Objects_DataTable_ColumnCaptionsSet(FilterRes.ReturnDataTable);

          // The DataSet's first table holds the objects and its second holds the matching values.
          dataset.Tables.Add(FilterRes.ReturnDataTable);
          dataset.Tables.Add(ValuesTmp);
          // Links each object row to its found values. No constraints are created, so a value row
          // whose ObjIdRef has no matching Id is kept without a parent.
          dataset.Relations.Add("DISRelation", FilterRes.ReturnDataTable.Columns["Id"], ValuesTmp.Columns["ObjIdRef"], false);

        }

        dbCmd = null;
      }
      catch (Exception ex)
      {
        ret.Ex = ex;
        throw;
      }

      return ret;

    }

    #endregion

    private DataTable JobControlRules_DataTable
    {
      get { return _JobControlRules_DataTable; }
      [MethodImplAttribute(MethodImplOptions.Synchronized)]
      set
      {
        if (_JobControlRules_DataTable != null)
        {
          _JobControlRules_DataTable.RowChanged -= JobControlRules_DataTable_RowChanged;
          _JobControlRules_DataTable.TableNewRow -= JobControlRules_tbl_DataTable_TableNewRow;
        }
        _JobControlRules_DataTable = value;
        if (_JobControlRules_DataTable != null)
        {
          _JobControlRules_DataTable.RowChanged += JobControlRules_DataTable_RowChanged;
          _JobControlRules_DataTable.TableNewRow += JobControlRules_tbl_DataTable_TableNewRow;
        }
      }
    }
    /// <summary>
    /// The table is loaded from the database only when the DataSet does not yet contain
    /// "JobControlRules_tbl". Later calls return the cached table without querying again.
    /// </summary>
    public DataTable JobControlRules_tbl
    {
      get
      {
        if (!DataSet_Obj.Tables.Contains("JobControlRules_tbl"))
        {
          #region /// Set Vars

          JobControlRules_tbl_dbAdap = CreateDataAdapterNew();
          JobControlRules_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, @"select * from JobControlRules_tbl order by JobOrder ASC");
          // A command builder is linked to the adapter so that the adapter gets insert, update and
          // delete commands generated from its select command.
          DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = JobControlRules_tbl_dbAdap;

          // Tables.Add(name) creates an empty table and returns it. Assigning it through the
          // setter attaches the row event handlers before the fill, so they are attached while the
          // rows are being loaded.
          JobControlRules_DataTable = DataSet_Obj.Tables.Add("JobControlRules_tbl");


          DataTable JobControlRules_DataTable_tmp = JobControlRules_DataTable;
          dbAdapFillDataTable(ref JobControlRules_tbl_dbAdap, ref JobControlRules_DataTable_tmp);
          JobControlRules_DataTable = JobControlRules_DataTable_tmp;


          // The default view is sorted by JobOrder, matching the ORDER BY in the select.
          JobControlRules_DataTable.DefaultView.Sort = "JobOrder Asc";

          #region // Columns Captions (can show back to user)

          var colColl = JobControlRules_DataTable.Columns;


            // Every column named below must exist in the select result. If one is missing, the
            // indexer returns null and setting its caption throws.
            colColl["JobOrder"].Caption = "J.Order";
            colColl["JobName"].Caption = "J.JobName";
            colColl["JobDescription"].Caption = "J.Description";
            colColl["JobAktive"].Caption = "J.Aktiv";
            colColl["JobComputers"].Caption = "J.on Computers";
            colColl["JobOnTCESite_id_IsRefTo_Sites_tbl_id"].Caption = "J.valid on Site";
            colColl["JobScriptName"].Caption = "J.Script/Para";
            colColl["JobPacket_ObjectCount"].Caption = "J.Packet size";
            colColl["JobPacket_JobSumObjectCount"].Caption = "J.Packet Max.Sum(Ap.Count)";
            colColl["JobPacket_JobSumCompCountUnique"].Caption = "J.Packet Max.Sum(Ap.Unique)";
            colColl["JobNumberLast"].Caption = "J.Nr.Last";
            // JobNumberLast is also made read-only, so it cannot be edited in the loaded table.
            colColl["JobNumberLast"].ReadOnly = true;
            colColl["ObjectsSendCount"].Caption = "J.Sum Obj.send";
            colColl["TimeSchedule"].Caption = "J.Schedule.Time";
            colColl["ProcStateCol"].Caption = "PGr:";
            colColl["SelObjectsBy_ProcStateVal"].Caption = "P.Stat(N,M,A)";
            colColl["SelObjectsBy_ObjectClass"].Caption = "sel:O.(DS/IR)";
            colColl["SelObjectsBy_UgMasterType"].Caption = "sel:O.(SP/AP)";
            colColl["SelObjectsBy_MultiSiteObjects"].Caption = "sel:O.MultiS.Obj.";
            colColl["SelObjectsBy_PFM"].Caption = "sel:O.PFM";

            colColl["SelObjectsBy_ObjectType"].Caption = "sel.O.Type(s)";

            colColl["SelObjectsBy_ObjectSpecSelRule"].Caption = "sel.O.Spec.Rule";
            colColl["SelObjectsBy_ObjectSpecSelRule_IncObjTypes"].Caption = "sel.O.Spec.Rule.Type(s)";
            colColl["SelObjectsBy_ObjectSpecSelRule_ProcStateVal"].Caption = "sel.O.Spec.Rule.State";

            colColl["AddAdditional_Data"].Caption = "sel.O.Spec.Rule.additonal.Data";

            colColl["SelObjectsBy_ObjectIrType"].Caption = "zz sel.O.IrType(not in Use)";


            colColl["SelObjectsBy_MaxComponents"].Caption = "sel:O.MaxComp";
            colColl["SelObjectsBy_MinComponents"].Caption = "sel:O.MinComp";
            colColl["SelObjectsBy_MaxCompCountUnique"].Caption = "sel:O.MaxComp.Unic";
            colColl["SelObjectsBy_MaxApLevels"].Caption = "sel:O.MaxApLevles";
            colColl["SelObjectsBy_MinApLevels"].Caption = "sel:O.MinApLevels";
            colColl["SelObjectsBy_Volume"].Caption = "sel:O.Vol";
            colColl["SelObjectsBy_Name"].Caption = "sel:O.Name";
            colColl["SelObjectsBy_Group"].Caption = "sel:O.Group";
            colColl["SelObjectsBy_Owner"].Caption = "sel:O.Owner";
            colColl["SelObjectsBy_Status"].Caption = "sel:O.Status";
            colColl["SelObjectsBy_SaveVersion"].Caption = "sel:O.Save.Version";
            colColl["SelObjectsBy_ObjectLastModDateBefor"].Caption = "sel:O.last mod befor";
            colColl["SelObjectsBy_ObjectLastModDateAfter"].Caption = "sel:O.last mod after";
            colColl["SelObjectsBy_SQLScript_PPNE"].Caption = "sel:O.SQL Script File";
            colColl["SelObjectsBy_SQLScript_YN"].Caption = "sel:O.SQL ScriptYN";
            colColl["SelObjectsBy_FsHitCount_YN"].Caption = "sel:O.FsHitCountYN";
            colColl["JobPacket_ContainOnlyObjOfDiffrentI"].Caption = "sel:O.Only Diffr.Items";
            colColl["JobControlActivInfo"].Caption = "J.Ctrl.Activ Info";
            colColl["JobResourcePoints"].Caption = "J.Resource.Points";
            colColl["JobResult_ProcStateValueRule"].Caption = "J.Res.P.State Value Rule";
            colColl["ExtendedConfig1_xml"].Caption = "zz.ExtendedConfig1_xml";
            colColl["Id"].Caption = "zz.Id";

          #endregion
          #endregion

        }
        return JobControlRules_DataTable;
      }
    }

    /// <summary>
    /// Uses the JobControlRules_tbl property, so the first call loads the table. The method returns
    /// null when no rule has that name.
    /// </summary>
    public DataRow JobControlRules_GetJobRule_by_JobName(string JobName_p)
    {
      DataTable dt = this.JobControlRules_tbl;
      // Find needs the view to be sorted on the searched column. The sort is left on JobName
      // afterwards, replacing the JobOrder sort set at load time.
      dt.DefaultView.Sort = "JobName";

      int row = dt.DefaultView.Find(JobName_p);

      // The view index is turned back into a table row by reading the row's "id" and looking it up
      // with Rows.Find, which searches by the table's primary key.
      DataRow ret_ObjIr = (row < 0) ? null : dt.Rows.Find(dt.DefaultView[row]["id"]);

      dt = null;

      return ret_ObjIr;
    }

  }
}
