using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Defines the uielement used to display the button used for expanding and
	/// collapsing the group.
	/// </summary>
	public class ExpansionButtonUIElement : ImageUIElementBase
	{
		// Track the last mouse button that was used to perform a mouse down.
		private MouseButtons lastMouseDownButton = MouseButtons.None;
		#region Constructor

		internal ExpansionButtonUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion //Constructor

		#region Functional

		#region ExplorerBar

		// Group can be null
		//
		/// <summary>
		/// Returns the explorere bar object.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get
			{
				// Returns null whenever no group context is found or the group is not attached to
				// a bar, so callers must check for null before using the result.
				if ( this.Group == null || this.Group.ExplorerBar == null )
					return null;

				// Uses the hosting control rather than Group.ExplorerBar, so the result is null if
				// the control is not an UltraExplorerBar even when the group has a bar.
				return this.Control as UltraExplorerBar;
			}
		}
		#endregion //ExplorerBar

		#region Group

		internal UltraExplorerBarGroup Group
		{
			// Walks up the parent chain for a group context; the result is null if the element is
			// not under a group.
			get { return (UltraExplorerBarGroup)this.GetContext( typeof( UltraExplorerBarGroup ), true ); }
		}
		#endregion //Group

		#region IsMouseOver

		private bool IsMouseOver
		{
			get
			{
				// Reads the live cursor position on each call instead of caching hover state, so
				// the border and theme follow the mouse even between enter and leave
				// notifications.
				Point mousePosition = Control.MousePosition;
				Control control = this.Control;

				if ( control != null )
					return this.DrawingRect.Contains( control.PointToClient( mousePosition ) );

				return false;
			}
		}
		#endregion //IsMouseOver

		#endregion //Functional

		#region Base class overrides

		#region BorderStyle

		// Overrode BorderStyle property so it can check if the mouse is in the element only
		// when it is actually needed.
		//
		/// <summary>
		/// Gets the border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The raised border appears only while hovering over an enabled group; a disabled
				// group never looks pressable.
				if ( this.IsMouseOver && this.Group.EnabledResolved )
					return UIElementBorderStyle.RaisedSoft;

				return UIElementBorderStyle.None;
			}
		}
		#endregion //BorderStyle

		#region DrawTheme

		/// <summary>
		/// Returns false to fall back to normal image drawing when there is no bar or the view
		/// style is not the explorer-bar style.
		/// </summary>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			if ( this.ExplorerBar == null )
				return false;

			if ( false == this.ExplorerBar.IsViewStyleExplorerBar )
				return false;

			// An expanded group shows the collapse glyph and a collapsed group shows the expand
			// glyph, so the button shows the action a click will take.
			ThemedExplorer.ExplorerButtonType buttonType = this.Group.Expanded
				? ThemedExplorer.ExplorerButtonType.NormalGroupCollapse
				: ThemedExplorer.ExplorerButtonType.NormalGroupExpand;

			ThemedExplorer.ExplorerButtonState state = this.IsMouseOver && this.Group.EnabledResolved
				? ThemedExplorer.ExplorerButtonState.Hot
				: ThemedExplorer.ExplorerButtonState.Normal;

			return XPThemes.Explorer.DrawButton( buttonType, state, ref drawParams, this.Rect, drawParams.ElementDrawingClipRect );
		}

		#endregion //DrawTheme

		#region Enabled

		// We need this to always return true because it is looking for its parent group's Enabled state.
		//
		/// <summary>
		/// Gets or sets a value indicating whether the element is enabled.
		/// </summary>
		public override bool Enabled
		{
			// Always reports true so that the element's own enabled flag never blocks input or
			// drawing; disabled handling goes through Group.EnabledResolved.
			get { return true; }
			set	{ base.Enabled = value; }
		}
		#endregion //Enabled

		#region GetImageAttributes

		protected internal override ImageAttributes GetImageAttributes( ref UIElementDrawParams drawParams )
		{
			ImageAttributes imgAttributes = new ImageAttributes();

			// Not sure why this needs to be manully set, but w/o it the images are drawn black
			imgAttributes.ClearColorKey();

			ColorMap colorMap = new ColorMap();
            // Light gray pixels in the image become transparent.
            colorMap.OldColor = Color.FromArgb(192, 192, 192);
            colorMap.NewColor = Color.Transparent;

			ColorMap black = new ColorMap();
			black.OldColor = Color.FromArgb( 0, 0, 0 );

            // Black pixels take the resolved header fore color, or the disabled fore color when
            // the group is disabled, so the glyph follows the header's colors.
            if ( this.Group.EnabledResolved )
                black.NewColor = drawParams.AppearanceData.ForeColor;   
            else
                black.NewColor = drawParams.AppearanceData.GetForeColor( false );

			ColorMap[] map = new ColorMap[] { colorMap, black };
			imgAttributes.SetRemapTable( map );

			return imgAttributes;
		}
		#endregion //GetImageAttributes

		#region Image

		/// <summary>
		/// Gets the image for the element. The expanded state of the group is also taken into account.
		/// </summary>
		public override Image Image
		{
			get
			{
				// An expanded group uses the rotated image, so one image serves both states.
				if ( this.Group.Expanded )
					return this.ExplorerBar.ExpansionButtonImageRotatedResolved;

				return this.ExplorerBar.ExpansionButtonImageResolved;
			}
			// The image always comes from the bar's resolved settings and cannot be set per
			// element.
			set { throw new NotSupportedException( SR.GetString( "LE_V2_Exception_1" ) ); }
		}

		#endregion // Image

		#region InitAppearance

		// This doesn't really do anything on its own. For the cases where we do need the actual appearance,
		// we will resolve the UIElementButton appearance.
		//
		/// <summary>
		/// Method by the element appearance resolution system to set the proper
		/// values on the AppearanceData structure
		/// </summary>
		/// <param name="appearance">An AppearanceData structure that should be modified with the Appearance on the element</param>
		/// <param name="requestedProps">Flags to determine the properties Appearance should modify on the AppearanceData structure</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Leaves the appearance untouched when no group or bar is found.
			if ( this.Group == null || this.ExplorerBar == null )
				return;

			// Set the default behaviors for images
			appearance.ImageHAlign = HAlign.Center;
			// Clearing the flag after setting alignment keeps the header appearance below from
			// overriding the centered image.
			requestedProps &= ~AppearancePropFlags.ImageHAlign;

			appearance.ImageVAlign = VAlign.Middle;
			requestedProps &= ~AppearancePropFlags.ImageVAlign;
			
			// Check the appearance for the group's header
			this.Group.ResolveHeaderAppearance( ref appearance, ref requestedProps, false );
		}
		#endregion //InitAppearance

		#region OnClick

		// The mouse up handles expanding and collapsing the group.
		//
		/// <summary>
		/// Called when the element is clicked.
		/// </summary>
		protected internal override void OnClick()
		{
		}
		#endregion OnClick

		#region OnDoubleClick

		// Swallow the double click so it is not passed on to the group's header.
		//
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
		}
		#endregion //OnDoubleClick

		#region OnMouseDown

		// We need to do the work in the mouse up so the mouse up message won't get to the splitter since the mouse down
		// was captured but the mouse up is not.
		/// <summary>
		/// Called when the left mouse button is pressed down on the element.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <param name="adjustableArea">Indicates whether the mouse button was pressed in an area where the element
		/// can be minimized.</param>
		/// <param name="captureMouseForElement">The element for which the mouse should be captured. The mouse should be captured for 
		/// an element in all mouse down situations unless there is something that will already implicitly capture the mouse. Elements 
		/// that perform their own mouse capture and release via their <see cref="UIElement.OnMouseDown"/>and
		/// <see cref="UIElement.OnMouseUp"/> methods may not want to have the mouse captured</param>
		/// <returns>True if the element was the Begin drag element</returns>
		protected internal override bool OnMouseDown(
			MouseEventArgs e,
			bool adjustableArea,
			ref UIElement captureMouseForElement)
		{
			// Only a left press is remembered and consumed; other buttons go to the base handling.
			if ( System.Windows.Forms.MouseButtons.Left == e.Button )
			{
				this.lastMouseDownButton = e.Button;
				return true;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion //OnMouseDown

		#region OnMouseUp

		// We need to do the work in the mouse up so the mouse up message won't get to the splitter since the mouse down
		// was captured but the mouse up is not.
		/// <summary>
		/// Called when the left mouse button is released up on the element.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns>True if the left mouse up was eaten by the element, otherwise false</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// The toggle runs only when the left press landed on this element, so a release after
			// a press elsewhere does not toggle.
			if ( System.Windows.Forms.MouseButtons.Left == this.lastMouseDownButton )
			{
				// Reset before toggling so that a second release without a new press is not
				// treated as a click.
				this.lastMouseDownButton = MouseButtons.None;

				if ( this.ExplorerBar.IsExplorerBarStyle && this.Group.CanBeModified )
				{
					// In design mode the group toggles even when it is disabled.
					if ( this.ExplorerBar.IsDesignMode || this.Group.EnabledResolved )
						this.Group.Expanded = !this.Group.Expanded;
				}

				// The left release is consumed even when no toggle happens, so it does not reach
				// elements underneath.
				return true;
			}

			return base.OnMouseUp(e);
		}
		#endregion //OnMouseUp

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the bounds of the UIElement. 
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// Forces a redraw on enter and leave because the border style and theme state depend
			// on hover.
			this.DirtyChildElements();
		}
		#endregion //OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the bounds of the UIElement.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.DirtyChildElements();
		}
		#endregion //OnMouseLeave

		#region CreateUIAutomationProvider

		/// <summary>
		/// Creates an automation peer for this instance.
		/// </summary>
		/// <returns>The automation peer, or null if it not created.</returns>
		protected override IRawElementProviderFragment CreateUIAutomationProvider( )
		{
			return this.Group.GetGroupExpansionButtonUiaProviderStub( ).Provider;
		}
		#endregion //CreateUIAutomationProvider

		#region UIAutomationProvider

		public override IRawElementProviderFragment UIAutomationProvider
		{
			// Builds the provider through the group's stub on every read; nothing is cached here.
			get { return this.CreateUIAutomationProvider( ); }
		}

		#endregion UIAutomationProvider

		#region IsUIAutomationElement

		public override bool IsUiaElement
		{
			get { return true; }
		}
		#endregion IsUIAutomationElement

		#endregion //Base class overrides
	}
}
