using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// This class is a member of underlying schema
    /// </summary>
    internal class CT_PageSetup_Chart
    {
        #region Constants

        /// <summary>
        /// The default copies property.
        /// </summary>
        internal const uint DefaultCopies = 1u;

        /// <summary>
        /// The default vertical dpi property.
        /// </summary>
        internal const int DefaultVerticalDpi = 600;

        /// <summary>
        /// The default horizontal dpi property.
        /// </summary>
        internal const int DefaultHorizontalDpi = 600;

        /// <summary>
        /// The default use first page number property.
        /// </summary>
        internal const bool DefaultUseFirstPageNumber = false;

        /// <summary>
        /// The default draft property.
        /// </summary>
        internal const bool DefaultDraft = false;

        /// <summary>
        /// The default black and white property.
        /// </summary>
        internal const bool DefaultBlackAndWhite = false;

        /// <summary>
        /// The default orientation property.
        /// </summary>
        internal const ST_PageSetupOrientation DefaultOrientation = ST_PageSetupOrientation.@default;

        /// <summary>
        /// The default first page number property.
        /// </summary>
        internal const uint DefaultFirstPageNumber = 1u;

        /// <summary>
        /// The default paper size property.
        /// </summary>
        internal const uint DefaultPaperSize = 1u;

        #endregion // Constants

        #region Member Variables

        /// <summary>
        /// Each attribute is nullable so that an attribute absent from the file stays null and is
        /// left out when saving, instead of being written back as its default. The Default
        /// constants are not applied anywhere in this class.
        /// </summary>
        uint? _paperSize;
        uint? _firstPageNumber;
        ST_PageSetupOrientation? _orientation;
        bool? _blackAndWhite;
        bool? _draft;
        bool? _useFirstPageNumber;
        int? _horizontalDpi;
        int? _verticalDpi;
        uint? _copies;

        #endregion // Member Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the PaperSize property.
        /// </summary>
        /// <value>The value assigned to the PaperSize property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies the paper size.</p>
        /// </remarks>
        public uint? PaperSize
        {
            get
            {
                return this._paperSize;
            }
            set
            {
                this._paperSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the FirstPageNumber property.
        /// </summary>
        /// <value>The value assigned to the FirstPageNumber property.</value>
        /// <remarks>
        /// <p class="body">This element specifies the first page number for the document.</p>
        /// </remarks>
        public uint? FirstPageNumber
        {
            get
            {
                return this._firstPageNumber;
            }
            set
            {
                this._firstPageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the Orientation property.
        /// </summary>
        /// <value>The value assigned to the Orientation property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies the orientation of the print.</p>
        /// </remarks>
        public ST_PageSetupOrientation? Orientation
        {
            get
            {
                return this._orientation;
            }
            set
            {
                this._orientation = value;
            }
        }

        /// <summary>
        /// Gets or sets the BlackAndWhite property.
        /// </summary>
        /// <value>The value assigned to the BlackAndWhite property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies whether to print in true color or in black and white.</p>
        /// </remarks>
        public bool? BlackAndWhite
        {
            get
            {
                return this._blackAndWhite;
            }
            set
            {
                this._blackAndWhite = value;
            }
        }

        /// <summary>
        /// Gets or sets the Draft property.
        /// </summary>
        /// <value>The value assigned to the Draft property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies whether to print in draft mode.</p>
        /// </remarks>
        public bool? Draft
        {
            get
            {
                return this._draft;
            }
            set
            {
                this._draft = value;
            }
        }

        /// <summary>
        /// Gets or sets the UseFirstPageNumber property.
        /// </summary>
        /// <value>The value assigned to the UseFirstPageNumber property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies whether to use first page number.</p>
        /// </remarks>
        public bool? UseFirstPageNumber
        {
            get
            {
                return this._useFirstPageNumber;
            }
            set
            {
                this._useFirstPageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the HorizontalDpi property.
        /// </summary>
        /// <value>The value assigned to the HorizontalDpi property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies the horizontal print quality</p>
        /// </remarks>
        public int? HorizontalDpi
        {
            get
            {
                return this._horizontalDpi;
            }
            set
            {
                this._horizontalDpi = value;
            }
        }

        /// <summary>
        /// Gets or sets the VerticalDpi property.
        /// </summary>
        /// <value>The value assigned to the VerticalDpi property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies the vertical print quality</p>
        /// </remarks>
        public int? VerticalDpi
        {
            get
            {
                return this._verticalDpi;
            }
            set
            {
                this._verticalDpi = value;
            }
        }

        /// <summary>
        /// Gets or sets the Copies property.
        /// </summary>
        /// <value>The value assigned to the Copies property.</value>
        /// <remarks>
        /// <p class="body">This attribute specifies the the number of copies to be printed.</p>
        /// </remarks>
        public uint? Copies
        {
            get
            {
                return this._copies;
            }
            set
            {
                this._copies = value;
            }
        }


        #endregion // Public Properties

        #region Methods

        /// <summary>
        /// Every out value starts as null and is set only when its attribute is present, so a
        /// missing attribute reads back as null rather than as a default. Attribute names that are
        /// not recognised are skipped. The names are compared after GetStrictQualifiedName resolves
        /// them against the document manager.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint? paperSize, out uint? firstPageNumber, out ST_PageSetupOrientation? orientation, out bool? blackAndWhite, out bool? draft, out bool? useFirstPageNumber, out int? horizontalDpi, out int? verticalDpi, out uint? copies)
        {
            paperSize = null;
            firstPageNumber = null;
            orientation = null;
            blackAndWhite = null;
            draft = null;
            useFirstPageNumber = null;
            horizontalDpi = null;
            verticalDpi = null;
            copies = null;

            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string name = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (name)
                {
                    case "paperSize":
                        // Numbers are parsed with the invariant culture, so the result does not
                        // depend on the machine's locale. A value that is negative, non-numeric or
                        // too large throws here and is not clamped. For example, "-1" fails for a
                        // uint.
                        paperSize = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "firstPageNumber":
                        firstPageNumber = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "orientation":
                        // An orientation value that is not recognised falls back to
                        // ST_PageSetupOrientation.@default instead of throwing.
                        orientation = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PageSetupOrientation>(attribute.Value, ST_PageSetupOrientation.@default);
                        break;
                    case "blackAndWhite":
                        // On/off values go through ST_OnOff rather than bool.Parse, so the
                        // markup's own spellings of true and false are accepted.
                        blackAndWhite = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "draft":
                        draft = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "useFirstPageNumber":
                        useFirstPageNumber = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "horizontalDpi":
                        horizontalDpi = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "verticalDpi":
                        verticalDpi = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "copies":
                        copies = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Only the attributes that have a value are written, and they are written in alphabetical
        /// order by name, regardless of parameter order. No end element is written here, so the
        /// caller has to close the element that was started.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? blackAndWhite = null, uint? copies = null, bool? draft = null, uint? firstPageNumber = null, int? horizontalDpi = null, ST_PageSetupOrientation? orientation = null, uint? paperSize = null, bool? useFirstPageNumber = null, int? verticalDpi = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attributeValue = null;
            string attributeName;
            if (blackAndWhite.HasValue)
            {
                attributeName = "blackAndWhite";
                attributeValue = ST_OnOff.ToString(blackAndWhite.Value);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            // num holds the unsigned values (copies, firstPageNumber and paperSize), and num2
            // holds the signed dpi values. Each is reused across attributes that share its type.
            uint num;
            if (copies.HasValue)
            {
                attributeName = "copies";
                num = copies.Value;
                // Numbers are formatted with the invariant culture so that they match what Read
                // parses with the same culture. For example, 600 is written as "600" with no group
                // separators.
                attributeValue = num.ToString(CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (draft.HasValue)
            {
                attributeName = "draft";
                attributeValue = ST_OnOff.ToString(draft.Value);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (firstPageNumber.HasValue)
            {
                attributeName = "firstPageNumber";
                num = firstPageNumber.Value;
                attributeValue = num.ToString(CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            int num2;
            if (horizontalDpi.HasValue)
            {
                attributeName = "horizontalDpi";
                num2 = horizontalDpi.Value;
                attributeValue = num2.ToString(CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (orientation.HasValue)
            {
                attributeName = "orientation";
                // Writes the enum's attribute string, which is expected to be the form that
                // ParseAttributeEnumValue reads back in Read.
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PageSetupOrientation>(orientation.Value);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (paperSize.HasValue)
            {
                attributeName = "paperSize";
                num = paperSize.Value;
                attributeValue = num.ToString(CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (useFirstPageNumber.HasValue)
            {
                attributeName = "useFirstPageNumber";
                attributeValue = ST_OnOff.ToString(useFirstPageNumber.Value);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (verticalDpi.HasValue)
            {
                attributeName = "verticalDpi";
                num2 = verticalDpi.Value;
                attributeValue = num2.ToString(CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

        }

        /// <summary>
        /// Returns a string that describes the element
        /// </summary>
        /// <returns>A string containing the element name</returns>
        public override string ToString()
        {
            Type thisObjType = this.GetType();
            if (thisObjType == null)
                return base.ToString();

            return thisObjType.Name;
	    }
        #endregion // Methods
    }
}
