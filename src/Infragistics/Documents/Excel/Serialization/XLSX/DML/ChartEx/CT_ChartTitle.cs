/*
 * Holds a chart title's position, alignment and overlay flag on top of the text and shape content
 * inherited from ChartExTitleBase, and moves those three attributes between XML and the object.
 * Reading goes through the attribute-scanning Read overload, which fills nullable out values that
 * the other Read overload copies onto a new instance. Writing opens a cx element and emits only
 * the attributes that have values. Child content is routed through SetProperty to the base class.
 */
using System; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_ChartTitle">
	//     <complexContent>
	//       <extension base="cx:CT_ChartTitleBase">
	//         <attribute name="pos" use="optional" default="t" type="cx:ST_SidePos" /> 
	//         <attribute name="align" use="optional" default="ctr" type="cx:ST_PosAlign" /> 
	//         <attribute name="overlay" use="optional" default="0" type="s_ST_OnOff" /> 
	//       </extension>
	//     </complexContent>
	//   </complexType>
	//   
	//   <simpleType name="ST_SidePos">
	//     <restriction base="xsd:string">
	//       <enumeration value="t" /> 
	//       <enumeration value="b" /> 
	//       <enumeration value="r" /> 
	//       <enumeration value="l" /> 
	//     </restriction>
	//   </simpleType>
	//   
	//  <simpleType name="ST_PosAlign">
	//     <restriction base="xsd:string">
	//       <enumeration value="min" /> 
	//       <enumeration value="ctr" /> 
	//       <enumeration value="max" /> 
	//     </restriction>
	//   </simpleType>
	// </scheme>
	//
	internal class CT_ChartTitle : ChartExTitleBase, ISupportSetProperty
	{
		
		/// <summary>
		/// These defaults are not applied by Read or Write here; an absent attribute stays null on
		/// the object rather than taking one of these values.
		/// </summary>
		internal const bool DefaultOverlay = false;
		internal const ST_PosAlign DefaultAlign = ST_PosAlign.ctr;
		internal const ST_SidePos DefaultPos = ST_SidePos.t;
		
		public CT_ChartTitle()
		{
		}
		
		public ST_SidePos? Pos { get; set; }
		public ST_PosAlign? Align { get; set; }
		public bool? Overlay { get; set; }
		/// <summary>
		/// Returns a title with only its attributes filled; child elements such as the text arrive
		/// afterwards through SetProperty.
		/// </summary>
		internal static CT_ChartTitle Read(XmlPartManagerBase partManager)
		{
			ST_SidePos? pos = default(ST_SidePos?);
			ST_PosAlign? align = default(ST_PosAlign?);
			bool? overlay = default(bool?);

			CT_ChartTitle.Read(partManager, out pos, out align, out overlay);
			CT_ChartTitle returnValue = new CT_ChartTitle();

			returnValue.Align = align;
			returnValue.Overlay = overlay;
			returnValue.Pos = pos;
			return returnValue;
		}
		/// <summary>
		/// Each out value starts as null, so an attribute missing from the element stays null and
		/// Write later omits it, keeping its absence through a round trip. Attribute names other
		/// than pos, align and overlay are skipped.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_SidePos? pos, out ST_PosAlign? align, out bool? overlay)
		{

			pos = default(ST_SidePos?);
			align = default(ST_PosAlign?);
			overlay = default(bool?);
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "pos":
						pos = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SidePos>(attrValue.Value, ST_SidePos.l); 
						break; 
					case "align":
						align = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PosAlign>(attrValue.Value, ST_PosAlign.min); 
						break; 
					case "overlay":
						overlay = ST_OnOff.ParseBool(attrValue.Value); 
						break; 
				}
			}
		}
		/// <summary>
		/// Writes only the start tag and attributes, so the caller must write any child elements
		/// and close the element. Attributes go out in the order align, overlay, pos, and a null
		/// argument writes nothing for that attribute.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			ST_PosAlign? align = null, 
			bool? overlay = null, 
			ST_SidePos? pos = null)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			string attrValue = null; 
			string attributeName = null; 
			// Write the attributes of the element.
			if (align != null)
			{
				attributeName = "align";
				attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(align.Value); 
				partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
			}
			if (overlay != null)
			{
				attributeName = "overlay";
				attrValue = ST_OnOff.ToString(overlay.Value); 
				partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
			}
			if (pos != null)
			{
				attributeName = "pos";
				attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(pos.Value); 
				partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
			}
		}
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// The base class reports whether it recognized the id, but that result is dropped
			// here, so an id it does not handle changes nothing.
			this.SetPropertyCore(propId, value); 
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
