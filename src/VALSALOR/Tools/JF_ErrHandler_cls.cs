/*
 * Turns application error codes into message text, builds multi-line reports from exceptions, and
 * shows both in critical message boxes through the Visual Basic MsgBox call.
 * Appl_ErrMsg_Enum_to_Text is the shared lookup that MyAppl_ErrToStr, MyAppl_ExToStr and
 * MyAppl_ErrorMsgbox_Show build on. MyAppl_ExToStr walks an exception and its inner chain,
 * indenting each deeper level further, and passes every stack line through stackTraceLine_Parse,
 * which shortens .vb source paths. Info messages are named by MyAppl_InfoMsg_Enum and prefixed by
 * MyAppl_TitleShortGet, while MyAppl_TitleShortSet registers a title string in the Unity
 * container.
 */
using System;
using VALSALOR.Tools;

namespace VALSALOR.Tools
{
    [Serializable()]
    public class JF_ErrHandler_cls
    {
        /// <summary>
        /// Codes are grouped by hundreds per area (file, SQL, background worker, list selection,
        /// site, processing), and most of their texts begin with the same four-digit number.
        /// </summary>
        public enum Appl_ErrMsg_Enum
        {
            // No Err
            err0000_NoErrorUp = 0,
            err0001_NotSpec = 1,
            err0002_GeneralException = 2,

            // err in File functions
            err0101_FileNotFound = 101,
            err0102_DirNotFound = 102,
            err0103_FileSystem = 103,
            err0104_FileIsEmpty = 104,
            err0105_CanNotReadFile = 105,

            // err in SqlLite functions
            err0201_SqlError = 201,

            // err in Backgroundworker functions
            err0301_BackgroudWorkerError = 301,

            err0401_ItemSelectNotInList = 401,

            err0501_SiteIsInactive = 501,
            err0502_SiteIdNotFound = 502,

            err0601_ObjectsToProcessNotdetected = 601
        }
        /// <summary>
        /// Maps each named code to its text. Codes 0, 1 and 2 give an empty string, which
        /// MyAppl_ExToStr tests so that it can leave out the enum part.
        /// </summary>
        public static string Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_Enum Appl_ErrMsg_inEnum)
        {
            string Appl_ErrMsg_Enum_to_Text_str;

            switch (Appl_ErrMsg_inEnum)
            {
                case Appl_ErrMsg_Enum.err0000_NoErrorUp:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0001_NotSpec:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0002_GeneralException:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0101_FileNotFound:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0101 file not found!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0102_DirNotFound:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0102 dir not found!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0103_FileSystem:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0103 file system!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0104_FileIsEmpty:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0104 file is empty!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0105_CanNotReadFile:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0105 can not read file!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0201_SqlError:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0201 sql error!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0301_BackgroudWorkerError:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0301 backgroundworker error!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0401_ItemSelectNotInList:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0401 selected item not in list!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0501_SiteIsInactive:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0501 Site is inactive!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0502_SiteIdNotFound:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0502 SiteID not found in SiteDef!!";
                        break;
                    }

                case Appl_ErrMsg_Enum.err0601_ObjectsToProcessNotdetected:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "0601 no objects detected to process!!";
                        break;
                    }

                // Reached only by values outside the named members; a cast 999 gives "9999 unkown
                // error code (999)!!" because ToString on an undefined enum value prints the
                // number.
                default:
                    {
                        Appl_ErrMsg_Enum_to_Text_str = "9999 unkown error code (" + Appl_ErrMsg_inEnum.ToString() + ")!!";
                        break;
                    }
            };
            return Appl_ErrMsg_Enum_to_Text_str;

        }

        /// <summary>
        /// Shows the full MyAppl_ExToStr report with a critical icon; the title is used as given,
        /// without the prefix that MyAppl_ErrorMsgbox_Show adds.
        /// </summary>
        public static void MyAppl_ExceptionMsgbox_Show(string MsgBoxTitle, Exception ex, Appl_ErrMsg_Enum Appl_ErrMsg_inEnum = Appl_ErrMsg_Enum.err0001_NotSpec)
        {
            Microsoft.VisualBasic.Interaction.MsgBox(MyAppl_ExToStr(Appl_ErrMsg_inEnum, ex), Microsoft.VisualBasic.MsgBoxStyle.Critical, MsgBoxTitle);
        }
        public static void MyAppl_ErrorMsgbox_Show(string ErrorText_instr, Appl_ErrMsg_Enum Appl_ErrMsg_inEnum = Appl_ErrMsg_Enum.err0001_NotSpec, string MsgBoxTitle = "")
        {

            // A null or empty title falls back to the first 60 characters of the error text;
            // Strings.Left returns the whole text when it is shorter.
            if ((MsgBoxTitle ?? "") == "")
            {
                MsgBoxTitle = Microsoft.VisualBasic.Strings.Left(ErrorText_instr, 60);
            }
            // Line breaks are replaced so a multi-line title stays on one line, e.g. "Read
            // failed\r\nretry" becomes "ApplInf: Read failed.. ->retry".
            MsgBoxTitle = (MyAppl_TitleShortGet() + " " + MsgBoxTitle).Replace("\r\n", ".. ->");

            // The code text goes above a blank line; for codes 0 to 2 it is empty, so the message
            // starts with two line breaks.
            ErrorText_instr = (Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_inEnum) + "\r\n\r\n" + ErrorText_instr);
            Microsoft.VisualBasic.Interaction.MsgBox(ErrorText_instr, Microsoft.VisualBasic.MsgBoxStyle.Critical, MsgBoxTitle);
        }

        /// <summary>
        /// Builds a one-line error, e.g. err0201_SqlError with "timeout" gives "--- Err:0201 sql
        /// error!! Msg:[timeout]"; a null or empty info text drops the Msg part.
        /// </summary>
        public static string MyAppl_ErrToStr(Appl_ErrMsg_Enum Appl_ErrMsg_inEnum, string ErrInfoText)
        {
            string MyAppl_ErrToStr_str = "--- Err:" + Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_inEnum);
            if ((ErrInfoText ?? "") != "")
            {
                MyAppl_ErrToStr_str = MyAppl_ErrToStr_str + " Msg:[" + ErrInfoText + "]";
            }
            return MyAppl_ErrToStr_str;
        }

        /// <summary>
        /// The "+++" prefix sets plain messages apart from the "---" prefix of MyAppl_ErrToStr.
        /// </summary>
        public static string MyAppl_MsgToStr(string MsgText)
        {
            return "+++ Msg:" + MsgText;
        }

        /// <summary>
        /// Every entry starts with newLine, but the Appl.Enum part is appended without one, so it
        /// lands on the header line or on the Appl.Msg line.
        /// </summary>
        public static string MyAppl_ExToStr(Appl_ErrMsg_Enum Appl_ErrMsg_Enum_p, Exception Ex_p, string AppMsgText_p = "")
        {
            string MyAppl_ExToStr_str = "- Ex.Details:";
            // The "  |- " marker after each line break forms the tree look, and the stack indent
            // below is derived from it.
            string newLine = Environment.NewLine + "  |- ";

            if ((AppMsgText_p ?? "") != "")
            {
                MyAppl_ExToStr_str = MyAppl_ExToStr_str + newLine + "Appl.Msg.: [" + AppMsgText_p + "]";
            }

            if ((Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_Enum_p) ?? "") != "")
            {
                MyAppl_ExToStr_str = MyAppl_ExToStr_str + " Appl.Enum: [" + Appl_ErrMsg_Enum_to_Text(Appl_ErrMsg_Enum_p) + "]";
            }

            if (Ex_p != null)
            {
                // Time and source are written once, for the outermost exception only.
                MyAppl_ExToStr_str = MyAppl_ExToStr_str + newLine + "Time.....: " + Microsoft.VisualBasic.DateAndTime.Now.ToString();
                if (Ex_p.Source != null)
                {
                    MyAppl_ExToStr_str = MyAppl_ExToStr_str + newLine + "Ex.Source: " + Ex_p.Source.ToString();
                }

                // tmpInt counts the depth in the inner-exception chain and drives the indent of
                // each level.
                Exception tmpEx;
                tmpEx = Ex_p;
                int tmpInt = 0;
                do
                {
                    string tmpExIndent;
                    tmpExIndent = newLine;
                    // Level 0 uses newLine as is; level 2 adds four spaces after "|- ", so inner
                    // exceptions shift right two columns per level.
                    if (tmpInt > 0)
                    {
                        tmpExIndent = tmpExIndent + Microsoft.VisualBasic.Strings.Space(tmpInt * 2);
                    }
                    string tmpExStackIndent;
                    // newLine contains " |- ", which becomes four spaces, so stack lines sit in a
                    // deeper column and carry their own "|-[n]" marker.
                    tmpExStackIndent = tmpExIndent.Replace(" |- ", "    ");

                    MyAppl_ExToStr_str = MyAppl_ExToStr_str + tmpExIndent + "Ex.Type..: " + tmpEx.GetType().Name.Trim();
                    MyAppl_ExToStr_str = MyAppl_ExToStr_str + tmpExIndent + "Ex.Msg...: " + tmpEx.Message.Trim();



                    if (tmpEx.StackTrace != null)
                    {
                        int tmpInt1 = 0;
                        // Splitting on Environment.NewLine with empty entries removed gives one
                        // element per frame.
                        string[] resultStrings = tmpEx.StackTrace.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        int tmpInt2 = resultStrings.Length;
                        // tmpInt3 is the digit count of the frame total: with fewer than 10 frames
                        // numbers print as "[3]", with 10 or more they are right-aligned to width
                        // 2 as "[ 3]"; three-digit numbers exceed that width and print in full.
                        int tmpInt3 = tmpInt2.ToString().Length;
                        foreach (var tmpStackTraceLine in resultStrings)
                        {
                            tmpInt1 = tmpInt1 + 1;
                            // The header with the frame count is written once, before the first
                            // frame, so a stack trace with no entries gets no header.
                            if (tmpInt1 == 1)
                            {
                                MyAppl_ExToStr_str = MyAppl_ExToStr_str + tmpExIndent + "Ex.Stack.: returns '" + resultStrings.Length + "' TraceLine(s)";
                            }
                            if (tmpInt3 < 2)
                            {
                                MyAppl_ExToStr_str = MyAppl_ExToStr_str + String.Format("{0}|-[{1}] {2}", tmpExStackIndent, tmpInt1, stackTraceLine_Parse(tmpStackTraceLine));
                            }
                            else
                            {
                                MyAppl_ExToStr_str = MyAppl_ExToStr_str + String.Format("{0}|-[{1,2}] {2}", tmpExStackIndent, tmpInt1, stackTraceLine_Parse(tmpStackTraceLine));
                            }
                        }
                    }
                    if (tmpEx.Data != null && tmpEx.Data.Count > 0)
                    {
                        MyAppl_ExToStr_str = MyAppl_ExToStr_str + tmpExIndent + "Ex.Data..: ";
                        foreach (System.Collections.DictionaryEntry tmpData in tmpEx.Data)
                        {
                            // Entries with a null key or value are skipped rather than printed.
                            if (tmpData.Key != null && tmpData.Value != null)
                            {
                                MyAppl_ExToStr_str = MyAppl_ExToStr_str + tmpExIndent + "           - " + tmpData.Key.ToString() + " = " + tmpData.Value.ToString();
                            }
                        }
                    }

                    tmpInt = tmpInt + 1;
                    // The do-while ensures the outer exception is always printed; the loop ends at
                    // the first null InnerException.
                    tmpEx = tmpEx.InnerException;
                } while (!(tmpEx == null));
            }
            else
            {
                // A null exception yields only the header plus this notice, with no time or
                // details.
                MyAppl_ExToStr_str = MyAppl_ExToStr_str + " [ERR:9999 Exeption value is 'nothing' please inform software development!]";
            }
            return MyAppl_ExToStr_str;
        }

        public static string stackTraceLine_Parse(string stackTraceLine_p)
        {
            if (stackTraceLine_p == null)
            {
                return "";
            }

            string tmpStackTraceLine;
            tmpStackTraceLine = stackTraceLine_p.Trim();

            // The Like match runs on the untrimmed input with text comparison, so ".VB" also
            // matches; the pattern needs a directory separator before the ".vb:" and a space after
            // it.
            if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(stackTraceLine_p, "*" + System.IO.Path.DirectorySeparatorChar + "*.vb:* *", Microsoft.VisualBasic.CompareMethod.Text))
            {
                string tmpRemove;
                // ".vb" is added back because the search stops before ".vb:", and the replacement
                // must cover the whole file path as it appears in the trimmed line.
                tmpRemove = JF_ToolsString.StringFindNextWordBetweenWord(stackTraceLine_p, @"in ", @".vb:") + ".vb";
                if (!string.IsNullOrEmpty(tmpRemove))
                {
                    tmpStackTraceLine = tmpStackTraceLine.Replace(tmpRemove, ".." + System.IO.Path.DirectorySeparatorChar + JF_ToolsFile.ParsePath_NE(tmpRemove));
                }
            }
            return tmpStackTraceLine;
        }

        /// <summary>
        /// Gives the prefix, a colon and the member name, e.g. "ApplInf::WRN_140_DSHasMultiIrRefs",
        /// since the prefix already ends with a colon.
        /// </summary>
        public static string MyAppl_InfoMsg_Get(MyAppl_InfoMsg_Enum InfoCode)
        {
            return MyAppl_TitleShortGet() + ":" + InfoCode.ToString();

        }
        public static string MyAppl_InfoMsg_Get(MyAppl_InfoMsg_Enum InfoCode, string InfoTextAddAtEnd)
        {
            return MyAppl_InfoMsg_Get(InfoCode) + ": " + InfoTextAddAtEnd;
        }
        /// <summary>
        /// The member names themselves appear in output through ToString, so renaming one changes
        /// the message text.
        /// </summary>
        public enum MyAppl_InfoMsg_Enum
        {
            // BOM
            WRN_100_BOMAnaylse_LevMax = 100,
            WRN_110_BOMAnaylse_CompMax = 110,
            WRN_120_BOMAnaylse_TimeMax = 120,
            ERR_130_BOM_isSelfRef = 130,
            ERR_131_BOM_SubAp_isSelfRef = 132,
            WRN_140_DSHasMultiIrRefs = 140,
            ERR_150_IRHasDsWithSameName = 150,

            // getDateTime
            ERR_200_DateTimeIsNull = 200,
            ERR_201_DateTimeFormatWrong = 201,
            WRN_202_RelDateIrToStatusObjDif = 202,
            ERR_203_RelDateIrIsMissing = 203,
            ERR_204_RelDateWSOIsMissing = 204,

            // Artefakt
            ERR_301_DSIsMissingFile = 301,
            ERR_302_DSHasMutiCADFiles = 302,
            ERR_303_DSVer = 303,

            // ProductFamilies
            WRN_361_PFMemberFolderRef = 361,
            WRN_362_PFMasterFolderRef = 362,
            WRN_363_PFMasterNoPFMember = 363,
            WRN_364_PFMasterMemberFolderRef= 364,
            WRN_365_PFMasterMissing = 365,
            WRN_366_PFMasterMemberHasWRN = 366
        }
        
        /// <summary>
        /// Returns a fixed "ApplInf:" prefix used by message box titles and info messages.
        /// </summary>
        public static string MyAppl_TitleShortGet()
        {
            string currentApp;
            currentApp = "ApplInf:";
            return currentApp;
        }
        public static void MyAppl_TitleShortSet(string Appl_TitleShort)
        {
            // ContainerControlledLifetimeManager keeps one instance, so later resolves of string
            // under the name "MyAppl_TitleShort" return this same value.
            JF_Unity.GetUnityContainer().RegisterInstance(typeof(string), "MyAppl_TitleShort", Appl_TitleShort, new Unity.Lifetime.ContainerControlledLifetimeManager());
        }



    }
}
