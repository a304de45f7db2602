/*
 * Holds and serializes a chart element whose single val attribute is a double; CT_DateAx uses it
 * for its major and minor units. Read walks the current element's attributes and parses val with
 * the invariant culture, leaving 0 when val is absent. Write opens the named element under the c
 * prefix and emits val in round-trip form, so reading the written text gives back the same double.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal partial class CT_AxisUnit 
	{
	    #region Member Variables

		/// <summary>
		/// Set and read only through Val; Read and Write are static and pass the number in and out
		/// as a parameter, never through this field.
		/// </summary>
		private  double  valField;
		
		#endregion // Member Variables

		#region Base Overrides

		#region ToString

		/// <summary>
		/// Returns the short runtime type name instead of the namespace-qualified name from
		/// object.ToString, and DebuggerHidden keeps the debugger from stepping into it.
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

		public double Val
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
		
		internal static void Read(XmlPartManagerBase partManager, out double val)
		{
			// A missing val leaves 0, but a val that is not a number makes double.Parse throw
			// FormatException instead of falling back to 0.
			val = 0;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						val = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, double val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// The R format gives the shortest text that parses back to the identical double,
				// e.g. 0.1 becomes "0.1", and the invariant culture keeps the dot as separator on
				// any thread culture.
				attrByteValue = val.ToString("R", CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
