/*
 * Serializes a gradient stop: an element carrying a required pos percentage, plus whatever the
 * inherited Group writes inside it. Save calls the static Write to open the element and emit pos,
 * adds the Group's content, and closes the element. Read pulls pos from the reader's current
 * element. Both directions pass the document's Conformance setting to the percentage type.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // OOXML_REF:  CT_GradientStop : CT_ColorEffectBase
    // OOXML_REF:  CT_GradientStop : CT_ColorEffectBase, ISupportSetProperty
    internal class CT_GradientStop : CT_ColorEffectBase, ISupportSetProperty
    {
	#region Constructors (1)

        public CT_GradientStop()
        {
        }

	#endregion // Constructors

	#region Properties (1)

        /// <summary>
        /// Unlike the nullable attributes of the other effects, this value is written on every
        /// save; Write has no path that omits it.
        /// </summary>
        public ST_PositiveFixedPercentage Pos { get; set; }

	#endregion // Properties

	#region Methods (4)

		//  ===========================================================================
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write leaves the element open; the WriteEndElement below closes it after the Group
            // content.
            Write(partManager, elementName, Pos);

            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            writer.WriteEndElement();
        }
		//  ===========================================================================
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group != null)
            {
                this.Group.SetProperty(propId, value);
            }
        }
		//  ===========================================================================
        internal static void Read(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage pos)
        {
			// If the element has no pos attribute, the out value stays at the type's default.
			pos = default(ST_PositiveFixedPercentage);
            
            foreach(AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attrValue.AttributeName;
                switch (name.GetStrictQualifiedName(partManager.DocumentManager ))
                {
                    // Unrecognized attributes are skipped, and a repeated pos leaves the last
                    // parsed value.
                    case "pos"
                        :
                        pos = ST_PositiveFixedPercentage.Parse(attrValue.Value, partManager.DocumentManager.Conformance);
                        break;
                }
            }
        }
		//  ===========================================================================
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_PositiveFixedPercentage pos)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attributeValue = null;
            string attributeName = null;
            
            attributeName = "pos";
            // The text form depends on the conformance setting, the same one Read uses to parse it
            // back.
            attributeValue = pos.ToString(partManager.DocumentManager.Conformance);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

	#endregion // Methods
    }

}
