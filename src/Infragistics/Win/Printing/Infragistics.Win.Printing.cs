/*
 * Holds the small value types and helpers a print preview uses to lay out pages and rulers.
 * PreviewRow and FixedPreviewRow describe rows of pages by page or row range and pixel size, and
 * FixedPreviewRow also carries a settable vertical scroll origin and extent. ScrollRange, PageRect
 * and SnapshotInfo bundle a scroll range, page rectangles and a fixed row into one record.
 * HistoryList is a bounded doubly linked list with a current position, and PageHistoryItem is a
 * record of scroll, zoom and layout values that can be stored in it. RulerInfo turns a ruler unit,
 * dpi, zoom and maximum extent into marker spacing, tick patterns and measured label texts, which
 * it returns as RulerLineMarker and RulerTextMarker values.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Permissions;
namespace Infragistics.Win.Printing
{
	#region PreviewRow Struct

	/// <summary>
	/// Read-only once built: every field is set only in the constructor and exposed through
	/// getters.
	/// </summary>
	internal struct PreviewRow
	{
		internal PreviewRow(int firstPage, int lastPage, int pixelWidth, int pixelHeight, int fixedRowOriginY )
		{
			this.firstPage	= firstPage;
			this.lastPage	= lastPage;
			this.fixedRowOriginY = fixedRowOriginY;
			this.pixelHeight = pixelHeight;
			this.pixelWidth = pixelWidth;
		}

		
		#region Properties

		public int FirstPage
		{
			get
			{
				return this.firstPage;
			}
		}

		public int LastPage
		{
			get
			{
				return this.lastPage;
			}
		}

		public int PixelWidth
		{
			get
			{
				return this.pixelWidth;
			}
		}

		public int PixelHeight
		{
			get
			{
				return this.pixelHeight;
			}
		}

		public int FixedRowOriginY
		{
			get
			{
				return fixedRowOriginY;
			}
		}

		#endregion Properties

		#region Private Data Members

		private int fixedRowOriginY; // Represents the scroll pos at which the fixed row is top aligned

		private int pixelHeight;
		private int pixelWidth;
		private int firstPage;
		private int lastPage;

		#endregion Private Data Members

	}

	#endregion PreviewRow Struct

	#region FixedPreviewRow Struct


	/// <summary>
	/// Unlike PreviewRow, the range here is of rows (FirstPreviewRow to LastPreviewRow), and the
	/// vertical scroll origin and extent start at 0 and are set later. Because this is a struct,
	/// setting them on a copy taken from an array element or a property leaves the stored value
	/// unchanged.
	/// </summary>
	internal struct FixedPreviewRow
	{
		internal FixedPreviewRow(int firstRow, int lastRow, double zoom, int pixelWidth, int pixelHeight)
		{
			this.firstRow = firstRow;
			this.lastRow = lastRow;
			this.zoom = zoom;
			vertScrollOrigin = 0;
			vertScrollExtent = 0;
			this.pixelWidth = pixelWidth;
			this.pixelHeight = pixelHeight;
		}

		#region Properties

		public int FirstPreviewRow
		{
			get
			{
				return this.firstRow;
			}
		}

		public int LastPreviewRow
		{
			get
			{
				return this.lastRow;
			}
		}

		public double Zoom
		{
			get
			{
				return this.zoom;
			}
		}

		public int PixelWidth
		{
			get
			{
				return this.pixelWidth;
			}
		}

		public int PixelHeight
		{
			get
			{
				return this.pixelHeight;
			}
		}

		public int VerticalScrollOrigin
		{
			get
			{
				return vertScrollOrigin;
			}
			set
			{
				vertScrollOrigin = value;
			}
		}

		public int VerticalScrollExtent
		{
			get
			{
				return vertScrollExtent;
			}
			set
			{
				vertScrollExtent = value;
			}
		}


		/// <summary>
		/// Last scroll pixel covered by the row, inclusive: an origin of 100 with an extent of 50
		/// gives 149. With an extent of 0 it is one less than the origin.
		/// </summary>
		public int VerticalScrollBottom
		{
			get
			{
				return this.vertScrollOrigin + this.vertScrollExtent - 1;
			}
		}

		#endregion Properties

		#region Private Members

		private int firstRow;
		private int lastRow;
		private double zoom;
		private int pixelWidth;
		private int pixelHeight;
		private int vertScrollOrigin; // vertical scroll pos where row starts
		private int vertScrollExtent; // height of row in scroll pixels
		#endregion Private Members
	}

	#endregion FixedPreviewRow Struct

	#region ScrollRange Struct

	internal struct ScrollRange
	{
		#region Constructor

		internal ScrollRange(int minHorizontalValue, int minVerticalValue, int maxHorizontalValue, int maxVerticalValue)
		{
			this.minX = minHorizontalValue;
			this.maxX = maxHorizontalValue;

			this.minY = minVerticalValue;
			this.maxY = maxVerticalValue;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// True only when all four bounds are zero, which matches Empty. A range of 0..0
		/// horizontally and 0..10 vertically is not empty.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				return minX == 0 && minY == 0 && maxX == 0 && maxY == 0;
			}
		}

		internal int MinimumHorizontalValue
		{
			get
			{
				return this.minX;
			}
		}

		internal int MaximumHorizontalValue
		{
			get
			{
				return this.maxX;
			}
		}


		internal int MinimumVerticalValue
		{
			get
			{
				return this.minY;
			}
		}

		internal int MaximumVerticalValue
		{
			get
			{
				return this.maxY;
			}
		}

		internal static ScrollRange Empty
		{
			get
			{
				return new ScrollRange(0, 0, 0, 0);
			}
		}

		#endregion Properties

		#region PrivateMembers

		private int minX, maxX;
		private int minY, maxY;

		#endregion PrivateMembers
	}

	#endregion ScrollRange Struct

	#region PageRect Struct

	internal struct PageRect
	{
		internal PageRect(int pageNumber, Rectangle rect)
		{
			this.pageNumber = pageNumber;
			this.rect = rect;
		}
		
		#region Properties

		internal int PageNumber
		{
			get
			{
				return pageNumber;
			}
		}

		internal Rectangle Rect
		{
			get
			{
				return rect;
			}
		}

		#endregion Properties

		#region Private Data Members

		private Rectangle rect;
		private int pageNumber;

		#endregion Private Data Members

	}

	#endregion PageRect Struct


	#region SnapshotInfo Struct
	/// <summary>
	/// The page rectangle array is kept by reference, not copied, so later changes to the caller's
	/// array show through PageRects.
	/// </summary>
	internal class SnapshotInfo
	{
		internal SnapshotInfo(PageRect [] pageRects, ScrollRange scrollRange, int fixedRow)
		{
			this.pageRects = pageRects;
			this.scrollRange = scrollRange;
			this.fixedRow = fixedRow;
		}

		#region Properties

		internal PageRect [] PageRects
		{
			get
			{
				return this.pageRects;
			}
		}

		internal ScrollRange ScrollRange
		{
			get
			{
				return this.scrollRange;
			}
		}

		internal int FixedRow
		{
			get 
			{
				return this.fixedRow;
			}
		}

		#endregion Properties

		#region Private Members
		PageRect [] pageRects;
		ScrollRange scrollRange;
		int fixedRow;
		#endregion Private Members
	}

	#endregion SnapshotInfo Struct

	#region PageOffsetInfo Struct

	/// <summary>
	/// Records a page number, two offsets kept apart by whether they are scaleable, and the zoom in
	/// effect when they were recorded, exposed as OriginalZoom.
	/// </summary>
	internal class PageOffsetInfo
	{
		internal PageOffsetInfo(int pageNumber, Point scaleableOffset, Point nonscalableOffset, double oldZoom)
		{
			this.pageNumber = pageNumber;
			this.scaleableOffset = scaleableOffset;
			this.nonscalableOffset = nonscalableOffset;
			this.oldZoom = oldZoom;
		}

		#region Properties

		internal int PageNumber
		{
			get
			{
				return pageNumber;
			}
		}

		internal Point ScaleableOffset
		{
			get
			{
				return scaleableOffset;
			}
		}

		internal Point NonScalableOffset
		{
			get
			{
				return nonscalableOffset;
			}
		}

		internal double OriginalZoom
		{
			get
			{
				return oldZoom;
			}
		}

		#endregion Properties

		#region Private Data Members

		private int pageNumber;
		private Point scaleableOffset;
		private Point nonscalableOffset;
		private double oldZoom;

		#endregion Private Data Members

		private PageOffsetInfo() { }

		/// <summary>
		/// Built with the private parameterless constructor, so its page number, both offsets and
		/// zoom keep their default zero values.
		/// </summary>
		internal static readonly PageOffsetInfo UpperLeftOrigin = new PageOffsetInfo();
	}

	#endregion PageOffsetInfo Struct

	#region HistoryList Struct

	/// <summary>
	/// Items are held in a doubly linked list with a current position. When the list is empty,
	/// position is -1, count is 0 and Current returns null. Adding an item after moving back
	/// discards every item that was forward of the current one.
	/// </summary>
	internal class HistoryList
	{
		#region Nested Classes

		/// <summary>
		/// A list node; its links are rewired directly by HistoryList as items are added or
		/// trimmed.
		/// </summary>
		private class HistoryItem
		{
			internal HistoryItem(object item, HistoryItem previousItem)
			{
				this.Item = item;
				this.PreviousItem = previousItem;
				this.NextItem = null;
			}

			internal object Item;
			internal HistoryItem NextItem;
			internal HistoryItem PreviousItem;
		}

		#endregion Nested Classes

		#region Properties

		public bool CanMoveBack
		{
			get
			{
				return this.position > 0;
			}
		}

		/// <summary>
		/// True only when there are items after the current one, which happens after MoveBack.
		/// </summary>
		public bool CanMoveForward
		{
			get
			{
				return this.position < count - 1;
			}
		}

		public object Current
		{
			get
			{
				if (null != this.currentItem)
					return this.currentItem.Item;

				return null;
			}
		}

		/// <summary>
		/// Values below 1 throw. A smaller depth first trims the oldest items before the current
		/// one, then the newest items after it, each only as far as such items exist. Example: with
		/// count 5, position 2 and a new depth of 1, two head items go, then two tail items,
		/// leaving only the current item.
		/// </summary>
		internal int MaxDepth
		{
			get
			{
				return maxDepth;
			}
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException();

				this.maxDepth = value;
				RemoveHeadItems(count - maxDepth);
				RemoveTailItems(count - maxDepth);
			}
		}

		public int Count
		{
			get
			{
				return this.count;
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Goes through the MaxDepth setter, so a depth below 1 throws here. On the empty list both
		/// trims find nothing to remove.
		/// </summary>
		internal HistoryList(int maxDepth)
		{
			this.MaxDepth = maxDepth;
		}

		#endregion Constructors

		#region Member Functions

		/// <summary>
		/// Removes up to count items from the head. Capping count at position means the current
		/// item and anything after it are never removed. It walks count links forward to find the
		/// new head and cuts that item's back link.
		/// </summary>
		private void RemoveHeadItems( int count )
		{
			count = System.Math.Min( count, this.position );
			if ( count <= 0 )
				return;

			HistoryItem item = this.headItem;
			for ( int i = 0; i < count; i++ )
			{
				item = item.NextItem;
			}

			if ( null != item )
				item.PreviousItem = null;
			this.headItem = item;

			this.count -= count;
			// Since count is at most position, this branch runs only when the current item itself
			// becomes the head, so setting current to head keeps the same item. Otherwise the
			// position shifts down, for example from 3 to 1 when 2 items are removed.
			if ( this.position - count < 1 )
			{
				this.currentItem = this.headItem;
				this.position = 0;
			}
			else
				this.position -= count;
		}
		/// <summary>
		/// Walks back from the tail by count links, cuts the forward link of the new tail and
		/// lowers count. Position and current are left untouched because only items after the
		/// current one are removed.
		/// </summary>
		private void RemoveTailItems( int count )
		{
			// The count is capped at the items after the current position.
			count = System.Math.Min( this.count - this.position - 1, count );
			if ( count <= 0 )
				return;

			HistoryItem item = this.tailItem;
			for ( int i = 0; i < count; i++ )
			{
				item = item.PreviousItem;
			}

			if ( null != item )
				item.NextItem = null;
			this.tailItem = item;

			this.count -= count;
		}
		/// <summary>
		/// When the current item sits in the last slot MaxDepth allows, the oldest item is dropped
		/// first. The new item is linked after current and count is reset to position + 1, so
		/// forward items are discarded: with A B C, moving back to A and adding D leaves A D.
		/// </summary>
		public void AddItem( object item )
		{
			if ( this.position + 1 == this.maxDepth )
				RemoveHeadItems( 1 );

			HistoryItem historyItem = new HistoryItem( item, this.currentItem );
			if (  null != this.currentItem )
				this.currentItem.NextItem = historyItem;
			else if ( this.headItem == this.currentItem )
				this.headItem = historyItem;

			this.currentItem = historyItem;
			this.position++;
			this.count = this.position + 1;
			this.tailItem = historyItem;
		}

		/// <summary>
		/// Returns to the empty state that AddItem expects, with position -1 and count 0.
		/// </summary>
		public void Clear()
		{
			this.currentItem = this.headItem = null;
			position = -1;
			count = 0;
		}

		/// <summary>
		/// Throws when the current item is the first one, so check CanMoveBack before calling.
		/// </summary>
		public void MoveBack()
		{
			if ( false == this.CanMoveBack )
				throw new InvalidOperationException();

			this.currentItem = this.currentItem.PreviousItem;
			--this.position;
		}

		/// <summary>
		/// Throws when no item follows the current one, so check CanMoveForward before calling.
		/// </summary>
		public void MoveForward()
		{
			if ( false == this.CanMoveForward )
				throw new InvalidOperationException();

			this.currentItem = this.currentItem.NextItem;
			this.position++;
		}

		#endregion Member Functions

		#region Member Variables
		private HistoryItem currentItem;
		private HistoryItem headItem;
		private HistoryItem tailItem;

		private int maxDepth;
		private int count;
		/// <summary>
		/// Starts at -1 so that the first AddItem moves it to 0 and sets count to 1.
		/// </summary>
		private int position = -1;
		#endregion Member Variables
	}

	#endregion HistoryList Struct

	#region PageHistoryItem Struct

	/// <summary>
	/// Read-only once built: scroll positions, zoom, zoom mode, fixed row and the row and column
	/// counts all come from the constructor.
	/// </summary>
	internal class PageHistoryItem
	{
		#region Constructor

		public PageHistoryItem(int horzScrollPos, int vertScrollPos, double zoom, ZoomMode zoomMode, int fixedRow, int rows, int columns)
		{
			this.horzScrollPos = horzScrollPos;
			this.vertScrollPos = vertScrollPos;
			this.zoom = zoom;
			this.zoomMode = zoomMode;
			this.fixedRow = fixedRow;
			this.rows = rows;
			this.columns = columns;
		}

		#endregion Constructor

		#region Properties

		public int HorizontalScrollPos
		{
			get
			{
				return this.horzScrollPos;
			}
		}

		public int VerticalScrollPos
		{
			get
			{
				return this.vertScrollPos;
			}
		}

		public double Zoom
		{
			get
			{
				return this.zoom;
			}
		}

		public ZoomMode ZoomMode
		{
			get
			{
				return this.zoomMode;
			}
		}

		public int FixedRow
		{
			get
			{
				return this.fixedRow;
			}
		}

		public int Rows
		{
			get
			{
				return this.rows;
			}
		}

		public int Columns
		{
			get
			{
				return this.columns;
			}
		}

		#endregion Properties

		#region Private Data Members

		private double zoom;
		private ZoomMode zoomMode;
		private int horzScrollPos;
		private int vertScrollPos;
		private int fixedRow;
		private int rows;
		private int columns;

		#endregion Private Data Members
	}

	#endregion PageHistoryItem Struct



	#region RulerInfo Class
	
	/// <summary>
	/// The label arrays are cached. Changing Unit, Dpi or MaxExtentInHundredthsOfInch clears them
	/// through DirtyTextSizeInfo, and CalculateTextSizes must run again before TextMarkersHorz or
	/// TextMarkersVert hold values. Changing Zoom or RulerUnitDpi does not clear them.
	/// </summary>
	internal class RulerInfo
	{
		#region Constants

		private const double PicasPerInch = 6.000472478147885;
		private const double MillimetersPerInch = 25.4d;
		private const double CentimetersPerInch = 2.54d;
		private const double PointsPerInch = 72.2699595971092;

		#endregion Constants

		#region Constructor

		public RulerInfo( PreviewMetrics previewMetrics )
		{
			this.previewMetrics = previewMetrics;
		}

		#endregion Constructor

		#region Properties

		public double Zoom
		{
			get
			{
				return this.zoom;
			}
			set
			{
				if (value == this.zoom)
					return;

				// Only positive zooms are accepted; zero and negative values throw.
				if (value <= 0)
					throw new ArgumentOutOfRangeException( "Zoom", value, string.Format( "The '{0}' must be at least 0.", "Zoom" ) );

				this.zoom = value;
			}
		}

		public RulerUnit Unit
		{
			get
			{
				return this.units;
			}
			set
			{
				if (this.units == value)
					return;

				this.units = value;
				this.DirtyTextSizeInfo();
			}
		}

		public int MaxExtentInHundredthsOfInch
		{
			get
			{
				return maxExtentInHundredthsOfInch;
			}
			set
			{
				if (this.maxExtentInHundredthsOfInch == value)
					return;

				this.maxExtentInHundredthsOfInch = value;
				this.DirtyTextSizeInfo();
			}
		}

		public PointF Dpi
		{
			get
			{
				return this.dpi;
			}
			set
			{
				if (value == this.dpi)
					return;

				this.dpi = value;
				this.DirtyTextSizeInfo();
			}
		}

		public bool IsTextSizeCalculated
		{
			get
			{
				// Both arrays must be present. DirtyTextSizeInfo clears both together, and
				// CalculateTextSizes fills both together.
				return null != this.textMarkersHorz && null != this.textMarkersVert;
			}
		}

		public RulerTextMarker[] TextMarkersHorz
		{
			get
			{
				return this.textMarkersHorz;
			}
		}

		public RulerTextMarker[] TextMarkersVert
		{
			get
			{
				return this.textMarkersVert;
			}
		}

		public PointF RulerUnitDpi
		{
			get
			{
				return rulerUnitDpi;
			}
			set
			{
				rulerUnitDpi = value;
			}
		}

		/// <summary>
		/// Default resolves by the current region: centimeters where the region is metric, inches
		/// otherwise. Every other unit passes through unchanged.
		/// </summary>
		public RulerUnit UnitsResolved
		{
			get
			{
				RulerUnit ruler = this.Unit;
				if (ruler != RulerUnit.Default)
					return ruler;
				
				if ( RegionInfo.CurrentRegion.IsMetric )
					return RulerUnit.Centimeters;
				
				return RulerUnit.Inches;
			}
		}

		#endregion

		#region Methods

		public void DirtyTextSizeInfo()
		{
			this.textMarkersHorz = null;
			this.textMarkersVert = null;
		}

		/// <summary>
		/// Builds one label per marker value for each axis and measures it with the given font and
		/// graphics, using the control's GDI string flags taken from previewMetrics. The two axes
		/// differ only when a unit's per-inch count depends on the axis.
		/// </summary>
		public void CalculateTextSizes(Font font, Graphics g)
		{
			int[] markersHorz = this.CalculateTextMarkers(true);
			this.textMarkersHorz = new RulerTextMarker[markersHorz.Length];
			for(int i = 0; i < markersHorz.Length; i++)
			{
				string s = markersHorz[i].ToString();
				this.textMarkersHorz[i] = new RulerTextMarker(s, DrawUtility.MeasureString(g, s, font, DrawUtility.GetGdiDrawStringFlags(this.previewMetrics.Control)));
			}

			int[] markersVert = this.CalculateTextMarkers(false);
			this.textMarkersVert = new RulerTextMarker[markersVert.Length];
			for(int i = 0; i < markersVert.Length; i++)
			{
				string s = markersVert[i].ToString();
				this.textMarkersVert[i] = new RulerTextMarker(s, DrawUtility.MeasureString(g, s, font, DrawUtility.GetGdiDrawStringFlags(this.previewMetrics.Control)));
			}
		}

		/// <summary>
		/// Number of units between two labelled markers; for example, millimeters are labelled
		/// every 20 mm and points every 36 points.
		/// </summary>
		private int CalculateUnitsPerMarker()
		{
			RulerUnit unit = this.UnitsResolved;
			switch(unit)
			{
				case RulerUnit.Inches:
					return 1;
				case RulerUnit.Centimeters:
					return 1;
				case RulerUnit.Millimeters:
					return 20;
				case RulerUnit.Points:
					return 36;
				case RulerUnit.Picas:
					return 6;
				case RulerUnit.DeviceUnits:
					return 100;
				default:
					Debug.Assert(false);
					return 0;
			}
		}

		/// <summary>
		/// Only DeviceUnits depends on the axis: it uses the X or Y value of RulerUnitDpi,
		/// truncated to a whole number.
		/// </summary>
		private double UnitsPerInch( bool horizontal )
		{
			RulerUnit unit = this.UnitsResolved;
			switch(unit)
			{
				case RulerUnit.Inches:
					return 1;
				case RulerUnit.Centimeters:
					return CentimetersPerInch;
				case RulerUnit.Millimeters:
					return MillimetersPerInch;
				case RulerUnit.Points:
					return PointsPerInch;
				case RulerUnit.Picas:
					return PicasPerInch;
				case RulerUnit.DeviceUnits:
					return horizontal ? (int)this.rulerUnitDpi.X : (int)this.rulerUnitDpi.Y;
				default:
					Debug.Assert(false);
					return 0;
			}
		}

		/// <summary>
		/// Size of one unit in inches; for centimeters this is 1 / 2.54, about 0.394. A zero from
		/// UnitsPerInch gives infinity in double arithmetic.
		/// </summary>
		private double CalculateUnitExtentInInches( bool horizontal)
		{
			return 1 / this.UnitsPerInch( horizontal );
		}

		/// <summary>
		/// Each entry stands for one line within a marker span. Depending on the unit, the arrays
		/// have 8, 4 or 6 entries.
		/// </summary>
		private bool[] CalculateLinesPerMarker()
		{
			RulerUnit unit = this.UnitsResolved;
			switch(unit)
			{
				case RulerUnit.Inches:
					return new bool[] {
						false, false, false, true, 
						false, false, false, true };
				case RulerUnit.Centimeters:
					return new bool[] { false, true, false, true };
				case RulerUnit.Millimeters:
					return new bool[] {
						false, false, false, true, 
						false, false, false, true };
				case RulerUnit.Points:
					return new bool[] {
						false, false, false, false, false, true };
				case RulerUnit.Picas:
					return new bool[] {
						false, false, false, false, false, true };
				case RulerUnit.DeviceUnits:
					return new bool[] { false, true, false, true };
				default:
					Debug.Assert(false);
					return null;
			}
		}

		// Returns the values for each text marker. Marker value is displayed
		// at each line marker.
		private int[] CalculateTextMarkers( bool horizontal )
		{
			// Example: a maximum extent of 850 in centimeters gives 8.5 × 2.54 = 21.59 units. With
			// 1 unit per marker that is 21 markers, and because the remainder 0.59 is at least
			// half, 22 markers are made.
			double extentInInches = this.maxExtentInHundredthsOfInch / 100d;
			double unitsCount = extentInInches * this.UnitsPerInch( horizontal );
			int unitsPerMarker = this.CalculateUnitsPerMarker();
			int markersCount = (int)(unitsCount / unitsPerMarker);
			// Round to the nearest integer
			if (unitsCount % unitsPerMarker >= (double)unitsPerMarker / 2)
				markersCount++;
			// Values start at one marker span rather than zero, so millimeters give 20, 40, 60 and
			// so on.
			int[] res = new int[markersCount];
			for(int i = 0; i < markersCount; i++)
				res[i] = (i + 1) * unitsPerMarker;
			return res;
		}

		// Returns the extent between each marker along with the number
		// of lines needed for each marker.
		public RulerLineMarker GetLineMarkerInfo( bool isHorizontal )
		{
			// Each marker extent in 1/100 of an inch
			float singleMarkerExtentInInches = 
				(float)(this.CalculateUnitExtentInInches( isHorizontal ) * 100 * this.CalculateUnitsPerMarker());
			// Convert to display extent
			float singleMarkerExtent = ConvertToDisplaySize(singleMarkerExtentInInches, (float)this.zoom, isHorizontal ? this.dpi.X : this.dpi.Y);
			// Example for inches at 96 dpi and zoom 1: one marker spans 100 hundredths of an inch,
			// which is 100 / 100 × 96 × 1 = 96 pixels.
			bool[] lines = this.CalculateLinesPerMarker();
			return new RulerLineMarker(singleMarkerExtent, lines);
		}

		/// <summary>
		/// Counts the markers needed to cover the extent, rounding any partial marker up, whereas
		/// CalculateTextMarkers rounds to the nearest. Example in centimeters at 96 dpi and zoom 1
		/// with an extent of 850: one marker is about 37.8 pixels and the extent is 816 pixels, so
		/// 21.59 becomes 22.
		/// </summary>
		public int GetMarkersCount( bool isHorizontal, int extentInHundredthsOfInch )
		{
			// Each marker extent in 1/100 of an inch
			float singleMarkerExtentInInches = 
				(float)(this.CalculateUnitExtentInInches( isHorizontal ) * 100 * this.CalculateUnitsPerMarker());
			// Convert to display extent
			float singleMarkerExtentInPixels = ConvertToDisplaySize(singleMarkerExtentInInches, (float)this.zoom, isHorizontal ? this.dpi.X : this.dpi.Y);
			float extentInPixels = ConvertToDisplaySize(extentInHundredthsOfInch, (float)this.zoom, isHorizontal ? this.dpi.X : this.dpi.Y);

			int markersCount = (int)(extentInPixels / singleMarkerExtentInPixels);
			if (extentInPixels % singleMarkerExtentInPixels > 0) 
				markersCount++;

			return markersCount;
		}

		/// <summary>
		/// Converts hundredths of an inch to pixels as value / 100 × dpi × zoom; for example, 250
		/// at 96 dpi and zoom 1.5 gives 360.
		/// </summary>
		private static float ConvertToDisplaySize(float valueInHundredsOfAnInch, float zoom, float dpi)
		{
			return valueInHundredsOfAnInch / 100 * (float)dpi * zoom;
		}

		#endregion Methods

		#region Instance variables
		private RulerUnit units;
		private int maxExtentInHundredthsOfInch;
		private PointF dpi;
		private PointF rulerUnitDpi;
		/// <summary>
		/// Starts at 1 so that pixel conversions give a usable size before Zoom is ever set.
		/// </summary>
		private double zoom = 1d;
		private RulerTextMarker[] textMarkersHorz; // null if not yet calculated
		private RulerTextMarker[] textMarkersVert; // null if not yet calculated
		private PreviewMetrics previewMetrics;
		#endregion
	}

	#endregion RulerInfo Class

	#region RulerTextMarker Struct
	
	/// <summary>
	/// Pairs a label text with its size as measured in CalculateTextSizes.
	/// </summary>
	internal struct RulerTextMarker
	{
		public RulerTextMarker( string text, SizeF textSize)
		{
			this.text = text;
			this.textSize = textSize;
		}

		public string Text
		{
			get
			{
				return this.text;
			}
		}

		public SizeF TextSize
		{
			get
			{
				return this.textSize;
			}
		}

		private string text;
		private SizeF textSize;
	}

	#endregion RulerTextMarker Struct

	#region RulerLineMarker Struct

	/// <summary>
	/// Holds the result of GetLineMarkerInfo: the pixel distance between labelled markers and the
	/// line pattern for one span. The lines array is stored as given, not copied.
	/// </summary>
	internal struct RulerLineMarker
	{
		public RulerLineMarker( float singleMarkerExtent, bool[] lines )
		{
			this.singleMarkerExtent = singleMarkerExtent;
			this.lines = lines;
		}

		public float SingleMarkerExtent
		{
			get
			{
				return this.singleMarkerExtent;
			}
		}

		public bool[] Lines
		{
			get
			{
				return this.lines;
			}
		}

		private float singleMarkerExtent;
		private bool[] lines;
	}

	#endregion RulerLineMarker Struct
}
