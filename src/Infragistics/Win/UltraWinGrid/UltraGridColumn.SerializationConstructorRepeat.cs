/*
 * Rebuilds a grid column from the name/value entries of a SerializationInfo. The protected
 * constructor first resets the column and clears its band, then visits each entry in stream order
 * and uses the entry name to pick a setting. Some settings go through public property setters and
 * others are written straight into backing fields. Several entry names feed the same setting, so
 * the entry read last wins. Names that match no case are skipped. A final step moves the editor
 * control name into the editor component name when no component name was read.
 */
using System;
using System.Collections;
using Infragistics.Shared.Serialization;
using System.Windows.Forms;
using s = Infragistics.Shared;
using Infragistics.Shared;
using System.Drawing;
using System.Runtime.CompilerServices;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.CalcEngine;
using System.Runtime.Versioning;

namespace Infragistics.Win.UltraWinGrid
{
	using System.Runtime.Serialization;
	using System.Drawing.Design;
	using Infragistics.Win.UltraWinGrid;

	public partial class UltraGridColumn
	{
		#region Serialization
		/// <summary>
		/// Parameterized constructor used by the serialization services.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context"> StreamingContext</param>
		protected UltraGridColumn( SerializationInfo info,
			StreamingContext context )
		{
			// Reset runs before any entry is read, so a setting missing from the stream keeps the
			// value Reset leaves. That same value is what most cases below pass as the fallback,
			// such as this.Key or this.Width.
			this.Reset();

			// The column starts with no band, and nothing in this constructor assigns one.
			this.band = null;

			// iterate over all the stream elements
			foreach (SerializationEntry se in info)
			{
				// Most cases pass Utils.DeserializeProperty the entry, the expected type and a
				// default value, which is usually the current value of the same setting. Cases
				// that pass null (Header, ValueList, most appearance holders) replace the whole
				// object from the stream.
				switch ( se.Name )
				{
					case ("Key"):
						this.Key = (string)Utils.DeserializeProperty( se, typeof(string), this.Key);
						break;

					case ("DataType"):
						// This entry carries the type as a name string, which is resolved below.
						string data_type_string = (string)Utils.DeserializeProperty( se, typeof(string), null );

						// IsBound is read as it stands at this point in the loop. An IsBound entry
						// that comes later in the stream cannot undo a type already applied here,
						// so the result depends on entry order.
						if (data_type_string != null && !this.IsBound)
						{
							// Type.GetType with a name that is not assembly-qualified searches
							// only the calling assembly and mscorlib. It returns null for a type
							// from another assembly.
							this.dataType = System.Type.GetType(data_type_string);

							// The Type.GetType method doesn't resolve the System.Drawing types.
							//
							if (this.dataType == null)
							{
								// For example, "System.Drawing.Color" does not resolve through
								// GetType and is mapped to typeof(Color) here. A name that is
								// unresolved and not among these three leaves dataType null.
								if (data_type_string == "System.Drawing.Color")
									this.dataType = typeof(System.Drawing.Color);
								else if (data_type_string == "System.Drawing.Image")
									this.dataType = typeof(System.Drawing.Image);
								else if (data_type_string == "System.Drawing.Bitmap")
									this.dataType = typeof(System.Drawing.Bitmap);
							}
						}
						break;

					case "DataType2":
						// This entry carries a Type object rather than a name. The current
						// dataType is the default, so if both DataType and DataType2 are present,
						// the one read later wins when it is non-null and the column is unbound.
						System.Type type = (System.Type)Utils.DeserializeProperty(se, typeof(Type), dataType);

						if (type != null && !this.IsBound)
							this.dataType = type;

						break;

					case ("IsBound"):
						// This writes the field directly, so it affects only DataType or DataType2
						// entries read after it.
						this.bound = (bool)Utils.DeserializeProperty( se, typeof( bool ), this.bound );
						break;

					case (TagSerializationName):
						// The case label is the TagSerializationName constant, and DeserializeTag
						// reads the entry itself.
						this.DeserializeTag( se );
						break;

					case ("CellMultiLine"):
						this.CellMultiLine = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof( DefaultableBoolean ), this.CellMultiLine);
						break;

					case "CellActivation":
						this.CellActivation = (Activation)Utils.DeserializeProperty( se, typeof( Activation ), this.CellActivation );
						break;

					case ( "Hidden"):
						this.Hidden = (bool)Utils.DeserializeProperty( se, typeof( bool ), this.Hidden );
						break;

					case "Nullable":
						this.Nullable = (Nullable)Utils.DeserializeProperty( se, typeof( Nullable ), this.Nullable );
						break;

					case ("ColSpan"):
						this.ColSpan = (short)Utils.DeserializeProperty( se, typeof( short ), this.ColSpan );
						break;
					

					case ("Header"):
						// The same header is used so it can register for
						// component change notifications.
						//
						this.header = (ColumnHeader)Utils.DeserializeProperty( se, typeof( ColumnHeader ), null );
						break;

					case ("MaxLength"):						
					// MaxLength and FieldLen both write MaxLength through its setter, so if both
					// occur, the later one is kept.
					case ("FieldLen"):						
						this.MaxLength = (int)Utils.DeserializeProperty( se, typeof( int ), this.MaxLength );
						break;

					case ("Width"):
						this.Width = (int)Utils.DeserializeProperty( se, typeof( int ), this.Width );
						break;

					case ("LockedWidth"):
						this.LockedWidth = (bool)Utils.DeserializeProperty( se, typeof( bool ), this.LockedWidth );
						break;

					case "ProportionalResize":
						this.ProportionalResize = (bool)Utils.DeserializeProperty( se, typeof( bool ), this.ProportionalResize );
						break;

					case "VertScrollBar":
						this.VertScrollBar = (bool)Utils.DeserializeProperty( se, typeof( bool ), this.VertScrollBar );
						break;

					case "TabStop":
						// TabStop, TabIndex, Level and ImeMode are written into their fields and
						// skip any logic in the property setters.
						this.tabStop = (bool)Utils.DeserializeProperty( se, typeof( bool ), this.tabStop );
						break;

					case "TabIndex":
						this.tabIndex = (int)Utils.DeserializeProperty( se, typeof( int ), this.tabIndex );
						break;

					case "Level":
						this.level = (int)Utils.DeserializeProperty( se, typeof( int ), this.level );
						break;

					case "ImeMode":
						this.imeMode = (System.Windows.Forms.ImeMode)Utils.DeserializeProperty( se, typeof( System.Windows.Forms.ImeMode ), this.imeMode );
						break;
					
					case ("HiddenWhenGroupBy"):
						this.HiddenWhenGroupBy = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof( DefaultableBoolean ),  this.HiddenWhenGroupBy);
						break;

					case "HiddenWhenGroupByOverride":
						this.hiddenWhenGroupByOverride = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof( DefaultableBoolean ), this.hiddenWhenGroupByOverride );
						break;

					case "HiddenWhenParentGroupCollapsed":
						// The generic overload writes straight into the field passed by ref rather
						// than returning a value.
						Utils.DeserializeProperty<bool>( se, ref this.hiddenWhenParentGroupCollapsed );
						break;

					case ("AllowGroupBy"):
						this.allowGroupBy = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof( DefaultableBoolean ), this.allowGroupBy );
						break;

					case ("Style"):
						this.Style = (ColumnStyle)Utils.DeserializeProperty( se, typeof( ColumnStyle ), this.Style );
						break;

					
					case ("UnboundRelativePosition"):
						this.unboundRelativePosition = (int)Utils.DeserializeProperty( se, typeof( int ), this.unboundRelativePosition );
						break;
				

					case ("ValueListId"):
						// Only a numeric id and a control name are restored for the value list
						// here, not the list object.
						this.valueListId = (int)Utils.DeserializeProperty( se, typeof( int ), this.valueListId );
						break;

					case ("ValueListControl"):
						this.valueListControlName = (string)Utils.DeserializeProperty( se, typeof( string ), this.valueListControlName );
						break;

					case ("ValueList"):
						// An embedded ValueList object is assigned through the property, with null
						// as the default.
						this.ValueList = (ValueList)Utils.DeserializeProperty( se, typeof( ValueList ), null );
						break;
					
					case "EditorControlName":
						// The two editor names are read independently and reconciled after the
						// loop ends.
						this.editorControlName = (string)Utils.DeserializeProperty( se, typeof( string ), this.editorControlName );
						break;

					case "EditorComponentName":
						this.editorComponentName = (string)Utils.DeserializeProperty( se, typeof( string ), this.editorComponentName );
						break;
					
					case ("MinWidth"):
						this.MinWidth = (int)Utils.DeserializeProperty( se, typeof( int ), this.MinWidth );
						break;

					case ("MaxWidth"):
						this.MaxWidth = (int)Utils.DeserializeProperty( se, typeof( int ), this.MaxWidth );
						break;

					case ("MaskDisplayMode"):
						this.MaskDisplayMode = (Infragistics.Win.UltraWinMaskedEdit.MaskMode)Utils.DeserializeProperty( se, typeof( Infragistics.Win.UltraWinMaskedEdit.MaskMode ), this.MaskDisplayMode);
						break;

					
					case ("PadChar"):						
						this.PadChar = (char)Utils.DeserializeProperty( se, typeof( char ), this.PadChar );
						break;

					
					case ("PromptChar"):
						this.PromptChar = (char)Utils.DeserializeProperty( se, typeof( char ), this.PromptChar );
						break;

					

					case ("MaskClipMode"):
						this.MaskClipMode = (Infragistics.Win.UltraWinMaskedEdit.MaskMode)Utils.DeserializeProperty( se, typeof( Infragistics.Win.UltraWinMaskedEdit.MaskMode ), this.MaskClipMode );
						break;

					case ("MaskDataMode"):
						this.MaskDataMode = (Infragistics.Win.UltraWinMaskedEdit.MaskMode)Utils.DeserializeProperty( se, typeof( Infragistics.Win.UltraWinMaskedEdit.MaskMode ), this.MaskDataMode );
						break;
					
					case "AutoEdit":
						// AutoEdit is converted with DisposableObject.ConvertValue rather than
						// DeserializeProperty. For example, AutoEdit false while autoCompleteMode
						// is still Default sets AutoCompleteMode to None. AutoEdit true, or any
						// mode other than Default, changes nothing.
						bool autoEdit = (bool)DisposableObject.ConvertValue(se.Value, typeof(bool));
						if (autoEdit == false && this.autoCompleteMode == Infragistics.Win.AutoCompleteMode.Default)
							this.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
															
						break;				
				
					case "AutoCompleteMode":
						// An AutoCompleteMode entry read after AutoEdit overwrites whatever the
						// AutoEdit case set.
						this.AutoCompleteMode = (Infragistics.Win.AutoCompleteMode)Utils.DeserializeProperty( se, typeof( Infragistics.Win.AutoCompleteMode ), this.AutoCompleteMode );

						break;

					case "AutoEditMode":
						// The generic overload fills the autoEditMode field in place.
						Utils.DeserializeProperty<DefaultableBoolean>( se, ref this.autoEditMode );
						break;
	
					case ("AutoSizeEdit"):
						this.AutoSizeEdit = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof( DefaultableBoolean ), this.AutoSizeEdit );
						break;

					case ("ButtonDisplayStyle"):
						this.ButtonDisplayStyle = (ButtonDisplayStyle)Utils.DeserializeProperty( se, typeof( ButtonDisplayStyle ), this.ButtonDisplayStyle );
						break;

					case ("MaskInput"):
						this.MaskInput = (string)Utils.DeserializeProperty( se, typeof( string ), this.MaskInput );
						break;

					
					case "Case":
						// The current characterCasing is converted to a Case value to serve as the
						// default. The value read is then converted back, so the setting is stored
						// only in characterCasing.
						Case @case = (Case)Utils.DeserializeProperty(se, typeof(Case), GridUtils.CharacterCasingToCase(this.characterCasing));
						this.characterCasing = GridUtils.CaseToCharacterCasing(@case);
						break;

					
					case "CharacterCasing":
						// Both Case and CharacterCasing end in the characterCasing field, so the
						// one read later is kept.
						this.characterCasing = (System.Windows.Forms.CharacterCasing)Utils.DeserializeProperty( se, typeof( System.Windows.Forms.CharacterCasing ), this.characterCasing );
						break;

					
					case ("Format"):
						this.format = (string)Utils.DeserializeProperty( se, typeof( string ), (String)this.format );
						break;

					
					case ("SortIndicator"):
						this.sortIndicator = (SortIndicator)Utils.DeserializeProperty( se, typeof( SortIndicator ), this.sortIndicator );							
						break;

					case "SortComparisonType":
						// The field is used as the default, but the value is assigned through the
						// SortComparisonType property.
						this.SortComparisonType = (SortComparisonType)Utils.DeserializeProperty( se, typeof(SortComparisonType), this.sortComparisonType );
						break;
						
					
					case ("CellAppearanceHolder"):
						// Each appearance holder read with a null default replaces the holder
						// Reset left.
						this.cellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof( AppearanceHolder ), null );
						break;

					

					case ("CellButtonAppearanceHolder"):
						this.cellButtonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof( AppearanceHolder ), null );
						break;

					
					case ("MaskListeralsAppearanceHolder"):
						this.maskLiteralsAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof( AppearanceHolder ), null );
						break;

					case ("MinValue"):
					case "MinDate":
						// MinValue and MinDate both set MinValue from an untyped object, so any
						// value type stored in the stream is passed on as is.
						this.MinValue =  Utils.DeserializeObjectProperty( se );
						break;

					case ("MaxValue"):
					case "MaxDate":
						// MaxValue and MaxDate both set MaxValue, and the later entry wins.
						this.MaxValue =  Utils.DeserializeObjectProperty( se );
						break;

					case "AllowRowFiltering":
						this.allowRowFiltering = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof( DefaultableBoolean ), this.allowRowFiltering ); 
						break;

                    case "AllowRowSummaries":
                        this.allowRowSummaries = (AllowRowSummaries)Utils.DeserializeProperty(se, typeof(AllowRowSummaries), this.allowRowSummaries);
						break;

					case "RowLayoutColumnInfo":
						this.rowLayoutColumnInfo = (RowLayoutColumnInfo)Utils.DeserializeProperty( se, typeof( RowLayoutColumnInfo ), null ); 
						break;

					case "DefaultCellValue":
						// The DefaultCellValue entry is stored in the defaultAddRowCellValue field
						// as an untyped object.
						this.defaultAddRowCellValue = (object)Utils.DeserializeObjectProperty( se );
						break;

					case "ExcludeFromColumnChooser":
						this.excludeFromColumnChooser = (ExcludeFromColumnChooser)Utils.DeserializeProperty( se, typeof(ExcludeFromColumnChooser), 
							this.excludeFromColumnChooser );
						break;

					case "UseEditorMaskSettings":
						this.useEditorMaskSettings = (bool)Utils.DeserializeProperty( se, typeof(bool), this.useEditorMaskSettings );
						break;

					case "NullText":
						this.nullText = (string)Utils.DeserializeProperty( se, typeof(string), this.nullText );
						break;

					case "CellDisplayStyle":
						this.cellDisplayStyle = (CellDisplayStyle)Utils.DeserializeProperty( se, typeof(CellDisplayStyle), this.cellDisplayStyle );
						break;

					case "CellClickAction":
						this.CellClickAction = (CellClickAction)Utils.DeserializeProperty( se, typeof(CellClickAction), this.CellClickAction );
						break;

					case "ShowInkButton":
						// The field is the default, and the setter receives the result.
						this.ShowInkButton = (ShowInkButton)Utils.DeserializeProperty( se, typeof(ShowInkButton), this.showInkButton );
						break;

					case "InvalidValueBehavior":
						this.invalidValueBehavior = (InvalidValueBehavior)Utils.DeserializeProperty( se, typeof(InvalidValueBehavior), this.invalidValueBehavior );
						break;

					case "IgnoreMultiCellOperation":
						this.IgnoreMultiCellOperation = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof(DefaultableBoolean), this.ignoreMultiCellOperation );
						break;

					case "ValueBasedAppearance":
						// The explicit cast throws InvalidCastException if the entry yields a
						// non-null object that does not implement IValueAppearance. A null value
						// passes through.
						this.ValueBasedAppearance = (IValueAppearance)Utils.DeserializeObjectProperty( se );
						break;

					case "ReserveSortIndicatorSpaceWhenAutoSizing":
						this.reserveSortIndicatorSpaceWhenAutoSizing = (ReserveSortIndicatorSpaceWhenAutoSizing)Utils.DeserializeProperty( 
							se, typeof(ReserveSortIndicatorSpaceWhenAutoSizing), this.reserveSortIndicatorSpaceWhenAutoSizing );
						break;

					case "GroupByRowConnectorAppearance":
						// Unlike most other appearance holders here, this one and
						// GroupByRowAppearance pass the current holder as the default instead of
						// null.
						this.groupByRowConnectorAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof(AppearanceHolder), this.groupByRowConnectorAppearanceHolder );
						break;

					case "GroupByRowAppearance":
						this.groupByRowAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof(AppearanceHolder), this.groupByRowAppearanceHolder );
						break;
						
					case "FilterOperatorDefaultValue":
						this.filterOperatorDefaultValue = (FilterOperatorDefaultValue)Utils.DeserializeProperty( 
							se, typeof(FilterOperatorDefaultValue), this.filterOperatorDefaultValue );
						break;
					case "FilterOperatorDropDownItems":
						this.filterOperatorDropDownItems = (FilterOperatorDropDownItems)Utils.DeserializeProperty( 
							se, typeof(FilterOperatorDropDownItems), this.filterOperatorDropDownItems );
						break;
					case "FilterOperatorLocation":
						this.filterOperatorLocation = (FilterOperatorLocation)Utils.DeserializeProperty( 
							se, typeof(FilterOperatorLocation), this.filterOperatorLocation );
						break;

					case "FilterOperandStyle":
						this.filterOperandStyle = (FilterOperandStyle)Utils.DeserializeProperty( 
							se, typeof(FilterOperandStyle), this.filterOperandStyle );
						break;

					case "FilterCellAppearance":
						this.filterCellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof(AppearanceHolder), null );
						break;

					case "FilterOperatorAppearance":
						this.filterOperatorAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof(AppearanceHolder), null );
						break;

					case "FilterComparisonType":
						this.filterComparisonType = (FilterComparisonType)Utils.DeserializeProperty( 
							se, typeof(FilterComparisonType), this.filterComparisonType );
						break;

					case "FilterClearButtonVisible":
						this.filterClearButtonVisible = (DefaultableBoolean)Utils.DeserializeProperty( 
							se, typeof(DefaultableBoolean), this.filterClearButtonVisible );
						break;
					
					case "FilterComparisonStyle":
						this.filterComparisonStyle = (FilterComparisonStyle)Utils.DeserializeProperty( 
							se, typeof(FilterComparisonStyle), this.filterComparisonStyle );
						break;

					case "MinLength":
						// Use a default value of -1 instead of MinLength's Default value
						// ( which doesn't exist ).
						//
						this.MinLength = (int)Utils.DeserializeProperty( se, typeof(int), -1);
						break;

					case "MaxValueExclusive":
						// MaxValueExclusive and MinValueExclusive take untyped objects, like
						// MinValue and MaxValue.
						this.MaxValueExclusive = Utils.DeserializeObjectProperty( se );						
						break;

					case "MinValueExclusive":
						this.MinValueExclusive = Utils.DeserializeObjectProperty( se );						
						break;

					case "RegexPattern":
						// The as operator yields null for a non-string result rather than throwing
						// as the casts in other cases would.
						this.RegexPattern = Utils.DeserializeProperty( se, typeof( string ), null ) as string;
						break;

					case "XsdSuppliedConstraints":
						// The field is the default, and the value is applied through the
						// XsdSuppliedConstraints setter.
						this.XsdSuppliedConstraints = (XsdConstraintFlags)Utils.DeserializeProperty(se, typeof(XsdConstraintFlags), this.xsdSuppliedConstraints);
						break;

					case "GroupByMode":
						// GroupByMode is applied through its setter, with the field as the
						// default.
						this.GroupByMode = (GroupByMode)Utils.DeserializeProperty( se, typeof(GroupByMode), this.groupByMode );
						break;

					case "MergedCellContentArea":
						this.mergedCellContentArea = (MergedCellContentArea)Utils.DeserializeProperty( se, typeof(MergedCellContentArea), this.mergedCellContentArea);
						break;
					case "MergedCellStyle":
						this.mergedCellStyle = (MergedCellStyle)Utils.DeserializeProperty( se, typeof(MergedCellStyle), this.mergedCellStyle );
						break;
					case "MergedCellEvaluationType":
						this.mergedCellEvaluationType = (MergedCellEvaluationType)Utils.DeserializeProperty( se, typeof(MergedCellEvaluationType), this.mergedCellEvaluationType );
						break;
					case "MergedCellAppearance":
						this.mergedCellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof(AppearanceHolder), null );
						break;

					case "SupportDataErrorInfo":
						this.supportDataErrorInfo = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof(DefaultableBoolean), this.supportDataErrorInfo );
						break;

					case "FilterEvaluationTrigger":
						this.filterEvaluationTrigger = (FilterEvaluationTrigger)Utils.DeserializeProperty( 
							se, typeof(FilterEvaluationTrigger), this.filterEvaluationTrigger );
						break;

					case "FilterOperandDropDownItems":
						this.filterOperandDropDownItems = (FilterOperandDropDownItems)Utils.DeserializeProperty(
							se, typeof(FilterOperandDropDownItems), this.filterOperandDropDownItems );
						break;

					case "SortComparer":
						// Comparer and evaluator objects are restored from the stream, and the
						// current instance is kept as the default.
						this.comparer = (System.Collections.IComparer)Utils.DeserializeProperty( se, typeof(System.Collections.IComparer), this.comparer );
						break;

					case "GroupByComparer":
						this.groupByComparer = (System.Collections.IComparer)Utils.DeserializeProperty( se, typeof(System.Collections.IComparer), this.groupByComparer );
						break;

					case "GroupByEvaluator":
						this.groupByEvaluator = (IGroupByEvaluator)Utils.DeserializeProperty( se, typeof(IGroupByEvaluator), this.groupByEvaluator );
						break;

					case "RowFilterComparer":
						this.rowFilterComparer = (System.Collections.IComparer)Utils.DeserializeProperty( 
							se, typeof(System.Collections.IComparer), this.rowFilterComparer );
						break;

					case "MergedCellEvaluator":
						this.mergedCellEvaluator = (IMergedCellEvaluator)Utils.DeserializeProperty( se, typeof(IMergedCellEvaluator), this.mergedCellEvaluator );
						break;

					case "AutoSuggestFilterMode":
						// The AutoSuggestFilterMode entry is stored in the autoCompleteFilterMode
						// field.
						this.autoCompleteFilterMode = (AutoSuggestFilterMode)Utils.DeserializeProperty( 
							se, typeof(AutoSuggestFilterMode), this.autoCompleteFilterMode );
						break;

					case "TipStyleCell":
						this.tipStyleCell = (TipStyle)Utils.DeserializeProperty( 
							se, typeof(TipStyle), this.tipStyleCell );
						break;

					case "CustomFilterDialogCaption":
						this.customFilterDialogCaption = (string)Utils.DeserializeProperty( se, typeof(string), this.customFilterDialogCaption );
						break;

					case "ColumnChooserCaption":
                        this.columnChooserCaption = (string)Utils.DeserializeProperty(se, typeof(string), this.columnChooserCaption );
						break;

					case "InitialSortDirection":
						// The default here is SortDirection.Default, not the current field value.
						this.initialSortDirection = (SortDirection)Utils.DeserializeProperty( se, typeof(SortDirection), SortDirection.Default );
						break;

					case "AutoSizeMode":
						this.autoSizeMode = (ColumnAutoSizeMode)Utils.DeserializeProperty( se, typeof(ColumnAutoSizeMode), this.autoSizeMode );
						break;

					case "ShowCalculatingText":
						this.ShowCalculatingText = (DefaultableBoolean)Utils.DeserializeProperty( se, typeof(DefaultableBoolean), this.showCalculatingText);
						break;

					case "FormulaErrorAppearance":
						this.formulaErrorAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( se, typeof(AppearanceHolder), null );
						break;

					case "Formula":
						// Formula is assigned through its property, so whatever the setter does
						// runs during deserialization.
						this.Formula = (string)Utils.DeserializeProperty( se, typeof(string), this.Formula );
						break;

					case "FormulaErrorValue":
						// The error value is restored as an untyped object.
						this.formulaErrorValue = Utils.DeserializeObjectProperty( se );
						break;

					default:
						// Entries whose names match no case are ignored, so streams with extra
						// entries still load.
						break;
				}
			}

			// Only the editor component name is kept.
			//
			if ( null == this.editorComponentName || 0 == this.editorComponentName.Length )
			{
				// For example, a stream with only EditorControlName set to a name leaves
				// editorComponentName holding that name and editorControlName null. When a
				// non-empty component name was read, the control name is left as read. An empty
				// component name with no control name becomes null.
				this.editorComponentName = this.editorControlName;
				this.editorControlName = null;
			}
		}
	
		#endregion // Serialization
            
	}
}
