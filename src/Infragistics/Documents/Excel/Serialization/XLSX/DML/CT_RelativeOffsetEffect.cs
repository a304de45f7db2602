/*
 * Holds the two offset values of a relative offset effect element as nullable ints and converts
 * them to and from XML attributes. Read parses tx and ty from the current element's attributes
 * into out parameters, leaving null any that are absent. Write opens the element and writes only
 * the values that are supplied.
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
    
    #region [[CT_RelativeOffsetEffect]]
    /// <summary>
    /// There is no Read overload here that returns an instance, so Tx and Ty are filled by whatever
    /// code uses Read's out values.
    /// </summary>
    internal class CT_RelativeOffsetEffect
    {
        #region [[Default Values]]
        /// <summary>
        /// Read and Write do not use these defaults; an absent tx or ty is reported as null.
        /// </summary>
        internal const int DefaultTy = 0;
        internal const int DefaultTx = 0;
        #endregion [[Default Values]]

        #region [[Private Fields]]
        private Nullable<int> txField;
        private Nullable<int> tyField;
        #endregion [[Private Fields]]

        #region [[Constructor]]
        public CT_RelativeOffsetEffect()
            :
            base()
        {
        }
        #endregion [[Constructor]]

        #region [[Public Properties]]
        
        public Nullable<int> Tx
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

        public Nullable<int> Ty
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
        
        internal static void Read(XmlPartManagerBase partManager, out Nullable<int> tx, out Nullable<int> ty)
        {
            // Both outs start as null, so an element with neither attribute yields null for both.
            // Any other attribute names fall out of the switch and are skipped.
            tx = null;
            ty = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName;
                attributeName = attribute.AttributeName;
                string qualifiedName;
                qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (qualifiedName)
                {
                    case "tx":
                        // Parsing uses the invariant culture: "-12700" gives -12700, while a
                        // decimal such as "1.5" throws FormatException.
                        tx = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "ty":
                        ty = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                }
            }
            return;
        }

        /// <summary>
        /// Writes tx before ty, each only when it has a value; Write(pm, name, ty: 5) emits ty="5"
        /// alone. The element is opened here and not closed in this method.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> tx = null, Nullable<int> ty = null)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			
			string __value;
			string __name;

            if ((tx.HasValue == true))
            {

                __name = "tx";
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
        /// <summary>
        /// Returns the runtime type name, for example "CT_RelativeOffsetEffect".
        /// </summary>
        public override string ToString()
        {
            Type objectType;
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
    #endregion [[CT_RelativeOffsetEffect]]
}
