/*
 * Models a DrawingML solid colour fill whose single colour choice lives in a lazily created
 * EG_ColorChoice_DML group. SetProperty forwards only the ids the group accepts. Save wraps the
 * group's own output in an element named by the caller, and the ISaveToXLSX members supply the
 * solidFill name for generic save code.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Solid Color Fill
	/// </summary>
    internal class CT_SolidColorFillProperties : ISupportSetProperty, ISaveToXLSX
	{
		private EG_ColorChoice_DML _group;

        #region Methods
        #region Public

        #region Properties
        /// <summary>
        /// Created on first access, so it never returns null, and reading it allocates the group.
        /// </summary>
        public EG_ColorChoice_DML Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_ColorChoice_DML();
                return _group;
            }
        }
        #endregion //Properties

        #region ISupportSetProperty Members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids that the group rejects through HasProperty are dropped silently.
            if (this.Group.HasProperty(propId) == true)
                this.Group.SetProperty(propId, value);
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
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            // Because Group creates its holder on demand, this check always passes and the group
            // always writes. It is given a null element name, and its output goes inside the
            // element opened above.
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            writer.WriteEndElement();
        }

        #region ISaveToXLSX Members
        string ISaveToXLSX.ElementName { get { return "http://purl.oclc.org/ooxml/drawingml/main/solidFill"; } }

        void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
        {
            // A save manager of another type reaches Save as null.
            this.Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
        }

        #endregion
        #endregion //Base Class Overrides
        #endregion //ISaveToXLSX Members

        #endregion // Public
        #endregion // Methods
    }
}
