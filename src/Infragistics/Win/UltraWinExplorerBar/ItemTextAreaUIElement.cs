using System;
using System.ComponentModel;
using Infragistics.Shared;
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
using Infragistics.Win.UltraWinExplorerBar;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region ItemTextAreaUIElement

	/// <summary>
	/// ItemTextAreaUIElement class.
	/// </summary>
	public class ItemTextAreaUIElement : ItemConstituentUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public ItemTextAreaUIElement( ItemUIElement parent )
			: base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the item bound to this element.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			// The cast has no null check, so this assumes the parent is always an ItemUIElement; a
			// different parent type throws here.
			get
			{
				ItemUIElement parentElem = this.parentElement as ItemUIElement;
				return parentElem.Item;
			}
		}

		#endregion // Properties

		#region IsMouseOver
	
		internal bool IsMouseOver
		{
			get
			{
				// The cursor position is in screen coordinates, so it is converted to client
				// coordinates before comparing with this element's rectangle.
				System.Drawing.Point currentPosition = this.Control.PointToClient( Cursor.Position );

				// Return true if the current position is over this element.
				return this.Rect.Contains( currentPosition );
			}
		}

		#endregion IsMouseOver

		#region ShouldHighlight

		internal bool ShouldHighlight
		{
			get
			{
				// Never highlight an element if the bar is in edit mode or in a drag and drop
				// operation.
				//
				if ( this.Item.ExplorerBar.isInDragOperation || this.Item.ExplorerBar.IsInEditMode )
					return false;

				// Highlighting follows the mouse over the whole parent item, not just this text
				// area, so hovering the image also highlights the text.
				ItemUIElement parentElement = this.parentElement as ItemUIElement;
				if ( this.Item.SettingsResolved.HotTracking
					&& ItemHotTrackStyle.HighlightText == this.Item.SettingsResolved.HotTrackStyle )
				{
					// If in hot track mode and the item areas hot tracking is for text,
					// return true if the mouse is over item structure.
					return parentElement.IsMouseOver;
				}
				

				return false;
			}
		}

		#endregion ShouldHighlight

		#region ItemUIElement

		internal ItemUIElement ItemUIElement
		{
			get
			{
				return this.parentElement as ItemUIElement;
			}
		}

		#endregion ItemUIElement

		#region DrawBackColor

		/// <summary>
		/// DrawBackColor
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Checked items outside edit mode skip the back color here, since their look is drawn
			// elsewhere.
			if ( ! Item.IsInEditMode && Item.CheckedResolved )
				return;

			// Back color is painted only while hot tracking with the HighlightText style; every
			// other state leaves the text area unfilled.
			if ( false == Item.IsHotTracking 
				|| ItemHotTrackStyle.HighlightText != Item.SettingsResolved.HotTrackStyle )
				return;

			base.DrawBackColor( ref drawParams );
		}

		#endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// DrawImageBackground
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// Do nothing.
		}
		#endregion // DrawImageBackground

		#region BorderStyle

		/// <summary>
		/// BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return Item.BorderStyleItemTextArea;
			}
		}

		#endregion // BorderStyle

		#region ShouldResolveBackgroundAsHotTracking

		/// <summary>
		/// This is passed into appearance resolution, so only the HighlightText style resolves the
		/// text background as hot-tracked.
		/// </summary>
		internal bool ShouldResolveBackgroundAsHotTracking
		{
			get
			{
				// For text area of the item, use ItemHotTrackStyle.HighlightText if appropriate.
				return this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightText;
			}
		}

		#endregion // ShouldResolveBackgroundAsHotTracking

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse has entered the area a UIElement occupies. This is only called
		/// if the element IsMouseSensitive property = true.
		/// </summary>
		protected internal override void OnMouseEnter( )
		{
			// The ExplorerBar can be null when the control element is not an UltraExplorerBar, so
			// it is checked before use.
			UltraExplorerBar explorerBar = this.ExplorerBar;

			// For any hot track type other than highlight entire item, we'll set the LastHotTrackItem 
			// property on the ExplorerBar. For entire item the row manages the setting of the last 
			// hot tracked item.
			//
			if ( null != explorerBar && ItemHotTrackStyle.HighlightEntireItem != this.Item.SettingsResolved.HotTrackStyle )
				explorerBar.LastHotTrackItem = this.Item;

			// The base call runs after LastHotTrackItem is updated, and the refresh runs last so
			// the redraw sees both changes.
			base.OnMouseEnter( );

			this.ItemUIElement.RefreshItemAreaDisplay( );
		}

		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse has left the area that a UIElement occupies. This is only called
		/// if the element IsMouseSensitive property = true.
		/// </summary>
		protected internal override void OnMouseLeave( )
		{
			// Mirrors OnMouseEnter: the hot-tracked item is cleared only for styles where this
			// element set it.
			UltraExplorerBar explorerBar = this.ExplorerBar;

			// For any hot track type other than highlight entire item, we'll clear the LastHotTrackItem 
			// property on the ExplorerBar. For entire item the row manages the setting of the last 
			// hot tracked item.
			//
			if ( null != explorerBar && ItemHotTrackStyle.HighlightEntireItem != this.Item.SettingsResolved.HotTrackStyle )
			{
				explorerBar.LastHotTrackItem = null;
			}

			base.OnMouseLeave( );

			this.ItemUIElement.RefreshItemAreaDisplay( );
		}

		#endregion // OnMouseLeave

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
			UltraExplorerBarItem item = this.Item;

			// Set border colors to Transparent since image element draws the border.
			// 
			if ( item.CheckedResolved )
			{
				// Transparent border colors are written and their flags removed from
				// requestedProps, so the later resolve cannot overwrite them.
				appearance.BorderColor = Color.Transparent;
				appearance.BorderColor2 = Color.Transparent;
				appearance.BorderColor3DBase = Color.Transparent;

				requestedProps &= ~( AppearancePropFlags.BorderColor 
					| AppearancePropFlags.BorderColor2
					| AppearancePropFlags.BorderColor3DBase );
			}

			// Resolution runs after the border override so it only fills the properties still
			// requested.
			item.ResolveAppearanceHelper( ref appearance, ref requestedProps
				, item.IsInEditMode, item.IsHotTracking
				, item.Active, item.CheckedResolved, 
				item.IsDisplayingLargeImages, this.ShouldResolveBackgroundAsHotTracking );
		}

		#endregion // InitAppearance

		#region PositionChildElements
		
		/// <summary>
		/// Virtual function called on a element when it needs to position its child elements.
		/// </summary>
		protected override void PositionChildElements( )
		{            
			// Get the list of the previous child elements.
			//
			UIElementsCollection oldElements = this.ChildElements;

			// Clear the new elements as we're resetting it.
			//
			this.childElementsCollection = null;

			// Get the embeddable element.
			//
			EmbeddableUIElementBase ie = this.GetEmbeddableUIElement( oldElements );
			// The embeddable element is placed inside the borders of this area.
			Rectangle rect = this.RectInsideBorders;

			// For multi-line display the editor is given its measured height so vertical alignment
			// works; edit mode keeps the full rectangle.
			if ( !ie.IsInEditMode && ie.Owner.IsMultiLine( ie.OwnerContext ) )
			{
				// Adjust the size so the height is calculated correctly for multi-line editor
				// elements. This is so the vertical alignment works correctly.
				//
				UltraExplorerBarItem item = ie.OwnerContext as UltraExplorerBarItem;
				Size editorSize;
				if ( null != item )
					editorSize = ItemMetrics.GetEditorSize( item, rect.Width );
				else
					editorSize = ie.Editor.GetSize( ie.Owner, ie.OwnerContext, false, true, false, rect.Width );

                Rectangle editorRect = new Rectangle( rect.Location, editorSize );
                // The measured size is used only when it fully covers the area; otherwise the area
                // rectangle is kept, so the editor never ends up smaller than the area.
                ie.Rect = editorRect.Contains( rect ) ? editorRect : rect;
			}
			else
			{
				ie.Rect = rect;
			}

			// Add the element to the collection.
			//
			this.ChildElements.Add( ie );
		}

		#endregion // PositionChildElements

		#region GetEmbeddableUIElement

		/// <summary>
		/// The first embeddable child from the old collection is passed on so the editor can reuse
		/// it rather than create a new one; null when none exists.
		/// </summary>
		private EmbeddableUIElementBase GetEmbeddableUIElement( UIElementsCollection oldElements )
		{
			EmbeddableUIElementBase embeddableElem = null;
			foreach ( UIElement elem in oldElements )
			{
				if ( elem is EmbeddableUIElementBase )
				{
					embeddableElem = elem as EmbeddableUIElementBase;
					break;
				}
			}

			// call the helper method.
			//
			return this.Item.SettingsResolved.Editor.GetEmbeddableElement( this,
				 this.Item.ExplorerBar.EditorOwner, this.Item, true, false, false, false, 
				embeddableElem );
		}

		#endregion // GetEmbeddableUIElement

		#region DrawsFocusRect

		/// <summary>
		/// Indicates if focus rect should be drawn.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				// Returns false when no bar is present, and in the toolbox style for state-button
				// items, before checking focus and the active item.
				UltraExplorerBar bar = this.ExplorerBar;
				UltraExplorerBarItem item = this.Item;

				if ( null == bar )
					return false;

				if ( bar.IsVisualStudio2005ToolboxStyle && null != item
					&& ItemStyle.StateButton == item.SettingsResolved.Style )
					return false;

				// Item is not null-checked on this path, unlike the condition above.
				return Control.Focused && item.Active;
			}
		}

		#endregion // DrawsFocusRect    
	}

	#endregion // ItemTextAreaUIElement
}
