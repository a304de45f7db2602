/*
 * Holds a style color val attribute in one of three forms, tried in order: an unsigned integer, an
 * ST_StyleColorEnum member, or the raw text. ParseInternal sets exactly one property, and
 * ToXLSXInternal writes back the first non-null one in the same order.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region ST_StyleColorVal Class

	internal class ST_StyleColorVal
	{
		#region Properties

		#region Value1

		private uint? _value1;

		public uint? Value1
		{
			get { return _value1; }
			set { _value1 = value; }
		}

		#endregion //Value1

		#region Value2

		private ST_StyleColorEnum? _value2;

		public ST_StyleColorEnum? Value2
		{
			get { return _value2; }
			set { _value2 = value; }
		}

		#endregion //Value2

		#region Value3

		private string _value3;

		public string Value3
		{
			get { return _value3; }
			set { _value3 = value; }
		}

		#endregion //Value3

		#endregion //Properties

		#region Methods

		#region Parse

		internal static ST_StyleColorVal Parse(string attributeValue)
		{
			return ParseInternal(attributeValue);
		}

		#endregion //Parse

		#region ToXLSX

		internal string ToXLSX()
		{
			return ToXLSXInternal();
		}

		#endregion //ToXLSX

		#region ParseInternal

		internal static ST_StyleColorVal ParseInternal(string attributeValue)
		{
			ST_StyleColorVal result = new ST_StyleColorVal();

			uint value1;
			// NumberStyles.Integer admits surrounding whitespace and a sign, but negative or
			// out-of-range numbers fail for uint. For example, "42" gives Value1 = 42, while "-1"
			// falls through to the enum attempt.
			if (uint.TryParse(attributeValue, System.Globalization.NumberStyles.Integer, null, out value1))
				result.Value1 = value1;
			else
			{
				ST_StyleColorEnum value2;
				// The match is case-insensitive; anything still unmatched, including null, is kept
				// as-is in Value3.
				if (Enum.TryParse<ST_StyleColorEnum>(attributeValue, true, out value2))
					result.Value2 = value2;
				else
					result.Value3 = attributeValue;
			}
			
			return result;
		}

		#endregion //ParseInternal

		#region ToXLSXInternal

		internal string ToXLSXInternal()
		{
			// Numbers are formatted with the invariant culture so the output does not vary by
			// locale.
			if (this.Value1 != null)
				return this.Value1.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

			if (this.Value2 != null)
				return this.Value2.Value.ToString();

			// Null when no form was set.
			return this.Value3;
		}

		#endregion //ToXLSXInternal

		#endregion //Methods
	}

	#endregion //ST_StyleColorVal Class
}
