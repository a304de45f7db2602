using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The CT_TableCell complex type specifies an individual cell within a
	///            table.
	/// </summary>
	internal class CT_TableCell : ISupportSetProperty
	{
		#region DefaultValues
		/// <summary>
		/// Specifies the default value for Vertical Merge attribute
		/// </summary>
		internal const bool DefaultVMerge = false;
		/// <summary>
		/// Specifies the default value for Horizontal Merge attribute
		/// </summary>
		internal const bool DefaultHMerge = false;
		/// <summary>
		/// Specifies the default value for  Grid span attribute
		/// </summary>
		internal const int DefaultGridSpan = 1;
		/// <summary>
		/// Specifies the default value for row span attribute
		/// </summary>
		internal const int DefaultRowSpan = 1;
		#endregion
		#region Private Members
		
		private CT_TextBody_DML txBodyField;
		
		private CT_TableCellProperties tcPrField;
		
		private CT_OfficeArtExtensionList extLstField;
		
		private System.Nullable<int> rowSpanField;
		
		private System.Nullable<int> gridSpanField;
		
		private System.Nullable<bool> hMergeField;
		
		private System.Nullable<bool> vMergeField;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TableCell"/> class.
		/// </summary>
		public CT_TableCell()
		{
		}
		#endregion // Constructors
		#region Properties
		
		/// <summary>
		/// Gets or sets the TxBody.
		/// </summary>
		/// <value>The TxBody.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "txBody" with type "CT_TextBody"</para>
		/// </remarks>
		public CT_TextBody_DML TxBody
		{
			get
			{
				return this.txBodyField;
			}
			set
			{
				this.txBodyField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the TcPr.
		/// </summary>
		/// <value>The TcPr.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "tcPr" with type "CT_TableCellProperties"</para>
		/// </remarks>
		public CT_TableCellProperties TcPr
		{
			get
			{
				return this.tcPrField;
			}
			set
			{
				this.tcPrField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ExtLst.
		/// </summary>
		/// <value>The ExtLst.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "ExtLst" with type "CT_OfficeArtExtensionList"</para>
		/// </remarks>
		public CT_OfficeArtExtensionList ExtLst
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
		/// Gets or sets the RowSpan.
		/// </summary>
		/// <value>The RowSpan.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "rowSpan"</para>
		/// </remarks>
		public System.Nullable<int> RowSpan
		{
			get
			{
				return this.rowSpanField;
			}
			set
			{
				this.rowSpanField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the GridSpan.
		/// </summary>
		/// <value>The GridSpan.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "gridSpan"</para>
		/// </remarks>
		public System.Nullable<int> GridSpan
		{
			get
			{
				return this.gridSpanField;
			}
			set
			{
				this.gridSpanField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the HMerge.
		/// </summary>
		/// <value>The HMerge.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "hMerge"</para>
		/// </remarks>
		public System.Nullable<bool> HMerge
		{
			get
			{
				return this.hMergeField;
			}
			set
			{
				this.hMergeField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the VMerge.
		/// </summary>
		/// <value>The VMerge.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "vMerge"</para>
		/// </remarks>
		public System.Nullable<bool> VMerge
		{
			get
			{
				return this.vMergeField;
			}
			set
			{
				this.vMergeField = value;
			}
		}
		#endregion // Properties
		#region Methods
		#region Static
		internal static void Read(XmlPartManagerBase partManager, 
			out System.Nullable<int> rowSpan, out System.Nullable<int> gridSpan, out System.Nullable<bool> hMerge, out System.Nullable<bool> vMerge)
		{
			// Each value stays null unless its attribute is present, so Write can leave out
			// whatever the source omitted instead of writing the defaults.
			rowSpan = null;
			gridSpan = null;
			hMerge = null;
			vMerge = null;
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "rowSpan":
						// rowSpan and gridSpan are parsed with int.Parse, which throws on text
						// that is not a whole number or is out of the int range.
						rowSpan = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "gridSpan":
						gridSpan = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "hMerge":
						// Merge flags go through ST_OnOff, so they follow its rules for true and
						// false text rather than bool.Parse.
						hMerge = ST_OnOff.ParseBool(attr.Value);
						break;
					case "vMerge":
						vMerge = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}
		/// <summary>
		/// Parameters default to null, so a caller names only the attributes it needs; a null value
		/// writes nothing.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,
			System.Nullable<int> gridSpan = default(System.Nullable<int>), System.Nullable<bool> hMerge = default(System.Nullable<bool>), System.Nullable<int> rowSpan = default(System.Nullable<int>), System.Nullable<bool> vMerge = default(System.Nullable<bool>))
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			// Attributes are written in alphabetical order (gridSpan, hMerge, rowSpan, vMerge),
			// not in the order of the Read parameters.
			if (gridSpan.HasValue)
			{
				attrName = "gridSpan";
				attrValue = gridSpan.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (hMerge.HasValue)
			{
				attrName = "hMerge";
				attrValue = ST_OnOff.ToString(hMerge.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (rowSpan.HasValue)
			{
				attrName = "rowSpan";
				attrValue = rowSpan.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (vMerge.HasValue)
			{
				attrName = "vMerge";
				attrValue = ST_OnOff.ToString(vMerge.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
		}
		#endregion
		#region ISupportSetProperty Members
		/// <summary>
		/// Child elements that match none of these ids are dropped without an error.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.TxBody:
					this.TxBody = value as CT_TextBody_DML;
					break;
				case ElementPropertyIds.TcPr:
					this.TcPr = value as CT_TableCellProperties;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
			}
		}
		#endregion // ISupportSetProperty Members
		#region Overrides
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion // Overrides
		#endregion // Methods
	}
}
