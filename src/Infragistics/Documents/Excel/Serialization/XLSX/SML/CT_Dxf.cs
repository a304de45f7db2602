using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using ElementPropertyIds = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
	using ISupportSetProperty = Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;

	/// <summary>
	/// dxf: Formatting
	/// </summary>
	internal class CT_Dxf : ISupportSetProperty
	{
		#region Member Variables

		private CT_Font fontField;
		private CT_NumFmt numFmtField;
		private CT_Fill fillField;
		private CT_CellAlignment alignmentField;
		private CT_Border borderField;
		private CT_CellProtection protectionField;
		private CT_ExtensionList extLstField;

		#endregion
		/// <summary>
		/// A dxf holds only the parts of a format that differ. Each property left null means that
		/// part is not overridden.
		/// </summary>
		public CT_Dxf()
		{
		}

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		public CT_Font Font
		{
			get
			{
				return this.fontField;
			}
			set
			{
				this.fontField = value;
			}
		}

		/// <summary>
		/// Gets or sets the numFmt.
		/// </summary>
		public CT_NumFmt NumFmt
		{
			get
			{
				return this.numFmtField;
			}
			set
			{
				this.numFmtField = value;
			}
		}

		/// <summary>
		/// Gets or sets the fill.
		/// </summary>
		public CT_Fill Fill
		{
			get
			{
				return this.fillField;
			}
			set
			{
				this.fillField = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment.
		/// </summary>
		public CT_CellAlignment Alignment
		{
			get
			{
				return this.alignmentField;
			}
			set
			{
				this.alignmentField = value;
			}
		}

		/// <summary>
		/// Gets or sets the border.
		/// </summary>
		public CT_Border Border
		{
			get
			{
				return this.borderField;
			}
			set
			{
				this.borderField = value;
			}
		}

		/// <summary>
		/// Gets or sets the protection.
		/// </summary>
		public CT_CellProtection Protection
		{
			get
			{
				return this.protectionField;
			}
			set
			{
				this.protectionField = value;
			}
		}

		/// <summary>
		/// Gets or sets the extLst.
		/// </summary>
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

		#region ISupportSetProperty Members

		/// <summary>
		/// Assignment replaces any earlier value of the same kind, so the last child of each kind
		/// wins. A value whose type does not match the id is stored as null. Ids this class does
		/// not list are ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Font:
					this.Font = value as CT_Font;
					break;
				case ElementPropertyIds.NumFmt:
					this.NumFmt = value as CT_NumFmt;
					break;
				case ElementPropertyIds.Fill:
					this.Fill = value as CT_Fill;
					break;
				case ElementPropertyIds.Alignment:
					this.Alignment = value as CT_CellAlignment;
					break;
				case ElementPropertyIds.Border:
					this.Border = value as CT_Border;
					break;
				case ElementPropertyIds.Protection:
					this.Protection = value as CT_CellProtection;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		#endregion

		#region ToString Method

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			Type currentType = this.GetType();
			return currentType != null ? currentType.Name : base.ToString();
		}

		#endregion //ToString Method
	}
}
