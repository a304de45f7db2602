using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using ST_IconSetType = Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType;
	using ElementPropertyIds = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
	using ISupportSetProperty = Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;
	using XmlNamespaceDefinitionBase = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase;
	using ST_OnOff = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff;

	/// <summary>
	/// iconSetObjectType: Conditional Formatting Icon Set Object Type
	/// </summary>
	internal class CT_IconSet : ISupportSetProperty
	{
		/// <summary>
		/// 18.5.1.10 reverse
		/// </summary>
		internal const bool DefaultReverse = false;
		/// <summary>
		/// 18.5.1.8 percent
		/// </summary>
		internal const bool DefaultPercent = true;
		/// <summary>
		/// 18.5.1.9 showValue
		/// </summary>
		internal const bool DefaultShowValue = true;
		public CT_IconSet()
		{
			this.Cfvo = new System.Collections.Generic.List<CT_Cfvo>();
		}

		/// <summary>
		/// Gets the cfvo.
		/// </summary>
		public System.Collections.Generic.List<CT_Cfvo> Cfvo
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the showValue.
		/// </summary>
		/// <value>a <see cref="bool"/> value</value>
		public bool? ShowValue
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the iconSet.
		/// </summary>
		/// <value>a <see cref="ST_IconSetType"/> value</value>
		public ST_IconSetType? IconSet
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the percent.
		/// </summary>
		/// <value>a <see cref="bool"/> value</value>
		public bool Percent
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the reverse.
		/// </summary>
		/// <value>a <see cref="bool"/> value</value>
		public bool? Reverse
		{
			get;
			set;
		}

		#region Methods
		/// <summary>
		/// percent is a plain bool that starts at DefaultPercent. A file without the attribute
		/// therefore reads as true, and Write then emits percent as on.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_IconSetType? iconSet, out bool? showValue, out bool percent, out bool? reverse)
		{
			iconSet = null;
			showValue = null;
			percent = DefaultPercent;
			reverse = null;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "iconSet":
						// An unknown icon set name falls back to _3Arrows and is not left null.
						iconSet = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_IconSetType>(attribute.Value, ST_IconSetType._3Arrows);
						break;
					case "showValue":
						showValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "percent":
						percent = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "reverse":
						reverse = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Only percent is written unconditionally. iconSet, reverse and showValue are omitted when
		/// null, so null means the schema default applies. The element stays open for the cfvo
		/// children.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_IconSetType? iconSet, bool? reverse, bool? showValue, bool percent)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			if (iconSet != null)
			{
				attrName = "iconSet";
				attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_IconSetType>(iconSet.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			if (reverse != null)
			{
				attrName = "reverse";
				attrVal = ST_OnOff.ToString(reverse.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			if (showValue != null)
			{
				attrName = "showValue";
				attrVal = ST_OnOff.ToString(showValue.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			attrName = "percent";
			attrVal = ST_OnOff.ToString(percent);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
		}
		#endregion//Methods

		#region ISupportSetProperty Members

		/// <summary>
		/// Only cfvo children are collected, in the order they are read. Every other property id is
		/// dropped.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Cfvo:
					this.Cfvo.Add(value as CT_Cfvo);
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
