using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;
	using ST_OnOff = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff;

	/// <summary>
	/// CT_BooleanProperty SpreadsheetML
	/// </summary>
	internal class CT_BooleanProperty
	{
		/// <summary>
		/// 18.4.1 val (Default Boolean by Element)
		/// </summary>
		internal const bool DefaultVal = true;

		public CT_BooleanProperty()
		{
		}
		
		/// <summary>
		/// Gets or sets the val.
		/// </summary>
		/// <value>
		/// a <see langword="bool"/> value or <see langword="null"/> (<c>DefaultVal</c> applies)
		/// </value>
		public bool? Val { get; set; }

		/// <summary>
		/// Gets the resolved <c>DefaultVal</c> of the <see cref="Val"/> property
		/// </summary>
		/// <value>
		/// a <see langword="bool"/> value
		/// </value>
		public bool ValResolved
		{
			get
			{
				// A missing val means true. For example, a bare b element means bold, while b
				// val="0" turns bold off.
				return this.Val ?? DefaultVal;
			}
		}

		#region Methods
		/// <summary>
		/// val stays null when the attribute is absent, which keeps "omitted" apart from an
		/// explicit "1".
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out bool? val)
		{
			val = null;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				if (attrName == "val")
				{
					val = ST_OnOff.ParseBool(attribute.Value);
				}
			}
		}

		/// <summary>
		/// With a null val no attribute is written, so the element reads back as true. Passing
		/// false writes val="0".
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? val = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			if (val != null)
			{
				attrName = "val";
				attrVal = ST_OnOff.ToString(val.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}
		}
		#endregion//Methods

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
