/*
 * Compares two data files through a CheckBox tools object, then writes each section's short
 * message and result code, plus the file paths, as lines of the form "set NAME=value" to a command
 * result file. Callers set CB_DataFile1_DPNE, CB_DataFile2_DPNE and, if a result file is wanted,
 * CmdResultFile_DPNE before calling CB_CompareExcute. If the comparison throws, the result file
 * holds the exception message and the exception is raised again after the write. Two static
 * methods add attribute and volume difference rows from a CheckBoxDataCollection_cls to existing
 * Excel workbooks, fill placeholders in their title rows, and retry after IOException with
 * one-second pauses. CgmToTifOrPdfRes_cls holds a CGM path, a TIF path and a process result, and
 * TifMerg_SharedObj gives every instance one static TifMerg_cls.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.CheckBox;
using JobManager.CmdTools.Controller;
using CheckBoxConfigSettings;
using Infragistics.Documents.Excel;





namespace JobManager.CmdTools.CBTools_2012_05
{
/// <summary>
/// Holds the input and output paths for one comparison and the tools object that runs it, so one
/// instance can run several comparisons if the paths are changed between calls.
/// </summary>
public class CheckBox_EvaluateResult_cls
{
  
	    

  /// <summary>
  /// Built in the constructor from the settings path, so a CB_Setting_DPNE assigned later does not
  /// reach this object.
  /// </summary>
  public CheckBox.Tools_cls                          CB_Tools_Obj;


  /// <summary>
  /// versionStamp_p defaults to an empty string and is passed unchanged to the tools object
  /// together with the settings path and report settings.
  /// </summary>
  public CheckBox_EvaluateResult_cls(
                                     string           CB_Setting_DPNE_p,
                                     CBReportSettings_cls settingsReport_obj_p,
                                     string                versionStamp_p = ""                             
                                    )
  {
   


    // The result object is created before anything else, so CheckBoxData_CompareResultEntire_Obj
    // is never null before the first comparison.
    CheckBoxData_CompareResultEntire_Obj = new CheckBox.Tools_cls.CheckBoxData_CompairResultEntire_cls();
    
    ResetToDefaultValue();

    // Stored first because the next line builds the tools object from the property and not from
    // the parameter.
    CB_Setting_DPNE     = CB_Setting_DPNE_p;
    CB_Tools_Obj        = new CheckBox.Tools_cls(CB_Setting_DPNE, settingsReport_obj_p, versionStamp_p);
    
    
  }


  /// <summary>
  /// Returns PDMPerfWrite to false; the constructor calls this before the paths and tools object
  /// are set.
  /// </summary>
  public void ResetToDefaultValue()
  {
      PDMPerfWrite                     = false;
     
  }


  /// <summary>
  /// Read-only and delegated, so the value is the path the tools object holds after its last
  /// Compair call.
  /// </summary>
  public  string CompairEntireResultFile_DPNE 
  {
    get { return CB_Tools_Obj.CompairEntireResultFile_DPNE; }
  }









  /// <summary>
  /// Derives the default performance CSV path from a data file path: the path part that
  /// ParsePath_DPN returns, with "_PDMPerf.csv" appended.
  /// </summary>
  private string PDMPerfFileDefine(string CB_DataFile_DPNE_p)
  {
    string           getValue_lv            = "";
    
    // A null or empty data file path gives an empty result, so ParsePath_DPN is never called with
    // one.
    if      (String.IsNullOrEmpty(CB_DataFile_DPNE_p))      {getValue_lv = "";}
    else                                    {getValue_lv = VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(CB_DataFile_DPNE_p) + "_PDMPerf.csv";} 
    
    return getValue_lv;
  }




  private string                    _CB_DataFile1_DPNE;
  public  string                    CB_DataFile1_DPNE
  {
      get 
	    {				
          return _CB_DataFile1_DPNE; 
      }
      set 
	    {
          _CB_DataFile1_DPNE = value;
      }
  }


  /// <summary>
  /// The path whose existence was last checked, used to decide whether the cached answer in
  /// CB_DataFile1_Exist_lp is still valid.
  /// </summary>
  private string CB_DataFile1_Loaded;
  private bool   CB_DataFile1_Exist_lp = false;
  public  bool   CB_DataFile1_Exist
  {
      get 
	    {				
          // File.Exists runs only when the path differs from the one checked last, and null and ""
          // count as equal. While the path is null from the start, the getter returns the initial
          // false without touching the disk. After a change to "a.dat" it checks once, and later
          // reads reuse that answer, so a file created or deleted afterwards is not seen until the
          // path changes.
          if ((CB_DataFile1_Loaded ?? "") != (CB_DataFile1_DPNE ?? "")) {CB_DataFile1_Exist_lp = System.IO.File.Exists(CB_DataFile1_DPNE);}
          CB_DataFile1_Loaded = CB_DataFile1_DPNE;
          return CB_DataFile1_Exist_lp; 
      }
  }


  /// <summary>
  /// Explicit override for the performance file path; while it is null or empty the getter derives
  /// the path from CB_DataFile1_DPNE.
  /// </summary>
  private string CB_DataFile1_PDMPerf_DPNE_lp;
  public  string CB_DataFile1_PDMPerf_DPNE
  {
      get 
	    {				
          string opRetVal;
		      // A value set here wins over the derived path. Setting null or "" switches back to
		      // the path derived from the current data file, so it tracks later changes to
		      // CB_DataFile1_DPNE.
		      if (!String.IsNullOrEmpty(CB_DataFile1_PDMPerf_DPNE_lp)) {opRetVal = CB_DataFile1_PDMPerf_DPNE_lp;}
		      else                                    {opRetVal = PDMPerfFileDefine(CB_DataFile1_DPNE);}
          return opRetVal; 
      }
      set 
	    {
          CB_DataFile1_PDMPerf_DPNE_lp = value;
      }
  }




  private string                    _CB_DataFile2_DPNE;
  public  string                    CB_DataFile2_DPNE
  {
      get 
	    {				
          return _CB_DataFile2_DPNE; 
      }
      set 
	    {
          _CB_DataFile2_DPNE = value;
      }
  }


  private string CB_DataFile2_Loaded;
  private bool   CB_DataFile2_Exist_lp = false;
  public  bool   CB_DataFile2_Exist
  {
      get 
	    {				
          // Same caching rule as CB_DataFile1_Exist, kept apart for the second data file.
          if ((CB_DataFile2_Loaded ?? "") != (CB_DataFile2_DPNE ?? "")) {CB_DataFile2_Exist_lp = System.IO.File.Exists(CB_DataFile2_DPNE);}
          CB_DataFile2_Loaded = CB_DataFile2_DPNE;
          return CB_DataFile2_Exist_lp; 
      }
  }


  private string CB_DataFile2_PDMPerf_DPNE_lp;
  public string CB_DataFile2_PDMPerf_DPNE
  { 
      get 
	    {				
          string opRetVal;
		      // Same override rule as CB_DataFile1_PDMPerf_DPNE: a non-empty set value, otherwise
		      // the path derived from CB_DataFile2_DPNE.
		      if (!String.IsNullOrEmpty(CB_DataFile2_PDMPerf_DPNE_lp)) {opRetVal = CB_DataFile2_PDMPerf_DPNE_lp;}
		      else                                    {opRetVal = PDMPerfFileDefine(CB_DataFile2_DPNE);}
          return opRetVal; 
      }
      set 
	    {
          CB_DataFile2_PDMPerf_DPNE_lp = value;
      }
  }




  private bool                       _PDMPerfWrite;
  public  bool                       PDMPerfWrite
  {
      get 
	    {				
          return _PDMPerfWrite; 
      }
      set 
	    {
          _PDMPerfWrite = value;
      }
  }
 
  
  private string                    _CB_Setting_DPNE;
  public  string                    CB_Setting_DPNE
  {
      get 
	    {				
          return _CB_Setting_DPNE; 
      }
      set 
	    {
          _CB_Setting_DPNE = value;
      }
  }




  private string                    _CmdResultFile_DPNE;
  public  string                    CmdResultFile_DPNE
  {
      get 
	    {				
          return _CmdResultFile_DPNE; 
      }
      set 
	    {
          _CmdResultFile_DPNE = value;
      }
  }







  /// <summary>
  /// Starts at 0. CB_CompareExcute adds to it when the result file cannot be written, so values set
  /// before the call are kept and increased.
  /// </summary>
  private int                       _MyExitCode;
  public  int                       MyExitCode
  {
      get 
	    {				
          return _MyExitCode; 
      }
      set 
	    {
          _MyExitCode = value;
      }
  }







  /// <summary>
  /// Static, so it is resolved from the Unity container when the class is first used. A failed
  /// resolution there surfaces as a type initialization error and not inside any one method.
  /// </summary>
  private static JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj = VALSALOR.Tools.JF_Unity.Resolve<JobManager.CmdTools.Contracts.ICLAGlobal>(VALSALOR.Tools.JF_Unity.GetUnityContainer(), null);

  private JobManager.CmdTools.CheckBox.Tools_cls.CheckBoxData_CompairResultEntire_cls       _CheckBoxData_CompareResultEntire_Obj;

        public JobManager.CmdTools.CheckBox.Tools_cls.CheckBoxData_CompairResultEntire_cls CheckBoxData_CompareResultEntire_Obj
        {
            get { return _CheckBoxData_CompareResultEntire_Obj; }

            set { _CheckBoxData_CompareResultEntire_Obj = value; }
        }



  /// <summary>
  /// Runs Compair on the two data files, stores the returned object in
  /// CheckBoxData_CompareResultEntire_Obj and returns it. The result file's section lines are read
  /// from CB_Tools_Obj.CheckBoxData_CompairResult and not from that returned object.
  /// </summary>
  public JobManager.CmdTools.CheckBox.Tools_cls.CheckBoxData_CompairResultEntire_cls CB_CompareExcute(
                                                          VALSALOR.PlmJobManager.JobServer.ObjectData_cls     ObjectData_obj_p,
                                                          ref VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls CheckBoxDataColl_Obj_p,
                                                          ref CheckBoxConfigSettings.CBConfig_Settings_cls  CBConfig_Settings_obj_p
                                                                                                                     )
  {
        
    string cmdResultFile_Content_lv = ""; 
    Exception compareEx_lv = null;



    try
    {
        // Stores the current object on the collection before Compair runs, since Compair gets the
        // collection by ref and reads it from there.
        CheckBoxDataColl_Obj_p.TempObjectDataCurrentObj = ObjectData_obj_p;

        // The collection and configuration are passed on, so changes Compair makes to the
        // collection are visible to the caller afterwards.
        CheckBoxData_CompareResultEntire_Obj = CB_Tools_Obj.Compair(CB_DataFile1_DPNE, CB_DataFile2_DPNE, false, ref CheckBoxDataColl_Obj_p, CBConfig_Settings_obj_p);

      
        var CompairEntireResultLocal_Obj =   CB_Tools_Obj.CheckBoxData_CompairResult;

        // Every section adds two lines, its short message and its result code, each ended with
        // CRLF. The nine sections give eighteen lines, and three path lines follow.
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_PartHeader_ResultMsgShort="                + CompairEntireResultLocal_Obj.PartHeaderRes.ResultMsgShort      + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_PartHeader_ResultCode="                    + CompairEntireResultLocal_Obj.PartHeaderRes.ResultCode          + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_ModelData_ResultMsgShort="                 + CompairEntireResultLocal_Obj.ModelDataRes.ResultMsgShort       + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_ModelData_ResultCode="                     + CompairEntireResultLocal_Obj.ModelDataRes.ResultCode           + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Assembly_ResultMsgShort="                  + CompairEntireResultLocal_Obj.AssemblyDataRes.ResultMsgShort    + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Assembly_ResultCode="                      + CompairEntireResultLocal_Obj.AssemblyDataRes.ResultCode        + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Drawing_ResultMsgShort="                   + CompairEntireResultLocal_Obj.DrawingsDataRes.ResultMsgShort    + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Drawing_ResultCode="                       + CompairEntireResultLocal_Obj.DrawingsDataRes.ResultCode        + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Entitis25_ResultMsgShort="                 + CompairEntireResultLocal_Obj.Entitis25DataRes.ResultMsgShort   + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Entitis25_ResultCode="                     + CompairEntireResultLocal_Obj.Entitis25DataRes.ResultCode       + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Entitis26_ResultMsgShort="                 + CompairEntireResultLocal_Obj.Entitis26DataRes.ResultMsgShort   + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Entitis26_ResultCode="                     + CompairEntireResultLocal_Obj.Entitis26DataRes.ResultCode       + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_DrawingsCompairRes_ResultMsgShort="        + CompairEntireResultLocal_Obj.DrawingsCompRes.ResultMsgShort    + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_DrawingsCompairRes_ResultCode="            + CompairEntireResultLocal_Obj.DrawingsCompRes.ResultCode        + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Performance_ResultMsgShort="               + CompairEntireResultLocal_Obj.PerformanceRes.ResultMsgShort     + "\r\n";
	cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Performance_ResultCode="                   + CompairEntireResultLocal_Obj.PerformanceRes.ResultCode         + "\r\n";
	cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Entire_ResultMsgShort="                    + CompairEntireResultLocal_Obj.EntireResultData.ResultMsgShort   + "\r\n";
	cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_Entire_ResultCode="                        + CompairEntireResultLocal_Obj.EntireResultData.ResultCode       + "\r\n";
         
       CompairEntireResultLocal_Obj =     null;


        // These paths are written after the section results, so a caller's script also learns
        // where the full result file and both input files are.
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_CompairEntireResultFile_DPNE="             + CB_Tools_Obj.CompairEntireResultFile_DPNE      + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_DataFile1_DPNE="                           + CB_DataFile1_DPNE                              + "\r\n";
        cmdResultFile_Content_lv = cmdResultFile_Content_lv + "set CB_DataFile2_DPNE="                           + CB_DataFile2_DPNE	                          + "\r\n";
     
    }
    
    catch (Exception ex)
    {
     
        // On failure the file content is replaced by the exception message alone, which drops any
        // lines already built. This keeps a reader of the result file from seeing a partial set of
        // values.
        cmdResultFile_Content_lv =                                        ex.Message;
        compareEx_lv = ex;

    }




    // With no result file path set, nothing is written and only the return value or exception
    // reports the outcome.
    if (!String.IsNullOrEmpty(CmdResultFile_DPNE))    
    {
    
        try
        {
            // Overwrites any existing file (append is false) and uses code page 1252, so
            // characters outside that code page do not keep their original form.
            My.MyProject.Computer.FileSystem.WriteAllText(CmdResultFile_DPNE,   cmdResultFile_Content_lv, false,   System.Text.Encoding.GetEncoding(1252));
        }
        catch (Exception ex)
        {
           // A write failure does not throw. It adds 4 to the exit code and prints the message,
           // and the method then goes on to rethrow or return as usual.
           MyExitCode = MyExitCode + 4;
           Console.WriteLine(ex.Message);
        }
    }
            
    // If the comparison threw, the exception is passed on to the caller once the result file
    // has been written.
    if (compareEx_lv != null)
    {
        // Wrapping keeps the original exception as InnerException and its message as the new
        // message, so callers can still reach the first cause.
        throw new InvalidOperationException(compareEx_lv.Message, compareEx_lv);
    }
    return CheckBoxData_CompareResultEntire_Obj;

  }









    /// <summary>
    /// Adds one row per entry in AttributeResults to the AttributeCompair sheet of an existing
    /// workbook and saves it back to the same path. It returns without doing anything when the
    /// configuration is missing, the setting is off, the collection is null or the file does not
    /// exist. Errors are printed and not thrown, and trysN_p counts earlier attempts on an
    /// IOException.
    /// </summary>
    public static void CBDataColl_AttributeDiffToExcelAdd(CheckBoxConfigSettings.CBConfig_Settings_cls             CBConfig_Settings_obj_p,
                                                          VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls    CheckBoxDataColl_obj_p,
                                                          int                                                      trysN_p = 0
                                                         ) 
    {

        try
        {
          // The checks run in order, and each one makes the method return silently, so a disabled
          // setting or a missing file is not reported anywhere.
          if (CBConfig_Settings_obj_p == null)
          {
              return;

          }
          if (CBConfig_Settings_obj_p.CBAttrDiffsToExcel == false)
          {
              return;
          }


          if (CheckBoxDataColl_obj_p == null)
          {
              return;

          }
          if (System.IO.File.Exists(CheckBoxDataColl_obj_p.AttributeDataCollFile_DPNE) == false)
          {
              return;
          }





          // Sheet name and column indexes are fixed, so a workbook laid out differently gets
          // values in the wrong columns.
          string sheetName_lv = "AttributeCompair";
          string datFormatStr_lv = "HH:mm:ss";

          int colN_ItemName_lv = 0;
          int colN_Rank_lv = 1;
          int colN_ObjName_lv = 2;
          int colN_ObjType_lv = 3;
          int colN_AttribName_lv = 4;
          int colN_ValPre_lv = 5;
          int colN_ValPost_lv = 6;
          int colN_Cb1Extrac_lv = 7;
          int colN_Cb2Extrac_lv = 8;
          int colN_SiteID_lv = 9;
          int colN_Comput_lv = 10;
          int colN_Date_lv = 11;
          int colN_Time_lv = 12;
          int colN_PacketName_lv = 13;






          // The short description, when it is not empty, replaces the extraction suffix. This same
          // label fills the header placeholders and the two extraction columns of every row.
          string ext1Suff_lv = CBConfig_Settings_obj_p.CBExtractionSuffix1;
          if (String.IsNullOrEmpty(CBConfig_Settings_obj_p.Cb1DescShort) == false)
          {
              ext1Suff_lv = CBConfig_Settings_obj_p.Cb1DescShort;
          }



          string ext2Suff_lv = CBConfig_Settings_obj_p.CBExtractionSuffix2;
          if (String.IsNullOrEmpty(CBConfig_Settings_obj_p.Cb2DescShort) == false)
          {
              ext2Suff_lv = CBConfig_Settings_obj_p.Cb2DescShort;
          }


          // Site, computer, date and time are read once before the loop, so every row added by one
          // call carries the same stamp. The date column gets a DateTime value, while the time
          // goes in as HH:mm:ss text.
          string siteID_lv = CheckBoxDataColl_obj_p.JobDataObj.ProcessOnSiteID;
          string comput_lv = CheckBoxDataColl_obj_p.JobDataObj.ProcessOnComputer;
          DateTime date_lv = DateTime.Now.Date;
          string time_lv = DateTime.Now.ToString(datFormatStr_lv);
          string packName_lv = CheckBoxDataColl_obj_p.JobDataObj.ProcessPacketName;






          try
          {


              // The whole workbook is loaded into memory and saved at the end. An IOException from
              // a locked file on load or save is sent to the retry branch below.
              Infragistics.Documents.Excel.Workbook OpenWorkbook = Infragistics.Documents.Excel.Workbook.Load(CheckBoxDataColl_obj_p.AttributeDataCollFile_DPNE, null);

              Infragistics.Documents.Excel.Worksheet OpenWorksheet = OpenWorkbook.Worksheets[sheetName_lv];


              // Row 0 cell 0 is the title. Each placeholder is replaced only if present:
              // #CustomInfo# with CbReportDesc, and the two description placeholders with the
              // labels worked out above.
              if (OpenWorksheet.Rows[0] != null)

              {

                  if (OpenWorksheet.Rows[0].Cells[0] != null && OpenWorksheet.Rows[0].Cells[0].Value != null)
                  {
                      if (OpenWorksheet.Rows[0].Cells[0].Value.ToString().Contains("#CustomInfo#"))
                      {
                          OpenWorksheet.Rows[0].Cells[0].Value = OpenWorksheet.Rows[0].Cells[0].Value.ToString().Replace("#CustomInfo#", CBConfig_Settings_obj_p.CbReportDesc);

                      }



                      if (OpenWorksheet.Rows[0].Cells[0].Value.ToString().Contains("#Cb1DescShort#"))
                      {
                          OpenWorksheet.Rows[0].Cells[0].Value = OpenWorksheet.Rows[0].Cells[0].Value.ToString().Replace("#Cb1DescShort#", ext1Suff_lv);

                      }

                      if (OpenWorksheet.Rows[0].Cells[0].Value.ToString().Contains("#Cb2DescShort#"))
                      {
                          OpenWorksheet.Rows[0].Cells[0].Value = OpenWorksheet.Rows[0].Cells[0].Value.ToString().Replace("#Cb2DescShort#", ext2Suff_lv);

                      }



                  }

              }



                  // Every non-null cell in row 1 is written back as text with both description
                  // placeholders replaced, including cells that contain neither placeholder.
                  if (OpenWorksheet.Rows[1] != null)
                  {
                      foreach (WorksheetCell tmpCell in OpenWorksheet.Rows[1].Cells)
                      {
                          if (tmpCell != null && tmpCell.Value != null)
                          {

                              tmpCell.Value = tmpCell.Value.ToString().Replace("#Cb1DescShort#", ext1Suff_lv);
                              tmpCell.Value = tmpCell.Value.ToString().Replace("#Cb2DescShort#", ext2Suff_lv);
                          }

                      }
                  }


              




              // The number of rows the worksheet enumerates becomes the index of the first new
              // row. With rows 0 to 4 filled the count is 5, the first new entry goes to index 5,
              // and the next call continues after it.
              int rowCnt_lv = 0;

              foreach (WorksheetRow tmpRow in OpenWorksheet.Rows)
              {

                  rowCnt_lv = rowCnt_lv + 1;

              }


              foreach ( VALSALOR.PlmJobManager.JobServer.AttributeResult_cls attribRes_lcl in CheckBoxDataColl_obj_p.AttributeResults)
              {

                  string itemName_lv;
                  string rank_lv;
                  string objName_lv;
                  string objType_lv;
                  string attribTitle_lv;
                  string attrValPre_lv;
                  string attrValPost_lv;





                  itemName_lv = attribRes_lcl.ObjectDataObj.ObjectIr.ItemNameRev;
                  // A rank without a value is written as an empty string rather than left out, so
                  // the Rank column has text in every new row.
                  rank_lv     = (attribRes_lcl.ObjectDataObj.ObjectIr.ir_Rank.HasValue ? attribRes_lcl.ObjectDataObj.ObjectIr.ir_Rank.ToString() : "");
                  objName_lv  = attribRes_lcl.ObjectDataObj.ObjectName;
                  objType_lv  = attribRes_lcl.ObjectDataObj.ObjectType;
                  attribTitle_lv = attribRes_lcl.AttributeTitle;
                  attrValPre_lv  = attribRes_lcl.ValuePre;
                  attrValPost_lv = attribRes_lcl.ValuePost;

                 


                  // Each attribute result fills columns 0 to 13 of its row, and the counter then
                  // moves down one row.
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ItemName_lv].Value = itemName_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Rank_lv].Value     = rank_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ObjName_lv].Value  = objName_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ObjType_lv].Value  = objType_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_AttribName_lv].Value = attribTitle_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ValPre_lv].Value = attrValPre_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ValPost_lv].Value = attrValPost_lv;

                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Cb1Extrac_lv].Value = ext1Suff_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Cb2Extrac_lv].Value = ext2Suff_lv;

                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_SiteID_lv].Value = siteID_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Comput_lv].Value = comput_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Date_lv].Value = date_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Time_lv].Value = time_lv;

                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_PacketName_lv].Value = packName_lv;

                  rowCnt_lv = rowCnt_lv + 1;



              }






              // Saving to the path it was loaded from replaces the file. If an exception occurs
              // before this point, nothing from this call is stored.
              OpenWorkbook.Save(CheckBoxDataColl_obj_p.AttributeDataCollFile_DPNE, null);


          }
          catch (System.IO.IOException IOEx_ggg)
          {

              // Each retry waits one second and calls the method again with trysN_p raised by one.
              // The failing call's data is reloaded from disk, so rows are not added twice.
              // Starting at 0, an attempt fails at 0 through 39 and is retried, and only a failure
              // at 40 is printed, giving 41 attempts in all. A retry's own errors are handled
              // inside that call.
              if (trysN_p < 40)
              {
                  System.Threading.Thread.Sleep(1000);
                  CBDataColl_AttributeDiffToExcelAdd(CBConfig_Settings_obj_p, CheckBoxDataColl_obj_p, trysN_p + 1);                   
              }

              else
              {

                  Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err Data Coll Attr", "Error on writing attribute values to excel!", true, "");
                  Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Exception on Data Coll Attr", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, IOEx_ggg, ""), true, "");
              }
          }


        }
        catch (Exception ex_ggg)
        {

          // Any exception other than IOException, from the checks, the loading or the row filling,
          // ends here. It is printed, and the caller sees a normal return.
          Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err Data Coll Attr", "Error on preparing values", true, "");
          Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Exception on Data Coll Attr", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex_ggg, ""), true, "");
        }





    }













    /// <summary>
    /// Same flow as CBDataColl_AttributeDiffToExcelAdd, but writes PrototypeVolumeResults to the
    /// Volume sheet of PrototypeVolumeDataCollFile_DPNE. The setting CBPrototypeVolDiffsToExcel
    /// switches it on, and the collection is passed by ref and handed on by ref to the retry.
    /// </summary>
    public static void CBDataColl_PrototypeVolumeDiffToExcelAdd(  CheckBoxConfigSettings.CBConfig_Settings_cls             CBConfig_Settings_obj_p,
                                                                  ref VALSALOR.PlmJobManager.JobServer.CheckBoxDataCollection_cls   CheckBoxDataColl_obj_p,
                                                                  int                                                      trysN_p = 0
                                                                 ) 
    {

        try
        {
          if (CBConfig_Settings_obj_p == null)
          {
              return;

          }
          // When this setting is off the method returns before touching the file, whatever the
          // collection holds.
          if (CBConfig_Settings_obj_p.CBPrototypeVolDiffsToExcel == false)
          {
              return;
          }


          if (CheckBoxDataColl_obj_p == null)
          {
              return;

          }
          if (System.IO.File.Exists(CheckBoxDataColl_obj_p.PrototypeVolumeDataCollFile_DPNE) == false)
          {
              return;
          }




          // This sheet uses columns 0 to 9 and has no site, computer, date, time or packet
          // columns. The description labels are used only for the header placeholders.
          string sheetName_lv = "Volume";
         

          int colN_ItemName_lv        = 0;
          int colN_Rank_lv            = 1;
          int colN_ObjName_lv         = 2;
          int colN_ObjType_lv         = 3;
          int colN_ValuePre_lv        = 4;
          int colN_ValuePost_lv       = 5;
          int colN_VolDiffAbs_lv      = 6;
          int colN_VolDiffPerc_lv     = 7;
          int colN_CofG_3Ddist_lv     = 8;
          int colN_MofI_3Ddist_lv     = 9;
        





          string ext1Suff_lv = CBConfig_Settings_obj_p.CBExtractionSuffix1;
          if (String.IsNullOrEmpty(CBConfig_Settings_obj_p.Cb1DescShort) == false)
          {
              ext1Suff_lv = CBConfig_Settings_obj_p.Cb1DescShort;
          }



          string ext2Suff_lv = CBConfig_Settings_obj_p.CBExtractionSuffix2;
          if (String.IsNullOrEmpty(CBConfig_Settings_obj_p.Cb2DescShort) == false)
          {
              ext2Suff_lv = CBConfig_Settings_obj_p.Cb2DescShort;
          }




          try
          {


              Infragistics.Documents.Excel.Workbook OpenWorkbook = Infragistics.Documents.Excel.Workbook.Load(CheckBoxDataColl_obj_p.PrototypeVolumeDataCollFile_DPNE, null);

              Infragistics.Documents.Excel.Worksheet OpenWorksheet = OpenWorkbook.Worksheets[sheetName_lv];


              if (OpenWorksheet.Rows[0] != null)

              {

                  if (OpenWorksheet.Rows[0].Cells[0] != null && OpenWorksheet.Rows[0].Cells[0].Value != null)
                  {
                      if (OpenWorksheet.Rows[0].Cells[0].Value.ToString().Contains("#CustomInfo#"))
                      {
                          OpenWorksheet.Rows[0].Cells[0].Value = OpenWorksheet.Rows[0].Cells[0].Value.ToString().Replace("#CustomInfo#", CBConfig_Settings_obj_p.CbReportDesc);

                      }



                      if (OpenWorksheet.Rows[0].Cells[0].Value.ToString().Contains("#Cb1DescShort#"))
                      {
                          OpenWorksheet.Rows[0].Cells[0].Value = OpenWorksheet.Rows[0].Cells[0].Value.ToString().Replace("#Cb1DescShort#", ext1Suff_lv);

                      }

                      if (OpenWorksheet.Rows[0].Cells[0].Value.ToString().Contains("#Cb2DescShort#"))
                      {
                          OpenWorksheet.Rows[0].Cells[0].Value = OpenWorksheet.Rows[0].Cells[0].Value.ToString().Replace("#Cb2DescShort#", ext2Suff_lv);

                      }



                  }

              }



                  if (OpenWorksheet.Rows[1] != null)
                  {
                      foreach (WorksheetCell tmpCell in OpenWorksheet.Rows[1].Cells)
                      {
                          if (tmpCell != null && tmpCell.Value != null)
                          {

                              tmpCell.Value = tmpCell.Value.ToString().Replace("#Cb1DescShort#", ext1Suff_lv);
                              tmpCell.Value = tmpCell.Value.ToString().Replace("#Cb2DescShort#", ext2Suff_lv);
                          }

                      }
                  }


              




              int rowCnt_lv = 0;

              foreach (WorksheetRow tmpRow in OpenWorksheet.Rows)
              {

                  rowCnt_lv = rowCnt_lv + 1;

              }


              // Each entry gets one row, starting at the index given by the row count above, with
              // the same counting as on the attribute sheet.
              foreach ( VALSALOR.PlmJobManager.JobServer.VolumeResult_cls volRes_lcl in CheckBoxDataColl_obj_p.PrototypeVolumeResults)
              {

                  string itemName_lv;
                  string rank_lv;
                  string objName_lv;
                  string objType_lv;
                  double? valuePre_lv;
                  double? valuePost_lv;
                  double? volumeDifABS_lv;
                  double? volumeDifPercentage_lv;
                  double? cOfGrav3Ddist_lv;
                  double? mOfIn3Ddist_lv;





                  itemName_lv = volRes_lcl.ObjectDataObj.ObjectIr.ItemNameRev;
                  rank_lv     = (volRes_lcl.ObjectDataObj.ObjectIr.ir_Rank.HasValue ? volRes_lcl.ObjectDataObj.ObjectIr.ir_Rank.ToString() : "");
                  objName_lv  = volRes_lcl.ObjectDataObj.ObjectName;
                  objType_lv  = volRes_lcl.ObjectDataObj.ObjectType;
                  // The nullable doubles are written as they are, so a null value in a result
                  // leaves that cell with no value.
                  valuePre_lv = volRes_lcl.ValuePre;
                  valuePost_lv = volRes_lcl.ValuePost;
                  volumeDifABS_lv = volRes_lcl.VolumeDifABS;
                  volumeDifPercentage_lv = volRes_lcl.VolumeDifPercentage;
                  cOfGrav3Ddist_lv = volRes_lcl.COfGrav3Ddist;
                  mOfIn3Ddist_lv = volRes_lcl.MOfIn3Ddist;





                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ItemName_lv].Value = itemName_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_Rank_lv].Value     = rank_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ObjName_lv].Value  = objName_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ObjType_lv].Value  = objType_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ValuePre_lv].Value = valuePre_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_ValuePost_lv].Value = valuePost_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_VolDiffAbs_lv].Value = volumeDifABS_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_VolDiffPerc_lv].Value = volumeDifPercentage_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_CofG_3Ddist_lv].Value = cOfGrav3Ddist_lv;
                  OpenWorksheet.Rows[rowCnt_lv].Cells[colN_MofI_3Ddist_lv].Value = mOfIn3Ddist_lv;


                  rowCnt_lv = rowCnt_lv + 1;



              }






              OpenWorkbook.Save(CheckBoxDataColl_obj_p.PrototypeVolumeDataCollFile_DPNE, null);


          }
          catch (System.IO.IOException IOEx_ggg)
          {

              // Same retry rule as the attribute method: up to 40 retries one second apart, then
              // the error is printed with the volume labels.
              if (trysN_p < 40)
              {
                  System.Threading.Thread.Sleep(1000);
                  CBDataColl_PrototypeVolumeDiffToExcelAdd(CBConfig_Settings_obj_p, ref CheckBoxDataColl_obj_p, trysN_p + 1);                   
              }

              else
              {

                  Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err Data Coll Volume", "Error on writing volume values to excel!", true, "");
                  Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Exception on Data Coll Volume", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, IOEx_ggg, ""), true, "");
              }
          }


        }
        catch (Exception ex_ggg)
        {

          Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Err Data Coll Volume", "Error on preparing values", true, "");
          Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintEXC, "Exception on Data Coll Volume", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex_ggg, ""), true, "");
        }





    }

  





}





/// <summary>
/// Carries the CGM path, the TIF path and the process result of one conversion. All three can be
/// read and written freely.
/// </summary>
public class CgmToTifOrPdfRes_cls
{



    private string _tif_DPNE;

    public  string tif_DPNE
    {
      get { return _tif_DPNE; }
      set { _tif_DPNE = value; }
    }

    private string _cgm_DPNE;

    public  string cgm_DPNE
    {
      get { return _cgm_DPNE; }
      set { _cgm_DPNE = value; }
    }

    private VALSALOR.Tools.JF_Return_cls _Process_Result_Obj_r;

    public  VALSALOR.Tools.JF_Return_cls Process_Result_Obj_r
    {
      get { return _Process_Result_Obj_r; }
      set { _Process_Result_Obj_r = value; }
    }

  /// <summary>
  /// Creates an empty result object so Process_Result_Obj_r is not null on a new instance.
  /// </summary>
  public CgmToTifOrPdfRes_cls()
  {
    Process_Result_Obj_r = new VALSALOR.Tools.JF_Return_cls();
  }
}

/// <summary>
/// Gives access through an instance to one TifMerg_cls held in a static field.
/// </summary>
public class TifMerg_SharedObj
{



        /// <summary>
        /// Instance property backed by a static field, so assigning it on any instance replaces the
        /// object seen by all instances.
        /// </summary>
        public TifMerg_cls TifMerg_Obj
        {
            get { return TifMerg_Obj_lp; }

            set { TifMerg_Obj_lp = value; }
        }

        /// <summary>
        /// Created when the class is first used, so TifMerg_Obj returns an object even if nothing
        /// has been assigned.
        /// </summary>
        private static TifMerg_cls TifMerg_Obj_lp = new TifMerg_cls();
  public TifMerg_SharedObj()
  {
  }
}

}
