/*
 * Holds and serializes a chart element whose val attribute is an unsigned 16-bit count. Read
 * parses val from the current element's attributes with the invariant culture, starting from 0
 * when val is absent. Write opens the named element under the c prefix and writes val as plain
 * digits.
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
	internal partial class CT_Skip 
	{
	    #region Member Variables

		/// <summary>
		/// Only Val reads or writes this field; Read and Write are static and carry the count as a
		/// parameter.
		/// </summary>
		private  ushort  valField;
		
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

		public ushort Val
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
		
		internal static void Read(XmlPartManagerBase partManager, out ushort val)
		{
			// Unlike CT_LblOffset there is no declared default constant, so an element without val
			// yields 0.
			val = 0;
			
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attributeValue.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName( partManager.DocumentManager);
				
				switch (attrLocalName)
				{
					case "val":
						// Text out of the 0 to 65535 range or not a number makes ushort.Parse
						// throw rather than leave 0 in place.
						val = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion //Read	
	
		#region Write			
		
		internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			{
				String attrByteValue			= null;
				String attrLocalName	= null;

				// val
				attrLocalName = "val";
				// E.g. 3 is written as "3"; the invariant culture keeps the text the same whatever
				// the thread culture.
				attrByteValue = val.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrLocalName, attrByteValue);
			}
		}

		#endregion //Write	
		#endregion // Methods
    }	
}
