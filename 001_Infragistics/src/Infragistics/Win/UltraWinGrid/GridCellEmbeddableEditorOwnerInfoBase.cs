using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinGrid
{
    internal abstract class GridCellEmbeddableEditorOwnerInfoBase : GridEmbeddableEditorOwnerInfoBase
    {
        #region GetShowInkButton

        /// <summary>
        /// 	<para>Gets whether the ink button should be shown when ink editing is enabled.</para>
        /// </summary>
        /// <param name="ownerContext">The object that is making this call.</param>
        /// <remarks>
        /// 	<para>By default, this property is 'Inherit', which causes the embeddable editor owner to defer the call to the DefaultOwner.</para>
        /// </remarks>
        public override Infragistics.Win.ShowInkButton GetShowInkButton(
            object ownerContext)
        {
            // The column setting wins; only Inherit falls through to the editor's default owner.
            ShowInkButton retValue = this.Column.ShowInkButtonResolved;

            if (retValue != ShowInkButton.Inherit)
                return retValue;

            return base.GetShowInkButton(ownerContext);
        }

        #endregion GetShowInkButton

        internal GridCellEmbeddableEditorOwnerInfoBase(UltraGridColumn column)
            : base(column)
        {
        }

        /// <summary>
        /// Gets the editor context associated with the column cell.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override object GetEditorContext(object ownerContext)
        {
            // Group-by rows keep their editor context on the row itself, not on a cell, so they
            // are checked first.
            UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext(ownerContext);

            if (row != null)
            {
                UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;

                if (groupByRow != null)
                    return groupByRow.EditorContext;

                // GetCellIfAllocated avoids creating a cell just to read its context; an
                // unallocated cell yields null.
                UltraGridCell cell = row.GetCellIfAllocated(this.column);

                if (cell != null)
                    return cell.EmbeddableEditorContext;
            }

            return null;
        }

        /// <summary>
        /// Sets the editor context associated with the column cell.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="editorContext"></param>
        public override void SetEditorContext(object ownerContext, object editorContext)
        {
            UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext(ownerContext);

            if (row != null)
            {
                UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;

                if (groupByRow != null)
                {
                    groupByRow.EditorContext = editorContext;
                    return;
                }

                // Unlike the getter, setting goes through Cells, which allocates the cell if
                // needed so the context can be stored.
                UltraGridCell cell = row.Cells[this.column];
                cell.EmbeddableEditorContext = editorContext;
            }
        }

        /// <summary>
        /// Gets the text returned when DBNull is converted to string.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="nullText"></param>
        /// <returns></returns>
        public override bool GetNullText(object ownerContext, out string nullText)
        {
            // Null or empty column text defers to the editor's default owner; the method always
            // reports success even if no text is found.
            nullText = this.Column.NullTextResolved;

            if (String.IsNullOrEmpty(nullText))
            {
                EmbeddableEditorBase editor = this.GetEditor(ownerContext);
                EmbeddableEditorOwnerBase editorOwner = editor != null ? editor.DefaultOwner : null;

                if (editorOwner != null)
                    editorOwner.GetNullText(ownerContext, out nullText);
            }

            return true;
        }

        /// <summary>
        /// 	<para>Gets the embeddable element associated with the embeddable editor.</para>
        /// </summary>
        /// <param name="ownerContext">The object that is making this call.</param>
        public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
        {
            // get the cell element
            CellUIElementBase cellElement = GridEmbeddableEditorOwnerInfoBase.GetWrappedCellElement(ownerContext);

            if (cellElement == null)
            {
                UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext(ownerContext);

                if (row != null)
                {
                    // the element returned by wrapping the cell element might be null if
                    // the cell is being scrolled in and out of view, in which case the
                    // grid may have processed paint before the layout and therefore still
                    // pointing to the old cell element
                    //
                    // get the cell element from the row/column intersection element
                    UIElement rcrElemParent = this.GetRCRIntersectionElem(ownerContext);

                    // The descendant lookup is keyed on both row and column so the cell for this
                    // column is found, not a sibling cell.
                    cellElement = rcrElemParent != null
                        ? (CellUIElementBase)rcrElemParent.GetDescendant(typeof(CellUIElementBase),
                            new object[] { row, this.Column })
                        : null;
                }
            }

            // return the first EmbeddableUIElement that was found of the cell element's descendants
            //
            return cellElement != null ? cellElement.FindEmbeddableUIElement(/*excludeMyself:*/false) : null;
        }

        /// <summary>
        /// Gets the format string and format info provider which are applied for display/edit of raw 'data' value to yield 'display' text.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="format">Format string applied when converting 'data' value to 'display' value.</param>
        /// <param name="provider">IFormatProvider applied when converting 'data' value to 'display' value.</param>
        public override void GetFormatInfo(object ownerContext, out string format, out System.IFormatProvider provider)
        {
            //If the column has format and formatinfo then we are done.
            if (this.column.Format != null && this.column.FormatInfo != null)
            {
                // Both set on the column means the editor's defaults are never consulted.
                format = this.column.Format;
                provider = this.column.FormatInfo;
                return;
            }

            //For any property which where not set on the column, then ask the editor's default owner to provide it.
            string embeddableEditorFormat = null;
            System.IFormatProvider embeddableEditorFormatInfo = null;

            //get the format and formatinfo from the embeddable editor default owner.

            base.GetFormatInfo(ownerContext, out embeddableEditorFormat, out embeddableEditorFormatInfo);

            // Each of format and provider is resolved separately, so a column may supply one and
            // the editor the other.
            if (this.column.Format != null)
                format = this.column.Format;
            else
                format = embeddableEditorFormat;

            if (this.column.FormatInfo != null)
                provider = this.column.FormatInfo;
            else
                provider = embeddableEditorFormatInfo;
        }

        /// <summary>
        /// Information about the mask to use while generating display text or during editing.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="mask">The mask to use during editing and data=>display conversion operations.</param>
        /// <param name="dataMode">Specifies how data values are converted to display text.</param>
        /// <param name="displayMode">Specifies how display text should be returned by the editor.</param>
        /// <param name="clipMode">Specifies how data values are returned by the editor during editing.</param>
        public override bool GetMaskInfo(object ownerContext,
            out string mask,
            out MaskMode dataMode,
            out MaskMode displayMode,
            out MaskMode clipMode)
        {
            //The owner can control the data mode, display mode, and clip mode and the mask, but only if the 
            //UseEditorMaskSettings property is set to true.
            if (this.column.UseEditorMaskSettings == true)
            {
                //Since the owner contains 'use editor mask settings', get mask from the underlying editor.
                base.GetMaskInfo(ownerContext, out mask, out dataMode, out displayMode, out clipMode);

                // With editor mask settings on, the editor's modes are used as given; the column
                // mask only fills in a missing editor mask.
                if (mask == null)
                    mask = this.column.MaskInput;

                return true;
            }

            //if the column has mask info, use it.
            mask = this.Column.MaskInput;

            //get the mask from the underlying editor if none set at the column level
            if (mask == null)
                base.GetMaskInfo(ownerContext, out mask, out dataMode, out displayMode, out clipMode);

            //the masked edit mode on the column overrides the masked edit mode on the underlying editor.
            dataMode = this.Column.MaskDataMode;
            // Column modes always override the editor's modes here, even when the mask itself came
            // from the editor.
            displayMode = this.Column.MaskDisplayMode;
            clipMode = this.Column.MaskClipMode;

            // Raw display on a DateTimeEditor would drop the date separators, so literals are
            // kept.
            if (displayMode == MaskMode.Raw)
            {
                // if the editor is the DateTimeEditor, then we want to use IncludeLiterals for the displaymode
                EmbeddableEditorBase editor = this.GetEditor(ownerContext);

                if (editor is DateTimeEditor)
                    displayMode = MaskMode.IncludeLiterals;
            }

            // Same rule keyed on data type: a DateTime column with Raw data mode always displays
            // with literals, whatever display mode the column set.
            if ((dataMode == MaskMode.Raw) &&
                (typeof(System.DateTime) == this.Column.DataType))
                displayMode = MaskMode.IncludeLiterals;

            return true;
        }

        /// <summary>
        /// For editors that use input masking, this character is used as a placeholder for the portion of the mask which is only literal - like the dashes in SSN field.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="padChar"></param>
        public override bool GetPadChar(object ownerContext, out char padChar)
        {
            // The editor's pad char is used only when editor mask settings are on and the editor
            // actually supplies one; otherwise the column's value is used.
            if (this.column.UseEditorMaskSettings == true &&
                base.GetPadChar(ownerContext, out padChar) == true)
                return true;

            padChar = this.Column.PadChar;

            return true;
        }

        /// <summary>
        /// For editors that use input masking, this character is used as a prompt in the regions of the display field into which user input is requested.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="promptChar"></param>
        public override bool GetPromptChar(object ownerContext, out char promptChar)
        {
            // Same precedence as the pad char: editor first only when editor mask settings are on,
            // else the column.
            if (this.column.UseEditorMaskSettings == true &&
                base.GetPromptChar(ownerContext, out promptChar) == true)
                return true;

            promptChar = this.Column.PromptChar;

            return true;
        }

        /// <summary>
        /// When true, controls should continue searching for a best match value in the available list until edit mode ends. When false, controls can stop searching once it finds a list entry that matches the first group of typed characters.
        /// </summary>
        /// <param name="ownerCotext"></param>
        public override bool GetAutoEdit(object ownerCotext)
        {
            //Get it from the column.
            if (AutoCompleteMode.Append != this.Column.AutoCompleteModeResolved)
                return false;

            // Auto edit is true only for Append; Suggest or other modes return false.
            return true;
        }

        /// <summary>
        /// 	<para>Gets the <see cref="Infragistics.Win.AutoCompleteMode"/> that should be used.</para>
        /// </summary>
        /// <param name="ownerContext">The object that is making this call.</param>
        public override AutoCompleteMode GetAutoCompleteMode(object ownerContext)
        {
            return this.Column.AutoCompleteModeResolved;
        }

        /// <summary>
        /// 	<para>Gets the <see cref="Infragistics.Win.AutoSuggestFilterMode"/> that should be used.</para>
        /// </summary>
        /// <param name="ownerContext">The object that is making this call.</param>
        public override AutoSuggestFilterMode GetAutoSuggestFilterMode(object ownerContext)
        {
            return this.Column.AutoSuggestFilterModeResolved;
        }

        /// <summary>
        /// Gets the autosize info.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="autoSizeEdit">When true, the size of the editor should be determined by the AutoSizeEdit logic. When false, the size of the editor should match the cell size.</param>
        /// <param name="startSize">Size - The starting size for the editor before autosizing takes effect.</param>
        /// <param name="maxSize">Size - The maximum size to which the editor can grow during autosizing.</param>
        public override bool GetAutoSizeEditInfo(object ownerContext, out bool autoSizeEdit, out Size startSize, out Size maxSize)
        {
            //If the owner property is anything but True, then we know that we should not autosize the edit.
            if ((DefaultableBoolean.True != this.Column.AutoSizeEdit) ||
                //Or if the layout is null we can bail.
                this.Column.Layout == null ||
                //Or that we have not had auto size edit event fire, bail.
                this.Column.Layout.LastAutoSizeEditEventArgs == null ||
                //Or that the last auto size edit event args said that we can not autosize, bail.
                this.Column.Layout.LastAutoSizeEditEventArgs.Cancel)
            {
                // Any failed condition disables autosizing with empty sizes, but still returns
                // true so the editor does not ask another owner.
                autoSizeEdit = false;
                startSize = Size.Empty;
                maxSize = Size.Empty;
                return true;
            }

            //Else take the with and height for the start size, and max with and max height for the max size
            autoSizeEdit = true;
            // Sizes come from the last AutoSizeEdit event the layout recorded, not from the
            // current cell.
            startSize = new Size(this.Column.Layout.LastAutoSizeEditEventArgs.StartWidth, this.Column.Layout.LastAutoSizeEditEventArgs.StartHeight);
            maxSize = new Size(this.Column.Layout.LastAutoSizeEditEventArgs.MaxWidth, this.Column.Layout.LastAutoSizeEditEventArgs.MaxHeight);
            return true;
        }


		/// <summary>
		/// Answers only AutoSizeEditInfoParameters itself, using the same conditions as
		/// GetAutoSizeEditInfo; any other request goes to the base owner.
		/// </summary>
		public override bool GetExtendedInfo(object ownerContext, ref object info)
		{
			if (info is AutoSizeEditInfoParameters)
			{
				AutoSizeEditInfoParameters autoSizeEditInfoParameters = (AutoSizeEditInfoParameters)info;

				if ((DefaultableBoolean.True != this.Column.AutoSizeEdit) ||
					this.Column.Layout == null ||
					this.Column.Layout.LastAutoSizeEditEventArgs == null ||
					this.Column.Layout.LastAutoSizeEditEventArgs.Cancel)
				{
					autoSizeEditInfoParameters.autoSize = false;
					autoSizeEditInfoParameters.startSize = Size.Empty;
					autoSizeEditInfoParameters.maxSize = Size.Empty;
					autoSizeEditInfoParameters.addExtraLineForPadding = true;
					// -1 is passed through as the padding value when autosizing is off.
					autoSizeEditInfoParameters.multiLineTextboxHeightPadding = -1;

				}
				else
				{
					CancelableAutoSizeEditEventArgs args = this.Column.Layout.LastAutoSizeEditEventArgs;

					autoSizeEditInfoParameters.autoSize = true;
					autoSizeEditInfoParameters.startSize = new Size(args.StartWidth, args.StartHeight);
					autoSizeEditInfoParameters.maxSize = new Size(args.MaxWidth, args.MaxHeight);
					// Only an explicit False turns the extra line off; Default and True both keep
					// it.
					if (args.AddExtraLineForPadding == DefaultableBoolean.False)
					{
						autoSizeEditInfoParameters.addExtraLineForPadding = false;
					}
					else
					{
						autoSizeEditInfoParameters.addExtraLineForPadding = true;
					}
					autoSizeEditInfoParameters.multiLineTextboxHeightPadding = args.MultiLineTextboxHeightPadding;

				}

				// Written back through the ref parameter so the caller sees the filled-in object.
				info = autoSizeEditInfoParameters;
			}
			else
				return base.GetExtendedInfo(ownerContext, ref info);

			return true;
		}
		

        /// <summary>
        /// Specifies how new line characters are handled in the editor.
        /// </summary>
        /// <param name="ownerContext"></param>
        public override bool IsMultiLine(object ownerContext)
        {
            return this.column.IsCellMultiLine;
        }

        /// <summary>
        /// Notifies the owner that the user double-clicked the mouse anywhere within the embeddable element.
        /// </summary>
        /// <param name="embeddableElem"></param>
        /// <param name="e"></param>
        public override void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
        {
            // Fire DoubleClickCell event when an embeddable editor inside a cell
            // which is wrapped by a cell UI element is double-clicked.
            //
            if (null != e)
            {
                // Button double-clicks are excluded so dropdown or spin buttons do not raise cell
                // events, except for check boxes whose glyph counts as a button.
                if (!e.IsButton	// We only want to fire the c.c. event when the editor is double clicked.
                    || embeddableElem is EmbeddableCheckUIElement // However we do want to fire it for check box editors.
                    )
                {
                    UltraGrid grid = this.Grid as UltraGrid;

                    if (null != grid)
                    {
                        CellUIElementBase dblClkCell = embeddableElem.OwnerContext as CellUIElementBase;
                        if (null != dblClkCell)
                        {
                            if (null != dblClkCell.Cell)
                                grid.FireEvent( GridEventIds.DoubleClickCell, new DoubleClickCellEventArgs(dblClkCell.Cell) );

                            if (null != dblClkCell.Row)
                            {
                                // The row event fires even when the wrapped cell is null, as long
                                // as the row is known.
                                grid.FireEvent(GridEventIds.DoubleClickRow, new DoubleClickRowEventArgs(dblClkCell.Row, RowArea.Cell));

                                // RowEditTemplateUIType is a flag set, so the template opens
                                // whenever the OnDoubleClickRow bit is present among others.
                                if ((dblClkCell.Row.Band.RowEditTemplateUITypeResolved & RowEditTemplateUIType.OnDoubleClickRow) != 0)
                                {
                                    dblClkCell.Row.ShowEditTemplate(true, TemplateDisplaySource.OnRowDoubleClick);
                                }
                            }
                        }
                    }

                }
            }

            // The base owner is always notified, whether or not grid events were fired.
            base.OnEditorDoubleClick(embeddableElem, e);
        }

        /// <summary>
        /// Gets the style of the editor buttons.
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="buttonStyle"></param>
        public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
        {
            // The layout's resolved button style wins; only Default defers to the editor's own
            // style.
            UIElementButtonStyle style = this.Band.GetButtonStyleResolved(
                     StyleUtils.GetControlAreaRole(this.Band.Layout),
                     StyleUtils.CachedProperty.ButtonStyleLayout, false);

            if (style != UIElementButtonStyle.Default)
            {
                buttonStyle = style;
                return true;
            }

            return base.GetButtonStyle(ownerContext, out buttonStyle);
        }

        /// <summary>
        /// Notifies the owner that the user clicked the mouse anywhere within the embeddable element.
        /// </summary>
        /// <param name="embeddableElem"></param>
        /// <param name="e"></param>
        public override bool OnEditorClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
        {
            if (null != e)
            {
                if (!e.IsButton	// We only want to fire the c.c. event when the editor is clicked.
                    || embeddableElem is EmbeddableCheckUIElement // However we do want to fire it for check box editors.
                    )
                {
                    UltraGrid grid = this.Grid as UltraGrid;

                    if (null != grid)
                    {
                        CellUIElementBase clkCell = embeddableElem.OwnerContext as CellUIElementBase;
                        if (null != clkCell)
                        {
                            if (null != clkCell.Cell)
                            {
                                // The hasFiredCellClick flag keeps ClickCell from firing twice for
                                // one click; this method sets it but never clears it.
                                if (!grid.hasFiredCellClick)
                                {
                                    grid.hasFiredCellClick = true;
                                    grid.FireEvent(GridEventIds.ClickCell, new ClickCellEventArgs(clkCell.Cell));
                                }

                                // Returning true marks the click as handled even when ClickCell
                                // was already raised, so the base owner is skipped.
                                return true;
                            }
                        }
                    }

                }
            }

            // Reached for button clicks, missing args, a non-UltraGrid owner, or no cell, so the
            // base handles them.
            return base.OnEditorClick(embeddableElem, e);
        }
    }

}
