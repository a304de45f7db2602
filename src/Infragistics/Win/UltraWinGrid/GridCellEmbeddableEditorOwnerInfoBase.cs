using System;


using System.Drawing;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Implementation of EmbeddableEditorOwnerInfo interface for ultra weg editor.
	/// </summary>
	internal abstract class GridCellEmbeddableEditorOwnerInfoBase : GridEmbeddableEditorOwnerInfoBase
	{
		#region GetShowInkButton

		/// <summary>
		/// A column-level setting other than Default takes precedence; Default defers to the shared
		/// owner logic.
		/// </summary>
		public override ShowInkButton GetShowInkButton( object ownerContext )
		{
			ShowInkButton res = this.Column.ShowInkButtonResolved;
			if ( res != ShowInkButton.Default )
				return res;

			return base.GetShowInkButton( ownerContext );
		}

		#endregion // GetShowInkButton

		#region Constructor

		internal GridCellEmbeddableEditorOwnerInfoBase( UltraGridColumn column ) : base( column )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region GetEditorContext

		/// <summary>
		/// Called when the editor's ownerContext's EditorContext property is accessed to get the value of it.
		/// editorContext argument indicates what the editor is requesting the context for. It's either going to 
		/// be the editor instance or one of its owner's instance. This enables the owner to change which editor
		/// context instance to provide or create a new one per request.
		/// </summary>
		public override object GetEditorContext( object ownerContext )
		{
			// Group-by rows keep their editor context on the row itself, while data rows keep it
			// on the cell.
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			if ( null != row )
			{
				UltraGridGroupByRow gbRow = row as UltraGridGroupByRow;
				if ( null != gbRow )
					return gbRow.EditorContext;

				// GetCellIfAllocated avoids creating a cell just to read its context; an
				// unallocated cell gives null.
				UltraGridCell cell = row.GetCellIfAllocated( this.column );
				if ( null != cell )
					return cell.EmbeddableEditorContext;
			}

			return null;
		}

		#endregion // GetEditorContext

		#region SetEditorContext

		/// <summary>
		/// Called when the editor's ownerContext's EditorContext property is assigned a value
		/// </summary>
		public override void SetEditorContext( object ownerContext, object editorContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			if ( null != row )
			{
				UltraGridGroupByRow gbRow = row as UltraGridGroupByRow;
				if ( null != gbRow )
					gbRow.EditorContext = editorContext;
				else
				{
					// Unlike the getter, the indexer here allocates the cell if needed, so setting
					// a context always has a cell to store it on.
					UltraGridCell cell = row.Cells[ this.column ];
					cell.EmbeddableEditorContext = editorContext;
				}
			}
		}

		#endregion // SetEditorContext

		#region GetNullText

		/// <summary>
		/// Returns the editor's NullText to be used in the cell.
		/// Default implementation returns any set NullText property.
		/// </summary>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="nullText">Editor's null text</param>
		/// <returns>Returns true if the editor owner's GetNullText in turn delegates to its callee
		/// and is delegated to by its callee.</returns>
		public override bool GetNullText( object ownerContext, out string nullText )
		{
			nullText = this.Column.NullTextResolved;

			// An empty column null text falls back to the editor's default owner. If there is no
			// editor or owner, nullText stays null or empty and the method still returns true.
			if ( string.IsNullOrEmpty( nullText ) )
			{
				EmbeddableEditorBase editor = this.GetEditor( ownerContext );
				EmbeddableEditorOwnerBase owner = (null != editor) ? editor.DefaultOwner : null;
				if ( null != owner )
					owner.GetNullText( ownerContext, out nullText );
			}

			return true;
		}

		#endregion // GetNullText

		#region GetEditorElement

		/// <summary>
		/// Returns the element that the editor is hosted in for the specified owner context.
		/// </summary>
		public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			// If no cell element is wrapped in the context, the cell element is looked up under
			// the row/column intersection element for the row and this column.
			CellUIElementBase cellElem = GridEmbeddableEditorOwnerInfoBase.GetWrappedCellElement( ownerContext );
			if ( null == cellElem )
			{
				UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );
				if ( null != row )
				{
					UIElement rcrIntersectionElem = this.GetRCRIntersectionElem( ownerContext );

					cellElem = null == rcrIntersectionElem ? null
						: (CellUIElementBase)rcrIntersectionElem.GetDescendant( typeof( CellUIElementBase ), new object[] { row, this.Column } );
				}
			}

			return null == cellElem ? null : cellElem.FindEmbeddableUIElement( false );
		}

		#endregion // GetEditorElement

		#region GetFormatInfo

		/// <summary>
		/// Returns any formatting information that applies to the editor for the specified context.
		/// </summary>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="format">Format string.</param>
		/// <param name="provider">IFormatProvider.</param>
		public override void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
		{
			// When both values are set on the column the base call is skipped. Otherwise each
			// value falls back to the owner's value on its own, so a column format can pair with
			// the owner's provider.
			if ( this.column.Format != null && this.column.FormatInfo != null )
			{
				format = this.column.Format;
				provider = this.column.FormatInfo;
				return;
			}

			string owner_format = null;
			IFormatProvider owner_provider = null;

			base.GetFormatInfo( ownerContext, out owner_format, out owner_provider );

			if ( this.column.Format != null )
				format = this.column.Format;
			else
				format = owner_format;

			if ( this.column.FormatInfo != null )
				provider = this.column.FormatInfo;
			else
				provider = owner_provider;
		}

		#endregion // GetFormatInfo

		#region GetMaskInfo

		/// <summary>
		/// Returns any masking information that applies to the editor for the specified context.
		/// </summary>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="mask">String mask</param>
		/// <param name="dataMode">Mask data mode</param>
		/// <param name="displayMode">Mask display mode</param>
		/// <param name="clipMode">Mask clip mode</param>
		/// <returns>Indicates whether any mask information was returned.</returns>
		public override bool GetMaskInfo(
			object ownerContext,
			out string mask,
			out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode,
			out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode,
			out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode )
		{
			// With editor mask settings, the editor decides all modes, and the column mask is used
			// only when the editor supplies none.
			if ( this.column.UseEditorMaskSettings )
			{
				base.GetMaskInfo( ownerContext,
					out mask,
					out dataMode,
					out displayMode,
					out clipMode );

				if ( mask == null )
					mask = column.MaskInput;
				return true;
			}

			mask = this.Column.MaskInput;

			// A null column mask takes the base mask, but the base's mode outputs are then
			// overwritten by the column's modes below.
			if ( mask == null )
				base.GetMaskInfo( ownerContext, out mask, out dataMode, out displayMode, out clipMode );

			dataMode = this.Column.MaskDataMode;
			displayMode = this.Column.MaskDisplayMode;
			clipMode = this.Column.MaskClipMode;

			// For a DateTimeEditor, Raw display becomes IncludeLiterals.
			if ( displayMode == Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw )
			{
				EmbeddableEditorBase editor = this.GetEditor( ownerContext );
				if ( editor is DateTimeEditor )
					displayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
			}

			// A Raw data mode on a DateTime column forces the display mode, not the data mode, to
			// IncludeLiterals.
			if ( dataMode == Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw &&
				typeof( System.DateTime ) == this.Column.DataType )
				displayMode = UltraWinMaskedEdit.MaskMode.IncludeLiterals;

			return true;
		}

		#endregion // GetMaskInfo

		#region GetPadChar

		/// <summary>
		/// Returns the editor (masked edit) pad char.
		/// </summary>
		public override bool GetPadChar( object ownerContext, out char padChar )
		{
			// The editor's pad char is used only if the editor reports one; otherwise the column
			// value applies, and true is always returned.
			if ( this.column.UseEditorMaskSettings && base.GetPadChar( ownerContext, out padChar ) )
				return true;

			padChar = this.Column.PadChar;
			return true;
		}

		#endregion // GetPadChar

		#region GetPromptChar

		/// <summary>
		/// Returns the editor (masked edit) prompt char.
		/// </summary>
		public override bool GetPromptChar( object ownerContext, out char promptChar )
		{
			// Same precedence as the pad char: editor first when enabled, then the column.
			if ( this.column.UseEditorMaskSettings && base.GetPromptChar( ownerContext, out promptChar ) )
				return true;

			promptChar = this.Column.PromptChar;
			return true;
		}

		#endregion // GetPromptChar

		#region GetAutoEdit

		/// <summary>
		/// Returns whether text completion should be automatically turned on.
		/// </summary>
		/// <param name="ownerCotext">Owner context</param>
		/// <returns><c>true</c> if text completion should be turned on, <c>false</c> otherwise.</returns>
		public override bool GetAutoEdit( object ownerCotext )
		{
			// Only Append counts as auto edit, so Suggest and other modes return false here.
			if ( this.Column.AutoCompleteModeResolved != Infragistics.Win.AutoCompleteMode.Append )
				return false;

			return true;
		}

		#endregion // GetAutoEdit

		#region GetAutoCompleteMode

		public override AutoCompleteMode GetAutoCompleteMode( object ownerContext )
		{
			return this.Column.AutoCompleteModeResolved;
		}

		#endregion // GetAutoCompleteMode

		#region GetAutoSuggestMode

		public override AutoSuggestFilterMode GetAutoSuggestFilterMode(object ownerContext)
		{
			return this.Column.AutoSuggestFilterModeResolved;
		}

		#endregion GetAutoSuggestMode

		#region GetAutoSizeEditInfo

		/// <summary>
		/// Returns the auto-size edit info.
		/// </summary>
		/// <param name="ownerContext">Owner context to retrieve appearance info for.</param>
		/// <param name="autoSizeEdit">Auto size edit.</param>
		/// <param name="startSize">Start size of the edit control.</param>
		/// <param name="maxSize">Maximum size to auto-size upto.</param>
		/// <returns>Returns true the owner's GetAutoSizeEditInfo implementation handled the call and
		/// didn't delegate to its callee.</returns>
		public override bool GetAutoSizeEditInfo( object ownerContext, out bool autoSizeEdit, out Size startSize, out Size maxSize )
		{
			// Auto-sizing needs AutoSizeEdit explicitly True and a last auto-size event that
			// exists and was not cancelled; in any other case both sizes are Size.Empty.
			if ( Infragistics.Win.DefaultableBoolean.True != this.Column.AutoSizeEdit ||
				null == this.Column.Layout ||
				null == this.Column.Layout.LastAutoSizeEditEventArgs ||
				this.Column.Layout.LastAutoSizeEditEventArgs.Cancel )
			{
				autoSizeEdit = false;
				startSize = Size.Empty;
				maxSize = Size.Empty;
			}
			else
			{
				autoSizeEdit = true;
				startSize = new Size( this.Column.Layout.LastAutoSizeEditEventArgs.StartWidth,
					this.Column.Layout.LastAutoSizeEditEventArgs.StartHeight );

				maxSize = new Size( this.Column.Layout.LastAutoSizeEditEventArgs.MaxWidth,
					this.Column.Layout.LastAutoSizeEditEventArgs.MaxHeight );
			}

			return true;
		}

		#endregion // GetAutoSizeEditInfo

		#region GetExtendedInfo

		/// <summary>
		/// Called when the editor needs extended information about the context of which it's being hosted in.
		/// </summary>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="info">
		/// <para>is a context sensitive information instance that some embeddable editors like TextEditor may be requesting
		/// (e.g. AutoEditInfo) information. TextEditor for example requests autoedit
		/// info i.e. whether it has to autocomplete the text as the user types, turn it on, turn it off etc...And if
		/// it does autocomplete what are the possibilities. Where do these possibilities come from. This method is
		/// used for this kind of information requests. If the owner recognizes and handles the context sensitive
		/// info type request its expected to fill the info with whatever it has and return true. Otherwise it should
		/// delegate to its callee. Pass calls to owner associated with the specified owner context. Call OwnerInfo
		/// sensitive to the owner context, if applicable.</para>
		/// </param>
		public override bool GetExtendedInfo( object ownerContext, ref object info )
		{
			// Only AutoSizeEditInfoParameters is handled here; every other request goes to the
			// base owner.
			if ( info is AutoSizeEditInfoParameters )
			{
				AutoSizeEditInfoParameters autoSizeEditParameters = (AutoSizeEditInfoParameters)info;

				if ( Infragistics.Win.DefaultableBoolean.True != this.Column.AutoSizeEdit ||
					null == this.Column.Layout ||
					null == this.Column.Layout.LastAutoSizeEditEventArgs ||
					this.Column.Layout.LastAutoSizeEditEventArgs.Cancel )
				{
					autoSizeEditParameters.autoSize = false;
					autoSizeEditParameters.startSize = Size.Empty;
					autoSizeEditParameters.maxSize = Size.Empty;

					// In the off case padding still defaults to an extra line, and -1 is stored as
					// the multiline height padding.
					autoSizeEditParameters.addExtraLineForPadding = true;
					autoSizeEditParameters.multiLineTextboxHeightPadding = -1;
				}
				else
				{
					CancelableAutoSizeEditEventArgs e = this.Column.Layout.LastAutoSizeEditEventArgs;

					autoSizeEditParameters.autoSize = true;
					autoSizeEditParameters.startSize = new Size( e.StartWidth, e.StartHeight );
					autoSizeEditParameters.maxSize = new Size( e.MaxWidth, e.MaxHeight );

					// Only an explicit False turns off the extra padding line, so Default behaves
					// like True.
					if ( DefaultableBoolean.False == e.AddExtraLineForPadding )
						autoSizeEditParameters.addExtraLineForPadding = false;
					else
						autoSizeEditParameters.addExtraLineForPadding = true;
					autoSizeEditParameters.multiLineTextboxHeightPadding = e.MultiLineTextboxHeightPadding;
				}

				// The parameters are written back through the ref argument.
				info = autoSizeEditParameters;
			}
			else
				return base.GetExtendedInfo( ownerContext, ref info );

			return true;
		}

		#endregion // GetExtendedInfo

		#region IsMultiLine

		/// <summary>
		/// Returns whether editor is multiline, indicating whether the enter key should let you enter
		/// enter inside the editor or move to another cell.
		/// </summary>
		/// <param name="ownerContext">Owner context</param>
		public override bool IsMultiLine( object ownerContext )
		{
			return this.column.IsCellMultiLine;
		}

		#endregion // IsMultiLine

		#region OnEditorDoubleClick

		/// <summary>
		/// Called when editor element is double clicked.
		/// </summary>
		/// <param name="embeddableElem">Embeddable element.</param>
		/// <param name="e">Event</param>
		public override void OnEditorDoubleClick( EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e )
		{
			// A null event argument skips the grid events, but the base handler still runs.
			if ( null != e )
			{
				// Enable the DoubleClickRow event even for CheckEditors.
				// 
				if ( ! e.IsButton || embeddableElem is EmbeddableCheckUIElement )
				{
					UltraGrid grid = this.Grid as UltraGrid;

					// Only UltraGrid raises these events, and only when the owner context is a
					// cell element.
					if ( null != grid && embeddableElem.OwnerContext is CellUIElementBase )
					{
						CellUIElementBase cellElem = (CellUIElementBase)embeddableElem.OwnerContext;

						// Fire the DoubleClickCell event.
						// 
						if ( null != cellElem.Cell )
							grid.FireEvent( GridEventIds.DoubleClickCell, new DoubleClickCellEventArgs( cellElem.Cell ) );

						if ( null != cellElem.Row )
						{
							grid.FireEvent( GridEventIds.DoubleClickRow,
								new DoubleClickRowEventArgs( cellElem.Row, RowArea.Cell ) );

							// The row edit template opens only when OnDoubleClickRow is among the
							// band's resolved flags.
							if ( RowEditTemplateUIType.None != ( cellElem.Row.Band.RowEditTemplateUITypeResolved &
								RowEditTemplateUIType.OnDoubleClickRow ) )
							{
								cellElem.Row.ShowEditTemplate( true, TemplateDisplaySource.OnRowDoubleClick );
							}
						}
					}
				}
			}

			base.OnEditorDoubleClick( embeddableElem, e );
		}

		#endregion // OnEditorDoubleClick

		#region GetButtonStyle

		/// <summary>
		/// Returns the button style that the host defines.
		/// </summary>
		/// <param name="ownerContext">Owner context.</param>
		/// <returns>Returns true if button style was defined. Otherwise false is returned </returns>
		public override bool GetButtonStyle( object ownerContext, out UIElementButtonStyle buttonStyle )
		{
			// A band-level button style other than Default overrides the editor's own style.
			UIElementButtonStyle bs = this.Band.GetButtonStyleResolved( StyleUtils.GetControlAreaRole( this.Band.Layout ),
				StyleUtils.CachedProperty.ButtonStyleLayout, false );
			if ( UIElementButtonStyle.Default != bs )
			{
				buttonStyle = bs;
				return true;
			}

			return base.GetButtonStyle( ownerContext, out buttonStyle );
		}

		#endregion // GetButtonStyle

		#region OnEditorClick

		/// <summary>
		/// Called when editor element is clicked.
		/// </summary>
		/// <param name="embeddableElem">Embeddable element.</param>
		/// <param name="e">Event</param>
		/// <returns>Implementation can return true to cancel the click event.</returns>
		public override bool OnEditorClick( EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e )
		{
			if ( null != e )
			{
				// Enable the ClickCell event even for CheckEditors.
				// 
				if ( ! e.IsButton || embeddableElem is EmbeddableCheckUIElement )
				{
					UltraGrid grid = this.Grid as UltraGrid;

					if ( null != grid && embeddableElem.OwnerContext is CellUIElementBase )
					{
						CellUIElementBase cellElem = (CellUIElementBase)embeddableElem.OwnerContext;

						if ( null != cellElem.Cell )
						{
							// hasFiredCellClick keeps ClickCell to one firing until something
							// resets the flag.
							if ( ! grid.hasFiredCellClick )
							{
								grid.hasFiredCellClick = true;
								grid.FireEvent( GridEventIds.ClickCell, new ClickCellEventArgs( cellElem.Cell ) );
							}

							// The click is then passed on to the editor as usual.
							return base.OnEditorClick( embeddableElem, e );
						}
					}
				}
			}

			return base.OnEditorClick( embeddableElem, e );
		}

		#endregion // OnEditorClick
	
		#endregion // Base Class Overrides


	}
}
