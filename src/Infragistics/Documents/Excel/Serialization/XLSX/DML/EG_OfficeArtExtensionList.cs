/*
 * Collects repeated DrawingML ext elements in a list that the reader appends to, one SetProperty
 * call per element. Save writes them back in the order they were added. The list is created in the
 * constructor and has a private setter, so callers share and modify that same instance.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    // <xsd:complexType name="EG_OfficeArtExtensionList">
    //     <xsd:sequence>
    //       <xsd:element name="ext" type="CT_OfficeArtExtension" minOccurs="0" maxOccurs="unbounded"/>
    //     </xsd:sequence>
    //</xsd:complexType>

    internal class EG_OfficeArtExtensionList {
        #region Constructor

        #region Constructor - 1 instance
        public EG_OfficeArtExtensionList() {
            // Creating the list up front lets SetProperty add to it without a null check. Only
            // this constructor assigns Ext.
            this.Ext = new List<CT_OfficeArtExtension>();
        }
        #endregion Constructor - 1 instance

        #endregion Constructor

        #region Properties

        public List<CT_OfficeArtExtension> Ext { get; private set; }

        #endregion Properties
        
        #region Properties - Public

        #region SetProperty

        public void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                case ElementPropertyIds.Ext:
                    // Appends rather than replaces, so several ext elements accumulate in arrival
                    // order and duplicates are kept. The value is cast with as, so a value of
                    // another type adds a null entry.
                    this.Ext.Add( value as CT_OfficeArtExtension );
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        public bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.Ext:
                    return true;
            }

            return false;
        }

        #endregion HasProperty

        #endregion Properties - Public

        #region Methods

        #region Public

        #region Save

        public void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null ) {
            // Ext
            if ( this.Ext != null ) {
                // Items are written in list order under the same ext element name. An empty list
                // writes nothing.
                foreach ( CT_OfficeArtExtension item in this.Ext ) {
                    item.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ext" );
                }
            }
        }

        #endregion Save

        #endregion Public

        #endregion Methods

	}
}
