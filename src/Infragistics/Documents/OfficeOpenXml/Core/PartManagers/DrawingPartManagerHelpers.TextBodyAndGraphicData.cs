using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
  /// <summary>
  /// The writers DrawingPartManagerHelpers calls for a shape's text body, a graphic frame's data and a
  /// preset geometry's adjust values (ECMA-376 Part 1, 20.1.2.2.17, 20.1.9.5, 21.1.2.1.2).
  /// </summary>
  internal static partial class DrawingPartManagerHelpers
  {
    /// <summary>
    /// The adjust values are written in list order. A null list writes nothing.
    /// </summary>
    private static void SaveAvLstElement(this XmlPartManagerBase partManager, CT_GeomGuideList geomGuideList)
    {
      if (geomGuideList == null)
        return;

      DrawingMLMain.WriteAvLstElement(partManager);
      geomGuideList.Gd.ForEach(gd => SaveGdElement(partManager, gd));
      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// The contents are written in the order they were loaded, each by SaveGraphicDataContent.
    /// </summary>
    private static void SaveGraphicDataElement(this XmlPartManagerBase partManager, CT_GraphicalObjectData graphicalObjectData)
    {
      if (graphicalObjectData == null)
        return;

      DrawingMLMain.WriteGraphicDataElement(partManager, graphicalObjectData.Uri);
      graphicalObjectData.ContentByStrictElementName.ForEach(c => SaveGraphicDataContent(partManager, c));
      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// The text body goes through the drawing-properties namespace writer. Inside it the order is
    /// bodyPr (required, so an empty one is written when the body has none), lstStyle, then the
    /// paragraphs.
    /// </summary>
    private static void SaveTxBodyElement(this XmlPartManagerBase partManager, CT_TextBody textBody)
    {
      if (textBody == null)
        return;

      partManager.DocumentManager.DrawingPropertiesNamespace.WriteTxBodyElement(partManager);

      SaveBodyPrElement(partManager, textBody.BodyProperties ?? new CT_TextBodyProperties());
      SaveLstStyleElement(partManager, textBody.LstStyle);
      textBody.P.ForEach(p => SavePElement(partManager, p));

      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// Of the list styles only the first level is kept (LoadLvl1pPrElement); its paragraph
    /// properties are written as pPr's are, followed by its default run properties.
    /// </summary>
    private static void SaveLstStyleElement(this XmlPartManagerBase partManager, CT_TextListStyle textListStyle)
    {
      if (textListStyle == null)
        return;

      DrawingMLMain.WriteLstStyleElement(partManager);

      CT_TextParagraphProperties lvl1pPr = textListStyle.Lvl1pPr;
      if (lvl1pPr != null)
      {
        DrawingMLMain.WriteLvl1pPrElement(partManager, lvl1pPr.MarL, lvl1pPr.MarR, lvl1pPr.Lvl, lvl1pPr.Indent, lvl1pPr.Algn, lvl1pPr.DefTabSz, lvl1pPr.Rtl, lvl1pPr.EaLnBrk, lvl1pPr.FontAlgn, lvl1pPr.LatinLnBrk, lvl1pPr.HangingPunct);
        SaveDefRPrElement(partManager, lvl1pPr.DefRPr);
        partManager.XmlWriteManager.WriteEndElement();
      }

      partManager.XmlWriteManager.WriteEndElement();
    }

    /// <summary>
    /// The default run properties are written as rPr is: attributes, then line, fill and the latin,
    /// ea and cs fonts.
    /// </summary>
    private static void SaveDefRPrElement(this XmlPartManagerBase partManager, CT_TextCharacterProperties textCharacterProperties)
    {
      if (textCharacterProperties == null)
        return;

      DrawingMLMain.WriteDefRPrElement(partManager, textCharacterProperties.Kumimoji, textCharacterProperties.Lang, textCharacterProperties.AltLang, textCharacterProperties.Sz == null ? null : (ST_TextFontSize?)textCharacterProperties.Sz.GetValueOrDefault(), textCharacterProperties.B, textCharacterProperties.I, textCharacterProperties.U, textCharacterProperties.Strike, textCharacterProperties.Kern, textCharacterProperties.Cap, textCharacterProperties.Spc, textCharacterProperties.NormalizeH, textCharacterProperties.Baseline, textCharacterProperties.NoProof, textCharacterProperties.Dirty, textCharacterProperties.Err, textCharacterProperties.SmtClean, textCharacterProperties.SmtId, textCharacterProperties.Bmk);
      SaveTextCharacterPropertiesContent(partManager, textCharacterProperties);
    }

    /// <summary>
    /// The children of an rPr or defRPr element, in their order - line, fill, then the latin, ea and cs fonts - and
    /// the end of the element.
    /// </summary>
    private static void SaveTextCharacterPropertiesContent(XmlPartManagerBase partManager, CT_TextCharacterProperties textCharacterProperties)
    {
      SaveLnElement(partManager, textCharacterProperties.Ln);

      if (textCharacterProperties.Fill != null)
        textCharacterProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);

      SaveLatinElement(partManager, textCharacterProperties.Latin);
      SaveEaElement(partManager, textCharacterProperties.Ea);
      SaveCsElement(partManager, textCharacterProperties.Cs);
      partManager.XmlWriteManager.WriteEndElement();
    }
  }
}
