using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Text Run
    /// <br/><para>Element name: [r|br|fld]</para>
    /// <br/><para>Complex Type: EG_TextRun</para>
    /// </summary>
    internal class EG_TextRun : ISupportSetProperty
    {
        #region public properties

        /// <summary>
        /// This element specifies the existence of a regular text run within the DrawingML
        /// presentation.This text run contains a run of text with uniform properties (i.e. same
        /// formatting, etc).
        ///
        /// <para>Element name: r </para>
        /// <para>Complex Type: CT_RegularTextRun</para>
        /// </summary>
        public CT_RegularTextRun_DML R { get; set; }


        /// <summary>
        /// This element specifies the existence of a line break in the parent paragraph at the
        /// specified position.This acts as an additional text run for the purpose of text
        /// properties, in that it has a set of text properties itself, but does not contain any text
        /// of its own.
        ///
        /// <para>Element name: br </para>
        /// <para>Complex Type: CT_TextLineBreak</para>
        /// </summary>

        public CT_TextLineBreak Br { get; set; }


        /// <summary>
        /// This element specifies the existence of a text field within this paragraph.Text
        /// fields are other items (such as slide header, footer, date, and time) that are to be
        /// contained within a text body.This element goes onto contain a type element,
        /// specifying what field this element is, and it then contains a run of text with its own
        /// text properties.
        ///
        /// <para>Element name: fld </para>
        /// <para>Complex Type: CT_TextField</para>
        /// </summary>
        public CT_TextField Fld { get; set; }

        #endregion // public properties

        #region Save implementation
        /// <summary>
        /// Saves the EG_TextRun.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="saveManager"></param>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            if (this.R != null)
                this.R.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/r");
            if (this.Br != null)
                this.Br.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/br");
            if (this.Fld != null)
                this.Fld.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fld");
        }
        #endregion // Save implementation

        #region ISupportSetProperty Members

        /// <summary>
        /// Stores any of the three run kinds by id. A value of the wrong type becomes null through
        /// the "as" cast, and other ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Br:
                    this.Br = value as CT_TextLineBreak;
                    break;

                case ElementPropertyIds.Fld:
                    this.Fld = value as CT_TextField;
                    break;

                case ElementPropertyIds.R:
                    this.R = value as CT_RegularTextRun_DML;
                    break;
            }
        }

        /// <summary>
        /// Reports true for Br, Fld and R, the same ids SetProperty stores.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.Br:
                case ElementPropertyIds.Fld:
                case ElementPropertyIds.R:
                    return true;
            }
            return false;
        }

        #endregion
    }
}
