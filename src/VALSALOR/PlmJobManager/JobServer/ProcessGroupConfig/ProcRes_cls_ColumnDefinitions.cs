/*
 * Defines the settings for derived result columns. Each ColumnDefinition names a source column,
 * turns its search settings into a regular expression plus a replacement template, and carries a
 * list of ColumnDefinitionCellFormat entries. Each entry builds its own regex from substring,
 * wildcard or regex input and pairs it with two colours. Both pattern classes cache the strings
 * they build and reset the cache from every setter that feeds the build, sharing
 * EscapeRegExControlChars to make user text literal. ResultColumnDefinitions_Editor_cls lets a
 * property grid edit a ColumnDefinitions list in a modal dialog that receives the extension and
 * directory held in CollectionEditorConsts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using VALSALOR.Tools.OrderedPropertyGrid;
using System.Linq;

namespace VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig
{
    /// <summary>
    /// The default directory is a mutable static field, so whatever value it holds when the dialog
    /// opens is what ResultColumnDefinitions_Editor_cls passes on.
    /// </summary>
    public class CollectionEditorConsts
    {
        public const string procStatExtention_E = ".jsProcStatusDef";
        public const string resColDefExtention_E = ".jsProcResultColDef";
        public const string ObjectTypeDefExtention_E = ".jsObjectTypeDef";
        public static string CollectionEditorDefaultSettingsDir_DP = "";
    }

    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class ColumnDefinition
    {
        public enum ColumnTypes
        {
            StringType = 0,
            IntegerType = 1,
            DecimalType = 2
        }
        public enum ColumnMatchingPatternType
        {
            /// <summary>
            /// A [Category:Result] ConentMatching in the ProcessResultMsg, the new cell will contain the text after the colon
            /// </summary>
            ResultCategoryMatch = 0,
            /// <summary>
            /// A RegularExpression
            /// </summary>
            RegularExpression = 1
        }
        #region fields
        private string _SourceColumnKey;
        private bool _Activ;
        private string _ColumnHeader;
        private ColumnTypes _ColumnType;
        private ColumnMatchingPatternType MatchingPatternType_lp;
        private bool _MatchCaseSensitive;
        private string SearchPattern_lp;
        private string Replacement_lp;
        /// <summary>
        /// Caches for the built pattern and replacement; null means not built yet, and each setter
        /// that changes an input of a build sets the matching cache back to null.
        /// </summary>
        private string resultingRegExPatternCache;
        private string resultingReplacementCache;
        private ColumnDefinitionCellFormats _CellFormats;

        #endregion
        /// <summary>
        /// Backing fields are set to empty before any property setter runs, so the setters and
        /// getters never meet a null search text while the object is built; a new definition reads
        /// ProcessResultMsg in ResultCategoryMatch mode with empty search and replacement.
        /// </summary>
        public ColumnDefinition()
        {
            this.SearchPattern_lp = string.Empty;
            this.Replacement_lp = string.Empty;

            this.resultingRegExPatternCache = null;
            this.resultingReplacementCache = null;

            this.SourceColumnKey = "ProcessResultMsg";
            this.ColumnHeader = "P.Res.";
            this.MatchingPatternType = ColumnMatchingPatternType.ResultCategoryMatch;
            this.MatchCaseSensitive = false;
            this.SearchPattern = "";
            this.Replacement = "";
            this.CellFormats = new ColumnDefinitionCellFormats();
            this.ColumnType = ColumnDefinition.ColumnTypes.StringType;
            this.Activ = true;
        }

        #region String properties

        [PropertyOrder(10)]
        [CategoryAttribute("Column Properties"), Description("The Key of the source column\r\n#Doc: Col1: ProcessResultMsg Col2: ProcessResultExtendedData")]
        public string SourceColumnKey
        {
            get { return this._SourceColumnKey; }
            set { this._SourceColumnKey = value; }
        }
        [PropertyOrder(11)]
        [CategoryAttribute("Column Properties"), Description("is Activ")]
        public bool Activ
        {
            get { return this._Activ; }
            set { this._Activ = value; }
        }

        [PropertyOrder(12)]
        [CategoryAttribute("Column Properties"), Description("The header caption of the new column")]
        public string ColumnHeader
        {
            get { return this._ColumnHeader; }
            set { this._ColumnHeader = value; }
        }

        [PropertyOrder(13)]
        [CategoryAttribute("Column Properties"), Description("The type of the column")]
        public ColumnTypes ColumnType
        {
            get { return this._ColumnType; }
            set { this._ColumnType = value; }
        }
        #endregion
        #region Content Settings

        [PropertyOrder(15)]
        [CategoryAttribute("Content Settings"), Description("Select the ContentMatchingPattern Type to be used.")]
        public ColumnMatchingPatternType MatchingPatternType
        {
            get
            {
                return this.MatchingPatternType_lp;
            }
            set
            {
                // Check for a change in Property to avoid writing wrongly built settings
                if (this.MatchingPatternType_lp == ColumnMatchingPatternType.ResultCategoryMatch
                    && value == ColumnMatchingPatternType.RegularExpression
                    && !string.IsNullOrEmpty(this.SearchPattern))
                {
                    // Reads the category-mode regex built from the current search text, e.g.
                    // Status gives .*\[Status:(?<result>.*?)\].*, and stores it as the literal
                    // search, so matching behaves the same after the switch; the next line stores
                    // ${result} the same way.
                    this.SearchPattern = ResultingRegExPattern;
                    this.Replacement = ResultingReplacement ;
                }
                // Both caches are cleared here, as they are built from the current type.
                this.resultingRegExPatternCache = null;
                this.resultingReplacementCache = null;
                // Assigned last because the conversion above must build its strings while the type
                // is still ResultCategoryMatch; switching back to ResultCategoryMatch does no
                // conversion and treats the stored text as a category name again.
                this.MatchingPatternType_lp = value;
            }
        }

        [PropertyOrder(16)]
        [CategoryAttribute("Content Settings"), Description("If true, the matching will be done respecting the case sesitivity.")]
        public bool MatchCaseSensitive
        {
            // Not part of either built string, so changing it resets no cache.
            get { return this._MatchCaseSensitive; }
            set { this._MatchCaseSensitive = value; }
        }

        [PropertyOrder(30)]
        [CategoryAttribute("Content Settings"), Description("Regular expression which will be applied to the content of the source column cell")]
        public string SearchPattern
        {
            get
            {
                return this.SearchPattern_lp;
            }
            set
            {
                // The regex is built from this text, so its cache is dropped; the replacement
                // cache stays because neither mode builds the replacement from SearchPattern.
                this.resultingRegExPatternCache = null;
                this.SearchPattern_lp = value;
            }
        }




        [PropertyOrder(40)]
        [CategoryAttribute("Content Settings"), Description("Template for the new cells content containing replacement patterns from the RegEx")]
        public string Replacement
        {
            get
            {
                return this.Replacement_lp;
            }
            set
            {
                // Only the replacement cache depends on this text, and only in RegularExpression
                // mode.
                this.resultingReplacementCache = null;
                this.Replacement_lp = value;
            }
        }


        
             


        [PropertyOrder(44)]
        [CategoryAttribute("Content Settings"), Description("Regular expression which will be applied to the content of the source column cell.")]
        [System.Xml.Serialization.XmlIgnore()]
        public string ResultingRegExPattern
        {
            // Built on the first read after a reset and reused until a setter nulls the cache;
            // XmlIgnore keeps this derived text out of XML.
            get
            {
                if (this.resultingRegExPatternCache == null)
                {
                    this.resultingRegExPatternCache = BuildRegExPattern();
                }
                return this.resultingRegExPatternCache;
            }
        }

        /// <summary>
        /// Category mode escapes the search text, * and ? included, so it is matched literally
        /// inside [name:...]; the lazy result group stops at the first closing bracket, e.g. search
        /// Code on a [Code:42] [X:1] captures 42. RegularExpression mode uses the text unchanged,
        /// and an undefined enum value gives an empty pattern.
        /// </summary>
        private string BuildRegExPattern()
        {
            switch (this.MatchingPatternType)
            {
                case ColumnMatchingPatternType.ResultCategoryMatch:
                    return ".*\\[" + ColumnDefinitionCellFormat.EscapeRegExControlChars(SearchPattern, true) + ":(?<result>.*?)\\].*";
                case ColumnMatchingPatternType.RegularExpression:
                    return this.SearchPattern;
                default:
                    return string.Empty;
            }

        }
        
        
        [PropertyOrder(46)]
        [CategoryAttribute("Content Settings"), Description("Template for the new cells content containing replacement patterns from the RegEx.")]
        [System.Xml.Serialization.XmlIgnore()]
        public string ResultingReplacement
        {
            get
            {
                if (this.resultingReplacementCache == null)
                {
                    this.resultingReplacementCache = BuildReplacement();
                }
                return this.resultingReplacementCache;
            }
        }

        /// <summary>
        /// Category mode always yields the named-group reference ${result}, so a match is replaced
        /// by the captured text alone; RegularExpression mode passes Replacement through, and an
        /// undefined enum value gives an empty string.
        /// </summary>
        private string BuildReplacement()
        {
            switch (this.MatchingPatternType)
            {
                case ColumnMatchingPatternType.ResultCategoryMatch:
                    return "${result}";
                case ColumnMatchingPatternType.RegularExpression:
                    return this.Replacement;
                default:
                    return string.Empty;
            }
        }


        #endregion
        #region Formatting


        [PropertyOrder(50)]
        [CategoryAttribute("Formatting"), Description("Format definitions for the cells based on the content")]
        public ColumnDefinitionCellFormats CellFormats
        {
            get { return this._CellFormats; }
            set { this._CellFormats = value; }
        }


        #endregion

        /// <summary>
        /// Labels the definition as source and header, e.g. [ProcessResultMsg] -&gt; [P.Res.] for a
        /// new one.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0}] -> [{1}]", this.SourceColumnKey, this.ColumnHeader);
        }
    }

    public class ResultColumnDefinitions_Editor_cls : UITypeEditor
    {
        public ResultColumnDefinitions_Editor_cls()
        {
        }

        /// <summary>
        /// On OK the dialog's items are copied one by one into a new ColumnDefinitions, so the
        /// result has that derived type although ValueGet is only cast to
        /// List&lt;ColumnDefinition&gt;; on cancel the original object is returned.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ColumnDefinitions newSettings = new ColumnDefinitions();
            // value has to be a List<ColumnDefinition>, which ColumnDefinitions is; the dialog
            // works on the CloneObject result, not on value.
            List<ColumnDefinition> Settings = (List<ColumnDefinition>)VALSALOR.Tools.JF_Tools.CloneObject(value);

            JFCollectionEditor.JFCollectionEditorForm collectionEditorForm = new JFCollectionEditor.JFCollectionEditorForm();
            collectionEditorForm.JFCollectionEditorInitialize<ColumnDefinition>(Settings, CollectionEditorConsts.resColDefExtention_E, CollectionEditorConsts.CollectionEditorDefaultSettingsDir_DP, "", false, false, false);
            if (collectionEditorForm.ShowDialog() == DialogResult.OK)
            {
                Settings = (List<ColumnDefinition>)collectionEditorForm.ValueGet();
                foreach (ColumnDefinition TmpRes_ena in Settings)
                {
                    newSettings.Add(TmpRes_ena);
                }
            }
            else
            {
                newSettings = (ColumnDefinitions)value;
            }

            collectionEditorForm.Dispose();
            // The base implementation returns the object it is given, so newSettings is what the
            // grid receives.
            return base.EditValue(context, provider, newSettings);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            UITypeEditorEditStyle Style_l;
            Style_l = UITypeEditorEditStyle.Modal;
            return Style_l;
        }
    }

    /// <summary>
    /// Named list type for the editor and serialization; it adds nothing to
    /// List&lt;ColumnDefinition&gt;.
    /// </summary>
    [Serializable()]
    public class ColumnDefinitions : System.Collections.Generic.List<ColumnDefinition>
    { }

    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class ColumnDefinitionCellFormat
    {
        public enum CellFormatPatternType
        {
            /// <summary>
            /// A Part of the content to match.
            /// </summary>
            Substring = 0,
            /// <summary>
            /// Widecards are * and ?. * means any string, ? means any charecter.
            /// </summary>
            Wildcard = 1,
            /// <summary>
            /// A RegularExpression
            /// </summary>
            RegularExpression = 2
        }
        #region fields
        private CellFormatPatternType MatchingPatternType_lp;
        private bool _MatchCaseSensitive;
        private string ContentMatchingPattern_lp;
        /// <summary>
        /// null until built, and cleared whenever the pattern type or the pattern text changes.
        /// </summary>
        private string resultingRegExPatternCache;
        private Color _ForegroundColor;
        private Color _BackgroundColor;
        #endregion

        /// <summary>
        /// A new format is a Substring match on OK, giving the pattern .*OK.*, drawn black on light
        /// green.
        /// </summary>
        public ColumnDefinitionCellFormat()
        {
            this.resultingRegExPatternCache = null;
            this.MatchingPatternType = CellFormatPatternType.Substring;
            this.MatchCaseSensitive = false;
            this.ContentMatchingPattern = "OK";
            this.ForegroundColor = Color.Black;
            this.BackgroundColor = Color.LightGreen;
        }

        [PropertyOrder(5)]
        [CategoryAttribute("Content Matching"), Description("Select the ContentMatchingPattern Type to be used.")]
        public CellFormatPatternType MatchingPatternType
        {
            get
            {
                return this.MatchingPatternType_lp;
            }
            set
            {
                this.resultingRegExPatternCache = null;
                this.MatchingPatternType_lp = value;
            }
        }
        [PropertyOrder(6)]
        [CategoryAttribute("Content Matching"), Description("If true, the matching will be done respecting the case sesitivity.")]
        public bool MatchCaseSensitive
        {
            get { return this._MatchCaseSensitive; }
            // Not used when the pattern is built, so it leaves the cache alone.
            set { this._MatchCaseSensitive = value; }
        }


        [PropertyOrder(10)]
        [CategoryAttribute("Content Matching"), Description("Substring, Wildcard or Regular expression which will be matched to the cells text. The format will be applied if the pattern matches.")]
        public string ContentMatchingPattern
        {
            get
            {
                return this.ContentMatchingPattern_lp;
            }
            set
            {
                this.resultingRegExPatternCache = null;
                this.ContentMatchingPattern_lp = value;
            }
        }


        [PropertyOrder(15)]
        [CategoryAttribute("Content Matching"), Description("The regular expression which will be finally used for the pattern matching.")]
        [System.Xml.Serialization.XmlIgnore()]
        public string ResultingRegExPattern
        {
            get
            {
                if (this.resultingRegExPatternCache == null)
                {
                    this.resultingRegExPatternCache = BuildRegExPattern();
                }
                return this.resultingRegExPatternCache;
            }
        }

        /// <summary>
        /// Substring wraps the fully escaped text in .*, e.g. OK gives .*OK.*. Wildcard escapes all
        /// but * and ?, then turns * into .* and ? into ., e.g. A*.log gives A.*\.log; this works
        /// because escaping never inserts either character. RegularExpression uses the text as
        /// written, and an undefined type gives an empty pattern.
        /// </summary>
        private string BuildRegExPattern()
        {
            StringBuilder RegExPatternBuilder = new StringBuilder();

            switch (this.MatchingPatternType)
            {
                case CellFormatPatternType.Substring:
                    RegExPatternBuilder.Append(".*").Append(EscapeRegExControlChars(this.ContentMatchingPattern, true)).Append(".*");
                    break;

                case CellFormatPatternType.Wildcard:
                    RegExPatternBuilder.Append(EscapeRegExControlChars(this.ContentMatchingPattern))
                        .Replace("*", ".*")
                        .Replace("?", ".");
                    break;

                case CellFormatPatternType.RegularExpression:
                    RegExPatternBuilder.Append(this.ContentMatchingPattern);
                    break;
            }
            return RegExPatternBuilder.ToString();
        }

        /// <summary>
        /// Backslash is doubled first; if it came later it would also double the backslashes just
        /// added for other characters, so a.b would end as a\\.b instead of a\.b. Capacity is twice
        /// the length because each character gains at most one backslash. Without
        /// includingWildcards, * and ? stay raw for the caller to translate. input must not be
        /// null, since input.Length then throws NullReferenceException.
        /// </summary>
        internal static string EscapeRegExControlChars(string input, bool includingWildcards = false)
        {
            StringBuilder EscapedString = new StringBuilder(input.Length * 2);
            EscapedString.Append(input);
            EscapedString = EscapedString
                .Replace(@"\", @"\\")
                .Replace(@"^", @"\^")
                .Replace(@"$", @"\$")
                .Replace(@"(", @"\(")
                .Replace(@")", @"\)")
                .Replace(@"[", @"\[")
                .Replace(@"]", @"\]")
                .Replace(@"{", @"\{")
                .Replace(@"}", @"\}")
                .Replace(@"|", @"\|")
                .Replace(@".", @"\.")
                .Replace(@",", @"\,")
                .Replace(@"+", @"\+")
                .Replace(@"-", @"\-");
            if (includingWildcards)
            {
                EscapedString = EscapedString
                    .Replace(@"*", @"\*")
                    .Replace(@"?", @"\?");
            }
            return EscapedString.ToString();
        }


        /// <summary>
        /// Color values are kept out of XML here and round-trip instead through the hidden
        /// ForegroundColorHtml and BackgroundColorHtml strings below.
        /// </summary>
        [PropertyOrder(20)]
        [CategoryAttribute("Cell Format"), Description("The foreground color of this format definition.")]
        [System.Xml.Serialization.XmlIgnore()]
        public Color ForegroundColor
        {
            get { return this._ForegroundColor; }
            set { this._ForegroundColor = value; }
        }
        [PropertyOrder(30)]
        [CategoryAttribute("Cell Format"), Description("The background color of this format definition.")]
        [System.Xml.Serialization.XmlIgnore()]
        public Color BackgroundColor
        {
            get { return this._BackgroundColor; }
            set { this._BackgroundColor = value; }
        }


        /// <summary>
        /// Serializable string form of ForegroundColor, hidden from the grid; ColorTranslator
        /// writes an HTML colour name or #RRGGBB and FromHtml parses it back on load.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public string ForegroundColorHtml
        {
            get
            {
                return System.Drawing.ColorTranslator.ToHtml(this.ForegroundColor);
            }
            set
            {
                this.ForegroundColor = System.Drawing.ColorTranslator.FromHtml(value);
            }
        }
        /// <summary>
        /// Same round trip as ForegroundColorHtml, for BackgroundColor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public string BackgroundColorHtml
        {
            get
            {
                return System.Drawing.ColorTranslator.ToHtml(this.BackgroundColor);
            }
            set
            {
                this.BackgroundColor = System.Drawing.ColorTranslator.FromHtml(value);
            }
        }



        /// <summary>
        /// Lists pattern and colour names, e.g. [OK] = Black on LightGreen for a new format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0}] = {1} on {2}", this.ContentMatchingPattern, this.ForegroundColor.Name, this.BackgroundColor.Name);
        }
    }

    /// <summary>
    /// Ordered list held by ColumnDefinition.CellFormats.
    /// </summary>
    [Serializable()]
    public class ColumnDefinitionCellFormats : System.Collections.Generic.List<ColumnDefinitionCellFormat>
    { }

}
