/*
 * Holds in-memory DrawingML types for Office Open XML drawings: shapes, connectors, group shapes,
 * graphic frames, fills, geometry and related settings, plus a qualified attribute name and value
 * pair. Most types only carry data, and several interface implementations dispatch to a visitor
 * through Accept, so code elsewhere can handle each concrete type without casts. Content types
 * report their element names through the document manager's DrawingPropertiesNamespace, and the
 * two shape owners use those names or plain order when children are added through
 * IShapesOwner.AddShape. Only a few types touch XML themselves: CT_AdjPoint2D writes an x/y
 * element, CT_GroupFillProperties writes an empty element, and CT_GeomGuide reads the name and
 * fmla attributes of the element the reader is on.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    #region AttributeValue

    /// <summary>
    /// Represents a pair of attribute and value.
    /// </summary>
    internal struct AttributeValue
    {
        /// <summary>
        /// The name of the attribute.
        /// </summary>
        public readonly Core.QualifiedNameInfo AttributeName;

        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public readonly string Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeValue"/> structure.
        /// </summary>
        /// <param name="prefix">
        /// Prefix for the <see cref="AttributeName"/>.
        /// </param>
        /// <param name="namespaceURI">
        /// Namespace URI for the <see cref="AttributeName"/>.
        /// </param>
        /// <param name="localName">
        /// Local name for the <see cref="AttributeName"/>.
        /// </param>
        /// <param name="value">
        /// The value of the attribute.
        /// </param>
        public AttributeValue(string prefix, string namespaceURI, string localName, string value)
        {
            // The qualified name is built from the three parts on each construction, so two values
            // made from equal parts hold separate name objects.
            this.AttributeName = new Core.QualifiedNameInfo(prefix, namespaceURI, localName);
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeValue"/> structure.
        /// </summary>
        /// <param name="attributeName">
        /// The name of the attribute.
        /// </param>
        /// <param name="value">
        /// The value of the attribute.
        /// </param>
        public AttributeValue(Core.QualifiedNameInfo attributeName, string value)
        {
            // The given name is stored as passed, with no check; a null or empty name makes
            // IsEmpty depend on that name.
            this.AttributeName = attributeName;
            this.Value = value;
        }

        /// <summary>
        /// Returns a string representation of the current object.
        /// </summary>
        /// <returns>Returns a string representation of the current object.</returns>
        public override string ToString()
        {
            // Gives the name's own ToString text followed by =\"value\"; for a value of 5 this
            // appends =\"5\", and the value is put between the quotes as it stands.
            return this.AttributeName.ToString() + "=\"" + this.Value + "\"";
        }

        /// <summary>
        /// Gets a value indicating whether the current instance represents an empty <see cref="Core.AttributeValue"/>.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Emptiness depends on the name alone, so an instance with an empty name counts as
                // empty even when Value holds text.
                return this.AttributeName.IsEmpty;
            }
        }
    }
    #endregion // AttributeValue

    #region CT_GraphicalObject

    /// <summary>
    /// Wraps the single graphic data payload of a graphic frame; GraphicData stays null until
    /// something assigns it.
    /// </summary>
    internal class CT_GraphicalObject
    {
        public CT_GraphicalObjectData GraphicData { get; set; }
    }
    #endregion //CT_GraphicalObject

    #region AlternateGraphicalObjectContent

    /// <summary>
    /// Represents a collection of mutually exclusive choices plus a fallback.
    /// </summary>
    internal class AlternateGraphicalObjectContent : IGraphicalObjectContent
    {
        #region Overrides

        /// <summary>
        /// Double dispatch: the visitor supplies the result type and argument, and this type picks
        /// the visitor method that matches it.
        /// </summary>
        TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitAlternateGraphicalObjectContent(this, argument);
        }

        string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
        {
            // Returns a constant in namespace-URI-plus-local-name form, the same form as the
            // grpFill name further down, so this name never depends on the manager's namespace
            // set.
            return "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent";
        }

        #endregion // Overrides

        /// <summary>
        /// Sequence of Fallbacks/Choices.
        /// </summary>
        public List<Tuple<Core.NamespaceDefinitions.XmlNamespaceDefinitionBase[], IGraphicalObjectContent>> ChoicesByRequiredNamespaces { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IGraphicalObjectContent"/> that is not located in a choice.
        /// </summary>
        public IGraphicalObjectContent FallbackContent { get; set; }
    }
    #endregion // AlternateGraphicalObjectContent

    #region CT_AdjustHandleList

    internal class CT_AdjustHandleList
    {
        /// <summary>
        /// The list is created with the object and has no setter, so Handles is never null and
        /// callers add handles to this one instance.
        /// </summary>
        private List<IAdjustHandle> _handles = new List<IAdjustHandle>();
        public List<IAdjustHandle> Handles { get { return this._handles; } }
    }
    #endregion //CT_AdjustHandleList

    #region CT_AdjPoint2D

    internal class CT_AdjPoint2D
    {
        public ST_AdjCoordinate X { get; set; }
        public ST_AdjCoordinate Y { get; set; }

        /// <summary>
        /// Writes one element with the given name whose x and y attributes hold the two
        /// coordinates; the same point type can therefore serve under different element names.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, string elementName)
        {
            CT_AdjPoint2D.WriteAttributes(partManager, elementName, this);
        }

        private static void WriteAttributes(XmlPartManagerBase partManager, string elementName, CT_AdjPoint2D instance)
        {
            // Opens the element through the write manager; attributes that follow attach to this
            // open element, so they must be written before WriteEndElement closes it.
            var xmlWriter = partManager.XmlWriteManager;

            xmlWriter.WriteStartElement(elementName);

            // These two locals are reused for both attributes; their initial null values are
            // overwritten before any write.
            string attributeName = null;
            string attributeValue = null;

            attributeName = "x";
            // Both attributes are written whatever their values are, with the text coming from
            // ST_AdjCoordinate.ToString, so the output always has x before y.
            attributeValue = ST_AdjCoordinate.ToString(instance.X);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "y";
            attributeValue = ST_AdjCoordinate.ToString(instance.Y);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            // Closes the element right away, so the point never gets child content.
            xmlWriter.WriteEndElement();
        }
    }
    #endregion //CT_AdjPoint2D

    #region CT_Angle

    internal class CT_Angle
    {
        public ST_Angle Value { get; set; }
    }
    #endregion //CT_Angle

    #region CT_Blip

    internal class CT_Blip
    {
        /// <summary>
        /// Nullable, like Dpi and RotWithShape below, so an unset value can be told apart from any
        /// explicit one.
        /// </summary>
        public ST_BlipCompression? CState { get; set; }
        public string Embed { get; set; }
        public string Link { get; set; }
    }
    #endregion //CT_Blip

    #region CT_BlipFillPropertiesBase

    internal class CT_BlipFillPropertiesBase
    {
        public uint? Dpi { get; set; }
        public bool? RotWithShape { get; set; }
        public CT_RelativeRect SrcRect { get; set; }
    }
    #endregion //CT_BlipFillPropertiesBase

    #region CT_BlipFillProperties

    internal class CT_BlipFillProperties : CT_BlipFillPropertiesBase, IEG_FillProperties
    {
        #region Base Class Overrides

        // CT_BlipFillPropertiesBase

        TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
        {
            // Sends blip fills to their own visitor method, so fill handling can separate them
            // from other IEG_FillProperties types.
            return visitor.VisitCT_BlipFillProperties(this, argument);
        }

        #endregion // Base Class Overrides

        public CT_Blip Blip { get; set; }
        public IEG_FillModeProperties FillMode { get; set; }
    }
    #endregion //CT_BlipFillProperties

    #region CT_Color

    internal class CT_Color
    {
        public EG_ColorChoice Value { get; set; }
    }
    #endregion //CT_Color

    #region CT_ComplementTransform

    /// <summary>
    /// Has no members, so an instance carries meaning only by being present.
    /// </summary>
    internal class CT_ComplementTransform
    {
    }
    #endregion //CT_ComplementTransform

    #region CT_Connection

    internal class CT_Connection
    {
        /// <summary>
        /// Plain uint values that default to 0 when never assigned; a 0 is therefore
        /// indistinguishable from an unset id or index.
        /// </summary>
        public uint Id { get; set; }
        public uint Idx { get; set; }
    }
    #endregion //CT_Connection

    #region CT_ConnectionSite

    internal class CT_ConnectionSite
    {
        public CT_AdjPoint2D Pos { get; set; }
        public ST_AdjAngle Ang { get; set; }
    }
    #endregion //CT_ConnectionSite

    #region CT_ConnectionSiteList

    internal class CT_ConnectionSiteList
    {
        /// <summary>
        /// Created with the object and has no setter, so Cxn is never null and sites are added in
        /// place.
        /// </summary>
        private List<CT_ConnectionSite> _cxn = new List<CT_ConnectionSite>();
        public List<CT_ConnectionSite> Cxn { get { return this._cxn; } }
    }
    #endregion //CT_ConnectionSiteList

    #region CT_Connector

    internal class CT_Connector : IGraphicalObjectContent, ICT_ShapePropertiesOwner, ICT_ShapeStyleOwner
    {
        #region Overrides

        // ICT_ShapePropertiesOwner
        // ICT_ShapeStyleOwner

        TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
        {
            // Routes connectors to VisitCT_Connector, the counterpart of the connector's own
            // element name below.
            return visitor.VisitCT_Connector(this, argument);
        }

        string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
        {
            // The element name is read from the manager's DrawingPropertiesNamespace, so the same
            // connector can get a different name under a different namespace set.
            return manager.DrawingPropertiesNamespace.cxnSp;
        }

        #endregion // Overrides

        public bool FPublished { get; set; }
        public string Macro { get; set; }
        public CT_ConnectorNonVisual NvCxnSpPr { get; set; }
        public CT_ShapeProperties SpPr { get; set; }
        public CT_ShapeStyle Style { get; set; }
    }
    #endregion //CT_Connector

    #region CT_ConnectorLocking

    internal class CT_ConnectorLocking
    {
        /// <summary>
        /// Every lock flag is a plain bool that defaults to false, so a new instance locks nothing.
        /// </summary>
        public bool NoGrp { get; set; }
        public bool NoSelect { get; set; }
        public bool NoRot { get; set; }
        public bool NoChangeAspect { get; set; }
        public bool NoMove { get; set; }
        public bool NoResize { get; set; }
        public bool NoEditPoints { get; set; }
        public bool NoAdjustHandles { get; set; }
        public bool NoChangeArrowheads { get; set; }
        public bool NoChangeShapeType { get; set; }
    }
    #endregion //CT_ConnectorLocking

    #region CT_ConnectorNonVisual

    internal class CT_ConnectorNonVisual : CT_NonVisualBase
    {
        public CT_NonVisualConnectorProperties CNvCxnSpPr { get; set; }
    }
    #endregion //CT_ConnectorNonVisual

    #region CT_CustomGeometry2D

    internal class CT_CustomGeometry2D : IEG_Geometry
    {
        #region Overrides

        /// <summary>
        /// Custom geometry goes to its own visitor method, so geometry handling can treat it apart
        /// from other IEG_Geometry types.
        /// </summary>
        TResult IEG_Geometry.Accept<TArg, TResult>(IEG_GeometryVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitCT_CustomGeometry2D(this, argument);
        }

        #endregion // Overrides

        /// <summary>
        /// Each guide, handle, site, rectangle and path member starts as null and stays null until
        /// assigned; code that reads them must allow for that.
        /// </summary>
        public CT_GeomGuideList AvLst { get; set; }
        public CT_GeomGuideList GdLst { get; set; }
        public CT_AdjustHandleList AhLst { get; set; }
        public CT_ConnectionSiteList CxnLst { get; set; }
        public CT_GeomRect Rect { get; set; }
        public CT_Path2DList PathLst { get; set; }
        public string XmlCache { get; set; }
    }
    #endregion //CT_CustomGeometry2D

    #region CT_DashStop

    internal class CT_DashStop
    {
        public ST_PositivePercentage D { get; set; }
        public ST_PositivePercentage Sp { get; set; }
    }
    #endregion //CT_DashStop

    #region CT_DashStopList

    internal class CT_DashStopList : IEG_LineDashProperties
    {
        #region Base Class Overrides

        /// <summary>
        /// Dash stop lists go to their own visitor method, so line dash handling can tell them from
        /// other IEG_LineDashProperties types.
        /// </summary>
        TResult IEG_LineDashProperties.Accept<TArg, TResult>(IEG_LineDashPropertiesVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitCT_DashStopList(this, argument);
        }

        #endregion // Base Class Overrides

        /// <summary>
        /// Created with the object and has no setter, so the dash stops keep the order in which
        /// they were added.
        /// </summary>
        private List<CT_DashStop> _ds = new List<CT_DashStop>();
        public List<CT_DashStop> Ds { get { return this._ds; } }
    }
    #endregion //CT_DashStopList

    #region CT_EmbeddedWAVAudioFile

    /// <summary> Embedded audio file</summary>
    internal class CT_EmbeddedWAVAudioFile
    {
        /// <summary>
        /// A public static mutable field shared by every instance; assigning it anywhere changes
        /// the value every reader of it sees.
        /// </summary>
        public static bool DefaultBuiltIn = false;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CT_EmbeddedWAVAudioFile"/>.
        /// </summary>
        public CT_EmbeddedWAVAudioFile()
        {
            // Name starts as an empty string while Embed and BuiltIn start as null, so only Name
            // is non-null on a fresh instance.
            this.Name = "";
        }

        #endregion // Constructor

        /// <summary>
        /// Relationship ID
        /// </summary>
        public string Embed { get; set; }

        /// <summary>
        /// Non-existent audio file name that is relative to the target audio file
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether audio file comes from OS
        /// </summary>
        public bool? BuiltIn { get; set; }

    }
    #endregion //CT_EmbeddedWAVAudioFile

    #region CT_FixedPercentage

    internal class CT_FixedPercentage
    {
        public ST_FixedPercentage Value { get; set; }
    }
    #endregion //CT_FixedPercentage

    #region CT_FontReference

    internal class CT_FontReference
    {
        public EG_ColorChoice Color { get; set; }
        /// <summary>
        /// A new font reference has a null Color, and Idx holds its type's default value.
        /// </summary>
        public ST_FontCollectionIndex Idx { get; set; }
    }
    #endregion //CT_FontReference

    #region CT_GeomGuide

    internal class CT_GeomGuide
    {
        public string Fmla { get; set; }
        public string Name { get; set; }

        #region Internal Methods

        /// <summary>
        /// Reads an XML structure that maps to a 'CT_GeomGuide' schema type.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string name, out string fmla)
        {
            // Both results start as null, so an attribute that is missing from the element comes
            // back as null.
            name = null;
            fmla = null;

            // Reads the attributes of whatever element the reader is on now, so the caller must
            // position the reader on the guide element first; the results come back through the
            // out parameters rather than into a CT_GeomGuide.
            foreach (var att in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Each attribute name is turned into its strict qualified form through the
                // document manager before the match, so only names whose strict form is exactly
                // name or fmla are taken.
                string attrName = att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                // Any other attribute is skipped; if the same name appears twice, the later value
                // overwrites the earlier one.
                switch (attrName)
                {
                    case "name":
                        name = att.Value;
                        break;

                    case "fmla":
                        fmla = att.Value;
                        break;
                }
            }
        }

        #endregion //Internal Methods
    }
    #endregion //CT_GeomGuide

    #region CT_GeomGuideList

    internal class CT_GeomGuideList
    {
        private List<CT_GeomGuide> _gd = new List<CT_GeomGuide>();
        /// <summary>
        /// Created with the object and has no setter, so guides are added to this one list in
        /// document order.
        /// </summary>
        public List<CT_GeomGuide> Gd { get { return this._gd; } }
    }
    #endregion //CT_GeomGuideList

    #region CT_GeomRect

    internal class CT_GeomRect
    {
        public ST_AdjCoordinate L { get; set; }
        public ST_AdjCoordinate T { get; set; }
        public ST_AdjCoordinate R { get; set; }
        public ST_AdjCoordinate B { get; set; }
    }
    #endregion //CT_GeomRect

    #region CT_GraphicalObjectData

    /// <summary>
    /// Skeletal representation of a graphical object.
    /// </summary>
    internal class CT_GraphicalObjectData : IShapesOwner
    {
        #region IShapesOwner Members

        /// <summary>
        /// Adds a shape to the current instance.
        /// </summary>
        /// <param name="content">Content item to be added to the current object.</param>
        void IShapesOwner.AddShape(OfficeDocumentManager manager, IGraphicalObjectContent content)
        {
            // The key is worked out when the shape is added, from the content's
            // GetStrictElementName with this manager; entries keep their insertion order and
            // duplicates are allowed.
            this.ContentByStrictElementName.Add(Tuple.Create<string, object>(content.GetStrictElementName(manager), content));
        }

        #endregion //IShapesOwner Members

        /// <summary>
        /// Created lazily by the getter below, so it stays null until first read.
        /// </summary>
        private List<Tuple<string, object>> _contentByStrictElementName;

        /// <summary>
        /// A collection of <see cref="IGraphicalObjectContent"/> objects contained in this object.
        /// </summary>
        public List<Tuple<string, object>> ContentByStrictElementName
        {
            // The getter makes a new list whenever the field is null, so it never returns null,
            // even right after the setter stores null.
            get { this._contentByStrictElementName = this._contentByStrictElementName ?? new List<Tuple<string, object>>(); return this._contentByStrictElementName; }
            // Accepts null, in which case the next read of the property makes a new empty list.
            set { this._contentByStrictElementName = value; }
        }

        public string Uri { get; set; }
    }
    #endregion //CT_GraphicalObjectData

    #region CT_GraphicalObjectFrame

    internal class CT_GraphicalObjectFrame : IGraphicalObjectContent
    {
        #region Overrides

        TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitCT_GraphicalObjectFrame(this, argument);
        }

        string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
        {
            // Like the connector and group shape, the name comes from the manager's namespace set
            // rather than from a constant.
            return manager.DrawingPropertiesNamespace.graphicFrame;
        }

        #endregion // Overrides

        public bool FPublished { get; set; }
        public CT_GraphicalObject Graphic { get; set; }
        public string Macro { get; set; }
        public CT_GraphicalObjectFrameNonVisual NvGraphicFramePr { get; set; }
        public CT_Transform2D Xfrm { get; set; }
    }
    #endregion //CT_GraphicalObjectFrame

    #region CT_GraphicalObjectFrameLocking

    internal class CT_GraphicalObjectFrameLocking
    {
        /// <summary>
        /// All flags default to false, so a new frame locking object blocks nothing until flags are
        /// set.
        /// </summary>
        public bool NoGrp { get; set; }
        public bool NoDrilldown { get; set; }
        public bool NoSelect { get; set; }
        public bool NoChangeAspect { get; set; }
        public bool NoMove { get; set; }
        public bool NoResize { get; set; }
    }
    #endregion //CT_GraphicalObjectFrameLocking

    #region CT_GraphicalObjectFrameNonVisual

    internal class CT_GraphicalObjectFrameNonVisual : CT_NonVisualBase
    {
        public CT_NonVisualGraphicFrameProperties CNvGraphicFramePr { get; set; }
    }
    #endregion //CT_GraphicalObjectFrameNonVisual

    #region CT_GrayscaleTransform

    /// <summary>
    /// Has no members, so an instance carries meaning only by being present.
    /// </summary>
    internal class CT_GrayscaleTransform
    {
    }
    #endregion //CT_GrayscaleTransform

    #region CT_GroupFillProperties

    internal class CT_GroupFillProperties : IEG_FillProperties, ISaveToXLSX
    {
        #region Base Class Overrides

        // ISaveToXLSX

        string ISaveToXLSX.ElementName
        {
            // A constant in the same namespace-URI-plus-local-name form as the
            // markup-compatibility name above.
            get { return "http://purl.oclc.org/ooxml/drawingml/main/grpFill"; }
        }

        /// <summary>
        /// Writes an empty element named by the caller's elementName, not by ElementName, with no
        /// attributes or children.
        /// </summary>
        void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
        {
            // Writes through the writer parameter it was given, not through
            // partManager.XmlWriteManager as CT_AdjPoint2D does.
            writer.WriteStartElement(elementName);
            writer.WriteEndElement();
        }

        // IEG_FillProperties

        TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
        {
            // Group fills go to their own visitor method, so fill handling can separate them from
            // blip fills and other fill types.
            return visitor.VisitCT_GroupFillProperties(this, argument);
        }

        #endregion // Base Class Overrides

        internal ISaveToXLSX Fill { get; set; }
    }
    #endregion //CT_GroupFillProperties

    #region CT_GroupLocking

    internal class CT_GroupLocking
    {
        /// <summary>
        /// Every lock flag is a plain bool that defaults to false, so a new instance locks nothing.
        /// </summary>
        public bool NoGrp { get; set; }
        public bool NoUngrp { get; set; }
        public bool NoSelect { get; set; }
        public bool NoRot { get; set; }
        public bool NoChangeAspect { get; set; }
        public bool NoMove { get; set; }
        public bool NoResize { get; set; }
    }
    #endregion //CT_GroupLocking

    #region CT_GroupShape

    internal class CT_GroupShape : IGraphicalObjectContent, IShapesOwner
    {
        #region Base Class Overrides

        // IGraphicalObjectContent

        TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitCT_GroupShape(this, argument);
        }

        string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
        {
            // Taken from the manager's namespace set, so the group's own element name can differ
            // between namespace sets.
            return manager.DrawingPropertiesNamespace.grpSp;
        }

        #endregion // Base Class Overrides

        public CT_GroupShapeProperties GrpSpPr { get; set; }
        public CT_GroupShapeNonVisual NvGrpSpPr { get; set; }
        /// <summary>
        /// Created with the group and has no setter; since CT_GroupShape is itself an
        /// IGraphicalObjectContent, groups can hold other groups in this list.
        /// </summary>
        private List<IGraphicalObjectContent> _shapes = new List<IGraphicalObjectContent>();
        public List<IGraphicalObjectContent> Shapes { get { return _shapes; } }

        #region IShapesOwner Members

        void IShapesOwner.AddShape(OfficeDocumentManager manager, IGraphicalObjectContent content)
        {
            // Appends in call order and ignores the manager, unlike CT_GraphicalObjectData, which
            // keys each child by its strict element name.
            this.Shapes.Add(content);
        }

        #endregion // IShapesOwner Members
    }
    #endregion //CT_GroupShape
}
