/*
 * Carries a DrawingML 3D-scene camera element: its preset, field of view and zoom attributes, plus
 * a rotation child supplied separately. The parameterless Read calls the out-parameter Read to
 * parse the current element's attributes and copies them into a new CT_Camera. Rot stays null
 * until SetProperty is called with ElementPropertyIds.Rot. Write starts the element, emits fov and
 * zoom only when they are set, and always emits prst. Unlike fov and zoom, prst is not nullable,
 * so an absent attribute reads back as legacyObliqueTopLeft.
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
    /// This class serializes the camera element of a 3D scene.
    /// </summary>
    internal class CT_Camera : ISupportSetProperty
    {
        /// <summary>
        /// The default zoom percentage
        /// </summary>
        internal const int DefaultZoom = 100000; 

        #region Private/Internal Members

        private CT_SphereCoords rotField;
        private ST_PresetCameraType prstField;
        /// <summary>
        /// Null when fov was absent; Read never fills in a default.
        /// </summary>
        private int? fovField;
        /// <summary>
        /// Null when zoom was absent; neither Read nor Write applies DefaultZoom.
        /// </summary>
        private int? zoomField;

        #endregion // Private/Internal Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Camera"/> class.
        /// </summary>
        public CT_Camera()
        {
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets/sets the rotation sphere coordinates.
        /// </summary>
        public CT_SphereCoords Rot
        {
            get { return rotField; }
            set { rotField = value; }
        }

        /// <summary>
        /// Gets/sets the preset camera
        /// </summary>
        public ST_PresetCameraType Prst
        {
            get { return prstField; }
            set { prstField = value; }
        }

        /// <summary>
        /// Gets/sets the field of view.
        /// </summary>
        public int? Fov
        {
            get { return fovField; }
            set { fovField = value; }
        }

        /// <summary>
        /// Gets/sets the zoom percentage.
        /// </summary>
        public int? Zoom
        {
            get { return zoomField; }
            set { zoomField = value; }
        }
      
        #endregion // Public Members

        #region Internal Methods

        /// <summary>
        /// Worked case: an element carrying only fov="1000" yields Prst legacyObliqueTopLeft, Fov
        /// 1000 and Zoom null, with Rot left null.
        /// </summary>
        internal static CT_Camera Read(XmlPartManagerBase partManager)
        {
            ST_PresetCameraType prst = ST_PresetCameraType.legacyObliqueTopLeft;
			int? fov = null;
			int? zoom = null;
			
			Read(partManager, out prst, out fov, out zoom);
            CT_Camera camera = new CT_Camera() { 
				Prst = prst,
				Fov = fov,
				Zoom = zoom
			};

            return camera;
        }

        internal static void Read(XmlPartManagerBase partManager,   
			out ST_PresetCameraType prst, out int? fov, out int? zoom)
        {
            // prst starts at legacyObliqueTopLeft, so an element without the attribute gets that
            // preset instead of an empty value.
            prst = ST_PresetCameraType.legacyObliqueTopLeft;
            fov = null;
            zoom = null;

			foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Unmatched attributes are skipped, and a repeated attribute overwrites the
                // earlier value.
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case AttributeName.Prst:
                        prst = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetCameraType>(att.Value, ST_PresetCameraType.legacyObliqueTopLeft);
                        break;
                    case AttributeName.Fov:
                        // int.Parse with the invariant culture throws on non-numeric text or a
                        // value outside the int range; zoom is parsed the same way.
                        fov = int.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                    case AttributeName.Zoom:
                        zoom = int.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

		/// <summary>
		/// Attributes are written in the order fov, zoom, prst. Because prst is always emitted,
		/// reading an element without prst and writing it back adds a prst attribute carrying
		/// legacyObliqueTopLeft. The element is left open, so what follows must end it.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, int? fov, int? zoom, ST_PresetCameraType prst)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NameSpace.DrawingML);

            string strValue = null;
            string strAttrName = null;

            if (fov.HasValue)
            {
                strAttrName = AttributeName.Fov;
                strValue = fov.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            if (zoom.HasValue)
            {
                strAttrName = AttributeName.Zoom;
                strValue = zoom.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);
            }

            strAttrName = AttributeName.Prst;
            strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetCameraType>(prst);
            partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);

            
        }

        #endregion // Internal Methods

        #region ISupportSetProperty Members

        /// <summary/>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Only Rot is handled and any other id is ignored. A value that is not a
            // CT_SphereCoords sets Rot to null through the as cast.
            switch (propId)
            {
                case ElementPropertyIds.Rot:
                    this.Rot = value as CT_SphereCoords;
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
            Type objType = this.GetType();
            return objType != null ? objType.Name : base.ToString();
        }
    }
}
