/*
 * Carries a DrawingML light rig element: its rig type and direction attributes, and a rotation
 * child. The out-parameter Read scans the current element's attributes and returns both enums,
 * falling back to legacyFlat1 and tl when an attribute is absent. Only this out-parameter Read
 * exists, so the caller assigns Rig and Dir itself. Rot arrives through SetProperty. Write starts
 * the element in the DrawingML namespace and always writes both attributes, dir first.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using NameSpace = Infragistics.Documents.Excel.XLSXConstants.NameSpace;
    using AttributeName = Infragistics.Documents.Excel.Serialization.XLSX.StructureNames.AttributeName;

    /// <summary>
    /// This class serializes the light rig element of a 3D scene.
    /// </summary>
    internal class CT_LightRig : ISupportSetProperty
    {
        #region Private Members

        /// <summary>
        /// Stays null unless SetProperty receives ElementPropertyIds.Rot with a CT_SphereCoords
        /// value.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SphereCoords rotField;

        private ST_LightRigType rigField;

        private ST_LightRigDirection dirField;

        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_LightRig"/> class.
        /// </summary>
        public CT_LightRig()
        {
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets/sets the rotation sphere coordinates
        /// </summary>
        public CT_SphereCoords Rot
        {
            get { return rotField; }
            set { rotField = value; }
        }

        /// <summary>
        /// Gets/sets the  lighting rig type
        /// </summary>
        public ST_LightRigType Rig
        {
            get { return rigField; }
            set { rigField = value; }
        }

        /// <summary>
        /// Gets/sets the lighting direction.
        /// </summary>
        public ST_LightRigDirection Dir
        {
            get { return dirField; }
            set { dirField = value; }
        }

        #endregion // Public Members
        #region Internal Methods
        internal static void Read(XmlPartManagerBase partManager, 
			out ST_LightRigType rig, out ST_LightRigDirection dir)
        {
            // These defaults are set before the loop, so an element missing rig or dir still
            // yields legacyFlat1 or tl rather than an unassigned value.
            rig = ST_LightRigType.legacyFlat1;
            dir = ST_LightRigDirection.tl;

			foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Other attributes are ignored, and if an attribute repeats, the last one read is
                // kept.
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case AttributeName.Rig:
                        // legacyFlat1 is handed to the shared enum parser as its fallback, the
                        // same value used when rig is absent; dir likewise gets tl.
                        rig = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LightRigType>(att.Value, ST_LightRigType.legacyFlat1);
                        break;

                    case AttributeName.Dir:
                        dir = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LightRigDirection>(att.Value, ST_LightRigDirection.tl);
                        break;
                }
            }
        }

		/// <summary>
		/// Parameters come in the order dir then rig, the reverse of Read's out parameters, so
		/// positional arguments cannot be carried over unchanged. Both attributes are
		/// unconditional, so a read then write adds rig and dir even when the source element had
		/// neither. The element is left open, so what follows must end it.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_LightRigDirection dir, ST_LightRigType rig)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NameSpace.DrawingML);

            string strValue = null;
            string strAttrName = null;

            strAttrName = AttributeName.Dir;
            strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LightRigDirection>(dir);
            partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);

            strAttrName = AttributeName.Rig;
            strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LightRigType>(rig);
            partManager.XmlWriteManager.WriteAttribute(strAttrName, strValue);

            
        }

        #endregion // Internal Methods

        #region ISupportSetProperty Members

        /// <summary/>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Only Rot is recognised and other ids are ignored. A value that is not a
            // CT_SphereCoords clears Rot through the as cast.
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
