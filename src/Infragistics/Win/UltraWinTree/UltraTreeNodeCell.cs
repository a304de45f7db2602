/*
 * Holds the settings of one cell, the pairing of a tree node with a column: edit permission,
 * appearance, editor and editor component. Value, text, UI element and edit calls are passed to
 * the owning node, keyed by the column. The tree is reached through the column, so a cell with no
 * column has no tree and no appearance collection. An editor component can sit as a pending name
 * after deserialization; the EditorComponent getter looks it up lazily in the tree's editor
 * container. Serialization writes only non-default settings plus column and node, and the
 * deserialization callback re-wires the appearance change handler. Nested classes expose the cell
 * to MSAA and to UI Automation, as a cell and as a column header, and are created on first request
 * and cached.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinTree
{
    [Serializable]
    public class UltraTreeNodeCell : Infragistics.Shared.KeyedSubObjectBase, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Owning column; supplies Key and, through column.Control, the tree. It stays null after
        /// the public parameterless constructor until InitNodeAndColumn assigns it.
        /// </summary>
        private UltraTreeNodeColumn column;
        /// <summary>
        /// Created lazily by the Appearance accessors, which subscribe SubObjectPropChangeHandler
        /// to it; a deserialized holder is subscribed in OnDeserialization instead.
        /// </summary>
        private AppearanceHolder appearanceHolder;
        private EmbeddableEditorBase editor;
        private System.Windows.Forms.Control editorControl;
        /// <summary>
        /// Filled only by the deserialization constructor; at the end of that constructor it is
        /// moved into editorComponentName when no component name was read.
        /// </summary>
        private string editorControlName;
        private UltraTreeNode node;
        private AllowCellEdit allowEdit;
        /// <summary>
        /// Resolved editor component; when it is null and editorComponentName holds a name, the
        /// EditorComponent getter tries to find the component by that name.
        /// </summary>
        private System.ComponentModel.Component editorComponent;
        /// <summary>
        /// Pending name of the editor component, cleared once a lookup has run or a component is
        /// assigned directly.
        /// </summary>
        private string editorComponentName;
        /// <summary>
        /// Created by the tree on first AccessibilityObject access and reused afterwards.
        /// </summary>
        private System.Windows.Forms.AccessibleObject accessibilityObject;
        private System.Windows.Forms.AccessibleObject editorAccessibilityObject;
        /// <summary>
        /// UI Automation stubs are created on first request by GetUiaProviderStub and
        /// GetColumnHeaderUiaProviderStub and then reused.
        /// </summary>
        private CellUiaProviderStub cellUiaProviderStub;
        private CellHeaderUiaProviderStub cellHeaderUiaProviderStub;
        /// <summary>
        /// Starts at -1 and is only read and written through the internal EditorContext property.
        /// </summary>
        private int editorContext = -1;

        /// <summary>
        /// Leaves node and column null; Key and Control return null until InitNodeAndColumn or
        /// deserialization supplies them.
        /// </summary>
        public UltraTreeNodeCell()
        {
        }

        internal UltraTreeNodeCell(UltraTreeNode node, UltraTreeNodeColumn column)
        {
            this.node = node;
            this.column = column;
        }

        public AllowCellEdit AllowEdit
        {
            get { return allowEdit; }
            // Change notification is raised only when the value really changes, so assigning the
            // current value is silent.
            set
            {
                if (value != allowEdit)
                {
                    allowEdit = value;
                    NotifyPropChange(PropertyIds.AllowEdit);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAllowEdit()
        {
            // Default is the state that needs no serialization; ResetAllowEdit restores it.
            return allowEdit != AllowCellEdit.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowEdit()
        {
            AllowEdit = AllowCellEdit.Default;
        }

        public AppearanceBase Appearance
        {
            get
            {
                // The holder is created on first read, so reading Appearance makes HasAppearance
                // able to return true afterwards if the holder reports an appearance.
                if (appearanceHolder == null)
                {
                    appearanceHolder = new AppearanceHolder();
                    appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                // Checked on every read because the cell may not yet belong to a tree when the
                // holder is created; the tree's shared Appearances collection is attached as soon
                // as Control is reachable.
                if (appearanceHolder.Collection == null && Control != null)
                {
                    appearanceHolder.Collection = Control.Appearances;
                }
                return appearanceHolder.Appearance;
            }
            set
            {
                // The setter creates and subscribes the holder the same way as the getter, but
                // does not attach the collection.
                if (appearanceHolder == null)
                {
                    appearanceHolder = new AppearanceHolder();
                    appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                if (value != appearanceHolder.Appearance)
                {
                    appearanceHolder.Appearance = value;
                    NotifyPropChange(PropertyIds.Appearance);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                // Unlike the Appearance getter, this never creates the holder, so it can be
                // queried without side effects.
                if (appearanceHolder != null)
                {
                    return appearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearance()
        {
            // HasAppearance guarantees the holder exists before ShouldSerialize is called on it.
            if (HasAppearance)
            {
                return appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // No notification is raised when no appearance was ever held, so resetting an
            // untouched cell is silent.
            if (HasAppearance)
            {
                appearanceHolder.Reset();
                NotifyPropChange(PropertyIds.Appearance);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraTreeNodeColumn Column
        {
            get { return column; }
        }

        private void ResetColumn()
        {
            // Used only by the deserialization constructor, before the stream supplies the column.
            column = null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EmbeddableEditorBase Editor
        {
            get { return editor; }
            set
            {
                // Same change-only notification rule as AllowEdit.
                if (value != editor)
                {
                    editor = value;
                    NotifyPropChange(PropertyIds.Editor);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeEditor()
        {
            return editor != null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEditor()
        {
            Editor = null;
        }

        [Obsolete("This property has been deprecated; use the EditorComponent property instead.", false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.Windows.Forms.Control EditorControl
        {
            // Thin view over EditorComponent: the getter yields null when the component is not a
            // Control, and the setter passes through to EditorComponent with its type check.
            get { return EditorComponent as System.Windows.Forms.Control; }
            set { EditorComponent = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeEditorControl()
        {
            return editorControl != null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEditorControl()
        {
            EditorControl = null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EmbeddableEditorBase EditorResolved
        {
            get
            {
                // Precedence: the cell's own Editor first, then the Editor of the assigned editor
                // component, then the column's resolved settings. For example, with Editor null
                // and a component assigned, the component's Editor is returned even if the column
                // defines one.
                EmbeddableEditorBase resolved = null;
                if (ShouldSerializeEditor())
                {
                    resolved = editor;
                }
                else if (ShouldSerializeEditorComponent())
                {
                    IProvidesEmbeddableEditor provider = EditorComponent as IProvidesEmbeddableEditor;
                    resolved = provider.Editor;
                }
                else
                {
                    // This fallback needs a column; the cell must be attached before its resolved
                    // editor is read.
                    resolved = column.SettingsResolved.Editor;
                }
                return resolved;
            }
        }

        [MergableProperty(false)]
        public override string Key
        {
            get
            {
                // A cell is keyed by its column's key, and a detached cell has a null key.
                if (column == null)
                {
                    return null;
                }
                return column.Key;
            }
            set
            {
                // The key cannot be set independently of the column; any assignment throws
                // NotSupportedException.
                throw new NotSupportedException(Infragistics.Shared.SR.GetString("LD_Exception_UltraTreeNodeCell_CannotSetKey"));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraTreeNode Node
        {
            get { return node; }
        }

        private void ResetNode()
        {
            node = null;
        }

        public string Text
        {
            // Text, Value, UIElement and IsBound are stored or computed by the node per column;
            // the cell holds none of them, so node must be set.
            get { return node.GetCellText(column); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get { return node.GetCellValue(column); }
            set { node.SetCellValue(column, value); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeValue()
        {
            // Guards against a detached cell, which has no value of its own to serialize.
            if (node == null || column == null)
            {
                return false;
            }
            return node.ShouldSerializeCellValue(column);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetValue()
        {
            // A detached cell has nowhere to store a value, so reset does nothing then.
            if (node != null && column != null)
            {
                node.SetCellValue(column, null);
            }
        }

        public UltraTreeNodeCellUIElement UIElement
        {
            get { return node.GetCellElement(column); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsActive
        {
            get
            {
                // The tree tracks one active cell as a node and column pair; a cell with no tree
                // is never active.
                UltraTree tree = Control;
                if (tree != null)
                {
                    return tree.IsActiveCell(node, column);
                }
                return false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsInEditMode
        {
            get
            {
                UltraTree tree = Control;
                // The tree keeps a single edit-mode flag, so it is attributed to this cell only
                // when this cell is also the active one.
                if (tree != null && IsActive)
                {
                    return tree.IsCellInEditMode;
                }
                return false;
            }
        }

        internal bool IsBound
        {
            get { return node.IsBound(column); }
        }

        internal int EditorContext
        {
            get { return editorContext; }
            set { editorContext = value; }
        }

        internal UltraTree Control
        {
            get
            {
                // The tree is found only through the column; without a column, every member that
                // depends on Control treats the cell as having no tree.
                if (column == null)
                {
                    return null;
                }
                return column.Control;
            }
        }

        /// <summary>
        /// Returns every cell-level setting to its default; each Reset method raises its own
        /// notification when something changed.
        /// </summary>
        public void Reset()
        {
            // Node and column are kept, so ResetValue below clears the value on the node.
            ResetAllowEdit();
            ResetAppearance();
            ResetEditor();
            ResetEditorControl();
            ResetEditorComponent();
            ResetValue();
            ResetTag();
        }

        public bool ShouldSerialize()
        {
            // True as soon as any setting differs from its default; AllowEdit is checked last only
            // after the others are all false.
            if (!ShouldSerializeAppearance() && !ShouldSerializeEditor() && !ShouldSerializeEditorControl() && !ShouldSerializeEditorComponent() && !ShouldSerializeValue())
            {
                return ShouldSerializeAllowEdit();
            }
            return true;
        }

        public bool Activate()
        {
            // Activation and editing are carried out by the node for this column; EndEdit passes
            // no column, so it ends whatever cell edit the node has open.
            return node.ActivateCell(column);
        }

        public bool BeginEdit()
        {
            return node.BeginCellEdit(column);
        }

        public bool EndEdit(bool cancel)
        {
            return node.EndCellEdit(cancel);
        }

        /// <summary>
        /// Attaches a cell made by the parameterless constructor or by deserialization to its node
        /// and column after the fact.
        /// </summary>
        internal void InitNodeAndColumn(UltraTreeNode node, UltraTreeNodeColumn column)
        {
            this.node = node;
            this.column = column;
        }

        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            // Appearance changes are re-raised as a change of Cells carrying the original info, so
            // listeners see the nested change under the cells property.
            NotifyPropChange(PropertyIds.Cells, propChangeInfo);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default settings are written, matching the ShouldSerialize methods; Column
            // and Node below are always written.
            if (ShouldSerializeAllowEdit())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AllowEdit", allowEdit);
            }
            if (appearanceHolder != null && appearanceHolder.ShouldSerialize())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Appearance", appearanceHolder);
            }
            if (ShouldSerializeEditor())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Editor", Editor);
            }
            // The editor control is written by name only; a name still pending from an earlier
            // deserialization is written back unchanged.
            if (ShouldSerializeEditorControl())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "EditorControlName", EditorControl.Name);
            }
            else if (editorControlName != null && editorControlName.Length > 0)
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "EditorControlName", editorControlName);
            }

            // Reading EditorComponent here may run the lazy lookup by name. The name written is
            // the Control's Name if the component is a Control, otherwise the INamedComponent
            // name, otherwise any name still pending.
            System.ComponentModel.Component component = EditorComponent;
            INamedComponent namedComponent = component as INamedComponent;
            System.Windows.Forms.Control componentControl = component as System.Windows.Forms.Control;
            if (componentControl != null)
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "EditorComponentName", componentControl.Name);
            }
            else if (namedComponent != null)
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "EditorComponentName", namedComponent.Name);
            }
            else if (editorComponentName != null)
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "EditorComponentName", editorComponentName);
            }

            if (ShouldSerializeTag())
            {
                SerializeTag(info, TagSerializationName);
            }
            Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Column", column);
            Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Node", node);
            // Derived classes add their own entries through the protected virtual overload, called
            // after every base entry is written.
            GetObjectData(info, context);
        }

        protected UltraTreeNodeCell(SerializationInfo info, StreamingContext context)
        {
            // Node and column are cleared first, so the ResetValue inside Reset finds no node and
            // does not touch any node's value.
            ResetNode();
            ResetColumn();
            Reset();
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // Entries are matched by name, so their order in the stream does not matter; unknown
            // names are skipped except the tag entry.
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                string name = entry.Name;
                switch (name)
                {
                    case "AllowEdit":
                        allowEdit = (AllowCellEdit)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AllowCellEdit), allowEdit);
                        break;
                    case "Appearance":
                        // The deserialized holder is not subscribed here;
                        // IDeserializationCallback.OnDeserialization does that once the object
                        // graph is complete.
                        appearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
                        break;
                    case "Editor":
                        editor = (EmbeddableEditorBase)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(EmbeddableEditorBase), editor);
                        break;
                    case "EditorControlName":
                        editorControlName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), editorControlName);
                        break;
                    case "EditorComponentName":
                        editorComponentName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), editorComponentName);
                        break;
                    case "Column":
                        column = (UltraTreeNodeColumn)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UltraTreeNodeColumn), column);
                        break;
                    case "Node":
                        node = (UltraTreeNode)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UltraTreeNode), node);
                        break;
                    default:
                        if (name == TagSerializationName)
                        {
                            DeserializeTag(info, TagSerializationName);
                        }
                        break;
                }
            }
            // When the stream carried only an editor control name, that name is treated as the
            // component name so the lazy lookup in EditorComponent resolves it; for example a
            // stream with just EditorControlName ends with editorComponentName holding that name
            // and editorControlName null.
            if (editorComponentName == null || editorComponentName.Length == 0)
            {
                editorComponentName = editorControlName;
                editorControlName = null;
            }
        }

        /// <summary>
        /// Empty hook that derived classes override to add entries; the explicit ISerializable
        /// implementation calls it last.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Completes the wiring skipped in the deserialization constructor, so appearance
            // changes after loading raise notifications.
            if (appearanceHolder != null)
            {
                appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            OnDeserialization();
        }

        /// <summary>
        /// Empty hook for derived classes, called after the appearance handler is attached.
        /// </summary>
        protected virtual void OnDeserialization()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.AccessibleObject AccessibilityObject
        {
            get
            {
                // When no tree is reachable, null is returned and nothing is cached, so a later
                // read tries again.
                if (accessibilityObject == null)
                {
                    UltraTree tree = Control;
                    if (tree != null)
                    {
                        accessibilityObject = tree.CreateCellAccessibilityInstance(this);
                    }
                }
                return accessibilityObject;
            }
        }

        internal System.Windows.Forms.AccessibleObject EditorAccessibilityObject
        {
            get
            {
                // Created from the resolved editor, parented to the cell's own accessibility
                // object, then reused; reading EditorResolved can fall through to the column
                // settings.
                if (EditorResolved != null && editorAccessibilityObject == null)
                {
                    editorAccessibilityObject = EditorResolved.CreateAccessibilityInstance(AccessibilityObject, Control.EditorOwner, this);
                }
                return editorAccessibilityObject;
            }
        }

        public System.ComponentModel.Component EditorComponent
        {
            get
            {
                UltraTree tree = Control;
                // The lookup runs only while a name is pending and the tree exists and is neither
                // initializing nor being disposed; otherwise the name stays pending for a later
                // read.
                if (editorComponent == null && editorComponentName != null && tree != null && !tree.Initializing && !tree.Disposing && !tree.IsDisposed)
                {
                    try
                    {
                        // The UI permission is asserted only when Utilities.CanAssert allows it;
                        // searching the container for a component requires window access.
                        UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                        if (Utilities.CanAssert)
                        {
                            permission.Assert();
                        }
                        System.Windows.Forms.Control container = tree.EditorControlContainer;
                        System.ComponentModel.Component found = null;
                        if (container != null)
                        {
                            found = Utilities.FindContainedComponentByName(container, editorComponentName);
                        }
                        // A component found by name is accepted only if it provides an embeddable
                        // editor; otherwise editorComponent stays null.
                        if (found is IProvidesEmbeddableEditor)
                        {
                            editorComponent = found;
                        }
                        // The name is dropped after the search whether or not a match was found,
                        // so a failed lookup is not repeated; if a SecurityException is thrown
                        // before this line, the name stays pending and the lookup is retried on
                        // the next read.
                        editorComponentName = null;
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                }
                return editorComponent;
            }
            set
            {
                if (value != editorComponent)
                {
                    // Null is allowed, to clear the component; any other value must implement
                    // IProvidesEmbeddableEditor or an ArgumentException is thrown before any state
                    // changes.
                    if (value != null && !(value is IProvidesEmbeddableEditor))
                    {
                        throw new ArgumentException(Infragistics.Shared.SR.GetString("LER_Exception_ComponentMustImplementIProvidesEmbeddableEditor"));
                    }
                    editorComponent = value;
                    // A directly assigned component replaces any name still pending from
                    // deserialization.
                    editorComponentName = null;
                    NotifyPropChange(PropertyIds.EditorComponent);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeEditorComponent()
        {
            // Only a resolved component counts; a name still pending does not make this true.
            return editorComponent != null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEditorComponent()
        {
            EditorComponent = null;
        }

        internal CellUiaProviderStub GetUiaProviderStub()
        {
            return GetUiaProviderStub(true);
        }

        internal CellUiaProviderStub GetUiaProviderStub(bool createIfNeeded)
        {
            // Passing false lets callers check for an existing stub without creating one.
            if (cellUiaProviderStub == null && createIfNeeded)
            {
                cellUiaProviderStub = new CellUiaProviderStub(this);
            }
            return cellUiaProviderStub;
        }

        internal CellHeaderUiaProviderStub GetColumnHeaderUiaProviderStub()
        {
            return GetColumnHeaderUiaProviderStub(true);
        }

        internal CellHeaderUiaProviderStub GetColumnHeaderUiaProviderStub(bool createIfNeeded)
        {
            if (cellHeaderUiaProviderStub == null && createIfNeeded)
            {
                cellHeaderUiaProviderStub = new CellHeaderUiaProviderStub(this);
            }
            return cellHeaderUiaProviderStub;
        }

        /// <summary>
        /// MSAA view of a cell: it reports cell role and state, lets the editor's accessible object
        /// appear only while the cell is being edited, and navigates between cells through the UI
        /// elements and visible columns.
        /// </summary>
        public class CellAccessibleObject : AccessibleObjectWrapper
        {
            private UltraTreeNodeCell cell;

            public CellAccessibleObject(UltraTreeNodeCell cell)
            {
                if (cell == null)
                {
                    throw new ArgumentNullException("cell");
                }
                this.cell = cell;
            }

            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    // Uses the clipped rectangle in screen coordinates; Empty when the cell has no
                    // UI element or the element has no control, which State then reports as
                    // Offscreen.
                    UIElement element = cell.UIElement;
                    if (element == null)
                    {
                        return System.Drawing.Rectangle.Empty;
                    }
                    System.Windows.Forms.Control control = element.Control;
                    if (control == null)
                    {
                        return System.Drawing.Rectangle.Empty;
                    }
                    return control.RectangleToScreen(element.ClipRect);
                }
            }

            public override string DefaultAction
            {
                get { return Infragistics.Shared.SR.GetString("DefaultAction_EnterEditMode"); }
            }

            public override void DoDefaultAction()
            {
                UltraTreeNodeColumn cellColumn = cell.Column;
                // The default action enters edit mode only when the column's resolved settings
                // allow it for this node; otherwise it does nothing.
                if (cellColumn.SettingsResolved.CanCellEnterEditMode(cell.Node))
                {
                    cell.BeginEdit();
                }
            }

            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                // Only index 0 yields a child, and only while the cell is active and editing;
                // GetChildCount still reports 0.
                if (index == 0 && cell.IsActive && cell.IsInEditMode)
                {
                    return cell.EditorAccessibilityObject;
                }
                return null;
            }

            public override int GetChildCount()
            {
                return 0;
            }

            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                // State sets Focused only when the cell is active and the tree has focus, so a
                // cell without focus returns null here.
                if ((State & System.Windows.Forms.AccessibleStates.Focused) != System.Windows.Forms.AccessibleStates.Focused)
                {
                    return null;
                }
                if (cell.IsInEditMode)
                {
                    // While editing, focus inside the editor wins; when the editor reports none,
                    // the cell itself is returned.
                    System.Windows.Forms.AccessibleObject focused = cell.EditorAccessibilityObject.GetFocused();
                    if (focused != null)
                    {
                        return focused;
                    }
                }
                return AccessibleObject;
            }

            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return cell.Control;
            }

            public override System.Windows.Forms.AccessibleObject GetSelected()
            {
                // The editor's selection is checked before the Selected state, so an editor
                // selection is returned even when the cell's state does not include Selected.
                if (cell.IsInEditMode)
                {
                    System.Windows.Forms.AccessibleObject selected = cell.EditorAccessibilityObject.GetSelected();
                    if (selected != null)
                    {
                        return selected;
                    }
                }
                if ((State & System.Windows.Forms.AccessibleStates.Selected) != System.Windows.Forms.AccessibleStates.Selected)
                {
                    return null;
                }
                return AccessibleObject;
            }

            public override string Name
            {
                get
                {
                    // An explicitly set name wins; otherwise the column's resolved text is used.
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                    {
                        return name;
                    }
                    return cell.Column.TextResolved;
                }
                set { base.Name = value; }
            }

            public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case System.Windows.Forms.AccessibleNavigation.Up:
                    case System.Windows.Forms.AccessibleNavigation.Down:
                    case System.Windows.Forms.AccessibleNavigation.Left:
                    case System.Windows.Forms.AccessibleNavigation.Right:
                        // Arrow keys move between cell UI elements only, so other element types
                        // are skipped.
                        return cell.UIElement.Navigate(navdir, new Type[] { typeof(UltraTreeNodeCellUIElement) });
                    case System.Windows.Forms.AccessibleNavigation.Next:
                    case System.Windows.Forms.AccessibleNavigation.Previous:
                        // Next and Previous step through the node's visible columns. For example,
                        // with three visible columns and the cell in the last one, Next gives
                        // index 3, which is out of range, so null is returned; a column not among
                        // the visible ones gives -1 from IndexOf, so Next lands on the first
                        // visible column.
                        UltraTreeColumnSet columnSet = cell.node.DisplayColumnSetResolved;
                        int index = columnSet.VisibleColumns.IndexOf(cell.Column);
                        if (navdir == System.Windows.Forms.AccessibleNavigation.Next)
                        {
                            index = index + 1;
                        }
                        else
                        {
                            index = index - 1;
                        }
                        if (index < 0 || index >= columnSet.VisibleColumns.Count)
                        {
                            return null;
                        }
                        UltraTreeNodeColumn targetColumn = columnSet.VisibleColumns[index];
                        // The neighbouring cell is fetched from the node's cells by column and
                        // returns its own accessibility object.
                        return cell.Node.Cells[targetColumn].AccessibilityObject;
                    case System.Windows.Forms.AccessibleNavigation.FirstChild:
                    case System.Windows.Forms.AccessibleNavigation.LastChild:
                        // Cells report no children through navigation; the editor is reached only
                        // through GetChild.
                        return null;
                    default:
                        return base.Navigate(navdir);
                }
            }

            public override System.Windows.Forms.AccessibleObject Parent
            {
                get { return cell.Node.AccessibilityObject; }
            }

            public override System.Windows.Forms.AccessibleRole Role
            {
                get { return System.Windows.Forms.AccessibleRole.Cell; }
            }

            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    System.Windows.Forms.AccessibleStates state = System.Windows.Forms.AccessibleStates.None;
                    UltraTreeNodeColumn cellColumn = cell.Column;
                    // Unavailable and Focusable are exclusive: a cell that cannot be activated for
                    // this node gets Unavailable and none of Focusable, Selected or Focused.
                    ColumnSettingsResolved settings = cellColumn.SettingsResolved;
                    if (!settings.CanActivateCell(cell.Node))
                    {
                        state = state | System.Windows.Forms.AccessibleStates.Unavailable;
                    }
                    else
                    {
                        state = state | System.Windows.Forms.AccessibleStates.Focusable;
                        if (cell.IsActive)
                        {
                            state = state | System.Windows.Forms.AccessibleStates.Selected;
                            if (cell.Control.Focused)
                            {
                                state = state | System.Windows.Forms.AccessibleStates.Focused;
                            }
                        }
                    }
                    System.Drawing.Rectangle bounds = Bounds;
                    // Offscreen is added independently of the other flags whenever Bounds is
                    // empty.
                    if (bounds.IsEmpty)
                    {
                        state = state | System.Windows.Forms.AccessibleStates.Offscreen;
                    }
                    return state;
                }
            }

            public override string Value
            {
                // Reads return the display text, while writes store the given string as the raw
                // cell value.
                get { return cell.Text; }
                set { cell.Value = value; }
            }

            public UltraTreeNodeCell Cell
            {
                get { return cell; }
            }
        }

        /// <summary>
        /// UI Automation provider for a cell, with the cell as its context; its single child is the
        /// resolved editor's provider, and type and password status come from that editor.
        /// </summary>
        internal class CellUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider, Infragistics.Win.UIAutomation.IProvideEditorContext
        {
            private EmbeddableEditorBase.EmbeddableEditorUIAProviderStub editorUIAProviderStub;

            internal CellUiaProviderStub(UltraTreeNodeCell cell) : base(cell)
            {
            }

            /// <summary>
            /// The data column belongs to the cell, while layout, naming and scrolling use the
            /// display column that the node maps it to.
            /// </summary>
            private UltraTreeNodeColumn DataColumn
            {
                get { return Cell.Column; }
            }

            public EmbeddableEditorBase.EmbeddableEditorUIAProviderStub EditorUIAProviderStub
            {
                get
                {
                    if (editorUIAProviderStub == null)
                    {
                        // Built once from the resolved editor, the fragment root's stub and the
                        // display column's editor owner, with this stub as owner context; later
                        // editor changes do not rebuild it.
                        EmbeddableEditorBase cellEditor = Cell.EditorResolved;
                        System.Windows.Automation.Provider.IRawElementProviderFragmentRoot fragmentRoot = GetFragmentRoot();
                        Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub rootStub = Infragistics.Win.UIAutomation.Utilities.GetStub(fragmentRoot) as Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub;
                        UltraTreeNodeColumn displayColumn = GetDisplayColumn();
                        EmbeddableEditorOwnerBase editorOwner = displayColumn.EditorOwner;
                        object ownerContext = this;
                        editorUIAProviderStub = cellEditor.CreateUIAutomationProvider(this, rootStub, editorOwner, ownerContext);
                    }
                    return editorUIAProviderStub;
                }
            }

            private UltraTreeNode Node
            {
                get { return Cell.Node; }
            }

            public object GetOwnerContext()
            {
                // Prefers the live UI element as the editor's context and falls back to the cell
                // when the cell is not displayed.
                UltraTreeNodeCellUIElement element = Cell.UIElement;
                if (element != null)
                {
                    return element;
                }
                return Cell;
            }

            public UltraTreeNodeCell Cell
            {
                get { return Context as UltraTreeNodeCell; }
            }

            internal UltraTreeNodeColumn GetDisplayColumn()
            {
                UltraTreeNode treeNode = Node;
                UltraTreeNodeColumn dataColumn = DataColumn;
                return treeNode.GetDisplayColumnFromDataColumn(dataColumn);
            }

            internal Infragistics.Win.Layout.ILayoutItem GetLayoutItem()
            {
                return GetDisplayColumn().CellLayoutItem;
            }

            protected override string GetAutomationId()
            {
                UltraTreeNodeColumn displayColumn = GetDisplayColumn();
                // Based on the display column's index; for example index 2 yields "[Cell] 2".
                int index = displayColumn.Index;
                return string.Format("[Cell] {0}", index.ToString());
            }

            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                // Uses DrawingRect in screen coordinates, unlike the MSAA Bounds that use
                // ClipRect; Empty when there is no element or its control is gone or being
                // disposed.
                UIElement element = Cell.UIElement;
                if (element != null)
                {
                    System.Windows.Forms.Control control = element.Control;
                    if (control != null && !control.Disposing && !control.IsDisposed)
                    {
                        return control.RectangleToScreen(element.DrawingRect);
                    }
                }
                return System.Drawing.Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return EditorUIAProviderStub.GetControlType();
            }

            protected internal override string GetDefaultName()
            {
                UltraTreeNodeColumn displayColumn = GetDisplayColumn();
                return displayColumn.TextResolved;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // First and last child are the same editor provider, so the cell exposes exactly
                // one child.
                if (EditorUIAProviderStub != null)
                {
                    return EditorUIAProviderStub.Provider;
                }
                return null;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return GetFirstChild();
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraTree tree = Cell.Control;
                if (tree == null)
                {
                    return null;
                }
                // The fragment root is derived from the tree's UI element; a detached cell has no
                // root.
                return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement(tree.UIElement);
            }

            protected override bool GetIsEnabled()
            {
                return true;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }

            protected override bool GetIsOffscreen(out bool isOffScreen)
            {
                UIElement element = Cell.UIElement;
                // Offscreen simply means the cell has no UI element; the method always returns
                // true.
                isOffScreen = element == null;
                return true;
            }

            public override bool GetIsPassword()
            {
                return EditorUIAProviderStub.GetIsPassword();
            }

            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return Cell.Control;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                // The parent is the provider of the node's cells collection, not the node itself.
                return Cell.Node.Cells.GetUiaProviderStub().Provider;
            }

            void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
            {
                UltraTreeNode treeNode = Cell.Node;
                // The data column is mapped to the display column before the node scrolls the cell
                // into view.
                UltraTreeNodeColumn displayColumn = treeNode.GetDisplayColumnFromDataColumn(Cell.Column);
                Cell.Node.BringCellIntoView(displayColumn);
            }
        }

        /// <summary>
        /// UI Automation provider for the column header that belongs to this cell's column; it
        /// reports HeaderItem, is never keyboard focusable and has no children of its own.
        /// </summary>
        internal class CellHeaderUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider
        {
            internal CellHeaderUiaProviderStub(UltraTreeNodeCell cell) : base(cell)
            {
            }

            private UltraTreeNodeColumn DataColumn
            {
                get { return Cell.Column; }
            }

            private UltraTreeNode Node
            {
                get { return Cell.Node; }
            }

            internal UltraTreeNodeColumn GetDisplayColumn()
            {
                UltraTreeNode treeNode = Node;
                UltraTreeNodeColumn dataColumn = DataColumn;
                return treeNode.GetDisplayColumnFromDataColumn(dataColumn);
            }

            internal Infragistics.Win.Layout.ILayoutItem GetLayoutItem()
            {
                return GetDisplayColumn().HeaderLayoutItem;
            }

            public UltraTreeNodeCell Cell
            {
                get { return Context as UltraTreeNodeCell; }
            }

            protected override string GetAutomationId()
            {
                UltraTreeNodeColumn displayColumn = GetDisplayColumn();
                // Uses the display column's key, or its index when the key is null or empty; for
                // example an empty key with index 3 yields "[Column Header] 3".
                string id = displayColumn.Key;
                if (string.IsNullOrEmpty(id))
                {
                    int index = displayColumn.Index;
                    id = index.ToString();
                }
                return string.Format("[Column Header] {0}", id);
            }

            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                UltraTreeNode treeNode = Node;
                // The search starts at the node's element only if it exists; the node's header
                // area element is preferred when present, and the header element matching this
                // cell is looked for below it.
                UIElement element = Node.UIElement;
                if (element != null)
                {
                    ColumnHeaderAreaUIElement headerArea = treeNode.GetColumnHeaderAreaUIElement();
                    if (headerArea != null)
                    {
                        element = headerArea;
                    }
                    UltraTreeNodeColumnHeaderUIElement headerElement = element.GetDescendant(typeof(UltraTreeNodeColumnHeaderUIElement), Cell) as UltraTreeNodeColumnHeaderUIElement;
                    if (headerElement != null)
                    {
                        System.Windows.Forms.Control control = headerElement.Control;
                        // Empty is returned when no header element is found or its control is gone
                        // or being disposed.
                        if (control != null && !control.Disposing && !control.IsDisposed)
                        {
                            return control.RectangleToScreen(headerElement.DrawingRect);
                        }
                    }
                }
                return System.Drawing.Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.HeaderItem;
            }

            protected internal override string GetDefaultName()
            {
                UltraTreeNodeColumn displayColumn = GetDisplayColumn();
                return displayColumn.TextResolved;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraTree tree = Cell.Control;
                if (tree == null)
                {
                    return null;
                }
                return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement(tree.UIElement);
            }

            protected override bool GetIsEnabled()
            {
                return true;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }

            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return Cell.Control;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                UltraTreeNode treeNode = Cell.node;
                // Headers hang under the node's header area when the node shows one, otherwise
                // under the node's cells collection, the same parent as the cells.
                if (treeNode.DisplaysHeaderArea)
                {
                    return treeNode.GetColumnHeaderAreaUiaProviderStub().Provider;
                }
                return Cell.Node.Cells.GetUiaProviderStub().Provider;
            }

            void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
            {
                UltraTreeNode treeNode = Cell.Node;
                UltraTreeNodeColumn displayColumn = treeNode.GetDisplayColumnFromDataColumn(Cell.Column);
                // Without a header area the column label is scrolled into view; with one, the node
                // is brought into view first and then the cell for the display column.
                if (!treeNode.DisplaysHeaderArea)
                {
                    Cell.Node.BringLabelIntoView(displayColumn);
                    return;
                }
                Cell.Node.BringIntoView(false);
                Cell.Node.BringCellIntoView(displayColumn);
            }
        }
    }
}
