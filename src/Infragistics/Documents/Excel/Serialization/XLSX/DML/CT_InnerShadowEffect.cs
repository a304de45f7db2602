/*
 * Holds and serializes an inner shadow effect with three optional attributes: blur radius and
 * distance as 64-bit values, and direction as a 32-bit value. Save hands the properties to the
 * static Write, which opens the element and emits only the non-null attributes; Save then writes
 * the inherited Group's content and closes the element. The static Read scans the reader's current
 * element and returns the three values through out parameters, leaving it to the caller to assign
 * them. SetProperty only forwards to the Group.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // OOXML_REF:  CT_InnerShadowEffect : CT_ColorEffectBase
    // OOXML_REF:  CT_InnerShadowEffect : CT_ColorEffectBase, ISupportSetProperty
    internal class CT_InnerShadowEffect : CT_ColorEffectBase, ISupportSetProperty
    {
	#region Constants (3)

		/// <summary>
		/// Neither Read nor Write substitutes these defaults: an absent attribute stays null on
		/// read, and a null property is omitted on write.
		/// </summary>
		internal const int DefaultDir = 0;
		internal const Int64 DefaultDist = 0;
		internal const Int64 DefaultBlurRad = 0;

	#endregion // Constants

	#region Fields (3)

		/// <summary>
		/// Each backing field is null until set, and null is what keeps the matching attribute out
		/// of the output.
		/// </summary>
		private Nullable<Int64> blurRadField;
		private Nullable<Int64> distField;
		private Nullable<int> dirField;

	#endregion // Fields

	#region Constructors (1)

        public CT_InnerShadowEffect()
        {
        }

	#endregion // Constructors

	#region Properties (3)

        public Nullable<Int64> BlurRad
        {
            get
            {
                return this.blurRadField;
            }
            set
            {
                this.blurRadField = value;
            }
        }
        public Nullable<Int64> Dist
        {
            get
            {
                return this.distField;
            }
            set
            {
                this.distField = value;
            }
        }
        public Nullable<int> Dir
        {
            get
            {
                return this.dirField;
            }
            set
            {
                this.dirField = value;
            }
        }

	#endregion // Properties

	#region Methods (4)

		//  ===========================================================================
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Arguments go in Write's parameter order (blurRad, dir, dist), which differs from
            // Read's out order (blurRad, dist, dir), so match by name when editing either call.
            Write(partManager, elementName, BlurRad, Dir, Dist);
            
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            // Closes the element that Write opened; it must come after the Group content so that
            // content nests inside the element.
            writer.WriteEndElement();
        }
		//  ===========================================================================
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group != null)
            {
                this.Group.SetProperty(propId, value);
            }
        }
		//  ===========================================================================
        internal static void Read(XmlPartManagerBase partManager, out Nullable<Int64> blurRad, out Nullable<Int64> dist, out Nullable<int> dir)
        {
		    // All three start null, so an attribute missing from the element reads back as unset.
		    blurRad = null;
            dist = null;
            dir = null;
            
            foreach(AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attrValue.AttributeName;
                switch (name.GetStrictQualifiedName(partManager.DocumentManager ))
                {
                    // Each value is parsed with the invariant culture. Non-numeric text throws
                    // from the Parse call, as does a dir beyond Int32 range, and a repeated name
                    // keeps the last value.
                    case "blurRad"
                        :
                        blurRad = Int64.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "dist"
                        :
                        dist = Int64.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "dir"
                        :
                        dir = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
		//  ===========================================================================
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<Int64> blurRad = null, Nullable<int> dir = null, Nullable<Int64> dist = null)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attributeValue = null;
            string attributeName = null;
            
            // Attributes are emitted in the order blurRad, dir, dist; for example, BlurRad 38100
            // with Dir and Dist null writes only blurRad="38100".
            if(blurRad != null)
            {
                attributeName = "blurRad";
                attributeValue = blurRad.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if(dir != null)
            {
                attributeName = "dir";
                attributeValue = dir.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if(dist != null)
            {
                attributeName = "dist";
                attributeValue = dist.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

	#endregion // Methods

        public override string ToString()
        {
            // Reports the runtime type's name in place of whatever the base class returns, giving
            // a short label in debuggers and logs.
            Type t = this.GetType();
            return t != null ? t.Name : base.ToString();
        }
    }

}
