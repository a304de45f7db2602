using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{

    /// <summary>
    /// This class serializes the elements of a scene3D element.
    /// </summary>
    internal class CT_Scene3D : ISupportSetProperty
    {
        #region Private Members
        /// <summary>
        /// All four children are filled only through SetProperty. This class reads and writes no
        /// attributes of its own.
        /// </summary>
        private CT_Camera cameraField;

        private CT_LightRig lightRigField;

        private CT_Backdrop backdropField;

        private CT_OfficeArtExtensionList extLstField;

        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Scene3D"/> class.
        /// </summary>
        public CT_Scene3D()
        {
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets/sets the camera element.
        /// </summary>
        public CT_Camera Camera
        {
            get { return cameraField; }
            set { cameraField = value; }

        }
        /// <summary>
        /// Gets/sets the lighting rig element.
        /// </summary>
        public CT_LightRig LightRig
        {
            get { return lightRigField; }
            set { lightRigField = value; }

        }

        /// <summary>
        /// Gets/sets the backdrop element.
        /// </summary>
        public CT_Backdrop Backdrop
        {
            get { return backdropField; }
            set { backdropField = value; }
        }

        /// <summary>
        /// Gets/sets the extension list element.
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
            // Each case stores the value with an "as" cast. A value of the wrong type therefore
            // clears the property instead of throwing, and ids that are not listed are ignored.
            switch (propId)
            {
                case ElementPropertyIds.Backdrop:
                    this.Backdrop = value as CT_Backdrop;
                    break;
                // Setting the same id again replaces the earlier object, so the last child element
                // read wins.
                case ElementPropertyIds.Camera:
                    this.Camera = value as CT_Camera;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case ElementPropertyIds.LightRig:
                    this.LightRig = value as CT_LightRig;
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
