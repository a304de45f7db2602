using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using ElementPropertyIds = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
	using ISupportSetProperty = Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
	using ColorInfo = Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo;
	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;
	using ST_OnOff = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff;

	/// <summary>
	/// dataBarObjectType: Conditional Formatting Data Bar Object Type
	/// </summary>
	internal class CT_DataBar : ISupportSetProperty
	{
		/// <summary>
		/// 18.5.1.9 showValue
		/// </summary>
		internal const bool DefaultShowValue = true;
		/// <summary>
		/// 18.5.1.5 maxLength
		/// </summary>
		internal const uint DefaultMaxLength = 90;
		/// <summary>
		/// 18.5.1.7 minLength
		/// </summary>
		internal const uint DefaultMinLength = 10;
		public CT_DataBar()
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
		/// Gets or sets the color.
		/// </summary>
		/// <value>a <see cref="ColorInfo"/> instance</value>
		public ColorInfo Color { get; set; }

		/// <summary>
		/// Gets or sets the minLength.
		/// </summary>
		/// <value>
		/// a <see langword="uint"/> value or <see langword="null"/> (<c>DefaultMinLength</c> applies)
		/// </value>
		public uint? MinLength
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the maxLength.
		/// </summary>
		/// <value>
		/// a <see langword="uint"/> value or <see langword="null"/> (<c>DefaultMaxLength</c> applies)
		/// </value>
		public uint? MaxLength
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the showValue.
		/// </summary>
		/// <value>
		/// a <see langword="bool"/> value or <see langword="null"/> (<c>DefaultShowValue</c> applies)
		/// </value>
		public bool? ShowValue
		{
			get;
			set;
		}

		#region Methods
		/// <summary>
		/// Reads minLength, maxLength and showValue. An attribute that is missing stays null, and
		/// callers then use DefaultMinLength (10), DefaultMaxLength (90) and DefaultShowValue
		/// (true).
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out uint? minLength, out uint? maxLength, out bool? showValue)
		{
			minLength = null;
			maxLength = null;
			showValue = null;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					// uint.Parse with invariant culture throws on a negative number, on text and
					// on anything above 4294967295. It does not fall back to a default.
					case "minLength":
						minLength = uint.Parse(
							attribute.Value, 
							global::System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "maxLength":
						maxLength = uint.Parse(
							attribute.Value, 
							global::System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "showValue":
						showValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// The parameters come in the order maxLength, minLength, showValue, which is not the order
		/// Read uses, so named arguments avoid swapping the two lengths. The call opens the element
		/// but does not close it, because cfvo and color children follow.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, uint? maxLength = null, uint? minLength = null, bool? showValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			if (maxLength != null)
			{
				attrName = "maxLength";
				// Invariant culture keeps the digits free of culture-specific formatting on every
				// machine.
				attrVal = maxLength.Value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			if (minLength != null)
			{
				attrName = "minLength";
				attrVal = minLength.Value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}

			if (showValue != null)
			{
				attrName = "showValue";
				attrVal = ST_OnOff.ToString(showValue.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}
		}
		#endregion//Methods

		#region ISupportSetProperty Members

		/// <summary>
		/// Each cfvo is appended, so the list keeps the order of the document. A value that is not
		/// a CT_Cfvo is added as null.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Cfvo:
					this.Cfvo.Add(value as CT_Cfvo);
					break;
				case ElementPropertyIds.Color:
					this.Color = value as ColorInfo;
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
