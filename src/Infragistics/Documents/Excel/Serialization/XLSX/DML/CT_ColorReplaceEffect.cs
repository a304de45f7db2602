/*
 * Writes a color-replace effect element and relays property updates, keeping no state of its own.
 * Save emits the start tag with the caller's name and the "a" prefix, has the inherited Group
 * write its content between the tags, and then emits the end tag. SetProperty forwards values to
 * that Group.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // OOXML_REF:  CT_ColorReplaceEffect : CT_ColorEffectBase
    // OOXML_REF:  CT_ColorReplaceEffect : CT_ColorEffectBase, ISupportSetProperty
    internal class CT_ColorReplaceEffect : CT_ColorEffectBase, ISupportSetProperty
    {

	#region Constructors (1)

        public CT_ColorReplaceEffect()
        {
        }

	#endregion // Constructors

	#region Methods (2)

        //  ===========================================================================
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (this.Group != null)
            {
                // Group.Save receives null as its element name; the start and end tags around its
                // output belong to this method.
                this.Group.Save(partManager, saveManager, writer, null);
            }

            writer.WriteEndElement();
        }
		//  ===========================================================================
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group != null)
            {
                // No Group means the property has nowhere to go and is ignored.
                this.Group.SetProperty(propId, value);
            }
        }

	#endregion // Methods
    }

}
