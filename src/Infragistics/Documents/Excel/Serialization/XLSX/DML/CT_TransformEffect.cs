/*
 * Converts the sx, sy, kx, ky, tx and ty attributes of a transform effect element to and from
 * nullable values. The one-argument Read calls the out-parameter Read, which scans the current
 * element's attributes, and then copies each output into the matching property. Write is static
 * and takes values rather than an instance, so a caller passes the properties back in by name. It
 * opens the element, writes the non-null attributes in the fixed order kx, ky, sx, sy, tx, ty, and
 * leaves the element open. Null throughout means absent, so an attribute missing on read is also
 * missing on write.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    
    #region [[CT_TransformEffect]]
    /// <summary>
    /// Holds the scale, skew and translation attributes of a transform effect. The translations are
    /// long while the others are int, which matches the widths the parsers use.
    /// </summary>
    internal class CT_TransformEffect
    {
        #region [[Default Values]]
        /// <summary>
        /// The translation defaults are long to match the long parse and format used for tx and ty.
        /// Read and Write never apply any of these constants, so a caller must substitute them for
        /// null.
        /// </summary>
        internal const long DefaultTy = 0;
        internal const long DefaultTx = 0;
        internal const int DefaultKy = 0;
        internal const int DefaultKx = 0;
        /// <summary>
        /// For scale, 100000 means unchanged. Sy = 200000 doubles the height.
        /// </summary>
        internal const int DefaultSy = 100000;
        internal const int DefaultSx = 100000;
        #endregion [[Default Values]]

        #region [[Private Fields]]
        /// <summary>
        /// Each field stays null unless the matching attribute was read or the property was set. A
        /// null field is omitted when its value is passed to Write.
        /// </summary>
        private Nullable<int> sxField;
        private Nullable<int> syField;
        private Nullable<int> kxField;
        private Nullable<int> kyField;
        private Nullable<long> txField;
        private Nullable<long> tyField;
        #endregion [[Private Fields]]

        #region [[Constructor]]
        public CT_TransformEffect()
            :
            base()
        {
        }
        #endregion [[Constructor]]

        #region [[Public Properties]]
        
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

        public Nullable<long> Tx
        {
            get
            {
                return this.txField;
            }
            set
            {
                this.txField = value;
            }
        }

        public Nullable<long> Ty
        {
            get
            {
                return this.tyField;
            }
            set
            {
                this.tyField = value;
            }
        }
        #endregion [[Public Properties]]

        #region [[Public Methods]]
        
        /// <summary>
        /// Builds an instance from the current element's attributes, leaving any missing attribute
        /// null.
        /// </summary>
        internal static CT_TransformEffect Read(XmlPartManagerBase partManager)
        {
            // These initialisations only satisfy definite assignment, because the out overload
            // assigns every output before it returns.
            Nullable<int> sx;
            sx = null;
            Nullable<int> sy;
            sy = null;
            Nullable<int> kx;
            kx = null;
            Nullable<int> ky;
            ky = null;
            Nullable<long> tx;
            tx = null;
            Nullable<long> ty;
            ty = null;
            // Delegating keeps all the attribute parsing in the out-parameter overload. This
            // method only packages the results into an instance.
            CT_TransformEffect.Read(partManager, out sx, out sy, out kx, out ky, out tx, out ty);
            CT_TransformEffect value;
            value = new CT_TransformEffect();
            // All six properties are assigned. A property left out here would stay null, and its
            // attribute would be dropped on the next write.
            value.Kx = kx;
            value.Ky = ky;
            value.Sx = sx;
            value.Sy = sy;
            value.Tx = tx;
            value.Ty = ty;
            return value;
        }

        /// <summary>
        /// Starts every output at null and fills only the attributes it recognises. tx and ty are
        /// parsed as long, so values beyond the int range are accepted there but would overflow for
        /// the other attributes.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<int> sx, out Nullable<int> sy, out Nullable<int> kx, out Nullable<int> ky, out Nullable<long> tx, out Nullable<long> ty)
        {
            // Setting every output to null before the loop satisfies the out-parameter rule even
            // when the element has no attributes, and leaves absent attributes null.
            sx = null;
            sy = null;
            kx = null;
            ky = null;
            tx = null;
            ty = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName;
                attributeName = attribute.AttributeName;
                string qualifiedName;
                qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                // Only exact matches for the six names are handled. Every other attribute falls
                // through the switch and is ignored.
                switch (qualifiedName)
                {
                    case "sx":
                        // Parsing uses the invariant culture to match Write's formatting. An empty
                        // or non-numeric value throws FormatException, which ends the read with an
                        // exception instead of returning outputs.
                        sx = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "sy":
                        sy = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "kx":
                        kx = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "ky":
                        ky = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "tx":
                        // For tx="-12700" this yields -12700 as a long, because negative
                        // translations are accepted and no range check is made.
                        tx = new Nullable<long>(long.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "ty":
                        ty = new Nullable<long>(long.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                }
            }
            return;
        }

        /// <summary>
        /// Writes only the attributes that have a value. The parameters run kx, ky, sx, sy, which
        /// differs from Read's order of sx, sy, kx, ky, so named arguments are the clear way to
        /// call it. The element is left open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> kx = null, Nullable<int> ky = null, Nullable<int> sx = null, Nullable<int> sy = null, Nullable<long> tx = null, Nullable<long> ty = null)
        {
			// The element must be opened before any WriteAttribute call, because each attribute
			// attaches to the element that is currently open.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string __value;
			string __name;

            // A null argument writes nothing. So a call that passes only partManager and
            // elementName produces the element with no attributes at all.
            if ((kx.HasValue == true))
            {
                __name = "kx";
                __value = kx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
			}

            if ((ky.HasValue == true))
            {
                __name = "ky";
                __value = ky.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
			}

            if ((sx.HasValue == true))
            {
                __name = "sx";
                __value = sx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
			}

            if ((sy.HasValue == true))
            {
                __name = "sy";
                __value = sy.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
			}

            if ((tx.HasValue == true))
            {
                __name = "tx";
                // Invariant formatting writes -12700 as plain digits with a leading minus sign,
                // which the invariant long.Parse in Read accepts.
                __value = tx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
			}

            if ((ty.HasValue == true))
            {
                __name = "ty";
                __value = ty.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
			}
        }
        #endregion [[Public Methods]]

        #region [[ToString]]
        public override string ToString()
        {
            Type objectType;
            // The runtime type name is returned, so a subclass would report its own name rather
            // than CT_TransformEffect.
            objectType = this.GetType();
            if ((objectType != null))
            {
                return objectType.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion [[ToString]]
    }
    #endregion [[CT_TransformEffect]]
}
