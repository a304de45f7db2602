/*
 * Holds one chart data block: its required unsigned id plus a numeric dimension, a string
 * dimension and extensions. Read and Write handle only the id attribute, while child elements are
 * attached one at a time through SetProperty as the reader meets them.
 */
using System; 
using System.Collections.Generic; 
using System.Globalization; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_Data">
	//     <sequence>
	//       <element name="numDim" type="CT_NumericDimension" minOccurs="0" maxOccurs="unbounded" /> 
	//       <element name="strDim" type="CT_StringDimension" minOccurs="0" maxOccurs="unbounded" /> 
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//     <attribute name="id" use="required" type="xsd:unsignedInt" /> 
	//   </complexType>
	//   
	// </scheme>
	//
	internal class CT_Data : ISupportSetProperty
	{
		
		private uint idField; 
		
		public CT_Data()
		{
			this.ExtLst = new List<CT_Extension>(); 
		}
		public List<CT_Extension> ExtLst { get; private set; }
		
		public uint Id
		{
			get
			{
				return this.idField; 
			}
			set
			{
				this.idField = value; 
			}
		}
		/// <summary>
		/// Each of NumDim and StrDim holds a single dimension, so a second numDim or strDim passed
		/// to SetProperty replaces the first rather than adding to it.
		/// </summary>
		public CT_NumericDimension NumDim { get; set; }
		public CT_StringDimension StrDim { get; set; }
		public CT_StringDimension StrDimColor { get; set; }
		internal static void Read(XmlPartManagerBase partManager, out uint id)
		{

			// The id starts at 0 and stays 0 when the attribute is absent. Parsing uses the
			// invariant culture, so "12" gives 12 under any locale, while a negative or
			// non-numeric value makes uint.Parse throw.
			id = 0;
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "id":
						id = uint.Parse(attrValue.Value, global::System.Globalization.CultureInfo.InvariantCulture); 
						break; 
				}
			}
		}
		/// <summary>
		/// The id attribute is written unconditionally, even when it is 0. Only the start tag and
		/// that attribute are emitted, so the caller writes the dimensions and closes the element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			uint id)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			string attrValue = null; 
			string attributeName = null; 
			// Write out all of the attributes of the element.
			attributeName = "id";
			attrValue = id.ToString(global::System.Globalization.CultureInfo.InvariantCulture); 
			partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
		}
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add( value as CT_Extension); 
					break; 
				case ElementPropertyIds.NumDim:
					this.NumDim = value as CT_NumericDimension; 
					break; 
				case ElementPropertyIds.StrDim:
					this.StrDim = value as CT_StringDimension; 
					break; 
			}
		}
		#endregion 
		#region Overrides
        public override string ToString()
        {
			Type instanceType = this.GetType(); 
			return instanceType != null ? instanceType.Name : base.ToString();

        }
		#endregion 
	}
}
