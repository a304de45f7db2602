/*
 * Reads and writes the name, icon, advise and preferPic attributes of an OLE item element,
 * converting the three boolean attributes through ST_OnOff. Read fills out parameters and Write
 * consumes arguments; neither touches the nullable auto-properties, which only hold values a
 * caller copies in. Null stands for an absent attribute throughout, so an explicitly written false
 * stays distinguishable from a value that was never given.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    using Infragistics.Documents;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using System;

    internal class CT_OleItem
    {
        #region Private Members

        /// <summary>
        /// Declared false defaults for the three flags; Read and Write here leave absent flags as
        /// null instead of substituting these.
        /// </summary>
        internal const bool DefaultPreferPic = false;
        internal const bool DefaultAdvise = false;
        internal const bool DefaultIcon = false;

        #endregion // Private Members

        #region Public Methods
        #region Properties

		public string Name
		{
			get;
            set;
		}


		public bool? Icon
		{
			get;
            set;
		}


		public bool? Advise
		{
			get;
            set;
		}


		public bool? PreferPic
		{
			get;
            set;
		}
		#endregion Properties
		#endregion Public Methods

        #region Private/Internal Methods

        #region Methods

        #region Read
        internal static void Read(XmlPartManagerBase partManager, out string name, out bool? icon, out bool? advise, out bool? preferPic)
        {
            // All outs reset to null first, so anything missing from the element stays null.
            name = null;
            icon = null;
            advise = null;
            preferPic = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attrNameInfo = attr.AttributeName;
                // Matching uses the strict qualified name; unrecognised attributes are skipped,
                // and a repeated attribute overwrites the earlier value.
                string attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case (SML2006Attributes.name):
                        name = attr.Value;
                        break;
                    case (SML2006Attributes.icon):
                        // Each flag goes through ST_OnOff.ParseBool, the same type whose ToString
                        // Write uses, so a written flag reads back through the matching converter.
                        icon = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.advise):
                        advise = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.preferPic):
                        preferPic = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion Read

        #region Write
        /// <summary>
        /// Parameter order here is advise, icon, preferPic, name, unlike Read's name, icon, advise,
        /// preferPic; the three bools share a type, so swapped arguments still compile.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? advise, bool? icon, bool? preferPic, string name)
        {
            // Opens the element with a null namespace argument and does not end it; the caller
            // closes it.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string stringRepresentation = null;
            string attrName = null;

            // Attributes are emitted in the order advise, icon, preferPic, name, each only when
            // its argument is non-null.
            if (advise != null)
            {
                attrName = SML2006Attributes.advise;
                stringRepresentation = ST_OnOff.ToString(advise.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (icon != null)
            {
                attrName = SML2006Attributes.icon;
                stringRepresentation = ST_OnOff.ToString(icon.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (preferPic != null)
            {
                attrName = SML2006Attributes.preferPic;
                stringRepresentation = ST_OnOff.ToString(preferPic.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }

            if (name != null)
            {
                attrName = SML2006Attributes.name;
                stringRepresentation = name;
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
        }
        #endregion Write


        #endregion Methods

        #region ToString

        /// <summary>
        /// Returns the simple class name, CT_OleItem.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion ToString

        #endregion Private/Internal Methods	
    }
}
