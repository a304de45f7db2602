using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using IgnoreChildrenMarker = Infragistics.Documents.OfficeOpenXml.Core.IgnoreChildrenMarker;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
  internal static partial class DrawingPartManagerHelpers
  {
    #region helpers

    /// <summary>
    /// Owners are tried in a fixed order: color, then solid fill, then style matrix reference, then
    /// font reference. The first one found takes the color. When none is on the stack, the color is
    /// pushed but not attached anywhere.
    /// </summary>
    private static void ApplyColoChoiceToCurrent(XmlPartManagerBase partManager, EG_ColorChoice colorChoice)
    {
      // Every lookup here goes through Get<T> rather than Current, unlike the two fill helpers
      // below. The callers push the new color before calling this method, so the owner is no
      // longer on top of the stack and a check of Current alone would miss it.
      CT_Color currentColor = partManager.ContextStack.Get<CT_Color>();
      if (currentColor != null)
      {
        // The owner holds a single color choice, so a second color element under the same owner
        // replaces the first one rather than adding to it.
        currentColor.Value = colorChoice;
        return;
      }
      CT_SolidFillProperties currentSolidFill = partManager.ContextStack.Get<CT_SolidFillProperties>();
      if (currentSolidFill != null)
      {
        // A solid fill receives its color through Value. SaveSolidFillElement later writes that
        // Value as the only child of solidFill.
        currentSolidFill.Value = colorChoice;
        return;
      }
      CT_StyleMatrixReference currentStyleMatrixReference = partManager.ContextStack.Get<CT_StyleMatrixReference>();
      if (currentStyleMatrixReference != null)
      {
        // Style matrix references store the color in Color rather than Value. It is read back by
        // SaveLnRefElement, SaveFillRefElement and SaveEffectRefElement when the style is written.
        currentStyleMatrixReference.Color = colorChoice;
        return;
      }
      CT_FontReference currentFontReference = partManager.ContextStack.Get<CT_FontReference>();
      if (currentFontReference != null)
      {
        // A font reference takes its color the same way, and SaveFontRefElement writes it as the
        // child of fontRef when it is not null.
        currentFontReference.Color = colorChoice;
        return;
      }
    }

    /// <summary>
    /// Only the top of the stack (Current) is examined, not the nearest ancestor. The fill is
    /// therefore attached only when its direct parent is a line, shape-properties or text-character
    /// object, and otherwise it is dropped.
    /// </summary>
    private static void ApplyFillOrLineFillProperties<T>(XmlPartManagerBase partManager, T fillProperties)
      where T : IEG_FillProperties, IEG_LineFillProperties
    {
      // The generic constraint lets one object be stored both in a line's Fill, which takes
      // line-fill types, and in a shape or text Fill, which take fill types, without a cast. Only
      // noFill and solidFill meet both constraints, and they are the only callers.
      CT_LineProperties currentLineProperties = partManager.ContextStack.Current as CT_LineProperties;
      if (currentLineProperties != null)
      {
        currentLineProperties.Fill = fillProperties;
        return;
      }
      // Because only Current is compared, a solidFill nested in ln lands on the line, while a
      // solidFill directly in spPr lands on the shape properties, even though that spPr is also on
      // the stack below the line.
      CT_ShapePropertiesBase currentShapeProperties = partManager.ContextStack.Current as CT_ShapePropertiesBase;
      if (currentShapeProperties != null)
      {
        currentShapeProperties.Fill = fillProperties;
        return;
      }
      // This branch covers fills placed directly inside rPr or defRPr, whose character properties
      // objects are pushed by LoadRPrElement and LoadDefRPrElement just before their children are
      // read.
      CT_TextCharacterProperties currentTextCharacterProperties = partManager.ContextStack.Current as CT_TextCharacterProperties;
      if (currentTextCharacterProperties != null)
      {
        currentTextCharacterProperties.Fill = fillProperties;
        return;
      }
    }

    /// <summary>
    /// Only a shape-properties object on top of the stack receives the fill. Under any other parent
    /// the fill object is still pushed by the caller but is left unattached.
    /// </summary>
    private static void ApplyFillProperties<T>(XmlPartManagerBase partManager, T fillProperties)
      where T : IEG_FillProperties
    {
      // Blip fills outside a picture and group fills come through here. Unlike solid fills and no
      // fills, they are not accepted on a line or on text character properties.
      CT_ShapePropertiesBase currentShapeProperties = partManager.ContextStack.Current as CT_ShapePropertiesBase;
      if (currentShapeProperties != null)
      {
        currentShapeProperties.Fill = fillProperties;
        return;
      }
    }

    #endregion // helpers

    #region callbacks
    #region read

    /// <summary>
    /// Without a preset geometry on the stack the element is skipped and nothing is pushed, so its
    /// guide children find no list and are skipped as well.
    /// </summary>
    private static void LoadAvLstElement(XmlPartManagerBase partManager)
    {
      CT_PresetGeometry2D currentPresetGeometry = partManager.ContextStack.Get<CT_PresetGeometry2D>();
      if (currentPresetGeometry == null)
      {
        return;
      }

      {
        // no attributes
      }

      // A new guide list replaces any earlier AvLst on the same geometry. Each gd child then
      // appends to it through LoadGdElement, keeping their document order.
      CT_GeomGuideList v = new CT_GeomGuideList();
      currentPresetGeometry.AvLst = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadAlphaElement(XmlPartManagerBase partManager)
    {
      // Get<EG_ColorChoice> finds the color pushed by LoadSrgbClrElement, LoadSchemeClrElement,
      // LoadSysClrElement or LoadPrstClrElement. With no color on the stack the method returns
      // before reading, so the value of a stray alpha element is never read.
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      // Alpha takes a positive fixed percentage, while alphaMod below takes a positive percentage
      // and alphaOff a signed fixed percentage. Each local matches the out parameter type of its
      // reader and the Value type of its transform class.
      ST_PositiveFixedPercentage @val; // REQUIRED
      DrawingMLMain.ReadAlphaElement(partManager, out @val);

      // Transforms are appended in the order they are read, and the save side writes them back in
      // that same order.
      currentColorChoice.ColorTransforms.Add(new ColorTransform_Alpha()
      {
        Value = @val,
      });
    }

    private static void LoadAlphaModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_PositivePercentage @val; // REQUIRED
      DrawingMLMain.ReadAlphaModElement(partManager, out @val);

      // Nothing is pushed for a color transform, because a transform has no child elements that
      // would need an owner on the stack. This holds for every transform callback in this file.
      currentColorChoice.ColorTransforms.Add(new ColorTransform_AlphaMod()
      {
        Value = @val,
      });
    }

    private static void LoadAlphaOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_FixedPercentage @val; // REQUIRED
      DrawingMLMain.ReadAlphaOffElement(partManager, out @val);

      // AlphaOff is added after any transforms already on the color, so for a color read as lumMod
      // then alphaOff the list holds those two transforms in that order.
      currentColorChoice.ColorTransforms.Add(new ColorTransform_AlphaOff()
      {
        Value = @val,
      });
    }

    private static void LoadBlipElement(XmlPartManagerBase partManager)
    {
      // The blip attaches to the blip fill found on the stack, whether that fill was created for a
      // picture or as a shape fill by LoadBlipFillElement.
      CT_BlipFillProperties currentBlipFillProperties = partManager.ContextStack.Get<CT_BlipFillProperties>();
      if (currentBlipFillProperties == null)
      {
        return;
      }

      string embed;
      string link;
      ST_BlipCompression? cstate;
      // The blip is read in its blip-fill form, and the compression state is taken from the
      // reader's nullable result.
      DrawingMLMain.ReadBlipElement(partManager, out embed, out link, out cstate,
        isForCT_BlipFillProperties: true);

      // Embed and Link are stored exactly as read. They are relationship ids and are not resolved
      // to image data by this callback.
      CT_Blip blip = new CT_Blip()
        {
          Embed = embed,
          Link = link,
          CState = cstate,
        };
      currentBlipFillProperties.Blip = blip;
      // Pushing the blip gives any child elements of blip an owner above the blip fill on the
      // stack.
      partManager.ContextStack.Push(blip);
    }

    private static void LoadBlipFillElement(XmlPartManagerBase partManager)
    {
      // Inside a picture, blipFill is read with the drawing-properties namespace reader and stored
      // as the picture's BlipFill. Anywhere else it is read with the main DrawingML reader and
      // treated as a generic fill.
      CT_Picture currentPicture = partManager.ContextStack.Get<CT_Picture>();
      // The picture check comes first, so any picture found by Get<CT_Picture> takes the blip
      // fill, even when other fill owners were pushed after the picture.
      if (currentPicture != null)
      {
        uint? dpi;
        bool? rotWithShape;
        // Dpi and rotWithShape are nullable, so an attribute that is missing stays null instead of
        // becoming zero or false.
        partManager.DocumentManager.DrawingPropertiesNamespace.ReadBlipFillElement(partManager, out dpi, out rotWithShape);
        
        var blipFillProperties = new CT_BlipFillProperties()
        {
          Dpi = dpi,
          RotWithShape = rotWithShape,
        };
        // A picture has a single BlipFill, so a second blipFill under the same picture replaces
        // the first.
        currentPicture.BlipFill = blipFillProperties;
        // Pushing the fill lets blip, srcRect and stretch find it through
        // Get<CT_BlipFillProperties>.
        partManager.ContextStack.Push(blipFillProperties);
        return;
      }

      {
        uint? dpi;
        bool? rotWithShape;
        // The main DrawingML reader is used here, matching the DrawingMLMain writer that
        // SaveBlipFillElement chooses when isForCT_Picture is false.
        DrawingMLMain.ReadBlipFillElement(partManager, out dpi, out rotWithShape);

        CT_BlipFillProperties blipFillProperties = new CT_BlipFillProperties()
        {
          Dpi = dpi,
          RotWithShape = rotWithShape,
        };
        // The fill is pushed after the attach attempt whatever its outcome, so blip, srcRect and
        // stretch still have a blip fill to attach to.
        ApplyFillProperties(partManager, blipFillProperties);
        partManager.ContextStack.Push(blipFillProperties);
      }
    }

    private static void LoadBlueElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // All three blue transforms carry an ST_Percentage. The same read, skip and append pattern
      // repeats for the red, green, luminance and saturation transforms.
      DrawingMLMain.ReadBlueElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Blue()
      {
        Value = val,
      });
    }

    private static void LoadBlueModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // BlueMod reuses the percentage type of blue. Only the transform class differs, and that
      // class picks SaveBlueModElement through the visitor on save.
      DrawingMLMain.ReadBlueModElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_BlueMod()
      {
        Value = val,
      });
    }

    private static void LoadBlueOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // BlueOff is stored as its own transform class, so the visitor writes it back as blueOff and
      // not as blue or blueMod.
      DrawingMLMain.ReadBlueOffElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_BlueOff()
      {
        Value = val,
      });
    }

    private static void LoadBodyPrElement(XmlPartManagerBase partManager)
    {
      // Body properties attach only to a text body. LoadTxBodyElement pushes a text body only
      // under a shape, so bodyPr elsewhere is skipped.
      CT_TextBody currentTextBody = partManager.ContextStack.Get<CT_TextBody>();
      if (currentTextBody == null)
      {
        return;
      }

      int? rot;
      bool? paragraphSpacing;
      ST_TextVertOverflowType? vertOverflow;
      ST_TextHorzOverflowType? horzOverflow;
      ST_TextVerticalType? vert;
      ST_TextWrappingType? wrap;
      ST_Coordinate32? lInset;
      ST_Coordinate32? tInset;
      ST_Coordinate32? rInset;
      ST_Coordinate32? bInset;
      int? numCol;
      int? spcCol;
      bool? rtlCol;
      bool? fromWordArt;
      ST_TextAnchoringType? anchor;
      bool? anchorCtr;
      bool? forceAA;
      bool upright; // REQUIRED
      bool? compatLnSpc;
      // Only upright is reported as required. Every other body property stays nullable, so an
      // absent attribute can be told apart from its default.
      DrawingMLMain.ReadBodyPrElement(partManager, out rot, out paragraphSpacing, out vertOverflow, out horzOverflow, out vert,
        out wrap, out lInset, out tInset, out rInset, out bInset, out numCol, out spcCol, out rtlCol, out fromWordArt,
        out anchor, out anchorCtr, out forceAA, out upright, out compatLnSpc);

      // The alias refers to the same object. The new properties object replaces any earlier
      // BodyProperties on this body.
      CT_TextBody textBody = currentTextBody;
      textBody.BodyProperties = new CT_TextBodyProperties()
      {
        Rotation = rot,
        ParagraphSpacing = paragraphSpacing,
        TextVerticalOverflow = vertOverflow,
        TextHorizontalOverflow = horzOverflow,
        VerticalText = vert,
        TextWrappingType = wrap,
        LeftInset = lInset,
        TopInset = tInset,
        RightInset = rInset,
        BottomInset = bInset,
        NumberOfColumns = numCol,
        SpaceBetweenColumns = spcCol,
        ColumnsRightToLeft = rtlCol,
        FromWordArt = fromWordArt,
        Anchor = anchor,
        AnchorCenter = anchorCtr,
        ForceAntiAlias = forceAA,
        TextUpright = upright,
        CompatibleLineSpacing = compatLnSpc,
      };

      // The pushed object is the same instance just stored, so children of bodyPr find it on top
      // of the stack while bodyPr is being read.
      partManager.ContextStack.Push(currentTextBody.BodyProperties);
    }

    private static void LoadChartElement(XmlPartManagerBase partManager)
    {
      CT_GraphicalObjectData currentGraphicalObjectData = partManager.ContextStack.Get<CT_GraphicalObjectData>();
      if (currentGraphicalObjectData == null)
      {
        return;
      }

      string id; // REQUIRED
      // Only the relationship id is kept. The chart content itself is not read by this callback.
      DrawingMLChart.ReadChartElement(partManager, out id);

      // A chart reference is stored under the strict chart element name by default. When the
      // enclosing graphicData uri marks chartex content, it is stored under the chartex chart name
      // instead, so that SaveGraphicDataContent picks the matching writer.
      string prefix = "http://purl.oclc.org/ooxml/drawingml/chart/chart";
      // The uri was stored by LoadGraphicDataElement on the enclosing graphicData, so this
      // comparison depends on graphicData having been loaded first.
      if (currentGraphicalObjectData.Uri == "http://schemas.microsoft.com/office/drawing/2014/chartex")
      {
        prefix = "http://schemas.microsoft.com/office/drawing/2014/chartex/chart";
      }

      // Each item is appended as a key and object pair. SaveGraphicDataContent later reads Item1
      // as the key and Item2 as the object, so a CT_RelId stored under the chartex key with Id set
      // is written back through DrawingMLChart2014.
      currentGraphicalObjectData.ContentByStrictElementName.Add(Tuple.Create(prefix, (object)new CT_RelId()
      {
        Id = id,
      }));
    }

    private static void LoadChartElementEx(XmlPartManagerBase partManager)
    {
      CT_GraphicalObjectData currentGraphicalObjectData = partManager.ContextStack.Get<CT_GraphicalObjectData>();
      if (currentGraphicalObjectData == null)
      {
        return;
      }

      string id; // REQUIRED
      // The chartex reader is used here, while LoadChartElement reads the standard chart element
      // with DrawingMLChart.
      DrawingMLChart2014.ReadChartElement(partManager, out id);

      // The chartex element is always stored under the chartex chart key, which
      // SaveGraphicDataContent matches to select DrawingMLChart2014.
      currentGraphicalObjectData.ContentByStrictElementName.Add(Tuple.Create("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", (object)new CT_RelId()
      {
        Id = id,
      }));
    }

    private static void LoadChExtElement(XmlPartManagerBase partManager)
    {
      // Child extents exist only on a group transform, which LoadXfrmElement creates when the xfrm
      // sits under group shape properties.
      CT_GroupTransform2D currentGroupTransform2D = partManager.ContextStack.Get<CT_GroupTransform2D>();
      if (currentGroupTransform2D == null)
      {
        return;
      }

      ST_PositiveCoordinate cX; // REQUIRED
      ST_PositiveCoordinate cY; // REQUIRED
      DrawingMLMain.ReadChExtElement(partManager, out cX, out cY);

      CT_PositiveSize2D v = new CT_PositiveSize2D()
      {
        CX = cX,
        CY = cY,
      };
      // A group transform holds one ChildExtents, so a repeated chExt replaces the earlier one.
      // SaveXfrmElement writes it last, after chOff.
      currentGroupTransform2D.ChildExtents = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadChOffElement(XmlPartManagerBase partManager)
    {
      // Like chExt, chOff needs a group transform on the stack, and without one its x and y are
      // not read.
      CT_GroupTransform2D currentGroupTransform2D = partManager.ContextStack.Get<CT_GroupTransform2D>();
      if (currentGroupTransform2D == null)
      {
        return;
      }

      ST_Coordinate x; // REQUIRED
      ST_Coordinate y; // REQUIRED
      DrawingMLMain.ReadChOffElement(partManager, out x, out y);

      CT_Point2D v = new CT_Point2D()
      {
        X = x,
        Y = y,
      };
      // ChildOffset is written back by the group overload of SaveXfrmElement, after off and ext
      // and before chExt.
      currentGroupTransform2D.ChildOffset = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCNvCxnSpPrElement(XmlPartManagerBase partManager)
    {
      CT_ConnectorNonVisual currentConnectorNonVisual = partManager.ContextStack.Get<CT_ConnectorNonVisual>();
      if (currentConnectorNonVisual == null)
      {
        return;
      }

      {
        // no attributes
      }

      // This object receives the connector's locks and its start and end connections through
      // LoadCxnSpLocksElement, LoadStCxnElement and LoadEndCxnElement.
      CT_NonVisualConnectorProperties v = new CT_NonVisualConnectorProperties();
      currentConnectorNonVisual.CNvCxnSpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCNvGraphicFramePrElement(XmlPartManagerBase partManager)
    {
      CT_GraphicalObjectFrameNonVisual currentGraphicalObjectFrameNonVisual = partManager.ContextStack.Get<CT_GraphicalObjectFrameNonVisual>();
      if (currentGraphicalObjectFrameNonVisual == null)
      {
        return;
      }

      {
        // no attributes
      }

      // On save, SaveCNvGraphicFramePrElement writes the GraphicFrameLocks held here. On load,
      // graphicFrameLocks only reports support and sets nothing on this object.
      CT_NonVisualGraphicFrameProperties v = new CT_NonVisualGraphicFrameProperties();
      currentGraphicalObjectFrameNonVisual.CNvGraphicFramePr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCNvGrpSpPrElement(XmlPartManagerBase partManager)
    {
      CT_GroupShapeNonVisual currentGroupShapeNonVisual = partManager.ContextStack.Get<CT_GroupShapeNonVisual>();
      if (currentGroupShapeNonVisual == null)
      {
        return;
      }

      {
        // no attributes
      }

      // Group locks attach to this object through LoadGrpSpLocksElement, which looks it up by
      // type.
      CT_NonVisualGroupDrawingShapeProps v = new CT_NonVisualGroupDrawingShapeProps();
      currentGroupShapeNonVisual.CNvGrpSpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCNvPicPrElement(XmlPartManagerBase partManager)
    {
      CT_PictureNonVisual currentPictureNonVisual = partManager.ContextStack.Get<CT_PictureNonVisual>();
      if (currentPictureNonVisual == null)
      {
        return;
      }

      bool preferRelativeResize;
      // This element is registered under the drawing-properties namespace, so its single attribute
      // is read with that namespace's reader and not with DrawingMLMain.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadCNvPicPrElement(partManager, out preferRelativeResize);

      CT_NonVisualPictureProperties v = new CT_NonVisualPictureProperties()
      {
        PreferRelativeResize = preferRelativeResize,
      };
      currentPictureNonVisual.CNvPicPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCNvPrElement(XmlPartManagerBase partManager)
    {
      // A base type is looked up here, so any non-visual container deriving from it can take
      // cNvPr. The save side reads CNvPr from shape, picture, connector, frame and group
      // non-visual objects.
      CT_NonVisualBase currentNonVisualBase = partManager.ContextStack.Get<CT_NonVisualBase>();
      if (currentNonVisualBase == null)
      {
        return;
      }

      ST_DrawingElementId id; // REQUIRED
      string name; // REQUIRED
      string descr;
      bool hidden;
      string title;
      // Id and name are marked required. Descr and title can come back null, while hidden is a
      // plain bool and so is false when not set.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadCNvPrElement(partManager, out id, out name, out descr, out hidden, out title);

      CT_NonVisualDrawingProps v = new CT_NonVisualDrawingProps()
      {
        Id = id,
        Name = name,
        Descr = descr,
        Hidden = hidden,
        Title = title,
      };
      currentNonVisualBase.CNvPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCNvSpPrElement(XmlPartManagerBase partManager)
    {
      CT_ShapeNonVisual currentShapeNonVisual = partManager.ContextStack.Get<CT_ShapeNonVisual>();
      if (currentShapeNonVisual == null)
      {
        return;
      }

      bool txBox;
      // TxBox is a plain bool, so a missing attribute and an explicit false look the same in the
      // model.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadCNvSpPrElement(partManager, out txBox);

      CT_NonVisualDrawingShapeProps v = new CT_NonVisualDrawingShapeProps()
      {
        TxBox = txBox,
      };
      currentShapeNonVisual.CNvSpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadCxnSpElement(XmlPartManagerBase partManager)
    {
      // The shape is added only when an owner exists, but it is always pushed so that its children
      // still have a parent to attach to.
      IShapesOwner currentShapesOwner = partManager.ContextStack.Get<IShapesOwner>();

      string macro;
      bool fPublished;
      // Macro and fPublished are read and stored on the connector model even though the
      // connector's start tag on save does not take them from it.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadCxnSpElement(partManager, out macro, out fPublished);

      CT_Connector curShape = new CT_Connector()
      {
        Macro = macro,
        FPublished = fPublished,
      };
      if (currentShapesOwner != null)
      {
        // AddShape receives the document manager along with the shape, so the owner can work with
        // document-level state when it takes the shape.
        currentShapesOwner.AddShape(partManager.DocumentManager, curShape);
      }

      partManager.ContextStack.Push(curShape);
    }

    private static void LoadCompElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      {
        // no attributes
      }

      // Comp has no value and is stored only as a marker transform.
      currentColorChoice.ColorTransforms.Add(new ColorTransform_Comp());
    }

    private static void LoadCsElement(XmlPartManagerBase partManager)
    {
      CT_TextCharacterProperties currentTextCharacterProperties = partManager.ContextStack.Get<CT_TextCharacterProperties>();
      if (currentTextCharacterProperties == null)
      {
        return;
      }

      string typeface; // REQUIRED
      ST_Panose panose;
      sbyte? pitchFamily;
      sbyte? charset;
      // The isForCT_TextFont flag asks for the text-font form of the reader, which reports a
      // nullable charset. The ea and latin readers instead return a charset marked required.
      DrawingMLMain.ReadCsElement(partManager, out typeface, out panose, out pitchFamily, out charset,
        isForCT_TextFont: true);

      CT_TextFont cs = new CT_TextFont()
        {
          Typeface = typeface,
          Panose = panose,
          PitchFamily = pitchFamily,
          Charset = charset,
        };
      // A run's properties hold one complex-script font, so a repeated cs replaces the earlier
      // one.
      currentTextCharacterProperties.Cs = cs;
      partManager.ContextStack.Push(cs);
    }

    private static void LoadCxnSpLocksElement(XmlPartManagerBase partManager)
    {
      CT_NonVisualConnectorProperties currentNonVisualConnectorProperties = partManager.ContextStack.Get<CT_NonVisualConnectorProperties>();
      if (currentNonVisualConnectorProperties == null)
      {
        return;
      }

      bool noGrp;
      bool noSelect;
      bool noRot;
      bool noChangeAspect;
      bool noMove;
      bool noResize;
      bool noEditPoints;
      bool noAdjustHandles;
      bool noChangeArrowheads;
      bool noChangeShapeType;
      // All ten lock flags are plain bools, so the model cannot tell an absent attribute from one
      // set to false.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadCxnSpLocksElement(partManager, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize,
        out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType);

      CT_ConnectorLocking v = new CT_ConnectorLocking()
      {
        NoGrp = noGrp,
        NoSelect = noSelect,
        NoRot = noRot,
        NoChangeAspect = noChangeAspect,
        NoMove = noMove,
        NoResize = noResize,
        NoEditPoints = noEditPoints,
        NoAdjustHandles = noAdjustHandles,
        NoChangeArrowheads = noChangeArrowheads,
        NoChangeShapeType = noChangeShapeType,
      };
      currentNonVisualConnectorProperties.CxnSpLocks = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadEaElement(XmlPartManagerBase partManager)
    {
      CT_TextCharacterProperties currentTextCharacterProperties = partManager.ContextStack.Get<CT_TextCharacterProperties>();
      if (currentTextCharacterProperties == null)
      {
        return;
      }

      string typeface; // REQUIRED
      ST_Panose panose;
      sbyte? pitchFamily;
      sbyte charset; // REQUIRED
      // Charset is a plain sbyte here and widens to the nullable Charset of CT_TextFont, so an ea
      // font read by this method always carries a charset in the model.
      DrawingMLMain.ReadEaElement(partManager, out typeface, out panose, out pitchFamily, out charset);

      CT_TextFont ea = new CT_TextFont()
        {
          Typeface = typeface,
          Panose = panose,
          PitchFamily = pitchFamily,
          Charset = charset,
        };
      currentTextCharacterProperties.Ea = ea;
      partManager.ContextStack.Push(ea);
    }

    private static void LoadEffectRefElement(XmlPartManagerBase partManager)
    {
      CT_ShapeStyle currentShapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
      if (currentShapeStyle == null)
      {
        return;
      }

      uint idx; // REQUIRED
      // The index is read as an unsigned integer. Its range is not checked by this callback.
      DrawingMLMain.ReadEffectRefElement(partManager, out idx);

      CT_StyleMatrixReference effectRef = new CT_StyleMatrixReference()
      {
        Idx = idx,
      };
      currentShapeStyle.EffectRef = effectRef;
      // The reference is pushed so that a color inside effectRef reaches ApplyColoChoiceToCurrent
      // and lands in its Color property.
      partManager.ContextStack.Push(effectRef);
    }

    private static void LoadEndCxnElement(XmlPartManagerBase partManager)
    {
      CT_NonVisualConnectorProperties currentNonVisualConnectorProperties = partManager.ContextStack.Get<CT_NonVisualConnectorProperties>();
      if (currentNonVisualConnectorProperties == null)
      {
        return;
      }

      uint id; // REQUIRED
      uint idx; // REQUIRED
      // Both the connected shape id and the connection site index are unsigned and marked
      // required.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadEndCxnElement(partManager, out id, out idx);

      CT_Connection v = new CT_Connection()
      {
        Id = id,
        Idx = idx,
      };
      currentNonVisualConnectorProperties.EndCxn = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadExtElement(XmlPartManagerBase partManager)
    {
      // Extents attach to the transform found on the stack. SaveXfrmElement writes them back after
      // the offset.
      CT_Transform2D currentTransform2D = partManager.ContextStack.Get<CT_Transform2D>();
      if (currentTransform2D == null)
      {
        return;
      }

      ST_PositiveCoordinate cX; // REQUIRED
      ST_PositiveCoordinate cY; // REQUIRED
      DrawingMLMain.ReadExtElement(partManager, out cX, out cY);

      CT_PositiveSize2D v = new CT_PositiveSize2D()
      {
        CX = cX,
        CY = cY,
      };
      currentTransform2D.Extents = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadExtLstElement(XmlPartManagerBase partManager)
    {
      // Pushing the ignore marker makes the child elements of an extension list skip normal
      // handling instead of attaching to whatever owner lies below on the stack.
      partManager.ContextStack.Push(IgnoreChildrenMarker.Instance);
    }

    private static void LoadFillRectElement(XmlPartManagerBase partManager)
    {
      CT_StretchInfoProperties currentStretchInfoProperties = partManager.ContextStack.Get<CT_StretchInfoProperties>();
      if (currentStretchInfoProperties == null)
      {
        // fillRect attaches only under a stretch object, which LoadStretchElement pushes under a
        // blip fill, so a fillRect in any other place is skipped.
        return;
      }

      ST_Percentage l;
      ST_Percentage t;
      ST_Percentage r;
      ST_Percentage b;
      // None of the four edges is marked required. SaveCT_RelativeRectElement passes them back in
      // the order left, top, right, bottom.
      DrawingMLMain.ReadFillRectElement(partManager, out l, out t, out r, out b);

      CT_RelativeRect fillRect = new CT_RelativeRect()
      {
        L = l,
        T = t,
        R = r,
        B = b,
      };
      currentStretchInfoProperties.FillRect = fillRect;
      partManager.ContextStack.Push(fillRect);
    }

    private static void LoadFillRefElement(XmlPartManagerBase partManager)
    {
      CT_ShapeStyle currentShapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
      if (currentShapeStyle == null)
      {
        return;
      }

      uint idx; // REQUIRED
      DrawingMLMain.ReadFillRefElement(partManager, out idx);

      CT_StyleMatrixReference fillRef = new CT_StyleMatrixReference()
      {
        Idx = idx,
      };
      currentShapeStyle.FillRef = fillRef;
      // Pushing the reference lets a color child attach to it as its Color through
      // ApplyColoChoiceToCurrent.
      partManager.ContextStack.Push(fillRef);
    }

    private static void LoadFldElement(XmlPartManagerBase partManager)
    {
      // A field is loaded as an ordinary regular run, so its text is kept but it is saved back as
      // a plain run.
      CT_TextParagraph currentTextParagraph = partManager.ContextStack.Get<CT_TextParagraph>();
      if (currentTextParagraph == null)
      {
        return;
      }

      // Because the field becomes a CT_RegularTextRun, its rPr and t children find it through
      // Get<CT_RegularTextRun> and fill it like any other run.
      CT_RegularTextRun r = new CT_RegularTextRun();
      currentTextParagraph.R.Add(r);
      partManager.ContextStack.Push(r);
    }

    private static void LoadFontRefElement(XmlPartManagerBase partManager)
    {
      CT_ShapeStyle currentShapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
      if (currentShapeStyle == null)
      {
        return;
      }

      // The font reference index has its own collection index type, unlike the unsigned index of
      // the other three style references.
      ST_FontCollectionIndex idx; // REQUIRED
      DrawingMLMain.ReadFontRefElement(partManager, out idx);

      CT_FontReference fontRef = new CT_FontReference()
      {
        Idx = idx,
      };
      currentShapeStyle.FontRef = fontRef;
      // Pushing the font reference lets a color child set its Color.
      partManager.ContextStack.Push(fontRef);
    }

    private static void LoadGdElement(XmlPartManagerBase partManager)
    {
      // Guides append to the list pushed by LoadAvLstElement, in document order. Without that list
      // a gd is skipped before its name and formula are read.
      CT_GeomGuideList currentGeomGuideList = partManager.ContextStack.Get<CT_GeomGuideList>();
      if (currentGeomGuideList == null)
      {
        return;
      }

      string name; // REQUIRED
      string fmla; // REQUIRED
      DrawingMLMain.ReadGdElement(partManager, out name, out fmla);

      CT_GeomGuide gd = new CT_GeomGuide()
      {
        Name = name,
        Fmla = fmla,
      };
      currentGeomGuideList.Gd.Add(gd);
      // The guide is pushed even though no callback in this file attaches anything to a geometry
      // guide.
      partManager.ContextStack.Push(gd);
    }

    /// <summary>
    /// The graphic object is pushed even when no frame holds it, so that graphicData can still
    /// attach to it.
    /// </summary>
    private static void LoadGraphicElement(XmlPartManagerBase partManager)
    {
      CT_GraphicalObjectFrame currentGraphicalObjectFrame = partManager.ContextStack.Get<CT_GraphicalObjectFrame>();

      CT_GraphicalObject v = new CT_GraphicalObject();

      if (currentGraphicalObjectFrame != null)
      {
        // A frame holds one Graphic, so a second graphic element under the same frame replaces the
        // first.
        currentGraphicalObjectFrame.Graphic = v;
      }

      partManager.ContextStack.Push(v);
    }

    private static void LoadGraphicDataElement(XmlPartManagerBase partManager)
    {
      CT_GraphicalObject currentGraphicalObject = partManager.ContextStack.Get<CT_GraphicalObject>();
      if (currentGraphicalObject == null)
      {
        return;
      }

      string uri; // REQUIRED
      // The uri is kept because LoadChartElement compares it to tell chartex content apart from a
      // standard chart.
      DrawingMLMain.ReadGraphicDataElement(partManager, out uri);

      CT_GraphicalObjectData graphicData = new CT_GraphicalObjectData()
      {
        Uri = uri,
      };
      currentGraphicalObject.GraphicData = graphicData;
      // Chart and slicer callbacks look up this object and append their content to its
      // ContentByStrictElementName.
      partManager.ContextStack.Push(graphicData);
    }

    private static void LoadGraphicFrameElement(XmlPartManagerBase partManager)
    {
      // The frame is pushed even when no shapes owner exists, so that nested graphic elements can
      // still find it.
      IShapesOwner currentShapesOwner = partManager.ContextStack.Get<IShapesOwner>();

      string macro;
      bool fPublished;
      // Unlike the connector, shape and picture writers, the frame writer passes the Macro and
      // FPublished loaded here back out when saving.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadGraphicFrameElement(partManager, out macro, out fPublished);

      CT_GraphicalObjectFrame curShape = new CT_GraphicalObjectFrame()
      {
        Macro = macro,
        FPublished = fPublished,
      };
      if (currentShapesOwner != null)
      {
        currentShapesOwner.AddShape(partManager.DocumentManager, curShape);
      }

      partManager.ContextStack.Push(curShape);
    }

    private static void LoadGraphicFrameLocksElement(XmlPartManagerBase partManager)
    {
      // The frame counts as supported only when the isSupported extension attribute is present and
      // parses as true. A missing attribute, or a false value, reports unsupported content to the
      // document manager.
      var val = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault(v =>
      {
        QualifiedNameInfo attrName = v.AttributeName;
        // The attribute name is converted to its strict qualified form before comparison, so the
        // match does not depend on the prefix the file uses for the extension namespace.
        string estrictQulifiedName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
        return estrictQulifiedName == "http://schemas.infragistics.com/officeExtensions/isSupported";
      });
      // A null attribute value, which comes from FirstOrDefault when no attribute matched, is
      // treated as unsupported and is never parsed.
      bool isSuported = val.Value != null && ST_OnOff.ParseBool(val.Value);
      // No locking object is created or pushed here. The only effect of this callback is the
      // support report to the document manager.
      if (!isSuported)
        partManager.DocumentManager.OnUnsupportedContentDetected();
    }

    private static void LoadGrayElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      {
        // no attributes
      }

      // Gray has no value and is stored only as a marker transform.
      currentColorChoice.ColorTransforms.Add(new ColorTransform_Gray());
    }

    private static void LoadGreenElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // Green uses the same percentage type as red and blue, and like them it is skipped when no
      // color is on the stack.
      DrawingMLMain.ReadGreenElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Green()
      {
        Value = val,
      });
    }

    private static void LoadGreenModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadGreenModElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_GreenMod()
      {
        Value = val,
      });
    }

    private static void LoadGreenOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadGreenOffElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_GreenOff()
      {
        Value = val,
      });
    }

    private static void LoadGroupFillElement(XmlPartManagerBase partManager)
    {
      {
        // no attributes
      }

      // grpFill has no attributes, so the object carries no data and only its presence is recorded
      // in the shape properties.
      var groupFillProperties = new CT_GroupFillProperties();
      ApplyFillProperties(partManager, groupFillProperties);
      partManager.ContextStack.Push(groupFillProperties);
    }

    /// <summary>
    /// A group is pushed even without an owner, and the shapes nested in it are added to the group
    /// through IShapesOwner.
    /// </summary>
    private static void LoadGrpSpElement(XmlPartManagerBase partManager)
    {
      IShapesOwner currentShapesOwner = partManager.ContextStack.Get<IShapesOwner>();

      CT_GroupShape grpSp = new CT_GroupShape();

      if (currentShapesOwner != null)
      {
        currentShapesOwner.AddShape(partManager.DocumentManager, grpSp);
      }

      partManager.ContextStack.Push(grpSp);
    }

    private static void LoadGrpSpLocksElement(XmlPartManagerBase partManager)
    {
      CT_NonVisualGroupDrawingShapeProps currentNonVisualGroupDrawingShapeProps = partManager.ContextStack.Get<CT_NonVisualGroupDrawingShapeProps>();
      if (currentNonVisualGroupDrawingShapeProps == null)
      {
        return;
      }

      bool noGrp;
      bool noUngrp;
      bool noSelect;
      bool noRot;
      bool noChangeAspect;
      bool noMove;
      bool noResize;
      // Group locks include noUngrp, which connector and picture locks do not have, and they have
      // no edit-point or arrowhead flags.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadGrpSpLocksElement(partManager, out noGrp, out noUngrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize);

      CT_GroupLocking v = new CT_GroupLocking()
      {
        NoGrp = noGrp,
        NoUngrp = noUngrp,
        NoSelect = noSelect,
        NoRot = noRot,
        NoChangeAspect = noChangeAspect,
        NoMove = noMove,
        NoResize = noResize,
      };
      currentNonVisualGroupDrawingShapeProps.GrpSpLocks = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadGrpSpPrElement(XmlPartManagerBase partManager)
    {
      // Group shape properties attach only to the group itself, found through Get<CT_GroupShape>.
      CT_GroupShape currentGroupShape = partManager.ContextStack.Get<CT_GroupShape>();
      if (currentGroupShape == null)
      {
        return;
      }

      ST_BlackWhiteMode? bwMode;
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadGrpSpPrElement(partManager, out bwMode);

      CT_GroupShapeProperties v = new CT_GroupShapeProperties()
      {
        BwMode = bwMode,
      };
      currentGroupShape.GrpSpPr = v;
      // Pushing these properties lets a following xfrm take the group branch of LoadXfrmElement,
      // which creates a CT_GroupTransform2D, when no shape properties are found first.
      partManager.ContextStack.Push(v);
    }

    private static void LoadHeadEndElement(XmlPartManagerBase partManager)
    {
      // headEnd attaches to the line found on the stack. Its three attributes are optional and
      // stay null when they are absent.
      CT_LineProperties currentLineProperties = partManager.ContextStack.Get<CT_LineProperties>();
      if (currentLineProperties == null)
      {
        return;
      }

      ST_LineEndType? type;
      ST_LineEndWidth? w;
      ST_LineEndLength? len;
      DrawingMLMain.ReadHeadEndElement(partManager, out type, out w, out len);

      CT_LineEndProperties headEnd = new CT_LineEndProperties()
      {
        Type = type,
        W = w,
        Len = len,
      };
      currentLineProperties.HeadEnd = headEnd;
      // HeadEnd is written back through SaveHeadEndElement after the line's fill, dash and join.
      partManager.ContextStack.Push(headEnd);
    }

    private static void LoadHueElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_PositiveFixedAngle val; // REQUIRED
      // Hue takes a positive fixed angle, hueOff a signed angle and hueMod a positive percentage,
      // matching their three transform classes.
      DrawingMLMain.ReadHueElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Hue()
      {
        Value = val,
      });
    }

    private static void LoadHueModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_PositivePercentage val; // REQUIRED
      DrawingMLMain.ReadHueModElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_HueMod()
      {
        Value = val,
      });
    }

    private static void LoadHueOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Angle val; // REQUIRED
      DrawingMLMain.ReadHueOffElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_HueOff()
      {
        Value = val,
      });
    }

    private static void LoadInvElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      {
        // no attributes
      }

      // Inv has no value and is stored only as a marker transform.
      currentColorChoice.ColorTransforms.Add(new ColorTransform_Inv());
    }

    private static void LoadLatinElement(XmlPartManagerBase partManager)
    {
      CT_TextCharacterProperties currentTextCharacterProperties = partManager.ContextStack.Get<CT_TextCharacterProperties>();
      if (currentTextCharacterProperties == null)
      {
        return;
      }

      string typeface; // REQUIRED
      ST_Panose panose;
      sbyte? pitchFamily;
      sbyte charset; // REQUIRED
      // As with ea, the charset comes back as a plain sbyte and is stored in the nullable Charset,
      // so a latin font read here has one set.
      DrawingMLMain.ReadLatinElement(partManager, out typeface, out panose, out pitchFamily, out charset);

      CT_TextFont latin = new CT_TextFont()
        {
          Typeface = typeface,
          Panose = panose,
          PitchFamily = pitchFamily,
          Charset = charset,
        };
      currentTextCharacterProperties.Latin = latin;
      partManager.ContextStack.Push(latin);
    }

    private static void LoadLnElement(XmlPartManagerBase partManager)
    {
      // Shape properties take precedence. The text character properties are looked up only when no
      // shape properties are on the stack, so a line inside spPr never lands on a run.
      CT_ShapeProperties currentShapeProperties = partManager.ContextStack.Get<CT_ShapeProperties>();
      CT_TextCharacterProperties currentTextCharacterProperties = currentShapeProperties == null
        ? partManager.ContextStack.Get<CT_TextCharacterProperties>()
        : null;
      if (currentShapeProperties == null && currentTextCharacterProperties == null)
      {
        return;
      }

      ST_LineWidth? w;
      ST_LineCap? cap;
      ST_CompoundLine? cmpd;
      ST_PenAlignment? algn;
      // Width, cap, compound type and alignment all stay nullable, so absent attributes remain
      // null on the line.
      DrawingMLMain.ReadLnElement(partManager, out w, out cap, out cmpd, out algn);

      CT_LineProperties ln = new CT_LineProperties()
        {
          W = w,
          Cap = cap,
          Cmpd = cmpd,
          Algn = algn,
        };

      // Exactly one of the two owners is non-null here, because the early return above covers the
      // case where both are null.
      if (currentShapeProperties != null)
        currentShapeProperties.Ln = ln;
      else
        currentTextCharacterProperties.Ln = ln;

      // Pushing the line lets fill, headEnd and tailEnd find it. The fill helper checks Current,
      // so it sees this line only while the line is the top of the stack.
      partManager.ContextStack.Push(ln);
    }

    private static void LoadLnRefElement(XmlPartManagerBase partManager)
    {
      CT_ShapeStyle currentShapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
      if (currentShapeStyle == null)
      {
        return;
      }

      uint idx; // REQUIRED
      DrawingMLMain.ReadLnRefElement(partManager, out idx);

      CT_StyleMatrixReference lnRef = new CT_StyleMatrixReference()
      {
        Idx = idx,
      };
      currentShapeStyle.LnRef = lnRef;
      // Pushing the line reference lets a color inside lnRef set its Color.
      partManager.ContextStack.Push(lnRef);
    }

    private static void LoadLstStyleElement(XmlPartManagerBase partManager)
    {
      CT_TextBody currentTextBody = partManager.ContextStack.Get<CT_TextBody>();
      if (currentTextBody == null)
      {
        return;
      }

      // A text body holds one list style, and a second lstStyle replaces the first.
      CT_TextListStyle lstStyle = new CT_TextListStyle();
      currentTextBody.LstStyle = lstStyle;
      partManager.ContextStack.Push(lstStyle);
    }

    private static void LoadLvl1pPrElement(XmlPartManagerBase partManager)
    {
      CT_TextListStyle currentTextListStyle = partManager.ContextStack.Get<CT_TextListStyle>();
      if (currentTextListStyle == null)
      {
        return;
      }

      // Level-one paragraph properties are read by a shared reader in the properties type and not
      // field by field as pPr is.
      CT_TextParagraphProperties lvl1pPr = CT_TextParagraphProperties.Read_CT_TextParagraphProperties(partManager);
      currentTextListStyle.Lvl1pPr = lvl1pPr;
      // Pushing lets a defRPr inside lvl1pPr find these paragraph properties through
      // Get<CT_TextParagraphProperties>.
      partManager.ContextStack.Push(lvl1pPr);
    }

    private static void LoadDefRPrElement(XmlPartManagerBase partManager)
    {
      // Get<CT_TextParagraphProperties> finds either a paragraph's pPr or a list style's lvl1pPr,
      // so a defRPr under either one attaches as DefRPr.
      CT_TextParagraphProperties currentTextParagraphProperties = partManager.ContextStack.Get<CT_TextParagraphProperties>();
      if (currentTextParagraphProperties == null)
      {
        // A defRPr without paragraph properties on the stack is reported as unsupported content
        // and nothing is pushed.
        partManager.DocumentManager.OnUnsupportedContentDetected();
        return;
      }

      bool? kumimoji;
      string lang;
      string altLang;
      ST_TextFontSize? sz;
      bool? b;
      bool? i;
      ST_TextUnderlineType? u;
      ST_TextStrikeType? strike;
      int? kern;
      ST_TextCapsType? cap;
      ST_TextPoint? spc;
      bool? normalizeH;
      ST_Percentage? baseline;
      bool? noProof;
      bool? dirty;
      bool? err;
      bool? smtClean;
      uint? smtId;
      string bmk;
      // This call differs from the one in LoadRPrElement only in the element name passed.
      DrawingMLMain.ReadRPrElement(partManager, out kumimoji, out lang, out altLang, out sz, out b, out i,
        out u, out strike, out kern, out cap, out spc, out normalizeH, out baseline, out noProof, out dirty, out err,
        out smtClean, out smtId, out bmk,
        "http://purl.oclc.org/ooxml/drawingml/main/defRPr", isForCT_TextCharacterProperties: true);

      // Sz is narrowed from ST_TextFontSize? to int? through GetValueOrDefault, and null stays
      // null. SaveRPrElement converts it back the other way.
      CT_TextCharacterProperties defRPr = new CT_TextCharacterProperties()
        {
          Kumimoji = kumimoji,
          Lang = lang,
          AltLang = altLang,
          Sz = sz == null ? null : (int?)sz.GetValueOrDefault(),
          B = b,
          I = i,
          U = u,
          Strike = strike,
          Kern = kern,
          Cap = cap,
          Spc = spc,
          NormalizeH = normalizeH,
          Baseline = baseline,
          NoProof = noProof,
          Dirty = dirty,
          Err = err,
          SmtClean = smtClean,
          SmtId = smtId,
          Bmk = bmk
        };
      currentTextParagraphProperties.DefRPr = defRPr;
      // Pushed so that latin, ea, cs, ln and fill elements inside defRPr find it as
      // CT_TextCharacterProperties.
      partManager.ContextStack.Push(defRPr);
    }

    private static void LoadLumElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // Lum uses the same percentage type as lumMod and lumOff below.
      DrawingMLMain.ReadLumElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Lum()
      {
        Value = val,
      });
    }

    private static void LoadLumModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadLumModElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_LumMod()
      {
        Value = val,
      });
    }

    private static void LoadLumOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadLumOffElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_LumOff()
      {
        Value = val,
      });
    }

    private static void LoadNoFillElement(XmlPartManagerBase partManager)
    {
      {
        // no attributes
      }

      var noFillProperties = new CT_NoFillProperties();
      // A noFill under ln becomes the line's Fill, while one directly under spPr becomes the
      // shape's Fill. Under any other parent it is created but not attached.
      ApplyFillOrLineFillProperties(partManager, noFillProperties);
      partManager.ContextStack.Push(noFillProperties);
    }

    private static void LoadNvCxnSpPrElement(XmlPartManagerBase partManager)
    {
      CT_Connector currentConnector = partManager.ContextStack.Get<CT_Connector>();
      if (currentConnector == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_ConnectorNonVisual v = new CT_ConnectorNonVisual();
      // The connector's non-visual part receives cNvPr and cNvCxnSpPr, and SaveNvCxnSpPrElement
      // writes them back in that order.
      currentConnector.NvCxnSpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadNvGraphicFramePrElement(XmlPartManagerBase partManager)
    {
      CT_GraphicalObjectFrame currentGraphicalObjectFrame = partManager.ContextStack.Get<CT_GraphicalObjectFrame>();
      if (currentGraphicalObjectFrame == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_GraphicalObjectFrameNonVisual v = new CT_GraphicalObjectFrameNonVisual();
      // The frame's non-visual part receives cNvPr and cNvGraphicFramePr from the callbacks that
      // look up this type.
      currentGraphicalObjectFrame.NvGraphicFramePr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadNvGrpSpPrElement(XmlPartManagerBase partManager)
    {
      CT_GroupShape currentGroupShape = partManager.ContextStack.Get<CT_GroupShape>();
      if (currentGroupShape == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_GroupShapeNonVisual v = new CT_GroupShapeNonVisual();
      // The group's non-visual part receives cNvPr and cNvGrpSpPr, written back in that order by
      // SaveNvGrpSpPrElement.
      currentGroupShape.NvGrpSpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadNvPicPrElement(XmlPartManagerBase partManager)
    {
      CT_Picture currentPicture = partManager.ContextStack.Get<CT_Picture>();
      if (currentPicture == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_PictureNonVisual v = new CT_PictureNonVisual();
      // The picture's non-visual part receives cNvPr and cNvPicPr, written back in that order by
      // SaveNvPicPrElement.
      currentPicture.NvPicPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadNvSpPrElement(XmlPartManagerBase partManager)
    {
      CT_Shape currentShape = partManager.ContextStack.Get<CT_Shape>();
      if (currentShape == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_ShapeNonVisual v = new CT_ShapeNonVisual();
      // The shape's non-visual part receives cNvPr and cNvSpPr, written back in that order by
      // SaveNvSpPrElement.
      currentShape.NvSpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadOffElement(XmlPartManagerBase partManager)
    {
      // The offset attaches to the transform found on the stack, and without one its x and y are
      // not read.
      CT_Transform2D currentTransform2D = partManager.ContextStack.Get<CT_Transform2D>();
      if (currentTransform2D == null)
      {
        return;
      }

      ST_Coordinate x; // REQUIRED
      ST_Coordinate y; // REQUIRED
      DrawingMLMain.ReadOffElement(partManager, out x, out y);

      CT_Point2D v = new CT_Point2D()
      {
        X = x,
        Y = y,
      };
      currentTransform2D.Offset = v;
      partManager.ContextStack.Push(v);
    }

    /// <summary>
    /// Paragraphs are appended in document order.
    /// </summary>
    private static void LoadPElement(XmlPartManagerBase partManager)
    {
      CT_TextBody currentTextBody = partManager.ContextStack.Get<CT_TextBody>();
      if (currentTextBody == null)
      {
        return;
      }

      CT_TextParagraph v = new CT_TextParagraph();

      // A paragraph starts empty. Its pPr, r and fld children fill it through
      // Get<CT_TextParagraph>.
      currentTextBody.P.Add(v);
      partManager.ContextStack.Push(v);
    }

    private static void LoadPicElement(XmlPartManagerBase partManager)
    {
      // The picture is pushed even when no shapes owner exists, so that its children can attach.
      IShapesOwner currentShapesOwner = partManager.ContextStack.Get<IShapesOwner>();

      string macro;
      bool fPublished;
      // Macro and fPublished are stored on the picture, but SavePicElement writes fixed values for
      // them.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadPicElement(partManager, out macro, out fPublished);

      CT_Picture curShape = new CT_Picture()
      {
        Macro = macro,
        FPublished = fPublished,
      };
      if (currentShapesOwner != null)
      {
        currentShapesOwner.AddShape(partManager.DocumentManager, curShape);
      }

      partManager.ContextStack.Push(curShape);
    }

    private static void LoadPicLocksElement(XmlPartManagerBase partManager)
    {
      CT_NonVisualPictureProperties currentNonVisualPictureProperties = partManager.ContextStack.Get<CT_NonVisualPictureProperties>();
      if (currentNonVisualPictureProperties == null)
      {
        return;
      }

      bool noGrp;
      bool noSelect;
      bool noRot;
      bool noChangeAspect;
      bool noMove;
      bool noResize;
      bool noEditPoints;
      bool noAdjustHandles;
      bool noChangeArrowheads;
      bool noChangeShapeType;
      bool noCrop;
      // Unlike cxnSpLocks, picLocks is read with DrawingMLMain and carries an extra noCrop flag,
      // eleven flags in all.
      DrawingMLMain.ReadPicLocksElement(partManager, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove,
        out noResize, out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType, out noCrop);

      CT_PictureLocking v = new CT_PictureLocking()
      {
        NoGrp = noGrp,
        NoSelect = noSelect,
        NoRot = noRot,
        NoChangeAspect = noChangeAspect,
        NoMove = noMove,
        NoResize = noResize,
        NoEditPoints = noEditPoints,
        NoAdjustHandles = noAdjustHandles,
        NoChangeArrowheads = noChangeArrowheads,
        NoChangeShapeType = noChangeShapeType,
        NoCrop = noCrop,
      };
      currentNonVisualPictureProperties.PicLocks = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadPPrElement(XmlPartManagerBase partManager)
    {
      CT_TextParagraph currentTextParagraph = partManager.ContextStack.Get<CT_TextParagraph>();
      if (currentTextParagraph == null)
      {
        return;
      }

      ST_TextMargin? marL;
      ST_TextMargin? marR;
      ST_TextIndentLevelType? lvl;
      ST_TextIndent? indent;
      ST_TextAlignType? algn;
      ST_Coordinate32? defTabSz;
      bool? rtl;
      bool? eaLnBrk;
      ST_TextFontAlignType? fontAlgn;
      bool? latinLnBrk;
      bool? hangingPunct;
      // Every paragraph property is nullable. A missing lvl attribute, for example, leaves Lvl
      // null instead of zero.
      DrawingMLMain.ReadPPrElement(partManager, out marL, out marR, out lvl, out indent, out algn, out defTabSz, out rtl, out eaLnBrk, out fontAlgn, out latinLnBrk, out hangingPunct);

      CT_TextParagraphProperties v = new CT_TextParagraphProperties()
      {
        MarL = marL,
        MarR = marR,
        Lvl = lvl,
        Indent = indent,
        Algn = algn,
        DefTabSz = defTabSz,
        Rtl = rtl,
        EaLnBrk = eaLnBrk,
        FontAlgn = fontAlgn,
        LatinLnBrk = latinLnBrk,
        HangingPunct = hangingPunct,
      };
      // A paragraph holds one PPr, so a repeated pPr replaces the earlier one.
      currentTextParagraph.PPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadPrstClrElement(XmlPartManagerBase partManager)
    {
      ST_PresetColorVal val;
      // The preset value is not marked required here, unlike the value of the other three color
      // elements.
      DrawingMLMain.ReadPrstClrElement(partManager, out val);

      CT_PresetColor_Core v = new CT_PresetColor_Core()
      {
        Value = val,
      };
      // The color is pushed before it is attached, so that transform elements that follow, such as
      // alpha or lumMod, find it through Get<EG_ColorChoice> and add themselves to this color.
      partManager.ContextStack.Push(v);
      ApplyColoChoiceToCurrent(partManager, v);
    }

    private static void LoadPrstGeomElement(XmlPartManagerBase partManager)
    {
      // Preset geometry attaches only to full shape properties, and group shape properties do not
      // take one.
      CT_ShapeProperties currentShapeProperties = partManager.ContextStack.Get<CT_ShapeProperties>();
      if (currentShapeProperties == null)
      {
        return;
      }

      ST_ShapeType prst; // REQUIRED
      DrawingMLMain.ReadPrstGeomElement(partManager, out prst);

      CT_PresetGeometry2D v = new CT_PresetGeometry2D()
      {
        Prst = prst,
      };
      // Geom holds one geometry, so a later prstGeom replaces an earlier geometry on the same
      // shape properties.
      currentShapeProperties.Geom = v;
      // Pushing the geometry lets avLst find it through Get<CT_PresetGeometry2D>.
      partManager.ContextStack.Push(v);
    }

    private static void LoadRedElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // Red, like the other channel transforms, is appended after any transforms already on the
      // color.
      DrawingMLMain.ReadRedElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Red()
      {
        Value = val,
      });
    }

    private static void LoadRedModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // RedMod is kept as its own class so the visitor writes it back as redMod.
      DrawingMLMain.ReadRedModElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_RedMod()
      {
        Value = val,
      });
    }

    private static void LoadRedOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadRedOffElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_RedOff()
      {
        Value = val,
      });
    }

    /// <summary>
    /// Runs are appended to the paragraph's run list in document order.
    /// </summary>
    private static void LoadRElement(XmlPartManagerBase partManager)
    {
      CT_TextParagraph currentTextParagraph = partManager.ContextStack.Get<CT_TextParagraph>();
      if (currentTextParagraph == null)
      {
        return;
      }

      // A run starts with no properties and no text. rPr and t attach to it through
      // Get<CT_RegularTextRun>.
      CT_RegularTextRun r = new CT_RegularTextRun();

      currentTextParagraph.R.Add(r);
      partManager.ContextStack.Push(r);
    }

    private static void LoadRPrElement(XmlPartManagerBase partManager)
    {
      CT_RegularTextRun currentRegularTextRun = partManager.ContextStack.Get<CT_RegularTextRun>();
      if (currentRegularTextRun == null)
      {
        // An rPr outside a regular run is reported as unsupported content and nothing is pushed.
        partManager.DocumentManager.OnUnsupportedContentDetected();
        return;
      }

      bool? kumimoji;
      string lang;
      string altLang;
      ST_TextFontSize? sz;
      bool? b;
      bool? i;
      ST_TextUnderlineType? u;
      ST_TextStrikeType? strike;
      int? kern;
      ST_TextCapsType? cap;
      ST_TextPoint? spc;
      bool? normalizeH;
      ST_Percentage? baseline;
      bool? noProof;
      bool? dirty;
      bool? err;
      bool? smtClean;
      uint? smtId;
      string bmk;
      // The element name passed here is the rPr name, the only difference from the call in
      // LoadDefRPrElement.
      DrawingMLMain.ReadRPrElement(partManager, out kumimoji, out lang, out altLang, out sz, out b, out i,
        out u, out strike, out kern, out cap, out spc, out normalizeH, out baseline, out noProof, out dirty, out err,
        out smtClean, out smtId, out bmk,
        "http://purl.oclc.org/ooxml/drawingml/main/rPr", isForCT_TextCharacterProperties: true);

      CT_TextCharacterProperties rPr = new CT_TextCharacterProperties()
        {
          Kumimoji = kumimoji,
          Lang = lang,
          AltLang = altLang,
          Sz = sz == null ? null : (int?)sz.GetValueOrDefault(),
          B = b,
          I = i,
          U = u,
          Strike = strike,
          Kern = kern,
          Cap = cap,
          Spc = spc,
          NormalizeH = normalizeH,
          Baseline = baseline,
          NoProof = noProof,
          Dirty = dirty,
          Err = err,
          SmtClean = smtClean,
          SmtId = smtId,
          Bmk = bmk
        };
      // A run holds one RPr, so a second rPr in the same run replaces the first.
      currentRegularTextRun.RPr = rPr;
      partManager.ContextStack.Push(rPr);
    }

    private static void LoadSatElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      // Saturation transforms use ST_Percentage for all three variants.
      DrawingMLMain.ReadSatElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Sat()
      {
        Value = val,
      });
    }

    private static void LoadSatModElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadSatModElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_SatMod()
      {
        Value = val,
      });
    }

    private static void LoadSatOffElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_Percentage val; // REQUIRED
      DrawingMLMain.ReadSatOffElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_SatOff()
      {
        Value = val,
      });
    }

    private static void LoadSchemeClrElement(XmlPartManagerBase partManager)
    {
      ST_SchemeColorVal val; // REQUIRED
      DrawingMLMain.ReadSchemeClrElement(partManager, out val);

      CT_SchemeColor v = new CT_SchemeColor()
      {
        Value = val,
      };
      // The color is pushed first so that following transform elements attach to it. It is then
      // attached to the nearest owner on the stack.
      partManager.ContextStack.Push(v);
      ApplyColoChoiceToCurrent(partManager, v);
    }

    private static void LoadShadeElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_PositiveFixedPercentage val; // REQUIRED
      // Shade takes a positive fixed percentage, the same type as tint.
      DrawingMLMain.ReadShadeElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Shade()
      {
        Value = val,
      });
    }

    private static void LoadSlicerElement(XmlPartManagerBase partManager)
    {
      CT_GraphicalObjectData currentGraphicalObjectData = partManager.ContextStack.Get<CT_GraphicalObjectData>();
      if (currentGraphicalObjectData == null)
      {
        return;
      }

      string name; // REQUIRED
      // Only the slicer's name is read and kept.
      Drawing2010Slicer.ReadSlicerElement(partManager, out name);

      // The key is the strict slicer element name, which SaveGraphicDataContent requires before it
      // writes a CT_Slicer back.
      currentGraphicalObjectData.ContentByStrictElementName.Add(Tuple.Create("http://schemas.microsoft.com/office/drawing/2010/slicer/slicer", (object)new CT_Slicer()
      {
        Name = name,
      }));
    }

    private static void LoadSolidFillElement(XmlPartManagerBase partManager)
    {
      {
        // no attributes
      }

      // The fill starts with no color. A following srgbClr, schemeClr, sysClr or prstClr sets its
      // Value through ApplyColoChoiceToCurrent.
      var solidFillProperties = new CT_SolidFillProperties();
      ApplyFillOrLineFillProperties(partManager, solidFillProperties);
      // Pushing the fill lets the color callbacks find it through Get<CT_SolidFillProperties>.
      partManager.ContextStack.Push(solidFillProperties);
    }

    private static void LoadSpElement(XmlPartManagerBase partManager)
    {
      // The shape is pushed even when no shapes owner exists, so that its children can attach.
      IShapesOwner currentShapesOwner = partManager.ContextStack.Get<IShapesOwner>();

      string macro;
      string textlink;
      bool fLocksText;
      bool fPublished;
      // Textlink and fLocksText are stored on the shape together with macro and fPublished.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadSpElement(partManager, out macro, out textlink, out fLocksText, out fPublished);

      CT_Shape curShape = new CT_Shape()
      {
        Macro = macro,
        Textlink = textlink,
        FLocksText = fLocksText,
        FPublished = fPublished,
      };
      if (currentShapesOwner != null)
      {
        currentShapesOwner.AddShape(partManager.DocumentManager, curShape);
      }

      partManager.ContextStack.Push(curShape);
    }

    private static void LoadSpLocksElement(XmlPartManagerBase partManager)
    {
      // Shape locks attach only under cNvSpPr, which LoadCNvSpPrElement pushes.
      CT_NonVisualDrawingShapeProps currentNonVisualDrawingShapeProps = partManager.ContextStack.Get<CT_NonVisualDrawingShapeProps>();
      if (currentNonVisualDrawingShapeProps == null)
      {
        return;
      }

      bool noGrp;
      bool noSelect;
      bool noRot;
      bool noChangeAspect;
      bool noMove;
      bool noResize;
      bool noEditPoints;
      bool noAdjustHandles;
      bool noChangeArrowheads;
      bool noChangeShapeType;
      bool noTextEdit;
      // Shape locks have noTextEdit as their eleventh flag where picture locks have noCrop.
      DrawingMLMain.ReadSpLocksElement(partManager, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove,
        out noResize, out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType, out noTextEdit);

      CT_ShapeLocking v = new CT_ShapeLocking()
      {
        NoGrp = noGrp,
        NoSelect = noSelect,
        NoRot = noRot,
        NoChangeAspect = noChangeAspect,
        NoMove = noMove,
        NoResize = noResize,
        NoEditPoints = noEditPoints,
        NoAdjustHandles = noAdjustHandles,
        NoChangeArrowheads = noChangeArrowheads,
        NoChangeShapeType = noChangeShapeType,
        NoTextEdit = noTextEdit,
      };
      currentNonVisualDrawingShapeProps.SpLocks = v;
      partManager.ContextStack.Push(v);
    }

    /// <summary>
    /// Any owner that implements the shape-properties interface can take spPr, so connectors,
    /// pictures and shapes all share this loader.
    /// </summary>
    private static void LoadSpPrElement(XmlPartManagerBase partManager)
    {
      ICT_ShapePropertiesOwner spPrOwner = partManager.ContextStack.Get<ICT_ShapePropertiesOwner>();
      if (spPrOwner == null)
      {
        return;
      }

      ST_BlackWhiteMode? bwMode;
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadSpPrElement(partManager, out bwMode);

      CT_ShapeProperties v = new CT_ShapeProperties()
      {
        BwMode = bwMode,
      };
      // A second spPr under the same owner replaces the first. Pushing the new properties lets
      // xfrm, prstGeom, ln and fills find them.
      spPrOwner.SpPr = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadSrcRectElement(XmlPartManagerBase partManager)
    {
      // srcRect attaches directly to the blip fill, while fillRect attaches to the stretch object
      // inside it.
      CT_BlipFillProperties currentBlipFillProperties = partManager.ContextStack.Get<CT_BlipFillProperties>();
      if (currentBlipFillProperties == null)
      {
        return;
      }

      ST_Percentage l;
      ST_Percentage t;
      ST_Percentage r;
      ST_Percentage b;
      DrawingMLMain.ReadSrcRectElement(partManager, out l, out t, out r, out b);

      CT_RelativeRect srcRect = new CT_RelativeRect()
      {
        L = l,
        T = t,
        R = r,
        B = b,
      };
      currentBlipFillProperties.SrcRect = srcRect;
      partManager.ContextStack.Push(srcRect);
    }

    private static void LoadSrgbClrElement(XmlPartManagerBase partManager)
    {
      ST_HexColorRGB val; // REQUIRED
      DrawingMLMain.ReadSrgbClrElement(partManager, out val);

      CT_SRgbColor v = new CT_SRgbColor()
      {
        Value = val,
      };
      // The color is pushed first so that following transform elements attach to it. It is then
      // attached to the nearest owner on the stack.
      partManager.ContextStack.Push(v);
      ApplyColoChoiceToCurrent(partManager, v);
    }

    private static void LoadStCxnElement(XmlPartManagerBase partManager)
    {
      CT_NonVisualConnectorProperties currentNonVisualConnectorProperties = partManager.ContextStack.Get<CT_NonVisualConnectorProperties>();
      if (currentNonVisualConnectorProperties == null)
      {
        return;
      }

      uint id; // REQUIRED
      uint idx; // REQUIRED
      // Start and end connections use the same reader shape, an id and a site index, and differ
      // only in the property they set.
      partManager.DocumentManager.DrawingPropertiesNamespace.ReadStCxnElement(partManager, out id, out idx);

      CT_Connection v = new CT_Connection()
      {
        Id = id,
        Idx = idx,
      };
      currentNonVisualConnectorProperties.StCxn = v;
      partManager.ContextStack.Push(v);
    }

    /// <summary>
    /// The stretch object becomes the blip fill's FillMode, and fillRect then attaches to it.
    /// </summary>
    private static void LoadStretchElement(XmlPartManagerBase partManager)
    {
      CT_BlipFillProperties currentBlipFillProperties = partManager.ContextStack.Get<CT_BlipFillProperties>();
      if (currentBlipFillProperties == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_StretchInfoProperties v = new CT_StretchInfoProperties();
      currentBlipFillProperties.FillMode = v;
      partManager.ContextStack.Push(v);
    }

    /// <summary>
    /// Any owner that implements the style-owner interface receives the style.
    /// </summary>
    private static void LoadStyleElement(XmlPartManagerBase partManager)
    {
      ICT_ShapeStyleOwner shapeStyleOwner = partManager.ContextStack.Get<ICT_ShapeStyleOwner>();
      if (shapeStyleOwner == null)
      {
        return;
      }

      {
        // no attributes
      }

      CT_ShapeStyle v = new CT_ShapeStyle();
      shapeStyleOwner.Style = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadSysClrElement(XmlPartManagerBase partManager)
    {
      ST_SystemColorVal val; // REQUIRED
      ST_HexColorRGB lastClr;
      // lastClr is not marked required. It is stored as LastColor, which SaveSysClrElement passes
      // back to the writer.
      DrawingMLMain.ReadSysClrElement(partManager, out val, out lastClr);

      CT_SysColor v = new CT_SysColor()
      {
        Value = val,
        LastColor = lastClr,
      };
      // The color is pushed first so that following transform elements attach to it. It is then
      // attached to the nearest owner on the stack.
      partManager.ContextStack.Push(v);
      ApplyColoChoiceToCurrent(partManager, v);
    }

    private static void LoadTailEndElement(XmlPartManagerBase partManager)
    {
      CT_LineProperties currentLineProperties = partManager.ContextStack.Get<CT_LineProperties>();
      if (currentLineProperties == null)
      {
        return;
      }

      ST_LineEndType? type;
      ST_LineEndWidth? w;
      ST_LineEndLength? len;
      // Tail end attributes mirror head end attributes and stay null when absent.
      DrawingMLMain.ReadTailEndElement(partManager, out type, out w, out len);

      CT_LineEndProperties tailEnd = new CT_LineEndProperties()
        {
          Type = type,
          W = w,
          Len = len,
        };
      // TailEnd is written back through SaveTailEndElement after HeadEnd.
      currentLineProperties.TailEnd = tailEnd;
      partManager.ContextStack.Push(tailEnd);
    }

    /// <summary>
    /// The text is assigned to the enclosing run and nothing is pushed, since a text element has no
    /// child elements to attach.
    /// </summary>
    private static void LoadTElement(XmlPartManagerBase partManager)
    {
      CT_RegularTextRun currentRegularTextRun = partManager.ContextStack.Get<CT_RegularTextRun>();
      if (currentRegularTextRun == null)
      {
        return;
      }

      string val;
      // The reader may return null for the text, which the following line turns into an empty
      // string.
      DrawingMLMain.ReadTElement(partManager, out val);

      CT_RegularTextRun v = currentRegularTextRun;
      // A missing text value is stored as an empty string, so a loaded run always carries non-null
      // text when it is written back out.
      v.T = val ?? string.Empty;
    }

    private static void LoadTintElement(XmlPartManagerBase partManager)
    {
      EG_ColorChoice currentColorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
      if (currentColorChoice == null)
      {
        return;
      }

      ST_PositiveFixedPercentage val; // REQUIRED
      // Tint has the same positive fixed percentage type as shade and alpha.
      DrawingMLMain.ReadTintElement(partManager, out val);

      currentColorChoice.ColorTransforms.Add(new ColorTransform_Tint()
      {
        Value = val,
      });
    }

    /// <summary>
    /// The text body attaches only to a shape. Anywhere else it is skipped along with its children.
    /// </summary>
    private static void LoadTxBodyElement(XmlPartManagerBase partManager)
    {
      CT_Shape currentShape = partManager.ContextStack.Get<CT_Shape>();
      if (currentShape == null)
      {
        return;
      }

      CT_TextBody v = new CT_TextBody();
      currentShape.TxBody = v;
      partManager.ContextStack.Push(v);
    }

    private static void LoadXfrmElement(XmlPartManagerBase partManager)
    {
      // A graphic frame owns its xfrm directly, and its attributes are read with the
      // drawing-properties namespace reader.
      CT_GraphicalObjectFrame currentGraphicalObjectFrame = partManager.ContextStack.Get<CT_GraphicalObjectFrame>();
      if (currentGraphicalObjectFrame != null)
      {
        ST_Angle rot;
        bool flipH;
        bool flipV;
        // Rotation and both flips are plain values here, not nullable, for the frame branch.
        partManager.DocumentManager.DrawingPropertiesNamespace.ReadXfrmElement(partManager, out rot, out flipH, out flipV);

        CT_Transform2D v = new CT_Transform2D()
        {
          Rotation = rot,
          HorizontalFlip = flipH,
          VerticalFlip = flipV,
        };
        currentGraphicalObjectFrame.Xfrm = v;
        // Pushing the frame's transform lets off and ext attach to it through Get<CT_Transform2D>.
        partManager.ContextStack.Push(v);
        return;
      }

      {
        ST_Angle rot;
        bool flipH;
        bool flipV;
        // The attributes are read once, before the owner is known, so both branches below share
        // the same rotation and flip values.
        DrawingMLMain.ReadXfrmElement(partManager, out rot, out flipH, out flipV);

        // Outside a graphic frame, shape properties are preferred over group shape properties. A
        // group xfrm becomes a CT_GroupTransform2D, so that child offset and extents can attach to
        // it.
        CT_ShapeProperties currentShapeProperties = partManager.ContextStack.Get<CT_ShapeProperties>();
        if (currentShapeProperties != null)
        {
          CT_Transform2D xfrm = new CT_Transform2D()
          {
            Rotation = rot,
            HorizontalFlip = flipH,
            VerticalFlip = flipV,
          };
          currentShapeProperties.Xfrm = xfrm;
          // Pushing lets off and ext inside this xfrm attach to the shape's transform.
          partManager.ContextStack.Push(xfrm);
          return;
        }
        // When neither shape properties nor group shape properties are found, the attributes have
        // been read but nothing is attached or pushed.
        CT_GroupShapeProperties currentGroupShapeProperties = partManager.ContextStack.Get<CT_GroupShapeProperties>();
        if (currentGroupShapeProperties != null)
        {
          CT_GroupTransform2D xfrm = new CT_GroupTransform2D()
          {
            Rotation = rot,
            HorizontalFlip = flipH,
            VerticalFlip = flipV,
          };
          currentGroupShapeProperties.Xfrm = xfrm;
          // The group transform is pushed so that off, ext, chOff and chExt can attach to it.
          partManager.ContextStack.Push(xfrm);
          return;
        }
      }
    }
    #endregion

    #region write

    /// <summary>
    /// The helper writes nothing for a null transform. Otherwise it opens the element and closes it
    /// immediately, since a transform has no children.
    /// </summary>
    private static void SaveAlphaElement(this XmlPartManagerBase partManager, ColorTransform_Alpha alpha)
    {
      if (alpha == null)
        return;

      DrawingMLMain.WriteAlphaElement(partManager, alpha.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveAlphaModElement(this XmlPartManagerBase partManager, ColorTransform_AlphaMod alphaMod)
    {
      if (alphaMod == null)
        return;

      DrawingMLMain.WriteAlphaModElement(partManager, alphaMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveAlphaOffElement(this XmlPartManagerBase partManager, ColorTransform_AlphaOff alphaOff)
    {
      if (alphaOff == null)
        return;

      DrawingMLMain.WriteAlphaOffElement(partManager, alphaOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// Double dispatch: each model object's Accept calls back the matching Visit method here, which
    /// forwards to the Save method for that element. The interfaces are implemented explicitly, so
    /// these methods are reached only through the interfaces. Every caller in this file ignores the
    /// bool result.
    /// </summary>
    private class DrawingSerializationHelper :
      IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>,
      IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>,
      IEG_ColorTransformVisitor<XmlPartManagerBase, bool>,
      IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>,
      IEG_LineFillPropertiesVisitor<XmlPartManagerBase, bool>,
      IEG_LineDashPropertiesVisitor<XmlPartManagerBase, bool>,
      IEG_GeometryVisitor<XmlPartManagerBase, bool>,
      IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>,
      IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>,
      IEG_TextRunVisitor<XmlPartManagerBase, bool>
    {
      /// <summary>
      /// This is a single stateless instance, and all per-call state comes in through the
      /// partManager argument.
      /// </summary>
      public static readonly DrawingSerializationHelper Instance = new DrawingSerializationHelper();

      /// <summary>
      /// The constructor is private, so Instance is the only object of this class.
      /// </summary>
      private DrawingSerializationHelper() { }

      #region IEG_ColorChoiceVisitor Members
      /// <summary>
      /// Each color visit writes the color element with its transforms nested inside it.
      /// </summary>
      bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_SchemeColor(CT_SchemeColor value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSchemeClrElement(partManager, value);
        return true;
      }

      bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_SRgbColor(CT_SRgbColor value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSrgbClrElement(partManager, value);
        return true;
      }

      bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_SysColor(CT_SysColor value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSysClrElement(partManager, value);
        return true;
      }

      bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_PresetColor(CT_PresetColor_Core value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SavePrstClrElement(partManager, value);
        return true;
      }
      #endregion // IEG_ColorChoiceVisitor Members

      #region IEG_ColorTransformVisitor Members
      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Alpha(ColorTransform_Alpha value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveAlphaElement(partManager, value);
        // Color transform visits return false, while every other visit in this helper returns
        // true.
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_AlphaMod(ColorTransform_AlphaMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveAlphaModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_AlphaOff(ColorTransform_AlphaOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveAlphaOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Blue(ColorTransform_Blue value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveBlueElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_BlueMod(ColorTransform_BlueMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveBlueModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_BlueOff(ColorTransform_BlueOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveBlueOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Comp(ColorTransform_Comp value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveCompElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Gray(ColorTransform_Gray value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveGrayElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Green(ColorTransform_Green value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveGreenElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_GreenMod(ColorTransform_GreenMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveGreenModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_GreenOff(ColorTransform_GreenOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveGreenOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Hue(ColorTransform_Hue value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveHueElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_HueMod(ColorTransform_HueMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveHueModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_HueOff(ColorTransform_HueOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveHueOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Inv(ColorTransform_Inv value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveInvElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Lum(ColorTransform_Lum value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveLumElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_LumMod(ColorTransform_LumMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveLumModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_LumOff(ColorTransform_LumOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveLumOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Red(ColorTransform_Red value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveRedElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_RedMod(ColorTransform_RedMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveRedModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_RedOff(ColorTransform_RedOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveRedOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Sat(ColorTransform_Sat value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSatElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_SatMod(ColorTransform_SatMod value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSatModElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_SatOff(ColorTransform_SatOff value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSatOffElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Shade(ColorTransform_Shade value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveShadeElement(partManager, value);
        return false;
      }

      bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Tint(ColorTransform_Tint value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveTintElement(partManager, value);
        return false;
      }
      #endregion // IEG_ColorTransformVisitor Members

      #region IEG_FillModePropertiesVisitor Members
      /// <summary>
      /// Stretch is the only fill mode that produces output, and it writes its fillRect inside.
      /// </summary>
      bool IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_StretchInfoProperties(CT_StretchInfoProperties value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveStretchElement(partManager, value);
        return true;
      }

      bool IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_TileInfoProperties(CT_TileInfoProperties value, XmlPartManagerBase partManager)
      {
        // Tile fill mode is accepted but produces no output.
        return true;
      }
      #endregion // IEG_FillModePropertiesVisitor Members

      #region IEG_FillPropertiesVisitor Members
      /// <summary>
      /// A blip fill reached through the fill visitor is a shape fill, so isForCT_Picture is false.
      /// Pictures call SaveBlipFillElement directly with true.
      /// </summary>
      bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveBlipFillElement(partManager, value, isForCT_Picture: false);
        return true;
      }

      bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, XmlPartManagerBase partManager)
      {
        // Group fill is accepted but produces no output.
        return true;
      }

      bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_NoFillProperties(CT_NoFillProperties value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveNoFillElement(partManager, value);
        return true;
      }

      bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSolidFillElement(partManager, value);
        return true;
      }
      #endregion // IEG_FillPropertiesVisitor Members

      #region IEG_GeometryVisitor Members
      /// <summary>
      /// Custom geometry is written from raw XML, while preset geometry is rebuilt from its model.
      /// </summary>
      bool IEG_GeometryVisitor<XmlPartManagerBase, bool>.VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveCustGeomElement(partManager, value);
        return true;
      }

      bool IEG_GeometryVisitor<XmlPartManagerBase, bool>.VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SavePrstGeomElement(partManager, value);
        return true;
      }
      #endregion // IEG_GeometryVisitor Members

      #region IEG_LineDashPropertiesVisitor Members
      bool IEG_LineDashPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_DashStopList(CT_DashStopList value, XmlPartManagerBase partManager)
      {
        // Line dash content is accepted but produces no output.
        return true;
      }

      bool IEG_LineDashPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_PresetLineDashProperties(CT_PresetLineDashProperties value, XmlPartManagerBase partManager)
      {
        return true;
      }
      #endregion // IEG_LineDashPropertiesVisitor Members

      #region IEG_LineFillPropertiesVisitor Members
      /// <summary>
      /// The line-fill visitor has only these two methods, and it shares their writers with the
      /// fill visitor.
      /// </summary>
      bool IEG_LineFillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_NoFillProperties(CT_NoFillProperties value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveNoFillElement(partManager, value);
        return true;
      }

      bool IEG_LineFillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSolidFillElement(partManager, value);
        return true;
      }
      #endregion // IEG_LineFillPropertiesVisitor Members

      #region IEG_LineJoinPropertiesVisitor Members
      bool IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_LineJoinBevel(CT_LineJoinBevel value, XmlPartManagerBase partManager)
      {
        // Line join content is accepted but produces no output.
        return true;
      }

      bool IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_LineJoinMiterProperties(CT_LineJoinMiterProperties value, XmlPartManagerBase partManager)
      {
        return true;
      }

      bool IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_LineJoinRound(CT_LineJoinRound value, XmlPartManagerBase partManager)
      {
        return true;
      }
      #endregion // IEG_LineJoinPropertiesVisitor Members

      #region IEG_TextRunVisitor Members
      /// <summary>
      /// Text runs dispatch to SaveRElement, which writes properties and text inside r.
      /// </summary>
      bool IEG_TextRunVisitor<XmlPartManagerBase, bool>.VisitCT_RegularTextRun(CT_RegularTextRun value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveRElement(partManager, value);
        return true;
      }
      #endregion // IEG_TextRunVisitor Members

      #region IGraphicalObjectContentVisitor Members
      /// <summary>
      /// Alternate content dispatches to the writer that builds choice and fallback branches from
      /// deferred actions.
      /// </summary>
      bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveAlternateContentElement(partManager, value);
        return true;
      }

      /// <summary>
      /// Each shape-like type dispatches to the writer for its element, and each of those writers
      /// returns early on null.
      /// </summary>
      bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_Connector(CT_Connector value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveCxnSpElement(partManager, value);
        return true;
      }

      bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveGraphicFrameElement(partManager, value);
        return true;
      }

      bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_GroupShape(CT_GroupShape value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveGrpSpElement(partManager, value);
        return true;
      }

      bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_Picture(CT_Picture value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SavePicElement(partManager, value);
        return true;
      }

      bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_Shape(CT_Shape value, XmlPartManagerBase partManager)
      {
        DrawingPartManagerHelpers.SaveSpElement(partManager, value);
        return true;
      }
      #endregion // IGraphicalObjectContentVisitor Members
    }

    private static void SaveAlternateContentElement(this XmlPartManagerBase partManager, AlternateGraphicalObjectContent alternateContent)
    {
      if (alternateContent == null)
        return;

      // Each choice wraps a deferred writer. The write manager decides when and whether each
      // choice's content is serialized, using the required namespaces in Item1.
      IEnumerable<AlternateContentChoice> choices = alternateContent.ChoicesByRequiredNamespaces.Select((c) => new AlternateContentChoice(c.Item1, () =>
      {
        // The lambda captures the choice and the part manager, so its content is written only when
        // the write manager runs the action.
        c.Item2.Accept(DrawingSerializationHelper.Instance, partManager);
      }));

      // With no fallback content, a null action is passed, so no fallback branch is written.
      Action fallback = alternateContent.FallbackContent == null
        ? null
        : (() => alternateContent.FallbackContent.Accept(DrawingSerializationHelper.Instance, partManager));

      // The choices are built lazily by Select, so each AlternateContentChoice is created while
      // WriteAlternateContentElement enumerates them.
      partManager.XmlWriteManager.WriteAlternateContentElement(choices, fallback, true);
    }

    private static void SaveBlipElement(this XmlPartManagerBase partManager, CT_Blip blip)
    {
      if (blip == null)
        return;

      // CState stays nullable, so an absent compression state is passed through as null.
      DrawingMLMain.WriteBlipElement(partManager, blip.Embed, blip.Link, blip.CState);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveBlipFillElement(this XmlPartManagerBase partManager, CT_BlipFillProperties blipFillProperties, bool isForCT_Picture = false)
    {
      if (blipFillProperties == null)
        return;

      // A picture's blipFill goes through the drawing-properties namespace writer, while a blip
      // fill used as a shape fill goes through the main DrawingML writer. This mirrors the two
      // branches in LoadBlipFillElement.
      if (isForCT_Picture)
      {
        // A Dpi of 0 and a RotWithShape of false are passed as null, so those attributes are left
        // out of the output rather than written with their default values.
        partManager.DocumentManager.DrawingPropertiesNamespace.WriteBlipFillElement(partManager,
          blipFillProperties.Dpi == 0 ? null : blipFillProperties.Dpi,
          blipFillProperties.RotWithShape == false ? null : blipFillProperties.RotWithShape);
      }
      else
      {
        // The same defaults are dropped here: a Dpi of 0 and a RotWithShape of false are passed as
        // null.
        DrawingMLMain.WriteBlipFillElement(partManager,
          blipFillProperties.Dpi == 0 ? null : blipFillProperties.Dpi,
          blipFillProperties.RotWithShape == false ? null : blipFillProperties.RotWithShape);
      }

      // SaveBlipElement and SaveSrcRectElement each return without output when their part is null.
      SaveBlipElement(partManager, blipFillProperties.Blip);
      SaveSrcRectElement(partManager, blipFillProperties.SrcRect);

      // The fill mode is written after blip and srcRect, so these elements come out in the order
      // blip, srcRect, stretch.
      if (blipFillProperties.FillMode != null)
        blipFillProperties.FillMode.Accept(DrawingSerializationHelper.Instance, partManager);
      
      // This closes the blipFill element opened by whichever of the two writers ran above.
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveBlueElement(this XmlPartManagerBase partManager, ColorTransform_Blue blue)
    {
      if (blue == null)
        return;

      DrawingMLMain.WriteBlueElement(partManager, blue.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveBlueModElement(this XmlPartManagerBase partManager, ColorTransform_BlueMod blueMod)
    {
      if (blueMod == null)
        return;

      DrawingMLMain.WriteBlueModElement(partManager, blueMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveBlueOffElement(this XmlPartManagerBase partManager, ColorTransform_BlueOff blueOff)
    {
      if (blueOff == null)
        return;

      DrawingMLMain.WriteBlueOffElement(partManager, blueOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveBodyPrElement(this XmlPartManagerBase partManager, CT_TextBodyProperties textBodyProperties)
    {
      if (textBodyProperties == null)
        return;

      // All nineteen properties pass through unchanged, in the same order as the out parameters of
      // ReadBodyPrElement.
      DrawingMLMain.WriteBodyPrElement(partManager,
        textBodyProperties.Rotation, textBodyProperties.ParagraphSpacing, textBodyProperties.TextVerticalOverflow,
        textBodyProperties.TextHorizontalOverflow, textBodyProperties.VerticalText, textBodyProperties.TextWrappingType,
        textBodyProperties.LeftInset, textBodyProperties.TopInset, textBodyProperties.RightInset, textBodyProperties.BottomInset,
        textBodyProperties.NumberOfColumns, textBodyProperties.SpaceBetweenColumns, textBodyProperties.ColumnsRightToLeft,
        textBodyProperties.FromWordArt, textBodyProperties.Anchor, textBodyProperties.AnchorCenter, textBodyProperties.ForceAntiAlias,
        textBodyProperties.TextUpright, textBodyProperties.CompatibleLineSpacing);
      // Nothing is written between the start of bodyPr and its end, so the element is closed right
      // after its attributes.
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveChExtElement(this XmlPartManagerBase partManager, CT_PositiveSize2D positiveSize2D)
    {
      if (positiveSize2D == null)
        return;

      // chExt is written with the same extent type as ext, only the element name differs.
      DrawingMLMain.WriteChExtElement(partManager, positiveSize2D.CX, positiveSize2D.CY);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveChOffElement(this XmlPartManagerBase partManager, CT_Point2D point2D)
    {
      if (point2D == null)
        return;

      DrawingMLMain.WriteChOffElement(partManager, point2D.X, point2D.Y);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCNvCxnSpPrElement(this XmlPartManagerBase partManager, CT_NonVisualConnectorProperties nonVisualConnectorProperties)
    {
      if (nonVisualConnectorProperties == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvCxnSpPrElement(partManager);

      // Children are written in the order locks, start connection, end connection. Each writer
      // returns without output when its part is null.
      SaveCxnSpLocksElement(partManager, nonVisualConnectorProperties.CxnSpLocks);
      SaveStCxnElement(partManager, nonVisualConnectorProperties.StCxn);
      SaveEndCxnElement(partManager, nonVisualConnectorProperties.EndCxn);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCNvGraphicFramePrElement(this XmlPartManagerBase partManager, CT_NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties)
    {
      if (nonVisualGraphicFrameProperties == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvGraphicFramePrElement(partManager);

      // Frame locks are the only child written inside cNvGraphicFramePr.
      SaveGraphicFrameLocksElement(partManager, nonVisualGraphicFrameProperties.GraphicFrameLocks);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCNvGrpSpPrElement(this XmlPartManagerBase partManager, CT_NonVisualGroupDrawingShapeProps nonVisualGroupDrawingShapeProps)
    {
      if (nonVisualGroupDrawingShapeProps == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvGrpSpPrElement(partManager);

      // Group locks are the only child written inside cNvGrpSpPr.
      SaveGrpSpLocksElement(partManager, nonVisualGroupDrawingShapeProps.GrpSpLocks);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCNvPicPrElement(this XmlPartManagerBase partManager, CT_NonVisualPictureProperties nonVisualPictureProperties)
    {
      if (nonVisualPictureProperties == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvPicPrElement(partManager, nonVisualPictureProperties.PreferRelativeResize);

      // Picture locks are the only child written inside cNvPicPr.
      SavePicLocksElement(partManager, nonVisualPictureProperties.PicLocks);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCNvPrElement(this XmlPartManagerBase partManager, CT_NonVisualDrawingProps nonVisualDrawingProps)
    {
      if (nonVisualDrawingProps == null)
        return;

      // All five values go on the start tag, and the element is closed at once since cNvPr gets no
      // children here.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvPrElement(partManager, nonVisualDrawingProps.Id,
        nonVisualDrawingProps.Name, nonVisualDrawingProps.Descr, nonVisualDrawingProps.Hidden, nonVisualDrawingProps.Title);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCNvSpPrElement(this XmlPartManagerBase partManager, CT_NonVisualDrawingShapeProps nonVisualDrawingShapeProps)
    {
      if (nonVisualDrawingShapeProps == null)
        return;

      // Shape locks are the only child written inside cNvSpPr.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvSpPrElement(partManager, nonVisualDrawingShapeProps.TxBox);

      SaveSpLocksElement(partManager, nonVisualDrawingShapeProps.SpLocks);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCompElement(this XmlPartManagerBase partManager, ColorTransform_Comp comp)
    {
      if (comp == null)
        return;

      // Comp carries no value, so its writer takes only the part manager.
      DrawingMLMain.WriteCompElement(partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCsElement(this XmlPartManagerBase partManager, CT_TextFont textFont)
    {
      if (textFont == null)
        return;

      // When no charset was loaded, the value 1 is written as a fallback. For example, a run font
      // read without a charset is saved with charset 1.
      sbyte charset = textFont.Charset ?? 1;
      DrawingMLMain.WriteCsElement(partManager, textFont.Typeface, textFont.Panose, textFont.PitchFamily, charset);
      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// The callback opens the element and this helper closes it. A null value writes nothing.
    /// </summary>
    private static void SaveCT_LineEndPropertiesElement(this XmlPartManagerBase partManager, CT_LineEndProperties lineEndProperties, Action<XmlPartManagerBase, ST_LineEndType?, ST_LineEndWidth?, ST_LineEndLength?> saveElementCallback)
    {
      if (lineEndProperties == null)
        return;

      // The callback opens the element with its three optional attributes. For example,
      // SaveHeadEndElement passes DrawingMLMain.WriteHeadEndElement here.
      saveElementCallback.Invoke(partManager, lineEndProperties.Type, lineEndProperties.W, lineEndProperties.Len);
      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// The callback opens the element and this helper closes it. A null rectangle writes nothing.
    /// </summary>
    private static void SaveCT_RelativeRectElement(this XmlPartManagerBase partManager, CT_RelativeRect relativeRect, Action<XmlPartManagerBase, ST_Percentage, ST_Percentage, ST_Percentage, ST_Percentage> saveElementCallback)
    {
      if (relativeRect == null)
        return;

      // For example, SaveFillRectElement passes DrawingMLMain.WriteFillRectElement, and
      // SaveSrcRectElement passes DrawingMLMain.WriteSrcRectElement.
      saveElementCallback.Invoke(partManager, relativeRect.L, relativeRect.T, relativeRect.R, relativeRect.B);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCustGeomElement(this XmlPartManagerBase partManager, CT_CustomGeometry2D customGeometry2D)
    {
      // No WriteEndElement call follows the raw write, unlike the other Save methods, so the
      // cached XML must carry its own closing tag.
      if (customGeometry2D == null)
        return;

      // Custom geometry is written back from its cached raw XML and is not rebuilt from an object
      // model.
      partManager.XmlWriteManager.WriteRawXml(customGeometry2D.XmlCache);
    }

    private static void SaveCxnSpElement(this XmlPartManagerBase partManager, CT_Connector connector)
    {
      if (connector == null)
        return;

      // The connector is always written with a null macro and fPublished false. The values loaded
      // into the model are not used here.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCxnSpElement(partManager, null, false);

      // Children are written as non-visual properties, shape properties, then style.
      SaveNvCxnSpPrElement(partManager, connector.NvCxnSpPr);
      SaveSpPrElement(partManager, connector.SpPr);
      SaveStyleElement(partManager, connector.Style);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveCxnSpLocksElement(this XmlPartManagerBase partManager, CT_ConnectorLocking connectorLocking)
    {
      if (connectorLocking == null)
        return;

      // All ten lock flags go on the start tag and the element is closed right after them.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteCxnSpLocksElement(partManager,
        connectorLocking.NoGrp, connectorLocking.NoSelect, connectorLocking.NoRot, connectorLocking.NoChangeAspect, connectorLocking.NoMove, connectorLocking.NoResize, connectorLocking.NoEditPoints, connectorLocking.NoAdjustHandles, connectorLocking.NoChangeArrowheads, connectorLocking.NoChangeShapeType);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveEaElement(this XmlPartManagerBase partManager, CT_TextFont textFont)
    {
      if (textFont == null)
        return;

      // When the font has no charset, 1 is written, the same fallback used for the cs and latin
      // fonts.
      sbyte charset = textFont.Charset ?? 1;
      DrawingMLMain.WriteEaElement(partManager, textFont.Typeface, textFont.Panose, textFont.PitchFamily, charset);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveEffectRefElement(this XmlPartManagerBase partManager, CT_StyleMatrixReference styleMatrixReference)
    {
      if (styleMatrixReference == null)
        return;

      // The index goes on the start tag, before any child color.
      DrawingMLMain.WriteEffectRefElement(partManager, styleMatrixReference.Idx);
      // The reference color is optional, and when it is null only the idx attribute is written.
      if (styleMatrixReference.Color != null)
        styleMatrixReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveEndCxnElement(this XmlPartManagerBase partManager, CT_Connection connection)
    {
      if (connection == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteEndCxnElement(partManager, connection.Id, connection.Idx);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveExtElement(this XmlPartManagerBase partManager, CT_PositiveSize2D positiveSize2D)
    {
      if (positiveSize2D == null)
        return;

      DrawingMLMain.WriteExtElement(partManager, positiveSize2D.CX, positiveSize2D.CY);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveFillRectElement(this XmlPartManagerBase partManager, CT_RelativeRect relativeRect)
    {
      SaveCT_RelativeRectElement(partManager, relativeRect, DrawingMLMain.WriteFillRectElement);
    }

    private static void SaveFillRefElement(this XmlPartManagerBase partManager, CT_StyleMatrixReference styleMatrixReference)
    {
      if (styleMatrixReference == null)
        return;

      DrawingMLMain.WriteFillRefElement(partManager, styleMatrixReference.Idx);
      // As with effectRef, the color is written as a child only when one is present.
      if (styleMatrixReference.Color != null)
        styleMatrixReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveFontRefElement(this XmlPartManagerBase partManager, CT_FontReference fontReference)
    {
      if (fontReference == null)
        return;

      DrawingMLMain.WriteFontRefElement(partManager, fontReference.Idx);
      // A font reference writes its color the same way when one is present.
      if (fontReference.Color != null)
        fontReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGdElement(this XmlPartManagerBase partManager, CT_GeomGuide geomGuide)
    {
      if (geomGuide == null)
        return;

      // Name and formula are written as read by LoadGdElement.
      DrawingMLMain.WriteGdElement(partManager, geomGuide.Name, geomGuide.Fmla);
      partManager.XmlWriteManager.WriteEndElement();
    }

    public static void SaveGraphicDataContent(this XmlPartManagerBase partManager, Tuple<string, object> contentByStrictElementName)
    {
      // Stored content is checked in this order: shape-like content first, then a relationship id,
      // then a slicer. An object of any other type is dropped without output.
      IGraphicalObjectContent content = contentByStrictElementName.Item2 as IGraphicalObjectContent;
      // Shape-like content is tested first, so an object that is both graphical content and one of
      // the later types is written as graphical content.
      if (content != null)
      {
        content.Accept(DrawingSerializationHelper.Instance, partManager);
        return;
      }

      // For example, a pair whose key is the strict chart name and whose object is a CT_RelId
      // writes a chart element for that id through DrawingMLChart.
      CT_RelId ctRelId = contentByStrictElementName.Item2 as CT_RelId;
      if (ctRelId != null)
      {
        // The key picks the chart writer. A CT_RelId stored under any other key is skipped without
        // writing anything, and the method still returns.
        switch (contentByStrictElementName.Item1)
        {
          case "http://purl.oclc.org/ooxml/drawingml/chart/chart":
            DrawingMLChart.WriteChartElement(partManager, ctRelId.Id);
            partManager.XmlWriteManager.WriteEndElement();
            break;
          case "http://schemas.microsoft.com/office/drawing/2014/chartex/chart":
            DrawingMLChart2014.WriteChartElement(partManager, ctRelId.Id);
            partManager.XmlWriteManager.WriteEndElement();
            break;
        }
        return;
      }

      CT_Slicer slicer = contentByStrictElementName.Item2 as CT_Slicer;
      if (slicer != null)
      {
        // A slicer is only written when its key is the slicer element name. Under any other key
        // nothing is written.
        switch (contentByStrictElementName.Item1)
        {
          case "http://schemas.microsoft.com/office/drawing/2010/slicer/slicer":
            Drawing2010Slicer.WriteSlicerElement(partManager, slicer.Name);
            partManager.XmlWriteManager.WriteEndElement();
            break;
        }
        return;
      }
    }

    /// <summary>
    /// This is a public entry point. A null graphic writes nothing, and otherwise the graphic data
    /// is nested inside the graphic element.
    /// </summary>
    public static void SaveGraphicElement(this XmlPartManagerBase partManager, CT_GraphicalObject graphicalObject)
    {
      if (graphicalObject == null)
        return;

      DrawingMLMain.WriteGraphicElement(partManager);
      // The graphic data is written between the graphic element's opening and the WriteEndElement
      // that closes it.
      SaveGraphicDataElement(partManager, graphicalObject.GraphicData);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGraphicFrameElement(this XmlPartManagerBase partManager, CT_GraphicalObjectFrame graphicalObjectFrame)
    {
      if (graphicalObjectFrame == null)
        return;

      // Unlike shapes, pictures and connectors, the frame writes its own Macro and FPublished
      // values.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteGraphicFrameElement(partManager, graphicalObjectFrame.Macro, graphicalObjectFrame.FPublished);

      SaveNvGraphicFramePrElement(partManager, graphicalObjectFrame.NvGraphicFramePr);
      // A graphic frame's xfrm goes through the drawing-properties namespace writer, while
      // shape-properties xfrm goes through DrawingMLMain.
      SaveXfrmElement(partManager, graphicalObjectFrame.Xfrm, partManager.DocumentManager.DrawingPropertiesNamespace.WriteXfrmElement);
      // The graphic element follows the frame's non-visual properties and xfrm, and its writer
      // returns early on null.
      SaveGraphicElement(partManager, graphicalObjectFrame.Graphic);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGraphicFrameLocksElement(this XmlPartManagerBase partManager, CT_GraphicalObjectFrameLocking graphicalObjectFrameLocking)
    {
      if (graphicalObjectFrameLocking == null)
        return;

      // NoDrilldown appears only in the frame locks, and DrawingMLMain writes them with six flags.
      DrawingMLMain.WriteGraphicFrameLocksElement(partManager, graphicalObjectFrameLocking.NoGrp, graphicalObjectFrameLocking.NoDrilldown, graphicalObjectFrameLocking.NoSelect, graphicalObjectFrameLocking.NoChangeAspect, graphicalObjectFrameLocking.NoMove, graphicalObjectFrameLocking.NoResize);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGrayElement(this XmlPartManagerBase partManager, ColorTransform_Gray gray)
    {
      if (gray == null)
        return;

      DrawingMLMain.WriteGrayElement(partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGreenElement(this XmlPartManagerBase partManager, ColorTransform_Green green)
    {
      if (green == null)
        return;

      DrawingMLMain.WriteGreenElement(partManager, green.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGreenModElement(this XmlPartManagerBase partManager, ColorTransform_GreenMod greenMod)
    {
      if (greenMod == null)
        return;

      DrawingMLMain.WriteGreenModElement(partManager, greenMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGreenOffElement(this XmlPartManagerBase partManager, ColorTransform_GreenOff greenOff)
    {
      if (greenOff == null)
        return;

      DrawingMLMain.WriteGreenOffElement(partManager, greenOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGrpSpElement(this XmlPartManagerBase partManager, CT_GroupShape groupShape)
    {
      if (groupShape == null)
        return;

      // The group's start tag takes no attributes.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteGrpSpElement(partManager);

      SaveNvGrpSpPrElement(partManager, groupShape.NvGrpSpPr);
      // Group shape properties come before the child shapes, and SaveGrpSpPrElement returns early
      // when they are null.
      SaveGrpSpPrElement(partManager, groupShape.GrpSpPr);
      // Child shapes are written after the non-visual and group properties, in list order.
      groupShape.Shapes.ForEach(s => s.Accept(DrawingSerializationHelper.Instance, partManager));

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGrpSpLocksElement(this XmlPartManagerBase partManager, CT_GroupLocking groupLocking)
    {
      if (groupLocking == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteGrpSpLocksElement(partManager, groupLocking.NoGrp, groupLocking.NoUngrp, groupLocking.NoSelect, groupLocking.NoRot,
        groupLocking.NoChangeAspect, groupLocking.NoMove, groupLocking.NoResize);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveGrpSpPrElement(this XmlPartManagerBase partManager, CT_GroupShapeProperties groupShapeProperties)
    {
      if (groupShapeProperties == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteGrpSpPrElement(partManager, groupShapeProperties.BwMode);

      // Only two arguments are passed, so the group overload of SaveXfrmElement is used and the
      // xfrm is written with child offset and child extents.
      SaveXfrmElement(partManager, groupShapeProperties.Xfrm);

      // The group's fill goes through the fill visitor, so a group fill object in this slot writes
      // nothing.
      if (groupShapeProperties.Fill != null)
        groupShapeProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveHeadEndElement(this XmlPartManagerBase partManager, CT_LineEndProperties lineEndProperties)
    {
      SaveCT_LineEndPropertiesElement(partManager, lineEndProperties, DrawingMLMain.WriteHeadEndElement);
    }

    private static void SaveHueElement(this XmlPartManagerBase partManager, ColorTransform_Hue hue)
    {
      if (hue == null)
        return;

      DrawingMLMain.WriteHueElement(partManager, hue.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveHueModElement(this XmlPartManagerBase partManager, ColorTransform_HueMod hueMod)
    {
      if (hueMod == null)
        return;

      DrawingMLMain.WriteHueModElement(partManager, hueMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveHueOffElement(this XmlPartManagerBase partManager, ColorTransform_HueOff hueOff)
    {
      if (hueOff == null)
        return;

      DrawingMLMain.WriteHueOffElement(partManager, hueOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveInvElement(this XmlPartManagerBase partManager, ColorTransform_Inv inv)
    {
      if (inv == null)
        return;

      DrawingMLMain.WriteInvElement(partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveLatinElement(this XmlPartManagerBase partManager, CT_TextFont textFont)
    {
      if (textFont == null)
        return;

      // When the font has no charset, 1 is written, the same fallback used for the cs and ea
      // fonts.
      sbyte charset = textFont.Charset ?? 1;
      DrawingMLMain.WriteLatinElement(partManager, textFont.Typeface, textFont.Panose, textFont.PitchFamily, charset);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveLnElement(this XmlPartManagerBase partManager, CT_LineProperties lineProperties)
    {
      if (lineProperties == null)
        return;

      // All four line attributes stay nullable on the way out.
      DrawingMLMain.WriteLnElement(partManager, lineProperties.W, lineProperties.Cap, lineProperties.Cmpd, lineProperties.Algn);
      // The line children are written in this order: fill, dash, join, head end, tail end.
      if (lineProperties.Fill != null)
        lineProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);
      if (lineProperties.LineDash != null)
        lineProperties.LineDash.Accept(DrawingSerializationHelper.Instance, partManager);
      if (lineProperties.LineJoin != null)
        lineProperties.LineJoin.Accept(DrawingSerializationHelper.Instance, partManager);
      SaveHeadEndElement(partManager, lineProperties.HeadEnd);
      SaveTailEndElement(partManager, lineProperties.TailEnd);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveLnRefElement(this XmlPartManagerBase partManager, CT_StyleMatrixReference styleMatrixReference)
    {
      if (styleMatrixReference == null)
        return;

      DrawingMLMain.WriteLnRefElement(partManager, styleMatrixReference.Idx);
      if (styleMatrixReference.Color != null)
        styleMatrixReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveLumElement(this XmlPartManagerBase partManager, ColorTransform_Lum lum)
    {
      if (lum == null)
        return;

      DrawingMLMain.WriteLumElement(partManager, lum.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveLumModElement(this XmlPartManagerBase partManager, ColorTransform_LumMod lumMod)
    {
      if (lumMod == null)
        return;

      DrawingMLMain.WriteLumModElement(partManager, lumMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveLumOffElement(this XmlPartManagerBase partManager, ColorTransform_LumOff lumOff)
    {
      if (lumOff == null)
        return;

      DrawingMLMain.WriteLumOffElement(partManager, lumOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveNoFillElement(this XmlPartManagerBase partManager, CT_NoFillProperties noFillProperties)
    {
      if (noFillProperties == null)
        return;

      DrawingMLMain.WriteNoFillElement(partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveNvCxnSpPrElement(this XmlPartManagerBase partManager, CT_ConnectorNonVisual connectorNonVisual)
    {
      if (connectorNonVisual == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvCxnSpPrElement(partManager);

      // cNvPr comes before cNvCxnSpPr inside nvCxnSpPr.
      SaveCNvPrElement(partManager, connectorNonVisual.CNvPr);
      SaveCNvCxnSpPrElement(partManager, connectorNonVisual.CNvCxnSpPr);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveNvGraphicFramePrElement(this XmlPartManagerBase partManager, CT_GraphicalObjectFrameNonVisual graphicalObjectFrameNonVisual)
    {
      if (graphicalObjectFrameNonVisual == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvGraphicFramePrElement(partManager);

      // cNvPr comes before cNvGraphicFramePr inside nvGraphicFramePr.
      SaveCNvPrElement(partManager, graphicalObjectFrameNonVisual.CNvPr);
      SaveCNvGraphicFramePrElement(partManager, graphicalObjectFrameNonVisual.CNvGraphicFramePr);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveNvGrpSpPrElement(this XmlPartManagerBase partManager, CT_GroupShapeNonVisual groupShapeNonVisual)
    {
      if (groupShapeNonVisual == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvGrpSpPrElement(partManager);

      // cNvPr comes before cNvGrpSpPr inside nvGrpSpPr.
      SaveCNvPrElement(partManager, groupShapeNonVisual.CNvPr);
      SaveCNvGrpSpPrElement(partManager, groupShapeNonVisual.CNvGrpSpPr);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveNvPicPrElement(this XmlPartManagerBase partManager, CT_PictureNonVisual pictureNonVisual)
    {
      if (pictureNonVisual == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvPicPrElement(partManager);

      // cNvPr comes before cNvPicPr inside nvPicPr.
      SaveCNvPrElement(partManager, pictureNonVisual.CNvPr);
      SaveCNvPicPrElement(partManager, pictureNonVisual.CNvPicPr);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveNvSpPrElement(this XmlPartManagerBase partManager, CT_ShapeNonVisual shapeNonVisual)
    {
      if (shapeNonVisual == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvSpPrElement(partManager);

      // cNvPr comes before cNvSpPr inside nvSpPr.
      SaveCNvPrElement(partManager, shapeNonVisual.CNvPr);
      SaveCNvSpPrElement(partManager, shapeNonVisual.CNvSpPr);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveOffElement(this XmlPartManagerBase partManager, CT_Point2D point2D)
    {
      if (point2D == null)
        return;

      DrawingMLMain.WriteOffElement(partManager, point2D.X, point2D.Y);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SavePElement(this XmlPartManagerBase partManager, CT_TextParagraph textParagraph)
    {
      if (textParagraph == null)
        return;

      DrawingMLMain.WritePElement(partManager);

      // Paragraph properties are written first, before any run.
      SavePPrElement(partManager, textParagraph.PPr);
      
      // Runs are written in list order after the paragraph properties, which follows the order in
      // which they were loaded.
      textParagraph.R.ForEach(r => r.Accept(DrawingSerializationHelper.Instance, partManager));

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SavePicElement(this XmlPartManagerBase partManager, CT_Picture picture)
    {
      if (picture == null)
        return;

      // The picture is always written with an empty macro and fPublished false, regardless of the
      // loaded values.
      partManager.DocumentManager.DrawingPropertiesNamespace.WritePicElement(partManager, "", false);

      SaveNvPicPrElement(partManager, picture.NvPicPr);
      // Passing true routes the blip fill through the drawing-properties writer, matching the
      // picture branch of LoadBlipFillElement.
      SaveBlipFillElement(partManager, picture.BlipFill, true);
      // Shape properties come after the blip fill inside the picture.
      SaveSpPrElement(partManager, picture.SpPr);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SavePicLocksElement(this XmlPartManagerBase partManager, CT_PictureLocking pictureLocking)
    {
      if (pictureLocking == null)
        return;

      DrawingMLMain.WritePicLocksElement(partManager, pictureLocking.NoGrp, pictureLocking.NoSelect, pictureLocking.NoRot, pictureLocking.NoChangeAspect, pictureLocking.NoMove, pictureLocking.NoResize, pictureLocking.NoEditPoints, pictureLocking.NoAdjustHandles, pictureLocking.NoChangeArrowheads, pictureLocking.NoChangeShapeType, pictureLocking.NoCrop);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SavePPrElement(this XmlPartManagerBase partManager, CT_TextParagraphProperties textParagraphProperties)
    {
      if (textParagraphProperties == null)
        return;

      // Only attributes are written, and the element is closed without any child elements.
      DrawingMLMain.WritePPrElement(partManager, textParagraphProperties.MarL, textParagraphProperties.MarR, textParagraphProperties.Lvl, textParagraphProperties.Indent, textParagraphProperties.Algn, textParagraphProperties.DefTabSz, textParagraphProperties.Rtl, textParagraphProperties.EaLnBrk, textParagraphProperties.FontAlgn, textParagraphProperties.LatinLnBrk, textParagraphProperties.HangingPunct);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SavePrstClrElement(this XmlPartManagerBase partManager, CT_PresetColor_Core prstColor)
    {
      if (prstColor == null)
        return;

      DrawingMLMain.WritePrstClrElement(partManager, prstColor.Value);
      // A color's transforms are written as children of the color element, before the element is
      // closed.
      prstColor.ColorTransforms.ForEach(t => t.Accept(DrawingSerializationHelper.Instance, partManager));
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SavePrstGeomElement(this XmlPartManagerBase partManager, CT_PresetGeometry2D presetGeometry2D)
    {
      if (presetGeometry2D == null)
        return;

      DrawingMLMain.WritePrstGeomElement(partManager, presetGeometry2D.Prst);
      // The adjust value list is written inside prstGeom, before the element is closed.
      SaveAvLstElement(partManager, presetGeometry2D.AvLst);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveRedElement(this XmlPartManagerBase partManager, ColorTransform_Red red)
    {
      if (red == null)
        return;

      DrawingMLMain.WriteRedElement(partManager, red.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveRedModElement(this XmlPartManagerBase partManager, ColorTransform_RedMod redMod)
    {
      if (redMod == null)
        return;

      DrawingMLMain.WriteRedModElement(partManager, redMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveRedOffElement(this XmlPartManagerBase partManager, ColorTransform_RedOff redOff)
    {
      if (redOff == null)
        return;

      DrawingMLMain.WriteRedOffElement(partManager, redOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveRElement(this XmlPartManagerBase partManager, CT_RegularTextRun regularTextRun)
    {
      if (regularTextRun == null)
        return;

      DrawingMLMain.WriteRElement(partManager);

      // rPr precedes t inside the run, and SaveRPrElement writes nothing when the run has no
      // properties.
      SaveRPrElement(partManager, regularTextRun.RPr);
      DrawingMLMain.WriteTElement(partManager, regularTextRun.T);

      // Two end-element calls are needed here. The first closes the text element opened by
      // WriteTElement and the second closes the run element, so removing either one would leave
      // the XML unbalanced.
      partManager.XmlWriteManager.WriteEndElement();
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveRPrElement(this XmlPartManagerBase partManager, CT_TextCharacterProperties textCharacterProperties)
    {
      if (textCharacterProperties == null)
        return;

      // The int size is converted back to ST_TextFontSize, and null is kept as null so the
      // attribute can be omitted.
      DrawingMLMain.WriteRPrElement(partManager, textCharacterProperties.Kumimoji, textCharacterProperties.Lang, textCharacterProperties.AltLang, textCharacterProperties.Sz == null ? null : (ST_TextFontSize?)textCharacterProperties.Sz.GetValueOrDefault(), textCharacterProperties.B, textCharacterProperties.I, textCharacterProperties.U, textCharacterProperties.Strike, textCharacterProperties.Kern, textCharacterProperties.Cap, textCharacterProperties.Spc, textCharacterProperties.NormalizeH, textCharacterProperties.Baseline, textCharacterProperties.NoProof, textCharacterProperties.Dirty, textCharacterProperties.Err, textCharacterProperties.SmtClean, textCharacterProperties.SmtId, textCharacterProperties.Bmk);
      // Unlike the other Save methods here, this one does not call WriteEndElement after handing
      // the child content to SaveTextCharacterPropertiesContent.
      SaveTextCharacterPropertiesContent(partManager, textCharacterProperties);
    }

    private static void SaveSatElement(this XmlPartManagerBase partManager, ColorTransform_Sat sat)
    {
      if (sat == null)
        return;

      DrawingMLMain.WriteSatElement(partManager, sat.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSatModElement(this XmlPartManagerBase partManager, ColorTransform_SatMod satMod)
    {
      if (satMod == null)
        return;

      DrawingMLMain.WriteSatModElement(partManager, satMod.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSatOffElement(this XmlPartManagerBase partManager, ColorTransform_SatOff satOff)
    {
      if (satOff == null)
        return;

      DrawingMLMain.WriteSatOffElement(partManager, satOff.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSchemeClrElement(this XmlPartManagerBase partManager, CT_SchemeColor solidSchemeColor)
    {
      if (solidSchemeColor == null)
        return;

      DrawingMLMain.WriteSchemeClrElement(partManager, solidSchemeColor.Value);
      // Transforms are written in list order, which is the order in which they were read.
      solidSchemeColor.ColorTransforms.ForEach(t => t.Accept(DrawingSerializationHelper.Instance, partManager));
      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// This is a public entry point, and a null content writes nothing.
    /// </summary>
    public static void SaveGraphicalObjectContent(this XmlPartManagerBase partManager, IGraphicalObjectContent content)
    {
      if (content == null)
        return;

      content.Accept(DrawingSerializationHelper.Instance, partManager);
    }

    private static void SaveSolidFillElement(this XmlPartManagerBase partManager, CT_SolidFillProperties solidFillProperties)
    {
      if (solidFillProperties == null)
        return;

      DrawingMLMain.WriteSolidFillElement(partManager);
      // A solid fill with no color is written as an empty solidFill element.
      if (solidFillProperties.Value != null)
        solidFillProperties.Value.Accept(DrawingSerializationHelper.Instance, partManager);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSpElement(this XmlPartManagerBase partManager, CT_Shape shape)
    {
      if (shape == null)
        return;

      // The shape's start tag always uses these fixed attribute values. The loaded Macro,
      // Textlink, FLocksText and FPublished are not used.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteSpElement(partManager, macro: null, textlink: null,
        fLocksText: true, fPublished: false);

      // Children go nvSpPr, spPr, style, txBody, and each writer returns early when its part is
      // null.
      SaveNvSpPrElement(partManager, shape.NvSpPr);
      SaveSpPrElement(partManager, shape.SpPr);
      SaveStyleElement(partManager, shape.Style);
      SaveTxBodyElement(partManager, shape.TxBody);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSpLocksElement(this XmlPartManagerBase partManager, CT_ShapeLocking shapeLocking)
    {
      if (shapeLocking == null)
        return;

      DrawingMLMain.WriteSpLocksElement(partManager, shapeLocking.NoGrp, shapeLocking.NoSelect, shapeLocking.NoRot, shapeLocking.NoChangeAspect, shapeLocking.NoMove, shapeLocking.NoResize, shapeLocking.NoEditPoints, shapeLocking.NoAdjustHandles, shapeLocking.NoChangeArrowheads, shapeLocking.NoChangeShapeType, shapeLocking.NoTextEdit);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSpPrElement(this XmlPartManagerBase partManager, CT_ShapeProperties shapeProperties)
    {
      if (shapeProperties == null)
        return;

      // The spPr start tag uses the drawing-properties writer, while its xfrm uses DrawingMLMain.
      partManager.DocumentManager.DrawingPropertiesNamespace.WriteSpPrElement(partManager, shapeProperties.BwMode);

      // The three-argument overload is chosen, so a CT_Transform2D here is written without child
      // offset or child extents.
      SaveXfrmElement(partManager, shapeProperties.Xfrm, DrawingMLMain.WriteXfrmElement);

      // Inside spPr the order is xfrm, geometry, fill, then line.
      if (shapeProperties.Geom != null)
        shapeProperties.Geom.Accept(DrawingSerializationHelper.Instance, partManager);

      if (shapeProperties.Fill != null)
        shapeProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);

      // The line comes last inside spPr, after any fill.
      SaveLnElement(partManager, shapeProperties.Ln);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSrcRectElement(this XmlPartManagerBase partManager, CT_RelativeRect relativeRect)
    {
      SaveCT_RelativeRectElement(partManager, relativeRect, DrawingMLMain.WriteSrcRectElement);
    }

    private static void SaveShadeElement(this XmlPartManagerBase partManager, ColorTransform_Shade shade)
    {
      if (shade == null)
        return;

      DrawingMLMain.WriteShadeElement(partManager, shade.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSrgbClrElement(this XmlPartManagerBase partManager, CT_SRgbColor srgbColor)
    {
      if (srgbColor == null)
        return;

      DrawingMLMain.WriteSrgbClrElement(partManager, srgbColor.Value);
      // Transforms are written inside srgbClr in list order before it is closed.
      srgbColor.ColorTransforms.ForEach(t => t.Accept(DrawingSerializationHelper.Instance, partManager));
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveStCxnElement(this XmlPartManagerBase partManager, CT_Connection connection)
    {
      if (connection == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteStCxnElement(partManager, connection.Id, connection.Idx);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveStretchElement(this XmlPartManagerBase partManager, CT_StretchInfoProperties stretchInfoProperties)
    {
      if (stretchInfoProperties == null)
        return;

      DrawingMLMain.WriteStretchElement(partManager);
      // fillRect is the only child written inside stretch.
      SaveFillRectElement(partManager, stretchInfoProperties.FillRect);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveStyleElement(this XmlPartManagerBase partManager, CT_ShapeStyle shapeStyle)
    {
      if (shapeStyle == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteStyleElement(partManager);

      // The style references are written in the order lnRef, fillRef, effectRef, fontRef.
      SaveLnRefElement(partManager, shapeStyle.LnRef);
      SaveFillRefElement(partManager, shapeStyle.FillRef);
      SaveEffectRefElement(partManager, shapeStyle.EffectRef);
      SaveFontRefElement(partManager, shapeStyle.FontRef);

      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveSysClrElement(this XmlPartManagerBase partManager, CT_SysColor sysColor)
    {
      if (sysColor == null)
        return;

      // The system color value and LastColor both go on the start tag, before the transforms.
      DrawingMLMain.WriteSysClrElement(partManager, sysColor.Value, sysColor.LastColor);
      sysColor.ColorTransforms.ForEach(t => t.Accept(DrawingSerializationHelper.Instance, partManager));
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveTailEndElement(this XmlPartManagerBase partManager, CT_LineEndProperties lineEndProperties)
    {
      SaveCT_LineEndPropertiesElement(partManager, lineEndProperties, DrawingMLMain.WriteTailEndElement);
    }

    private static void SaveTintElement(this XmlPartManagerBase partManager, ColorTransform_Tint tint)
    {
      if (tint == null)
        return;

      DrawingMLMain.WriteTintElement(partManager, tint.Value);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveXfrmElement(this XmlPartManagerBase partManager, CT_Transform2D transform2D, Action<XmlPartManagerBase, ST_Angle, bool, bool> writeElementCallback)
    {
      if (transform2D == null)
        return;

      // The resolved getters are written rather than the raw nullable properties, so the callback
      // always receives concrete rotation and flip values.
      writeElementCallback.Invoke(partManager, transform2D.GetRotationResolved(), transform2D.GetHorizontalFlipResolved(), transform2D.GetVerticalFlipResolved());
      // off is written before ext, and each returns without output when null.
      SaveOffElement(partManager, transform2D.Offset);
      SaveExtElement(partManager, transform2D.Extents);
      partManager.XmlWriteManager.WriteEndElement();
    }

    private static void SaveXfrmElement(this XmlPartManagerBase partManager, CT_GroupTransform2D groupTransform2D)
    {
      if (groupTransform2D == null)
        return;

      // The group form passes DrawingMLMain's writer directly, instead of taking a writer
      // callback.
      DrawingMLMain.WriteXfrmElement(partManager, groupTransform2D.GetRotationResolved(), groupTransform2D.GetHorizontalFlipResolved(), groupTransform2D.GetVerticalFlipResolved());
      SaveOffElement(partManager, groupTransform2D.Offset);
      SaveExtElement(partManager, groupTransform2D.Extents);
      // The child offset and child extents follow the offset and extents, and exist only on group
      // transforms.
      SaveChOffElement(partManager, groupTransform2D.ChildOffset);
      SaveChExtElement(partManager, groupTransform2D.ChildExtents);
      partManager.XmlWriteManager.WriteEndElement();
    }
    #endregion

    #endregion // callbacks

    #region RegisterLoadCallbacks

    /// <summary>
    /// Callbacks are keyed by strict qualified element name, so every name below must match the
    /// strict form used by the reader.
    /// </summary>
    public static void RegisterLoadCallbacks(XmlPartManagerBase partManager)
    {
      // The main DrawingML names are registered with no condition, one callback for each name, in
      // alphabetical order by element name.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alpha", LoadAlphaElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaMod", LoadAlphaModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOff", LoadAlphaOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/avLst", LoadAvLstElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blip", LoadBlipElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blipFill", LoadBlipFillElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blue", LoadBlueElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueMod", LoadBlueModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueOff", LoadBlueOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", LoadBodyPrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/chExt", LoadChExtElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/chOff", LoadChOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/comp", LoadCompElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cs", LoadCsElement, true);
      // defRPr has its own loader, which reads the same attributes as rPr but attaches to
      // paragraph properties.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defRPr", LoadDefRPrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ea", LoadEaElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectRef", LoadEffectRefElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ext", LoadExtElement, true);
      // Registering extLst with a loader that pushes the ignore marker keeps extension contents
      // from attaching to the shapes or colors around them.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extLst", LoadExtLstElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRect", LoadFillRectElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRef", LoadFillRefElement, true);
      // fld shares the run model but has its own loader, which appends a plain run to the
      // paragraph.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fld", LoadFldElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fontRef", LoadFontRefElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gd", LoadGdElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphic", LoadGraphicElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphicData", LoadGraphicDataElement, true);
      // graphicFrameLocks is registered only to check the support attribute, since its loader
      // creates no model object.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphicFrameLocks", LoadGraphicFrameLocksElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gray", LoadGrayElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/green", LoadGreenElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenMod", LoadGreenModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenOff", LoadGreenOffElement, true);
      // grpFill is registered under the DrawingML name grpFill, while its loader and model type
      // use the longer group fill name.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grpFill", LoadGroupFillElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/headEnd", LoadHeadEndElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hue", LoadHueElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueMod", LoadHueModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueOff", LoadHueOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/inv", LoadInvElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/latin", LoadLatinElement, true);
      // ln is handled by one loader for both shape properties and text character properties.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ln", LoadLnElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnRef", LoadLnRefElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", LoadLstStyleElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lum", LoadLumElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumMod", LoadLumModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumOff", LoadLumOffElement, true);
      // lvl1pPr is the only list style level registered here.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr", LoadLvl1pPrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noFill", LoadNoFillElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/off", LoadOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/p", LoadPElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/picLocks", LoadPicLocksElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pPr", LoadPPrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstClr", LoadPrstClrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", LoadPrstGeomElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/r", LoadRElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/red", LoadRedElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redMod", LoadRedModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redOff", LoadRedOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rPr", LoadRPrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sat", LoadSatElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satMod", LoadSatModElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satOff", LoadSatOffElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", LoadSchemeClrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/shade", LoadShadeElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/solidFill", LoadSolidFillElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spLocks", LoadSpLocksElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srcRect", LoadSrcRectElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srgbClr", LoadSrgbClrElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/stretch", LoadStretchElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sysClr", LoadSysClrElement, true);
      // t writes the run's text directly and pushes nothing.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/t", LoadTElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tailEnd", LoadTailEndElement, true);
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tint", LoadTintElement, true);
      // xfrm is registered here under the main name, and LoadXfrmElement picks the owner from the
      // stack.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/xfrm", LoadXfrmElement, true);

      // Chart and slicer elements are registered under their own namespaces rather than the main
      // DrawingML one.
      partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/chart", LoadChartElement, true);
      // The chartex chart is registered under its own key and uses its own loader,
      // LoadChartElementEx.
      partManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", LoadChartElementEx, true);
      // The slicer is registered under the 2010 slicer name that LoadSlicerElement also uses as
      // its content key.
      partManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2010/slicer/slicer", LoadSlicerElement, true);

      
      // Shape-level elements are registered under the names given by the document's
      // drawing-properties namespace. When that namespace is null, those elements get no
      // callbacks.
      DrawingNamespaceDefinitionBase drawingPropertiesNamespace = partManager.DocumentManager.DrawingPropertiesNamespace;
      if (drawingPropertiesNamespace != null)
      {
        // blipFill is registered under both the main and the drawing-properties names. The same
        // loader separates the picture case from the fill case.
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.blipFill, LoadBlipFillElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cNvCxnSpPr, LoadCNvCxnSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cNvGraphicFramePr, LoadCNvGraphicFramePrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cNvGrpSpPr, LoadCNvGrpSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cNvPicPr, LoadCNvPicPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cNvPr, LoadCNvPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cNvSpPr, LoadCNvSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cxnSp, LoadCxnSpElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.cxnSpLocks, LoadCxnSpLocksElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.endCxn, LoadEndCxnElement, true);
        // graphicFrame is registered with the other shape-level names, so a frame is loaded only
        // when a drawing-properties namespace is set.
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.graphicFrame, LoadGraphicFrameElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.grpSp, LoadGrpSpElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.grpSpLocks, LoadGrpSpLocksElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.grpSpPr, LoadGrpSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.nvCxnSpPr, LoadNvCxnSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.nvGraphicFramePr, LoadNvGraphicFramePrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.nvGrpSpPr, LoadNvGrpSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.nvPicPr, LoadNvPicPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.nvSpPr, LoadNvSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.pic, LoadPicElement, true);
        // sp is registered under the drawing-properties name. Its nested nvSpPr, spPr, style and
        // txBody use names from the same namespace.
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.sp, LoadSpElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.spPr, LoadSpPrElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.stCxn, LoadStCxnElement, true);
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.style, LoadStyleElement, true);
        // txBody comes from the drawing-properties namespace, while its bodyPr, lstStyle and p
        // come from the main DrawingML names.
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.txBody, LoadTxBodyElement, true);
        // xfrm is also registered under both names, and LoadXfrmElement decides its owner from the
        // stack.
        partManager.RegisterOnElementLoadedCallback(drawingPropertiesNamespace.xfrm, LoadXfrmElement, true);
      }
    }

    /// <summary>
    /// The form the drawing part managers call, with their own type: the same callbacks.
    /// </summary>
    public static void RegisterLoadCallbacks<TPartManager>(TPartManager partManager) where TPartManager : XmlPartManagerBase
    {
      // The cast selects the non-generic overload. Without it the call would bind back to this
      // generic method and call itself without end.
      RegisterLoadCallbacks((XmlPartManagerBase)partManager);
    }

    #endregion // RegisterLoadCallbacks
  }
}
