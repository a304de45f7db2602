namespace Infragistics.Win.UltraWinTree
{
	using System;

	using Infragistics.Win;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

    /// <summary>
    /// Class used to serve as an editor owner for an element associated with a particular UltraTreeNodeColumn.
    /// </summary>
	internal class UltraTreeNodeColumnEditorOwner : EmbeddableEditorOwnerBase
	{
        private UltraTreeNodeColumn column;

        /// <summary>
        /// Creates new instance of <see cref="UltraTreeNodeColumnEditorOwner"/>.
        /// </summary>
        /// <param name="column">Owning <see cref="UltraTreeNodeColumn"/>.</param>
		internal UltraTreeNodeColumnEditorOwner(UltraTreeNodeColumn column)
		{
            this.column = column;
		}

        /// <summary>
        /// Returns the embeddable editor element contained in the cell element passed in as the owner context.
        /// </summary>
        /// <param name="ownerContext">The owner context for which to get the editor element</param>
        /// <returns>The editor element, or null if the context is not a cell element</returns>
        public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
        {
            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            if (element == null)
                return null;

            // The first embeddable element under the cell element is taken as the editor element.
            return element.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
        }

        /// <summary>
        /// Returns the editor associated with the particular context.
        /// Remarks: While the way in which this method may be implemented may vary for an EmbeddableEditorOwner that serves multiple contexts, as a general guide, the editor that should be returned should be the one associated with the context passed in as a parameter.
        /// </summary>
        /// <param name="ownerContext">The owner context for which to get an editor</param>
        /// <returns>The editor associated with the particular context</returns>
		public override Infragistics.Win.EmbeddableEditorBase GetEditor(object ownerContext)
		{     
            // If a cell exists for the context, return the cell's editor.
            // Otherwise return the editor resolved for the column.
            UltraTreeNodeCell cell = this.GetCellIfItExists(ownerContext);
            // Without a cell, for a column context or a node that has no cell for this column, the
            // column's resolved editor is used.
            if (cell == null)
            {
                return this.column.SettingsResolved.Editor;
            }
            return cell.EditorResolved;
		}

        /// <summary>
        /// Indicates whether the editor owner is in Design Mode
        /// </summary>
		public override bool DesignMode
		{
            get
            {
                return this.column.DesignMode;
            }
		}


        /// <summary>
        /// Returns the value associated with the particular ownerContext
        /// Remarks: This method will be called for calculating things like height (for MultiLine), changing anchors, etc.
        /// </summary>
        /// <param name="ownerContext">The owner context for which to get the value</param>
        /// <returns>The value associated with the particular ownerContext</returns>
		public override object GetValue(object ownerContext)
		{
            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            if (element != null)
            {
                // The display column may differ from the column holding the data, so the value and
                // mapping are read from the data column the node resolves for this display column.
                UltraTreeNodeColumn dataColumn = element.Node.GetDataColumnFromDisplayColumn(this.column);                

                // A data column mapped to a different column provides no value for this column.
                string MapToColumn = dataColumn.MapToColumn;
                // A data column mapped to another column's key yields null here; the key
                // comparison ignores case, so "Name" and "name" match. An empty or null
                // MapToColumn or Key skips the check and the value is read normally.
                if (MapToColumn != null && MapToColumn.Length > 0 && this.column.Key != null &&
                    this.column.Key.Length > 0 && !MapToColumn.ToLower().Equals(this.column.Key.ToLower()))
                {
                    return null;
                }

                object value = element.Node.GetCellValueHelper(dataColumn, false);

                return value;
            }
            else if (ownerContext is UltraTreeNodeCell || ownerContext is UltraTreeNode)
            {
                UltraTreeNode node = ownerContext as UltraTreeNode;
                UltraTreeNodeCell cell = ownerContext as UltraTreeNodeCell;

                if (node == null && cell != null)
                    node = cell.Node;

                if (node != null)
                    return node.GetCellValueHelper(this.column, false);
            }

            return null;
		}

        /// <summary>
        /// If the implementor is able to determine a Type for an associated column, it can expose this Type here.
        /// This allows the filtering code to be able to determine the correct type if the embeddable element lacks a value in the ValueType literal.
        /// </summary>
        /// <param name="ownerContext">The owner context for which to get the data type</param>
        /// <returns>The type of data expected by the editor for the particular ownerContext</returns>
		public override System.Type GetDataType(object ownerContext)
        {
            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            UltraTreeNodeCell cell = ownerContext as UltraTreeNodeCell;
            // The node comes from a cell element, a cell, or a node context, checked in that
            // order.
            UltraTreeNode node = element != null ? element.Node : cell != null ? cell.Node : ownerContext as UltraTreeNode;

            if (node != null)
            {
                UltraTreeNodeColumn dataColumn = node.GetDataColumnFromDisplayColumn(this.column);
                Type result = node.GetDataType(dataColumn);
                return result;
            }
            // Contexts without a node, such as a column, use the base data type.
            return base.GetDataType(ownerContext);
        }

        /// <summary>
        /// Retrieves the format and provider information.
        /// </summary>
        /// <param name="ownerContext">The context instance for which format info is requested.</param>
        /// <param name="format">Receives the format string.</param>
        /// <param name="provider">Receives the format provider.</param>
        public override void GetFormatInfo(object ownerContext, out string format, out System.IFormatProvider provider)
        {
            // Column settings take precedence; an empty format or a null provider falls back to
            // the base value.
            format = this.column.SettingsResolved.Format;
            provider = this.column.SettingsResolved.FormatProvider;

            string baseFormat = String.Empty;
            IFormatProvider baseProvider = null;
            base.GetFormatInfo(ownerContext, out baseFormat, out baseProvider);

            format = (format == null || format.Length <= 0) ? baseFormat : format;
            provider = provider == null ? baseProvider : provider;
        }

        /// <summary>
        /// Retrieves the ImageList to use in the editor. (An editor is allowed to not support this.)
        /// </summary>
        /// <param name="ownerContext">The context instance for which the image list is requested.</param>
        /// <returns></returns>
        public override ImageList GetImageList(object ownerContext)
        {
            UltraTree uGrid = this.column.Control;
            return uGrid == null ? null : uGrid.ImageList;
        }

        /// <summary>
        /// Returns the transparent color. (An editor is allowed to not support this.)
        /// </summary>
        /// <param name="ownerContext">The context instance for which the transparent color is requested.</param>
        /// <returns></returns>
        public override Color GetImageTransparentColor(object ownerContext)
        {
            UltraTree uGrid = this.column.Control;
            return uGrid == null ? Color.Transparent : uGrid.ImageTransparentColorResolved;
        }


        /// <summary>
        /// Retrieves the text to be displayed when the value is dbNull.
        /// </summary>
        /// <param name="ownerContext">The context instance for which the nullText is requested.</param>
        /// <param name="nullText"></param>
        /// <returns>True if the nullText was resolved otherwise false</returns>
        public override bool GetNullText(object ownerContext, out string nullText)
        {
            // Always reports the null text as resolved, even when the column's setting is null or
            // empty.
            nullText = this.column.SettingsResolved.NullText;
            return true;
        }

        /// <summary>
        /// Retrieves the ValueList that will act as a source for the associated editor to use to display drop down items.
        /// </summary>
        /// <param name="ownerContext">The context instance for which the valuelist is requested.</param>
        /// <returns>The value list to use in association with the editor</returns>
        public override Infragistics.Win.IValueList GetValueList(object ownerContext)
        {
            IValueList valueList = this.column.ValueList;
            // The column's value list takes precedence over the base value list.
            return valueList != null ? valueList : base.GetValueList(ownerContext);
        }

        /// <summary>
        /// Retrives whether an element/editor associated with this instance should allow user interaction.
        /// </summary>
        /// <param name="ownerContext">The context instance for which to determine if enabled</param>
        /// <returns>Retrieves whether an element/editor associated with this instance should allow user interaction.</returns>
        public override bool IsEnabled(object ownerContext)
        {
            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            UltraTreeNodeCell cell = ownerContext as UltraTreeNodeCell;
            // A node context passed directly is not recognised here, so the column's enabled rule
            // receives null.
            UltraTreeNode node =  element == null ? cell == null ? null : cell.Node : element.Node;

            return this.column.SettingsResolved.IsCellEnabled(node);
        }

        /// <summary>
        /// Retrives whether an element/editor associated with this instance should allow user modification.
        /// </summary>
        /// <param name="ownerContext">The context instance for which to determine if readonly</param>
        /// <returns>Retrieves whether an element/editor associated with this instance should allow user modification.</returns>
        public override bool IsReadOnly(object ownerContext)
        {
            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            UltraTreeNodeCell cell = ownerContext as UltraTreeNodeCell;
            // As with IsEnabled, only a cell element or a cell provides a node; otherwise null is
            // passed.
            UltraTreeNode node = element == null ? cell == null ? null : cell.Node : element.Node;

            return this.column.SettingsResolved.IsCellReadOnly(node);
        }

        /// <summary>
        /// Indicates whether the text inside the editor will be multiline or not
        /// </summary>
        /// <param name="ownerContext">The context instance</param>
        /// <returns>Returns true if multiline text editing is allowed</returns>
        public override bool IsMultiLine(object ownerContext)
        {
            // Multiline and wrapping follow the same column setting, so wrapping text always
            // implies multiline editing.
            return this.column.SettingsResolved.CellWrapText;
        }

        /// <summary>
        /// Indicates whether the text inside the editor will wrap or not when multiline support is enabled
        /// </summary>
        /// <param name="ownerContext">The context instance</param>
        /// <returns>Returns true if multiline text with wraping is allowed</returns>
        public override bool WrapText(object ownerContext)
        {
            return this.column.SettingsResolved.CellWrapText;
        }


        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">The context instance for which the appearance is requested.</param>
        /// <param name="appearance">Resolved appearance</param>
        /// <param name="requestedProps"></param>
        /// <param name="area"></param>
        /// <param name="hotTracking"></param>
        /// <param name="customArea"></param>
        /// <returns></returns>
        public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
            // Only the default and text areas take the column's cell appearance; other areas, such
            // as buttons, fall back to the base.
            if (area == EmbeddableEditorArea.Default || area == EmbeddableEditorArea.Text)
            {
                UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
                UltraTreeNodeCell cell = ownerContext as UltraTreeNodeCell;
                UltraTreeNode node = element != null ? element.Node : cell != null ? cell.Node : ownerContext as UltraTreeNode;

                this.column.SettingsResolved.ResolveCellAppearance( node, ref appearance, ref requestedProps );
                return true;
            }
            return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
        }


        /// <summary>
        /// Returns whether the mouse cursor should be the editor's cursor or the default arrow cursor.
        /// An editor is supposed to resolve the cursor based on the mouse that's passed in to its ResolveCursor function,
        /// such as displaying the i-beam for the edit mode, a hand over a link or date selection area, a hand when inside
        /// the mask, etc... However, in some cases, the editor may be the primary area for scrolling content such as in the
        /// UltraTextEditor. In those cases, we might want for the editor not to specify its own cursor when outside the
        /// edit mode, but we should still be giving it control when in the edit mode. Plus, the editor might implement drag-drop
        /// in the editor in which case it will specify whether to use the default cursor. A call will be made to this method
        /// for every mouse cursor change inside the editor (when HasHotTracking flag is set).
        /// </summary>
        /// <param name="ownerContext">The context instance for which the cursor is resolved</param>
        /// <returns>false if the editor's resolved cursor should be used. true if the editor's cursor should be the default arrow cursor.</returns>
        public override bool UseDefaultEditorCursor(object ownerContext)
        {
            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            UltraTreeNodeCell cell = ownerContext as UltraTreeNodeCell;
            UltraTreeNode node = element != null ? element.Node : cell != null ? cell.Node : ownerContext as UltraTreeNode;

            // Based on cell mode
            return this.column.SettingsResolved.CanCellEnterEditMode(node);

        }

        /// <summary>
        /// Use this object supported by the owner editor for interchange to keep track of an item in a valuelist or comboboxitem
        /// </summary>
        /// <param name="ownerContext">The context instance for which the editor context is requested</param>
        /// <returns></returns>
        public override object GetEditorContext(object ownerContext)
        {
            // Only an existing cell carries an editor context; contexts without a cell yield null.
            UltraTreeNodeCell cellInfo = this.GetCellIfItExists(ownerContext);

            if (cellInfo != null)
                return cellInfo.EditorContext;

            return null;
        }


        /// <summary>
        /// Called when the editor has changed it's editor context.
        /// </summary>
        /// <param name="ownerContext">The owner context.</param>
        /// <param name="editorContext">The editor context.</param>
        /// <remarks>Editors that exhibit certain behaviors such as a dropdowns that contain items that need to be selected should implement this method and use the context from it</remarks>
        public override void SetEditorContext(object ownerContext, object editorContext)
        {
            // Only integer editor contexts are stored, since the cell's EditorContext takes an
            // int.
            if (editorContext is System.Int32)
            {
                UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
                UltraTreeNode node = element != null ? element.Node : null ;

                TreeNodesCollection nodes = node != null ? node.ParentNodesCollection : null;

                // While the bound data source is being disposed, the context is not written back
                // to the cell.
                if (nodes == null || nodes.IsDataSourceDisposing)
                    return;

                // Without a cell element, a cell passed directly is used; the disposal check above
                // needs a cell element, so that path returns early.
                UltraTreeNodeCell cell = element != null ? element.Cell : ownerContext as UltraTreeNodeCell;

                if (cell != null)
                    cell.EditorContext = (int)editorContext;
            }
        }


        /// <summary>
        /// Retrieves the parent control for this editor. This function is intended to retrive any control which associates itself with the element when a user performs a certain action to the element (such as the enter key).
        /// </summary>
        /// <param name="ownerContext">The context instance for which the contextual interface is requested.</param>
        /// <returns>The parent control of the element which calls this interface.</returns>
        public override Control GetControl(object ownerContext)
        {
            return this.column.Control;
        }

        /// <summary>
        /// Indicates whether to enter edit mode when the editor is clicked by the user
        /// </summary>
        /// <param name="ownerContext">The context instance</param>
        /// <returns>Returns true if the editor should enter edit mode on click; otherwise false.</returns>
        public override bool EnterEditModeOnClick(object ownerContext)
        {
            // A click never starts editing through the editor; edit mode is entered through the
            // tree.
            return false;
        }


        /// <summary>
        /// Called before the editor enters edit mode.
        /// </summary>
        /// <remarks>
        /// Edit mode is allowed only if the cell containing the element can enter edit mode; the column then hooks the editor's events.
        /// </remarks>
        /// <param name="editor">The current editor.</param>
        /// <param name="element">The current element</param>
        /// <returns>True if the editor may enter edit mode; otherwise false.</returns>
        protected internal override bool OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, EmbeddableUIElementBase element)
        {
            // Edit mode needs a tree cell element above the editor element; without one, or when
            // the cell cannot enter edit mode, entry is refused.
            UltraTreeNodeCellUIElement tnCellUIElement = element != null ? element.GetAncestor(typeof(UltraTreeNodeCellUIElement)) as UltraTreeNodeCellUIElement : null;

            if (tnCellUIElement != null)
            {
                if (tnCellUIElement.Column.SettingsResolved.CanCellEnterEditMode(tnCellUIElement.Node))
                {
                    EmbeddableUIElementBase editElement = tnCellUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                    if (editElement != null)
                    {
                        // Editor events are hooked only once entry is allowed, so a refused entry
                        // leaves no handlers attached.
                        tnCellUIElement.Column.HookEditorEvents(editElement.Editor, true);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Called when a mouse button is pressed over the editor element.
        /// </summary>
        /// <param name="embeddableElem">The editor element</param>
        /// <param name="e">The mouse down event args</param>
        public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
        {
            // The second argument is true when the press did not land on an editor button.
            CellMouseDownInfo cellInfo = new CellMouseDownInfo(e, !e.IsButton);

            // The ancestor is dereferenced on the next line, so the editor element must sit inside
            // a tree cell element.
            UltraTreeNodeCellUIElement tnCellUIElement = e.EmbeddableElement.GetAncestor(typeof(UltraTreeNodeCellUIElement)) as UltraTreeNodeCellUIElement;

            // The node handles the press first; its decision on eating the message and notifying
            // the parent is copied back to the event args before the link case may override
            // EatMessage.
            tnCellUIElement.Node.OnCellMouseDown( cellInfo );

            e.EatMessage = cellInfo.EatMessage;
            e.NotifyParentElement = cellInfo.NotifyParentElement;

            // For a link, the node is activated first and the link click is swallowed only if
            // activation succeeded and, unless the click action selects the node only, the cell
            // also became active. Otherwise the message goes through so the editor can still act
            // on it.
            if (e.ElementType == Infragistics.Win.EmbeddableClickEventArgs.EmbeddableElementType.Link && tnCellUIElement != null)
            {
                UltraTree tree = this.column.Control;
                CellClickAction action = tnCellUIElement.Node.CellClickActionResolved;
                bool eatMessage = true;

                tree.SetActiveNode(tnCellUIElement.Node);

                if (!tnCellUIElement.Node.IsActive ||
                      (action != CellClickAction.SelectNodeOnly && !tnCellUIElement.Cell.IsActive))
                {
                    eatMessage = false;
                }

                if (eatMessage)
                {
                    e.EatMessage = true; //We do not want the editor's mouse down message to be received if we click on the link
                }
                else
                {
                    e.EatMessage = false; //We want them to be able to select the end element - either autoedit or the button.
                }
            }
        }

        /// <summary>
        /// Called when the editor element is double clicked.
        /// </summary>
        /// <remarks>
        /// The node processes the double click unless its cell is the active cell and is in edit mode.
        /// </remarks>
        /// <param name="embeddableElem">The editor element</param>
        /// <param name="e">The click event args</param>
        public override void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
        {
            if (embeddableElem != null)
            {
                object ownerContext = embeddableElem.OwnerContext;

                // Only a cell element context identifies the node; other contexts leave the double
                // click unhandled.
                UltraTreeNode node = ownerContext is UltraTreeNodeCellUIElement ? ((UltraTreeNodeCellUIElement)ownerContext).Node : null;

                if (node != null)
                {
                    UltraTree uTree = this.column.Control;

                    
                    // A double click on the active cell while it is being edited belongs to the
                    // editor; in every other case, including when the column has no control, the
                    // node handles it.
                    bool okToContinue = uTree == null ? false : uTree.IsActiveCell(node, this.column) && uTree.IsCellInEditMode == true;

                    if (! okToContinue)
                        node.ProcessDoubleClick(false);
                }
            }
        }

        /// <summary>
        /// Retrieves the border style of the container for the embeddable API (such as the UltraGridCellUIElement).
        /// </summary>
        /// <param name="ownerContext">the context Instance</param>
        /// <param name="borderStyle">the resolved border style</param>
        /// <returns>Returns true if the borderstyle was resolved; otherwise returns false and the editor's element will revert to it's default behavior</returns>
        public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
        {
            // The cell element draws the border, so the editor element is told to draw none.
            borderStyle = UIElementBorderStyle.None;
            return true;
        }

        /// <summary>
        /// Called to determine whether the container that is maintaining the cell, should handle this keystroke,
        /// </summary>
        /// <param name="keyDataArg">The key(s) to check</param>
        /// <param name="element">The current element</param>
        /// <returns>True if the container should handle this action, otherwise false.</returns>
        public override bool IsKeyMapped(Keys keyDataArg, EmbeddableUIElementBase element)
        {
            UltraTree grid = this.column.Control;
            if (grid == null)
                return false;

            // When TabNavigation is NextControl the tree does not handle the keys
            // so navigation can move on to the next control.
            if( grid.ColumnSettings.TabNavigationResolved == TabNavigation.NextControl )
                return false;

            // Mappings are matched against the tree's current state flags, converted to an int for
            // the lookup.
            return grid.KeyActionMappings.IsKeyMapped(keyDataArg, Convert.ToInt32(grid.CurrentState));
        }

        /// <summary>
        /// Sets the initial max length that the editor's textbox can accept
        /// </summary>
        /// <remarks>
        /// The MaxLength of the TextBox is only ever notified of through-view initially.  This is done so that the cell will dynamically change its behaviour depending on whether it has a value list or not.
        /// </remarks>
        /// <param name="ownerContext">The context instance for which the max length is requested</param>
        /// <param name="maxLength">The initial max length that the editor's textbox can accept.</param>
        /// <return>False if the EditorWithText's TextBox should use Int.Max as its initial MaxLength.  True if this value is allowed to be overridden.</return>
        public override bool GetMaxLength(object ownerContext, out int maxLength)
        {
            // If the column or the data source provides a maxlength, use it to initialize
            // the editor's maxlength. 
            if (column.MaxLength > 0)
            {
                maxLength = column.MaxLength;
                return true;
            }
            
            // Only a cell element supplies a node here; a node or cell passed directly falls
            // through to the base max length.
            UltraTreeNode node = (ownerContext as UltraTreeNodeCellUIElement) is UltraTreeNodeCellUIElement ? ((ownerContext as UltraTreeNodeCellUIElement).Node) : null;

            // If the node is null... always default to the base. 
			if (node != null)
			{
				DataColumn dataColumn = column.GetDataColumn(node);

				// A DataColumn MaxLength of -1 means no limit, so only positive values are passed
				// on to the editor.
				if ((dataColumn != null) &&
					(dataColumn.MaxLength > 0))
				{
					maxLength = dataColumn.MaxLength;
					return true;
				}
			}

			return base.GetMaxLength(ownerContext, out maxLength);
		}

		/// <summary>
		/// MaskInfo is used by certain editors to specify the editing mask.
		/// </summary>
		/// <param name="ownerContext">The context instance, such as UltraGridCellUIElement for which the mask info is being requested.</param>
		/// <param name="mask">If the return value is true, this out param receives the mask.</param>
		/// <param name="dataMode">If the return value is true, this out param receives the dataMode.</param>
		/// <param name="displayMode">If the return value is true, this out param receives the displayMode.</param>
		/// <param name="clipMode">If the return value is true, this out param receives the clipMode.</param>
		/// <returns>True if the property setting is allowed to override whatever is implemented in the base EmbeddableEditor or otherwise by the designer</returns>
		public override bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode)
		{
			string maskResolved = null;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode dataModeResolved = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode displayModeResolved = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode clipModeResolved = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			
			// A mask resolved by the base is passed on unchanged, together with its three modes.
			bool result = base.GetMaskInfo( ownerContext, out maskResolved, out dataModeResolved, out displayModeResolved, out clipModeResolved );

			if ( result )
			{
				mask = maskResolved;
				displayMode = displayModeResolved;
				dataMode = dataModeResolved;
				clipMode =  clipModeResolved;
				return true;
			}

            // With no base mask, the owner still returns true with a null mask, so the display
            // includes literals while the stored and clipboard text stay raw.
            mask = null;

			// The display includes literals, data and clip modes are raw.
			dataMode		= Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			displayMode		= Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
			clipMode		= Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;

			return true;
		}

		/// <summary>
		/// Returns whether this cell accepts nulls. 
		/// </summary>
		/// <param name="ownerContext">The context instance to get nullability for.</param>
		/// <returns>True if this cell accepts nulls, false if not.</returns>
		public override bool IsNullable(Object ownerContext)
		{
			UltraTreeNodeCellUIElement tnCellUIElement = ownerContext as UltraTreeNodeCellUIElement;
			UltraTreeNodeCell cell			= ownerContext as UltraTreeNodeCell;
			UltraTreeNode node				= tnCellUIElement != null ? tnCellUIElement.Node
				: cell != null ? cell.Node : ownerContext as UltraTreeNode;

			// Without a node, the cell is treated as accepting nulls.
			if (node != null)
				return this.column.IsNullable(node);

			return true;
		}

		/// <summary>
		/// Retrieves the UltraScrollBarLook from the associated control.
		/// (This is in order for the editor to be able to have a scrollbar that looks 
		/// consistent with the rest of the grid).
		/// </summary>
		/// <param name="ownerContext">The context instance, such as UltraGridCellUIElement for which the ScrollBarLook is being requested.</param>
		/// <returns></returns>
		public override Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
		{
			UltraTree control = this.column.Control;
			return control == null ? null : control.ScrollBarLook;
		}

		/// <summary>
		/// Retrieves the default appearance for the editor element
		/// </summary>
		/// <param name="ownerContext">The context instance for which the default appearance is requested.</param>
		/// <param name="appearance">returns a complete Infragistics.Win.AppearanceData structure with non-resolved values. The value of each property should default to Default.</param>
		/// <param name="requestedProps">specifies requested appearance information. Can be used to optimize the returned values by letting the implementor know which values are needed.</param>
		/// <param name="area">specifies the area that appearance data is being retrieved for (Element, Text, Image)</param>
		/// <param name="hotTracking">specifies whether the element/area is being 'hot-tracked'</param>
		/// <param name="customArea">if requested for a custom area of an element</param>
		/// <returns>True if appearance was provided for the ownerContext, otherwise false and the I/G editor Element will use it's default appearances</returns>
		public override bool ResolveDefaultAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			if (area == EmbeddableEditorArea.Default || area == EmbeddableEditorArea.Text)
			{
				// Do not request BackColorDisabled unless it has been set on the appearance.
				if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
				{
					requestedProps &= ~AppearancePropFlags.BackColorDisabled;
				}

				// Returning true here means the default and text areas never take the base default
				// appearance.
				return true;
			}
			return base.ResolveDefaultAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
		}

		/// <summary>
		/// Retrieves the type converter.
		/// </summary>
		/// <param name="ownerContext">The context instance</param>
		/// <param name="ignoreTypeConverters"></param>
		/// <remarks>
		/// This method is called during intialization of the editor if the editor doesn't override the Value property. The designer may provide a mechanism to specify the type converter in a non-regular manner.
		/// </remarks>
		/// <returns></returns>
		public override System.ComponentModel.TypeConverter GetTypeConverter(object ownerContext, out bool ignoreTypeConverters)
		{
			ignoreTypeConverters = false;
            			
			UltraTreeNodeCellUIElement cellUIElement	= ownerContext as UltraTreeNodeCellUIElement;
			UltraTreeNode node							= ownerContext as UltraTreeNode;
            UltraTreeNodeCell cell                      = ownerContext as UltraTreeNodeCell;

			// A node context is used as is; otherwise the node comes from a cell element or a
			// cell.
			if ( node == null )
			{
				if ( cellUIElement != null )
					node = cellUIElement.Node;
				else if ( cell != null )
					node = cell.Node;
			}

            // A converter on the bound property descriptor takes precedence over the base type
            // converter; unbound nodes or a null converter fall back.
            System.ComponentModel.PropertyDescriptor boundPropDescriptor = node != null ? node.GetBoundPropertyDescriptor( this.column ) : null;

            if ( null != boundPropDescriptor )
            {
                System.ComponentModel.TypeConverter typeConverter = boundPropDescriptor.Converter;

                if ( null != typeConverter )
                    return typeConverter;
            }                

			return base.GetTypeConverter(ownerContext, out ignoreTypeConverters);
		}

        #region GetCellIfItExists

        /// <summary>
        /// Returns the cell from the provided owner context
        /// </summary>
        /// <param name="ownerContext">The owner context</param>
        /// <returns>The cell if it exists</returns>
        private UltraTreeNodeCell GetCellIfItExists(object ownerContext)
        {
            // A cell context is returned as is; a column context never maps to a single cell.
            if (ownerContext is UltraTreeNodeCell)
                return ownerContext as UltraTreeNodeCell;
            if (ownerContext is UltraTreeNodeColumn)
                return null;

            UltraTreeNodeCellUIElement element = ownerContext as UltraTreeNodeCellUIElement;
            UltraTreeNode node = ownerContext as UltraTreeNode;

            if (node == null && element != null)
                node = element.Node;

            if (node == null)
                return null;


            // Cells are looked up only when the node already has one for this column, so this
            // lookup never creates a cell.
            if (node.Cells.HasCell(this.column))
                return node.Cells[this.column];

            return null;
        }

        #endregion //GetCellIfItExists
	}
}
