using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{

    /// <summary>
    /// This class serializes the backdrop child element of the scene3d element.
    /// </summary>
    internal class CT_Backdrop : ISupportSetProperty
    {
        #region Private Members

        /// <summary>
        /// The backdrop has no attributes. Its anchor, normal and up vectors are all supplied as
        /// child objects through SetProperty.
        /// </summary>
        private CT_Point3D anchorField;

        /// <summary>
        /// Norm and Up share the CT_Vector3D type. Only the property id tells them apart, so the
        /// id, not the value's type, decides which one is set.
        /// </summary>
        private CT_Vector3D normField;

        private CT_Vector3D upField;

        private CT_OfficeArtExtensionList extLstField;

        
        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Backdrop"/> class.
        /// </summary>
        public CT_Backdrop()
        {
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets/sets the anchor point.
        /// </summary>
        public CT_Point3D Anchor
        {
            get { return anchorField; }
            set { anchorField = value; }
        }

        /// <summary>
        /// Gets/sets the plane's normal vector.
        /// </summary>
        public CT_Vector3D Norm
        {
            get { return normField; }
            set { normField = value; }
        }

        /// <summary>
        /// Gets/sets the up direction vector.
        /// </summary>
        public CT_Vector3D Up
        {
            get { return upField; }
            set { upField = value; }
        }

        /// <summary>
        /// Gets/sets the extension list.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }


        #endregion // Public Members


        #region ISupportSetProperty Members

        /// <summary/>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A value of the wrong type for an id is stored as null, and unknown ids are ignored.
            switch (propId)
            {
                case ElementPropertyIds.Anchor:
                    this.Anchor = value as CT_Point3D;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case ElementPropertyIds.Norm:
                    this.Norm = value as CT_Vector3D;
                    break;
                case ElementPropertyIds.Up:
                    this.Up = value as CT_Vector3D;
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
