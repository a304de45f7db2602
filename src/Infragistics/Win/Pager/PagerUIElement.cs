/*
 * Lays out a pager inside its borders: an optional backward scroll button at the top or left, an
 * optional forward scroll button at the bottom or right, and a content area that fills whatever
 * space is left. Initialize binds the element to a PagerInfo and registers the element as that
 * info's ActiveElement. The PagerInfo then supplies the border style, orientation, button extent
 * and button visibility. The three child elements are created lazily on first use and reused on
 * every layout pass.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;


using Infragistics.Shared;
using Infragistics.Win;




#endregion

namespace Infragistics.Win.Pager
{
    /// <summary>
    /// UIElement class for generating a pager.
    /// </summary>
    public class PagerUIElement : UIElement
    {
        #region Private Vars

        /// <summary>
        /// Set through Initialize. While it is null, no border is drawn and PositionChildElements
        /// adds no children.
        /// </summary>
        private PagerInfo pagerInfo;

        private PagerContentAreaUIElement   contentElement;
        private PagerScrollButtonUIElement	leftTopScrollElement;
        private PagerScrollButtonUIElement	rightBottomScrollElement;
        
        
        /// <summary>
        /// The timing values passed to both scroll buttons every time they are positioned.
        /// </summary>
        private const int           AutoFireInterval            = 50;
        private const int           InitialAutoRepeatDelay      = 250;
        
        #endregion Private Vars
    
        #region Constructor
        /// <summary>
        /// Constructor. Creates an instance of the PagerUIElement class.
        /// </summary>
        /// <param name="parent">The parent for the element.</param>
        /// <param name="pagerInfo">The pager information object for the UI element.</param>
        public PagerUIElement(UIElement parent, PagerInfo pagerInfo)
            : base(parent)
        {   
            this.Initialize( pagerInfo );
        }
        #endregion Constructor    

        #region Private/Internal Members

        #region ContentElement
        
        /// <summary>
        /// Created once and then reused, so the same instance is re-added to ChildElements after
        /// each Clear.
        /// </summary>
        private PagerContentAreaUIElement ContentElement
        {
            get
            {
                if ( null == this.contentElement )
                    this.contentElement = new PagerContentAreaUIElement( this );

                return this.contentElement;
            }
        }
        #endregion // ContentElement

        #region LeftTopScrollElement
        
        /// <summary>
        /// Both buttons are constructed as ScrollButton.Up; PositionChildElements gives each its
        /// real direction through Initialize.
        /// </summary>
        private PagerScrollButtonUIElement LeftTopScrollElement
        {
            get
            {
                if ( null == this.leftTopScrollElement )
                    this.leftTopScrollElement = new PagerScrollButtonUIElement( this );

                return this.leftTopScrollElement;
            }
        }
        #endregion // LeftTopScrollElement
            
        #region RightBottomScrollElement
        private PagerScrollButtonUIElement RightBottomScrollElement
        {
            get
            {
                if ( null == this.rightBottomScrollElement )
                    this.rightBottomScrollElement = new PagerScrollButtonUIElement( this );

                return this.rightBottomScrollElement;
            }
        }
        #endregion // RightBottomScrollElement

        internal PagerInfo PagerInfo
        {
            get { return this.pagerInfo; }
        }

        #endregion Private/Internal Members

        #region Public Members

        #region Initialize
        
        /// <summary>
        /// Called after constructing this element to initialize it.
        /// </summary>
        /// <param name="pagerInfo">The PagerInfo object that this object will expose.</param>
        public void Initialize( PagerInfo pagerInfo )
        {
            // The previous PagerInfo is detached first so it no longer points at this element
            // after rebinding. Passing null only detaches.
            if ( null != this.pagerInfo )
                this.pagerInfo.ActiveElement = null;

            this.pagerInfo = pagerInfo;

            if ( null != this.pagerInfo )
                this.pagerInfo.ActiveElement = this;
        }
        

        #endregion // Initialize

		#region BorderStyle

        /// <summary>
        /// Returns or sets the type of border that should be drawn.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
		{
            get
            {
                PagerInfo pagerInfo = this.PagerInfo;

                if (null == pagerInfo)
                    return UIElementBorderStyle.None;

				return pagerInfo.BorderStyleResolved;
            }
            set
            {
                // The border style always comes from the PagerInfo, so assigning it is rejected.
                throw new System.NotSupportedException( );
            }
        }
		#endregion //BorderStyle

		#endregion Public Members

		#region Overridden Methods

		#region PositionChildElements

		/// <summary>
		/// Called to position child elements.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Clearing first means a button hidden in this pass does not linger from the previous
			// layout.
			this.ChildElements.Clear( );
			Rectangle remainingRect = this.RectInsideBorders;
			PagerInfo pagerInfo = this.pagerInfo;

			if ( pagerInfo == null )
				return;

			ControlUIElementBase controlElement = this.ControlElement;

			if ( null == controlElement )
				return;

            bool isVertical = pagerInfo.Orientation == Orientation.Vertical;

            // Get the width (if it's horizontal) or the height (if it's vertical) 
            // of the scroll buttons.
            //
            int buttonExtent = pagerInfo.ButtonExtentResolved; 

			bool isFlatMode = controlElement.UltraControl.IsFlatMode;

			// The PagerInfo receives this element before any button visibility is asked or any
			// rectangle is assigned.
			this.PagerInfo.BeforePositionPagerElements( this );

			// Add the 'scroll backward' button.
			if ( pagerInfo.IsScrollButtonVisible( true, remainingRect.Size, isFlatMode ) )
			{
				// The backward button takes the leading buttonExtent pixels, and remainingRect
				// shrinks and shifts past it. For example, vertical with RectInsideBorders
				// (0,0,100,200) and extent 16 gives a button at (0,0,100,16) and leaves
				// (0,16,100,184).
				if ( isVertical )
				{
					this.LeftTopScrollElement.Rect = new Rectangle( remainingRect.X, remainingRect.Y, remainingRect.Width, buttonExtent );
					this.LeftTopScrollElement.Initialize( ScrollButton.Up, AutoFireInterval, InitialAutoRepeatDelay );
					remainingRect.Height = remainingRect.Height - buttonExtent;
					remainingRect.Y += buttonExtent;
				}
				else
				{
					this.LeftTopScrollElement.Rect = new Rectangle( remainingRect.X, remainingRect.Y, buttonExtent, remainingRect.Height );
					this.LeftTopScrollElement.Initialize( ScrollButton.Left, AutoFireInterval, InitialAutoRepeatDelay );
					remainingRect.Width = remainingRect.Width - buttonExtent;
					remainingRect.X += buttonExtent;
				}

				this.ChildElements.Add( this.LeftTopScrollElement );
			}
			else 
			{
				// A hidden button is no longer a child, so any mouse capture it still holds, such
				// as during autofire, is ended here.
				if ( controlElement.ElementWithMouseCapture == this.LeftTopScrollElement )
					controlElement.TerminateCapture();
			}

			// Add the 'scroll forward' button.
			if ( pagerInfo.IsScrollButtonVisible( false, remainingRect.Size, isFlatMode ) )
			{
				// Visibility here is judged against the size already reduced by the backward
				// button. Continuing the example gives a button at (0,184,100,16) and leaves
				// (0,16,100,168); Y stays the same because this button sits at the far end.
				if ( isVertical )
				{
					this.RightBottomScrollElement.Rect = new Rectangle( remainingRect.X, remainingRect.Bottom - buttonExtent, remainingRect.Width, buttonExtent );
					this.RightBottomScrollElement.Initialize( ScrollButton.Down, AutoFireInterval, InitialAutoRepeatDelay );
					remainingRect.Height = remainingRect.Height - buttonExtent;
				}
				else
				{
					this.RightBottomScrollElement.Rect = new Rectangle( remainingRect.Right - buttonExtent, remainingRect.Y, buttonExtent, remainingRect.Height );
					this.RightBottomScrollElement.Initialize( ScrollButton.Right, AutoFireInterval, InitialAutoRepeatDelay );
					remainingRect.Width = remainingRect.Width - buttonExtent;
				}

				this.ChildElements.Add( this.RightBottomScrollElement );
			}
			else 
			{
				if ( controlElement.ElementWithMouseCapture == this.RightBottomScrollElement )
					controlElement.TerminateCapture();
			}

			// When neither button shows, the content area gets the whole inner rectangle.
			this.ContentElement.Rect = remainingRect;
			this.ChildElements.Add( this.ContentElement );
		}

		#endregion // PositionChildElements   
     
		#endregion // Overridden Methods        
	}
}
