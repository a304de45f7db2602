/*
 * Writes a duotone effect element whose content comes entirely from the inherited Group. Save
 * brackets the Group's output with a start and end tag under the "a" prefix, using the element
 * name the caller supplies. SetProperty forwards values to the Group and does nothing when there
 * is none.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // OOXML_REF:  CT_DuotoneEffect : CT_ColorEffectBase
    // OOXML_REF:  CT_DuotoneEffect : CT_ColorEffectBase, ISupportSetProperty
    internal class CT_DuotoneEffect : CT_ColorEffectBase, ISupportSetProperty
    {

	#region Constructors (1)

        public CT_DuotoneEffect()
        {
        }

	#endregion // Constructors


	#region Methods (2)

		//  ===========================================================================
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a" );

            if(this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            // Closes the element even when no Group content was written, which gives an empty
            // element.
            writer.WriteEndElement();
        }
		//  ===========================================================================
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if(this.Group != null )
            {
                this.Group.SetProperty( propId, value );
            }
        }

	#endregion // Methods
    }

}
