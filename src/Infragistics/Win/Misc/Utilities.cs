using System;
using System.Windows.Forms;

using Infragistics.Win.Misc.CommonControls;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Shared static helpers for permissions, rounding, cursor and focus; the private constructor
    /// keeps it from being instantiated.
    /// </summary>
    internal class Utilities
	{
		#region Constructor (made private for a static class)

		private Utilities() {}

		#endregion //Constructor (made private for a static class)

		#region IsFlagSet

		/// <summary>
		/// Whether every bit of the flag is set in the value.
		/// </summary>
		internal static bool IsFlagSet( long value, long flag )
		{
			return ( value & flag ) == flag;
		}

		#endregion //IsFlagSet

		#region License Methods

		internal static Infragistics.Shared.UltraLicense ValidateLicense(Type type, object instance)
		{
			Infragistics.Shared.UltraLicense license;

			try
			{
				// A missing license file counts as no license, and null is returned in place of an
				// exception.
				license = LicenseManager.Validate(type, instance) as Infragistics.Shared.UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
				license = null;
			}

			return license;
		}
		public static void VerifyIsValidEnum(Type enumType, int value)
		{
			// Enum.IsDefined does not accept combined flag values, so a combination of defined
			// flags is rejected here too.
			if (false == Enum.IsDefined(enumType, value))
			{
				// generate a exception notifying of the invalid enum
				// value.
				//
				throw new InvalidEnumArgumentException("value", value, enumType);
			}
		}
		#endregion //License Methods

		#region CreateLargestFont

		/// <summary>
		/// Creates the font of the given appearances whose text runs tallest (over <paramref name="baseFont"/>);
		/// null when none of them sets a font of its own. The caller disposes the font returned.
		/// </summary>
		internal static Font CreateLargestFont( AppearanceData[] appearances, Font baseFont, GdiDrawStringFlags flags )
		{
			if ( appearances == null || baseFont == null )
				return null;

			Font largest = null;
			float largestHeight = 0;
			Graphics g = DrawUtility.GetCachedGraphics( null );

			try
			{
				foreach ( AppearanceData appearance in appearances )
				{
					Font font = appearance.CreateFont( baseFont );
					if ( font == null || object.ReferenceEquals( font, baseFont ) )
						continue;

					float height = DrawUtility.MeasureString( g, "0123456789", font, flags ).Height;
					if ( largest == null || height > largestHeight )
					{
						if ( largest != null )
							largest.Dispose();

						largest = font;
						largestHeight = height;
					}
					else
						font.Dispose();
				}
			}
			finally
			{
				DrawUtility.ReleaseCachedGraphics( g );
			}

			return largest;
		}

		#endregion //CreateLargestFont

		#region IsFontDataChange
		/// <summary>
		/// Returns true if the PropChangeInfo should be considered a font data change.
		/// </summary>
		/// <param name="propChangeInfo">Trigger argument for a prop change notification</param>
		/// <returns>True if the trigger indicates a font data change.</returns>
		public static bool IsFontDataChange( PropChangeInfo propChangeInfo )
		{
			if ( null == propChangeInfo )
				return false;

			if ( propChangeInfo.PropId is Infragistics.Win.FontDataPropIds )
				return true;

			// this is what makes the UltraControlContainer so complicated 
			// because we need to drill into items until we find it.
			if ( propChangeInfo.Source is AppearanceBase && null != propChangeInfo.Trigger )
				return IsFontDataChange(propChangeInfo.Trigger);

			// now check the appearancepropids
			if ( propChangeInfo.PropId is Infragistics.Win.AppearancePropIds )
			{
				Infragistics.Win.AppearancePropIds id = (Infragistics.Win.AppearancePropIds)propChangeInfo.PropId;

				return Infragistics.Win.AppearancePropIds.FontData == id || 
					Infragistics.Win.AppearancePropIds.Appearance == id;
			}

			return false;
		}
		#endregion //IsFontDataChange

		#region IsPropertyCurrent

		/// <summary>
		/// Returns false for properties already set, because resolution only fills unset ones;
		/// requestedProps is not changed here even though it is passed by ref.
		/// </summary>
		internal static bool ShouldSetAppearanceProperty( ref Infragistics.Win.AppearanceData appearance,
			ref Infragistics.Win.AppearancePropFlags requestedProps,
			Infragistics.Win.AppearancePropFlags appearanceProperty )
		{
			// if the property has already been set, we don't need to get it since we
			// only resolve into unset properties
			//
			if ( appearance.HasPropertyBeenSet( appearanceProperty ) )
				return false;

			// return true if it was requested
			//
			return ( requestedProps & appearanceProperty ) == appearanceProperty;
		}

        #endregion //IsPropertyCurrent
		
		#region Normalize

        // Normalizes a rectangle with one or more negative dimensions
		internal static Rectangle Normalize( Rectangle rectangle )
		{
			if ( rectangle.Width >= 0 && rectangle.Height >= 0 )
				return rectangle;

            // For a negative width, Right is below Left; the +1 keeps the pixel span the same. For
            // example X=10, Width=-4 gives Right=6 and a left edge of 7, so the result is X=7,
            // Width=4.
            int underlyingX = Math.Min( rectangle.Left, rectangle.Right + 1 );
            int underlyingY = Math.Min( rectangle.Top, rectangle.Bottom + 1 );

            return new Rectangle( underlyingX, underlyingY, Math.Abs( rectangle.Width ), Math.Abs( rectangle.Height ) );
		}
		#endregion //Normalize

		#region IsClipboardUsagePossible
		internal static bool IsClipboardUsagePossible 
		{
			get 
			{
				// since the clipboard isn't supported unless the thread
				// is operating in an STA, we'll check the thread's state
				// to determine if we should use the clipboard.
				//
				return System.Threading.ApartmentState.STA == System.Threading.Thread.CurrentThread.GetApartmentState();
			}
		}
		#endregion //IsClipboardUsagePossible

		#region ResetCursorPosition

		internal static void ResetCursorPosition( )
		{
			// Setting the cursor to where it already is, without moving it.
			Utilities.SetCursorPosition( Cursor.Position );		
		}

		#endregion // ResetCursorPosition

		#region Round

		internal static double Round( double value )
		{
			return Utilities.Round( value, true );
		}

		internal static double Round( double value, bool useBankersRounding )
		{
			return Utilities.Round( value, 0, useBankersRounding );
		}

		internal static double Round( double value, int decimalPlaces )
		{
			return Utilities.Round( value, decimalPlaces, true );
		}

		internal static double Round( double value, int decimalPlaces, bool useBankersRounding )
		{
			if ( useBankersRounding )
				return Math.Round( value, decimalPlaces );

			double tenToDecimalPlaces = Math.Pow( 10, decimalPlaces );
			// Rounds halves away from zero. For example 2.5 gives 3.5, which floors to 3, and -2.5
			// gives -3.5, which ceils to -3. Banker's rounding would give 2 and -2.
			double newValue = value * tenToDecimalPlaces + ( value < 0 ? -.5 : .5 );
			newValue = ( newValue < 0 ? Math.Ceiling( newValue ) : Math.Floor( newValue ) );
			newValue /= tenToDecimalPlaces;
			return newValue;
		}

		#endregion // Round

		#region SetCursorPosition

		/// <summary>
		/// Once both ways have failed with a SecurityException, later calls return false without
		/// trying again, for the rest of the process.
		/// </summary>
		private static bool failedToSetCursorPosition;

		internal static bool SetCursorPosition( Point screenPosition )
		{
			if ( failedToSetCursorPosition )
				return false;

			try	{ Cursor.Position = screenPosition; }
			catch ( SecurityException )
			{
				try { NativeWindowMethods.SetCursorPosApi( screenPosition ); }
				catch ( SecurityException )
				{ failedToSetCursorPosition = true; }
			}

			// True is returned even when both attempts have just failed; only later calls report
			// false.
			return true;
		}

		#endregion // SetCursorPosition

		#region FocusControl

		internal static bool FocusControl( Control control )
		{
			// When managed Focus is denied by security, the native call is tried, but only if the
			// control can take focus.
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

			// The result comes from Focused and not from the native call, because the native call
			// reports nothing.
			return control.Focused;
		}

		#endregion // FocusControl

		#region GetParent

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

		#endregion // GetParent

		#region GetWeakReferenceTarget

		internal static object GetWeakReferenceTarget( WeakReference weakRef )
		{
			try
			{
				// Target can throw InvalidOperationException, which is treated the same as a
				// reference that is no longer alive.
				return weakRef != null && weakRef.IsAlive ? weakRef.Target : null;
			}
			catch ( InvalidOperationException )
			{
				return null;
			}
		}

		#endregion // GetWeakReferenceTarget

		#region CanAssert

        /// <summary>
        /// Cached per thread, because a Deny on one thread's stack frames does not apply to other
        /// threads.
        /// </summary>
        [ThreadStatic]
        private static bool? canAssert;

        /// <summary>
        /// Determines whether assert can be called.
        /// </summary>
        public static bool CanAssert
        {
            get
            {
                if ( !canAssert.HasValue )
                {
                    // Determine whether the code access security permission can be asserted. The
                    // permission can't be asserted if one of the stack frames has called Deny on it.
                    //
                    try
                    {
                        // This Assert is never reverted here, so it stays in effect for the
                        // calling frame.
                        new UIPermission( UIPermissionWindow.AllWindows ).Assert( );
                        canAssert = true;
                    }
                    catch ( InvalidOperationException )
                    {
                        // Assert Exception
                        // Deny Exception
                        canAssert = false;
                    }
                }

                return canAssert.Value;
            }
        }


        #endregion // CanAssert
    }
}
