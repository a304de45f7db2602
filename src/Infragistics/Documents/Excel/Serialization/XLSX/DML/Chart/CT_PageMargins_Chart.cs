using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// This class is a member of underlying schema
    /// </summary>
    internal class CT_PageMargins_Chart
    {
        #region Member Variables

        double _l;
        double _r;
        double _t;
        double _b;
        double _header;
        double _footer;

        #endregion // Member Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the L property.
        /// </summary>
        /// <value>The value assigned to the L property.</value>
        /// <remarks>
        /// The character width is based upon the number 0 formatted with the Normal style. This attribute specifies the left margin of the printed document. This has no effect on the printed chart.
        /// </remarks>
        public double L
        {
            get
            {
                return this._l;
            }
            set
            {
                this._l = value;
            }
        }

        /// <summary>
        /// Gets or sets the R property.
        /// </summary>
        /// <value>The value assigned to the R property.</value>
        /// <remarks>
        /// The character width is based upon the number 0 formatted with the Normal style. This attribute specifies the right margin of the printed document. This has no effect on the printed chart.
        /// </remarks>
        public double R
        {
            get
            {
                return this._r;
            }
            set
            {
                this._r = value;
            }
        }

        /// <summary>
        /// Gets or sets the T property.
        /// </summary>
        /// <value>The value assigned to the T property.</value>
        /// <remarks>
        /// The character width is based upon the number 0 formatted with the Normal style. This attribute specifies the top margin of the printed document. This has no effect on the printed chart.
        /// </remarks>
        public double T
        {
            get
            {
                return this._t;
            }
            set
            {
                this._t = value;
            }
        }

        /// <summary>
        /// Gets or sets the B property.
        /// </summary>
        /// <value>The value assigned to the B property.</value>
        /// <remarks>
        /// The character width is based upon the number 0 formatted with the Normal style. This attribute specifies the bottom margin of the printed document. This has no effect on the printed chart.
        /// </remarks>
        public double B
        {
            get
            {
                return this._b;
            }
            set
            {
                this._b = value;
            }
        }

        /// <summary>
        /// Gets or sets the Header property.
        /// </summary>
        /// <value>The value assigned to the Header property.</value>
        /// <remarks>
        /// The character width is based upon the number 0 formatted with the Normal style. This attribute specifies the header margin of the printed document. This has no effect on the printed chart
        /// </remarks>
        public double Header
        {
            get
            {
                return this._header;
            }
            set
            {
                this._header = value;
            }
        }

        /// <summary>
        /// Gets or sets the Footer property.
        /// </summary>
        /// <value>The value assigned to the Footer property.</value>
        /// <remarks>
        /// The character width is based upon the number 0 formatted with the Normal style. This attribute specifies the footer margin of the printed document. This has no effect on the printed chart.
        /// </remarks>
        public double Footer
        {
            get
            {
                return this._footer;
            }
            set
            {
                this._footer = value;
            }
        }


        #endregion // Public Properties

        #region Methods

        /// <summary>
        /// This is a convenience wrapper that reads the current element's attributes into a new
        /// instance. Any margin that is absent is set to 0.
        /// </summary>
        internal static CT_PageMargins_Chart Read(XmlPartManagerBase partManager)
        {
            double l = default(double);
            double r = default(double); 
            double t = default(double);
            double b = default(double); 
            double header = default(double); 
            double footer = default(double);

            CT_PageMargins_Chart.Read(partManager, out l, out r, out t, out b, out header, out footer);
            var ret = new CT_PageMargins_Chart();
            ret.B = b;
            ret.Footer = footer;
            ret.Header = header;
            ret.L = l;
            ret.R = r;
            ret.T = t;
            return ret;
        }

        /// <summary>
        /// Every margin starts at 0 and is overwritten only by a matching attribute. Unknown
        /// attributes are skipped. Parsing uses the invariant culture, so "0.75" reads the same on
        /// any locale, and text that is not a number throws instead of defaulting.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out double l, out double r, out double t, out double b, out double header, out double footer)
        {
            l = 0;
            r = 0;
            t = 0;
            b = 0;
            header = 0;
            footer = 0;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (name)
                {
                    case "b":
                        b = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case "footer":
                        footer = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case "header":
                        header = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case "l":
                        l = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case "r":
                        r = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case "t":
                        t = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// All six attributes are always written, in alphabetical order, and the started element is
        /// left open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, double b, double footer, double header, double l, double r, double t)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attributeValue = null;
            string attributeName;
            attributeName = "b";
            // The "R" round-trip format writes enough digits that parsing the text gives back the
            // same double. For example, 0.7 is written as "0.7" and 1.0/3 as "0.3333333333333333"
            // rather than a shortened value.
            attributeValue = b.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            attributeName = "footer";
            attributeValue = footer.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            attributeName = "header";
            attributeValue = header.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            attributeName = "l";
            attributeValue = l.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            attributeName = "r";
            attributeValue = r.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            attributeName = "t";
            attributeValue = t.ToString("R", CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        /// <summary>
        /// Returns a string that describes the element
        /// </summary>
        /// <returns>A string containing the element name</returns>
        public override string ToString()
        {
            Type thisObjType = this.GetType();
            if (thisObjType == null)
                return base.ToString();

            return thisObjType.Name;
	    }
        #endregion // Methods
    }
}
