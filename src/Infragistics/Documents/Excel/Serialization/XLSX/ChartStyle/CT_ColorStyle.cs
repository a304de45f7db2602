/*
 * Holds one chart color style: an ordered list of base colors, a list of variations that each
 * carry color transforms, an optional extension list, and the meth and id attributes. The static
 * Read and Write deal only with the element's attributes. Read pulls meth and id from the element
 * the reader is on. Write opens the element, writes id then meth, and leaves it open, so
 * ChartStyleExtensions.Save can write the colors, variations and extLst as children and then close
 * it. CreateDefault builds a filled instance with six accent scheme colors and nine variations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class CT_ColorStyle
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CT_ColorStyle"/> class.
        /// </summary>
        public CT_ColorStyle()
        {
            // Both lists are created here and their setters are private, so they are never null. A
            // fresh instance has no colors or variations and saves as an element with only its
            // attributes.
            this.Colors = new List<CT_DMLColorBase>();
            this.Variations = new List<CT_ColorStyleVariation>();
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Base colors. ChartStyleExtensions.Save writes them in list order, before any variation.
        /// </summary>
        public List<CT_DMLColorBase> Colors { get; private set; }

        /// <summary>
        /// Written after all colors, each as a cs variation element holding its group of color
        /// transforms.
        /// </summary>
        public List<CT_ColorStyleVariation> Variations { get; private set; }

        /// <summary>
        /// Optional; when null, no extLst child is written.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst { get; set; }

        /// <summary>
        /// When null, Write leaves out the meth attribute. When the attribute is absent, Read
        /// returns default(ST_ColorStyleMethod).
        /// </summary>
        public ST_ColorStyleMethod Meth { get; set; }

        /// <summary>
        /// Null means no id attribute. Read parses it as an unsigned 32-bit number using the
        /// invariant culture.
        /// </summary>
        public uint? Id { get; set; }
        #endregion // Properties

        #region Methods

        #region Public

        #region Read/Write

        /// <summary>
        /// Scans the attributes of the current element and matches each one by the strict qualified
        /// name the document manager returns. Any other name is ignored, and if a name appears
        /// twice the later value wins. Both outputs start at their defaults, so a missing attribute
        /// leaves meth at its default and id null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_ColorStyleMethod meth, out uint? id)
        {
            meth = default(ST_ColorStyleMethod);
            id = default(uint?);
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string attributeStrictName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case "meth": meth = ST_ColorStyleMethod.Parse(attribute.Value); break;
                    // uint.Parse throws FormatException for non-numeric text and OverflowException
                    // for anything outside 0 to 4294967295, such as -1. Nothing here catches
                    // either exception.
                    case "id": id = uint.Parse(attribute.Value, CultureInfo.InvariantCulture); break;
                }
            }
        }

        /// <summary>
        /// Opens the element under the cs prefix and writes its attributes without closing it. The
        /// caller must write any children and then call WriteEndElement, as
        /// ChartStyleExtensions.Save does.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? id, ST_ColorStyleMethod meth)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cs");
            string value = null, attributeName = null;
            // id is written before meth. Both must go on the start tag while it is still open,
            // before any child content.
            if (id.HasValue)
            {
                attributeName = "id";
                value = id.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }
            // A null Meth leaves the attribute out; otherwise ToXLSX supplies its text.
            if (meth != null)
            {
                attributeName = "meth";
                value = meth.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }
        }
        #endregion // Read/Write

        /// <summary>
        /// Creates a default instance of this class.
        /// </summary>
        /// <remarks>
        /// The file in which this structure came contained color setting mapping for chartStyle1.
        /// </remarks>
        public static CT_ColorStyle CreateDefault()
        {
            // Method cycle with id 100, which Write later emits as id="100".
            CT_ColorStyle instance = new CT_ColorStyle();
            instance.Meth = new ST_ColorStyleMethod() { Value1 = ST_ColorStyleMethodEnum.cycle };
            instance.Id = 100;

            // Scheme colors accent1 through accent6, kept in this order because that is the order
            // they are written.
            instance.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent1 });
            instance.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent2 });
            instance.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent3 });
            instance.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent4 });
            instance.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent5 });
            instance.Colors.Add(new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.accent6 });

            // The first of the nine variations has no transforms. Each later one sets LumMod, and
            // some also set LumOff. Group is read without being assigned, so this relies on the
            // CT_ColorStyleVariation constructor creating it.
            CT_ColorStyleVariation variation = null;

            // 1
            variation = new CT_ColorStyleVariation();
            instance.Variations.Add(variation);

            // 2
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 60 };
            instance.Variations.Add(variation);

            // 3
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 80 };
            // In every variation that sets both values, LumMod plus LumOff comes to 100: 80+20,
            // 60+40, 70+30 and 50+50.
            variation.Group.LumOff = new CT_Percentage() { Value = 20 };
            instance.Variations.Add(variation);

            // 4
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 80 };
            instance.Variations.Add(variation);

            // 5
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 60 };
            variation.Group.LumOff = new CT_Percentage() { Value = 40 };
            instance.Variations.Add(variation);

            // 6
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 50 };
            instance.Variations.Add(variation);

            // 7
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 70 };
            variation.Group.LumOff = new CT_Percentage() { Value = 30 };
            instance.Variations.Add(variation);

            // 8
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 70 };
            instance.Variations.Add(variation);

            // 9
            variation = new CT_ColorStyleVariation();
            variation.Group.LumMod = new CT_Percentage() { Value = 50 };
            variation.Group.LumOff = new CT_Percentage() { Value = 50 };
            instance.Variations.Add(variation);

            // Each call builds a new instance, so a caller can change the returned lists without
            // touching any other default.
            return instance;
        }
        #endregion // Public

        #endregion // Methods

        #region Overrides

        #region ToString

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns the runtime type's simple name, for example "CT_ColorStyle", with no
            // property values.
            var type = this.GetType();
            if (type == null)
                return base.ToString();

            return type.Name;
        }
        #endregion // ToString

        #endregion // Overrides
    }
}
