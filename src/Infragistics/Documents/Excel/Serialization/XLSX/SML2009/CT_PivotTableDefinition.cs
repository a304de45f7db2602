using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// PivotTable writer object.
	/// </summary>
	internal class CT_PivotTableDefinition
	{
		/// <summary>
		/// These defaults are not applied by Read or Write; an absent attribute stays null, and
		/// callers compare against these constants to decide what to fill in or leave out.
		/// </summary>
		internal const bool DefaultHideValuesRow = false;
		internal const ST_AllocationMethod DefaultAllocationMethod = ST_AllocationMethod.equalAllocation;
		internal const bool DefaultAutoApply = false;
		internal const bool DefaultEnableEdit = false;
		internal const bool DefaultCalculatedMembersInFilters = false;
		internal const bool DefaultVisualTotalsForSets = false;
		internal const bool DefaultFillDownLabelsDefault = false;

		// Schema type 2009::CT_PivotTableDefinition

		private List<CT_PivotEdit> pivotEditsField;

		/// <summary>
		/// Pivot edits, pivot changes and conditional formats are child elements, so the attribute
		/// Read and Write below never touch them; they are handled by whoever walks the element's
		/// children.
		/// </summary>
		private List<CT_PivotChange> pivotChangesField;

		private Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ConditionalFormats conditionalFormatsField;

		/// <summary>
		/// Every attribute-backed setting is nullable so that "not present in the file" stays
		/// distinct from "present with the default value", which lets a re-save reproduce what was
		/// read.
		/// </summary>
		private bool? fillDownLabelsDefaultField;

		private bool? visualTotalsForSetsField;

		private bool? calculatedMembersInFiltersField;

		private string altTextField;

		private string altTextSummaryField;

		private bool? enableEditField;

		private bool? autoApplyField;

		private ST_AllocationMethod? allocationMethodField;

		private string weightExpressionField;

		private bool? hideValuesRowField;

		/// <summary>
		/// Creates a <see cref="CT_PivotTableDefinition"/> instance.
		/// </summary>
		public CT_PivotTableDefinition()
		{
		}

		/// <summary>
		/// 2009::PivotEdits
		/// </summary>
		public List<CT_PivotEdit> PivotEdits
		{
			get
			{
				return pivotEditsField;
			}
			set
			{
				pivotEditsField = value;
			}
		}

		/// <summary>
		/// 2009::PivotChanges
		/// </summary>
		public List<CT_PivotChange> PivotChanges
		{
			get
			{
				return pivotChangesField;
			}
			set
			{
				pivotChangesField = value;
			}
		}

		/// <summary>
		/// 2006::conditionalFormats
		/// </summary>
		public Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ConditionalFormats ConditionalFormats
		{
			get
			{
				return conditionalFormatsField;
			}
			set
			{
				conditionalFormatsField = value;
			}
		}

		/// <summary>
		/// 2009::fillDownLabelsDefault
		/// </summary>
		public bool? FillDownLabelsDefault
		{
			get
			{
				return fillDownLabelsDefaultField;
			}
			set
			{
				fillDownLabelsDefaultField = value;
			}
		}

		/// <summary>
		/// 2009::visualTotalsForSets
		/// </summary>
		public bool? VisualTotalsForSets
		{
			get
			{
				return visualTotalsForSetsField;
			}
			set
			{
				visualTotalsForSetsField = value;
			}
		}

		/// <summary>
		/// 2009::calculatedMembersInFilters
		/// </summary>
		public bool? CalculatedMembersInFilters
		{
			get
			{
				return calculatedMembersInFiltersField;
			}
			set
			{
				calculatedMembersInFiltersField = value;
			}
		}

		/// <summary>
		/// 2009::altText
		/// </summary>
		public string AltText
		{
			get
			{
				return altTextField;
			}
			set
			{
				altTextField = value;
			}
		}

		/// <summary>
		/// 2009::altTextSummary
		/// </summary>
		public string AltTextSummary
		{
			get
			{
				return altTextSummaryField;
			}
			set
			{
				altTextSummaryField = value;
			}
		}

		/// <summary>
		/// 2009::enableEdit
		/// </summary>
		public bool? EnableEdit
		{
			get
			{
				return enableEditField;
			}
			set
			{
				enableEditField = value;
			}
		}

		/// <summary>
		/// 2009::autoApply
		/// </summary>
		public bool? AutoApply
		{
			get
			{
				return autoApplyField;
			}
			set
			{
				autoApplyField = value;
			}
		}

		/// <summary>
		/// 2009::allocationMethod
		/// </summary>
		public ST_AllocationMethod? AllocationMethod
		{
			get
			{
				return allocationMethodField;
			}
			set
			{
				allocationMethodField = value;
			}
		}

		/// <summary>
		/// 2009::weightExpression
		/// </summary>
		public string WeightExpression
		{
			get
			{
				return weightExpressionField;
			}
			set
			{
				weightExpressionField = value;
			}
		}

		/// <summary>
		/// 2013::hideValuesRow
		/// </summary>
		public bool? HideValuesRow
		{
			get
			{
				return hideValuesRowField;
			}
			set
			{
				hideValuesRowField = value;
			}
		}



		#region CT_PivotTableDefinition attribute definitions

		/// <summary>
		/// Reads only the attributes of the element the reader is positioned on; each out value
		/// starts as null and stays null when its attribute is missing, so null always means
		/// absent. Unknown attributes are skipped, and a repeated name keeps the last value.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out bool? fillDownLabelsDefault, out bool? visualTotalsForSets, out bool? calculatedMembersInFilters, out string altText, out string altTextSummary, out bool? enableEdit, out bool? autoApply, out ST_AllocationMethod? allocationMethod, out string weightExpression, out bool? hideValuesRow)
		{
			fillDownLabelsDefault = null;
			visualTotalsForSets = null;
			calculatedMembersInFilters = null;
			altText = null;
			altTextSummary = null;
			enableEdit = null;
			autoApply = null;
			allocationMethod = null;
			weightExpression = null;
			hideValuesRow = null;


			// Names are matched after resolving them to their strict qualified form, so an
			// attribute under an unexpected namespace prefix falls through the switch and is
			// ignored.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'FillDownLabelsDefault' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"fillDownLabelsDefault":
						fillDownLabelsDefault = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'VisualTotalsForSets' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"visualTotalsForSets":
						visualTotalsForSets = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'CalculatedMembersInFilters' property follows the CT_BooleanProperty schema type definition.
					// A boolean (XML type "xsd:boolean") represents a binary state. The "true" and "false" forms are preferred when representing a boolean state. 
					// The element type "xsd:boolean" is used to denote such states. 
					case @"calculatedMembersInFilters":
						calculatedMembersInFilters = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'AltText' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence of characters in Unicode (see §3.3.1.2.5). 
					// It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be serialized using a corresponding XML escape. 
					case @"altText":
						altText = attribute.Value;
						break;
					// The element's 'AltTextSummary' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence of characters in Unicode (see §3.3.1.2.5). 
					// It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be serialized using a corresponding XML escape. 
					case @"altTextSummary":
						altTextSummary = attribute.Value;
						break;
					// The element's 'EnableEdit' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"enableEdit":
						enableEdit = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'AutoApply' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"autoApply":
						autoApply = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The element's 'AllocationMethod' property follows the ST_AllocationMethod schema type definition. 
					// Enumerated values (XML type "xsd:NCName") define mutually exclusive states. The number of these states is fixed and the list of states is closed. 
					// Enumerated values are defined for the following purposes: (a) To serialize runtime enumerated types whose domain is defined by OOXML instead of an external standard being re-used (i.e. W3C); 
					// (b) To provide tooling structure to those applications that need constant description of known states at design time. Elements used to represent an enumeration are composed by an 
					// attribute using the element type "xsd:NCName", which stores a value belonging to the domain defined in the specification. Example: A render element may be defined using the "xsd:NCName" 
					// element type, such as for instance <x:render val="longitudinal"/> where the val attribute can store up to three different enumerated values longitudinal, latitudinal and frontal. 
					case @"allocationMethod":
						// An allocationMethod value that is not a known enum name is handed to the
						// parser with equalAllocation as its fallback.
						allocationMethod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AllocationMethod>(attribute.Value, ST_AllocationMethod.equalAllocation);
						break;
					// The element's 'WeightExpression' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence of characters in Unicode (see §3.3.1.2.5). 
					// It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be serialized using a corresponding XML escape. 
					case @"weightExpression":
						weightExpression = attribute.Value;
						break;
					// The element's 'HideValuesRow' property follows the ST_Boolean schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"hideValuesRow":
						hideValuesRow = ST_OnOff.ParseBool(attribute.Value);
						break;

				}

			}

		}

		/// <summary>
		/// Opens the element and writes one attribute per non-null argument, in alphabetical order
		/// rather than the order Read lists them; it does not close the element, so the caller can
		/// add children and must end it itself.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_AllocationMethod? allocationMethod = default(ST_AllocationMethod?), string altText = default(string), string altTextSummary = default(string), bool? autoApply = default(bool?), bool? calculatedMembersInFilters = default(bool?), bool? enableEdit = default(bool?), bool? fillDownLabelsDefault = default(bool?), bool? hideValuesRow = default(bool?), bool? visualTotalsForSets = default(bool?), string weightExpression = default(string))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			// A null argument writes nothing, which keeps Write the inverse of Read: an attribute
			// absent on input is still absent on output.
			if (allocationMethod.HasValue)
			{
				attrName = @"allocationMethod";
				attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(allocationMethod.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			// An empty string is not null, so it is written as an empty attribute rather than
			// dropped.
			if (altText != null)
			{
				attrName = @"altText";
				attrVal = altText;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (altTextSummary != null)
			{
				attrName = @"altTextSummary";
				attrVal = altTextSummary;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (autoApply.HasValue)
			{
				attrName = @"autoApply";
				// Booleans go through ST_OnOff in both directions so that the text written is the
				// text Read accepts.
				attrVal = ST_OnOff.ToString(autoApply.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (calculatedMembersInFilters.HasValue)
			{
				attrName = @"calculatedMembersInFilters";
				attrVal = ST_OnOff.ToString(calculatedMembersInFilters.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (enableEdit.HasValue)
			{
				attrName = @"enableEdit";
				attrVal = ST_OnOff.ToString(enableEdit.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (fillDownLabelsDefault.HasValue)
			{
				attrName = @"fillDownLabelsDefault";
				attrVal = ST_OnOff.ToString(fillDownLabelsDefault.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (hideValuesRow.HasValue)
			{
				attrName = @"hideValuesRow";
				attrVal = ST_OnOff.ToString(hideValuesRow.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (visualTotalsForSets.HasValue)
			{
				attrName = @"visualTotalsForSets";
				attrVal = ST_OnOff.ToString(visualTotalsForSets.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (weightExpression != null)
			{
				attrName = @"weightExpression";
				attrVal = weightExpression;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_PivotTableDefinition attribute definitions
	}
}
