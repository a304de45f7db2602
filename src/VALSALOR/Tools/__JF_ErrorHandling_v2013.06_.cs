/*
 * Turns application error codes, exceptions and info codes into display text, and shows errors in
 * Visual Basic message boxes. Appl_ErrMsg_Enum_to_Text supplies the code text that
 * MyAppl_ErrorMsgbox_Show, MyAppl_ErrToStr and MyAppl_ExToStr place before their own detail.
 * MyAppl_ExToStr walks an exception's inner chain and passes each stack trace line through
 * stackTraceLine_Parse. Info codes become "ApplInf:" plus the enum member's name. Empty checks use
 * VB string comparison, under which null counts as equal to the empty string.
 */
using System ;
using System.IO ;
using System.Collections ;
using System.Diagnostics ;

using Microsoft.VisualBasic ;  //nur für CompareString durch Operator "=" 
using Microsoft.VisualBasic.CompilerServices ;

using Microsoft.Practices.Unity ;


namespace VALSALOR.Tools
{
[Serializable]
public class JF_ErrHandler_cls

  {
/// <summary>
/// Codes are grouped by hundreds per area, and the texts in Appl_ErrMsg_Enum_to_Text repeat the
/// four-digit code.
/// </summary>
public enum Appl_ErrMsg_Enum
    {
  err0000_NoErrorUp = 0 ,
  err0001_NotSpec = 1 ,
  err0002_GeneralException = 2 ,
  //
  err0101_FileNotFound = 101 ,
  err0102_DirNotFound = 102 ,
  err0103_FileSystem = 103 ,
  err0104_FileIsEmpty = 104 ,
  err0105_CanNotReadFile = 105 ,
  //
  err0201_SqlError = 201 ,
  //
  err0301_BackgroudWorkerError = 301 ,
  //
  err0401_ItemSelectNotInList = 401 ,
  //
  err0501_SiteIsInactive = 501 ,
  err0502_SiteIdNotFound = 502 ,
  //
  err0601_ObjectsToProcessNotdetected = 601 ,
 } ;
    

/// <summary>
/// These codes reach the user by member name, not by number, through MyAppl_InfoMsg_Get; the WRN_
/// or ERR_ prefix is part of that name.
/// </summary>
public enum MyAppl_InfoMsg_Enum
    {
  WRN_100_BOMAnaylse_LevMax = 100 ,
  //
  WRN_110_BOMAnaylse_CompMax = 110 ,
  //
  WRN_120_BOMAnaylse_TimeMax = 120 ,
  //
  ERR_130_BOM_isSelfRef = 130 ,
  //
  ERR_131_BOM_SubAp_isSelfRef = 132 ,
  //
  WRN_140_DSHasMultiIrRefs = 140 ,
  //
  ERR_150_IRHasDsWithSameName = 150 ,
  //
  ERR_200_DateTimeIsNull			   = 200 ,
  ERR_201_DateTimeFormatWrong	   = 201 ,
  WRN_202_RelDateIrToStatusObjDif= 202 ,
  ERR_203_RelDateIrIsMissing     = 203 ,
  ERR_204_RelDateWSOIsMissing    = 204 ,
  //
  ERR_301_DSIsMissingFile		= 301 ,
  ERR_302_DSHasMutiCADFiles	= 302 ,
  ERR_303_DSVer              = 303 , 
  //
  WRN_361_PFMemberFolderRef	= 361 ,
  WRN_362_PFMasterFolderRef	= 362 ,
  WRN_363_PFMasterNoPFMember	= 363 ,
  WRN_364_PFMasterMemberFolderRef	= 364 , 
  WRN_365_PFMasterMissing	= 365 , 
  WRN_366_PFMasterMemberHasWRN	= 366 , 
  //
 }

    public static string Appl_ErrMsg_Enum_to_Text(
        Appl_ErrMsg_Enum Appl_ErrMsg_inEnum )
    {
      string SR22 ;
      // Codes 0, 1 and 2 map to an empty string, which MyAppl_ExToStr uses to leave out the
      // "Appl.Enum" part.
      switch ( Appl_ErrMsg_inEnum )
      {
      //
      case Appl_ErrMsg_Enum.err0000_NoErrorUp :
        {
        SR22 = "";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0001_NotSpec :
        {
        SR22 = "";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0002_GeneralException :
        {
        SR22 = "";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0101_FileNotFound :
        {
        SR22 = "0101 file not found!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0102_DirNotFound :
        {
        SR22 = "0102 dir not found!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0103_FileSystem :
        {
        SR22 = "0103 file system!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0104_FileIsEmpty :
        {
        SR22 = "0104 file is empty!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0105_CanNotReadFile :
        {
        SR22 = "0105 can not read file!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0201_SqlError :
        {
        SR22 = "0201 sql error!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0301_BackgroudWorkerError :
        {
        SR22 = "0301 backgroundworker error!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0401_ItemSelectNotInList :
        {
        SR22 = "0401 selected item not in list!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0501_SiteIsInactive :
        {
        SR22 = "0501 Site is inactive!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0502_SiteIdNotFound :
        {
        SR22 = "0502 SiteID not found in SiteDef!!";
        break ;
        }
      //
      case Appl_ErrMsg_Enum.err0601_ObjectsToProcessNotdetected :
        {
        SR22 = "0601 no objects detected to process!!";
        break ;
        }
      // A value cast from an int outside the enum lands here, and ToString then gives the number,
      // e.g. (Appl_ErrMsg_Enum)7 gives "9999 unkown error code (7)!!".
      default :
        {
        SR22 = "9999 unkown error code (" + Appl_ErrMsg_inEnum.ToString() + ")!!";
        break ;
        }
      }
      return SR22 ;
    }


    /// <summary>
    /// Shows the full MyAppl_ExToStr report with a critical icon. No application text is passed, so
    /// only the code text and the exception details appear.
    /// </summary>
    public static void MyAppl_ExceptionMsgbox_Show(
        string MsgBoxTitle ,
        Exception ex ,
        Appl_ErrMsg_Enum Appl_ErrMsg_inEnum = Appl_ErrMsg_Enum.err0001_NotSpec )
    {
      Interaction.MsgBox(
          MyAppl_ExToStr(Appl_ErrMsg_inEnum , ex) ,
          MsgBoxStyle.Critical , MsgBoxTitle  ) ;
    }

    public static void MyAppl_ErrorMsgbox_Show(
        string ErrorText_instr   ,
        Appl_ErrMsg_Enum Appl_ErrMsg_inEnum = Appl_ErrMsg_Enum.err0001_NotSpec ,
        string MsgBoxTitle = ""  )
    {
      // A missing title is taken from the first 60 characters of the message.
      if ( Operators.CompareString(MsgBoxTitle , "" , true) == 0 )
      {
        MsgBoxTitle = Strings.Left(ErrorText_instr , 60) ;
      }

      // Example: text "Cannot open\r\nfile" with no title gives the title "ApplInf: Cannot open..
      // ->file".
      MsgBoxTitle =( MyAppl_TitleShortGet() + " " + MsgBoxTitle).Replace("\r\n" , ".. ->") ;

      // The code text goes above the message after a blank line; for codes 0 to 2 only the two
      // line breaks remain.
      ErrorText_instr = Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_inEnum) + "\r\n" + "\r\n"
         + ErrorText_instr ;

      Interaction.MsgBox(ErrorText_instr , MsgBoxStyle.Critical , MsgBoxTitle) ;
    }


    public static string MyAppl_ErrToStr(
        Appl_ErrMsg_Enum Appl_ErrMsg_inEnum , 
        string           ErrInfoText  ) 
    {
      // Example: err0104_FileIsEmpty with "x.txt" gives "--- Err:0104 file is empty!!
      // Msg:[x.txt]"; an empty or null info text leaves the Msg part off.
      string SR22 = "--- Err:" + Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_inEnum) ;

      if ( Operators.CompareString(ErrInfoText , "" , true) != 0 )
      {
        SR22 = SR22 + " Msg:[" + ErrInfoText + "]" ;
      }
      return SR22 ;
    }

    public static string MyAppl_MsgToStr(
        string MsgText  )
    {
    return  "+++ Msg:" + MsgText ;
    }

    /// <summary>
    /// Builds a multi-line report. Optional application text and code text come first, then time
    /// and source, then one block for each exception in the InnerException chain with its type,
    /// message, numbered stack trace lines and Data entries.
    /// </summary>
    public static string MyAppl_ExToStr(
        Appl_ErrMsg_Enum Appl_ErrMsg_Enum_p , 
        Exception        Ex_p, 
        string AppMsgText_p = ""  )
    {
      string ExDetails_out = "- Ex.Details:";

      //...........................................

      // AppMsgAgremente_do

      string Preamb = System.Environment.NewLine + "  |- ";
      // Each detail starts a new line with "  |- ", which Preamb carries.
      if ( Operators.CompareString(AppMsgText_p , "" , true) != 0 )
      {
        ExDetails_out =
             ExDetails_out
              + Preamb
              + "Appl.Msg.: "
              + "[" + AppMsgText_p + "]";
      }

      // The code text has no Preamb before it, so it stays on the current line.
      if ( Operators.CompareString(Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_Enum_p) , "" , true) != 0 )
      {
        ExDetails_out = ExDetails_out
             + " Appl.Enum: [" + Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_Enum_p) + "]";
      }

      //...........................................

      // normal Exception_do

      if ( Ex_p != null )
      {
        // The time is when the report is built, not when the exception was thrown.
        ExDetails_out =
             ExDetails_out
              + Preamb
              + "Time.....: " + DateAndTime.Now.ToString()
                                                        ;

        if ( Ex_p.Source != null )
        {
          ExDetails_out =
               ExDetails_out
                + Preamb
                + "Ex.Source: " + Ex_p.Source.ToString()
                                                          ;
        }


        // The loop runs at least once, for the outer exception, and stops after the innermost one,
        // so LevCnt_i counts the nesting depth.
        Exception ExInner_t = Ex_p;
        int LevCnt_i = 0;

        do
        {
          string Indent = Preamb;
          if ( LevCnt_i > 0 )
          {
            // Each level adds two spaces after "  |- ", so the second inner exception gets four.
            Indent = Indent + Strings.Space(LevCnt_i * 2) ;
          }

          // Replacing " |- " with spaces puts the "|-" of stack lines three columns right of the
          // header's marker at level 0.
          string Lead_Middle_Snip_Intext = Indent.Replace(" |- " , "    ");

          ExDetails_out = ExDetails_out + Indent + "Ex.Type..: " + ExInner_t.GetType().Name.Trim();

          ExDetails_out = ExDetails_out + Indent + "Ex.Msg...: " + ExInner_t.Message.Trim();

          if ( ExInner_t.StackTrace != null )
          {
            int CtrStackTrace = 0;
            string[] StackTraceLines = ExInner_t.StackTrace.ToString().Split(new string[]{System.Environment.NewLine} , System.StringSplitOptions.RemoveEmptyEntries);
            // With fewer than 10 lines the index prints as "[1]"; from 10 lines on it is
            // right-aligned to width two, as "[ 1]", so the indices line up.
            int CtrDigits = StackTraceLines.Length.ToString().Length;
            foreach (string StackTraceLine in StackTraceLines)
            {
              CtrStackTrace = CtrStackTrace + 1;
              if ( (CtrStackTrace == 1) )
              {
                ExDetails_out
            = ExDetails_out
                  + Indent
                  + "Ex.Stack.: returns '" + StackTraceLines.Length.ToString() + "' TraceLine(s)"
                                                                      ;
              }

              if ( CtrDigits < 2 )
              {
                ExDetails_out
            = ExDetails_out
                  + string.Format("{0}|-[{1}] {2}" , Lead_Middle_Snip_Intext , CtrStackTrace , stackTraceLine_Parse(StackTraceLine))
                                                   ;
              }
              else
              {
                ExDetails_out
            = ExDetails_out
                  + string.Format("{0}|-[{1,2}] {2}" , Lead_Middle_Snip_Intext , CtrStackTrace , stackTraceLine_Parse(StackTraceLine))
                                                   ;
              }
            }
          }

          // Only entries whose key and value are both non-null are listed, each as "key = value"
          // on its own line.
          if ( ExInner_t.Data != null && ExInner_t.Data.Count > 0 )
          {
            ExDetails_out =
                 ExDetails_out
                  + Indent
                  + "Ex.Data..: "
                                   ;
            foreach (DictionaryEntry ExDataEntry in ExInner_t.Data)
            {
              if ( ExDataEntry.Key != null && ExDataEntry.Value != null )
              {
                ExDetails_out =
                     ExDetails_out
                      + Indent
                      + "           - "
                      +              ExDataEntry.Key.ToString()
                      +               " = "
                      +                   ExDataEntry.Value.ToString()
                                                                        ;
              }
            }
          }

          LevCnt_i++ ;
          ExInner_t = ExInner_t.InnerException;
        } while ( ExInner_t != null);
      }
      else
      {
        // A null exception is reported with this text in place of any details.
        ExDetails_out = ExDetails_out + " [ERR:9999 Exeption value is 'nothing' please inform software development!]" ;
      }

      return ExDetails_out ;
    }

    /// <summary>
    /// Returns "" for null and otherwise the trimmed line. A line matching the Like pattern (a path
    /// separator, then ".vb:", then a space) has its file path replaced by ".." plus the separator
    /// plus what JF_ToolsFile.ParsePath_NE returns for that path. Lines for .cs files do not match
    /// and are only trimmed.
    /// </summary>
    public static string stackTraceLine_Parse(
          string stackTraceLine_p )
    {
      string SR22 ;
      if ( stackTraceLine_p == null)
      {
      SR22 = "" ;
      }
      else
      {
      SR22 = stackTraceLine_p.Trim();
      if
         ( LikeOperator.LikeString(
              stackTraceLine_p ,  //input
              "*" + Conversions.ToString(Path.DirectorySeparatorChar) + "*.vb:* *" ,
              CompareMethod.Text )
         )
      {

      // The path is the text that StringFindNextWordBetweenWord returns between "in " and ".vb:",
      // with ".vb" added back so Replace finds it as it stands in the line.
      string FilePath = 
          JF_ToolsString.
                StringFindNextWordBetweenWord(
                    stackTraceLine_p ,
                    "in " ,
                    ".vb:" ,
                    1 ,
                    0 ,
                    "" ) + ".vb" ;

      if( string.IsNullOrEmpty(FilePath) == false )
        {
      SR22 = SR22.Replace(FilePath , 
          ".." + Conversions.ToString(Path.DirectorySeparatorChar)  +
          JF_ToolsFile.ParsePath_NE(FilePath))  ;
        }
      }
      }
      return SR22 ;
    }


    public static string MyAppl_InfoMsg_Get(
            MyAppl_InfoMsg_Enum InfoCode )
    {
      string SR22 ;
      // Example: WRN_140_DSHasMultiIrRefs gives "ApplInf:WRN_140_DSHasMultiIrRefs".
      SR22 = MyAppl_TitleShortGet() + ":" + InfoCode.ToString();
      return SR22 ;
    }

    public static string MyAppl_InfoMsg_Get(
        MyAppl_InfoMsg_Enum InfoCode , 
        string InfoTextAddAtEnd)
    {
      string SR22 ;
      // Adds ": " and the text, e.g. "ApplInf:ERR_203_RelDateIrIsMissing: order 7".
      SR22 = MyAppl_InfoMsg_Get(InfoCode) + ": " + InfoTextAddAtEnd;
      return SR22 ;
    }

    public static string MyAppl_TitleShortGet()
    {
      string SR22 ;
          // A fixed prefix used in message box titles and info messages.
          SR22 =  "ApplInf:" ;
    return SR22 ;
    }

    public static void MyAppl_TitleShortSet(string Appl_TitleShort)       //static param: as normal class 
    {

    // Registers the title as a named string in the container from JF_Unity.GetUnityContainer();
    // ContainerControlledLifetimeManager keeps that one instance for the container's lifetime.
    JF_Unity.GetUnityContainer().RegisterInstance(
        typeof(string) ,
        "MyAppl_TitleShort" ,
        Appl_TitleShort ,
        new ContainerControlledLifetimeManager()
        );
    }
} //---class JF_ErrHandler_cls

} //NameSpace VALSALOR.Tools
