/*
 * Holds a color style method attribute value that is either a known ST_ColorStyleMethodEnum member
 * or, failing that, the raw text. Parse fills exactly one of the two properties, and ToXLSX writes
 * back whichever is set, preferring the enum.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region ST_ColorStyleMethod Class

	internal class ST_ColorStyleMethod
	{
		#region Properties

		#region Value1

		/// <summary>
		/// Set when the text matched an enum member; Value2 is then null.
		/// </summary>
		private ST_ColorStyleMethodEnum? _value1;

		public ST_ColorStyleMethodEnum? Value1
		{
			get { return _value1; }
			set { _value1 = value; }
		}

		#endregion //Value1

		#region Value2

		private string _value2;

		public string Value2
		{
			get { return _value2; }
			set { _value2 = value; }
		}

		#endregion //Value2

		#endregion //Properties

		#region Methods

		#region Parse

		internal static ST_ColorStyleMethod Parse(string attributeValue)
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

		internal static ST_ColorStyleMethod ParseInternal(string attributeValue)
		{
			ST_ColorStyleMethod result = new ST_ColorStyleMethod();

			ST_ColorStyleMethodEnum value1;
			// Matching ignores case, so input that differs only in case still lands in Value1, and
			// ToXLSX then writes the member's declared spelling rather than the original text.
			if (Enum.TryParse<ST_ColorStyleMethodEnum>(attributeValue, true, out value1))
				result.Value1 = value1;
			else
				result.Value2 = attributeValue;

			return result;
		}

		#endregion //ParseInternal

		#region ToXLSXInternal

		internal string ToXLSXInternal()
		{
			// With neither property set, this returns null.
			if (this.Value1 == null)
				return this.Value2;

			return this.Value1.Value.ToString();
		}

		#endregion //ToXLSXInternal

		#endregion //Methods
	}

	#endregion //ST_ColorStyleMethod Class
}
