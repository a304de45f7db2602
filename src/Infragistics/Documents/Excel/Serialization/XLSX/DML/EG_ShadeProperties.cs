/*
 * Holds the DrawingML shade choice, either linear or path shading, as two nullable properties. The
 * reader assigns them by key through SetProperty. Save writes whichever is set under its
 * namespace-qualified element name.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    // <xsd:complexType name="EG_ShadeProperties">
    //   <xsd:choice>
    //     <xsd:element name="lin" type="CT_LinearShadeProperties" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="path" type="CT_PathShadeProperties" minOccurs="0" maxOccurs="1"/>
    //   </xsd:choice>
    // </xsd:complexType>

    internal class EG_ShadeProperties {
        #region Properties - Public
        public CT_LinearShadeProperties Lin { get; set; }

        public CT_PathShadeProperties Path { get; set; }

        #region SetProperty

        /// <summary>
        /// A wrong-typed value stores null through as, and keys other than Lin and Path leave both
        /// properties unchanged.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                case ElementPropertyIds.Lin:
                    this.Lin = value as CT_LinearShadeProperties;
                    return;
                case ElementPropertyIds.Path:
                    this.Path = value as CT_PathShadeProperties;
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        /// <summary>
        /// True only for Lin and Path, the keys SetProperty handles.
        /// </summary>
        public bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.Lin:
                case ElementPropertyIds.Path:
                    return true;
            }

            return false;
        }


        #endregion HasProperty

        #endregion Properties - Public

        #region Methods - Public
        #region Save

        /// <summary>
        /// Lin is written before Path, and both are written if both are set. The elementName
        /// argument does not name any output.
        /// </summary>
        public void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName ) {

            if ( this.Lin != null ) {
                this.Lin.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lin" );
            }

            if ( this.Path != null ) {
                this.Path.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/path" );
            }
        }

        #endregion Save

        #endregion Methods - Public

	}
}
