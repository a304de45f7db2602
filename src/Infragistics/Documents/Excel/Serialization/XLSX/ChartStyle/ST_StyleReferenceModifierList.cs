/*
 * Holds a list of style reference modifiers read from one attribute value. ParseInternal splits
 * the text with XmlNamespaceDefinitionBase.ParseList and parses each piece through
 * ST_StyleReferenceModifier. ToXLSXInternal concatenates each item's ToXLSX output followed by a
 * space.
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
	#region ST_StyleReferenceModifierList Class

	internal class ST_StyleReferenceModifierList
	{
		#region Properties

		#region List

		/// <summary>
		/// Null when ParseList returned null; otherwise sized to the item count and filled in
		/// order.
		/// </summary>
		private List<ST_StyleReferenceModifier> _list;

		public List<ST_StyleReferenceModifier> List
		{
			get { return _list; }
			set { _list = value; }
		}

		#endregion //List

		#endregion //Properties

		#region Methods

		#region Parse

		internal static ST_StyleReferenceModifierList Parse(string attributeValue)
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

		internal static ST_StyleReferenceModifierList ParseInternal(string attributeValue)
		{
			ST_StyleReferenceModifierList result = new ST_StyleReferenceModifierList();

			// The identity delegate leaves each item as raw text for
			// ST_StyleReferenceModifier.Parse to type.
			List<string> listValues = XmlNamespaceDefinitionBase.ParseList<string>(
				attributeValue,
				delegate(string item)
				{
					return item;
				});

			// When ParseList yields null, List stays null and ToXLSXInternal later returns null
			// for it.
			if (null != listValues)
			{
				result.List =
					new List<ST_StyleReferenceModifier>(listValues.Count);

				foreach (string listValue in listValues)
				{
					// parse the child element
					ST_StyleReferenceModifier child =
						ST_StyleReferenceModifier.Parse(listValue);

					if (null != child)
					{
						// initialize the list property if necessary
						if (null == result.List)
							result.List = new List<ST_StyleReferenceModifier>();

						// .. and add the parsed item to it
						result.List.Add(child);
					}
				}
			}

			return result;
		}

		#endregion //ParseInternal

		#region ToXLSXInternal

		internal string ToXLSXInternal()
		{
			// A null list produces a null value rather than an empty string, while an empty list
			// produces an empty string.
			if (this.List == null)
				return null;

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < this.List.Count; i++)
			{
				ST_StyleReferenceModifier item = this.List[i];

				sb.Append(item.ToXLSX());
				sb.Append(" ");
			}

			return sb.ToString();
		}

		#endregion //ToXLSXInternal

		#endregion //Methods
	}

	#endregion //ST_StyleReferenceModifierList Class
}
