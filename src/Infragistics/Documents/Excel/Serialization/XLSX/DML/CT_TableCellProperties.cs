using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The CT_TableCellProperties complex type specifies the properties of a
	///            table cell defined in the DrawingML framework.
	/// </summary>
	internal class CT_TableCellProperties : ISupportSetProperty
	{
		#region DefaultValues
		/// <summary>
		/// Specifies the default value for Anchor center attribute
		/// </summary>
		internal const bool DefaultAnchorCtr = false;
		/// <summary>
		/// Specifies the default value for  Bottom margin attribute
		/// </summary>
		internal const int DefaultMarB = 45720;
		/// <summary>
		/// Specifies the default value for  Top Margin attribute
		/// </summary>
		internal const int DefaultMarT = 45720;
		/// <summary>
		/// Specifies the default value for  Right margin attribute
		/// </summary>
		internal const int DefaultMarR = 91440;
		/// <summary>
		/// Specifies the default value for  Left margin attribute
		/// </summary>
		internal const int DefaultMarL = 91440;
		#endregion
		#region Private Members
		
		private CT_LineProperties_DML lnLField;
		
		private CT_LineProperties_DML lnRField;
		
		private CT_LineProperties_DML lnTField;
		
		private CT_LineProperties_DML lnBField;
		
		private CT_LineProperties_DML lnTlToBrField;
		
		private CT_LineProperties_DML lnBlToTrField;
		
		private CT_Cell3D cell3DField;
		
		private CT_OfficeArtExtensionList extLstField;
		
		private System.Nullable<int> marLField;
		
		private System.Nullable<int> marRField;
		
		private System.Nullable<int> marTField;
		
		private System.Nullable<int> marBField;
		
		private System.Nullable<ST_TextVerticalType> vertField;
		
		private System.Nullable<ST_TextAnchoringType> anchorField;
		
		private System.Nullable<bool> anchorCtrField;
		
		private System.Nullable<ST_TextHorzOverflowType> horzOverflowField;
		/// <summary>
		/// Fill properties are not fields of this class; they are handed on to this group, which is
		/// created on first use.
		/// </summary>
		private EG_FillProperties _group;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TableCellProperties"/> class.
		/// </summary>
		public CT_TableCellProperties()
		{
		}
		#endregion // Constructors
		#region Properties
		
		/// <summary>
		/// Gets or sets the LnL.
		/// </summary>
		/// <value>The LnL.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "lnL" with type "CT_LineProperties"</para>
		/// </remarks>
		public CT_LineProperties_DML LnL
		{
			get
			{
				return this.lnLField;
			}
			set
			{
				this.lnLField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the LnR.
		/// </summary>
		/// <value>The LnR.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "lnR" with type "CT_LineProperties"</para>
		/// </remarks>
		public CT_LineProperties_DML LnR
		{
			get
			{
				return this.lnRField;
			}
			set
			{
				this.lnRField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the LnT.
		/// </summary>
		/// <value>The LnT.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "lnT" with type "CT_LineProperties"</para>
		/// </remarks>
		public CT_LineProperties_DML LnT
		{
			get
			{
				return this.lnTField;
			}
			set
			{
				this.lnTField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the LnB.
		/// </summary>
		/// <value>The LnB.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "lnB" with type "CT_LineProperties"</para>
		/// </remarks>
		public CT_LineProperties_DML LnB
		{
			get
			{
				return this.lnBField;
			}
			set
			{
				this.lnBField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the LnTlToBr.
		/// </summary>
		/// <value>The LnTlToBr.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "lnTlToBr" with type "CT_LineProperties"</para>
		/// </remarks>
		public CT_LineProperties_DML LnTlToBr
		{
			get
			{
				return this.lnTlToBrField;
			}
			set
			{
				this.lnTlToBrField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the LnBlToTr.
		/// </summary>
		/// <value>The LnBlToTr.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "lnBlToTr" with type "CT_LineProperties"</para>
		/// </remarks>
		public CT_LineProperties_DML LnBlToTr
		{
			get
			{
				return this.lnBlToTrField;
			}
			set
			{
				this.lnBlToTrField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Cell3D.
		/// </summary>
		/// <value>The Cell3D.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "cell3D" with type "CT_Cell3D"</para>
		/// </remarks>
		public CT_Cell3D Cell3D
		{
			get
			{
				return this.cell3DField;
			}
			set
			{
				this.cell3DField = value;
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
		/// Gets or sets the MarL.
		/// </summary>
		/// <value>The MarL.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "marL"</para>
		/// </remarks>
		public System.Nullable<int> MarL
		{
			get
			{
				return this.marLField;
			}
			set
			{
				this.marLField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the MarR.
		/// </summary>
		/// <value>The MarR.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "marR"</para>
		/// </remarks>
		public System.Nullable<int> MarR
		{
			get
			{
				return this.marRField;
			}
			set
			{
				this.marRField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the MarT.
		/// </summary>
		/// <value>The MarT.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "marT"</para>
		/// </remarks>
		public System.Nullable<int> MarT
		{
			get
			{
				return this.marTField;
			}
			set
			{
				this.marTField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the MarB.
		/// </summary>
		/// <value>The MarB.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "marB"</para>
		/// </remarks>
		public System.Nullable<int> MarB
		{
			get
			{
				return this.marBField;
			}
			set
			{
				this.marBField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Vert.
		/// </summary>
		/// <value>The Vert.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "vert"</para>
		/// </remarks>
		public System.Nullable<ST_TextVerticalType> Vert
		{
			get
			{
				return this.vertField;
			}
			set
			{
				this.vertField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Anchor.
		/// </summary>
		/// <value>The Anchor.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "anchor"</para>
		/// </remarks>
		public System.Nullable<ST_TextAnchoringType> Anchor
		{
			get
			{
				return this.anchorField;
			}
			set
			{
				this.anchorField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the AnchorCtr.
		/// </summary>
		/// <value>The AnchorCtr.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "anchorCtr"</para>
		/// </remarks>
		public System.Nullable<bool> AnchorCtr
		{
			get
			{
				return this.anchorCtrField;
			}
			set
			{
				this.anchorCtrField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the HorzOverflow.
		/// </summary>
		/// <value>The HorzOverflow.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "horzOverflow"</para>
		/// </remarks>
		public System.Nullable<ST_TextHorzOverflowType> HorzOverflow
		{
			get
			{
				return this.horzOverflowField;
			}
			set
			{
				this.horzOverflowField = value;
			}
		}
		public EG_FillProperties Group
		{
			get
			{
				// Lazy creation means reading Group never returns null, but it also allocates an
				// empty group even when only checking for a property.
				if(_group == null)
					_group = new EG_FillProperties();
				return _group;
			}
		}
		#endregion // Properties
		#region Methods
		#region Static
		internal static void Read(XmlPartManagerBase partManager, 
			out System.Nullable<int> marL, out System.Nullable<int> marR, out System.Nullable<int> marT, out System.Nullable<int> marB, out System.Nullable<ST_TextVerticalType> vert, out System.Nullable<ST_TextAnchoringType> anchor, out System.Nullable<bool> anchorCtr, out System.Nullable<ST_TextHorzOverflowType> horzOverflow)
		{
			// All outputs start as null so that a missing attribute stays distinct from the
			// Default constants above; those defaults are never filled in here.
			marL = null;
			marR = null;
			marT = null;
			marB = null;
			vert = null;
			anchor = null;
			anchorCtr = null;
			horzOverflow = null;
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "marL":
						// Margins must be whole numbers within the int range; anything else makes
						// int.Parse throw instead of leaving the margin unset.
						marL = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "marR":
						marR = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "marT":
						marT = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "marB":
						marB = int.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "vert":
						// Enum text that does not parse falls back to the given default (horz, t,
						// overflow) instead of throwing, unlike the margin attributes.
						vert = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextVerticalType>(attr.Value, ST_TextVerticalType.horz);
						break;
					case "anchor":
						anchor = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextAnchoringType>(attr.Value, ST_TextAnchoringType.t);
						break;
					case "anchorCtr":
						// anchorCtr follows the ST_OnOff rules, the same as the merge flags on a
						// cell.
						anchorCtr = ST_OnOff.ParseBool(attr.Value);
						break;
					case "horzOverflow":
						horzOverflow = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextHorzOverflowType>(attr.Value, ST_TextHorzOverflowType.overflow);
						break;
				}
			}
		}
		/// <summary>
		/// Every parameter defaults to null, and only attributes with a value are written, so
		/// values read back as null are left out again.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,
			System.Nullable<ST_TextAnchoringType> anchor = default(System.Nullable<ST_TextAnchoringType>), System.Nullable<bool> anchorCtr = default(System.Nullable<bool>), System.Nullable<ST_TextHorzOverflowType> horzOverflow = default(System.Nullable<ST_TextHorzOverflowType>), System.Nullable<int> marB = default(System.Nullable<int>), System.Nullable<int> marL = default(System.Nullable<int>), System.Nullable<int> marR = default(System.Nullable<int>), System.Nullable<int> marT = default(System.Nullable<int>), System.Nullable<ST_TextVerticalType> vert = default(System.Nullable<ST_TextVerticalType>))
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			// Attributes are written in alphabetical order by name, which differs from the
			// parameter order of Read.
			if (anchor.HasValue)
			{
				attrName = "anchor";
				attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextAnchoringType>(anchor.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (anchorCtr.HasValue)
			{
				attrName = "anchorCtr";
				attrValue = ST_OnOff.ToString(anchorCtr.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (horzOverflow.HasValue)
			{
				attrName = "horzOverflow";
				attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextHorzOverflowType>(horzOverflow.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (marB.HasValue)
			{
				attrName = "marB";
				attrValue = marB.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (marL.HasValue)
			{
				attrName = "marL";
				attrValue = marL.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (marR.HasValue)
			{
				attrName = "marR";
				attrValue = marR.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (marT.HasValue)
			{
				attrName = "marT";
				attrValue = marT.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
			if (vert.HasValue)
			{
				attrName = "vert";
				attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextVerticalType>(vert.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName,
					attrValue);
			}
		}
		#endregion
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.LnL:
					this.LnL = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.LnR:
					this.LnR = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.LnT:
					this.LnT = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.LnB:
					this.LnB = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.LnTlToBr:
					this.LnTlToBr = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.LnBlToTr:
					this.LnBlToTr = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.Cell3D:
					this.Cell3D = value as CT_Cell3D;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
				// Any id not handled above is offered to the fill group, and only if the group
				// reports that it has that property; otherwise the value is dropped.
				default:
						if (Group.HasProperty(propId))
						{
							Group.SetProperty(propId, value);
						}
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
