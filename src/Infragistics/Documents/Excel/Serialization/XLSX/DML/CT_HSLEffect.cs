/*
 * Holds the hue, saturation and luminance of a DrawingML HSL effect as nullable integers and moves
 * them between XML attributes and these values. Read sets each output only when its attribute is
 * present and parses it with the invariant culture. Write opens the element, emits each value that
 * is set, and leaves the element for the caller to close.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_HSLEffect
    {
        /// <summary>
        /// Each default is zero. Nothing in this class substitutes these defaults for a missing
        /// value, which stays null.
        /// </summary>
        internal const int DefaultLum = 0;
        internal const int DefaultSat = 0;
        internal const int DefaultHue = 0;
        
		
		/// <summary>
		/// Null means the attribute was absent or never set, and Write then leaves it out.
		/// </summary>
		private Nullable<int> hueField;
		
		private Nullable<int> satField;
		
		private Nullable<int> lumField;
		
		public Nullable<int> Hue
		{
			get
			{
				return this.hueField;
			}
			set
			{
				this.hueField = value;
			}
		}
		
		public Nullable<int> Sat
		{
			get
			{
				return this.satField;
			}
			set
			{
				this.satField = value;
			}
		}
		
		public Nullable<int> Lum
		{
			get
			{
				return this.lumField;
			}
			set
			{
				this.lumField = value;
			}
		}

        #region Methods
        #region Public
        #region Static
        internal static void Read(XmlPartManagerBase partManager, out Nullable<int> hue, out Nullable<int> sat, out Nullable<int> lum)
        {
            // All three outputs start null, so missing attributes read as unset.
            hue = null;
            sat = null;
            lum = null;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "hue":
                        // Int32.Parse throws on text that is not an integer or lies outside the
                        // Int32 range, so a malformed value stops the read instead of being
                        // skipped. The same holds for sat and lum below.
                        hue = Int32.Parse(aVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "sat":
                        sat = Int32.Parse(aVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "lum":
                        lum = Int32.Parse(aVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Parameters come in the order hue, lum, sat, not in the property order hue, sat, lum.
        /// Callers passing arguments by position must give luminance before saturation; named
        /// arguments avoid the mix-up.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> hue = default(Nullable<int>), Nullable<int> lum = default(Nullable<int>), Nullable<int> sat = default(Nullable<int>))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            if (hue.HasValue)
            {
                qName = "hue";
                // With the invariant culture, a value such as -5000 is written as -5000 on every
                // machine, free of locale-specific signs or separators.
                value = hue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }

            if (lum.HasValue)
            {
                qName = "lum";
                value = lum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }

            if (sat.HasValue)
            {
                qName = "sat";
                value = sat.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
