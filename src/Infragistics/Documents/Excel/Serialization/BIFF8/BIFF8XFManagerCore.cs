using System;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    #region XFExtGradientInfo Struct
    /// <summary>
    /// Raw gradient data as read from an XFExtGradient record; it is turned into a CellFillGradient
    /// only when resolved against a workbook.
    /// </summary>
    internal class XFExtGradientInfo
    {
        public int type;
        public double numDegree;
        public double numFillToLeft;
        public double numFillToRight;
        public double numFillToTop;
        public double numFillToBottom;
        public GradStopInfo[] rgGradStops;
    }
    #endregion //XFExtGradientInfo Struct

    #region XFPropColorInfo Struct
    /// <summary>
    /// Raw color data read from an XFProp color record, kept unresolved until a workbook is
    /// available.
    /// </summary>
    internal class XFPropColorInfo
    {
        public byte temp8;

        public byte icv;
        public short nTintShade;
        public uint dwRgba;
    }
    #endregion XFPropColorInfo Struct

    #region GradStopInfo Struct
    /// <summary>
    /// One raw gradient stop: color kind and value, position in the gradient, and tint.
    /// </summary>
    internal class GradStopInfo
    {
        public XColorType xclrType;
        public uint xClrValue;
        public double numPosition;
        public double numTint;
    }
    #endregion // GascStopInfo Struct

    #region FullColorExtInfo Struct
    /// <summary>
    /// Raw FullColorExt data: color kind, value and tint/shade, resolved later against the
    /// workbook.
    /// </summary>
    internal class FullColorExtInfo
    {
        public XColorType colorType;
        public uint xClrValue;
        public short nTintShade;
    }
    #endregion // FullColorExtInfo Struct

    #region ExtProp class

    /// <summary>
    /// Holds additional extended data of a cell format. Each object holds one propertie's data.
    /// </summary>
    internal abstract class ExtProp
    {
        public abstract void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData);
        public abstract void Save(IBiffRecordStream stream);
        public abstract ExtPropType ExtType {get;}
    }
    #endregion //ExtProp class

    #region ExtPropColorBase class

    /// <summary>
    /// Holds additional extended color data of a cell format. Each object holds one color's data.
    /// </summary>
    internal abstract class ExtPropColorBase : ExtProp
    {
        /// <summary>
        /// Fixed at construction; it decides which format property ApplyTo sets and which colorable
        /// item Save writes.
        /// </summary>
        private ExtPropType _extType;

        protected ExtPropColorBase(ExtPropType extType)
        {
            _extType = extType;
        }

        /// <summary>
        /// Applies the resolved color to the matching part of the format; other types leave the
        /// format unchanged.
        /// </summary>
        public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
        {
            WorkbookColorInfo colorInfo = this.GetColor(loadManager.Workbook);
            switch (this.ExtType)
            {
                case ExtPropType.BackgroundColor:
                case ExtPropType.ForegroundColor:
                    // Fill colors are applied only when the fill is a pattern fill; for any other
                    // fill type the color is dropped.
                    if (formatData.Fill is CellFillPattern)
                    {
                        CellFillPattern pattern = (CellFillPattern)formatData.Fill;
                        // Both current colors are read first so the one not being replaced keeps
                        // its value in the new fill.
                        WorkbookColorInfo bgColorInfo = pattern.GetFileFormatBackgroundColorInfo(formatData);
                        WorkbookColorInfo fgColorInfo = pattern.GetFileFormatForegroundColorInfo(formatData);

                        if (this.ExtType == ExtPropType.BackgroundColor)
                            bgColorInfo = colorInfo;
                        else
                            fgColorInfo = colorInfo;

                        // Apply it directly to the fill it was loaded as so the low-order bit properties
                        // don't interfere.
                        //
                        formatData.Fill = new CellFillPattern(bgColorInfo, fgColorInfo, pattern.PatternStyle, formatData, true);
                    }
                    break;
                case ExtPropType.BottomBorderColor:
                    formatData.BottomBorderColorInfo = colorInfo;
                    break;
                case ExtPropType.TopBorderColor:
                    formatData.TopBorderColorInfo = colorInfo;
                    break;
                case ExtPropType.LeftBorderColor:
                    formatData.LeftBorderColorInfo = colorInfo;
                    break;
                case ExtPropType.RightBorderColor:
                    formatData.RightBorderColorInfo = colorInfo;
                    break;
                case ExtPropType.DiagonalBorderColor:
                    formatData.DiagonalBorderColorInfo = colorInfo;
                    break;
                case ExtPropType.FontColor:
                    formatData.Font.ColorInfo = colorInfo;
                    break;
                // A gradient fill is applied by the gradient ext props, not by a color prop.
                case ExtPropType.GradientFill:
                    break;
            }
        }

        public override ExtPropType ExtType
        {
            get { return _extType; }
        }

        public abstract WorkbookColorInfo GetColor(Workbook workbook);

        /// <summary>
        /// Maps the ext type to the colorable item written with the color; types not listed,
        /// gradient included, are written as cell fill.
        /// </summary>
        public override void Save(IBiffRecordStream stream)
        {

            ColorableItem colorableItem;
            switch (this.ExtType)
            {
                case ExtPropType.BackgroundColor:
                case ExtPropType.ForegroundColor:
                    colorableItem = ColorableItem.CellFill;
                    break;
                case ExtPropType.BottomBorderColor:
                case ExtPropType.TopBorderColor:
                case ExtPropType.LeftBorderColor:
                case ExtPropType.RightBorderColor:
                case ExtPropType.DiagonalBorderColor:
                    colorableItem = ColorableItem.CellBorder;
                    break;
                case ExtPropType.FontColor:
                    colorableItem = ColorableItem.CellFont;
                    break;
                default:
                    colorableItem = ColorableItem.CellFill;
                    break;
            }

            stream.WriteFullColorExt(this.GetColor(stream.SaveManager.Workbook), colorableItem);
        }
    }
    #endregion //ExtPropColorBase class

    #region ExtPropColor class

    /// <summary>
    /// <remarks>Holds additional extended color data of a cell format. Each object holds one color's data.</remarks>
    /// </summary>
    internal class ExtPropColor : ExtPropColorBase
    {
        /// <summary>
        /// Stores a color that is already resolved, so GetColor ignores the workbook.
        /// </summary>
        WorkbookColorInfo _colorInfo;

        /// <summary>
        /// Creates a new ExtPropColor object.
        /// </summary>
        /// <param name="colorInfo">The color.</param>
        /// <param name="extType">The extended color property type this object holds.</param>
        public ExtPropColor(WorkbookColorInfo colorInfo, ExtPropType extType) : base(extType)
        {
            _colorInfo = colorInfo;            
        }

        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return _colorInfo;
        }
    }
    #endregion //ExtPropColor class

    #region ExtPropColorLoaded

    /// <summary>
    /// Extended color property for colors that are loaded as FullColorExt-style records.
    /// </summary>
    internal class ExtPropColorLoaded : ExtPropColorBase
    {
        FullColorExtInfo _colorInfo;

        public ExtPropColorLoaded(FullColorExtInfo colorInfo, ExtPropType extType) : base(extType)
        {
            _colorInfo = colorInfo;
        }

        /// <summary>
        /// Resolves on every call, so the result follows the workbook passed in rather than one
        /// fixed at load time.
        /// </summary>
        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return Utilities.ResolveFullColorExt(workbook, _colorInfo);
        }
    }

    #endregion //ExtPropColorLoaded

    #region ExtPropGradientFillBase

    /// <summary>
    /// Base for gradient fill ext props; ApplyTo replaces the whole fill of the format with the
    /// gradient.
    /// </summary>
    internal abstract class ExtPropGradientFillBase : ExtProp
    {
        #region GetGradient
        public abstract CellFillGradient GetGradient(Workbook workbook);
        #endregion //GetGradient

        #region ApplyTo
        public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
        {
            formatData.Fill = this.GetGradient(loadManager.Workbook);
        }
        #endregion //ApplyTo

        #region Save
        /// <summary>
        /// Saves the gradient as resolved against the workbook being saved.
        /// </summary>
        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteXFExtGradient(this.GetGradient(stream.SaveManager.Workbook));
        }
        #endregion //Save
    }

    #endregion //ExtPropGradientFillBase

    #region ExtPropGradientFill

    /// <summary>
    /// <remarks>Holds additional extended data for a background gradient fill.</remarks>
    /// </summary>
    internal class ExtPropGradientFill : ExtPropGradientFillBase
    {
        /// <summary>
        /// An already built gradient, used directly with no workbook needed to resolve it.
        /// </summary>
        private CellFillGradient _gradientFill;

        /// <summary>
        /// Creates a new ExtPropGradientFill object.
        /// </summary>
        /// <param name="gradientFill">The gradient.</param>
        public ExtPropGradientFill(CellFillGradient gradientFill)
        {
            _gradientFill = gradientFill;            
        }

        
        #region ApplyTo
        /// <summary>
        /// Same effect as the base ApplyTo, but skips the GetGradient call.
        /// </summary>
        public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
        {
            formatData.Fill = _gradientFill;
        }

        public override CellFillGradient GetGradient(Workbook workbook)
        {
            return _gradientFill;
        }

        public override ExtPropType ExtType
        {
            get { return ExtPropType.GradientFill; }
        }

        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteXFExtGradient(_gradientFill);
        }
        #endregion //ApplyTo
    }
    #endregion //ExtPropGradientFill

    #region ExtPropGradientFillLoaded

    /// <summary>
    /// Holds additional extended gradient data of a cell format when the gradient was loaded from a file with 'XFExt' style records.
    /// </summary>
    internal class ExtPropGradientFillLoaded : ExtPropGradientFillBase
    {
        private XFExtGradientInfo _gradientInfo;

        /// <summary>
        /// Creates a new ExtPropGradientFillLoaded object.
        /// </summary>
        /// <param name="gradientInfo">The gradient.</param>
        public ExtPropGradientFillLoaded(XFExtGradientInfo gradientInfo)
        {
            _gradientInfo = gradientInfo;
        }

        #region GetGradient
        public override CellFillGradient GetGradient(Workbook workbook)
        {
            // A new gradient is built from the raw info on every call.
            return Utilities.ResolveXFExtGradient(workbook, _gradientInfo);
        }
        #endregion //GetGradient

        public override ExtPropType ExtType
        {
            get { return ExtPropType.GradientFill; }
        }
    }
    #endregion //ExtPropGradientFillLoaded

    #region XFProp

    /// <summary>
    /// One cell format property from an XFProp record, applied to format data during load.
    /// </summary>
    internal abstract class XFProp
    {
        #region Methods

        #region ApplyTo
        /// <summary>
        /// Changes a worksheetcellformatdata to reflect the property in this object.
        /// </summary>
        /// <param name="workbook">The workbook containing the format.</param>
        /// <param name="format">Original value of the format data.</param>
        public abstract void ApplyTo(Workbook workbook, WorksheetCellFormatData format);
        #endregion //ApplyTo
        #endregion //Methods

        #region Properties

        #region Type
        public abstract XFPropType Type { get; }
        #endregion //Type
        #endregion //Properties
    }

    #endregion //XFProp

    #region XFPropBool class
    /// <summary>
    /// Holds a Boolean cell format property.
    /// </summary>
    internal class XFPropBool : XFProp
    {
        bool _value;
        XFPropType _type;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of XFPropBool using the specified value from the file.
        /// </summary>
        /// <param name="type">The type of the format property this object holds.</param>
        /// <param name="value">The value of the property.</param>
        public XFPropBool(XFPropType type, bool value)
        {
            _type = type;
            _value = value;
        } 

        /// <summary>
        /// Initializes a new instance of XFPropBool using the specified value from the file.
        /// </summary>
        /// <param name="type">The type of the format property this object holds.</param>
        /// <param name="value">The value of the property.</param>
        public XFPropBool(XFPropType type, ExcelDefaultableBoolean value)
            : this(type, value == ExcelDefaultableBoolean.True)
        {
        } 

        /// <summary>
        /// Initializes a new instance of XFPropBool using the specified value from the file.
        /// </summary>
        /// <param name="type">The type of the format property this object holds.</param>
        /// <param name="value">The value of the property.</param>
        public XFPropBool(XFPropType type, byte value)
        {
            _type = type;
            _value = value != 0;
        } 
        #endregion //Constructors

        #region Methods

        #region ApplyTo
        /// <summary>
        /// The flag is converted once up front; only the diagonal cases use the raw bool instead.
        /// </summary>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            ExcelDefaultableBoolean fl = Utilities.ToDefaultableBoolean(_value);

            // Types not listed here leave the format unchanged.
            switch( _type )
            {
                case XFPropType.DiagonalBorderUp:

                    // Diagonals are bit flags, so each property sets or clears only its own bit
                    // and keeps the other diagonal.
                    if (_value) format.DiagonalBorders |= DiagonalBorders.DiagonalUp;
                    else format.DiagonalBorders &= ~DiagonalBorders.DiagonalUp;

                    break;
                case XFPropType.DiagonalBorderDown:

                    if (_value) format.DiagonalBorders |= DiagonalBorders.DiagonalDown;
                    else format.DiagonalBorders &= ~DiagonalBorders.DiagonalDown;

                    break;

                // The value is assigned as given, without inverting it for the "Not" in the type
                // name; the same holds for the italic and strikeout cases.
                case XFPropType.NotWrapText:
                    format.WrapText = fl;
         
                    break;

                case XFPropType.ShrinkToFit:
                    format.ShrinkToFit = fl;
                    break;

                case XFPropType.NotFontItalic:
                    format.Font.Italic = fl;
                    break;

                case XFPropType.NotFontStrikeout:
                    format.Font.Strikeout = fl;
                    break;

                case XFPropType.Locked:
                    format.Locked = fl;
                    break;
            }
        }
        #endregion //ApplyTo
        #endregion //Methods

        #region Properties

        #region Type
        public override XFPropType Type
        {
            get { return _type; }
        }
        #endregion //Type

        #region Value

        public bool Value
        {
            get { return _value; }
        }
        #endregion //Value

        #region ValueByte
        /// <summary>
        /// The value as one byte: 1 for true, 0 for false.
        /// </summary>
        public byte ValueByte
        {
            get { return _value ? (byte)1 : (byte)0; }
        }
        #endregion //ValueByte
        #endregion //Properties
    }
    #endregion //XFPropBool class

    #region XFPropBorderBase class

    /// <summary>
    /// Sets a border side's style and color together; the color comes from the subclass.
    /// </summary>
    internal abstract class XFPropBorderBase : XFProp
    {
        #region Fields and Constructor

        private CellBorderLineStyle _borderStyle;
        private XFPropType _type;

        protected XFPropBorderBase(XFPropType type, CellBorderLineStyle borderStyle)
        {
            _borderStyle = borderStyle;
            _type = type;
        }
        #endregion Fields and Constructor

        #region GetBorderStyle

        public abstract WorkbookColorInfo GetBorderColor( Workbook workbook );
        #endregion //GetBorderStyle

        #region ApplyTo
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            // The color is resolved before the switch, even for types that match no case.
            WorkbookColorInfo color = this.GetBorderColor(workbook);

            switch ( this.Type )
            {
                case XFPropType.BottomBorderLineStyle:
                    format.BottomBorderColorInfo = color;
                    format.BottomBorderStyle = _borderStyle;
                    break;
                case XFPropType.TopBorderLineStyle:
                    format.TopBorderColorInfo = color;
                    format.TopBorderStyle = _borderStyle;
                    break;
                case XFPropType.LeftBorderLineStyle:
                    format.LeftBorderColorInfo = color;
                    format.LeftBorderStyle = _borderStyle;
                    break;
                case XFPropType.RightBorderLineStyle:
                    format.RightBorderColorInfo = color;
                    format.RightBorderStyle = _borderStyle;
                    break;
                case XFPropType.DiagonalBorderLineStyle:
                    format.DiagonalBorderColorInfo = color;
                    format.DiagonalBorderStyle = _borderStyle;
                    break;
            }
        }
        #endregion //ApplyTo

        #region Type
        public override XFPropType Type
        {
            get { return _type; }
        }
        #endregion //Type

        #region BorderStyle
        public CellBorderLineStyle BorderStyle
        {
            get { return _borderStyle; }
        }
        #endregion //BorderStyle
    }
    #endregion //XFPropBorderBase

    #region XFPropBorder
    /// <summary>
    /// <remarks>Holds a border cell format property.</remarks>
    /// </summary>
    internal class XFPropBorder : XFPropBorderBase
    {
        /// <summary>
        /// A border color that is already resolved; the workbook argument is not used.
        /// </summary>
        private WorkbookColorInfo _borderColor;

        /// <summary>
        /// Initializes a new instance of XFPropBorder using the specified border information from the workbook.
        /// </summary>
        /// <param name="type">The type of the format property this object holds.</param>
        /// <param name="borderColor">The border color.</param>
        public XFPropBorder(XFPropType type, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle ) : 
            base( type, borderStyle )
        {
            _borderColor = borderColor;
        } 

        public override WorkbookColorInfo GetBorderColor(Workbook workbook)
        {
            return _borderColor;
        }
    }
    #endregion //XFPropBorder

    #region XFPropBorderLoaded
    /// <summary>
    /// Holds a border cell format property when it was loaded from a file from the XFPropColor records.
    /// </summary>
    internal class XFPropBorderLoaded : XFPropBorderBase
    {
        #region Member Variables

        /// <summary>
        /// Raw color info, resolved against the workbook each time GetBorderColor is called.
        /// </summary>
        XFPropColorInfo _borderColorInfo;

        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of XFPropBorder using the specified border color information from the file.
        /// </summary>
        /// <param name="type">The type of the format property this object holds.</param>
        /// <param name="borderColorInfo">The additional color information from the loading process that indicates what kind of color should be resolved.</param>
        public XFPropBorderLoaded(XFPropType type, XFPropColorInfo borderColorInfo, CellBorderLineStyle borderStyle ) : 
            base( type, borderStyle )
        {
            _borderColorInfo = borderColorInfo;
        }
        #endregion //Constructor

        #region GetBorderStyle

        public override WorkbookColorInfo GetBorderColor( Workbook workbook )
        {
            return Utilities.ResolveXFPropColor( workbook, _borderColorInfo );
        }
        #endregion //GetBorderStyle
    }
    #endregion //XFPropBorderLoaded

    #region XFPropColorBase
    internal abstract class XFPropColorBase : XFProp
    {
        public abstract WorkbookColorInfo GetColor( Workbook workbook );

        #region ApplyTo
        /// <summary>
        /// Border color types do nothing here, since border colors are applied through the border
        /// line style props; only the font color is set.
        /// </summary>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {

            // Any type not listed, including fill colors, leaves the format unchanged.
            switch (this.Type)
            {
                case XFPropType.BottomBorderColor:
                case XFPropType.TopBorderColor:
                case XFPropType.LeftBorderColor:
                case XFPropType.RightBorderColor:
                case XFPropType.DiagonalBorderColor:
                    break;


                case XFPropType.FontColor:
                    format.Font.ColorInfo = this.GetColor(workbook);
                    break;
            }
        }
        #endregion //ApplyTo
    }
    #endregion XFPropColorBase

    #region XFPropColorLoaded class
    /// <summary>
    /// Holds a color cell format property when it was loaded from a BIFF record.
    /// </summary>
    internal class XFPropColorLoaded : XFPropColorBase
    {
        #region Member Variables
        private XFPropType _type;
        private XFPropColorInfo _colorInfo;
        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Initializes a new instance of XFPropColor using the specified color information from the file.
        /// </summary>
        /// <param name="type">The type of the format property this object holds.</param>
        /// <param name="colorInfo">The additional color information from the loading process that indicates what kind of color should be resolved.</param>
        public XFPropColorLoaded(XFPropType type, XFPropColorInfo colorInfo)
        {
            _type = type;
            _colorInfo = colorInfo;
        } 
        #endregion //Constructor

        #region Methods

        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return Utilities.ResolveXFPropColor(workbook, _colorInfo);
        }

        #endregion //Methods

        #region Properties

        public override XFPropType Type
        {
            get { return _type; }
        }
        #endregion //Properties
    }
    #endregion //XFPropColor class

    #region XFPropFillPattern class

    /// <summary>
    /// Keeps the pattern style only for reading through FillPattern; applying it changes nothing.
    /// </summary>
    internal class XFPropFillPattern : XFProp
    {
        FillPatternStyle _fillPattern;

        #region Constructor
        /// <summary>
        /// Creates a new XFPropFillPattern instance with the correct pattern.
        /// </summary>
        /// <param name="fillPattern">The pattern.</param>
        public XFPropFillPattern(FillPatternStyle fillPattern)
        {
            _fillPattern = fillPattern;
        } 
        #endregion //Constructor

        #region Methods

        #region ApplyTo
        /// <summary>
        /// Does not change the format data.
        /// </summary>
        /// <param name="workbook">A link to the workbook. Necessary for any info in the workbook like fonts or colors.</param>
        /// <param name="format">Original value of the format data.</param>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
        }
        #endregion //ApplyTo
        #endregion //Methods

        #region Properties

        #region Type
        public override XFPropType Type
        {
            get { return XFPropType.PatternFill; }
        } 
        #endregion //Type

        #region FillPattern
        public FillPatternStyle FillPattern
        {
            get { return _fillPattern; }
        } 
        #endregion //FillPattern
        #endregion //Properties

    }

    #endregion //XFPropFillPattern class

    #region XFPropFontBold class
    /// <summary>
    /// Holds font weight cell format property.
    /// </summary>
    internal class XFPropFontBold : XFProp
    {
        private bool _bold;

        /// <summary>
        /// Initializes a new instance of XFPropFontBold using the specified font weight from the file.
        /// </summary>
        /// <param name="fontWeight">The font weight.</param>
        public XFPropFontBold( ushort fontWeight )
        {
            // Weights of 400 or more count as bold and lower ones as not bold; for example 550 is
            // bold and 300 is not.
            switch ( fontWeight )
            {
                case 400:
                    _bold = false;
                    break;
                case 700:
                    _bold = true;
                    break;

                default:
                    if ( fontWeight >= 400 )
                        _bold = true;
                    else
                        _bold = false;
                    break;
            }
        }

        public XFPropFontBold( ExcelDefaultableBoolean bold )
        {
            _bold = bold == ExcelDefaultableBoolean.True;
        }

        #region ApplyTo
        /// <summary>
        /// Sets the font weight on a format data.
        /// </summary>
        /// <param name="workbook">A link to the workbook. Necessary for any info in the workbook like fonts or colors.</param>
        /// <param name="format">Original value of the format data.</param>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            format.Font.Bold = Utilities.ToDefaultableBoolean( _bold );
        }
        #endregion //ApplyTo

        #region Type
        public override XFPropType Type
        {
            get { return XFPropType.FontBold; }
        }
        #endregion //Type

        #region Bold

        public bool Bold
        {
            get { return _bold; }
        } 

        #endregion Bold

        #region FontWeight

        /// <summary>
        /// Gives only the two standard weights, so a loaded weight like 550 comes back as 700.
        /// </summary>
        public ushort FontWeight
        {
            get 
            {
                if ( _bold == false )
                    return 400;

                return 700;
            }
        }

        #endregion FontWeight
    }
    #endregion //XFPropFontBold class


    #region XFPropGradientStopBase

    /// <summary>
    /// Gradient stop property; ApplyTo does nothing, so stops are read through GetColor and
    /// NumPosition.
    /// </summary>
    internal abstract class XFPropGradientStopBase : XFProp
    {
        private double _numPosition;

        protected XFPropGradientStopBase(double numPosition)
        {
            _numPosition = numPosition;
        }

        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
        }

        public abstract WorkbookColorInfo GetColor(Workbook workbook);

        public override XFPropType Type
        {
            get { return XFPropType.GradientStop; }
        }

        public double NumPosition
        {
            get { return _numPosition; }
        }
    }

    #endregion //XFPropGradientStopBase

    #region XFPropGradientStop

    /// <summary>
    /// <remarks>Holds a gradient stop for a gradient fill.</remarks>
    /// </summary>
    internal class XFPropGradientStop : XFPropGradientStopBase
    {
        private WorkbookColorInfo _colorInfo;

        public XFPropGradientStop(WorkbookColorInfo colorInfo, double numPosition) : base(numPosition)
        {
            _colorInfo = colorInfo;
        }

        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return _colorInfo;
        }
    }
    #endregion //XFPropGradientStop

    #region XFPropGradientStopLoaded

    /// <summary>
    /// Holds gradiest stop format property when it was loaded from a file from the XFPropColor records and XFExtGradient records.
    /// </summary>
    internal class XFPropGradientStopLoaded : XFPropGradientStopBase
    {
        XFPropColorInfo _colorInfo;

        public XFPropGradientStopLoaded(XFPropColorInfo colorInfo, double numPosition) : base(numPosition)
        {
            _colorInfo = colorInfo;
        }


        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return Utilities.ResolveXFPropColor(workbook, _colorInfo);
        }
    }
    #endregion //XFPropGradientStopLoaded

    #region XFPropTextIndentationLevelRelative

    /// <summary>
    /// Holds a relative text indentation cell format property.
    /// </summary>
    internal class XFPropTextIndentationLevelRelative : XFProp
    {
        private short _indentOffset;

        /// <summary>
        /// Initializes a new instance of XFPropTextIndentationLevelRelative using the specified indent offset from the file.
        /// </summary>
        /// <param name="indentOffset">The amount added to the indent of the format.</param>
        public XFPropTextIndentationLevelRelative(short indentOffset)
        {
            _indentOffset = indentOffset;
        }

        /// <summary>
        /// Adds to the existing indent instead of replacing it; a negative offset lowers it, e.g.
        /// indent 3 with offset -1 gives 2.
        /// </summary>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            format.Indent += _indentOffset;
        }

        public override XFPropType Type
        {
            get { return XFPropType.TextIndentationLevelRelative; }
        }

        public short IndentOffset
        {
            get { return _indentOffset; }
        }
    }
    #endregion //XFPropTextIndentationLevelRelative

    #region WorkbookCFInfo

    /// <summary>
    /// Used during the loading process to collect data about conditional formats in a workbook.
    /// </summary>
    internal class WorkbookCFInfo
    {
        /// <summary>
        /// Created on first use by GetWorksheetInfo, so it stays null until that method has run.
        /// </summary>
        Dictionary<Worksheet, WorksheetCFInfo> _worksheetInfos;

        #region GetWorksheetInfo

        /// <summary>
        /// Returns the info for the sheet, creating and storing an empty one on first request so
        /// later calls share the same object.
        /// </summary>
        public WorksheetCFInfo GetWorksheetInfo(Worksheet ws)
        {
            if (_worksheetInfos == null)
                _worksheetInfos = new Dictionary<Worksheet, WorksheetCFInfo>();

            WorksheetCFInfo info= null;
            if (_worksheetInfos.TryGetValue(ws, out info) == false)
            {
                info = new WorksheetCFInfo(ws);
                _worksheetInfos.Add(ws, info);
            }

            return info;
        }

        #endregion //GetWorksheetInfo

        #region GetCondFmts

        /// <summary>
        /// Returns null when the sheet has no collected info. It also assumes GetWorksheetInfo has
        /// already run, since the dictionary is not created here.
        /// </summary>
        public IList<CondFmtWrapper> GetCondFmts(Worksheet ws)
        {
            WorksheetCFInfo info = null;
            if (_worksheetInfos.TryGetValue(ws, out info))
                return info.GetAllCondFmts();

            return null;
        }

        #endregion //GetCondFmts

    }

    #endregion //WorkbookCFInfo
}
