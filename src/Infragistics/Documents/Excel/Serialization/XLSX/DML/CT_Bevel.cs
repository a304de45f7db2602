/*
 * Holds the three optional attributes of a DrawingML bevel element, width, height and preset, and
 * moves them between XML and nullable fields. The parameterless Read builds a CT_Bevel by calling
 * the out-parameter Read, which scans the current element's attributes. Write starts the element
 * in the DrawingML namespace and emits only the values that are set. A null field means the
 * attribute was absent. Neither method applies the Default constants, so a caller that needs an
 * effective value must fall back to them itself.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using NameSpace = Infragistics.Documents.Excel.XLSXConstants.NameSpace;
    using AttributeName = Infragistics.Documents.Excel.Serialization.XLSX.StructureNames.AttributeName;

    /// <summary>
    /// This class serializes the element that determines the bevel effects that are
    /// applied to the extrusion's top/bottom bev property.
    /// </summary>
    internal class CT_Bevel
    {
        #region Private Members

        /// <summary>
        /// Each of the three fields is null when its attribute was absent from the element; nothing
        /// here substitutes DefaultW, DefaultH or DefaultPrst.
        /// </summary>
        private long? wField;

        private long? hField;

        private ST_BevelPresetType? prstField;
        #endregion // Private Members

        #region Public Members

        /// <summary>
        /// Gets/sets the width of the bevel.
        /// </summary>
        public long? W
        {
            get { return wField; }
            set { wField = value; }
        }

        /// <summary>
        /// Gets/sets the height of the bevel.
        /// </summary>
        public long? H
        {
            get { return hField; }
            set { hField = value; }
        }

        /// <summary>
        /// Gets/sets the bevel preset selection.
        /// </summary>
        public ST_BevelPresetType? Prst
        {
            get { return prstField; }
            set { prstField = value; }
        }
        #endregion // Public Members

        // The default h value
        internal const long DefaultH =  76200L;

        // The default prst value
        internal const ST_BevelPresetType DefaultPrst = ST_BevelPresetType.circle;

        // The default w value
        internal const long DefaultW = 76200L;
        #region Internal Methods

        /// <summary>
        /// Reads the element the XmlReadManager is positioned on. If the element carries none of
        /// these attributes, all three properties of the result are null.
        /// </summary>
        internal static CT_Bevel Read(XmlPartManagerBase partManager)
        {
            long? w = null;
			long? h = null;
            ST_BevelPresetType? prst = null;
			
			Read(partManager, out w, out h, out prst);
            CT_Bevel bevel = new CT_Bevel()
			{
				H = h,
				Prst = prst,
				W = w
			};

            return bevel;
        }

		// Reads the attributes
		//
        internal static void Read(XmlPartManagerBase partManager,
            out long? w, out long? h, out ST_BevelPresetType? prst)
        {
            // Out parameters must be assigned before return, and starting at null is what makes an
            // absent attribute come back as unset.
            w = null;
            h = null;
            prst = null;

			// No child elements. This is just an element definition
			foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Attributes are matched by their strict qualified name. Any other attribute falls
                // through the switch and is ignored, and if one appears twice the later value
                // wins.
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case AttributeName.W:
                        // long.Parse with the invariant culture throws on non-numeric text or a
                        // value outside the long range, so a bad w or h stops the read.
                        w = long.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                    case AttributeName.H:
                        h = long.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                    case AttributeName.Prst:
                        // relaxedInset is passed to the shared enum parser as its fallback value.
                        prst = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BevelPresetType>(att.Value, ST_BevelPresetType.relaxedInset);
                        break;

                }
            }
        }

        /// <summary>
        /// Attributes go out in the order h, prst, w. For example, Write(pm, name, h: 25400) emits
        /// only h="25400", and with all three null a bare element is started. The element is left
        /// open after its attributes, so what follows must end it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, 
            long? h = null, ST_BevelPresetType? prst = null, long? w = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NameSpace.DrawingML);

            string strValue = null;
            string strAttrName = null;

            if (h.HasValue)
            {
                strAttrName = AttributeName.H;
                strValue = h.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            if (prst.HasValue)
            {
                strAttrName = AttributeName.Prst;
                strValue = Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BevelPresetType>(prst.Value);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            if (w.HasValue)
            {
                strAttrName = AttributeName.W;
                strValue = w.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }


        }

        #endregion // Internal Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // GetType never returns null, so this always yields the type name.
            Type objType = this.GetType();
            return objType != null ? objType.Name : base.ToString();
        }
    }
}
