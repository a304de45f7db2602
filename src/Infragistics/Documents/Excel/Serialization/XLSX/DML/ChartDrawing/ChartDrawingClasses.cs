/*
 * Models the chart-drawing part of DrawingML: attribute and element name constants, the
 * graphic-frame and shape elements, choice groups for drawing objects and anchors, the anchor
 * classes, and a root that lists anchors. When reading, a caller runs a static Read to get
 * attribute values into out parameters, builds the object, and then passes each parsed child
 * element to SetProperty keyed by ElementPropertyIds. The choice groups offer HasProperty so an
 * owner can test an id before forwarding it. When writing, the static Write methods open an
 * element under the "cd" prefix and emit only attributes that have values, leaving children and
 * the end tag to the caller.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartDrawing
{
    /// <summary>
    /// Local attribute names. The Read methods compare them against each attribute's strict
    /// qualified name, and the Write methods use them as the names they emit.
    /// </summary>
    internal class ChartDrawingAttributes
    {
        internal const string fLocksText = "fLocksText";
        internal const string fPublished = "fPublished";
        internal const string macro = "macro";
        internal const string textlink = "textlink";
    }
    /// <summary>
    /// Element identifiers. Each constant other than Namespace is Namespace followed by "/" and the
    /// element's local name, so one string carries both the namespace and the element.
    /// </summary>
    internal class ChartDrawingElements
    {

        /// <summary>
        /// The bare chart-drawing namespace, the only constant here without an element suffix.
        /// </summary>
        internal const string Namespace = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing";

        /// <summary>
        ///The namespace of the element {absSizeAnchor}.
        /// </summary>
        internal const string absSizeAnchor = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/absSizeAnchor";

        /// <summary>
        ///The namespace of the element {blipFill}.
        /// </summary>
        internal const string blipFill = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/blipFill";

        /// <summary>
        ///The namespace of the element {cNvCxnSpPr}.
        /// </summary>
        internal const string cNvCxnSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cNvCxnSpPr";

        /// <summary>
        ///The namespace of the element {cNvGraphicFramePr}.
        /// </summary>
        internal const string cNvGraphicFramePr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cNvGraphicFramePr";

        /// <summary>
        ///The namespace of the element {cNvGrpSpPr}.
        /// </summary>
        internal const string cNvGrpSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cNvGrpSpPr";

        /// <summary>
        ///The namespace of the element {cNvPicPr}.
        /// </summary>
        internal const string cNvPicPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cNvPicPr";

        /// <summary>
        ///The namespace of the element {cNvPr}.
        /// </summary>
        internal const string cNvPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cNvPr";

        /// <summary>
        ///The namespace of the element {cNvSpPr}.
        /// </summary>
        internal const string cNvSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cNvSpPr";

        /// <summary>
        ///The namespace of the element {cxnSp}.
        /// </summary>
        internal const string cxnSp = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/cxnSp";

        /// <summary>
        ///The namespace of the element {ext}.
        /// </summary>
        internal const string ext = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/ext";

        /// <summary>
        ///The namespace of the element {from}.
        /// </summary>
        internal const string from = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/from";

        /// <summary>
        ///The namespace of the element {graphicFrame}.
        /// </summary>
        internal const string graphicFrame = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/graphicFrame";

        /// <summary>
        ///The namespace of the element {grpSp}.
        /// </summary>
        internal const string grpSp = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/grpSp";

        /// <summary>
        ///The namespace of the element {grpSpPr}.
        /// </summary>
        internal const string grpSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/grpSpPr";

        /// <summary>
        ///The namespace of the element {nvCxnSpPr}.
        /// </summary>
        internal const string nvCxnSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/nvCxnSpPr";

        /// <summary>
        ///The namespace of the element {nvGraphicFramePr}.
        /// </summary>
        internal const string nvGraphicFramePr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/nvGraphicFramePr";

        /// <summary>
        ///The namespace of the element {nvGrpSpPr}.
        /// </summary>
        internal const string nvGrpSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/nvGrpSpPr";

        /// <summary>
        ///The namespace of the element {nvPicPr}.
        /// </summary>
        internal const string nvPicPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/nvPicPr";

        /// <summary>
        ///The namespace of the element {nvSpPr}.
        /// </summary>
        internal const string nvSpPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/nvSpPr";

        /// <summary>
        ///The namespace of the element {pic}.
        /// </summary>
        internal const string pic = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/pic";

        /// <summary>
        ///The namespace of the element {relSizeAnchor}.
        /// </summary>
        internal const string relSizeAnchor = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/relSizeAnchor";

        /// <summary>
        ///The namespace of the element {sp}.
        /// </summary>
        internal const string sp = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/sp";

        /// <summary>
        ///The namespace of the element {spPr}.
        /// </summary>
        internal const string spPr = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/spPr";

        /// <summary>
        ///The namespace of the element {style}.
        /// </summary>
        internal const string style = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/style";

        /// <summary>
        ///The namespace of the element {to}.
        /// </summary>
        internal const string to = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/to";

        /// <summary>
        ///The namespace of the element {txBody}.
        /// </summary>
        internal const string txBody = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/txBody";

        /// <summary>
        ///The namespace of the element {x}.
        /// </summary>
        internal const string x = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/x";

        /// <summary>
        ///The namespace of the element {xfrm}.
        /// </summary>
        internal const string xfrm = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/xfrm";

        /// <summary>
        ///The namespace of the element {y}.
        /// </summary>
        internal const string y = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing/y";

    }
    /// <summary>
    /// Graphic-frame element. Its macro and fPublished attributes move through the static Read and
    /// Write, and its nvGraphicFramePr, xfrm and graphic children arrive through SetProperty.
    /// </summary>
    internal class CT_GraphicFrame : ISupportSetProperty
    {
        public CT_GraphicFrame()
        {
        }

        #region Properties

        public CT_GraphicFrameNonVisual NvGraphicFramePr
        {
            get { return this.nvGraphicFramePrField; }
            set { this.nvGraphicFramePrField = value; }
        }

        public CT_Transform2D Xfrm
        {
            get { return this.xfrmField; }
            set { this.xfrmField = value; }
        }

        public CT_GraphicalObject Graphic
        {
            get { return this.graphicField; }
            set { this.graphicField = value; }
        }

        public string Macro
        {
            get { return this.macroField; }
            set { this.macroField = value; }
        }

        public bool? FPublished
        {
            get { return this.fPublishedField; }
            set { this.fPublishedField = value; }
        }

        #endregion

        #region Methods

        #region Static
        /// <summary>
        /// Both outputs start as null, so an absent attribute stays null and an unspecified
        /// fPublished can be told apart from an explicit false. Unknown attributes are skipped, and
        /// a repeated one overwrites the earlier value.
        /// </summary>
        internal static void Read( XmlPartManagerBase partManager,
            out string macro, out bool? fPublished )
        {
            macro = null;
            fPublished = null;
            foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
            {
                string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
                switch ( attrName )
                {
                    case ChartDrawingAttributes.macro:
                        macro = attrVal.Value;

                        break;
                    case ChartDrawingAttributes.fPublished:
                        fPublished = ST_OnOff.ParseBool( attrVal.Value );

                        break;
                }
            }
        }


        /// <summary>
        /// Opens the element under the "cd" prefix without closing it, then writes fPublished
        /// before macro. An argument left at null is omitted. For example, Write(pm, name) writes a
        /// start tag with no attributes, while Write(pm, name, false) writes fPublished even though
        /// false equals DefaultFPublished. An empty macro string is written, because only null is
        /// skipped.
        /// </summary>
        internal static void Write( XmlPartManagerBase partManager, string elementName, bool? fPublished = null, string macro = null )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName, DMLChartDrawingUtils.NamespacePrefix );

            string attrVal = null;

            string attrName = null;
            if ( fPublished.HasValue )
            {
                attrName = ChartDrawingAttributes.fPublished;
                attrVal = ST_OnOff.ToString( fPublished.Value );
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
            if ( macro != null )
            {
                attrName = ChartDrawingAttributes.macro;
                attrVal = macro;
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
        }
        #endregion //Static


        #region ISupportSetProperty interface implementation

        /// <summary>
        /// Handles the Graphic, NvGraphicFramePr and Xfrm ids and ignores every other id. A value
        /// of another type becomes null through the as cast and clears that slot.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.Graphic:
                    {
                        this.Graphic = value as CT_GraphicalObject;
                        break;
                    }
                case ElementPropertyIds.NvGraphicFramePr:
                    {
                        this.NvGraphicFramePr = value as CT_GraphicFrameNonVisual;
                        break;
                    }

                case ElementPropertyIds.Xfrm:
                    {
                        this.Xfrm = value as CT_Transform2D;
                        break;
                    }
            }
        }
        #endregion //ISupportSetProperty interface implementation

        /// <summary>
        /// Returns the runtime type name; the base call runs only if GetType yields null.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Read and Write keep fPublished null when it is absent rather than putting this constant
        /// in its place.
        /// </summary>
        internal const bool DefaultFPublished = false;
        private CT_GraphicFrameNonVisual nvGraphicFramePrField;

        private CT_Transform2D xfrmField;

        private CT_GraphicalObject graphicField;

        private string macroField;

        /// <summary>
        /// Null means the attribute was not present, which is distinct from false.
        /// </summary>
        private bool? fPublishedField;
        #endregion
    }
    /// <summary>
    /// Shape element in a chart drawing. Its four attributes move through the static Read and
    /// Write, and its nvSpPr, spPr, style and txBody children arrive through SetProperty.
    /// </summary>
    internal class CT_Shape_ChartDrawing : ISupportSetProperty
    {
        public CT_Shape_ChartDrawing()
        {
        }

        #region Properties

        public string Macro
        {
            get { return this._macro; }
            set { this._macro = value; }
        }

        public string Textlink
        {
            get { return this._textlink; }
            set { this._textlink = value; }
        }

        public bool? FLocksText
        {
            get { return this._fLocksText; }
            set { this._fLocksText = value; }
        }

        public bool? FPublished
        {
            get { return this._fPublished; }
            set { this._fPublished = value; }
        }

        public CT_ShapeNonVisual NvSpPr
        {
            get { return this._nvSpPr; }
            set { this._nvSpPr = value; }
        }

        public CT_ShapeProperties_DML SpPr
        {
            get { return this._spPr; }
            set { this._spPr = value; }
        }

        public CT_ShapeStyle Style
        {
            get { return this._style; }
            set { this._style = value; }
        }

        public CT_TextBody_DML TxBody
        {
            get { return this._txBody; }
            set { this._txBody = value; }
        }

        #endregion

        #region Methods

        #region Static
        /// <summary>
        /// All four outputs start as null, so any attribute that is absent stays unspecified. Names
        /// are matched by strict qualified name, unknown ones are skipped, and a repeated attribute
        /// overwrites the earlier value.
        /// </summary>
        internal static void Read( XmlPartManagerBase partManager,
            out string macro, out string textlink, out bool? fLocksText, out bool? fPublished )
        {
            macro = null;
            textlink = null;
            fLocksText = default( bool? );
            fPublished = default( bool? );
            foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
            {
                string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
                switch ( attrName )
                {
                    case ChartDrawingAttributes.macro:
                        macro = attrVal.Value;

                        break;
                    case ChartDrawingAttributes.textlink:
                        textlink = attrVal.Value;

                        break;
                    case ChartDrawingAttributes.fLocksText:
                        fLocksText = ST_OnOff.ParseBool( attrVal.Value );

                        break;
                    case ChartDrawingAttributes.fPublished:
                        fPublished = ST_OnOff.ParseBool( attrVal.Value );

                        break;
                }
            }
        }


        /// <summary>
        /// Opens the element under the "cd" prefix without closing it and writes attributes in this
        /// order: fLocksText, fPublished, macro, textlink. Each one is optional. For example,
        /// Write(pm, name, fLocksText: true, textlink: "") writes fLocksText and an empty textlink
        /// and skips the two null arguments.
        /// </summary>
        internal static void Write( XmlPartManagerBase partManager, string elementName, bool? fLocksText = null, bool? fPublished = null, string macro = null, string textlink = null )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName, DMLChartDrawingUtils.NamespacePrefix );

            string attrVal = null;

            string attrName = null;
            if ( fLocksText.HasValue )
            {
                attrName = ChartDrawingAttributes.fLocksText;
                attrVal = ST_OnOff.ToString( fLocksText.Value );
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
            if ( fPublished.HasValue )
            {
                attrName = ChartDrawingAttributes.fPublished;
                attrVal = ST_OnOff.ToString( fPublished.Value );
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
            if ( macro != null )
            {
                attrName = ChartDrawingAttributes.macro;
                attrVal = macro;
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
            if ( textlink != null )
            {
                attrName = ChartDrawingAttributes.textlink;
                attrVal = textlink;
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
        }
        #endregion //Static


        #region ISupportSetProperty interface implementation

        /// <summary>
        /// Handles the NvSpPr, SpPr, Style and TxBody ids and ignores all others. A value of a
        /// mismatched type becomes null through the as cast and clears that slot.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.NvSpPr:
                    {
                        this.NvSpPr = value as CT_ShapeNonVisual;
                        break;
                    }
                case ElementPropertyIds.SpPr:
                    {
                        this.SpPr = value as CT_ShapeProperties_DML;
                        break;
                    }
                case ElementPropertyIds.Style:
                    {
                        this.Style = value as CT_ShapeStyle;
                        break;
                    }

                case ElementPropertyIds.TxBody:
                    {
                        this.TxBody = value as CT_TextBody_DML;
                        break;
                    }
            }
        }
        #endregion //ISupportSetProperty interface implementation

        /// <summary>
        /// Returns the runtime type name; the base call runs only if GetType yields null.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }
        #endregion

        #region Variables
        /// <summary>
        /// When the attribute is missing, Read leaves fPublished null and does not apply this
        /// constant.
        /// </summary>
        internal const bool DefaultFPublished = false;

        /// <summary>
        /// Unlike DefaultFPublished, this default is true. Read still leaves an absent fLocksText
        /// null rather than applying it.
        /// </summary>
        internal const bool DefaultFLocksText = true;

        private string _macro;

        private string _textlink;

        private bool? _fLocksText;

        private bool? _fPublished;

        private CT_ShapeNonVisual _nvSpPr;

        private CT_ShapeProperties_DML _spPr;

        private CT_ShapeStyle _style;

        private CT_TextBody_DML _txBody;
        #endregion
    }

    /// <summary>
    /// Choice group for the five drawing-object kinds: shape, group shape, graphic frame, connector
    /// and picture. Each kind has its own slot. SetProperty fills only the matching slot and never
    /// clears the others, so the group reflects every kind that has been set.
    /// </summary>
    internal class EG_ObjectChoices
    {
        public EG_ObjectChoices()
        {
        }
        public CT_Shape Sp { get; set; }

        public CT_GroupShape GrpSp { get; set; }
        public CT_GraphicFrame GraphicFrame { get; set; }

        public CT_Connector CxnSp { get; set; }

        public CT_Picture Pic { get; set; }

        /// <summary>
        /// Ids outside the five object kinds are ignored. A mismatched value becomes null through
        /// the as cast.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.Sp:
                    {
                        this.Sp = value as CT_Shape;
                        break;
                    }
                case ElementPropertyIds.GrpSp:
                    {
                        this.GrpSp = value as CT_GroupShape;
                        break;
                    }
                case ElementPropertyIds.GraphicFrame:
                    {
                        this.GraphicFrame = value as CT_GraphicFrame;
                        break;
                    }
                case ElementPropertyIds.CxnSp:
                    {
                        this.CxnSp = value as CT_Connector;
                        break;
                    }
                case ElementPropertyIds.Pic:
                    {
                        this.Pic = value as CT_Picture;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true for exactly the five ids that SetProperty handles, so an owner can test an
        /// id before forwarding it.
        /// </summary>
        public bool HasProperty( ElementPropertyIds propId )
        {
            switch ( propId )
            {
                case ElementPropertyIds.Sp:
                case ElementPropertyIds.GrpSp:
                case ElementPropertyIds.GraphicFrame:
                case ElementPropertyIds.CxnSp:
                case ElementPropertyIds.Pic:
                    return true;
            }

            return false;
        }
    }


    /// <summary>
    /// Choice group for the two anchor kinds, relative-size and absolute-size, each with its own
    /// slot.
    /// </summary>
    internal class EG_Anchor_ChartDrawing
    {
        public EG_Anchor_ChartDrawing()
        {
        }
        public CT_RelSizeAnchor RelSizeAnchor { get; set; }

        public CT_AbsSizeAnchor AbsSizeAnchor { get; set; }

        /// <summary>
        /// Handles only the RelSizeAnchor and AbsSizeAnchor ids; any other id is ignored.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.RelSizeAnchor:
                    {
                        this.RelSizeAnchor = value as CT_RelSizeAnchor;
                        break;
                    }
                case ElementPropertyIds.AbsSizeAnchor:
                    {
                        this.AbsSizeAnchor = value as CT_AbsSizeAnchor;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true for exactly the two anchor ids that SetProperty handles.
        /// </summary>
        public bool HasProperty( ElementPropertyIds propId )
        {
            switch ( propId )
            {
                case ElementPropertyIds.RelSizeAnchor:
                case ElementPropertyIds.AbsSizeAnchor:
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Shared base for anchors: a From marker plus an object group. The constructor is protected,
    /// so only derived anchors can be created, and CT_Drawing_ChartDrawing.Anchors is typed to this
    /// base.
    /// </summary>
    internal class CT_ChartDrawingAnchorBase
    {
        protected CT_ChartDrawingAnchorBase()
        {
        }
        public CT_Marker From { get; set; }

        #region Group
        /// <summary>
        /// Backing field for Group, created on first read, so Group never returns null.
        /// </summary>
        private EG_ObjectChoices _group;
        public EG_ObjectChoices Group
        {
            get
            {
                if ( this._group == null )
                {
                    this._group = new EG_ObjectChoices();
                }
                return this._group;
            }
        }
        #endregion
    }

    /// <summary>
    /// Relative anchor. It adds a To marker, so its placement is given by two markers: From from
    /// the base and To here.
    /// </summary>
    internal class CT_RelSizeAnchor : CT_ChartDrawingAnchorBase
    {
        public CT_RelSizeAnchor()
        {
        }
        public CT_Marker To { get; set; }

        /// <summary>
        /// Returns the runtime type name; the base call runs only if GetType yields null.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Anchor made of a From marker plus an Ext size rather than a second marker. It does not
    /// derive from CT_ChartDrawingAnchorBase, so it cannot be added to
    /// CT_Drawing_ChartDrawing.Anchors. It keeps its own five object slots as well as a Group, and
    /// these are separate storage: a value set on Sp is not visible through Group.Sp, and the
    /// reverse is also true.
    /// </summary>
    internal class CT_AbsSizeAnchor
    {
        public CT_AbsSizeAnchor()
        {
        }

        #region Properties

        /// <summary>
        /// Untyped slot held beside the typed properties. Nothing shown reads or writes it except
        /// this accessor.
        /// </summary>
        public object Item
        {
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        #region Group
        /// <summary>
        /// Created on first read, so this getter never returns null.
        /// </summary>
        public EG_ObjectChoices Group
        {
            get
            {
                if ( this._group == null )
                {
                    this._group = new EG_ObjectChoices();
                }
                return this._group;
            }
        }
        #endregion

        public CT_Marker From
        {
            get { return this._from; }
            set { this._from = value; }
        }

        /// <summary>
        /// Extent paired with From. It is the size of the object, where CT_RelSizeAnchor uses a
        /// second marker instead.
        /// </summary>
        public CT_PositiveSize2D Ext
        {
            get { return this._ext; }
            set { this._ext = value; }
        }

        public CT_Shape Sp
        {
            get { return this._sp; }
            set { this._sp = value; }
        }

        public CT_GroupShape GrpSp
        {
            get { return this._grpSp; }
            set { this._grpSp = value; }
        }

        public CT_GraphicFrame GraphicFrame
        {
            get { return this._graphicFrame; }
            set { this._graphicFrame = value; }
        }

        public CT_Connector CxnSp
        {
            get { return this._cxnSp; }
            set { this._cxnSp = value; }
        }

        public CT_Picture Pic
        {
            get { return this._pic; }
            set { this._pic = value; }
        }

        #endregion

        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }

        #region Variables

        private object itemField;

        private EG_ObjectChoices _group;

        private CT_Marker _from;

        private CT_PositiveSize2D _ext;

        private CT_Shape _sp;

        private CT_GroupShape _grpSp;

        private CT_GraphicFrame _graphicFrame;

        private CT_Connector _cxnSp;

        private CT_Picture _pic;
        #endregion
    }

    /// <summary>
    /// Root of a chart drawing: an ordered list of anchors.
    /// </summary>
    internal class CT_Drawing_ChartDrawing
    {
        public CT_Drawing_ChartDrawing()
        {
        }

        #region Properties

        #region Anchors
        private List<CT_ChartDrawingAnchorBase> _anchors;

        /// <summary>
        /// The list is created on first read and has no setter, so callers add to it in place.
        /// Items stay in the order they were added, and the element type accepts CT_RelSizeAnchor
        /// but not CT_AbsSizeAnchor.
        /// </summary>
        public List<CT_ChartDrawingAnchorBase> Anchors
        {
            get
            {
                if ( this._anchors == null )
                {
                    this._anchors = new List<CT_ChartDrawingAnchorBase>();
                }
                return this._anchors;
            }
        }
        #endregion

        #endregion

        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }
    }


    /// <summary>
    /// Non-visual part of a graphic frame: drawing properties plus graphic-frame properties, both
    /// filled through SetProperty.
    /// </summary>
    internal class CT_GraphicFrameNonVisual : ISupportSetProperty
    {
        public CT_GraphicFrameNonVisual()
        {
        }

        #region Properties

        public CT_NonVisualDrawingProps CNvPr
        {
            get { return this.cNvPrField; }
            set { this.cNvPrField = value; }
        }

        public CT_NonVisualGraphicFrameProperties CNvGraphicFramePr
        {
            get { return this.cNvGraphicFramePrField; }
            set { this.cNvGraphicFramePrField = value; }
        }

        #endregion

        #region Methods

        #region ISupportSetProperty interface implementation

        /// <summary>
        /// Handles the CNvGraphicFramePr and CNvPr ids and ignores all others. A mismatched value
        /// becomes null through the as cast.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.CNvGraphicFramePr:
                    {
                        this.CNvGraphicFramePr = value as CT_NonVisualGraphicFrameProperties;
                        break;
                    }
                case ElementPropertyIds.CNvPr:
                    {
                        this.CNvPr = value as CT_NonVisualDrawingProps;
                        break;
                    }
            }
        }
        #endregion //ISupportSetProperty interface implementation

        /// <summary>
        /// Returns the runtime type name; the base call runs only if GetType yields null.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }
        #endregion

        #region Variables
        private CT_NonVisualDrawingProps cNvPrField;

        private CT_NonVisualGraphicFrameProperties cNvGraphicFramePrField;
        #endregion
    }
    internal class DMLChartDrawingUtils
    {
        #region Constants
        /// <summary>
        /// Prefix that both Write methods pass when they open a chart-drawing element.
        /// </summary>
        public const string NamespacePrefix = "cd";
        #endregion
    }
}
