using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using NameSpace = Infragistics.Documents.Excel.XLSXConstants.NameSpace;
    using AttributeName = Infragistics.Documents.Excel.Serialization.XLSX.StructureNames.AttributeName;

    /// <summary>
    /// This class serializes the flatText element.
    /// </summary>
    internal class CT_FlatText
    {
        /// <summary>
        /// DefaultZ is not applied by Read or Write. A missing z stays null.
        /// </summary>
        internal const long DefaultZ  = 0L;
        #region Private Members

        private long? zField;
        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_FlatText"/> class.
        /// </summary>
        public CT_FlatText()
        {
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets/sets the z-axis value, measuring the elevation of the text plane.
        /// </summary>
        public long? Z
        {
            get { return zField; }
            set { zField = value; }
        }
        #endregion // Public Members

        #region Internal Methods

		// Reads the attributes.
		//
        internal static void Read(XmlPartManagerBase partManager, out long? z)
        {
            z = null;

            // No child elements.
            foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case AttributeName.Z:
                        z = long.Parse(att.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// When z is null, this writes just the empty start tag. The caller must close the element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, long? z = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NameSpace.DrawingML);

            string strValue = null;
            string strAttrName = null;


            // No child elements.
            if (z.HasValue)
            {
                strAttrName = AttributeName.Z;
                strValue = z.Value.ToString(CultureInfo.InvariantCulture);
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
            Type objType = this.GetType();
            return objType != null ? objType.Name : base.ToString();
        }
    }
}
