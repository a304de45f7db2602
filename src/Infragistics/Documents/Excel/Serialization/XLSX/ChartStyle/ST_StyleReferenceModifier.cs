/*
 * Holds one style reference modifier token as either an ST_StyleReferenceModifierEnum member or
 * the unmatched raw text. ParseInternal fills one of the two, and ToXLSXInternal returns the enum
 * name when set, else the text. ST_StyleReferenceModifierList applies both methods to each item of
 * its list.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region ST_StyleReferenceModifier Class

	internal class ST_StyleReferenceModifier
	{
		#region Properties

		#region Value1

		private ST_StyleReferenceModifierEnum? _value1;

		public ST_StyleReferenceModifierEnum? Value1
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

		internal static ST_StyleReferenceModifier Parse(string attributeValue)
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

		internal static ST_StyleReferenceModifier ParseInternal(string attributeValue)
		{
			ST_StyleReferenceModifier result = new ST_StyleReferenceModifier();

			ST_StyleReferenceModifierEnum value1;
			// The match is case-insensitive; on failure the text, null included, is kept in
			// Value2.
			if (Enum.TryParse<ST_StyleReferenceModifierEnum>(attributeValue, true, out value1))
				result.Value1 = value1;
			else
				result.Value2 = attributeValue;

			return result;
		}

		#endregion //ParseInternal

		#region ToXLSXInternal

		internal string ToXLSXInternal()
		{
			// Written by member name, so case follows the enum declaration; with neither value
			// set, the result is null.
			if (this.Value1 != null)
				return this.Value1.Value.ToString();

			return this.Value2;
		}

		#endregion //ToXLSXInternal

		#endregion //Methods
	}

	#endregion //ST_StyleReferenceModifier Class
}
