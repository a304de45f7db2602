/*
 * Copies one column's settings onto another and finds drop-down controls by name through the
 * control tree. It also picks the editor a column's cells use, from its style, value list, mask
 * and data type. InitializeFrom calls CopyState for the plain fields, then restores some of this
 * column's own binding facts and copies appearances, value lists, editor settings and the
 * row-layout info. The Editor getter returns an explicitly assigned editor when there is one.
 * Otherwise it caches a result in lastEmbeddableEditor and recomputes it whenever
 * defaultEditorDirtyFlag is set; DirtyDefaultEditor and InitializeFrom set that flag.
 * GetCachedEditor keeps a single editor instance, keyed by style and exact type, for the styles
 * that need their own configured editor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.Layout;

using IWin32Window = System.Windows.Forms.IWin32Window;

using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Object that represents a column in the grid.
	/// </summary>
	public partial class UltraGridColumn : Infragistics.Shared.KeyedSubObjectBase, System.Runtime.Serialization.ISerializable, 
		IValueListsCollectionProvider, ILayoutChildItem, IGridBagConstraint, IEditType, IFormulaProviderEx, IProvideRowLayoutColumnInfo
	{
		#region Private Members

		#region Serialization

		/// <summary>
		/// Copies source's state onto this column; propCat decides whether value lists are copied
		/// and is passed on to the header. The data type, bound flag and chaptered flag are saved
		/// before CopyState overwrites them with the source's values, so they can be put back
		/// afterwards.
		/// </summary>
		internal void InitializeFrom( UltraGridColumn source, PropertyCategories propCat )
		{
			UltraGridBase grid = this.GetGrid();

			// Registers this column as the live counterpart of source in the grid's map, but only
			// when the grid and its map both exist.
			if ( grid != null && grid.deserializedColumnsToActualColumnsMap != null )
				grid.deserializedColumnsToActualColumnsMap[ source ] = this;

			// Snapshot taken before CopyState, because CopyState assigns all three of these fields
			// from source.
			Type		dataType		= this.dataType;
			bool		isColumnBound	= this.bound;
			bool		isChaptered		= this.cachedIsChaptered;
			
			this.CopyState( source );

			// For display, print and export layouts, the pre-copy bound and chaptered flags win
			// over the source's. In any other layout the values CopyState took from source stay.
			if ( this.Band != null && this.Band.Layout != null )
			{
				if ( this.Band.Layout.IsDisplayLayout ||
						this.Band.Layout.IsPrintLayout ||
						this.Band.Layout.IsExportLayout )
				{
					this.bound = isColumnBound;
					this.cachedIsChaptered = isChaptered;
				}
			}

			// A column that was bound keeps its own data type. For example, a bound Int32 column
			// copied from a source typed as string stays Int32. An unbound column keeps the
			// source's type set by CopyState.
			if ( isColumnBound )
                this.dataType = dataType;

			this.hasWidthSet	= source.HasWidthSet;
			
			this.width			= source.width;

			this.relativeOrigin = source.RelativeOrigin;

			// Format and Formula are assigned through their property setters, while the
			// neighbouring values go straight into fields.
			this.Format = source.format;

			this.formatInfo		= source.formatInfo;

			this.Formula		= source.Formula;

			this.formulaErrorValue = source.formulaErrorValue;

			// The synchronized width is reset to zero rather than copied from source.
			this.synchronizedWidth = 0;

			// Copy all appearance object data
			//
			if ( source.cellAppearanceHolder != null && 
				source.cellAppearanceHolder.HasAppearance )
			{
				// The local is never used; reading CellAppearance is what creates the holder
				// reference before cellAppearanceHolder is dereferenced below. The group-by
				// connector block further down notes the same thing.
				AppearanceBase appearance = this.CellAppearance;

				this.cellAppearanceHolder.InitializeFrom( 
					source.cellAppearanceHolder );
			}
			else
			{
				// The source has no cell appearance, so any appearance left on this column is
				// cleared. The null check avoids creating a holder only to reset it.
				if ( this.cellAppearanceHolder != null &&
					this.cellAppearanceHolder.HasAppearance )
					this.cellAppearanceHolder.Reset();
			}

			// The same copy-or-reset pattern follows for the button, mask literal, formula error,
			// merged cell, filter cell and filter operator appearances. Each one reads its
			// property first so that its holder exists.
			if ( source.cellButtonAppearanceHolder != null && 
				source.cellButtonAppearanceHolder.HasAppearance )
			{
				AppearanceBase appearance = this.CellButtonAppearance;

				this.cellButtonAppearanceHolder.InitializeFrom( 
					source.cellButtonAppearanceHolder );
			}
			else
			{
				if ( this.cellButtonAppearanceHolder != null &&
					this.cellButtonAppearanceHolder.HasAppearance )
					this.cellButtonAppearanceHolder.Reset();
			}

			if ( source.maskLiteralsAppearanceHolder != null && 
				source.maskLiteralsAppearanceHolder.HasAppearance )
			{
				AppearanceBase appearance = this.MaskLiteralsAppearance;

				this.maskLiteralsAppearanceHolder.InitializeFrom( 
					source.maskLiteralsAppearanceHolder );
			}
			else
			{
				if ( this.maskLiteralsAppearanceHolder != null &&
					this.maskLiteralsAppearanceHolder.HasAppearance )
					this.maskLiteralsAppearanceHolder.Reset();
			}

			if ( source.formulaErrorAppearanceHolder != null && 
				source.formulaErrorAppearanceHolder.HasAppearance )
			{
				AppearanceBase appearance = this.FormulaErrorAppearance;

				this.formulaErrorAppearanceHolder.InitializeFrom( 
					source.formulaErrorAppearanceHolder );
			}
			else
			{
				if ( this.formulaErrorAppearanceHolder != null &&
					this.formulaErrorAppearanceHolder.HasAppearance )
					this.formulaErrorAppearanceHolder.Reset();
			}

			if (source.mergedCellAppearanceHolder != null &&
				source.mergedCellAppearanceHolder.HasAppearance)
			{
				AppearanceBase appearance = this.MergedCellAppearance;

				this.mergedCellAppearanceHolder.InitializeFrom(
					source.mergedCellAppearanceHolder);
			}
			else
			{
				if (this.mergedCellAppearanceHolder != null &&
					this.mergedCellAppearanceHolder.HasAppearance)
					this.mergedCellAppearanceHolder.Reset();
			}


			if ( source.filterCellAppearanceHolder != null && 
				source.filterCellAppearanceHolder.HasAppearance )
			{
				AppearanceBase appearance = this.FilterCellAppearance;

				this.filterCellAppearanceHolder.InitializeFrom( 
					source.filterCellAppearanceHolder );
			}
			else
			{
				if ( this.filterCellAppearanceHolder != null &&
					this.filterCellAppearanceHolder.HasAppearance )
					this.filterCellAppearanceHolder.Reset();
			}

			if ( source.filterOperatorAppearanceHolder != null && 
				source.filterOperatorAppearanceHolder.HasAppearance )
			{
				AppearanceBase appearance = this.FilterOperatorAppearance;

				this.filterOperatorAppearanceHolder.InitializeFrom( 
					source.filterOperatorAppearanceHolder );
			}
			else
			{
				if ( this.filterOperatorAppearanceHolder != null &&
					this.filterOperatorAppearanceHolder.HasAppearance )
					this.filterOperatorAppearanceHolder.Reset();
			}

			// The header is copied with the same category filter as the column.
			this.Header.InitializeFrom( source.Header, propCat );

			// When the ValueLists category is not requested, this column's current value list is
			// left untouched.
			if ( 0 != ( propCat & PropertyCategories.ValueLists ) )
			{
				// If the source value list is null then clear it here
				//
				if ( source.ValueList == null )
				{
					// The id and control name are copied even though the list itself is set to
					// null.
					this.valueListId = source.valueListId;
					this.valueListControlName = source.valueListControlName;
					this.ValueList = null;
				}
				else if ( source.ValueList is UltraDropDown )
				{
					// UltraDropDown and UltraCombo sources are shared by reference, not cloned.
					this.ValueList = source.ValueList;
				}
				else if ( source.ValueList is UltraCombo )
				{
					this.ValueList = source.ValueList;
				}
				// Else if the source value list is a ValueList...
				//
				else if ( source.ValueList is ValueList )
				{
					ValueList srcVL = (ValueList) source.ValueList;

					// destLayout is null when this column has no band yet.
					UltraGridLayout destLayout = this.band == null ? null : this.band.Layout;

					// If the layouts are the same and the value list's id is non-zero then
					// just attempt to local list.  If the valuelist is not local then clone it
					//
					if ( destLayout != null && srcVL.InternalID != 0 )
					{
						bool found = false;

						// InternalID is not persisted so it can be duplicated. We
						// can't ensure the InternalIDs will be the same so we
						// check the key as well.
						//
						foreach(ValueList destVL in destLayout.ValueLists)
						{
							if (destVL.InternalID	== srcVL.InternalID &&
								destVL.Key			== srcVL.Key)
							{
								this.ValueList = destVL;
								found = true;
								break;
							}
						}

						if ( found == false )
						{
							try
							{
								// If cloning throws, the column falls back to sharing the source's
								// ValueList instance.
								this.ValueList = ((ValueList)source.ValueList).Clone();
							}
							catch ( System.Exception )
							{								
								this.ValueList = srcVL;
							}
						}
					}
					else
					{
						if ( srcVL.InternalID == 0 || destLayout == null || !destLayout.ValueLists.Contains( srcVL ) )
						{
							try
							{
								// If cloning throws, the source's instance is shared instead.
								this.ValueList = ((ValueList)source.ValueList).Clone();
							}
							catch ( System.Exception )
							{
								this.ValueList = srcVL;
							}
						}
						else
						{
							this.ValueList = srcVL;
						}						
					}
				}
				
			}

			if ( source.ValueBasedAppearance != null )
			{
				// The value-based appearance is cloned, not shared. If the clone does not
				// implement IValueAppearance, the `as` cast yields null.
				this.ValueBasedAppearance = source.ValueBasedAppearance.Clone() as IValueAppearance;

				// Since the formula providers should not be serialized, manually connect
				// the cloned appearance to this column object (as the formula provider).
				//
				if ( this.ValueBasedAppearance is ConditionValueAppearance )
				{
					ConditionValueAppearance condValAppearance = (ConditionValueAppearance)this.ValueBasedAppearance;
					condValAppearance.ApplyFormulaProvider( this );
				}
			}
			else
			{
				this.ValueBasedAppearance = null;
			}

			// The mask string goes straight into the field, bypassing any setter, so the cached
			// parsed mask is cleared explicitly. Without that, the previously parsed mask would
			// stay in use.
			this.maskInputString = source.MaskInput;
			this.ClearCachedParsedMask();

			// Tag is copied only when the source would serialize it; otherwise this column keeps
			// its own tag.
			if ( source.ShouldSerializeTag( ))
				this.tagValue = source.Tag;

			this.ForceApplyResources = source.ForceApplyResources;

			// The explicit editor instance is shared by reference. The editor control and
			// component go through internal setters, and their names are copied separately.
			this.embeddableEditor = source.embeddableEditor;
			this.InternalSetEditorControl(source.editorControl);
			this.editorControlName = source.editorControlName;
			this.InternalSetEditorComponent(source.editorComponent);
			this.editorComponentName = source.editorComponentName;
			this.defaultAddRowCellValue = source.defaultAddRowCellValue;
			this.useEditorMaskSettings = source.useEditorMaskSettings;

			this.Constraint.InitializeFrom( source.Constraint, false );

			this.xsdSuppliedConstraints = source.xsdSuppliedConstraints;

			// Marks the default editor stale and bumps the version, so the Editor getter
			// recomputes on its next call. Unlike DirtyDefaultEditor, this keeps
			// lastEmbeddableEditor and does not touch the layout.
			this.defaultEditorDirtyFlag = true;
			this.verifyEditorVersionNumber++;

			// Reading RowLayoutColumnInfo on this side gives a target to copy into. When the
			// source has none, an existing one here is reset instead of being left stale.
			if (source.rowLayoutColumnInfo != null)
				this.RowLayoutColumnInfo.InitializeFrom(source.rowLayoutColumnInfo);
			else if (this.rowLayoutColumnInfo != null)
				this.rowLayoutColumnInfo.Reset();

			if (source.groupByRowConnectorAppearanceHolder != null &&
				source.groupByRowConnectorAppearanceHolder.HasAppearance )
			{
				// create the reference
				AppearanceBase appearance = this.GroupByRowConnectorAppearance;

				this.groupByRowConnectorAppearanceHolder.InitializeFrom(
					source.groupByRowConnectorAppearanceHolder );
			}
			else
			{
				if ( this.groupByRowConnectorAppearanceHolder != null &&
					this.groupByRowConnectorAppearanceHolder.HasAppearance )
					this.groupByRowConnectorAppearanceHolder.Reset();
			}

			// The same copy-or-reset pattern applies to the group-by row appearance.
			if (source.groupByRowAppearanceHolder != null &&
				source.groupByRowAppearanceHolder.HasAppearance)
			{
				AppearanceBase appearance = this.GroupByRowAppearance;

				this.groupByRowAppearanceHolder.InitializeFrom(
					source.groupByRowAppearanceHolder);
			}
			else
			{
				if (this.groupByRowAppearanceHolder != null &&
					this.groupByRowAppearanceHolder.HasAppearance)
					this.groupByRowAppearanceHolder.Reset();
			}
		}

		/// <summary>
		/// Copies the column's scalar settings, reading some from source's properties and some from
		/// its fields. Level raises a property-change notification only when it actually differs.
		/// The data type and bound flag set here may be overridden again by InitializeFrom.
		/// </summary>
		private void CopyState ( UltraGridColumn source )
		{
			this.minWidth		= source.minWidth;
			this.maxWidth		= source.maxWidth;

			if (this.level != source.Level)
			{
				this.level		= source.Level;
				this.NotifyPropChange( PropertyIds.Level );
			}

			this.colSpan		= source.ColSpan;
			this.promptChar		= source.PromptChar;
			this.padChar		= source.PadChar;

			// dont set the DataType directly as it may be the type from the data source
			//
			this.dataType		= source.DataType;
			this.style			= source.Style;
			this.autoSizeEdit	= source.AutoSizeEdit;

			this.activation		= source.CellActivation;

			// CharacterCasing, LockedWidth and ImeMode are assigned through their property
			// setters.
			this.CharacterCasing	= source.CharacterCasing;
			// these effect the mask of the associated editor
			//
			this.maskClipMode	= source.MaskClipMode;
			this.maskDataMode	= source.MaskDataMode;
			this.maskDisplayMode= source.MaskDisplayMode;

			this.nullable		= source.Nullable;

			this.InternalSetSortIndicator( source.SortIndicator );
			this.InternalSetInitialSortDirection ( source.InitialSortDirection );
			this.tabStop		= source.TabStop;
			this.cellMultiLine  = source.CellMultiLine;

			this.buttonDisplayStyle = source.ButtonDisplayStyle;

			// AutoCompleteMode
			this.autoCompleteMode = source.AutoCompleteMode == AutoCompleteMode.Default
										? (source.AutoEdit_Legacy ? AutoCompleteMode.Default : AutoCompleteMode.None)
										: source.AutoCompleteMode;

			this.autoCompleteFilterMode = source.autoCompleteFilterMode;

			this.proportionalResize = source.ProportionalResize;
			this.hidden			= source.hidden;
			this.hiddenWhenGroupBy	 = source.HiddenWhenGroupBy;
			this.LockedWidth		= source.LockedWidth;
			this.vertScrollBar	= source.VertScrollBar;
			// Setting the column to unbound unhooks the
			// value list collection from the column too. Because of this the
			// value lists assigned onto the column via the layout's clone method
			// won't end up getting refleced in the column's value lists collection
			// and will get lost.
			// 
			this.bound			= source.IsBound;

			this.cachedIsChaptered = source.cachedIsChaptered;

			// The comparison must happen before InternalSetIsGroupByColumn overwrites the flag.
			// The hierarchy version is bumped only on a real change and only when a band exists.
			if ( this.isGroupByColumn != source.isGroupByColumn && null != this.Band )
				this.BumpGroupByHierarchyVersion( );
			this.InternalSetIsGroupByColumn( source.isGroupByColumn );

			this.allowGroupBy	= source.allowGroupBy;
			// Evaluators and comparers are shared by reference with the source column.
			this.groupByEvaluator	= source.groupByEvaluator;
			this.comparer				= source.comparer;
			this.rowFilterComparer	= source.rowFilterComparer;
			this.groupByComparer		= source.groupByComparer;
			this.nullText		= source.nullText;
			this.allowRowFiltering	= source.allowRowFiltering;
			this.allowRowSummaries	= source.allowRowSummaries;
			this.autoSizeMode		= source.autoSizeMode;
			this.cellDisplayStyle	= source.cellDisplayStyle;
			this.showInkButton = source.showInkButton;
			this.showCalculatingText = source.showCalculatingText;

			this.mergedCellContentArea = source.mergedCellContentArea;
			this.mergedCellEvaluator   = source.mergedCellEvaluator;
			this.mergedCellStyle = source.mergedCellStyle;
			this.mergedCellEvaluationType = source.mergedCellEvaluationType;
			this.supportDataErrorInfo = source.supportDataErrorInfo;
			
			this.filterEvaluationTrigger = source.filterEvaluationTrigger;
			this.filterOperandStyle = source.filterOperandStyle;
			this.filterOperatorDefaultValue = source.filterOperatorDefaultValue;
			this.filterOperatorDropDownItems = source.filterOperatorDropDownItems;
			this.filterOperatorLocation = source.filterOperatorLocation;
			this.filterComparisonType = source.filterComparisonType;
			this.filterClearButtonVisible = source.filterClearButtonVisible;
			this.groupByMode = source.groupByMode;
			this.sortComparisonType  = source.sortComparisonType;
			this.columnChooserCaption = source.columnChooserCaption;
			this.excludeFromColumnChooser = source.excludeFromColumnChooser;
			this.hiddenWhenGroupByOverride = source.hiddenWhenGroupByOverride;

			this.customFilterDialogCaption = source.customFilterDialogCaption;

			this.tabIndex = source.tabIndex;
			this.invalidValueBehavior = source.invalidValueBehavior;

			this.ignoreMultiCellOperation = source.ignoreMultiCellOperation;

			// A null spell checker on the source does not clear this column's spell checker.
			if ( null != source.spellChecker )
				this.spellChecker = source.spellChecker;

			this.cellClickAction = source.cellClickAction;

            this.ImeMode = source.ImeMode;

			this.hiddenWhenParentGroupCollapsed = source.hiddenWhenParentGroupCollapsed;

			this.autoEditMode = source.autoEditMode;
		}

		/// <summary>
		/// Returns the derived UltraDropDown object with a matching name
		/// </summary>
		/// <param name="ctrlName">The name of the a derived UltraDropDown object</param>
		/// <returns>Null or the UltraDropDown object of the given name</returns>
		private UltraDropDown FindDropDownFromName( string ctrlName )
		{
			// Searching happens in two passes. First it walks up from the grid's parent, checking
			// only the direct children of each ancestor and returning the first match. Then it
			// searches the whole tree under the root control recursively.
			UltraDropDown dropDown = null;

			try
			{
				// find out if this control (or one of its parents) contains the UltraDropDown w/ the given name
				//
				UltraGridBase grid = this.Layout == null ? null : this.Layout.Grid;

				if ( null != grid )
				{
					System.Windows.Forms.Control parent = grid.Parent;

					while ( null != parent )
					{
						// The search is non-recursive at each ancestor, so nested drop-downs are
						// left for the root-wide pass.
						if ( null != parent.Controls )
							dropDown = this.SearchForDropDownWithName( parent.Controls, ctrlName, false );

						if ( null != dropDown )
						{
							return dropDown;
						}

						parent = parent.Parent;
					}
				}
				
				// Try tho look it up from the root control. Start from the root control.
				//
				System.Windows.Forms.Control control = GridUtils.GetRootControlForSearching( grid );

				// If the grid is null, the first pass is skipped and null is handed to
				// GetRootControlForSearching.
				if ( null != control )
					dropDown = SearchForDropDownWithName( control.Controls, ctrlName, true );
			}
			catch ( System.Exception ) { }

			// Any exception during the search is swallowed, so the result may be null, or a match
			// found before the failure.
			return dropDown;
		}

		/// <summary>
		/// Depth-first search by exact, case-sensitive Name match on UltraDropDown controls. Any
		/// other control, or a drop-down with a different name, is descended into only when
		/// recursive is true.
		/// </summary>
		private UltraDropDown SearchForDropDownWithName( System.Windows.Forms.Control.ControlCollection controls, string name, bool recursive )
		{
			if ( null == controls )
				return null;

			UltraDropDown dropDown;

			foreach ( System.Windows.Forms.Control control in controls )
			{
				// try the current control
				//
				if ( control is UltraDropDown && control.Name.Equals(name) )
				{
					dropDown = (UltraDropDown)control;
					return dropDown;
				}				
				else if( control.Controls.Count > 0 && recursive)
				{
					dropDown = SearchForDropDownWithName( control.Controls, name, true);
					if(dropDown != null)
						return dropDown;
				}
			}

			return null;
		}
		#endregion Serialization		
		#endregion Private Members		

		/// <summary>
		/// Returns -1 for bound columns. Otherwise it returns the column's index minus the band's
		/// bound column count, caching the value; for example, index 7 with 5 bound columns gives
		/// 2. Without a band, the last cached value is returned.
		/// </summary>
		internal int UnboundRelativePosition
		{
			get
			{
				if ( this.IsBound )
					return -1;

				if ( null == this.band )
					return this.unboundRelativePosition;

				this.unboundRelativePosition = this.Index - this.band.Columns.BoundColumnsCount;

				return this.unboundRelativePosition;
			}
		}

		internal EmbeddableEditorOwnerInfo EditorOwnerInfo
		{
			get
			{
				// Created once per column on first access and reused afterwards.
				if ( null == this.editorOwnerInfo )
					this.editorOwnerInfo = new EmbeddableEditorOwnerInfo( this );

				return this.editorOwnerInfo;
			}
		}

		internal EditorWithCombo GetDefaultEditorWithCombo( )
		{
			// The shared combo editor is created lazily without an owner and reused for every
			// value-list column call.
			if ( null == this.defaultEditorWithCombo )
				this.defaultEditorWithCombo = new EditorWithCombo( );

			return this.defaultEditorWithCombo;
		}

		private EmbeddableEditorBase GetCachedEditor( Type desiredEditorType, ColumnStyle style, out Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings defOwnerSettings )
		{
			// This is a single-entry cache. The last editor is reused only if the style matches,
			// its exact type matches, and its default owner still has settings. Any other request
			// replaces the cached entry, so alternating between two styles builds a new editor
			// each time.
			EmbeddableEditorBase cachedEditor = this.lastCachedStyleEditor;

			if ( null != cachedEditor && style == this.lastCachedStyle && cachedEditor.GetType( ) == desiredEditorType )
			{
				Infragistics.Win.UltraWinEditors.DefaultEditorOwner cachedOwner = cachedEditor.DefaultOwner as Infragistics.Win.UltraWinEditors.DefaultEditorOwner;

				if ( null != cachedOwner && null != cachedOwner.Settings )
				{
					// The settings are handed back so that the caller can reconfigure them on
					// every call, including when the editor comes from the cache.
					defOwnerSettings = cachedOwner.Settings;
					return cachedEditor;
				}
			}

			EmbeddableEditorBase editor = null;

			// A fresh settings object and owner are created for each new editor. If the type is
			// not in the list below, the editor stays null but is still cached.
			defOwnerSettings = new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings( );
			Infragistics.Win.UltraWinEditors.DefaultEditorOwner owner = new Infragistics.Win.UltraWinEditors.DefaultEditorOwner( defOwnerSettings );

			// Exact type equality is used, so subclasses of these editor types are never
			// constructed here.
			if ( typeof( DateTimeEditor ) == desiredEditorType )
				editor = new DateTimeEditor( owner );
			else if ( typeof( EditorWithMask ) == desiredEditorType )
				editor = new EditorWithMask( owner );
			else if ( typeof( FontNameEditor ) == desiredEditorType )
				editor = new FontNameEditor( owner );
			else if ( typeof( ColorPickerEditor ) == desiredEditorType )
				editor = new ColorPickerEditor( owner );
			else if ( typeof( EmbeddableImageRenderer ) == desiredEditorType )
				editor = new EmbeddableImageRenderer( owner );
			else if ( typeof( Infragistics.Win.UltraWinEditors.TimeZoneEditor ) == desiredEditorType )
				editor = new Infragistics.Win.UltraWinEditors.TimeZoneEditor( owner );
			else if ( typeof( EditorWithCombo ) == desiredEditorType )
				editor = new EditorWithCombo( owner );
			else if ( typeof( Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor ) == desiredEditorType )
				editor = new Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor( ColumnStyle.FormattedTextEditor == style, owner );
			else if ( typeof( TrackBarEditor ) == desiredEditorType )
				editor = new TrackBarEditor( owner );
			else if ( typeof( RadioButtonEditor ) == desiredEditorType )
				editor = new RadioButtonEditor( owner );

			this.lastCachedStyleEditor = editor;
			this.lastCachedStyle = style;

			return editor;
		}

		internal EmbeddableEditorBase GetDefaultEditor( UltraGridRow row )
		{
			// The unwrapped type drives the data-type fallback at the end of this method.
			Type dataType = Utilities.GetUnderlyingType( this.DataType );
			ColumnStyle columnStyle = this.GetStyleResolved( row );

			// When the column's own style is Default and only resolves to Edit, it is treated as
			// Default so the data-type fallback applies. For example, a bool column then gets
			// CheckEditor instead of a text editor.
			if ( ColumnStyle.Default == this.style && ColumnStyle.Edit == columnStyle )
				columnStyle = ColumnStyle.Default;

			EmbeddableEditorBase editor = null;
			Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings settings;

			switch ( columnStyle )
			{
				case ColumnStyle.Default:
					// Default leaves editor null and falls through to the fallback chain.
					break;
				case ColumnStyle.Edit:
				case ColumnStyle.EditButton:
					// Multi-line cells use the text editor even when a mask is set.
					editor = ! this.HasMask || this.IsCellMultiLine
						? this.Layout.EditorWithText
						: this.Layout.EditorWithMask;
					break;
				case ColumnStyle.CheckBox:
					editor = this.Layout.CheckEditor;
					break;
				case ColumnStyle.TriStateCheckBox:
					editor = this.Layout.CheckEditorTriState;
					break;
				case ColumnStyle.DropDown:
				// The drop-down styles and Button produce no editor here. The fallback then picks
				// the combo editor if the column has a value list for the row.
				case ColumnStyle.DropDownList:
				case ColumnStyle.DropDownValidate:
				case ColumnStyle.Button:
					break;
				case ColumnStyle.DropDownCalendar:
					editor = this.Layout.DateTimeEditor;
					break;
				case ColumnStyle.RadioButtonByBand:
				case ColumnStyle.RadioButtonByRowsCollection:
					editor = this.Layout.RadioButtonEditor;
					break;
				case ColumnStyle.Date:
				case ColumnStyle.DateWithoutDropDown:
				case ColumnStyle.DateWithSpin:
				case ColumnStyle.DateTime:
				case ColumnStyle.DateTimeWithoutDropDown:
				case ColumnStyle.DateTimeWithSpin:
				case ColumnStyle.Time:
				case ColumnStyle.TimeWithSpin:
				{
					// All date and time styles share the DateTimeEditor type. Defaults are set
					// first (drop-down Always, spin Never, no mask) and then overridden per style.
					// For example, TimeWithSpin ends with mask "{time}", drop-down Never and spin
					// Always on the right.
					editor = this.GetCachedEditor( typeof( DateTimeEditor ), columnStyle, out settings );
					DateTimeEditor dateTimeEditor = (DateTimeEditor)editor;

					dateTimeEditor.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
					dateTimeEditor.SetSpinButtonDisplayStyle( Infragistics.Win.ButtonDisplayStyle.Never );
					dateTimeEditor.SpinButtonAlignment = ButtonAlignment.Right;
					settings.MaskInput = null;

					if ( ColumnStyle.DateTime == columnStyle || ColumnStyle.DateTimeWithoutDropDown == columnStyle || ColumnStyle.DateTimeWithSpin == columnStyle )
						settings.MaskInput = "{date} {time}";

					if ( ColumnStyle.Time == columnStyle || ColumnStyle.TimeWithSpin == columnStyle )
						settings.MaskInput = "{time}";

					if ( ColumnStyle.DateWithoutDropDown == columnStyle || ColumnStyle.DateTimeWithoutDropDown == columnStyle
						|| ColumnStyle.Time == columnStyle || ColumnStyle.TimeWithSpin == columnStyle )
						dateTimeEditor.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;

					if ( ColumnStyle.DateWithSpin == columnStyle || ColumnStyle.TimeWithSpin == columnStyle || ColumnStyle.DateTimeWithSpin == columnStyle )
					{
						dateTimeEditor.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
						dateTimeEditor.SetSpinButtonDisplayStyle( Infragistics.Win.ButtonDisplayStyle.Always );
						dateTimeEditor.SpinButtonAlignment = ButtonAlignment.Right;
					}
					break;
				}
				case ColumnStyle.Color:
					editor = this.GetCachedEditor( typeof( ColorPickerEditor ), columnStyle, out settings );
					break;
				case ColumnStyle.Currency:
				case ColumnStyle.CurrencyNonNegative:
				case ColumnStyle.CurrencyPositive:
				{
					editor = this.GetCachedEditor( typeof( EditorWithMask ), columnStyle, out settings );
					EditorWithMask maskEditor = (EditorWithMask)editor;
					bool allowNegative = ColumnStyle.Currency == columnStyle;

					// Currency produces the mask "{currency:-9}", while the two other currency
					// styles omit the minus. CurrencyPositive then requires a value above 0, and
					// CurrencyNonNegative allows 0.
					settings.MaskInput = "{currency:" + ( allowNegative ? "-" : "" ) + "9}";
					maskEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
					settings.ValueConstraint = null;

					if ( ColumnStyle.CurrencyPositive == columnStyle )
						settings.ValueConstraint.MinExclusive = 0.0m;
					else if ( ColumnStyle.CurrencyNonNegative == columnStyle )
						settings.ValueConstraint.MinInclusive = 0.0m;

					maskEditor.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
					break;
				}
				case ColumnStyle.Double:
				case ColumnStyle.DoubleNonNegative:
				case ColumnStyle.DoublePositive:
				case ColumnStyle.DoubleWithSpin:
				case ColumnStyle.DoubleNonNegativeWithSpin:
				case ColumnStyle.DoublePositiveWithSpin:
				{
					editor = this.GetCachedEditor( typeof( EditorWithMask ), columnStyle, out settings );
					EditorWithMask maskEditor = (EditorWithMask)editor;
					bool allowNegative = ColumnStyle.Double == columnStyle || ColumnStyle.DoubleWithSpin == columnStyle;

					// This follows the same scheme as currency; for example,
					// DoublePositiveWithSpin yields "{double:9}", MinExclusive 0d and a spin
					// button on the right.
					settings.MaskInput = "{double:" + ( allowNegative ? "-" : "" ) + "9}";
					maskEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
					settings.ValueConstraint = null;

					if ( ColumnStyle.DoublePositive == columnStyle || ColumnStyle.DoublePositiveWithSpin == columnStyle )
						settings.ValueConstraint.MinExclusive = 0d;
					else if ( ColumnStyle.DoubleNonNegative == columnStyle || ColumnStyle.DoubleNonNegativeWithSpin == columnStyle )
						settings.ValueConstraint.MinInclusive = 0d;

					if ( ColumnStyle.DoubleWithSpin == columnStyle || ColumnStyle.DoublePositiveWithSpin == columnStyle || ColumnStyle.DoubleNonNegativeWithSpin == columnStyle )
						maskEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;

					maskEditor.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
					break;
				}
				case ColumnStyle.Font:
					editor = this.GetCachedEditor( typeof( FontNameEditor ), columnStyle, out settings );
					break;
				case ColumnStyle.Image:
				{
					editor = this.GetCachedEditor( typeof( EmbeddableImageRenderer ), columnStyle, out settings );
					EmbeddableImageRenderer imageRenderer = (EmbeddableImageRenderer)editor;
					// The Image style turns off the border shadow. ImageWithShadow gets its own
					// renderer, because the style is part of the cache key, and leaves that
					// setting at the renderer's default.
					imageRenderer.DrawBorderShadow = false;
					break;
				}
				case ColumnStyle.ImageWithShadow:
					editor = this.GetCachedEditor( typeof( EmbeddableImageRenderer ), columnStyle, out settings );
					break;
				case ColumnStyle.Integer:
				case ColumnStyle.IntegerNonNegative:
				case ColumnStyle.IntegerPositive:
				case ColumnStyle.IntegerWithSpin:
				case ColumnStyle.IntegerNonNegativeWithSpin:
				case ColumnStyle.IntegerPositiveWithSpin:
				{
					editor = this.GetCachedEditor( typeof( EditorWithMask ), columnStyle, out settings );
					EditorWithMask maskEditor = (EditorWithMask)editor;
					bool allowNegative = ColumnStyle.Integer == columnStyle || ColumnStyle.IntegerWithSpin == columnStyle;

					// The integer mask is ten digit placeholders, with a leading "-" only for the
					// signed styles; for example, IntegerWithSpin gives "-nnnnnnnnnn" with a spin
					// button. Unlike currency and double, TabNavigation is not set here.
					settings.MaskInput = ( allowNegative ? "-" : "" ) + "nnnnnnnnnn";
					maskEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
					settings.ValueConstraint = null;

					if ( ColumnStyle.IntegerPositive == columnStyle || ColumnStyle.IntegerPositiveWithSpin == columnStyle )
						settings.ValueConstraint.MinExclusive = 0;
					else if ( ColumnStyle.IntegerNonNegative == columnStyle || ColumnStyle.IntegerNonNegativeWithSpin == columnStyle )
						settings.ValueConstraint.MinInclusive = 0;

					if ( ColumnStyle.IntegerWithSpin == columnStyle || ColumnStyle.IntegerPositiveWithSpin == columnStyle || ColumnStyle.IntegerNonNegativeWithSpin == columnStyle )
						maskEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
					break;
				}
				case ColumnStyle.TimeZone:
					editor = this.GetCachedEditor( typeof( Infragistics.Win.UltraWinEditors.TimeZoneEditor ), columnStyle, out settings );
					break;
				case ColumnStyle.URL:
				case ColumnStyle.FormattedText:
				case ColumnStyle.FormattedTextEditor:
				{
					editor = this.GetCachedEditor( typeof( Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor ), columnStyle, out settings );
					bool isURL = ColumnStyle.URL == columnStyle;
					Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor linkEditor = (Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor)editor;

					// URL and the two formatted-text styles share one editor type but treat the
					// value differently.
					if ( isURL )
						linkEditor.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.URL;
					else
						linkEditor.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
					break;
				}
				case ColumnStyle.TrackBar:
					editor = this.GetCachedEditor( typeof( TrackBarEditor ), columnStyle, out settings );
					break;
				case ColumnStyle.OptionSet:
				case ColumnStyle.OptionSetByRowsCollection:
					editor = this.GetCachedEditor( typeof( RadioButtonEditor ), columnStyle, out settings );
					break;
			}

			// A style-specific editor takes precedence over everything below.
			if ( null != editor )
				return editor;

			// A column with an active formula always uses the text editor, whatever its value list
			// or data type.
			if ( this.HasActiveFormula )
				return this.Layout.EditorWithText;

			// The fallback priority is: value list, then mask (unless multi-line), string, bool,
			// DateTime, Color, Image or an Image subclass, and finally the text editor.
			if ( null != this.GetValueList( row ) )
				editor = this.GetDefaultEditorWithCombo( );
			else if ( this.HasMask && ! this.IsCellMultiLine )
				editor = this.Layout.EditorWithMask;
			else if ( typeof( string ) == dataType )
				editor = this.Layout.EditorWithText;
			else if ( typeof( bool ) == dataType )
				editor = this.Layout.CheckEditor;
			else if ( typeof( DateTime ) == dataType )
				editor = this.Layout.DateTimeEditor;
			else if ( typeof( Color ) == dataType )
				editor = this.Layout.ColorPickerEditor;
			else if ( typeof( Image ) == dataType || typeof( Image ).IsAssignableFrom( dataType ) )
				return this.Layout.ImageRenderer;
			else
				editor = this.Layout.EditorWithText;

			return editor;
		}

		/// <summary>
		/// Forces the Editor getter to recompute by setting the dirty flag, bumping the version and
		/// dropping the cached editor. When a layout exists, it also bumps the layout's cell child
		/// element cache version and marks the grid element dirty.
		/// </summary>
		internal void DirtyDefaultEditor( )
		{
			this.defaultEditorDirtyFlag = true;
			this.verifyEditorVersionNumber++;
			this.lastEmbeddableEditor = null;

			if ( null != this.Layout )
			{
				this.Layout.BumpCellChildElementsCacheVersion( );
				this.Layout.DirtyGridElement( );
			}
		}

		internal bool IsEditorAppropriate( EmbeddableEditorBase editor )
		{
			// Without a band or layout, any editor, null included, is accepted. Once a layout
			// exists, a null editor is rejected.
			if ( null == this.Band || null == this.Band.Layout )
				return true;

			if ( null != editor )
			{
				Type dataType = this.DataType;
				return IsEditorAppropriate( editor, dataType );
			}

			return false;
		}

		internal static bool IsEditorAppropriate( EmbeddableEditorBase editor, Type dataType )
		{
			// For object-typed columns, the editor owner's own data type is tested instead when it
			// reports one. For example, an owner reporting DateTime leads to
			// CanRenderType(DateTime).
			if ( typeof( object ) == dataType && null != editor.DefaultOwner )
			{
				Type ownerDataType = editor.DefaultOwner.GetDataType( null );

				if ( null != ownerDataType )
					dataType = ownerDataType;
			}

			if ( editor.CanRenderType( dataType ) )
				return true;

			return false;
		}

		/// <summary>
		/// Gets or sets the editor used by the cells of this column.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		Browsable( false ) ]
		public EmbeddableEditorBase Editor
		{
			get
			{
				// An explicitly assigned editor always wins and is never checked against the
				// cache.
				if ( null != this.embeddableEditor )
					return this.embeddableEditor;

				// The editor is recomputed only when nothing is cached yet or the dirty flag is
				// set. A component implementing IProvidesEmbeddableEditor is used only if its
				// editor suits the data type. The default is resolved with a null row, so
				// row-specific styles do not apply here.
				if ( null == this.lastEmbeddableEditor || this.defaultEditorDirtyFlag )
				{
					IProvidesEmbeddableEditor editorProvider = this.EditorComponentResolved as IProvidesEmbeddableEditor;

					if ( null != editorProvider && this.IsEditorAppropriate( editorProvider.Editor ) )
						this.lastEmbeddableEditor = editorProvider.Editor;
					else
						this.lastEmbeddableEditor = this.GetDefaultEditor( null );

					this.defaultEditorDirtyFlag = false;
				}

				return this.lastEmbeddableEditor;
			}
			set
			{
				if ( this.embeddableEditor != value )
				{
					// A non-null editor that cannot render the column's data type is rejected with
					// ArgumentException.
					if ( null != value && ! this.IsEditorAppropriate( value ) )
						throw new ArgumentException( ResourceStrings.GetString( "LER_Exception_336", new object[] { value.GetType( ).Name } ), ResourceStrings.GetString( "LER_Exception_337" ) );

					// Reading through the getter may recompute and cache the current effective
					// editor.
					EmbeddableEditorBase oldEditor = this.Editor;
					bool editorChanging = true;

					// No effective change occurs when assigning the instance already in use, or
					// when clearing while the default editor is already in use. In those cases
					// edit mode is left alone.
					if ( null != value && oldEditor == value )
						editorChanging = false;

					if ( null == value && oldEditor == this.GetDefaultEditor( null ) )
						editorChanging = false;

					// When the grid is not an UltraGrid, the active cell check is skipped.
					UltraGrid ultraGrid = this.Layout.Grid as UltraGrid;

					if ( editorChanging && null != ultraGrid )
					{
						UltraGridCell activeCell = ultraGrid.ActiveCell;

						// Only an active cell of this column that is in edit mode is taken out of
						// edit mode before the editor is swapped.
						if ( null != activeCell && activeCell.IsInEditMode && activeCell.Column == this )
							activeCell.ExitEditMode( false, true );
					}

					// The new editor is stored, the cache invalidated and the change notified
					// whenever the field changes, even when the effective editor does not.
					this.embeddableEditor = value;
					this.DirtyDefaultEditor( );
					this.NotifyPropChange( PropertyIds.Editor );
				}
			}
		}

		internal void ResetEditor( )
		{
			// Clearing the explicit editor makes the getter fall back to the editor component or
			// the default editor.
			this.Editor = null;
		}
	}
}
