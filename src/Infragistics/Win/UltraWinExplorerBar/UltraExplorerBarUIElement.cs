using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Layout;
using Microsoft.Win32;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarUIElement

	/// <summary>
	/// Represents the element drawn for the UltraExplorerBar control. Note that this can return <b>Null</b> when no elements are present.
	/// </summary>
	public class UltraExplorerBarUIElement : ControlUIElementBase
	{
		/// <summary>
		/// The control is passed as both the owning control and the component because this element
		/// is the root of the control's element tree.
		/// </summary>
		internal UltraExplorerBarUIElement(UltraExplorerBar ultraExplorerBar) :
			base(ultraExplorerBar, ultraExplorerBar)
		{ }

		#region Overridden methods

		/// <summary>
		/// Element border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle {
			get { return this.ExplorerBar.BorderStyleResolved; }

		}

		/// <summary>
		/// Border sides.
		/// </summary>
		public override Border3DSide BorderSides {
			get { return System.Windows.Forms.Border3DSide.All; }
		}

		/// <summary>
		/// Element state.
		/// </summary>
		protected override long CurrentState {
			get	{ return (long)this.ExplorerBar.CurrentState; }
		}

		/// <summary>
		/// Draws child elements.
		/// </summary>
		protected override void DrawChildElements(ref UIElementDrawParams drawParams)
		{
			// While an animation is running, its captured before image replaces the normal child
			// drawing so the frames do not flicker over live elements.
			if ( this.ExplorerBar.AnimationStageBefore == null )
				base.DrawChildElements (ref drawParams);
			else
				this.ExplorerBar.AnimationStageBefore.Draw( drawParams.Graphics );

			// The after image is drawn on top of the before image, so these two draws must stay in
			// this order.
			if ( this.ExplorerBar.AnimationStageAfter != null )
				this.ExplorerBar.AnimationStageAfter.Draw( drawParams.Graphics );
		}

		/// <summary>
		/// Draws element using current theme.
		/// </summary>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Only the explorer bar view style has a themed background; if the theme draw fails or
			// another style is in use, the base theme drawing runs.
			if ( this.ExplorerBar.IsViewStyleExplorerBar )
				if ( XPThemes.Explorer.DrawExplorerBackground( ref drawParams, this.RectInsideBorders, drawParams.InvalidRect ) )
					return true;

			return base.DrawTheme(ref drawParams);
		}

		/// <summary>
		/// Initializes resolved appearance.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;

			// Appearance can be resolved while the element is detached from its control, so a
			// missing control leaves the appearance untouched.
			if ( null == explorerBar )
				return;

			explorerBar.ResolveAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Returns a key action mappings object from the control.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.ExplorerBar.KeyActionMappings; }
		}

		/// <summary>
		/// Called before processing mouse down.
		/// </summary>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;
			
			// At design time clicks go to the designer, so focus is not taken here.
			if ( explorerBar.IsDesignMode )
				return false;

			// Focus is taken before the click is handled so that keyboard actions apply to the bar
			// at once.
			if ( explorerBar.CanFocus && false == explorerBar.ContainsFocus && explorerBar.AcceptsFocusResolved )
			{
				UltraExplorerBarUtility.FocusControl(explorerBar);

				// if the control could not take focus, skip processing the click
				if ( false == explorerBar.ContainsFocus )
					return true;
			}

			return false; 
		}
		
		/// <summary>
		/// Processes action.
		/// </summary>
		protected override bool PerformKeyAction(Enum actionCode, bool shift, bool control)
		{
			return this.ExplorerBar.PerformKeyAction((UltraExplorerBarAction)actionCode, shift, control );
		}

		/// <summary>
		/// Poisitions child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rectInsideBorders = this.RectInsideBorders;
			Rectangle rect = new Rectangle(0,0,0,0);

			// Save ChildElements and clear the collection now. If we don't,
			// the ChildElements accessor makes a new array
			//
			UIElementsCollection oldChildElementsCollection = this.ChildElements;

			// Clearing the field makes the next ChildElements access build an empty collection,
			// while the old one is kept for reusing elements.
			this.childElementsCollection = null;

			// The scroll position is checked before the scroll bar width is read, because that
			// width depends on whether scrolling is still required.
			this.ExplorerBar.VerifyScrollPosition();

			int scrollBarSize = this.ExplorerBar.ScrollBarWidth;

			GroupAreaUIElement groupAreaElement = (GroupAreaUIElement)UIElement.ExtractExistingElement( oldChildElementsCollection, typeof( GroupAreaUIElement ), true );
      
			if ( null == groupAreaElement )
			{
				groupAreaElement = new GroupAreaUIElement(this);
			}

			rect = rectInsideBorders;
			// The group area gives up the scroll bar's width on the right; when the width is 0 it
			// fills the whole inner rectangle.
			rect.Width -= scrollBarSize;
			groupAreaElement.Rect = rect;

			this.ChildElements.Add( groupAreaElement );

			// Use a cached UI element instead of always creating a new one
			if (scrollBarSize > 0)
			{
				Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollbarElement = (Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)UIElement.ExtractExistingElement(oldChildElementsCollection, typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement), true);

				if (null == scrollbarElement)
					scrollbarElement = new Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement(this, this.ExplorerBar.ScrollBar);

				rect = rectInsideBorders;
				// The scroll bar sits flush against the right edge. For example, with an inner
				// rect at X 2 and width 200 and a bar width of 17, it starts at 185.
				rect.X = rect.Right - scrollBarSize;
				rect.Width = scrollBarSize;
				scrollbarElement.Rect = rect;

				this.ChildElements.Add(scrollbarElement);
			} 

			// Dispose extra elements
			//
			if ( null != oldChildElementsCollection )
				oldChildElementsCollection.DisposeElements( );
		}

		#endregion //Overridden methods	
           
		#region Public properties

		/// <summary>
		/// Returns the control associated with this UI element.
		/// </summary>
		public UltraExplorerBar ExplorerBar { 
			get { return this.Control as UltraExplorerBar; }
		}

		#endregion // Public properties

		#region ControlUIElementBase Overrides
		
		protected override ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get
			{
				UltraExplorerBar ctrl = this.ExplorerBar;
				return null != ctrl ? ctrl.ToolTipDisplayStyle : ToolTipDisplayStyle.Default;
			}
		}

		#endregion // ControlUIElementBase Overrides

		#region OnMousePanVertical

		/// <summary>
		/// Overridden. Indicates whether the current context vertically scrollable.
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				if ( this.ExplorerBar.IsDesignMode )
					return false;

				// With no groups there is nothing to pan.
				if ( 0 == this.ExplorerBar.Groups.Count )
					return false;

				// Styles with scrollable groups pan the whole bar; other styles pan only the
				// selected group's items, and only while the cursor is over its item area.
				if ( this.ExplorerBar.CurrentStyleSupportsScrollableGroups )
					return this.ExplorerBar.IsGroupScrollingRequired;
				else if ( null != this.ExplorerBar.SelectedGroup )
				{
					ItemAreaInnerUIElement innerUIElement = 
						this.GetDescendant( typeof( ItemAreaInnerUIElement ), this.ExplorerBar.SelectedGroup ) as ItemAreaInnerUIElement;					
					
					if ( null == innerUIElement )
						return false;

					if ( null != innerUIElement )
					{
						Point mse = this.Control.PointToClient( Cursor.Position );
						Rectangle r = innerUIElement.Rect;

						if ( !r.Contains( mse ) )
							return false;
					}

					// Panning is refused when every item already fits and the list is at the top.
					if ( this.ExplorerBar.SelectedGroup.IsLastItemFullyVisible && this.ExplorerBar.SelectedGroup.ItemScrollPosition <= 0 )
						return false;

					return true;
				}				
				
				return false;
			}
		}

		/// <summary>
		/// Overridden. Indicates whether the current context super-horizontally scrollable.
		/// </summary>
		protected override bool SupportsHorizontalMousePanning
		{
			get { return false; }
		}

		/// <summary>
		/// Overridden. Called when the mouse is vertically panning.
		/// </summary>
		/// <param name="delta"> positive value when scrolling up, negative value when scrolling down.</param>
		protected override void OnMousePanVertical( int delta )
		{
			// The list bar style scrolls the selected group one step per call and ignores the size
			// of delta.
			if ( !this.ExplorerBar.IsExplorerBarStyle )
			{
				// For the listbar version, the group is scrolled not the group's items.
				// 
				if ( delta > 0 )
				{
                    this.ExplorerBar.SelectedGroup.DoVerticalScroll_Listbar(ScrollEventType.SmallIncrement);
				}
				else // delta < 0
				{
                    this.ExplorerBar.SelectedGroup.DoVerticalScroll_Listbar(ScrollEventType.SmallDecrement);
				}
			}
			else
			{
				// each click is worth 16 pixels.
				//
				if ( delta > 0 )
					this.ExplorerBar.ScrollPosition = this.ExplorerBar.ScrollPosition + 16; 
				else // delta < 0
					this.ExplorerBar.ScrollPosition = this.ExplorerBar.ScrollPosition - 16; 
			}
		}
		#endregion // OnMousePanVertical

		#region AreTouchMetricsEnabled

		/// <summary>
		/// Overrides the base
		/// </summary>
		public override bool AreTouchMetricsEnabled
		{
			get
			{
				UltraExplorerBar explorerBar = this.ExplorerBar;
				// IgnoreTouchMode makes the bar keep its normal metrics even when the base element
				// would switch to touch sizes.
				if (explorerBar != null && explorerBar.IgnoreTouchMode)
				{
					return false;
				}

				return base.AreTouchMetricsEnabled;
			}
		}

		#endregion //AreTouchMetricsEnabled	 

		#region RightToLeft

		/// <summary>
		/// Returns the System.Windows.Forms.RightToLeft from the actual UltraControl
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get
			{
				return	this.Control.RightToLeft;

			}
		}
		#endregion RightToLeft
	}
	#endregion //UltraExplorerBarUIElement
}
