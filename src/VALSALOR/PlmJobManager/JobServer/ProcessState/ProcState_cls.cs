/*
 * Models process states for display and filtering. Each ProcState holds a name, a description, an
 * active flag and a kind. It gets its colors by passing itself to ProcStateColors.GetBy, which
 * picks a base color from the name's prefix or suffix, then applies the separator look and any
 * custom overrides. ProcStateCol is a separate name/description pair that compares by name,
 * ignoring case. ProcStates is a list that merges entries by case-insensitive name, skips inactive
 * ones and collapses runs of separators; IncludingCommon puts its two lazily built static lists of
 * common states ahead of the list's own entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using VALSALOR.Tools.OrderedPropertyGrid;

namespace VALSALOR.PlmJobManager.JobServer.ProcessState
{
    /// <summary>
    /// Identity is the name alone: two non-separator states with the same exact name are equal
    /// whatever their description, active flag or colors.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public class ProcState : IEquatable<ProcState>
    {
        /// <summary>
        /// The Name setter replaces any name whose trimmed text starts with "- - -" with this
        /// constant, so all separators share one stored name.
        /// </summary>
        public const string SeaparatorName = "- - - - - - - -";
        /// <summary>
        /// DisplayText and ToString show this instead of the stored name whenever the state is a
        /// separator.
        /// </summary>
        private const string SeaparatorDisplayName = "---------------------------------------";


        //----------------------------------
        public static ProcState Separator()
        {
            // Passing SeaparatorName through the constructor already makes the Name setter mark
            // the kind as separator; the explicit assignment sets it again directly.
            ProcState result = new ProcState(SeaparatorName);
            result.ProcStateKind = ProcStateKind.VisualSeparator;
            return result;
        }


        #region Ctor

        public ProcState()
            : this("")
        {
        }

        public ProcState(string name)
            : this(name, "")
        {
        }

        public ProcState(string name, string description)
        {
            // New states start active; ProcStates.AddProcStates drops any state whose Active is
            // false.
            Active = true;

            this.Name = name;
            this.Description = description;
        }
        #endregion



        #region Properties
        private string name_lp;
        [Category("Basic")]
        [PropertyOrder(10)]
        [Description("Process State (N,M,RUN)")]
        public string Name
        {
            get
            {
                return name_lp;
            }

            set
            {
                // A null value is stored as is. A value such as "  - - - x" becomes a separator
                // and its text is discarded in favour of SeaparatorName. Setting a normal name
                // afterwards does not reset the kind, because the else branch leaves the field
                // alone.
                if (value != null && value.Trim().StartsWith("- - -"))
                {
                    _procStateKindLp = ProcStateKind.VisualSeparator;
                    name_lp = SeaparatorName;
                }
                else
                {
                    name_lp = value;
                }
            }
        }

        private string description_lp;
        [Category("Basic")]
        [PropertyOrder(20)]
        [Description("The Description of the Process State")]
        public string Description
        {
            get
            {
                return description_lp;
            }

            set
            {
                description_lp = value;
            }
        }

        private ProcStateKind _procStateKindLp;
        [Category("Basic")]
        [PropertyOrder(25)]
        [Description("Declares the kind of this ProcState")]
        public ProcStateKind ProcStateKind
        {
            // The returned kind can differ from the stored field: a name containing wildcard
            // characters is reported as QueryOnly, while the setter writes only the field.
            get
            {
                if (_procStateKindLp == ProcStateKind.Normal && this.Name.Contains("*") || this.Name.Contains("?"))
                {
                    return ProcStateKind.QueryOnly;
                }

                return _procStateKindLp;
            }

            set
            {
                _procStateKindLp = value;
            }
        }

        private bool isActive_lp;
        [Category("Basic")]
        [PropertyOrder(30)]
        [Description("Defines if this Process State is active")]
        public bool Active
        {
            get
            {
                return isActive_lp;
            }

            set
            {
                isActive_lp = value;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current name, kind and custom colors; nothing is
        /// cached, so a change to any of them shows at once.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ProcStateColors.ColorDefinition Colors
        {
            get
            {
                return ProcStateColors.GetBy(this);
            }
        }

        /// <summary>
        /// Defaults to Color.Empty, which ProcStateColors.GetBy treats as no override.
        /// </summary>
        private Color CustomBackgroundColor_lp;
        [Category("Colors")]
        [PropertyOrder(30)]
        [Description("overrides the computed background color based on the Process State Name")]
        [XmlIgnore()]
        public Color CustomBackgroundColor
        {
            get
            {
                return CustomBackgroundColor_lp;
            }

            set
            {
                CustomBackgroundColor_lp = value;
            }
        }

        /// <summary>
        /// String form of the custom background for XML serialization, since the Color property
        /// itself is marked XmlIgnore. Reads convert with ColorTranslator.ToHtml and writes parse
        /// with ColorTranslator.FromHtml, so text it cannot parse fails on write.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string CustomBackgroundColorHtml
        {
            get
            {
                return ColorTranslator.ToHtml(this.CustomBackgroundColor);
            }

            set
            {
                this.CustomBackgroundColor = ColorTranslator.FromHtml(value);
            }
        }

        [Category("Colors")]
        [PropertyOrder(40)]
        [Description("The computed background color based on the Process State Name")]
        [XmlIgnore]
        public Color BackgroundColor
        {
            // Example: a state named "D.OK" with no custom colors gets LightGreen from the ".OK"
            // suffix rule.
            get
            {
                var colors_ = this.Colors;
                return colors_.Background;
            }
        }

        private Color CustomForegroundColor_lp;
        [Category("Colors")]
        [PropertyOrder(50)]
        [Description("overrides the computed foreground color based on the Process State Name")]
        [XmlIgnore()]
        public Color CustomForegroundColor
        {
            get
            {
                return CustomForegroundColor_lp;
            }

            set
            {
                CustomForegroundColor_lp = value;
            }
        }

        /// <summary>
        /// Same XML round trip as CustomBackgroundColorHtml, for the foreground override.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string CustomForegroundColorHtml
        {
            get
            {
                return ColorTranslator.ToHtml(this.CustomForegroundColor);
            }

            set
            {
                this.CustomForegroundColor = ColorTranslator.FromHtml(value);
            }
        }

        [Category("Colors")]
        [PropertyOrder(60)]
        [Description("The computed foreground color based on the Process State Name")]
        [XmlIgnore]
        public Color ForegroundColor
        {
            // Computed from the effective background unless a custom foreground is set. For
            // example, the common "X.PLM.ERR" entry has background (192,0,0), with two channels
            // below 100, so it reads White.
            get
            {
                var colors_ = this.Colors;
                return colors_.Foreground;
            }
        }


        /// <summary>
        /// Returns DisplayText, so anything that formats the object with ToString shows either the
        /// separator line or "Name (Description)".
        /// </summary>
        public override string ToString()
        {
            return DisplayText;
        }

        [XmlIgnore]
        public string DisplayText
        {
            // The separator check comes first, so a separator's stored name and description never
            // show. Otherwise "N" with "not.Proc." gives "N (not.Proc.)", a name without a
            // description gives the name alone, and a state with neither gives an empty string.
            get
            {
                if (this.ProcStateKind == ProcStateKind.VisualSeparator)
                {
                    return SeaparatorDisplayName;
                }
                else if (!string.IsNullOrEmpty(Description))
                {
                    return string.Format("{0} ({1})", Name, Description);
                }
                else if (!string.IsNullOrEmpty(Name))
                {
                    return Name;
                }

                return "";
            }
        }
        #endregion



        #region Design (Equality)

        /// <summary>
        /// Routes any ProcState, including a derived one, to the typed comparison; null and objects
        /// of other types are unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null || !(other is ProcState)) return false;

            var other_ = (ProcState)other;
            return Equals(other_);
        }

        /// <summary>
        /// Virtual hook used by the IEquatable implementation. A derived class can override it to
        /// change what IEquatable-based callers such as EqualityComparer&lt;ProcState&gt;.Default
        /// see, without touching Equals(object).
        /// </summary>
        public virtual bool EquatableEquals(ProcState other)
        {
            return Equals(other);
        }

        bool IEquatable<ProcState>.Equals(ProcState other)
        {
            return EquatableEquals(other);
        }

        /// <summary>
        /// A separator is equal only to itself by reference, so two separators with the same stored
        /// name still compare unequal and collections treat each one as distinct. Other states
        /// compare by exact, case-sensitive name, unlike TryGet and AddProcState, which ignore
        /// case.
        /// </summary>
        public bool Equals(ProcState other)
        {
            if (object.ReferenceEquals(null, other)) return false;
            if (object.ReferenceEquals(this, other)) return true;

            if (this.ProcStateKind == ProcStateKind.VisualSeparator || other.ProcStateKind == ProcStateKind.VisualSeparator) return false;

            return string.Equals(name_lp, other.name_lp);
        }

        /// <summary>
        /// Mirrors Equals: separators hash by reference identity and other states by name, so
        /// states that are equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.ProcStateKind == ProcStateKind.VisualSeparator) return base.GetHashCode();

            return name_lp.GetHashCode();
        }


        /// <summary>
        /// object.Equals handles null on either side before calling the overridden Equals(object),
        /// so two null references are equal.
        /// </summary>
        public static bool operator ==(ProcState left, ProcState right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ProcState left, ProcState right)
        {
            return !object.Equals(left, right);
        }
        #endregion

    }


    /// <summary>
    /// Name/description pair whose equality and hash use only the name, compared ignoring case
    /// under the current culture. The fields are readonly, so an instance never changes after
    /// construction.
    /// </summary>
    public class ProcStateCol : IEquatable<ProcStateCol>
    {
        public readonly string Name;
        public readonly string Description;

        public ProcStateCol()
            : this("", "")
        {
        }

        /// <summary>
        /// The one-argument form uses the name as the description too, so ToString shows the name.
        /// </summary>
        public ProcStateCol(string name)
            : this(name, name)
        {
        }

        public ProcStateCol(string name, string description)
        {
            this.Name = name;
            this.Description = description;
        }

        public override string ToString()
        {
            // Shows Description, not Name; the parameterless constructor makes it an empty string.
            return Description;
        }


        public override bool Equals(object other)
        {
            if (other == null || !(other is ProcStateCol)) return false;

            var other_ = (ProcStateCol)other;
            return string.Compare(Name, other_.Name, true) == 0;
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive, current-culture rules as string.Compare(…, true) in
            // Equals, so instances that are equal by name hash alike; a null name hashes to 0.
            return Name == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
        }

        /// <summary>
        /// A null argument is unequal. Two instances whose names are both null compare equal, since
        /// string.Compare treats two nulls as the same.
        /// </summary>
        public virtual bool Equals(ProcStateCol other)
        {
            if ((object)other != null)
            {
                return string.Compare(Name, other.Name, true) == 0;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Delegates to object.Equals, which ends in the case-insensitive name comparison.
        /// </summary>
        public static bool operator ==(ProcStateCol left, ProcStateCol right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ProcStateCol left, ProcStateCol right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Compares and hashes names ignoring case, so "a" and "A" land in the same bucket of a
        /// hash set.
        /// </summary>
        internal class EqualityComparer : IEqualityComparer<ProcStateCol>
        {
            public bool Equals(ProcStateCol x, ProcStateCol y)
            {
                return string.Compare(x.Name, y.Name, true) == 0;
            }

            public int GetHashCode(ProcStateCol obj)
            {
                return StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.Name);
            }
        }
    }


    public class ProcStateColors
    {
        /// <summary>
        /// A struct, so the static definitions below hand out copies: GetBy can change Background
        /// and Foreground on its result without altering the shared defaults.
        /// </summary>
        public struct ColorDefinition
        {
            private Color background_lp;
            private Color foreground_lp;

            /// <summary>
            /// Leaving the foreground as Color.Empty means Foreground is computed from the
            /// background on each read.
            /// </summary>
            internal ColorDefinition(Color background)
                : this(background, Color.Empty)
            {
            }

            internal ColorDefinition(Color background, Color foreground)
            {
                background_lp = background;
                foreground_lp = foreground;
            }

            public Color Background
            {
                get
                {
                    return background_lp;
                }

                set
                {
                    background_lp = value;
                }
            }

            public Color Foreground
            {
                // A background counts as dark when at least two channels are below 100 or the
                // channel sum is below 400; dark gives White text, anything else Black. Blue
                // (0,0,255) has two low channels and gets White. The in-process orange (255,128,0)
                // has one low channel but sums to 383, so it gets White. LightGreen (144,238,144)
                // sums to 526 and gets Black.
                get
                {
                    if (foreground_lp != Color.Empty)
                    {
                        return foreground_lp;
                    }

                    //--- Try to calculate a foreground color based on the Background color
                    int deepColorsCount = 0;
                    if (this.Background.R < 100) deepColorsCount += 1;
                    if (this.Background.G < 100) deepColorsCount += 1;
                    if (this.Background.B < 100) deepColorsCount += 1;

                    int colorSum = 0;
                    colorSum += this.Background.R;
                    colorSum += this.Background.G;
                    colorSum += this.Background.B;

                    if (deepColorsCount >= 2 || colorSum < 400)
                    {
                        return Color.White;
                    }
                    else
                    {
                        return Color.Black;
                    }
                }

                set
                {
                    foreground_lp = value;
                }
            }
        }


        /// <summary>
        /// Fallback for names that no rule in GetBy(string) matches, such as "RUN*"; the white
        /// background sums to 765, so the text is Black.
        /// </summary>
        private static ColorDefinition Unknown_ColorDef = new ColorDefinition(Color.White);
        public static ColorDefinition Unknown
        {
            get
            {
                return Unknown_ColorDef;
            }
        }

        private static ColorDefinition D_Done_ColorDef = new ColorDefinition(Color.GreenYellow);
        public static ColorDefinition D_Done
        {
            get
            {
                return D_Done_ColorDef;
            }
        }

        private static ColorDefinition Ok_ColorDef = new ColorDefinition(Color.LightGreen);
        public static ColorDefinition Ok
        {
            get
            {
                return Ok_ColorDef;
            }
        }

        private static ColorDefinition Wrn_Warning_ColorDef = new ColorDefinition(Color.Cyan);
        public static ColorDefinition Wrn_Warning
        {
            get
            {
                return Wrn_Warning_ColorDef;
            }
        }

        private static ColorDefinition Err_Error_ColorDef = new ColorDefinition(Color.Red);
        public static ColorDefinition Err_Error
        {
            get
            {
                return Err_Error_ColorDef;
            }
        }

        private static ColorDefinition P_InProcess_ColorDef = new ColorDefinition(Color.FromArgb(255, 128, 0));
        public static ColorDefinition P_InProcess
        {
            get
            {
                return P_InProcess_ColorDef;
            }
        }

        private static ColorDefinition M_Manual_ColorDef = new ColorDefinition(Color.Cyan);
        /// <summary>
        /// Returned by M_Manual(true); a slightly darker cyan than the plain manual color.
        /// </summary>
        private static ColorDefinition M_Manual_ColorDef_withWildcard = new ColorDefinition(Color.FromArgb(0, 232, 232));
        public static ColorDefinition M_Manual(bool withWildcard = false)
        {
            if (withWildcard)
            {
                return M_Manual_ColorDef_withWildcard;
            }
            else
            {
                return M_Manual_ColorDef;
            }
        }

        private static ColorDefinition X_Excluded_ColorDef = new ColorDefinition(Color.Red);
        public static ColorDefinition X_Excluded
        {
            get
            {
                return X_Excluded_ColorDef;
            }
        }

        private static ColorDefinition N_None_ColorDef = new ColorDefinition(Color.LightGray);
        public static ColorDefinition N_None
        {
            get
            {
                return N_None_ColorDef;
            }
        }

        private static ColorDefinition A_Automatic_ColorDef = new ColorDefinition(Color.Blue);
        public static ColorDefinition A_Automatic
        {
            get
            {
                return A_Automatic_ColorDef;
            }
        }


        /// <summary>
        /// Applies three layers in order: the base color from the name, then the separator look,
        /// then custom colors, so a custom color on a separator still wins over Transparent and
        /// DarkGray. Example: "RUN*" with a custom Yellow background starts as Unknown (White) and
        /// ends Yellow. With no custom foreground, its text is computed as Black: one low channel,
        /// sum 255+255+0 = 510.
        /// </summary>
        public static ColorDefinition GetBy(ProcState procState)
        {
            var result = GetBy(procState.Name);

            if (procState.ProcStateKind == ProcStateKind.VisualSeparator)
            {
                result.Background = Color.Transparent;
                result.Foreground = Color.DarkGray;
            }

            if (procState.CustomBackgroundColor != Color.Empty)
            {
                result.Background = procState.CustomBackgroundColor;
            }

            if (procState.CustomForegroundColor != Color.Empty)
            {
                result.Foreground = procState.CustomForegroundColor;
            }

            return result;
        }

        /// <summary>
        /// Rules are checked top to bottom and the first match wins. The leading letters A, N, X, M
        /// and P are tested before the suffixes, and the suffixes before a leading D. So "P.ERR"
        /// gets the in-process color rather than the error color, while "D.ERR" gets the error
        /// color and "D.DONE" the done color. Matching is case-sensitive.
        /// </summary>
        private static ColorDefinition GetBy(string procStateName)
        {
            if (procStateName.StartsWith("A"))
            {
                return A_Automatic;
            }
            else if (procStateName.StartsWith("N"))
            {
                return N_None;
            }
            else if (procStateName.StartsWith("X"))
            {
                return X_Excluded;
            }
            else if (procStateName.StartsWith("M"))
            {
                return M_Manual(procStateName.Length > 0);
            }
            else if (procStateName.StartsWith("P"))
            {
                return P_InProcess;
            }
            else if (procStateName.EndsWith(".ERR"))
            {
                return Err_Error;
            }
            else if (procStateName.EndsWith(".W") || procStateName.EndsWith(".WRN"))
            {
                return Wrn_Warning;
            }
            else if (procStateName.EndsWith(".OK"))
            {
                return Ok;
            }
            else if (procStateName.StartsWith("D"))
            {
                return D_Done;
            }
            else
            {
                return Unknown;
            }
        }
    }


    /// <summary>
    /// Kept free of duplicate names (ignoring case) and of adjacent separators as long as entries
    /// go through AddProcState; the Add method and indexer inherited from List do not apply those
    /// rules.
    /// </summary>
    [Serializable]
    public class ProcStates : List<ProcState>, IProcStates
    {

        #region Ctor
        public ProcStates()
        {
        }

        /// <summary>
        /// Inactive states are skipped, and a later state replaces an earlier one with the same
        /// name.
        /// </summary>
        public ProcStates(IEnumerable<ProcState> initialProcStates)
        {
            AddProcStates(initialProcStates);
        }
        #endregion



        #region Public Props
        /// <summary>
        /// Returns one shared static list holding N, M and X, built on first access; every
        /// ProcStates instance gets the same object.
        /// </summary>
        public IProcStates Basic
        {
            get
            {
                return CommonEditProcStatesGet();
            }
        }

        /// <summary>
        /// Same shared-instance pattern for the larger filter list, which adds wildcard entries,
        /// custom-colored entries and separators.
        /// </summary>
        public IProcStates Common
        {
            get
            {
                return CommonFilterProcStatesGet();
            }
        }

        /// <summary>
        /// Builds a new list on each call: the common states, a separator, then this list's active
        /// states. The common list already ends in a separator, so the added one is dropped. A
        /// local state whose name matches a common one, say "m", replaces the common "M" at its
        /// earlier position rather than appearing after the separator.
        /// </summary>
        public IProcStates IncludingCommon
        {
            get
            {
                ProcStates result = new ProcStates();

                var commonProcStates = this.Common;

                result.AddProcStates(commonProcStates);
                result.AddProcState(ProcState.Separator());
                result.AddProcStates(this);

                return result;
            }
        }
        #endregion



        #region Methods
        /// <summary>
        /// Linear, case-insensitive search that returns the first match; on a miss, procState keeps
        /// whatever the caller passed in.
        /// </summary>
        public bool TryGet(string byProcStateName, ref ProcState procState)
        {
            foreach (var ps_ in this)
            {
                if (string.Compare(ps_.Name, byProcStateName, true) == 0)
                {
                    procState = ps_;
                    return true;
                }
            }

            return false;
        }
        #endregion



        #region Private helpers
        /// <summary>
        /// Static and built once; null means it has not been built yet.
        /// </summary>
        private static ProcStates CommonEditProcStates = null;
        private static IProcStates CommonEditProcStatesGet()
        {
            if (CommonEditProcStates == null)
            {
                //--- Common Editable Stats
                CommonEditProcStates = new ProcStates();

                CommonEditProcStates.AddProcState(new ProcState("N", "not.Proc."));
                CommonEditProcStates.AddProcState(new ProcState("M", "Manual"));
                CommonEditProcStates.AddProcState(new ProcState("X", "eXcluded"));
            }

            return CommonEditProcStates;
        }


        private static ProcStates CommonFilterProcStates = null;
        private static IProcStates CommonFilterProcStatesGet()
        {
            if (CommonFilterProcStates == null)
            {
                //--- Common Filter States
                CommonFilterProcStates = new ProcStates();
                CommonFilterProcStates.AddProcState(new ProcState("N", "not.Proc."));
                CommonFilterProcStates.AddProcState(new ProcState("M", "Manual"));
                CommonFilterProcStates.AddProcState(new ProcState("X", "eXcluded"));

                // Starts with X, so its base color would be the excluded red; the custom dark red
                // overrides it.
                CommonFilterProcStates.AddProcState(new ProcState("X.PLM.ERR", "has PLM Issue") { CustomBackgroundColor = Color.FromArgb(192, 0, 0) });
                CommonFilterProcStates.AddProcState(ProcState.Separator());
                // No name rule matches "RUN*", so without the custom Yellow it would show the
                // white fallback.
                CommonFilterProcStates.AddProcState(new ProcState("RUN*", "to.RUN All") { CustomBackgroundColor = Color.Yellow });
                CommonFilterProcStates.AddProcState(new ProcState("P*", "in.Proc All"));
                CommonFilterProcStates.AddProcState(new ProcState("X*", "eXclude All"));
                CommonFilterProcStates.AddProcState(ProcState.Separator());

                CommonFilterProcStates.AddProcState(new ProcState("D*", "Done All"));
                // Starts with D but does not end in ".OK", so the name rules give the done color;
                // the custom green sets it apart.
                CommonFilterProcStates.AddProcState(new ProcState("D*OK", "Done All with OK") { CustomBackgroundColor = Color.Green });
                CommonFilterProcStates.AddProcState(new ProcState("D*WRN", "Done All with WRN") { CustomBackgroundColor = Color.FromArgb(0, 232, 232) });
                CommonFilterProcStates.AddProcState(new ProcState("D*ERR", "Done All with ERROR") { CustomBackgroundColor = Color.Red });

                // Because the list ends in this separator, the separator IncludingCommon adds
                // after it is skipped.
                CommonFilterProcStates.AddProcState(ProcState.Separator());
            }

            return CommonFilterProcStates;
        }


        /// <summary>
        /// Separators have no identity by name, so they take a separate path: one is appended only
        /// when the list is empty or does not already end in a separator, which means a list can
        /// still start with one.
        /// </summary>
        private void AddProcState(ProcState procState)
        {
            if (procState.ProcStateKind == ProcStateKind.VisualSeparator)
            {
                //--- Zeilenumbruch einfuegen, wenn der letzte Eintrag kein Zeilenumbruch ist
                if (this.Count == 0 || this[this.Count - 1].ProcStateKind != ProcStateKind.VisualSeparator)
                {
                    this.Add(procState);
                }
            }
            else
            {
                //--- Regular statename
                var existingStateIdx = FindIndex(x_p => string.Compare(x_p.Name, procState.Name, true) == 0);

                // A case-insensitive name match replaces the old entry in place, so the last added
                // version wins but keeps the first one's position.
                if (existingStateIdx < 0)
                {
                    //--- Add new state
                    this.Add(procState);
                }
                else
                {
                    //--- Replace existing state
                    this[existingStateIdx] = procState;
                }
            }
        }

        /// <summary>
        /// The Active filter lives here, so AddProcState itself accepts inactive states.
        /// </summary>
        private void AddProcStates(IEnumerable<ProcState> procStates)
        {
            foreach (ProcState state_i in procStates)
            {
                if (state_i.Active) AddProcState(state_i);
            }
        }
        #endregion

    }
}
