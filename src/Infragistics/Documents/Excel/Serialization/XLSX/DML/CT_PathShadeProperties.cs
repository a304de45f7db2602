/*
 * Models the path gradient shade: an optional path-type attribute and an optional fillToRect
 * child. Read takes only the path attribute, while fillToRect arrives through SetProperty. Save
 * opens the element through Write, writes fillToRect inside it when present, and closes it. The
 * gradient fill's own Save does not call this Save; it writes the same pieces through the static
 * Write and a shared rectangle helper.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Gradient Shading Type - Path
	/// </summary>
    internal class CT_PathShadeProperties : ISupportSetProperty
	{
		private CT_RelativeRect fillToRectField;
		/// <summary>
		/// When this is null, the path attribute is left out when writing.
		/// </summary>
		private Nullable<ST_PathShadeType> pathField;

        #region Methods
        #region Public

        #region Properties
		public CT_RelativeRect FillToRect
		{
			get
			{
				return this.fillToRectField;
			}
			set
			{
				this.fillToRectField = value;
			}
		}
		
		public Nullable<ST_PathShadeType> Path
		{
			get
			{
				return this.pathField;
			}
			set
			{
				this.pathField = value;
			}
		}
        #endregion //Properties

        #region Static
        internal static void Read(XmlPartManagerBase partManager, out Nullable<ST_PathShadeType> path)
        {
            // Starts null, so an element without a path attribute reads as unset.
            path = null;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "path":
                        // shape is passed as the default for the enum parse.
                        path = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(aVal.Value, ST_PathShadeType.shape);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<ST_PathShadeType> path = default(Nullable<ST_PathShadeType>))
        {
            // Opens the element without closing it. Save, or any other caller, must end it after
            // writing the children.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            if (path.HasValue)
            {
                qName = "path";
                value = XmlNamespaceDefinitionBase.GetEnumAttributeString(path.Value);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }
        }
        #endregion //Static

        #region ISupportSetProperty Members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Only the FillToRect id is handled and every other id is ignored. A value of another
            // type clears the rectangle through the as cast.
            if (propId == ElementPropertyIds.FillToRect)
                this.FillToRect = value as CT_RelativeRect;
        }
        #endregion //ISupportSetProperty Members

        #region Object Overrides
        /// <summary>
        /// Returns the name of the class
        /// </summary>
        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
        #endregion //Object Overrides

        #region ISaveToXLSX Members
        #region Base Class Overrides
        /// <summary>
        /// Saves the path element
        /// </summary>
        /// <param name="partManager">The parts manager</param>
        /// <param name="saveManager">The save manager</param>
        /// <param name="writer">The xml writer</param>
        /// <param name="elementName">The element name for the path</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PathShadeProperties.Write(partManager, elementName, this.Path);

            CT_RelativeRect fillToRect = this.FillToRect;
            if (fillToRect != null)
            {
                // The rectangle is written before the end element so that it lands inside the path
                // element.
                fillToRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillToRect");
            }

            writer.WriteEndElement();
        }
        #endregion //Base Class Overrides
        #endregion //ISaveToXLSX Members

        #endregion // Public
        #endregion // Methods
    }
}
