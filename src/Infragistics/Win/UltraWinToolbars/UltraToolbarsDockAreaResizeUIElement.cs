using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A part of the form's border drawn by a dock area of the toolbars manager when the manager draws the form's
	/// border: it answers the form's hit test with its resize code (HTLEFT to HTBOTTOMRIGHT), so dragging it resizes
	/// the form.
	/// </summary>
	public class UltraToolbarsDockAreaResizeUIElement : UIElement
	{
		private UltraToolbarsDockArea dockArea;
		private int hitTestCode;

		internal UltraToolbarsDockAreaResizeUIElement( UIElement parent, UltraToolbarsDockArea dockArea, int hitTestCode ) : base( parent )
		{
			this.dockArea = dockArea;
			this.hitTestCode = hitTestCode;
		}

		/// <summary>
		/// Whether the element is on the top edge of the form (the top side or a top corner).
		/// </summary>
		internal bool IsTop
		{
			get { return this.hitTestCode == NativeWindowMethods.HTTOP || this.hitTestCode == NativeWindowMethods.HTTOPLEFT || this.hitTestCode == NativeWindowMethods.HTTOPRIGHT; }
		}

		public override int GetNonClientHitTestCode( Point point )
		{
			return this.hitTestCode;
		}

		public override Cursor Cursor
		{
			get
			{
				switch ( this.hitTestCode )
				{
					case NativeWindowMethods.HTLEFT:
					case NativeWindowMethods.HTRIGHT:
						return Cursors.SizeWE;
					case NativeWindowMethods.HTTOP:
					case NativeWindowMethods.HTBOTTOM:
						return Cursors.SizeNS;
					case NativeWindowMethods.HTTOPLEFT:
					case NativeWindowMethods.HTBOTTOMRIGHT:
						return Cursors.SizeNWSE;
					default:
						return Cursors.SizeNESW;
				}
			}
		}

		public override Border3DSide BorderSides
		{
			get
			{
				switch ( this.hitTestCode )
				{
					case NativeWindowMethods.HTLEFT:
						return Border3DSide.Left;
					case NativeWindowMethods.HTRIGHT:
						return Border3DSide.Right;
					case NativeWindowMethods.HTTOP:
						return Border3DSide.Top;
					case NativeWindowMethods.HTTOPLEFT:
						return Border3DSide.Left | Border3DSide.Top;
					case NativeWindowMethods.HTTOPRIGHT:
						return Border3DSide.Top | Border3DSide.Right;
					case NativeWindowMethods.HTBOTTOM:
						return Border3DSide.Bottom;
					case NativeWindowMethods.HTBOTTOMLEFT:
						return Border3DSide.Left | Border3DSide.Bottom;
					default:
						return Border3DSide.Right | Border3DSide.Bottom;
				}
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			appearance.BackColorAlpha = Alpha.Transparent;
			requestedProps &= ~AppearancePropFlags.BackColorAlpha;

			UltraToolbarsManager manager = this.dockArea != null ? this.dockArea.ToolbarsManager : null;
			if ( manager != null )
				( (IToolbarsManager)manager ).ResolveFormBorderAppearance( ref appearance, ref requestedProps );
		}
	}
}
