using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// PivotField writer object.
	/// </summary>
	internal class CT_PivotField_SML2009
	{
		/// <summary>
		/// Read and Write leave these defaults alone; a missing attribute comes back as null and a
		/// null value is never written.
		/// </summary>
		internal const bool DefaultIgnore = false;
		internal const bool DefaultFillDownLabels = false;

		// Schema type 2009::CT_PivotField


		private bool? fillDownLabelsField;

		private bool? ignoreField;

		/// <summary>
		/// Creates a <see cref="CT_PivotField_SML2009"/> instance.
		/// </summary>
		public CT_PivotField_SML2009()
		{
		}

		/// <summary>
		/// 2009::FillDownLabels
		/// </summary>
		public bool? FillDownLabels
		{
			get
			{
				return fillDownLabelsField;
			}
			set
			{
				fillDownLabelsField = value;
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



		#region CT_PivotField attribute definitions

		/// <summary>
		/// Only the element's own attributes are read; each result is null when its attribute is
		/// absent, and anything unrecognised is ignored.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out bool? fillDownLabels, out bool? ignore)
		{
			fillDownLabels = null;
			ignore = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'FillDownLabels' property follows the CT_BooleanProperty schema type definition. A boolean (XML type "xsd:boolean") represents a binary state. 
					// The "true" and "false" forms are preferred when representing a boolean state. The element type "xsd:boolean" is used to denote such states. 
					case @"fillDownLabels":
						fillDownLabels = ST_OnOff.ParseBool(attribute.Value);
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
		/// The element is started but not ended here, so the caller closes it; null arguments are
		/// left out so a round trip keeps absent attributes absent.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? fillDownLabels = default(bool?), bool? ignore = default(bool?))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			if (fillDownLabels.HasValue)
			{
				attrName = @"fillDownLabels";
				attrVal = ST_OnOff.ToString(fillDownLabels.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (ignore.HasValue)
			{
				attrName = @"ignore";
				attrVal = ST_OnOff.ToString(ignore.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_PivotField attribute definitions
	}
}
