using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// CacheHierarchy writer object.
	/// </summary>
	internal class CT_CacheHierarchy_SML2009
	{
		/// <summary>
		/// Two defaults here are true, so for hierarchizeDistinct and flattenHierarchies an absent
		/// attribute does not mean false; callers should consult these constants rather than treat
		/// null as false.
		/// </summary>
		internal const bool DefaultIgnore = false;
		internal const bool DefaultHierarchizeDistinct = true;
		internal const bool DefaultMeasuresSet = false;
		internal const bool DefaultFlattenHierarchies = true;

		// Schema type 2009::CT_CacheHierarchy
		private CT_SetLevels setLevelsField;


		private bool? flattenHierarchiesField;

		private bool? measuresSetField;

		private bool? hierarchizeDistinctField;

		private bool? ignoreField;

		/// <summary>
		/// Creates a <see cref="CT_CacheHierarchy_SML2009"/> instance.
		/// </summary>
		public CT_CacheHierarchy_SML2009()
		{
		}

		/// <summary>
		/// 2009::SetLevels
		/// </summary>
		public CT_SetLevels SetLevels
		{
			get
			{
				return setLevelsField;
			}
			set
			{
				setLevelsField = value;
			}
		}

		/// <summary>
		/// 2009::FlattenHierarchies
		/// </summary>
		public bool? FlattenHierarchies
		{
			get
			{
				return flattenHierarchiesField;
			}
			set
			{
				flattenHierarchiesField = value;
			}
		}

		/// <summary>
		/// 2009::MeasuresSet
		/// </summary>
		public bool? MeasuresSet
		{
			get
			{
				return measuresSetField;
			}
			set
			{
				measuresSetField = value;
			}
		}

		/// <summary>
		/// 2009::HierarchizeDistinct
		/// </summary>
		public bool? HierarchizeDistinct
		{
			get
			{
				return hierarchizeDistinctField;
			}
			set
			{
				hierarchizeDistinctField = value;
			}
		}

		/// <summary>
		/// 2009::Ignore
		/// </summary>
		public bool? Ignore
		{
			get
			{
				return ignoreField;
			}
			set
			{
				ignoreField = value;
			}
		}



		#region CT_CacheHierarchy attribute definitions

		/// <summary>
		/// Returns null for each attribute not present on the current element; names outside the
		/// four handled here are skipped.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out bool? flattenHierarchies, out bool? measuresSet, out bool? hierarchizeDistinct, out bool? ignore)
		{
			flattenHierarchies = null;
			measuresSet = null;
			hierarchizeDistinct = null;
			ignore = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'FlattenHierarchies' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state.
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"flattenHierarchies":
						flattenHierarchies = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'MeasuresSet' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"measuresSet":
						measuresSet = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'HierarchizeDistinct' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"hierarchizeDistinct":
						hierarchizeDistinct = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'Ignore' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"ignore":
						ignore = ST_OnOff.ParseBool(attribute.Value);
						break;

				}

			}

		}

		/// <summary>
		/// Writes attributes alphabetically and only when a value is set, so an explicit false for
		/// a true-default flag is still written; the element is not closed here.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? flattenHierarchies = default(bool?), bool? hierarchizeDistinct = default(bool?), bool? ignore = default(bool?), bool? measuresSet = default(bool?))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			if (flattenHierarchies.HasValue)
			{
				attrName = @"flattenHierarchies";
				attrVal = ST_OnOff.ToString(flattenHierarchies.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (hierarchizeDistinct.HasValue)
			{
				attrName = @"hierarchizeDistinct";
				attrVal = ST_OnOff.ToString(hierarchizeDistinct.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (ignore.HasValue)
			{
				attrName = @"ignore";
				attrVal = ST_OnOff.ToString(ignore.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (measuresSet.HasValue)
			{
				attrName = @"measuresSet";
				attrVal = ST_OnOff.ToString(measuresSet.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_CacheHierarchy attribute definitions
	}
}
