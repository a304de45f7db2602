/*
 * Models a DrawingML pattern fill: a preset pattern plus optional foreground and background
 * colours. Read copies the prst attribute of the current element into a nullable output, and the
 * colours arrive by id through SetProperty. Save opens a pattFill element through Write, writes
 * fgClr and bgClr children when they are set, and closes the element. The explicit ISaveToXLSX
 * members let generic save code call the same Save with the pattFill name and a loosely typed save
 * manager.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using System;

    internal class CT_PatternFillProperties : ISupportSetProperty, ISaveToXLSX
	{
		
		private CT_Color_DML fgClrField;
		
		private CT_Color_DML bgClrField;
		
		/// <summary>
		/// When this is null, the prst attribute is omitted on save.
		/// </summary>
		private Nullable<ST_PresetPatternVal> prstField;

        #region Methods
        #region Public

        #region Properties
		public CT_Color_DML FgClr
		{
			get
			{
				return this.fgClrField;
			}
			set
			{
				this.fgClrField = value;
			}
		}
		
		public CT_Color_DML BgClr
		{
			get
			{
				return this.bgClrField;
			}
			set
			{
				this.bgClrField = value;
			}
		}
		
		public Nullable<ST_PresetPatternVal> Prst
		{
			get
			{
				return this.prstField;
			}
			set
			{
				this.prstField = value;
			}
		}
        #endregion //Properties

        #region Static
        internal static void Read(XmlPartManagerBase partManager, out Nullable<ST_PresetPatternVal> prst)
        {
            // Starts null, so an element without prst reads as unset.
            prst = null;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "prst":
                        // pct5 is passed as the default for the enum parse.
                        prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(aVal.Value, ST_PresetPatternVal.pct5);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<ST_PresetPatternVal> prst = default(Nullable<ST_PresetPatternVal>))
        {
            // Opens the element and leaves it open, so the caller must close it after writing the
            // colour children.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            if (prst.HasValue)
            {
                qName = "prst";
                value = XmlNamespaceDefinitionBase.GetEnumAttributeString(prst.Value);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }
        }
        #endregion //Static

        #region ISupportSetProperty Members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // BgClr and FgClr are the only ids handled, and others are ignored. A value that
                // is not a CT_Color_DML sets the colour to null.
                case ElementPropertyIds.BgClr:
                    this.BgClr = value as CT_Color_DML;
                    break;
                case ElementPropertyIds.FgClr:
                    this.FgClr = value as CT_Color_DML;
                    break;
            }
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
        string ISaveToXLSX.ElementName { get { return "http://purl.oclc.org/ooxml/drawingml/main/pattFill"; } }

        void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
        {
            // A save manager of any other type is passed on as null.
            this.Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
        }

        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The element is opened with the fixed pattFill name given here.
            CT_PatternFillProperties.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pattFill", this.Prst);

            // Foreground is written before background, and Save closes the element after both
            // colours.
            CT_Color_DML fgClr = this.FgClr;
            if (fgClr != null)
            {
                fgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");
            }

            CT_Color_DML bgClr = this.BgClr;
            if (bgClr != null)
            {
                bgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");
            }

            // Closes the pattFill element opened by Write.
            writer.WriteEndElement();
        }
        #endregion //Base Class Overrides

        #endregion //ISaveToXLSX Members




        #endregion // Public
        #endregion // Methods
    }
}
