/*
 * Reads and writes a glow effect element whose only attribute is an optional 64-bit radius. Save
 * delegates the start tag and the rad attribute to the static Write, then appends the inherited
 * Group's content and closes the element itself. The static Read collects rad from the reader's
 * current element into an out value rather than into an instance.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // OOXML_REF:  CT_GlowEffect : CT_ColorEffectBase
    // OOXML_REF:  CT_GlowEffect : CT_ColorEffectBase, ISupportSetProperty
    internal class CT_GlowEffect : CT_ColorEffectBase, ISupportSetProperty
    {
	#region Constants (1)

		/// <summary>
		/// Write does not fall back to this value: a null Rad omits the attribute instead of
		/// writing 0.
		/// </summary>
		internal const Int64 DefaultRad = 0;

	#endregion // Constants

	#region Fields (1)

		/// <summary>
		/// Null means no rad attribute was read, or none is to be written.
		/// </summary>
		private Nullable<Int64> radField;

	#endregion // Fields

	#region Constructors (1)

        public CT_GlowEffect()
        {
        }

	#endregion // Constructors

	#region Properties (1)

        public Nullable<Int64> Rad
        {
            get
            {
                return this.radField;
            }
            set
            {
                this.radField = value;
            }
        }

	#endregion // Properties

	#region Methods (4)

		//  ===========================================================================
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write leaves the element open, so the Group content lands inside it and the
            // WriteEndElement below closes it. Write opens through partManager.XmlWriteManager
            // while the close goes through writer, so both must be the same writer.
            Write(partManager, elementName, Rad);
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            writer.WriteEndElement();
        }
		//  ===========================================================================
        internal static void Read(XmlPartManagerBase partManager, out Nullable<Int64> rad)
        {
            // Stays null when the element has no rad attribute; other attribute names fall through
            // the switch, and a repeated rad keeps the last value.
            rad = null;
            
            foreach(AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attrValue.AttributeName;
                switch (name.GetStrictQualifiedName(partManager.DocumentManager ))
                {
                    // Parsed with the invariant culture, so "63500" gives 63500 on any locale;
                    // text that is not an integer, or exceeds Int64, throws from Int64.Parse.
                    case "rad"
                        :
                        rad = Int64.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
		//  ===========================================================================
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<Int64> rad = null)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attributeValue = null;
            string attributeName = null;
            
            if(rad != null)
            {
                attributeName = "rad";
                attributeValue = rad.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }
		//  ===========================================================================
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group != null)
            {
                this.Group.SetProperty(propId, value);
            }
        }

	#endregion // Methods
    }

}
