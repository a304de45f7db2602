using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// SetLevels writer object.
	/// </summary>
	internal class CT_SetLevels
	{

		// Schema type 2009::CT_SetLevels
		private List<CT_SetLevel> setLevelField;


		/// <summary>
		/// Count is an attribute read and written independently of the SetLevel list; nothing here
		/// keeps the two in step, so callers set it themselves.
		/// </summary>
		private uint? countField;

		/// <summary>
		/// Creates a <see cref="CT_SetLevels"/> instance.
		/// </summary>
		public CT_SetLevels()
		{
		}

		/// <summary>
		/// 2009::SetLevel
		/// </summary>
		public List<CT_SetLevel> SetLevel
		{
			get
			{
				return setLevelField;
			}
			set
			{
				setLevelField = value;
			}
		}

		/// <summary>
		/// 2009::Count
		/// </summary>
		public uint? Count
		{
			get
			{
				return countField;
			}
			set
			{
				countField = value;
			}
		}



		#region CT_SetLevels attribute definitions

		/// <summary>
		/// count stays null when the attribute is absent; a non-numeric or negative value makes
		/// uint.Parse throw.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out uint? count)
		{
			count = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'Count' property follows the ST_IndexRoot schema type definition. An unsigned integer (XML type "xsd:unsignedInt") represents an integer 
					// within a finite range. In addition to the properties inherited from its base types, thexsd:unsignedInt datatype has the following specific constraining facets and 
					// values therefore specializes the following constraining facets from the inherited unsigned integer type: maxInclusive = 4,294,967,295 (232 – 1); minInclusive = 0. 
					// The value type is an unsigned 32-bit integer with a maximum value of 4,294,967,295. It is inclusive of 0. 
					case @"count":
						count = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;

				}

			}

		}

		/// <summary>
		/// Only the count attribute is written; the child set-level elements and the closing tag
		/// are left to the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, uint? count = default(uint?))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			if (count.HasValue)
			{
				attrName = @"count";
				attrVal = count.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_SetLevels attribute definitions
	}
}
