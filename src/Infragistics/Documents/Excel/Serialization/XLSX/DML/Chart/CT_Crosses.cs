/*
 * Holds and serializes a chart element whose val attribute is an ST_Crosses value. Read walks the
 * current element's attributes and converts val through the shared enum parser, keeping autoZero
 * when val is absent. Write opens the named element under the c prefix and writes the enum's
 * attribute text as val, using the helper that mirrors the parser in Read.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal partial class CT_Crosses 
	{
	    #region Member Variables

		/// <summary>
		/// Only Val touches this field; the static Read and Write methods take and return the enum
		/// as a parameter.
		/// </summary>
		private  ST_Crosses  valField;
		
		#endregion // Member Variables

		#region Base Overrides

		#region ToString

		/// <summary>
		/// Returns the short runtime type name rather than the namespace-qualified one, and the
		/// debugger steps over it.
		/// </summary>
		[DebuggerHidden]
		public override string ToString()
		{
			Type thisType = this.GetType();

			if (thisType != null)
				return thisType.Name;

			return base.ToString();
		}

		#endregion //ToString

		#endregion //Base Overrides	

		#region Public Properties

		public ST_Crosses Val
		{
			get
			{ 
				return this.valField;	
			}
			set
			{ 
				this.valField = value;
			}
		}

		

		#endregion //Public Properties

		#region Internal Properties     
    
		#endregion //Internal Properties	
	    
		#region Methods    
    
		#region Read
		
		internal static void Read(XmlPartManagerBase partManager, out ST_Crosses val)
		{
			// autoZero is both the result for an element without val and the default handed to the
			// parser for the val text.
			val = ST_Crosses.autoZero;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				// Attributes are matched by their resolved name, so any attribute other than val
				// is skipped, and if val appeared more than once the last one read would win.
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Crosses>(attributeValue.Value, ST_Crosses.autoZero);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_Crosses val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// The shared helper turns the enum back into its attribute text, the counterpart
				// of ParseAttributeEnumValue in Read.
				attrByteValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Crosses>(val);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
