using System;
using System.Linq;
using System.Collections.Generic;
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
	///Style Entry.
	///</summary>
	///<remarks>Represents the following schema fragment.
	///<complexType name="CT_StyleEntry">
	///  <sequence>
	///    <element name="lnRef" type="CT_StyleReference" minOccurs="0" />
	///    <element name="fillRef" type="CT_StyleReference" minOccurs="0" />
	///    <element name="effectRef" type="CT_StyleReference" minOccurs="0" />
	///    <element name="fontRef" type="CT_FontReference_ChartStyle" minOccurs="0" />
	///    <element name="spPr" type="CT_ShapeProperties" minOccurs="0" />
	///    <element name="bodyPr" type="CT_TextBodyProperties" minOccurs="0" />
	///    <element name="defRPr" type="CT_TextCharacterProperties" minOccurs="0" />
	///    <element name="extLst" type="CT_OfficeArtExtensionList" minOccurs="0" />
	///  </sequence>
	///  <attribute name="mods" type="ST_StyleEntryModifierList" />
	///</complexType></remarks>
	internal class CT_StyleEntry : ISupportSetProperty
	{
#region Private Members

		private ST_StyleEntryModifierList _mods;

		private CT_StyleReference _lnRef;

		/// <summary>
		/// Set only through SetProperty, and not read or written by Read or Write here. It is 0
		/// until it is set.
		/// </summary>
		private double _lineWidthScale;

		private CT_StyleReference _fillRef;

		private CT_StyleReference _effectRef;

		private CT_FontReference_ChartStyle _fontRef;

		private DML.CT_ShapeProperties_DML _spPr;

		private DML.CT_TextCharacterProperties_DML _defRPr;

		private DML.CT_TextBodyProperties_DML _bodyPr;

		private DML.CT_OfficeArtExtensionList _extLst;

#endregion //Private Members

#region Public Members

		/// <summary>
		/// Gets/Sets a list of the modifications.
		/// </summary>
		public ST_StyleEntryModifierList Mods
		{
			get
			{
				return this._mods;
			}

			set
			{
				this._mods = value;
			}
		}

		/// <summary>
		/// Gets/Sets a reference to the line properties.
		/// </summary>
		public CT_StyleReference LnRef
		{
			get
			{
				return this._lnRef;
			}

			set
			{
				this._lnRef = value;
			}
		}

		/// <summary>
		/// Gets/Sets the line width.
		/// </summary>
		public double LineWidthScale
		{
			get
			{
				return this._lineWidthScale;
			}

			set
			{
				this._lineWidthScale = value;
			}
		}

		/// <summary>
		/// Gets/Sets a reference to the fill properties.
		/// </summary>
		public CT_StyleReference FillRef
		{
			get
			{
				return this._fillRef;
			}

			set
			{
				this._fillRef = value;
			}
		}

		/// <summary>
		/// Gets/Sets a reference to the effect properties.
		/// </summary>
		public CT_StyleReference EffectRef
		{
			get
			{
				return this._effectRef;
			}

			set
			{
				this._effectRef = value;
			}
		}

		/// <summary>
		/// Gets/Sets a reference to the font.
		/// </summary>
		public CT_FontReference_ChartStyle FontRef
		{
			get
			{
				return this._fontRef;
			}

			set
			{
				this._fontRef = value;
			}
		}

		/// <summary>
		/// Gets/Sets Shape Properties.
		/// </summary>
		public DML.CT_ShapeProperties_DML SpPr
		{
			get
			{
				return this._spPr;
			}

			set
			{
				this._spPr = value;
			}
		}

		/// <summary>
		/// Gets/Sets Style Text Run Properties.
		/// </summary>
		public DML.CT_TextCharacterProperties_DML DefRPr
		{
			get
			{
				return this._defRPr;
			}

			set
			{
				this._defRPr = value;
			}
		}

		/// <summary>
		/// Gets/Sets Text Body Properties.
		/// </summary>
		public DML.CT_TextBodyProperties_DML BodyPr
		{
			get
			{
				return this._bodyPr;
			}

			set
			{
				this._bodyPr = value;
			}
		}

		/// <summary>
		/// Gets/Sets the List of OfficeArt extensions.
		/// </summary>
		public DML.CT_OfficeArtExtensionList ExtLst
		{
			get
			{
				return this._extLst;
			}

			set
			{
				this._extLst = value;
			}
		}

#endregion //Public Members

#region Constructor

		/// <summary>
		/// Creates a new instance of CT_StyleEntry;
		/// </summary>
		public CT_StyleEntry()
		{
		}

#endregion

#region Infragistics Methods

		/// <summary>
		/// Only the mods attribute is read from the element; child elements are handled through
		/// SetProperty. Mods stays null when the attribute is absent.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_StyleEntryModifierList mods)
		{
			mods = null;
			foreach(AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch(attributeName)
				{
					case "mods":
						mods = ST_StyleEntryModifierList.Parse(attribute.Value);
						break;
				}
			}
		}
		/// <summary>
		/// Opens the element in the cs namespace and writes only the optional mods attribute; the
		/// caller writes the child elements in schema order and then closes the element.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_StyleEntryModifierList mods = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "cs" );

			string nodeValue = null;
			string attributeName = null;
			if(mods != null)
			{
				attributeName = "mods";
				nodeValue = mods.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute( attributeName, nodeValue );
			}

		}
#endregion // Infragistics Methods

		#region ISupportSetProperty members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Ids not listed here are ignored without error.
			switch (propId)
			{
				case ElementPropertyIds.LnRef:
					this.LnRef = value as CT_StyleReference;
					break;
				case ElementPropertyIds.LineWidthScale:
					// This is an unboxing cast, so a null or non-double value throws, unlike the
					// other cases, which use as and turn a wrong type into null.
					this.LineWidthScale = (Double)value;
					break;
				case ElementPropertyIds.FillRef:
					this.FillRef = value as CT_StyleReference;
					break;
				case ElementPropertyIds.EffectRef:
					this.EffectRef = value as CT_StyleReference;
					break;
				case ElementPropertyIds.FontRef:
					this.FontRef = value as CT_FontReference_ChartStyle;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as DML.CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.DefRPr:
					this.DefRPr = value as DML.CT_TextCharacterProperties_DML;
					break;
				case ElementPropertyIds.BodyPr:
					this.BodyPr = value as DML.CT_TextBodyProperties_DML;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as DML.CT_OfficeArtExtensionList;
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

#region IWorkbookLoadable

		/// <summary>
		/// Gets or sets the <see cref="IDocumentFill"/>.
		/// </summary>
		public ISaveToXLSX Fill
		{
			// This property and the resolved properties below are filled by
			// InitializeFromThemePartInfo and are not serialized by this class.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the background <see cref="IDocumentFill"/>.
		/// </summary>
		public ISaveToXLSX BackgroundFill
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the <see cref="CT_EffectStyleItem"/> applied to the plot area.
		/// </summary>
		public DML.CT_EffectStyleItem Effect
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the <see cref="CT_LineProperties_DML"/> applied to the plot area.
		/// </summary>
		public DML.CT_LineProperties_DML LineProperties
		{
			get;
			set;
		}

		private WorkbookLoadManagerExcel2007.FontCollection Fonts
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes <see cref="DML.IDocumentFill"/>,
		/// <see cref="CT_EffectStyleItem"/>, <see cref="CT_LineProperties_DML"/>
		/// based on the properties of the theme.
		/// </summary>
		/// <param name="themePartInfo">Theme part info from which to acquire the format info.</param>
		public void InitializeFromThemePartInfo(Excel2007.XLSX.ThemePartInfo themePartInfo)
		{
			// With no theme, nothing is resolved and the resolved properties keep their current
			// values.
			if (themePartInfo == null)
				return;

			DML.CT_StyleMatrix formatScheme = themePartInfo.FormatScheme;

			int index = 0;
			// An index of 0 means no theme fill is referenced, so the fill is left unresolved. The
			// lookup runs only when the theme has a format scheme.
			if (formatScheme != null && this.FillRef != null && this.FillRef.Idx != 0)
			{
				bool isBackground;
				// AdjustIndex maps the single shared index onto either the foreground list or the
				// background list, and isBackground reports which one was chosen. Only the
				// matching property is set; the other keeps its previous value.
				index = DML.CT_FillStyleList.AdjustIndex(this.FillRef.Idx, out isBackground);

				// The list lookup throws if the adjusted index lies beyond the theme's list.
				ISaveToXLSX fill = isBackground ?
					formatScheme.BgFillStyleLst.List[index] :
					formatScheme.FillStyleLst.List[index];

				if (isBackground)
					this.BackgroundFill = fill;
				else this.Fill = fill;
			}

			if (formatScheme != null && this.EffectRef != null && this.EffectRef.Idx != 0)
			{
				// The one-based effect index is converted to a list position, so a value beyond
				// the end of the list throws.
				index = (int)this.EffectRef.Idx - 1;
				this.Effect = formatScheme.EffectStyleLst.EffectStyle[index];
			}

			if (formatScheme != null && this.LnRef != null && this.LnRef.Idx != 0)
			{
				// Like the effect index, the line index is one-based and must lie within the
				// theme's line style list.
				index = (int)this.LnRef.Idx - 1;
				this.LineProperties = formatScheme.LnStyleLst.Ln[index];
			}

			if (this.FontRef != null)
			{
				// Major and minor choose the theme font collection; any other index value clears
				// Fonts to null.
				this.Fonts = this.FontRef.Idx == ST_FontCollectionIndex.major ? themePartInfo.MajorFonts
							: this.FontRef.Idx == ST_FontCollectionIndex.minor ? themePartInfo.MinorFonts
							: null;
			}
		}

#endregion // IWorkbookLoadable

#region XML fragments

		#region Base XML Schema Fragment
//  <complexType name="CT_StyleEntry">
//    <sequence>
//      <element name="lnRef" type="CT_StyleReference" minOccurs="0" />
//      <element name="fillRef" type="CT_StyleReference" minOccurs="0" />
//      <element name="effectRef" type="CT_StyleReference" minOccurs="0" />
//      <element name="fontRef" type="CT_FontReference_ChartStyle" minOccurs="0" />
//      <element name="spPr" type="CT_ShapeProperties" minOccurs="0" />
//      <element name="bodyPr" type="CT_TextBodyProperties" minOccurs="0" />
//      <element name="defRPr" type="CT_TextCharacterProperties" minOccurs="0" />
//      <element name="extLst" type="CT_OfficeArtExtensionList" minOccurs="0" />
//    </sequence>
//    <attribute name="mods" type="ST_StyleEntryModifierList" />
//  </complexType>
//  <complexType name="CT_StyleEntry">
//   <sequence>
//    <element name="lnRef" type="CT_StyleReference" minOccurs="0">
//     <annotation>
//      <documentation>Reference to a StyleMatrix outline style. This is used to specify line and effect properties. The zero-based index attribute includes outline styles from all types; the application determines what each list is and how it is indexed. The color child element of the lnRef element overrides either the color of the line or the effect color if a line is not specified. The style matrix outline effects can also be overridden.</documentation>
//     </annotation>
//    </element>
//    <element name="fillRef" type="CT_StyleReference" minOccurs="0">
//     <annotation>
//      <documentation>Reference to a StyleMatrix fill style. This is used to specify the fill properties of the series and the theme color used for the references color. The zero-based index attribute includes fill styles from both fillStyleLst and bgFillStyleLst; the application determines what each list is and how it is indexed. The color child element of this fill reference overrides the fill, effect, or line color of all shapes that reference this style. This does not override any color used for text properties.</documentation>
//     </annotation>
//    </element>
//    <element name="effectRef" type="CT_StyleReference" minOccurs="0">
//     <annotation>
//      <documentation>Reference to a StyleMatrix effect style. This is used to specify the lighting and 3d properties of the series and the theme color used for those properties. The zero-based index attribute includes effect styles from effectStyleLst; the application determines what each list is and how it is indexed. The color child element of this effect reference overrides the color used for the line style and the shape fill when this style reference is used to render the shape. This does not override any color used for text properties. If the color element overrides the fill of the shape the color mod elements shall override the color element. The color mod elements are ignored if they override the fill.</documentation>
//     </annotation>
//    </element>
//    <element name="fontRef" type="CT_FontReference_ChartStyle" minOccurs="0">
//     <annotation>
//      <documentation>Reference to a Font Collection. This is used to specify the fonts used for the series and the theme color used as a reference. There is no index, use the attribute in the element to choose between the major and minor font.</documentation>
//     </annotation>
//    </element>
//    <element name="spPr" type="CT_ShapeProperties" minOccurs="0">
//     <annotation>
//      <documentation>Shape Properties for this series.</documentation>
//     </annotation>
//    </element>
//    <element name="bodyPr" type="CT_TextBodyProperties" minOccurs="0">
//     <annotation>
//      <documentation>Text Body properties for the series.</documentation>
//     </annotation>
//    </element>
//    <element name="defRPr" type="CT_TextCharacterProperties" minOccurs="0">
//     <annotation>
//      <documentation>Style Text Properties.</documentation>
//     </annotation>
//    </element>
//    <element name="extLst" type="CT_OfficeArtExtensionList" minOccurs="0">
//     <annotation>
//      <documentation>OfficeArt Extension List.</documentation>
//     </annotation>
//    </element>
//   </sequence>
//   <attribute name="mods" type="ST_StyleEntryModifierList">
//    <annotation>
//     <documentation>Modifications to the Style Reference. Free form prefixes with value attribute. <br /><br />Ex: user_solidShadowOff &lt;br /&gt; lumMod=50 &lt;br /&gt; lumOff=45 &lt;br /&gt; satMod=0</documentation>
//    </annotation>
//   </attribute>
//  </complexType>
		#endregion // Base XML Schema Fragment
#endregion //XML fragments
	}
}
