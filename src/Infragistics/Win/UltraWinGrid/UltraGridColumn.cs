/*
 * Answers interaction and state questions for one grid column, and writes the column's settings
 * out for serialization. IsCursorOverCell hit-tests the live mouse position against this column's
 * cell in a row, and ShouldBtnElementBeCreated uses it to decide when a cell shows its button
 * element. CanCellEnterEditMode and CanBeModified both end on the row's resolved cell activation
 * for this column. ClickSortIndicator turns a header click into a new sort indicator, resolving a
 * starting direction from the column, then the band override, then the grid override, before
 * handing the result to the band. GetObjectData writes one named entry per setting, mostly only
 * when that setting's ShouldSerialize check passes, and gates value lists on the category flags
 * carried in the streaming context.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
	/// Holds all the attributes of a column in the UltraGrid.
	/// </summary>
	public partial class UltraGridColumn : 
		Infragistics.Shared.KeyedSubObjectBase, 
		System.Runtime.Serialization.ISerializable, 
		IValueListsCollectionProvider,
		Infragistics.Win.Layout.ILayoutChildItem,
		Infragistics.Win.Layout.ILayoutItem,
		Infragistics.Win.Layout.IGridBagConstraint,
		IEditType,
		Infragistics.Win.CalcEngine.IFormulaProviderEx,
		IProvideRowLayoutColumnInfo
	{
		#region IsCursorOverCell

		/// <summary>
		/// Reports whether the mouse is over this column's cell in the given row, and whether that
		/// cell is drawn in the given row and column scroll regions; a null region means the
		/// layout's active one. It reads the live cursor position rather than an event argument, so
		/// the answer reflects the moment of the call.
		/// </summary>
		internal bool IsCursorOverCell(UltraGridRow row,
			RowScrollRegion rowScrollRegion, ColScrollRegion colScrollRegion)
		{

			// The cursor position is in screen coordinates; it is converted to the editor
			// container control's client coordinates because the UI element hit-test below works
			// in that space.
			System.Drawing.Point pt = System.Windows.Forms.Cursor.Position;
			pt = this.Layout.Grid.EditorContainerControl.PointToClient( pt );

			if ( rowScrollRegion == null )
				rowScrollRegion = this.Layout.ActiveRowScrollRegion;

			if ( colScrollRegion == null )
				colScrollRegion = this.Layout.ActiveColScrollRegion;

			// With no main UI element there is nothing to hit-test, and the method falls through
			// to false.
			UIElement mainElement = this.Layout.GetUIElement( false, false );
			
			if ( mainElement != null )
			{
				// The hit element may be a child inside the cell, such as its text or button.
				// Walking up to the CellUIElementBase ancestor lets a point over any part of the
				// cell count.
				UIElement elem = mainElement.ElementFromPoint( pt );

				if ( elem != null && !( elem is CellUIElementBase))
					elem = elem.GetAncestor(typeof(CellUIElementBase));

				CellUIElementBase cellElem = elem as CellUIElementBase;

				// The cell element must belong to this column and to this exact row, and Contains
				// rechecks the point against the cell's bounds.
				if ( cellElem != null
					&& this == cellElem.Column
					&& row == cellElem.Row 
					&& cellElem.Contains(pt, false) )
				{
					// The intersection ancestor tells which row and column scroll regions this
					// cell element is drawn in. Both must equal the requested regions, so a cell
					// under the cursor in another region pair gives false.
					RowColRegionIntersectionUIElement rowColRegionIntersectionElem 
						= ( RowColRegionIntersectionUIElement )cellElem.GetAncestor( 
						typeof( RowColRegionIntersectionUIElement ));

					if ( rowColRegionIntersectionElem != null )
					{
						if ( colScrollRegion == rowColRegionIntersectionElem.ColScrollRegion
							&& rowScrollRegion == rowColRegionIntersectionElem.RowScrollRegion )
							return true;
					}
				}
			}

			return false;
		}
		#endregion //IsCursorOverCell

		#region ShouldBtnElementBeCreated

		/// <summary>
		/// Decides whether this column's cell in the given row should get a button element in the
		/// given regions. Only columns whose style for the row is Button or EditButton qualify. The
		/// active cell in the active regions always gets one, whatever ButtonDisplayStyle says;
		/// otherwise the display style decides.
		/// </summary>
		internal bool ShouldBtnElementBeCreated(UltraGridRow row,
			RowScrollRegion rowScrollRegion, ColScrollRegion colScrollRegion)
		{
			if ( !this.IsColumnStyleButton( row ) && 
				!this.IsColumnStyleEditButton( row ) )
				return false;

			if ( rowScrollRegion == this.Layout.ActiveRowScrollRegion
				&& colScrollRegion == this.Layout.GetActiveColScrollRegion( false ) )
            {
				// HasCell is tested first, so the Cells indexer is only used when a cell object
				// already exists for this column. A row without one cannot hold the active cell.
				if ( row.Cells.HasCell( this ) && 
					row.Cells[ this ] == this.Layout.ActiveCell  )
					return true;
			}

			bool shouldBeCreated = false;

			switch ( this.ButtonDisplayStyle )
			{
				// OnMouseEnter needs the cursor over this cell in these same regions, and a
				// resolved activation other than Disabled. NoEdit and ActivateOnly cells still
				// show the button on hover.
				case ButtonDisplayStyle.OnMouseEnter:
					if ( this.IsCursorOverCell( row, rowScrollRegion, colScrollRegion ) 
						&& Activation.Disabled != row.GetCellActivationResolved( this ) )
						shouldBeCreated = true;
					break;
				case ButtonDisplayStyle.Always:
					shouldBeCreated = true;
					break;
				// OnCellActivate adds nothing here. Under this style a button appears only through
				// the active-cell check above.
				case ButtonDisplayStyle.OnCellActivate:
					break;
				// OnRowActivate applies only in the active regions and only to the active row,
				// again excluding Disabled cells. For example, the active row seen in a non-active
				// row scroll region gets no button.
				case ButtonDisplayStyle.OnRowActivate:
					if ( rowScrollRegion == this.Layout.ActiveRowScrollRegion 
						&& colScrollRegion == this.Layout.GetActiveColScrollRegion( false ) )
						shouldBeCreated = row == this.Layout.ActiveRow 
							&& Activation.Disabled != row.GetCellActivationResolved( this );
					break;
			}

			return shouldBeCreated;
		}
		#endregion //ShouldBtnElementBeCreated

		#region CanCellEnterEditMode

		/// <summary>
		/// Convenience overload for callers that are not entering edit mode from the row edit
		/// template.
		/// </summary>
		internal bool CanCellEnterEditMode( UltraGridRow row )
		{
			return this.CanCellEnterEditMode(row, false);
		}
		/// <summary>
		/// The checks run in order and the first failure returns false. An open modeless template
		/// blocks edit mode. For normal rows the editor must accept the row's data type; in filter
		/// rows an image renderer is refused. Finally, a Disabled or NoEdit activation blocks. Only
		/// those two activation values are rejected here.
		/// </summary>
		internal bool CanCellEnterEditMode(UltraGridRow row, bool isEnteringFromTemplate)
		{
			// When the template itself asks for edit mode, the template check is skipped.
			// Otherwise a modeless template that is currently shown keeps the grid cell from
			// entering edit mode through this path.
			if (!isEnteringFromTemplate)
			{
				UltraGridRowEditTemplate template = row.RowEditTemplateResolved;
				if (template != null &&
					template.DisplayMode == RowEditTemplateDisplayMode.Modeless &&
					template.IsShown)
				{
					return false;
				}// don't enter edit mode via this codepath if template is still shown
			}

			// Filter rows hold filter operands rather than this column's data, so the
			// editor/data-type match is only checked on other rows.
			if ( !row.IsFilterRow )
			{
				// Check to make sure that the cell can hold the type of value that the
				// editor supports.
				//
				EmbeddableEditorBase editor = this.GetEditor( row );
				// The data type comes from EditorOwnerInfo for this row. When GetEditor returns
				// null the type check is skipped and the activation check alone decides.
				Type dataType = EditorOwnerInfo.GetDataType( row );

				if ( null != editor && !editor.CanEditType( dataType ) )
					return false;
			}
			else
			{
				EmbeddableEditorBase editor = this.GetEditor( row );
				// In a filter row an image renderer editor is refused outright, whatever the
				// activation.
				if ( editor is EmbeddableImageRenderer )
					return false;
			}
			
			Activation cellActivationResolved = row.GetCellActivationResolved( this );
			if ( Activation.Disabled == cellActivationResolved
					|| Activation.NoEdit == cellActivationResolved )
				return false;
			
			return true;
		}
		#endregion //CanCellEnterEditMode

		#region CanBeModified

		// check if the cell can be modified
		internal bool CanBeModified(UltraGridRow row)
		{
			// A column with an active formula is never modifiable. When the row already has a cell
			// object, that cell's own CanBeModified decides. Otherwise the column-level rules
			// apply: activation must be exactly AllowEdit, and a read-only column is writable only
			// in an add row or template add row.
			if (this.HasActiveFormula)
				return false;

			if ( row.HasCell( this ) )
				return row.Cells[ this ].CanBeModified;

			if ( Activation.AllowEdit != row.GetCellActivationResolved( this ) )
				return false;

			// Example: a read-only column in an add row is writable when its data column has no
			// expression, and not writable when the data column carries a non-empty Expression. In
			// any other row a read-only column is never writable.
			if (this.IsReadOnly)
			{
				if (row.IsAddRow || row.IsTemplateAddRow)
				{
					return !this.DataColumnHasExpression;
				}
				return false;
			}

			return true;
		}
		#endregion //CanBeModified

		#region DataColumnHasExpression
		/// <summary>
		/// True only when GetDataColumn returns a data column whose Expression is non-empty. A null
		/// data column gives a null string through the ?. operator, and so false.
		/// </summary>
		internal bool DataColumnHasExpression
		{
			get
			{
				string exp = this.GetDataColumn()?.Expression;

				return ( exp != null ) && ( exp.Length > 0 );
			}
		}
		#endregion // DataColumnHasExpression

		#region ToString
		/// <summary>
		/// Uses the Key, or "Column#" followed by Index when the key is null or empty, and adds "
		/// [hidden]" when the header is hidden. Example: an unkeyed column at Index 3 with a hidden
		/// header gives "Column#3 [hidden]".
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();

            if (this.Key == null || this.Key.Length == 0)
            {
                builder.Append("Column#");
                builder.Append(this.Index);
            }
            else
                builder.Append(this.Key);

			if ( this.Header.Hidden )
				builder.Append( " [hidden]" );

			return builder.ToString();
		}
		#endregion ToString

		#region TempSortIndicator
		/// <summary>
		/// Plain get/set over tempSortIndicator, with no validation and no change notification.
		/// </summary>
		internal SortIndicator TempSortIndicator
		{
			get
			{
				return this.tempSortIndicator;
			}
			set
			{
				this.tempSortIndicator = value;
			}
		}
		#endregion

		#region ClickSortIndicator
		/// <summary>
		/// Applies a header click to sorting and returns whether the click was handled as a sort
		/// action. It returns false only when the band's header click action is neither SortSingle
		/// nor SortMulti. A Disabled indicator consumes the click without changing anything.
		/// </summary>
		internal bool ClickSortIndicator( )
		{
			// A sorted group-by column clicks its group-by button instead of cycling the indicator
			// here. This test reads the sortIndicator field, while the switch below reads the
			// header's indicator.
			if ( this.sortIndicator != SortIndicator.None && this.IsGroupByColumn )
			{
				// Instead of toggling the sort direction, simply click the group by button.
				//
				this.ClickGroupByButton( );
				return true;
			}

			bool combinableSort = true;

            // Any action other than the two sort actions returns false, leaving the click to the
            // caller.
            switch (this.band.HeaderClickActionResolved)
			{
				case HeaderClickAction.SortSingle:
					
					if ( this.Header.SortIndicator == SortIndicator.Disabled )
						return true;
					break;

				case HeaderClickAction.SortMulti:
				
					// If shift key is down then don't sort combinalby. That is, do what the
					// column header would do if shift key was not down, when the shift key is down.
					//
					if ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 )
						combinableSort = false;

					if ( this.Header.SortIndicator == SortIndicator.Disabled )
						return true;					
					break;

				default:
					return false;
			} 
            

			// The indicator cycles from the header's current value. None takes the resolved
			// initial direction, and Ascending becomes Descending. Descending becomes Ascending at
			// run time but None in design mode, so a designer click can clear the sort. Example: a
			// run-time column at Descending goes to Ascending.
			SortIndicator tempSortInd = SortIndicator.None;

            switch (this.header.SortIndicator)
			{
				case SortIndicator.None:
					// Set the sort direction based on the initial sort direction.
					// 
					tempSortInd = this.GetResolvedSortIndicatorBasedOnInitSortDirection( );
					break;
				case SortIndicator.Ascending:
					tempSortInd = SortIndicator.Descending;
					break;
				case SortIndicator.Descending:
					if (this.Layout.Grid.DesignMode)
                        tempSortInd = SortIndicator.None;
					else
						tempSortInd = SortIndicator.Ascending;
					break;
			}

			// combinableSort stays true except under SortMulti with Shift held; under SortSingle
			// it is passed as true. The band receives the new indicator together with this flag.
			this.band.SetSortedColumn( this, tempSortInd, combinableSort );
			return true;

		}
		#endregion // ClickSortIndicator

        #region GetResolvedSortIndicatorBasedOnInitSortDirection

        // Set the sort direction based on the initial sort direction.
        // 
        private SortIndicator GetResolvedSortIndicatorBasedOnInitSortDirection()
        {
            // The direction resolves column first, then band override, then the grid's
            // DisplayLayout override. If all three are Default, the result is Ascending. Example:
            // column Default, band override Descending gives Descending. Any value set directly on
            // the column wins over both overrides.
            SortDirection dir = SortDirection.Ascending;

            if (SortDirection.Default == this.InitialSortDirection)
            {
                // Set the sort direction based on the override's or the grid's InitialSortDirection.
                //
                dir = this.Band.Override.InitialSortDirection != SortDirection.Default
                    ? this.Band.Override.InitialSortDirection
                    : this.GetGrid().DisplayLayout.Override.InitialSortDirection;
            }
            else
                dir = this.InitialSortDirection;

            // Only an explicit Descending gives a Descending indicator; Default and Ascending both
            // map to Ascending.
            SortIndicator sortInd = dir == SortDirection.Default || dir == SortDirection.Ascending
                ? SortIndicator.Ascending : SortIndicator.Descending;

            return sortInd;
        }
        #endregion // GetResolvedSortIndicatorBasedOnInitSortDirection

        #region GetObjectData
		/// <summary>
		/// Writes the column's settings into info, one named entry per setting, skipping most of
		/// them when their ShouldSerialize check says they need not be stored. The entry names are
		/// the keys the values are stored under, so renaming one changes where a value is stored.
		/// The attribute demands serialization-formatter permission from the caller.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
		{
			// The streaming context can carry PropertyCategories that select which groups to
			// include. Without it, casting -1 sets every flag bit, so the ValueLists category test
			// below passes.
			PropertyCategories propCats = context.Context is PropertyCategories ? (PropertyCategories)context.Context : (PropertyCategories)(-1);			

			if ( this.ShouldSerializeCellActivation() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CellActivation", this.CellActivation );
			
			if ( this.ShouldSerializeAutoCompleteMode( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AutoCompleteMode", this.AutoCompleteMode );

			if ( this.ShouldSerializeAutoSizeEdit( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AutoSizeEdit", this.AutoSizeEdit );

			if ( this.ShouldSerializeButtonDisplayStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ButtonDisplayStyle", this.ButtonDisplayStyle );
			
			if ( this.ShouldSerializeCharacterCasing( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CharacterCasing", this.CharacterCasing );

			// Appearances are written as their holder fields, not as resolved Appearance objects.
			if ( this.ShouldSerializeCellAppearance( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CellAppearanceHolder", this.cellAppearanceHolder );

			if ( this.ShouldSerializeCellMultiLine( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CellMultiLine", this.CellMultiLine );

			if ( this.ShouldSerializeColSpan( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ColSpan", this.ColSpan );
			
			// The data type is stored as its full name string rather than as a Type object.
			if ( this.ShouldSerializeDataType( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DataType", this.DataType.FullName );

			if ( this.ShouldSerializeMaxLength( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaxLength", this.MaxLength );

			if ( this.ShouldSerializeHeader( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Header", this.Header );

			if ( this.ShouldSerializeHidden( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Hidden", this.hidden );

			if ( this.ShouldSerializeHiddenWhenGroupBy( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "HiddenWhenGroupBy", this.HiddenWhenGroupBy );

			// The Key is written for every bound column even when ShouldSerializeKey is false;
			// unbound columns write it only when that check passes.
			if ( this.IsBound || this.ShouldSerializeKey( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Key", this.Key );

			this.SerializeTag( info );

			if ( this.ShouldSerializeLevel( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Level", this.Level );

			if ( this.ShouldSerializeLockedWidth( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "LockedWidth", this.LockedWidth );

			if ( this.ShouldSerializeMaskClipMode( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaskClipMode", this.MaskClipMode );

			if ( this.ShouldSerializeMaskDataMode( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaskDataMode", this.MaskDataMode );

			if ( this.ShouldSerializeMaskDisplayMode( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaskDisplayMode", this.MaskDisplayMode );

			if ( this.ShouldSerializeMaskInput( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaskInput", this.MaskInput );

			if ( this.ShouldSerializeMinWidth( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MinWidth", this.MinWidth );

			if ( this.ShouldSerializeMaxWidth( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaxWidth", this.MaxWidth );

            if (this.ShouldSerializeNullable())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Nullable", this.Nullable);

			if ( this.ShouldSerializePromptChar( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "PromptChar", this.PromptChar );

			if ( this.ShouldSerializePadChar( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "PadChar", this.PadChar );

			if ( this.ShouldSerializeProportionalResize( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ProportionalResize", this.ProportionalResize );

			if ( this.ShouldSerializeStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Style", this.Style );

			if ( this.ShouldSerializeTabStop( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "TabStop", this.TabStop );
			
			if ( this.ShouldSerializeAllowRowFiltering( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowRowFiltering", this.AllowRowFiltering );

			if ( this.ShouldSerializeAllowRowSummaries( ) )
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowRowSummaries", this.AllowRowSummaries );

			if ( this.ShouldSerializeAutoSizeMode( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AutoSizeMode", this.AutoSizeMode );

			if ( this.ShouldSerializeNullText( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "NullText", this.NullText );

			if ( this.ShouldSerializeCellDisplayStyle() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CellDisplayStyle", this.CellDisplayStyle );

			// Needs both ShouldSerializeValueList and the ValueLists category. A drop-down control
			// is stored by Name. A ValueList is stored by InternalID when it is registered in the
			// layout's ValueLists, and inline otherwise. With no value list assigned, a pending ID
			// or control name is written, with the ID taking priority.
			if ( this.ShouldSerializeValueList() && ( PropertyCategories.ValueLists & propCats ) == PropertyCategories.ValueLists )
			{
				if ( this.ValueList is UltraDropDown )
				{
					UltraDropDown dropDown = (UltraDropDown)this.ValueList;
					Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValueListControl", dropDown.Name );
				}
				else if ( this.ValueList is ValueList )
				{
					ValueList vl = (ValueList)this.ValueList;

					// Example: a list with InternalID 5 that the layout's ValueLists contains is
					// written as "ValueListId" = 5. The same list outside that collection, or any
					// list with InternalID 0, is written whole under "ValueList".
					if ( vl.InternalID != 0 
						&& null != this.band
						&& null != this.band.Layout 
						&& this.band.Layout.ValueLists.Contains( vl ) )
						Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValueListId", vl.InternalID );
					else
						Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValueList", vl );
				}
				else if ( null == this.ValueList )
				{
					if ( this.valueListId != 0 )
						Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValueListId", this.valueListId );
					// Serialize the already assigned value list control name (if there is one).
					//
					else if ( null != this.valueListControlName )
						Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValueListControl", this.valueListControlName );
				}
			}

			if ( this.ShouldSerializeVertScrollBar( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "VertScrollBar", this.VertScrollBar );

			if ( this.ShouldSerializeWidth( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Width", this.Width );

			// The sort indicator is added as a plain int through AddValue rather than through the
			// serialization helper.
			if ( this.ShouldSerializeSortIndicator( ) )
				info.AddValue( "SortIndicator", (int)this.sortIndicator );

			if ( this.ShouldSerializeInitialSortDirection( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "InitialSortDirection", this.initialSortDirection );

			if ( this.ShouldSerializeFormat( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Format", this.format );

			if ( this.ShouldSerializeAllowGroupBy( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowGroupBy", this.allowGroupBy );

			// UnboundRelativePosition is written only for unbound columns, while IsBound is always
			// written so the two cases can be told apart.
			if ( !this.IsBound )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "UnboundRelativePosition", this.UnboundRelativePosition );

			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "IsBound", this.IsBound );

			if ( this.ShouldSerializeMaskLiteralsAppearance( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaskListeralsAppearanceHolder", this.maskLiteralsAppearanceHolder );

			if ( this.ShouldSerializeCellButtonAppearance( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CellButtonAppearanceHolder", this.cellButtonAppearanceHolder );

			if ( this.ShouldSerializeMinValue( ) )
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, "MinValue", this.MinValue );

			if ( this.ShouldSerializeMaxValue( ) )
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, "MaxValue", this.MaxValue );

			// In the designer the editor control name is written even when
			// ShouldSerializeEditorControl is false. A live control's Name is preferred over the
			// stored editorControlName.
			if ( this.ShouldSerializeEditorControl( ) || this.IsInDesigner )
			{
				Control editorControl = this.EditorControl;
				if ( null != editorControl )
					Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "EditorControlName", editorControl.Name );
				else if ( null != this.editorControlName )
					Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "EditorControlName", this.editorControlName );
			}

			// The editor component has no ShouldSerialize gate. Its name comes from the Control's
			// Name first, then from INamedComponent, then from a non-empty stored
			// editorComponentName. A component that is both a Control and an INamedComponent uses
			// Control.Name, and with none of the three nothing is written.
			Component editorComponent = this.EditorComponent;
			INamedComponent namedComponent = editorComponent as INamedComponent;
			Control control = editorComponent as Control;
			if ( null != control )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "EditorComponentName", control.Name );
			else if ( null != namedComponent )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "EditorComponentName", namedComponent.Name );
			else if ( !string.IsNullOrEmpty( this.editorComponentName ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "EditorComponentName", this.editorComponentName );

			if ( this.ShouldSerializeUseEditorMaskSettings( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "UseEditorMaskSettings", this.UseEditorMaskSettings );

			if (this.ShouldSerializeRowLayoutColumnInfo())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "RowLayoutColumnInfo", this.rowLayoutColumnInfo);

			if (this.ShouldSerializeDefaultCellValue())
			{
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "DefaultCellValue", this.defaultAddRowCellValue);
			}

			if (this.ShouldSerializeShowInkButton())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ShowInkButton", this.ShowInkButton);

            if (this.ShouldSerializeShowCalculatingText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ShowCalculatingText", this.ShowCalculatingText);

			if (this.ShouldSerializeFormulaErrorAppearance())
			{
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FormulaErrorAppearance", this.formulaErrorAppearanceHolder);
			}
			if (this.ShouldSerializeFormula())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Formula", this.Formula);

			if (this.ShouldSerializeFormulaErrorValue())
			{
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "FormulaErrorValue", formulaErrorValue);
			}

			#region WhitespaceCell

			// The merged-cell settings follow the same per-property ShouldSerialize pattern; the
			// appearance is again written through its holder field.
			if (this.ShouldSerializeMergedCellContentArea())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MergedCellContentArea", this.MergedCellContentArea);

			if (this.ShouldSerializeMergedCellStyle())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MergedCellStyle", this.MergedCellStyle);

			if ( this.ShouldSerializeMergedCellEvaluationType( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MergedCellEvaluationType", this.MergedCellEvaluationType );

			if (this.ShouldSerializeMergedCellAppearance())
			{
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MergedCellAppearance", this.mergedCellAppearanceHolder);
			}

			#endregion //WhitespaceCell
            
            if (this.ShouldSerializeSupportDataErrorInfo())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "SupportDataErrorInfo", this.supportDataErrorInfo);
            }

            if (this.ShouldSerializeFilterEvaluationTrigger())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterEvaluationTrigger", this.FilterEvaluationTrigger);

            if (this.ShouldSerializeFilterOperandStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterOperandStyle", this.FilterOperandStyle);

            if (this.ShouldSerializeFilterOperatorDefaultValue())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterOperatorDefaultValue", this.FilterOperatorDefaultValue);

            if (this.ShouldSerializeFilterOperatorDropDownItems())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterOperatorDropDownItems", this.FilterOperatorDropDownItems);

            if (this.ShouldSerializeFilterOperatorLocation())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterOperatorLocation", this.FilterOperatorLocation);

            if (this.ShouldSerializeFilterCellAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterCellAppearance", this.filterCellAppearanceHolder);
                            
            if (this.ShouldSerializeFilterOperatorAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterOperatorAppearance", this.filterOperatorAppearanceHolder);

            if (this.ShouldSerializeFilterComparisonType())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterComparisonType", this.filterComparisonType);

            if (this.ShouldSerializeFilterClearButtonVisible())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterClearButtonVisible", this.filterClearButtonVisible);
		
            if (this.ShouldSerializeMinLength())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MinLength", this.MinLength);

            if (this.ShouldSerializeMaxValueExclusive())
                Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "MaxValueExclusive", this.MaxValueExclusive);

            if (this.ShouldSerializeMinValueExclusive())
                Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "MinValueExclusive", this.MinValueExclusive);

            if (this.ShouldSerializeRegexPattern())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "RegexPattern", this.RegexPattern);

            // XsdSuppliedConstraints has no ShouldSerialize method here and is written whenever it
            // is non-zero.
            if (this.XsdSuppliedConstraints != 0)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "XsdSuppliedConstraints", this.XsdSuppliedConstraints);

            if (this.ShouldSerializeGroupByMode())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupByMode", this.GroupByMode);

            if (this.ShouldSerializeSortComparisonType())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "SortComparisonType", this.SortComparisonType);

            // Several entries from here on pass the backing field rather than the property. What
            // is stored is the value held in the field, not whatever the property getter would
            // return.
            if (this.ShouldSerializeColumnChooserCaption())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnChooserCaption", this.columnChooserCaption);

            if (this.ShouldSerializeExcludeFromColumnChooser())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ExcludeFromColumnChooser", this.excludeFromColumnChooser);

            if (this.ShouldSerializeHiddenWhenGroupByOverride())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "HiddenWhenGroupByOverride", this.hiddenWhenGroupByOverride);
            if (this.ShouldSerializeCellClickAction())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CellClickAction", this.cellClickAction);

            if (this.ShouldSerializeTabIndex())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "TabIndex", this.tabIndex);

            if (this.ShouldSerializeInvalidValueBehavior())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "InvalidValueBehavior", this.InvalidValueBehavior);

            if (this.ShouldSerializeIgnoreMultiCellOperation())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "IgnoreMultiCellOperation", this.IgnoreMultiCellOperation);

            #region NA 13.2 - BRWE

            if (this.ShouldSerializeValueBasedAppearance())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ValueBasedAppearance", this.ValueBasedAppearance);
              
            }

            #endregion // NA 13.2 - BRWE

            if (this.ShouldSerializeImeMode())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ImeMode", this.ImeMode);

            if (this.ShouldSerializeReserveSortIndicatorSpaceWhenAutoSizing())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ReserveSortIndicatorSpaceWhenAutoSizing", this.reserveSortIndicatorSpaceWhenAutoSizing);

            if (this.ShouldSerializeGroupByRowConnectorAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupByRowConnectorAppearance", this.groupByRowConnectorAppearanceHolder);

            if (this.ShouldSerializeGroupByRowAppearance())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupByRowAppearance", this.groupByRowAppearanceHolder);

            if (this.ShouldSerializeFilterOperandDropDownItems())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterOperandDropDownItems", this.FilterOperandDropDownItems);

            // Each comparer or evaluator is written only when it is non-null and
            // IsSafelyInfragisticsSerializable accepts its runtime type. Otherwise no entry is
            // stored for it.
            if (this.SortComparer != null && Shared.Serialization.Utils.IsSafelyInfragisticsSerializable(this.SortComparer.GetType()))
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "SortComparer", this.SortComparer);
            if (this.GroupByComparer != null && Shared.Serialization.Utils.IsSafelyInfragisticsSerializable(this.GroupByComparer.GetType()))
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupByComparer", this.GroupByComparer);
            if (this.GroupByEvaluator != null && Shared.Serialization.Utils.IsSafelyInfragisticsSerializable(this.GroupByEvaluator.GetType()))
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupByEvaluator", this.GroupByEvaluator);
            if (this.RowFilterComparer != null && Shared.Serialization.Utils.IsSafelyInfragisticsSerializable(this.RowFilterComparer.GetType()))
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "RowFilterComparer", this.RowFilterComparer);
            if (this.MergedCellEvaluator != null && Shared.Serialization.Utils.IsSafelyInfragisticsSerializable(this.MergedCellEvaluator.GetType()))
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MergedCellEvaluator", this.MergedCellEvaluator);

            if (this.ShouldSerializeFilterComparisonStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FilterComparisonStyle", filterComparisonStyle);

            if (this.ShouldSerializeAutoSuggestFilterMode())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AutoSuggestFilterMode", this.AutoSuggestFilterMode);

            if (this.ShouldSerializeTipStyleCell())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "TipStyleCell", this.TipStyleCell);

            if (this.ShouldSerializeCustomFilterDialogCaption())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CustomFilterDialogCaption", this.customFilterDialogCaption);

            if (this.ShouldSerializeHiddenWhenParentGroupCollapsed())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "HiddenWhenParentGroupCollapsed", this.hiddenWhenParentGroupCollapsed);

			// Each entry is written independently of the others, so the order of entries does not
			// tie one setting to another.
			if ( this.ShouldSerializeAutoEditMode( ) )
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AutoEditMode", this.autoEditMode);
        }
		#endregion //GetObjectData
	}
}
