#region Using directives

using System;
using System.Resources;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Globalization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
    #region FilterCondition class

	/// <summary>
	/// Used to define conditions which can be used to build filters.
	/// </summary>
	/// <remarks>
	/// <p class="body">Instances of this type are used extensively in row filtering.</p>
	/// <seealso cref="FilterConditionsCollection"/>
	/// <seealso cref="ColumnFilter"/>
	/// <seealso cref="DataErrorFilterCondition"/>
	/// </remarks>
	[Serializable()]
	public class FilterCondition : SubObjectBase, ISerializable, ICloneable
	{
		#region Member Vars

		private FilterConditionsCollection	parentCollection;
		private	object						compareValue;					
		private FilterComparisionOperator	comparisionOperator;

		private System.Text.RegularExpressions.Regex	cachedRegex;
		private string									cachedRegexPattern;
		private System.Text.RegularExpressions.RegexOptions	cachedRegexOptions;

		private bool							lastConversionSuccessfull;
		private object							lastAttemptedValueForConversion;
		private object							lastConvertedValue;
		private System.Type						lastConversionDataType;

		private UltraGridColumn					column;
		private DefaultableBoolean				ignoreDiacritics;

		#endregion // Member Vars

		#region Constructors

		internal FilterCondition( FilterConditionsCollection parentCollection, FilterComparisionOperator comparisionOperator, object compareValue )
		{
			if ( null == parentCollection )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_43"), SR.GetString("LE_ArgumentNullException_328" ) );

			if ( !Enum.IsDefined( typeof( FilterComparisionOperator ), comparisionOperator ) )
				throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_129"), (int)comparisionOperator, typeof(FilterComparisionOperator) );

			// Validation runs before any field is set, so a bad pattern leaves no partly built
			// condition.
			ValidateSearchPattern( comparisionOperator, compareValue );

			this.comparisionOperator = comparisionOperator;
			this.compareValue	 	 = compareValue;

			this.Initialize( parentCollection );
		}

		/// <summary>
		/// Initializes a new <see cref="FilterCondition"/>.
		/// </summary>
		/// <param name="column">The column to compare against.</param>
		/// <param name="comparisionOperator">The type of comparison that will be done.</param>
		/// <param name="compareValue">The value to compare against.</param>
		/// <remarks>
		/// <para class="body">The <paramref name="compareValue"/> can be one of the following:
		/// <list type="bullet">
		/// <item>A data value to compare against the specified column</item>
		/// <item>Another column to compare against. In this case, the values of the two columns are compared.</item>
		/// <item>A SpecialFilterOperand instance.</item>
		/// <item>The value of the static BlankCellValue property.</item>
		/// <item>The value of the static NonBlankCellValue property.</item>
		/// </list>
		/// </para>
		/// <seealso cref="FilterCondition.Column"/>
		/// <seealso cref="FilterCondition.ComparisionOperator"/>
		/// <seealso cref="FilterCondition.CompareValue"/>
		/// <seealso cref="FilterCondition.BlankCellValue"/>
		/// <seealso cref="FilterCondition.NonBlankCellValue"/>
		/// <seealso cref="SpecialFilterOperand"/>
		/// </remarks>
		/// <exception cref="InvalidEnumArgumentException">
		/// <paramref name="comparisionOperator"/> is not a valid member of the <see cref="FilterComparisionOperator"/> enumeration
		///</exception>	
		/// <exception cref="ArgumentNullException">
		///  <paramref name="column"/> is null.
		/// </exception>
        /// <exception cref="ArgumentException">
        /// Raised when <paramref name="comparisionOperator"/> is a Like or Match operator and <paramref name="compareValue"/> is not a valid pattern.
        /// </exception>
		public FilterCondition( UltraGridColumn	column, FilterComparisionOperator comparisionOperator, object compareValue ) 
		{
			// This constructor sets its own column, but adding the condition to a collection
			// replaces that column with the collection's column in Initialize.
			if ( !Enum.IsDefined( typeof( FilterComparisionOperator ), comparisionOperator ) )
				throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_129"), (int)comparisionOperator, typeof(FilterComparisionOperator) );

			if ( null == column )
				throw new ArgumentNullException( "column" );

			ValidateSearchPattern( comparisionOperator, compareValue );

			this.comparisionOperator = comparisionOperator;
			this.compareValue		 = compareValue;	
			this.column				 = column;
		}

		/// <summary>
		/// Initializes a new <see cref="FilterCondition"/>.
		/// </summary>
		/// <param name="comparisionOperator">The type of comparison that will be performed.</param>
		/// <param name="compareValue">The value to compare against.</param>
		/// <remarks>
		/// <seealso cref="FilterCondition.ComparisionOperator"/>
		/// <seealso cref="FilterCondition.CompareValue"/>
		/// <seealso cref="SpecialFilterOperand"/>
		/// </remarks>
		public FilterCondition( FilterComparisionOperator comparisionOperator, object compareValue ) 
		{

			// This constructor does no enum or pattern check. An invalid Like or Match value only
			// shows at evaluation, where it makes the row not match.
			this.comparisionOperator = comparisionOperator;
			this.compareValue		 = compareValue;	
		}

        /// <summary>
        /// Initializes a new <see cref="FilterCondition"/> instance.
        /// </summary>
        /// <param name="comparisonOperator">The type of comparison that will be performed.</param>
        /// <param name="specialOperand">The special operand to use for comparisons.</param>
        /// <seealso cref="SpecialFilterOperand"/>
        /// <seealso cref="FilterCondition.CompareValue"/>
        /// <seealso cref="FilterCondition.ComparisionOperator"/>
        /// <seealso cref="FilterCondition.SpecialOperand"/>
        public FilterCondition (FilterComparisionOperator comparisonOperator, SpecialFilterOperand specialOperand)
            : this(comparisonOperator, (object)specialOperand)
        {
        }

		/// <summary>
		/// Initializes a new empty <see cref="FilterCondition"/>.
		/// </summary>
		/// <remarks>
		/// <seealso cref="FilterCondition.ComparisionOperator"/>
		/// <seealso cref="FilterCondition.CompareValue"/>
		/// </remarks>
		public FilterCondition() 
		{
		}

		#endregion // Constructors

		#region ISerializable implementation

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		protected FilterCondition( System.Runtime.Serialization.SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				string name = entry.Name;
				switch ( name )
				{
					case "CompareValue":
					{
						// Special operands are written by name. A deserialized string that matches
						// a registered operand name is turned back into that operand, so a plain
						// string value equal to such a name comes back as the operand.
						this.compareValue = Utils.DeserializeObjectProperty( entry );

						string specialOperand = this.compareValue as string;

						if ( null != specialOperand )
						{
							SpecialFilterOperand operand = SpecialFilterOperands.GetRegisteredOperand( specialOperand );

							if ( null != operand )
								this.compareValue = operand;
						}

						break;
					}		
					case "ComparisionOperator":
					{
						this.comparisionOperator = (FilterComparisionOperator)Utils.DeserializeProperty( entry, typeof(FilterComparisionOperator), this.comparisionOperator );
						break;
					}
					// Unknown entry names are ignored, so extra fields in the stream do not cause
					// an error.
					case TagSerializationName:
					{
						this.DeserializeTag( entry );
						break;
					}

				}
			}
		}
		#endregion // ISerializable implementation

		#region Methods

		/// <summary>
		/// Used to evaluate a row and determine if it meets the filter criteria or not.
		/// </summary>
		/// <param name="row">The row to evaluate.</param>
		/// <returns>Returns true if the row meets the criteria, false otherwise.</returns>
		/// <seealso cref="FilterCondition.Column"/>
		/// <seealso cref="FilterCondition.ComparisionOperator"/>
		/// <seealso cref="FilterCondition.CompareValue"/>
		/// <seealso cref="FilterCondition.BlankCellValue"/>
		/// <seealso cref="FilterCondition.NonBlankCellValue"/>
		/// <seealso cref="SpecialFilterOperand"/>
		public virtual bool MeetsCriteria( UltraGridRow row )
		{
			return this.MeetsCriteriaHelper( row );
		}

		private bool MeetsCriteriaHelper( UltraGridRow row )
		{
			// A custom condition is evaluated by the consumer.
			if ( FilterComparisionOperator.Custom == this.ComparisionOperator )
				return true;

			UltraGridColumn column = this.Column;

			if ( null == column )
				return true;

			// The condition only applies to rows of the column's band.
			if ( column.Band != row.Band )
				return true;

			FilterComparisionOperator actualOperator = this.ComparisionOperator;
			bool compareByValue;

			// Equality and ordering operators compare typed values. Every pattern, prefix, suffix
			// and substring operator, and any unlisted value, falls to the text branch.
			switch( actualOperator)
			{
				case FilterComparisionOperator.Equals:
				case FilterComparisionOperator.NotEquals:
				case FilterComparisionOperator.LessThan:
				case FilterComparisionOperator.LessThanOrEqualTo:
				case FilterComparisionOperator.GreaterThan:
				case FilterComparisionOperator.GreaterThanOrEqualTo:
				case FilterComparisionOperator.Custom:
					compareByValue = true;
					break;
				case FilterComparisionOperator.Like:
				case FilterComparisionOperator.Match:
				case FilterComparisionOperator.NotLike:
				case FilterComparisionOperator.DoesNotMatch:
				case FilterComparisionOperator.StartsWith:
				case FilterComparisionOperator.DoesNotStartWith:
				case FilterComparisionOperator.EndsWith:
				case FilterComparisionOperator.DoesNotEndWith:
				case FilterComparisionOperator.Contains:
				case FilterComparisionOperator.DoesNotContain:					
				default:
					compareByValue = false;
					break;
			}

			bool result = false;
			object compareValue = this.CompareValue;
			SpecialFilterOperand specialOperand = compareValue as SpecialFilterOperand;
			UltraGridColumn compareColumn = compareValue as UltraGridColumn;

			// When the compare value is another column, that column's value is read from the same
			// row, so the operand changes from row to row.
			if ( null != compareColumn )
			{
				bool compareColumnKnownType = false;
				compareValue = UltraGridBand.GetValueForFilterComparision( row, compareColumn, ref compareColumnKnownType );
			}

			if ( compareByValue )
			{
				bool knownType = false;
				object val1 = UltraGridBand.GetValueForFilterComparision( row, column, ref knownType );

				// Blank and non-blank markers must reach Evaluate unchanged, because it recognises
				// them by type. When the column has a RowFilterComparer, conversion is also
				// skipped so the comparer receives the raw values.
				bool convertValues = !( compareValue is BlanksClass ) && !( compareValue is NonBlanksClass )
					&& null == column.RowFilterComparer;

				if ( convertValues )
				{
					// Editors that don't compare by value are compared by their text.
					EmbeddableEditorBase editor = column.GetEditor( row );

					// If the editor does not compare by value, both sides become their ToString
					// text and all later conversion is turned off. Null and DBNull are left as
					// they are.
					if ( null != editor && !editor.ComparesByValue( column.EditorOwnerInfo, null ) )
					{
						if ( null != compareValue && !( compareValue is DBNull ) )
							compareValue = compareValue.ToString( );

						if ( null != val1 && !( val1 is DBNull ) )
							val1 = val1.ToString( );

						convertValues = false;
					}
				}

				if ( convertValues )
				{
					// A null or DBNull on either side, or two values that already share a type,
					// need no conversion.
					if ( null == compareValue || null == val1 || compareValue is DBNull || val1 is DBNull
						|| compareValue.GetType( ) == val1.GetType( ) )
						convertValues = false;
				}

				if ( convertValues )
				{
					// Special operands handle their own typing in Match, so they are never
					// converted.
					if ( null == specialOperand && compareValue.GetType( ) != column.DataType )
					{
						// Reuse the last conversion of the compare value if possible.
						if ( this.lastConversionDataType == column.DataType && this.lastAttemptedValueForConversion == compareValue )
						{
							if ( this.lastConversionSuccessfull && null != this.lastConvertedValue )
								compareValue = this.lastConvertedValue;
						}
						else
						{
							object convertedValue = column.ConvertValueToDataType( compareValue );

							this.lastAttemptedValueForConversion = compareValue;
							this.lastConversionDataType = column.DataType;
							this.lastConversionSuccessfull = null != convertedValue;

							if ( null != convertedValue )
								compareValue = convertedValue;

							// This stores the converted value, or the original value when
							// conversion returned null. The hit path above ignores it when
							// lastConversionSuccessfull is false.
							this.lastConvertedValue = compareValue;
						}
					}

					// The cell value is converted on every row because it changes from row to row.
					// If conversion returns null, the raw value is kept.
					if ( val1.GetType( ) != column.DataType )
					{
						object convertedVal1 = column.ConvertValueToDataType( val1 );

						if ( null != convertedVal1 )
							val1 = convertedVal1;
					}

					if ( null == specialOperand && compareValue.GetType( ) != val1.GetType( ) )
					{
						// An object-typed column can hold mixed types. When the cell is numeric,
						// both sides are tried as decimal. For example, an int 5 and a string
						// "5.0" both become 5m and compare as equal instead of as text.
						if ( typeof( object ) == column.DataType && Utilities.IsNumericType( val1.GetType( ) ) )
						{
							try
							{
								object decimalCompareValue = ValueConstraint.ValueToDataValue( compareValue, typeof( decimal ), column.FormatInfo, column.Format );
								object decimalVal1 = null;

								if ( null != decimalCompareValue )
									decimalVal1 = ValueConstraint.ValueToDataValue( val1, typeof( decimal ), column.FormatInfo, column.Format );

								if ( null != decimalCompareValue && null != decimalVal1 )
								{
									compareValue = decimalCompareValue;
									val1 = decimalVal1;
									convertValues = false;
								}
							}
							catch
							{
							}
						}

						// This is the last resort when the types still differ: ordering then
						// becomes ordinal by culture text, so "10" sorts before "9".
						if ( convertValues )
						{
							compareValue = compareValue.ToString( );
							val1 = val1.ToString( );
						}
					}
				}

				if ( null != specialOperand )
				{
					// A cell whose type the operand does not support never matches. This holds
					// even for NotEquals.
					if ( null != val1 && !specialOperand.SupportsDataType( val1.GetType( ) ) )
						return false;

					return specialOperand.Match( this.ComparisionOperator, val1 );
				}

				// Evaluate receives values that are either converted to a common type, both
				// strings, or left as they were when either side is null or DBNull.
				result = this.Evaluate( val1, compareValue );
			}
			else
			{
				bool compareDisplayText;
				bool compareValueText;

				// Default behaves like ValueOrDisplayText and tries both the display text and the
				// value text.
				switch ( column.FilterComparisonStyleResolved )
				{
					case FilterComparisonStyle.ValueOnly:
						compareDisplayText = false;
						compareValueText = true;
						break;
					case FilterComparisonStyle.ValueOrDisplayText:
						compareDisplayText = true;
						compareValueText = true;
						break;
					case FilterComparisonStyle.DisplayTextOnly:
						compareDisplayText = true;
						compareValueText = false;
						break;
					case FilterComparisonStyle.Default:
					default:
						compareDisplayText = true;
						compareValueText = true;
						break;
				}

				// Non-string operands, such as a column value or a date, go through the same
				// conversion as cell values. Types the helper does not recognise fall back to
				// ToString.
				if ( !( compareValue is string ) )
				{
					bool knownCompareType = true;
					compareValue = UltraGridBand.GetValueForFilterComparisionHelper( compareValue, null, column, ref knownCompareType );

					if ( !knownCompareType )
						compareValue = compareValue.ToString( );
				}

				if ( compareDisplayText )
				{
					bool knownType = true;
					object val1 = UltraGridBand.GetValueForFilterComparision( row, column, ref knownType );

					if ( !knownType )
						val1 = val1.ToString( );

					// StripDiacritics receives null whenever a side is not a string after the
					// steps above.
					object displayCompareValue = compareValue;

					if ( this.IgnoreDiacriticsResolved )
					{
						val1 = Utilities.StripDiacritics( val1 as string );
						displayCompareValue = Utilities.StripDiacritics( compareValue as string );
					}

					result = this.Evaluate( val1, displayCompareValue );
				}

				// The value text is tried only when the display text pass failed or was skipped,
				// so the result is an OR of the two passes.
				if ( compareValueText && !result )
				{
					bool knownType = false;
					object val1 = UltraGridBand.GetValueForFilterComparision( row, column, ref knownType );
					// This assumes GetValueForFilterComparision returns a non-null object here,
					// because ToString is called on it directly.
					string val1Text = val1.ToString( );

					result = this.Evaluate( val1Text, compareValue );
				}
			}

			return result;
		}

		/// <summary>
		/// Creates a duplicate instance.
		/// </summary>
		/// <returns>An object which is a duplicate instance of this object.</returns>
		public virtual object Clone( )
		{
			FilterCondition clone;

			// MemberwiseClone shares compareValue and the conversion cache. The regex cache is
			// cleared so the clone builds its own Regex on first Match.
			clone = (FilterCondition)this.MemberwiseClone( );
			clone.cachedRegex = null;
			clone.cachedRegexPattern = null;

			return clone;  
		}

		#endregion // Methods

		#region Properties

		#region ComparisionOperator

		/// <summary>
		/// Returns or sets the comparison that will take place when evaluating whether an item meets the criteria of the condition.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ComparisonOperator</b> property accepts a value from the FilterComparisionOperator enumeration which controls how the condition is evaluated.</p>
		/// <seealso cref="FilterConditionsCollection.Add(FilterComparisionOperator,Object)"/>
		/// <seealso cref="FilterCondition.CompareValue"/>
		/// <seealso cref="SpecialFilterOperand"/>
		/// </remarks>
		public FilterComparisionOperator ComparisionOperator
		{
			get
			{
				return this.comparisionOperator;
			}

			set
			{
				// Assigning the current value raises no change notification. A new value is
				// checked against the enum before it is stored.
				if (value != this.comparisionOperator)
				{
					if ( !Enum.IsDefined( typeof( FilterComparisionOperator ), value ) )
						throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_104"), (int)value, typeof(FilterComparisionOperator) );

					this.comparisionOperator = value;

					this.NotifyPropChange( PropertyIds.ComparisionOperator );
				}
			}
		}

		#endregion // ComparisionOperator

		#region CompareValue

		/// <summary>
		/// Returns or sets the value or operand to be compared against when evaluating the condition.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>CompareValue</b> property accepts a compatible value based upon the current <see cref="ComparisionOperator"/> value.</para>
		/// <seealso cref="FilterConditionsCollection.Add(FilterComparisionOperator,Object)"/>
		/// <seealso cref="SpecialOperand"/>
		/// <seealso cref="SpecialFilterOperand"/>
		/// <seealso cref="BlankCellValue"/>
		/// <seealso cref="NonBlankCellValue"/>
		/// <seealso cref="ErrorCellValue"/>
		/// <seealso cref="NonErrorCellValue"/>
		/// </remarks>
		public object	CompareValue
		{
			get
			{
				return this.compareValue;
			}
			set
			{
				// This is a reference comparison, so assigning a newly boxed equal value still
				// notifies.
				if ( value != this.compareValue )
				{
					this.compareValue = value;

					this.NotifyPropChange( PropertyIds.CompareValue );
				}
			}
		}

        /// <summary>
        /// Returns or sets the special operand.
        /// </summary>
        /// <value>The <see cref="SpecialFilterOperand"/>. If <see cref="CompareValue"/> isn't a special operand, null is returned.</value>
        /// <remarks>
        /// <para class="body">The <b>SpecialOperand</b> property exposes the <see cref="CompareValue"/> as a <see cref="SpecialFilterOperand"/>.</para>
        /// <seealso cref="CompareValue"/>
        /// <seealso cref="SpecialFilterOperand"/>
        /// <seealso cref="SpecialFilterOperands"/>
        /// </remarks>
        public SpecialFilterOperand SpecialOperand
        {
            get { return this.CompareValue as SpecialFilterOperand; }
            set { this.CompareValue = value; }
        }
		#endregion // CompareValue

		#region Column

		/// <summary>
		/// Returns the column that is related to this filter condition
		/// </summary>
		public UltraGridColumn Column
		{
			get
			{
				if ( null == this.column )
				{
					if ( null == this.ParentCollection )
						return null;

					return this.ParentCollection.Column;
				}

				return this.column;
			}
		}

		#endregion // Column

		#region BlankCellValue

		/// <summary>
		/// Returns the value used when blank cells are to be matched
		/// </summary>
		public static object BlankCellValue
		{
			get
			{
				return BlanksClass.Value;
			}
		}

		#endregion // BlankCellValue

		#region NonBlankCellValue

		/// <summary>
		/// Returns the value used when non-blank cells are to be matched
		/// </summary>
		public static object NonBlankCellValue
		{
			get
			{
				return NonBlanksClass.Value;
			}
		}

		#endregion // NonBlankCellValue

        #region SortFilterDropdownRelatedMembers

        /// <summary>
        /// Returns the cell value used when data error cells are to be matched.
        /// </summary>
        public static object ErrorCellValue
        {
            get { return ErrorsClass.Value; }
        }

        /// <summary>
        /// Returns the cell value used when non-data error cells are to be matched.
        /// </summary>
        public static object NonErrorCellValue
        {
            get { return NonErrorsClass.Value; }
        }

        #region GetFilterComparisonOperator

        /// <summary>
        /// Returns the FilterComparisionOperator corresponding to a particular comparison operator object,
        /// or Custom if the object is not a FilterComparisionOperator.
        /// </summary>
        internal static FilterComparisionOperator GetFilterComparisonOperator(object operatorValue)
        {
            // Anything that is not a boxed FilterComparisionOperator, including null, is named as
            // Custom.
            if (!(operatorValue is FilterComparisionOperator))
                return FilterComparisionOperator.Custom;

            FilterComparisionOperator actualOperator = (FilterComparisionOperator)operatorValue;

            return actualOperator;
        }
        #endregion // GetFilterComparisonOperator

        internal void ToString(System.Text.StringBuilder sb, bool includeColumnName)
        {
            ToString(this.Column, sb, includeColumnName, this.ComparisionOperator, this.CompareValue);
        }

        /// <summary>
        /// Returns the filter comparison represented as a string value using the specified column.
        /// </summary>
        internal static void ToString(UltraGridColumn column, System.Text.StringBuilder sb, bool includeColumnName, object comparisonOperator, object compareValue)
        {
            // the column name is only included if there is a column
            includeColumnName &= null != column;

            // Null, DBNull and the DBNull marker all show the DBNull marker's text. The empty
            // string marker shows as nothing between the quotes, for example Name = ''.
            string compValue = compareValue == null || System.DBNull.Value.Equals(compareValue) || compareValue is DBNullClass
                ? DBNullClass.Value.ToString()
                : compareValue is EmptyStringClass ? string.Empty : compareValue.ToString();

            string comparison = FilterCondition.GetOperatorName(column, FilterCondition.GetFilterComparisonOperator(comparisonOperator));

            if (includeColumnName)
                sb.Append(ColumnValueListDataValue.ToString(column)).Append(' ');

            sb.Append(comparison).Append(' ');
            sb.Append('\'').Append(compValue).Append('\'');
        }

        /// <summary>
        /// Returns the filter comparison represented as a string.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            this.ToString(sb, true);
            return sb.ToString();
        }
        #endregion //SortFilterDropdownRelatedMembers

		#endregion // Properties

		#region ISerializable Members

		[SecurityPermission( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info, StreamingContext context )
		{
			this.SerializeTag( info );

			Utils.SerializeProperty( info, "ComparisionOperator", this.ComparisionOperator );

			// A column is serialized by its id and a date operand by its name.
			object compareValue = this.CompareValue;

			// A column operand is written as its serialized id. Initialize resolves the id back to
			// a column once the condition has a parent with a band. A column that has no band is
			// written as the column object itself.
			if (compareValue is UltraGridColumn)
			{	
				UltraGridColumn column = (UltraGridColumn)compareValue;

				if (null != column.Band)
					compareValue = column.Band.GetSerializedColumnId(column);
			}
			else if (compareValue is DateOperand)
			{
				// Date operands are written by name and are resolved again through the registered
				// operand lookup during deserialization.
				compareValue = ((DateOperand)compareValue).Name;
			}

			Utils.SerializeObjectProperty(info, "CompareValue", compareValue);
		}

		#endregion

		#region Infrastructure

		private FilterConditionsCollection ParentCollection
		{
			get
			{
				return this.parentCollection;
			}
		}


		#region InitializeFrom
		internal void InitializeFrom( FilterCondition source )
		{
			if ( source.ShouldSerializeTag( ) )
				this.tagValue = source.tagValue;

			this.comparisionOperator = source.comparisionOperator;
			this.compareValue = source.compareValue;

			this.cachedRegex = null;
			this.cachedRegexPattern = null;
		}
		#endregion InitializeFrom

		#region CompareValues

		private int CompareValues( object val1, object val2 )
		{
			// If the column specifies a filter row comparer, then use that to compare values.
			if ( null != this.column && null != this.column.RowFilterComparer )
				return this.column.RowFilterComparer.Compare( val1, val2 );

			return RowsCollection.RowsSortComparer.DefaultCompare( val1, val2, false, 
				this.IsCaseInsensitive );
		}

		private bool IsCaseInsensitive
		{
			get
			{
				UltraGridColumn column = this.Column;				

				if ( null != column )
					return FilterComparisonType.CaseInsensitive == column.FilterComparisonTypeResolved;

                // Without a column, comparisons default to case-insensitive.
                return true;
			}
		}

        private static string ConvertToString( object val )
        {
            return ConvertToString( val, false );
        }

        private static string ConvertToString( object val, bool convertToLower )
		{
            string str = null == val ? null : val.ToString( );
            
            if ( convertToLower && null != str )
                str = str.ToLower( System.Globalization.CultureInfo.CurrentCulture );

            return str;
        }

		#endregion CompareValues

		#region Evaluate

		private bool Evaluate( object val1, object val2 )
		{
			return this.Evaluate( this.ComparisionOperator, val1, val2 );
		}

		private bool Evaluate( FilterComparisionOperator comparisonOperator, object val1, object val2 )
		{
			bool retVal = true;

			switch ( comparisonOperator )
			{
				case FilterComparisionOperator.Equals:
				{
					bool blanksClass = val2 is BlanksClass;

					if ( blanksClass || val2 is NonBlanksClass )
					{
						// Null, DBNull and a zero-length string count as blank. Whitespace does
						// not.
						bool isBlank = null == val1 || System.DBNull.Value == val1 || ( val1 is string && ( (string)val1 ).Length == 0 );

						retVal = blanksClass ? isBlank : !isBlank;
					}
					else if ( null != val1 || null != val2 )
					{
						retVal = 0 == this.CompareValues( val1, val2 );
					}
					break;
				}
				case FilterComparisionOperator.NotEquals:
				{
					retVal = !this.Evaluate( FilterComparisionOperator.Equals, val1, val2 );
					break;
				}
				case FilterComparisionOperator.LessThan:
				{
					retVal = this.CompareValues( val1, val2 ) < 0;
					break;
				}
				case FilterComparisionOperator.LessThanOrEqualTo:
				{
					retVal = this.CompareValues( val1, val2 ) <= 0;
					break;
				}
				case FilterComparisionOperator.GreaterThan:
				{
					retVal = this.CompareValues( val1, val2 ) > 0;
					break;
				}
				case FilterComparisionOperator.GreaterThanOrEqualTo:
				{
					retVal = this.CompareValues( val1, val2 ) >= 0;
					break;
				}
				case FilterComparisionOperator.Like:
				{
					string filterPatternString = ConvertToString( val1 );
					string searchPatternString = ConvertToString( val2 );

					try
					{
						// StrLike exceptions, for example from a pattern set after construction
						// without validation, make the row not match instead of stopping the
						// filter.
						retVal = Utilities.StrLike( filterPatternString, searchPatternString, this.IsCaseInsensitive );
					}
					catch
					{
						retVal = false;
					}
					break;
				}
				case FilterComparisionOperator.Match:
				{
					// The regex object is cached since constructing it is expensive.
					retVal = false;

					// A null cell or a null pattern never matches, so DoesNotMatch includes such
					// rows.
					if ( null != val1 && null != val2 )
					{
						System.Text.RegularExpressions.Regex regex = val2 as System.Text.RegularExpressions.Regex;

						if ( null == regex )
						{
							string str = ConvertToString( val2 );

							if ( null != str )
							{
								System.Text.RegularExpressions.RegexOptions regexOptions = this.GetRegexOptions( );

								// The cache key is the pattern together with the options, because
								// IsCaseInsensitive can change between calls when the column
								// setting changes.
								if ( null != this.cachedRegex && this.cachedRegexPattern == str
									&& this.cachedRegexOptions == regexOptions )
								{
									regex = this.cachedRegex;
								}
								else
								{
									regex = new System.Text.RegularExpressions.Regex( str, regexOptions );

									this.cachedRegex = regex;
									this.cachedRegexPattern = str;
									this.cachedRegexOptions = regexOptions;
								}
							}
						}

						if ( null != regex )
						{
							string str = ConvertToString( val1 );

							retVal = null != str && regex.IsMatch( str );
						}
					}
					break;
				}
				case FilterComparisionOperator.NotLike:
				{
					retVal = !this.Evaluate( FilterComparisionOperator.Like, val1, val2 );
					break;
				}
				case FilterComparisionOperator.DoesNotMatch:
				{
					retVal = !this.Evaluate( FilterComparisionOperator.Match, val1, val2 );
					break;
				}
				case FilterComparisionOperator.StartsWith:
				{
					retVal = false;

					string str1 = ConvertToString( val1 );
					string str2 = ConvertToString( val2 );

					// The length check keeps the substring compare inside str1. The comparison
					// uses the current culture and honours case-insensitivity.
					if ( null != str1 && null != str2 && str1.Length >= str2.Length )
						retVal = 0 == string.Compare( str1, 0, str2, 0, str2.Length,
							this.IsCaseInsensitive, System.Globalization.CultureInfo.CurrentCulture );

					break;
				}
				case FilterComparisionOperator.DoesNotStartWith:
				{
					retVal = !this.Evaluate( FilterComparisionOperator.StartsWith, val1, val2 );
					break;
				}
				case FilterComparisionOperator.EndsWith:
				{
					bool ignoreCase = this.IsCaseInsensitive;
					// Case is folded with the current culture's ToLower before EndsWith is called.
					// EndsWith(string) itself also compares with the current culture.
					string str1 = ConvertToString( val1, ignoreCase );
					string str2 = ConvertToString( val2, ignoreCase );
					retVal = null != str1 && null != str2 && str1.EndsWith( str2 );
					break;
				}
				case FilterComparisionOperator.DoesNotEndWith:
				{
					retVal = !this.Evaluate( FilterComparisionOperator.EndsWith, val1, val2 );
					break;
				}
				case FilterComparisionOperator.Contains:
				{
					bool ignoreCase = this.IsCaseInsensitive;
					string str1 = ConvertToString( val1, ignoreCase );
					string str2 = ConvertToString( val2, ignoreCase );
					// After lowercasing, the match is ordinal, so "ABC" contains "b" when the
					// column is case-insensitive.
					retVal = null != str1 && null != str2 && str1.IndexOf( str2, StringComparison.Ordinal ) >= 0;
					break;
				}
				case FilterComparisionOperator.DoesNotContain:
				{
					retVal = !this.Evaluate( FilterComparisionOperator.Contains, val1, val2 );
					break;
				}
			}

			return retVal;
		}

		#endregion // Evaluate

		#region GetRegexOptions

		private System.Text.RegularExpressions.RegexOptions GetRegexOptions( )
		{
			// ExplicitCapture matches the options used by ValidateSearchPattern, so a pattern that
			// passes validation compiles the same way here.
			System.Text.RegularExpressions.RegexOptions regexOptions = System.Text.RegularExpressions.RegexOptions.ExplicitCapture;

			if ( this.IsCaseInsensitive )
				regexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;

			return regexOptions;
		}

		#endregion //GetRegexOptions

		#region Initialize
		/// <summary>
		/// Initializes the fields of the FilterCondition to support disconnected serialization.
		/// </summary>
		/// <param name="parentCollection">The collection that contains this condition.</param>
		internal void Initialize( FilterConditionsCollection parentCollection )
		{
			this.parentCollection = parentCollection;

			// The column is always taken from the parent and replaces any column passed to the
			// public constructor. A null parent leaves no column.
			this.column = this.parentCollection == null ? null : this.parentCollection.Column;

			// This resolves the column id written by GetObjectData or InitializeFrom back to a
			// column of this band. It needs both a column and a band, so an unattached condition
			// keeps the id.
			if (this.compareValue is SerializedColumnID && this.column != null && this.column.Band != null)
				this.compareValue = this.column.Band.GetMatchingColumn((SerializedColumnID)this.compareValue);
		}
		#endregion Initialize

		#region ValidateSearchPattern

		internal static void ValidateSearchPattern( FilterComparisionOperator comparisonOperator, object compareValue )
		{
			switch ( comparisonOperator )
			{
				// Like patterns are checked by running them once against a fixed probe string. Any
				// exception is reported as an invalid pattern.
				case FilterComparisionOperator.Like:
				case FilterComparisionOperator.NotLike:
					try
					{
						Utilities.StrLike( "testString", compareValue.ToString(), true );
					}
					catch
					{ 
						throw new ArgumentException( SR.GetString( "RowFilterPatternException", compareValue.ToString() ) );
					}

					break;
				case FilterComparisionOperator.Match:				
				case FilterComparisionOperator.DoesNotMatch:			  
					try
					{
						// The Regex is built only to surface a parse error. Case options do not
						// affect validity.
						new System.Text.RegularExpressions.Regex( compareValue.ToString(), System.Text.RegularExpressions.RegexOptions.ExplicitCapture );
					}
					catch	
					{ 
						throw new ArgumentException( SR.GetString( "RowFilterRegexException", compareValue.ToString() ) );
					}
					break;
			}
		}

		#endregion // ValidateSearchPattern

		#region InternalEquals

		internal bool InternalEquals( FilterCondition fc )
		{
			FilterCondition filterCondition = fc;

			// Conditions of different types are never equal.
                        if (filterCondition.GetType() != this.GetType())
                            return false;

            // Two compare values of different runtime types are unequal even when they convert to
            // the same value, for example 5 and "5".
            if (filterCondition.CompareValue != null && this.CompareValue != null && 
                filterCondition.CompareValue.GetType() != this.CompareValue.GetType())
                return false;

            bool isComparisionOperatorEqual = this.ComparisionOperator.Equals(filterCondition.ComparisionOperator);
                                 
            if (!isComparisionOperatorEqual)
                return false;
                
			// The compare values are compared with the column's RowFilterComparer when one exists,
			// otherwise with the default sort compare using the current case setting.
			if ( 0 != this.CompareValues( this.CompareValue, filterCondition.CompareValue ) )
				return false;

			return true;
		}

		#endregion InternalEquals

		#region GetOperatorName
		private static string GetOperatorName( UltraGridColumn column, FilterComparisionOperator filterOperator )
		{
			string comparison;

			switch ( filterOperator )
			{
				case FilterComparisionOperator.Equals:
					comparison = SR.GetString( "RowFilterDropDown_Operator_Equals" );
					break;
				case FilterComparisionOperator.NotEquals:
					comparison = SR.GetString( "RowFilterDropDown_Operator_NotEquals" );
					break;
				case FilterComparisionOperator.LessThan:
					comparison = SR.GetString( "RowFilterDropDown_Operator_LessThan" );
					break;
				case FilterComparisionOperator.LessThanOrEqualTo:
					comparison = SR.GetString( "RowFilterDropDown_Operator_LessThanOrEqualTo" );
					break;
				case FilterComparisionOperator.GreaterThan:
					comparison = SR.GetString( "RowFilterDropDown_Operator_GreaterThan" );
					break;
				case FilterComparisionOperator.GreaterThanOrEqualTo:
					comparison = SR.GetString( "RowFilterDropDown_Operator_GreaterThanOrEqualTo" );
					break;
				case FilterComparisionOperator.Like:
					comparison = SR.GetString( "RowFilterDropDown_Operator_Like" );
					break;
				case FilterComparisionOperator.Match:
					comparison = SR.GetString( "RowFilterDropDown_Operator_Match" );
					break;
				default:
					// Operators without their own resource string are named by the layout. Without
					// a column or layout, the enum member name is used.
					comparison = null != column && null != column.Layout ? column.Layout.GetFilterComparisonOperatorName( filterOperator ) : filterOperator.ToString( );
					break;
			}

			return comparison;
		}
		#endregion // GetOperatorName

		#region GetBand

		/// <summary>
		/// Gets the Band object associated with this FilterCondition instance.
		/// </summary>
		/// <returns>UltraGridBand object. Null if there is no associated column.</returns>
        private UltraGridBand GetBand()
		{
			FilterConditionsCollection parentCollection = this.ParentCollection;

			if ( null != parentCollection )
			{
				UltraGridColumn column = parentCollection.Column;

				if ( null != column )
					return column.Band;
			}

			return null;
		}

		#endregion //GetBand

		#region IgnoreDiacritics
        internal DefaultableBoolean IgnoreDiacritics
        {
            get
            {
                return this.ignoreDiacritics;
            }
            set
            {
                if (value != this.ignoreDiacritics)
                {
                    this.ignoreDiacritics = value;
                }
            }
        }

        internal bool IgnoreDiacriticsResolved
        {
            get
            {
                // The setting resolves in this order: the condition's own value, then the band
                // override, then the layout override, then false.
                if (this.IgnoreDiacritics != DefaultableBoolean.Default)
                    return this.IgnoreDiacritics == DefaultableBoolean.True;

                UltraGridBand band = this.GetBand();

                if (band != null)
                {
                    UltraGridOverride o;

                    if (band.HasOverride)
                    {
                        o = band.Override;

                        if (o.FilterIgnoreDiacritics != DefaultableBoolean.Default)
                            return o.FilterIgnoreDiacritics == DefaultableBoolean.True;
                    }

                    UltraGridLayout layout = band.Layout;

                    if (layout != null)
                    {
                        o = layout.Override;

                        if (layout.HasOverride && o.FilterIgnoreDiacritics != DefaultableBoolean.Default)
                            return o.FilterIgnoreDiacritics == DefaultableBoolean.True;
                    }
                }

                return false;
            }
        }
		#endregion IgnoreDiacritics

		#endregion // Infrastructure
    } 
	#endregion // FilterCondition class

    #region DataErrorFilterCondition class

    /// <summary>
    /// A specialized FilterCondition object used to conditionally display rows based on whether they have data errors.
    /// </summary>
    /// <remarks><p class="body">A DataErrorFilterCondition instance is similar to a FilterCondition except it is limited in that only the equals and not equals 
    /// comparisons can be performed and the comparison value must be either the <see cref="FilterCondition.ErrorCellValue"/> or the <see cref="FilterCondition.NonErrorCellValue"/>.
    /// </p></remarks>
    /// <seealso cref="FilterConditionsCollection"/>
    /// <seealso cref="FilterCondition"/>
    [Serializable()]
    public class DataErrorFilterCondition : FilterCondition
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="DataErrorFilterCondition"/>.
        /// </summary>
        /// <param name="shouldMatchError">Identifies the value used to compare data.</param>
        public DataErrorFilterCondition( bool shouldMatchError )
        {
            // initialize the criteria
            this.ComparisionOperator = FilterComparisionOperator.Equals;
            // The assignment above goes through the restricted property, so only Equals and
            // NotEquals can ever be stored through it.
            this.CompareValue =	shouldMatchError 
                ? ErrorCellValue 
                : NonErrorCellValue;               
        }

		#endregion // Constructors
		
		#region ISerializable Implementation

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		protected DataErrorFilterCondition( System.Runtime.Serialization.SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		#endregion ISerializable Implementation

		#region Properties

        /// <summary>
        /// Returns or sets the comparison that will take place when evaluating whether an item meets the criteria of the condition.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// The value specified is not Equals or NotEquals.
        /// </exception>
        /// <remarks>
        /// <p class="body">The <b>ComparisonOperator</b> property accepts a value from the FilterComparisionOperator enumeration which controls how the condition is evaluated.  
        /// However this property only limits the operators to Equals or NotEquals</p>
        /// <seealso cref="FilterConditionsCollection.Add(FilterComparisionOperator,Object)"/>
        /// </remarks>
        public new FilterComparisionOperator ComparisionOperator
        {
            get
            {
                return base.ComparisionOperator;
            }

            set
            {
                // Any other operator throws before the base value changes.
                switch ( value )
                {
                    case FilterComparisionOperator.Equals:
                    case FilterComparisionOperator.NotEquals:
                        base.ComparisionOperator = value;
                        break;
                    default:
                        throw new ArgumentException(SR.GetString("LE_DataErrorFilterCondition_InvalidComparisionOperator"));
                }
            }
        }
		#endregion // Properties

        #region Methods

        /// <summary>
        /// Checks if a row should be displayed based on whether the <see cref="UltraGridRow.GetDataErrorInfo"/> indicates a cell has a data error associated with it.
        /// </summary>
        /// <param name="row">The row that will be evaluated.</param>
        /// <returns>true if the row should be displayed, false if it should not.</returns>
        public override bool MeetsCriteria( UltraGridRow row )
        {
            // With no error info on the row, or with no column, the row is treated as having no
            // error, so Equals matches only NonErrorCellValue and NotEquals matches the rest.
            if ( null == row.GetDataErrorInfo( ) || null == this.Column )
                return FilterComparisionOperator.NotEquals == this.ComparisionOperator
                    ? !( this.CompareValue is NonErrorsClass )
                    : this.CompareValue is NonErrorsClass;
            
            string dataError = row.GetDataError( this.Column );

            switch ( this.ComparisionOperator )
            {
                case FilterComparisionOperator.Equals:
                {
                    // A compare value that is neither marker never matches Equals and always
                    // matches NotEquals.
                    return this.CompareValue is ErrorsClass ? !String.IsNullOrEmpty( dataError ) : this.CompareValue is NonErrorsClass ? String.IsNullOrEmpty(dataError): 
                        /*some other data value*/ false;
                }
                case FilterComparisionOperator.NotEquals:
                {
                    return this.CompareValue is ErrorsClass ? String.IsNullOrEmpty( dataError ) : this.CompareValue is NonErrorsClass ? !String.IsNullOrEmpty(dataError) : 
                        /*some other data value*/true;
                }
                default:
                {
                    Debug.Assert( false, "Unhandled enum in DataErrorFilterCondition.MeetsCriteria" );
                    return false;
                }
            }
        }

        #endregion // Methods
    }
    #endregion // DataErrorFilterCondition class
    
    #region FilterConditionsCollection class

	/// <summary>
	/// A collection of FilterCondition objects.
	/// </summary>
	/// <remarks>
	/// <seealso cref="FilterCondition"/>
	/// <seealso cref="FilterCondition.Column"/>
	/// <seealso cref="FilterCondition.ComparisionOperator"/>
	/// <seealso cref="FilterCondition.CompareValue"/>
	/// <seealso cref="ColumnFilter"/>
	/// </remarks>
	[Serializable()]
	public class FilterConditionsCollection : SubObjectsCollectionBase, ISerializable
	{
		#region Member Variables

		private	ColumnFilter	columnFilter;
		#endregion // Member Variables
	
		#region Constructor
		internal FilterConditionsCollection( ColumnFilter columnFilter )
		{
			if ( null == columnFilter )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_130"), SR.GetString("LE_ArgumentNullException_329" ) );
			
			this.columnFilter = columnFilter;
		}
		#endregion

		#region ISerializable Implementation	

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		protected FilterConditionsCollection( System.Runtime.Serialization.SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				// Entries of any FilterCondition subtype are restored as conditions. Every other
				// entry except the tag is ignored. Restored conditions get no parent or change
				// handler here.
				if ( entry.ObjectType == typeof(FilterCondition) ||
					typeof( FilterCondition ).IsAssignableFrom( entry.ObjectType ) )
				{
					FilterCondition filter = (FilterCondition)Utils.DeserializeProperty( entry, typeof(FilterCondition), null );

					if ( null != filter )
						this.InternalAdd( filter );
				}
				else
				{
					string name = entry.Name;
					switch ( name )
					{
					  case TagSerializationName:
					  {
						  this.DeserializeTag( entry );
						  break;
					  }
					}
				}
			}
		}

		internal ColumnFilter ColumnFilter
		{
			get
			{
				return this.columnFilter;
			}
		}

		#endregion // ISerializable Implementation	

		#region Infrastructure

		internal UltraGridColumn Column
		{
			get
			{
				return this.ColumnFilter.Column;
			}
		}

		#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				// Most columns hold one or two conditions.
				return 2;
			}
		}

		#endregion InitialCapacity	

		#region IsReadOnly

		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				// Callers must use Add, Remove and Clear, which keep the change handlers and
				// notifications in step.
				return true;
			}
		}

		#endregion IsReadOnly	

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a contained filter condition changes.
		/// </summary>
		/// <param name="propChange">Information about the change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.FilterConditions );
		}
		#endregion OnSubObjectPropChanged

		#region ISerializable.GetObjectData

		[SecurityPermission( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info, StreamingContext context )
		{
			this.SerializeTag( info );

			// Entries are named by index so that their order is kept. Deserialization accepts any
			// name for condition entries.
			for (int i=0; i< this.Count; i++)
				Utils.SerializeProperty( info, i.ToString(), this[i] );
		}
		#endregion

		#region InitializeFrom
		/// <summary>
		/// Copies the FilterConditions from source into this collection 
		/// </summary>
		/// <param name="source">The collection to copy from.</param>
		internal void InitializeFrom( FilterConditionsCollection source )
		{
			if ( source.ShouldSerializeTag( ) )
				this.tagValue = source.tagValue;

			// Clear also unhooks the old conditions, so they stop raising changes on this
			// collection.
			this.Clear();

			for (int i = 0; i < source.Count; i++)
			{
				FilterCondition filterCondition = (FilterCondition)source[i].Clone();
				// Column operands are turned into ids so that Add, through Initialize, rebinds
				// them to the matching column in this collection's band rather than keeping the
				// source band's column.
				UltraGridColumn column = filterCondition.CompareValue as UltraGridColumn;

				if (column != null)
				{
					UltraGridBand band = column.Band;

					if (band != null)
						filterCondition.CompareValue = band.GetSerializedColumnId(column);
				}

				this.Add( filterCondition );
			}
		}
		#endregion InitializeFrom

		#endregion Infrastructure

		#region Methods

		/// <summary>
		/// Adds a FilterCondition instance to the collection.
		/// </summary>
		/// <param name="filterCondition">The condition to add.</param>
		public void Add( FilterCondition filterCondition )
		{
			// Initialize must run before the condition is stored, so that Column and any column id
			// resolve against this collection.
			filterCondition.Initialize( this );
			this.InternalAdd( filterCondition );

			this.FilterConditionAdded( filterCondition );
		}

		#region Add(FilterComparisionOperator, SpecialFilterOperand)
        
        /// <summary>
        /// Adds a FilterCondition instance to be used to compare data.
        /// </summary>
        /// <param name="comparisonOperator">The type of comparison that will take place between the value in comparison with the columns values</param>
        /// <param name="specialOperand">The special operand to use when comparing values</param>
        /// <returns>The newly created FilterCondition instance</returns>
        /// <seealso cref="FilterCondition.ComparisionOperator"/>
        /// <seealso cref="SpecialFilterOperand"/>
        public FilterCondition Add( FilterComparisionOperator comparisonOperator, SpecialFilterOperand specialOperand )
        {
            return this.Add( comparisonOperator, (object)specialOperand );
        }
		#endregion Add(FilterComparisionOperator, SpecialFilterOperand)

		#region Add(FilterComparisionOperator, Object)

		/// <summary>
		/// Creates and adds a FilterCondition which uses the specified comparition operator and value.
		/// </summary>
		/// <param name="comparisionOperator">The type of comparison to be performed between the associated column and the comparison value</param>
		/// <param name="compareValue">The value to compare the contents of the column against. If the comparison value is an instance of UltraGridColumn, the comparison will take place against the current value of that column in the target row.</param>
		/// <returns>A new instance of the FilterCondition class.</returns>
		///<seealso cref="ColumnFilter"/>
		///<seealso cref="FilterCondition"/>
		///<seealso cref="FilterCondition.Column"/>
		///<seealso cref="FilterCondition.ComparisionOperator"/>
		///<seealso cref="FilterCondition.CompareValue"/>
		public FilterCondition Add( FilterComparisionOperator comparisionOperator, object compareValue )
		{
			// This constructor validates and calls Initialize itself, so no separate Initialize
			// call is needed.
			FilterCondition filterCondition = new FilterCondition( this, comparisionOperator, compareValue );

			this.InternalAdd( filterCondition );

			this.FilterConditionAdded( filterCondition );

			return filterCondition;
		}
		#endregion //Add

		#region FilterConditionAdded
		
		/// <summary>
		/// Helper method which is used when filter condtions are added via the Add methods.
		/// </summary>
		/// <param name="filterCondition">The condition that was added.</param>
		private void FilterConditionAdded( FilterCondition filterCondition )
		{
			// Hooking the handler lets edits to a condition raise FilterConditions changes through
			// OnSubObjectPropChanged.
			filterCondition.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.NotifyPropChange( PropertyIds.Add );
		}

		#endregion // FilterConditionAdded

		#region Clear
		/// <summary>
		/// Removes all filter conditions from the collection.
		/// </summary>
		///<seealso cref="ColumnFilter"/>
		///<seealso cref="FilterCondition"/>
		///<seealso cref="FilterCondition.Column"/>
		///<seealso cref="FilterCondition.ComparisionOperator"/>
		///<seealso cref="FilterCondition.CompareValue"/>
		public void Clear()
		{	
			// An empty collection raises no Clear notification but still clears the filter's
			// edit-mode info.
			if ( this.Count <= 0 )
			{
				this.ColumnFilter.ClearEditModeInfo( );

				return;
			}

			for ( int i = 0; i < this.Count; i++ )
			{
				FilterCondition filterCondition = this[i];
				filterCondition.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}
			
			this.InternalClear();

			this.NotifyPropChange( PropertyIds.Clear );
		}
		#endregion //Clear

		#region RemoveAt
		/// <summary>
		/// Removes the row filter at the specified position.
		/// </summary>
		/// <param name="index">The index of the row filter to remove.</param>
		///<see cref="FilterConditionsCollection.Remove"/>
		public void RemoveAt(int index)
		{
			// The indexer checks the index before anything is removed.
			this.Remove( this[index] );
		}
		#endregion //RemoveAt

		#region Remove
		/// <summary>
		/// Programmatically remove a FilterCondition from the FilterConditions collection
		/// </summary>
		///<seealso cref="FilterConditionsCollection.RemoveAt"/>
		public void Remove(FilterCondition filterCondition)
		{
			// The handler is removed only when the condition belongs to this collection. Remove is
			// still reported even when nothing was removed.
			if ( this.Contains( filterCondition ) )
				filterCondition.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemove( filterCondition );

			this.NotifyPropChange( PropertyIds.Remove );
		}
        #endregion //Remove
       
		#region List Members

		/// <summary>
		/// Identifies the FilterCondition at the specified location in the collection.
		/// </summary>
		public FilterCondition this[int index]
		{
			get
			{
				return (FilterCondition)base.GetItem( index );
			}
		}

		/// <summary>
		/// Copies the contents of the collection into an array.
		/// </summary>
		/// <param name="array">The array to copy to.</param>
		/// <param name="index">The position in the array to start copying .</param>
		public void CopyTo( FilterCondition[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion
		
		#endregion // Methods
	}

	#endregion // FilterConditionsCollection class
}
