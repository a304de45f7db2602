/*
 * Holds the DrawingML effect-properties choice: a flat effect list or an effect container used as
 * a graph. Each is stored as one nullable property that the reader fills through SetProperty keys.
 * Save writes whichever is set under its namespace-qualified element name.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    //	<xsd:complexType name="EG_EffectProperties">
    //  <xsd:choice>
    //    <xsd:element name="effectLst" type="CT_EffectList" minOccurs="0" maxOccurs="1"/>
    //    <xsd:element name="effectDag" type="CT_EffectContainer" minOccurs="0" maxOccurs="1"/>
    //  </xsd:choice>
    //</xsd:complexType>
    internal class EG_EffectProperties {
        #region Properties

        public CT_EffectContainer EffectDag { get; set; }

        public CT_EffectList EffectLst { get; set; }

        #endregion Properties

        #region Properties - Public

        #region SetProperty

        /// <summary>
        /// Unknown keys are ignored. A value of the wrong type is cast with as and stores null.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                case ElementPropertyIds.EffectDag:
                    this.EffectDag = value as CT_EffectContainer;
                    return;
                case ElementPropertyIds.EffectLst:
                    this.EffectLst = value as CT_EffectList;
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        /// <summary>
        /// Returns true only for EffectDag and EffectLst, the same keys SetProperty assigns.
        /// </summary>
        public bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.EffectDag:
                case ElementPropertyIds.EffectLst:
                    return true;
			}

            return false;
        }

        #endregion HasProperty

        #endregion Properties - Public

        #region Methods

        #region Public

        #region Save

        /// <summary>
        /// If both are set, EffectDag is written before EffectLst, and nothing enforces that only
        /// one is present. With neither set, nothing is written. The elementName argument is not
        /// used to name any output.
        /// </summary>
        public void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName ) {
            if ( this.EffectDag != null ) {
                this.EffectDag.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectDag" );
			}

            if ( this.EffectLst != null ) {
                this.EffectLst.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectLst" );
            }
        }

        #endregion Save

        #endregion Public

        #endregion Methods

	}
}
