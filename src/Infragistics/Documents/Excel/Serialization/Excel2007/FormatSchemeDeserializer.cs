using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using ST_TileFlipMode = Infragistics.Documents.OfficeOpenXml.Core.ST_TileFlipMode;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Helper class for deserializing Format Scheme objects
    /// </summary>
    internal class FormatSchemeDeserializer
    {
        #region Constants

        /// <summary>
        /// Every callback is keyed by this namespace joined to a local element name. Elements from
        /// any other namespace match none of the registrations below and are not handled by this
        /// class.
        /// </summary>
        private const string DrawingMLNamespace = "http://purl.oclc.org/ooxml/drawingml/main/";

        #endregion //Constants

        #region Properties

        public CT_StyleMatrix FormatScheme 
        { 
            get; 
            set; 
        }

        #endregion //Properties

        #region Methods
        /// <summary>
        /// Registers the callbacks used for deserialization of the format scheme.
        /// </summary>
        /// <param name="pm"></param>
        public static void RegisterElementCallbacks(ObjectModelThemePartManager pm)
        {

            // The fmtScheme start callback pushes the deserializer and the style matrix. The
            // matching children-loaded callback at line 46 pops them, so both registrations must
            // be kept together.
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "fmtScheme", LoadFmtScheme, true);
            pm.RegisterOnChildrenLoadedCallback(DrawingMLNamespace + "fmtScheme", LoadFmtScheme_End, true);
            // The four style list handlers each push their list. Fill, line and effect elements
            // nested inside can then find their parent on the context stack.
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "bgFillStyleLst", LoadBgFillStyleLst, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "effectStyleLst", LoadEffectStyleLst, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "fillStyleLst", LoadFillStyleLst, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "lnStyleLst", LoadLnStyleLst, true);

            // Fill elements can appear under several parents. Each fill handler therefore looks up
            // whichever supported parent is on the stack, rather than assuming a fixed one.
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "blipFill", LoadBlipFill, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "gradFill", LoadGradFill, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "grpFill", LoadGrpFill, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "noFill", LoadNoFill, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "pattFill", LoadPattFill, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "solidFill", LoadSolidFill, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "blip", LoadBlip, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "srcRect", LoadSrcRect, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "stretch", LoadStretch, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "tile", LoadTile, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaBiLevel", LoadAlphaBiLevel, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaCeiling", LoadAlphaCeiling, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaFloor", LoadAlphaFloor, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaInv", LoadAlphaInv, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaMod", LoadAlphaMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaModFix", LoadAlphaModFix, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaRepl", LoadAlphaRepl, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "biLevel", LoadBiLevel, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "blur", LoadBlur, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "clrChange", LoadClrChange, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "clrRepl", LoadClrRepl, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "duotone", LoadDuotone, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "extLst", LoadExtLst, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "fillOverlay", LoadFillOverlay, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "grayscl", LoadGrayscl, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "hsl", LoadHsl, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "lum", LoadLum, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "tint", LoadTint, true);

            // The hslClr, prstClr, schemeClr and scrgbClr elements are registered here.
            // LoadSrgbClr and LoadSysClr are not; they return a bool and are called directly.
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "hslClr", LoadHslClr, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "prstClr", LoadPrstClr, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "schemeClr", LoadSchemeClr, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "scrgbClr", LoadScrgbClr, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alpha", LoadAlpha, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "alphaOff", LoadAlphaOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "blue", LoadBlue, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "blueMod", LoadBlueMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "blueOff", LoadBlueOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "comp", LoadComp, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "gamma", LoadGamma, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "gray", LoadGray, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "green", LoadGreen, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "greenMod", LoadGreenMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "greenOff", LoadGreenOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "hue", LoadHue, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "hueMod", LoadHueMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "hueOff", LoadHueOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "inv", LoadInv, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "invGamma", LoadInvGamma, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "lumMod", LoadLumMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "lumOff", LoadLumOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "red", LoadRed, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "redMod", LoadRedMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "redOff", LoadRedOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "sat", LoadSat, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "satMod", LoadSatMod, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "satOff", LoadSatOff, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "shade", LoadShade, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "cont", LoadCont, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "clrFrom", LoadClrFrom, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "clrTo", LoadClrTo, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "ext", LoadExt, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "fillRect", LoadFillRect, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "gsLst", LoadGsLst, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "lin", LoadLin, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "path", LoadPath, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "tileRect", LoadTileRect, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "gs", LoadGs, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "fillToRect", LoadFillToRect, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "bgClr", LoadBgClr, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "fgClr", LoadFgClr, true);

            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "effectStyle", LoadEffectStyle, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "effectDag", LoadEffectDag, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "effectLst", LoadEffectLst, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "scene3d", LoadScene3d, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "sp3d", LoadSp3d, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "glow", LoadGlow, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "innerShdw", LoadInnerShdw, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "outerShdw", LoadOuterShdw, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "prstShdw", LoadPrstShdw, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "reflection", LoadReflection, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "softEdge", LoadSoftEdge, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "backdrop", LoadBackdrop, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "camera", LoadCamera, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "lightRig", LoadLightRig, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "anchor", LoadAnchor, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "norm", LoadNorm, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "up", LoadUp, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "rot", LoadRot, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "bevelB", LoadBevelB, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "bevelT", LoadBevelT, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "contourClr", LoadContourClr, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "extrusionClr", LoadExtrusionClr, true);

            // The element name "ln" is registered once. LoadLn only attaches it when a line style
            // list is on the stack.
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "ln", LoadLn, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "bevel", LoadBevel, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "custDash", LoadCustDash, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "headEnd", LoadHeadEnd, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "miter", LoadMiter, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "prstDash", LoadPrstDash, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "round", LoadRound, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "tailEnd", LoadTailEnd, true);
            pm.RegisterOnElementLoadedCallback(DrawingMLNamespace + "ds", LoadDs, true);

        }

        /// <summary>
        /// Handles loading the format scheme element.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadFmtScheme(XmlPartManagerBase partManager)
        {
			// The name is read from the fmtScheme element's attributes before the matrix object is
			// built.
			var pm = partManager as ObjectModelThemePartManager;

            string name = null;
			CT_StyleMatrix.Read(pm, out name);
            CT_StyleMatrix formatScheme = new CT_StyleMatrix() { Name = name };

			FormatSchemeDeserializer deser = Get<FormatSchemeDeserializer>(pm, false);
			// A new deserializer is created for every fmtScheme element. Its FormatScheme points
			// at the matrix built just above.
			deser = new FormatSchemeDeserializer() { FormatScheme = formatScheme };

			// Push order matters. The deserializer goes first and the matrix second, so the matrix
			// is nearer the top for the style list handlers. LoadFmtScheme_End pops them in the
			// reverse order.
			pm.ContextStack.Push(deser);
			pm.ContextStack.Push(formatScheme);
        }

        /// <summary>
        /// Callback for loading the end of the format scheme element.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadFmtScheme_End(XmlPartManagerBase partManager)
        {
            // When no deserializer is on the stack, the end callback returns without popping
            // anything. In that case the start callback did not push either object.
            FormatSchemeDeserializer schemeDeserializer = Get<FormatSchemeDeserializer>(partManager);
			if(schemeDeserializer == null)
			{
				return;
			}

            var pm = partManager as ObjectModelThemePartManager;
            // The scheme is stored on the theme part info while the deserializer is still on the
            // stack. After this point the loaded workbook uses this format scheme.
            pm.ExcelDocumentManager.ThemePartInfo.FormatScheme = schemeDeserializer.FormatScheme;

	        // The two pops undo the pushes at lines 180 and 181: the matrix comes off first, then
	        // the deserializer. Changing the push order means changing this order too.
	        CT_StyleMatrix fmtScheme = partManager.ContextStack.Pop() as CT_StyleMatrix;
	        schemeDeserializer = partManager.ContextStack.Pop() as FormatSchemeDeserializer;
        }

		/// <summary>
		/// Callback for loading the background fill style list element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBgFillStyleLst(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// Without a style matrix on the stack, the list is not created and nothing is pushed.
			// Child elements then find no list to attach to.
			CT_StyleMatrix schemeDeserializer = Get<CT_StyleMatrix>(pm); if (schemeDeserializer == null) return;
			CT_BackgroundFillStyleList effectStyleList = new CT_BackgroundFillStyleList();
			// Assigning the list replaces any background fill list set earlier for this matrix.
			schemeDeserializer.BgFillStyleLst = effectStyleList;
			pm.ContextStack.Push(effectStyleList);
		}

		/// <summary>
		/// Callback for loading the effect style list element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadEffectStyleLst(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			CT_StyleMatrix schemeDeserializer = Get<CT_StyleMatrix>(pm); if (schemeDeserializer == null) return;
			// The EffectStyle collection is created here because LoadEffectStyle adds to it
			// without creating it.
			CT_EffectStyleList effectStyleList = new CT_EffectStyleList() { EffectStyle = new List<CT_EffectStyleItem>() };
			schemeDeserializer.EffectStyleLst = effectStyleList;
			pm.ContextStack.Push(effectStyleList);
		}

		/// <summary>
		/// Callback for loading the fill style list element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadFillStyleLst(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// Without a style matrix on the stack the fill style list is skipped, the same as the
			// other list handlers.
			CT_StyleMatrix schemeDeserializer = Get<CT_StyleMatrix>(pm); if (schemeDeserializer == null) return;
			CT_FillStyleList effectStyleList = new CT_FillStyleList();
			schemeDeserializer.FillStyleLst = effectStyleList;
			pm.ContextStack.Push(effectStyleList);
		}

		/// <summary>
		/// Callback for loading the line style list element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLnStyleLst(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// Without a style matrix on the stack the line style list is skipped. Its ln children
			// then find no parent either.
			CT_StyleMatrix schemeDeserializer = Get<CT_StyleMatrix>(pm); if (schemeDeserializer == null) return;
			CT_LineStyleList effectStyleList = new CT_LineStyleList();
			schemeDeserializer.LnStyleLst = effectStyleList;
			pm.ContextStack.Push(effectStyleList);
		}

		/// <summary>
		/// Callback for loading the blip fill element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBlipFill(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

            // The blip fill attributes are read before the parent lookup, so the object exists
            // even when no parent accepts it.
            CT_BlipFillProperties_DML blipFill = CT_BlipFillProperties_DML.Read(pm);

			// A blip fill is accepted under a background fill list, a fill list or a fill overlay
			// effect. The setter of whichever of these is found on the stack receives it.
			Type[] listTypes = new Type[] { typeof(CT_BackgroundFillStyleList), typeof(CT_FillStyleList), typeof(CT_FillOverlayEffect) };
			ISupportSetProperty backgroundFillPropertySetter = SerializationUtils.GetISupportSetPropertyImpl(pm, listTypes, false);

			if(backgroundFillPropertySetter != null)
			{
				backgroundFillPropertySetter.SetProperty(ElementPropertyIds.BlipFill, blipFill);
			}

			// The blip fill is pushed even when no parent setter was found. The blip, srcRect,
			// stretch and tile handlers need it on the stack.
			pm.ContextStack.Push(blipFill);
		}

		/// <summary>
		/// Handles loading the gradient fill.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGradFill(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

			ST_TileFlipMode? flip = null;
			bool? rotWithShape = null;
			// Flip and rotWithShape stay null when the attributes are absent. Null leaves them
			// unset rather than set to a default.
			CT_GradientFillProperties.Read(partManager, out flip, out rotWithShape);
			CT_GradientFillProperties gradientFill = new CT_GradientFillProperties() { Flip = flip, RotWithShape = rotWithShape };

			// Unlike the other fills, a gradient fill may also belong to line properties, so
			// CT_LineProperties_DML is included in the parent types.
			Type[] listTypes = new Type[] { typeof(CT_BackgroundFillStyleList), typeof(CT_FillStyleList), typeof(CT_FillOverlayEffect), typeof(CT_LineProperties_DML) };
			ISupportSetProperty backgroundFillPropertySetter = SerializationUtils.GetISupportSetPropertyImpl(pm, listTypes, false);

			if (backgroundFillPropertySetter != null)
			{
				backgroundFillPropertySetter.SetProperty(ElementPropertyIds.GradFill, gradientFill);
			}

			// The gradient fill is pushed so that gsLst, lin, path and tileRect can attach to it.
			pm.ContextStack.Push(gradientFill);
		}

		/// <summary>
		/// Handles loading of the group fill.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGrpFill(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

			// Group fill uses the same parent types as blip fill, so it does not attach to line
			// properties.
			Type[] listTypes = new Type[] { typeof(CT_BackgroundFillStyleList), typeof(CT_FillStyleList), typeof(CT_FillOverlayEffect) };
			CT_GroupFillProperties groupFill = new CT_GroupFillProperties();

			ISupportSetProperty backgroundFillPropertySetter = SerializationUtils.GetISupportSetPropertyImpl(pm, listTypes, false);

			if (backgroundFillPropertySetter != null)
			{
				backgroundFillPropertySetter.SetProperty(ElementPropertyIds.GrpFill, groupFill);
			}

			pm.ContextStack.Push(groupFill);
		}

		/// <summary>
		/// Handles loading of the no fill.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadNoFill(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			CT_NoFillProperties fillProperties = new CT_NoFillProperties();
            // No fill, pattern fill and solid fill share LoadFillHelper. The helper receives the
            // new object and the property id it is stored under.
            SerializationUtils.LoadFillHelper(pm, fillProperties, ElementPropertyIds.NoFill);
		}

		/// <summary>
		/// Handles loading a pattern fill.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPattFill(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			ST_PresetPatternVal? prst = null;
			// Prst stays null when the pattern fill has no preset attribute.
			CT_PatternFillProperties.Read(pm, out prst);
			CT_PatternFillProperties fillProperties = new CT_PatternFillProperties() { Prst = prst };
            SerializationUtils.LoadFillHelper(partManager, fillProperties, ElementPropertyIds.PattFill);
		}

		/// <summary>
		/// Handles loading the solid fill element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSolidFill(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			CT_SolidColorFillProperties solidColorFill = new CT_SolidColorFillProperties();
            SerializationUtils.LoadFillHelper(pm, solidColorFill, ElementPropertyIds.SolidFill);
		}

		/// <summary>
		/// Handles loading of the blip element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBlip(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

			// A blip is attached only inside a blip fill. Without one on the stack the element is
			// skipped and nothing is pushed.
			CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(pm); if (blipFill == null) return;

            CT_Blip_DML blip = CT_Blip_DML.Read(partManager);
            blipFill.Blip = blip;

			// The blip is pushed so that its effects and extension list can attach to it.
			pm.ContextStack.Push(blip);
		}

		/// <summary>
		/// Handles loading of the src rect element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSrcRect(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

			// Without a blip fill on the stack the source rectangle is skipped.
			CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(pm); if (blipFill == null) return;
			CT_RelativeRect srcRect = DMLUtils.Read_CT_RelativeRect(pm);
			blipFill.SrcRect = srcRect;

			pm.ContextStack.Push(srcRect);
		}

		/// <summary>
		/// Handles loading the stretch element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadStretch(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

			CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(pm); if (blipFill == null) return;
			CT_StretchInfoProperties stretch = new CT_StretchInfoProperties();
			// Stretch and tile are both stored in the blip fill's Group. Whichever of them is
			// loaded later is the one held there.
			blipFill.Group.Stretch = stretch;

			pm.ContextStack.Push(stretch);
		}

		/// <summary>
		/// Handles loading the tile element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadTile(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;

			CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(pm); if (blipFill == null) return;
			CT_TileInfoProperties tile = DMLUtils.Read_CT_TileInfoProperties(pm);
			// The tile attributes are read through DMLUtils before being stored on the blip fill
			// group.
			blipFill.Group.Tile = tile;

			pm.ContextStack.Push(tile);
		}

		/// <summary>
		/// Handles loading the effect AlphaBiLevelEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaBiLevel(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaBiLevel(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect AlphaCeilingEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaCeiling(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaCeiling(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect AlphaFloorEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaFloor(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaFloor(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect AlphaInverseEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaInv(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaInv(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect AlphaModulateEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaMod(XmlPartManagerBase partManager)
		{
            // The alpha modulate handler is passed false where the neighbouring effect handlers
            // pass null. Its cont child is handled by LoadCont below.
            SerializationUtils.LoadAlphaMod(partManager, false);
		}

		/// <summary>
		/// Handles loading the effect AlphaModulateFixedEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaModFix(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaModFix(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect AlphaReplaceEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaRepl(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaRepl(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect BiLevelEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBiLevel(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBiLevel(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect BlurEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBlur(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBlur(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect ColorChangeEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadClrChange(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadClrChange(partManager, null);
		}
		/// <summary>
		/// Handles loading the effect ColorReplaceEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadClrRepl(XmlPartManagerBase partManager)
		{
			SerializationUtils.LoadClrRepl(partManager, null);
		}

		/// <summary>
		/// Handles loading the effect DuotoneEffect.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadDuotone(XmlPartManagerBase partManager)
		{
			SerializationUtils.LoadDuotone(partManager, null);
		}

		/// <summary>
		/// Handles loading an unmodelled extension list.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadExtLst(XmlPartManagerBase partManager)
		{
			// Extension lists are only taken in while a format scheme is being read. Outside it
			// the element is ignored, and it is not pushed either.
			if (!IsDeserializing(partManager)) return;

			var pm = partManager as ObjectModelThemePartManager;

			CT_OfficeArtExtensionList extensionList = new CT_OfficeArtExtensionList();

			// The extension list is accepted under a blip, a 3D scene, a backdrop, a 3D shape or
			// line properties. The first of these found on the stack receives it.
			Type[] listTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_Scene3D), typeof(CT_Backdrop), typeof(CT_Shape3D), typeof(CT_LineProperties_DML) };
			ISupportSetProperty extensionListPropertySetter = SerializationUtils.GetISupportSetPropertyImpl(pm, listTypes, false);

			if (extensionListPropertySetter != null)
			{
				extensionListPropertySetter.SetProperty(ElementPropertyIds.ExtLst, extensionList);
			}

			// The list is pushed even when no parent accepted it, so its ext children still have a
			// list to join.
			pm.ContextStack.Push(extensionList);
		}

		/// <summary>
		/// Handles deserialization of the fill overlay element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadFillOverlay(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadFillOverlay(partManager, null);
		}

		/// <summary>
		/// Handles deserialization of the grayscale element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGrayscl(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGrayscl(partManager, null);
		}

        /// <summary>
        /// Handles deserialization of the hsl element.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadHsl(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadHsl(partManager, null);
		}

		/// <summary>
		/// Handles deserialization of the luminance element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLum(XmlPartManagerBase partManager)
		{
			SerializationUtils.LoadLum(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the tint element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadTint(XmlPartManagerBase partManager)
		{
			SerializationUtils.LoadTint(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the hslClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadHslClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadHslClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of the prstClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPrstClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadPrstClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of the schemeClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSchemeClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadSchemeClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of the scrgbClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadScrgbClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadScrgbClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of the srgbClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static bool LoadSrgbClr(XmlPartManagerBase partManager)
		{
			// The check uses Get with assert false because a missing style matrix is an expected
			// case here. Returning false tells the caller that nothing was read.
			CT_StyleMatrix schemeDeserializer = Get<CT_StyleMatrix>(partManager, false);
            if (schemeDeserializer == null)
            {
                return false;
            }

            // Reaching this line means the color belongs to the format scheme, so true is returned
            // after loading it.
            SerializationUtils.LoadSrgbClr(partManager);
            return true;
		}

		/// <summary>
		/// Handles deserialization of the sysClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static bool LoadSysClr(XmlPartManagerBase partManager)
		{
			// Same rule as LoadSrgbClr: false when no style matrix is on the stack, true after the
			// color is loaded.
			CT_StyleMatrix schemeDeserializer = Get<CT_StyleMatrix>(partManager, false);
            if (schemeDeserializer == null)
            {
                return false;
            }

            SerializationUtils.LoadSysClr(partManager);
            return true;
		}
		#region ColorTransform

		/// <summary>
		/// Handles deserialization of the alpha element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlpha(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlpha(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the alphaOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAlphaOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAlphaOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the blue element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBlue(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBlue(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the blueMod element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBlueMod(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBlueMod(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the blueOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBlueOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBlueOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the comp element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadComp(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadComp(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the gamma element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGamma(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGamma(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the gray element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGray(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGray(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the green element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGreen(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGreen(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the greenMod element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGreenMod(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGreenMod(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the greenOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGreenOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGreenOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the hue element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadHue(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadHue(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the hueMod element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadHueMod(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadHueMod(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the hueOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadHueOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadHueOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the inv element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadInv(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadInv(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the invGamma element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadInvGamma(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadInvGamma(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the lumMod element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLumMod(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadLumMod(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the lumOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLumOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadLumOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the red element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadRed(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadRed(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the redMod element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadRedMod(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadRedMod(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the redOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadRedOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadRedOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the sat element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSat(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadSat(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the satMod element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSatMod(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadSatMod(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the satOff element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSatOff(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadSatOff(partManager, false);
		}

		/// <summary>
		/// Handles deserialization of the shade element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadShade(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadShade(partManager, false);
		}

		#endregion //ColorTransform

		#region EffectContainers

		/// <summary>
		/// Handles deserialization of the cont element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadCont(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// A cont element is only attached while an alpha modulate effect is on top of the
			// context. Elsewhere it is skipped and nothing is pushed.
			CT_AlphaModulateEffect effect = Get<CT_AlphaModulateEffect>(pm); if (effect == null) return;

			ST_EffectContainerType? type = null;
			string name = null;
			// Type and name stay null when their attributes are absent.
			CT_EffectContainer.Read(partManager, out type, out name);
			CT_EffectContainer cont = new CT_EffectContainer() { Type = type, Name = name };
			effect.Cont = cont;

			// The container is pushed so that the effects inside it have a parent.
			pm.ContextStack.Push(cont);
		}

		#endregion //EffectContainers

		#region FillResources

		/// <summary>
		/// Handles deserialization of the clrFrom element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadClrFrom(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadClrFrom(partManager);
		}

		/// <summary>
		/// Handles deserialization of the clrTo element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadClrTo(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadClrTo(partManager);
		}

		/// <summary>
		/// Handles deserialization of the ext element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadExt(XmlPartManagerBase partManager)
		{
			// Like the extension list itself, ext entries are only read while a format scheme is
			// being deserialized.
			if (!IsDeserializing(partManager)) return;

			var pm = partManager as ObjectModelThemePartManager;
			// An ext without an enclosing extension list on the stack is dropped.
			CT_OfficeArtExtensionList ext = Get<CT_OfficeArtExtensionList>(pm); if (ext == null) return;

			string uri = null;
			// Only the uri attribute is kept. The extension's content is not modelled here.
			CT_OfficeArtExtension.Read(pm, out uri);

			CT_OfficeArtExtension ctExt = new CT_OfficeArtExtension() { Uri = uri };

			// Entries are appended, so the list keeps document order and repeated uris are stored
			// again, not merged.
			ext.Group.Ext.Add(ctExt);
		}

		/// <summary>
		/// Handles deserialization of the fillRect element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadFillRect(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadFillRect(partManager);
		}

		/// <summary>
		/// Handles deserialization of the gsLst element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGsLst(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGsLst(partManager);
		}

        /// <summary>
        /// Handles deserialization of the lin element.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadLin(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadLin(partManager);
		}

		/// <summary>
		/// Handles deserialization of the path element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPath(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadPath(partManager);
		}

		/// <summary>
		/// Handles deserialization of the tileRect element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadTileRect(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadTileRect(partManager);
		}

		#endregion //FillResources

		#region FillProperties

		/// <summary>
		/// Handles deserialization of a gs element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGs(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGs(partManager);
		}

		/// <summary>
		/// Handles deserialization of a fillToRect element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadFillToRect(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadFillToRect(partManager);
		}

		/// <summary>
		/// Handles deserialization of a bgClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBgClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBgClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of a fgClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadFgClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadFgClr(partManager);
		}

		#endregion //FillProperties

		#region EffectStyleList

		/// <summary>
		/// Handles deserialization of the effect style element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadEffectStyle(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// An effect style is only added when an effect style list is on the stack. The list's
			// EffectStyle collection is created in LoadEffectStyleLst.
			CT_EffectStyleList schemeDeserializer = Get<CT_EffectStyleList>(pm); if (schemeDeserializer == null) return;

			CT_EffectStyleItem effectStyle = new CT_EffectStyleItem();
			// Each effectStyle element appends a new item. Position in the list follows document
			// order, which is how styles are referred to by index.
			schemeDeserializer.EffectStyle.Add(effectStyle);

			// The item is pushed so that effectLst, effectDag, scene3d and sp3d can attach to it.
			pm.ContextStack.Push(effectStyle);
		}
		#endregion //EffectStyleList

		#region EffectStyle

		/// <summary>
		/// Handles deserialization of the effectDag element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadEffectDag(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadEffectDag(partManager);
		}

		/// <summary>
		/// Handles deserialization of the effectLst element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadEffectLst(XmlPartManagerBase partManager)
		{
			// This handler uses the part manager's stack directly and does not cast to the theme
			// part manager.
			CT_EffectStyleItem effectStyle = Get<CT_EffectStyleItem>(partManager); if (effectStyle == null) return;
			CT_EffectList effectList = new CT_EffectList();
			// The effect list is stored in the style item's Group. A later effectDag or effectLst
			// for the same item would take that slot.
			effectStyle.Group.EffectLst = effectList;

			// The list is pushed so that glow, shadow, reflection and soft edge effects land in
			// it.
			partManager.ContextStack.Push(effectList);
		}

		/// <summary>
		/// Handles deserialization of the scene3d element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadScene3d(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadScene3d(partManager);
		}

		/// <summary>
		/// Handles deserialization of the sp3d element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSp3d(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadSp3d(partManager);
		}

		/// <summary>
		/// Handles deserialization of the glow element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadGlow(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadGlow(partManager);
		}

		/// <summary>
		/// Handles deserialization of the innerShdw element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadInnerShdw(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadInnerShdw(partManager);
		}

		/// <summary>
		/// Handles deserialization of the outerShdw element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadOuterShdw(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadOuterShdw(partManager);
		}

		/// <summary>
		/// Handles deserialization of the prstShdw element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPrstShdw(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadPrstShdw(partManager);
		}

		/// <summary>
		/// Handles deserialization of the reflection element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadReflection(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadReflection(partManager);
		}

		/// <summary>
		/// Handles deserialization of the softEdge element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSoftEdge(XmlPartManagerBase partManager)
		{
			SerializationUtils.LoadSoftEdge(partManager);
		}

		/// <summary>
		/// Handles deserialization of the backdrop element of a scene 3d.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBackdrop(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// A backdrop only attaches under a 3D scene on the stack. Otherwise nothing is created
			// or pushed.
			CT_Scene3D scene3DEffect = Get<CT_Scene3D>(pm); if (scene3DEffect == null) return;
			CT_Backdrop backdrop = new CT_Backdrop();
			scene3DEffect.Backdrop = backdrop;

			// The backdrop is pushed so that anchor, norm, up and extLst can find it.
			pm.ContextStack.Push(backdrop);
		}

		/// <summary>
		/// Handles deserialization of the camera element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadCamera(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadCamera(partManager);
		}

		/// <summary>
		/// Handles deserialization of the lightRig element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLightRig(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadLightRig(partManager);
		}


		/// <summary>
		/// Handles deserialization of the anchor element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadAnchor(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadAnchor(partManager);
		}

		/// <summary>
		/// Handles deserialization of the norm element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadNorm(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadNorm(partManager);
		}

		/// <summary>
		/// Handles deserialization of the up element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadUp(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadUp(partManager);
		}

		/// <summary>
		/// Handles deserialization of the rot element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadRot(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadRot(partManager);
		}

		/// <summary>
		/// Handles deserialization of the bevelB element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBevelB(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBevelB(partManager);
		}

		/// <summary>
		/// Handles deserialization of the bevelT element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBevelT(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBevelT(partManager);
		}

		/// <summary>
		/// Handles deserialization of the contourClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadContourClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadContourClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of the extrusionClr element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadExtrusionClr(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadExtrusionClr(partManager);
		}

		/// <summary>
		/// Handles deserialization of the ln element of a line style list.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLn(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelThemePartManager;
			// A ln element is only collected when a line style list is on top of the context. Each
			// one is appended, so line styles keep document order.
			CT_LineStyleList schemeDeserializer = Get<CT_LineStyleList>(pm); if (schemeDeserializer == null) return;

			CT_LineProperties_DML lineProperties = new CT_LineProperties_DML();
			schemeDeserializer.Ln.Add(lineProperties);

			// The line properties are pushed so that fills, dashes, joins, line ends and extLst
			// can attach to them.
			pm.ContextStack.Push(lineProperties);
		}
		#endregion //EffectStyle

		#region LineFormat

		/// <summary>
		/// Handles deserialization of the bevel element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadBevel(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadBevel(partManager);
		}

		/// <summary>
		/// Handles deserialization of the custDash element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadCustDash(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadCustDash(partManager);
		}

		/// <summary>
		/// Handles deserialization of the headEnd element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadHeadEnd(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadHeadEnd(partManager);
		}

		/// <summary>
		/// Handles deserialization of the miter element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadMiter(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadMiter(partManager);
		}

		/// <summary>
		/// Handles deserialization of the prstDash element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPrstDash(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadPrstDash(partManager);
		}

		/// <summary>
		/// Handles deserialization of the round element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadRound(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadRound(partManager);
		}

		/// <summary>
		/// Handles deserialization of the tailEnd element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadTailEnd(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadTailEnd(partManager);
		}

		/// <summary>
		/// Handles deserialization of the ds element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadDs(XmlPartManagerBase partManager)
		{
            SerializationUtils.LoadDs(partManager);
		}
		#endregion //LineFormat

		/// <summary>
		/// This is true only while LoadFmtScheme's deserializer is on the stack, that is, between
		/// fmtScheme start and end.
		/// </summary>
		public static bool IsDeserializing(XmlPartManagerBase partManager)
		{
			// The lookup passes false for assert because finding no deserializer is a normal
			// answer here.
			FormatSchemeDeserializer schemeDeserializer = Get<FormatSchemeDeserializer>(partManager, false);
			return schemeDeserializer != null;
		}

        /// <summary>
        /// Assert defaults to true. Callers that treat a missing context object as normal must pass
        /// false.
        /// </summary>
        private static T Get<T>(XmlPartManagerBase partManager, bool assert = true)
        {
            return SerializationUtils.Get<T>(partManager, assert);
        }

        /// <summary>
        /// Returns color info given an element name.
        /// </summary>
        /// <param name="pm"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        private static ColorInfo ReadColorInfo(ObjectModelChartStylePartManager pm, string elementName)
        {
            return SerializationUtils.ReadColorInfo(pm, elementName);
        }
        #endregion
    }
}
