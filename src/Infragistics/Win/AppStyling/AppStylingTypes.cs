/*
 * Declares the value types shared by the application-styling code: role states, style loading,
 * merging and property options, view styles, and the flags that report which component and role
 * properties a definition supports. RoleState packs each state into its own bit of a long, so
 * several states can be combined in one value and tested with bitwise operators. Each RoleState
 * member also carries a RoleStateCategoryAttribute that sorts it into the Common, Grid or Other
 * group. StyleMergeCategories and the two Supported* enums are flag sets as well. StyleLoadOption
 * and ViewStyle are plain choices.
 */
using System;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
    /// <summary>
    /// Every member is a distinct single bit, from 1 (bit 0) through Disabled at bit 47, so
    /// combinations never collide. For example, Selected | HotTracked = 2 + 4 = 6, and (6 &amp;
    /// Selected) != 0 tests for one state. The enum has no Flags attribute, so ToString on a
    /// combined value does not list the member names. The category attribute on each member is
    /// independent of its bit position: Common, Grid and Other members are interleaved.
    /// </summary>
    public enum RoleState : long
    {
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Normal = 1L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Selected = 2L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        HotTracked = 4L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Pressed = 8L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Active = 16L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        EditMode = 32L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        DataError = 64L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        FormulaError = 128L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        EmptyRow = 256L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        FilterRow = 512L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        FilteredIn = 1024L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        FilteredOut = 2048L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        HasActiveFilters = 4096L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        FixedColumn = 8192L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        FixedRow = 16384L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        GroupByColumn = 32768L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        RowHotTracked = 65536L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        MergedCell = 131072L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        AlternateItem = 262144L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        AddRow = 524288L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        TemplateAddRow = 1048576L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        GroupByRow = 2097152L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Expanded = 4194304L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Focused = 8388608L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        ReadOnly = 16777216L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        VisitedLink = 33554432L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Checked = 67108864L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Unchecked = 134217728L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Indeterminate = 268435456L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Floating = 536870912L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Vertical = 1073741824L,
        /// <summary>
        /// Horizontal is 2^31 = 2147483648, the first value that no longer fits in an int. This
        /// member is why the enum's underlying type is long, and every later state relies on that
        /// too.
        /// </summary>
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Horizontal = 2147483648L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        RecentlyUsed = 4294967296L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        HasActivity = 8589934592L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        ActivePreviewPage = 17179869184L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        CardView = 34359738368L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Collapsed = 68719476736L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        HotTrackSelected = 137438953472L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        HotTrackExpanded = 274877906944L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        ActiveCell = 549755813888L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        AlternateEmptyRow = 1099511627776L,
        [RoleStateCategoryAttribute(RoleStateCategory.Grid)]
        SelectedCell = 2199023255552L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        Busy = 4398046511104L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        HotTrackedIndirectly = 8796093022208L,
        [RoleStateCategoryAttribute(RoleStateCategory.Other)]
        DragOver = 17592186044416L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        PressedSelected = 35184372088832L,
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        HotTrackedPressed = 70368744177664L,
        /// <summary>
        /// Highest bit in use is 47, leaving room for new states up to bit 62 in a signed long.
        /// </summary>
        [RoleStateCategoryAttribute(RoleStateCategory.Common)]
        Disabled = 140737488355328L,
    }

    public delegate void StyleChangedEventHandler(object sender, StyleChangedEventArgs e);

    /// <summary>
    /// A single choice stored in a byte, not a flag set. None is 0, so it is also the default value
    /// of an uninitialised field.
    /// </summary>
    internal enum StyleLoadOption : byte
    {
        None = 0,
        ValidateAndDiscard = 1,
        ValidateAndStore = 2,
    }

    [Flags]
    internal enum StyleMergeCategories : int
    {
        Resources = 1,
        Descendants = 2,
        BasedOnStyleSets = 4,
        /// <summary>
        /// All is -1, which sets every bit of the int. It therefore matches Resources, Descendants
        /// and BasedOnStyleSets, and it would also match any bit added to the enum later: (All
        /// &amp; Descendants) == Descendants.
        /// </summary>
        All = -1,
    }

    /// <summary>
    /// The numbers here are the same as the BorderStyle and ButtonStyle members of
    /// SupportedRoleProperties, 1 and 2. Unlike that enum, this one is not marked as flags.
    /// </summary>
    internal enum StyleProperty : int
    {
        BorderStyle = 1,
        ButtonStyle = 2,
    }

    /// <summary>
    /// Default (0) is a separate member from Standard (1), so a zeroed field reads as Default and
    /// not as any named style.
    /// </summary>
    public enum ViewStyle : byte
    {
        Default = 0,
        Standard = 1,
        Office2000 = 2,
        OfficeXp = 3,
        Office2003 = 4,
        VisualStudio2005 = 5,
        Office2007 = 6,
        ScenicRibbon = 7,
        Office2010 = 8,
        Office2013 = 9,
        Office2013_2016 = 10,
    }
}

namespace Infragistics.Win.AppStyling.Definitions
{
    using System;

    /// <summary>
    /// Each property has its own bit, so one value can report several supported properties. For
    /// example, ViewStyle | ButtonStyle | UseOsThemes = 1 + 4 + 8 = 13. None (0) means no property
    /// is supported.
    /// </summary>
    [Flags]
    public enum SupportedComponentProperties : int
    {
        None = 0,
        ViewStyle = 1,
        HeaderStyle = 2,
        ButtonStyle = 4,
        UseOsThemes = 8,
        UseFlatMode = 16,
        ResolutionOrder = 32,
        CheckBoxGlyphInfo = 64,
        RadioButtonGlyphInfo = 128,
    }

    /// <summary>
    /// This is a flag set for roles. Its None and its two bits match the first bits of the
    /// component enum above only by number: BorderStyle here is 1, whereas in
    /// SupportedComponentProperties bit 1 is ViewStyle.
    /// </summary>
    [Flags]
    public enum SupportedRoleProperties : int
    {
        None = 0,
        BorderStyle = 1,
        ButtonStyle = 2,
    }
}
