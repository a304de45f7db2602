/*
 * Stores the four basic DrawingML fill kinds (gradient, none, pattern and solid) as nullable
 * properties. The reader fills them through SetProperty keys, and Save writes each set one. Its
 * members are virtual, so EG_FillProperties can add picture and group fills. ClearAllFills and
 * SetNoFill let callers replace whatever fill is present.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    // <xsd:complexType name="EG_FillPropertiesBase">
    //     <xsd:choice>
    //       <xsd:element name="noFill" type="CT_NoFillProperties" minOccurs="0" maxOccurs="1"/>
    //       <xsd:element name="solidFill" type="CT_SolidColorFillProperties" minOccurs="0" maxOccurs="1"/>
    //       <xsd:element name="gradFill" type="CT_GradientFillProperties" minOccurs="0" maxOccurs="1"/>
    //       <xsd:element name="pattFill" type="CT_PatternFillProperties" minOccurs="0" maxOccurs="1"/>
    //     </xsd:choice>
    //</xsd:complexType>

    internal class EG_FillPropertiesBase {
        #region Properties - Public
        public CT_GradientFillProperties GradFill { get; set; }

        public CT_NoFillProperties NoFill { get; set; }

        public CT_PatternFillProperties PattFill { get; set; }

        public CT_SolidColorFillProperties SolidFill { get; set; }

        #region SetProperty

        /// <summary>
        /// Assigns one fill by key. A value of the wrong type is cast with as and stores null.
        /// Unlisted keys do nothing, which is why the derived override sends them here last.
        /// </summary>
        public virtual void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                case ElementPropertyIds.GradFill:
                    this.GradFill = value as CT_GradientFillProperties;
                    return;
                case ElementPropertyIds.NoFill:
                    this.NoFill = value as CT_NoFillProperties;
                    return;
                case ElementPropertyIds.PattFill:
                    this.PattFill = value as CT_PatternFillProperties;
                    return;
                case ElementPropertyIds.SolidFill:
                    this.SolidFill = value as CT_SolidColorFillProperties;
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        /// <summary>
        /// Claims exactly the four keys handled by SetProperty.
        /// </summary>
        public virtual bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.GradFill:
                case ElementPropertyIds.NoFill:
                case ElementPropertyIds.PattFill:
                case ElementPropertyIds.SolidFill:
                    return true;
            }

            return false;
        }


        #endregion HasProperty

        #endregion Properties - Public

        #region Properties - Internal
        // True if any of the fill elements are set
        internal virtual bool HasFill {
            get {
                // Only checks whether a property is non-null. It does not check which fill kind is
                // set or whether more than one is set.
                return ( this.GradFill != null || this.NoFill != null || this.PattFill != null || this.SolidFill != null );
            }
        }

        #endregion Properties - Internal

        #region Methods - Public

        /// <summary>
        /// The write order is gradient, none, pattern, then solid. Every non-null fill is written,
        /// so two set fills produce two sibling elements.
        /// </summary>
        public virtual void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null ) {
            // GradFill
            if ( this.GradFill != null  ) {
                this.GradFill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gradFill" );
            }

            // NoFill
            if ( this.NoFill != null ) {
                this.NoFill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/noFill" );
            }

            // PattFill
            if ( this.PattFill != null ) {
                this.PattFill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pattFill" );
            }

            // SolidFill
            if ( this.SolidFill != null ) {
                this.SolidFill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/solidFill" );
            }
        }

        // Clears all fills
        public virtual void ClearAllFills() {
            // A derived class overrides this method to null its own fills as well, after calling
            // this base version.
            this.GradFill = null;
            this.NoFill = null;
            this.PattFill = null;
            this.SolidFill = null;
        }

        // Sets the fill element to CT_NoFillProperties
        public void SetNoFill() {
            // Clearing first guarantees that NoFill ends up as the only fill. For example, with
            // SolidFill set, the clear removes it so Save writes just the noFill element. Because
            // the call is virtual, a derived instance also loses its picture and group fills.
            this.ClearAllFills();
            this.NoFill = new CT_NoFillProperties();
        }

        #endregion Methods - Public

	}
}
