/*
 * Holds one style entry modifier token as either an ST_StyleEntryModifierEnum member or the
 * unmatched raw text. ParseInternal fills one of the two, and ToXLSXInternal returns the enum name
 * when set, else the text. ST_StyleEntryModifierList uses both methods for each item of its list.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region ST_StyleEntryModifier Class

	internal class ST_StyleEntryModifier
	{
		#region Properties

		#region Value1

		private ST_StyleEntryModifierEnum? _value1;

		public ST_StyleEntryModifierEnum? Value1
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

		internal static ST_StyleEntryModifier Parse(string attributeValue)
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

		internal static ST_StyleEntryModifier ParseInternal(string attributeValue)
		{
			ST_StyleEntryModifier result = new ST_StyleEntryModifier();

			ST_StyleEntryModifierEnum value1;
			// The match is case-insensitive; on failure the text, null included, goes to Value2 so
			// unknown tokens survive a round trip.
			if (Enum.TryParse<ST_StyleEntryModifierEnum>(attributeValue, true, out value1))
				result.Value1 = value1;
			else
				result.Value2 = attributeValue;

			return result;
		}

		#endregion //ParseInternal

		#region ToXLSXInternal

		internal string ToXLSXInternal()
		{
			// The enum is written by member name, so case is normalized to its declared spelling.
			if (this.Value1 != null)
				return this.Value1.Value.ToString();

			return this.Value2;
		}

		#endregion //ToXLSXInternal

		#endregion //Methods
	}

	#endregion //ST_StyleEntryModifier Class
}
