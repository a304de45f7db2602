namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;


	/// <summary>
	/// Data table settings. Each flag is an optional CT_Boolean, so null means it was never set,
	/// which is not the same as false.
	/// </summary>
	internal class CT_DTable : ISupportSetProperty
	{
		private CT_Boolean showHorzBorderField;
		private CT_Boolean showVertBorderField;
		private CT_Boolean showOutlineField;
		private CT_Boolean showKeysField;
		private CT_ShapeProperties_DML spPrField;
		private CT_TextBody_DML txPrField;
		private List<CT_Extension> extLstField;

		public CT_DTable()
		{
		}

		public CT_Boolean ShowHorzBorder
		{
			get
			{
				return this.showHorzBorderField;
			}
			set
			{
				this.showHorzBorderField = value;
			}
		}


		public CT_Boolean ShowVertBorder
		{
			get
			{
				return this.showVertBorderField;
			}
			set
			{
				this.showVertBorderField = value;
			}
		}


		public CT_Boolean ShowOutline
		{
			get
			{
				return this.showOutlineField;
			}
			set
			{
				this.showOutlineField = value;
			}
		}


		public CT_Boolean ShowKeys
		{
			get
			{
				return this.showKeysField;
			}
			set
			{
				this.showKeysField = value;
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
		/// Each id fills one property. Ids not listed are ignored, and a value of the wrong type
		/// stores null through `as`.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML;
					break;
				// The extension list arrives as CT_ExtensionList and is stored as the
				// List<CT_Extension> it is assignable to.
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;

				case ElementPropertyIds.ShowHorzBorder:
					this.ShowHorzBorder = value as CT_Boolean;
					break;
				case ElementPropertyIds.ShowVertBorder:
					this.ShowVertBorder = value as CT_Boolean;
					break;
				case ElementPropertyIds.ShowOutline:
					this.ShowOutline = value as CT_Boolean;
					break;
				case ElementPropertyIds.ShowKeys:
					this.ShowKeys = value as CT_Boolean;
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
