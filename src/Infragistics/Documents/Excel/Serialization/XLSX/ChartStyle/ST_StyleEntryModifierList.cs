/*
 * Holds a list of style entry modifiers read from one attribute value. ParseInternal splits the
 * text with XmlNamespaceDefinitionBase.ParseList and parses each piece through
 * ST_StyleEntryModifier. ToXLSXInternal joins the items' ToXLSX output back together with single
 * spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region ST_StyleEntryModifierList Class

	internal class ST_StyleEntryModifierList
	{
		#region Properties

		#region List

		/// <summary>
		/// Null when ParseList returned null; otherwise holds one entry per parsed item.
		/// </summary>
		private List<ST_StyleEntryModifier> _list;

		public List<ST_StyleEntryModifier> List
		{
			get { return _list; }
			set { _list = value; }
		}

		#endregion //List

		#endregion //Properties

		#region Methods

		#region Parse

		internal static ST_StyleEntryModifierList Parse(string attributeValue)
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

		internal static ST_StyleEntryModifierList ParseInternal(string attributeValue)
		{
			ST_StyleEntryModifierList result = new ST_StyleEntryModifierList();

			// The identity delegate keeps each item as raw text, so ST_StyleEntryModifier.Parse
			// does all the typing.
			List<string> listValues = XmlNamespaceDefinitionBase.ParseList<string>(
				attributeValue,
				delegate(string item)
				{
					return item;
				});

			// A null result leaves List null, which ToXLSXInternal turns back into a null
			// attribute value.
			if (null != listValues)
			{
				result.List =
					new List<ST_StyleEntryModifier>(listValues.Count);

				foreach (string listValue in listValues)
				{
					// parse the child element
					ST_StyleEntryModifier child =
						ST_StyleEntryModifier.Parse(listValue);

					if (null != child)
						result.List.Add(child);
				}
			}

			return result;
		}

		#endregion //ParseInternal

		#region ToXLSXInternal

		internal string ToXLSXInternal()
		{
			if (this.List == null)
				return null;

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < this.List.Count; i++)
			{
				ST_StyleEntryModifier item = this.List[i];

				sb.Append(item.ToXLSX());

				// Separators go only between items, so two items "a" and "b" give "a b", and an
				// empty list gives an empty string.
				if (i < this.List.Count - 1)
					sb.Append(" ");
			}

			return sb.ToString();
		}

		#endregion //ToXLSXInternal

		#endregion //Methods
	}

	#endregion //ST_StyleEntryModifierList Class
}
