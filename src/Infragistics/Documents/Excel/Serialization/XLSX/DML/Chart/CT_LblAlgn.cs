/*
 * Holds and serializes a chart element whose val attribute is an ST_LblAlgn label alignment. Read
 * walks the current element's attributes and converts val through the shared enum parser, keeping
 * ctr when val is absent. Write opens the named element under the c prefix and writes the enum's
 * attribute text as val, through the helper that mirrors the parser in Read.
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
	internal partial class CT_LblAlgn 
	{
	    #region Member Variables

		/// <summary>
		/// Read and Write are static and never touch this field; it is reached only through Val.
		/// </summary>
		private  ST_LblAlgn  valField;
		
		#endregion // Member Variables

		#region Base Overrides

		#region ToString

		/// <summary>
		/// Returns the short runtime type name instead of the namespace-qualified one, and the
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

		public ST_LblAlgn Val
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
		
		internal static void Read(XmlPartManagerBase partManager, out ST_LblAlgn val)
		{
			// ctr is both the result for an element without val and the default passed to the
			// parser for the val text.
			val = ST_LblAlgn.ctr;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				// Only the attribute whose resolved name is val is used; any other attribute is
				// passed over without error.
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LblAlgn>(attributeValue.Value, ST_LblAlgn.ctr);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_LblAlgn val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// The shared helper turns the alignment back into its attribute text, matching
				// what ParseAttributeEnumValue accepts in Read.
				attrByteValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LblAlgn>(val);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
