using System;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;
using XLSX_ChartStyle = Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	///<summary>
	///Font Reference.
	///</summary>
	///<remarks>Represents the following schema fragment.
	///<complexType name="CT_FontReference_ChartStyle">
	///  <group ref="EG_ColorChoice_DML" minOccurs="0" /> 
	///  <attribute name="idx" type="ST_FontCollectionIndex" use="required" /> 
	///  <attribute name="mods" type="ST_StyleReferenceModifierList" /> 
	///</complexType></remarks>
	internal class CT_FontReference_ChartStyle : ISupportSetProperty
	{
#region Private Members

		private CT_StyleColor styleClrField;

		private ST_FontCollectionIndex idxField;

		private ST_StyleReferenceModifierList modsField;

		private DML.EG_ColorChoice_DML _group;

#endregion //Private Members

#region Public Members

		/// <summary>
		/// Gets/Sets the style color.
		/// </summary>
		public CT_StyleColor StyleClr
		{
			get
			{
				return this.styleClrField;
			}

			set
			{
				this.styleClrField = value;
			}
		}

		/// <summary>
		/// Gets/Sets a reference to the font collection.
		/// </summary>
		public ST_FontCollectionIndex Idx
		{
			get
			{
				return this.idxField;
			}

			set
			{
				this.idxField = value;
			}
		}

		/// <summary>
		/// Gets/Sets a list of the modifications to apply to the color.
		/// </summary>
		public ST_StyleReferenceModifierList Mods
		{
			get
			{
				return this.modsField;
			}

			set
			{
				this.modsField = value;
			}
		}

		/// <summary>
		/// Color choice grouping; this element group does not correspond to anything in the file.
		/// </summary>
		public DML.EG_ColorChoice_DML Group
		{
			get
			{
				// The group is created on first access, so Group never returns null; reading it
				// adds an empty group to the object.
				if ( this._group == null )
				{
					this._group = new DML.EG_ColorChoice_DML();
				}

				return this._group;
			}
		}

#endregion //Public Members
#region Infragistics Methods

		/// <summary>
		/// Reads only the idx and mods attributes of the current element; any other attribute is
		/// ignored. Idx starts as major and mods as null, so a missing idx yields major and a
		/// missing mods leaves no modifier list.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_FontCollectionIndex idx, out ST_StyleReferenceModifierList mods)
		{
			idx = ST_FontCollectionIndex.major;
			mods = null;
			foreach(AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch(attributeName)
				{
					case "idx":
						// An idx value that does not parse as an enum member falls back to major
						// rather than throwing.
						idx = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FontCollectionIndex>( attribute.Value, ST_FontCollectionIndex.major );
						break;
					case "mods":
						mods = ST_StyleReferenceModifierList.Parse(attribute.Value);
						break;
				}
			}
		}
		/// <summary>
		/// Opens the element in the cs namespace and writes only its attributes; the caller writes
		/// any color child and closes the element. The parameter order differs from Read, so check
		/// the order of mods and idx at call sites.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_StyleReferenceModifierList mods, ST_FontCollectionIndex idx)
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "cs" );

			string nodeValue = null;
			string attributeName = null;
			// The mods attribute is optional and is omitted when the list is null.
			if(mods != null)
			{
				attributeName = "mods";
				nodeValue = mods.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute( attributeName, nodeValue );
			}

			// The idx attribute is required by the schema, so it is always written, even when it
			// holds the default major.
			attributeName = "idx";
			nodeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_FontCollectionIndex>( idx );
			partManager.XmlWriteManager.WriteAttribute( attributeName, nodeValue );

		}
#endregion // Infragistics Methods
		#region ISupportSetProperty members
		/// <summary>
		/// Sets the value of the specified property.
		/// </summary>
		/// <param name="propId">The <see cref="ElementPropertyIds"/> for the property whose value needs to be set.</param>
		/// <param name="value">The new value of the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// StyleClr is stored directly; any other id goes to the color choice group, and an id
			// the group does not report is dropped without error.
			switch (propId)
			{
				case ElementPropertyIds.StyleClr:
					// A value that is not a CT_StyleColor sets StyleClr to null instead of
					// throwing.
					this.StyleClr = value as CT_StyleColor;
					break;
				default:
					if (this.Group.HasProperty(propId))
					{
						this.Group.SetProperty(propId, value);
					}
					break;
			}
		}
		#endregion

		public override string ToString( )
		{
			Type type = this.GetType( );
			if ( type == null )
				return base.ToString( );

			return type.Name;
		}

		public static CT_FontReference_ChartStyle Create( ST_FontCollectionIndex index, ST_SchemeColorVal val, double? lumMod = null, double? lumOff = null )
		{
			// The nested initializer assigns SchemeClr on the group returned by the Group getter,
			// which works only because that getter creates the group on demand. LumMod and lumOff
			// are passed through unchanged and may be null.
			return new CT_FontReference_ChartStyle { Idx = index, Group = { SchemeClr = DML.CT_SchemeColor_DML.Create( val, lumMod, lumOff ) } };
		}
#region XML fragments

		#region Base XML Schema Fragment
//  <complexType name="CT_FontReference_ChartStyle">
//    <group ref="EG_ColorChoice_DML" minOccurs="0" />
//    <attribute name="idx" type="ST_FontCollectionIndex" use="required" />
//    <attribute name="mods" type="ST_StyleReferenceModifierList" />
//  </complexType>
//  <complexType name="CT_FontReference_ChartStyle">
//   <group ref="EG_ColorChoice_DML" minOccurs="0">
//    <annotation>
//     <documentation>Child elements. (Must be a group)</documentation>
//    </annotation>
//   </group>
//   <attribute name="idx" type="ST_FontCollectionIndex" use="required">
//    <annotation>
//     <documentation>Font Collection Index.</documentation>
//    </annotation>
//   </attribute>
//   <attribute name="mods" type="ST_StyleReferenceModifierList">
//    <annotation>
//     <documentation>Transformations.</documentation>
//    </annotation>
//   </attribute>
//  </complexType>

		#endregion // Base XML Schema Fragment
#endregion //XML fragments

	}
}
