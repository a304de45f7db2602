/*
 * Models DrawingML paragraph properties: attributes are read from the current XML element into a
 * new instance, child elements arrive through SetProperty, and Save writes both back. Reading goes
 * through a private Read that fills eleven nullable out values, which the internal Read converts
 * to the attribute types held by the base class. Writing runs the other way: Save turns those
 * values back into plain numbers and passes them to Write, which opens the element and writes each
 * attribute that has a value; Save then writes the child elements and closes the element Write
 * opened. Bullet settings live in four lazily created groups that SetProperty consults in turn.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_TextParagraphProperties_DML : Infragistics.Documents.OfficeOpenXml.Core.CT_TextParagraphProperties, Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Member Variables

		/// <summary>
		/// Each group is created on first access through its GroupN property.
		/// </summary>
		private EG_TextBulletColor _group1;
		private EG_TextBulletSize _group2;
		private EG_TextBulletTypeface _group3;
		private EG_TextBullet _group4;
		#endregion //Member Variables

		#region Constructor
		public CT_TextParagraphProperties_DML()
		{
		}
		#endregion //Constructor

		#region Properties

		#region LnSpc
		/// <summary>
		/// Gets/sets the LnSpc value.
		/// </summary>
		public CT_TextSpacing LnSpc
		{
			get;
			set;
		}
		#endregion //LnSpc

		#region SpcBef
		/// <summary>
		/// Gets/sets the SpcBef value.
		/// </summary>
		public CT_TextSpacing SpcBef
		{
			get;
			set;
		}
		#endregion //SpcBef

		#region SpcAft
		/// <summary>
		/// Gets/sets the SpcAft value.
		/// </summary>
		public CT_TextSpacing SpcAft
		{
			get;
			set;
		}
		#endregion //SpcAft

		#region TabLst
		/// <summary>
		/// Gets/sets the TabLst value.
		/// </summary>
		public List<CT_TextTabStop> TabLst
		{
			get;
			set;
		}
		#endregion //TabLst

		#region ExtLst
		/// <summary>
		/// Gets/sets the ExtLst value.
		/// </summary>
		public CT_OfficeArtExtensionList ExtLst
		{
			get;
			set;
		}
		#endregion //ExtLst

		#region Group1

		/// <summary>
		/// Returns the Group1 value.
		/// </summary>
		public EG_TextBulletColor Group1
		{
			get
			{
				if (this._group1 == null)
					this._group1 = new EG_TextBulletColor();

				return this._group1;
			}
		}
		#endregion //Group1

		#region Group2

		/// <summary>
		/// Returns the Group2 value.
		/// </summary>
		public EG_TextBulletSize Group2
		{
			get
			{
				if (this._group2 == null)
					this._group2 = new EG_TextBulletSize();

				return this._group2;
			}
		}
		#endregion //Group2

		#region Group3

		/// <summary>
		/// Returns the Group3 value.
		/// </summary>
		public EG_TextBulletTypeface Group3
		{
			get
			{
				if (this._group3 == null)
					this._group3 = new EG_TextBulletTypeface();

				return this._group3;
			}
		}
		#endregion //Group3

		#region Group4

		/// <summary>
		/// Returns the Group4 value.
		/// </summary>
		public EG_TextBullet Group4
		{
			get
			{
				if (this._group4 == null)
					this._group4 = new EG_TextBullet();

				return this._group4;
			}
		}
		#endregion //Group4

		#endregion Properties

		#region Methods

		#region Read
		/// <summary>
		/// Reads only the attributes of the element the reader is on; child elements are not
		/// touched here.
		/// </summary>
		internal static CT_TextParagraphProperties_DML Read(XmlPartManagerBase partManager)
		{
			int? marL;
			int? marR;
			int? lvl;
			int? indent;
			ST_TextAlignType? algn;
			ST_Coordinate32? defTabSz;
			bool? rtl;
			bool? eaLnBrk;
			ST_TextFontAlignType? fontAlgn;
			bool? latinLnBrk;
			bool? hangingPunct;
			CT_TextParagraphProperties_DML.Read(partManager, out marL, out marR, out lvl, out indent, out algn, out defTabSz, out rtl, out eaLnBrk, out fontAlgn, out latinLnBrk, out hangingPunct);

			// The int values reach the base class's margin, indent and level types through
			// explicit casts; a null value stays null, so an absent attribute leaves that property
			// unset.
			CT_TextParagraphProperties_DML retValue = new CT_TextParagraphProperties_DML()
			{
				Algn = algn,
				DefTabSz = defTabSz,
				EaLnBrk = eaLnBrk,
				FontAlgn = fontAlgn,
				HangingPunct = hangingPunct,
				Indent = (ST_TextIndent?)indent,
				LatinLnBrk = latinLnBrk,
				Lvl = (ST_TextIndentLevelType?)lvl,
				MarL = (ST_TextMargin?)marL,
				MarR = (ST_TextMargin?)marR,
				Rtl = rtl
			};
			return retValue;
		}
		#endregion //Read

		#region Read
		/// <summary>
		/// Every out value starts as null and is set only when its attribute is present, so a
		/// missing attribute reads as null rather than as a default. Attribute names not in the
		/// switch are skipped.
		/// </summary>
		private static void Read(XmlPartManagerBase partManager, out int? marL, out int? marR, out int? lvl, out int? indent, out ST_TextAlignType? algn, out ST_Coordinate32? defTabSz, out bool? rtl, out bool? eaLnBrk, out ST_TextFontAlignType? fontAlgn, out bool? latinLnBrk, out bool? hangingPunct)
		{
			marL = null;
			marR = null;
			lvl = null;
			indent = null;
			algn = null;
			defTabSz = null;
			rtl = null;
			eaLnBrk = null;
			fontAlgn = null;
			latinLnBrk = null;
			hangingPunct = null;

			// iterate the attribute list
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// determine the attribute name
				string attributeNameString = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeNameString)
				{
					case "marL":
						// int.Parse with NumberStyles.Integer and the invariant culture accepts an
						// optional sign and surrounding white space, e.g. "-342900" gives -342900;
						// a non-numeric or out-of-range value throws FormatException or
						// OverflowException and ends the read.
						marL = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "marR":
						marR = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "lvl":
						lvl = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "indent":
						indent = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "algn":
						// Enum attributes go through the shared helper with l passed as the
						// fallback argument; fontAlgn below passes auto.
						algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextAlignType>(attribute.Value, ST_TextAlignType.l);
						break;
					case "defTabSz":
						defTabSz = ST_Coordinate32.Parse(attribute.Value);
						break;
					case "rtl":
						// The flags are parsed by ST_OnOff, the same type Write uses to turn them
						// back into text.
						rtl = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "eaLnBrk":
						eaLnBrk = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "fontAlgn":
						fontAlgn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextFontAlignType>(attribute.Value, ST_TextFontAlignType.auto);
						break;
					case "latinLnBrk":
						latinLnBrk = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "hangingPunct":
						hangingPunct = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}
		#endregion //Read

		#region Write
		/// <summary>
		/// Opens the element under prefix a and writes each attribute whose argument has a value,
		/// in alphabetical order of name; null arguments are omitted, so a call with only a name
		/// writes a bare start tag. The element is left open: the caller must write any children
		/// and then the end element, as Save does.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TextAlignType? algn = null, ST_Coordinate32? defTabSz = null, bool? eaLnBrk = null, ST_TextFontAlignType? fontAlgn = null, bool? hangingPunct = null, int? indent = null, bool? latinLnBrk = null, int? lvl = null, int? marL = null, int? marR = null, bool? rtl = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			// Both locals are reused by every attribute block, and each block sets both before it
			// writes.
			string attributeValue = null;
			string attributeName = null;

			#region algn
			if (algn.HasValue)
			{
				attributeName = "algn";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextAlignType>(algn.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // algn

			#region defTabSz
			if (defTabSz.HasValue)
			{
				attributeName = "defTabSz";
				// defTabSz is formatted by its own ToString, while the integer attributes below
				// use the invariant culture.
				attributeValue = defTabSz.Value.ToString();
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // defTabSz

			#region eaLnBrk
			if (eaLnBrk.HasValue)
			{
				attributeName = "eaLnBrk";
				attributeValue = ST_OnOff.ToString(eaLnBrk.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // eaLnBrk

			#region fontAlgn
			if (fontAlgn.HasValue)
			{
				attributeName = "fontAlgn";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextFontAlignType>(fontAlgn.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // fontAlgn

			#region hangingPunct
			if (hangingPunct.HasValue)
			{
				attributeName = "hangingPunct";
				attributeValue = ST_OnOff.ToString(hangingPunct.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // hangingPunct

			#region indent
			if (indent.HasValue)
			{
				attributeName = "indent";
				// Invariant formatting keeps the text independent of the current culture, e.g.
				// -342900 is written as "-342900" with no group separators.
				attributeValue = indent.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // indent

			#region latinLnBrk
			if (latinLnBrk.HasValue)
			{
				attributeName = "latinLnBrk";
				attributeValue = ST_OnOff.ToString(latinLnBrk.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // latinLnBrk

			#region lvl
			if (lvl.HasValue)
			{
				attributeName = "lvl";
				attributeValue = lvl.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // lvl

			#region marL
			if (marL.HasValue)
			{
				attributeName = "marL";
				attributeValue = marL.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // marL

			#region marR
			if (marR.HasValue)
			{
				attributeName = "marR";
				attributeValue = marR.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // marR

			#region rtl
			if (rtl.HasValue)
			{
				attributeName = "rtl";
				attributeValue = ST_OnOff.ToString(rtl.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion // rtl
		}
		#endregion //Write

		#region ISupportSetProperty Members

		/// <summary>
		/// Plain children replace the matching property; any other id is offered to the four bullet
		/// groups in order, and only the first group whose HasProperty accepts it stores the value.
		/// An id that no group accepts is dropped.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.LnSpc:
					this.LnSpc = value as CT_TextSpacing;
					break;

				case ElementPropertyIds.DefRPr:
					// DefRPr is declared in the base class; storing the DML character type here is
					// what lets Save cast it back.
					this.DefRPr = value as CT_TextCharacterProperties_DML;
					break;

				case ElementPropertyIds.SpcBef:
					this.SpcBef = value as CT_TextSpacing;
					break;

				case ElementPropertyIds.SpcAft:
					this.SpcAft = value as CT_TextSpacing;
					break;

				case ElementPropertyIds.TabLst:
					this.TabLst = value as CT_TextTabStopList;
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;

				default:
					// Consulting a group through its getter creates it. Because of the else-if
					// chain, if two groups claimed the same id only the earlier one would receive
					// it.
					if (this.Group1.HasProperty(propId))
						this.Group1.SetProperty(propId, value);
					else
					if (this.Group2.HasProperty(propId))
						this.Group2.SetProperty(propId, value);
					else
					if (this.Group3.HasProperty(propId))
						this.Group3.SetProperty(propId, value);
					else
					if (this.Group4.HasProperty(propId))
						this.Group4.SetProperty(propId, value);
					break;
			}
		}

		#endregion

		#region Save
		public void Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Properties are cast back to int? so Write can format them; null properties stay null
			// and produce no attribute.
			CT_TextParagraphProperties_DML.Write(partManager, elementName, this.Algn, this.DefTabSz, this.EaLnBrk, this.FontAlgn, this.HangingPunct, (int?)this.Indent, this.LatinLnBrk, (int?)this.Lvl, (int?)this.MarL, (int?)this.MarR, this.Rtl);

			// Children follow in the order lnSpc, spcBef, spcAft, the bullet groups, tabLst, defRPr,
			// then extLst; changing this order changes the XML output.
			if(this.LnSpc != null)
				this.LnSpc.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnSpc");




			if(this.SpcBef != null)
				this.SpcBef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcBef");




			if(this.SpcAft != null)
				this.SpcAft.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcAft");

			// The Group getters create a missing group, so each of these tests passes and all four
			// groups are asked to save, each with a null element name.
			if(this.Group1 != null)
				this.Group1.Save(partManager, saveManager, writer, null);

			if(this.Group2 != null)
				this.Group2.Save(partManager, saveManager, writer, null);

			if(this.Group3 != null)
				this.Group3.Save(partManager, saveManager, writer, null);

			if(this.Group4 != null)
				this.Group4.Save(partManager, saveManager, writer, null);




			if(this.TabLst != null)
			{
				// The wrapper is opened through the part manager's writer and closed through
				// writer, so both must refer to the same output for the tags to pair.
				partManager.XmlWriteManager.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");
				foreach (var listItem in this.TabLst)
				{
					// Each tab stop is saved under the tab name inside a single tabLst wrapper.
					listItem.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");
				}
				writer.WriteEndElement();
			}





			// The cast succeeds only for the DML character type; a DefRPr of any other type is not
			// saved.
			var defRPr = this.DefRPr as CT_TextCharacterProperties_DML;
			if(defRPr != null)
				defRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");




			if(this.ExtLst != null)
				this.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");




			// Closes the element that Write opened at the start of Save.
			writer.WriteEndElement();
		}
		#endregion // Save

		#region ToString
		/// <summary>
		/// Returns the runtime type name, so a subclass reports its own name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion //ToString
		#endregion //Methods
	}
}
