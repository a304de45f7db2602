/*
 * Extends the base fill choice with picture and group fills, so one object covers all six
 * DrawingML fill kinds. Each override handles its own two keys or fields, then defers to or
 * combines with EG_FillPropertiesBase. Because SetNoFill in the base calls the virtual
 * ClearAllFills, it also clears the fills added here.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    // <xsd:complexType name="EG_FillProperties">
    //   <xsd:complexContent>
    //     <xsd:extension base="EG_FillPropertiesBase">
    //       <xsd:choice>
    //         <xsd:element name="blipFill" type="CT_BlipFillProperties" minOccurs="0" maxOccurs="1"/>
    //         <xsd:element name="grpFill" type="CT_GroupFillProperties" minOccurs="0" maxOccurs="1"/>
    //       </xsd:choice>
    //     </xsd:extension>
    //   </xsd:complexContent>
    //</xsd:complexType>

    internal class EG_FillProperties : EG_FillPropertiesBase {
        #region Properties - Public
        public CT_BlipFillProperties_DML BlipFill { get; set; }

        public CT_GroupFillProperties GrpFill { get; set; }

        #region SetProperty

        /// <summary>
        /// BlipFill and GrpFill are handled here; every other key goes to the base switch. An
        /// unknown key is therefore ignored there rather than here.
        /// </summary>
        public override void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                case ElementPropertyIds.BlipFill:
                    this.BlipFill = value as CT_BlipFillProperties_DML;
                    return;
                case ElementPropertyIds.GrpFill:
                    this.GrpFill = value as CT_GroupFillProperties;
                    return;
                default:
                    base.SetProperty( propId, value );
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        /// <summary>
        /// Claims the two local keys, then asks the base for the other four fill keys.
        /// </summary>
        public override bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.BlipFill:
                case ElementPropertyIds.GrpFill:
                    return true;
            }

            return base.HasProperty( propId );
        }


        #endregion HasProperty

        #endregion Properties - Public

        #region Properties - Internal
        // True if any of the fill elements are set
        internal override bool HasFill {
            get {
                // Combines the base check of the four basic fills with the two local ones. Any one
                // of the six being set makes this true.
                return ( base.HasFill || this.GrpFill != null || this.BlipFill != null );
            }
        }

        #endregion Properties - Internal

        #region Methods - Public

        #region Save

        /// <summary>
        /// The base fills are written first, in the base's order. BlipFill and GrpFill follow, so
        /// these two always come after any gradient, none, pattern or solid fill.
        /// </summary>
        public override void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null ) {
            // Base
            base.Save( partManager, saveManager, writer, elementName );

            // BlipFill
            if ( this.BlipFill != null ) {
                this.BlipFill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blipFill" );
            }

            // GrpFill
            if ( this.GrpFill != null ) {
                this.GrpFill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grpFill" );
            }
        }

        #endregion Save

        /// <summary>
        /// The base call clears the four basic fills. The two local fills are then nulled, so
        /// afterwards HasFill is false and Save writes nothing.
        /// </summary>
        public override void ClearAllFills() {
            base.ClearAllFills();

            this.BlipFill = null;
            this.GrpFill = null;
        }

        #endregion Methods - Public

	}
}
