/*
 * Converts a grid column for designer code serialization and trims its property list inside
 * drop-down grids. ConvertTo builds an InstanceDescriptor for the UltraGridColumn constructor
 * overload that matches the state the column holds. Group membership, sort position, value list
 * and unbound position choose among six argument lists. GetProperties passes each base property
 * through FilterOutProperty only when the column's band belongs to a layout whose grid is an
 * UltraDropDownBase; otherwise the base collection is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		/// <summary>
		/// Type converter for the <see cref="UltraGridColumn"/> class.
		/// </summary>
		public sealed partial class UltraGridColumnTypeConverter : ExpandableObjectConverter
		{
			#region ConvertTo

			/// <summary>
			/// Converts the column to an InstanceDescriptor for code serialization.
			/// </summary>
			public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
			{
				// A null destination type throws before any other check, including the base
				// conversion.
				if ( destinationType == null )
					throw new ArgumentNullException( ResourceStrings.GetString( "LE_ArgumentNullException_20" ) );

				if ( destinationType == typeof( InstanceDescriptor ) && value is UltraGridColumn )
				{
					UltraGridColumn column = (UltraGridColumn)value;

					// -1 means "not sorted" or "not in a group"; the branches below test >= 0, so
					// any negative result counts the same.
					int sortIndex = null == column.Band ? -1 : column.Band.SortedColumns.IndexOf( column );
					int groupIndex = null == column.Group ? -1 : column.Group.Columns.IndexOf( column );
					int unboundPosition = column.UnboundRelativePosition;

					object valueListInfo = null;
					// The value list is identified in priority order: a ValueList by its
					// InternalID, an UltraDropDown by its Name, then a non-empty stored control
					// name, then a non-zero stored id. If none applies, valueListInfo stays null.
					IValueList valueList = column.ValueList;
					if ( valueList is ValueList )
						valueListInfo = ( (ValueList)valueList ).InternalID;
					else if ( valueList is UltraDropDown )
						valueListInfo = ( (UltraDropDown)valueList ).Name;
					else if ( column.valueListControlName != null && column.valueListControlName.Length > 0 )
						valueListInfo = column.valueListControlName;
					else if ( column.valueListId != 0 )
						valueListInfo = column.valueListId;

					Type[] argTypes;
					object[] args;

					// Branches run from most state to least, and every form begins with key,
					// unbound position and value list info. Example: a column at group index 2
					// that isn't sorted takes the six-argument form with Group.InternalID, 2 and
					// Level.
					if ( groupIndex >= 0 && sortIndex >= 0 )
					{
						argTypes = new Type[] { typeof( string ), typeof( int ), typeof( object ), typeof( int ), typeof( int ), typeof( int ), typeof( int ), typeof( SortIndicator ), typeof( bool ) };
						args = new object[] { column.Key, unboundPosition, valueListInfo, column.Group.InternalID, groupIndex, column.Level, sortIndex, column.SortIndicator, column.isGroupByColumn };
					}
					else if ( groupIndex >= 0 )
					{
						argTypes = new Type[] { typeof( string ), typeof( int ), typeof( object ), typeof( int ), typeof( int ), typeof( int ) };
						args = new object[] { column.Key, unboundPosition, valueListInfo, column.Group.InternalID, groupIndex, column.Level };
					}
					else if ( sortIndex >= 0 )
					{
						argTypes = new Type[] { typeof( string ), typeof( int ), typeof( object ), typeof( int ), typeof( SortIndicator ), typeof( bool ) };
						args = new object[] { column.Key, unboundPosition, valueListInfo, sortIndex, column.SortIndicator, column.isGroupByColumn };
					}
					else if ( valueListInfo != null )
					{
						// Reached only when the column is neither grouped nor sorted; a value list
						// alone is enough for the three-argument form.
						argTypes = new Type[] { typeof( string ), typeof( int ), typeof( object ) };
						args = new object[] { column.Key, unboundPosition, valueListInfo };
					}
					else if ( unboundPosition >= 0 )
					{
						// With no value list, group or sort, an unbound position >= 0 decides this
						// two-argument form.
						argTypes = new Type[] { typeof( string ), typeof( int ) };
						args = new object[] { column.Key, unboundPosition };
					}
					else
					{
						// Nothing else to record, so the key alone is written.
						argTypes = new Type[] { typeof( string ) };
						args = new object[] { column.Key };
					}

					// GetConstructor returns null when no public constructor matches these types,
					// and conversion then falls to the base converter. Passing false marks the
					// descriptor as incomplete, so the remaining properties still get serialized.
					ConstructorInfo ctor = typeof( UltraGridColumn ).GetConstructor( argTypes );
					if ( null != ctor )
						return new InstanceDescriptor( ctor, args, false );
				}

				// Any other destination type or value ends up here.
				return base.ConvertTo( context, culture, value, destinationType );
			}

			#endregion // ConvertTo

			#region GetProperties

			/// <summary>
			/// Returns the properties of the column, leaving out those that don't apply to drop-down grids.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
			{
				PropertyDescriptorCollection props = base.GetProperties( context, value, attributes );
				UltraGridColumn column = value as UltraGridColumn;

				// All four links are checked, so a column without a band or layout keeps its full
				// list.
				if ( props != null && column != null && column.band != null &&
					column.band.Layout != null && column.band.Layout.Grid is UltraDropDownBase )
				{
					// The filtered list keeps the original property order.
					List<PropertyDescriptor> list = new List<PropertyDescriptor>( props.Count );
					for ( int i = 0; i < props.Count; i++ )
					{
						if ( !FilterOutProperty( props[i] ) )
							list.Add( props[i] );
					}

					return new PropertyDescriptorCollection( list.ToArray() );
				}

				return props;
			}

			#endregion // GetProperties

			#region FilterOutProperty

			private static bool FilterOutProperty( PropertyDescriptor pd )
			{
				// Matching uses DisplayName, not Name.
				switch ( pd.DisplayName )
				{
					case "AllowGroupBy":
					case "AutoEdit":
					case "AutoSizeEdit":
					case "ButtonDisplayStyle":
					case "CellActivation":
					case "CellButtonAppearance":
					case "HiddenWhenGroupBy":
					case "MaskClipMode":
					case "MaskDataMode":
					case "MaskDisplayMode":
					case "MaskInput":
					case "MaskLiteralsAppearance":
					case "MaxDate":
					case "MinDate":
					case "MaxValue":
					case "MinValue":
					case "Nullable":
					case "PromptChar":
					case "TabStop":
					case "ValueList":
					case "VertScrollBar":
					case "FieldLenMin":
					case "MaxValueExclusive":
					case "MinValueExclusive":
					case "RegexPattern":
					case "FilterCellAppearance":
					case "FilterCellAppearanceActive":
					case "FilterClearButtonAppearance":
					case "FilterClearButtonLocation":
					case "FilterEvaluationTrigger":
					case "FilterOperandStyle":
					case "FilterOperatorAppearance":
					case "FilterOperatorDefaultValue":
					case "FilterOperatorDropDownItems":
					case "FilterOperatorLocation":
					case "AllowRowSummaries":
					case "CellClickAction":
						// Any listed name is removed from a drop-down grid column's properties.
						return true;
				}

				// Every other property stays.
				return false;
			}

			#endregion // FilterOutProperty
		}
	}
}
