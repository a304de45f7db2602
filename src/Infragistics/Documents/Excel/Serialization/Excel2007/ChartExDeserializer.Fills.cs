 /*
  * Builds the DrawingML fill, line, effect and text-decoration objects of a chart part as their
  * elements are loaded, with one static loader per element kind. Each loader casts the incoming
  * part manager and then creates the element's object or reads it from the part. Top-level fills,
  * lines and effects are offered to an owner found by
  * SerializationUtils.GetISupportSetPropertyImpl, keyed by an ElementPropertyIds value. Nested
  * pieces look up their owner by type with Get<T> and are dropped when none is found. Loaders
  * whose object can own children Push it so later loaders can find it, so a parent's loader must
  * run before its children's: LoadGradFill, then LoadGsLst, then LoadGs.
  */
 using System;
using System.Collections.Generic;
using System.Xml.XPath;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
  internal partial class ChartExDeserializer
  {
    #region LoadSolidFill

    /// <summary>
    /// Creates an empty solid fill and offers it under SolidFill to an ISupportSetProperty owner
    /// found by the helper, with the listed types passed to be skipped.
    /// </summary>
    public static void LoadSolidFill(XmlPartManagerBase partManager)
    {
      // Solid, gradient and pattern fills share these six skipped types; blip and group fills use
      // the same list without CT_LineProperties_DML.
      Type[] sendersToSkip = new Type[] {
                typeof(CT_FillEffect),
                typeof(CT_FillOverlayEffect),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_LineProperties_DML),
                typeof(CT_TextUnderlineFillGroupWrapper),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_SolidColorFillProperties thisClassInfo = new CT_SolidColorFillProperties();

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);
      // A null implementor means no owner took the fill; it is still pushed below, so child
      // loaders have an object to attach to even though it is not attached anywhere.
      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.SolidFill, thisClassInfo);

      Push(thePartManager, thisClassInfo);

    }

    #endregion LoadSolidFill

    #region LoadGradFill

    /// <summary>
    /// Reads the flip and rotWithShape values through out parameters, builds the gradient from
    /// them, offers it under GradFill and pushes it. LoadGsLst, LoadLin, LoadPath and LoadTileRect
    /// all look up this pushed CT_GradientFillProperties.
    /// </summary>
    public static void LoadGradFill(XmlPartManagerBase partManager)
    {
      Type[] sendersToSkip = new Type[] {
                typeof(CT_FillEffect),
                typeof(CT_FillOverlayEffect),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_LineProperties_DML),
                typeof(CT_TextUnderlineFillGroupWrapper),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      ST_TileFlipMode? flip;
      bool? rotWithShape;


      CT_GradientFillProperties.Read(thePartManager, out flip, out rotWithShape);

      CT_GradientFillProperties thisClassInfo = new CT_GradientFillProperties
      {
        Flip = flip,
        RotWithShape = rotWithShape,
      };

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);
      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.GradFill, thisClassInfo);

      // Without this push the stop-list, shade and tile-rectangle loaders could not find this
      // gradient and would return without storing anything.
      Push(thePartManager, thisClassInfo);


    }

    #endregion LoadGradFill

    #region LoadBlipFill

    /// <summary>
    /// The whole blip object comes from CT_BlipFillProperties_DML.Read instead of being assembled
    /// here. It is pushed so LoadSrcRect, LoadTile and LoadStretch can attach to it.
    /// </summary>
    public static void LoadBlipFill(XmlPartManagerBase partManager)
    {
      // CT_LineProperties_DML is absent from this list, unlike the solid, gradient and pattern
      // lists, so it is not among the types passed to be skipped.
      Type[] sendersToSkip = new Type[] {
                typeof(CT_FillEffect),
                typeof(CT_FillOverlayEffect),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_TextUnderlineFillGroupWrapper),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_BlipFillProperties_DML thisClassInfo = CT_BlipFillProperties_DML.Read(thePartManager);

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);

      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.BlipFill, thisClassInfo);

      Push(thePartManager, thisClassInfo);


    }

    #endregion LoadBlipFill

    #region LoadPattFill

    /// <summary>
    /// Reads the preset pattern value, stores it on a new pattern fill, offers that fill under
    /// PattFill and pushes it, so LoadFgClr and LoadBgClr can find it.
    /// </summary>
    public static void LoadPattFill(XmlPartManagerBase partManager)
    {
      Type[] sendersToSkip = new Type[] {
                typeof(CT_FillEffect),
                typeof(CT_FillOverlayEffect),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_LineProperties_DML),
                typeof(CT_TextUnderlineFillGroupWrapper),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      ST_PresetPatternVal? prst;


      CT_PatternFillProperties.Read(thePartManager, out prst);

      CT_PatternFillProperties thisClassInfo = new CT_PatternFillProperties
      {
        Prst = prst,
      };

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);

      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.PattFill, thisClassInfo);

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadPattFill

    #region LoadGrpFill

    /// <summary>
    /// An empty group fill carries no attributes. It is offered under GrpFill with the same skip
    /// list as blip fills and pushed.
    /// </summary>
    public static void LoadGrpFill(XmlPartManagerBase partManager)
    {
      Type[] sendersToSkip = new Type[] {
                typeof(CT_FillEffect),
                typeof(CT_FillOverlayEffect),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_TextUnderlineFillGroupWrapper),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_GroupFillProperties thisClassInfo = new CT_GroupFillProperties();

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);

      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.GrpFill, thisClassInfo);

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadGrpFill

    #region LoadGsLst

    public static void LoadGsLst(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      // The stop list starts with an empty, non-null Gs list, because LoadGs appends to it without
      // a null check.
      CT_GradientStopList thisClassInfo = new CT_GradientStopList { Gs = new List<CT_GradientStop>() };

      CT_GradientFillProperties listHolder = Get<CT_GradientFillProperties>(thePartManager, true);
      // With no gradient found the method returns before Push, so stops read afterwards have no
      // list from this element to go into.
      if (null == listHolder)
        return;

      // The gradient and the pushed list share one List<CT_GradientStop> reference. Each stop
      // LoadGs adds to the list's Gs therefore also appears in the gradient's GsLst.
      listHolder.GsLst = thisClassInfo.Gs;

      Push(thePartManager, thisClassInfo);

    }

    #endregion LoadGsLst

    #region LoadLin

    /// <summary>
    /// Reads the angle and scaled flag and stores them as the gradient's linear shade. The values
    /// are parsed before the owner lookup, so when no gradient is found they are read and then
    /// discarded.
    /// </summary>
    public static void LoadLin(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      int? ang;
      bool? scaled;
      CT_LinearShadeProperties.Read(thePartManager, out ang, out scaled);

      CT_LinearShadeProperties thisClassInfo = new CT_LinearShadeProperties
      {
        Ang = ang,
        Scaled = scaled,
      };

      CT_GradientFillProperties listHolder = Get<CT_GradientFillProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      // Group is dereferenced directly, so the gradient's Group must already exist. Nothing is
      // pushed because no loader here looks up CT_LinearShadeProperties.
      listHolder.Group.Lin = thisClassInfo;
    }

    #endregion LoadLin

    #region LoadPath

    /// <summary>
    /// Unlike LoadLin, the owner is looked up first, so the path attribute is not read at all when
    /// there is no gradient.
    /// </summary>
    public static void LoadPath(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_GradientFillProperties listHolder = Get<CT_GradientFillProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      ST_PathShadeType? path;
      CT_PathShadeProperties.Read(thePartManager, out path);
      CT_PathShadeProperties thisClassInfo = new CT_PathShadeProperties
      {
        Path = path,
      };

      listHolder.Group.Path = thisClassInfo;

      // Pushed so LoadFillToRect can find this path shade and set its FillToRect.
      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadPath

    #region LoadTileRect
    /// <summary>
    /// Reads the relative rectangle and sets it directly on the gradient, not on its Group. Nothing
    /// is pushed because the rectangle has no child loader.
    /// </summary>
    public static void LoadTileRect(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_RelativeRect thisClassInfo = DMLUtils.Read_CT_RelativeRect(thePartManager);

      CT_GradientFillProperties listHolder = Get<CT_GradientFillProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      listHolder.TileRect = thisClassInfo;
    }
    #endregion LoadTileRect

    #region LoadGs

    /// <summary>
    /// Reads the stop position and appends the stop to the list pushed by LoadGsLst.
    /// </summary>
    public static void LoadGs(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      ST_PositiveFixedPercentage pos;
      CT_GradientStop.Read(thePartManager, out pos);

      CT_GradientStop thisClassInfo = new CT_GradientStop
      {
        Pos = pos,
      };

      CT_GradientStopList listHolder = Get<CT_GradientStopList>(thePartManager, true);
      if (null == listHolder)
        return;

      // Stops keep the order of the calls: for two stops, the first one read lands at Gs[0] and
      // the second at Gs[1].
      listHolder.Gs.Add(thisClassInfo);

      // Pushed so later loaders can find this stop as their owner.
      Push(thePartManager, thisClassInfo);

    }

    #endregion LoadGs

    #region LoadFillToRect
    /// <summary>
    /// Attaches the rectangle to the path shade pushed by LoadPath. The rectangle is read before
    /// the lookup and discarded when no path shade is found.
    /// </summary>
    public static void LoadFillToRect(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_RelativeRect thisClassInfo = DMLUtils.Read_CT_RelativeRect(thePartManager);

      CT_PathShadeProperties listHolder = Get<CT_PathShadeProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      listHolder.FillToRect = thisClassInfo;

    }
    #endregion LoadFillToRect

    #region LoadSrcRect

    /// <summary>
    /// Sets the blip fill's source rectangle, read with the same DMLUtils helper used for the tile
    /// and fill rectangles.
    /// </summary>
    public static void LoadSrcRect(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_RelativeRect thisClassInfo = DMLUtils.Read_CT_RelativeRect(thePartManager);

      CT_BlipFillProperties_DML listHolder = Get<CT_BlipFillProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      listHolder.SrcRect = thisClassInfo;
    }

    #endregion LoadSrcRect

    #region LoadTile
    /// <summary>
    /// Stores tile settings in the blip's Group, the same group whose Stretch member LoadStretch
    /// sets.
    /// </summary>
    public static void LoadTile(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_TileInfoProperties thisClassInfo = DMLUtils.Read_CT_TileInfoProperties(thePartManager);

      CT_BlipFillProperties_DML listHolder = Get<CT_BlipFillProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      listHolder.Group.Tile = thisClassInfo;
    }
    #endregion LoadTile

    #region LoadStretch

    /// <summary>
    /// The owner is found first, then an empty stretch object goes into the blip's Group and is
    /// pushed, so LoadFillRect can set its FillRect.
    /// </summary>
    public static void LoadStretch(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_BlipFillProperties_DML listHolder = Get<CT_BlipFillProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_StretchInfoProperties thisClassInfo = new CT_StretchInfoProperties();
      listHolder.Group.Stretch = thisClassInfo;
      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadStretch

    #region LoadFillRect
    /// <summary>
    /// Needs the stretch object pushed by LoadStretch. The rectangle is read only after the owner
    /// has been found.
    /// </summary>
    public static void LoadFillRect(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_StretchInfoProperties listHolder = Get<CT_StretchInfoProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_RelativeRect thisClassInfo = DMLUtils.Read_CT_RelativeRect(thePartManager);
      listHolder.FillRect = thisClassInfo;
    }
    #endregion LoadFillRect

    #region LoadFgClr

    /// <summary>
    /// Creates an empty color object as the pattern's foreground and pushes it, so loaders for the
    /// color content that follows can fill it in.
    /// </summary>
    public static void LoadFgClr(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_Color_DML thisClassInfo = new CT_Color_DML();

      CT_PatternFillProperties listHolder = Get<CT_PatternFillProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      listHolder.FgClr = thisClassInfo;

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadFgClr

    #region LoadBgClr

    /// <summary>
    /// Same as LoadFgClr but for the background color, with the owner looked up before the color
    /// object is created.
    /// </summary>
    public static void LoadBgClr(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_PatternFillProperties listHolder = Get<CT_PatternFillProperties>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_Color_DML thisClassInfo = new CT_Color_DML();

      listHolder.BgClr = thisClassInfo;

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadBgClr

    #region LoadClrFrom

    /// <summary>
    /// Sets the source color of a CT_ColorChangeEffect found by Get, then pushes the empty color so
    /// its content can be loaded into it.
    /// </summary>
    public static void LoadClrFrom(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_ColorChangeEffect listHolder = Get<CT_ColorChangeEffect>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_Color_DML thisClassInfo = new CT_Color_DML();

      listHolder.ClrFrom = thisClassInfo;

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadClrFrom

    #region LoadClrTo

    /// <summary>
    /// Mirrors LoadClrFrom for the target color of the same effect.
    /// </summary>
    public static void LoadClrTo(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_ColorChangeEffect listHolder = Get<CT_ColorChangeEffect>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_Color_DML thisClassInfo = new CT_Color_DML();

      listHolder.ClrTo = thisClassInfo;

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadClrTo

    #region LoadTab

    /// <summary>
    /// Appends a tab stop with its position and alignment to the tab stop list found by Get.
    /// Nothing is read when no list is found.
    /// </summary>
    public static void LoadTab(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_TextTabStopList listHolder = Get<CT_TextTabStopList>(thePartManager, true);
      if (null == listHolder)
        return;

      int? pos;
      ST_TextTabAlignType? algn;
      CT_TextTabStop.Read(thePartManager, out pos, out algn);

      CT_TextTabStop thisClassInfo = new CT_TextTabStop
      {
        Algn = algn,
        Pos = pos,
      };

      // Tab is used without a null check, so the list object must already hold its Tab list.
      listHolder.Tab.Add(thisClassInfo);
    }

    #endregion LoadTab

    #region LoadLn

    /// <summary>
    /// A line uses a shorter skip list than fills, holding only the text character and shape
    /// property types. The object comes from CT_LineProperties_DML.Read and is pushed so nested
    /// fill loaders can attach to it.
    /// </summary>
    public static void LoadLn(XmlPartManagerBase partManager)
    {
      Type[] sendersToSkip = new Type[] {
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_LineProperties_DML thisClassInfo = CT_LineProperties_DML.Read(thePartManager);

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);
      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.Ln, thisClassInfo);

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadLn

    #region LoadEffectLst

    /// <summary>
    /// Creates an empty effect list, offers it under EffectLst and pushes it, so effect entries
    /// loaded afterwards have an owner.
    /// </summary>
    public static void LoadEffectLst(XmlPartManagerBase partManager)
    {
      Type[] sendersToSkip = new Type[] {
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_EffectList thisClassInfo = new CT_EffectList();

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);
      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.EffectLst, thisClassInfo);

      Push(thePartManager, thisClassInfo);

    }

    #endregion LoadEffectLst

    #region LoadEffectDag

    /// <summary>
    /// The effect container is read from the base part manager, not the cast one, then offered
    /// under EffectDag and pushed.
    /// </summary>
    public static void LoadEffectDag(XmlPartManagerBase partManager)
    {
      Type[] sendersToSkip = new Type[] {
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_ShapeProperties_DML), };

      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;
      CT_EffectContainer thisClassInfo = CT_EffectContainer.Read(partManager);

      ISupportSetProperty implementor = SerializationUtils.GetISupportSetPropertyImpl(thePartManager, sendersToSkip, false);
      if (implementor != null)
        implementor.SetProperty(ElementPropertyIds.EffectDag, thisClassInfo);

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadEffectDag

    #region LoadHighlight

    /// <summary>
    /// Creates an empty highlight color on the text character properties and pushes it for its
    /// color content.
    /// </summary>
    public static void LoadHighlight(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_TextCharacterProperties_DML listHolder = Get<CT_TextCharacterProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_Color_DML thisClassInfo = new CT_Color_DML();

      listHolder.Highlight = thisClassInfo;

      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadHighlight

    #region LoadULnTx

    /// <summary>
    /// Places an empty CT_TextUnderlineLineFollowText in Group_TextLine.ULnTx. Nothing is pushed
    /// because no data is set on it here.
    /// </summary>
    public static void LoadULnTx(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_TextCharacterProperties_DML listHolder = Get<CT_TextCharacterProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_TextUnderlineLineFollowText thisClassInfo = new CT_TextUnderlineLineFollowText();

      listHolder.Group_TextLine.ULnTx = thisClassInfo;
    }

    #endregion LoadULnTx

    #region LoadULn

    /// <summary>
    /// Reads full line properties as LoadLn does, but stores them as the text underline line in
    /// Group_TextLine, next to the ULnTx member that LoadULnTx sets.
    /// </summary>
    public static void LoadULn(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_TextCharacterProperties_DML listHolder = Get<CT_TextCharacterProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_LineProperties_DML thisClassInfo = CT_LineProperties_DML.Read(thePartManager); ;

      listHolder.Group_TextLine.ULn = thisClassInfo;

      // Pushed so fills nested in the underline line can attach to it through the helper lookups.
      Push(thePartManager, thisClassInfo);
    }

    #endregion LoadULn

    #region LoadUFillTx

    /// <summary>
    /// Places an empty CT_TextUnderlineFillFollowText in Group_TextFill.UFillTx and, like
    /// LoadULnTx, does not push it.
    /// </summary>
    public static void LoadUFillTx(XmlPartManagerBase partManager)
    {
      ObjectModelChartExPartManager thePartManager = partManager as ObjectModelChartExPartManager;

      CT_TextCharacterProperties_DML listHolder = Get<CT_TextCharacterProperties_DML>(thePartManager, true);
      if (null == listHolder)
        return;

      CT_TextUnderlineFillFollowText thisClassInfo = new CT_TextUnderlineFillFollowText();

      listHolder.Group_TextFill.UFillTx = thisClassInfo;
    }

    #endregion LoadUFillTx

  }
}
