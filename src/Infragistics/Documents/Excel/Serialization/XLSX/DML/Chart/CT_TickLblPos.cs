/*
 * Holds and serializes a chart element whose val attribute is an ST_TickLblPos tick-label
 * position. Read walks the current element's attributes, starting from DefaultVal and replacing it
 * with the parsed value when a val attribute is present. Write opens the named element under the c
 * prefix and writes the enum's attribute text as val, through the helper that mirrors the parser
 * used in Read.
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
	internal partial class CT_TickLblPos 
	{
	    #region Constants

		/// <summary>
		/// Declared default for a tick-label position. Read below starts from this constant.
		/// </summary>
		internal const ST_TickLblPos DefaultVal =  ST_TickLblPos.nextTo;

	    #endregion //Constants		
    
	    #region Member Variables

		/// <summary>
		/// Read and Write are static and pass the position as a parameter; this field is set and
		/// read only through Val.
		/// </summary>
		private  ST_TickLblPos  valField;
		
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

		public ST_TickLblPos Val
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
		
		internal static void Read(XmlPartManagerBase partManager, out ST_TickLblPos val)
		{
			// With no val attribute the result is DefaultVal.
			val = DefaultVal;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				// Attributes are matched by resolved name, so an element carrying extra attributes
				// still reads, and only val changes the result.
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TickLblPos>(attributeValue.Value, ST_TickLblPos.high);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TickLblPos val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// The shared helper turns the position back into its attribute text, the inverse
				// of ParseAttributeEnumValue in Read.
				attrByteValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TickLblPos>(val);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
