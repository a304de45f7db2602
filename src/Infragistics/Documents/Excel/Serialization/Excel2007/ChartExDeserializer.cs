/*
 * Builds the lookup that lets the chartex part be read: each call pairs an XML element name,
 * written as the namespace URI followed by a slash and the local name, with the static handler
 * that loads that element into the chart object model. Two namespaces appear: the chartex
 * namespace for chart-level structure and the DrawingML main namespace for shapes, text, colors,
 * fills and geometry. Most handlers are this class's own, but the text-run, font, hyperlink and
 * line-style handlers are borrowed from ChartDeserializer. chartSpace alone also gets a
 * children-loaded callback, so its handler pair brackets the load of everything nested inside it.
 */
#region Using directives


using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		/// <summary>
		/// Registers the deserialization delegates.
		/// </summary>
		/// <param name="pm">The <see cref="ObjectModelChartExPartManager"/>.</param>
		public static void RegisterElementCallbacks( ObjectModelChartExPartManager pm )
		{
			// Root element of the chartex part; its element-loaded handler is the one that starts
			// the whole chart, so the rest of these handlers run inside the context it opens. The
			// string must match the element's namespace and local name exactly, since nothing here
			// normalizes it.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace", LoadChartSpace, true );
			// The only children-loaded registration in this method, so LoadChartSpace_End is the
			// single hook that runs after the chartSpace subtree rather than on entry. Work that
			// needs every nested element already loaded belongs there, not in LoadChartSpace.
			pm.RegisterOnChildrenLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace", LoadChartSpace_End, true );
			// chartData holds the data-side subtree (externalData, data, numDim, strDim and their
			// children, registered further down), which is separate from the visual chart subtree
			// registered next.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartData", LoadChartData, true );
			// chart is the visual subtree; title, plotArea and legend below are read as its
			// descendants.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", LoadChart, true );
			// spPr and txPr are registered under the chartex namespace, while their contents
			// (fills, lines, effects, text bodies) arrive as DrawingML elements handled by the
			// DrawingML registrations below.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/spPr", LoadSpPr, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/txPr", LoadTxPr, true );
			// clrMapOvr is keyed in the chartex namespace; its handler is separate from the
			// DrawingML color handlers further down.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/clrMapOvr", LoadClrMapOvr, true );
			// fmtOvrs is the container; its child fmtOvr is registered separately near the end of
			// this method and has its own handler.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs", LoadFmtOvrs, true );
			// printSettings is the container for headerFooter, pageMargins and pageSetup, which
			// are registered near the end of this method together with the odd, even and first
			// header and footer elements.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/printSettings", LoadPrintSettings, true );
			// extLst exists in both namespaces, so two registrations are needed; this DrawingML
			// one goes to LoadExtLst_DML, while the chartex one on the next line goes to
			// LoadExtLst. The keys differ only by namespace, so each gets its own entry.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extLst", LoadExtLst_DML, true );
			// chartex extLst, paired with the chartex ext registration at the end of this method;
			// DrawingML ext has its own handler, LoadExt_DML.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/extLst", LoadExtLst, true );
			// externalData belongs to the chartData subtree registered above.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/externalData", LoadExternalData, true );
			// data is the entry for one data set; numDim and strDim on the next lines carry its
			// numeric and string dimensions.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/data", LoadData, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/numDim", LoadNumDim, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/strDim", LoadStrDim, true );
			// f and nf are separate elements with separate handlers, both read within the data
			// dimensions.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/f", LoadF, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/nf", LoadNf, true );
			// lvl groups the pt entries registered on the next line.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/lvl", LoadLvl, true );
			// chartex pt goes to LoadPt, and so does DrawingML pt further down, so LoadPt is
			// reached from elements in two namespaces and must cope with either parent.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/pt", LoadPt, true );
			// title and legend are read inside chart; their text comes through tx, txData, rich
			// and v registered below.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/title", LoadTitle, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/plotArea", LoadPlotArea, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/legend", LoadLegend, true );
			// tx wraps either txData or rich; both are registered, so either form is loaded.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/tx", LoadTx, true );
			// txData pairs with v, registered two lines down, which carries the value text.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/txData", LoadTxData, true );
			// rich is keyed in the chartex namespace, but its body is DrawingML: bodyPr, lstStyle
			// and p follow in the DrawingML namespace.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/rich", LoadRich, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/v", LoadV, true );
			// From here to the borrowed ChartDeserializer handlers, every key uses the DrawingML
			// main namespace, covering text bodies, 3-D settings, colors, paragraph and bullet
			// properties, fills and effects.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", LoadBodyPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", LoadLstStyle, true );
			// p is the DrawingML paragraph; its pPr, r, br, fld and endParaRPr children are
			// registered further down with ChartDeserializer handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/p", LoadP, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstTxWarp", LoadPrstTxWarp, true );
			// noAutofit, normAutofit and spAutoFit each get their own handler, so whichever
			// autofit choice a bodyPr carries is loaded.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noAutofit", LoadNoAutofit, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/normAutofit", LoadNormAutofit, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spAutoFit", LoadSpAutoFit, true );
			// scene3d and sp3d start the 3-D settings; camera, lightRig, backdrop and the bevel
			// and color elements that follow are their nested parts.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scene3d", LoadScene3d, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sp3d", LoadSp3d, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/flatTx", LoadFlatTx, true );
			// avLst holds gd entries; gdLst, registered with the geometry elements, holds gd
			// entries too, and both share the LoadGd handler from the next line.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/avLst", LoadAvLst, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gd", LoadGd, true );
			// camera and lightRig are read inside scene3d; rot, registered a few lines down, can
			// sit within either, and each case goes to the one LoadRot handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/camera", LoadCamera, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lightRig", LoadLightRig, true );
			// backdrop is read inside scene3d; anchor, norm and up follow as its parts.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/backdrop", LoadBackdrop, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rot", LoadRot, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/anchor", LoadAnchor, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/norm", LoadNorm, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/up", LoadUp, true );
			// bevelT and bevelB have separate handlers, while the plain bevel further down is a
			// line-join element with a borrowed ChartDeserializer handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelT", LoadBevelT, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelB", LoadBevelB, true );
			// extrusionClr and contourClr are color containers; the actual color comes from one of
			// the color-choice elements registered next.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extrusionClr", LoadExtrusionClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/contourClr", LoadContourClr, true );
			// Color-choice elements: whichever one of scrgbClr, srgbClr, hslClr, sysClr, schemeClr
			// or prstClr appears, its own handler loads it.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scrgbClr", LoadScrgbClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srgbClr", LoadSrgbClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hslClr", LoadHslClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sysClr", LoadSysClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", LoadSchemeClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstClr", LoadPrstClr, true );
			// Color transforms that may follow a color choice; each transform element has its own
			// handler, from tint through invGamma.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tint", LoadTint, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/shade", LoadShade, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/comp", LoadComp, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/inv", LoadInv, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gray", LoadGray, true );
			// alpha, alphaOff and alphaMod each have a separate handler; the same split into
			// plain, Off and Mod applies to hue, sat, lum, red, green and blue below.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alpha", LoadAlpha, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOff", LoadAlphaOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaMod", LoadAlphaMod, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hue", LoadHue, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueOff", LoadHueOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueMod", LoadHueMod, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sat", LoadSat, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satOff", LoadSatOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satMod", LoadSatMod, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lum", LoadLum, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumOff", LoadLumOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumMod", LoadLumMod, true );
			// Per-channel transforms for red, green and blue, each in plain, Off and Mod forms.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/red", LoadRed, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redOff", LoadRedOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redMod", LoadRedMod, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/green", LoadGreen, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenOff", LoadGreenOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenMod", LoadGreenMod, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blue", LoadBlue, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueOff", LoadBlueOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueMod", LoadBlueMod, true );
			// gamma and invGamma close the list of color transforms.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gamma", LoadGamma, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/invGamma", LoadInvGamma, true );
			// DrawingML ext goes to LoadExt_DML, kept apart from the chartex ext registered at the
			// end of this method with LoadExt.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ext", LoadExt_DML, true );
			// defPPr and the nine level paragraph properties each have their own handler, lvl1pPr
			// through lvl9pPr.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defPPr", LoadDefPPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr", LoadLvl1pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr", LoadLvl2pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr", LoadLvl3pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr", LoadLvl4pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr", LoadLvl5pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr", LoadLvl6pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr", LoadLvl7pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr", LoadLvl8pPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr", LoadLvl9pPr, true );
			// lnSpc, spcBef and spcAft are spacing containers whose values come from spcPct or
			// spcPts, registered a little further down.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnSpc", LoadLnSpc, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcBef", LoadSpcBef, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcAft", LoadSpcAft, true );
			// Bullet color, size, font and type elements follow, each with its own handler;
			// buClrTx and buClr are separate keys, as are buSzTx, buSzPct and buSzPts.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buClrTx", LoadBuClrTx, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buClr", LoadBuClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzTx", LoadBuSzTx, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzPct", LoadBuSzPct, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzPts", LoadBuSzPts, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buFontTx", LoadBuFontTx, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buFont", LoadBuFont, true );
			// buNone, buAutoNum, buChar and buBlip are the bullet-type choices, each loaded by its
			// own handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buNone", LoadBuNone, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buAutoNum", LoadBuAutoNum, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buChar", LoadBuChar, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buBlip", LoadBuBlip, true );
			// tabLst is the container; its tab entries are registered further down with LoadTab.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tabLst", LoadTabLst, true );
			// defRPr has its own handler here; rPr and endParaRPr later use ChartDeserializer's
			// handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defRPr", LoadDefRPr, true );
			// spcPct and spcPts are the two value forms for the spacing containers registered
			// above.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcPct", LoadSpcPct, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcPts", LoadSpcPts, true );
			// blip is followed by the blip-effect elements, from alphaBiLevel through lum-related
			// effects, each with its own handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blip", LoadBlip, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel", LoadAlphaBiLevel, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling", LoadAlphaCeiling, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaFloor", LoadAlphaFloor, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaInv", LoadAlphaInv, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaModFix", LoadAlphaModFix, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaRepl", LoadAlphaRepl, true );
			// biLevel, blur, clrChange, clrRepl, duotone, fillOverlay, grayscl and hsl continue
			// the image and effect elements.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/biLevel", LoadBiLevel, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blur", LoadBlur, true );
			// clrChange carries clrFrom and clrTo, which are registered further down.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrChange", LoadClrChange, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrRepl", LoadClrRepl, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/duotone", LoadDuotone, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillOverlay", LoadFillOverlay, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grayscl", LoadGrayscl, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hsl", LoadHsl, true );
			// cont and effect lead into the effect-graph elements that follow.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cont", LoadCont, true );
			// effect, alphaOutset, blend and fill are keyed as separate elements; fill has its own
			// handler, distinct from the fill-type elements such as solidFill.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effect", LoadEffect, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOutset", LoadAlphaOutset, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blend", LoadBlend, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fill", LoadFill, true );
			// glow, innerShdw, outerShdw, prstShdw, reflection, relOff and softEdge each have
			// their own handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/glow", LoadGlow, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/innerShdw", LoadInnerShdw, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/outerShdw", LoadOuterShdw, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstShdw", LoadPrstShdw, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/reflection", LoadReflection, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/relOff", LoadRelOff, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/softEdge", LoadSoftEdge, true );
			// xfrm is registered once; off, its offset child, is registered with the geometry
			// elements further down.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/xfrm", LoadXfrm, true );
			// Fill-type choices: noFill, solidFill, gradFill, blipFill, pattFill and grpFill each
			// map to their own handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noFill", LoadNoFill, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/solidFill", LoadSolidFill, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gradFill", LoadGradFill, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blipFill", LoadBlipFill, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pattFill", LoadPattFill, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grpFill", LoadGrpFill, true );
			// gsLst holds the gs gradient stops registered a few lines down; lin and path are the
			// gradient shade choices.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gsLst", LoadGsLst, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lin", LoadLin, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/path", LoadPath, true );
			// tileRect and fillToRect are rectangle elements with separate handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tileRect", LoadTileRect, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gs", LoadGs, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillToRect", LoadFillToRect, true );
			// srcRect, tile, stretch and fillRect belong to image fills; stretch wraps fillRect.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srcRect", LoadSrcRect, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tile", LoadTile, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/stretch", LoadStretch, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRect", LoadFillRect, true );
			// fgClr and bgClr are color containers, as used by pattern fills.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fgClr", LoadFgClr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bgClr", LoadBgClr, true );
			// clrFrom and clrTo are read inside clrChange, registered above.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrFrom", LoadClrFrom, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrTo", LoadClrTo, true );
			// tab entries sit inside tabLst.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tab", LoadTab, true );
			// ln is the line-properties element; its dash, join and end parts are registered
			// further down with ChartDeserializer handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ln", LoadLn, true );
			// effectLst and effectDag are the two effect containers, each with its own handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectLst", LoadEffectLst, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectDag", LoadEffectDag, true );
			// highlight has its own handler among the run-level elements.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/highlight", LoadHighlight, true );
			// uLnTx, uLn and uFillTx use this class's handlers, but uFill on the next line
			// switches to ChartDeserializer.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uLnTx", LoadULnTx, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uLn", LoadULn, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uFillTx", LoadUFillTx, true );
			// From here to the t element, handlers come from ChartDeserializer, so chartex text
			// runs, fonts, hyperlinks and line styles are loaded by the same code as the other
			// chart part; a change to those handlers affects both parts.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uFill", ChartDeserializer.LoadUFill, true );
			// latin, ea, cs and sym are the font elements, each with its own borrowed handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/latin", ChartDeserializer.LoadLatin, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ea", ChartDeserializer.LoadEa, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cs", ChartDeserializer.LoadCs, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sym", ChartDeserializer.LoadSym, true );
			// hlinkClick and hlinkMouseOver are the two hyperlink elements.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkClick", ChartDeserializer.LoadHlinkClick, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver", ChartDeserializer.LoadHlinkMouseOver, true );
			// prstDash and custDash are the two dash choices; ds and snd below are separate
			// entries.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstDash", ChartDeserializer.LoadPrstDash, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custDash", ChartDeserializer.LoadCustDash, true );
			// round, bevel and miter are the line-join choices.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/round", ChartDeserializer.LoadRound, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevel", ChartDeserializer.LoadBevel, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/miter", ChartDeserializer.LoadMiter, true );
			// headEnd and tailEnd are the line-end elements.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/headEnd", ChartDeserializer.LoadHeadEnd, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tailEnd", ChartDeserializer.LoadTailEnd, true );
			// ds and snd are read with ChartDeserializer's handlers.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ds", ChartDeserializer.LoadDs, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/snd", ChartDeserializer.LoadSnd, true );
			// pPr, r, br and fld are the paragraph-level elements read inside p.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pPr", ChartDeserializer.LoadPPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/r", ChartDeserializer.LoadR, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/br", ChartDeserializer.LoadBr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fld", ChartDeserializer.LoadFld, true );
			// endParaRPr and rPr have separate borrowed handlers, unlike defRPr, which uses this
			// class's handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/endParaRPr", ChartDeserializer.LoadEndParaRPr, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rPr", ChartDeserializer.LoadRPr, true );
			// t carries the run text and is the last borrowed ChartDeserializer handler in this
			// method.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/t", ChartDeserializer.LoadT, true );
			// Keys switch back to the chartex namespace here for the plot area, axes, series and
			// data labels.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/plotAreaRegion", LoadPlotAreaRegion, true );
			// axis is read inside the plot area; its scaling, units, gridlines, tick marks and
			// label elements are registered further down.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/axis", LoadAxis, true );
			// plotSurface has its own handler, separate from plotAreaRegion.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/plotSurface", LoadPlotSurface, true );
			// series is the container for value colors, data points, data labels, data id, layout
			// properties and axis id, registered next.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/series", LoadSeries, true );
			// valueColors holds minColor, midColor and maxColor; valueColorPositions holds min,
			// mid and max.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/valueColors", LoadValueColors, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/valueColorPositions", LoadValueColorPositions, true );
			// dataPt is registered separately from dataLabels and dataLabel.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataPt", LoadDataPt, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabels", LoadDataLabels, true );
			// dataId has its own handler inside a series.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataId", LoadDataId, true );
			// layoutPr holds the layout elements registered after the data-label entries, such as
			// aggregation, binning, geography, statistics and subtotals.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/layoutPr", LoadLayoutPr, true );
			// axisId has its own handler inside a series.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/axisId", LoadAxisId, true );
			// minColor, midColor and maxColor are color containers within valueColors.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/minColor", LoadMinColor, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/midColor", LoadMidColor, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/maxColor", LoadMaxColor, true );
			// min, mid and max carry the positions for the value colors.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/min", LoadMin, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/mid", LoadMid, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/max", LoadMax, true );
			// extremeValue, number and percent are separate handlers used by the value-position
			// elements.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/extremeValue", LoadExtremeValue, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/number", LoadNumber, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/percent", LoadPercent, true );
			// numFmt has its own handler in the chartex namespace.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt", LoadNumFmt, true );
			// visibility and separator are separate data-label elements.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/visibility", LoadVisibility, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/separator", LoadSeparator, true );
			// dataLabel and dataLabelHidden are separate entries, each with its own handler.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabel", LoadDataLabel, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabelHidden", LoadDataLabelHidden, true );
			// parentLabelLayout and regionLabelLayout are the two label-layout elements.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/parentLabelLayout", LoadParentLabelLayout, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/regionLabelLayout", LoadRegionLabelLayout, true );
			// aggregation, binning, geography, statistics and subtotals are the layout-property
			// elements read inside layoutPr.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/aggregation", LoadAggregation, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/binning", LoadBinning, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geography", LoadGeography, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/statistics", LoadStatistics, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/subtotals", LoadSubtotals, true );
			// binSize and binCount are separate elements read inside binning.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/binSize", LoadBinSize, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/binCount", LoadBinCount, true );
			// geoCache opens the geography cache; clear and the query-result sets below are its
			// contents.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoCache", LoadGeoCache, true );
			// clear has its own handler within the geography cache.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/clear", LoadClear, true );
			// Four query-result set elements follow, one for each query kind: location, data
			// entity, data point to entity and child entities.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResults", LoadGeoLocationQueryResults, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResults", LoadGeoDataEntityQueryResults, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResults", LoadGeoDataPointToEntityQueryResults, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResults", LoadGeoChildEntitiesQueryResults, true );
			// Each result pairs a query element with its result data; geoLocationQuery and
			// geoLocations are read under geoLocationQueryResult.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResult", LoadGeoLocationQueryResult, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQuery", LoadGeoLocationQuery, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocations", LoadGeoLocations, true );
			// geoLocation entries sit inside geoLocations; address is read inside a location.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocation", LoadGeoLocation, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/address", LoadAddress, true );
			// geoDataEntityQueryResult pairs geoDataEntityQuery with geoData.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResult", LoadGeoDataEntityQueryResult, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQuery", LoadGeoDataEntityQuery, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoData", LoadGeoData, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons", LoadGeoPolygons, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/copyrights", LoadCopyrights, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygon", LoadGeoPolygon, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/copyright", LoadCopyright, true );
			// geoDataPointToEntityQueryResult pairs with geoDataPointQuery and
			// geoDataPointToEntityQuery, registered next.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResult", LoadGeoDataPointToEntityQueryResult, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointQuery", LoadGeoDataPointQuery, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQuery", LoadGeoDataPointToEntityQuery, true );
			// geoChildEntitiesQueryResult pairs with geoChildEntitiesQuery and geoChildEntities.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResult", LoadGeoChildEntitiesQueryResult, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQuery", LoadGeoChildEntitiesQuery, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntities", LoadGeoChildEntities, true );
			// geoChildTypes and entityType have separate handlers.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildTypes", LoadGeoChildTypes, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/entityType", LoadEntityType, true );
			// geoHierarchyEntity has its own handler in the geography cache.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity", LoadGeoHierarchyEntity, true );
			// idx has its own handler in the chartex namespace.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/idx", LoadIdx, true );
			// catScaling and valScaling are separate axis scaling elements, one per axis kind.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/catScaling", LoadCatScaling, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/valScaling", LoadValScaling, true );
			// units holds unitsLabel, which is registered a few lines down.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/units", LoadUnits, true );
			// majorGridlines and minorGridlines are separate axis elements, each with its own
			// handler.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/majorGridlines", LoadMajorGridlines, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/minorGridlines", LoadMinorGridlines, true );
			// majorTickMarks and minorTickMarks are separate axis elements.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/majorTickMarks", LoadMajorTickMarks, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/minorTickMarks", LoadMinorTickMarks, true );
			// tickLabels and unitsLabel finish the axis-related chartex entries.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/tickLabels", LoadTickLabels, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/unitsLabel", LoadUnitsLabel, true );
			// Keys switch back to the DrawingML namespace for shape geometry: custGeom and
			// prstGeom are the two geometry choices.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custGeom", LoadCustGeom, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", LoadPrstGeom, true );
			// off is read inside xfrm, which is registered with the fill elements above.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/off", LoadOff, true );
			// gdLst uses the same LoadGd handler for its gd entries as avLst does.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gdLst", LoadGdLst, true );
			// ahLst holds ahXY and ahPolar, and cxnLst holds cxn entries.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahLst", LoadAhLst, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cxnLst", LoadCxnLst, true );
			// rect has its own handler within custom geometry.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rect", LoadRect, true );
			// pathLst holds path entries whose drawing commands are registered below; path itself
			// is registered once, with the gradient elements above.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pathLst", LoadPathLst, true );
			// ahXY and ahPolar are the two adjust-handle forms; pos, registered next, carries a
			// position.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahXY", LoadAhXY, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahPolar", LoadAhPolar, true );
			// pos has its own handler in the geometry section.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pos", LoadPos, true );
			// cxn entries are read inside cxnLst.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cxn", LoadCxn, true );
			// Path commands close, moveTo, lnTo, arcTo, quadBezTo and cubicBezTo each have their
			// own handler.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/close", LoadClose, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/moveTo", LoadMoveTo, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnTo", LoadLnTo, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/arcTo", LoadArcTo, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/quadBezTo", LoadQuadBezTo, true );
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cubicBezTo", LoadCubicBezTo, true );
			// DrawingML pt reuses the chartex LoadPt handler registered above, so one handler
			// serves both namespaces' pt elements.
			pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pt", LoadPt, true );
			// Back to the chartex namespace: fmtOvr entries sit inside fmtOvrs.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr", LoadFmtOvr, true );
			// headerFooter, pageMargins and pageSetup are read inside printSettings.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/headerFooter", LoadHeaderFooter, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/pageMargins", LoadPageMargins, true );
			// pageSetup has its own handler alongside pageMargins.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/pageSetup", LoadPageSetup, true );
			// The six header and footer elements for odd, even and first pages each have their own
			// handler, all within headerFooter.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/oddHeader", LoadOddHeader, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/oddFooter", LoadOddFooter, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/evenHeader", LoadEvenHeader, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/evenFooter", LoadEvenFooter, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/firstHeader", LoadFirstHeader, true );
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/firstFooter", LoadFirstFooter, true );
			// chartex ext goes to LoadExt; the DrawingML ext earlier uses LoadExt_DML, so
			// extension entries in the two namespaces are never routed to the same handler.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/ext", LoadExt, true );
		}
	}
}
