/*
 * Connects chart-part XML loading to the chart deserializer's element handlers: one static method
 * takes an ObjectModelChartPartManager and registers a handler for each element name it should
 * react to. Each key is a namespace URI joined to a local name with a slash, so one local name
 * under two namespaces maps to two different handlers. Most keys use the ISO/IEC 29500 Strict
 * chart and DrawingML main namespaces. A few use the Microsoft 2012 chart and 2014 chartex
 * extension namespaces. Call the method on a part manager before that manager reads chart XML, so
 * the handlers are in place when their elements appear.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartDeserializer
    {
		#region Delegated callbacks

		/// <summary>
		/// Adds every registration by calling pm's registration methods, one key per call; it
		/// returns nothing and keeps no state of its own. Because the method is static and passes
		/// method groups such as LoadChartSpace, every handler named here must itself be static, so
		/// handlers cannot share ChartDeserializer instance fields. Every call passes true as the
		/// third argument, and the part manager decides what that means, so new lines should follow
		/// the same pattern. Calling the method twice on one manager makes every registration call
		/// a second time, with results decided by the part manager.
		/// </summary>
		public static void RegisterElementCallbacks(ObjectModelChartPartManager pm)
		{
			// The 2014 chartex namespace has only one key here, its chartSpace root, which goes to
			// LoadChartSpace_ChartEx rather than LoadChartSpace. The two roots share a local name
			// but not a namespace, so their keys never collide. No other chartex element is
			// registered in this method.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace", LoadChartSpace_ChartEx, true);
			// The key must carry the exact namespace text. A document whose chart elements use the
			// transitional form of the chart namespace URI has a different string from every chart
			// key in this method.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/chartSpace", LoadChartSpace, true);
			// chartSpace is the only key in this method that also goes through
			// RegisterOnChildrenLoadedCallback, which makes it the one element with two handlers,
			// LoadChartSpace and LoadChartSpace_End. Any other element that needs a step tied to
			// its children would need a registration of this same kind.
			pm.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/chartSpace", LoadChartSpace_End, true);
			// The keys from date1904 through protection name settings that sit directly under
			// chartSpace in the chart schema. chart, spPr, txPr, externalData, printSettings,
			// userShapes and extLst follow below. Removing one line cuts off only that setting's
			// handler; the other keys keep working.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/date1904", LoadDate1904, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/lang", LoadLang, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/roundedCorners", LoadRoundedCorners, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/style", LoadStyle, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/clrMapOvr", LoadClrMapOvr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pivotSource", LoadPivotSource, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/protection", LoadProtection, true);
			// chart is the container for the keys from title through showDLblsOverMax. Its key
			// differs from chartSpace and from chartObject, although all three are in the chart
			// namespace.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/chart", LoadChart, true);
			// spPr and txPr in the chart namespace occur under many parents: titles, axes, series,
			// data labels, legends, walls and the chart space itself. Each is a single key, so
			// LoadSpPr and LoadTxPr receive every occurrence. Nothing in the key identifies the
			// parent, so any parent-specific handling has to come from the handler's own context.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/spPr", LoadSpPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/txPr", LoadTxPr, true);
			// externalData, printSettings and userShapes complete the chartSpace-level keys.
			// autoUpdate, the child of externalData, and the page-setup and header/footer children
			// of printSettings are registered near the end, starting at autoUpdate.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/externalData", LoadExternalData, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/printSettings", LoadPrintSettings, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/userShapes", LoadUserShapes, true);
			// extLst and ext exist in both the chart and the DrawingML main namespaces, and each
			// pair has separate handlers. LoadExtLst_Chart and LoadExt_Chart handle the chart
			// forms; LoadExtLst_DML and LoadExt_DML handle the main forms. Giving a new key the
			// wrong namespace would send an extension block to the handler for the other schema.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/extLst", LoadExtLst_Chart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extLst", LoadExtLst_DML, true);
			// In the main namespace, ext is also the size child of xfrm, next to off, which is
			// registered near the end. LoadExt_DML therefore receives both extension entries and
			// transform sizes under this one key.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ext", LoadExt_DML, true);
			// name and fmtId are children of pivotSource. Because keys carry no parent, a
			// trendline's name element uses this same key and also reaches LoadName.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/name", LoadName, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/fmtId", LoadFmtId, true);
			// chartObject, data, formatting, selection and userInterface are the lock flags held
			// by protection. Each has its own key even though all five are simple boolean
			// settings.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/chartObject", LoadChartObject, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/data", LoadData, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/formatting", LoadFormatting, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/selection", LoadSelection, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/userInterface", LoadUserInterface, true);
			// A rich title nests chart and DrawingML elements: title, tx and rich match
			// chart-namespace keys, and bodyPr, p, r, rPr and t inside rich match main-namespace
			// keys. One title can therefore touch handlers from both halves of this list.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/title", LoadTitle, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/autoTitleDeleted", LoadAutoTitleDeleted, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pivotFmts", LoadPivotFmts, true);
			// floor, sideWall and backWall each hold thickness, spPr and pictureOptions. Those
			// three keys are shared, so their handlers serve all three surfaces. The settings
			// inside view3D (rotX, hPercent, rotY, depthPercent, rAngAx, perspective) are
			// registered further down.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/view3D", LoadView3D, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/floor", LoadFloor, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/sideWall", LoadSideWall, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/backWall", LoadBackWall, true);
			// plotArea holds a layout, one or more chart-type groups, the axes and an optional
			// dTable. Those keys appear later, starting at the chart types.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/plotArea", LoadPlotArea, true);
			// legend holds legendPos, legendEntry, layout, overlay, spPr and txPr. legendEntry
			// holds idx plus either delete or txPr. All of these are registered elsewhere in the
			// list, so the legend is spread across several handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/legend", LoadLegend, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/plotVisOnly", LoadPlotVisOnly, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dispBlanksAs", LoadDispBlanksAs, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showDLblsOverMax", LoadShowDLblsOverMax, true);
			// tx carries text for titles, data labels, trendline labels, display-unit labels and
			// series names. Under titles and labels it holds strRef or rich; under a series it
			// holds strRef or v. One LoadTx handles all of these parents.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/tx", LoadTx, true);
			// This layout is the chart-namespace element, found under titles, legends, labels and
			// the plot area. The 2012 extension namespace has its own layout key near the end,
			// handled by LoadLayout_Chart2012. The manualLayout contents start at the manualLayout
			// key.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/layout", LoadLayout, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/overlay", LoadOverlay, true);
			// A string reference arrives as strRef, holding f for the formula and strCache for the
			// cached text. strCache holds ptCount and one pt per cached point, and each pt holds a
			// v. A two-point cache therefore matches strCache and ptCount once, and pt and v twice
			// each.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/strRef", LoadStrRef, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/rich", LoadRich, true);
			// The chart-namespace f key goes to LoadF. The 2012 namespace's f, used inside
			// datalabelsRange, goes to LoadF_Chart2012, so which handler gets a formula depends on
			// the namespace the element carries.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/f", LoadF, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/strCache", LoadStrCache, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/ptCount", LoadPtCount, true);
			// The chart-namespace pt is a cached data point and goes to LoadPt_Chart. The
			// main-namespace pt is a geometry point inside path commands and goes to LoadPt_DML.
			// Same local name, different keys.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pt", LoadPt_Chart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/v", LoadV, true);
			// bodyPr, lstStyle and p are the children of a DrawingML text body. rich and txPr both
			// contain them, so LoadBodyPr, LoadLstStyle and LoadP are the handlers for rich text
			// and for text-property overrides alike.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", LoadBodyPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", LoadLstStyle, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/p", LoadP, true);
			// prstTxWarp, the autofit choices, scene3d, sp3d and flatTx are children of bodyPr.
			// noAutofit, normAutofit and spAutoFit are alternatives in the schema, so a body
			// carries at most one of them.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstTxWarp", LoadPrstTxWarp, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noAutofit", LoadNoAutofit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/normAutofit", LoadNormAutofit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spAutoFit", LoadSpAutoFit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scene3d", LoadScene3d, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sp3d", LoadSp3d, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/flatTx", LoadFlatTx, true);
			// avLst holds gd guide entries. Both prstTxWarp and prstGeom carry avLst, and gd also
			// appears under gdLst in custom geometry, so LoadAvLst and LoadGd receive guides from
			// all of those owners.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/avLst", LoadAvLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gd", LoadGd, true);
			// camera, lightRig and backdrop belong to scene3d, which can appear under bodyPr or
			// spPr. rot sits under camera and lightRig, and anchor, norm and up sit under
			// backdrop. bevelT, bevelB, extrusionClr and contourClr belong to sp3d. The bevel key
			// registered much later is the line-join element, which is not one of these 3D bevels.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/camera", LoadCamera, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lightRig", LoadLightRig, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/backdrop", LoadBackdrop, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rot", LoadRot, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/anchor", LoadAnchor, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/norm", LoadNorm, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/up", LoadUp, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelT", LoadBevelT, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelB", LoadBevelB, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extrusionClr", LoadExtrusionClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/contourClr", LoadContourClr, true);
			// scrgbClr, srgbClr, hslClr, sysClr, schemeClr and prstClr are the six color choices.
			// Any fill, line, glow, shadow, gradient stop or color wrapper such as fgClr that
			// names a color holds one of them, so these keys are reached from many places.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scrgbClr", LoadScrgbClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srgbClr", LoadSrgbClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hslClr", LoadHslClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sysClr", LoadSysClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", LoadSchemeClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstClr", LoadPrstClr, true);
			// The keys from tint through invGamma are color transforms nested inside one of the
			// six color elements. A theme color with adjusted luminance, written as schemeClr
			// holding lumMod and lumOff, matches three keys: LoadSchemeClr, LoadLumMod and
			// LoadLumOff.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tint", LoadTint, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/shade", LoadShade, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/comp", LoadComp, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/inv", LoadInv, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gray", LoadGray, true);
			// Most channels come as value, offset and modulation forms, such as alpha, alphaOff
			// and alphaMod. Each form has its own key, so registering only one member of a set
			// would leave the other two without a handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alpha", LoadAlpha, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOff", LoadAlphaOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaMod", LoadAlphaMod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hue", LoadHue, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueOff", LoadHueOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueMod", LoadHueMod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sat", LoadSat, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satOff", LoadSatOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satMod", LoadSatMod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lum", LoadLum, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumOff", LoadLumOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumMod", LoadLumMod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/red", LoadRed, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redOff", LoadRedOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redMod", LoadRedMod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/green", LoadGreen, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenOff", LoadGreenOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenMod", LoadGreenMod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blue", LoadBlue, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueOff", LoadBlueOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueMod", LoadBlueMod, true);
			// gamma and invGamma carry no value in the schema and only mark a gamma adjustment on
			// the color, but they still need their own keys to reach their handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gamma", LoadGamma, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/invGamma", LoadInvGamma, true);
			// defPPr and lvl1pPr through lvl9pPr are the paragraph-property slots of lstStyle: a
			// default plus one per outline level. All ten are separate keys with separate
			// handlers. The chart-namespace lvl key further down is unrelated; it belongs to
			// multi-level caches.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defPPr", LoadDefPPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr", LoadLvl1pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr", LoadLvl2pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr", LoadLvl3pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr", LoadLvl4pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr", LoadLvl5pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr", LoadLvl6pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr", LoadLvl7pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr", LoadLvl8pPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr", LoadLvl9pPr, true);
			// lnSpc, spcBef and spcAft each hold either spcPct or spcPts. Those two keys,
			// registered below with defRPr, therefore serve line spacing and both paragraph gaps.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnSpc", LoadLnSpc, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcBef", LoadSpcBef, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcAft", LoadSpcAft, true);
			// The bullet keys pair a follows-text form with explicit forms: buClrTx against buClr,
			// buSzTx against buSzPct and buSzPts, and buFontTx against buFont. The bullet itself
			// is one of buNone, buAutoNum, buChar or buBlip. The Tx forms say the bullet follows
			// the text's own color, size or font, so they carry no value of their own.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buClrTx", LoadBuClrTx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buClr", LoadBuClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzTx", LoadBuSzTx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzPct", LoadBuSzPct, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzPts", LoadBuSzPts, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buFontTx", LoadBuFontTx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buFont", LoadBuFont, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buNone", LoadBuNone, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buAutoNum", LoadBuAutoNum, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buChar", LoadBuChar, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buBlip", LoadBuBlip, true);
			// tabLst holds tab entries, registered later as tab. defRPr gives default run
			// properties and shares its children (ln, fills, effectLst, highlight, underline
			// forms, fonts, hyperlinks) with rPr and endParaRPr, so the handlers for those
			// children serve all three.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tabLst", LoadTabLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defRPr", LoadDefRPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcPct", LoadSpcPct, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcPts", LoadSpcPts, true);
			// blip is the image element used by blipFill and buBlip, and alphaBiLevel through cont
			// are image effects that can sit inside it. Several blip effects share names with
			// color transforms registered above: alphaMod, lum and tint. Those element names map
			// to a single key each, so LoadAlphaMod, LoadLum and LoadTint receive both meanings.
			// hsl here is an image effect, not the hslClr color choice.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blip", LoadBlip, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel", LoadAlphaBiLevel, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling", LoadAlphaCeiling, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaFloor", LoadAlphaFloor, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaInv", LoadAlphaInv, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaModFix", LoadAlphaModFix, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaRepl", LoadAlphaRepl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/biLevel", LoadBiLevel, true);
			// blur and fillOverlay are also valid entries of effectLst, so LoadBlur and
			// LoadFillOverlay serve image effects and shape effects alike.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blur", LoadBlur, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrChange", LoadClrChange, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrRepl", LoadClrRepl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/duotone", LoadDuotone, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillOverlay", LoadFillOverlay, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grayscl", LoadGrayscl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hsl", LoadHsl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cont", LoadCont, true);
			// glow, innerShdw, outerShdw, prstShdw, reflection and softEdge are shape effects held
			// by effectLst. effect, alphaOutset, blend, fill and relOff occur in effect graphs
			// under effectDag. This fill is an effect entry, separate from fill-type keys such as
			// solidFill.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effect", LoadEffect, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOutset", LoadAlphaOutset, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blend", LoadBlend, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fill", LoadFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/glow", LoadGlow, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/innerShdw", LoadInnerShdw, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/outerShdw", LoadOuterShdw, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstShdw", LoadPrstShdw, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/reflection", LoadReflection, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/relOff", LoadRelOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/softEdge", LoadSoftEdge, true);
			// In the main namespace, xfrm is both the effect-graph transform and the shape
			// transform inside spPr. Its position child is off, registered near the end, and its
			// size child uses the ext key shared with extensions.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/xfrm", LoadXfrm, true);
			// noFill, solidFill, gradFill, blipFill, pattFill and grpFill are the alternative fill
			// types, and a shape, line or run picks one of them. Their inner parts follow: gsLst
			// with gs stops and lin or path for gradients; tileRect, srcRect, tile, stretch and
			// fillRect for pictures; fgClr and bgClr for patterns.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noFill", LoadNoFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/solidFill", LoadSolidFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gradFill", LoadGradFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blipFill", LoadBlipFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pattFill", LoadPattFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grpFill", LoadGrpFill, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gsLst", LoadGsLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lin", LoadLin, true);
			// In the main namespace, path names both a gradient's path shading, which holds
			// fillToRect, and each drawn path inside a custom geometry's pathLst. LoadPath
			// receives both under one key.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/path", LoadPath, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tileRect", LoadTileRect, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gs", LoadGs, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillToRect", LoadFillToRect, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srcRect", LoadSrcRect, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tile", LoadTile, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/stretch", LoadStretch, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRect", LoadFillRect, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fgClr", LoadFgClr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bgClr", LoadBgClr, true);
			// clrFrom and clrTo belong to the clrChange image effect registered earlier. Like
			// fgClr and bgClr, they only wrap one of the six color choices.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrFrom", LoadClrFrom, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrTo", LoadClrTo, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tab", LoadTab, true);
			// ln is the outline for shapes and text. Its dash settings (prstDash, or custDash with
			// ds entries), join (round, bevel or miter) and ends (headEnd, tailEnd) are keyed
			// below. The three join names are alternatives, so at most one appears per line.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ln", LoadLn, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectLst", LoadEffectLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectDag", LoadEffectDag, true);
			// highlight and the underline pairs uLnTx against uLn and uFillTx against uFill are
			// run-property children. As with the bullet keys, the Tx forms make the underline
			// follow the text's own line or fill.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/highlight", LoadHighlight, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uLnTx", LoadULnTx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uLn", LoadULn, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uFillTx", LoadUFillTx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uFill", LoadUFill, true);
			// latin, ea, cs and sym name the typefaces for Latin, East Asian, complex-script and
			// symbol text. A run that sets all four matches four separate keys.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/latin", LoadLatin, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ea", LoadEa, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cs", LoadCs, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sym", LoadSym, true);
			// hlinkClick and hlinkMouseOver are hyperlink settings in run properties. snd,
			// registered after ds, is the sound element that a hyperlink can hold.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkClick", LoadHlinkClick, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver", LoadHlinkMouseOver, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstDash", LoadPrstDash, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custDash", LoadCustDash, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/round", LoadRound, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevel", LoadBevel, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/miter", LoadMiter, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/headEnd", LoadHeadEnd, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tailEnd", LoadTailEnd, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ds", LoadDs, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/snd", LoadSnd, true);
			// A paragraph holds pPr, then any mix of r (run), br (break) and fld (field), then
			// endParaRPr. r and fld both carry rPr and t. For example, "Sales", a break, then
			// "Total" matches p once, r twice, t twice and br once, plus one rPr per run that sets
			// properties.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pPr", LoadPPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/r", LoadR, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/br", LoadBr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fld", LoadFld, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/endParaRPr", LoadEndParaRPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rPr", LoadRPr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/t", LoadT, true);
			// manualLayout holds layoutTarget and mode-and-value pairs: xMode with x, yMode with
			// y, wMode with w, and hMode with h. Each mode states whether its value is an edge
			// position or a factor, so a handler needs both members of a pair to place an element.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/manualLayout", LoadManualLayout, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget", LoadLayoutTarget, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/xMode", LoadXMode, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/yMode", LoadYMode, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/wMode", LoadWMode, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/hMode", LoadHMode, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/x", LoadX, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/y", LoadY, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/w", LoadW, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/h", LoadH, true);
			// pivotFmt entries under pivotFmts hold idx, spPr, txPr, marker, dLbl and extLst. idx
			// is the same key used by series, data points, data labels, band formats and legend
			// entries, so LoadIdx is reached from all of those parents.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pivotFmt", LoadPivotFmt, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/idx", LoadIdx, true);
			// marker holds symbol, size, spPr and extLst. Here size is the marker size, a
			// different key from bubbleSize and secondPieSize further down.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/marker", LoadMarker, true);
			// dLbl, and dLbls registered later, share the keys from delete through separator:
			// numFmt, dLblPos, the six show flags and separator. A label that shows both value and
			// percent matches showVal and showPercent, plus any other show flags written
			// explicitly.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dLbl", LoadDLbl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/symbol", LoadSymbol, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/size", LoadSize, true);
			// delete also appears on axes and legend entries, so LoadDelete receives a removal
			// flag from any of these owners.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/delete", LoadDelete, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/numFmt", LoadNumFmt, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dLblPos", LoadDLblPos, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showLegendKey", LoadShowLegendKey, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showVal", LoadShowVal, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showCatName", LoadShowCatName, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showSerName", LoadShowSerName, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showPercent", LoadShowPercent, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showBubbleSize", LoadShowBubbleSize, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/separator", LoadSeparator, true);
			// rotX through perspective are the settings of view3D.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/rotX", LoadRotX, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/hPercent", LoadHPercent, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/rotY", LoadRotY, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/depthPercent", LoadDepthPercent, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/rAngAx", LoadRAngAx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/perspective", LoadPerspective, true);
			// thickness and pictureOptions are used by floor and walls. pictureOptions also
			// appears on series and data points. Its five children, applyToFront through
			// pictureStackUnit, follow immediately.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/thickness", LoadThickness, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions", LoadPictureOptions, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/applyToFront", LoadApplyToFront, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/applyToSides", LoadApplyToSides, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/applyToEnd", LoadApplyToEnd, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pictureFormat", LoadPictureFormat, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pictureStackUnit", LoadPictureStackUnit, true);
			// Each of the sixteen chart-type groups, from areaChart through bubbleChart, has its
			// own key. A plot area can hold several groups, for example a bar group and a line
			// group sharing axes, and each reaches its own handler. 3D and 2D variants are
			// separate keys, so bar3DChart never reaches LoadBarChart.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/areaChart", LoadAreaChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/area3DChart", LoadArea3DChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/lineChart", LoadLineChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/line3DChart", LoadLine3DChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/stockChart", LoadStockChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/radarChart", LoadRadarChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/scatterChart", LoadScatterChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pieChart", LoadPieChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pie3DChart", LoadPie3DChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/doughnutChart", LoadDoughnutChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/barChart", LoadBarChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bar3DChart", LoadBar3DChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/ofPieChart", LoadOfPieChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/surfaceChart", LoadSurfaceChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/surface3DChart", LoadSurface3DChart, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bubbleChart", LoadBubbleChart, true);
			// valAx, catAx, dateAx and serAx are the four axis kinds. Each group lists the axes it
			// uses with axId, and each axis also carries its own axId and names its partner
			// through crossAx. dTable is the data table shown with the plot area.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/valAx", LoadValAx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/catAx", LoadCatAx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dateAx", LoadDateAx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/serAx", LoadSerAx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dTable", LoadDTable, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/grouping", LoadGrouping, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/varyColors", LoadVaryColors, true);
			// ser is one key for the series of every chart type, even though series kinds allow
			// different children. Those children (cat, val, xVal, yVal, bubbleSize, smooth,
			// explosion, invertIfNegative and others) are keyed separately.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/ser", LoadSer, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dLbls", LoadDLbls, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dropLines", LoadDropLines, true);
			// order appears both as a series' plotting order and as a polynomial trendline's
			// order, so LoadOrder receives both.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/axId", LoadAxId, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/order", LoadOrder, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dPt", LoadDPt, true);
			// A trendline holds name, trendlineType, order, period, forward, backward, intercept,
			// dispRSqr, dispEq and trendlineLbl. errBars holds errDir, errBarType, errValType,
			// noEndCap, plus, minus and val. That val is the same key as a series' values, so
			// LoadVal receives both a fixed error amount and a series' number data.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/trendline", LoadTrendline, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/errBars", LoadErrBars, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/cat", LoadCat, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/val", LoadVal, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", LoadInvertIfNegative, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", LoadBubble3D, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/explosion", LoadExplosion, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/trendlineType", LoadTrendlineType, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/period", LoadPeriod, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/forward", LoadForward, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/backward", LoadBackward, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/intercept", LoadIntercept, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dispRSqr", LoadDispRSqr, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dispEq", LoadDispEq, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/trendlineLbl", LoadTrendlineLbl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/errDir", LoadErrDir, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/errBarType", LoadErrBarType, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/errValType", LoadErrValType, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/noEndCap", LoadNoEndCap, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/plus", LoadPlus, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/minus", LoadMinus, true);
			// Number data arrives as numRef (f plus numCache) or as numLit. Both hold formatCode,
			// ptCount and pt entries. Categories can also use multiLvlStrRef, whose
			// multiLvlStrCache groups pt entries into lvl elements, one per label level. Because
			// the pt and v keys are shared, LoadPt_Chart and LoadV serve string, number and
			// multi-level caches alike.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/numRef", LoadNumRef, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/numLit", LoadNumLit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/numCache", LoadNumCache, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/formatCode", LoadFormatCode, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrRef", LoadMultiLvlStrRef, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/strLit", LoadStrLit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrCache", LoadMultiLvlStrCache, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/lvl", LoadLvl, true);
			// These are the chart-namespace showLeaderLines and leaderLines for pie data labels.
			// The 2012 namespace repeats both names, and those are registered at the end with
			// Chart2012 handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showLeaderLines", LoadShowLeaderLines, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/leaderLines", LoadLeaderLines, true);
			// gapDepth belongs to the 3D area, line and bar groups. hiLowLines and upDownBars
			// belong to line and stock groups, with upBars and downBars inside upDownBars.
			// gapWidth is read by bar, of-pie and up-down bar settings under one key.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/gapDepth", LoadGapDepth, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/hiLowLines", LoadHiLowLines, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/upDownBars", LoadUpDownBars, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/smooth", LoadSmooth, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/gapWidth", LoadGapWidth, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/upBars", LoadUpBars, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/downBars", LoadDownBars, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/radarStyle", LoadRadarStyle, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/scatterStyle", LoadScatterStyle, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/xVal", LoadXVal, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/yVal", LoadYVal, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/firstSliceAng", LoadFirstSliceAng, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/holeSize", LoadHoleSize, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/barDir", LoadBarDir, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/overlap", LoadOverlap, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/serLines", LoadSerLines, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/shape", LoadShape, true);
			// ofPieType through secondPiePt describe pie-of-pie and bar-of-pie charts. splitType
			// chooses how points move to the second plot, splitPos gives the threshold, and
			// custSplit lists secondPiePt indexes for a custom split.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/ofPieType", LoadOfPieType, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/splitType", LoadSplitType, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/splitPos", LoadSplitPos, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/custSplit", LoadCustSplit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/secondPieSize", LoadSecondPieSize, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/secondPiePt", LoadSecondPiePt, true);
			// wireframe and bandFmts belong to surface groups. Each bandFmt holds an idx and spPr,
			// so band formats also reach LoadIdx and LoadSpPr.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/wireframe", LoadWireframe, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bandFmts", LoadBandFmts, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bandFmt", LoadBandFmt, true);
			// bubbleScale, showNegBubbles and sizeRepresents are group-level bubble settings.
			// bubbleSize is the per-series size data and holds a numRef or numLit like other
			// number data.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bubbleScale", LoadBubbleScale, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showNegBubbles", LoadShowNegBubbles, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/sizeRepresents", LoadSizeRepresents, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/bubbleSize", LoadBubbleSize, true);
			// scaling holds logBase, orientation, max and min, which are keyed further down.
			// axPos, the gridlines, the tick marks and tickLblPos are shared by all four axis
			// kinds.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/scaling", LoadScaling, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/axPos", LoadAxPos, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/majorGridlines", LoadMajorGridlines, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/minorGridlines", LoadMinorGridlines, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/majorTickMark", LoadMajorTickMark, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/minorTickMark", LoadMinorTickMark, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/tickLblPos", LoadTickLblPos, true);
			// crossAx holds the id of the perpendicular axis, which matches that axis's own axId
			// value. crosses chooses a named crossing point, and crossesAt gives an explicit
			// value; the schema allows only one of the two.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/crossAx", LoadCrossAx, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/crosses", LoadCrosses, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/crossesAt", LoadCrossesAt, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/crossBetween", LoadCrossBetween, true);
			// majorUnit and minorUnit apply to value and date axes. dispUnits holds either
			// custUnit or builtInUnit, plus dispUnitsLbl for its label text.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/majorUnit", LoadMajorUnit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/minorUnit", LoadMinorUnit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dispUnits", LoadDispUnits, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/logBase", LoadLogBase, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/orientation", LoadOrientation, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/max", LoadMax, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/min", LoadMin, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/custUnit", LoadCustUnit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/builtInUnit", LoadBuiltInUnit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/dispUnitsLbl", LoadDispUnitsLbl, true);
			// auto, lblAlgn, lblOffset and noMultiLvlLbl are category-axis settings. tickLblSkip
			// and tickMarkSkip also occur on series axes. The three time-unit keys belong to date
			// axes.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/auto", LoadAuto, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/lblAlgn", LoadLblAlgn, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/lblOffset", LoadLblOffset, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/tickLblSkip", LoadTickLblSkip, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/tickMarkSkip", LoadTickMarkSkip, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/noMultiLvlLbl", LoadNoMultiLvlLbl, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/baseTimeUnit", LoadBaseTimeUnit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/majorTimeUnit", LoadMajorTimeUnit, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/minorTimeUnit", LoadMinorTimeUnit, true);
			// showHorzBorder, showVertBorder, showOutline and showKeys are the flags of dTable.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showHorzBorder", LoadShowHorzBorder, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showVertBorder", LoadShowVertBorder, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showOutline", LoadShowOutline, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/showKeys", LoadShowKeys, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/legendPos", LoadLegendPos, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/legendEntry", LoadLegendEntry, true);
			// custGeom and prstGeom are the two geometry choices of spPr. Custom geometry is
			// spread over avLst, gdLst, ahLst, cxnLst, rect and pathLst, with adjust handles ahXY
			// and ahPolar and connection sites cxn, each located by a pos child.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custGeom", LoadCustGeom, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", LoadPrstGeom, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/off", LoadOff, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gdLst", LoadGdLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahLst", LoadAhLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cxnLst", LoadCxnLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rect", LoadRect, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pathLst", LoadPathLst, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahXY", LoadAhXY, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahPolar", LoadAhPolar, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pos", LoadPos, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cxn", LoadCxn, true);
			// close, moveTo, lnTo, arcTo, quadBezTo and cubicBezTo are a path's drawing commands.
			// Their points are main-namespace pt elements handled by LoadPt_DML: moveTo and lnTo
			// hold one, quadBezTo two and cubicBezTo three, so a single cubic curve matches
			// cubicBezTo once and pt three times.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/close", LoadClose, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/moveTo", LoadMoveTo, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnTo", LoadLnTo, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/arcTo", LoadArcTo, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/quadBezTo", LoadQuadBezTo, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cubicBezTo", LoadCubicBezTo, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pt", LoadPt_DML, true);
			// autoUpdate is the child of externalData. headerFooter, pageMargins, pageSetup and
			// legacyDrawingHF fill printSettings.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/autoUpdate", LoadAutoUpdate, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/headerFooter", LoadHeaderFooter, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pageMargins", LoadPageMargins, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/pageSetup", LoadPageSetup, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/legacyDrawingHF", LoadLegacyDrawingHF, true);
			// The six header and footer keys are children of headerFooter: odd, even and
			// first-page variants of each.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/oddHeader", LoadOddHeader, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/oddFooter", LoadOddFooter, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/evenHeader", LoadEvenHeader, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/evenFooter", LoadEvenFooter, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/firstHeader", LoadFirstHeader, true);
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/firstFooter", LoadFirstFooter, true);
			// This is the chart-namespace ext, held by chart-namespace extLst entries. It is
			// separate from the main-namespace ext near the top.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/ext", LoadExt_Chart, true);
			// The last six keys use the 2012 chart extension namespace, whose elements appear
			// inside chart-namespace ext entries. showLeaderLines, leaderLines, layout and f have
			// chart-namespace twins of the same local name, and each 2012 form goes to its own
			// Chart2012 handler.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2012/chart/showLeaderLines", LoadShowLeaderLines_Chart2012, true);
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2012/chart/showDataLabelsRange", LoadShowDataLabelsRange_Chart2012, true);
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2012/chart/leaderLines", LoadLeaderLines_Chart2012, true);
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2012/chart/layout", LoadLayout_Chart2012, true);
			// XML names are case-sensitive, and these two 2012 keys differ in case:
			// datalabelsRange has a lowercase l, while showDataLabelsRange has an uppercase L.
			// Each literal must keep its exact spelling to match the element name.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange", LoadDataLabelsRange, true);
			// This f is the formula inside datalabelsRange, so it goes to LoadF_Chart2012 and not
			// to LoadF.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2012/chart/f", LoadF_Chart2012, true);
		}

		#endregion delegated callbacks
    }
}
