/*
 * Gathers static file, path and date-text helpers around a line buffer for text files.
 * JF_FileProcessing_cls reads a file line by line into ListOfString and builds cached views of
 * those lines: blank lines dropped, ';' comment lines dropped, or trailing ';' remarks cut. It
 * also builds the CRLF-joined text of each view, writes lines back to disk, and hands lines to
 * csv_cls, which parses each line into cells with the Visual Basic TextFieldParser. The cached
 * views share one set of flags that the Add and reset methods clear, so each view is rebuilt on
 * its next read. The path helpers are built on System.IO.Path and on each other, and most file and
 * directory helpers catch exceptions and report them through a JF_Return_cls or an empty or null
 * result instead of throwing.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VALSALOR.Tools
{
    /// <summary>
    /// Besides the helper methods it holds sentinel constants; JF_DateReset is the value the
    /// date-text methods read as "use the current time".
    /// </summary>
    public static class JF_ToolsFile
    {
        /// <summary>
        /// Holds parsed CSV rows in csvLines, one csvLine_cls per accepted call of AddNewLine; a
        /// line that is empty or that the parser rejects leaves the list unchanged, and nothing
        /// tells the caller which of the two happened.
        /// </summary>
        public class csv_cls
        {
            // string Data

            private List<csvLine_cls> _csvLines;


            public csv_cls()
            {
                // The list must exist before Clear runs, since Clear goes through the csvLines
                // property and would otherwise meet a null reference.
                csvLines = new List<csvLine_cls>();
                Clear();
            }

            /// <summary>
            /// Empties the existing list in place instead of replacing it, so any caller holding
            /// the csvLines list sees it become empty too.
            /// </summary>
            public void Clear()
            {
                csvLines.Clear();
            }

            /// <summary>
            /// Returns the live list, not a copy; rows added to it directly bypass AddNewLine's
            /// parsing, and assigning null makes Clear and AddNewLine throw.
            /// </summary>
            public List<csvLine_cls> csvLines
            {
                get
                {
                    return _csvLines;
                }

                set
                {
                    _csvLines = value;
                }
            }


            /// <summary>
            /// use only one type of split char or split string
            /// not split array
            /// </summary>
            /// <param name="csvRawTxt_p"></param>
            /// <param name="SplitChar_p"></param>
            /// <param name="SplitString_p"></param>
            /// <remarks></remarks>
            public void AddNewLine(string csvRawTxt_p, char SplitChar_p = ';', string[] SplitString_p = null)
            {
                csvLine_cls csvLine_O_lv;
                // Null or empty input is ignored outright, so no csvLine_cls is created and
                // csvLines keeps its count.
                if (!string.IsNullOrEmpty(csvRawTxt_p))
                {
                    csvLine_O_lv = new csvLine_cls();
                    // The unparsed text is kept on the row beside its cells, so the original line
                    // stays available after splitting.
                    csvLine_O_lv.csvRawTxt = csvRawTxt_p;
                    // A non-null SplitString_p takes precedence and SplitChar_p is then ignored.
                    // In this branch quoted fields are honoured and each cell is trimmed, so with
                    // the delimiter ";" the text a;"b;c";d gives the three cells a, b;c and d.
                    if (SplitString_p != null)
                    {
                        using (Microsoft.VisualBasic.FileIO.TextFieldParser csvParser_o = new Microsoft.VisualBasic.FileIO.TextFieldParser(new StringReader(csvRawTxt_p)))
                        {

                            csvParser_o.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                            ////Making sure white space is trim.  This is a fail safe.
                            csvParser_o.TrimWhiteSpace = true;

                            csvParser_o.SetDelimiters(SplitString_p);
                            csvParser_o.HasFieldsEnclosedInQuotes = true;
                            try
                            {
                                // ReadFields is called once, so only the first record of the text
                                // becomes cells; a malformed record, such as one with an unclosed
                                // quote, makes it throw before anything is added.
                                csvLine_O_lv.csvRowCell.AddRange(csvParser_o.ReadFields());
                            }
                            catch (Exception Ex)
                            {
                                // Setting the row to null is how the failure reaches the check
                                // below, which then leaves the row out of csvLines; the exception
                                // itself is dropped.
                                csvLine_O_lv = null;
                            }
                        }
                    }
                    else
                    {
                        // Single-character path: the character becomes a one-character delimiter
                        // string, and quoting and trimming follow the parser's own defaults, since
                        // they are not set here.
                        using (Microsoft.VisualBasic.FileIO.TextFieldParser csvParser_o = new Microsoft.VisualBasic.FileIO.TextFieldParser(new StringReader(csvRawTxt_p)))
                        {

                            csvParser_o.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                            csvParser_o.SetDelimiters(SplitChar_p.ToString());
                            try
                            {
                                csvLine_O_lv.csvRowCell.AddRange(csvParser_o.ReadFields());
                            }
                            catch (Exception Ex)
                            {
                                csvLine_O_lv = null;
                            }
                        }
                    }

                    // Because rejected rows are skipped, csvLines.Count can be lower than the
                    // number of AddNewLine calls, and a row's index need not match the index of
                    // its source line.
                    if (csvLine_O_lv != null)
                    {
                        csvLines.Add(csvLine_O_lv);
                    }
                }
            }



            /// <summary>
            /// One parsed row: the raw text, its cells, and the separator that csvRowCellsAsString
            /// uses to turn the row back into text. AddNewLine neither reads nor sets the
            /// separator, so rows built there keep the default ';' even when another delimiter
            /// split them.
            /// </summary>
            public class csvLine_cls
            {
                private List<string> _csvRowCell;

                private char _csvSeperator;

                private string _csvRawTxt;

                /// <summary>
                /// Starts with an empty cell list, ';' as separator and an empty raw text, so a row
                /// made here can be used before any parsing.
                /// </summary>
                public csvLine_cls()
                {
                    csvRowCell = new List<string>();
                    csvSeperator = ';';
                    csvRowCell.Clear();
                    csvRawTxt = "";
                }
                /// <summary>
                /// Runs the parameterless constructor first, so the cell list and raw text are set
                /// up before the separator is replaced.
                /// </summary>
                public csvLine_cls(char csvSeperator_p) : this()
                {
                    csvSeperator = csvSeperator_p;
                }
                public List<string> csvRowCell
                {
                    get
                    {
                        return _csvRowCell;
                    }

                    set
                    {
                        _csvRowCell = value;
                    }
                }

                public char csvSeperator
                {
                    get
                    {
                        return _csvSeperator;
                    }

                    set
                    {
                        _csvSeperator = value;
                    }
                }

                public string csvRawTxt
                {
                    get
                    {
                        return _csvRawTxt;
                    }

                    set
                    {
                        _csvRawTxt = value;
                    }
                }


                /// <summary>
                /// Appends each cell followed by csvSeperator, so cells a and b with ';' give
                /// "a;b;" before JF_ToolsString.StringTrimRNChars is applied with a count of 1;
                /// with no cells the helper receives an empty string. Cells are written as they
                /// are, without quoting.
                /// </summary>
                public string csvRowCellsAsString()
                {
                    string Ret_txt = "";

                    foreach (string Zelle_txt in csvRowCell)
                    {
                        Ret_txt = Ret_txt + Zelle_txt + csvSeperator;
                    }
                    Ret_txt =  JF_ToolsString.StringTrimRNChars(Ret_txt, 1);
                    return Ret_txt;
                }

            }
        }

        /// <summary>
        /// Line buffer for one text file: FileDef names the file, ListOfString holds its lines,
        /// Result records how the last read or failed write went, and csv_Obj offers the same lines
        /// split into cells.
        /// </summary>
        public class JF_FileProcessing_cls
        {
            private bool FileRead_processed;

            /// <summary>
            /// The members are created before ResetToDefaultVaule, which clears ListOfString and
            /// the CSV rows through them. The path is only stored; nothing is read until
            /// FileReadAllText is called. The split settings ';' and null set here are the ones
            /// csv_Obj uses for its first lazy parse.
            /// </summary>
            public JF_FileProcessing_cls(string file_DPNE_p)
            {
                FileRead_processed = false;
                FileDef = new JF_FileDef_cls();
                ListOfString_lp = new List<string>();
                Result = new JF_Return_cls();
                csv_Obj_lp = new csv_cls();
                csv_SplitChar = ';';
                csv_SplitString = null;
                FileDef.File_DPNE = file_DPNE_p;
                ResetToDefaultVaule();
            }


            /// <summary>
            /// Clears the lines, the parsed CSV rows and every view flag, but keeps FileDef, Result
            /// and the CSV split settings; FileReadAllText calls it before reading and again when a
            /// read fails, and the full FileWriteAllText overload calls it when a write fails.
            /// </summary>
            public void ResetToDefaultVaule()
            {
                ListOfString.Clear();
                csv_Obj_lp.csvLines.Clear();
                FileRead_processed = false;
                ResetToDefaultVaule_TextLinesProcess();
            }
            /// <summary>
            /// Marks all seven derived views as stale without emptying their cached values; each
            /// getter refills its own cache the next time it is read.
            /// </summary>
            public void ResetToDefaultVaule_TextLinesProcess()
            {
                ListOfString_TextString_processed = false;
                ListOfString_LinesWithOutEmpty_TextLines_processed = false;
                ListOfString_LinesWithOutEmptyOrCommentOut_TextLines_processed = false;
                ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_processed = false;
                ListOfString_LinesWithOutEmpty_TextString_processed = false;
                ListOfString_LinesWithOutEmptyOrCommentOut_TextString_processed = false;
                ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_processed = false;
            }


            // List of String
            #region ListOfString



            private List<string> LinesWithOutEmpty_TextLines_lp = new List<string>();
            /// <summary>
            /// Lines whose trimmed text is not empty, built on the first read after a change. The
            /// same list object is cleared and refilled on every rebuild, so a reference a caller
            /// kept changes with it. Example: the lines "a", "  " and "b" give "a" and "b"; the
            /// kept lines themselves are not trimmed.
            /// </summary>
            public List<string> ListOfString_LinesWithOutEmpty_TextLines
            {
                get
                {
                    if (!ListOfString_LinesWithOutEmpty_TextLines_processed)
                    {
                        LinesWithOutEmpty_TextLines_lp.Clear();
                        if (ListOfString != null)
                        {
                            foreach (string Zeile_txt in ListOfString)
                            {
                                if (Zeile_txt.Trim() != "")
                                {
                                    LinesWithOutEmpty_TextLines_lp.Add(Zeile_txt);
                                }
                            }
                        }
                        ListOfString_LinesWithOutEmpty_TextLines_processed = true;
                    }
                    return LinesWithOutEmpty_TextLines_lp;
                }
            }

            private string LinesWithOutEmpty_TextString_lp = "";
            public string ListOfString_LinesWithOutEmpty_TextString
            {
                get
                {
                    // This has its own flag. The cached string is returned until a reset or an
                    // added line clears it.
                    if (!ListOfString_LinesWithOutEmpty_TextString_processed)
                    {
                        LinesWithOutEmpty_TextString_lp = "";
                        // Reading the line view here rebuilds it first if it is stale, so the list
                        // and its joined text follow the same lines.
                        int LastIndex_l = ListOfString_LinesWithOutEmpty_TextLines.Count - 1;
                        // A CRLF goes before every line except the first, so "a" and "b" give "a"
                        // CRLF "b" with no trailing break, and an empty view gives "".
                        for (int i = 0; i <= LastIndex_l; i++)
                        {
                            if (i > 0)
                            {
                                LinesWithOutEmpty_TextString_lp = LinesWithOutEmpty_TextString_lp + "\r\n";
                            }
                            LinesWithOutEmpty_TextString_lp = LinesWithOutEmpty_TextString_lp + ListOfString_LinesWithOutEmpty_TextLines[i];
                        }
                        ListOfString_LinesWithOutEmpty_TextString_processed = true;
                    }
                    // TrimEnd with a null array removes trailing white space; it is applied on
                    // each read, so the stored cache keeps its original ending while callers see
                    // it trimmed.
                    return LinesWithOutEmpty_TextString_lp.TrimEnd(default(char[]));
                }
            }

            private List<string> LinesWithOutEmptyOrCommentOut_TextLines_lp = new List<string>();
            /// <summary>
            /// Drops null and blank lines and every line whose text starts with ';' once leading
            /// white space is removed. Example: "  ; note" is dropped, while "x = 1 ; note" is kept
            /// whole, remark included.
            /// </summary>
            public List<string> ListOfString_LinesWithOutEmptyOrCommentOut_TextLines
            {
                get
                {
                    if (!ListOfString_LinesWithOutEmptyOrCommentOut_TextLines_processed)
                    {
                        LinesWithOutEmptyOrCommentOut_TextLines_lp.Clear();
                        if (ListOfString != null)
                        {
                            foreach (string Zeile_txt in ListOfString)
                            {
                                if (Zeile_txt != null && Zeile_txt.Trim() != "" && !Zeile_txt.Trim().StartsWith(";"))
                                {
                                    LinesWithOutEmptyOrCommentOut_TextLines_lp.Add(Zeile_txt);
                                }
                            }
                        }
                        ListOfString_LinesWithOutEmptyOrCommentOut_TextLines_processed = true;
                    }
                    return LinesWithOutEmptyOrCommentOut_TextLines_lp;
                }
            }

            private string LinesWithOutEmptyOrCommentOut_TextString_lp = "";
            public string ListOfString_LinesWithOutEmptyOrCommentOut_TextString
            {
                get
                {
                    if (!ListOfString_LinesWithOutEmptyOrCommentOut_TextString_processed)
                    {
                        LinesWithOutEmptyOrCommentOut_TextString_lp = "";
                        // Joined from the comment-free view with CRLF between lines, in the same
                        // way as the blank-free text.
                        int LastIndex_l = ListOfString_LinesWithOutEmptyOrCommentOut_TextLines.Count - 1;
                        for (int i = 0; i <= LastIndex_l; i++)
                        {
                            if (i > 0)
                            {
                                LinesWithOutEmptyOrCommentOut_TextString_lp = LinesWithOutEmptyOrCommentOut_TextString_lp + "\r\n";
                            }
                            LinesWithOutEmptyOrCommentOut_TextString_lp = LinesWithOutEmptyOrCommentOut_TextString_lp + ListOfString_LinesWithOutEmptyOrCommentOut_TextLines[i];
                        }
                        ListOfString_LinesWithOutEmptyOrCommentOut_TextString_processed = true;
                    }
                    return LinesWithOutEmptyOrCommentOut_TextString_lp.TrimEnd(default(char[]));
                }
            }

            private List<string> LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_lp = new List<string>();
            /// <summary>
            /// Built from the comment-free view, whose getter is read here and so rebuilt first if
            /// stale. Each line has tabs turned into spaces, is trimmed, is cut at its first ';'
            /// and is trimmed again: a tab followed by "key = 1 ; note" becomes "key = 1". Lines
            /// starting with ';' were already dropped, so the part before the cut is never empty,
            /// and Split returns at least one element, so index 0 exists even without a ';'.
            /// </summary>
            public List<string> ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines
            {
                get
                {
                    if (!ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_processed)
                    {
                        LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_lp.Clear();
                        foreach (string Zeile_txt in ListOfString_LinesWithOutEmptyOrCommentOut_TextLines)
                        {
                            LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_lp.Add(Zeile_txt.Replace("\t", " ").Trim().Split(';')[0].Trim());
                        }
                        ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_processed = true;
                    }
                    return LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_lp;
                }
            }

            private string LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp = "";
            public string ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString
            {
                get
                {
                    if (!ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_processed)
                    {
                        LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp = "";
                        // Same CRLF joining, taken from the cut lines above.
                        int LastIndex_l = ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines.Count - 1;
                        for (int i = 0; i <= LastIndex_l; i++)
                        {
                            if (i > 0)
                            {
                                LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp = LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp + "\r\n";
                            }
                            LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp = LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp + ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines[i];
                        }
                        ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_processed = true;
                    }
                    return LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_lp.TrimEnd(default(char[]));
                }
            }

            /// <summary>
            /// Each flag tells whether the matching cached view was built from the current lines;
            /// ResetToDefaultVaule_TextLinesProcess sets them all to false, and each getter sets
            /// its own flag back to true after rebuilding.
            /// </summary>
            private bool ListOfString_LinesWithOutEmpty_TextLines_processed;

            private bool ListOfString_LinesWithOutEmptyOrCommentOut_TextLines_processed;

            private bool ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines_processed;

            private bool ListOfString_LinesWithOutEmpty_TextString_processed;

            private bool ListOfString_LinesWithOutEmptyOrCommentOut_TextString_processed;

            private bool ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextString_processed;

            private List<string> ListOfString_lp;
            /// <summary>
            /// The live line list. ListOfString_AddString, ListOfString_AddRange and
            /// ContentSetByString clear the view flags when they change it; an Add made on this
            /// list directly, as csvLine_ObjAdd does, leaves any view built earlier unchanged until
            /// the next reset.
            /// </summary>
            public List<string> ListOfString
            {
                get
                {
                    return ListOfString_lp;
                }
            }
#endregion


            // Result


            // Stream
            #region
            private Stream _FileStream;
            /// <summary>
            /// FileReadAllText stores the reader's base stream here and then closes the reader,
            /// which closes that stream too, so after a read this property holds a closed stream.
            /// </summary>
            public Stream FileStream
            {
                get
                {
                    return _FileStream;
                }

                set
                {
                    _FileStream = value;
                }
            }
            #endregion //' Stream

            // StringList_TextString
            #region
            private string ListOfString_TextString_lp = "";
            /// <summary>
            /// Joins all lines, blank and comment lines included, with CRLF between them and stores
            /// the result already trimmed of trailing white space, unlike the filtered texts, which
            /// are trimmed on each read. ToString returns this value.
            /// </summary>
            public string ListOfString_TextString
            {
                get
                {
                    if (!ListOfString_TextString_processed)
                    {
                        ListOfString_TextString_lp = "";
                        int LastIndex_l = ListOfString.Count - 1;
                        for (int i = 0; i <= LastIndex_l; i++)
                        {
                            if (i > 0)
                            {
                                ListOfString_TextString_lp = ListOfString_TextString_lp + "\r\n";
                            }
                            ListOfString_TextString_lp = ListOfString_TextString_lp + ListOfString[i];
                        }
                        ListOfString_TextString_lp = ListOfString_TextString_lp.TrimEnd(default(char[]));
                        ListOfString_TextString_processed = true;
                    }

                    return ListOfString_TextString_lp;
                }
            }
            #endregion // ListOfString_TextString

            /// <summary>
            /// A null line is ignored, which lets FileReadAllText pass ReadLine's result straight
            /// in. The view flags are cleared before adding; CSV rows that were already parsed are
            /// not updated.
            /// </summary>
            public void ListOfString_AddString(string AddTextLine_p)
            {
                if (AddTextLine_p != null)
                {
                    ResetToDefaultVaule_TextLinesProcess();
                    ListOfString.Add(AddTextLine_p);
                }
            }

            /// <summary>
            /// Same as ListOfString_AddString for a whole list: a null list adds nothing, and the
            /// flags are cleared once before all entries are appended.
            /// </summary>
            public void ListOfString_AddRange(List<string> AddRange_p)
            {
                if (AddRange_p != null)
                {
                    ResetToDefaultVaule_TextLinesProcess();
                    ListOfString.AddRange(AddRange_p);
                }
            }

            private bool ListOfString_TextString_processed;


            // String Zeilen Anzahl
            #region
            public long nLines
            {
                // Counts every line, blank and comment lines included.
                get
                {
                    return ListOfString.Count;
                }
            }
            #endregion // String Zeilen Anzahl


            private string _StringTemp;
            public string StringTemp
            {
                get
                {
                    return _StringTemp;
                }

                set
                {
                    _StringTemp = value;
                }
            }


            JF_FileDef_cls _FileDef;
            /// <summary>
            /// Holds the file path given to the constructor; FileReadAllText and the
            /// FileWriteAllText overload without a path use its File_DPNE.
            /// </summary>
            public JF_FileDef_cls FileDef
            {
                get
                {
                    return _FileDef;
                }

                set
                {
                    _FileDef = value;
                }
            }


            JF_Return_cls _Result;
            /// <summary>
            /// Outcome of the last read, or of the last failed write: FileReadAllText sets it on
            /// success and on failure, while FileWriteAllText only touches it when writing fails.
            /// </summary>
            public JF_Return_cls Result
            {
                get
                {
                    return _Result;
                }

                set
                {
                    _Result = value;
                }
            }


            /// <summary>
            /// ipsum dolor$Zeile1$Zeile2$Zeile3
            /// wird zu
            /// Zeile1 
            /// Zeile2 
            /// Zeile3 
            /// </summary>
            /// <param name="Content_p"></param>
            /// <returns></returns>
            /// <remarks></remarks>
            public void ContentSetByString(string Content_p)
            {
                // Replaces the whole content: the reset clears old lines, views and CSV rows
                // first, then the lines produced by JF_ToolsString.StringToListOfString are added
                // in order.
                ResetToDefaultVaule();
                ListOfString.AddRange(JF_ToolsString.StringToListOfString(Content_p));
            }



            // File Read 
            #region
            public void FileReadAllText()
            {
                // Uses code page 1252 (Windows Western European) when no encoding is given.
                FileReadAllText(System.Text.Encoding.GetEncoding(1252));
            }
            public void FileReadAllText(System.Text.Encoding Encoding_p)
            {
                try
                {
                    // The reset comes first, so a new read never mixes with lines from a previous
                    // one.
                    ResetToDefaultVaule();
                    var StreamReader_obj = VALSALOR.Tools.My.MyProject.Computer.FileSystem.OpenTextFileReader(FileDef.File_DPNE, Encoding_p);
                    FileStream = StreamReader_obj.BaseStream;
                    // The first ReadLine runs before EndOfStream is checked, so an empty file
                    // yields one null, which ListOfString_AddString ignores, leaving no lines. A
                    // file holding "a" CRLF "b" CRLF gives the two lines "a" and "b".
                    do
                    {
                        ListOfString_AddString(StreamReader_obj.ReadLine());

                    } while (!StreamReader_obj.EndOfStream);
                    StreamReader_obj.Close();
                    Result.ResetResultValuesToOk();
                }
                catch (Exception Ex)
                {
                    // On any failure, a missing file included, the partial lines are discarded,
                    // and Result carries false plus the exception.
                    ResetToDefaultVaule();
                    Result.ReturnBol = false;
                    Result.Ex = Ex;
                }
            }
            #endregion // Read


            // File Write
            #region
            public void FileWriteAllText(bool AppendFile)
            {
                // Writes the buffer back to the path in FileDef with code page 1252; AppendFile
                // true adds the lines after the existing content instead of replacing it.
                FileWriteAllText(FileDef.File_DPNE, ListOfString, System.Text.Encoding.GetEncoding(1252), AppendFile);
            }
            /// <summary>
            /// Same as above but to another path, which FileDef does not take over.
            /// </summary>
            public void FileWriteAllText(string File_DPNE, bool AppendFile)
            {
                FileWriteAllText(File_DPNE, ListOfString, System.Text.Encoding.GetEncoding(1252), AppendFile);
            }
            /// <summary>
            /// Each entry is written with WriteLine, so every line, the last one included, ends
            /// with a line break. If opening or writing throws, ResetToDefaultVaule runs and
            /// empties ListOfString, whichever list was passed, and Result gets false and the
            /// exception.
            /// </summary>
            public void FileWriteAllText(string File_DPNE_p, List<string> StringList_p, System.Text.Encoding Encoding_p, bool AppendFile_p)
            {
                try
                {
                    var StreamWriter_lo = VALSALOR.Tools.My.MyProject.Computer.FileSystem.OpenTextFileWriter(File_DPNE_p, AppendFile_p, Encoding_p);
                    foreach (string Zeile_txt in StringList_p)
                    {
                        StreamWriter_lo.WriteLine(Zeile_txt);
                    }
                    StreamWriter_lo.Close();
                }
                catch (Exception Ex)
                {
                    ResetToDefaultVaule();
                    Result.ReturnBol = false;
                    Result.Ex = Ex;
                }
            }
            #endregion // Write

            // csv list
            #region
            csv_cls csv_Obj_lp;
            /// <summary>
            /// Parses the lines on first read when no rows exist yet, using csv_SplitChar and
            /// csv_SplitString. Later changes to ListOfString are not reflected until the rows are
            /// cleared, for example by ResetToDefaultVaule. If every line is rejected or there are
            /// no lines, the rows stay empty and each read parses again.
            /// </summary>
            public csv_cls csv_Obj
            {
                get
                {
                    if (csv_Obj_lp.csvLines.Count == 0)
                    {
                        csv_Obj_Gen(csv_SplitChar, csv_SplitString);
                    }
                    return csv_Obj_lp;
                }

                set
                {
                    csv_Obj_lp = value;
                }
            }
            /// <summary>
            /// Adds the row's rebuilt text as a new line directly to ListOfString: the view flags
            /// are not cleared, and the row is not added to csv_Obj.
            /// </summary>
            public void csvLine_ObjAdd(csv_cls.csvLine_cls csvLine_Obj_p)
            {
                ListOfString.Add(csvLine_Obj_p.csvRowCellsAsString());
            }
            /// <summary>
            /// Delimiter used by csv_Obj's lazy parse when csv_SplitString is null; csv_Obj_Gen
            /// overwrites both settings with its arguments.
            /// </summary>
            private char _csv_SplitChar;
            public char csv_SplitChar
            {
                get
                {
                    return _csv_SplitChar;
                }

                set
                {
                    _csv_SplitChar = value;
                }
            }

            private string[] _csv_SplitString;
            /// <summary>
            /// When not null, these delimiters replace csv_SplitChar, and AddNewLine then also
            /// honours quoted fields and trims each cell.
            /// </summary>
            public string[] csv_SplitString
            {
                get
                {
                    return _csv_SplitString;
                }

                set
                {
                    _csv_SplitString = value;
                }
            }
            #endregion

            #region  csv_LineErzeugen 


            /// <summary>
            /// Stores its arguments as the split settings, so a later lazy parse through csv_Obj
            /// uses the same delimiters. It then parses every line and appends the rows to those
            /// already present; rows from an earlier call are kept, so calling it twice without
            /// clearing holds each accepted line twice.
            /// </summary>
            public void csv_Obj_Gen(char SplitChar_p = ';', string[] csv_SplitString_p = null )
            {
               
                csv_SplitChar = SplitChar_p ;
                csv_SplitString = csv_SplitString_p;
                foreach (string Zeile_txt in ListOfString)
                {
                    csv_Obj_lp.AddNewLine(Zeile_txt, SplitChar_p, csv_SplitString_p);
                }
            }
            #endregion // csv LineErzeugen

            /// <summary>
            /// Returns the full CRLF-joined text, the same as ListOfString_TextString.
            /// </summary>
            public override string ToString()
            {
                return ListOfString_TextString;
            }
        }

        /// <summary>
        /// Values are powers of two, but DateTimeFormat compares them with &gt;=, so each value
        /// also includes the parts of every smaller one; DDMMYYHMS gives day, month, year, hour,
        /// minute and second.
        /// </summary>
        public enum DateTimeFormat2_enum : int
        {
            DDMMYY = 1,
            DDMMYYH = 2,
            DDMMYYHM = 4,
            DDMMYYHMS = 8,
            DDMMYYHMSMS = 16
        }

        /// <summary>
        /// DateTimeForFileExtend and DateTimeCompact compare the first four values with &gt;=, so
        /// each one adds its part to those of the smaller values; the two Format_YYYY values get
        /// their own layouts.
        /// </summary>
        public enum DateTimeFormat_enum : int
        {
            Format_YYMMDD = 1,
            Format_YYMMDDH = 2,
            Format_YYMMDDHM = 4,
            Format_YYMMDDHMS = 8,
            Format_YYYY_MM_DD_H_M_S = 16,
            Format_YYYY_MM_DD = 32


        }
        /// <summary>
        /// Sentinel values that mean "not set". Only JF_DateReset is read in this file:
        /// DateTimeForFileExtend and DateTimeCompact replace a date equal to it with the current
        /// time.
        /// </summary>
        public const int JF_IntegerReset = -214748364;
        public const long JF_LongReset = -9223372036854775807;
        public static readonly System.DateTime JF_DateReset = new System.DateTime(599266080000000000);
        public const double JF_DoubleReset = -9.223372036854776E+18;



        //'File
        #region 
        public static FileStream FileStreamGet(string path_p, System.IO.FileMode? mode_p = null, System.IO.FileAccess? access_p = null, System.IO.FileShare? share_p = null, System.TimeSpan? timeout_p = null)
        {
            // Defaults: open an existing file, read access, no sharing with other handles, and one
            // second of retrying.
            if (mode_p == null)
            {
                mode_p = System.IO.FileMode.Open;
            }
            if (access_p == null)
            {
                access_p = System.IO.FileAccess.Read;
            }
            if (share_p == null)
            {
                share_p = System.IO.FileShare.None;
            }
            if (timeout_p == null)
            {
                timeout_p = System.TimeSpan.FromMilliseconds(1000);
            }

            DateTime time = DateTime.Now;


            // The deadline comes from the local wall clock, so a clock change during the wait
            // lengthens or shortens it.
            DateTime EndTime_dt = time.Add(timeout_p.Value);
            FileStream fs;
            IOException ex = null;
            // The body runs at least once, so ex is set before the final throw. Only IOException
            // is retried; FileNotFoundException is one too, so a missing file is retried until the
            // deadline, while errors such as UnauthorizedAccessException leave at once. With the
            // one-second default and a file held open throughout, about a hundred attempts are
            // made. The returned stream belongs to the caller, who must dispose it.
            do
            {
                try
                {
                    fs = new FileStream(path_p, mode_p.Value, access_p.Value, share_p.Value);
                    return fs;
                }
                catch (IOException e)
                {
                    ex = e;
                    // File was probably locked - wait a little and try again
                    System.Threading.Thread.Sleep(10);
                }
            }
            while (DateTime.Compare(DateTime.Now , EndTime_dt) <= 0);
            throw ex;
        }
        
        #endregion
        //' File
        #region

        public static string FileFindFirstFileInSubDir(string Root_DP, string[] FileMasks, Microsoft.VisualBasic.FileIO.SearchOption FileIO_SearchOption_p)
        {
            // Returns the first entry of GetFiles' result, or "" for an empty root, for no match,
            // or for any exception from the search, such as a missing folder; callers cannot tell
            // these cases apart.
            System.Collections.ObjectModel.ReadOnlyCollection<string> oReadFile = null;

            try
            {
                if (Root_DP == "") return "";
                oReadFile = My.MyProject.Computer.FileSystem.GetFiles(Root_DP, FileIO_SearchOption_p, FileMasks);
            }
            catch (Exception ex)
            {
                // um runtime Execption  von getfiles zu unterdrücken
                oReadFile = null;
            }

            if (oReadFile != null && oReadFile.Count > 0)
            {
                return oReadFile[0];
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Searches all subfolders for any of the given masks.
        /// </summary>
        public static string FileFindFirstFileInSubDir(string Root_DP, params string[] FileMasks)
        {
            return FileFindFirstFileInSubDir(Root_DP, FileMasks, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
        }
        /// <summary>
        /// The single-mask forms wrap the mask in an array and reuse the array overload; this one
        /// searches all subfolders, the next one uses the search option given.
        /// </summary>
        public static string FileFindFirstFileInSubDir(string Root_DP, string FileMask)
        {
           return FileFindFirstFileInSubDir(Root_DP, new string[]{ FileMask}, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
        }
        public static string FileFindFirstFileInSubDir(string Root_DP, string FileMask, Microsoft.VisualBasic.FileIO.SearchOption FileIO_SearchOption_p)
        {
            return FileFindFirstFileInSubDir(Root_DP, new string[] { FileMask}, FileIO_SearchOption_p);
        }
        /// <summary>
        /// Returns null rather than an empty collection for an empty root, for no match or for a
        /// failed search, so callers must test for null, as DirAllFilesEditAttr and
        /// File_DPN_GetNextNumIn_DP do.
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<string> FileFindAllFilesInSubDir(string Root_DP, string[] FileMasks, Microsoft.VisualBasic.FileIO.SearchOption FileIO_SearchOption)
        {
            ReadOnlyCollection<string> oReadFile = null;

            try
            {
                if (Root_DP == "") return null;
                oReadFile = My.MyProject.Computer.FileSystem.GetFiles(Root_DP, FileIO_SearchOption, FileMasks);

                // An empty result is turned into null; a non-empty one is returned at once.
                if (oReadFile != null && oReadFile.Count < 1)
                {
                    oReadFile = null;
                }
                else
                {
                    return oReadFile;
                }

            }
            catch (Exception ex)
            {
                // um runtime Execption  von getfiles zu unterdrücken
            }
            return oReadFile;


 
        }
        /// <summary>
        /// Wraps one mask in an array for the overload above.
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<string> FileFindAllFilesInSubDir(string Root_DP_p, string FileMask_p, Microsoft.VisualBasic.FileIO.SearchOption FileIO_SearchOption)
        {
            return FileFindAllFilesInSubDir(Root_DP_p, new string[] { FileMask_p }, FileIO_SearchOption);
        }
        /// <summary>
        /// Looks for a file name, mask characters allowed, in the folders of a search-path list,
        /// and returns the full path of the first hit or "" when there is none. Without Path_p it
        /// uses "%path%", which is passed through JF_ToolsString.StringEnvironValuesGet before
        /// splitting.
        /// </summary>
        public static string FileFindInPath(string FileMask_NE_p, string Path_p = "")
        {

            if (string.IsNullOrEmpty(Path_p))
            {
                Path_p = "%path%";
            }


            Path_p = JF_ToolsString.StringEnvironValuesGet( Path_p );

            // The expanded search path is split on the platform separator, and on ";", which the
            // callers' own lists use on every platform. Empty entries are skipped.
            var Pathes = Path_p.Split(Path.PathSeparator, ';');
            string Pathes_one_p;

            // Folders are searched in list order and only at their top level, so with "C:\a;C:\b"
            // a match in C:\a wins over one in C:\b. The foreach returns on its first element, the
            // first file GetFiles lists in that folder. A folder that throws, for example one that
            // does not exist, is skipped and the search goes on with the next.
            for (int i = 0; i < Pathes.Length; i++) {
                Pathes_one_p = Pathes[i];
                try
                {
                    if (Pathes_one_p != "")
                    {

                        foreach (string File_DPNE_p in My.MyProject.Computer.FileSystem.GetFiles(Pathes_one_p, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly, FileMask_NE_p))
                        {
                            return File_DPNE_p;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // um runtime execption bei neuem Laufwerkswechsel zu vermeiden
                }
            }
            return "";
        }
        /// <summary>
        /// Builds the next numbered path in Root_DP_p: the number after File_N_p in existing
        /// matching names, plus one, formatted with NumFormat and with no extension added. With no
        /// matching files the result ends in the number 1 formatted, "01" for the default; with
        /// "00", a number of 100 or more keeps all its digits.
        /// </summary>
        public static string File_DPN_GetNextNumIn_DP(string Root_DP_p, string File_N_p, string FSearchMask_p, string NumFormat="00")
        {
            int iD = 1;

            string sD = iD.ToString(NumFormat);

            try
            {
                // Only the top level of Root_DP_p is listed, with File_N_p and FSearchMask_p
                // joined into one mask; "log" and "*.txt" give "log*.txt".
                var oReadFile = FileFindAllFilesInSubDir(Root_DP_p, File_N_p + FSearchMask_p, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);

                if (oReadFile != null)
                {
                    int iD1 = 0;

                    foreach (string Path_NE_p in oReadFile)
                    {
                        try
                        {
                            // The offset skips the root, one separator and the name, which assumes
                            // Root_DP_p has no trailing separator: with root "C:\out" and name
                            // "log", "C:\out\log07.txt" yields the tail "07.txt". That tail goes
                            // through JF_ToolsString.StringFilterNumBeginnL and
                            // Conversions.ToInteger, and a file whose tail cannot be converted is
                            // ignored. If the largest number found is 7, the result is
                            // "C:\out\log08".
                            iD1 = Math.Max(iD1, Conversions.ToInteger(JF_ToolsString.StringFilterNumBeginnL(Path_NE_p.Substring(Root_DP_p.Length + 1 + File_N_p.Length), "")));
                        }
                        catch (Exception ex)
                        {
                            // ignore
                        }
                    }

                    // A listing in which no name converts leaves iD1 at 0, so the result number is
                    // 1 again.
                    iD =  iD1 + 1;
                    sD = iD.ToString(NumFormat);
                }

            }
            catch (Exception ex)
            {
                // um runtime execption bei neuem Laufwerkswechsel zu vermeiden
            }

            // If the listing threw, sD still holds the number 1 formatted, so the first numbered
            // name is returned.
            return Path.Combine(Root_DP_p, (File_N_p + sD));
        }


        #endregion
        //' ParseFilePath
        #region


        public static string ParsePath_D(string Path_p)
        {
            // GetPathRoot without its trailing separator: "C:\a\f.txt" gives "C:", and a relative
            // path gives "".
            return Path.GetPathRoot(Path_p).TrimEnd(Path.DirectorySeparatorChar);
        }


        /// <summary>
        /// Returns the directory part without the drive. Strings.Mid counts from 1, so the start
        /// skips the root text plus the separator after it: for "C:\a\b\f.txt" the root "C:" has
        /// length 2, the start is 4, and Mid of "C:\a\b" from position 4 gives "a\b". A path with
        /// no root starts at 1 and keeps its whole directory.
        /// </summary>
        public static string ParsePath_P(string Path_p)
        {
            int iPathStart_l;

            iPathStart_l = ParsePath_D(Path_p).Length;
            if (iPathStart_l == 0)
            {
                iPathStart_l = 1;
            }
            else
            {
                iPathStart_l = iPathStart_l + 2;
            }



            return Strings.Mid(Path.GetDirectoryName(Path_p),   iPathStart_l);
        }
        /// <summary>
        /// Returns the extension with its dot: ".txt" for "f.txt", or "" when there is none.
        /// </summary>
        public static string ParsePath_E(string Path_p)
        {
            return Path.GetExtension(Path_p);
        }
        /// <summary>
        /// Only the last extension is removed: "f.tar.gz" gives "f.tar".
        /// </summary>
        public static string ParsePath_N(string Path_p)
        {
            return Path.GetFileNameWithoutExtension(Path_p);
        }
        /// <summary>
        /// Full directory part; several ParsePath helpers below build on it.
        /// </summary>
        public static string ParsePath_DP(string Path_p)
        {
            return Path.GetDirectoryName(Path_p);
        }
        /// <summary>
        /// Parent of the folder that contains Path_p, found by applying GetDirectoryName twice:
        /// "C:\a\b\f.txt" gives "C:\a". IsPath marks Path_p as a folder by adding a trailing
        /// separator, so "C:\a\b" also gives "C:\a"; without it, "C:\a\b" is read as a file and
        /// gives "C:\".
        /// </summary>
        public static string ParsePath_DPMinus1(string Path_p, bool IsPath = false)
        {
            if (IsPath && !Path_p.EndsWith(Conversions.ToString(Path.DirectorySeparatorChar)))
            {
                Path_p = Path_p + Conversions.ToString(Path.DirectorySeparatorChar);
            }

            return ParsePath_DP(ParsePath_DP(Path_p));
        }
        public static string ParsePath_NE(string Path_p)
        {
            return Path.GetFileName(Path_p);
        }
        /// <summary>
        /// Full path without extension: "C:\a\f.txt" gives "C:\a\f".
        /// </summary>
        public static string ParsePath_DPN(string Path_p)
        {
            return Path.Combine(ParsePath_DP(Path_p), ParsePath_N(Path_p));
        }
        public static string ParsePath_PTopReplace(string path_p, string TopReplace)
        {
            // Setzt direkt vor den Dateinamen das übergebene Verzeichnis
            // z.B. h:\Daten\Temp\tst.XLS  Proj2322 -> h:\Daten\Temp\Proj2322\tst. XLS
            JF_FileDef_cls File_O_p = new JF_FileDef_cls();
            File_O_p.File_DPNE = path_p;
            string ret_DPNE_p = "";

            // A path ending in a separator is a folder, and its last folder is replaced: "C:\a\b\"
            // with "X" gives "C:\a\X".
            if (path_p.EndsWith(Conversions.ToString(Path.DirectorySeparatorChar)))
            {
                ret_DPNE_p = Path.Combine(ParsePath_DPMinus1(path_p), TopReplace);
            }
            else
            {
                // Otherwise the folder holding the file is replaced: for "h:\Daten\Temp\tst.XLS"
                // the parent "h:\Daten" is joined with TopReplace. The file name is appended only
                // when File_DP, File_NE and File_E are all non-empty; all three tests run, since &
                // does not short-circuit.
                ret_DPNE_p = Path.Combine(ParsePath_DPMinus1(path_p), TopReplace);
                if (File_O_p.File_DP != "" & File_O_p.File_NE != "" & File_O_p.File_E != "")
                {
                    ret_DPNE_p = Path.Combine(Path.Combine(ParsePath_DPMinus1(path_p), TopReplace), File_O_p.File_NE);
                }
                // When File_E is empty the path is treated as a folder by adding a separator
                // first, so its last part is the one replaced; this check runs after the one above
                // and wins when it applies.
                if (File_O_p.File_DP != "" & File_O_p.File_E == "")
                {
                    ret_DPNE_p = Path.Combine(ParsePath_DPMinus1(path_p + Conversions.ToString(Path.DirectorySeparatorChar)), TopReplace);
                }
            }
            return ret_DPNE_p;
        }
        /// <summary>
        /// Removes a suffix from the file name, ignoring case, and keeps the extension:
        /// "Report_old.TXT" with "_OLD" gives "Report.TXT". When the name does not end with the
        /// suffix the input comes back unchanged; when it does, any folder part of the input is not
        /// part of the result.
        /// </summary>
        public static string Parse_N_StrRemoveFromEnd(string Path_NE_p, string RemoveFromEndOfFilename_p)
        {
            string File_N = ParsePath_N(Path_NE_p);
            if (File_N.ToLower().EndsWith(RemoveFromEndOfFilename_p.ToLower()))
            {
                string File_E = ParsePath_E(Path_NE_p);
                Path_NE_p = File_N.Substring(0, File_N.Length - RemoveFromEndOfFilename_p.Length);
                Path_NE_p = Path_NE_p + File_E;
            }
            return Path_NE_p;
        }
        /// <summary>
        /// Nimmt nur die Top-strukture eines Pathes funktioniert nicht mit den  rest \\  also nur gemapte Laufwerke
        /// 
        /// z.B. aus: c:\ordner1\ordner2\ordnner3\document.txt nimmt: ordner3\document.txt
        /// </summary>
        /// <param name="path_p"></param>
        /// <returns></returns>
        public static string ParsePath_PTopNE(string path_p)
        {
            string pTopNE_txt = ParsePath_PTop(path_p) + Conversions.ToString(Path.DirectorySeparatorChar) + ParsePath_NE(path_p);
            if (pTopNE_txt == null) pTopNE_txt = "";
            return pTopNE_txt;
        }
        /// <summary>
        /// Name of the folder that directly contains path_p, taken from Directory.GetParent. For a
        /// root such as "C:\" GetParent returns null, so path_p must have a parent folder.
        /// </summary>
        public static string ParsePath_PTop(string path_p)
        {
            var di_obj = System.IO.Directory.GetParent(path_p);
            return di_obj.Name;
        }

        /// <summary>
        /// Puts PP_p as a folder between the directory and the file name: "C:\a\f.txt" with "sub"
        /// gives "C:\a\sub\f.txt".
        /// </summary>
        public static string ParsePath_PInsertTP(string Path_p, string PP_p)
        {
            return Path.Combine(Path.Combine(ParsePath_DP(Path_p) + Conversions.ToString(Path.DirectorySeparatorChar), PP_p), ParsePath_NE(Path_p));
        }
        /// <summary>
        /// Appends text to the name before the extension: "C:\a\f.txt" with "_v2" gives
        /// "C:\a\f_v2.txt".
        /// </summary>
        public static string ParsePath_NExtendAtEnd(string Path_p, string NameExtendAtEnd)
        {
            return ParsePath_DPN(Path_p) + NameExtendAtEnd + ParsePath_E(Path_p);
        }
        /// <summary>
        /// Leading dots of ExtensionNew are removed and exactly one is added, so ".csv" and "csv"
        /// both turn "C:\a\f.txt" into "C:\a\f.csv".
        /// </summary>
        public static string ParsePath_E_Replace(string Path_p, string ExtensionNew)
        {
            return ParsePath_DPN(Path_p) +  "."  + ExtensionNew.TrimStart('.');
        }
        /// <summary>
        /// The name text is added first, then the extension replaced: "C:\a\f.txt", "_v2" and "csv"
        /// give "C:\a\f_v2.csv".
        /// </summary>
        public static string ParsePath_NExtendAtEnd_E_Replace(string Path_p, string NameExtendAtEnd, string ExtensionNew)
        {
            return ParsePath_E_Replace(ParsePath_NExtendAtEnd( Path_p,  NameExtendAtEnd),ExtensionNew);
        }

        /// <summary>
        /// The optional date defaults to the same tick count as JF_DateReset, so leaving it out
        /// stamps the current time. The stamp goes between the name and the extension after an "_".
        /// </summary>
        public static string ParsePath_NExtendWithDateAndTime(string FileIn_DPNE, [System.Runtime.InteropServices.Optional][System.Runtime.CompilerServices.DateTimeConstant(599266080000000000)] System.DateTime DateTime_in, DateTimeFormat_enum DateTimeForFileExtend_ienum = DateTimeFormat_enum.Format_YYMMDDHM)
        {

            return ParsePath_DPN(FileIn_DPNE) + "_" + DateTimeForFileExtend(DateTime_in, DateTimeForFileExtend_ienum) + ParsePath_E(FileIn_DPNE);

        }

        #endregion
        #region  StringFormating

        /// <summary>
        /// Builds a date text for file names. Both Format_YYYY values are handled first, so the
        /// else branch sees the four short formats, whose &gt;= tests add the hour, minute and
        /// second parts in turn. At 9:05:07 the short formats give the six-digit date followed by
        /// nothing, "_09h", "_09h05m" or "_09h05ms07s", and Format_YYYY_MM_DD_H_M_S puts
        /// "_09h05m07s" after the dashed date.
        /// </summary>
        public static string DateTimeForFileExtend(System.DateTime DateTime_p, DateTimeFormat_enum DateTimeFormat_enum_p = DateTimeFormat_enum.Format_YYMMDDHM)
        {
            string Ret_txt = "";
            if (System.DateTime.Compare(DateTime_p, JF_DateReset) == 0)
            {
                DateTime_p = DateAndTime.Now;
            }

            if (DateTimeFormat_enum_p == DateTimeFormat_enum.Format_YYYY_MM_DD_H_M_S)
            {
                Ret_txt = DateTime_p.Year.ToString() + "-" + DateTime_p.Month.ToString().PadLeft(2, '0') + "-" + DateTime_p.Day.ToString().PadLeft(2, '0') + "_" + DateTime_p.Hour.ToString().PadLeft(2, '0') + "h" + DateTime_p.Minute.ToString().PadLeft(2, '0') + "m" + DateTime_p.Second.ToString().PadLeft(2, '0') + "s";
            }
            else if (DateTimeFormat_enum_p == DateTimeFormat_enum.Format_YYYY_MM_DD)
            {
                Ret_txt = DateTime_p.Year.ToString() + "-" + DateTime_p.Month.ToString().PadLeft(2, '0') + "-" + DateTime_p.Day.ToString().PadLeft(2, '0');
            }
            else
            {
                // Substring(2) keeps the last two digits of a four-digit year.
                Ret_txt = DateTime_p.Year.ToString().Substring(2) + DateTime_p.Month.ToString().PadLeft(2, '0') + DateTime_p.Day.ToString().PadLeft(2, '0');
                if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYMMDDH)
                {
                    Ret_txt = Ret_txt + "_" + DateTime_p.Hour.ToString().PadLeft(2, '0') + "h";
                }
                if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYMMDDHM)
                {
                    Ret_txt = Ret_txt + DateTime_p.Minute.ToString().PadLeft(2, '0') + "m";
                }
                if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYMMDDHMS)
                {
                    Ret_txt = Ret_txt + "s" + DateTime_p.Second.ToString().PadLeft(2, '0') + "s";
                }
            }

            return Ret_txt;
        }


        /// <summary>
        /// Digits only for the short formats: the date as YYMMDD, then hour, minute and second as
        /// two digits each, as far as the format reaches, so 9:05:07 with Format_YYMMDDHMS ends in
        /// "090507". Both Format_YYYY values are at least Format_YYYY_MM_DD_H_M_S, so the last test
        /// replaces the whole text with a dashed four-digit-year date plus "_09-05-07", even for
        /// Format_YYYY_MM_DD.
        /// </summary>
        public static string DateTimeCompact(System.DateTime DateTime_p, DateTimeFormat_enum DateTimeFormat_enum_p = DateTimeFormat_enum.Format_YYMMDDHM)
        {
            string Ret_txt = "";
            if (System.DateTime.Compare(DateTime_p, JF_DateReset) == 0)
            {
                DateTime_p = DateAndTime.Now;
            }
            Ret_txt = DateTime_p.Year.ToString().Substring(2) + DateTime_p.Month.ToString().PadLeft(2, '0') + DateTime_p.Day.ToString().PadLeft(2, '0');
            if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYMMDDH)
            {
                Ret_txt = Ret_txt + DateTime_p.Hour.ToString().PadLeft(2, '0');
            }
            if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYMMDDHM)
            {
                Ret_txt = Ret_txt + DateTime_p.Minute.ToString().PadLeft(2, '0');
            }
            if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYMMDDHMS)
            {
                Ret_txt = Ret_txt + DateTime_p.Second.ToString().PadLeft(2, '0');
            }
            if (DateTimeFormat_enum_p >= DateTimeFormat_enum.Format_YYYY_MM_DD_H_M_S)
            {
                Ret_txt = DateTime_p.Year.ToString() + "-" + DateTime_p.Month.ToString().PadLeft(2, '0') + "-" + DateTime_p.Day.ToString().PadLeft(2, '0') + "_" + DateTime_p.Hour.ToString().PadLeft(2, '0') + "-" + DateTime_p.Minute.ToString().PadLeft(2, '0') + "-" + DateTime_p.Second.ToString().PadLeft(2, '0');
            }
            return Ret_txt;
        }


        /// <summary>
        /// Writes day.month.year, then the time parts the enum reaches, with a space before the
        /// hour, colons between the time parts and a dot before the milliseconds. Any YearLength
        /// other than 2 becomes 4, and Substring(4 - YearLength) keeps the last two or all four
        /// digits of a four-digit year. At 9:05:07.042, DDMMYYHMSMS appends " 09:05:07.042" to the
        /// date.
        /// </summary>
        public static string DateTimeFormat(System.DateTime DateTime_p, DateTimeFormat2_enum DateTimeFormat2_enum_p, int YearLength = 2)
        {
            if (YearLength != 2)
            {
                YearLength = 4;
            }

            System.Text.StringBuilder sbResult_lo;

            sbResult_lo = new System.Text.StringBuilder();


            sbResult_lo.AppendFormat("{0}.{1}.{2}", DateTime_p.Day.ToString().PadLeft(2, '0'), DateTime_p.Month.ToString().PadLeft(2, '0'), DateTime_p.Year.ToString().Substring(4 - YearLength));

            if (DateTimeFormat2_enum_p >= DateTimeFormat2_enum.DDMMYYH) // = DDMMYYH Or DDMMYYHM Or DDMMYYHMS Or DDMMYYHMSMS
            {
                sbResult_lo.AppendFormat(" {0}", DateTime_p.Hour.ToString().PadLeft(2, '0'));
            }
            if (DateTimeFormat2_enum_p >= DateTimeFormat2_enum.DDMMYYHM) // = DDMMYYHM Or DDMMYYHMS Or DDMMYYHMSMS
            {
                sbResult_lo.AppendFormat(":{0}", DateTime_p.Minute.ToString().PadLeft(2, '0'));
            }
            if (DateTimeFormat2_enum_p >= DateTimeFormat2_enum.DDMMYYHMS) // = DDMMYYHMS Or DDMMYYHMSMS
            {
                sbResult_lo.AppendFormat(":{0}", DateTime_p.Second.ToString().PadLeft(2, '0'));
            }
            if (DateTimeFormat2_enum_p >= DateTimeFormat2_enum.DDMMYYHMSMS)
            {
                sbResult_lo.AppendFormat(".{0}", DateTime_p.Millisecond.ToString().PadLeft(3, '0'));
            }


            return sbResult_lo.ToString();

        }

        #endregion
        //' Objektkonstruktoren
        #region
        public static JF_Return_cls JF_Filetouch(string File_DPNE, System.Nullable<System.DateTime> CreationTimeNew_p, System.Nullable<System.DateTime> LastWriteTimeNew_p, System.Nullable<System.DateTime> LastAccessTimeNew_p)
        {
            // Sets only the timestamps that are given, in the order creation, last write, last
            // access; if one throws, the later ones are not applied, the earlier ones stay, and
            // the returned object carries false and the exception.
            JF_Return_cls returnObj_p_lo = new JF_Return_cls();

            try
            {
                System.IO.FileSystemInfo file = new System.IO.FileInfo(File_DPNE);

                if (CreationTimeNew_p != null)
                {
                    file.CreationTime = CreationTimeNew_p.Value;
                }
                if (LastWriteTimeNew_p!= null  )
                {
                    file.LastWriteTime = LastWriteTimeNew_p.Value;
                }
                if (LastAccessTimeNew_p != null)
                {
                    file.LastAccessTime = LastAccessTimeNew_p.Value;
                }
                file = null;
                returnObj_p_lo.Ex = null;
                returnObj_p_lo.ReturnBol = true;

            }
            catch (Exception ex)
            {
                returnObj_p_lo.Ex = ex;
                returnObj_p_lo.ReturnBol = false;
            }

            return returnObj_p_lo;
        }
        #endregion
        //' Delete    
        #region
        public static bool FileDelete( string File_DPNE_p)
        {
            // File.Delete does not throw when the file is absent, so a missing file returns true;
            // other failures, such as access denied or a file in use, are thrown to the caller
            // instead of being caught.
            System.IO.File.Delete(File_DPNE_p);
            if (!System.IO.File.Exists(File_DPNE_p))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="FileDeleted_DPNE_r"></param>
        /// <param name="FileFound_r"></param>
        /// <param name="Files_DPNE_p"></param>
        /// <returns> true if a file was found and deleted </returns>
        /// <remarks></remarks>
        public static bool FileDeleteFirstFound(ref string FileDeleted_DPNE_r, ref bool FileFound_r,  params string[] Files_DPNE_p)
        {

            // Tries the candidates in order and stops at the first one that exists and is gone
            // after deletion. FileDeleted_DPNE_r holds the last candidate looked at, after
            // StringEnvironValuesGet, even when nothing was deleted, and FileFound_r turns true as
            // soon as an existing file is seen. Example: with "a" missing and "b" present, "b" is
            // deleted and the call returns true with FileDeleted_DPNE_r set to "b".
            FileFound_r = false;
            foreach (string FileTemp_DPNE_p in Files_DPNE_p)
            {
                try
                {
                    FileDeleted_DPNE_r = JF_ToolsString.StringEnvironValuesGet(FileTemp_DPNE_p);

                    if (FileDeleted_DPNE_r != "" && System.IO.File.Exists(FileDeleted_DPNE_r))
                    {
                        FileFound_r = true;
                        System.IO.File.Delete(FileDeleted_DPNE_r);
                        if (!System.IO.File.Exists(FileDeleted_DPNE_r))
                        {
                            return true;
                        }
                    }

                }
                catch (Exception ex)
                {

                    // An exception before any file was found moves on to the next candidate; once
                    // a file has been found, an exception ends the search with false.
                    if (FileFound_r)
                    {
                        return false;
                    }
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Each line gets a CRLF after it, the last one included, and the text is written by
        /// WriteAllText with the given append flag and encoding; on failure the returned object
        /// carries false and the exception.
        /// </summary>
        public static JF_Return_cls StringListWriteToFile(List<string> StringList_p, string File_DPNE, bool append, System.Text.Encoding encoding_p)
        {
            JF_Return_cls return_p_lo = new JF_Return_cls();

            try
            {
                string Containt_txt = "";
                foreach (string Zeile_txt in StringList_p)
                {
                    Containt_txt = Containt_txt + Zeile_txt + "\r\n";
                }

                Containt_txt.TrimEnd(new char[] { '\r', '\n' });

                My.MyProject.Computer.FileSystem.WriteAllText(  File_DPNE,  Containt_txt,  append,  encoding_p);

            }
            catch (Exception ex)
            {
                return_p_lo.ReturnBol = false;
                return_p_lo.Ex = ex;
            }

            return return_p_lo;

        }


        #region dir

        /// <summary>
        /// Sets or clears the bits of attributes_p on every file below Dir_DP_p, subfolders
        /// included. Example: a file marked ReadOnly and Archive, with SetAttr false and ReadOnly,
        /// ends up Archive only. A file whose attributes would not change is not written. A failure
        /// on one file is stored in Result.Ex and the loop goes on, so only the last failure
        /// remains.
        /// </summary>
        public static JF_Return_cls DirAllFilesEditAttr(string Dir_DP_p, bool SetAttr, System.IO.FileAttributes attributes_p)
        {

            var Result = new JF_Return_cls();
            var AllFiles_col = JF_ToolsFile.FileFindAllFilesInSubDir(Dir_DP_p, new string[] { "*.*" }, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);

            // FileFindAllFilesInSubDir returns null for a missing folder, for no files or for a
            // failed listing; all three return the new, unchanged result.
            if (AllFiles_col == null)
            {
                return Result;
            }

            foreach (string File_DPNE_lp in AllFiles_col)
            {
                try
                {


                    var oldAttr = System.IO.File.GetAttributes(File_DPNE_lp);
                    System.IO.FileAttributes NewAttr;
                    if (SetAttr)
                    {
                        NewAttr = oldAttr | attributes_p;
                    }
                    else
                    {
                        NewAttr = oldAttr & ~attributes_p;
                    }

                    if (oldAttr != NewAttr)
                    {
                        System.IO.File.SetAttributes(File_DPNE_lp, NewAttr);
                    }
                }
                catch (Exception ex)
                {
                    Result.Ex = ex;
                }

            }


            return Result;
        }

        /// <summary>
        /// Copies sourcePath_p into destinationPath_p folder by folder, creating target folders as
        /// needed and leaving out files that FileCopySnyc finds unchanged. Names are matched with
        /// unanchored regular expressions: the exclude pattern applies to files and folders, the
        /// include pattern only to files.
        /// </summary>
        public static JF_Return_cls DirCopyUpdate(string sourcePath_p, string destinationPath_p, string IncludeFilesRegex_p = null, string ExcludeFilesOrDirsRegex_p = null, bool ChkFileSize_p = true, bool ChkFileLastWriteTime_p = true)
        {
            JF_Return_cls returnObj_lo = new JF_Return_cls();

            try
            {
                System.IO.DirectoryInfo sourceDirectory = new System.IO.DirectoryInfo(sourcePath_p);
                if (returnObj_lo.ResultIsEverythingOk == false)
                {
                    return returnObj_lo;
                }

                // The default include pattern can match zero characters, so Match succeeds for
                // every name and all files are included.
                if (IncludeFilesRegex_p == null|IncludeFilesRegex_p == "")
                {
                    IncludeFilesRegex_p = "[a-zA-Z0-9_ ]*";
                }
                System.Text.RegularExpressions.Regex IncludeFilesRegex_lo = null;
                if (IncludeFilesRegex_lo == null)
                {
                    IncludeFilesRegex_lo = new System.Text.RegularExpressions.Regex(IncludeFilesRegex_p);
                }



                // An empty exclude pattern means no exclusion.
                if (ExcludeFilesOrDirsRegex_p == "")
                {
                    ExcludeFilesOrDirsRegex_p = null;
                }

                System.Text.RegularExpressions.Regex ExcludeFilesOrDirsRegex_lo = null;

                if (ExcludeFilesOrDirsRegex_p != null)
                {
                    ExcludeFilesOrDirsRegex_lo = new System.Text.RegularExpressions.Regex(ExcludeFilesOrDirsRegex_p);
                }



                // The target folder is created before the source is listed, so every source folder
                // that is not excluded gets a target folder, even if no file in it passes the
                // include pattern, and a missing source still leaves an empty target behind.
                if (System.IO.Directory.Exists(destinationPath_p) == false)
                {
                    System.IO.Directory.CreateDirectory(destinationPath_p);
                }

                // Only direct children are listed; deeper levels are handled by the recursive
                // call.
                var subItems = sourceDirectory.GetFileSystemInfos();

                foreach (System.IO.FileSystemInfo copyObj_p_loop in subItems)
                {
                    // Because Match is unanchored, the pattern "tmp" excludes both the file
                    // "a.tmp" and the folder "tmpfiles".
                    if (ExcludeFilesOrDirsRegex_p != null && ExcludeFilesOrDirsRegex_lo.Match(copyObj_p_loop.Name).Success == true)
                    {
                        continue;
                    }

                    var match = IncludeFilesRegex_lo.Match(copyObj_p_loop.Name);

                    string copyObj_p_loop_Target_txt = System.IO.Path.Combine(destinationPath_p, copyObj_p_loop.Name);

                    if (copyObj_p_loop is System.IO.FileInfo)
                    {
                        if (match.Success == true)
                        {
                            // returnObj_lo takes each copied file's result until a copy fails;
                            // a failure, here or in a subfolder, reaches the caller.
                            JF_Return_cls fileResult_lo = FileCopySnyc(copyObj_p_loop.FullName, copyObj_p_loop_Target_txt, ChkFileSize_p, ChkFileLastWriteTime_p);
                            if (returnObj_lo.ResultIsEverythingOk)
                            {
                                returnObj_lo = fileResult_lo;
                            }
                        }
                    }
                    else
                    {
                        // Dir Kopeien
                        JF_Return_cls subResult_lo = DirCopyUpdate(copyObj_p_loop.FullName, copyObj_p_loop_Target_txt, IncludeFilesRegex_p, ExcludeFilesOrDirsRegex_p, ChkFileSize_p, ChkFileLastWriteTime_p);
                        if (subResult_lo.ResultIsEverythingOk == false)
                        {
                            returnObj_lo = subResult_lo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-file copies, such as a missing source folder or an
                // invalid pattern, is stored on the current result.
                returnObj_lo.Ex = ex;
            }
            return returnObj_lo;
        }

        /// <summary>
        /// Copies one file unless the target exists and passes the enabled checks. Example: a
        /// source and target both 100 bytes long with equal write times are left alone, while a
        /// 90-byte target is overwritten. With both checks off an existing target always counts as
        /// matching, so it is never overwritten.
        /// </summary>
        public static JF_Return_cls FileCopySnyc(string Source_DPNE_p, string Target_DPNE_p, bool ChkFileSize_p = true, bool ChkFileLastWriteTime_p = true)
        {
            JF_Return_cls returnObj_p_lo = new JF_Return_cls();

            try
            {
                if (System.IO.File.Exists(Target_DPNE_p) == true)
                {
                    var SfileInfo_lo = new System.IO.FileInfo(Source_DPNE_p);

                    var fileInfoTarget_lo = new System.IO.FileInfo(Target_DPNE_p);

                    bool CompareOk_lp = true;

                    if (ChkFileSize_p == true)
                    {
                        CompareOk_lp = SfileInfo_lo.Length == fileInfoTarget_lo.Length;
                    }
                    // == binds tighter than &, so the write time is compared only when the size
                    // matched or was not checked.
                    if (CompareOk_lp & ChkFileLastWriteTime_p == true)
                    {
                        CompareOk_lp = DateTime.Compare(SfileInfo_lo.LastWriteTime, fileInfoTarget_lo.LastWriteTime) == 0;
                    }

                    if (CompareOk_lp == true)
                    {
                        // –wenn size und Datum übereinstimmen der Kopiervorgang nicht starten 
                        return returnObj_p_lo;
                    }


                    System.IO.File.Copy(Source_DPNE_p, Target_DPNE_p, true);
                    returnObj_p_lo.ResultBol = true;

                }
                else
                {
                    // With no target yet a plain copy runs; the target's folder must already
                    // exist, which DirCopyUpdate ensures.
                    System.IO.File.Copy(Source_DPNE_p, Target_DPNE_p);
                    returnObj_p_lo.ResultBol = true;
                }
            }
            catch (Exception ex)
            {
                returnObj_p_lo.Ex = ex;
            }

            return returnObj_p_lo;


        }



        /// <summary>
        /// Deletes a folder with everything in it; a folder that does not exist counts as success.
        /// If the first attempt fails, ReadOnly is cleared on every file below it and the deletion
        /// is tried again. Ex keeps the last exception unless the retry succeeded.
        /// </summary>
        public static JF_Return_cls DirDelete(string Dir_DP_p, Microsoft.VisualBasic.FileIO.RecycleOption FileIO_RecycleOption_p)
        {

            var Result = new JF_Return_cls();
            if (My.MyProject.Computer.FileSystem.DirectoryExists(Dir_DP_p) == false)
            {
                Result.ReturnBol = true;
                return Result;
            }

            try
            {
                My.MyProject.Computer.FileSystem.DeleteDirectory(Dir_DP_p, Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.DeleteAllContents);
                Result.ReturnBol = true;
                return Result;
            }
            catch (Exception ex)
            {
                Result.ExUp = true;
                Result.Ex = ex;

                // um unzugängliche Dirs immer zu löschen
            }

            try
            {
                // Only files lose their ReadOnly bit here; the attributes of the folders stay as
                // they are.
                DirAllFilesEditAttr(Dir_DP_p, false, System.IO.FileAttributes.ReadOnly);


                My.MyProject.Computer.FileSystem.DeleteDirectory(Dir_DP_p, Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.DeleteAllContents);

                Result.ResetResultValuesToOk();
            }
            catch (Exception ex)
            {
                Result.ExUp = true;
                Result.Ex = ex;

            }

            // Existence alone decides ReturnBol, so a retry that threw but still removed the
            // folder reports true, with its exception kept in Ex.
            if (My.MyProject.Computer.FileSystem.DirectoryExists(Dir_DP_p) == false)
            {
                Result.ReturnBol = true;
            }
            else
            {
                Result.ReturnBol = false;
            }

            return Result;
        }
        public static JF_Return_cls DirCreate(string Dir_DP)
        {
            var Result = new JF_Return_cls();
            // An existing folder counts as success without any change on disk; a failed creation
            // stores the exception and leaves ReturnBol as the new object set it.
            if (My.MyProject.Computer.FileSystem.DirectoryExists(Dir_DP) == false )
            {
                try
                {
                    My.MyProject.Computer.FileSystem.CreateDirectory(Dir_DP);
                    Result.ReturnBol = true;
                }
                catch (Exception ex)
                {
                    Result.Ex = ex;
                }
            }

            else
            {
                Result.ReturnBol = true;
            }

            return Result;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="DirToCreate_p"></param>
        /// <param name="DirStaticVar_pr">
        /// With Static: static declaration since it saves
        /// the value between method calls</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string DirCheckCreate_DP(string DirToCreate_p, ref string DirStaticVar_pr)
        {
            // Caches the last folder created in the caller's ref string, so repeated calls with
            // the same folder skip the file system. The cache is first set to "UNK-" plus the
            // current time and is replaced by DirToCreate_p only when DirCreate reports success;
            // on failure that marker is returned, so callers compare the return value with
            // DirToCreate_p, and the next call with the same folder tries again.
            if (DirToCreate_p != DirStaticVar_pr)
            {
                DirStaticVar_pr = "UNK-" + DateAndTime.Now.ToString();
                if (DirCreate(DirToCreate_p).ResultIsEverythingOk )
                {
                    DirStaticVar_pr = DirToCreate_p;
                }
            }
            return DirStaticVar_pr;
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="DirToCheck_p"></param>
        /// <param name="DirStaticVar_pr">
        /// With Static: static declaration since it saves
        /// the value between method calls</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool DirCheckExist_DP(string DirToCheck_p, ref string DirStaticVar_pr, ref bool DirCheckExist_DP_r, bool RedoCheck_p = false)
        {
            // Caches the existence test per folder in the caller's two ref variables: a call with
            // the same folder returns the stored answer without touching the disk, even if the
            // folder was created or removed in the meantime, unless RedoCheck_p is true.
            if (RedoCheck_p | DirToCheck_p != DirStaticVar_pr)
            {
                DirStaticVar_pr = DirToCheck_p;
                DirCheckExist_DP_r = System.IO.Directory.Exists(DirToCheck_p);
            }

            return DirCheckExist_DP_r;
        }

        #endregion
        //' FileNameForbiddenCharRemove
        #region
        public static string FileNameRemoveForbiddenChars(string FileName_DPNE_p, string ReplaceString_p = "_") 
        // hex not ok for all languages
        {

            var ret_obj = new StringBuilder();

            // Keeps only ASCII digits, letters, '_', '.' and '-' and replaces every other
            // character with ReplaceString_p, which may be longer than one character or empty.
            // Separators are replaced as well, so a name, not a path, should be passed: "C:\a
            // b.txt" becomes "C__a_b.txt". Null or empty input gives "".
            if (string.IsNullOrEmpty(FileName_DPNE_p)) return "";
            foreach (char strChar_in in FileName_DPNE_p)
            {
                int byt = Strings.Asc(strChar_in);
                //0-9 (ASCII 48-57)
                //A-Z (ASCII 65-90)
                //a-z (ASCII 97-122)
                //_   (ASCII 95)
                //. (period)  (ASCII 46)
                //- (hyphen)  (ASCII 45)
                if ((byt >= 48 & byt <= 57) | (byt >= 65 & byt <= 90) | (byt >= 97 & byt <= 122) | byt == 95 | byt == 46 | byt == 45)
                {
                    ret_obj.Append(strChar_in);
                }
                else
                {
                    ret_obj.Append(ReplaceString_p);
                }

            }

            return ret_obj.ToString();
        }
        public static string FileNameRemoveForbiddenChars_REV2017_03(string FileName_DPNE_p, string ReplaceString_p = "_")
        // hex not ok for all languages
        {

            var ret_obj = new StringBuilder();
            var reaplacedChars_lo = new StringBuilder();

            // Same filter as FileNameRemoveForbiddenChars, plus a record of what was replaced:
            // after the name come "_$0x" and the Strings.Asc code of each replaced character as at
            // least two hex digits, in order. Example: "a b" becomes "a_b_$0x20", and a name with
            // nothing replaced gets no suffix.
            if (string.IsNullOrEmpty(FileName_DPNE_p)) return "";
            foreach (char strChar_in in FileName_DPNE_p)
            {
                int byt = Strings.Asc(strChar_in);
                //0-9 (ASCII 48-57)
                //A-Z (ASCII 65-90)
                //a-z (ASCII 97-122)
                //_   (ASCII 95)
                //. (period)  (ASCII 46)
                //- (hyphen)  (ASCII 45)
                if ((byt >= 48 & byt <= 57) | (byt >= 65 & byt <= 90) | (byt >= 97 & byt <= 122) | byt == 95 | byt == 46 | byt == 45)
                {
                    ret_obj.Append(strChar_in);
                }
                else
                {
                    ret_obj.Append(ReplaceString_p);
                    reaplacedChars_lo.Append(byt.ToString("X2"));
                }

            }
            if (reaplacedChars_lo.Length > 0)
            {
                ret_obj.Append("_$0x").Append(reaplacedChars_lo);
            }

            return ret_obj.ToString();
        }



        #endregion
    }
}
