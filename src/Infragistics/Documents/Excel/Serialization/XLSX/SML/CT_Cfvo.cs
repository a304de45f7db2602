using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using ST_CfvoType = Infragistics.Documents.OfficeOpenXml.Excel.ST_CfvoType;
	using ElementPropertyIds = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
	using ISupportSetProperty = Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using XmlNamespaceDefinitionBase = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase;
	using ST_OnOff = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;

	/// <summary>
	/// conditionalFormattingValueObjectType: Conditional Formatting Value Object Type
	/// </summary>
	internal class CT_Cfvo : ISupportSetProperty
	{
		/// <summary>
		/// 18.5.1.4 gte
		/// </summary>
		internal const bool DefaultGte = true;
		public CT_Cfvo()
		{
		}

		/// <summary>
		/// Gets or sets the extLst.
		/// </summary>
		///<value>a <see cref="CT_ExtensionList"/> instance</value>
		public CT_ExtensionList ExtLst
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>a <see cref="ST_CfvoType"/> value</value>
		public ST_CfvoType Type { get; set; }

		/// <summary>
		/// Gets or sets the val.
		/// </summary>
		///<value>a <see langword="string"/> value</value>
		public string Val
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the gte.
		/// </summary>
		/// <value>
		/// a <see langword="bool"/> value or <see langword="null"/> (<see cref="DefaultGte"/> applies)
		/// </value>
		public bool? Gte
		{
			get;
			set;
		}

		/// <summary>
		/// Reads the attributes of the current cfvo element into the out values. Attributes that
		/// are absent keep these starting values: type num, no val and no gte, so DefaultGte
		/// applies to the last.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_CfvoType type, out string val, out bool? gte)
		{
			type = ST_CfvoType.num;
			val = null;
			gte = null;

			// iterate through the attributes of the current element
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "type":
						// A value that does not parse falls back to num, which is also the default
						// when the attribute is absent.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CfvoType>(attribute.Value, ST_CfvoType.num);
						break;
					case "val":
						val = attribute.Value;
						break;
					// If an attribute repeats, the last occurrence wins because each match
					// overwrites the earlier one.
					case "gte":
						gte = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Opens the element and writes its attributes. It never writes the closing tag, so the
		/// caller writes any children and then ends the element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? gte, string val, ST_CfvoType type)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			if (gte != null)
			{
				attrName = "gte";
				attrVal = ST_OnOff.ToString(gte.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			if (val != null)
			{
				attrName = "val";
				attrVal = val;
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			// type is always written, even when it is num, because the model keeps no null state
			// for it.
			attrName = "type";
			attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_CfvoType>(type);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
		}

		#region ISupportSetProperty Members

		/// <summary>
		/// Only extLst is stored. Any other property id is ignored, and a value of the wrong type
		/// is stored as null.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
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
