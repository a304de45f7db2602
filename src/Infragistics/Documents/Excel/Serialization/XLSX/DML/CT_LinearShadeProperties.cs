/*
 * Models the linear gradient shade: an optional angle and an optional scaled flag. Read fills
 * nullable outputs from the ang and scaled attributes of the current element. Write opens the
 * element and writes only the values that are set. The element stays open, so callers such as the
 * gradient fill's Save close it themselves.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Gradient Shading Type - Linear
	/// </summary>
    internal class CT_LinearShadeProperties
    {

		/// <summary>
		/// The angle is kept as the raw integer from the ang attribute; no unit conversion happens
		/// here.
		/// </summary>
		private Nullable<int> angField;
		private Nullable<bool> scaledField;

        #region Methods
        #region Public
        #region Properties
		public Nullable<int> Ang
		{
			get
			{
				return this.angField;
			}
			set
			{
				this.angField = value;
			}
		}
		
		public Nullable<bool> Scaled
		{
			get
			{
				return this.scaledField;
			}
			set
			{
				this.scaledField = value;
			}
		}
        #endregion //Properties

        #region Static
        internal static void Read(XmlPartManagerBase partManager, out Nullable<int> ang, out Nullable<bool> scaled)
        {
            // Both outputs start null, so missing attributes stay unset.
            ang = null;
            scaled = null;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "ang":
                        // Parsed with the invariant culture. Non-numeric or out-of-range text
                        // makes Int32.Parse throw.
                        ang = Int32.Parse(aVal.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "scaled":
                        scaled = ST_OnOff.ParseBool(aVal.Value);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> ang = default(Nullable<int>), Nullable<bool> scaled = default(Nullable<bool>))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            // Only set values become attributes, with ang before scaled. An unset ang is omitted
            // rather than written as zero.
            if (ang.HasValue)
            {
                qName = "ang";
                value = ang.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }

            if (scaled.HasValue)
            {
                qName = "scaled";
                value = ST_OnOff.ToString(scaled.Value);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }
        }
        #endregion //Static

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
        #endregion // Public
        #endregion // Methods


    }
}
