using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Table Style List
	/// </summary>
	internal class CT_TableStyleList : ISupportSetProperty
	{
		
		
		#region Private Members
		
		private System.Collections.Generic.List<CT_TableStyle> tblStyleField;
		
		private string defField;
		#endregion
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TableStyleList"/> class.
		/// </summary>
		public CT_TableStyleList()
		{
		}
		#endregion // Constructors
		#region Properties
		
		/// <summary>
		/// Gets or sets the TblStyle.
		/// </summary>
		/// <value>The TblStyle.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "tblStyle" with type "CT_TableStyle"</para>
		/// </remarks>
		public System.Collections.Generic.List<CT_TableStyle> TblStyle
		{
			get
			{
				return this.tblStyleField;
			}
			set
			{
				this.tblStyleField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Def.
		/// </summary>
		/// <value>The Def.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "def"</para>
		/// </remarks>
		public string Def
		{
			get
			{
				return this.defField;
			}
			set
			{
				this.defField = value;
			}
		}
		#endregion // Properties
		#region Methods
		#region Static
		internal static void Read(XmlPartManagerBase partManager, out string def)
		{
			// def stays null when the attribute is missing, and Write then leaves the attribute
			// out.
			def = null;
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "def":
						// The raw attribute text is stored as it is, with no trimming or format
						// check.
						def = attr.Value;
						break;
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, string elementName, string def)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			// Only null suppresses the attribute; an empty string is still written as def="".
			if (def != null)
			{
				attrName = "def";
				attrValue = def;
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
				case ElementPropertyIds.TblStyle:
					// TblStyle has no initializer in this class; it must be set to a list before
					// loading, or Add throws. Duplicate styles are appended without a check.
					this.TblStyle.Add(value as CT_TableStyle);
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
