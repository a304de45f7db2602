using System;
using Infragistics.Shared;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// ItemUIElementBase class.
	/// </summary>
	public class ItemUIElementBase : UIElement, IToolTipItem
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent of this element.</param>
		/// <param name="item">Item bound to this element.</param>
		public ItemUIElementBase( ItemAreaInnerUIElement parent, UltraExplorerBarItem item ) : base( parent )
		{
			this.InitializeElement( item );
		}

		#endregion // Constructor

		#region IsValidDropLocation
		
		/// <summary>
		/// The top half of an element counts as a drop target only for the first visible item;
		/// every item accepts drops in its bottom half.
		/// </summary>
		internal bool IsValidDropLocation( System.Drawing.Point point )
		{
			// if its the first element and we're in the top area then move the top
			// of the between elements to the top
			if ( this.Item.VisibleIndex == 0 && this.IsPointInDropArea( true, point ) )
				return true;
			else if ( this.IsPointInDropArea( false, point ) )
				return true;

			return false;
		}

		#endregion // IsValidDropLocation

		#region IsPointInDropArea
		
		/// <summary>
		/// IsPointInDropArea
		/// </summary>
		/// <param name="top"></param>
		/// <param name="point"></param>
		/// <returns></returns>
		internal bool IsPointInDropArea( bool top, System.Drawing.Point point )
		{
			// determine the areas around the between element that can be
			// considered for the drop
			System.Drawing.Rectangle betweenRect = this.Rect;
			// Integer division, so for an odd height the middle row belongs to neither half:
			// height 21 gives halves of 10.
			int halfHeight = betweenRect.Height / 2;
			System.Drawing.Rectangle dropRect;

			// if the point is located in the top half of the rect then
			// consider it for the above item, otherwise use it for the
			// sub-item
			//
			if ( top )
				dropRect = new Rectangle( this.Rect.Left, this.Rect.Top, this.Rect.Width, halfHeight );
			else
				dropRect = new Rectangle( this.Rect.Left, this.Rect.Bottom - halfHeight, this.Rect.Width, halfHeight );

			if ( dropRect.Contains( point ) )
				return true;

			return false;

		}

		#endregion // IsPointInDropArea

		#region InitializeElement

		/// <summary>
		/// A separator shows a tooltip only when tooltip text was set on it explicitly; other items
		/// follow ShowToolTips.
		/// </summary>
		internal void InitializeElement( UltraExplorerBarItem item )
		{
			// set the reference to the objects this element is bound to
			this.PrimaryContext = item;

			// Set the tooltip
			if ( this.Item.IsSeparatorStyle && !this.IsToolTipTextExplicitlySet )
			{
				this.ToolTipItem = null;
			}
			else if (this.Item.SettingsResolved.ShowToolTips)
			{
				this.ToolTipItem = this;
			}
			else
			{
				this.ToolTipItem = null;
			}
		}

		#endregion // InitializeElement

		#region Properties

		// Determines if the tool tip text is explicitly set on the item.
		// 
		#region IsToolTipTextExplicitlySet

		internal bool IsToolTipTextExplicitlySet
		{
			get
			{
				return null != this.Item.ToolTipText && this.Item.ToolTipText.Length > 0;
			}
		}

		#endregion // IsToolTipTextExplicitlySet
	
		#region ToolTipLocation

		internal Point ToolTipLocation
		{
			get
			{
				Point pt = Cursor.Position;

                // Shifts the tooltip 20 pixels below the cursor so it does not sit under the
                // pointer.
                pt.Offset( 0, 20 );

				return pt;
			}
		}

		#endregion // ToolTipLocation

		#region ToolTipMaxWidth

		internal int ToolTipMaxWidth
		{
			get
			{
				// Don't limit the size of the tool tip if the item has its own tool tip text.
				// Only do that when default tool tip is being shown.
				//
				
				int maxWidth = 120;

				TextUIElement textElem = this.GetDescendant( typeof( TextUIElement ) ) as TextUIElement;

				if ( null == textElem )
				{
					EmbeddableUIElementBase embeddableEditor = this.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

					if ( null != embeddableEditor )
						maxWidth = embeddableEditor.Rect.Width;
				}
				else if ( null != this.Item && null != this.Item.ToolTipText && this.Item.ToolTipText.Length > 0 )
					maxWidth = 0;
				else
					maxWidth = textElem.Rect.Width;

				return maxWidth;
			}
		}

		#endregion // ToolTipMaxWidth

		#region IsTextFullyVisible
	
		internal bool IsTextFullyVisible
		{
			get
			{
				// Null text counts as fully visible, so no tooltip is shown for it unless text was
				// set explicitly.
				if ( null == this.Item.Text )
					return true;

				EmbeddableUIElementBase embeddableEditor = this.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

				if ( null != embeddableEditor )
					return embeddableEditor.IsDataFullyVisible;

				return true;
			}
		}

		#endregion // IsTextFullyVisible

		#region Item
	
		/// <summary>
		/// Returns the item bound to this element.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get
			{
				return this.PrimaryContext as UltraExplorerBarItem;
			}
        
		}

		#endregion // Item

		#region UIRole

		/// <summary>
		/// Role associated with the UIElement.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.ExplorerBar, StyleUtils.Role.Item );
			}
		}

		#endregion UIRole

		#region ExplorerBar

		/// <summary>
		/// Returns the UltraExplorerBar bound to this element.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get
			{
				// Returns null while the item is not attached to a bar, even when the control
				// element has one.
				if ( null == this.Item || null == this.Item.ExplorerBar )
					return null;

				return this.ControlElement.UltraControl as UltraExplorerBar;
			}
		}

		#endregion // ExplorerBar

		#endregion // Properties

		// Provides tool tips for items.
		// 
		#region IToolTipItem Implementation

		ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition,
			UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo )
		{   
			// If item is disabled then don't show any tool tips.
			if ( ! this.Item.SettingsResolved.Enabled || ! this.Item.SettingsResolved.ShowToolTips )
				return toolTipInfo;

			// Only show the tool tip if the item's tool tip text is set explicitly or
			// if the text is not fully visible.
			if ( ! this.IsToolTipTextExplicitlySet && this.IsTextFullyVisible )
				return toolTipInfo;
                    
			toolTipInfo.ToolTipText = this.Item.ToolTipTextResolved;

			toolTipInfo.Location = this.ToolTipLocation;
			
			// A width limit is applied only for items allowed more than one line, so the tooltip
			// wraps.
			if ( this.Item.SettingsResolved.MaxLines > 1 )
				toolTipInfo.MaxWidth = this.ToolTipMaxWidth;                                          
            
			return toolTipInfo;
		}

		#endregion // IToolTipItem Implementation  

		#region AccessibilityInstance
		/// <summary>
		/// Provides accessibility information for the element.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				return this.Item.AccessibilityObject;
			}
		}
		#endregion // AccessibilityInstance

		#region IsAccessibleElement

		/// <summary>
		/// Indicates if the element is accessible
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

		#endregion //IsAccessibleElement
	}
}
