/*
 * Reads a file of "NAME =" header lines, each followed by a parenthesised connection body, into a
 * list of named entries, and answers lookups by name. TnsNamesOra_cls owns a file-processing
 * object whose path is set through tnsNames_Ora_DPNE. Every assignment to that property re-reads
 * the file and rebuilds TnsItems through TnsItemsParse. TnsItem and TnsItemCopy then search that
 * list. TnsItem_cls carries one entry, with a flag telling whether its body was read to a balanced
 * end.
 */
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using System;
using Microsoft.VisualBasic.CompilerServices;
namespace VALSALOR.Tools.JF_Ora
{
    public class TnsItem_cls
    {
        private string TnsName_lp;
        private string TnsConnection_lp;
        private bool TnsItemParseOK_lp;
        /// <summary>
        /// The constructor goes through RestetToDefaultValue, so the properties start as empty
        /// strings and false rather than null.
        /// </summary>
        public TnsItem_cls()
        {
            RestetToDefaultValue();
        }

        /// <summary>
        /// TnsItemCopy also calls this to clear the caller's object before copying, so no value
        /// from an earlier entry survives.
        /// </summary>
        public void RestetToDefaultValue()
        {
            TnsName = "";
            TnsConnection = "";
            TnsItemParseOK = false;
        }

        public string TnsName
        {
            get
            {
                return TnsName_lp;
            }

            set
            {
                TnsName_lp = value;
            }
        }

        public string TnsConnection
        {
            get
            {
                return TnsConnection_lp;
            }

            set
            {
                TnsConnection_lp = value;
            }
        }

        /// <summary>
        /// TnsItemsParse sets this only once the counts of '(' and ')' in the body are equal. An
        /// entry whose file ends before that point stays false.
        /// </summary>
        public bool TnsItemParseOK
        {
            get
            {
                return TnsItemParseOK_lp;
            }

            set
            {
                TnsItemParseOK_lp = value;
            }
        }

        public override string ToString()
        {
            return ("TnsName:["
                        + TnsName
                        + "] ParseOk:["
                        + TnsItemParseOK
                        + "] Connection:["
                        + TnsConnection + "]");
        }
    }

    public class TnsNamesOra_cls
    {
        private System.Collections.Generic.List<TnsItem_cls> TnsItems_lp;

        private JF_FileProcessing_cls tnsNames_Ora_JF_FileProcessing_Obj;

        /// <summary>
        /// The list must exist before the path is assigned, because the tnsNames_Ora_DPNE setter
        /// parses at once and fills TnsItems.
        /// </summary>
        public TnsNamesOra_cls(string tnsNames_Ora_DPNE_p)
        {
            TnsItems_lp = new System.Collections.Generic.List<TnsItem_cls>();
            // The object is created with an empty path; the real path is set on the next line
            // through the property.
            tnsNames_Ora_JF_FileProcessing_Obj = new JF_FileProcessing_cls("");
            this.tnsNames_Ora_DPNE = tnsNames_Ora_DPNE_p;
        }

        public System.Collections.Generic.List<TnsItem_cls> TnsItems
        {
            get
            {
                return TnsItems_lp;
            }

            set
            {
                TnsItems_lp = value;
            }
        }

        /// <summary>
        /// Returns the first entry whose name matches, ignoring case. When nothing matches, it
        /// returns a fresh entry with TnsName set to the searched name and TnsItemParseOK false, so
        /// callers test the flag rather than null.
        /// </summary>
        public TnsItem_cls TnsItem(string TnsItem_NameSearchFor_p)
        {
            TnsItem_cls TnsItem_R = new TnsItem_cls();
            foreach (TnsItem_cls TnsItem_Obj_lp in TnsItems)
            {
                if (string.Compare(TnsItem_Obj_lp.TnsName, TnsItem_NameSearchFor_p, true) == 0)
                {
                    TnsItem_R = TnsItem_Obj_lp;
                    break;
                }
            }

            // This also applies to a stored entry that is found but has TnsItemParseOK false: that
            // entry's TnsName is overwritten with the caller's spelling.
            if (! TnsItem_R.TnsItemParseOK)
            {
                TnsItem_R.TnsName = TnsItem_NameSearchFor_p;
            }
            return TnsItem_R;
        }

        /// <summary>
        /// Resets the object the caller passes, copies the looked-up entry's three values into it,
        /// and returns true only when the name was found and its body parsed to a balanced end. The
        /// object is changed in place and the reference is not replaced. A null argument fails at
        /// the reset call.
        /// </summary>
        public bool TnsItemCopy(string TnsItem_Name_p, ref TnsItem_cls TnsItem_Obj_p)
        {
            TnsItem_cls TnsItem_Out = new TnsItem_cls();
            TnsItem_Out = TnsItem(TnsItem_Name_p);
            TnsItem_cls TnsItem_Obj_p_arg = TnsItem_Obj_p;
            bool TnsItemCopy_R = TnsItem_Out.TnsItemParseOK;
            TnsItem_Obj_p_arg.RestetToDefaultValue();
            TnsItem_Obj_p_arg.TnsName = TnsItem_Out.TnsName;
            TnsItem_Obj_p_arg.TnsConnection = TnsItem_Out.TnsConnection;
            TnsItem_Obj_p_arg.TnsItemParseOK = TnsItem_Out.TnsItemParseOK;
            return TnsItemCopy_R;

        }

        public string tnsNames_Ora_DPNE
        {
            get
            {
                return tnsNames_Ora_JF_FileProcessing_Obj.FileDef.File_DPNE;
            }

            // Any assignment, even of the same path, triggers a full re-read and re-parse from
            // disk.
            set
            {
                tnsNames_Ora_JF_FileProcessing_Obj.FileDef.File_DPNE = value;
                TnsItemsParse();
            }
        }

        /// <summary>
        /// Works as a line-by-line state machine. A line ending in '=' opens an entry, and later
        /// lines are appended to its connection text until the '(' and ')' counts seen since the
        /// header are equal. Lines whose trimmed text starts with '#' are skipped, as are lines
        /// before the first header. For example, "DB1 =", "(DESCRIPTION=", "(ADDRESS=(HOST=h))",
        /// ")" give counts 1/0, 3/2, 3/3, so DB1 closes with the connection
        /// "(DESCRIPTION=(ADDRESS=(HOST=h)))".
        /// </summary>
        public void TnsItemsParse()
        {
            int _B_KlammerAuf = 0;
            int _B_KlammerZu = 0;
            bool _T_NewItem = true;
            bool _B_ParserRunning = false;
            int _i_item = -1;
            // Parsing starts from an empty list, so entries from a previously assigned file do not
            // remain.
            TnsItems.Clear();
            tnsNames_Ora_JF_FileProcessing_Obj.FileReadAllText();
            JF_FileProcessing_cls args_tnsNames_Ora_JF_FileProcessing_Obj = tnsNames_Ora_JF_FileProcessing_Obj;
            foreach (string _LINE in args_tnsNames_Ora_JF_FileProcessing_Obj.ListOfString_LinesWithOutEmpty_TextLines)
            {
                if (!_LINE.Trim().StartsWith("#"))
                {
                    // This test applies only while no entry is open; inside an unfinished body, a
                    // line ending in '=' is treated as body text. The name loses leading and
                    // trailing spaces and '=' characters, so "DB1 =" becomes "DB1".
                    if (_T_NewItem && _LINE.Trim().EndsWith("="))
                    {
                        _i_item = _i_item + 1;

                        TnsItems.Add(new TnsItem_cls());
                        TnsItems[_i_item].TnsName = _LINE.Trim(new char[] { ' ', '=' });
                        TnsItems[_i_item].TnsConnection = "";
                        _B_ParserRunning = true;
                        _T_NewItem = false;
                    }
                    else
                    if(_B_ParserRunning)
                    {
                        // A first body line with no parentheses leaves both counts at zero and
                        // therefore equal, so the entry closes on that line alone.
                        int iMax = _LINE.Length - 1;
                        for (int i = 0; i <= iMax; i++)
                        {
                            if (_LINE[i] == '(')
                            {
                                _B_KlammerAuf = _B_KlammerAuf + 1;
                            }
                            if (_LINE[i] == ')')
                            {
                                _B_KlammerZu = _B_KlammerZu + 1;
                            }
                        }

                        // Only spaces are removed from the body text; tabs inside a line stay.
                        TnsItems[_i_item].TnsConnection = TnsItems[_i_item].TnsConnection + _LINE.Trim().Replace(" ", "");
                        if (_B_KlammerAuf == _B_KlammerZu)
                        {
                            // Resetting the counters and flags here prepares the parser for the
                            // next header line.
                            TnsItems[_i_item].TnsItemParseOK = true;
                            _B_KlammerAuf = 0;
                            _B_KlammerZu = 0;
                            _T_NewItem = true;
                            _B_ParserRunning = false;
                        }
                    }
                }
            }
        }

        public void test()
        {
            var obj = new TnsItem_cls();
            TnsItemCopy("tc8wx", ref obj);
            foreach (var item in TnsItems)
            {
            }
        }
    }
}
