#pragma warning disable 1591

using System;

namespace Infragistics.Win.UltraWinGrid
{
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using Infragistics.Win;
	using UltraWinMaskedEdit=Infragistics.Win.UltraWinMaskedEdit;

	public partial class UltraGridColumn : Infragistics.Shared.KeyedSubObjectBase, System.Runtime.Serialization.ISerializable, IValueListsCollectionProvider, Layout.ILayoutChildItem, Layout.ILayoutItem, Layout.IGridBagConstraint, IEditType, CalcEngine.IFormulaProviderEx, CalcEngine.IFormulaProvider, IProvideRowLayoutColumnInfo
	{
		/// <summary>
		/// Constructor used for de-serialization from XML (and CodeDOM)
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">Streaming Context</param>
		protected UltraGridColumn( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
			Reset();

			// The band is assigned to the column after deserialization.
			//
			this.band = null;

			System.Runtime.Serialization.SerializationInfoEnumerator e = info.GetEnumerator();
            
			while(e.MoveNext())
			{
				System.Runtime.Serialization.SerializationEntry entry = e.Current;

                switch (entry.Name)
                {
					case TagSerializationName:
					{
						DeserializeTag(entry);
						break;
					}
					
					case "SortIndicator":
					{
						sortIndicator = (SortIndicator)Utils.DeserializeProperty( entry, typeof(SortIndicator), sortIndicator );
						break;
					}

					
					case "CellAppearanceHolder":
					{
						cellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					}

					case "CellButtonAppearanceHolder":
					{
						cellButtonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					}				


					case "Format":
					{
						format = (string) Utils.DeserializeProperty( entry, typeof(string), format );
						break;
					}
			

					case "CellActivation":
					{
						CellActivation = (Activation)Utils.DeserializeProperty( entry, typeof(Activation), CellActivation );
						break;
					}

					case "AutoEdit":
                        {
                            bool changed = (bool)DisposableObject.ConvertValue(entry.Value, typeof(bool));
                            if (!changed && this.autoCompleteMode == AutoCompleteMode.Default)
                                this.AutoCompleteMode = AutoCompleteMode.None;
                            break;
                        }

					case "AutoCompleteMode":						
						this.AutoCompleteMode = (AutoCompleteMode) Utils.DeserializeProperty( entry, typeof(AutoCompleteMode), this.AutoCompleteMode );
						break;

					case "AutoSizeEdit":
						AutoSizeEdit = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), AutoSizeEdit );
						break;

					case "ButtonDisplayStyle":
						this.ButtonDisplayStyle = (ButtonDisplayStyle)Utils.DeserializeProperty( entry, typeof(ButtonDisplayStyle), ButtonDisplayStyle );
						break;

					case "Case":
					{
						Case c = (Case)Utils.DeserializeProperty( entry, typeof(Case), GridUtils.CharacterCasingToCase( characterCasing ) );

						characterCasing = GridUtils.CaseToCharacterCasing( c );
						break;
					}

					case "CharacterCasing":
						characterCasing = (System.Windows.Forms.CharacterCasing)Utils.DeserializeProperty( entry, typeof(System.Windows.Forms.CharacterCasing), characterCasing );
						break;

					case "CellMultiLine":
						CellMultiLine = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), CellMultiLine );
						break;

					case "ColSpan":
						ColSpan = (short)Utils.DeserializeProperty( entry, typeof(short), ColSpan );
						break;

					case "DataType":
					{
						string stringClrType = (string)Utils.DeserializeProperty( entry, typeof(string), null );

						if ( stringClrType != null && !this.IsBound)
						{
							this.dataType = System.Type.GetType(stringClrType);

							if (null == this.dataType)
							{
								if ("System.Drawing.Color" == stringClrType)
									this.dataType = typeof(System.Drawing.Color);
								else if ("System.Drawing.Image" == stringClrType)
									this.dataType = typeof(System.Drawing.Image);
								else if ("System.Drawing.Bitmap" == stringClrType)
									this.dataType = typeof(System.Drawing.Bitmap);
							}
						}
						break;
					}

					case "DataType2":
					{
						Type typeVal = (Type) Utils.DeserializeProperty( entry, typeof(Type), this.dataType );

						if ( typeVal != null && !this.IsBound)
							this.dataType = typeVal;

						break;
					}

					case "FieldLen":
						MaxLength = (int) Utils.DeserializeProperty( entry, typeof(int), MaxLength );
						break;

					case "MaxLength":
						MaxLength= (int) Utils.DeserializeProperty( entry, typeof(int), MaxLength );
						break;

					case "Header":
						header= (ColumnHeader) Utils.DeserializeProperty( entry, typeof(ColumnHeader), null );
						break;

					case "Hidden":
						Hidden= (bool) Utils.DeserializeProperty( entry, typeof(bool), Hidden );
						break;

					case "HiddenWhenGroupBy":
						HiddenWhenGroupBy = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), HiddenWhenGroupBy );
						break;

					case "ImeMode":
						imeMode = (System.Windows.Forms.ImeMode) Utils.DeserializeProperty( entry, typeof(System.Windows.Forms.ImeMode), imeMode );
						break;

					case "Key":
						Key = (string) Utils.DeserializeProperty( entry, typeof(string), Key );
						break;

					case "Level":
						level = (int) Utils.DeserializeProperty( entry, typeof(int), level );
						break;

					case "LockedWidth":
						LockedWidth = (bool) Utils.DeserializeProperty( entry, typeof(bool), LockedWidth );
						break;

					case "MaskClipMode":
						MaskClipMode = (UltraWinMaskedEdit.MaskMode)Utils.DeserializeProperty( entry, typeof(UltraWinMaskedEdit.MaskMode), MaskClipMode );
						break;
					
					case "MaskDataMode":
						MaskDataMode = (UltraWinMaskedEdit.MaskMode)Utils.DeserializeProperty( entry, typeof(UltraWinMaskedEdit.MaskMode), MaskDataMode );
						break;

					case "MaskDisplayMode":
						MaskDisplayMode = (UltraWinMaskedEdit.MaskMode)Utils.DeserializeProperty( entry, typeof(UltraWinMaskedEdit.MaskMode), MaskDisplayMode );
						break;

					case "MaskInput":
						MaskInput = (string) Utils.DeserializeProperty( entry, typeof(string), MaskInput );
						break;

					case "MaxDate":
						MaxValue = Utils.DeserializeObjectProperty( entry );
						break;

					case "MinWidth":
						MinWidth = (int) Utils.DeserializeProperty( entry, typeof(int), MinWidth );
						break;

					case "MaxWidth":
						MaxWidth = (int) Utils.DeserializeProperty( entry, typeof(int), MaxWidth );
						break;

					case "MinDate":
						MinValue = Utils.DeserializeObjectProperty( entry );
						break;

					case "Nullable":
						this.Nullable = (Nullable) Utils.DeserializeProperty( entry, typeof(Nullable), this.Nullable );
						break;

					case "PromptChar":
						PromptChar = (char) Utils.DeserializeProperty( entry, typeof(char), PromptChar );
						break;

					case "PadChar":
						PadChar = (char) Utils.DeserializeProperty( entry, typeof(char), PadChar );
						break;

					case "ProportionalResize":
						ProportionalResize = (bool) Utils.DeserializeProperty( entry, typeof(bool), ProportionalResize );
						break;

					case "Style":
						Style = (ColumnStyle) Utils.DeserializeProperty( entry, typeof(ColumnStyle), Style );
						break;

					case "TabStop":
						tabStop = (bool) Utils.DeserializeProperty( entry, typeof(bool), tabStop );
						break;

					case "ValueList":
						this.ValueList = (ValueList) Utils.DeserializeProperty( entry, typeof(ValueList), null );
						break;

					case "ValueListControl":
						valueListControlName = (string) Utils.DeserializeProperty( entry, typeof(string), valueListControlName );
						break;

					case "ValueListId":
						valueListId = (int) Utils.DeserializeProperty( entry, typeof(int), valueListId );
						break;

					case "VertScrollBar":
						VertScrollBar = (bool) Utils.DeserializeProperty( entry, typeof(bool), VertScrollBar );
						break;

					case "Width":
						Width = (int) Utils.DeserializeProperty( entry, typeof(int), Width );
						break;

					case "AllowGroupBy":
						allowGroupBy = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), allowGroupBy );
						break;

					case "UnboundRelativePosition":
						this.unboundRelativePosition = (int)Utils.DeserializeProperty( entry, typeof(int), this.unboundRelativePosition );
						break;

					case "IsBound":
						bound = (bool)Utils.DeserializeProperty( entry, typeof(bool), bound );
						break;

					case "MaskListeralsAppearanceHolder":
						maskLiteralsAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;

					case "MinValue":
						MinValue = Utils.DeserializeObjectProperty( entry );
						break;
					case "MaxValue":
						MaxValue = Utils.DeserializeObjectProperty( entry );
						break;

					case "AllowRowFiltering":
						this.allowRowFiltering = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowRowFiltering );
						break;

					case "AllowRowSummaries":
						this.allowRowSummaries = (AllowRowSummaries)Utils.DeserializeProperty( entry, typeof(AllowRowSummaries), this.allowRowSummaries );
						break;

					case "EditorControlName":
						editorControlName = (string)Utils.DeserializeProperty( entry, typeof( string ), editorControlName );
						break;
					case "EditorComponentName":
						editorComponentName = (string)Utils.DeserializeProperty( entry, typeof( string ), editorComponentName );
						break;

					case "RowLayoutColumnInfo":
						this.rowLayoutColumnInfo = (RowLayoutColumnInfo)Utils.DeserializeProperty( entry, typeof( RowLayoutColumnInfo ), null );
						break;

					case "AutoSizeMode":
						this.autoSizeMode = (ColumnAutoSizeMode)Utils.DeserializeProperty( entry, typeof(ColumnAutoSizeMode), this.autoSizeMode );
						break;

					case "NullText":
						this.nullText = (string)Utils.DeserializeProperty( entry, typeof(string), this.nullText );
						break;

					case "CellDisplayStyle":
						this.cellDisplayStyle = (CellDisplayStyle)Utils.DeserializeProperty( entry, typeof(CellDisplayStyle), this.cellDisplayStyle );
						break;

					case "DefaultCellValue":
						this.defaultAddRowCellValue = Utils.DeserializeObjectProperty( entry );
						break;

					case "UseEditorMaskSettings":
						this.useEditorMaskSettings = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.useEditorMaskSettings );
						break;

					case "ShowInkButton":
						this.ShowInkButton = (ShowInkButton)Utils.DeserializeProperty(entry, typeof(ShowInkButton), this.showInkButton);
						break;

					case "ShowCalculatingText":
					{
						this.ShowCalculatingText = (DefaultableBoolean)Utils.DeserializeProperty( entry, 
							typeof( DefaultableBoolean ), showCalculatingText );
						break;
					}

					case "FormulaErrorAppearance":
					{
						formulaErrorAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( 
							entry, typeof( AppearanceHolder ), null );
						break;
					}

					case "Formula":
					{
						this.Formula = (string)Utils.DeserializeProperty( entry, typeof( string ), this.Formula );
						break;
					}

					case "FormulaErrorValue":
					{
						this.formulaErrorValue = Utils.DeserializeObjectProperty( entry );
						break;
					}

					case "MergedCellContentArea":
					{
						this.mergedCellContentArea = (MergedCellContentArea)Utils.DeserializeProperty( 
							entry, typeof( MergedCellContentArea ), this.mergedCellContentArea );
						break;
					}

					case "MergedCellStyle":
					{
						this.mergedCellStyle = (MergedCellStyle)Utils.DeserializeProperty( 
							entry, typeof( MergedCellStyle ), this.mergedCellStyle );
						break;
					}

					case "MergedCellEvaluationType":
					{
						this.mergedCellEvaluationType = (MergedCellEvaluationType)Utils.DeserializeProperty(
							entry, typeof( MergedCellEvaluationType ), this.mergedCellEvaluationType );
						break;
					}

					case "MergedCellAppearance":
					{
						this.mergedCellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( 
							entry, typeof( AppearanceHolder ), null );
						break;
					}

					case "SupportDataErrorInfo":
					{
						this.supportDataErrorInfo = (DefaultableBoolean)Utils.DeserializeProperty( entry, 
							typeof( DefaultableBoolean ), this.supportDataErrorInfo );
						break;
					}

					case "FilterEvaluationTrigger":
					{
						this.filterEvaluationTrigger = (FilterEvaluationTrigger)Utils.DeserializeProperty( 
							entry, typeof( FilterEvaluationTrigger ), this.filterEvaluationTrigger );
						break;
					}

					case "FilterOperandStyle":
					{
                        this.filterOperandStyle = (FilterOperandStyle)Utils.DeserializeProperty(
							entry, typeof( FilterOperandStyle ), this.filterOperandStyle );
						break;
					}

					case "FilterOperatorDefaultValue":
					{
                        this.filterOperatorDefaultValue = (FilterOperatorDefaultValue)Utils.DeserializeProperty(
							entry, typeof( FilterOperatorDefaultValue ), this.filterOperatorDefaultValue );
						break;
					}

                    case "FilterOperatorDropDownItems":
					{
                        this.filterOperatorDropDownItems = (FilterOperatorDropDownItems)Utils.DeserializeProperty(
							entry, typeof( FilterOperatorDropDownItems ), this.filterOperatorDropDownItems );
						break;
					}

					case "FilterOperatorLocation":
					{
                        this.filterOperatorLocation = (FilterOperatorLocation)Utils.DeserializeProperty(
							entry, typeof( FilterOperatorLocation ), this.filterOperatorLocation );
						break;
					}

					case "FilterCellAppearance":
					{
						this.filterCellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( 
							entry, typeof( AppearanceHolder ), null );
						break;
					}
					
					case "FilterOperatorAppearance":
					{
						this.filterOperatorAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( 
							entry, typeof( AppearanceHolder ), null );
						break;
					}
					
					case "FilterComparisonType":
					{
                        this.filterComparisonType = (FilterComparisonType)Utils.DeserializeProperty( entry,
							typeof( FilterComparisonType ), this.filterComparisonType );
						break;
					}
					
					case "FilterClearButtonVisible":
					{
						this.filterClearButtonVisible = (DefaultableBoolean)Utils.DeserializeProperty( entry,
							typeof( DefaultableBoolean ), this.filterClearButtonVisible );
						break;
					}

					case "MinLength":
						this.MinLength = (int)Utils.DeserializeProperty( entry, typeof(int), -1 );
						break;

					case "MaxValueExclusive":
						this.MaxValueExclusive = Utils.DeserializeObjectProperty( entry );
						break;

					case "MinValueExclusive":
						this.MinValueExclusive = Utils.DeserializeObjectProperty( entry );
						break;

					case "RegexPattern":
						this.RegexPattern = Utils.DeserializeProperty( entry, typeof( string ), null ) as string;
						break;

					case "XsdSuppliedConstraints":
						this.XsdSuppliedConstraints = (XsdConstraintFlags)Utils.DeserializeProperty( entry, typeof( XsdConstraintFlags ), this.xsdSuppliedConstraints );
						break;

					case "GroupByMode":
					{
						this.GroupByMode = (GroupByMode)Utils.DeserializeProperty( entry, typeof( GroupByMode ), this.groupByMode );
						break;
					}

					case "SortComparisonType":
					{
						this.SortComparisonType = (SortComparisonType)Utils.DeserializeProperty( entry,
							typeof( SortComparisonType ), this.sortComparisonType );
						break;
					}

					case "ColumnChooserCaption":
					{
						this.columnChooserCaption = (string)Utils.DeserializeProperty( entry,
							typeof( string ), this.columnChooserCaption );
						break;
					}

					case "ExcludeFromColumnChooser":
					{
						this.excludeFromColumnChooser = (ExcludeFromColumnChooser)Utils.DeserializeProperty( entry,
							typeof( ExcludeFromColumnChooser ), this.excludeFromColumnChooser );
						break;
					}

					case "HiddenWhenGroupByOverride":
					{
						this.hiddenWhenGroupByOverride = (DefaultableBoolean)Utils.DeserializeProperty(
							entry, typeof( DefaultableBoolean ), this.hiddenWhenGroupByOverride );
						break;
					}

					case "CellClickAction":
					{
						this.CellClickAction = (CellClickAction)Utils.DeserializeProperty( entry, 
							typeof( CellClickAction ), this.CellClickAction );						
						break;
					}
					
					case "TabIndex":
					{
						this.tabIndex = (int)Utils.DeserializeProperty( entry, typeof( int ), this.tabIndex );
						break;
					}
					
					case "InvalidValueBehavior":
					{
						this.invalidValueBehavior = (InvalidValueBehavior)Utils.DeserializeProperty( entry, 
							typeof( InvalidValueBehavior ), this.invalidValueBehavior );
						break;
					}

					case "IgnoreMultiCellOperation":
					{
						this.IgnoreMultiCellOperation = (DefaultableBoolean)Utils.DeserializeProperty( entry,
							typeof( DefaultableBoolean ), this.ignoreMultiCellOperation );
						break;
					}

					case "ValueBasedAppearance":
						ValueBasedAppearance = (IValueAppearance)Utils.DeserializeObjectProperty(entry);
						break;

					case "ReserveSortIndicatorSpaceWhenAutoSizing":
					{
						this.reserveSortIndicatorSpaceWhenAutoSizing = (ReserveSortIndicatorSpaceWhenAutoSizing)Utils.DeserializeProperty( 
							entry, typeof( ReserveSortIndicatorSpaceWhenAutoSizing ), this.reserveSortIndicatorSpaceWhenAutoSizing );
						break;
					}

					case "GroupByRowConnectorAppearance":
					{
						this.groupByRowConnectorAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.groupByRowConnectorAppearanceHolder );
						break;
					}

					case "GroupByRowAppearance":
					{
						this.groupByRowAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.groupByRowAppearanceHolder );
						break;
					}

					case "FilterOperandDropDownItems":
					{
						this.filterOperandDropDownItems = (FilterOperandDropDownItems)Utils.DeserializeProperty( entry,
							typeof( FilterOperandDropDownItems ), this.filterOperandDropDownItems );
						break;
					}

					case "SortComparer":
					{
						this.comparer = (System.Collections.IComparer)Utils.DeserializeProperty( entry, typeof( System.Collections.IComparer ), this.comparer );
						break;
					}

					case "GroupByComparer":
					{
						this.groupByComparer = (System.Collections.IComparer)Utils.DeserializeProperty( entry, typeof( System.Collections.IComparer ), this.groupByComparer );
						break;
					}

					case "GroupByEvaluator":
					{
						this.groupByEvaluator = (IGroupByEvaluator)Utils.DeserializeProperty( entry, typeof( IGroupByEvaluator ), this.groupByEvaluator );

						break;
					}

					case "RowFilterComparer":
					{
						this.rowFilterComparer = (System.Collections.IComparer)Utils.DeserializeProperty( entry, typeof( System.Collections.IComparer ), this.rowFilterComparer );

						break;
					}

					case "MergedCellEvaluator":
					{
						this.mergedCellEvaluator = (IMergedCellEvaluator)Utils.DeserializeProperty( entry, typeof( IMergedCellEvaluator ), this.mergedCellEvaluator );
						break;
					}

					case "FilterComparisonStyle":
					{
						this.filterComparisonStyle = (FilterComparisonStyle)Utils.DeserializeProperty( entry, typeof( FilterComparisonStyle ), this.filterComparisonStyle );
						break;
					}

					case "AutoSuggestFilterMode":
					{
						this.autoCompleteFilterMode = (AutoSuggestFilterMode)Utils.DeserializeProperty( entry, typeof( AutoSuggestFilterMode ), this.autoCompleteFilterMode );
						break;
					}

					case "TipStyleCell":
					{
						this.tipStyleCell = (TipStyle)Utils.DeserializeProperty( entry, typeof( TipStyle ), this.tipStyleCell );
						break;
					}

					case "CustomFilterDialogCaption":
					{
						this.customFilterDialogCaption = (string)Utils.DeserializeProperty( entry, typeof( string ), this.customFilterDialogCaption );
						break;
					}

					case "InitialSortDirection":
					{
						this.initialSortDirection = (SortDirection)Utils.DeserializeProperty( entry, typeof( SortDirection ), SortDirection.Default );
						break;
					}

					case "HiddenWhenParentGroupCollapsed":
					{
						Utils.DeserializeProperty<bool>( entry, ref this.hiddenWhenParentGroupCollapsed );
						break;
					}

					case "AutoEditMode":
					{
						Utils.DeserializeProperty<DefaultableBoolean>( entry, ref this.autoEditMode );
						break;
					}
				}
			}

			// Older serializations stored the editor under the control name only.
			//
			if ( null == this.editorComponentName || 0 == this.editorComponentName.Length )
			{
				this.editorComponentName = this.editorControlName;
				this.editorControlName = null;
			}
		}
    }
}
