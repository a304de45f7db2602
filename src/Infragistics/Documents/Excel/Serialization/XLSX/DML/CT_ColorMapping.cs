/*
 * Maps twelve theme color slots (two backgrounds, two text colors, six accents and two hyperlink
 * colors) onto color scheme indices, and also holds an optional extension list. Read parses the
 * slot attributes of the current XML element into locals through the out-parameter overload, then
 * copies them into a new object. Write emits the same twelve attributes on a newly started
 * element. The extension list is not an attribute, so it arrives separately through SetProperty.
 * Every slot is a non-nullable enum, so after reading, a missing attribute and an explicit dk1
 * look the same.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_ColorMapping.
	/// </summary>
	internal class CT_ColorMapping : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        #region Private Member Variables

		/// <summary>
		/// Child element data, set only through SetProperty; neither Read nor Write touches it.
		/// </summary>
		private CT_OfficeArtExtensionList extLstField;		

		/// <summary>
		/// Each slot holds an enum value and is never null. A newly constructed object holds the
		/// enum's zero value until Read or a setter assigns one.
		/// </summary>
		private ST_ColorSchemeIndex bg1Field;		

		private ST_ColorSchemeIndex tx1Field;		

		private ST_ColorSchemeIndex bg2Field;		

		private ST_ColorSchemeIndex tx2Field;		

		private ST_ColorSchemeIndex accent1Field;		

		private ST_ColorSchemeIndex accent2Field;		

		private ST_ColorSchemeIndex accent3Field;		

		private ST_ColorSchemeIndex accent4Field;		

		private ST_ColorSchemeIndex accent5Field;		

		private ST_ColorSchemeIndex accent6Field;		

		private ST_ColorSchemeIndex hlinkField;		

		private ST_ColorSchemeIndex folHlinkField;

        #endregion //Private Member Variables

        #region Properties


        public CT_OfficeArtExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		public ST_ColorSchemeIndex Bg1
		{
			get
			{
				return this.bg1Field;
			}
			set
			{
				this.bg1Field = value;
			}
		}

		public ST_ColorSchemeIndex Tx1
		{
			get
			{
				return this.tx1Field;
			}
			set
			{
				this.tx1Field = value;
			}
		}

		public ST_ColorSchemeIndex Bg2
		{
			get
			{
				return this.bg2Field;
			}
			set
			{
				this.bg2Field = value;
			}
		}

		public ST_ColorSchemeIndex Tx2
		{
			get
			{
				return this.tx2Field;
			}
			set
			{
				this.tx2Field = value;
			}
		}

		public ST_ColorSchemeIndex Accent1
		{
			get
			{
				return this.accent1Field;
			}
			set
			{
				this.accent1Field = value;
			}
		}

		public ST_ColorSchemeIndex Accent2
		{
			get
			{
				return this.accent2Field;
			}
			set
			{
				this.accent2Field = value;
			}
		}

		public ST_ColorSchemeIndex Accent3
		{
			get
			{
				return this.accent3Field;
			}
			set
			{
				this.accent3Field = value;
			}
		}

		public ST_ColorSchemeIndex Accent4
		{
			get
			{
				return this.accent4Field;
			}
			set
			{
				this.accent4Field = value;
			}
		}

		public ST_ColorSchemeIndex Accent5
		{
			get
			{
				return this.accent5Field;
			}
			set
			{
				this.accent5Field = value;
			}
		}

		public ST_ColorSchemeIndex Accent6
		{
			get
			{
				return this.accent6Field;
			}
			set
			{
				this.accent6Field = value;
			}
		}

		public ST_ColorSchemeIndex Hlink
		{
			get
			{
				return this.hlinkField;
			}
			set
			{
				this.hlinkField = value;
			}
		}

		public ST_ColorSchemeIndex FolHlink
		{
			get
			{
				return this.folHlinkField;
			}
			set
			{
				this.folHlinkField = value;
			}
		}
        #endregion //Properties		

        /// <summary>
        /// Builds a mapping from the attributes of the element the read manager is positioned on.
        /// It passes the parsing to the out-parameter overload and copies each result into the
        /// matching property; ExtLst stays null here. For example, an element that carries only bg1
        /// and tx1 yields those two parsed values, with dk1 in the other ten slots.
        /// </summary>
        internal static CT_ColorMapping Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			ST_ColorSchemeIndex bg1;
			ST_ColorSchemeIndex tx1;
			ST_ColorSchemeIndex bg2;
			ST_ColorSchemeIndex tx2;
			ST_ColorSchemeIndex accent1;
			ST_ColorSchemeIndex accent2;
			ST_ColorSchemeIndex accent3;
			ST_ColorSchemeIndex accent4;
			ST_ColorSchemeIndex accent5;
			ST_ColorSchemeIndex accent6;
			ST_ColorSchemeIndex hlink;
			ST_ColorSchemeIndex folHlink;

			// The out arguments follow the overload's order: bg1, tx1, bg2, tx2, the six accents,
			// hlink, folHlink. All of them share one type, so a swapped position would still
			// compile and would map slots wrongly.
			CT_ColorMapping.Read(partManager, out bg1, out tx1, out bg2, out tx2, out accent1, out accent2, out accent3, out accent4, out accent5, out accent6, out hlink, out folHlink);

			// The order of the assignments below does not matter; each property is a plain field
			// setter.
			CT_ColorMapping obj = new CT_ColorMapping();
			obj.Accent1 = accent1;
			obj.Accent2 = accent2;
			obj.Accent3 = accent3;
			obj.Accent4 = accent4;
			obj.Accent5 = accent5;
			obj.Accent6 = accent6;
			obj.Bg1 = bg1;
			obj.Bg2 = bg2;
			obj.Hlink = hlink;
			obj.FolHlink = folHlink;
			obj.Tx1 = tx1;
			obj.Tx2 = tx2;

			return obj;

		}

		/// <summary>
		/// Parses the current element's attributes into twelve out values without creating an
		/// object. Every out value starts at dk1, so an absent attribute leaves its slot at dk1.
		/// The loop visits each attribute once. If a name repeats, the last occurrence wins, and a
		/// name that matches no case is skipped.
		/// </summary>
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_ColorSchemeIndex bg1, out ST_ColorSchemeIndex tx1, out ST_ColorSchemeIndex bg2, out ST_ColorSchemeIndex tx2, out ST_ColorSchemeIndex accent1, out ST_ColorSchemeIndex accent2, out ST_ColorSchemeIndex accent3, out ST_ColorSchemeIndex accent4, out ST_ColorSchemeIndex accent5, out ST_ColorSchemeIndex accent6, out ST_ColorSchemeIndex hlink, out ST_ColorSchemeIndex folHlink)
		{			
			// C# requires every out parameter to be assigned before the method returns; assigning
			// all twelve here covers an element that has no attributes.
			bg1 = ST_ColorSchemeIndex.dk1;

			tx1 = ST_ColorSchemeIndex.dk1;

			bg2 = ST_ColorSchemeIndex.dk1;

			tx2 = ST_ColorSchemeIndex.dk1;

			accent1 = ST_ColorSchemeIndex.dk1;

			accent2 = ST_ColorSchemeIndex.dk1;

			accent3 = ST_ColorSchemeIndex.dk1;

			accent4 = ST_ColorSchemeIndex.dk1;

			accent5 = ST_ColorSchemeIndex.dk1;

			accent6 = ST_ColorSchemeIndex.dk1;

			hlink = ST_ColorSchemeIndex.dk1;

			folHlink = ST_ColorSchemeIndex.dk1;


			// Attributes are handled in document order, not in the order of the cases below.
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qualifiedNameInfo = attr.AttributeName;
				// The switch compares case strings against the name that GetStrictQualifiedName
				// produces for this document, so each case string must match that form.
				String attributeName = qualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "bg2":
						#region bg2 (attr)
						// dk1 is passed as the second argument, the same value the slot was
						// initialized to; every case below follows this pattern.
						bg2 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //bg2 (attr)
						break;
					case "hlink":
						#region hlink (attr)
						hlink = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //hlink (attr)
						break;
					case "bg1":
						#region bg1 (attr)
						bg1 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //bg1 (attr)
						break;
					case "tx1":
						#region tx1 (attr)
						tx1 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //tx1 (attr)
						break;
					case "tx2":
						#region tx2 (attr)
						tx2 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //tx2 (attr)
						break;
					case "accent1":
						#region accent1 (attr)
						accent1 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //accent1 (attr)
						break;
					case "accent2":
						#region accent2 (attr)
						accent2 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //accent2 (attr)
						break;
					case "accent3":
						#region accent3 (attr)
						accent3 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //accent3 (attr)
						break;
					case "accent4":
						#region accent4 (attr)
						accent4 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //accent4 (attr)
						break;
					case "accent5":
						#region accent5 (attr)
						accent5 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //accent5 (attr)
						break;
					case "accent6":
						#region accent6 (attr)
						accent6 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //accent6 (attr)
						break;
					case "folHlink":
						#region folHlink (attr)
						folHlink = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attr.Value, ST_ColorSchemeIndex.dk1);
						#endregion //folHlink (attr)
						break;
						
				}
			}

		}

		/// <summary>
		/// Starts an element with the given name and the "a" prefix, then writes all twelve slots
		/// as attributes. The slots are non-nullable, so every attribute is written each time, even
		/// one that still holds dk1. No end-element call is made here, so the element is left open
		/// and must be closed after this call. The parameters are in alphabetical order, unlike
		/// Read's out parameters, so positional arguments must be checked against each signature.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			String elementName,
			ST_ColorSchemeIndex accent1,
			ST_ColorSchemeIndex accent2,
			ST_ColorSchemeIndex accent3,
			ST_ColorSchemeIndex accent4,
			ST_ColorSchemeIndex accent5,
			ST_ColorSchemeIndex accent6,
			ST_ColorSchemeIndex bg1,
			ST_ColorSchemeIndex bg2,
			ST_ColorSchemeIndex folHlink,
			ST_ColorSchemeIndex hlink,
			ST_ColorSchemeIndex tx1,
			ST_ColorSchemeIndex tx2)
		{			
			// The element name comes from the caller, so this writer can emit any element name;
			// the prefix is always "a".
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			// attName and attVal are reused for every attribute; each pair is overwritten just
			// before its WriteAttribute call.
			String attVal = null;
			String attName = null;
			
			// Attributes are written in alphabetical order of name: accent1 to accent6, then bg1,
			// bg2, folHlink, hlink, tx1 and tx2.
			attName = "accent1";
			// GetEnumAttributeString turns the enum value into attribute text, using the same enum
			// type that Read parses.
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent1);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "accent2";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent2);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "accent3";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent3);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "accent4";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent4);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "accent5";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent5);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "accent6";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent6);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "bg1";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(bg1);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "bg2";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(bg2);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "folHlink";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(folHlink);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "hlink";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(hlink);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "tx1";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(tx1);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			
			attName = "tx2";
			attVal = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(tx2);
			partManager.XmlWriteManager.WriteAttribute(attName, attVal);
		}


		/// <summary>
		/// Only the ExtLst id is handled here, because the color slots are attributes that Read
		/// fills. A value that is not a CT_OfficeArtExtensionList is stored as null.
		/// </summary>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
					#region ExtLst

					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
					#endregion ExtLst
			}
		}
		
		
		/// <summary>
		/// Returns the runtime type's short name rather than its namespace-qualified name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}

	}
}
