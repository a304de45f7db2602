/*
 * Holds one DDE value read from or written to a spreadsheet XML part: Read pulls only the t
 * attribute from the reader's current element, SetProperty stores the text value the reader hands
 * over, and Write emits the start tag with t. The static Read and Write work on the part manager's
 * current element and return or take plain values, so the caller moves them into and out of an
 * instance.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_DdeValue : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Read does not apply this default: an absent t attribute leaves t null, so code that
		/// needs n must substitute it.
		/// </summary>
		internal const ST_DdeValueType DefaultT = ST_DdeValueType.n;

		#endregion Constants
		public CT_DdeValue()
		{
		}

		#region Properties

		public string Val
		{
			get;
			set;
		}

		public ST_DdeValueType? T
		{
			get;
			set;
		}

		#endregion  // Properties

		#region Read

		/// <summary>
		/// Matches attribute names after GetStrictQualifiedName maps them through the document
		/// manager; any name other than t falls through the switch and is ignored.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager
			, out ST_DdeValueType? t)
		{
			t = null;

			foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
			{
                var attributeName = item.AttributeName;
                var strictAttName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttName)
				{

					// 1.) ST_DdeValueType (Discriminated Union) [Default: n]
					case "t":
						// nil, not DefaultT, is passed as the fallback value for the enum parse.
						t = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DdeValueType>(item.Value, ST_DdeValueType.nil);
						break;
				}   // switch (strictAttName)
			}   // foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
		}

		#endregion Read

		#region Write

		#region Write Methods

		/// <summary>
		/// Opens the element and adds t only when it is non-null; closing the element and writing
		/// Val are left to the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_DdeValueType? t = null)
		{
			// starting element
			partManager.XmlWriteManager.WriteStartElement(elementName, null);

			// attributes
			string valueStr = null;
			string attName = null;

			// 1.) ST_DdeValueType (Discriminated Union) 
			if (t != null)
			{
				attName = "t";
				valueStr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DdeValueType>(t.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}
		}

		#endregion Write Methods

		#endregion Write

		#region ISupportSetProperty Memebers

		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Val:
					// The as cast turns a non-string value into null instead of throwing, and any
					// other property id is ignored.
					this.Val = value as string;
					break;

			}

		}

		#endregion ISupportSetProperty Memebers

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if (type == null)
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
