/*
 * Holds the category data source of a chart series as five typed slots that a reader fills through
 * SetProperty. Whichever form the markup held ends up in its matching property: a string
 * reference, a numeric reference, literal numbers, literal strings or a multi-level string
 * reference.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class CT_AxDataSource : ISupportSetProperty
	{
		private Object itemField;
		public Object Item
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
		
		public override string ToString()
		{
			Type me = this.GetType();
			if (me == null) return base.ToString();
			return me.Name;
		}

		public CT_MultiLvlStrRef MultiLvlStrRef { get; set; }

		public CT_NumRef NumRef { get; set; }

		public CT_NumData NumLit { get; set; }

		public CT_StrRef StrRef { get; set; }

		public CT_StrData StrLit { get; set; }

		/// <summary>
		/// Each id stores into its own slot with an as-cast, so a value of the wrong type leaves
		/// null there. Unknown ids are ignored, and Item is never touched here.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.MultiLvlStrRef:
					MultiLvlStrRef = value as CT_MultiLvlStrRef;
					break;
				case ElementPropertyIds.NumRef:
					NumRef = value as CT_NumRef;
					break;
				case ElementPropertyIds.NumLit:
					NumLit = value as CT_NumData;
					break;
				case ElementPropertyIds.StrRef:
					StrRef = value as CT_StrRef;
					break;
				case ElementPropertyIds.StrLit:
					StrLit = value as CT_StrData;
					break;
			}
		}
	}
}
