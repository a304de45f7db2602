namespace Infragistics.Win.UltraWinTree
{
	using System;
	using System.Drawing;
    using System.Windows.Forms;
	using System.ComponentModel;
	using System.Collections;
	using System.Data;
	using System.Security;
	using System.Security.Permissions;

	using Infragistics.Shared;

	using System.Reflection;	
	using System.Windows.Automation;

	internal class TreeUtils
	{
		internal static bool HasChapteredColumns( PropertyDescriptorCollection props )
		{
			foreach ( PropertyDescriptor prop in props )
			{
				if ( TreeUtils.IsChaptered( prop ) )
				{
					return true;
				}
			}

			return false;
		}

		internal static bool HasNonChapteredColumns( PropertyDescriptorCollection props )
		{
			foreach ( PropertyDescriptor prop in props )
			{
				if ( !TreeUtils.IsChaptered( prop ) )
				{
					return true;
				}
			}

			return false;
		}	

		internal static bool IsChaptered( PropertyDescriptor prop )
		{
			// Any IList property counts as a child list, except arrays, which stay ordinary
			// values.
			if ( typeof( IList ).IsAssignableFrom( prop.PropertyType ) )
			{
				return !typeof( Array ).IsAssignableFrom( prop.PropertyType );
			}

			return false;
		}

		/// <summary>
		/// One column per property, in the order the collection gives them; an empty collection
		/// yields an empty column set.
		/// </summary>
		internal static UltraTreeColumnSet GenerateColumnSet( PropertyDescriptorCollection props )
		{
			UltraTreeColumnSet columnSet = new UltraTreeColumnSet( true );

			foreach( PropertyDescriptor prop in props )
			{
				UltraTreeNodeColumn column = TreeUtils.GenerateColumn(prop);
				columnSet.Columns.Add( column );
			}

			return columnSet;
		}

		internal static UltraTreeNodeColumn GenerateColumn( PropertyDescriptor prop )
		{
			return TreeUtils.GenerateColumn( prop, null );
		}

		/// <summary>
		/// When an existing column is passed, only its key, data type and chapter flag change. A
		/// chaptered property sets IsChaptered to true, but a non-chaptered one never resets it.
		/// </summary>
		internal static UltraTreeNodeColumn GenerateColumn( PropertyDescriptor prop,
			UltraTreeNodeColumn column )
		{
			if ( null == column )
			{
				column = new UltraTreeNodeColumn( prop.Name );
			}
			else
			{
				column.Key = prop.Name;				
			}

			column.DataType = prop.PropertyType;

			if ( TreeUtils.IsChaptered( prop ) )
			{
				column.IsChaptered = true;
			}

			return column;
		}

		static internal bool IsControlKeyDown 
		{
			get 
			{
				return ((Control.ModifierKeys & Keys.Control) == Keys.Control);
			}
		}

		static internal object GetObjectForRowComparision( object listObject )
		{
			// A DataRowView wraps its DataRow, so two views of one row compare equal only through
			// the DataRow.
			if ( listObject is DataRowView rowView )
			{
				return rowView.Row;
			}

			return listObject;
		}

		/// <summary>
		/// Falls back to the native focus call when Control.Focus throws a SecurityException.
		/// Success is judged by Focused afterwards, not by what either call returned.
		/// </summary>
		internal static bool FocusControl( Control control )
		{
			try
			{
				return control.Focus();
			}
			catch (System.Security.SecurityException)
			{
				try
				{
					if ( control.CanFocus )
					{
						// Only attempted when CanFocus is true; a second SecurityException is
						// swallowed.
						NativeWindowMethods.SetFocusApi(control.Handle);
					}
				}
				catch (System.Security.SecurityException)
				{

				}
			}

			return control.Focused;
		}

		internal static void SetCursorPosition( Point screenPosition )
		{
			try 
			{
				// If both the managed setter and the native call throw a SecurityException, the
				// cursor stays where it was and no error reaches the caller.
				Cursor.Position = screenPosition;
			}
			catch (System.Security.SecurityException) 
			{ 
				try { NativeWindowMethods.SetCursorPosApi( screenPosition ); }
				catch (System.Security.SecurityException) { }
			}
		}

		/// <summary>
		/// Returns the parent control In partial trust environment, throws security exception if partial trust code does not have
		/// unrestricted user interface permission.
		/// </summary>
		/// <param name="control">Control for which to get the parent.</param>
		/// <returns>Parent control or null.</returns>
		internal static Control GetParent( Control control )
		{
			if ( null == control )
				return null;

			try
			{
				// The assert is made only when Utilities.CanAssert allows it; otherwise reading
				// Parent may throw, and null is returned.
				UIPermission perm = new UIPermission(UIPermissionWindow.AllWindows);
				if ( Utilities.CanAssert )
					perm.Assert( );
				
				// The following link demand will fail in the partial-trust scenario where
				// UI permission is restricted.
				//
				Control parent = control.Parent;
				
				return parent;
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

        internal static ToggleState GetToggleState(CheckState checkState)
        {
            switch (checkState)
            {
                case CheckState.Unchecked:
                    return ToggleState.Off;
                case CheckState.Checked:
                    return ToggleState.On;
                case CheckState.Indeterminate:
                    return ToggleState.Indeterminate;
                default:
                    // Any value outside the three CheckState members maps to Off.
                    return ToggleState.Off;
            }
        }

		#region Appearance Prop Flags methods

		/// <summary>
		/// Used internally to update the cached appearance flags.
		/// </summary>
		/// <param name="property">The appearance property being queried</param>
		/// <param name="appearance">Cached appearance structure</param>
		/// <param name="flags">Collection of appearance properties. This method may also remove the property value passed in.</param>
		/// <param name="stripBit">Whether to remove the property from the flags when it needs to be resolved.</param>
		/// <returns>True if the property needs to be resolved for the cached appearance parameter.</returns>
		internal static bool ShouldResolve(AppearancePropFlags property, ref AppearanceData appearance, ref AppearancePropFlags flags, bool stripBit = true)
		{
			// Resolution is needed only when every bit of the property is still in flags and the
			// cached appearance has not set it yet. By default those bits are then cleared, so a
			// later call for the same property returns false.
			if ((property & flags) == property)
			{
				if ( ! appearance.HasPropertyBeenSet( property ) )
				{
					if ( stripBit )
						flags = (AppearancePropFlags)((Int64)flags & ~(Int64)property);
					return true;
				}
			}
			return false;
		}
		#endregion //Appearance Prop Flags methods

		#region GetCachedGraphics

		private static bool IsEnumFlags( Type enumType )
		{
			object[] attrs = enumType.GetCustomAttributes( typeof( FlagsAttribute ), true );
			return null != attrs && attrs.Length > 0;
		}

		/// <summary>
		/// Checks to see if the specified value is valid for the specified Enum.
		/// </summary>
		/// <param name="enumType">An Enum.</param>
		/// <param name="enumVal">Value to check.</param>
		/// <exception cref="InvalidEnumArgumentException">If the specified value is not valid for the specified Enum.</exception>
		internal static void ValidateEnum( Type enumType, object enumVal )
		{
			// Flags enums are never rejected, because combined values are not defined names.
			if ( ! Enum.IsDefined( enumType, enumVal ) && ! IsEnumFlags( enumType ) )
			{
				// The value is cast to Int32, so an enum with a wider underlying type fails here
				// with an invalid cast.
				throw new InvalidEnumArgumentException( enumType.Name, (Int32)enumVal, enumType );
			}
		}

		/// <summary>
		/// Checks to see if the specified value is valid for the specified Enum.
		/// </summary>
		/// <param name="argumentName">Parameter name to use in the exception.</param>
		/// <param name="enumType">An Enum.</param>
		/// <param name="enumVal">Value to check.</param>
		/// <exception cref="InvalidEnumArgumentException">If the specified value is not valid for the specified Enum.</exception>
		internal static void ValidateEnum( string argumentName, Type enumType, object enumVal )
		{
			if ( ! Enum.IsDefined( enumType, enumVal ) && ! IsEnumFlags( enumType ) )
			{
				throw new InvalidEnumArgumentException( argumentName, (Int32)enumVal, enumType );
			}
		}

		/// <summary>
		/// Returns a Graphics object for ultra tree.
		/// </summary>
		internal static Graphics GetCachedGraphics( UltraTree tree )
		{
			// With no tree, the shared drawing cache supplies the Graphics.
			if ( null == tree )
				return DrawUtility.GetCachedGraphics( tree );
			
			return tree.GetCachedGraphics( );
        }

        /// <summary>
        /// Releases Graphics object obtained using GetCachedGraphics and caches
        /// it for future use. Uses weak refrences so doesn't keep holding on to
        /// a Graphics object. 
        /// </summary>
        internal static void ReleaseCachedGraphics( UltraTree tree, Graphics gr )
        {
            // Must be given the same tree, or null, as the matching GetCachedGraphics call, so the
            // Graphics goes back to the cache it came from.
            if ( null != tree )
                tree.ReleaseCachedGraphics( gr );
            else
                DrawUtility.ReleaseCachedGraphics(gr);
        }

		#endregion GetCachedGraphics
	}
}
