/*
 * Loads the Solid Edge metadata that the job manager keeps in SolidEdge_ExternalData_tbl.
 * SolidEdgePropsFromDBGet copies the row for one job object into a caller-supplied
 * SolidEdgeProperties_cls. SolidEdgeMasterObjGet finds the job object id of a document with a
 * given document number and revision whose file extension is in a fixed list. Both methods build a
 * select on a data adapter, append its text to the shared dbCommandsDebug builder and read with
 * cmdExecuteReader, taking only the first row. On success they close the reader; on failure they
 * copy the whole accumulated debug log into ExitMsg. These methods never clear dbCommandsDebug, so
 * that copy can include entries from earlier calls.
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
    // via db-request     
    private JF_Return_cls SolidEdgePropsFromDBGet(Guid Objects_tbl_ID_p, ref SolidEdgeProperties_cls SolidEdgeProperties_p)
    {
      // The result is written into the caller's object through ref, and only the status is
      // returned. If no row matches, the object's fields keep the values they had before the call.
      JF_Return_cls JF_Return_Obj = new JF_Return_cls();

      DbDataReader dbReader = null;
      DbDataAdapter dbAdapter = CreateDataAdapterNew();
      // The Guid is embedded in quotes as its string form. Top 1 limits the read to a single row.
      dbAdapter.SelectCommand = CreateCommandNew(CommandType.Text, $"Select Top 1 * from SolidEdge_ExternalData_tbl where JobMgrObjectTbl_ID = '{Objects_tbl_ID_p.ToString()}'");


      // The heading and SQL are logged before execution, so the log shows the statement even when
      // execution fails.
      dbCommandsDebug.AppendLine("");
      dbCommandsDebug.AppendLine("function to get solid edge data from Jobmanager database:");
      dbCommandsDebug.AppendLine(dbAdapter.SelectCommand.CommandText);

      // cmdExecuteReader opens the reader through the ref argument. Its returned status is checked
      // only after the read loop.
      JF_Return_Obj = cmdExecuteReader(ref dbReader, dbAdapter.SelectCommand);

      bool found = false;
      string stringDefault;
      double? doubleDefault;
      DateTime? dateTimeDefault;

      // The break makes this loop run at most once, so it acts as a "row exists" test.
      while (dbReader.Read())
      {
        // Unlike the other columns, the id is parsed with Guid.Parse and has no fallback, so text
        // that is not a Guid throws.
        SolidEdgeProperties_p.JobMgrObjectTbl_ID = Guid.Parse(dbReader["JobMgrObjectTbl_ID"].ToString());
        stringDefault = "";
        // Each default is reset before its call because it is passed by ref. Strings fall back to
        // "", and doubles and dates to null.
        SolidEdgeProperties_p.File_DPNE = JF_Tools.CTypeTryDefault(dbReader["File_DPNE"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.DocumentNumber = JF_Tools.CTypeTryDefault(dbReader["DocumentNumber"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.RevisionID = JF_Tools.CTypeTryDefault(dbReader["RevisionID"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.VersionSequence = JF_Tools.CTypeTryDefault(dbReader["VersionSequence"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.VersionType = JF_Tools.CTypeTryDefault(dbReader["VersionType"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.ProjectName = JF_Tools.CTypeTryDefault(dbReader["ProjectName"], ref stringDefault);
        doubleDefault = null;
        // PartVolume, Mass, SurfaceArea and the X/Y/Z lengths are nullable doubles, so a missing
        // measurement stays null rather than becoming 0.
        SolidEdgeProperties_p.PartVolume = JF_Tools.CTypeTryDefault(dbReader["PartVolume"], ref doubleDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Finishing_Top = JF_Tools.CTypeTryDefault(dbReader["Finishing_Top"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Finishing_Base = JF_Tools.CTypeTryDefault(dbReader["Finishing_Base"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Material = JF_Tools.CTypeTryDefault(dbReader["Material"], ref stringDefault);
        doubleDefault = null;
        SolidEdgeProperties_p.Mass = JF_Tools.CTypeTryDefault(dbReader["Mass"], ref doubleDefault);
        stringDefault = "";
        SolidEdgeProperties_p.ReferencePart = JF_Tools.CTypeTryDefault(dbReader["ReferencePart"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Subzerotreatment = JF_Tools.CTypeTryDefault(dbReader["Subzerotreatment"], ref stringDefault);
        doubleDefault = null;
        SolidEdgeProperties_p.SurfaceArea = JF_Tools.CTypeTryDefault(dbReader["SurfaceArea"], ref doubleDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Treatment = JF_Tools.CTypeTryDefault(dbReader["Treatment"], ref stringDefault);
        doubleDefault = null;
        SolidEdgeProperties_p.X_LEN = JF_Tools.CTypeTryDefault(dbReader["X_LEN"], ref doubleDefault);
        doubleDefault = null;
        SolidEdgeProperties_p.Y_LEN = JF_Tools.CTypeTryDefault(dbReader["Y_LEN"], ref doubleDefault);
        doubleDefault = null;
        SolidEdgeProperties_p.Z_LEN = JF_Tools.CTypeTryDefault(dbReader["Z_LEN"], ref doubleDefault);
        dateTimeDefault = null;
        SolidEdgeProperties_p.CreationDate = JF_Tools.CTypeTryDefault(dbReader["CreationDate"], ref dateTimeDefault);
        stringDefault = "";
        SolidEdgeProperties_p.OwningUser = JF_Tools.CTypeTryDefault(dbReader["OwningUser"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.OwningGroup = JF_Tools.CTypeTryDefault(dbReader["OwningGroup"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.ProjectID = JF_Tools.CTypeTryDefault(dbReader["ProjectID"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.PartNature = JF_Tools.CTypeTryDefault(dbReader["PartNature"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Subject = JF_Tools.CTypeTryDefault(dbReader["Subject"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Category = JF_Tools.CTypeTryDefault(dbReader["Category"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Keywords = JF_Tools.CTypeTryDefault(dbReader["Keywords"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Title = JF_Tools.CTypeTryDefault(dbReader["Title"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.Author = JF_Tools.CTypeTryDefault(dbReader["Author"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.ItemPUID = JF_Tools.CTypeTryDefault(dbReader["ItemPUID"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.ItemRevPUID = JF_Tools.CTypeTryDefault(dbReader["ItemRevPUID"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.DatasetPUID = JF_Tools.CTypeTryDefault(dbReader["DatasetPUID"], ref stringDefault);
        stringDefault = "";
        SolidEdgeProperties_p.NamedRefPUID = JF_Tools.CTypeTryDefault(dbReader["NamedRefPUID"], ref stringDefault);

        // Records that a row was read, which the no-data branch below tests.
        found = true;

        // just only get first line
        break;
      } // while


      // On failure, the error message and exception text are added to the log, then code 901 and
      // the full log replace ExitMsg.
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        dbCommandsDebug.AppendLine("Execute: ERR");
        if (JF_Return_Obj.ExitMsgExist)
        {
          dbCommandsDebug.AppendLine(JF_Return_Obj.ExitMsg);
        }

        if (JF_Return_Obj.Ex != null)
        {
          dbCommandsDebug.AppendLine(JF_Return_Obj.Ex.ToString());
        }

        JF_Return_Obj.ResultCodeAsString = "901";
        JF_Return_Obj.ExitMsg = dbCommandsDebug.ToString();
      }
      else
      {
        dbCommandsDebug.AppendLine("Execute: OK");
        // On success the reader is closed here after its single row has been read.
        if (!dbReader.IsClosed)
        {
          dbReader.Close();
        }

        

        // A query that succeeds but finds no row gets code 902. File_DPNE in the message is
        // whatever the caller's object held, since nothing was read into it.
        if (!found)
        {
          dbCommandsDebug.AppendLine($"No Solid Edge data found in DB for [{SolidEdgeProperties_p.File_DPNE}]");
          if (JF_Return_Obj.ExitMsgExist)
          {
            dbCommandsDebug.AppendLine(JF_Return_Obj.ExitMsg);
          }

          if (JF_Return_Obj.Ex != null)
          {
            dbCommandsDebug.AppendLine(JF_Return_Obj.Ex.ToString());
          }

          JF_Return_Obj.ResultCodeAsString = "902";
          JF_Return_Obj.ExitMsg = dbCommandsDebug.ToString();
        }
      }

      return JF_Return_Obj;
    }

    /// <summary>
    /// The ref Guid is reset to Guid.Empty first, so it stays empty when no row matches.
    /// </summary>
    private JF_Return_cls SolidEdgeMasterObjGet(ref Guid MasterGuid_p, string documentNumber_p, string revId_p)
    {
      MasterGuid_p = Guid.Empty;

      JF_Return_cls JF_Return_Obj = new JF_Return_cls();

      DbDataReader dbReader = null;
      DbDataAdapter dbAdapter = CreateDataAdapterNew();
      // Only rows whose File_E is one of the three listed extensions qualify. Document number and
      // revision are bound as parameters, with nulls bound as empty strings.
      dbAdapter.SelectCommand = CreateCommandNew(CommandType.Text, "Select Top 1 JobMgrObjectTbl_ID from SolidEdge_ExternalData_tbl where DocumentNumber = @DocumentNumber and RevisionID = @RevisionID and File_E IN('.psm','.cyretix','.par')");
      DbParameterAdd(dbAdapter.SelectCommand, "@DocumentNumber", documentNumber_p ?? string.Empty);
      DbParameterAdd(dbAdapter.SelectCommand, "@RevisionID", revId_p ?? string.Empty);


      dbCommandsDebug.AppendLine("");
      dbCommandsDebug.AppendLine($"function to get master object for documentNumber [{documentNumber_p}]] and revID [{revId_p}]:");
      dbCommandsDebug.AppendLine(dbAdapter.SelectCommand.CommandText);

      JF_Return_Obj = cmdExecuteReader(ref dbReader, dbAdapter.SelectCommand);

      Guid guidDefault;

      // Reads at most one row. The Guid default is reset as in SolidEdgePropsFromDBGet, so an id
      // that cannot be converted leaves Guid.Empty.
      while (dbReader.Read())
      {
        guidDefault = Guid.Empty;
        MasterGuid_p = JF_Tools.CTypeTryDefault<Guid>(dbReader["JobMgrObjectTbl_ID"], ref guidDefault);        

        // just only get first line
        break;
      } // while


      // Failures get code 903 and the full debug log in ExitMsg. Unlike SolidEdgePropsFromDBGet,
      // finding no row sets no code, so callers must test MasterGuid_p for Guid.Empty.
      if (!JF_Return_Obj.ResultIsEverythingOk)
      {
        dbCommandsDebug.AppendLine("Execute: ERR");
        if (JF_Return_Obj.ExitMsgExist)
        {
          dbCommandsDebug.AppendLine(JF_Return_Obj.ExitMsg);
        }

        if (JF_Return_Obj.Ex != null)
        {
          dbCommandsDebug.AppendLine(JF_Return_Obj.Ex.ToString());
        }

        JF_Return_Obj.ResultCodeAsString = "903";
        JF_Return_Obj.ExitMsg = dbCommandsDebug.ToString();
      }
      else
      {
        dbCommandsDebug.AppendLine("Execute: OK");
        if (!dbReader.IsClosed)
        {
          dbReader.Close();
        }


      }

      return JF_Return_Obj;
    }

  } // class MyAppl_DataSource_cls
} // namespace VALSALOR.PlmJobManager.JobServer
