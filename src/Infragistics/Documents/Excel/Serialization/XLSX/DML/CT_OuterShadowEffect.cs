/*
 * Holds and serializes an outer shadow effect with nine optional attributes: blur radius and
 * distance (64-bit); direction, two scale and two skew values (32-bit); an alignment enum; and a
 * rotate-with-shape flag. Save hands all nine to the static Write, which opens the element and
 * emits the non-null ones in alphabetical order; Save then adds the inherited Group's content and
 * closes the element. Reading goes through two static methods: the out-parameter Read parses the
 * current element's attributes, and the factory Read wraps those values into a new instance.
 * SetProperty only forwards to the Group.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // OOXML_REF:  CT_OuterShadowEffect : CT_ColorEffectBase
    // OOXML_REF:  CT_OuterShadowEffect : CT_ColorEffectBase, ISupportSetProperty
    internal class CT_OuterShadowEffect : CT_ColorEffectBase, ISupportSetProperty
    {
	#region Constants (9)

		/// <summary>
		/// Read and Write do not apply these defaults. A missing attribute reads back as null, and
		/// a null property is left out rather than written with its default, so RotWithShape null
		/// and RotWithShape true produce different XML.
		/// </summary>
		internal const bool DefaultRotWithShape = true;
		internal const int DefaultKy = 0;
		internal const int DefaultKx = 0;
		internal const int DefaultSy = 100000;
		internal const int DefaultSx = 100000;
		internal const int DefaultDir = 0;
		internal const Int64 DefaultDist = 0;
		internal const Int64 DefaultBlurRad = 0;
		/// <summary>
		/// DefaultAlgn is b, whereas Read passes tl as the second argument of the enum parser for
		/// algn; the two values are not interchangeable.
		/// </summary>
		internal const ST_RectAlignment DefaultAlgn = ST_RectAlignment.b;

	#endregion // Constants

	#region Fields (9)

		/// <summary>
		/// All nine fields start null; null marks an attribute that was absent on read or should be
		/// absent on write.
		/// </summary>
		private Nullable<Int64> blurRadField;
		private Nullable<Int64> distField;
		private Nullable<int> dirField;
		private Nullable<int> sxField;
		private Nullable<int> syField;
		private Nullable<int> kxField;
		private Nullable<int> kyField;
		private Nullable<ST_RectAlignment> algnField;
		private Nullable<bool> rotWithShapeField;

	#endregion // Fields

	#region Constructors (1)

        public CT_OuterShadowEffect()
        {
        }

	#endregion // Constructors

	#region Properties (9)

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
        public Nullable<int> Sx
        {
            get
            {
                return this.sxField;
            }
            set
            {
                this.sxField = value;
            }
        }
        public Nullable<int> Sy
        {
            get
            {
                return this.syField;
            }
            set
            {
                this.syField = value;
            }
        }
        public Nullable<int> Kx
        {
            get
            {
                return this.kxField;
            }
            set
            {
                this.kxField = value;
            }
        }
        public Nullable<int> Ky
        {
            get
            {
                return this.kyField;
            }
            set
            {
                this.kyField = value;
            }
        }
        public Nullable<ST_RectAlignment> Algn
        {
            get
            {
                return this.algnField;
            }
            set
            {
                this.algnField = value;
            }
        }
        public Nullable<bool> RotWithShape
        {
            get
            {
                return this.rotWithShapeField;
            }
            set
            {
                this.rotWithShapeField = value;
            }
        }

	#endregion // Properties

	#region Methods (5)

		//  ===========================================================================
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Arguments follow Write's alphabetical parameter list (algn, blurRad, dir, dist, kx,
            // ky, rotWithShape, sx, sy). Passing them in another order would silently swap
            // same-typed values such as Sx and Kx.
            Write(partManager, elementName, Algn, BlurRad, Dir, Dist, Kx, Ky, RotWithShape, Sx, Sy);
            
            // Write leaves the element open, so the Group content is nested inside it before the
            // close below.
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            // Balances the start tag written through partManager.XmlWriteManager, so writer must
            // be that same write manager.
            writer.WriteEndElement();
        }
		//  ===========================================================================
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // With no Group the value is discarded; none of the nine attribute properties is
            // reachable through this method.
            if (this.Group != null)
            {
                this.Group.SetProperty(propId, value);
            }
        }
		//  ===========================================================================
        internal static CT_OuterShadowEffect Read(XmlPartManagerBase partManager)
        {
            // Collects the nine attribute values first, then copies them onto a fresh instance.
            // Only attributes are read here, so the new object carries nothing from the element's
            // child content.
            Nullable<Int64> blurRad;
            Nullable<Int64> dist;
            Nullable<int> dir;
            Nullable<int> sx;
            Nullable<int> sy;
            Nullable<int> kx;
            Nullable<int> ky;
            Nullable<ST_RectAlignment> algn;
            Nullable<bool> rotWithShape;
            // The out order here (blurRad, dist, dir, sx, sy, kx, ky, algn, rotWithShape) differs
            // from both Write's parameter order and the field order, so keep each out argument
            // matched to its name.
            Read(partManager, out blurRad, out dist, out dir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);

            // Each property receives the parsed value as is, including null, so an element with no
            // attributes yields an object whose every property is null.
            CT_OuterShadowEffect outerShadowEffect = new CT_OuterShadowEffect();
            outerShadowEffect.BlurRad = blurRad;
            outerShadowEffect.Dist = dist;
            outerShadowEffect.Dir = dir;
            outerShadowEffect.Sx = sx;
            outerShadowEffect.Sy = sy;
            outerShadowEffect.Kx = kx;
            outerShadowEffect.Ky = ky;
            outerShadowEffect.Algn = algn;
            outerShadowEffect.RotWithShape = rotWithShape;
            return outerShadowEffect;
        }
		//  ===========================================================================
        internal static void Read(XmlPartManagerBase partManager, out Nullable<Int64> blurRad, out Nullable<Int64> dist, out Nullable<int> dir, out Nullable<int> sx, out Nullable<int> sy, out Nullable<int> kx, out Nullable<int> ky, out Nullable<ST_RectAlignment> algn, out Nullable<bool> rotWithShape)
        {
		    // Every out value starts null, so any attribute missing from the element reads back as
		    // unset.
		    blurRad = null;
            dist = null;
            dir = null;
            sx = null;
            sy = null;
            kx = null;
            ky = null;
            algn = null;
            rotWithShape = null;
            
            // Attributes are matched by their strict qualified name. Names outside the nine cases
            // are ignored, and a name that appears twice leaves the later value.
            foreach(AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo name = attrValue.AttributeName;
                switch (name.GetStrictQualifiedName(partManager.DocumentManager ))
                {
                    // The numeric cases parse with the invariant culture, so "-25400" becomes
                    // -25400 on any locale. Non-numeric text throws, and for the int cases so does
                    // a value outside Int32 range.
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
                    case "sx"
                        :
                        sx = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "sy"
                        :
                        sy = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "kx"
                        :
                        kx = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "ky"
                        :
                        ky = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    // Alignment text goes through the shared enum parser with tl as its second
                    // argument. rotWithShape below goes through ST_OnOff.ParseBool rather than
                    // bool.Parse.
                    case "algn"
                        :
                        algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_RectAlignment>(attrValue.Value, ST_RectAlignment.tl);
                        break;
                    case "rotWithShape"
                        :
                        rotWithShape = ST_OnOff.ParseBool(attrValue.Value);
                        break;
                }
            }
        }
		//  ===========================================================================
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<ST_RectAlignment> algn = null, Nullable<Int64> blurRad = null, Nullable<int> dir = null, Nullable<Int64> dist = null, Nullable<int> kx = null, Nullable<int> ky = null, Nullable<bool> rotWithShape = null, Nullable<int> sx = null, Nullable<int> sy = null)
        {
			// Opens the element but never closes it; the caller writes any child content and then
			// the end tag, as Save does.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attributeValue = null;
            string attributeName = null;
            
            // Only non-null values produce attributes, in alphabetical order. With Dist 38100, Sx
            // 50000 and the rest null, only dist="38100" and sx="50000" are written, dist first.
            if(algn != null)
            {
				attributeName = "algn";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_RectAlignment>(algn.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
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
            if(kx != null)
            {
                attributeName = "kx";
                attributeValue = kx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if(ky != null)
            {
                attributeName = "ky";
                attributeValue = ky.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            // The flag is written through ST_OnOff.ToString, the same type Read uses to parse it,
            // and only when it is set.
            if(rotWithShape != null)
            {
                attributeName = "rotWithShape";
                attributeValue = ST_OnOff.ToString(rotWithShape.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            // Scale values are written as plain invariant-culture integers, so Sx 50000 appears as
            // sx="50000".
            if(sx != null)
            {
                attributeName = "sx";
                attributeValue = sx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if(sy != null)
            {
                attributeName = "sy";
                attributeValue = sy.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

	#endregion // Methods

        public override string ToString()
        {
            // Returns the runtime type's name in place of the base result, giving a short label in
            // debuggers and logs.
            Type t = this.GetType();
            return t != null ? t.Name : base.ToString();
        }
    }

}
