namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;

	/// <summary>
	/// Chart or axis title. Tx carries the text; overlay, layout and formatting are optional and
	/// stay null until set.
	/// </summary>
	internal class CT_Title : ISupportSetProperty
	{
		private CT_Tx txField;
		private CT_Layout layoutField;
		private CT_Boolean overlayField;
		private CT_ShapeProperties_DML spPrField;
		private CT_TextBody_DML txPrField;
		private List<CT_Extension> extLstField;

		public CT_Title()
		{
		}

		public CT_Tx Tx
		{
			get
			{
				return this.txField;
			}
			set
			{
				this.txField = value;
			}
		}

		public CT_Layout Layout
		{
			get
			{
				return this.layoutField;
			}
			set
			{
				this.layoutField = value;
			}
		}

		public CT_Boolean Overlay
		{
			get
			{
				return this.overlayField;
			}
			set
			{
				this.overlayField = value;
			}
		}

		public CT_ShapeProperties_DML SpPr
		{
			get
			{
				return this.spPrField;
			}
			set
			{
				this.spPrField = value;
			}
		}

		public CT_TextBody_DML TxPr
		{
			get
			{
				return this.txPrField;
			}
			set
			{
				this.txPrField = value;
			}
		}

		public List<CT_Extension> ExtLst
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

		/// <summary>
		/// Each id fills one property. Ids not listed are ignored, and a value of the wrong type is
		/// stored as null.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Tx:
					this.Tx = value as CT_Tx;
					break;
				case ElementPropertyIds.Layout:
					this.Layout = value as CT_Layout;
					break;
				case ElementPropertyIds.Overlay:
					this.Overlay = value as CT_Boolean;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			System.Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}
}
