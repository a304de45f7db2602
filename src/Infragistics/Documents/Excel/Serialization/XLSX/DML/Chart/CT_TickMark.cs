/*
 * Holds and serializes a chart element whose val attribute is an ST_TickMark tick-mark style. Read
 * walks the current element's attributes and converts val through the shared enum parser, keeping
 * DefaultVal when val is absent. Write opens the named element under the c prefix and writes the
 * enum's attribute text as val, through the helper that mirrors the parser in Read.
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
	internal partial class CT_TickMark 
	{
	    #region Constants

		/// <summary>
		/// Read uses this constant twice: as the starting value when no val attribute exists and as
		/// the default passed to the enum parser.
		/// </summary>
		internal const ST_TickMark DefaultVal =  ST_TickMark.cross;

	    #endregion //Constants		
    
	    #region Member Variables

		/// <summary>
		/// The static Read and Write methods never use this field; only Val sets or returns it.
		/// </summary>
		private  ST_TickMark  valField;
		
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

		public ST_TickMark Val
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
		
		internal static void Read(XmlPartManagerBase partManager, out ST_TickMark val)
		{
			val = CT_TickMark.DefaultVal;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				// Names are compared after resolution, so only an attribute resolving to val is
				// used; every other attribute is ignored.
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TickMark>(attributeValue.Value, CT_TickMark.DefaultVal);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TickMark val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// The shared helper turns the style back into its attribute text, the form that
				// ParseAttributeEnumValue reads in Read.
				attrByteValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TickMark>(val);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
