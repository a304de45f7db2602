using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	#region EmbeddableEditorOwnerInfo
	internal class EmbeddableEditorOwnerInfo : GridCellEmbeddableEditorOwnerInfoBase
	{
		internal EmbeddableEditorOwnerInfo( UltraGridColumn column )
			: base( column )
		{
		}

		#region EmbeddableEditorOwnerInfo Methods and Properties

			#region GetEditor

		public override Infragistics.Win.EmbeddableEditorBase GetEditor( object ownerContext )
		{
			// A cell element that already chose an editor keeps it, so the displayed editor does
			// not switch while that element exists; otherwise the column picks one for the row.
			CellUIElementBase column = GridEmbeddableEditorOwnerInfoBase.GetWrappedCellElement( ownerContext );

			if ( column != null && column.embeddableEditorLastUsed != null )
				return column.embeddableEditorLastUsed;

			return this.column.GetEditor( GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext ) );
		}

			#endregion // GetEditor

			#region GetDataType

		/// <summary>
		/// Returns the Type of the underlying data that the editor is editing.
		/// </summary>
		public override System.Type GetDataType( object ownerContext )
		{
			System.Type type = this.column.DataType;

			// Only a missing or object-typed column data type triggers inference; any concrete
			// column type is returned unchanged.
			if ( null == type || typeof( object ) == type )
			{
				System.Type baseType = base.GetDataType( ownerContext );

				// Only use the base-class version if it doesn't return typeof(string)
				//
				if ( null != baseType && typeof( string ) != baseType )
				{
					type = baseType;
				}
				else
				{
					EmbeddableEditorBase editor = this.GetEditor( ownerContext );
					Infragistics.Win.UltraWinEditors.DefaultEditorOwner defaultEditorOwner = editor == null ? null : editor.DefaultOwner as Infragistics.Win.UltraWinEditors.DefaultEditorOwner;

					if ( null != defaultEditorOwner && null != defaultEditorOwner.Settings )
					{
						System.Type settingsType = defaultEditorOwner.Settings.DataType;
						if ( null != settingsType )
							type = settingsType;
					}

					// Use the cell's resolved style to figure out what type the data may be
					//
					if ( null == type || typeof( object ) == type )
					{
						UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

						if ( row != null && row.IsDataRow )
						{
							System.Type dataType = GridUtils.GetDefaultDataType( this.column.GetStyleResolved( row ) );
							if ( null != dataType )
								type = dataType;
						}
					}

					// Fall back to the base-class type
					//
					if ( null == type )
						type = baseType;
				}
			}

			return type;
		}

			#endregion // GetDataType

			#region GetImeMode

		public override System.Windows.Forms.ImeMode GetImeMode( object ownerContext )
		{
			return this.column.ImeMode;
		}

			#endregion // GetImeMode
	
			#region GetValue

		public override object GetValue( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			// With an active formula the editor receives the formatted cell text instead of the
			// stored value.
			if ( this.column.HasActiveFormula )
				return column.GetCellText( row );

			// This assumes the context always resolves to a row; a null row throws here.
			return row.GetCellValue( this.column );
		}

			#endregion // GetValue
	
			#region IsEnabled

		/// <summary>
		/// Returns true if the editor is enabled
		/// </summary>
		public override bool IsEnabled( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );


			// For the filter row, the cell appearance resolving requires
			// a cell ui element.
			// 
			if ( ownerContext is UltraGridRow )
				ownerContext = row.GetUIElement( );


			// The base check runs first, and any base refusal wins over the cell activation.
			if ( !base.IsEnabled( ownerContext ) )
				return false;

			// Check that the cell is not disabled.
			//
			if ( row != null )
				return Activation.Disabled != row.GetCellActivationResolved( this.Column );

			// Without a row there is no activation to consult, so the editor is treated as
			// disabled.
			return false;
		}

			#endregion // IsEnabled
		
			#region IsNullable

		/// <summary>
		/// Returns true if the data type of the value being edited is nullable.
		/// </summary>
		public override bool IsNullable( object ownerContext )
		{
			return this.Column.IsNullable;
		}

			#endregion // IsNullable

			#region IsReadOnly

		public override bool IsReadOnly( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			// Read-only state comes from whether the column allows modification of this particular
			// row.
			if ( row != null )
				return !this.Column.CanBeModified( row );

			// If there's no row, we can't do anything with their data...
			//
			return true;				
		}

			#endregion // IsReadOnly

			#region GetCharacterCasing

		public override System.Windows.Forms.CharacterCasing GetCharacterCasing( object ownerContext )
		{
			return this.Column.CharacterCasing;
		}

			#endregion // GetCharacterCasing

			#region GetMaxLength

		public override bool GetMaxLength( object ownerContext, out int maxLength )
		{			
			int result = this.column.MaxLength;

			// A column max length of zero or less means no column limit, so the base class
			// decides.
			if ( result > 0 )
			{
				maxLength = result;
				return true;
			}

			return base.GetMaxLength( ownerContext, out maxLength );
		}

			#endregion // GetMaxLength

			#region GetMaxValue

		public override object GetMaxValue( object ownerContext )
		{
			// Only explicitly set limits are used, which ShouldSerialize reports; default min and
			// max values defer to the base class.
			if ( this.Column.ShouldSerializeMaxValue( ) )
				return this.Column.MaxValue;

			return base.GetMaxValue( ownerContext );
		}

			#endregion // GetMaxValue
	
			#region GetMinValue

		public override object GetMinValue( object ownerContext )
		{
			if ( this.Column.ShouldSerializeMinValue( ) )
				return this.Column.MinValue;

			return base.GetMinValue( ownerContext );
		}

			#endregion // GetMinValue
	
			#region GetValueList

		public override Infragistics.Win.IValueList GetValueList( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			// GetDefaultValueList takes precidence over all other value lists
			// 
			// If layout is null then grid is null too so return base.GetValueList in such a case.
			//
			UltraGridBase grid = column.Band != null && column.Band.Layout != null ? column.Band.Layout.Grid : null;
			IValueList list = grid != null && column != null ? grid.GetDefaultValueList( row, column ) : null;
			if ( list != null )
				return list;

			IValueList valueList = this.column.GetValueList( row );

			if ( valueList != null )
				return valueList;

			return base.GetValueList(ownerContext);
		}

			#endregion // GetValueList
	
			#region MustSelectFromList

		/// <summary>
		/// When true, the value of the editor can only be set to one of the value list items.
		/// </summary>
		public override bool MustSelectFromList( object ownerContext )
		{
			// Only the DropDownList style restricts input to the list; other drop-down styles
			// accept free text.
			return ColumnStyle.DropDownList ==  this.column.GetStyleResolved( GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext ) );
		}

			#endregion // MustSelectFromList

			#region MustDisplayFromList

		/// <summary>
		/// When true, only show display text for values that your ValueList has values for.
		/// </summary>
		public override bool MustDisplayFromList( object ownerContext )
		{
			return false;
		}

			#endregion // MustDisplayFromList

			#region EnsureValueIsInList

		/// <summary>
		/// When true, the value of the editor will be set to the first value list item.
		/// </summary>
		public override bool EnsureValueIsInList( object ownerContext )
		{
			if ( ColumnStyle.DropDownValidate ==  this.column.GetStyleResolved( GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext ) ) )
				return true;

			return base.EnsureValueIsInList( ownerContext );
		}

			#endregion // EnsureValueIsInList

			#region DrawAsActive

		public override DefaultableBoolean DrawAsActive( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );
			UltraGridColumn column = this.Column;

			// Without a row the grid has no opinion on active drawing.
			if ( row == null )
				return DefaultableBoolean.Default;

			UltraGridCell ultraCell = row.GetCellIfAllocated( column );
			UltraGridCell activeCell = this.Layout.ActiveCellInternal;

			// The cell draws as active only when it is the active cell in edit mode and this
			// element lies in the active column and row scroll regions; the same cell shown in
			// another region is not drawn active.
			if ( ultraCell == activeCell && ultraCell != null && ultraCell.IsInEditMode 
				&& column.Layout.ActiveColScrollRegion == Infragistics.Win.UltraWinGrid.GridEmbeddableEditorOwnerInfoBase.GetColScrollRegion( ownerContext )
				&& column.Layout.ActiveRowScrollRegion == Infragistics.Win.UltraWinGrid.GridEmbeddableEditorOwnerInfoBase.GetRowScrollRegion( ownerContext )
				)
				return DefaultableBoolean.True;
			
			// When some other cell is in edit mode every other element draws inactive; when
			// nothing is editing the editor's default applies.
			if ( activeCell == null || !activeCell.IsInEditMode )
				return DefaultableBoolean.Default;

			return DefaultableBoolean.False;
		}

			#endregion // DrawAsActive

			#region GetTextBoxScrollBars

		public override System.Windows.Forms.ScrollBars GetTextBoxScrollBars( object ownerContext )
		{
			if ( null != this.Column && this.Column.VertScrollBar )
				return System.Windows.Forms.ScrollBars.Vertical;
			
			return base.GetTextBoxScrollBars( ownerContext );
		}

			#endregion // GetTextBoxScrollBars

			#region GetConstraints

		public override ValueConstraint GetConstraints( object ownerContext )
		{
			ValueConstraint constraint = new ValueConstraint( );

			bool hasColumnConstraint = false;

			// Column's value constraint takes precedence over others.
			//
			if ( this.Column != null && null != this.Column.Constraint )
			{
				ValueConstraintFlags flags = ValueConstraintFlags.All;
				// Enumeration values are taken from the column constraint only when they came from
				// an XSD schema; otherwise that part is dropped.
				if ( 0 == ( XsdConstraintFlags.Enumeration & this.Column.XsdSuppliedConstraints ) )
					flags &= ~ValueConstraintFlags.Enumeration;

				constraint.Merge( this.Column.Constraint, flags );
				constraint.ValidateAsType = this.Column.Constraint.ValidateAsType;
				hasColumnConstraint = true;
			}

			ValueConstraint finalConstraint = base.GetConstraints( ownerContext );

			if ( null != finalConstraint )
			{
				constraint.Merge( finalConstraint );
				
				// ValidateAsType from the base is used only when the column supplied no
				// constraint, so a column's setting is never overridden.
				if ( ! hasColumnConstraint )
					constraint.ValidateAsType = finalConstraint.ValidateAsType;
			}

			return constraint;
		}

			#endregion // GetConstraints

			#region GetExternalContext

		public override object GetExternalContext( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			// Group-by rows have no cells, so the row itself is the external context for them.
			if ( null != row )
				return row.IsGroupByRow ? row : row.Cells[this.Column];

			return null;
		}

			#endregion // GetExternalContext

			#region GetSpellChecker

		public override Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker GetSpellChecker( object ownerContext )
		{
			Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellChecker = this.Column.SpellChecker;

			if ( null != spellChecker )
				return spellChecker;

			return base.GetSpellChecker( ownerContext );
		}

			#endregion // GetSpellChecker
	
			#region GetTypeConverter

		public override System.ComponentModel.TypeConverter GetTypeConverter( object ownerContext
			, out bool ignoreTypeConverters )
		{
			ignoreTypeConverters = false;

			System.ComponentModel.PropertyDescriptor pd = this.column.PropertyDescriptor;
			if ( null != pd )
			{
				System.ComponentModel.TypeConverter converter = pd.Converter;
				
				if ( null != converter )
					return converter;
			}

			return base.GetTypeConverter( ownerContext, out ignoreTypeConverters );
		}

			#endregion // GetTypeConverter

			#region GetDisplayStyle

		/// <summary>
		/// Returns the display style of the editor element.
		/// </summary>
		public override EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
		{
			// A grid-level display style, when set, overrides whatever the base class would
			// return.
			System.Nullable<EmbeddableElementDisplayStyle> displayStyle = this.Grid.GetExternalDisplayStyle( );
			if ( displayStyle.HasValue )
				return displayStyle.Value;

			return base.GetDisplayStyle( ownerContext );
		}

			#endregion // GetDisplayStyle

		#endregion // EmbeddableEditorOwnerInfo Methods and Properties
	}
	#endregion // EmbeddableEditorOwnerInfo

	#region FilterOperandEmbeddableEditorOwnerInfo
	internal class FilterOperandEmbeddableEditorOwnerInfo
		: GridCellEmbeddableEditorOwnerInfoBase
	{
		internal FilterOperandEmbeddableEditorOwnerInfo( UltraGridColumn column )
			: base( column )
		{
		}


		#region FilterOperandEmbeddableEditorOwnerInfo Methods and Properties

		private bool UsingColumnEditor
		{
			get
			{
				return FilterOperandStyle.UseColumnEditor == this.column.FilterOperandStyleResolved;
			}
		}

		#region GetFilterRowFromOwnerContext

		internal static UltraGridFilterRow GetFilterRowFromOwnerContext( object ownerContext )
		{
			UltraGridFilterRow fltrRow = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext ) as UltraGridFilterRow;
			return fltrRow;
		}

		#endregion // GetFilterRowFromOwnerContext

		#region GetEditor

		/// <summary>
		/// Returns the editor associated with this owner.
		/// </summary>
		public override Infragistics.Win.EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return this.column.FilterOperandEditor;
		}

		#endregion // GetEditor

		#region GetDataType

		/// <summary>
		/// Returns the Type of the underlying data that the editor is editing.
		/// </summary>
		public override System.Type GetDataType( object ownerContext )
		{
			System.Type type = this.column.DataType;

			FilterOperandStyle filterOperandStyle = this.Column.FilterOperandStyleResolved;
			// Drop-down list and combo operand styles edit list items, so the editor always sees
			// object regardless of the column's type.
			if ( FilterOperandStyle.DropDownList == filterOperandStyle
				||  FilterOperandStyle.Combo == filterOperandStyle )
				return typeof(object);

			if ( null == type || typeof( object ) == type )
			{
				type = base.GetDataType( ownerContext );

				// If the base cannot infer a type either, the column type is used again, which may
				// be object or null.
				if ( null == type )
					type = this.Column.DataType;
			}

			return type;
		}

		#endregion // GetDataType

		#region GetValue

		public override object GetValue( object ownerContext )
		{
			UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

			// This dereferences the row unchecked, so the context must resolve to a row.
			return row.GetCellValue( this.column );
		}

		#endregion // GetValue

		#region IsNullable

		/// <summary>
		/// Used to determine whether the user can clear out the filter operand cell. Since it's
		/// just not required that the user specify the filters for each column, we return true.
		/// </summary>
		public override bool IsNullable( object ownerContext )
		{
			return true;
		}

		#endregion // IsNullable

		#region GetNullText

		/// <summary>
		/// Used to determine the display text for a null value. Return the
		/// actual text to be displayed in the nullText parameter and return
		/// true to indicate that the actual text should be used everywhere
		/// throughout the user interface.
		/// Return false to show whatever text is already assigned to
		/// the editor (e.g. nullText not used).
		/// </summary>
		public override bool GetNullText( object ownerContext, out string nullText )
		{			
			// An empty null text is returned and applied everywhere, so an unset operand cell
			// shows blank.
			nullText = string.Empty;
			return true;
		}

		#endregion // GetNullText

		#region GetAutoEdit

		public override bool GetAutoEdit( object ownerCotext )
		{
			return false;
		}

		#endregion // GetAutoEdit

		#region GetCharacterCasing

		public override System.Windows.Forms.CharacterCasing GetCharacterCasing( object ownerContext )
		{
			// Casing and list enforcement follow the column's own editor only when the operand
			// style is UseColumnEditor.
			if ( ! this.UsingColumnEditor )
				return base.GetCharacterCasing( ownerContext );

			return this.column.EditorOwnerInfo.GetCharacterCasing( ownerContext );
		}

		#endregion // GetCharacterCasing

		#region GetValueList

		public override Infragistics.Win.IValueList GetValueList( object ownerContext )
		{
			UltraGridFilterRow filterRow = FilterOperandEmbeddableEditorOwnerInfo.GetFilterRowFromOwnerContext( ownerContext );
			// Contexts that are not filter rows have no resolved filter list and fall back to the
			// base list.
			IValueList valueList = null == filterRow ? null : filterRow.GetValueListResolved( this.column );

			if ( null == valueList )
				valueList = base.GetValueList(ownerContext);

			return valueList;
		}

		#endregion // GetValueList

		#region MustSelectFromList

		/// <summary>
		/// When true, the value of the editor can only be set to one of the value list items.
		/// </summary>
		public override bool MustSelectFromList( object ownerContext )
		{
			FilterOperandStyle style = this.column.FilterOperandStyleResolved;

			if ( FilterOperandStyle.UseColumnEditor == style )
				return this.column.EditorOwnerInfo.MustSelectFromList( ownerContext );

			if ( FilterOperandStyle.DropDownList == style )
				return true;

			return base.MustSelectFromList( ownerContext );
		}

		#endregion // MustSelectFromList

		#region MustDisplayFromList

		/// <summary>
		/// When true, only show display text for values that your ValueList has values for.
		/// </summary>
		public override bool MustDisplayFromList( object ownerContext )
		{
			return false;
		}

		#endregion // MustDisplayFromList

		#region EnsureValueIsInList

		/// <summary>
		/// When true, the value of the editor will be set to the first value list item.
		/// </summary>
		public override bool EnsureValueIsInList( object ownerContext )
		{
			return this.UsingColumnEditor ? this.column.EditorOwnerInfo.EnsureValueIsInList( ownerContext ) : base.EnsureValueIsInList( ownerContext );
		}

		#endregion // EnsureValueIsInList

		#endregion // FilterOperandEmbeddableEditorOwnerInfo Methods and Properties
	}
	#endregion // FilterOperandEmbeddableEditorOwnerInfo

	#region FilterOperatorEmbeddableEditorOwnerInfo

	internal class FilterOperatorEmbeddableEditorOwnerInfo
		: GridEmbeddableEditorOwnerInfoBase
	{
		// Cache the filter operator value list here because we invalidate all the 
		// UIElements on a change in the property and therefore necesitating 
		// recreation of the value lst.
		//
		private ValueList cachedFilterOperatorsValueList;

		// This is the resolved filter operator dropdown items for which we have
		// created the cachedFilterOperatorsValueList. When the ones specified on
		// the layout change, we want to purge the cachedFilterOperatorsValueList
		// and recreate it.
		//
		private FilterOperatorDropDownItems cachedFilterOperatorsValueListItems;

		private int verifiedGrandVersion = -1;
		private int verifiedCustomizedStringsVersion = -1;

		internal FilterOperatorEmbeddableEditorOwnerInfo( UltraGridColumn column )
			: base(column )
		{
		}


		#region FilterOperatorEmbeddableEditorOwnerInfo Methods and Properties

		internal ValueList FilterOperatorsValueList
		{
			get
			{
				// The cache is rebuilt only when the layout's grand verify version or the
				// customized strings version has moved; a matching pair of versions returns the
				// existing list without touching the layout.
				if ( null == this.cachedFilterOperatorsValueList
					|| this.verifiedGrandVersion != this.Layout.GrandVerifyVersion
					|| this.verifiedCustomizedStringsVersion != Resources.Customizer.CustomizedStringsVersion
					)
				{
					this.verifiedGrandVersion = this.Layout.GrandVerifyVersion;

					// Recording the grand version first means a layout change that leaves the
					// resolved drop-down items and strings unchanged costs one comparison and
					// keeps the same list instance.
					if ( null == this.cachedFilterOperatorsValueList
						|| this.cachedFilterOperatorsValueListItems != this.Column.FilterOperatorDropDownItemsResolved
						|| this.verifiedCustomizedStringsVersion != Resources.Customizer.CustomizedStringsVersion
						)
					{
						// The strings version is recorded only when the list is actually rebuilt,
						// so a strings change always forces a new list even if the drop-down items
						// are equal.
						this.verifiedCustomizedStringsVersion = Resources.Customizer.CustomizedStringsVersion;
						// A new list is created rather than cleared, so any editor still holding
						// the previous instance keeps its old items.
						this.cachedFilterOperatorsValueList = new FilterOperatorValueList( );
						this.cachedFilterOperatorsValueListItems = this.Column.FilterOperatorDropDownItemsResolved;
						this.Layout.LoadFilterOperatorValueList( this.cachedFilterOperatorsValueList, this.cachedFilterOperatorsValueListItems );
					}
				}

				return this.cachedFilterOperatorsValueList;
			}
		}

		#region GetFilterRowFromOwnerContext

		internal static UltraGridFilterRow GetFilterRowFromOwnerContext( object ownerContext )
		{
			return FilterOperandEmbeddableEditorOwnerInfo.GetFilterRowFromOwnerContext( ownerContext );
		}

		#endregion // GetFilterRowFromOwnerContext

		#region GetEditor

		/// <summary>
		/// Returns the editor associated with this owner.
		/// </summary>
		public override Infragistics.Win.EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return this.Column.FilterOperatorEditor;
		}

		#endregion // GetEditor

		#region GetDataType

		/// <summary>
		/// Returns the Type of the underlying data that the editor is editing.
		/// </summary>
		public override System.Type GetDataType( object ownerContext )
		{
			// The operator cell always edits a comparison operator, whatever the column type.
			return typeof( FilterComparisionOperator );
		}

		#endregion // GetDataType

		#region GetValue

		public override object GetValue( object ownerContext )
		{
			UltraGridFilterRow filterRow = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext ) as UltraGridFilterRow;

			return null == filterRow ? null : filterRow.GetOperatorValue( this.column );
		}

		#endregion // GetValue

		#region IsNullable

		/// <summary>
		/// Used to determine whether the user can clear out the filter operator cell. A filter
		/// operator is always required, so we return false.
		/// </summary>
		public override bool IsNullable( object ownerContext )
		{
			return false;
		}

		#endregion // IsNullable

		#region ResolveAppearance

		/// <summary>
		/// Used to resolve the appearance for the owning element.
		/// </summary>
		/// <returns>Returns true if the appearance was resolved.</returns>
		/// <param name="ownerContext">The external owning context that was specified when the embeddable element was constructed.</param>
		/// <param name="appearance">The appearance object.</param>
		/// <param name="requestedProps">The flags specifying which appearance properties are most important.</param>
		/// <param name="area">The area of the specified element that we want to resolve the appearance for.</param>
		/// <param name="hotTracking">True if we are resolving the appearance while the mouse is hovering over it.</param>
		/// <param name="customArea">Reserved for custom areas for subclassed elements.</param>
		///	<remarks>
		///		<p class="body">The  method can  be  used     to  resolve  the  appearance  properties associated with a given area of the element.
		///  Typically this will only be called by elements in the user interface. They will pass to the requestedProps parameter the set of properties that they are
		///  interested in for use when rendering. Based on this parameter the ResolveAppearance method will cause one or more of the ResolveXXXXAppearance
		///  virtual methods to be called in order to give the containing object a chance to resolve the appearance to use for these properties. </p>
		///  <p class="body">Specifically the UltraGrid implements this method and creates a new AppearanceData that it populates
		///  with the appearance properties that the element asked for in the requestedProps. The preference for populating the appearanceData is as follows:
		///  The cell that contains this control is asked to resolve the appearance, then if one or more of the properties remain unresolved, the column
		///  that contains this cell (or the column header depending on the area that the control is exists on) is asked, finally any remaining properties
		///  that are unresolved are added from the general cell appearance. If one or more of the properties remain then this method will return false.</p>
		///  <p class="body">If the element (which could be a header element, a cell element, etc...) that is being resolved is active but not in
		///  edit mode then the appearance will be modified based on the ActiveAppearancesEnabled setting.</p>
		/// </remarks>
		///
		public override bool ResolveAppearance( object ownerContext, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps,
			EmbeddableEditorArea area,
			bool hotTracking,
			string customArea )
		{
			// Area zero and Text get the column's filter operator appearance before the base
			// resolution fills in the rest.
			if ( 0 == area || EmbeddableEditorArea.Text == area )
			{
				this.Column.ResolveFilterOperatorAppearance( ref appearance, ref requestedProps );
			}

			// In data filter row we don't want a multi-line filter operator. This is
			// because we want it to clearly stand out from the filter operand and we
			// want it to be aligned with the labels.
			//
			requestedProps &= ~AppearancePropFlags.HAlignMultiline;

			// Vertical alignment is forced to middle only under touch metrics with the operator
			// above the operand, and only when nothing earlier set it; clearing the flag stops the
			// base class overriding it.
			if ( this.AreTouchMetricsEnabled( ownerContext ) 
				&& FilterOperatorLocation.AboveOperand == this.Column.FilterOperatorLocationResolved
				&& 0 != ( requestedProps & AppearancePropFlags.TextVAlign )
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				// Center vertically the combo box within the area above the filter operand.
				// It will show up at the top otherwise which has a different appearance.
				//
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			bool returnValue = base.ResolveAppearance( ownerContext, ref appearance, ref requestedProps,
				area, hotTracking, customArea );

			return returnValue;
		}

		#endregion // ResolveAppearance

		#region CanProcessMouseWheel

		public override bool CanProcessMouseWheel( object ownerContext )
		{
			EmbeddableEditorBase editor = this.GetEditor( ownerContext );
			EmbeddableUIElementBase editorElem = editor != null && editor.IsInEditMode ? editor.ElementBeingEdited : null;
			// The wheel is taken only when this element is the one being edited and its drop-down
			// is open; otherwise scrolling goes to the grid.
			if ( null != editorElem && ownerContext == editorElem.OwnerContext && editor.SupportsDropDown )
			{
				return editor.IsDroppedDown;
			}

			return false;
		}

		#endregion // CanProcessMouseWheel

		#region GetValueList

		public override Infragistics.Win.IValueList GetValueList( object ownerContext )
		{
			return this.FilterOperatorsValueList;
		}

		#endregion // GetValueList

		#region MustDisplayFromList

		/// <summary>
		/// When true, only show display text for values that your ValueList has values for.
		/// </summary>
		public override bool MustDisplayFromList( object ownerContext )
		{
			return false;
		}

		#endregion // MustDisplayFromList

		#region MustSelectFromList

		/// <summary>
		/// When true, the value of the editor can only be set to one of the value list items.
		/// </summary>
		public override bool MustSelectFromList( object ownerContext )
		{
			return true;
		}

		#endregion // MustSelectFromList

		#region EnsureValueIsInList

		/// <summary>
		/// When true, the value of the editor will be set to the first value list item.
		/// </summary>
		public override bool EnsureValueIsInList( object ownerContext )
		{
			return true;
		}

		#endregion // EnsureValueIsInList

		#region GetPadding

		public override bool GetPadding( object ownerContext, out Size padding )
		{
			// Operators beside the operand get zero padding; other locations use the base padding.
			if ( FilterOperatorLocation.WithOperand == this.column.FilterOperatorLocationResolved )
			{
				// If the filter operators are on the left and right, then we want no padding.
				// If they are above and below then we want to add a little left and right padding
				// just so that the editors are not right next to each other.
				//
				padding = new Size( 0, 0 );
				return true;
			}

			return base.GetPadding( ownerContext, out padding );
		}

		#endregion // GetPadding

		#region GetEditorElement

		public override Infragistics.Win.EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			UIElement columnHeaderElem = GridEmbeddableEditorOwnerInfoBase.GetWrappedCellElement( ownerContext );

			// Without a wrapped element the operator element is searched for under the row/column
			// scroll region intersection, matched by row and column.
			if ( null == columnHeaderElem )
			{
				columnHeaderElem = this.GetRCRIntersectionElem( ownerContext );

				UltraGridRow row = GridEmbeddableEditorOwnerInfoBase.GetRowFromOwnerContext( ownerContext );

				if ( null != columnHeaderElem && null != row )
					columnHeaderElem = columnHeaderElem.GetDescendant( typeof( FilterOperatorUIElement ), new object[] { row, this.column } );
			}

			return null == columnHeaderElem ? null : CellUIElementBase.FindEmbeddableUIElement( columnHeaderElem.ChildElements, false );
		}

		#endregion // GetEditorElement
	
		#region GetEditorContext

		public override object GetEditorContext( object ownerContext )
		{
			UltraGridFilterRow filterRow = GetFilterRowFromOwnerContext( ownerContext );

			ColumnFilter cf = null == filterRow ? null : filterRow.GetColumnFilter( this.Column );

			return null != cf ? cf.filterRowOperatorEditorContext : null;
		}

		#endregion // GetEditorContext

		#region SetEditorContext

		public override void SetEditorContext( object ownerContext, object editorContext )
		{
			UltraGridFilterRow filterRow = GetFilterRowFromOwnerContext( ownerContext );
			ColumnFilter cf = null == filterRow ? null : filterRow.GetColumnFilter( this.Column );

			if ( null != cf )
				cf.filterRowOperatorEditorContext = editorContext;
		}

		#endregion // SetEditorContext

		#region ReleaseResources

		internal override void ReleaseResources( )
		{
			// The cached list is released before the base resources so it does not outlive this
			// owner.
			if ( null != this.cachedFilterOperatorsValueList )
				this.cachedFilterOperatorsValueList.ReleaseResources( );

			base.ReleaseResources( );
		}

		#endregion // ReleaseResources

		#endregion // FilterOperatorEmbeddableEditorOwnerInfo Methods and Properties
	}
	#endregion // FilterOperatorEmbeddableEditorOwnerInfo

	#region ToolTipOwnerContext

	/// <summary>
	/// Internal class used to indicate an embeddable editor owner context for which we want
	/// to show the tooltip. If the embeddable editor owner context is the element itself, 
	/// then when we show the tooltip, it will get resolved on the xontrol's tooltip resolve.
	/// However the editor element actually may not have a null Appearance on itself but wants
	/// us to use the cell's resolve appearance so wer resolve the cell's appearance in the 
	/// fixed element resolve and store it on the tooltip owner context so the control can then
	/// resolve it.
	/// </summary>
	internal class ToolTipOwnerContext
	{
		/// <summary>
		/// The owner context.
		/// </summary>
		internal object ownerContext;

		internal ToolTipOwnerContext( object ownerContext )
		{
			this.ownerContext = ownerContext;
		}
	}

	#endregion // ToolTipOwnerContext

	#region GridHeaderEmbeddableEditorOwnerInfoBase
	
	internal class GridHeaderEmbeddableEditorOwnerInfoBase : EmbeddableEditorOwnerBase
	{
		#region Private Vars

		private UltraGridLayout             layout = null;


		#endregion	// Private Vars

		internal GridHeaderEmbeddableEditorOwnerInfoBase( UltraGridLayout layout ) 
		{
			this.layout = layout;
		}

		#region Private Properties

		internal UltraGridBase Grid
		{
			get
			{
				return this.layout.Grid;
			}
		}

		internal UltraGridLayout Layout
		{
			get
			{
				return this.layout;
			}
		}

		#endregion	// Private Properties

		#region Private Methods

		private UltraGridBase GetGrid()
		{
			if ( this.layout != null )
				return this.layout.Grid;

			return null;
		}


		/// <summary>
		/// A header passed directly is used as is; otherwise it is read from the wrapped header
		/// element, and null means neither was found.
		/// </summary>
		private static HeaderBase GetHeader( object ownerContext )
		{
			HeaderBase col = ownerContext as HeaderBase;
			if ( col != null )
				return col;

			HeaderUIElementBase element = GridHeaderEmbeddableEditorOwnerInfoBase.GetWrappedHeaderElement( ownerContext );
			if ( element == null )
				return null;

			return element.GetContext( typeof( HeaderBase ) ) as HeaderBase;
		}
		
		internal static HeaderUIElementBase GetWrappedHeaderElement( object ownerContext )
		{
			HeaderUIElementBase elem = ownerContext as HeaderUIElementBase;
			if ( elem == null )
				elem = GridEmbeddableEditorOwnerInfoBase.GetWrappedElement( ownerContext ) as HeaderUIElementBase;

			return elem;
		}

		internal static RowScrollRegion GetRowScrollRegion( object ownerContext )
		{
			RowColRegionIntersectionUIElement intersectionElem = GridHeaderEmbeddableEditorOwnerInfoBase.InternalGetRCRIntersectionElemHelper( ownerContext );

			return intersectionElem == null ? null : intersectionElem.RowScrollRegion;
		}

		internal static ColScrollRegion GetColScrollRegion( object ownerContext )
		{
			RowColRegionIntersectionUIElement intersectionElem = GridHeaderEmbeddableEditorOwnerInfoBase.InternalGetRCRIntersectionElemHelper( ownerContext );

			return intersectionElem == null ? null : intersectionElem.ColScrollRegion;
		}

		private static RowColRegionIntersectionUIElement InternalGetRCRIntersectionElemHelper( object ownerContext )
		{
			UIElement elem = GridEmbeddableEditorOwnerInfoBase.GetWrappedElement( ownerContext );

			if ( elem == null )
				return null;

			return (RowColRegionIntersectionUIElement)elem.GetAncestor( typeof( RowColRegionIntersectionUIElement ) );
		}
		#endregion	// Private Methods

			#region DesignMode
			/// <summary>
			/// Returns whether the grid is in design mode.
			/// </summary>
			public override bool DesignMode
			{
				get
				{
					UltraGridBase g = this.GetGrid();

					// This assumes a layout with a grid is present; GetGrid returns null
					// otherwise.
					return g.DesignMode;
				}		
			}
			#endregion	// DesignMode

			#region EnterEditModeOnClick
			/// <summary>
			/// Used to determine whether the single clicking of an active editor element
			/// will cause the element to enter into edit mode. If false, the first click
			/// will only activate it and no events will be fired. The second click will 
			/// cause the editor element to enter edit mode.
			/// </summary>
			/// <param name="ownerContext">The user defined owner context object that was specified when the element was created.(see CreateEmbeddableElement)</param>
			/// <returns>True if the controls embedded in this element will be activated and made visible on the first single click. Otherwise false.</returns>
			public override bool EnterEditModeOnClick(object ownerContext)
			{
				// Headers never enter edit mode on the first click.
				return false;
			}
			#endregion	// EnterEditModeOnClick

			#region GetControl
			/// <summary>
			/// Used to obtain the control that the editor element is in.
			/// </summary>
			public override System.Windows.Forms.Control GetControl( object ownerContext )
			{
				return this.Grid.EditorContainerControl;
			}
			#endregion	// GetControl

			#region GetEditor
			/// <summary>
			/// Used to obtain the editor being used.
			/// </summary>
			/// <param name="ownerContext">The user defined owner context object that was specified when the element was created.(see CreateEmbeddableElement)</param>
			/// <returns>An Editor object.</returns>
			public override EmbeddableEditorBase GetEditor(object ownerContext)
			{
				HeaderBase column = GridHeaderEmbeddableEditorOwnerInfoBase.GetHeader( ownerContext );

				// Both GetEditor and GetValue assume the context resolves to a header; a null
				// header throws.
				return column.EditorResolved;
			}
			#endregion	// GetEditor
	
			#region GetEditorElement
			/// <summary>
			/// Used to obtain the element in which the editor control is displayed.
			/// </summary>
			/// <param name="ownerContext">The user defined owner context object that was specified when the element was created.(see CreateEmbeddableElement)</param>
			/// <returns>An EmbeddableUIElementBase object.</returns>
			public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
			{
				HeaderUIElementBase element = GridHeaderEmbeddableEditorOwnerInfoBase.GetWrappedHeaderElement( ownerContext );

				if ( element == null )
					return null;

				Type elemType = this.GetEditor( ownerContext ).GetEmbeddableElementType();  

				return element.GetDescendant( elemType ) as EmbeddableUIElementBase ;
			}
			#endregion	// GetEditorElement
	
			#region GetImageList
			/// <summary>
			/// Used when resolving certain other properties, such as Appearances
			/// </summary>
			public override System.Windows.Forms.ImageList GetImageList( object ownerContext )
			{
				UltraGridBase grid = this.Grid;

				if ( grid == null )
					return base.GetImageList( ownerContext );

				return grid.ImageList;
			}
			#endregion	// GetImageList

			#region GetValue
			/// <summary>
			/// Used to obtain the value being edited.
			/// </summary>
			/// <param name="ownerContext">The user defined owner context object that was specified when the element was created.(see CreateEmbeddableElement)</param>
			/// <returns>The value to be set to the editor control.</returns>
			public override object GetValue(object ownerContext)
			{
				HeaderBase column = GridHeaderEmbeddableEditorOwnerInfoBase.GetHeader( ownerContext );

				return column.Caption;
			}
			#endregion	// GetValue

			#region IsEnabled
			/// <summary>
			/// Used to determine whether the editor is allowed to be edited.
			/// </summary>
			public override bool IsEnabled( object ownerContext )
			{
				UIElement uiElement = GridEmbeddableEditorOwnerInfoBase.GetWrappedElement( ownerContext );
				if ( uiElement != null )
					return uiElement.Enabled;

				return false;
			}
			#endregion	// IsEnabled

			#region IsKeyMapped

		public override bool IsKeyMapped( System.Windows.Forms.Keys keyData, Infragistics.Win.EmbeddableUIElementBase element )
		{
			// Tab is claimed as mapped so the header editor handles it instead of the default
			// processing.
			if ( keyData == Keys.Tab )
				return true;

			return base.IsKeyMapped( keyData, element );
		}

			#endregion // IsKeyMapped

			#region IsMultiLine
			public override bool IsMultiLine(object ownerContext)
			{
				return true;
			}
			#endregion

			#region AlwaysRaiseEditorButtonEvents

		public override bool AlwaysRaiseEditorButtonEvents( object ownerContext )
		{
			return true;
		}

			#endregion	// AlwaysRaiseEditorButtonEvents

			#region OnEditorDoubleClick
			/// <summary>
			/// Gets called by the embeddable editor element associated with this owner when it is double clicked.
			/// </summary>
			/// <param name="embeddableElem">The embeddable element that was double clicked</param>
			/// <param name="e">Associated EmbeddableCLickEventArgs object</param>
			public override void OnEditorDoubleClick( EmbeddableUIElementBase embeddableElem,
				Infragistics.Win.EmbeddableClickEventArgs e )
			{
				
				HeaderUIElement element = embeddableElem == null ? null : (HeaderUIElement)embeddableElem.GetAncestor(typeof(HeaderUIElement)); 

				if ( element != null )
					element.OnEmbeddableElementDoubleClick( this, e );
			}
			#endregion	// OnEditorDoubleClick

			#region OnEditorMouseDown
			/// <summary>
			/// Gets called by the embeddable editor element associated with this owner when a mouse down is performed on it.
			/// </summary>
			/// <param name="embeddableElem">The embeddable element on which the mouse down was performed.</param>
			/// <param name="e">Associated EmbeddableMouseDownEventArgs object</param>
			public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
			{
				HeaderUIElement element = embeddableElem == null ? null : (HeaderUIElement)embeddableElem.GetAncestor(typeof(HeaderUIElement)); 

				bool ignore = false;

				// The mouse down is ignored when the header cannot edit or when the editor has its
				// own immediate action at that point, such as a button.
				if ( element != null )
				{
					// Ignore the mouse down if the header can't enter edit mode.
					//
					if ( !element.Header.CanEnterEditMode )
						ignore = true;

					// If this editor doesn't take the event then don't put it in edit mode
					//
					if ( embeddableElem.HasImmediateMouseActionAtPoint( e.MouseArgs.Location ) )
						ignore = true;
				}

				// Call the base class so the element gets focus
				//
				switch ( e.ElementType )
				{
					case EmbeddableClickEventArgs.EmbeddableElementType.Text:

						// Only a text click that is not ignored goes to the base handler for focus
						// and edit; it returns early, so the header element does not also get the
						// mouse down.
						if ( ! ignore )
						{
							e.NotifyParentElement = true;
							base.OnEditorMouseDown( embeddableElem, e );
							return;
						}
						break;

					case EmbeddableClickEventArgs.EmbeddableElementType.Button:
						break;

					case EmbeddableClickEventArgs.EmbeddableElementType.Link:
						break;

					default:
						break;
				}

				// Every other click is forwarded to the header element instead.
				if ( element != null )
					element.OnEmbeddableElementMouseDown( this, e );
				
			}
			#endregion	// OnEditorMouseDown

			#region OnEditorBeforeEnterEditMode
			/// <summary>
			/// Can be overridden by derived classes to perform any preparation that needs to be done before a BeginEdit is called on an 
			/// editor. It also allows the editor owner to cancel the edit process if required.
			/// </summary>
			/// <param name="editor">The editor which will enter its edit mode</param>
			/// <param name="embeddableElement">The associated embeddableElement which will be put into edit mode</param> 
			/// <returns>True if it is okay to put the editor into edit mode. Otherwise false.</returns>
			protected internal override bool OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, EmbeddableUIElementBase embeddableElement)
			{
				// retrieve the header of that element
				//
				HeaderUIElementBase headerElement = embeddableElement.GetAncestor( typeof( HeaderUIElementBase ) ) as HeaderUIElementBase;
				// Wrong element, editor or owner is a usage error and throws; the later checks
				// just refuse edit mode by returning false.
				if ( headerElement == null )
					throw new InvalidOperationException( "Embeddable element is not inside a HeaderUIElementBase." );

				HeaderBase header = headerElement.GetContext( typeof( HeaderBase ) ) as HeaderBase;
				if ( header == null )
					throw new InvalidOperationException( "Failed to get a HeaderBase from the editor element." );

				// Check for the valid parameters
				//
				if ( editor != embeddableElement.Editor )
					throw new InvalidOperationException( "Embeddable element's Editor does not match the editor parameter of OnEditorBeforeEnterEditMode." );

				if ( this != embeddableElement.Owner )
					throw new InvalidOperationException( "Embeddable element's Owner does not match the owner OnEditorBeforeEnterEditMode method is called on." );

				// Check if the control is in designMode
				UltraGrid grid = this.GetGrid() as UltraGrid;

				if ( grid == null )
					throw new NotSupportedException(Shared.ResourceStrings.GetString("LE_V2_NotSupportedException_309"));

				if ( grid.DesignMode )
					return false;

				// If clearing the selection reports it was cancelled, edit mode is refused.
				bool aseb = grid.ClearAllSelected( );

				if ( aseb )
					return false;

				// Check if the header can enter edit mode
				//
				if ( ! header.CanEnterEditMode )
					return false;

				RowScrollRegion rsr = GetRowScrollRegion( embeddableElement.OwnerContext );
				ColScrollRegion csr = GetColScrollRegion( embeddableElement.OwnerContext );
				// Only allow the edit element to go into edit mode if its 
				// rowscrollregion and colscrollregion can be made active.
				//
				grid.ActiveRowScrollRegion = rsr;
				grid.ActiveColScrollRegion = csr;

				if ( rsr != grid.ActiveRowScrollRegion
					|| csr != grid.ActiveColScrollRegion
					)
					return false;

				// Check that the header's editor is same as the editor we got notified
				// for. This could happen if the user themselves call the BeingEdit
				//
				if ( header.EditorResolved != editor )
					return false;

				// Any other cell or header edit is ended first; if that fails this header does not
				// enter edit mode.
				bool result = layout.ExitEditModeHelper( true, true );
				if ( false == result )
					return false;

				// The layout hooks the editor only after every check has passed.
				this.Layout.HookIntoHeaderEditor( editor );
				return true;
			}
			#endregion	// OnEditorBeforeEnterEditMode
	
		#region ResolveAppearance

		/// <summary>
		/// Used to resolve the appearance for the owning element.
		/// </summary>
		/// <returns>Returns true if the appearance was resolved.</returns>
		/// <param name="ownerContext">The external owning context that was specified when the embeddable element was constructed.</param>
		/// <param name="appearance">The appearance object.</param>
		/// <param name="requestedProps">The flags specifying which appearance properties are most important.</param>
		/// <param name="area">The area of the specified element that we want to resolve the appearance for.</param>
		/// <param name="hotTracking">True if we are resolving the appearance while the mouse is hovering over it.</param>
		/// <param name="customArea">Reserved for custom areas for subclassed elements.</param>
		///	<remarks>
		///		<p class="body">The  method can  be  used     to  resolve  the  appearance  properties associated with a given area of the element.
		///  Typically this will only be called by elements in the user interface. They will pass to the requestedProps parameter the set of properties that they are
		///  interested in for use when rendering. Based on this parameter the ResolveAppearance method will cause one or more of the ResolveXXXXAppearance
		///  virtual methods to be called in order to give the containing object a chance to resolve the appearance to use for these properties. </p>
		///  <p class="body">Specifically the UltraGrid implements this method and creates a new AppearanceData that it populates
		///  with the appearance properties that the element asked for in the requestedProps. The preference for populating the appearanceData is as follows:
		///  The cell that contains this control is asked to resolve the appearance, then if one or more of the properties remain unresolved, the column
		///  that contains this cell (or the column header depending on the area that the control is exists on) is asked, finally any remaining properties
		///  that are unresolved are added from the general cell appearance. If one or more of the properties remain then this method will return false.</p>
		///  <p class="body">If the element (which could be a header element, a cell element, etc...) that is being resolved is active but not in
		///  edit mode then the appearance will be modified based on the ActiveAppearancesEnabled setting.</p>
		/// </remarks>
		/// 
		public override bool ResolveAppearance( object ownerContext, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps,
			EmbeddableEditorArea area,
			bool hotTracking,
			string customArea )
		{
			return this.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, area,
				hotTracking, customArea, false );
		}

		/// <summary>
		/// ResolveAppearance
		/// </summary>
		internal bool ResolveAppearance( object ownerContext, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps,
			EmbeddableEditorArea area,
			bool hotTracking,
			string customArea,
			bool isProxyResolution )
		{
			// Text and area zero are fully handled here and always return true without calling the
			// base class; other areas use the base.
			if ( 0 == area || EmbeddableEditorArea.Text == area )
			{
				// A wrapped element that is a header element other than HeaderUIElement yields
				// null here.
				HeaderUIElement element = GridEmbeddableEditorOwnerInfoBase.GetWrappedElement( ownerContext ) as HeaderUIElement;

				if ( element != null )
				{
					element.InternalInitAppearance( ref appearance, ref requestedProps );					

					bool cursorRequested = 0 != ( requestedProps & AppearancePropFlags.Cursor );
					// Outside edit mode the header shows the default cursor, and XOR clears the
					// flag, which is set inside this branch.
					if ( cursorRequested && ! element.Header.IsInEditMode )
					{
						appearance.Cursor = System.Windows.Forms.Cursors.Default;
						requestedProps ^= AppearancePropFlags.Cursor;
					}
				}

				return true;
			}

			return base.ResolveAppearance( ownerContext, 
				ref appearance, 
				ref requestedProps,
				area, 
				hotTracking, 
				customArea );
		}

		#endregion ResolveAppearance
	}
	#endregion // GridHeaderEmbeddableEditorOwnerInfoBase
}
