using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using System.Runtime.CompilerServices;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win.Misc
{
    #region NavigationBarEditModeClickAreaUIElement

    /// <summary>
    /// Detects single-clicks on the permanent display of the navigation bar while in edit-mode.
    /// </summary>
    public class NavigationBarEditModeClickAreaUIElement : NavigationBarBorderedAreaUIElementBase
    {
        /// <summary>
        /// Constructs a new edit-mode click area element belonging to the given UltraNavigationBarUIElement.
        /// </summary>
        /// <param name="parentElement">The UltraNavigationBarUIElement to be the parent of the element being constructed.</param>
        public NavigationBarEditModeClickAreaUIElement(UltraNavigationBarUIElement parentElement)
            : base(parentElement)
        {
        }

        #region Base Class Overrides

        /// <summary>
        /// A click anywhere on the permanent display while in edit mode is passed on to the
        /// navigation bar; this has no effect when the element is not attached to a bar.
        /// </summary>
        protected internal override void OnClick()
		{
            base.OnClick();

            UltraNavigationBar navigationBar = this.NavigationBar;
            if (navigationBar != null)
				navigationBar.OnEditModeClickAreaClick();
		}

		#endregion // Base Class Overrides

        internal override UltraNavigationBarApplicationStylingRole RoleId
        {
            get
            {
                return UltraNavigationBarApplicationStylingRole.NavigationBarEditModeClickArea;
            }
        }
    }

    #endregion // NavigationBarEditModeClickAreaUIElement

    #region ExpandableGroupBoxControlCollection

    /// <summary>
    /// A control collection that restricts the Add and Remove methods
    /// of the Controls collection of an expandable group box.
    /// </summary>
    public class ExpandableGroupBoxControlCollection : Control.ControlCollection
	{
		private UltraExpandableGroupBox	owner;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ExpandableGroupBoxControlCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="UltraExpandableGroupBox"/> that ownes this collection.</param>
		public ExpandableGroupBoxControlCollection( UltraExpandableGroupBox owner ) 
			: base( owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Overridden. 
		/// </summary>
		/// <param name="ctrl"></param>
		public override void Add(Control ctrl)
		{
            // The group box can hold at most one child control, its panel; any second Add throws.
            if ( this.Count >= 1 )
                throw new System.ArgumentException( SR.GetString( "LE_UltraExpandableGroupBox_0", "ctrl" ) );

			base.Add( ctrl );
		}

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <param name="ctrl"></param>
		public override void Remove( Control ctrl )
		{
            // Removing the panel throws only during normal run-time use. Removal is allowed while
            // the owner or the panel is being disposed, and in design mode; controls that are not
            // the panel can always be removed.
            if (!this.owner.IsDisposed && 
                !this.owner.Disposing && 
                !ctrl.IsDisposed &&
                !ctrl.Disposing &&
                ctrl is UltraExpandableGroupBoxPanel &&
                !this.owner.IsInDesignMode )
                throw new System.ArgumentException( SR.GetString( "LE_UltraExpandableGroupBox_1", "ctrl" ) );

			base.Remove( ctrl );
		}
	}

    #endregion // ExpandableGroupBoxControlCollection

    #region GroupBoxContentAreaBackgroundUIElement Class
    /// <summary>
	/// The <see cref="UIElement"/> class used to draw the back color, 
	/// gradient, image and texture for the content area of the group box.
	/// </summary>
	public class GroupBoxContentAreaBackgroundUIElement : UIElement
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GroupBoxContentAreaBackgroundUIElement"/> class.
		/// </summary>
		/// <param name="parent">The <see cref="GroupBoxContentAreaUIElement"/> that owns this element.</param>
		public GroupBoxContentAreaBackgroundUIElement( GroupBoxContentAreaUIElement parent )
			: base( parent )
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region Invalidate

		/// <summary>
		/// Invalidates the control in which this element lives such that the element will be redrawn.
		/// </summary>
		public override void Invalidate( )
		{
            base.Invalidate();

            UltraExpandableGroupBox grBox = this.GroupBox as UltraExpandableGroupBox;

            // The panel sits over the content area, so it must be redrawn too or its background
            // would go stale.
            if ( grBox != null )
                grBox.Panel.Invalidate();
        }

        #endregion //Invalidate

		#region Region

		/// <summary>
		/// Returns a <see cref="Region"/> that covers the entire element. This is what
		/// gets returned by the <see cref="UIElement.RegionFromHwnd"/> method.
		/// </summary>
		public override Region Region
		{
			get
			{
                // Corner clipping is applied only to rounded borders; any other border style uses
                // the full rectangular region.
                if ( this.GroupBox == null || this.GroupBox.BorderStyleResolved != GroupBoxBorderStyle.Rounded )
                    return base.Region;

                GraphicsPath path = new GraphicsPath();
				
                try
                {
                    Point tl;
                    Rectangle r;
                    Point newPoint;
                    Point offsetPoint;
                    
                    r = this.Rect;
                    // Top-left corner: a triangle 2 pixels wide and 2 high is cut away so the
                    // background does not show past the rounded border.
                    tl = new Point( r.X + 2, r.Y );
				offsetPoint = tl;
				offsetPoint.Offset( -2, 0 );
                    newPoint = offsetPoint;
                    newPoint.Offset( 0, 2 );
				path.AddPolygon( new Point[] { tl, offsetPoint, newPoint } );
                    
                    r = this.Rect;
                    // Top-right corner: a triangle 3 pixels wide and 2 high, starting at Right -
                    // 3.
                    tl = new Point( r.Right - 3, r.Y );
				offsetPoint = tl;
				offsetPoint.Offset( 3, 0 );
                    newPoint = offsetPoint;
                    newPoint.Offset( 0, 2 );
                    path.AddPolygon( new Point[] { tl, offsetPoint, newPoint } );

                    r = this.Rect;
                    // Bottom corners cut triangles 3 pixels wide and 3 high, reaching up from
                    // Bottom.
                    tl = new Point( r.X + 3, r.Bottom );
				offsetPoint = tl;
				offsetPoint.Offset( -3, 0 );
                    newPoint = offsetPoint;
				newPoint.Offset( 0, -3 );
                    path.AddPolygon( new Point[] { tl, offsetPoint, newPoint } );

                    r = this.Rect;
                    tl = new Point( r.Right - 3, r.Bottom );
				offsetPoint = tl;
				offsetPoint.Offset( 3, 0 );
                    newPoint = offsetPoint;
				newPoint.Offset( 0, -3 );
                    path.AddPolygon( new Point[] { tl, offsetPoint, newPoint } );

				// The triangles are removed from the base region; the caller owns the returned
				// Region, while the path is disposed in the finally block.
				Region region = base.Region;
				region.Exclude( path );

				return region;
			}
                finally
                {
                    if ( path != null )
                        path.Dispose();
                }
            }
		}

		#endregion //Region

		#region InitAppearance

		/// <summary>
		/// Resolves the appearance for this element. Only the <see cref="AppearanceData"/> 
		/// properties in the <paramref name="requestedProps"/> param should be resolved.
		/// </summary>
		/// <param name="appearance">An <see cref="AppearanceData"/> structure that will be
		/// used to resolve the requested properties.</param>
		/// <param name="requestedProps">Bit flags indicating the properties being requested for resolution.
		/// Use these flags to optimize the resolution process so only the requested properties are
		/// resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.GroupBox.ResolveContentAreaAppearance( ref appearance, ref requestedProps );
		}

		#endregion //InitAppearance

		#region ClipSelf

		/// <summary>
		/// Indicates if this element's Rect should be used while clipping a graphics object 
		/// used to draw a child element (childElement.DrawImpl()). Controls the clip region 
		/// used when an element is asked to draw itself.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}
		#endregion //ClipSelf

		#endregion //Base Class Overrides
	
		#region Properties
		internal GroupBoxContentAreaUIElement ContentArea
		{
			get
			{
                // The parent is expected to be a GroupBoxContentAreaUIElement, as the constructor
                // requires; if it is not, the GroupBox property below throws.
                return this.Parent as GroupBoxContentAreaUIElement;
			}
		}
	
		internal UltraGroupBox GroupBox
		{
			get
			{
                return this.ContentArea.GroupBox;
			}
		}

		#endregion //Properties
	
	}
	#endregion //GroupBoxContentAreaBackgroundUIElement Class
}
