/*
 * Stores the brightness and contrast of a DrawingML luminance effect as nullable integers. Read
 * sets each output from the matching attribute of the current element and leaves missing ones
 * null. Write opens the element, writes whichever values are set using the invariant culture, and
 * leaves the element open for the caller to close.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_LuminanceEffect
    {
        /// <summary>
        /// Zero defaults for contrast and brightness. This class never applies them itself, so an
        /// unset value remains null.
        /// </summary>
        internal const int DefaultContrast = 0;
        internal const int DefaultBright = 0;
		
		private Nullable<int> brightField;
		
		private Nullable<int> contrastField;
		
		public Nullable<int> Bright
		{
			get
			{
				return this.brightField;
			}
			set
			{
				this.brightField = value;
			}
		}
		
		public Nullable<int> Contrast
		{
			get
			{
				return this.contrastField;
			}
			set
			{
				this.contrastField = value;
			}
		}

        #region Methods
        #region Public
        #region Static
        internal static void Read(XmlPartManagerBase partManager, out Nullable<int> bright, out Nullable<int> contrast)
        {
            // Both outputs start unset, so an element with only a contrast attribute leaves bright
            // null.
            bright = null;
            contrast = null;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "bright":
                        // Int32.Parse with the invariant culture throws on malformed or
                        // out-of-range text instead of returning a fallback.
                        bright = Int32.Parse(aVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "contrast":
                        contrast = Int32.Parse(aVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// The parameter order, bright then contrast, matches the order in which the attributes are
        /// written below. With both null, only the bare element is opened.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> bright = default(Nullable<int>), Nullable<int> contrast = default(Nullable<int>))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            if (bright.HasValue)
            {
                qName = "bright";
                value = bright.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }

            if (contrast.HasValue)
            {
                qName = "contrast";
                value = contrast.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }
        }
        #endregion //Static
        #endregion // Public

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
        #endregion // Methods
    }
}
