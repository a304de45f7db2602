/*
 * Static handlers that turn DrawingML fill, line, effect, gradient and tab-stop elements of a
 * chart part into object-model instances while the XML is read. Each handler casts the part
 * manager to ObjectModelChartPartManager and looks up the enclosing object, either with Get<T> or
 * with SerializationUtils.GetISupportSetPropertyImpl and a list of accepted parent types, and
 * returns without doing anything if none is found. Otherwise it builds the new object, often from
 * attribute values parsed by a static Read method, and attaches it to the parent through
 * SetProperty or a typed property. Most handlers then call Push so that handlers for nested
 * elements can find the new object as their parent, which makes pm the state shared by the whole
 * group.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
		#region LoadXfrm
		/// <summary>
		/// Handles a transform element that sits inside an effect container and returns early if
		/// there is none. The six values come back from CT_TransformEffect.Read as nullables, so
		/// each one may be null and is stored that way rather than as zero.
		/// </summary>
		public static void LoadXfrm( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

			CT_EffectContainer parentTransformEffects = Get<CT_EffectContainer>( pm, false );

			if ( null == parentTransformEffects )
				return;

			int? offsetX = null, offsetY = null, extentX = null, extentY = null;
			long? childOffsetX = null, childOffsetY = null;

			CT_TransformEffect.Read( partManager, out offsetX, out offsetY, out extentX, out extentY, out childOffsetX, out childOffsetY );

			// The extents go to Kx/Ky, the offsets to Sx/Sy and the child offsets to Tx/Ty,
			// exactly as parsed, with no conversion.
			CT_TransformEffect tf = new CT_TransformEffect()
								{
									Kx     = extentX,
									Ky     = extentY,
									Sx     = offsetX,
									Sy     = offsetY,
									Tx     = childOffsetX,
									Ty     = childOffsetY
								};

			// The effect is stored on the container under Xfrm and is also pushed, so handlers for
			// the transform's own children resolve to it.
			parentTransformEffects.SetProperty( ElementPropertyIds.Xfrm, tf );
			Push( pm, tf );
		}
		#endregion

		#region LoadNoFill
		public static void LoadNoFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			// Six parent kinds accept a fill here: fill effects, overlays, text run properties,
			// line properties, underline fill wrappers and shape properties. If no object of these
			// types is found, the element is silently skipped.
			Type[] parentSupportedTypes = new Type[] { typeof( CT_FillEffect )
														, typeof( CT_FillOverlayEffect )
														, typeof( CT_TextCharacterProperties_DML )
														, typeof( CT_LineProperties_DML )
														, typeof( CT_TextUnderlineFillGroupWrapper )
														, typeof( CT_ShapeProperties_DML ) };


			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			// The no-fill marker carries no data and is not pushed, so nothing read later is
			// attached to it.
			CT_NoFillProperties noFillProperties = new CT_NoFillProperties();

			parent.SetProperty( ElementPropertyIds.NoFill, noFillProperties );
		}
		#endregion

		#region LoadSolidFill
		public static void LoadSolidFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			Type[] parentSupportedTypes = new Type[] { typeof( CT_FillEffect )
														, typeof( CT_FillOverlayEffect )
														, typeof( CT_TextCharacterProperties_DML )
														, typeof( CT_LineProperties_DML )
														, typeof( CT_TextUnderlineFillGroupWrapper )
														, typeof( CT_ShapeProperties_DML ) };


			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			// Created empty; whatever color it ends up holding has to be supplied by handlers that
			// run after the Push below.
			CT_SolidColorFillProperties solidFillProperties = new CT_SolidColorFillProperties();

			parent.SetProperty( ElementPropertyIds.SolidFill, solidFillProperties );
			Push( pm, solidFillProperties );
		}
		#endregion

		#region LoadGradFill
		public static void LoadGradFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm	= partManager as ObjectModelChartPartManager;
			Type[] parentSupportedTypes		= new Type[] {
							typeof( CT_FillEffect )
							, typeof( CT_FillOverlayEffect )
							, typeof( CT_TextCharacterProperties_DML )
							, typeof( CT_LineProperties_DML )
							, typeof( CT_TextUnderlineFillGroupWrapper )
							, typeof( CT_ShapeProperties_DML ) };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			ST_TileFlipMode?	flipMode;
			bool?				rotWithShape;

			// Flip mode and rotate-with-shape are parsed from the element's attributes and may
			// each be null.
			CT_GradientFillProperties.Read( partManager, out flipMode, out rotWithShape );

			CT_GradientFillProperties gradientFillProperties = new CT_GradientFillProperties()
													{
														Flip			=	flipMode,
														RotWithShape	=	rotWithShape
													};

			parent.SetProperty( ElementPropertyIds.GradFill, gradientFillProperties );
			// Pushed so that LoadGsLst, LoadLin, LoadPath, LoadTileRect and LoadGs, which all look
			// up a CT_GradientFillProperties, attach their results to this gradient.
			Push( pm, gradientFillProperties );
		}
		#endregion

		#region LoadBlipFill
		public static void LoadBlipFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm	= partManager as ObjectModelChartPartManager;
			// Same parent list as the other fills except CT_LineProperties_DML, so a picture fill
			// met under a line is ignored.
			Type[] parentSupportedTypes		= new Type[] {
							typeof( CT_FillEffect )
							, typeof( CT_FillOverlayEffect )
							, typeof( CT_TextCharacterProperties_DML )
							, typeof( CT_TextUnderlineFillGroupWrapper )
							, typeof( CT_ShapeProperties_DML ) };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			// Unlike the other fills, the whole object is built by CT_BlipFillProperties_DML.Read
			// instead of from separately returned attribute values.
			CT_BlipFillProperties_DML blipFillProperties = CT_BlipFillProperties_DML.Read( pm );

			parent.SetProperty( ElementPropertyIds.BlipFill, blipFillProperties );
			// Pushed so that LoadSrcRect, LoadTile and LoadStretch can find it.
			Push( pm, blipFillProperties );
		}
		#endregion

		#region LoadPattFill
		public static void LoadPattFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm	= partManager as ObjectModelChartPartManager;
			Type[] parentSupportedTypes		= new Type[] { typeof( CT_FillEffect )
							, typeof( CT_FillOverlayEffect )
							, typeof( CT_TextCharacterProperties_DML )
							, typeof( CT_LineProperties_DML )
							, typeof( CT_TextUnderlineFillGroupWrapper )
							, typeof( CT_ShapeProperties_DML ) };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			ST_PresetPatternVal? prst;

			// The preset pattern may come back null when it cannot be read from the element.
			CT_PatternFillProperties.Read( pm, out prst );

			CT_PatternFillProperties patternFillProperties = new CT_PatternFillProperties()
												{
													Prst = prst
												};

			parent.SetProperty( ElementPropertyIds.PattFill, patternFillProperties );
			// Pushed so that LoadFgClr and LoadBgClr can set its foreground and background colors.
			Push( pm, patternFillProperties );
		}
		#endregion

		#region LoadGrpFill
		public static void LoadGrpFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm	= partManager as ObjectModelChartPartManager;
			// Like the picture fill, a group fill is not accepted under line properties.
			Type[] parentSupportedTypes		= new Type[] { typeof( CT_FillEffect )
							, typeof( CT_FillOverlayEffect )
							, typeof( CT_TextCharacterProperties_DML )
							, typeof( CT_TextUnderlineFillGroupWrapper )
							, typeof( CT_ShapeProperties_DML ) };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			// Created without reading any attributes; it is pushed below even though it starts
			// with no content.
			CT_GroupFillProperties groupFillProperties = new CT_GroupFillProperties();

			parent.SetProperty( ElementPropertyIds.GrpFill, groupFillProperties );
			Push( pm, groupFillProperties );
		}
		#endregion

		#region LoadGsLst
		public static void LoadGsLst( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			// Requires the enclosing gradient fill; a stop list found anywhere else is dropped.
			CT_GradientFillProperties parentGradientFillProperties = Get<CT_GradientFillProperties>( pm, false );

			if ( null == parentGradientFillProperties )
				return;

			// The gradient is given the very same List instance, so each stop LoadGs adds through
			// GsLst is also visible through gradientStopList.Gs; assigning a new list to either
			// reference would break that link.
			CT_GradientStopList gradientStopList = new CT_GradientStopList()
														{
															Gs = new List<CT_GradientStop>()
														};

			parentGradientFillProperties.GsLst = gradientStopList.Gs;
			Push( pm, gradientStopList );
		}
		#endregion

		#region LoadLin
		public static void LoadLin( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties parentGradientFillProperties = Get<CT_GradientFillProperties>( pm, false );

			if ( null == parentGradientFillProperties )
				return;

			int?  linearShadingAngle;
			bool? linearShadingIsScaled;

			// Angle and scaled flag are parsed from the element's attributes and may each be null.
			CT_LinearShadeProperties.Read( partManager, out linearShadingAngle, out linearShadingIsScaled );

			CT_LinearShadeProperties linearShadeProperties = new CT_LinearShadeProperties()
													{
														Ang    = linearShadingAngle,
														Scaled = linearShadingIsScaled
													};

			// The linear shade is attached under Lin but not pushed, so it never becomes a parent
			// for later handlers.
			parentGradientFillProperties.SetProperty( ElementPropertyIds.Lin, linearShadeProperties );
		}
		#endregion

		#region LoadPath
		public static void LoadPath( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties parentGradientFillProperties = Get<CT_GradientFillProperties>( pm, false );

			if ( null == parentGradientFillProperties )
				return;

			ST_PathShadeType? pathShadeType;

			CT_PathShadeProperties.Read( pm, out pathShadeType );

			CT_PathShadeProperties pathShadeProperties = new CT_PathShadeProperties()
												{
													Path = pathShadeType
												};

			// Attached under Path and pushed so that LoadFillToRect, which looks up a
			// CT_PathShadeProperties, can set its rectangle.
			parentGradientFillProperties.SetProperty( ElementPropertyIds.Path, pathShadeProperties );
			Push( pm, pathShadeProperties );
		}
		#endregion

		#region LoadTileRect
		public static void LoadTileRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties parentGradientFillProperties = Get<CT_GradientFillProperties>( pm, false );

			if ( null == parentGradientFillProperties )
				return;

			// The shared rectangle reader parses the element directly; the result is assigned to
			// TileRect and pushed as well.
			CT_RelativeRect relativeRectToTile = DMLUtils.Read_CT_RelativeRect( pm );

			parentGradientFillProperties.TileRect = relativeRectToTile;
			Push( pm, relativeRectToTile );
		}
		#endregion

		#region LoadGs
		/// <summary>
		/// Adds one gradient stop. It looks up the gradient fill, not the stop list pushed by
		/// LoadGsLst, and adds through GsLst, so it relies on LoadGsLst having assigned that list
		/// first; a null GsLst would throw at the Add.
		/// </summary>
		public static void LoadGs( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties parentGradientFillProperties = Get<CT_GradientFillProperties>( pm, false );

			if ( null == parentGradientFillProperties )
				return;

			// Unlike the nullable outputs of the other readers, the position is a plain value, so
			// a stop always gets one.
			ST_PositiveFixedPercentage position;

			CT_GradientStop.Read( pm, out position );

			CT_GradientStop gradientStop = new CT_GradientStop()
												{
													Pos = position
												};

			parentGradientFillProperties.GsLst.Add( gradientStop );
			// Pushed so that nested elements of the stop can find it as their parent.
			Push( pm, gradientStop );
		}
		#endregion

		#region LoadFillToRect
		public static void LoadFillToRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PathShadeProperties parentPathShadeProperties = Get<CT_PathShadeProperties>( pm, false );

			if ( null == parentPathShadeProperties )
				return;

			// Same rectangle reader as the tile and source rectangles; the result goes to
			// FillToRect and is not pushed.
			CT_RelativeRect relativeRectToFill = DMLUtils.Read_CT_RelativeRect( pm );

			parentPathShadeProperties.FillToRect = relativeRectToFill;
		}
		#endregion

		#region LoadSrcRect
		public static void LoadSrcRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_BlipFillProperties_DML parentBlipFillProperties = Get<CT_BlipFillProperties_DML>( pm, false );

			if ( null == parentBlipFillProperties )
				return;

			// Assigned to the picture fill's SrcRect and not pushed.
			CT_RelativeRect relativeRectToFill = DMLUtils.Read_CT_RelativeRect( pm );

			parentBlipFillProperties.SrcRect = relativeRectToFill;
		}
		#endregion

		#region LoadTile
		public static void LoadTile( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_BlipFillProperties_DML parentBlipFillProperties = Get<CT_BlipFillProperties_DML>( pm, false );

			if ( null == parentBlipFillProperties )
				return;

			// Created without reading any attributes and not pushed, so the tile object keeps its
			// default state here.
			CT_TileInfoProperties tileInfoProperties = new CT_TileInfoProperties();

			parentBlipFillProperties.SetProperty( ElementPropertyIds.Tile, tileInfoProperties );
		}
		#endregion

		#region LoadStretch
		public static void LoadStretch( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_BlipFillProperties_DML parentBlipFillProperties = Get<CT_BlipFillProperties_DML>( pm, false );

			if ( null == parentBlipFillProperties )
				return;

			CT_StretchInfoProperties stretchInfoProperties = new CT_StretchInfoProperties();

			parentBlipFillProperties.SetProperty( ElementPropertyIds.Stretch, stretchInfoProperties );
			// Pushed so that LoadFillRect, which looks up a CT_StretchInfoProperties, can attach
			// its rectangle.
			Push( pm, stretchInfoProperties );
		}
		#endregion

		#region LoadFillRect
		public static void LoadFillRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_StretchInfoProperties parentStretchInfoProperties = Get<CT_StretchInfoProperties>( pm, false );

			if ( null == parentStretchInfoProperties )
				return;

			// Assigned to FillRect; the rectangle itself is not pushed.
			CT_RelativeRect relativeRectToFill = DMLUtils.Read_CT_RelativeRect( pm );

			parentStretchInfoProperties.FillRect = relativeRectToFill;
		}
		#endregion

		#region LoadFgClr
		public static void LoadFgClr( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PatternFillProperties parentPatternFillProperties = Get<CT_PatternFillProperties>( pm, false );

			if ( null == parentPatternFillProperties )
				return;

			// An empty color is attached as the pattern's foreground and pushed, so any value it
			// gets must come from handlers that run after this one.
			CT_Color_DML foregroundColor = new CT_Color_DML();

			parentPatternFillProperties.FgClr = foregroundColor;
			Push( pm, foregroundColor );
		}
		#endregion

		#region LoadBgClr
		public static void LoadBgClr( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PatternFillProperties parentPatternFillProperties = Get<CT_PatternFillProperties>( pm, false );

			if ( null == parentPatternFillProperties )
				return;

			// Same as the foreground color, but stored as BgClr.
			CT_Color_DML backgroundColor = new CT_Color_DML();

			parentPatternFillProperties.BgClr = backgroundColor;
			Push( pm, backgroundColor );
		}
		#endregion

		#region LoadClrFrom
		public static void LoadClrFrom( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			// No handler in this group creates a CT_ColorChangeEffect; this one has effect only
			// when such an effect has already been pushed.
			CT_ColorChangeEffect parentColorChangeEffect = Get<CT_ColorChangeEffect>( pm, false );

			if ( null == parentColorChangeEffect )
				return;

			// Starts empty and is pushed so later handlers can fill in the source color.
			CT_Color_DML colorFrom = new CT_Color_DML();

			parentColorChangeEffect.ClrFrom = colorFrom;
			Push( pm, colorFrom );
		}
		#endregion

		#region LoadClrTo
		public static void LoadClrTo( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_ColorChangeEffect parentColorChangeEffect = Get<CT_ColorChangeEffect>( pm, false );

			if ( null == parentColorChangeEffect )
				return;

			// Starts empty and is pushed so later handlers can fill in the target color.
			CT_Color_DML colorTo = new CT_Color_DML();

			parentColorChangeEffect.ClrTo = colorTo;
			Push( pm, colorTo );
		}
		#endregion

		#region LoadTab
		public static void LoadTab( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_TextTabStopList parentTextTabStopList = Get<CT_TextTabStopList>( pm, false );

			if ( null == parentTextTabStopList )
				return;

			int?					position;
			ST_TextTabAlignType?	alignType;

			// Position and alignment are parsed from the element's attributes and may each be
			// null.
			CT_TextTabStop.Read( partManager, out position, out alignType );

			CT_TextTabStop textTapStop = new CT_TextTabStop()
											{
												Algn = alignType,
												Pos  = position
											};

			// Appends to the existing Tab list of the enclosing tab-stop list, which therefore has
			// to be non-null; the stop is not pushed.
			parentTextTabStopList.Tab.Add( textTapStop );
		}
		#endregion

		#region LoadLn
		public static void LoadLn( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			// Only text run properties and shape properties may own a line here.
			Type[] parentSupportedTypes		= new Type[] { typeof( CT_TextCharacterProperties_DML )
									, typeof( CT_ShapeProperties_DML ) };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			// The line is built whole by CT_LineProperties_DML.Read and then pushed, so the fill
			// handlers above that accept CT_LineProperties_DML can attach a fill to it.
			CT_LineProperties_DML linePropertiesDML = CT_LineProperties_DML.Read( pm );

			parent.SetProperty( ElementPropertyIds.Ln, linePropertiesDML );
			Push( pm, linePropertiesDML );
		}
		#endregion

		#region LoadEffectLst
		public static void LoadEffectLst( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			// Same two parent kinds as the line handler.
			Type[] parentSupportedTypes		= new Type[] { typeof( CT_TextCharacterProperties_DML )
									, typeof( CT_ShapeProperties_DML ) };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, parentSupportedTypes, false );

			if ( null == parent )
				return;

			// An empty effect list is attached under EffectLst and pushed, so nested elements can
			// attach to it.
			CT_EffectList effectList = new CT_EffectList();

			parent.SetProperty( ElementPropertyIds.EffectLst, effectList );
			Push( pm, effectList );
		}
		#endregion
	}
}
