using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A condition that matches a value that meets some criterion - for example greater than an associated value.
	/// </summary>
	/// <remarks>
	/// <p class="body">Arguably the mode used frequently by users is the OperatorCondition. This condition enables the matching of associated criteria that 
	/// provides a great deal of flexibility - for example: 
	/// <ul>
	/// <li>Less than 25</li>
	/// <li>Greater than the name of this condition</li>
	/// <li>Equal to "Blank"</li>
	/// </ul>
	/// </p>
	/// <p class="body">When evaluating string comparisons 2 parameters are used to control how the operator evaluates the data: 
	/// <ul>
	/// <li>whether the comparison is case senstive</li>
	/// <li>how to interpret special characters</li>
	/// </ul>
	/// </p>
	/// <p class="body">With regard to case sensitive vs. case insensitive operations, the OperatorCondition uses the 
	/// <see cref="P:Infragistics.Win.OperatorCondition.IsCaseSensitive" /> property to determine if the comparison should
	/// consider case. If case sensitive, the values 'apple' and 'Apple' do not match. If case insensitive, these values
	/// will match. The <see cref="P:Infragistics.Win.OperatorCondition.IsCaseSensitive" /> property is only valid when
	/// comparing instances of System.String.
	/// </p>
	/// <p class="body">Certain expressions use special characters that need a context in which to evaluate those
	/// characters. For example, when using a 'wildcard' search - 'San*', pattern matching rules must be applied. When
	/// performing such a query you can use the <see cref="P:Infragistics.Win.OperatorCondition.CompareValue" /> property
	/// to specify the pattern to use. When using a regular expression in this property, the characters are interpreted
	/// as a regular expression pattern. When using a 'Like' comparison, the characters are interpreted as a wildcard.
	/// The wildcard characters supported are shown below:
	/// </p>
	/// <div class="body">
	/// <table>
	/// <tr class="tableheader">
	/// <th align="left" width="145">Wildcard character</th>
	/// <th align="left" width="350">Description</th>
	/// </tr>
	/// <tr class="tablerow">
	/// <td width="145">?</td>
	/// <td width="350">Matches any single character.</td>
	/// </tr>
	/// <tr class="tablerow">
	/// <td width="145">*</td>
	/// <td width="350">Matches zero or more characters.</td>
	/// </tr>
	/// <tr class="tablerow">
	/// <td width="145">#</td>
	/// <td width="350">Matches any single digit (0–9).</td>
	/// </tr>
	/// <tr class="tablerow">
	/// <td width="145">[charlist]</td>
	/// <td width="350">Matches any single character in charlist.</td>
	/// </tr>
	/// <tr class="tablerow">
	/// <td width="145">[!charlist]</td>
	/// <td width="350">Matches any single character not in charlist.</td>
	/// </tr>
	/// </table>
	/// </div>
	/// </remarks>
	[TypeConverter(typeof(OperatorCondition.OperatorConditionTypeConverter))]
	[LocalizedDescription("LD_OperatorCondition_ClassDescription")]
	[Serializable]
	public class OperatorCondition
		: ICondition, ICloneable, ISerializable
    {
		#region Member Variables

		private object compareValue = null;
		private ConditionOperator conditionOperator = DefaultConditionOperator;
		private bool isCaseSensitive = true;

		private const ConditionOperator DefaultConditionOperator = ConditionOperator.Equals;

		// Cached the regular expression.
		// 
		private Regex cachedRegEx = null;
		private RegexOptions cachedRegExOptions = RegexOptions.None;
		private string cachedRegExPattern = null;

		#endregion Member Variables

		#region Constructors

		#region OperatorCondition(...)

		/// <summary>
		/// Constructs a condition that evaluates a specified value using a supplied comparison operator, and a value to compare it 
		/// against (the compare value).
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// By default the <see cref="OperatorCondition" /> class performs case sensitive comparisons on string values. You can configure a 
		/// <see cref="OperatorCondition" /> instance for case insensitive comparisons using the <see cref="IsCaseSensitive" />.
		/// </p>
		/// </remarks>
		/// <param name="conditionOperator">
		/// The conditional operator value to use when performing the comparison of a particular object value <i>against</i> the supplied <paramref name="compareValue"/>. For example 
		/// LessThan, GreaterThan, Equals, etc... 
		/// </param>
		/// <param name="compareValue">The value used in the operator expression to compare against the value of a data object from the data source.</param>
		/// <seealso cref="P:OperatorCondition.IsCaseSensitive" />
		/// <seealso cref="P:OperatorCondition.CompareValue" />
		/// <seealso cref="P:OperatorCondition.ConditionOperator" />
		public OperatorCondition(ConditionOperator conditionOperator, object compareValue)
		{
			this.conditionOperator = conditionOperator;
			this.compareValue = compareValue;
		}

        /// <summary>
        /// Constructs a condition that evaluates a specified value using a supplied comparison operator, a value to compare it 
        /// against (the compare value), and a boolean that determines if the comparison is case-sensitive.
        /// </summary>
		/// <remarks>
		/// <p class="body">Use the <see cref="P:OperatorCondition.IsCaseSensitive" /> property to specify whether or not the comparison is case-sensitive.</p>
		/// </remarks>
		/// <param name="conditionOperator">The operator value to use when performing the comparison of a particular object value against the supplied compare value.</param>
		/// <param name="compareValue">The value used in the operator expression to compare against the value of a data object from the data source.</param>
		/// <param name="isCaseSensitive">True to mark string comparisons as case sensitive; false for a case insensitive string comparison.</param>
		/// <seealso cref="P:OperatorCondition.IsCaseSensitive" />
		/// <seealso cref="P:OperatorCondition.CompareValue" />
		/// <seealso cref="P:OperatorCondition.ConditionOperator" />
		public OperatorCondition( ConditionOperator conditionOperator, object compareValue, bool isCaseSensitive )
			: this( conditionOperator, compareValue )
		{
			this.isCaseSensitive = isCaseSensitive;
		}

        /// <summary>
        /// Serialization ctor.
        /// </summary>
		protected OperatorCondition( SerializationInfo info, StreamingContext context )
		{
			// Entries are read by name, so they may appear in any order. A name that was left out
			// during serialization keeps the field initializer's default: a null compare value,
			// Equals as the operator, and case sensitivity on.
			SerializationInfoEnumerator siE = info.GetEnumerator();

			while ( siE.MoveNext( ) )
			{
				SerializationEntry e = siE.Current;

				switch ( e.Name )
				{
					case "CompareValue":
						this.compareValue = Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty( e );
						break;
					case "ConditionOperator":
						this.conditionOperator = (ConditionOperator)Infragistics.Shared.Serialization.Utils.DeserializeProperty( e, typeof( ConditionOperator ), DefaultConditionOperator );
						break;
					case "IsCaseSensitive":
						this.isCaseSensitive = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( e, typeof( bool ), true );
						break;
				}
			}
		}

		/// <summary>
		/// Constructs a <see cref="OperatorCondition"/> instance using the specified operator and condition values.
		/// </summary>
		/// <param name="conditionOperator">
		/// The operator value to use when performing the comparison of a particular 
		/// object value against the supplied compare value. 
		/// e.g. LessThan, GreaterThan, Equals, etc...
		/// </param>
		/// <param name="compareValue">The value used in the operator expression to compare against the value of a data object from the data source. </param>
		/// <param name="isCaseSensitive">True to mark string comparisons as case sensitive; false for a case insensitive string comparison.</param>
		/// <param name="compareType">Indicates the data type of the bound compare value.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public OperatorCondition( ConditionOperator conditionOperator,
			object compareValue, bool isCaseSensitive, Type compareType )
		{
			this.conditionOperator = conditionOperator;
			this.isCaseSensitive = isCaseSensitive;

			// We have to convert the compare value to the specified compareType.
			// Use the ValueConstraint.ValueToDataValue to convert the value to native 
			// data value if necessary.
			//
			this.compareValue = ValueConstraint.ValueToDataValue( compareValue, compareType, null, string.Empty );
		}
		#endregion //OperatorCondition(...)

		#endregion //Constructors

		#region Properties

		#region IsCaseSensitive

		/// <summary>
		/// Returns / sets whether string values are evaluated with case.
		/// </summary>
		/// <remarks>
		/// <p class="body">A case sensitive comparison does not let the column value 'apple' and the compare value 'Apple' match;
		/// a case insensitive comparison does.</p>
		/// </remarks>
		[LocalizedDescription("LD_OperatorCondition_P_IsCaseSensitive")]
		[LocalizedCategory("LC_Behavior")]
		public bool IsCaseSensitive
		{
			get
			{
				return this.isCaseSensitive;
			}
			set
			{
				if (this.isCaseSensitive != value)
				{
					this.isCaseSensitive = value;

					// Comparison using condition can match for types other than strings
					// (the value being compared and the compare value must be of compatible 
					// types though). So fire PropertyChanged event using the
					// FirePropertyChanged method.
					//
					this.FirePropertyChanged( );
				}
			}
		}

		#endregion IsCaseSensitive

		#region CompareValue

		/// <summary>
		/// Returns / sets the value for comparing against the cell value.
		/// </summary>
		[Editor(typeof(Infragistics.Shared.PrimitiveTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(Infragistics.Shared.PrimitiveTypeConverter))]
		[LocalizedDescription("LD_OperatorCondition_P_CompareValue")]
		[LocalizedCategory("LC_Behavior")]
		public object CompareValue
		{
			get
			{
				return this.compareValue;
			}
			set
			{
				// For boxed values this is a reference comparison, so assigning an equal value in
				// a new box still raises PropertyChanged.
				if (this.compareValue != value)
				{
					this.compareValue = value;
					this.FirePropertyChanged( );
				}
			}
		}

		#endregion CompareValue

		#region ConditionOperator

		/// <summary>
		/// Returns / sets the operator to use for the condition, e.g. Equals, GreaterThan.
		/// </summary>
		[LocalizedDescription("LD_OperatorCondition_P_ConditionOperator")]
		[LocalizedCategory("LC_Behavior")]
		public ConditionOperator ConditionOperator
		{
			get
			{
				return this.conditionOperator;
			}
			set
			{
				if (this.conditionOperator != value)
				{
					this.conditionOperator = value;
                    this.FirePropertyChanged();
				}
			}
		}

		#endregion ConditionOperator

		#endregion //Properties

		#region Methods

		#region Private/Internal Methods

		#region ConvertToString

		private static string ConvertToString(object val, bool convertToLower)
		{
			// Returns null for null input so that callers can treat a missing value as no match.
			// DBNull is not null, though, so it becomes its string form.
			string str = null == val ? null : val.ToString();
			if (null != str && convertToLower)
				str = str.ToLower(System.Globalization.CultureInfo.CurrentCulture);
			return str;
		}

		#endregion //ConvertToString

		#region EvaluateMatchAsCompatibleTypes

		private bool EvaluateMatchAsCompatibleTypes(object val1, object val2)
		{
			// Compare native data values but also numbers and dates 
			// of disparate data types. 
            //
			if (ConditionOperator.LessThan == this.conditionOperator
				|| ConditionOperator.LessThanOrEqualTo == this.conditionOperator
				|| ConditionOperator.GreaterThan == this.conditionOperator
				|| ConditionOperator.GreaterThanOrEqualTo == this.conditionOperator
				|| ConditionOperator.Equals == this.conditionOperator
				|| ConditionOperator.NotEquals == this.conditionOperator)
			{
				// Ordering and equality operators never match when either side is null or DBNull,
				// and this includes NotEquals. This differs from EvaluateMatchHelper, where Equals
				// treats two nulls as a match; that path is reached only when these operators are
				// called directly through the helper.
				if (null == val1 || null == val2
					|| System.DBNull.Value == val1 || System.DBNull.Value == val2)
				{
					// Comparisons involving null values do not match.
					// 
					return false;
				}
				else
				{
					// First check to see if one of them is numeric. Then convert the the 
					// values of the other to numeric before comparing.
					//
					object tmpVal1 = val1;
					object tmpVal2 = val2;
					// When either side is numeric, both sides are converted to double so that
					// values of different types compare by value. For example, int 5 and decimal
					// 5.0m both become 5.0 and are equal under Equals.
					if (Utilities.IsNumericType(tmpVal1.GetType()) || Utilities.IsNumericType(tmpVal2.GetType()))
					{
						// Use the doubles rather than the decimals for comparison so 
						// that the fractional millisecond changes in dates don't prevent
						// the comparison from matching.
						//
						tmpVal1 = ValueConstraint.ValueToDataValue(val1, typeof(double), null, string.Empty);
						tmpVal2 = ValueConstraint.ValueToDataValue(val2, typeof(double), null, string.Empty);

						// If the conversion fails, then just use the string representation.
						if (null == tmpVal1 || null == tmpVal2)
						{
							tmpVal1 = val1.ToString();
							tmpVal2 = val2.ToString();
						}
					}

					// If the types are still different, then revert to the string representation of 
					// of the values.
					//
					if (tmpVal1.GetType() != tmpVal2.GetType())
					{
						tmpVal1 = tmpVal1.ToString();
						tmpVal2 = tmpVal2.ToString();
					}

					return EvaluateMatch(ConditionOperator, tmpVal1, tmpVal2);
				}
			}
			else
				return EvaluateMatch(ConditionOperator, val1, val2);
		}

		#endregion // EvaluateMatchAsCompatibleTypes

		#region EvaluateMatchHelper
		
		internal static bool EvaluateMatchHelper(ConditionOperator conditionOperator, object value, object compareValue, bool caseSensitive)
		{
			Regex regEx = null;
			string regExPattern = null;
			// This overload has no per-instance state, so it passes local variables as the cache.
			// A compiled Regex is therefore discarded after each call.
			RegexOptions cachedRegExOptions = caseSensitive ? RegexOptions.IgnoreCase : RegexOptions.None;
            return OperatorCondition.EvaluateMatchHelper(conditionOperator, value, compareValue, caseSensitive, ref regEx, ref regExPattern, ref cachedRegExOptions);
		}

		internal static bool EvaluateMatchHelper( ConditionOperator conditionOperator, object value, object compareValue, bool caseSensitive,
			ref Regex cachedRegEx, ref string cachedRegExPattern, ref RegexOptions cachedRegExOptions )
		{
            object conditionValue = value;
			object condVal2 = compareValue;
            bool returnVal = false;

            switch ( conditionOperator )
            {
				// Compare disparate types of numbers (int with decimal, 
				// double with int, etc...), and also disparate types of dates 
				// (DateTime with TimeSpan), and disparate types (int with double). 
				//
				case ConditionOperator.Equals:
					// Two nulls count as equal here; when only one side is null, the outcome is
					// whatever DefaultCompare returns for that pair.
					returnVal = null != conditionValue || null != condVal2 ?
						Utilities.DefaultCompare(conditionValue, condVal2, !caseSensitive) == 0 : true;
					break;
				case ConditionOperator.NotEquals:
					// Each negated operator is defined as the logical inverse of its positive form
					// and passes the same cache references down. This means that when the positive
					// form returns false for a null input, the negated form returns true.
					returnVal = !EvaluateMatchHelper(ConditionOperator.Equals, conditionValue, condVal2, caseSensitive, ref cachedRegEx, ref cachedRegExPattern, ref cachedRegExOptions);
					break;
				case ConditionOperator.LessThan:
					returnVal = Utilities.DefaultCompare(conditionValue, condVal2, !caseSensitive) < 0;
					break;
				case ConditionOperator.LessThanOrEqualTo:
					returnVal = Utilities.DefaultCompare(conditionValue, condVal2, !caseSensitive) <= 0;
					break;
				case ConditionOperator.GreaterThan:
					returnVal = Utilities.DefaultCompare(conditionValue, condVal2, !caseSensitive) > 0;
					break;
				case ConditionOperator.GreaterThanOrEqualTo:
					returnVal = Utilities.DefaultCompare(conditionValue, condVal2, !caseSensitive) >= 0;
					break;
				case ConditionOperator.Like:
					// Both sides are lowered with the current culture before StrLike is called, so
					// case-insensitive matching depends on the culture's lowercase rules as well
					// as on the flag passed to StrLike.
					string like1 = ConvertToString(conditionValue, !caseSensitive);
					string like2 = ConvertToString(condVal2, !caseSensitive);
					// Any exception from StrLike, for example one raised by a malformed wildcard
					// pattern, is reported as no match rather than propagated.
					try
					{
						returnVal = null != like1 && null != like2 ? Utilities.StrLike(like1, like2, !caseSensitive) : false;
					}
					catch (Exception)
					{
						returnVal = false;
					}
					break;
				case ConditionOperator.Match:
					if (null != conditionValue && null != condVal2)
					{
						// A Regex supplied directly as the compare value is used as it is, so its
						// own options apply and the cache is neither read nor updated.
						Regex rex = condVal2 as Regex;
						if (null == rex)
						{
							string pattern = ConvertToString(condVal2, false);
							if (null != pattern)
							{
								// ExplicitCapture is always set because only IsMatch is used and
								// unnamed groups would be captured for nothing; IgnoreCase is
								// added only for case-insensitive comparisons.
								RegexOptions regOptions = RegexOptions.ExplicitCapture;
								if (!caseSensitive)
									regOptions |= RegexOptions.IgnoreCase;

								// The compiled Regex is reused only when the pattern text and the
								// options both equal the cached ones, so toggling case sensitivity
								// or editing the pattern forces a new Regex to be built. The
								// pattern is used as given, with IgnoreCase handling case,
								// so the cache key is the original text.
								if (null != cachedRegEx && cachedRegExPattern == pattern && cachedRegExOptions == regOptions)
									rex = cachedRegEx;
								else
								{
									try
									{
										rex = new Regex(pattern, regOptions);
									}
									catch (Exception) { returnVal = false; }

									// The cache is overwritten even when construction threw, in
									// which case rex is null and the stored pattern and options
									// point to no Regex. The null check on cachedRegEx above keeps
									// that entry from being reused.
									cachedRegEx = rex;
									cachedRegExPattern = pattern;
									cachedRegExOptions = regOptions;
								}
							}
						}

						if (null != rex)
						{
							string matchStr = ConvertToString(conditionValue, !caseSensitive);
							returnVal = null != matchStr ? rex.IsMatch(matchStr) : false;
						}
					}
					break;
				case ConditionOperator.NotLike:
					returnVal = !EvaluateMatchHelper(ConditionOperator.Like, conditionValue, condVal2, caseSensitive, ref cachedRegEx, ref cachedRegExPattern, ref cachedRegExOptions);
					break;
				case ConditionOperator.DoesNotMatch:
					returnVal = !EvaluateMatchHelper(ConditionOperator.Match, conditionValue, condVal2, caseSensitive, ref cachedRegEx, ref cachedRegExPattern, ref cachedRegExOptions);
					break;
				case ConditionOperator.StartsWith:
                    {
                        string str1 = ConvertToString(conditionValue, !caseSensitive);
                        string str2 = ConvertToString(condVal2, !caseSensitive);

					// A value shorter than the prefix is rejected before the comparison, because
					// string.Compare with a length would otherwise compare only the shorter
					// string.
					if ( str1 != null && str2 != null && str1.Length >= str2.Length )
						returnVal = string.Compare(str1, 0, str2, 0, str2.Length, !caseSensitive, System.Globalization.CultureInfo.CurrentCulture) == 0;

					break;
                    }
				case ConditionOperator.DoesNotStartWith:
					returnVal = !EvaluateMatchHelper(ConditionOperator.StartsWith, conditionValue, condVal2, caseSensitive, ref cachedRegEx, ref cachedRegExPattern, ref cachedRegExOptions);
					break;
				case ConditionOperator.EndsWith:
                    {
                        string str = ConvertToString(conditionValue, !caseSensitive);
                        string checkStr = ConvertToString(condVal2, !caseSensitive);

                        if (str != null && checkStr != null)
                            returnVal = str.EndsWith(checkStr);
                        break;
                    }
				case ConditionOperator.DoesNotEndWith:
					returnVal = !EvaluateMatchHelper(ConditionOperator.EndsWith, conditionValue, condVal2, caseSensitive, ref cachedRegEx, ref cachedRegExPattern, ref cachedRegExOptions);
					break;
				case ConditionOperator.Contains:
                    {
                        string str1 = ConvertToString(conditionValue, !caseSensitive);
                        string str2 = ConvertToString(condVal2, !caseSensitive);

                        if (str1 != null && str2 != null)
                            returnVal = str1.IndexOf(str2) >= 0;
					break;
                    }
				case ConditionOperator.DoesNotContain:
					returnVal = !EvaluateMatchHelper(ConditionOperator.Contains, conditionValue, condVal2, caseSensitive, ref cachedRegEx, ref cachedRegExPattern, ref cachedRegExOptions);
					break;
				case ConditionOperator.IsNullOrEmpty:
					// IsNullOrEmpty ignores the compare value and returns directly. A value whose
					// ToString is empty, such as an empty string, also counts as empty.
					return value == null || value == System.DBNull.Value || string.IsNullOrEmpty(value.ToString());
					
            }

            // An operator not handled above falls through and returns false.
            return returnVal;
        }


		private bool EvaluateMatch(ConditionOperator conditionOperator, object val1, object val2)
		{
			return EvaluateMatchHelper(conditionOperator, val1, val2, this.IsCaseSensitive, ref this.cachedRegEx, ref this.cachedRegExPattern, ref this.cachedRegExOptions);
		}
		#endregion //EvaluateMatchHelper

		#region Initialize

		/// <summary>
		/// Sets the fields directly, so PropertyChanged is not raised and the regex cache is left
		/// as it is.
		/// </summary>
		internal void Initialize(ConditionOperator conditionOperator, object compareValue)
		{
			this.conditionOperator = conditionOperator;
			this.compareValue = compareValue;
		}

		#endregion //Initialize

		#region ShouldSerializeCompareValue

		/// <summary>
		/// Determines if the CompareValue property should be serialized.
		/// </summary>
		/// <returns>True if the CompareValue has a value; otherwise false.</returns>
		protected bool ShouldSerializeCompareValue()
		{
			return this.CompareValue != null;
		}

		#endregion //ShouldSerializeCompareValue

		#region ShouldSerializeConditionOperator

		/// <summary>
		/// Determines if the ConditionOperator property should be serialized.
		/// </summary>
		/// <returns>True if the ConditionOperator is different from its default value; otherwise false.</returns>
		protected bool ShouldSerializeConditionOperator()
		{
			return DefaultConditionOperator != this.ConditionOperator;
		}

		#endregion //ShouldSerializeConditionOperator

		#region ShouldSerializeIsCaseSensitive

		/// <summary>
		/// Determines if the IsCaseSensitive property should be serialized.
		/// </summary>
		/// <returns>True if the IsCaseSensitive property is false; otherwise false.</returns>
		protected bool ShouldSerializeIsCaseSensitive()
		{
			// Only false is written, because true is the default that deserialization and the
			// field initializer both restore.
			return !this.IsCaseSensitive;
		}

		#endregion //ShouldSerializeIsCaseSensitive		
		
		#endregion // Private/Internal Methods

		#region Internal Methods

		// Added FirePropertyChanged method so the designer serializer would serialize
		// on property changes.
		//
		#region FirePropertyChanged

		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		protected void FirePropertyChanged( )
		{
			if ( null != this.PropertyChanged )
				this.PropertyChanged( this, EventArgs.Empty );
		}

		#endregion // FirePropertyChanged

		#endregion // Internal Methods

		#endregion // Methods

		#region ICondition Members

		/// <summary>
		/// Occurs when a property of the condition changes.
		/// </summary>
		public event EventHandler PropertyChanged;

		/// <summary>
        /// Indicates whether the passed in object (value), matches the criteria specified by the criteria object.
        /// </summary>
        /// <remarks>
        /// <p class="body">When the matching operation is performed, an object with the bound value from the data source is used in the comparison. Currently 
        /// it is only possible to create a compare proxy that is an instance of System.String. However, comparisons can be done against a 
        /// number of standard data types. Therefore it is necessary to verify the type of the <i>value</i> parameter - the object to check.</p>
        /// </remarks>
        /// <param name="value">The object to check - generally it is a reference to the bound cell value.</param>
        /// <param name="contextProvider">An object that provides context for the operator.</param>
        /// <returns>Returns true if the value is matched based on the criteria established in the <see cref="ICondition" /> object.</returns>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            // The context provider is not used for operator comparisons.
            return this.EvaluateMatchAsCompatibleTypes(value, this.compareValue);
        }

        #region Clone

        /// <summary>
        /// Creates a new instance of the condition with the same state.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
		public object Clone()
		{
			// The compare value is deep-copied only when it implements ICloneable. Otherwise the
			// clone and the original share the same compare-value instance.
			OperatorCondition newCondition = new OperatorCondition(this.ConditionOperator, this.CompareValue is System.ICloneable == true ? ((ICloneable)this.CompareValue).Clone() : this.CompareValue);
			
			// Copy over the IsCaseSensitive flag.
			//
			newCondition.IsCaseSensitive = this.IsCaseSensitive;
			return newCondition;
		}
		#endregion //Clone


		#endregion

		#region ISerializable Members

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each property is written only when it differs from the default the deserializing
			// constructor assumes. This keeps the two methods consistent.
			if (this.ShouldSerializeCompareValue())
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "CompareValue", this.CompareValue);

			if (this.ShouldSerializeConditionOperator())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ConditionOperator", this.ConditionOperator);

			if (this.ShouldSerializeIsCaseSensitive())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "IsCaseSensitive", this.IsCaseSensitive);
		}

		#endregion

		#region OperatorConditionTypeConverter

		/// <summary>
		/// A type converter for the operator condition.
		/// </summary>
		public class OperatorConditionTypeConverter : TypeConverter
		{
			/// <summary>
			/// Indicates whether the specified object can be converted to the specified type.
			/// </summary>
			/// <param name="context">Describes the context information of a type.</param>
			/// <param name="destinationType">The System.Type to test for conversion capability.</param>
			/// <returns>true if the value can be converted, false otherwise.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value to the specified destination type.
			/// </summary>
			/// <param name="context">Describes the context information of a type.</param>
			/// <param name="culture">A CultureInfo.</param>
			/// <param name="value">The value being converted.</param>
			/// <param name="destinationType">The System.Type to convert the value to.</param>
			/// <returns>The converted object.</returns>
			/// <exception cref="T:System.ArgumentNullException"><paramref name="destinationType" /> is null.</exception>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
			{
				if (destinationType == null)
					throw new System.ArgumentNullException("destinationType");

				if (destinationType == typeof(InstanceDescriptor) && value is OperatorCondition)
				{
					OperatorCondition condition = value as OperatorCondition;
					// The four-argument constructor is looked up because it is the only one that
					// carries the compare type for designer-generated code.
					ConstructorInfo constructor = typeof(OperatorCondition).GetConstructor(new Type[] { typeof(ConditionOperator), typeof(object), typeof(bool), typeof(Type) });

					if (constructor != null)
					{
						object conditionValue = condition.CompareValue;
						// A null compare value is described with typeof(object), because there is
						// no runtime type to record.
						Type compareType = conditionValue == null ? typeof(object) : conditionValue.GetType();
						// The final true marks the descriptor as complete, so the designer emits
						// only this constructor call and sets no properties afterward.
						return new InstanceDescriptor(constructor, new object[] { condition.ConditionOperator, conditionValue, condition.IsCaseSensitive, compareType }, true);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion //OperatorConditionTypeConverter

	}

    /// <summary>
    /// Condition that uses a formula to decide whether a cell matches the conditional format.
    /// </summary>
    [TypeConverter(typeof(FormulaCondition.FormulaConditionTypeConverter))]
    [Serializable]
    public class FormulaCondition : ICondition, ICloneable, ISerializable
    {
        #region Private Classes

        private class FormulaConditionReferenceProvider : Infragistics.Win.CalcEngine.RefBase
        {
            private Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider;
            private IConditionContextProvider lastContextProvider;
            private Infragistics.Win.CalcEngine.UltraCalcValue formulaCompareValue;


            public FormulaConditionReferenceProvider(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider)
            {
                this.formulaProvider = formulaProvider;
            }

            #region ContextProvider

            public IConditionContextProvider ContextProvider
            {
                get { return this.lastContextProvider; }
                set { this.lastContextProvider = value; }
            }

            #endregion //ContextProvider

            #region FormulaProvider
            /// <summary>
            /// Returns the original formula provider
            /// </summary>
            public Infragistics.Win.CalcEngine.IFormulaProvider FormulaProvider
            {
                get { return this.formulaProvider; }
            }

            #endregion

            #region AbsoluteName

            public override string AbsoluteName
            {
                get { return string.Format("{0}{1}/{2}", "//", "FormulaCondition", ElementName); }
            }

            #endregion //AbsoluteName

            #region BaseParent

            public override Infragistics.Win.CalcEngine.RefBase BaseParent
            {
                // Returning null means that relative references cannot walk up from this object.
                get
                {
                    //We don't need to support relative references off of this object
                    return null;
                }
            }

            #endregion //BaseParent

            #region BuildReference

            protected override Infragistics.Win.CalcEngine.IUltraCalcReference BuildReference(Infragistics.Win.CalcEngine.RefParser buildRP, bool forceDataRef)
            {
                //Look for the standard CondtionalItemValue
                string refName = buildRP.ToString();
                // A name matching ConditionValue, either bare or in absolute form, ignoring case,
                // resolves to this provider.
                if (0 == string.Compare(refName, ElementName, true) ||
                    0 == string.Compare(refName, AbsoluteName, true))
                {
                    return this;
                }

                IEnumerator n = buildRP.GetEnumerator();
                if (buildRP.IsFullyQualified && n.MoveNext())
                {
                    Infragistics.Win.CalcEngine.RefTuple root = (Infragistics.Win.CalcEngine.RefTuple)n.Current;

                    // Fully qualified references whose root is not ConditionValue are handed to
                    // the calc manager.
                    if (this.FormulaProvider != null && this.FormulaProvider.CalcManager != null &&
                        string.Compare(this.ElementName, root.Name, true) != 0)
                        return this.FormulaProvider.CalcManager.GetReference(buildRP.ToString());
                }

                // If this is not our indirect element name then try to create a direct reference
                // from the parent provider
                Infragistics.Win.CalcEngine.IUltraCalcReference reference = this.FormulaProvider.Reference.CreateReference(buildRP.ToString());

                // If we found one then return it
                if (!(reference is Infragistics.Win.CalcEngine.UltraCalcException))
                    return reference;

                return this.RefLoop(this, n, forceDataRef);
            }

            #endregion //BuildReference

            #region CreateReference

            public override Infragistics.Win.CalcEngine.IUltraCalcReference CreateReference(string inReference)
            {
                if ( 0 == string.Compare( inReference, this.AbsoluteName, true ) )
                    return this;

                return base.CreateReference(inReference);
            }

            #endregion //CreateReference

            #region ElementName

            public override string ElementName
            {
                get { return "ConditionValue"; }
            }

            #endregion //ElementName

            #region FindAll

            public override Infragistics.Win.CalcEngine.IUltraCalcReference FindAll(string name)
            {
                return this.FindItem(name);
            }

            #endregion //FindAll

            #region FindItem

            public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(string name)
            {
				if ( name == this.ElementName )
					return this;

				if ( null != this.formulaProvider && 
					this.formulaProvider.Reference is Infragistics.Win.CalcEngine.RefBase )
				{
					Infragistics.Win.CalcEngine.RefBase refBase = (Infragistics.Win.CalcEngine.RefBase)this.formulaProvider.Reference;
					return refBase.FindItem( name );
				}
				return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name);
            }

            public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(string name, int index, bool isRelative)
            {
                if (name == this.ElementName)
                    return this;

                // Try to resolve it using our formula provider reference
                // (it could evaluate other column names so we will want
                // to give it the reference which can evaluate them)
                //
				if (null != this.formulaProvider && 
					this.formulaProvider.Reference is Infragistics.Win.CalcEngine.RefBase)
				{
					Infragistics.Win.CalcEngine.RefBase refBase = (Infragistics.Win.CalcEngine.RefBase)this.formulaProvider.Reference;
					return refBase.FindItem( name, index, isRelative );
				}
				return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name);
            }

            public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(string name, string index)
            {
				if ( name == this.ElementName )
					return this;

				if ( null != this.formulaProvider && 
					this.formulaProvider.Reference is Infragistics.Win.CalcEngine.RefBase )
				{
					Infragistics.Win.CalcEngine.RefBase refBase = (Infragistics.Win.CalcEngine.RefBase)this.formulaProvider.Reference;
					return refBase.FindItem( name, index );
				}
				return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name);
            }

            #endregion //FindItem

            #region FindRoot

            protected override Infragistics.Win.CalcEngine.RefBase FindRoot()
            {
                return this;
            }

            #endregion //FindRoot

            #region FindSummaryItem

            public override Infragistics.Win.CalcEngine.IUltraCalcReference FindSummaryItem(string name)
            {
                if (null != this.formulaProvider &&
                    this.formulaProvider.Reference is Infragistics.Win.CalcEngine.RefBase)
                {
                    Infragistics.Win.CalcEngine.RefBase refBase = (Infragistics.Win.CalcEngine.RefBase)this.formulaProvider.Reference;
                    return refBase.FindSummaryItem(name);
                }
                return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name);
            }

            #endregion //FindSummaryItem

            #region ResolveReference

            public override Infragistics.Win.CalcEngine.IUltraCalcReference ResolveReference(Infragistics.Win.CalcEngine.IUltraCalcReference inReference, Infragistics.Win.CalcEngine.ResolveReferenceType referenceType)
            {
                // Check if the reference we are resolving is contained within the context
                // provider (and the Context is an IFormulaProviderEx. This way we can break 
                // the circular reference issue between rows
                //
                if (inReference.Context is Infragistics.Win.CalcEngine.IFormulaProviderEx && this.ContextProvider != null && this.ContextProvider.Context != null)
                {
                    Infragistics.Win.CalcEngine.IFormulaProviderEx provider = (Infragistics.Win.CalcEngine.IFormulaProviderEx)inReference.Context;
                    Infragistics.Win.CalcEngine.IUltraCalcReference context = provider.GetReferenceFromContext(this.ContextProvider.Context);

                    // The context could be null so make sure we have one first
                    if (context != null)
                        return context.ResolveReference(inReference, referenceType);
                }

                return base.ResolveReference(inReference, referenceType);
            }

            #endregion //ResolveReference

            #region Value

            public override Infragistics.Win.CalcEngine.UltraCalcValue Value
            {
                get { return this.formulaCompareValue; }
                set
                {
                    if (this.formulaCompareValue != value)
                    {
                        this.formulaCompareValue = value;
                    }
                }
            }

            #endregion //Value
        }
        #endregion //Private Classes

        #region Variables

        // Member variable to cache the reference provider.
        //
        private FormulaCondition.FormulaConditionReferenceProvider refProvider;

        private Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider;
        private Infragistics.Win.CalcEngine.IUltraCalcFormula compiledFormula;
        private bool haveCompiledFormula;
        private string formula;

		#endregion //Variables

		#region Constructor

        /// <summary>
        /// Initializes a new <see cref="FormulaCondition"/>
        /// </summary>
        public FormulaCondition(Infragistics.Win.CalcEngine.IFormulaProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            this.formulaProvider = provider;

            // Create a reference provider specifically for the FormulaCondition that overrides
            // some RefBase members in order to be able to resolve the condition value reference.
            //
            this.refProvider = new FormulaCondition.FormulaConditionReferenceProvider(provider);
        }

        /// <summary>
        /// Initializes a new <see cref="FormulaCondition"/> with a specific formula
        /// </summary>
        /// <param name="provider">Provider of the formula to be compiled</param>
        /// <param name="formula">Formula to be compiled</param>
        public FormulaCondition(Infragistics.Win.CalcEngine.IFormulaProvider provider, string formula)
            : this(provider)
        {
            this.formula = formula;
        }

        #endregion

        /// <summary>
        /// Initializes a new <see cref="FormulaCondition"/> 
        /// </summary>
        /// <param name="formula">formula</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FormulaCondition(string formula)
        {
            // This constructor leaves formulaProvider and refProvider null. It exists so that
            // designer code can recreate the condition from its formula alone.
            this.Formula = formula;
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        protected FormulaCondition(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator siE = info.GetEnumerator();
            while (siE.MoveNext())
            {
                SerializationEntry e = siE.Current;
                switch (e.Name)
                {
                    case "Formula":
                        // A null deserialized value would make ToString throw, but
                        // ShouldSerializeFormula writes the entry only for a non-empty formula.
                        string value = Infragistics.Shared.Serialization.Utils.DeserializeProperty(e, typeof(string), null).ToString();
                        this.Formula = value;
                        break;
                }
            }
        }

		#region Properties

		/// <summary>
		/// Returns/sets the formula used in determining the match
		/// </summary>
        public string Formula
        {
            get { return this.formula; }

            set
            {
                if (this.formula != value)
                {
                    this.formula = value;
                    this.haveCompiledFormula = false;
                    this.FirePropertyChanged();
                }
            }
        }

        /// <summary>
		/// Returns/sets the formula provider used for compiling the formula
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public Infragistics.Win.CalcEngine.IFormulaProvider FormulaProvider
        {
            get { return this.formulaProvider; }

            set
            {
                if (this.formulaProvider != value)
                {
                    this.formulaProvider = value;
                    this.haveCompiledFormula = false;

                    // Recreate the reference provider if the provider was changed.
                    //
                    this.refProvider = new FormulaCondition.FormulaConditionReferenceProvider(this.formulaProvider);

                    this.FirePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Returns an object that acts as the reference provider (i.e. providing references to other operators)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public Infragistics.Win.CalcEngine.RefBase ReferenceProvider
        {
            // Return the local reference provider that overrides some of the RefBase methods to 
            // resolve the reference to the match value.
            //
            get { return this.refProvider; }
        }

        #endregion //Properties

		#region Methods

		#region Private/Internal Methods

		#region ShouldSerializeFormula

		/// <summary>
		/// Determines if the Formula property should be serialized.
		/// </summary>
		/// <returns>True if the Formula has a value; otherwise false.</returns>
        protected bool ShouldSerializeFormula()
        {
            return this.Formula != null && this.Formula.Length > 0;
        }

		#endregion //ShouldSerializeFormula

		#endregion //Private/Internal Methods

		#region Internal Methods

        #region FirePropertyChanged

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void FirePropertyChanged()
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, System.EventArgs.Empty);
        }

        #endregion //FirePropertyChanged

		#endregion // Internal Methods

		#endregion // Methods
		
		#region ICondition Members

        /// <summary>
        /// Occurs when a property of the condition changes.
        /// </summary>
        public event EventHandler PropertyChanged;

        #region Clone

        /// <summary>
        /// Creates a new instance of the condition with the same state.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
        public object Clone()
        {
            FormulaCondition clone;
            if (this.formulaProvider == null)
                clone = new FormulaCondition(this.Formula);
            else
                clone = new FormulaCondition(this.formulaProvider, this.formula);

            // Copy over the private reference provider.
            // 
            clone.refProvider = this.refProvider;
            return clone;
        }

        #endregion

        #region Matches

        /// <summary>
        /// Indicates whether the passed in object (value), matches the criteria specified by the criteria object.
        /// </summary>
        /// <remarks>
        /// <p class="body">When the matching operation is performed, an object with the bound value from the data source is used in the comparison. Currently 
        /// it is only possible to create a compare proxy that is an instance of System.String. However, comparisons can be done against a 
        /// number of standard data types. Therefore it is necessary to verify the type of the <i>value</i> parameter - the object to check.</p>
        /// </remarks>
        /// <param name="value">The object to check - generally it is a reference to the bound cell value.</param>
        /// <param name="contextProvider">An object that provides context for the operator.</param>
        /// <returns>Returns true if the value is matched based on the criteria established in the <see cref="ICondition" /> object.</returns>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            // Without a provider or a calc manager nothing can be compiled, so the condition never
            // matches. This applies to instances built from the formula-only constructor until
            // FormulaProvider is set.
            if (this.formulaProvider != null && this.formulaProvider.CalcManager != null)
            {
                // The formula is compiled lazily, on first use and again after Formula or
                // FormulaProvider changes clear haveCompiledFormula.
                if (!this.haveCompiledFormula || this.compiledFormula == null)
                {
                    this.compiledFormula = this.formulaProvider.CalcManager.CompileFormula(this.refProvider, this.formula);
                    this.haveCompiledFormula = true;
                }

                // Make sure we always create a value in the reference provider. This is needed since
                // the formulas can be applied to different rows.
                // 
                if (this.refProvider.Value == null || ( null != this.refProvider.Value && this.refProvider.Value.Value != value ) )
                    this.refProvider.Value = new CalcEngine.UltraCalcValue(value);

                // The context is stored before evaluation because ResolveReference reads it to
                // resolve references against the current row.
                this.refProvider.ContextProvider = contextProvider;

                Infragistics.Win.CalcEngine.UltraCalcValue result = this.compiledFormula.Evaluate(this.refProvider);
                // A formula that does not produce a boolean is treated as no match.
                if (result.IsBoolean)
                    return result.ToBoolean();
            }

            return false;
        }

        #endregion //Matches

		#endregion

        #region ISerializable Members

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeFormula())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Formula", this.Formula);
        }

        #endregion

        #region FormulaConditionTypeConverter

        /// <summary>
        /// A type converter for the formula condition.
        /// </summary>
		public class FormulaConditionTypeConverter : TypeConverter
		{
            /// <summary>
			/// Indicates whether the specified object can be converted to the specified type.
			/// </summary>
			/// <param name="context">Describes the context information of a type.</param>
			/// <param name="destinationType">The System.Type to test for conversion capability.</param>
			/// <returns>true if the value can be converted, false otherwise.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value to the specified destination type.
			/// </summary>
			/// <param name="context">Describes the context information of a type.</param>
			/// <param name="culture">A CultureInfo.</param>
			/// <param name="value">The value being converted.</param>
			/// <param name="destinationType">The System.Type to convert the value to.</param>
			/// <returns>The converted object.</returns>
			/// <exception cref="T:System.ArgumentNullException"><paramref name="destinationType" /> is null.</exception>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
			{
				if (destinationType == null)
					throw new System.ArgumentNullException("destinationType");

				if (destinationType == typeof(InstanceDescriptor) && value is FormulaCondition)
				{
					FormulaCondition condition = value as FormulaCondition;
					// Only the formula is emitted for designer code, so the formula provider has
					// to be assigned again after the designer code runs.
					ConstructorInfo constructor = typeof(FormulaCondition).GetConstructor(new Type[] { typeof(string) });
					
					if (constructor != null)
						return new InstanceDescriptor(constructor, new object[] { condition.Formula });
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
        #endregion //FormulaConditionTypeConverter
    }

	/// <summary>
	/// A condition that matches when the condition it contains does not match.
	/// </summary>
	[TypeConverter(typeof(Infragistics.Win.ComplementCondition.ComplementConditionTypeConverter))]
	[Serializable]
	public class ComplementCondition
		: ICondition, ICloneable, ISerializable
	{
		#region Member Variables

		private ICondition conditionToComplement;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructs a new ComplementCondition object.
		/// </summary>
		public ComplementCondition()
		{
		}

		/// <summary>
		/// Constructs a new ComplementCondition object initialized with a ICondition object.
		/// </summary>
		/// <param name="condition">The condition to complement.</param>
		public ComplementCondition(ICondition condition)
			: this()
		{
			this.conditionToComplement = condition;
		}

		/// <summary>
		/// Serialization ctor
		/// </summary>
		protected ComplementCondition(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator siE = info.GetEnumerator();
			while (siE.MoveNext())
			{
				SerializationEntry e = siE.Current;
				if (e.Name == "Condition")
				{
					// An entry that does not deserialize to an ICondition leaves the complement
					// empty.
					ICondition value = Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty(e) as ICondition;
					this.conditionToComplement = value;
				}
			}
		}
		#endregion		

		#region ICondition Members
		
		/// <summary>
		/// Determines whether the condition contained in this complement condition is matched.
		/// If not, it returns true.
		/// </summary>
		/// <param name="value">The object to check.</param>
		/// <param name="contextProvider">An object that provides context for the condition.</param>
		/// <returns>True if the contained condition does not match; false if it matches or there is no contained condition.</returns>
        public bool Matches(object value, IConditionContextProvider contextProvider)
		{
			// An empty complement never matches; it does not invert to true.
			if (this.conditionToComplement == null)
				return false;

            return !this.conditionToComplement.Matches(value, contextProvider);
		}
		#endregion		

		#region Properties

		#region Condition
		/// <summary>
		/// Gets/Sets the condition instance that this class complements
		/// </summary>
		public ICondition Condition
		{
			get { return this.conditionToComplement; }
			set
			{
				if (conditionToComplement != value)
				{
					conditionToComplement = value;
					if (this.PropertyChanged != null)
						this.PropertyChanged(this, System.EventArgs.Empty);
				}
			}
		} 
		#endregion
		#endregion

		#region Methods
		#region Private/Internal methods

		#region ShouldSerializeCondition

		/// <summary>
		/// Determines if the Condition property should be serialized.
		/// </summary>
		/// <returns>True if the Condition has a value; otherwise false.</returns>
		protected bool ShouldSerializeCondition()
		{
			return conditionToComplement != null;
		}

		#endregion //ShouldSerializeCondition

		#endregion
		#endregion

		#region ICondition Members

		/// <summary>
		/// Occurs when a property of the condition changes.
		/// </summary>
		public event System.EventHandler PropertyChanged;

		#endregion

		#region ICloneable Members

        /// <summary>
        /// Creates a new instance of the condition with the same state.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
		public object Clone()
		{
			ComplementCondition clone;
			if (this.Condition != null)
			{
				// The inner condition is cloned so that the copy does not share state with the
				// original. A condition whose Clone result is not an ICondition leaves the copy
				// empty.
				clone = new ComplementCondition(this.Condition.Clone() as ICondition);
			}
			else
				clone = new ComplementCondition();

			return clone;
		}
		#endregion

        #region ISerializable Members
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.ShouldSerializeCondition())
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "Condition", this.Condition);
		}
        #endregion

		#region ComplementConditionTypeConverter
        /// <summary>
        /// A type converter for the complement condition.
        /// </summary>
		public class ComplementConditionTypeConverter : TypeConverter
		{
			/// <summary>
			/// Indicates whether the specified object can be converted to the specified type.
			/// </summary>
			/// <param name="context">Describes the context information of a type.</param>
			/// <param name="destinationType">The System.Type to test for conversion capability.</param>
			/// <returns>true if the value can be converted, false otherwise.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value to the specified destination type.
			/// </summary>
			/// <param name="context">Describes the context information of a type.</param>
			/// <param name="culture">A CultureInfo.</param>
			/// <param name="value">The value being converted.</param>
			/// <param name="destinationType">The System.Type to convert the value to.</param>
			/// <returns>The converted object.</returns>
			/// <exception cref="T:System.ArgumentNullException"><paramref name="destinationType" /> is null.</exception>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
			{
				if (destinationType == null)
					throw new System.ArgumentNullException("destinationType");

				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ComplementCondition)
				{
					ComplementCondition condition = value as ComplementCondition;
					System.Reflection.ConstructorInfo constructor = typeof(ComplementCondition).GetConstructor(new Type[] { typeof(ICondition) });

					if (constructor != null)
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, new object[] { condition.Condition });
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion //ComplementConditionTypeConverter
	}
}
