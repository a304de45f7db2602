using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// Shared static helpers of the core: permissions, forms and screens, timers, GDI objects, zooming,
	/// value comparison and the event forwarding of controls that process their control elements' events.
	/// </summary>
	internal partial class Utilities
	{
		#region TextToStringTrimming

		/// <summary>
		/// The string trimming of a text trimming (the line limit forms trim the same way); Default gives
		/// <paramref name="defaultTrimming"/>.
		/// </summary>
		internal static System.Drawing.StringTrimming TextToStringTrimming( TextTrimming textTrimming, System.Drawing.StringTrimming defaultTrimming )
		{
			switch ( textTrimming )
			{
				case TextTrimming.None:
				case TextTrimming.NoneWithLineLimit:
					return System.Drawing.StringTrimming.None;
				case TextTrimming.Character:
				case TextTrimming.CharacterWithLineLimit:
					return System.Drawing.StringTrimming.Character;
				case TextTrimming.Word:
				case TextTrimming.WordWithLineLimit:
					return System.Drawing.StringTrimming.Word;
				case TextTrimming.EllipsisCharacter:
				case TextTrimming.EllipsisCharacterWithLineLimit:
					return System.Drawing.StringTrimming.EllipsisCharacter;
				case TextTrimming.EllipsisWord:
				case TextTrimming.EllipsisWordWithLineLimit:
					return System.Drawing.StringTrimming.EllipsisWord;
				case TextTrimming.EllipsisPath:
				case TextTrimming.EllipsisPathWithLineLimit:
					return System.Drawing.StringTrimming.EllipsisPath;
			}

			return defaultTrimming;
		}

		#endregion TextToStringTrimming

		#region FindContainedComponentByName

		/// <summary>
		/// The component of the name that the container holds: a registered named component whose containing
		/// control is the container, else a control of that name within it; null when there is none.
		/// </summary>
		internal static Component FindContainedComponentByName( Control container, string name )
		{
			if ( null == container || string.IsNullOrEmpty( name ) )
				return null;

			INamedComponent named = NamedComponentManager.FindNamedComponent( container, name );
			if ( named is Component )
				return (Component)named;

			Control[] controls = container.Controls.Find( name, true );
			return controls.Length > 0 ? controls[0] : null;
		}


		/// <summary>
		/// The control of the name within the container (at any depth), or null.
		/// </summary>
		internal static Control FindContainedControlByName( Control container, string name )
		{
			if ( null == container || string.IsNullOrEmpty( name ) )
				return null;

			Control[] controls = container.Controls.Find( name, true );
			return controls.Length > 0 ? controls[0] : null;
		}
		#endregion FindContainedComponentByName

		#region Constructor (made private for a static class)

		private Utilities() {}

		#endregion //Constructor (made private for a static class)

		#region Permissions

		[ThreadStatic]
		private static bool? canAssert;

		/// <summary>
		/// Determines whether assert can be called (cached per thread).
		/// </summary>
		public static bool CanAssert
		{
			get
			{
				if ( !canAssert.HasValue )
				{
					try
					{
						new UIPermission( UIPermissionWindow.AllWindows ).Assert( );
						canAssert = true;
					}
					catch ( InvalidOperationException )
					{
						canAssert = false;
					}
				}

				return canAssert.Value;
			}
		}

		/// <summary>
		/// Demands the permission; throws a SecurityException when a caller lacks it.
		/// </summary>
		internal static void VerifyPermission( CodeAccessPermission permission )
		{
			permission.Demand( );
		}

		#endregion //Permissions

		#region Enums

		/// <summary>
		/// Throws an InvalidEnumArgumentException when the value is not one of its enum's members.
		/// </summary>
		internal static void VerifyEnumIsValid( Enum value, string argumentName )
		{
			if ( !Enum.IsDefined( value.GetType( ), value ) )
				throw new InvalidEnumArgumentException( argumentName, Convert.ToInt32( value, CultureInfo.InvariantCulture ), value.GetType( ) );
		}

		#endregion //Enums

		#region Strings

		internal static bool IsNullOrEmptyString( string value )
		{
			return null == value || value.Length == 0;
		}

		/// <summary>
		/// Removes the mnemonic markers: a single '&amp;' goes, a doubled one stays as one.
		/// </summary>
		internal static string StripMnemonics( string text )
		{
			if ( null == text || text.IndexOf( '&' ) < 0 )
				return text;

			StringBuilder sb = new StringBuilder( text.Length );

			for ( int i = 0; i < text.Length; i++ )
			{
				char c = text[i];

				if ( c == '&' )
				{
					if ( i + 1 < text.Length && text[i + 1] == '&' )
					{
						sb.Append( '&' );
						i++;
					}

					continue;
				}

				sb.Append( c );
			}

			return sb.ToString( );
		}

		/// <summary>
		/// Returns the text with the accents and other combining marks removed.
		/// </summary>
		internal static string StripDiacritics( string text )
		{
			if ( null == text || text.Length == 0 )
				return text;

			string decomposed = text.Normalize( NormalizationForm.FormD );
			StringBuilder sb = new StringBuilder( decomposed.Length );

			foreach ( char c in decomposed )
			{
				if ( CharUnicodeInfo.GetUnicodeCategory( c ) != UnicodeCategory.NonSpacingMark )
					sb.Append( c );
			}

			return sb.ToString( ).Normalize( NormalizationForm.FormC );
		}

		/// <summary>
		/// Visual Basic's Like: '?' any one character, '*' any run, '#' a digit, [list], [!list].
		/// </summary>
		internal static bool StrLike( string value, string pattern, bool ignoreCase )
		{
			StringBuilder regex = new StringBuilder( "^" );

			for ( int i = 0; i < pattern.Length; i++ )
			{
				char c = pattern[i];

				switch ( c )
				{
					case '?':
						regex.Append( '.' );
						break;
					case '*':
						regex.Append( ".*" );
						break;
					case '#':
						regex.Append( "[0-9]" );
						break;
					case '[':
						int end = pattern.IndexOf( ']', i + 1 );

						if ( end < 0 )
							throw new ArgumentException( "pattern" );

						string list = pattern.Substring( i + 1, end - i - 1 );
						bool negate = list.StartsWith( "!" );

						if ( negate )
							list = list.Substring( 1 );

						regex.Append( negate ? "[^" : "[" );
						regex.Append( list.Replace( "\\", "\\\\" ).Replace( "^", "\\^" ).Replace( "[", "\\[" ) );
						regex.Append( ']' );
						i = end;
						break;
					default:
						regex.Append( Regex.Escape( c.ToString( ) ) );
						break;
				}
			}

			regex.Append( '$' );

			RegexOptions options = RegexOptions.Singleline;

			if ( ignoreCase )
				options |= RegexOptions.IgnoreCase;

			return Regex.IsMatch( value, regex.ToString( ), options );
		}

		/// <summary>
		/// The text of a menu shortcut in the current culture's key names, e.g. "Ctrl+C".
		/// </summary>
		internal static string GetLocalizedShortcutString( Shortcut shortcut )
		{
			if ( shortcut == Shortcut.None )
				return string.Empty;

			return TypeDescriptor.GetConverter( typeof( Keys ) ).ConvertToString( null, CultureInfo.CurrentCulture, (Keys)shortcut );
		}

		/// <summary>
		/// True for the trimming modes that show no line which would end below the layout area.
		/// </summary>
		internal static bool IsLineLimit( TextTrimming textTrimming )
		{
			switch ( textTrimming )
			{
				case TextTrimming.NoneWithLineLimit:
				case TextTrimming.CharacterWithLineLimit:
				case TextTrimming.WordWithLineLimit:
				case TextTrimming.EllipsisCharacterWithLineLimit:
				case TextTrimming.EllipsisWordWithLineLimit:
				case TextTrimming.EllipsisPathWithLineLimit:
					return true;
			}

			return false;
		}

		#endregion //Strings

		#region Types and values

		/// <summary>
		/// Throws an ArgumentNullException when <paramref name="value"/> is null.
		/// </summary>
		internal static void VerifyNonNull( object value )
		{
			if ( null == value )
				throw new ArgumentNullException( );
		}

		internal static Type GetUnderlyingType( Type type )
		{
			if ( null == type )
				return null;

			Type underlying = Nullable.GetUnderlyingType( type );

			return null != underlying ? underlying : type;
		}

		/// <summary>
		/// True for a nullable value type (Nullable&lt;T&gt;).
		/// </summary>
		internal static bool IsNullableType( Type type )
		{
			return null != type && null != Nullable.GetUnderlyingType( type );
		}

		internal static bool IsNumericType( Type type )
		{
			type = GetUnderlyingType( type );

			if ( null == type || type.IsEnum )
				return false;

			switch ( Type.GetTypeCode( type ) )
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Compares two values: nulls and DBNull first, numbers of any numeric type by value, dates with
		/// dates, strings by the current culture (optionally ignoring case), otherwise through IComparable
		/// or, failing that, by their texts.
		/// </summary>
		internal static int DefaultCompare( object x, object y, bool ignoreCase )
		{
			bool xNull = null == x || x is DBNull;
			bool yNull = null == y || y is DBNull;

			if ( xNull || yNull )
				return xNull == yNull ? 0 : ( xNull ? -1 : 1 );

			if ( IsNumericType( x.GetType( ) ) && IsNumericType( y.GetType( ) ) )
			{
				if ( x is double || x is float || y is double || y is float )
					return Convert.ToDouble( x, CultureInfo.InvariantCulture ).CompareTo( Convert.ToDouble( y, CultureInfo.InvariantCulture ) );

				return Convert.ToDecimal( x, CultureInfo.InvariantCulture ).CompareTo( Convert.ToDecimal( y, CultureInfo.InvariantCulture ) );
			}

			if ( x is string || y is string )
			{
				if ( x is string && y is string || !( x is IComparable ) || x.GetType( ) != y.GetType( ) )
					return string.Compare( x.ToString( ), y.ToString( ), ignoreCase, CultureInfo.CurrentCulture );
			}

			if ( x.GetType( ) == y.GetType( ) && x is IComparable )
				return ( (IComparable)x ).CompareTo( y );

			try
			{
				if ( x is IComparable )
					return ( (IComparable)x ).CompareTo( Convert.ChangeType( y, x.GetType( ), CultureInfo.CurrentCulture ) );
			}
			catch ( Exception )
			{
			}

			return string.Compare( x.ToString( ), y.ToString( ), ignoreCase, CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// As <see cref="DefaultCompare(object, object, bool)"/>; during a sort, values whose comparison fails are
		/// ordered by their texts, so that the sort completes.
		/// </summary>
		internal static int DefaultCompare( object x, object y, bool duringSort, bool ignoreCase )
		{
			if ( !duringSort )
				return DefaultCompare( x, y, ignoreCase );

			try
			{
				return DefaultCompare( x, y, ignoreCase );
			}
			catch ( Exception )
			{
				return string.Compare( x.ToString( ), y.ToString( ), ignoreCase, CultureInfo.CurrentCulture );
			}
		}

		/// <summary>
		/// A stable merge sort of the list in place.
		/// </summary>
		internal static void SortMerge( IList items, IComparer comparer )
		{
			if ( null == items || items.Count < 2 )
				return;

			List<object> list = new List<object>( items.Count );
			foreach ( object item in items )
				list.Add( item );

			SortMergeGeneric( list, Comparer<object>.Create( comparer.Compare ) );

			for ( int i = 0; i < list.Count; i++ )
				items[i] = list[i];
		}

		/// <summary>
		/// A stable merge sort of the list in place.
		/// </summary>
		internal static void SortMergeGeneric<T>( IList<T> items, IComparer<T> comparer )
		{
			if ( null == items || items.Count < 2 )
				return;

			T[] array = new T[items.Count];
			items.CopyTo( array, 0 );
			T[] temp = new T[array.Length];

			SortMergeHelper( array, temp, 0, array.Length - 1, comparer );

			for ( int i = 0; i < array.Length; i++ )
				items[i] = array[i];
		}

		private static void SortMergeHelper<T>( T[] array, T[] temp, int left, int right, IComparer<T> comparer )
		{
			if ( left >= right )
				return;

			int middle = ( left + right ) / 2;

			SortMergeHelper( array, temp, left, middle, comparer );
			SortMergeHelper( array, temp, middle + 1, right, comparer );

			int i = left, j = middle + 1, k = left;

			while ( i <= middle && j <= right )
			{
				if ( comparer.Compare( array[j], array[i] ) < 0 )
					temp[k++] = array[j++];
				else
					temp[k++] = array[i++];
			}

			while ( i <= middle )
				temp[k++] = array[i++];

			while ( j <= right )
				temp[k++] = array[j++];

			for ( k = left; k <= right; k++ )
				array[k] = temp[k];
		}

		internal static object GetWeakReferenceTarget( WeakReference weakRef )
		{
			try
			{
				return weakRef != null && weakRef.IsAlive ? weakRef.Target : null;
			}
			catch ( InvalidOperationException )
			{
				return null;
			}
		}

		/// <summary>
		/// True when the data member names nothing the data source offers in the binding context of the
		/// control (so it has to be dropped).
		/// </summary>
		internal static bool IsDataMemberChangeRequired( Control bindingContextControl, object dataSource, string dataMember )
		{
			if ( null == dataMember || dataMember.Length == 0 )
				return false;

			if ( null == dataSource )
				return true;

			BindingContext context = null != bindingContextControl ? bindingContextControl.BindingContext : null;

			try
			{
				if ( null != context )
				{
					context[dataSource, dataMember].GetType( );
					return false;
				}

				PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties( dataSource );
				string first = dataMember.Split( '.' )[0];

				return null == props.Find( first, true );
			}
			catch ( ArgumentException )
			{
				return true;
			}
		}

		#endregion //Types and values

		#region Appearance

		/// <summary>
		/// True when the property is requested and not set yet (resolution only fills unset properties).
		/// </summary>
		internal static bool ShouldSetAppearanceProperty( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps,
			AppearancePropFlags appearanceProperty )
		{
			if ( appearance.HasPropertyBeenSet( appearanceProperty ) )
				return false;

			return ( requestedProps & appearanceProperty ) == appearanceProperty;
		}

		/// <summary>
		/// The application styling role name of a scroll bar item in the given orientation.
		/// </summary>
		internal static string ToRoleName( ScrollBarItem item, Orientation orientation )
		{
			string[] names = new string[]
				{
					"ScrollBarVertical",
					"ScrollBarThumbVertical",
					"ScrollBarTrackVertical",
					"ScrollBarTrackSectionTop",
					"ScrollBarTrackSectionBottom",
					"ScrollBarTrackSectionLeft",
					"ScrollBarTrackSectionRight",
					"ScrollBarArrowUp",
					"ScrollBarArrowDown",
					"ScrollBarArrowLeft",
					"ScrollBarArrowRight",
					"ScrollBarMinButtonVertical",
					"ScrollBarMaxButtonVertical",
					"ScrollBarMinButtonHorizontal",
					"ScrollBarMaxButtonHorizontal",
					"ScrollBarButton"
				};

			string result = names[(int)item];

			if ( orientation == Orientation.Horizontal )
				result = result.Replace( "Vertical", "Horizontal" );

			return result;
		}

		/// <summary>
		/// A system colour as a plain ARGB colour (for GetNearestColor and the like).
		/// </summary>
		internal static Color GetNonSystemColor( Color color )
		{
			if ( color.IsSystemColor || color.IsNamedColor )
				return Color.FromArgb( color.ToArgb( ) );

			return color;
		}

		internal static bool IsHighContrast
		{
			get { return SystemInformation.HighContrast; }
		}

		internal static bool IsVista
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
		}

		internal static bool IsHotTracked( UIElementButtonState buttonState )
		{
			return ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;
		}

		internal static bool IsPressed( UIElementButtonState buttonState )
		{
			return ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver;
		}

		/// <summary>
		/// The element's rectangle less its borders.
		/// </summary>
		internal static Rectangle AdjustRectangleForBorders( UIElement element, Rectangle rect )
		{
			UIElementBorderWidths widths = element.GetBorderWidths( element.BorderStyle, element.BorderSides );

			rect.X += widths.Left;
			rect.Y += widths.Top;
			rect.Width -= widths.Left + widths.Right;
			rect.Height -= widths.Top + widths.Bottom;

			return rect;
		}

		#endregion //Appearance

		#region Zooming

		internal static int GetZoomedValue( int value, float zoomFactor, bool roundDown )
		{
			if ( zoomFactor == 1f )
				return value;

			double zoomed = value * (double)zoomFactor;

			return roundDown ? (int)Math.Floor( zoomed ) : (int)Math.Round( zoomed );
		}

		/// <summary>
		/// The value zoomed by the control's zoom factor (unzoomed for controls without one).
		/// </summary>
		internal static int GetZoomedValue( int value, Control control, bool roundDown )
		{
			UltraControlBase ultraControl = control as UltraControlBase;

			return GetZoomedValue( value, null != ultraControl ? ultraControl.ZoomFactor : 1f, roundDown );
		}

		internal static Rectangle GetRectangleForZoomFactor( Rectangle rect, float zoomFactor, bool roundDown )
		{
			if ( zoomFactor == 1f )
				return rect;

			return new Rectangle(
				GetZoomedValue( rect.X, zoomFactor, roundDown ),
				GetZoomedValue( rect.Y, zoomFactor, roundDown ),
				GetZoomedValue( rect.Width, zoomFactor, roundDown ),
				GetZoomedValue( rect.Height, zoomFactor, roundDown ) );
		}

		/// <summary>
		/// The font scaled by the zoom factor; the font itself for 1, or a new font (which the caller
		/// disposes when <paramref name="alwaysCreate"/> or the size changes).
		/// </summary>
		internal static Font GetFontForZoomFactor( Font font, float zoomFactor, bool alwaysCreate )
		{
			if ( null == font )
				return null;

			if ( zoomFactor == 1f && !alwaysCreate )
				return font;

			return new Font( font.FontFamily, font.SizeInPoints * zoomFactor, font.Style, GraphicsUnit.Point, font.GdiCharSet, font.GdiVerticalFont );
		}

		#endregion //Zooming

		#region Clipboard

		/// <summary>
		/// Places <paramref name="data"/> on the clipboard (kept there after the application
		/// exits when <paramref name="copy"/> is true), asserting the clipboard permission where it
		/// can.
		/// </summary>
		internal static void CopyToClipboard( object data, bool copy )
		{
			if ( CanAssert )
				new UIPermission( UIPermissionClipboard.AllClipboard ).Assert( );

			Clipboard.SetDataObject( data, copy );
		}

		#endregion //Clipboard

		#region GDI objects

		internal static SolidBrush CreateSolidBrush( Color color )
		{
			return new SolidBrush( color );
		}

		/// <summary>
		/// A copy of the screen's pixels in <paramref name="screenRect"/> (screen coordinates).
		/// </summary>
		internal static Bitmap CaptureScreen( Rectangle screenRect )
		{
			Bitmap bitmap = new Bitmap( Math.Max( 1, screenRect.Width ), Math.Max( 1, screenRect.Height ) );

			using ( Graphics g = Graphics.FromImage( bitmap ) )
				g.CopyFromScreen( screenRect.Location, Point.Empty, bitmap.Size );

			return bitmap;
		}

		/// <summary>
		/// The inheritance attribute of a component on a form derived in the designer, or null.
		/// </summary>
		internal static InheritanceAttribute GetInheritanceAttribute( IComponent component )
		{
			if ( null == component )
				return null;

			return TypeDescriptor.GetAttributes( component )[ typeof( InheritanceAttribute ) ] as InheritanceAttribute;
		}

		internal static Pen CreatePen( Color color )
		{
			return CreatePen( color, 1f );
		}

		internal static Pen CreatePen( Color color, float width )
		{
			return new Pen( color, width );
		}

		internal static void DisposeBitmap( ref Bitmap bitmap )
		{
			if ( null != bitmap )
			{
				bitmap.Dispose( );
				bitmap = null;
			}
		}

		internal static Graphics GraphicsFromHdc( IntPtr hdc )
		{
			return Graphics.FromHdc( hdc );
		}

		internal static void ReleaseGraphicsHdc( Graphics graphics, IntPtr hdc )
		{
			if ( null != graphics && IntPtr.Zero != hdc )
				graphics.ReleaseHdc( hdc );
		}

		/// <summary>
		/// Draws the control (and its children) into the bitmap.
		/// </summary>
		internal static void DrawControlToBitmap( Control control, Bitmap bitmap, Rectangle targetBounds )
		{
			control.DrawToBitmap( bitmap, targetBounds );
		}

		#endregion //GDI objects

		#region Timers

		/// <summary>
		/// Enables or greys the close command of the form's window menu (and with it the close box of its title bar).
		/// </summary>
		internal static void EnableFormCloseButton( Form form, bool enable )
		{
			const uint SC_CLOSE = 0xF060;
			const uint MF_ENABLED = 0x0;
			const uint MF_GRAYED = 0x1;

			if ( null == form || !form.IsHandleCreated )
				return;

			IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi( form.Handle, false );
			NativeWindowMethods.EnableMenuItemApi( systemMenu, SC_CLOSE, enable ? MF_ENABLED : MF_GRAYED );
		}

		/// <summary>
		/// Counts the WinTimer Enabled setters in progress.
		/// </summary>
		internal static int inWinTimerSetEnabled;

		internal static Timer CreateTimer( )
		{
			return new WinTimer( );
		}

		#endregion //Timers

		#region Controls and forms

		internal static bool FocusControl( Control control )
		{
			try { return control.Focus( ); }
			catch ( SecurityException )
			{
				try
				{
					if ( control.CanFocus )
						NativeWindowMethods.SetFocusApi( control.Handle );
				}
				catch ( SecurityException ) { }
			}

			return control.Focused;
		}

		internal static Control GetParent( Control control )
		{
			if ( control == null )
				return null;

			try
			{
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Utilities.CanAssert )
					permission.Assert( );

				return control.Parent;
			}
			catch ( SecurityException ) { }

			return null;
		}

		/// <summary>
		/// Where the scrollable control's display rectangle would be once it scrolled the control (a descendant)
		/// into view: moved by as little as brings the control's far edges and then its near edges into the client
		/// area, and kept within the scrollable range.
		/// </summary>
		internal static Point GetDisplayRectLocationToScrollControlIntoView( ScrollableControl scrollableControl, Control control )
		{
			Rectangle client = scrollableControl.ClientRectangle;
			Rectangle display = scrollableControl.DisplayRectangle;
			Control parent = GetParent( control );
			Rectangle bounds = null == parent ? control.Bounds : scrollableControl.RectangleToClient( parent.RectangleToScreen( control.Bounds ) );

			int x = display.X;
			int y = display.Y;

			if ( bounds.Right > client.Right )
				x -= bounds.Right - client.Right;
			if ( bounds.Left - ( display.X - x ) < client.Left )
				x += client.Left - ( bounds.Left - ( display.X - x ) );

			if ( bounds.Bottom > client.Bottom )
				y -= bounds.Bottom - client.Bottom;
			if ( bounds.Top - ( display.Y - y ) < client.Top )
				y += client.Top - ( bounds.Top - ( display.Y - y ) );

			x = Math.Min( 0, Math.Max( x, client.Width - display.Width ) );
			y = Math.Min( 0, Math.Max( y, client.Height - display.Height ) );

			return new Point( x, y );
		}

		internal static Form FindForm( Control control )
		{
			if ( null == control )
				return null;

			try
			{
				return control.FindForm( );
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

		internal static Form GetOwner( Form form )
		{
			if ( null == form )
				return null;

			try
			{
				return form.Owner;
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

		internal static void SetOwner( Form form, Form owner )
		{
			if ( null != form )
				form.Owner = owner;
		}

		internal static Form GetMdiParent( Form form )
		{
			if ( null == form )
				return null;

			try
			{
				return form.MdiParent;
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

		internal static Form ActiveForm
		{
			get
			{
				try
				{
					Form active = Form.ActiveForm;
					if ( null != active )
						return active;

					// Under X without a window manager (Mono on Xvfb) no form is ever active; the open form that
					// holds the focus stands in for the active one.
					foreach ( Form form in Application.OpenForms )
					{
						if ( form.ContainsFocus )
							return form;
					}

					return null;
				}
				catch ( SecurityException )
				{
					return null;
				}
			}
		}

		internal static void ActivateForm( Form form )
		{
			if ( null != form && !form.IsDisposed )
				form.Activate( );
		}

		internal static bool IsFormActive( Form form )
		{
			if ( null == form )
				return false;

			Form active = ActiveForm;

			return form == active || ( null != active && active.IsMdiContainer && active.ActiveMdiChild == form );
		}

		/// <summary>
		/// True when the control's form is the active form (or an MDI child or owned form of it).
		/// </summary>
		internal static bool IsControlOnActiveForm( Control control )
		{
			Form form = FindForm( control );

			if ( null == form )
				return false;

			Form active = ActiveForm;

			if ( null == active )
				return false;

			for ( Form f = form; null != f; f = GetOwner( f ) ?? GetMdiParent( f ) )
			{
				if ( f == active )
					return true;
			}

			return false;
		}

		/// <summary>
		/// True when the control's form is the active form or related to it by ownership; with
		/// <paramref name="includeMdiChildren"/> the active MDI child of an active MDI container counts too.
		/// </summary>
		internal static bool IsActiveFormRelated( Control control, bool includeMdiChildren )
		{
			if ( IsActiveFormRelated( control ) )
				return true;

			Form active = ActiveForm;
			return includeMdiChildren && null != active && active.IsMdiContainer && null != active.ActiveMdiChild &&
				active.ActiveMdiChild == FindForm( control );
		}

		/// <summary>
		/// True when the control's form is the active form or related to it; with <paramref name="includeMdiChildren"/>
		/// the active MDI child of an active MDI container counts too.
		/// </summary>
		internal static bool IsControlOnActiveForm( Control control, bool includeMdiChildren )
		{
			if ( IsControlOnActiveForm( control ) )
				return true;

			Form active = ActiveForm;
			return includeMdiChildren && null != active && active.IsMdiContainer && null != active.ActiveMdiChild &&
				active.ActiveMdiChild == FindForm( control );
		}

		/// <summary>
		/// True when the control's form is the active form or one the active form owns or is owned by.
		/// </summary>
		internal static bool IsActiveFormRelated( Control control )
		{
			Form active = ActiveForm;
			Form form = FindForm( control );

			if ( null == active || null == form )
				return false;

			for ( Form f = active; null != f; f = GetOwner( f ) )
			{
				if ( f == form )
					return true;
			}

			for ( Form f = form; null != f; f = GetOwner( f ) )
			{
				if ( f == active )
					return true;
			}

			return false;
		}

		internal static Control ControlFromHandle( IntPtr handle )
		{
			return Control.FromHandle( handle );
		}

		internal static Control ControlFromChildHandle( IntPtr handle )
		{
			return Control.FromChildHandle( handle );
		}

		internal static void SetControlCapture( Control control, bool capture )
		{
			if ( null != control )
				control.Capture = capture;
		}

		/// <summary>
		/// Rectangle in the control's client coordinates to screen coordinates.
		/// </summary>
		internal static Rectangle RectangleToScreen( Control control, Rectangle rect, bool throwIfNoControl )
		{
			if ( null == control )
			{
				if ( throwIfNoControl )
					throw new ArgumentNullException( "control" );

				return rect;
			}

			return control.RectangleToScreen( rect );
		}

		/// <summary>
		/// Focuses the owning control when the control that has (or last had) the focus is on the active
		/// form; else nothing.
		/// </summary>
		internal static void SetFocusToOwnerIfActive( Control owner, Control focusedControl )
		{
			if ( null == owner || !owner.CanFocus )
				return;

			if ( IsControlOnActiveForm( null != focusedControl ? focusedControl : owner ) )
				FocusControl( owner );
		}

		/// <summary>
		/// When the hidden control was its container's active control, activation moves to the container's
		/// next control, so a hidden control does not keep the keyboard.
		/// </summary>
		internal static void CorrectActiveControl( Control control )
		{
			if ( null == control )
				return;

			ContainerControl container = control.Parent as ContainerControl;

			if ( null == container )
			{
				Form form = FindForm( control );
				container = form;
			}

			if ( null != container && container.ActiveControl == control )
			{
				Control next = container.GetNextControl( control, true );
				container.ActiveControl = null != next && next.CanSelect ? next : null;
			}
		}

		/// <summary>
		/// The state a click moves a check box to: unchecked to checked, checked to indeterminate (three
		/// state) or unchecked, indeterminate to unchecked.
		/// </summary>
		internal static CheckState GetNextCheckState( CheckState currentState, bool isThreeState )
		{
			switch ( currentState )
			{
				case CheckState.Unchecked:
					return CheckState.Checked;
				case CheckState.Checked:
					return isThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
				default:
					return CheckState.Unchecked;
			}
		}

		internal static bool ResolveShowInkButton( ShowInkButton showInkButton, IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return Infragistics.Win.UltraWinEditors.Utilities.ResolveShowInkButton( showInkButton, inkProvider, owner, ownerContext );
		}

		internal static void RaiseAutomationPropertyChangedEvent( System.Windows.Automation.Provider.IRawElementProviderFragment provider,
			Infragistics.Win.UIAutomation.AutomationPropertyIds automationPropertyId, object oldValue, object newValue )
		{
			Infragistics.Win.UIAutomation.Utilities.RaiseAutomationPropertyChangedEvent( provider, automationPropertyId, oldValue, newValue );
		}

		/// <summary>
		/// Copies the source rectangle of the source graphics to the target point of the target graphics.
		/// </summary>
		internal static void CopyGraphics( Graphics target, Point targetPoint, Graphics source, Rectangle sourceRect )
		{
			IntPtr hdcTarget = target.GetHdc( );

			try
			{
				IntPtr hdcSource = source.GetHdc( );

				try
				{
					NativeWindowMethods.BitBltApi( hdcTarget, targetPoint.X, targetPoint.Y, sourceRect.Width, sourceRect.Height,
						hdcSource, sourceRect.X, sourceRect.Y, NativeWindowMethods.SRCCOPY );
				}
				finally
				{
					source.ReleaseHdc( hdcSource );
				}
			}
			finally
			{
				target.ReleaseHdc( hdcTarget );
			}
		}

		#endregion //Controls and forms

		#region Screens

		internal static Screen GetPrimaryScreen( )
		{
			return Screen.PrimaryScreen;
		}

		internal static Screen ScreenFromPoint( Point point )
		{
			return Screen.FromPoint( point );
		}

		internal static Screen ScreenFromRectangle( Rectangle rect )
		{
			return Screen.FromRectangle( rect );
		}

		/// <summary>
		/// The screen holding the larger part of the requested rectangle; with an exclusion area, the
		/// screen of that area.
		/// </summary>
		internal static Screen ScreenFromRectangle( Rectangle rect, Rectangle exclusionArea )
		{
			if ( !exclusionArea.IsEmpty )
				return Screen.FromRectangle( exclusionArea );

			return Screen.FromRectangle( rect );
		}

		#endregion //Screens

		#region Message filters

		internal static void AddMessageFilter( IMessageFilter filter )
		{
			Application.AddMessageFilter( filter );
		}

		internal static void RemoveMessageFilter( IMessageFilter filter )
		{
			Application.RemoveMessageFilter( filter );
		}

		/// <summary>
		/// Adds a filter that sees the messages before the ordinary ones; WinForms keeps one list, so it
		/// is added there.
		/// </summary>
		internal static void AddPreFilterMessageFilter( IMessageFilter filter )
		{
			Application.AddMessageFilter( filter );
		}

		internal static void RemovePreFilterMessageFilter( IMessageFilter filter )
		{
			Application.RemoveMessageFilter( filter );
		}

		#endregion //Message filters

		#region Control element events

		/// <summary>
		/// Hands an event of a control that processes its control elements' events itself to each live
		/// element that asked for that event.
		/// </summary>
		internal static void ProcessEvent( Control control, ControlUIElementBase.ProcessEvent eventToProcess, EventArgs e )
		{
			IControlElementEventProcessor processor = control as IControlElementEventProcessor;

			if ( null == processor || !processor.HasControlUIElements )
				return;

			WeakReference[] refs = processor.ControlUIElements.ToArray( );

			foreach ( WeakReference weakRef in refs )
			{
				ControlUIElementBase element = GetWeakReferenceTarget( weakRef ) as ControlUIElementBase;

				if ( null == element )
				{
					processor.ControlUIElements.Remove( weakRef );
					continue;
				}

				if ( ( element.EventsToProcess & eventToProcess ) != eventToProcess )
					continue;

				switch ( eventToProcess )
				{
					case ControlUIElementBase.ProcessEvent.Click: element.ProcessClick( control, e ); break;
					case ControlUIElementBase.ProcessEvent.DoubleClick: element.ProcessDoubleClick( control, e ); break;
					case ControlUIElementBase.ProcessEvent.FontChanged: element.ProcessFontChanged( control, e ); break;
					case ControlUIElementBase.ProcessEvent.GotFocus: element.ProcessGotFocus( control, e ); break;
					case ControlUIElementBase.ProcessEvent.LostFocus: element.ProcessLostFocus( control, e ); break;
					case ControlUIElementBase.ProcessEvent.KeyDown: element.ProcessKeyDown( (KeyEventArgs)e ); break;
					case ControlUIElementBase.ProcessEvent.MouseDown: element.ProcessMouseDown( control, (MouseEventArgs)e ); break;
					case ControlUIElementBase.ProcessEvent.MouseEnter: element.ProcessMouseEnter( control, e ); break;
					case ControlUIElementBase.ProcessEvent.MouseHover: element.ProcessMouseHover( control, e ); break;
					case ControlUIElementBase.ProcessEvent.MouseLeave: element.ProcessMouseLeave( control, e ); break;
					case ControlUIElementBase.ProcessEvent.MouseMove: element.ProcessMouseMove( control, (MouseEventArgs)e ); break;
					case ControlUIElementBase.ProcessEvent.MouseUp: element.ProcessMouseUp( control, (MouseEventArgs)e ); break;
					case ControlUIElementBase.ProcessEvent.ParentChanged: element.ProcessParentChanged( control, e ); break;
					case ControlUIElementBase.ProcessEvent.Resize: element.ProcessResize( control, e ); break;
					case ControlUIElementBase.ProcessEvent.VisibleChanged: element.ProcessVisibleChanged( control, e ); break;
					case ControlUIElementBase.ProcessEvent.Disposed: element.ProcessDisposed( control, e ); break;
				}
			}
		}

		/// <summary>
		/// Removes the element (and dead references) from the control's list of control elements.
		/// </summary>
		internal static void RemoveControlElementFromEventProcessorElements( ControlUIElementBase element, List<WeakReference> elements )
		{
			for ( int i = elements.Count - 1; i >= 0; i-- )
			{
				object target = GetWeakReferenceTarget( elements[i] );

				if ( null == target || target == element )
					elements.RemoveAt( i );
			}
		}

		#endregion //Control element events

		#region Time zones

		/// <summary>
		/// The time zones of the Windows registry; where it has no time zone key, the system's time zones
		/// (with the registry's sign of the offsets, UTC = local + bias).
		/// </summary>
		internal static ArrayList GetTimeZones( )
		{
			ArrayList zones = new ArrayList( );

			using ( Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( TimeZoneInfo.WIN_NT_REG_KEY_PATH ) )
			{
				if ( null == root )
				{
					foreach ( System.TimeZoneInfo system in System.TimeZoneInfo.GetSystemTimeZones( ) )
					{
						int bias = -(int)system.BaseUtcOffset.TotalMinutes;
						zones.Add( new TimeZoneInfo( bias, 0, system.SupportsDaylightSavingTime ? -60 : 0,
							system.DisplayName, system.StandardName, system.DaylightName, DateTime.MinValue, DateTime.MinValue, zones.Count ) );
					}

					return zones;
				}

				foreach ( string name in root.GetSubKeyNames( ) )
				{
					using ( Microsoft.Win32.RegistryKey key = root.OpenSubKey( name ) )
					{
						if ( null == key )
							continue;

						byte[] tzi = key.GetValue( "TZI" ) as byte[];

						if ( null == tzi || tzi.Length < TimeZoneInfo.TZI_BYTES )
							continue;

						object index = key.GetValue( "Index" );

						TimeZoneInfo zone = new TimeZoneInfo(
							key.GetValue( "Display" ) as string,
							key.GetValue( "Std" ) as string,
							key.GetValue( "Dlt" ) as string,
							null != index ? Convert.ToInt32( index, CultureInfo.InvariantCulture ) : zones.Count,
							tzi );

						using ( Microsoft.Win32.RegistryKey dynamicDST = key.OpenSubKey( TimeZoneInfo.DYNAMIC_DST_REGISTRY_KEY_NAME ) )
						{
							if ( null != dynamicDST )
								zone.SetDynamicDSTEntries( dynamicDST );
						}

						zones.Add( zone );
					}
				}
			}

			return zones;
		}

		#endregion //Time zones

		#region Lists

		/// <summary>
		/// The items of <paramref name="list"/> copied into a new generic list (empty for null).
		/// </summary>
		internal static IList<T> ToGenericIList<T>(IList list)
		{
			List<T> items = new List<T>(list != null ? list.Count : 0);
			if (list != null)
			{
				foreach (object item in list)
					items.Add((T)item);
			}
			return items;
		}

		#endregion //Lists
	}
}
