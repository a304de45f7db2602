/*
 * Serializes an in-memory DrawingML object model to XML while a workbook is saved, with one Save
 * extension overload for each element type. Each overload opens its element, writes its optional
 * children by calling the matching overload on each child, and then closes the element, so the XML
 * nesting follows the call tree and every open is matched by one end. An element is opened in one
 * of three ways: writer.WriteStartElement with the "a" prefix, the type's static Write, which
 * writes attributes from the instance and leaves the element open, or a DMLUtils helper. Some
 * DMLUtils helpers write the whole element and others leave it open for children. Polymorphic
 * members such as Group properties, ISaveToXLSX list items and text runs get a null or their own
 * ElementName, so the object picks its own tag.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Static holder for the Save extension overloads. C# picks an extension overload from the
    /// compile-time type of the receiver, so a child reached through a base-typed property binds to
    /// a different overload than its runtime type would. Every overload takes the same partManager,
    /// saveManager and writer and passes them down unchanged, so the whole tree is written to one
    /// output in call order.
    /// </summary>
    internal static class DMLExtensions
    {
        #region Public methods

        #region a

        #region CT_StretchInfoProperties

        /// <summary>
        /// Opens the element with the "a" prefix, writes the optional fillRect child, and closes
        /// the element. The instance is not null-checked, so a null receiver throws at
        /// instance.FillRect. With FillRect null the output is an empty element with only the given
        /// name.
        /// </summary>
        public static void Save(this CT_StretchInfoProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            // fillRect is the only child this overload writes. When it is absent nothing is added
            // between the start and the end.
            if (null != instance.FillRect)
                instance.FillRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillRect");

            // Comes after the child so that fillRect is nested inside this element and not written
            // as a sibling.
            writer.WriteEndElement();
        }

        #endregion // CT_StretchInfoProperties

        #region CT_TileInfoProperties

        /// <summary>
        /// Hands the whole element to DMLUtils. No end element is written here, so the helper must
        /// open and close the element itself or the nesting of everything written after it shifts
        /// by one level. writer and saveManager are not passed on.
        /// </summary>
        public static void Save(this CT_TileInfoProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_TileInfoProperties(partManager, instance, elementName);
        }

        #endregion // CT_TileInfoProperties

        #region CT_RelativeRect

        /// <summary>
        /// Like the tile overload, this delegates the complete element to DMLUtils and adds no end
        /// element. Callers such as the stretch and path-shade overloads pass the child name they
        /// need as elementName.
        /// </summary>
        public static void Save(this CT_RelativeRect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_RelativeRect(partManager, instance, elementName);
        }
        #endregion // CT_RelativeRect

        #region CT_Blip_DML

        /// <summary>
        /// Writes a blip element and its effect children. A null instance returns before anything
        /// is written, so callers can pass an unset blip without checking. The default elementName
        /// lets callers omit the name, but the blip-fill and blip-bullet callers here pass the same
        /// name explicitly.
        /// </summary>
        public static void Save(this CT_Blip_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/blip")
        {
            if (null == instance)
                return;

            // Opens the blip element and writes its state, before any
            // effect children are added.
            CT_Blip_DML.Write(partManager, elementName, instance.CState);

            // From here on, each effect child is written only when its property is set, in the
            // fixed sequence of the statements below. Leaving every property null gives a blip
            // element that holds only what CT_Blip_DML.Write put on it.
            if (instance.AlphaBiLevel != null)
                instance.AlphaBiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel");

            // The alpha-ceiling and alpha-floor children each get an explicit name here, so the
            // default names on their own overloads are not used on this path.
            if (instance.AlphaCeiling != null)
                instance.AlphaCeiling.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling");
            if (instance.AlphaFloor != null)
                instance.AlphaFloor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaFloor");


            // From here on, each property is read once into a local, and the test and the Save
            // call use that local. The output is the same as reading the property twice when the
            // getter returns the same object.
            CT_AlphaInverseEffect alphaInv = instance.AlphaInv;
            if (alphaInv != null)
                alphaInv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv");

            CT_AlphaModulateEffect alphaMod = instance.AlphaMod;
            if (alphaMod != null)
                alphaMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");

            CT_AlphaModulateFixedEffect alphaModFix = instance.AlphaModFix;
            if (alphaModFix != null)
                alphaModFix.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix");

            CT_AlphaReplaceEffect AlphaRepl = instance.AlphaRepl;
            if (AlphaRepl != null)
                AlphaRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl");

            CT_BiLevelEffect biLevel = instance.BiLevel;
            if (biLevel != null)
                biLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel");

            CT_BlurEffect blur = instance.Blur;
            if (blur != null)
                blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

            CT_ColorChangeEffect clrChange = instance.ClrChange;
            if (clrChange != null)
                clrChange.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange");

            CT_ColorReplaceEffect clrRepl = instance.ClrRepl;
            if (clrRepl != null)
                clrRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl");

            CT_DuotoneEffect duotone = instance.Duotone;
            if (duotone != null)
                duotone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone");

            // The extension list is written at this point in the sequence, between the duotone
            // child and the fill-overlay child, following the order of these statements.
            CT_OfficeArtExtensionList extLst = instance.ExtLst;
            if (extLst != null)
                extLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            CT_FillOverlayEffect fillOverlay = instance.FillOverlay;
            if (fillOverlay != null)
                fillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

            CT_GrayscaleEffect grayScle = instance.Grayscl;
            if (grayScle != null)
                grayScle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl");

            CT_HSLEffect hsl = instance.Hsl;
            if (null != hsl)
            {
                // Writes the hsl child inline with Hue, Lum and Sat as attributes instead of
                // calling the CT_HSLEffect Save overload. Both paths produce the same element, but
                // a change to that overload does not reach this one.
                CT_HSLEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/hsl", hsl.Hue, hsl.Lum, hsl.Sat);
                // Closes the hsl element that CT_HSLEffect.Write left open, not the blip. Without
                // it the lum and tint children and the final end would all shift one level deeper.
                writer.WriteEndElement();
            }

            CT_LuminanceEffect lum = instance.Lum;
            if (null != lum)
            {
                // Same inline pattern as hsl: Bright and Contrast become attributes, and the next
                // line closes only the lum element.
                CT_LuminanceEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/lum", lum.Bright, lum.Contrast);
                writer.WriteEndElement();
            }

            CT_TintEffect tint = instance.Tint;
            if (null != tint)
            {
                // Same inline pattern for tint, with Amt and Hue as attributes, closed right
                // after.
                CT_TintEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/tint", tint.Amt, tint.Hue);
                writer.WriteEndElement();
            }

            // Closes the blip element opened by CT_Blip_DML.Write. Every child above has already
            // closed its own element, so this end matches the blip start.
            writer.WriteEndElement();
        }

        #endregion // CT_Blip_DML

        #region CT_AlphaInverseEffect
        /// <summary>
        /// Returns without output for a null instance. Otherwise it opens the element and writes
        /// its Group child under the hslClr name whatever the group holds, then closes.
        /// </summary>
        public static void Save(this CT_AlphaInverseEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaInv")
        {
            if (null == instance)
                return;
            // The "a" argument is the prefix under which the element name is written, as in most
            // of the directly opened elements in this class.
            writer.WriteStartElement(elementName, "a");

            if (instance.Group != null)
            {
                instance.Group.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hslClr");
            }

            writer.WriteEndElement();
        }
        #endregion // CT_AlphaInverseEffect

        #region CT_AlphaModulateEffect
        /// <summary>
        /// Returns early on null. The cont child is written inline from the container's Name and
        /// Type only, so any Group content of the container is not written on this path.
        /// </summary>
        public static void Save(this CT_AlphaModulateEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaMod")
        {
            if (null == instance)
                return;
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Cont)
            {
                // CT_EffectContainer.Write opens cont with the name and type attributes and leaves
                // it open, and the next line closes it at once.
                CT_EffectContainer.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/cont",instance.Cont.Name , instance.Cont.Type);
                // Closes the cont element only. The outer alphaMod element is closed by the final
                // end below.
                writer.WriteEndElement();
            }          

            writer.WriteEndElement();
        }
        #endregion // CT_AlphaModulateEffect

        #region CT_AlphaModulateFixedEffect
        /// <summary>
        /// Returns early on null, otherwise writes a single element whose only attribute comes from
        /// Amt. Write leaves the element open, and the following end closes it, so no children can
        /// be added.
        /// </summary>
        public static void Save(this CT_AlphaModulateFixedEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix")
        {
            if (null == instance)
                return;

            CT_AlphaModulateFixedEffect.Write(partManager, elementName, instance.Amt);
            writer.WriteEndElement();
        }
        #endregion // CT_AlphaModulateFixedEffect

        #region CT_AlphaReplaceEffect
        /// <summary>
        /// Writes one element carrying the A value as its attribute, with the null guard and the
        /// open-then-close pattern of the other single-value effects.
        /// </summary>
        public static void Save(this CT_AlphaReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl")
        {
            if (null == instance)
                return;
            
            CT_AlphaReplaceEffect.Write(partManager, elementName, instance.A);
            writer.WriteEndElement();
        }
        #endregion // CT_AlphaReplaceEffect

        #region CT_BiLevelEffect
        /// <summary>
        /// Writes the Thresh value as the only attribute of a childless element. A null instance
        /// writes nothing.
        /// </summary>
        public static void Save(this CT_BiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/biLevel")
        {
            if (null == instance)
                return;
            
            CT_BiLevelEffect.Write(partManager, elementName, instance.Thresh);
            writer.WriteEndElement();
        }
        #endregion // CT_BiLevelEffect

        #region CT_AlphaBiLevelEffect
        /// <summary>
        /// Same shape as the bi-level overload, with Thresh as the only attribute. The Blip caller
        /// passes its own element name, so the default given here is not used on that path.
        /// </summary>
        public static void Save(this CT_AlphaBiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/biLevel")
        {
            if (null == instance)
                return;

            CT_AlphaBiLevelEffect.Write(partManager, elementName, instance.Thresh);
            writer.WriteEndElement();
        }
        #endregion // CT_AlphaBiLevelEffect

        #region CT_AlphaCeilingEffect
        /// <summary>
        /// Writes an empty element with no attributes or children. The instance is only checked for
        /// null, and the Blip caller passes its own element name.
        /// </summary>
        public static void Save(this CT_AlphaCeilingEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/biLevel")
        {
            if (null == instance)
                return;

            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }
        #endregion // CT_AlphaCeilingEffect



        #region CT_BlurEffect
        /// <summary>
        /// Writes the blur element with Grow and Rad as attributes. The same overload is reached
        /// from the blip and from the effect list, each passing the blur name.
        /// </summary>
        public static void Save(this CT_BlurEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/blur")
        {
            if (null == instance)
                return;
            
            CT_BlurEffect.Write(partManager, elementName, instance.Grow, instance.Rad);
            writer.WriteEndElement();
        }
        #endregion // CT_BlurEffect

        #region CT_ColorChangeEffect
        /// <summary>
        /// Opens the element with UseA as its attribute, then writes clrFrom and then clrTo. Both
        /// colors go through DMLUtils.Save_CT_Color, not the CT_Color_DML extension in this class,
        /// so a change to that extension does not affect this output.
        /// </summary>
        public static void Save(this CT_ColorChangeEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/clrChange")
        {
            if (null == instance)
                return;
            
            CT_ColorChangeEffect.Write(partManager, elementName, instance.UseA);

            // Each color is optional, so an instance with neither color set writes only the
            // clrChange element with its attribute.
            CT_Color_DML clrFrom = instance.ClrFrom;
            if (null != clrFrom)
                DMLUtils.Save_CT_Color(partManager,saveManager, clrFrom, "http://purl.oclc.org/ooxml/drawingml/main/clrFrom");

            CT_Color_DML clrTo = instance.ClrTo;
            if (null != clrTo)
                DMLUtils.Save_CT_Color(partManager, saveManager, clrTo, "http://purl.oclc.org/ooxml/drawingml/main/clrTo");
            // Closes the element opened by CT_ColorChangeEffect.Write, after both optional color
            // children.
            writer.WriteEndElement();
        }
        #endregion // CT_ColorChangeEffect

        #endregion // a

        #region b

        #region CT_StyleMatrix

        /// <summary>
        /// Opens the style-matrix element with Name as an attribute, writes its four optional
        /// lists, and closes it. The lists follow the statement order: background fills, effect
        /// styles, fills, then lines. The instance is not null-checked.
        /// </summary>
        public static void Save(this CT_StyleMatrix instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_StyleMatrix.Write(partManager, elementName, instance.Name);

            // Each list is written only when present. An absent list leaves no empty placeholder
            // element.
            if (null != instance.BgFillStyleLst)
                instance.BgFillStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgFillStyleLst");
            if (null != instance.EffectStyleLst)
                instance.EffectStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectStyleLst");
            if (null != instance.FillStyleLst)
                instance.FillStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillStyleLst");
            if (null != instance.LnStyleLst)
                instance.LnStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnStyleLst");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Opens the element with the "a" prefix and writes every item of List in collection order,
        /// then closes it. A null List gives an empty element. Each item goes through ISaveToXLSX,
        /// whose Save takes its arguments in a different order from these extensions.
        /// </summary>
        public static void Save(this CT_BackgroundFillStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            // The null check covers only the collection. An item in it is called without a check.
            if (null != instance.List)
            {
                // Each list item writes itself under its own ElementName, so the different fill
                // kinds keep their distinct tags.
                foreach (ISaveToXLSX item in instance.List)
                {
                    item.Save(partManager, writer, item.ElementName, saveManager);
                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_BackgroundFillStyleList

        #region CT_EffectStyleList

        /// <summary>
        /// Writes each effect-style item under the effectStyle name, in collection order. A null
        /// collection gives an empty list element.
        /// </summary>
        public static void Save(this CT_EffectStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (instance.EffectStyle != null)
            {
                foreach (var item in instance.EffectStyle)
                {
                    // Each item binds to the CT_EffectStyleItem overload below, which writes its
                    // own scene, shape and effect children inside the name given here.
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectStyle");
                }
            }

            writer.WriteEndElement();
        }
        #endregion // CT_EffectStyleList

        #region CT_FillStyleList

        /// <summary>
        /// Same shape as the background list: the open element, every ISaveToXLSX item under its
        /// own ElementName in collection order, then the end. A null List gives an empty element.
        /// </summary>
        public static void Save(this CT_FillStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.List)
            {
                // As in the background list, each fill item writes under its own ElementName, so
                // solid, gradient, blip and other fills keep their distinct tags.
                foreach (ISaveToXLSX item in instance.List)
                {
                    item.Save(partManager, writer, item.ElementName, saveManager);

                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_FillStyleList

        #region CT_LineStyleList

        /// <summary>
        /// Writes each line-properties item as an ln child, in collection order. With a null Ln
        /// collection the element is still written, with no children.
        /// </summary>
        public static void Save(this CT_LineStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Ln)
            {
                foreach (CT_LineProperties_DML item in instance.Ln)
                {
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ln");
                }
            }

            writer.WriteEndElement();
        }
        #endregion // CT_LineStyleList

        #endregion // b

        #region f

        #region CT_BlipFillProperties_DML

        /// <summary>
        /// Opens the element with Dpi and RotWithShape as attributes, then writes blip, srcRect and
        /// the fill-mode Group, in that order. The Blip overload already returns on null, so its
        /// guard here only skips a call.
        /// </summary>
        public static void Save(this CT_BlipFillProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_BlipFillProperties_DML.Write(partManager, elementName, instance.Dpi, instance.RotWithShape);

            if (instance.Blip != null)
                instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

            if (instance.SrcRect != null)
                instance.SrcRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");

            // The Group gets a null element name, so its own Save must name the element it writes.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            // Closes the element that CT_BlipFillProperties_DML.Write opened, after all three
            // optional children.
            writer.WriteEndElement();
        }
        #endregion // CT_BlipFillProperties_DML

        #region Fill
        #region CT_GroupFillProperties


        /// <summary>
        /// Writes an empty element under the given name. The instance supplies nothing to the
        /// output, and a null instance would still produce the element because no member is read.
        /// </summary>
        public static void Save(this CT_GroupFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        #endregion // CT_GroupFillProperties

        #region CT_NoFillProperties

        /// <summary>
        /// Like the group-fill overload, this writes only a start and an end, so the element name
        /// alone carries the meaning.
        /// </summary>
        public static void Save(this CT_NoFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        #endregion // CT_NoFillProperties

        #region CT_PatternFillProperties

        /// <summary>
        /// The static Write emits prst and leaves the element open. fgClr is written before bgClr,
        /// as the schema orders them.
        /// </summary>
        public static void Save(this CT_PatternFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PatternFillProperties.Write(partManager, elementName, instance.Prst);
            if (instance.FgClr != null)
                instance.FgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");
            if (instance.BgClr != null)
                instance.BgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");
            writer.WriteEndElement();
        }

        #endregion // CT_PatternFillProperties

        #region CT_SolidColorFillProperties

        /// <summary>
        /// Opens the element and writes the Group with a null name, so the group chooses the color
        /// element's tag. With no Group the result is an empty solid-fill element.
        /// </summary>
        public static void Save(this CT_SolidColorFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_SolidColorFillProperties
        #endregion // Fill

        #region CT_AlphaFloorEffect

        /// <summary>
        /// Writes an empty element. Unlike the other alpha-effect overloads there is no default
        /// name and no null check, so the Blip caller supplies the name and tests for null first.
        /// </summary>
        public static void Save(this CT_AlphaFloorEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_AlphaFloorEffect

        #region CT_ColorReplaceEffect

        /// <summary>
        /// Opens the element and writes its Group with a null name. The element is closed after the
        /// optional group, so an unset group gives an empty element.
        /// </summary>
        public static void Save(this CT_ColorReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_ColorReplaceEffect

        #region CT_DuotoneEffect

        /// <summary>
        /// Same shape as the color-replace overload: the element opened with "a", the optional
        /// Group under its own name, then the end.
        /// </summary>
        public static void Save(this CT_DuotoneEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_DuotoneEffect

        #region CT_OfficeArtExtensionList

        /// <summary>
        /// Writes the extension list as one element wrapping its Group. The parent overloads reach
        /// it through their ExtLst properties, each passing the extLst name.
        /// </summary>
        public static void Save(this CT_OfficeArtExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        #endregion // CT_OfficeArtExtensionList

        #region CT_FillOverlayEffect

        /// <summary>
        /// Opens the element with Blend as an attribute, writes the optional fill Group under its
        /// own name, and closes it.
        /// </summary>
        public static void Save(this CT_FillOverlayEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_FillOverlayEffect.Write(partManager, elementName, instance.Blend);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_FillOverlayEffect

        #region CT_GrayscaleEffect

        /// <summary>
        /// Writes an empty grayscale element. The instance is not read, and the caller tests for
        /// null first.
        /// </summary>
        public static void Save(this CT_GrayscaleEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_GrayscaleEffect

        #region CT_HSLEffect

        /// <summary>
        /// Produces the same element that the Blip overload writes inline for hsl: Hue, Lum and Sat
        /// as attributes, closed at once with no children.
        /// </summary>
        public static void Save(this CT_HSLEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_HSLEffect.Write(partManager, elementName, instance.Hue, instance.Lum, instance.Sat);
            writer.WriteEndElement();
        }

        #endregion // CT_HSLEffect

        #region CT_LuminanceEffect

        /// <summary>
        /// Bright and Contrast become attributes of a childless element, which is closed right
        /// after Write.
        /// </summary>
        public static void Save(this CT_LuminanceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LuminanceEffect.Write(partManager, elementName, instance.Bright, instance.Contrast);
            writer.WriteEndElement();
        }

        #endregion // CT_LuminanceEffect

        #region CT_TintEffect

        /// <summary>
        /// Amt and Hue become attributes of a childless element, which is closed right after Write.
        /// </summary>
        public static void Save(this CT_TintEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TintEffect.Write(partManager, elementName, instance.Amt, instance.Hue);
            writer.WriteEndElement();
        }

        #endregion // CT_TintEffect

        #endregion // f

        #region t

        #region CT_PositiveFixedPercentage

        /// <summary>
        /// Hands the whole element to DMLUtils without closing anything here, like the other
        /// value-type overloads in this region. The helper must end the element itself to keep the
        /// nesting balanced.
        /// </summary>
        public static void Save(this CT_PositiveFixedPercentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PositiveFixedPercentage(partManager, instance, elementName);
        }

        #endregion // CT_PositiveFixedPercentage

        #region CT_FixedPercentage

        /// <summary>
        /// Complete-element delegation to DMLUtils, the same as the positive-fixed-percentage
        /// overload.
        /// </summary>
        public static void Save(this CT_FixedPercentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_FixedPercentage(partManager, instance, elementName);
        }

        #endregion // CT_FixedPercentage

        #region CT_Percentage

        /// <summary>
        /// Complete-element delegation. The helper takes the instance before elementName, the same
        /// order as the other percentage helpers.
        /// </summary>
        public static void Save(this CT_Percentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Percentage(partManager, instance, elementName);
        }

        #endregion // CT_Percentage

        #region CT_ComplementTransform

        /// <summary>
        /// Writes an empty element. The instance is not read, so the output depends only on
        /// elementName.
        /// </summary>
        public static void Save(this CT_ComplementTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_ComplementTransform

        #region CT_GammaTransform

        /// <summary>
        /// Writes an empty element with no attributes, like the other transforms here that carry no
        /// values.
        /// </summary>
        public static void Save(this CT_GammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_GammaTransform

        #region CT_GrayscaleTransform

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_GrayscaleTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_GrayscaleTransform

        #region CT_PositiveFixedAngle

        /// <summary>
        /// Complete-element delegation to DMLUtils. Nothing is closed here.
        /// </summary>
        public static void Save(this CT_PositiveFixedAngle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PositiveFixedAngle(partManager, instance, elementName);
        }

        #endregion // CT_PositiveFixedAngle

        #region CT_PositivePercentage

        /// <summary>
        /// Complete-element delegation to DMLUtils. Nothing is closed here.
        /// </summary>
        public static void Save(this CT_PositivePercentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PositivePercentage(partManager, instance, elementName);
        }

        #endregion // CT_PositivePercentage

        #region CT_Angle

        /// <summary>
        /// Complete-element delegation to DMLUtils. Nothing is closed here.
        /// </summary>
        public static void Save(this CT_Angle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Angle(partManager, instance, elementName);
        }

        #endregion // CT_Angle

        #region CT_InverseTransform

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_InverseTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_InverseTransform

        #region CT_InverseGammaTransform

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_InverseGammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_InverseGammaTransform

        #endregion // t

        #region e

        #region CT_EffectContainer

        /// <summary>
        /// Opens the container with Name and Type as attributes, writes its Group with a null name,
        /// and closes it. This is the full container path that the blend effect uses for its cont
        /// child.
        /// </summary>
        public static void Save(this CT_EffectContainer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_EffectContainer.Write(partManager, elementName, instance.Name, instance.Type);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_EffectContainer

        #region CT_AlphaOutsetEffect

        /// <summary>
        /// Rad is the only attribute, and the element is closed straight after Write with no
        /// children.
        /// </summary>
        public static void Save(this CT_AlphaOutsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_AlphaOutsetEffect.Write(partManager, elementName, instance.Rad);
            writer.WriteEndElement();
        }

        #endregion // CT_AlphaOutsetEffect

        #region CT_BlendEffect

        /// <summary>
        /// Opens the element with Blend as an attribute and writes cont through the container
        /// overload above, so the container's Group is included here, unlike the inline cont in the
        /// alpha-modulate overload.
        /// </summary>
        public static void Save(this CT_BlendEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_BlendEffect.Write(partManager, elementName, instance.Blend);

            if (instance.Cont != null)
                instance.Cont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont");

            writer.WriteEndElement();
        }

        #endregion // CT_BlendEffect

        #region CT_EffectReference

        /// <summary>
        /// Ref is the only attribute, and the element is closed immediately, so a reference element
        /// never carries children from this path.
        /// </summary>
        public static void Save(this CT_EffectReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_EffectReference.Write(partManager, elementName, instance.Ref);

            writer.WriteEndElement();
        }

        #endregion // CT_EffectReference

        #region CT_FillEffect

        /// <summary>
        /// Opens the element and writes the optional fill Group under its own tag before closing
        /// it.
        /// </summary>
        public static void Save(this CT_FillEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_FillEffect

        #region CT_GlowEffect

        /// <summary>
        /// Opens the element with Rad as an attribute, then writes the Group under its own name
        /// before the end. With no Group the glow element has only its radius.
        /// </summary>
        public static void Save(this CT_GlowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_GlowEffect.Write(partManager, elementName, instance.Rad);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_GlowEffect

        #region CT_InnerShadowEffect

        public static void Save(this CT_InnerShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // BlurRad, Dir and Dist become attributes, and the optional Group follows as the only
            // child.
            CT_InnerShadowEffect.Write(partManager, elementName, instance.BlurRad, instance.Dir, instance.Dist);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_InnerShadowEffect

        #region CT_OuterShadowEffect

        public static void Save(this CT_OuterShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The nine shadow values are passed to Write in a fixed positional order: Algn,
            // BlurRad, Dir, Dist, Kx, Ky, RotWithShape, Sx, Sy. They must stay in step with that
            // method's parameter list, since a swap of two same-typed values would compile
            // unnoticed.
            CT_OuterShadowEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.Kx, instance.Ky, instance.RotWithShape, instance.Sx, instance.Sy);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_OuterShadowEffect

        #region CT_PresetShadowEffect

        public static void Save(this CT_PresetShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Dir, Dist and Prst become attributes, and the optional Group follows before the end.
            CT_PresetShadowEffect.Write(partManager, elementName, instance.Dir, instance.Dist, instance.Prst);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_PresetShadowEffect

        #region CT_ReflectionEffect

        public static void Save(this CT_ReflectionEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Fourteen positional values become attributes. Like the outer-shadow call, the
            // argument order must match Write's parameters exactly. No child elements are written,
            // and the element is closed right after.
            CT_ReflectionEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.EndA, instance.EndPos, instance.FadeDir, instance.Kx, instance.Ky, instance.RotWithShape, instance.StA, instance.StPos, instance.Sx, instance.Sy);
            writer.WriteEndElement();
        }

        #endregion // CT_ReflectionEffect

        #region CT_RelativeOffsetEffect

        public static void Save(this CT_RelativeOffsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Tx and Ty are the only attributes, and the element is closed immediately.
            CT_RelativeOffsetEffect.Write(partManager, elementName, instance.Tx, instance.Ty);
            writer.WriteEndElement();
        }

        #endregion // CT_RelativeOffsetEffect

        #region CT_SoftEdgesEffect

        public static void Save(this CT_SoftEdgesEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Rad is the only attribute, and the element is closed immediately.
            CT_SoftEdgesEffect.Write(partManager, elementName, instance.Rad);
            writer.WriteEndElement();
        }

        #endregion // CT_SoftEdgesEffect

        #region CT_TransformEffect

        public static void Save(this CT_TransformEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Kx, Ky, Sx, Sy, Tx and Ty are passed in that order and become attributes of a
            // childless element.
            CT_TransformEffect.Write(partManager, elementName, instance.Kx, instance.Ky, instance.Sx, instance.Sy, instance.Tx, instance.Ty);
            writer.WriteEndElement();
        }

        #endregion // CT_TransformEffect

        #endregion // e

        #region s

        #region CT_Color_DML

        /// <summary>
        /// Opens a color wrapper and writes its Group with a null name, so the group writes the
        /// concrete color element inside. With no Group the wrapper is written empty.
        /// </summary>
        public static void Save(this CT_Color_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_Color_DML

        #region CT_OfficeArtExtension

        public static void Save(this CT_OfficeArtExtension instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Uri is the only thing written. The element is closed straight away, so no extension
            // content appears between its start and end.
            CT_OfficeArtExtension.Write(partManager, elementName, instance.Uri);

            writer.WriteEndElement();
        }

        #endregion // CT_OfficeArtExtension

        #endregion // s

        #region p

        #region CT_GradientStopList

        /// <summary>
        /// Writes each gradient stop as a gs child in collection order, so the order of the stops
        /// in Gs is the order in the output. A null Gs gives an empty list element.
        /// </summary>
        public static void Save(this CT_GradientStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Gs)
            {
                foreach (CT_GradientStop item in instance.Gs)
                {
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gs");

                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_GradientStopList

        #region CT_LinearShadeProperties

        public static void Save(this CT_LinearShadeProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Ang and Scaled become attributes, and the element is closed with no children.
            CT_LinearShadeProperties.Write(partManager, elementName, instance.Ang, instance.Scaled);
            writer.WriteEndElement();
        }

        #endregion // CT_LinearShadeProperties

        #region CT_PathShadeProperties

        public static void Save(this CT_PathShadeProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Opens the element with Path as an attribute, then writes the optional fillToRect
            // child before closing.
            CT_PathShadeProperties.Write(partManager, elementName, instance.Path);

            if (instance.FillToRect != null)
                instance.FillToRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillToRect");

            writer.WriteEndElement();
        }

        #endregion // CT_PathShadeProperties

        #region CT_GradientStop

        public static void Save(this CT_GradientStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Opens the stop with Pos as an attribute and writes the stop's color through its
            // Group, named by the group itself.
            CT_GradientStop.Write(partManager, elementName, instance.Pos);
            if (null != instance.Group)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_GradientStop
        #endregion // p

        #region s

        #region CT_EffectStyleItem

        /// <summary>
        /// Writes scene3d, then sp3d, then the effect Group, in that order, inside the effect-style
        /// element. Each is optional, and an item with none of them is written as an empty element.
        /// </summary>
        public static void Save(this CT_EffectStyleItem instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Scene3d)
                instance.Scene3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/scene3d");

            if (null != instance.Sp3d)
                instance.Sp3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sp3d");

            if (null != instance.Group)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_EffectStyleItem

        #region CT_EffectList

        /// <summary>
        /// Writes up to eight effect children, each at most once, in a fixed order: blur,
        /// fillOverlay, glow, innerShdw, outerShdw, prstShdw, reflection, softEdge. The order comes
        /// from the statements, not from the order in which the properties were set.
        /// </summary>
        public static void Save(this CT_EffectList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Blur)
                instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

            if (null != instance.FillOverlay)
                instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

            if (null != instance.Glow)
                instance.Glow.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow");

            if (null != instance.InnerShdw)
                instance.InnerShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw");

            if (null != instance.OuterShdw)
                instance.OuterShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw");

            if (null != instance.PrstShdw)
                instance.PrstShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw");

            if (null != instance.Reflection)
                instance.Reflection.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection");

            if (null != instance.SoftEdge)
                instance.SoftEdge.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge");

            writer.WriteEndElement();
        }

        #endregion // CT_EffectList

        #region CT_Scene3D

        /// <summary>
        /// Opens the scene element and writes backdrop, camera, extLst and lightRig in that
        /// statement order, each only when set.
        /// </summary>
        public static void Save(this CT_Scene3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Backdrop)
                instance.Backdrop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/backdrop");

            if (null != instance.Camera)
                instance.Camera.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/camera");

            if (null != instance.ExtLst)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            if (null != instance.LightRig)
                instance.LightRig.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lightRig");

            writer.WriteEndElement();
        }

        #endregion // CT_Scene3D

        #region CT_Shape3D

        public static void Save(this CT_Shape3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Opens the shape element with ContourW, ExtrusionH, PrstMaterial and Z as attributes.
            // Its children follow in statement order: bevelB, bevelT, contourClr, extLst,
            // extrusionClr.
            CT_Shape3D.Write(partManager, elementName, instance.ContourW, instance.ExtrusionH, instance.PrstMaterial, instance.Z);

            if (null != instance.BevelB)
                instance.BevelB.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelB");

            if (null != instance.BevelT)
                instance.BevelT.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelT");

            if (null != instance.ContourClr)
                instance.ContourClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/contourClr");

            if (null != instance.ExtLst)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            if (null != instance.ExtrusionClr)
                instance.ExtrusionClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extrusionClr");

            // Closes the element that CT_Shape3D.Write left open, after all five optional
            // children.
            writer.WriteEndElement();
        }
        #endregion // CT_Shape3D

        #region CT_Backdrop

        /// <summary>
        /// Writes the backdrop's optional anchor, extLst, norm and up children in statement order
        /// inside one "a" element.
        /// </summary>
        public static void Save(this CT_Backdrop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Anchor)
                instance.Anchor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/anchor");

            if (null != instance.ExtLst)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            if (null != instance.Norm)
                instance.Norm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/norm");

            if (null != instance.Up)
                instance.Up.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/up");

            writer.WriteEndElement();
        }
        #endregion // CT_Backdrop

        #region CT_Camera

        public static void Save(this CT_Camera instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Fov, Zoom and Prst become attributes, and an optional rot child follows before the
            // end.
            CT_Camera.Write(partManager, elementName, instance.Fov, instance.Zoom, instance.Prst);

            if (null != instance.Rot)
                instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");

            writer.WriteEndElement();
        }
        #endregion // CT_Camera

        #region CT_LightRig

        public static void Save(this CT_LightRig instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Dir and Rig become attributes, and the optional rot child is written the same way as
            // in the camera overload.
            CT_LightRig.Write(partManager, elementName, instance.Dir, instance.Rig);


            if (null != instance.Rot)
                instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");

            writer.WriteEndElement();
        }
        #endregion // CT_LightRig

        #region CT_Point3D

        public static void Save(this CT_Point3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // X, Y and Z become attributes of a childless element that is closed immediately.
            CT_Point3D.Write(partManager, elementName, instance.X, instance.Y, instance.Z);

            writer.WriteEndElement();
        }

        #endregion // CT_Point3D

        #region CT_Vector3D

        public static void Save(this CT_Vector3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Dx, Dy and Dz become attributes, and the element is closed with no children.
            CT_Vector3D.Write(partManager, elementName, instance.Dx, instance.Dy, instance.Dz);

            writer.WriteEndElement();
        }

        #endregion // CT_Vector3D

        #region CT_SphereCoords

        public static void Save(this CT_SphereCoords instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Lat, Lon and Rev become attributes, and the element is closed with no children.
            CT_SphereCoords.Write(partManager, elementName, instance.Lat, instance.Lon, instance.Rev);
            writer.WriteEndElement();
        }

        #endregion // CT_SphereCoords

        #region CT_Bevel

        public static void Save(this CT_Bevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // H, Prst and W become attributes. The same overload serves both the top and the
            // bottom bevel of CT_Shape3D, told apart only by the elementName passed in.
            CT_Bevel.Write(partManager, elementName, instance.H, instance.Prst, instance.W);
            writer.WriteEndElement();
        }

        #endregion // CT_Bevel

        #endregion // s

        #region l

        #region CT_LineJoinBevel

        /// <summary>
        /// Writes an empty element. The element name alone selects the join kind.
        /// </summary>
        public static void Save(this CT_LineJoinBevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_LineJoinBevel

        #region CT_DashStopList

        /// <summary>
        /// Writes each dash stop as a ds child in collection order. A null Ds gives an empty list
        /// element.
        /// </summary>
        public static void Save(this CT_DashStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Ds)
            {
                foreach (CT_DashStop item in instance.Ds)
                {
                    // Each stop binds to the CT_DashStop overload below, which leaves the whole
                    // element to DMLUtils.
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ds");

                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_DashStopList

        #region CT_LineEndProperties

        /// <summary>
        /// Complete-element delegation to DMLUtils. No end element is written here.
        /// </summary>
        public static void Save(this CT_LineEndProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_LineEndProperties(partManager, instance, elementName);
        }

        #endregion // CT_LineEndProperties

        #region CT_LineJoinMiterProperties

        /// <summary>
        /// Complete-element delegation to DMLUtils. No end element is written here.
        /// </summary>
        public static void Save(this CT_LineJoinMiterProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_LineJoinMiterProperties(partManager, instance, elementName);
        }

        #endregion // CT_LineJoinMiterProperties

        #region CT_PresetLineDashProperties

        /// <summary>
        /// Complete-element delegation to DMLUtils. No end element is written here.
        /// </summary>
        public static void Save(this CT_PresetLineDashProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PresetLineDashProperties(partManager, instance, elementName);
        }

        #endregion // CT_PresetLineDashProperties

        #region CT_LineJoinRound

        /// <summary>
        /// Writes an empty element, like the bevel join above.
        /// </summary>
        public static void Save(this CT_LineJoinRound instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_LineJoinRound

        #region CT_DashStop

        /// <summary>
        /// Complete-element delegation to DMLUtils. It is reached once for each item of a dash-stop
        /// list.
        /// </summary>
        public static void Save(this CT_DashStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_DashStop(partManager, instance, elementName);
        }

        #endregion // CT_DashStop

        #endregion // l

        #region T

        #region CT_TextUnderlineFillFollowText

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_TextUnderlineFillFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextUnderlineFillFollowText

        #region CT_TextUnderlineLineFollowText

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_TextUnderlineLineFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextUnderlineLineFollowText

        #region CT_TextUnderlineFillGroupWrapper

        /// <summary>
        /// Opens the wrapper and writes its fill Group under the group's own name, so the wrapper
        /// holds at most one fill element.
        /// </summary>
        public static void Save(this CT_TextUnderlineFillGroupWrapper instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        #endregion // CT_TextUnderlineFillGroupWrapper

        #region CT_TextFont

        public static void Save(this CT_TextFont instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Complete-element delegation. This helper takes elementName before the instance, the
            // reverse of the percentage and geometry-rectangle helpers, so the arguments cannot be
            // reordered blindly.
            DMLUtils.Write_CT_TextFont(partManager, elementName, instance);
        }

        #endregion // CT_TextFont

        #region CT_Hyperlink

        public static void Save(this CT_Hyperlink instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Unlike the complete-element helpers, this one leaves the hyperlink open, since
            // children and a closing end follow in this method.
            DMLUtils.Write_CT_Hyperlink(partManager, elementName, instance);
            // The `as` cast keeps only a CT_OfficeArtExtensionList. Any other object in ExtLst
            // gives null and is skipped without output or error.
            var extLst = instance.ExtLst as CT_OfficeArtExtensionList;
            if (null != extLst)
                extLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            // snd is written after extLst, following the statement order, and then the end closes
            // the hyperlink.
            if (null != instance.Snd)
                instance.Snd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/snd");

            writer.WriteEndElement();
        }

        #endregion // CT_Hyperlink

        #region CT_EmbeddedWAVAudioFile

        public static void Save(this CT_EmbeddedWAVAudioFile instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Complete-element delegation to DMLUtils. No end element is written here.
            DMLUtils.Write_CT_EmbeddedWAVAudioFile(partManager, elementName, instance);
        }

        #endregion // CT_EmbeddedWAVAudioFile

        #region CT_FillProperties

        public static void Save(this CT_FillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Uses the one-argument WriteStartElement, with no prefix argument, unlike the
            // "a"-prefixed opens elsewhere. The Group inside then writes the concrete fill element
            // under its own name.
            writer.WriteStartElement(elementName);
            if(null != instance.Group)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_FillProperties

        #region CT_StyleMatrixReference

        public static void Save(this CT_StyleMatrixReference_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Idx becomes the attribute, and the optional Group inside writes the reference's
            // color element.
            CT_StyleMatrixReference_DML.Write(partManager, elementName, instance.Idx);
            if (null != instance.Group)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        #endregion // CT_StyleMatrixReference

        #region CT_EffectProperties

        public static void Save(this CT_EffectProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // One-argument start, like the fill-properties wrapper. The Group decides which effect
            // element appears inside.
            writer.WriteStartElement(elementName);
            if (null != instance.Group)
                instance.Group.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_EffectProperties

        #region CT_TextBulletColorFollowText

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_TextBulletColorFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextBulletColorFollowText

        #region CT_TextBulletSizeFollowText

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_TextBulletSizeFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextBulletSizeFollowText

        #region CT_TextBulletSizePercent

        public static void Save(this CT_TextBulletSizePercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val is the only attribute, and the element is closed immediately.
            CT_TextBulletSizePercent.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        #endregion // CT_TextBulletSizePercent

        #region CT_TextBulletSizePoint

        public static void Save(this CT_TextBulletSizePoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Val is the only attribute, and the element is closed immediately.
            CT_TextBulletSizePoint.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        #endregion // CT_TextBulletSizePoint
        #region CT_TextBulletTypefaceFollowText

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_TextBulletTypefaceFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextBulletTypefaceFollowText

        #region CT_TextNoBullet

        /// <summary>
        /// Writes an empty element. The instance is not read.
        /// </summary>
        public static void Save(this CT_TextNoBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextNoBullet

        #region CT_TextAutonumberBullet

        public static void Save(this CT_TextAutonumberBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // StartAt and Type become attributes of a childless element.
            CT_TextAutonumberBullet.Write(partManager, elementName, instance.StartAt, instance.Type);
            writer.WriteEndElement();
        }

        #endregion // CT_TextAutonumberBullet

        #region CT_TextCharBullet

        public static void Save(this CT_TextCharBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Char is the only attribute, and the element is closed immediately.
            CT_TextCharBullet.Write(partManager, elementName, instance.Char);
            writer.WriteEndElement();
        }

        #endregion // CT_TextCharBullet
        #region CT_TextBlipBullet

        public static void Save(this CT_TextBlipBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // One-argument start. The blip child then goes through the null-guarded blip overload,
            // so the test below only skips a call.
            writer.WriteStartElement(elementName);

            if (instance.Blip != null)
                instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

            writer.WriteEndElement();
        }

        #endregion // CT_TextBlipBullet

        #region CT_TextListStyle

        public static void Save(this CT_TextListStyle_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes defPPr, then lvl1pPr through lvl9pPr, then extLst, each only when set. Levels
            // may be skipped: with only Lvl1pPr and Lvl3pPr set, the output is lvl1pPr followed by
            // lvl3pPr, with no placeholder for level 2.
            writer.WriteStartElement(elementName);

            if (instance.DefPPr != null)
                instance.DefPPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defPPr");
            if (instance.Lvl1pPr != null)
                instance.Lvl1pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr");
            if (instance.Lvl2pPr != null)
                instance.Lvl2pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr");
            if (instance.Lvl3pPr != null)
                instance.Lvl3pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr");
            if (instance.Lvl4pPr != null)
                instance.Lvl4pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr");
            if (instance.Lvl5pPr != null)
                instance.Lvl5pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr");
            if (instance.Lvl6pPr != null)
                instance.Lvl6pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr");
            if (instance.Lvl7pPr != null)
                instance.Lvl7pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr");
            if (instance.Lvl8pPr != null)
                instance.Lvl8pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr");
            if (instance.Lvl9pPr != null)
                instance.Lvl9pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            writer.WriteEndElement();
        }

        #endregion // CT_TextListStyle

        #region CT_TextBodyProperties

        public static void Save(this CT_TextBodyProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Nineteen body properties are passed positionally and become attributes. Their order
            // must match CT_TextBodyProperties_DML.Write's parameters, since several of them are
            // likely the same type and a swap would compile.
            CT_TextBodyProperties_DML.Write(partManager, elementName, instance.Anchor, instance.AnchorCtr, instance.BIns, instance.CompatLnSpc, instance.ForceAA, instance.FromWordArt, instance.HorzOverflow, instance.LIns, instance.NumCol, instance.RIns, instance.Rot, instance.RtlCol, instance.SpcCol, instance.SpcFirstLastPara, instance.TIns, instance.Upright, instance.Vert, instance.VertOverflow, instance.Wrap);

            // The children follow in statement order: prstTxWarp, scene3d, extLst, then the two
            // groups, each of which names its own element.
            if (instance.PrstTxWarp != null)
                instance.PrstTxWarp.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstTxWarp");

            if (null != instance.Scene3d)
                instance.Scene3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/scene3d");

            if (null != instance.ExtLst)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            if (null != instance.Group1)
                instance.Group1.Save(partManager, saveManager, writer, null);

            if (null != instance.Group2)
                instance.Group2.Save(partManager, saveManager, writer, null);

            writer.WriteEndElement();
        }

        #endregion // CT_TextBodyProperties

        #region CT_TextTabStop

        public static void Save(this CT_TextTabStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Algn and Pos become attributes of a childless tab-stop element.
            CT_TextTabStop.Write(partManager, elementName, instance.Algn, instance.Pos);
            writer.WriteEndElement();
        }

        #endregion // CT_TextTabStop

        #region CT_TextParagraph

        public static void Save(this CT_TextParagraph_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // One-argument start. pPr is written first, then the runs, then endParaRPr, and a
            // paragraph with none of them is written as an empty element.
            writer.WriteStartElement(elementName);

            if (null != instance.PPr)
                instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");

            // Runs are written after pPr and before endParaRPr, in collection order. Each run is passed a
            // null element name, so every run type must supply its own name.
            if (null != instance.Runs)
            {
                foreach (EG_TextRun item in instance.Runs)
                {
                    item.Save(partManager, saveManager, writer,null);
                }
            }

            // endParaRPr is written after every run, so it is always the last child when present.
            if (null != instance.EndParaRPr)
                instance.EndParaRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");
            writer.WriteEndElement();
        }

        #endregion // CT_TextParagraph

        #region CT_Transform2D

        public static void Save(this CT_Transform2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Complete-element delegation. This helper takes elementName before the instance.
            DMLUtils.Write_CT_Transform2D(partManager, elementName, instance);
        }

        #endregion // CT_Transform2D

        #region CT_ShapeProperties

        public static void Save(this CT_ShapeProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Opens the shape properties with BwMode as the attribute. The children follow in
            // statement order: xfrm, Group1, Group2, ln, Group3, scene3d, sp3d, extLst.
            CT_ShapeProperties_DML.Write(partManager, elementName, instance.BwMode);

            if (null != instance.Xfrm)
                instance.Xfrm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/xfrm");

            // Group1 and Group2 are written before ln, and Group3 after it. Each passes a null
            // name, so each group writes its own element.
            if (null != instance.Group1)
                instance.Group1.Save(partManager, saveManager, writer, null);

            if (null != instance.Group2)
                instance.Group2.Save(partManager, saveManager, writer, null);

            if (null != instance.Ln)
                instance.Ln.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ln");

            if (null != instance.Group3)
                instance.Group3.Save(partManager, saveManager, writer, null);

            if (null != instance.Scene3d)
                instance.Scene3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/scene3d");

            if (null != instance.Sp3d)
                instance.Sp3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sp3d");

            if (null != instance.ExtLst)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            writer.WriteEndElement();
        }

        #endregion // CT_ShapeProperties

        #region CT_FlatText

        public static void Save(this CT_FlatText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Z is the only attribute, and the element is closed immediately.
            CT_FlatText.Write(partManager, elementName, instance.Z);
            writer.WriteEndElement();
        }

        #endregion // CT_FlatText

        #region CT_TextNoAutofit

        public static void Save(this CT_TextNoAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes an empty element. The instance is not read.
            writer.WriteStartElement(elementName, "a");

            writer.WriteEndElement();
        }

        #endregion // CT_TextNoAutofit

        #region CT_TextNormalAutofit

        public static void Save(this CT_TextNormalAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // FontScale and LnSpcReduction become attributes of a childless element.
            CT_TextNormalAutofit.Write(partManager, elementName, instance.FontScale, instance.LnSpcReduction);
            writer.WriteEndElement();
        }

        #endregion // CT_TextNormalAutofit

        #region CT_PresetTextShape

        public static void Save(this CT_PresetTextShape instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Opens the element with Prst as the attribute. When AvLst is non-null an avLst
            // wrapper is written even if it has no items, so an empty collection gives an empty
            // avLst element and a null one gives none.
            CT_PresetTextShape.Write(partManager, elementName, instance.Prst);
            if (null != instance.AvLst)
            {
                // The wrapper is opened inline here, not through the geometry-guide-list overload
                // used by preset geometry, and each item is written as a gd child.
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");
                foreach (var item in instance.AvLst)
                {
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
                }
                // Closes only the avLst wrapper. The outer element is closed by the final end.
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion // CT_PresetTextShape

        #region CT_TextShapeAutofit

        public static void Save(this CT_TextShapeAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        #endregion // CT_TextShapeAutofit

        #region CT_GeomGuideList

        public static void Save(this CT_GeomGuideList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes each guide as a gd child in collection order. A null Gd gives an empty list
            // element, which is how avLst and gdLst appear when they are set but hold no guides.
            writer.WriteStartElement(elementName, "a");

            if (instance.Gd != null)
            {
                foreach (var item in instance.Gd)
                {
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_GeomGuideList

        #region CT_GeomGuide

        public static void Save(this CT_GeomGuide instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Complete-element delegation to DMLUtils. No end element is written here.
            DMLUtils.Write_CT_GeomGuide(partManager, elementName, instance);
        }

        #endregion // CT_GeomGuide

        #region CT_CustomGeometry2D

        public static void Save(this CT_CustomGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes the six optional lists in statement order: ahLst, avLst, cxnLst, gdLst,
            // pathLst, then rect. Any of them may be absent.
            writer.WriteStartElement(elementName, "a");

            if (instance.AhLst != null)
                instance.AhLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahLst");
            if (instance.AvLst != null)
                instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");
            if (instance.CxnLst != null)
                instance.CxnLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxnLst");
            if (instance.GdLst != null)
                instance.GdLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gdLst");
            if (instance.PathLst != null)
                instance.PathLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pathLst");
            if (instance.Rect != null)
                instance.Rect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rect");

            writer.WriteEndElement();
        }

        #endregion // CT_CustomGeometry2D

        #region CT_PresetGeometry2D

        public static void Save(this CT_PresetGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // This helper leaves the element open, so the optional avLst can be nested inside
            // before the end below.
            DMLUtils.Write_CT_PresetGeometry2D(partManager, elementName, instance);
            if (instance.AvLst != null)
                instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");

            writer.WriteEndElement();
        }

        #endregion // CT_PresetGeometry2D

        #region CT_AdjustHandleList

        public static void Save(this CT_AdjustHandleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Each handle is written as ahPolar or ahXY according to its runtime type, in
            // collection order. Handles is enumerated without a null test, unlike the other list
            // overloads.
            writer.WriteStartElement(elementName, "a");

            foreach (IAdjustHandle item in instance.Handles)
            {
                // CT_PolarAdjustHandle is tested first. CT_XYAdjustHandle is tried only when that
                // cast fails, so at most one Save runs for each item. An item of neither type
                // produces no output and is skipped.
                CT_PolarAdjustHandle polarAdjustHandle = item as CT_PolarAdjustHandle;
                CT_XYAdjustHandle xyAdjustHandle = polarAdjustHandle == null ? item as CT_XYAdjustHandle : null;

                if (polarAdjustHandle != null)
                    polarAdjustHandle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahPolar");
                if(xyAdjustHandle != null)
                    xyAdjustHandle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahXY");
            }

            writer.WriteEndElement();
        }

        #endregion // CT_AdjustHandleList

        #region CT_ConnectionSiteList

        public static void Save(this CT_ConnectionSiteList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes each connection site as a cxn child in collection order. A null Cxn gives an
            // empty list element.
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Cxn)
            {
                foreach (CT_ConnectionSite item in instance.Cxn)
                {
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxn");
                }
            }

            writer.WriteEndElement();
        }
        
        #endregion // CT_ConnectionSiteList

        #region CT_Path2DList

        public static void Save(this CT_Path2DList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes each path as a path child in collection order. A null Path gives an empty
            // path list.
            writer.WriteStartElement(elementName, "a");

            if (null != instance.Path)
            {
                foreach (CT_Path2D item in instance.Path)
                {
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/path");
                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_Path2DList

        #region CT_Path2D

        public static void Save(this CT_Path2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The helper opens the path with its attributes and leaves it open for the drawing
            // commands written below.
            DMLUtils.Write_CT_Path2D(partManager, elementName, instance);

            if (null != instance.Commands)
            {
                foreach (IPath2DCommand item in instance.Commands)
                {
                   // Commands are held as IPath2DCommand. Only those that also implement
                   // ISaveToXLSX are written, each under its own ElementName, and any other
                   // command is skipped without output.
                   ISaveToXLSX saveToXls = item as ISaveToXLSX;
                    if(!(null == saveToXls))
                        saveToXls.Save(partManager, writer, saveToXls.ElementName, saveManager);
                }
            }

            writer.WriteEndElement();
        }

        #endregion // CT_Path2D

        #region CT_GeomRect

        public static void Save(this CT_GeomRect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Complete-element delegation to DMLUtils, with the instance before elementName.
            // Nothing is closed here.
            DMLUtils.Write_CT_GeomRect(partManager, instance, elementName);

        }

        #endregion // CT_GeomRect

        #region CT_PolarAdjustHandle

        public static void Save(this CT_PolarAdjustHandle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The helper leaves the handle open for its pos child.
            DMLUtils.Write_CT_PolarAdjustHandle(partManager, instance, elementName);

            // This call passes only partManager and a name, so it binds to a two-argument Save,
            // not to any of the five-argument overloads in this class.
            if (instance.Pos != null)
                instance.Pos.Save(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pos");

            writer.WriteEndElement();
        }

        #endregion // CT_PolarAdjustHandle

        #region CT_XYAdjustHandle

        public static void Save(this CT_XYAdjustHandle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Same shape as the polar handle: the helper opens the element, pos goes through the
            // two-argument Save, and then the end closes it.
            DMLUtils.Write_CT_XYAdjustHandle(partManager, instance, elementName);

            if (instance.Pos != null)
                instance.Pos.Save(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pos");

            writer.WriteEndElement();
        }

        #endregion // CT_XYAdjustHandle

        #region CT_ConnectionSite

        public static void Save(this CT_ConnectionSite instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The helper opens the site, pos is written through the two-argument Save, and the end
            // below closes the site.
            DMLUtils.Write_CT_ConnectionSite(partManager, instance, elementName);

            if (instance.Pos != null)
                instance.Pos.Save(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pos");

            writer.WriteEndElement();
        }

        #endregion // CT_ConnectionSite

        #region CT_Point2D

        public static void Save(this CT_Point2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Complete-element delegation to DMLUtils. The handle and site overloads above write
            // their pos through a different Save call.
            DMLUtils.Write_CT_Point2D(partManager, instance, elementName);
        }

        #endregion // CT_Point2D    

        #endregion // T

        #region terminal element classes

        /// <summary>
        /// Opens a text run with the one-argument start, then writes rPr and the t text element, in
        /// that order. A run with neither is written as an empty element.
        /// </summary>
        public static void Save(this CT_RegularTextRun_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (null != instance.RPr)
                instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

            // A null T writes no t element. An empty string still writes one, through WriteValue
            // below, as an element with no text.
            if (null != instance.T)
                instance.T.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/t", "a");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one element under elementName and prefix, and adds the string as its text only
        /// when it is non-empty. For "Total" the output is the element with Total as its text. For
        /// "" it is an empty element. A null receiver also gives an empty element, because
        /// string.IsNullOrEmpty handles null.
        /// </summary>
        public static void WriteValue(this string instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, string prefix)
        {
            writer.WriteStartElement(elementName, prefix);

            if (!string.IsNullOrEmpty(instance))
            {
                writer.WriteValue(instance);
            }

            // The end is written in every case, so an empty element still gets a matching start
            // and end.
            writer.WriteEndElement();
        }

        #endregion // terminal element classes

        #endregion // Public methods
    }

}
