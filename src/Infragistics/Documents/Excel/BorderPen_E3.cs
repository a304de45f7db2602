using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An abstract base class that can specify the outline of a shape.
	/// </summary>
	public abstract class ShapeOutline
	{
		#region Methods

		/// <summary>
		/// Double dispatch: each subclass calls its own Visit method on the visitor.
		/// </summary>
		internal abstract TResult Accept<TArg, TResult>( IShapeOutlineVisitor<TArg, TResult> visitor, TArg argument );
		/// <summary>
		/// Adds this outline's LineStyleBooleanProperties entry, plus color entries for solid
		/// outlines, to shape.DrawingProperties1.
		/// </summary>
		internal abstract void PopulateDrawingProperties2003( WorksheetShape shape );

		#endregion

		#region Static Methods

		/// <summary>
		/// Returns a solid <see cref="ShapeOutline"/>.
		/// </summary>
		/// <param name="solidColor">The color for the shape outline.</param>
		/// <returns>Returns a new <see cref="ShapeOutlineSolid"/> object.</returns>
		/// <seealso cref="ShapeOutlineSolid"/>
		/// <seealso cref="System.Drawing.Color"/>
		public static ShapeOutline FromColor( Color solidColor )
		{
			return new ShapeOutlineSolid( solidColor );
		}

		/// <summary>
		/// Returns a solid <see cref="ShapeOutline"/>.
		/// </summary>
		/// <param name="solidColorInfo">The <see cref="WorkbookColorInfo"/> that describes the shape outline.</param>
		/// <returns>Returns a new <see cref="ShapeOutlineSolid"/> object.</returns>
		/// <seealso cref="ShapeOutlineSolid"/>
		/// <seealso cref="WorkbookColorInfo"/>
		public static ShapeOutline FromColorInfo( WorkbookColorInfo solidColorInfo )
		{
			return new ShapeOutlineSolid( solidColorInfo );
		}

		/// <summary>
		/// Base line-style flags shared by both outline kinds. A plain shape gets 0x0008 &lt;&lt;
		/// 16 = 0x80000. A connector also gets 0x100000 | 0x10, so it starts from 0x180010.
		/// </summary>
		internal static uint GetDefaultLineStyleNoLineDrawDash( WorksheetShape shape )
		{
			uint defaultLineStyleNoLineDrawDash = 0x0008 << 16; // (1 << 19) = fNoLineDrawDash = True
			if ( shape.IsConnector )
			{
				// Connectors only: this adds bit 20 and bit 4 on top of bit 19.
				defaultLineStyleNoLineDrawDash |= ( 0x0010 << 16 ) | 0x0010;
			}
			return defaultLineStyleNoLineDrawDash;
		}

		#endregion // Static Methods

		#region Properties

		internal object HeadEndProperties { get; set; }
		internal object TailEndProperties { get; set; }

		internal int WidthInternal {get;set;}

		#endregion
	}

	/// <summary>
	/// The constructor is private, so Instance is the only object of this type.
	/// </summary>
	internal sealed class ShapeOutlineNoOutline : ShapeOutline
	{
		// Prevent instantiation
		private ShapeOutlineNoOutline()
		{
		}

		#region Methods

		internal override TResult Accept<TArg, TResult>( IShapeOutlineVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitNoOutline( this, argument );
		}

		internal override void PopulateDrawingProperties2003( WorksheetShape shape )
		{
			// Writes the base flags without the 0x8 that the solid outline adds, and writes no
			// color or opacity.
			uint defaultLineStyleNoLineDrawDash = ShapeOutline.GetDefaultLineStyleNoLineDrawDash( shape );
			shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue(
				Serialization.BIFF8.EscherRecords.PropertyType.LineStyleBooleanProperties,
				defaultLineStyleNoLineDrawDash
				) );
		}

		#endregion

		#region Member Variables

		internal static readonly ShapeOutlineNoOutline Instance = new ShapeOutlineNoOutline();

		#endregion
	}

	/// <summary>
	/// A <see cref="ShapeOutline"/> implementation that draws a line for the shape in a solid color.
	/// </summary>
	public class ShapeOutlineSolid : ShapeOutline
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the ShapeOutlineSolid class.
		/// </summary>		
		public ShapeOutlineSolid()
		{
			this._colorInfo = WorkbookColorInfo.Automatic;
		}

		/// <summary>
		/// Creates a new instance of the ShapeOutlineSolid class.
		/// </summary>		
		/// <param name="color">The color of the shape outline.</param>
		public ShapeOutlineSolid( Color color )
		{
			// The other constructor arguments are fixed, so only the color comes from the caller.
			this._colorInfo = new WorkbookColorInfo( color, null, null, false, true );
		}

		/// <summary>
		/// Creates a new instance of the ShapeOutineSolid class.
		/// </summary>
		/// <param name="colorInfo">The <see cref="WorkbookColorInfo"/> that describes the shape outline.</param>
		public ShapeOutlineSolid( WorkbookColorInfo colorInfo )
		{
			this._colorInfo = colorInfo;
		}

		#endregion Constructor

		#region Methods

		internal override TResult Accept<TArg, TResult>( IShapeOutlineVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitSolid( this, argument );
		}

		internal override void PopulateDrawingProperties2003( WorksheetShape shape )
		{
			// since we're drawing a line, we want ShapeOutline.GetDefaultLineStyleNoLineDrawDash | 0x8
			uint transformedBorderStyle = ShapeOutline.GetDefaultLineStyleNoLineDrawDash( shape ) | 0x8;

			// Populate the color, and opacity properties
			shape.PopulateColorProperties( _colorInfo, Serialization.BIFF8.EscherRecords.PropertyType.LineStyleColor, Serialization.BIFF8.EscherRecords.PropertyType.LineStyleOpacity );

			// Add the border style
			shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue(
				Serialization.BIFF8.EscherRecords.PropertyType.LineStyleBooleanProperties,
				transformedBorderStyle ) );
		}

		/// <summary>
		/// Gets/sets the color for the shape.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property is not supported. An exception will be thrown if you attempt to set this property.
		/// You should instead specify the color of the border using the <see cref="ColorInfo"/> property.</p>
		/// </remarks>
		/// <exception cref="InvalidOperationException">If you attempt to set this property.</exception>
		/// <seealso cref="System.Drawing.Color"/>
		[System.Obsolete( "Color has been deprecated. Use ColorInfo instead. Additionally, ShapeOutlineSolid is now immutable, so setting the Color will cause an InvalidOperationException.", false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color Color
		{
			// Computed from _colorInfo on each read; no Color value is stored.
			get { return Utilities.ToNative( this._colorInfo.GetResolvedColorInternal( null, false, true ) ); }
			set
			{
				// The type is immutable, so every assignment throws, whatever the value.
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_ShapeOutlineSolidIsImmutable" ) );
			}
		}

		
		/// <summary>
		/// Returns the <see cref="WorkbookColorInfo"/> for this instance.
		/// </summary>
		/// <seealso cref="WorkbookColorInfo"/>
		/// <seealso cref="WorksheetShape.Fill"/>
		public WorkbookColorInfo ColorInfo
		{
			get { return _colorInfo; }
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Readonly, so the outline cannot change after construction.
		/// </summary>
		private readonly WorkbookColorInfo _colorInfo;

		#endregion
	}
}
