using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Documents;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Utility class that you can use to specify the fill (i.e., the inside) of a worksheet shape.
	/// </summary>
	/// <remarks>
	/// <para class="body">ShapeFill instances are immutable. Therefore, once you create an instance it is no longer editable.</para>
	/// </remarks>
	/// <seealso cref="WorksheetShape.Fill"/>
	/// <seealso cref="ShapeOutline"/>
	public abstract class ShapeFill
	{
		#region Methods

		/// <summary>
		/// Adds this fill's entries to shape.DrawingProperties1. Every subclass writes a
		/// FillStyleBooleanProperties value.
		/// </summary>
		internal abstract void PopulateDrawingProperties2003( WorksheetShape shape );


		/// <summary>
		/// Double dispatch: each subclass calls its own Visit method, so a new fill kind also needs
		/// a new visitor member.
		/// </summary>
		internal abstract TResult Accept<TArg,TResult>( IShapeFillVisitor<TArg,TResult> visitor, TArg argument );

		#endregion // Methods

		#region Static Methods

		/// <summary>
		/// Returns a solid <see cref="ShapeFill"/> using the specified color.
		/// </summary>
		/// <param name="solidColor">A <see cref="System.Drawing.Color"/></param>
		/// <returns>Returns a <see cref="ShapeFillSolid"/> object.</returns>
		/// <seealso cref="WorksheetShape.Fill"/>
		/// <seealso cref="System.Drawing.Color"/>
		public static ShapeFill FromColor( Color solidColor )
		{
			return new ShapeFillSolid( solidColor );
		}

		/// <summary>
		/// Returns a solid <see cref="ShapeFill"/> using the specified color.
		/// </summary>
		/// <param name="solidColorInfo">The <see cref="WorkbookColorInfo"/> that describes the shape fill.</param>
		/// <returns>Returns a <see cref="ShapeFillSolid"/> object.</returns>
		/// <seealso cref="WorksheetShape.Fill"/>
		/// <seealso cref="WorkbookColorInfo"/>
		public static ShapeFill FromColorInfo( WorkbookColorInfo solidColorInfo )
		{
			return new ShapeFillSolid( solidColorInfo );
		}

		#endregion // Static Methods
	}

	/// <summary>
	/// The constructor is private, so Instance is the only object of this type.
	/// </summary>
	internal sealed class ShapeFillNoFill : ShapeFill
	{
		#region Constructor

		private ShapeFillNoFill()
		{
		}
		#endregion // Constructor

		#region ReadOnly Properties

		internal override TResult Accept<TArg, TResult>( IShapeFillVisitor<TArg,TResult> visitor, TArg argument )
		{
			return visitor.VisitNoFill( this, argument );
		}

		#endregion // ReadOnly Properties

		#region Methods

		internal override void PopulateDrawingProperties2003( WorksheetShape shape )
		{
			// Only bit 20 is set here (0x100000). The solid fill also sets bit 4.
			uint fillStyleBooleanProperties = 1 << 20;
			shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue(
				PropertyType.FillStyleBooleanProperties,
				fillStyleBooleanProperties ) );
		}

		#endregion // Methods

		#region Member Variables

		internal static readonly ShapeFillNoFill Instance = new ShapeFillNoFill();

		#endregion // Member Variables
	}

	/// <summary>
	/// Specifies a shape fill (i.e., the inside) that is a solid color.
	/// </summary>
	/// <remarks>
	/// <para class="body">ShapeFillSolid instances are immutable. Therefore, once you create an instance it is no longer editable.</para>
	/// </remarks>
	/// <seealso cref="ShapeFill"/>
	/// <seealso cref="ShapeOutline"/>
	public class ShapeFillSolid : ShapeFill
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the ShapeFillSololid class.
		/// </summary>
		public ShapeFillSolid()
		{
			// A parameterless fill uses WorkbookColorInfo.Automatic rather than a fixed color.
			this._colorInfo = WorkbookColorInfo.Automatic;
		}

		/// <summary>
		/// Creates a new instance of the ShapeFillSololid class.
		/// </summary>
		public ShapeFillSolid( Color color )
		{
			// The other constructor arguments are fixed, so only the color comes from the caller.
			this._colorInfo = new WorkbookColorInfo( color, null, null, false, true );
		}

		
		/// <summary>
		/// Creates a new instance of the ShapeFillSololid class.
		/// </summary>
		public ShapeFillSolid( WorkbookColorInfo colorInfo )
		{
			this._colorInfo = colorInfo;
		}
		#endregion Constructor

		#region Methods

		internal override TResult Accept<TArg, TResult>( IShapeFillVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitSolid( this, argument );
		}

		internal override void PopulateDrawingProperties2003( WorksheetShape shape )
		{
			// populate the color, and opacity properties
			shape.PopulateColorProperties( this._colorInfo, PropertyType.FillStyleColor, PropertyType.FillStyleOpacity );

			// (1 << 20) | (1 << 4) = 0x100000 | 0x10 = 0x100010. It is added after the color and
			// opacity entries.
			uint fillStyleBooleanProperties = ( 1 << 20 ) | ( 1 << 4 );
			shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue(
				PropertyType.FillStyleBooleanProperties,
				fillStyleBooleanProperties ) );
		}

		#endregion //Methods

		#region Properties


		/// <summary>
		/// Returns/sets the color for the shape's interior.
		/// </summary>
		/// <seealso cref="System.Drawing.Color"/>
		[System.Obsolete( "Color has been deprecated. Use ColorInfo instead. Additionally, ShapeFillSolid is now immutable, so setting the Color will cause an InvalidOperationException.", false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color Color
		{
			// Computed from _colorInfo on each read; no Color value is stored.
			get { return Utilities.ToNative( this._colorInfo.GetResolvedColorInternal( null, false, true ) ); }
			set
			{
				// The type is immutable, so every assignment throws, whatever the value.
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_ShapeFillSolidIsImmutable" ) );
			}
		}

		
		/// <summary>
		/// Returns/sets the color for the shape's interior as a <see cref="WorkbookColorInfo"/>.
		/// </summary>
		/// <seealso cref="WorkbookColorInfo"/>
		public WorkbookColorInfo ColorInfo
		{
			get { return this._colorInfo; }
			
		}

		#endregion Properties

		#region Member Variables

		/// <summary>
		/// Readonly, so the fill cannot change after construction and one instance can be assigned
		/// to many shapes.
		/// </summary>
		private readonly WorkbookColorInfo _colorInfo;

		#endregion Member Variables
	}

	/// <summary>
	/// Writes the same boolean value as no fill (bit 20 only) and writes no color entries.
	/// </summary>
	internal class ShapeFillImage : ShapeFill
	{
		#region Constructor

		public ShapeFillImage( ImageData image )
		{
			this._image = image;
		}
		#endregion Constructor

		#region Properties

		internal ImageData Image
		{
			get{ return this._image; }
		}

		#endregion Properties

		#region Methods

		internal override TResult Accept<TArg, TResult>( IShapeFillVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitImage( this, argument );
		}

		internal override void PopulateDrawingProperties2003( WorksheetShape shape )
		{
			uint fillStyleBooleanProperties = 1 << 20;
			shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue(
				PropertyType.FillStyleBooleanProperties,
				fillStyleBooleanProperties ) );

		}
		#endregion Methods

		#region Member Variables

		private ImageData _image;
		#endregion Member Variables


	}
}
