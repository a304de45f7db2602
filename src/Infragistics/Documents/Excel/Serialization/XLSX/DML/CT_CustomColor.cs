/*
 * Represents a named custom color whose color value is held in a lazily created EG_ColorChoice_DML
 * group. Read and Write handle only the name attribute. SetProperty forwards parsed color children
 * to the group whenever the group reports that it knows the property id.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_CustomColor</summary>
    internal class CT_CustomColor : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Construction

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_CustomColor()
		{
		}
		#endregion Construction

		#region Private Vars

		private string nameField;

		/// <summary>
		/// Created on the first read of Group, so even a SetProperty call creates the group before
		/// asking HasProperty.
		/// </summary>
		private EG_ColorChoice_DML _group;

		#endregion //Private Vars	
	
		#region Public Properties

        /// <summary>
        /// the Name property 
        /// </summary>
        public string Name 
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}


		/// <summary>
		/// Collection<ColorChoice>
		/// </summary>
		public EG_ColorChoice_DML Group 
		{
			get 
			{
				if (this._group == null)
				{
					this._group = new EG_ColorChoice_DML();
				}
				return this._group;
			}
		}

		#endregion //Public Properties

		/// <summary>
		/// Returns null when no name attribute exists; if the attribute repeats, the last value
		/// wins.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string name)
		{
			name = null;

			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue newAttributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = newAttributeValue.AttributeName;
				string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (qualifiedName == "name")
				{
					name = newAttributeValue.Value;
				}
			}
		}

		/// <summary>
		/// name defaults to null, in which case only the start of elementName is written, with "a"
		/// as its namespace argument.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string name=null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			 // write element attributes:
            string attrValue = null;
            string localName = null;

            if (name != null)
            {
                localName = "name";
                attrValue = name;
                partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
            }
		}

		#region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            // Ids the group does not claim are dropped with no fallback; the return only ends the
            // method early.
            if (this.Group.HasProperty(propId))
            {
                this.Group.SetProperty(propId, value);
                return;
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
