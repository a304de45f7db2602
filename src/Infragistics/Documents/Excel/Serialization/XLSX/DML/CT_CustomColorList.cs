/*
 * Two model classes share this file. CT_SupplementalFont carries a script and typeface pair; its
 * static Read takes the pair from the current element's attributes, and its static Write emits it
 * on a new element. CT_CustomColorList holds CT_CustomColor entries that parsing appends through
 * SetProperty, one entry per call, in arrival order.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_SupplementalFont</summary>
	internal class CT_SupplementalFont
	{
		/// <summary>
		/// ctor.
		/// </summary>
		public CT_SupplementalFont()
		{
		}

		private string scriptField;

        /// <summary>
        /// the Script property 
        /// </summary>
        public string Script 
		{
			get { return this.scriptField; }
			set { this.scriptField = value; }
		}

		private string typefaceField;

        /// <summary>
        /// the Typeface property 
        /// </summary>
        public string Typeface 
		{
			get { return this.typefaceField; }
			set { this.typefaceField = value; }
		}
		
		
		/// <summary>
		/// Walks all attributes of the current element. An element that carries only typeface
		/// yields a null script, unknown attributes are skipped, and a repeated attribute
		/// overwrites the earlier value.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string script, out string typeface)
		{
			script = null;
			typeface = null;

			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue newAttributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = newAttributeValue.AttributeName;
				string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				// else-if is enough here because one qualified name cannot equal both strings.
				if (qualifiedName == "script")
				{
					script = newAttributeValue.Value;
				}
				else if (qualifiedName == "typeface")
				{
					typeface = newAttributeValue.Value;
				}
			}
		}

		/// <summary>
		/// Starts elementName with "a" as its namespace argument and writes script before typeface,
		/// skipping each one that is null. With both null, the element has no attributes.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string script, string typeface)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			 // write element attributes:
            string attrValue = null;
            string localName = null;

            if (script != null)
            {
                localName = "script";
                attrValue = script;
                partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
            }

            if (typeface != null)
            {
                localName = "typeface";
                attrValue = typeface;
                partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
            }
		}

		/// <summary>
		/// returns a nlog-friendly string representation of this class instance
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}

	/// <summary>
	/// CT_CustomColorList
	/// </summary>
	internal class CT_CustomColorList : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Construction

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_CustomColorList()
		{
		}
		#endregion Construction

		#region Private Vars

		/// <summary>
		/// The constructor does not create this list; it starts null and changes only through the
		/// CustClr setter.
		/// </summary>
		private System.Collections.Generic.List<CT_CustomColor> custClrField;

		#endregion //Private Vars	
	
		#region Public Properties

        /// <summary>
        /// the Cust Clr property
        /// </summary>
        public System.Collections.Generic.List<CT_CustomColor> CustClr 
		{
			get { return this.custClrField; }
			set { this.custClrField = value; }
		}

		#endregion //Public Properties

		#region ISupportSetProperty Members

        /// <summary>
        /// Handles only the CustClr id, and each call appends. For example, three custClr children
        /// give a list of three in arrival order. The list must already be assigned through
        /// CustClr, since this method creates none. A value that is not a CT_CustomColor is
        /// appended as null.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CustClr:
                    this.CustClr.Add(value as CT_CustomColor);
                    break;
                default:
                    break;
            }
        }

		#endregion

		/// <summary>
		/// returns a nlog-friendly string representation of this class instance
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}

} 
