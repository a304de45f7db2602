/*
 * Holds the DrawingML geometry choice, either a custom or a preset shape geometry, as two nullable
 * properties. The reader assigns them by key through SetProperty. Save writes whichever is set
 * under its namespace-qualified element name.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    // <xsd:complexType name="EG_Geometry">
    //   <xsd:choice>
    //     <xsd:element name="custGeom" type="CT_CustomGeometry2D" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="prstGeom" type="CT_PresetGeometry2D" minOccurs="0" maxOccurs="1"/>
    //   </xsd:choice>
    // </xsd:complexType>
    internal class EG_Geometry {
        #region Properties - Public
        public CT_CustomGeometry2D CustGeom { get; set; }

        public CT_PresetGeometry2D PrstGeom { get; set; }

        #region SetProperty

        /// <summary>
        /// A wrong-typed value stores null through as, and keys other than CustGeom and PrstGeom
        /// are ignored.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                case ElementPropertyIds.CustGeom:
                    this.CustGeom = value as CT_CustomGeometry2D;
                    return;
                case ElementPropertyIds.PrstGeom:
                    this.PrstGeom = value as CT_PresetGeometry2D;
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        /// <summary>
        /// True only for the two keys SetProperty assigns.
        /// </summary>
        public bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.CustGeom:
                case ElementPropertyIds.PrstGeom:
                    return true;
            }

            return false;
        }


        #endregion HasProperty

        #endregion Properties - Public

        #region Methods - Public
        #region Save

        /// <summary>
        /// CustGeom is written before PrstGeom. Nothing stops both from being written if both are
        /// set, and nothing is written if neither is. The elementName argument does not name any
        /// output.
        /// </summary>
        public void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName ) {

            if ( this.CustGeom != null ) {
                this.CustGeom.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/custGeom" );
            }

            if ( this.PrstGeom != null ) {
                this.PrstGeom.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstGeom" );
            }
        }

        #endregion Save

        #endregion Methods - Public

	}
}
