/*
 * Draws the navigation toolbar's back and forward buttons and turns clicks on them into
 * NavigateBack and NavigateForward calls. The element splits its rectangle into two halves, draws
 * the manager's button area image across it and centers each button's image in its half. Mouse
 * down records the pressed half and captures the mouse; mouse up navigates only when released over
 * that same half. Mouse move and leave track which half is hovered. Enabled states are read from
 * the toolbar each time they are used, so they follow the history without any notification.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The back and forward buttons of the navigation toolbar, drawn over the button area image: the left half goes
	/// back, the right half forward.
	/// </summary>
	public class NavigationToolbarButtonAreaUIElement : UIElement
	{
		/// <summary>
		/// Null when no button is pressed or hot-tracked. A button is marked pressed only when it
		/// is enabled, while hot tracking follows the pointer whether or not the button is enabled.
		/// </summary>
		private NavigationToolbarButtonType? pressedButton;
		private NavigationToolbarButtonType? hotTrackedButton;

		internal NavigationToolbarButtonAreaUIElement( ToolbarUIElement parent ) : base( parent )
		{
		}

		internal NavigationToolbar NavigationToolbar
		{
			get
			{
				ToolbarUIElement toolbarElement = this.Parent as ToolbarUIElement;
				return toolbarElement != null ? toolbarElement.ToolbarInternal as NavigationToolbar : null;
			}
		}

		private Rectangle GetButtonRect( NavigationToolbarButtonType buttonType )
		{
			Rectangle rect = this.Rect;
			// The odd pixel goes to the forward half: a width of 41 gives back 20 and forward 21.
			int half = rect.Width / 2;

			return buttonType == NavigationToolbarButtonType.Back
				? new Rectangle( rect.X, rect.Y, half, rect.Height )
				: new Rectangle( rect.X + half, rect.Y, rect.Width - half, rect.Height );
		}

		private NavigationToolbarButtonType? ButtonFromPoint( Point point )
		{
			if ( this.GetButtonRect( NavigationToolbarButtonType.Back ).Contains( point ) )
				return NavigationToolbarButtonType.Back;

			if ( this.GetButtonRect( NavigationToolbarButtonType.Forward ).Contains( point ) )
				return NavigationToolbarButtonType.Forward;

			return null;
		}

		private bool IsButtonEnabled( NavigationToolbarButtonType buttonType )
		{
			NavigationToolbar toolbar = this.NavigationToolbar;
			if ( toolbar == null )
				return false;

			return buttonType == NavigationToolbarButtonType.Back ? toolbar.CanNavigateBack : toolbar.CanNavigateForward;
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			NavigationToolbar toolbar = this.NavigationToolbar;
			UltraToolbarsManager manager = toolbar != null ? toolbar.ToolbarsManager : null;
			if ( manager == null )
				return;

			Image areaImage = manager.NavigationToolbarButtonAreaImage;
			if ( areaImage != null )
				drawParams.DrawImage( areaImage, this.Rect, false, null );

			// Hot and pressed looks are passed only for enabled buttons, so a disabled button
			// keeps its disabled image even while hovered.
			foreach ( NavigationToolbarButtonType buttonType in new NavigationToolbarButtonType[] { NavigationToolbarButtonType.Back, NavigationToolbarButtonType.Forward } )
			{
				bool enabled = this.IsButtonEnabled( buttonType );
				Image image = manager.GetNavigationButtonImage( buttonType, enabled && this.hotTrackedButton == buttonType, enabled && this.pressedButton == buttonType, enabled );

				if ( image == null )
					continue;

				Rectangle buttonRect = this.GetButtonRect( buttonType );
				// Centers the image: a half 20 pixels wide holding a 16 pixel image starts it 2
				// pixels in. An image larger than the half gets a negative offset.
				Rectangle imageRect = new Rectangle( buttonRect.X + ( buttonRect.Width - image.Width ) / 2, buttonRect.Y + ( buttonRect.Height - image.Height ) / 2, image.Width, image.Height );
				drawParams.DrawImage( image, imageRect, false, null );
			}
		}

		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			NavigationToolbarButtonType? button = this.ButtonFromPoint( new Point( e.X, e.Y ) );

			// Right and middle clicks, clicks outside both halves and clicks on disabled buttons
			// are left unhandled.
			if ( e.Button != MouseButtons.Left || button == null || !this.IsButtonEnabled( button.Value ) )
				return false;

			this.pressedButton = button;
			// Capturing the mouse lets the release arrive here even when it happens outside the
			// element.
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			NavigationToolbarButtonType? pressed = this.pressedButton;
			// The pressed look is cleared before any navigation, and also when the click is
			// abandoned.
			this.pressedButton = null;
			this.Invalidate();

			// Releasing over the other half or outside both halves cancels the click; the enabled
			// state is not checked again.
			if ( pressed == null || this.ButtonFromPoint( new Point( e.X, e.Y ) ) != pressed )
				return false;

			NavigationToolbar toolbar = this.NavigationToolbar;
			if ( toolbar != null )
			{
				if ( pressed == NavigationToolbarButtonType.Back )
					toolbar.NavigateBack();
				else
					toolbar.NavigateForward();
			}

			return true;
		}

		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			NavigationToolbarButtonType? button = this.ButtonFromPoint( new Point( e.X, e.Y ) );

			// Invalidates only when the hovered half changes, not on every move.
			if ( button != this.hotTrackedButton )
			{
				this.hotTrackedButton = button;
				this.Invalidate();
			}

			base.OnMouseMove( e );
		}

		protected internal override void OnMouseLeave()
		{
			this.hotTrackedButton = null;
			this.Invalidate();
			base.OnMouseLeave();
		}
	}
}
