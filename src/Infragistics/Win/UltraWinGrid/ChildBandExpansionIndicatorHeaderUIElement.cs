namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// UI element for the header of a child band that holds the child band's expansion indicator.
	/// </summary>
	public class ChildBandExpansionIndicatorHeaderUIElement : HeaderUIElementBase
	{
		#region Member Variables

		private UltraGridChildBand ultraGridChildBand;

		private ChildBandExpansionIndicatorUIElement childBandExpansionIndicatorUIElement;
		
		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor for ChildBandHeaderUIElement
		/// </summary>
		/// <param name="parent">parent UIElement the instance belongs to</param>
		public ChildBandExpansionIndicatorHeaderUIElement( UIElement parent ) : base( parent, false, false )
		{			
		}
		#endregion // Constructor

		#region Band
		internal UltraGridBand Band
		{
			get
			{
				// Throws until Initialize has set the child band.
				return this.ultraGridChildBand.Band;
			}
		}
		#endregion // Band

		#region BorderStyle

		/// <summary>
		/// Returns the band's resolved header border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.Band.BorderStyleHeaderResolved;
			}
		}

		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Returns Border3DSide.All.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return System.Windows.Forms.Border3DSide.All;
			}
		}

		#endregion // BorderSides

		#region ChildBandExpansionIndicatorUIElement
		private ChildBandExpansionIndicatorUIElement ChildBandExpansionIndicatorUIElement
		{
			get
			{
				if ( null == this.childBandExpansionIndicatorUIElement )
					this.childBandExpansionIndicatorUIElement = new ChildBandExpansionIndicatorUIElement( this );

				return this.childBandExpansionIndicatorUIElement;
			}
		}
		#endregion // ChildBandExpansionIndicatorUIElement

		#region RequiresSeparator

		/// <summary>
		/// Indicates if the 2007 style differentation between header and data area should be rendered.
		/// </summary>
		protected override bool RequiresSeparator { get { return true; } }

		#endregion // RequiresSeparator

		#region RowsCollection

		/// <summary>
		/// Returns the RowsCollection the UIElement represents
		/// </summary>
		public RowsCollection RowsCollection
		{
			get
			{
				return (RowsCollection)this.GetContext( typeof( RowsCollection ), true );
			}
		}

		#endregion RowsCollection

		#region HeaderStyle

		/// <summary>
		/// Resolved style of the band header
		/// </summary>
		protected override HeaderStyle HeaderStyle
		{
			get
			{
				UltraGridBand band = this.Band;

				return band.HeaderStyleResolved;				
			}
		}

		#endregion HeaderStyle

		#region UIRole
		
		/// <summary>
		/// Child Band UIElements specific UIRole.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.Band, StyleUtils.Role.ChildBandExpansionIndicatorHeader );
			}
		}

		#endregion UIRole

		#region InitAppearance

		/// <summary>
		/// Sets up the appearance for the current band
		/// </summary>
		/// <param name="appearance">AppearanceData object to be sent to the Init appearance methods</param> 
		/// <param name="requestedProps">properties that need resolution </param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridBand band = this.Band;

			// Resolves band appearance before and after the base defaults; the last argument picks
			// the phase, so the call order matters.
			band.ResolveChildBandExpansionIndicatorHeaderAppearance( ref appearance, ref requestedProps, true, false );

			base.InitAppearance( ref appearance, ref requestedProps );

			band.ResolveChildBandExpansionIndicatorHeaderAppearance( ref appearance, ref requestedProps, true, true );
		}

		#endregion // InitAppearance

		#region Initialize
		internal void Initialize( UltraGridChildBand ultraGridChildBand )
		{
			this.ultraGridChildBand = ultraGridChildBand;
			
			// Also add the ultra grid child band to the context
			// 
			this.PrimaryContext = ultraGridChildBand;
		}
		#endregion // Initialize

		#region PositionChildElements

		/// <summary>
		/// Creates and positions the child band expansion indicator in the center of the element.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// The indicator is cached and re-added each pass so it is not duplicated.
			this.ChildElements.Clear( );

			ChildBandExpansionIndicatorUIElement indicatorUIElement = this.ChildBandExpansionIndicatorUIElement;

			UltraGridBand band = this.Band;

			int expansionIndicatorWidth = band.ExpansionIndicatorWidth;

			System.Drawing.Rectangle r = this.RectInsideBorders;

			// A square of the band's indicator width; e.g. width 9 in a 20x20 area lands at offset
			// about 5,5.
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle( 0, 0, expansionIndicatorWidth, expansionIndicatorWidth );
			Infragistics.Win.DrawUtility.AdjustHAlign( Infragistics.Win.HAlign.Center, ref rect, r );
			Infragistics.Win.DrawUtility.AdjustVAlign( Infragistics.Win.VAlign.Middle, ref rect, r );
			indicatorUIElement.Rect = rect;

			this.ChildElements.Add( indicatorUIElement );
		}

		#endregion // PositionChildElements
	}
}
