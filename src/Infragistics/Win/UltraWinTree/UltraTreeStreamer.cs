/*
 * Carries an UltraTree's settings through .NET runtime serialization in both directions. When
 * writing, an instance built around a live tree hands the SerializationInfo to that tree's
 * SerializationHelper and adds no entries of its own. When reading, the private constructor walks
 * every entry in the stream and copies each recognised name into a matching internal field. Fields
 * whose names never appear keep their initial values. A deserialized instance has no tree, so
 * serializing it again writes no data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Because the class is marked Serializable and implements ISerializable, the formatter calls
    /// GetObjectData and the (SerializationInfo, StreamingContext) constructor instead of copying
    /// fields by reflection.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public sealed class UltraTreeStreamer : ISerializable
    {
        #region Public Constructor

        /// <summary>
        /// Used only for the writing direction. The tree given here is the sole source of
        /// serialized data, and if it is null GetObjectData returns without adding entries.
        /// </summary>
        internal UltraTreeStreamer(UltraTree tree)
        {
            this.tree = tree;
        }

        #endregion Public Constructor

        #region Protected Constructor

        /// <summary>
        /// Runs when the formatter rebuilds a streamer. Field initializers in the Data Members
        /// region run before this body, so a setting absent from the stream keeps its initializer,
        /// or the type default where there is none.
        /// </summary>
        private UltraTreeStreamer(SerializationInfo info, StreamingContext context)
        {
            // Walking the entries, rather than calling GetValue for each expected name, means a
            // missing entry raises no SerializationException and the order of entries in the
            // stream does not matter.
            SerializationInfoEnumerator e = info.GetEnumerator();

            while (e.MoveNext())
            {
                // Get the SerializationEntry for the current item in the list.
                SerializationEntry entry = e.Current;

                // Select appropriate action based on the entry name
                string name = entry.Name;
                // There is no default case, so unknown names are skipped silently; for example an
                // entry named "Foo" changes no field. The case labels are the stored names and
                // must stay as written even where the field is named differently, such as
                // "Appearance" filling appearanceHolder, "Override" filling overrideObj and
                // "Scrollable" filling scrollable of type Scrollbar.
                switch (name)
                {
                    // Each case passes the entry, the target type and the field's current value to
                    // DeserializeProperty, then casts the result. For example, an "Indent" entry
                    // holding 25 sets indent to 25, while a stream without "Indent" leaves it at
                    // 19.
                    case "AllowAutoDragScrolling": this.allowAutoDragScrolling = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.allowAutoDragScrolling); break;
                    case "AllowKeyboardSearch": this.allowKeyboardSearch = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.allowKeyboardSearch); break;
                    // Reference-type fields such as appearanceHolder and appearances have no
                    // initializer, so the current value handed to DeserializeProperty here is
                    // null.
                    case "Appearance": this.appearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolder); break;
                    case "Appearances": this.appearances = (AppearancesCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearancesCollection), this.appearances); break;
                    case "AutoDragExpandDelay": this.autoDragExpandDelay = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.autoDragExpandDelay); break;
                    case "BorderStyle": this.borderStyle = (UIElementBorderStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.borderStyle); break;
                    case "ExpansionIndicatorColor": this.expansionIndicatorColor = (Color)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Color), this.expansionIndicatorColor); break;
                    case "FullRowSelect": this.fullRowSelect = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.fullRowSelect); break;
                    case "HideSelection": this.hideSelection = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.hideSelection); break;
                    case "ImagePadding": this.imagePadding = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.imagePadding); break;
                    case "ImageTransparentColor": this.imageTransparentColor = (Color)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Color), this.imageTransparentColor); break;
                    case "Indent": this.indent = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.indent); break;
                    case "LeftImagesSize": this.leftImagesSize = (Size)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Size), this.leftImagesSize); break;
                    case "NodeConnectorColor": this.nodeConnectorColor = (Color)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Color), this.nodeConnectorColor); break;
                    case "NodeConnectorStyle": this.nodeConnectorStyle = (NodeConnectorStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(NodeConnectorStyle), this.nodeConnectorStyle); break;
                    case "NodeLevelOverrides": this.nodeLevelOverrides = (NodeLevelOverridesCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(NodeLevelOverridesCollection), this.nodeLevelOverrides); break;
                    // Nodes arrives as a whole TreeNodesCollection in a single entry rather than
                    // as one entry per node.
                    case "Nodes": this.nodes = (TreeNodesCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(TreeNodesCollection), this.nodes); break;
                    case "Override": this.overrideObj = (Override)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Override), this.overrideObj); break;
                    // The current value passed here is the initial "\\", unless an earlier entry
                    // in this same loop has already set the field.
                    case "PathSeparator": this.pathSeparator = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.pathSeparator); break;
                    case "RightImagesSize": this.rightImagesSize = (Size)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Size), this.rightImagesSize); break;
                    case "Scrollable": this.scrollable = (Scrollbar)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Scrollbar), this.scrollable); break;
                    case "ScrollBarLook": this.scrollbarLook = (ScrollBarLook)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ScrollBarLook), this.scrollbarLook); break;
                    case "ShowLines": this.showLines = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.showLines); break;
                    case "ShowRootLines": this.showRootLines = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.showRootLines); break;
                    case "ColumnSettings": this.columnSettings = (UltraTreeColumnSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UltraTreeColumnSettings), this.columnSettings); break;
                    case "SynchronizeCurrencyManager": this.synchronizeCurrencyManager = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.synchronizeCurrencyManager); break;
                    case "ViewStyle": this.viewStyle = (ViewStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ViewStyle), this.viewStyle); break;
                    case "UpdateMode": this.updateMode = (UpdateMode)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UpdateMode), this.updateMode); break;
                    case "ScrollBounds": this.scrollBounds = (ScrollBounds)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ScrollBounds), this.scrollBounds); break;
                    case "SelectionBehavior": this.selectionBehavior = (SelectionBehavior)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(SelectionBehavior), this.selectionBehavior); break;
                    // The three-state DefaultableBoolean fields start at the enum's zero member
                    // when no entry is present, because they have no initializer.
                    case "IncludeCollapsedDescendantsOnRangeSelection": this.includeCollapsedDescendantsOnRangeSelection = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.includeCollapsedDescendantsOnRangeSelection); break;
                    case "DisplayStyle": this.displayStyle = (UltraTreeDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UltraTreeDisplayStyle), this.displayStyle); break;
                    case "DrawsFocusRect": this.drawsFocusRect = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.drawsFocusRect); break;
                    // The four expansion indicator images are separate entries, and each stays
                    // null unless its own name appears in the stream.
                    case "ExpansionIndicatorImageCollapsed": this.expansionIndicatorImageCollapsed = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Image), this.expansionIndicatorImageCollapsed); break;
                    case "ExpansionIndicatorImageExpanded": this.expansionIndicatorImageExpanded = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Image), this.expansionIndicatorImageExpanded); break;
                    case "ExpansionIndicatorImageCollapsedHotTracked": this.expansionIndicatorImageCollapsedHotTracked = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Image), this.expansionIndicatorImageCollapsedHotTracked); break;
                    case "ExpansionIndicatorImageExpandedHotTracked": this.expansionIndicatorImageExpandedHotTracked = (Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Image), this.expansionIndicatorImageExpandedHotTracked); break;
                    // When this entry is absent, expansionIndicatorSize keeps the value copied
                    // from UltraTree.defaultExpansionIndicatorSize when the object was created.
                    case "ExpansionIndicatorSize": this.expansionIndicatorSize = (Size)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Size), this.expansionIndicatorSize); break;
                    case "ExpansionIndicatorPadding": this.expansionIndicatorPadding = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.expansionIndicatorPadding); break;
                    case "HideExpansionIndicators": this.hideExpansionIndicators = (HideExpansionIndicators)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(HideExpansionIndicators), this.hideExpansionIndicators); break;
                    case "AutoScrollHorizontal": this.autoScrollHorizontal = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.autoScrollHorizontal); break;
                }
            }
        }
        #endregion Protected Constructor

        #region Data hierarchy - used ONLY for deserialization

        /// <summary>
        /// Set only by the internal constructor, so it is null on every instance produced by the
        /// deserialization constructor.
        /// </summary>
        private UltraTree tree;

        /// <summary>
        /// These fields have no initializers, so without a matching entry they stay null for
        /// reference types and the zero member for enums.
        /// </summary>
        internal AppearanceHolder appearanceHolder;
        internal AppearancesCollection appearances;
        internal UIElementBorderStyle borderStyle;
        internal bool fullRowSelect;
        internal Infragistics.Win.UltraWinTree.ViewStyle viewStyle;
        internal System.Drawing.Color expansionIndicatorColor;
        internal Infragistics.Win.UltraWinTree.NodeConnectorStyle nodeConnectorStyle;
        internal NodeLevelOverridesCollection nodeLevelOverrides;
        internal TreeNodesCollection nodes;
        internal Override overrideObj;
        internal ScrollBarLook scrollbarLook;

        internal UltraTreeColumnSettings columnSettings;

        #endregion  Data hierarchy - used ONLY for deserialization

        #region ISerializable Members

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold SerializationFormatter permission.
        /// The method is an explicit interface implementation and is reached through ISerializable.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // A streamer rebuilt from a stream has no tree, so it contributes nothing when
            // serialized a second time.
            if (this.tree == null)
            {
                return;
            }
            // All entries are written by the tree. For a round trip, the names it writes need to
            // match the case labels in the deserialization constructor; a name that does not match
            // is skipped, and its field keeps its initial value.
            this.tree.SerializationHelper(info, context);
        }


        #endregion  ISerializable Members

        #region Data Members

        /// <summary>
        /// These initializers run before either constructor body, so they are the values reported
        /// for any setting the stream does not contain.
        /// </summary>
        internal bool allowKeyboardSearch = true;
        internal bool allowAutoDragScrolling = true;
        internal int autoDragExpandDelay = 2000;
        internal bool hideSelection = true;
        internal int imagePadding = 3;
        internal System.Drawing.Color imageTransparentColor = Color.Transparent;
        internal int indent = 19;
        internal Size leftImagesSize = new Size(16, 16);
        internal Color nodeConnectorColor = SystemColors.ControlDark;
        internal string pathSeparator = "\\";
        internal Size rightImagesSize = new Size(16, 16);
        internal Scrollbar scrollable = Scrollbar.Default;
        internal bool showLines = true;
        internal bool showRootLines = true;
        /// <summary>
        /// This field has no initializer, so it stays false unless a "SynchronizeCurrencyManager"
        /// entry sets it.
        /// </summary>
        internal bool synchronizeCurrencyManager;
        internal UpdateMode updateMode = UpdateMode.OnActiveNodeChangeOrLostFocus;
        internal ScrollBounds scrollBounds = ScrollBounds.Default;
        /// <summary>
        /// selectionBehavior, displayStyle and hideExpansionIndicators have no initializer, so
        /// without an entry they hold their enum's zero member.
        /// </summary>
        internal SelectionBehavior selectionBehavior;
        internal DefaultableBoolean includeCollapsedDescendantsOnRangeSelection;
        internal UltraTreeDisplayStyle displayStyle;
        internal DefaultableBoolean drawsFocusRect;
        internal Image expansionIndicatorImageCollapsed;
        internal Image expansionIndicatorImageExpanded;
        internal Image expansionIndicatorImageCollapsedHotTracked;
        internal Image expansionIndicatorImageExpandedHotTracked;
        internal Size expansionIndicatorSize = UltraTree.defaultExpansionIndicatorSize;
        /// <summary>
        /// -1 stays in place whenever the stream has no "ExpansionIndicatorPadding" entry.
        /// </summary>
        internal int expansionIndicatorPadding = -1;
        internal HideExpansionIndicators hideExpansionIndicators;
        /// <summary>
        /// Like the other DefaultableBoolean fields, this is only changed by its
        /// "AutoScrollHorizontal" entry.
        /// </summary>
        internal DefaultableBoolean autoScrollHorizontal;

        #endregion Data Members
    }
}
