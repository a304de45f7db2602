/*
 * Carries the shape-level 3D settings of a DrawingML shape. These are four scalar attributes (z,
 * extrusion height, contour width and preset material) plus child objects for the top and bottom
 * bevels, the extrusion and contour colors, and an extension list. The parameterless Read gets the
 * attributes from the out-parameter Read and copies them into a new CT_Shape3D. The child objects
 * are filled in only through SetProperty, each under its own ElementPropertyIds value. Write emits
 * just the attributes that are set, in the order contourW, extrusionH, prstMaterial, z. Absent
 * attributes stay null, and nothing in this class applies the Default constants.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using NameSpace = Infragistics.Documents.Excel.XLSXConstants.NameSpace;
    using AttributeName = Infragistics.Documents.Excel.Serialization.XLSX.StructureNames.AttributeName;

    /// <summary>
    /// This class serializes the shape3d element that defines shape-level 3D properties.
    /// </summary>
    internal class CT_Shape3D : ISupportSetProperty
    {
        /// <summary>
        /// These are defaults for the scalar attributes. Neither Read nor Write substitutes them
        /// for a null field, so a caller that wants the effective value must do that itself.
        /// </summary>
        internal const ST_PresetMaterialType DefaultPrstMaterial = ST_PresetMaterialType.warmMatte;
        internal const long DefaultContourW = 0;
        internal const long DefaultExtrusionH = 0L;
        internal const long DefaultZ = 0L;

        #region Private Members

        /// <summary>
        /// The top and bottom bevels share the CT_Bevel type and are told apart only by the
        /// ElementPropertyIds value passed to SetProperty.
        /// </summary>
        private CT_Bevel bevelTField;

        private CT_Bevel bevelBField;

        private CT_Color_DML extrusionClrField;

        private CT_Color_DML contourClrField;

        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// This field and the three nullable scalars below it are null whenever the matching
        /// attribute was absent from the element.
        /// </summary>
        private long? zField;

        private long? extrusionHField;

        private long? contourWField;

        private ST_PresetMaterialType? prstMaterialField;
        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Shape3D"/> class.
        /// </summary>
        public CT_Shape3D()
        {
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets/sets the top bevel.
        /// </summary>
        public CT_Bevel BevelT
        {
            get { return bevelTField; }
            set { bevelTField = value; }
        }

        /// <summary>
        /// Gets/sets the bottom bevel.
        /// </summary>
        public CT_Bevel BevelB
        {
            get { return bevelBField; }
            set { bevelBField = value; }
        }

        /// <summary>
        /// Gets/sets the extrusion color. Relevant if extrusionH is not zero.
        /// </summary>
        public CT_Color_DML ExtrusionClr
        {
            get { return extrusionClrField; }
            set { extrusionClrField = value; }
        }

        /// <summary>
        /// Gets/sets the contour color. Relevant if contourW is not zero.
        /// </summary>
        public CT_Color_DML ContourClr
        {
            get { return contourClrField; }
            set { contourClrField = value; }
        }

        /// <summary>
        /// Gets/sets the cnd extenstion list.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }

        /// <summary>
        /// Gets/sets the z-value, measuring the elevation of the shape surface.
        /// </summary>
        public long? Z
        {
            get { return zField; }
            set { zField = value; }
        }

        /// <summary>
        /// Gets/sets the height of the shapes extrusion.
        /// </summary>
        public long? ExtrusionH
        {
            get { return extrusionHField; }
            set { extrusionHField = value; }
        }

        /// <summary>
        /// Gets/sets the width of the shapes top/bottom contour.
        /// </summary>
        public long? ContourW
        {
            get { return contourWField; }
            set { contourWField = value; }
        }

        /// <summary>
        /// Gets/sets a preset material type applied to a shape.
        /// </summary>
        public ST_PresetMaterialType? PrstMaterial
        {
            get { return prstMaterialField; }
            set { prstMaterialField = value; }
        }
        
        #endregion // Public Members

        #region Internal Methods

        /// <summary>
        /// Worked case: attributes extrusionH="12700" and z="-100" give ExtrusionH 12700 and Z
        /// -100, leave ContourW and PrstMaterial null, and leave every child object null.
        /// </summary>
        internal static CT_Shape3D Read(XmlPartManagerBase partManager)
        {
           long? z = null;
			long? extrusionH = null;
			long? contourW = null;
			ST_PresetMaterialType? prstMaterial = null;
			
			Read(partManager, out z, out extrusionH, out contourW, out prstMaterial);
            // ExtrusionH, ContourW, PrstMaterial and Z are copied onto the new object.
            CT_Shape3D shape3d = new CT_Shape3D()
			{
				ExtrusionH = extrusionH,
				ContourW = contourW,
				PrstMaterial = prstMaterial,
				Z = z
			};

            return shape3d;
        }

		// Reads the attributes.
		//
        internal static void Read(XmlPartManagerBase partManager, 
			out long? z, out long? extrusionH, out long? contourW, out ST_PresetMaterialType? prstMaterial)
        {
            // Out parameters must be assigned before return, and starting at null is what makes an
            // absent attribute read as unset.
            z = null;
            extrusionH = null;
            contourW = null;
            prstMaterial = null;

            // No child elements.
            foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Matching is by strict qualified name. Unknown attributes fall through, and a
                // repeated one overwrites the earlier value.
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case AttributeName.Z:
                        // long.Parse with the invariant culture accepts a leading minus sign and
                        // throws on non-numeric text or a value outside the long range, which ends
                        // the read; extrusionH and contourW behave the same way.
                        z = long.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                    case AttributeName.ExtrusionH:
                        extrusionH = long.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                    case AttributeName.ContourW:
                        contourW = long.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                    case AttributeName.PrstMaterial:
                        // legacyMatte is the fallback handed to the shared enum parser.
                        prstMaterial = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetMaterialType>(att.Value, ST_PresetMaterialType.legacyMatte);
                        break;
                }
            }
        }

        /// <summary>
        /// All value parameters default to null, so named arguments choose which attributes appear;
        /// for example, Write(pm, name, extrusionH: 12700) writes only extrusionH="12700". Child
        /// objects such as the bevels are not written here. The element is left open after its
        /// attributes, so what follows must write any children and end it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, 
            long? contourW = null, long? extrusionH = null, ST_PresetMaterialType? prstMaterial = null, long? z = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NameSpace.DrawingML);

            string strValue = null;
            string strAttrName = null;

            // No child elements.

            if (contourW.HasValue)
            {
                strAttrName = AttributeName.ContourW;
                strValue = contourW.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            if (extrusionH.HasValue)
            {
                strAttrName = AttributeName.ExtrusionH;
                strValue = extrusionH.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            if (prstMaterial.HasValue)
            {
                strAttrName = AttributeName.PrstMaterial;
                strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetMaterialType>(prstMaterial.Value);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            if (z.HasValue)
            {
                strAttrName = AttributeName.Z;
                strValue = z.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }


        }

        #endregion // Internal Methods


        #region ISupportSetProperty Members

        /// <summary>
        /// Routes a parsed child to its property by id: BevelB, BevelT, ContourClr, ExtLst or
        /// ExtrusionClr. Other ids are ignored. A value of the wrong type sets the target to null
        /// through the as cast, replacing whatever was there.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BevelB:
                    this.BevelB = value as CT_Bevel;
                    break;
                case ElementPropertyIds.BevelT:
                    this.BevelT = value as CT_Bevel;
                    break;
                case ElementPropertyIds.ContourClr:
                    this.ContourClr = value as CT_Color_DML;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case ElementPropertyIds.ExtrusionClr:
                    this.ExtrusionClr = value as CT_Color_DML;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // GetType never returns null, so the result is always the type name.
            Type objType = this.GetType();
            return objType != null ? objType.Name : base.ToString();
        }
    }
}
