/*
 * Holds and serializes a chart element whose val attribute is an ST_TimeUnit. CT_DateAx keeps one
 * for each of its base, major and minor time units. Read walks the current element's attributes
 * and converts val through the shared enum parser, keeping DefaultVal (days) when val is absent.
 * Write opens the named element under the c prefix and writes the unit's attribute text as val.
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
	internal partial class CT_TimeUnit 
	{
	    #region Constants

		/// <summary>
		/// Read uses this constant both as the starting value when val is missing and as the
		/// default passed to the enum parser.
		/// </summary>
		internal const ST_TimeUnit DefaultVal =  ST_TimeUnit.days;

	    #endregion //Constants		
    
	    #region Member Variables

		/// <summary>
		/// Reached only through Val; Read and Write are static and carry the unit as a parameter.
		/// </summary>
		private  ST_TimeUnit  valField;
		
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

		public ST_TimeUnit Val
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
		
		internal static void Read(XmlPartManagerBase partManager, out ST_TimeUnit val)
		{
			val = CT_TimeUnit.DefaultVal;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				// Only the attribute whose resolved name is val changes the result; any other
				// attribute is skipped.
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TimeUnit>(attributeValue.Value, CT_TimeUnit.DefaultVal);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TimeUnit val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// The shared helper turns the unit back into its attribute text, matching what
				// ParseAttributeEnumValue reads in Read.
				attrByteValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TimeUnit>(val);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
