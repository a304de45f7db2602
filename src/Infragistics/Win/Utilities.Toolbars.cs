using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win
{
	internal partial class Utilities
	{
		/// <summary>
		/// Focuses the control without its auto scrolling parent scrolling it into view: the parent scrolls a
		/// focused control to the control's AutoScrollOffset, which for the focusing stands where the control
		/// stands now in the parent's client area.
		/// </summary>
		internal static void FocusControlWithoutScrollingIntoView( Control control )
		{
			Point oldAutoScrollOffset = control.AutoScrollOffset;
			try
			{
				Point offset = control.Location;
				for ( Control parent = control.Parent; null != parent; parent = parent.Parent )
				{
					ScrollableControl scrollable = parent as ScrollableControl;
					if ( null != scrollable && scrollable.AutoScroll )
						break;

					offset.Offset( parent.Location );
				}

				control.AutoScrollOffset = offset;
				FocusControl( control );
			}
			finally
			{
				control.AutoScrollOffset = oldAutoScrollOffset;
			}
		}

		/// <summary>
		/// The shortcut of a menu's shortcut text such as "Alt+F4" or "Ctrl+Shift+N": its modifiers and its key,
		/// <see cref="Shortcut.None"/> when the text names no shortcut a menu can have.
		/// </summary>
		internal static Shortcut ParseShortcutString( string text )
		{
			if ( string.IsNullOrEmpty( text ) )
				return Shortcut.None;

			Keys keys = Keys.None;
			foreach ( string part in text.Split( '+' ) )
			{
				string name = part.Trim( );
				if ( name.Length == 0 )
					continue;

				switch ( name.ToUpperInvariant( ) )
				{
					case "CTRL":
					case "CONTROL":
						keys |= Keys.Control;
						break;
					case "SHIFT":
						keys |= Keys.Shift;
						break;
					case "ALT":
						keys |= Keys.Alt;
						break;
					case "DEL":
						keys |= Keys.Delete;
						break;
					case "INS":
						keys |= Keys.Insert;
						break;
					default:
						Keys key;
						if ( name.Length == 1 && char.IsDigit( name[0] ) )
							keys |= Keys.D0 + ( name[0] - '0' );
						else if ( !char.IsDigit( name[0] ) && Enum.TryParse( name, true, out key ) )
							keys |= key;
						else
							return Shortcut.None;
						break;
				}
			}

			return Enum.IsDefined( typeof( Shortcut ), (int)keys ) ? (Shortcut)(int)keys : Shortcut.None;
		}

		/// <summary>
		/// Whether <paramref name="form"/> counts as active for a toolbars manager: the active form is the form, its
		/// active MDI child or a form it owns, or one of the manager's <paramref name="floatingWindows"/> (a floating
		/// toolbar's window, null for none), or a form such a window owns.
		/// </summary>
		internal static bool IsFormOrOwnedFormActive( Form form, IList<FloatingToolbarWindowBase> floatingWindows )
		{
			if ( IsFormOrOwnedFormActive( form, (Form)null ) )
				return true;

			if ( null == form || null == floatingWindows )
				return false;

			Form active = ActiveForm;

			for ( Form candidate = active; null != candidate; candidate = candidate.Owner )
			{
				foreach ( FloatingToolbarWindowBase window in floatingWindows )
				{
					if ( window == candidate )
						return true;
				}
			}

			return false;
		}
	}
}
