using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The column's settings that are only stored and handed on (to its editor, its cells' appearance and the
	/// designer), and which of its settings are saved.
	/// </summary>
	public partial class UltraGridColumn
	{
		#region Fields

		private ShowInkButton showInkButton;
		private bool vertScrollBar;
		private IUltraSpellChecker spellChecker;
		private XsdConstraintFlags xsdSuppliedConstraints;
		private IMergedCellEvaluator mergedCellEvaluator;
		private FilterOperatorDefaultValue filterOperatorDefaultValue;
		private Control editorControl;
		private IValueAppearance valueBasedAppearance;

		// The column's place among its band's sorted columns that a designer's code gives it, read
		// when the band's sorted columns are built again after loading; -1 when it is not sorted.
		private int sortIndex = -1;

		#endregion // Fields

		#region ShowInkButton

		/// <summary>
		/// Whether the editors of the column's cells show an ink button.
		/// </summary>
		public ShowInkButton ShowInkButton
		{
			get { return this.showInkButton; }
			set
			{
				if ( value != this.showInkButton )
				{
					GridUtils.ValidateEnum( typeof( ShowInkButton ), value );

					this.showInkButton = value;
					this.NotifyPropChange( PropertyIds.ShowInkButton );
				}
			}
		}

		/// <summary>
		/// Resets ShowInkButton to Default.
		/// </summary>
		public void ResetShowInkButton( )
		{
			this.ShowInkButton = ShowInkButton.Default;
		}

		/// <summary>
		/// Used by property browser to determine if ShowInkButton should be persisted.
		/// </summary>
		protected bool ShouldSerializeShowInkButton( )
		{
			return ShowInkButton.Default != this.showInkButton;
		}

		/// <summary>
		/// The column's ink button setting; Default leaves it to the editor's owner.
		/// </summary>
		internal ShowInkButton ShowInkButtonResolved
		{
			get { return this.showInkButton; }
		}

		#endregion // ShowInkButton

		#region ShowCalculatingText

		/// <summary>
		/// Whether a cell whose formula is still being calculated shows the calculating text.
		/// </summary>
		public DefaultableBoolean ShowCalculatingText
		{
			get { return this.showCalculatingText; }
			set
			{
				if ( value != this.showCalculatingText )
				{
					GridUtils.ValidateEnum( typeof( DefaultableBoolean ), value );

					this.showCalculatingText = value;
					this.NotifyPropChange( PropertyIds.ShowCalculatingText );
				}
			}
		}

		/// <summary>
		/// Resets ShowCalculatingText to Default.
		/// </summary>
		public void ResetShowCalculatingText( )
		{
			this.ShowCalculatingText = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Used by property browser to determine if ShowCalculatingText should be persisted.
		/// </summary>
		protected bool ShouldSerializeShowCalculatingText( )
		{
			return DefaultableBoolean.Default != this.showCalculatingText;
		}

		#endregion // ShowCalculatingText

		#region VertScrollBar

		/// <summary>
		/// Whether the text box editing a cell of the column shows a vertical scroll bar.
		/// </summary>
		public bool VertScrollBar
		{
			get { return this.vertScrollBar; }
			set
			{
				if ( value != this.vertScrollBar )
				{
					this.vertScrollBar = value;
					this.NotifyPropChange( PropertyIds.VertScrollBar );
				}
			}
		}

		/// <summary>
		/// Resets VertScrollBar to false.
		/// </summary>
		public void ResetVertScrollBar( )
		{
			this.VertScrollBar = false;
		}

		/// <summary>
		/// Used by property browser to determine if VertScrollBar should be persisted.
		/// </summary>
		protected bool ShouldSerializeVertScrollBar( )
		{
			return this.vertScrollBar;
		}

		#endregion // VertScrollBar

		#region TabIndex

		/// <summary>
		/// The column's place in its band's tab order; columns with an index come first, in its
		/// order, and -1 leaves the column in its display order after them.
		/// </summary>
		public int TabIndex
		{
			get { return this.tabIndex; }
			set
			{
				if ( value != this.tabIndex )
				{
					this.tabIndex = value;

					if ( null != this.band )
						this.band.DirtyTabOrderedColumns( );

					this.NotifyPropChange( PropertyIds.TabIndex );
				}
			}
		}

		/// <summary>
		/// Resets TabIndex to -1.
		/// </summary>
		public void ResetTabIndex( )
		{
			this.TabIndex = -1;
		}

		/// <summary>
		/// Used by property browser to determine if TabIndex should be persisted.
		/// </summary>
		protected bool ShouldSerializeTabIndex( )
		{
			return this.tabIndex >= 0;
		}

		#endregion // TabIndex

		#region SortIndex

		/// <summary>
		/// The column's place among its band's sorted columns as a designer's code gave it; -1 when
		/// it is not sorted.
		/// </summary>
		internal int SortIndex
		{
			get { return this.sortIndex; }
		}

		#endregion // SortIndex

		#region SpellChecker

		/// <summary>
		/// The spell checker the editors of the column's cells check their text with; null leaves
		/// it to the grid.
		/// </summary>
		[DefaultValue( null )]
		public IUltraSpellChecker SpellChecker
		{
			get { return this.spellChecker; }
			set
			{
				if ( value != this.spellChecker )
				{
					this.spellChecker = value;
					this.NotifyPropChange( PropertyIds.SpellChecker );
				}
			}
		}

		#endregion // SpellChecker

		#region XsdSuppliedConstraints

		/// <summary>
		/// The constraints of the data source's schema that were applied to the column, so that
		/// settings made since are not taken from the schema again.
		/// </summary>
		internal XsdConstraintFlags XsdSuppliedConstraints
		{
			get { return this.xsdSuppliedConstraints; }
			set { this.xsdSuppliedConstraints = value; }
		}

		#endregion // XsdSuppliedConstraints

		#region MergedCellEvaluator

		/// <summary>
		/// Decides which adjacent cells of the column are merged; null merges cells by the
		/// column's merged cell evaluation type.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IMergedCellEvaluator MergedCellEvaluator
		{
			get { return this.mergedCellEvaluator; }
			set
			{
				if ( value != this.mergedCellEvaluator )
				{
					this.mergedCellEvaluator = value;
					this.NotifyPropChange( PropertyIds.MergedCellEvaluator );
				}
			}
		}

		#endregion // MergedCellEvaluator

		#region ValueBasedAppearance

		/// <summary>
		/// The appearance the cells of the column take from their values (for data rows).
		/// </summary>
		public IValueAppearance ValueBasedAppearance
		{
			get { return this.valueBasedAppearance; }
			set
			{
				if ( value != this.valueBasedAppearance )
				{
					this.valueBasedAppearance = value;
					this.NotifyPropChange( PropertyIds.ValueBasedAppearance );
				}
			}
		}

		/// <summary>
		/// Resets ValueBasedAppearance to null.
		/// </summary>
		public void ResetValueBasedAppearance( )
		{
			this.ValueBasedAppearance = null;
		}

		/// <summary>
		/// Used by property browser to determine if ValueBasedAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeValueBasedAppearance( )
		{
			return null != this.valueBasedAppearance;
		}

		#endregion // ValueBasedAppearance

		#region IsInDesigner

		/// <summary>
		/// Whether the column's grid is being designed.
		/// </summary>
		internal bool IsInDesigner
		{
			get
			{
				UltraGridBase grid = this.GetGrid( );
				return null != grid && grid.DesignMode;
			}
		}

		#endregion // IsInDesigner

		#region ShouldSerialize

		/// <summary>
		/// Used by property browser to determine if AutoSizeMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeAutoSizeMode( )
		{
			return ColumnAutoSizeMode.Default != this.autoSizeMode;
		}

		/// <summary>
		/// Used by property browser to determine if AutoSuggestFilterMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeAutoSuggestFilterMode( )
		{
			return AutoSuggestFilterMode.Default != this.autoCompleteFilterMode;
		}

		/// <summary>
		/// Used by property browser to determine if ColumnChooserCaption should be persisted.
		/// </summary>
		protected bool ShouldSerializeColumnChooserCaption( )
		{
			return null != this.columnChooserCaption && this.columnChooserCaption.Length > 0;
		}

		/// <summary>
		/// Used by property browser to determine if DataType should be persisted: only an unbound
		/// column's type is its own, a bound column takes its data source field's.
		/// </summary>
		protected bool ShouldSerializeDataType( )
		{
			return null != this.dataType && !this.IsBound;
		}

		/// <summary>
		/// Used by property browser to determine if DefaultCellValue should be persisted.
		/// </summary>
		protected bool ShouldSerializeDefaultCellValue( )
		{
			return null != this.defaultAddRowCellValue;
		}

		/// <summary>
		/// Used by property browser to determine if EditorControl should be persisted: a control is
		/// assigned, or the name of one still to be looked up after loading.
		/// </summary>
		protected bool ShouldSerializeEditorControl( )
		{
			return null != this.editorControl || ( null != this.editorControlName && this.editorControlName.Length > 0 );
		}

		/// <summary>
		/// Used by property browser to determine if ExcludeFromColumnChooser should be persisted.
		/// </summary>
		protected bool ShouldSerializeExcludeFromColumnChooser( )
		{
			return ExcludeFromColumnChooser.Default != this.excludeFromColumnChooser;
		}

		/// <summary>
		/// Used by property browser to determine if FilterClearButtonVisible should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterClearButtonVisible( )
		{
			return DefaultableBoolean.Default != this.filterClearButtonVisible;
		}

		/// <summary>
		/// Used by property browser to determine if FilterOperatorDefaultValue should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterOperatorDefaultValue( )
		{
			return FilterOperatorDefaultValue.Default != this.filterOperatorDefaultValue;
		}

		/// <summary>
		/// Used by property browser to determine if FilterOperatorDropDownItems should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterOperatorDropDownItems( )
		{
			return FilterOperatorDropDownItems.Default != this.filterOperatorDropDownItems;
		}

		/// <summary>
		/// Used by property browser to determine if FormulaErrorValue should be persisted.
		/// </summary>
		protected bool ShouldSerializeFormulaErrorValue( )
		{
			return null != this.formulaErrorValue;
		}

		/// <summary>
		/// Used by property browser to determine if HiddenWhenGroupByOverride should be persisted.
		/// </summary>
		protected bool ShouldSerializeHiddenWhenGroupByOverride( )
		{
			return DefaultableBoolean.Default != this.hiddenWhenGroupByOverride;
		}

		/// <summary>
		/// Used by property browser to determine if IgnoreMultiCellOperation should be persisted.
		/// </summary>
		protected bool ShouldSerializeIgnoreMultiCellOperation( )
		{
			return DefaultableBoolean.Default != this.ignoreMultiCellOperation;
		}

		/// <summary>
		/// Used by property browser to determine if Level should be persisted.
		/// </summary>
		protected bool ShouldSerializeLevel( )
		{
			return 0 != this.level;
		}

		/// <summary>
		/// Used by property browser to determine if ReserveSortIndicatorSpaceWhenAutoSizing should be persisted.
		/// </summary>
		protected bool ShouldSerializeReserveSortIndicatorSpaceWhenAutoSizing( )
		{
			return ReserveSortIndicatorSpaceWhenAutoSizing.Default != this.reserveSortIndicatorSpaceWhenAutoSizing;
		}

		/// <summary>
		/// Used by property browser to determine if SortIndicator should be persisted.
		/// </summary>
		protected bool ShouldSerializeSortIndicator( )
		{
			return SortIndicator.None != this.sortIndicator;
		}

		/// <summary>
		/// Used by property browser to determine if SupportDataErrorInfo should be persisted.
		/// </summary>
		protected bool ShouldSerializeSupportDataErrorInfo( )
		{
			return DefaultableBoolean.Default != this.supportDataErrorInfo;
		}

		/// <summary>
		/// Used by property browser to determine if ValueList should be persisted: a list is
		/// assigned, or the id or control name of one still to be looked up after loading.
		/// </summary>
		protected bool ShouldSerializeValueList( )
		{
			return null != this.valueList || 0 != this.valueListId
				|| ( null != this.valueListControlName && this.valueListControlName.Length > 0 );
		}

		#endregion // ShouldSerialize
	}
}
