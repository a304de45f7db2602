/*
 * Groups CT_ListItem objects in the Item list together with an extension list, storing both
 * without further logic. Its Read and Write throw NotSupportedException on every call, so they
 * provide no attribute handling.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Contains a collection of <see cref="CT_ListItem"/> elements.
    /// </summary>
	internal class CT_ListItems
	{
		/// <summary>
		/// Null until assigned; the constructor does not create the list.
		/// </summary>
		private List<CT_ListItem> itemField;

		private CT_ExtensionList extLstField;

		public CT_ListItems()
		{
		}

		public List<CT_ListItem> Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}
	
		public CT_ExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}
		
		internal static void Read(XmlPartManagerBase partManager)
		{
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
    }
}
