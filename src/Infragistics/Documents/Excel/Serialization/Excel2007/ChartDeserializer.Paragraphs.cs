/*
 * Turns DrawingML text elements found inside a chart part into object-model instances, with one
 * static handler per element. Most handlers cast the part manager to ObjectModelChartPartManager,
 * use Get to find the enclosing object, and return without reading anything when that parent is
 * absent. A handler then either reads the element's values through the matching type's Read method
 * or creates an empty instance. It attaches the result to the parent, either through a named
 * property or through SetProperty with an ElementPropertyIds key. Handlers whose element can hold
 * child elements Push the new object so that nested handlers find it through Get. For example,
 * LoadSpcPct finds the spacing that LoadLnSpc pushed.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
		/// <summary>
		/// Colour transform handlers (luminance, red, green, blue and gamma variants) do no lookup
		/// of their own. Each hands the cast part manager to the same-named SerializationUtils
		/// method with false, the same flag every Get call in this class passes.
		/// </summary>
		public static void LoadLum(XmlPartManagerBase partManager)//chart
		{

			// The as cast yields null when the manager is not a chart part manager; no handler
			// here checks it before passing it on.
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadLum(objectmodel, false);
		}

		public static void LoadLumOff(XmlPartManagerBase partManager)//chart
		{

			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadLumOff(objectmodel, false);
		}

		public static void LoadLumMod(XmlPartManagerBase partManager)//chart
		{

			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadLumMod(objectmodel, false);
		}

		public static void LoadRed(XmlPartManagerBase partManager)//chart
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadRed(objectmodel, false);
		}

		public static void LoadRedOff(XmlPartManagerBase partManager)//chart
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadRedOff(objectmodel, false);
		}

		public static void LoadRedMod(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			
			SerializationUtils.LoadRedMod(objectmodel, false);
		}

		public static void LoadGreen(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadGreen(objectmodel, false);
		}

		public static void LoadGreenOff(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadGreenOff(objectmodel, false);
		}

		public static void LoadGreenMod(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadGreenMod(objectmodel, false);
		}

		public static void LoadBlue(XmlPartManagerBase partManager) 
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadBlue(objectmodel, false);
		}

		public static void LoadBlueOff(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadBlueOff(objectmodel, false);
		}

		public static void LoadBlueMod(XmlPartManagerBase partManager) 
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadBlueMod(objectmodel, false);
		}

		public static void LoadGamma(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadGamma(objectmodel, false);
		}

		public static void LoadInvGamma(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			SerializationUtils.LoadInvGamma(objectmodel, false);
		}

		/// <summary>
		/// Reads a default paragraph properties element into a text list style. The parent looked
		/// up here is CT_TextListStyle_DML, not paragraph properties.
		/// </summary>
		public static void LoadDefPPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			// With no list style on hand the element is skipped and nothing is pushed, so child
			// handlers such as LoadLnSpc will also find no paragraph properties to attach to.
			CT_TextListStyle_DML txstyles = Get<CT_TextListStyle_DML>(objectmodel, false);
			if (txstyles == null)
				return; 

			// Unlike the spacing handlers, this reads the element's attributes immediately through
			// Read instead of creating an empty instance.
			CT_TextParagraphProperties_DML textparaprop = CT_TextParagraphProperties_DML.Read(objectmodel);

			txstyles.DefPPr = textparaprop;

			// Pushed so the spacing, bullet, tab and defRPr handlers below can reach these
			// properties through Get.
			Push(objectmodel, textparaprop);
		}

		/// <summary>
		/// The nine level handlers differ only in the ElementPropertyIds value they pass;
		/// LoadLvlpPrHelper receives the raw part manager, not the cast one.
		/// </summary>
		public static void LoadLvl1pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl1pPr);
		}

		public static void LoadLvl2pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl2pPr);
		}

		public static void LoadLvl3pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl3pPr);
		}

		public static void LoadLvl4pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl4pPr);
		}

		public static void LoadLvl5pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl5pPr);
		}

		public static void LoadLvl6pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl6pPr);
		}

		public static void LoadLvl7pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl7pPr);
		}

		public static void LoadLvl8pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl8pPr);
		}

		public static void LoadLvl9pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.Lvl9pPr);
		}

		/// <summary>
		/// Line, before and after spacing share one shape. Each creates an empty CT_TextSpacing,
		/// stores it on the parent, and pushes it, leaving the actual value to a following spcPct
		/// or spcPts element.
		/// </summary>
		public static void LoadLnSpc(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			// Created empty because its value comes from a child element, not from attributes on
			// this one.
			CT_TextSpacing textspacing = new CT_TextSpacing();

			textparaprop.LnSpc = textspacing;

			// Without this push, LoadSpcPct and LoadSpcPts would find no CT_TextSpacing and
			// silently drop the value.
			Push(objectmodel, textspacing);
		}

		public static void LoadSpcBef(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			CT_TextSpacing textspacing = new CT_TextSpacing();

			textparaprop.SpcBef = textspacing;

			Push(objectmodel, textspacing);
		}

		public static void LoadSpcAft(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			CT_TextSpacing textspacing = new CT_TextSpacing();

			textparaprop.SpcAft = textspacing;

			Push(objectmodel, textspacing);
		}

		/// <summary>
		/// Marker element with no content: the bullet colour follows the text, so an empty instance
		/// is stored under BuClrTx and nothing is pushed.
		/// </summary>
		public static void LoadBuClrTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			CT_TextBulletColorFollowText bulletclr = new CT_TextBulletColorFollowText();
			textparaprop.SetProperty(ElementPropertyIds.BuClrTx, bulletclr);
		}

		public static void LoadBuClr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			// The colour itself arrives in child elements, so an empty CT_Color_DML is pushed for
			// those handlers to fill.
			CT_Color_DML color = new CT_Color_DML();
			textparaprop.SetProperty(ElementPropertyIds.BuClr, color);

			Push(objectmodel, color);
		}

		public static void LoadBuSzTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			//set bulletszieToText into text properties
			CT_TextBulletSizeFollowText bulletsizetext = new CT_TextBulletSizeFollowText();
			textparaprop.SetProperty(ElementPropertyIds.BuSzTx, bulletsizetext);

			Push(objectmodel, bulletsizetext);
		}

		/// <summary>
		/// Percentage and point bullet sizes are leaf elements. Their single integer is read first,
		/// wrapped, and stored under its own key, so nothing needs to be pushed.
		/// </summary>
		public static void LoadBuSzPct(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			//set bulletsize in tpg
			int val;
			// Read fills val through an out parameter; whatever it yields is stored as-is on Val
			// with no range check here.
			CT_TextBulletSizePercent.Read(objectmodel, out val);
			CT_TextBulletSizePercent bulletsize = new CT_TextBulletSizePercent() { Val = val };
			textparaprop.SetProperty(ElementPropertyIds.BuSzPct, bulletsize);
		}

		public static void LoadBuSzPts(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			//set bulletsize in tpg
			int val;
			CT_TextBulletSizePoint.Read(objectmodel, out val);
			CT_TextBulletSizePoint bulletsize = new CT_TextBulletSizePoint() { Val = val };
			textparaprop.SetProperty(ElementPropertyIds.BuSzPts, bulletsize);
		}

		public static void LoadBuFontTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			CT_TextBulletTypefaceFollowText buletfont = new CT_TextBulletTypefaceFollowText();
			textparaprop.SetProperty(ElementPropertyIds.BuFontTx, buletfont);
		}

		public static void LoadBuFont(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			// The element name passed tells the font reader which element it is positioned on.
			CT_TextFont buletfont =  DMLUtils.Read_CT_TextFont(objectmodel, "http://purl.oclc.org/ooxml/drawingml/main/buFont");
			textparaprop.SetProperty(ElementPropertyIds.BuFont, buletfont);

			// Pushed after being stored, so later children operate on the same instance the
			// paragraph properties hold.
			Push(objectmodel, buletfont);
		}

		/// <summary>
		/// Like BuClrTx and BuFontTx, this is a content-free marker stored as an empty instance.
		/// </summary>
		public static void LoadBuNone(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			CT_TextNoBullet nobullet = new CT_TextNoBullet();
			textparaprop.SetProperty(ElementPropertyIds.BuNone, nobullet);
		}

		public static void LoadBuAutoNum(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			ST_TextAutonumberScheme type;
			int? startAt;
			// StartAt stays a nullable int, so an absent start value remains null in the stored
			// bullet instead of becoming 0.
			CT_TextAutonumberBullet.Read(objectmodel, out type, out startAt);

			CT_TextAutonumberBullet autonum = new CT_TextAutonumberBullet() { StartAt = startAt, Type = type };
			textparaprop.SetProperty(ElementPropertyIds.BuAutoNum, autonum);
		}

		public static void LoadBuChar(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;
			string ch;
			// The bullet character is read as a string and stored unchanged in Char.
			CT_TextCharBullet.Read(objectmodel, out ch);
			CT_TextCharBullet buchar = new CT_TextCharBullet() { Char = ch };
			textparaprop.SetProperty(ElementPropertyIds.BuChar, buchar);
		}

		public static void LoadBuBlip(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			// The picture bullet's image data comes from child elements, hence the push of an
			// empty instance.
			CT_TextBlipBullet blipbullet = new CT_TextBlipBullet();
			textparaprop.SetProperty(ElementPropertyIds.BuBlip, blipbullet);

			Push(objectmodel, blipbullet);
		}

		public static void LoadTabLst(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;
			//set tab col first
			CT_TextTabStopList tablist = new CT_TextTabStopList() { Tab = new List<CT_TextTabStop>()};

			// TabLst takes the same List instance held by tablist.Tab. Tab stops that later
			// handlers add to the pushed tablist therefore show up in the paragraph properties
			// without a second assignment.
			textparaprop.TabLst = tablist.Tab;


			Push(objectmodel, tablist);
		}

		public static void LoadDefRPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML textparaprop = Get<CT_TextParagraphProperties_DML>(objectmodel, false);
			if (textparaprop == null)
				return;

			// Default run properties are read directly from the element, identified by its defRPr
			// name, and replace any DefRPr already set on the parent.
			CT_TextCharacterProperties_DML ctTextCharPropDefRPr = CT_TextCharacterProperties_DML.Read(objectmodel, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");
			textparaprop.DefRPr = ctTextCharPropDefRPr;

			// Pushed so run-level children such as fills and fonts attach to these default run
			// properties.
			Push(objectmodel, ctTextCharPropDefRPr);
		}

		/// <summary>
		/// Percentage and point spacing both resolve their parent through
		/// Get&lt;CT_TextSpacing&gt;, which is whatever line, before or after spacing was last
		/// pushed. If both appear under one spacing element, each sets its own property.
		/// </summary>
		public static void LoadSpcPct(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			CT_TextSpacing textspacing = Get<CT_TextSpacing>(objectmodel, false);
			if (textspacing == null)
				return;
			
			int val;
			// The parsed integer is stored unchanged.
			CT_TextSpacingPercent.Read(objectmodel, out val);
			CT_TextSpacingPercent textsacingpct = new CT_TextSpacingPercent() { Val = val };

			textspacing.SpcPct = textsacingpct;
		}

		public static void LoadSpcPts(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectmodel = partManager as ObjectModelChartPartManager;
			CT_TextSpacing textspacing = Get<CT_TextSpacing>(objectmodel, false);
			if (textspacing == null)
				return;

			int val;
			// Same pattern as the percentage case, but the value lands in SpcPts; neither handler
			// clears the other property.
			CT_TextSpacingPoint.Read(objectmodel, out val);
			CT_TextSpacingPoint textsacingpts = new CT_TextSpacingPoint() { Val = val };

			textspacing.SpcPts = textsacingpts;
		}
	}
}
