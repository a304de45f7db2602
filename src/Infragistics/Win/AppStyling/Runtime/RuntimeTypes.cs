/*
 * Declares delegate types for styling events and int-backed enums that name states, actions,
 * cursors, images and contexts. Each delegate takes a sender object and a specific event-args
 * type. The enums are plain numbered lists, not flags, so a value is exactly one member. In every
 * enum here, the member numbered zero is the default that an unset field or `default(T)` holds.
 * Nothing in this file holds state or needs calls in a set order.
 */
using System;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Takes the same args type as ColorSelectionCommittedEventHandler, so one handler method fits
    /// both signatures, but an instance of one delegate type cannot be assigned to the other.
    /// </summary>
    internal delegate void ColorChangedEventHandler(object sender, ColorSelectionCommittedEventArgs e);

    /// <summary>
    /// A cancelled selection gets its own args type rather than the committed one.
    /// </summary>
    internal delegate void ColorSelectionCancelledEventHandler(object sender, ColorSelectionCancelledEventArgs e);

    internal delegate void ColorSelectionCommittedEventHandler(object sender, ColorSelectionCommittedEventArgs e);

    /// <summary>
    /// Available is zero and is therefore the state of an uninitialized value.
    /// </summary>
    public enum ComponentRoleFilterState : int
    {
        Available = 0,
        FilteredOut = 1,
        NotAffectedByCurrentStyleSet = 2,
    }

    /// <summary>
    /// Prompt is zero, so an unset action asks rather than choosing UseNew, Overwrite or Skip on its
    /// own.
    /// </summary>
    internal enum ConflictAction : int
    {
        /// <summary>
        /// Values run from 0 to 7 with no gaps; casting an int outside that range still compiles
        /// but matches no named member.
        /// </summary>
        Prompt = 0,
        UseNew = 1,
        UseNewAlways = 2,
        Overwrite = 3,
        OverwriteAll = 4,
        Skip = 5,
        Stop = 6,
        Cancel = 7,
    }

    internal enum CursorType : int
    {
        /// <summary>
        /// Default is zero, so an unset cursor field reads as Default rather than Arrow.
        /// </summary>
        Default = 0,
        AppStarting = 1,
        Arrow = 2,
        Cross = 3,
        IBeam = 4,
        No = 5,
        SizeAll = 6,
        SizeNESW = 7,
        SizeNS = 8,
        SizeNWSE = 9,
        SizeWE = 10,
        UpArrow = 11,
        WaitCursor = 12,
        Help = 13,
        HSplit = 14,
        VSplit = 15,
        NoMove2D = 16,
        NoMoveHoriz = 17,
        NoMoveVert = 18,
        PanEast = 19,
        PanNE = 20,
        PanNorth = 21,
        PanNW = 22,
        PanSE = 23,
        PanSouth = 24,
        PanSW = 25,
        PanWest = 26,
        /// <summary>
        /// Values are contiguous from 0 to 27, which gives 28 members; a new cursor placed at the
        /// end would take 28.
        /// </summary>
        Hand = 27,
    }

    public delegate void CustomPropertyChangedEventHandler(object sender, CustomPropertyChangedEventArgs e);

    /// <summary>
    /// Values are ordinal and contiguous from 0 to 47; inserting a member in the middle shifts
    /// every later value.
    /// </summary>
    internal enum EnumImage : int
    {
        AlphaOpaque = 0,
        AlphaUseAlphaLevel = 1,
        Arrow = 2,
        BoldDefault = 3,
        BoldFalse = 4,
        BoldTrue = 5,
        ColorDefault = 6,
        ColorTransparent = 7,
        ColorCustom = 8,
        EditMargins = 9,
        HAlignCenter = 10,
        HAlignDefault = 11,
        HAlignLeft = 12,
        HAlignRight = 13,
        ImageBackgroundDefault = 14,
        ImageBackgroundCenter = 15,
        ImageBackgroundStretched = 16,
        ImageBackgroundTiled = 17,
        ImageBackgroundOriginContainer = 18,
        ImageBackgroundOriginControl = 19,
        ImageBackgroundOriginForm = 20,
        ImageBackgroundOriginSelf = 21,
        ItalicDefault = 22,
        ItalicFalse = 23,
        ItalicTrue = 24,
        StrikeoutDefault = 25,
        StrikeoutFalse = 26,
        StrikeoutTrue = 27,
        UnderlineDefault = 28,
        UnderlineFalse = 29,
        UnderlineTrue = 30,
        VAlignBottom = 31,
        VAlignDefault = 32,
        VAlignMiddle = 33,
        VAlignTop = 34,
        Image = 35,
        NoImage = 36,
        IconPaintBucket = 37,
        IconPaintBucketGradient = 38,
        IconPaintBucketHatch = 39,
        GenericNode = 40,
        Ellipsis = 41,
        TrackBarThumb = 42,
        /// <summary>
        /// The five gradient alignment images occupy 43 to 47 at the end of the list, so appending
        /// them changed no earlier value.
        /// </summary>
        GradientAlignmentDefault = 43,
        GradientAlignmentClient = 44,
        GradientAlignmentContainer = 45,
        GradientAlignmentElement = 46,
        GradientAlignmentForm = 47,
    }

    internal enum EnumImageContext : int
    {
        /// <summary>
        /// Bold is zero, so an uninitialized context reads as Bold; values run from 0 to 6.
        /// </summary>
        Bold = 0,
        Italic = 1,
        Underline = 2,
        Strikeout = 3,
        Gradient = 4,
        Hatch = 5,
        Generic = 6,
    }

    internal enum ImageBackgroundStretchMarginsPreviewContext : int
    {
        /// <summary>
        /// Image is zero, so it is the context held when none has been set.
        /// </summary>
        Image = 0,
        Vertical = 1,
        Horizontal = 2,
        Diagonal = 3,
    }

    internal enum ImageType : int
    {
        /// <summary>
        /// None is zero, so a default ImageType reads as no image rather than File.
        /// </summary>
        None = 0,
        File = 1,
    }

    public delegate void NewStyleSetCreatedEventHandler(object sender, NewStyleSetCreatedEventArgs e);

    /// <summary>
    /// NoPromptNeeded is zero, so a default result reads as nothing having been saved or cancelled.
    /// </summary>
    public enum PromptToSaveResult : int
    {
        NoPromptNeeded = 0,
        Saved = 1,
        NotSaved = 2,
        Cancelled = 3,
    }

    public delegate void QueryComponentRoleEventHandler(object sender, QueryComponentRoleEventArgs e);

    public delegate void QueryDisplayRoleUIEventHandler(object sender, QueryDisplayRoleUIEventArgs e);

    /// <summary>
    /// Ordered by how directly a role is used: 0 not used, 1 used directly, 2 used only through a
    /// shared object.
    /// </summary>
    internal enum RoleComponentUsage : int
    {
        RoleIsNotUsedByComponent = 0,
        RoleIsUsedByComponent = 1,
        RoleIsUsedBySharedObjectUsedByComponent = 2,
    }

    internal enum RoleExplorerContext : int
    {
        /// <summary>
        /// The default value is UIRole (zero), not None or Unknown, which are 5 and 6; code testing
        /// for "no context" must compare against None explicitly.
        /// </summary>
        UIRole = 0,
        ComponentRole = 1,
        StyleSet = 2,
        SharedObjectRole = 3,
        Resource = 4,
        None = 5,
        Unknown = 6,
    }

    internal delegate void RolePropertyChangedEventHandler(object sender, RolePropertyChangedEventArgs e);

    public delegate void RoleSelectedEventHandler(object sender, RoleSelectedEventArgs e);

    public enum RoleSelectionAction : int
    {
        /// <summary>
        /// SelectRole is zero, so an unset action selects a role rather than filtering.
        /// </summary>
        SelectRole = 0,
        SelectComponentRole = 1,
        FilterByComponentRole = 2,
    }

    /// <summary>
    /// AppliesToRoleAndAllDescendants is zero, so it is the default when nothing has been computed.
    /// </summary>
    internal enum StateCommonality : int
    {
        AppliesToRoleAndAllDescendants = 0,
        AppliesToRoleOrSomeDescandantsButNotAll = 1,
        DoesNotApply = 2,
    }

    public delegate void StyleLibraryOpenedEventHandler(object sender, StyleLibraryOpenedEventArgs e);

    public delegate void StyleLibrarySavedEventHandler(object sender, StyleLibrarySavedEventArgs e);

    internal delegate void StyleSetSelectionCommittedEventHandler(object sender, StyleSetEventArgs e);

    internal enum StylesetOrigin : int
    {
        /// <summary>
        /// FromMemory is zero, so a style set whose origin was never assigned reads as coming from
        /// memory, not from a file.
        /// </summary>
        FromMemory = 0,
        FromFile = 1,
    }
}
