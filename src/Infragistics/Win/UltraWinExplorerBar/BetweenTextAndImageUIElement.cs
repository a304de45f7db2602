using System;
using Infragistics.Shared;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using System.Security.Permissions;
using System.Drawing.Design;
using Infragistics.Shared.Serialization;
using System.Runtime.CompilerServices;
using Infragistics.Win.AppStyling;
using System.Security;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region BetweenTextAndImageUIElement

	/// <summary>
	/// Element that represents the areas between the text and image (eg in group's extra area')
	/// </summary>
	public class BetweenTextAndImageUIElement : ItemConstituentUIElementBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public BetweenTextAndImageUIElement( ItemUIElement parent ) : base( parent )
		{
		}

		#region BetweenTextAndImageUIElement Hot tracking

		/// <summary>
		/// Called when the mouse has entered the area a UIElement occupies. This is only called
		/// if the element IsMouseSensitive property = true.
		/// </summary>
		protected internal override void OnMouseEnter( ) 
		{
			// The item is found by walking up ancestors, so this works even when the parent is not
			// the item element itself.
			UltraExplorerBar explorerBar = this.ExplorerBar;
			if ( null != explorerBar )
			{
				ItemUIElement itemElem = this.GetAncestor( typeof( ItemUIElement ) ) as ItemUIElement;
				// For HighlightEntireItem the row manages LastHotTrackItem, so this gap must not
				// set it.
				if ( null != itemElem && itemElem.Item.SettingsResolved.HotTrackStyle != ItemHotTrackStyle.HighlightEntireItem )
				{
					explorerBar.LastHotTrackItem = itemElem.Item;
				}
			}
			
			base.OnMouseEnter( );

			// Uses the direct parent cast, which assumes the parent is an ItemUIElement even
			// though the ancestor search above does not.
			this.ItemUIElement.RefreshItemAreaDisplay( );
		}

		/// <summary>
		/// Called when the mouse has left the area that a UIElement occupies. This is only called
		/// if the element IsMouseSensitive property = true.
		/// </summary>
		protected internal override void OnMouseLeave( ) 
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;
			if ( null != explorerBar )
			{
				ItemUIElement itemElem = this.GetAncestor( typeof( ItemUIElement ) ) as ItemUIElement;
				if ( null != itemElem && itemElem.Item.SettingsResolved.HotTrackStyle != ItemHotTrackStyle.HighlightEntireItem )
				{
					explorerBar.LastHotTrackItem = null;
				}
			}
			
			base.OnMouseLeave( );

			this.ItemUIElement.RefreshItemAreaDisplay( );
		}

		#endregion // BetweenTextAndImageUIElement Hot tracking
		
			private ItemUIElement ItemUIElement
			{
				get
				{
					return this.parentElement as ItemUIElement;
				}
			}
		#region SetRect

		/// <summary>
		/// Fills the gap between the item's image and text rectangles. Example: image right edge at
		/// 20 and text left edge at 24 gives a gap 4 wide starting at X 20 with the text's top and
		/// height.
		/// </summary>
		internal void SetRect( )
		{
			// local vars
			System.Drawing.Rectangle textRect = new System.Drawing.Rectangle( );
			System.Drawing.Rectangle imageRect = new System.Drawing.Rectangle( );
			System.Drawing.Rectangle betweenRect = new System.Drawing.Rectangle( );

			// get the underlying pieces
			UltraExplorerBarItem item = this.ItemUIElement.Item;

			// bail if no group
			if ( null == item.Group )
				return;
			
			ItemTextAreaUIElement textElem = this.ItemUIElement.GetDescendant( typeof( ItemTextAreaUIElement ) ) as ItemTextAreaUIElement;
			ItemImageAreaUIElement imageElem = this.ItemUIElement.GetDescendant( typeof( ItemImageAreaUIElement ) ) as ItemImageAreaUIElement;

			if ( null == textElem )
				return;

			textRect = textElem.Rect;

			// With no image element the image rectangle is empty, so the gap is measured from 0.
			if ( null != imageElem )
				imageRect = imageElem.Rect;
			else
				imageRect = Rectangle.Empty;

			switch ( item.Group.SettingsResolved.Style )
			{
				// Text sits below the image, so the gap spans from the image bottom down to the
				// text top, using the text's width.
				case GroupStyle.LargeImagesWithTextBelow:
				{
					// vertical (X same as text, Y between text and img)
					betweenRect = new System.Drawing.Rectangle(
						textRect.Left, 
						imageRect.Bottom,
						textRect.Width,
						textRect.Top - imageRect.Bottom );
					break;
				}

				case GroupStyle.LargeImagesWithText:
				case GroupStyle.SmallImagesWithText:
				default:
				{
					// horizontal
					if ( textRect.Left > imageRect.Left )
					{
						betweenRect = new System.Drawing.Rectangle(
							imageRect.Right,
							textRect.Top,
							textRect.Left - imageRect.Right,
							textRect.Height );
					}
					else if ( textRect.Left < imageRect.Left )
					{
						betweenRect = new System.Drawing.Rectangle(
							textRect.Right,
							textRect.Top,
							imageRect.Left - textRect.Right,
							textRect.Height );
					}
					break;
				}
			}
				
			this.Rect = betweenRect;
		}

		#endregion // SetRect

        // Overrode DrawBackColor to not draw anything because background area needs to
        // be transparent to be able to draw gradients or images as background.
        // 
        #region DrawBackColor

        /// <summary>
        /// DrawBackColor
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor( ref Infragistics.Win.UIElementDrawParams drawParams )
        {
        }
        #endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// DrawImageBackground
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}
		#endregion // DrawImageBackground

		#region InitAppearance

		/// <summary>
		/// Virtual function called to initialize the appearance depending on
		/// the state of the element. Derived elements over-ride this method
		/// to initialize the appearance. This method also accepts which
		/// properties are being requested so we can pass that in to the GetResolvedProperties call.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to initialize.</param>
		/// <param name="requestedProps">Flags on which poperties on the appearance are being asked for.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}

		#endregion // InitAppearance
	}
	#endregion // BetweenTextAndImageUIElement
}
